/*
 * Loads organization rows tied to resource states. Each ResourceState row whose reference type is
 * the organization type and whose code is below 5 is joined to TraxOrganization on the resource
 * key, and four organization columns come back. Fill registers both filter parameters, builds the
 * whole statement including its WHERE text, and then runs the base View.Fill.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public class ResourceStateNonActiveOrg : View
   {
      public ResourceStateNonActiveOrg() : base("Incident", "ResourceStateNonActiveOrg") { }

      public void Fill()
      {
         // The last argument is the table name the clause is written against, which matters
         // because both joined tables appear in the statement.
         Parameter treadOnlyType = new Parameter(ResourceStateTable.ReferenceTraxTypeIDCol, (int)TraxType.Organization,
                                                 Parameter.Operator.EQ, "ResourceState");
         AddSelectParameter(treadOnlyType);

         Parameter codeParam = new Parameter(ResourceStateTable.ResourceStateCodeCol, 5,
                                             Parameter.Operator.LT, "ResourceState");
         AddSelectParameter(codeParam);

         // Select Organizations that have opted out
         StringBuilder sqlText = new StringBuilder();

         sqlText.Append(String.Format("Select TraxOrganization.{0}, TraxOrganization.{1}, TraxOrganization.{2}, TraxOrganization.{3} " +
                                      "From TraxOrganization INNER JOIN ResourceState ON ResourceState.{4} = TraxOrganization.{0}",
                                      TraxOrganization.C_TRAXID, TraxOrganization.C_STATETERRITORYCODE, TraxOrganization.C_TYPECODE, TraxOrganization.C_IDENTITYCODE,
                                      ResourceState.C_RESOURCEPK));

         // Other views set SelectWhereText, but this one writes the WHERE text straight into
         // SelectCommandText. The two clauses therefore rely on the parameters added above being
         // registered before base.Fill runs.
         sqlText.Append(" WHERE ");        
         sqlText.Append(treadOnlyType.Clause);
         sqlText.Append(" AND ");
         sqlText.Append(codeParam.Clause);

         SelectCommandText = sqlText.ToString();
         base.Fill();
      }
   }
}
