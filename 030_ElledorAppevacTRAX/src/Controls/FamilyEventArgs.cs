namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	/// <summary>
	/// Raised when a family member is added, edited or removed.
	/// </summary>
	public delegate void FamilyEventHandler(object sender, FamilyEventArgs args);

	#endregion Delegates (2)
}
