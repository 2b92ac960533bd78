/*
 * Loads one TraxTeam record by TraxID together with the description of its NIMS type. Fill builds
 * the select and registers a TraxID equality parameter qualified with the t alias. It then appends
 * that parameter's clause as the WHERE condition and runs the base Fill.
 */
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxTeamReferenceView : View
	{
    public TraxTeamReferenceView(): base("Incident", "TraxTeamReferenceView")
    {
    }

    public void Fill(int traxID)
    {
      StringBuilder ssql = new StringBuilder();
      // The left outer join keeps the team row when no Reference row matches its code and
      // category, leaving NIMSType null.
      ssql.Append(@"SELECT t.TraxID, 
	            t.IdentityCode, 
	            t.Name, 
	            r.Description as NIMSType, 
	            t.Designation, 
	            t.SubKind, 
	            t.[Level], 
	            t.OrgTraxID, 
	            t.IsActive, 
	            t.RowID, 
	            t.RowCreated, 
	            t.RowVersion, 
	            t.RowStatus 
	            FROM TraxTeam t
		            LEFT OUTER JOIN Reference r
		            ON t.NIMSTYPE = r.Code AND r.ReferenceCategoryID = 36 ");
      Parameter parmTraxID = new Parameter( TraxTeamTable.TraxIDCol, traxID, Parameter.Operator.EQ, "t");
      AddSelectParameter(parmTraxID);

      ssql.Append(" WHERE " + parmTraxID.Clause);

      SelectCommandText = ssql.ToString();

      Fill();
    }
	}
}
