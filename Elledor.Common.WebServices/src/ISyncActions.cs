namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Defines methods that are called when synchronization
	/// operations begin and end, for performing application-specific
	/// tasks such as making sure the database is closed before
	/// beginning operations (so attachment receipt does not fail
	/// due to an open connection).
	/// </summary>
	public interface ISyncActions
	{
		/// <summary>
		/// Called when a synchronization operation begins. The
		/// object returned will be passed to the <see cref="EndSync"/>
		/// method (if it is called), so this can be used to maintain
		/// state. If this method throws an exception, the
		/// operation will not proceed.
		/// </summary>
		/// <returns>State to pass to <see cref="EndSync"/>.</returns>
		object BeginSync();
		/// <summary>
		/// Called when operations have completed, even if they failed. Note that
		/// this method is not called if <see cref="BeginSync"/> throws an exception.
		/// </summary>
		/// <param name="data">The state returned by <see cref="BeginSync"/>.</param>
		void EndSync(object data);
	}
}
