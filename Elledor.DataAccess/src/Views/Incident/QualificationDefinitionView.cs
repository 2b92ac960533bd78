/*
 * Loads qualification definitions together with their credential-qualification link rows, chosen
 * either by an equipment key or by organization and equipment codes. Each method first calls
 * ClearSelectParameters and then builds its SQL in a StringBuilder. It assigns the text to
 * SelectCommandText and only then calls Fill, so the rows land in the view set up by the base
 * constructor with "Incident" and "Qualifications".
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    public class QualificationDefinitionView : View
    {
        public QualificationDefinitionView()
            : base("Incident", "Qualifications")
        {
        }

        /// <summary>
        /// Returns every qd and tcq column for the rows that pass the equipment-key clause.
        /// </summary>
        public void GetEquipmentQuals(int equipmentPK)
        {

            ClearSelectParameters();
            StringBuilder sb = new StringBuilder();

            Parameter equipmentPKParameter = new Parameter(TraxEquipment.C_TRAXID, Parameter.DataType.Int32, equipmentPK, "@TraxID");
            // The joins are LEFT JOINs, so before the WHERE runs, a definition with no
            // TraxCredentialQual row is still present, with its tcq columns null.
            sb.Append("SELECT qd.*, tcq.* ");
            sb.Append("FROM QualificationDefinition qd ");
            sb.Append("LEFT JOIN TraxCredentialQual tcq ON tcq.QualificationDefinitionID = qd.QualificationDefinitionID ");
            sb.Append("LEFT JOIN TraxCredential tc on tc.TraxCredentialID = tcq.TraxCredentialID ");
            sb.Append(" WHERE ");
            sb.Append(equipmentPKParameter.Clause);


            // Fill takes no arguments, so the query reaches it only through SelectCommandText,
            // which has to be assigned first.
            SelectCommandText = sb.ToString();
            Fill();
        }

        /// <summary>
        /// Uses the same select as GetEquipmentQuals and adds the credential's organization and
        /// that organization's equipment. The four code clauses are joined with AND, so a row is
        /// kept only when all of them match.
        /// </summary>
        public void GetEquipmentQualsByLK(string countryCode, string stateTerritoryCode, string organizationTypeCode, string organizationIdentityCode, string equipmentIdentityCode)
        {
            ClearSelectParameters();
            StringBuilder sb = new StringBuilder();

            Parameter pStateTerritoryCode = new Parameter(TraxOrganization.C_STATETERRITORYCODE, Parameter.DataType.String, stateTerritoryCode, "@StateTerritoryCode");
            Parameter pTypeCode = new Parameter(TraxOrganization.C_TYPECODE, Parameter.DataType.String, organizationTypeCode, "@TypeCode");
            Parameter pIdentityCode = new Parameter(TraxOrganization.C_IDENTITYCODE, Parameter.DataType.String, organizationIdentityCode, "@OrgizationIdentityCode");
            Parameter peIdentityCode = new Parameter(TraxEquipment.C_IDENTITYCODE, Parameter.DataType.String, equipmentIdentityCode, "@EquipmentIdentityCode");
            sb.Append("SELECT qd.*, tcq.* ");
            sb.Append("FROM QualificationDefinition qd ");
            sb.Append("LEFT JOIN TraxCredentialQual tcq ON tcq.QualificationDefinitionID = qd.QualificationDefinitionID ");
            sb.Append("LEFT JOIN TraxCredential tc on tc.TraxCredentialID = tcq.TraxCredentialID ");
            sb.Append("LEFT JOIN TraxOrganization to on tc.OrgTraxID = to.TraxID ");
            // Equipment is joined through the organization, not through the credential, so each
            // equipment item of the credential's organization pairs with the row before the WHERE
            // filter runs.
            sb.Append("LEFT JOIN TraxEquipment te on to.TraxID = te.OrgTraxID ");
            sb.Append(" WHERE ");
            sb.Append(pStateTerritoryCode.Clause);
            sb.Append(" AND ");
            sb.Append(pTypeCode.Clause);
            sb.Append(" AND ");
            sb.Append(pIdentityCode.Clause);
            sb.Append(" AND ");
            sb.Append(peIdentityCode.Clause);
            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
