using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Strongly-typed row class for the QualificationTreeDescription Table.
	/// </summary>
	/// <remarks>
	///		This row class was originally based on the QualificationTree Table.
	/// </remarks>
	public class QualificationTreeDescription :
		QualificationTree
	{
		public QualificationTreeDescription(Table table, System.Data.DataRow row) : base(table, row) {}
		/// <summary>
		/// Hides the base constant with the same column name so this row reads and writes its own
		/// Description field.
		/// </summary>
		public new static readonly string C_DESCRIPTION = "Description";

		public string Description
		{
			get { return GetField<string>(C_DESCRIPTION, string.Empty); }
			// Values longer than 256 characters are limited by SetField to that length.
			set { SetField(C_DESCRIPTION, value, 256); }
		}

		/// <summary>
		/// Appends the Description field to the base row text, so the output starts with the
		/// QualificationTree fields.
		/// </summary>
		public override string ToString()
		{
			string retVal;

			retVal = base.ToString();
			retVal += " | " + C_DESCRIPTION + "=";
			retVal += this.Description;

			return retVal;
		}
	}
}
