/*
 * Implements ISyncActions by doing nothing: BeginSync returns null and EndSync ignores its
 * argument.
 */
namespace Elledor.Common.WebServices
{
	internal sealed class DefaultSyncActions : ISyncActions
	{
		#region ISyncActions Members

		object ISyncActions.BeginSync()
		{
			return null;
		}
		void ISyncActions.EndSync(object data) { }

		#endregion
	}
}
