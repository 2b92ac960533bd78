namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	/// <summary>
	/// Raised when an evacuee entry field changes value.
	/// </summary>
	public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs args);

	#endregion Delegates (2)
}
