namespace Elledor.Tags.Validation
{
	using System.Collections.Generic;

	/// <summary>
	/// Defines an interface for validation.
	/// </summary>
	public interface IValidatable
	{
		/// <summary>
		/// Performs the validation operation.
		/// </summary>
		/// <returns>
		/// A set of <see cref="ValidationError"/> objects where one represents each invalid field.
		/// </returns>
		ICollection<ValidationError> Validate();
	}
}
