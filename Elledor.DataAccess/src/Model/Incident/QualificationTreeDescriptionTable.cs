namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Strongly-typed table/row container for the QualificationTreeDescription Table.
	/// </summary>
	/// <remarks>
	///		This table container was originally based on the QualificationTree Table.
	/// </remarks>
	public class QualificationTreeDescriptionTable :
		QualificationTreeTable
	{
		/// <summary>
		/// Wraps the DataRow at the index in a new row object on each call, so two reads give two
		/// wrappers over the same data.
		/// </summary>
		public QualificationTreeDescription this[int idx]
		{
			get
			{
				System.Data.DataRow row = this.DataTable.Rows[idx];
				QualificationTreeDescription rowObj = new QualificationTreeDescription(this, row);

				return rowObj;
			}
		}
	}
}
