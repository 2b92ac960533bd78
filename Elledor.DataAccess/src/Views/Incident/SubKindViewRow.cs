/*
 * Exposes one row's SubKind column as a string, passing string.Empty to GetField as its default.
 */
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
namespace Elledor.DataAccess.Views.Incident
{
	public class SubKindViewRow : Row
	{
		public SubKindViewRow(Table table, DataRow row) : base(table, row)
		{
		}
		public string SubKind {
			get
			{
				return this.GetField<string>(TraxTeam.C_SUBKIND, string.Empty);
			}
		}
	}
}
