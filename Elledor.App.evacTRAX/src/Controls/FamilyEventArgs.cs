namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	/// <summary>
	/// Raised when a family member is added, edited or removed.
	/// </summary>
	public delegate void FamilyEventHandler(object sender, FamilyEventArgs args);

	#endregion Delegates (2)

	/// <summary>
	/// A family change: its kind, the family list entries it concerns, the evacuees added
	/// (AddedExisting) and whether a handler refused it.
	/// </summary>
	public sealed class FamilyEventArgs : System.EventArgs
	{
		public FamilyEventArgs(FamilyModType modType, EvacueeSummaryItem[] items, Data.EvacueeInfo[] evacuees)
		{
			ModType = modType;
			Items = items;
			Evacuees = evacuees;
		}

		public FamilyModType ModType { get; private set; }

		public EvacueeSummaryItem[] Items { get; private set; }

		public Data.EvacueeInfo[] Evacuees { get; private set; }

		public bool Cancel { get; set; }
	}
}
