/*
 * Four kinds of family change carried by FamilyEventArgs: two add kinds, edit and removal.
 */
namespace Elledor.App.evacTRAX.Controls
{
	public enum FamilyModType
	{
		AddedNew,
		AddedExisting,
		Edit,
		Removed
	}
}
