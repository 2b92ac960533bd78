/*
 * Reads card-verification history for trax entries on an incident and on every incident linked to
 * it as parent. Both fill methods share one inner query that joins card history to IncidentTrax
 * and TraxCard and numbers each trax's history rows newest first. Fill keeps only the latest row
 * per trax; FillByTraxID keeps every row for one trax. Both add a caller-chosen ordering only when
 * IsSafeOrderBy accepts it, and always end with ActivityDate descending.
 */
using System;
using System.Data.Common;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxCardView : View
    {
        public TraxCardView() : base("Incident", "TraxCard") {}

        /// <summary>
        /// Returns the full card history of one trax across the incident and its linked incidents.
        /// </summary>
        public void FillByTraxID(int incidentID, int traxID, String orderBy)
        {
            Parameter parentIncidentIDParam = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            Parameter traxIDParam = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "IncidentTrax");
            // The incidentID is bound a second time as @IncidentID2 so the union below adds the
            // parent incident itself to the linked incident IDs.
            Parameter incidentIDParam2 = new Parameter(IncidentTable.IncidentIDCol, incidentID, "@IncidentID2");
            AddSelectParameter(parentIncidentIDParam);
            AddSelectParameter(traxIDParam);
            AddSelectParameter(incidentIDParam2);


            StringBuilder selectString = new StringBuilder();
            // ROW_NUMBER restarts at 1 for each TraxID, newest first; three history rows at 08:00,
            // 09:00 and 10:00 get RowNumber 3, 2 and 1.
            selectString.Append(@"select * from (
            select Name,
            Issuer,
            SerialNumber,
            ExpireDate,
            TraxCard.TraxID,
            EmployeeAffiliation1, 
            EmployeeAffiliation2, 
            OrgAffiliation1, 
            OrgAffiliation2, 
            Fascn, 
            Guid, 
            X509Certificate, 
            CardType,
            tch.ActivityDate,
            tch.CertificateResult,
            tch.CardReason,
            tch.PinResult,
            tch.FingerprintResult,
            tch.FingerprintScore,
            tch.CardResult,
            ROW_NUMBER() OVER ( PARTITION BY IncidentTrax.TraxID ORDER BY tch.activitydate desc ) as RowNumber
            from IncidentTraxCardHistory as tch inner join IncidentTrax on tch.IncidentTraxID = IncidentTrax.IncidentTraxID 
            inner join TraxCard on IncidentTrax.TraxID = TraxCard.TraxID");
            selectString.Append(" WHERE ");
            selectString.Append(traxIDParam.Clause);
            selectString.Append(" AND ");
            selectString.Append(" incidenttrax.incidentID in (select incidentID from IncidentLink il WHERE ");
            selectString.Append(parentIncidentIDParam.Clause);
            // Unlike Fill, there is no RowNumber filter here, so every history row is returned;
            // the derived table still needs its alias x.
            selectString.Append(@" UNION select @IncidentID2 as IncidentID) ) x ");
            selectString.Append(" Order By ");
            // A null or empty orderBy, plain "ActivityDate" (which would repeat the final key), or
            // a string failing the character check adds nothing. "Name" gives "Order By Name,
            // ActivityDate desc".
            if (!String.IsNullOrEmpty(orderBy) && orderBy != "ActivityDate" && IsSafeOrderBy(orderBy))
            {
                selectString.Append(orderBy);
                selectString.Append(", ");
            }
            selectString.Append("ActivityDate desc");
            
            SelectCommandText = selectString.ToString();
            Fill();
        }

        /// <summary>
        /// Returns only the latest card history row per trax for the incident and its linked
        /// incidents.
        /// </summary>
        public void Fill(int incidentID, String orderBy)
        {
            Parameter parentIncidentIDParam = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            Parameter incidentIDParam2 = new Parameter(IncidentTable.IncidentIDCol, incidentID, "@IncidentID2");
            AddSelectParameter(parentIncidentIDParam);
            AddSelectParameter(incidentIDParam2);

            StringBuilder selectString = new StringBuilder();
            selectString.Append(@"select * from (
            select Name,
            Issuer,
            SerialNumber,
            ExpireDate,
            TraxCard.TraxID,
            EmployeeAffiliation1, 
            EmployeeAffiliation2, 
            OrgAffiliation1, 
            OrgAffiliation2, 
            Fascn, 
            Guid, 
            X509Certificate, 
            CardType,
            tch.ActivityDate,
            tch.CertificateResult,
            tch.CardReason,
            tch.PinResult,
            tch.FingerprintResult,
            tch.FingerprintScore,
            tch.CardResult,
            ROW_NUMBER() OVER ( PARTITION BY IncidentTrax.TraxID ORDER BY tch.activitydate desc ) as RowNumber
            from IncidentTraxCardHistory as tch inner join IncidentTrax on tch.IncidentTraxID = IncidentTrax.IncidentTraxID 
            inner join TraxCard on IncidentTrax.TraxID = TraxCard.TraxID");
            selectString.Append(" WHERE ");
            selectString.Append(" incidenttrax.incidentID in (select incidentID from IncidentLink il WHERE ");
            selectString.Append(parentIncidentIDParam.Clause);
            selectString.Append(@" UNION select @IncidentID2 as IncidentID) ");
            // Keeps RowNumber 1, the newest row per TraxID; in the 08:00/09:00/10:00 example only
            // the 10:00 row remains.
            selectString.Append(") x where RowNumber = 1 ");
            selectString.Append(" Order By ");
            if (!String.IsNullOrEmpty(orderBy) && orderBy != "ActivityDate" && IsSafeOrderBy(orderBy))
            {
                selectString.Append(orderBy);
                selectString.Append(", ");
            }
            selectString.Append("ActivityDate desc");

            SelectCommandText = selectString.ToString();
            Fill();
        }

        /// <summary>
        /// Returns false as soon as a character is not a letter, digit, underscore, dot, comma,
        /// space or square bracket, so quotes, parentheses or hyphens make the caller's ordering be
        /// dropped. Char.IsLetterOrDigit also accepts non-ASCII letters and digits, and an empty
        /// string returns true.
        /// </summary>
        private static bool IsSafeOrderBy(String orderBy)
        {
            foreach (char ch in orderBy)
            {
                if (!Char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != ',' && ch != ' ' && ch != '[' && ch != ']')
                    return false;
            }
            return true;
        }
    }
}
