/*
 * Exposes one designation row's Designation column as a string, passing string.Empty to GetField
 * as its default.
 */
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
namespace Elledor.DataAccess.Views.Incident
{
	public class DesignationViewRow : Row
	{
		public DesignationViewRow(Table table, DataRow row) : base(table, row)
		{
		}
		public string Designation {
			get
			{
				return this.GetField<string>(TraxTeam.C_DESIGNATION, string.Empty);
			}
		}
	}
}
