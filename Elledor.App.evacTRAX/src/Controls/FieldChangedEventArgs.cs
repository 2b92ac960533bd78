namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	/// <summary>
	/// Raised when an evacuee entry field changes value.
	/// </summary>
	public delegate void FieldChangedEventHandler(object sender, FieldChangedEventArgs args);

	#endregion Delegates (2)

	/// <summary>
	/// The field that changed and its new text.
	/// </summary>
	public sealed class FieldChangedEventArgs : System.EventArgs
	{
		public FieldChangedEventArgs(FieldType field, string value)
		{
			Field = field;
			Value = value;
		}

		public FieldType Field { get; private set; }

		public string Value { get; private set; }
	}
}
