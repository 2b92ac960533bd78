namespace Elledor.Tags.Validation
{
	using Elledor.Tags.Properties;

	/// <summary>
	/// Defines result codes for validation operations.
	/// </summary>
	public enum ValidationResult : int
	{
		/// <summary>
		/// Indicates success.
		/// </summary>
		Ok = 0,

		/// <summary>
		/// Required field is missing.
		/// </summary>
		Required = 1,

		/// <summary>
		/// Length does not meet requirements.
		/// </summary>
		InvalidLength = 2,

		/// <summary>
		/// One or more subfields has an invalid value.
		/// </summary>
		InvalidSubfield = 3,

		/// <summary>
		/// Field value is inconsistent with a value elsewhere in the tag.
		/// </summary>
		InvalidContext = 4,

		/// <summary>
		/// Field value is outside the allowable range.
		/// </summary>
		OutOfRange = 5,
	}
}
