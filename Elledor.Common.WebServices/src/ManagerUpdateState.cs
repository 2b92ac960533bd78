namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Defines the possible states of the enotes-Sync manager.
	/// </summary>
	public enum ManagerUpdateState
	{
		/// <summary>
		/// Data is being prepared for sending.
		/// </summary>
		SendPrep,
		/// <summary>
		/// Data is being sent.
		/// </summary>
		Send,
		/// <summary>
		/// Data is being marked as sent.
		/// </summary>
		SendMark,
		/// <summary>
		/// Data is being received.
		/// </summary>
		Receive,
		/// <summary>
		/// Data is being merged with the client database.
		/// </summary>
		ReceiveMerge,
		/// <summary>
		/// External Reference Data is being received.
		/// </summary>
		ExternalData,
		/// <summary>
		/// External Reference Data is being merged.
		/// </summary>
		ExternalDataMerge,
		/// <summary>
		/// Server connection is being tested.
		/// </summary>
		Test,
		/// <summary>
		/// The state was not specified.
		/// </summary>
		Unspecified,
	}
}
