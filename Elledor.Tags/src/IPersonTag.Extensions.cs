using System;
using System.Text;

namespace Elledor.Tags
{
	/// <summary>
	/// Provides certain extension methods for <see cref="IPersonTag"/> implementations.
	/// </summary>
	public static class IPersonTagExtensions
	{
		internal const string FLD_BIRTHDATE = "BirthDate";
		internal const string FLD_FIRSTNAME = "FirstName";
		internal const string FLD_LASTNAME  = "LastName";

		/// <summary>
		/// Creates a <see cref="System.String"/> object from the specified person descriptor.
		/// </summary>
		/// <param name="self">The <see cref="IPersonTag"/> to represent as a <see cref="System.String"/>.</param>
		/// <returns>A <see cref="System.String"/> representing the person.</returns>
		public static string MakeString(this IPersonTag self)
		{
			var last = self.LastName  ?? string.Empty;
			var first = self.FirstName ?? string.Empty;
			var id = self.IdentityCode ?? string.Empty;

			var buffer = new StringBuilder(last.Length + first.Length + id.Length + 3);

			// The id always comes first; the last name follows after a space, and the first name
			// follows after ", " when a last name is present. For example, "7 Doe, Jane", or "7
			// Jane" when there is no last name.
			buffer.Append(id);
			if(last.Length > 0)
			{
				buffer.Append(' ').Append(last);
			}
			if(first.Length > 0)
			{
				if(last.Length > 0) buffer.Append(", ");
				else if(buffer.Length > 0) buffer.Append(' ');
				buffer.Append(first);
			}

			return buffer.ToString();
		}
	}
}
