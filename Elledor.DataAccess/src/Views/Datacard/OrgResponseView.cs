using System;

namespace Elledor.DataAccess.Views.Datacard
{
	/// <summary>
	/// Lists organizations joined to their response organization rows on organization ID, for the
	/// "Datacard" model.
	/// </summary>
	public class OrgResponseView : Elledor.DataAccess.Common.View
	{
		public OrgResponseView()
			: base( "Datacard", "OrgResponse" )
		{
			SelectCommandText = Sql;
		}

		private static string Sql = @"select o.OrganizationID, o.Name, o.ShortName, r.StateProvinceCode, r.IdentityCode, r.TypeCode from Organization o, ResponseOrganization r "
													+ " where o.organizationid = r.organizationid ";
	}
}
