/*
 * Loads TraxID and Name for each TraxOrganization whose IsExternal column is false, using the
 * parameter's clause as the WHERE condition.
 */
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident {
	public class WebOrganization : View {
		public WebOrganization()
			: base("Incident", "WebOrganization") {
		}

		public void Fill() {
			Parameter p = new Parameter(TraxOrganizationTable.IsExternalCol, false);
			AddSelectParameter(p); 
			
			StringBuilder sb = new StringBuilder();
			sb.Append("Select TraxID, Name From TraxOrganization");
			sb.Append(" WHERE ");
			sb.Append(p.Clause);
			  
			SelectCommandText = sb.ToString();
			base.Fill();
		}
	}
}
