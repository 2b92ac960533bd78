/*
 * Maps the Incident database table into an in-memory DataTable and gives typed queries and edits
 * over it. Static Column fields describe each column once. The static constructor registers them
 * in ColumnsDict, and every instance constructor copies them, plus fixed SELECT, INSERT, UPDATE
 * and DELETE text, onto the base Table and builds matching DataColumns. Most Fill methods follow
 * one pattern: create Parameter objects, register them with AddSelectParameter, splice each
 * Parameter.Clause into SelectWhereText or a full SelectCommandText, then call Fill. Rows are
 * handed out as Incident wrappers over the underlying DataRows and saved back through Update. The
 * start, end and resume methods give the device and log tables they create this table's
 * Transaction, so related writes share it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Typed table over the Incident rows, built on the shared Table base. Each query method sets
    /// select parameters and where or command text on this instance before calling Fill, and that
    /// text is still set on the instance after the method returns.
    /// </summary>
    public class IncidentTable : Table
    {
        /// <summary>
        /// Used by the FillByApplicationCode and FillSortBy overloads, which format a member
        /// straight into ORDER BY text. Formatting an enum member writes its member name, so each
        /// member name has to be a real column name in the Incident table.
        /// </summary>
        public enum IncidentColumn
        {
            IncidentID,
            TypeID,
            Name,
            RunNumber,
            IsTraining,
            InProgress,
            IsExternal,
            StartDate,
            EndDate,
            OrgTraxID,
            LocationID,
            ExternalIncidentID,
            ApplicationCode,
            IsObsolete,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        #region Constants
        /// <summary>
        /// One-letter codes stored in the ApplicationCode column. ApplicationCodeString and
        /// ApplicationCodeEnum translate between these and Enum_ApplicationCode. APP_MOBILEPIV has
        /// a case in neither switch, so ApplicationCodeEnum("P") returns UNDEFINED.
        /// </summary>
        public const string APP_EVACTRAX = "E";
        public const string APP_RAPIDTAG = "R";
        public const string APP_FIRETRAX = "F";
        public const string APP_MEDTRAX = "M";
        public const string APP_COMMAND = "C";
        public const string APP_MOBILEPIV = "P";
        public const string APP_UNDEFINED = "U";
        public const string APP_MOBILEEXPRESS = "X";
        public const string APP_TRACK = "T";
        public const string APP_DISPATCHED = "D";
        #endregion

        #region Static
        /// <summary>
        /// Falls back to APP_UNDEFINED for any enum value that has no case, because retCode starts
        /// at that value and only a matching case overwrites it. For example, MEDTRAX gives "M",
        /// while UNDEFINED or an unmapped value gives "U".
        /// </summary>
        public static string ApplicationCodeString(Enum_ApplicationCode ac)
        {
            string retCode = APP_UNDEFINED;
            switch (ac)
            {
                case Enum_ApplicationCode.RAPIDTAG:
                    retCode = APP_RAPIDTAG;
                    break;
                case Enum_ApplicationCode.MEDTRAX:
                    retCode = APP_MEDTRAX;
                    break;
                case Enum_ApplicationCode.FIRETRAX:
                    retCode = APP_FIRETRAX;
                    break;
                case Enum_ApplicationCode.EVACTRAX:
                    retCode = APP_EVACTRAX;
                    break;
                case Enum_ApplicationCode.COMMAND:
                    retCode = APP_COMMAND;
                    break;
                case Enum_ApplicationCode.MOBILEEXPRESS:
                    retCode = APP_MOBILEEXPRESS;
                    break;
                case Enum_ApplicationCode.TRACK:
                    retCode = APP_TRACK;
                    break;
                case Enum_ApplicationCode.DISPATCHED:
                    retCode = APP_DISPATCHED;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Reverse of ApplicationCodeString. A C# string switch compares ordinally, so "m" matches
        /// nothing. A null string reaches no case without throwing. Both, like "U" itself, come
        /// back as UNDEFINED.
        /// </summary>
        public static Enum_ApplicationCode ApplicationCodeEnum(string ac)
        {
            Enum_ApplicationCode retCode = Enum_ApplicationCode.UNDEFINED;
            switch (ac)
            {
                case APP_RAPIDTAG:
                    retCode = Enum_ApplicationCode.RAPIDTAG;
                    break;
                case APP_MEDTRAX:
                    retCode = Enum_ApplicationCode.MEDTRAX;
                    break;
                case APP_FIRETRAX:
                    retCode = Enum_ApplicationCode.FIRETRAX;
                    break;
                case APP_EVACTRAX:
                    retCode = Enum_ApplicationCode.EVACTRAX;
                    break;
                case APP_COMMAND:
                    retCode = Enum_ApplicationCode.COMMAND;
                    break;
                case APP_MOBILEEXPRESS:
                    retCode = Enum_ApplicationCode.MOBILEEXPRESS;
                    break;
                case APP_TRACK:
                    retCode = Enum_ApplicationCode.TRACK;
                    break;
                case APP_DISPATCHED:
                    retCode = Enum_ApplicationCode.DISPATCHED;
                    break;
            }

            return retCode;
        }
        #endregion

        /// <summary>
        /// Copies the editable fields from a detached Incident onto the stored row with the same
        /// IncidentID and saves it. Returns false and writes nothing when no row has that ID.
        /// OrgTraxID, ApplicationCode, IsObsolete and the Row* columns keep their stored values
        /// because they are not copied.
        /// </summary>
        public bool UpdateCommandIncident(Incident incident)
        {
            this.FillByPk(incident.IncidentID);

            // An empty result after loading by primary key is how a missing incident is detected
            // here.
            if (this.Rows.Count > 0)
            {
                Incident i = this[0];

                i.EndDate = incident.EndDate;
                i.ExternalIncidentID = incident.ExternalIncidentID;
                i.InProgress = incident.InProgress;
                i.IsExternal = incident.IsExternal;
                i.IsTraining = incident.IsTraining;
                i.LocationID = incident.LocationID;
                i.Name = incident.Name;
                i.RunNumber = incident.RunNumber;
                i.StartDate = incident.StartDate;
                i.TypeID = incident.TypeID;

                this.Update();
                return true;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Narrower than UpdateCommandIncident: only Name, RunNumber, TypeID and IsTraining are
        /// copied. Row 0 is read without a count check, so the caller has to pass the ID of an
        /// incident that exists in the database.
        /// </summary>
        public void UpdateIncident(Incident incident)
        {
            this.FillByPk(incident.IncidentID);
            Incident i = this[0];

            i.Name = incident.Name;
            i.RunNumber = incident.RunNumber;
            i.TypeID = incident.TypeID;
            i.IsTraining = incident.IsTraining;

            this.Update();
        }

        /// <summary>
        /// Loads the external, non-obsolete incidents of one organisation that have the requested
        /// InProgress state. Each Parameter whose Clause appears in the where text is also passed
        /// to AddSelectParameter.
        /// </summary>
        public void FillWithExternalIncidents(int orgTraxID, bool inProgress)
        {
            Parameter paramInProgress = new Parameter(InProgressCol, inProgress);
            this.AddSelectParameter(paramInProgress);

            Parameter paramIsExternal = new Parameter(IsExternalCol, true);
            this.AddSelectParameter(paramIsExternal);

            Parameter paramIsObsolete = new Parameter(IsObsoleteCol, false);
            this.AddSelectParameter(paramIsObsolete);

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID);
            this.AddSelectParameter(paramOrgTraxID);

            // For any input, the text has the shape WHERE <InProgress> AND <IsExternal> AND
            // <IsObsolete> AND <OrgTraxID> order by <C_NAME column>, <C_RUNNUMBER column>, so
            // incidents sharing a name are ordered by run number.
            this.SelectWhereText = new StringBuilder()
                .Append(" WHERE ")
                .Append(paramInProgress.Clause)
                .Append(" AND ")
                .Append(paramIsExternal.Clause)
                .Append(" AND ")
                .Append(paramIsObsolete.Clause)
                .Append(" AND ")
                .Append(paramOrgTraxID.Clause)
                .Append(" order by ")
                .Append(Incident.C_NAME)
                .Append(", ")
                .Append(Incident.C_RUNNUMBER)
                .ToString();

            this.Fill();
        }

        /// <summary>
        /// Loads in-progress, external, non-obsolete incidents of one organisation whose time span
        /// overlaps a window: StartDate at or before maxStart, and EndDate either null or at or
        /// after minEnd. Example with maxStart 12:00 and minEnd 08:00: an incident started at 09:00
        /// with no end date matches, one that ended at 07:00 does not, and one started at 13:00
        /// does not.
        /// </summary>
        public void FillWithExternalIncidents(int orgTraxId, DateTime maxStart, DateTime minEnd)
        {
            var paramIsExternal = new Parameter(IsExternalCol, true);
            var paramIsObsolete = new Parameter(IsObsoleteCol, false);
            var paramInProgress = new Parameter(InProgressCol, true);
            var paramOrgTraxId = new Parameter(OrgTraxIDCol, orgTraxId);

            var paramStartBefore = new Parameter(StartDateCol, maxStart, Parameter.Operator.LTE);
            var paramEndAfter = new Parameter(EndDateCol, minEnd, Parameter.Operator.GTE);
            // Only this Parameter's Clause text is used, as the first half of the parenthesised OR
            // group below.
            var paramEndNull = new Parameter(EndDateCol, (object)null, Parameter.Operator.EQ);

            AddSelectParameter(paramIsExternal);
            AddSelectParameter(paramIsObsolete);
            AddSelectParameter(paramInProgress);
            AddSelectParameter(paramOrgTraxId);
            AddSelectParameter(paramStartBefore);
            AddSelectParameter(paramEndAfter);

            var sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(paramIsExternal.Clause);
            sb.Append(" and ");
            sb.Append(paramIsObsolete.Clause);
            sb.Append(" and ");
            sb.Append(paramInProgress.Clause);
            sb.Append(" and ");
            sb.Append(paramOrgTraxId.Clause);
            sb.Append(" and ");
            sb.Append(paramStartBefore.Clause);
            // The parentheses keep the OR local to the end-date test. In SQL, AND binds tighter
            // than OR, so without them any row with EndDate at or after minEnd would match
            // regardless of organisation, external or progress state.
            sb.Append(" and (");
            sb.Append(paramEndNull.Clause);
            sb.Append(" or ");
            sb.Append(paramEndAfter.Clause);
            sb.Append(")");
            this.SelectWhereText = sb.ToString();

            Fill();
        }

        /// <summary>
        /// Loads every external incident of the organisation, whatever its InProgress or IsObsolete
        /// value. There is no ORDER BY, so row order is whatever the database returns.
        /// </summary>
        public void FillWithExternalIncidents(int OrgTraxID)
        {
            Parameter paramIsExternal = new Parameter(IsExternalCol, true);
            this.AddSelectParameter(paramIsExternal);

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, OrgTraxID);
            this.AddSelectParameter(paramOrgTraxID);

            this.SelectWhereText = " WHERE " + paramOrgTraxID.Clause + " AND " + paramIsExternal.Clause;

            this.Fill();
        }

        /// <summary>
        /// Shortcut that excludes no incident and keeps external incidents. Because appCode is a
        /// params array, calling it with only orgTraxID passes an empty array, which the full
        /// overload treats as no application filter.
        /// </summary>
        public void FillWithOpenIncidents(int? orgTraxID, params string[] appCode)
        {
            FillWithOpenIncidents(orgTraxID, null, true, appCode);
        }

        /// <summary>
        /// Builds the where text step by step. It always starts with InProgress = true and then
        /// appends only the filters whose inputs are present. The result is ordered newest first by
        /// StartDate.
        /// </summary>
        public void FillWithOpenIncidents(int? orgTraxID, int? incidentToExclude, bool includeExternal, params string[] appCode)
        {
            this.Clear();

            Parameter paramInProgress = new Parameter(InProgressCol, true);
            this.AddSelectParameter(paramInProgress);

            StringBuilder whereText = new StringBuilder()
                .Append(" where ")
                .Append(paramInProgress.Clause);

            // A non-null value adds a not-equal test. For example, 42 keeps every open incident
            // except IncidentID 42.
            if (incidentToExclude != null)
            {
                var paramIncidentID = new Parameter(IncidentIDCol, incidentToExclude, Parameter.Operator.NEQ);
                AddSelectParameter(paramIncidentID);
                whereText.Append(" and ").Append(paramIncidentID.Clause);
            }

            // When includeExternal is false, only rows whose IsExternal equals 0 remain.
            if (!includeExternal)
            {
                var paramIsExternal = new Parameter(IsExternalCol, 0);
                AddSelectParameter(paramIsExternal);
                whereText.Append(" and ").Append(paramIsExternal.Clause);
            }

            // A null or empty array skips this filter, so incidents of every application code
            // match.
            if (appCode != null && appCode.Length > 0)
            {
                // The codes are not bound as parameters. ItemsToSQLInString writes them straight
                // into whereText after the column name and a single space.
                whereText.Append(" and ").Append(Incident.C_APPLICATIONCODE).Append(' ');
                DataUtility.ItemsToSQLInString(appCode, whereText, false);
            }

            // A null orgTraxID leaves out the organisation test, so open incidents of all
            // organisations are returned.
            if (orgTraxID != null)
            {
                var paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID);
                AddSelectParameter(paramOrgTraxID);
                whereText.Append(" and ").Append(paramOrgTraxID.Clause);
            }

            // ORDER BY is appended last because every conditional filter above has to come before
            // it in the SQL text.
            this.SelectWhereText = whereText.Append(" order by ").Append(Incident.C_STARTDATE).Append(" desc").ToString();

            this.Fill();
        }

        /// <summary>
        /// Loads every incident with InProgress false across all organisations and application
        /// codes, ordered by EndDate ascending, so the incident that ended earliest comes first.
        /// </summary>
        public void FillWithClosedIncidents()
        {
            Clear();

            Parameter paramInProgress = new Parameter(InProgressCol, false);
            this.AddSelectParameter(paramInProgress);

            StringBuilder whereText = new StringBuilder();
            whereText.Append(" where ");
            whereText.Append(paramInProgress.Clause);
            whereText.Append(" order by ");
            whereText.Append(EndDateCol.Name);

            this.SelectWhereText = whereText.ToString();

            this.Fill();
        }

        /// <summary>
        /// Returns the most recently started in-progress incident for one application code and
        /// organisation, or null when none matches. Several incidents can be open at once, and the
        /// DESC order on StartDate is what makes row 0 the latest. For example, if two incidents
        /// started at 08:00 and 10:00, the 10:00 one is returned.
        /// </summary>
        public Incident FillWithOpenIncident(Enum_ApplicationCode ac, int OrgTraxID)
        {
            Incident ret = null;

            Clear();

            Parameter paramInProgress = new Parameter(InProgressCol, true, Parameter.Operator.EQ);
            this.AddSelectParameter(paramInProgress);

            // The enum is turned into its one-letter code first, so an unmapped enum value
            // searches for rows stored with APP_UNDEFINED.
            Parameter paramApplicationCode = new Parameter(ApplicationCodeCol, ApplicationCodeString(ac), Parameter.Operator.EQ);
            this.AddSelectParameter(paramApplicationCode);

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, OrgTraxID, Parameter.Operator.EQ);
            this.AddSelectParameter(paramOrgTraxID);

            StringBuilder whereText = new StringBuilder();
            whereText.Append(" WHERE ");
            whereText.Append(paramInProgress.Clause);
            whereText.Append(" AND ");
            whereText.Append(paramApplicationCode.Clause);
            whereText.Append(" AND ");
            whereText.Append(paramOrgTraxID.Clause);
            whereText.Append(" ORDER BY ");
            whereText.Append(StartDateCol.Name);
            whereText.Append(" DESC");

            this.SelectWhereText = whereText.ToString();

            this.Fill();

            // The typed Rows wrapper builds a new Incident around DataRow 0 on this access.
            if (this.Rows.Count > 0)
                ret = this.Rows[0];

            return ret;
        }

        /// <summary>
        /// Replaces the whole select command, not only the where text, with a SELECT * over
        /// Incident. The query is restricted to the APP_MEDTRAX application code and ordered newest
        /// RowCreated first.
        /// </summary>
        public void FillWithDailyRunIncidents()
        {
            Parameter paramApplicationCode = new Parameter(ApplicationCodeCol, APP_MEDTRAX);
            this.AddSelectParameter(paramApplicationCode);

            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("SELECT * from Incident ");
            cmdText.Append(" WHERE ");
            cmdText.Append(paramApplicationCode.Clause);
            cmdText.Append(" ORDER BY RowCreated DESC");

            this.SelectCommandText = cmdText.ToString();

            this.Fill();
        }

        /// <summary>
        /// Limits the result to one application code and to the IncidentIDs in the list.
        /// </summary>
        public void FillByApplicationCode(Enum_ApplicationCode ac, IncidentTable.IncidentColumn col, bool Ascending, List<int> incidents)
        {
            this.Recycle();
            string incWhereText = DataUtility.ArrayToSQLInString<int>(Incident.C_INCIDENTID, incidents.ToArray());
            // If the helper gives back null or empty IN text for the list, no where text is set
            // and Fill is not called.
            if (!string.IsNullOrEmpty(incWhereText))
            {
                // The format indexes are not in reading order: {4} is the IncidentID IN test, and
                // {2}{3} are the sort column and the optional DESC. Example: MEDTRAX, col Name and
                // Ascending false give WHERE <app column> = 'M' AND <IN text> ORDER BY Name DESC.
                // The code is quoted literally, not bound.
                this.SelectWhereText = string.Format(" WHERE {0} = '{1}' AND {4} ORDER BY {2}{3}",
                    Incident.C_APPLICATIONCODE,
                    ApplicationCodeString(ac),
                    col,
                    (Ascending ? "" : " DESC"),
                    incWhereText);

                this.Fill();
            }
        }

        public void FillByApplicationCode(Enum_ApplicationCode ac, IncidentColumn col, bool Ascending)
        {
            // Wraps the one converted code in a one-element array so the string[] overload does
            // the query.
            FillByApplicationCode(new string[] { ApplicationCodeString(ac) }, col, Ascending);
        }

        /// <summary>
        /// Converts each enum value in order. Duplicates are kept, and unmapped values become
        /// APP_UNDEFINED entries in the list.
        /// </summary>
        public void FillByApplicationCode(Enum_ApplicationCode[] ac, IncidentColumn col, bool Ascending)
        {
            List<string> acList = new List<string>();
            foreach (Enum_ApplicationCode code in ac)
            {
                acList.Add(ApplicationCodeString(code));
            }

            FillByApplicationCode(acList.ToArray(), col, Ascending);
        }

        public void FillByApplicationCode(string ApplicationCode, IncidentTable.IncidentColumn col, bool Ascending)
        {
            FillByApplicationCode(new string[] { ApplicationCode }, col, Ascending);
        }

        /// <summary>
        /// The enum, enum-array and single-string overloads end here. ArrayToSQLInString renders
        /// the codes as literal text rather than bound parameters. col is formatted by its member
        /// name, so IncidentColumn.StartDate with Ascending false gives ORDER BY StartDate DESC.
        /// </summary>
        public void FillByApplicationCode(string[] ApplicationCodes, IncidentTable.IncidentColumn col, bool Ascending)
        {
            this.Clear();

            this.SelectWhereText = string.Format(" WHERE {0} {1} ORDER BY {2}{3}",
                Incident.C_APPLICATIONCODE,
                DataUtility.ArrayToSQLInString(ApplicationCodes),
                col,
                (Ascending ? "" : " DESC"));

            this.Fill();
        }

        /// <summary>
        /// Same filter as the single-enum overload, but the ORDER BY text is the orderby string
        /// taken verbatim, so it can name several columns. For example, "StartDate DESC, Name" with
        /// Ascending false becomes ORDER BY StartDate DESC, Name DESC, because the suffix attaches
        /// only to the last column.
        /// </summary>
        public void FillByApplicationCode(Enum_ApplicationCode ac, IncidentTable.IncidentColumn col, string orderby, bool Ascending)
        {
            this.Clear();

            string[] ApplicationCodes = new string[] { ApplicationCodeString(ac) };

            this.SelectWhereText = string.Format(" WHERE {0} {1} ORDER BY {2}{3}",
                Incident.C_APPLICATIONCODE,
                DataUtility.ArrayToSQLInString(ApplicationCodes),
                orderby,
                (Ascending ? "" : " DESC"));

            this.Fill();


        }

        /// <summary>
        /// Iterator method: nothing runs, not even Clear or Fill, until enumeration starts. It then
        /// yields only the rows this call's Fill added. rowIndex keeps the pre-Fill count, so with
        /// clearTable false, 5 rows already present and a fill that brings the count to 8, it
        /// yields rows 5, 6 and 7.
        /// </summary>
        public IEnumerable<Incident> GetIncidents(string primarySort, string secondarySort, bool clearTable, params string[] applicationCodes)
        {
            Clear(clearTable);

            // AppendItems writes the application-code condition after " where ". The capacity of
            // 128 only pre-sizes the builder.
            StringBuilder whereText = StringBuilderExtensions.AppendItems(new StringBuilder(" where ", 128), Incident.C_APPLICATIONCODE, applicationCodes);
            // A secondary sort is used only together with a primary one. A secondarySort given
            // alone is ignored.
            if (!String.IsNullOrEmpty(primarySort))
            {
                whereText.Append(" order by ").Append(primarySort);
                if (!String.IsNullOrEmpty(secondarySort))
                    whereText.Append(", ").Append(secondarySort);
            }

            SelectWhereText = whereText.ToString();

            int rowIndex = DataTable.Rows.Count;

            Fill();

            // The count is read once after Fill, so rows added to the table while the caller is
            // still iterating are not yielded.
            int rowCount = DataTable.Rows.Count;
            while (rowIndex < rowCount)
            {
                yield return this[rowIndex];
                rowIndex++;
            }
        }

        /// <summary>
        /// Loads every incident with no filter, sorted by the member name of col. For example,
        /// IncidentColumn.RunNumber ascending gives ORDER BY RunNumber.
        /// </summary>
        public void FillSortBy(IncidentTable.IncidentColumn col, bool Ascending)
        {
            this.Clear();

            this.SelectWhereText = string.Format(" ORDER BY {0}{1}",
                col,
                (Ascending ? "" : " DESC"));

            this.Fill();
        }

        /// <summary>
        /// Looks only at rows already loaded in memory, not the database, through a
        /// DataTable.Select expression. Returns true when at least one loaded row has InProgress 1
        /// and a TypeID other than 10.
        /// </summary>
        public bool HasOpenIncidents()
        {
            DataRow[] incidentRow = this.DataTable.Select("InProgress = 1 AND TypeID <> 10");

            if (incidentRow.Length == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns one string per loaded row, in table order, formatted by ToLongDateString under
        /// the current culture. Duplicates are kept, so two incidents created on the same day give
        /// two equal strings. A DBNull RowCreated makes Convert.ToDateTime throw.
        /// </summary>
        public List<string> IncidentDates()
        {
            List<string> incidentDateList = new List<string>();

            for (int i = 0; i < this.DataTable.Rows.Count; i++)
            {
                incidentDateList.Add(Convert.ToDateTime(this.DataTable.Rows[i]["RowCreated"]).ToLongDateString());
            }

            return incidentDateList;
        }

        /// <summary>
        /// Sets InProgress false on every loaded incident of one application code and saves them
        /// all with a single Update. EndDate is not touched here, unlike in the EndIncident
        /// methods.
        /// </summary>
        public void CloseAllIncidents(Enum_ApplicationCode appCode)
        {
            Clear(true);
            this.FillByApplicationCode(appCode, IncidentColumn.Name, false);

            foreach (DataRow incidentRow in this.DataTable.Rows)
            {
                // The wrapper is discarded right away. The loop relies on the setter writing into
                // incidentRow, so the later Update finds the change on the DataRow itself.
                Incident incident = new Incident(this, incidentRow);
                incident.InProgress = false;
            }

            this.Update();
        }

        /// <summary>
        /// Works only on rows already loaded and does not query the database, so an incident that
        /// is not in memory is left alone. EndDate is not changed, unlike in ResumeIncident, which
        /// resets it to DateTime.MinValue.
        /// </summary>
        public void ReOpenIncident(Incident incident)
        {
            // The ID is converted to text and passed through SqlString before it goes into the
            // DataTable.Select filter expression.
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", Incident.C_INCIDENTID, DataUtility.SqlString(incident.IncidentID.ToString())));

            if (rows.Length > 0)
            {
                Incident i = new Incident(this, rows[0]);
                i.InProgress = true;
                this.Update();
            }
        }

        /// <summary>
        /// First link of a chain of overloads. It takes the organisation from
        /// traxOrganization.TraxID, forces isExternal false and uses int.MinValue as
        /// externalIncidentID, the value EnumerateIncidentHierarchy reads as the end of the
        /// external chain.
        /// </summary>
        public Incident StartIncident(string name, string runNumber, Enum_ApplicationCode ApplicationCode, bool isTrainingIncident, int typeID, TraxOrganization traxOrganization, string deviceUID, string deviceName, out int incidentDeviceID)
        {
            return StartIncident(name, runNumber, ApplicationCode, isTrainingIncident, typeID, traxOrganization.TraxID, deviceUID, deviceName, false, out incidentDeviceID, int.MinValue);
        }

        public Incident StartIncident(string name, string number,
            Enum_ApplicationCode ApplicationCode, bool isTraining, int typeID, int orgID, string deviceUID, string deviceName, bool isExternal,
            out int incidentDeviceID)
        {
            // Passes int.MinValue as externalIncidentID, so an incident started this way has no
            // parent in EnumerateIncidentHierarchy.
            return StartIncident(name, number, ApplicationCode, isTraining, typeID, orgID, deviceUID, deviceName, isExternal, out incidentDeviceID, int.MinValue);
        }

        public Incident StartIncident(string name, string number,
            Enum_ApplicationCode ApplicationCode, bool isTraining, int typeID, int orgID, string deviceUID,
            string deviceName, bool isExternal, out int incidentDeviceID, int externalIncidentID)
        {
            // The start time is the current UTC time, matching the Utc DateTimeMode given to
            // StartDate in the constructor.
            return StartIncident(name, number, ApplicationCode, DateTime.UtcNow, isTraining, typeID, orgID, deviceUID, deviceName, isExternal, out incidentDeviceID, externalIncidentID);
        }

        public Incident StartIncident(string name, string number,
            Enum_ApplicationCode ApplicationCode, DateTime startDate, bool isTraining, int typeID, int orgID, string deviceUID,
            string deviceName, bool isExternal, out int incidentDeviceID, int externalIncidentID)
        {
            // Converts the enum to its stored one-letter code. An unmapped enum value is saved as
            // APP_UNDEFINED.
            return StartIncident(name, number, ApplicationCodeString(ApplicationCode), startDate, isTraining, typeID, orgID, deviceUID,
                deviceName, isExternal, out incidentDeviceID, externalIncidentID);
        }

        /// <summary>
        /// Inserts the incident row, then a device row linked to it. Update has to run first
        /// because IncidentID is the identity column, left out of the INSERT column list, and the
        /// device row is keyed by newIncident.IncidentID.
        /// </summary>
        public Incident StartIncident(string name, string number,
            string ApplicationCode, DateTime startDate, bool isTraining, int typeID, int orgID, string deviceUID,
            string deviceName, bool isExternal, out int incidentDeviceID, int externalIncidentID)
        {
            // LocationID, EndDate, IsObsolete and the Row* columns are not set by this overload
            // and stay at whatever NewRow and Incident give them.
            Incident newIncident = AddNewRow();

            newIncident.Name = name;
            newIncident.RunNumber = number;
            newIncident.ApplicationCode = ApplicationCode;
            newIncident.StartDate = startDate;
            newIncident.IsTraining = isTraining;
            newIncident.InProgress = true;
            newIncident.OrgTraxID = orgID;
            newIncident.TypeID = typeID;
            newIncident.IsExternal = isExternal;
            newIncident.ExternalIncidentID = externalIncidentID;

            Update();

            IncidentDeviceTable idTable = new IncidentDeviceTable();
            // Giving the device table this table's Transaction puts both inserts in the same
            // transaction whenever one is set.
            idTable.Transaction = this.Transaction;
            IncidentDevice device = idTable.AddNewIncidentDevice(newIncident.IncidentID, deviceUID, deviceName);
            // The caller gets only the new device's ID back, read from the device row
            // AddNewIncidentDevice returns.
            incidentDeviceID = device.IncidentDeviceID;

            return newIncident;
        }

        /// <summary>
        /// Variant for callers that supply their own timestamp and location. RowCreated and
        /// RowVersion both get timestamp, the device row gets the same timestamp and a freshly
        /// generated Guid, and the whole IncidentDevice is returned through the out parameter
        /// instead of just its ID.
        /// </summary>
        public Incident StartIncident(string name, string number, string ApplicationCode, DateTime startDate, bool isTraining,
            int typeID, int orgID, string deviceUID, string deviceName, bool isExternal, out IncidentDevice device,
            int externalIncidentID, int locationid, DateTime timestamp)
        {
            Incident newIncident = AddNewRow();

            newIncident.Name = name;
            newIncident.RunNumber = number;
            newIncident.ApplicationCode = ApplicationCode;
            newIncident.StartDate = startDate;
            newIncident.IsTraining = isTraining;
            newIncident.InProgress = true;
            newIncident.OrgTraxID = orgID;
            newIncident.TypeID = typeID;
            newIncident.IsExternal = isExternal;
            newIncident.ExternalIncidentID = externalIncidentID;
            newIncident.RowCreated = timestamp;
            newIncident.RowVersion = timestamp;
            newIncident.LocationID = locationid;

            Update();

            IncidentDeviceTable idTable = new IncidentDeviceTable();
            idTable.Transaction = this.Transaction;
            device = idTable.AddNewIncidentDevice(newIncident.IncidentID, deviceUID, deviceName, timestamp, Guid.NewGuid());

            return newIncident;
        }

        /// <summary>
        /// Static variant that opens its own TransactionManager and TableCache instead of using an
        /// instance's transaction. It commits only when the incident is found. Any exception rolls
        /// back and is rethrown, and finally closes the manager and disposes the cache on every
        /// path.
        /// </summary>
        public static void EndIncident(int incidentID)
        {
            TransactionManager tm = new TransactionManager();
            TableCache cache = new TableCache(tm);
            try
            {
                tm.Open("Incident");
                IncidentTable incidentTable = cache.GetTable<IncidentTable>(false);
                // false is the clearTable argument. The call returns the loaded Incident, or null
                // when no row has that ID, in which case nothing is written or committed.
                Incident incident = incidentTable.FillByPk(incidentID, false);
                if (incident != null)
                {
                    incident.InProgress = false;
                    // DateTime.MinValue marks a missing end date; ResumeIncident writes the same
                    // value. An end time that is already set is kept, so an incident that ended at
                    // 10:00 still ends at 10:00.
                    if (incident.EndDate == DateTime.MinValue)
                        incident.EndDate = DateTime.UtcNow;
                    // The save goes through the table that owns the wrapper, obtained from the
                    // cache above.
                    incident.Table.Update();
                    tm.Commit();
                }
            }
            catch
            {
                tm.Rollback();
                throw;
            }
            finally
            {
                tm.Close();
                cache.Dispose();
            }
        }

        /// <summary>
        /// Returns the loaded Incident or null. rowIndex records the row count before Fill, so the
        /// match is found even when clearTable is false and earlier rows stay: with 3 rows present
        /// and one match, the result is this[3].
        /// </summary>
        public Incident FillByPk(int incidentID, bool clearTable)
        {
            Clear(clearTable);

            Parameter paramIncidentID = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(paramIncidentID);

            SelectWhereText = " where " + paramIncidentID.Clause;

            int rowIndex = DataTable.Rows.Count;

            Fill();

            return (DataTable.Rows.Count > rowIndex) ? this[rowIndex] : null;
        }

        /// <summary>
        /// Unlike the static overload, this always overwrites EndDate with the current UTC time. It
        /// reads device row 0 even when the incident itself was not found, so at least one device
        /// row must exist for the incident. The device and log tables here share this table's
        /// transaction.
        /// </summary>
        public void EndIncident(int incidentID, string deviceID, int orgTraxID)
        {
            this.FillByPk(incidentID);
            if (this.DataTable.Rows.Count > 0)
            {
                // Only the incident update depends on the row being found. The device lookup and
                // the log entry below run either way.
                this[0].InProgress = false;
                this[0].EndDate = DateTime.UtcNow;
                this.Update();
            }

            // The device row is loaded only to put its DeviceName into the log text.
            IncidentDeviceTable idTable = new IncidentDeviceTable();
            idTable.Transaction = this.Transaction;
            idTable.FillByIncidentID(incidentID);
            IncidentDevice device = (IncidentDevice)idTable[0];

            IncidentLogTable ilTable = new IncidentLogTable();
            ilTable.Transaction = this.Transaction;
            ilTable.AddIncidentLog(incidentID, string.Format("Mobile Incident name [{0}]", device.DeviceName), Enum_LogEntryTypes.Incident_Ended);
            // The log row is saved by its own Update call, apart from the incident Update above,
            // under the same transaction.
            ilTable.Update();
        }

        /// <summary>
        /// Reopens an incident only if it has a real end date. An incident whose EndDate is still
        /// DateTime.MinValue is left as it is, and no log entry is written.
        /// </summary>
        public void ResumeIncident(int incidentID)
        {
            this.FillByPk(incidentID);

            if (this.DataTable.Rows.Count > 0)
            {
                // An EndDate of 10:00 passes this test. DateTime.MinValue fails it, so the
                // incident is treated as never ended.
                if (((Incident)this[0]).EndDate > DateTime.MinValue)
                {
                    ((Incident)this[0]).InProgress = true;
                    ((Incident)this[0]).EndDate = DateTime.MinValue;
                    this.Update();

                    // As in the instance EndIncident, row 0 of the device table is read, so the
                    // incident needs at least one device row.
                    IncidentDeviceTable idTable = new IncidentDeviceTable();
                    idTable.Transaction = this.Transaction;
                    idTable.FillByIncidentID(incidentID);
                    IncidentDevice device = (IncidentDevice)idTable[0];

                    IncidentLogTable ilTable = new IncidentLogTable();
                    ilTable.Transaction = this.Transaction;
                    // this[0] wraps the same DataRow as before Update, so the logged name is the
                    // incident's current name.
                    ilTable.AddIncidentLog(incidentID, string.Format("Incident name {0} [{1}]", this[0].Name, device.DeviceName), Enum_LogEntryTypes.Incident_Restarted);
                    ilTable.Update();
                }
            }

        }

        /// <summary>
        /// Changes only Name and RunNumber. A missing incident is skipped without error.
        /// </summary>
        public void UpdateIncident(int incidentID, string name, string runNumber)
        {
            this.FillByPk(incidentID);

            if (this.DataTable.Rows.Count > 0)
            {
                Incident i = this[0];
                i.Name = name;
                i.RunNumber = runNumber;
                this.Update();
            }
        }

        /// <summary>
        /// Adds history link rows for every IncidentTrax under one team assignment. When a trax's
        /// single Trax row has ReferenceTraxTypeID 10, the method finds that trax's
        /// IncidentAssignment and recurses into it. Any other trax gets one IncidentTraxHistoryLink
        /// pairing historyId with the IncidentTrax. Rows are only added to ithLinkTable; this
        /// method calls no Update on it.
        /// </summary>
        public void UpdateHistoryLinks(IncidentTraxHistoryLinkTable ithLinkTable, int teamIncidentAssignmentId, int historyId, int incidentId)
        {
            IncidentTraxTable itTable = new IncidentTraxTable();
            itTable.Transaction = this.Transaction;
            itTable.FillByIncidentAssignment(incidentId, teamIncidentAssignmentId);

            TraxTable traxTable = new TraxTable();
            traxTable.Transaction = this.Transaction;

            for (int i = 0; i < itTable.DataTable.Rows.Count; i++)
            {
                IncidentTrax itrax = itTable[i];

                traxTable.FillByPk(itrax.TraxID);

                // Exactly one Trax row is required for the recursive branch. A trax whose lookup
                // returns no row falls through to the else branch and still gets a link.
                if (traxTable.DataTable.Rows.Count == 1 && ((Trax)traxTable[0]).ReferenceTraxTypeID == 10)
                {
                    IncidentAssignmentTable iaTable = new IncidentAssignmentTable();
                    iaTable.Transaction = this.Transaction;
                    iaTable.FillByUniqueID(incidentId, itrax.TraxID);

                    // The recursion only happens when an assignment row is found. Otherwise this
                    // trax gets no link at all.
                    if (iaTable.DataTable.Rows.Count > 0)
                        UpdateHistoryLinks(ithLinkTable, ((IncidentAssignment)iaTable[0]).IncidentAssignmentID, historyId, incidentId);

                }
                else
                {
                    IncidentTraxHistoryLink itrivLink = ithLinkTable.AddNewRow();
                    itrivLink.IncidentTraxHistoryID = historyId;
                    itrivLink.IncidentTraxID = itrax.IncidentTraxID;
                }

                // traxTable is reused on every pass, so it is cleared after each lookup to keep
                // the Rows.Count == 1 test on the next pass about that pass's trax only.
                traxTable.Clear();
            }
        }

        /// <summary>
        /// Returns the view's own DataTable, the same object the view filled, not a copy.
        /// </summary>
        public DataTable GetIncidentResponder(int incidentID)
        {
            Elledor.DataAccess.Views.Incident.IncidentResponder ir = new Elledor.DataAccess.Views.Incident.IncidentResponder();
            ir.Transaction = Transaction;

            ir.Fill(incidentID);

            return ir.DataTable;
        }

        public DataTable GetIncidentEquipment(int incidentID)
        {
            Elledor.DataAccess.Views.Incident.IncidentEquipment ie = new Elledor.DataAccess.Views.Incident.IncidentEquipment();
            ie.Transaction = Transaction;

            ie.Fill(incidentID);

            return ie.DataTable;
        }

        /// <summary>
        /// Keeps only the first row of each run of consecutive rows with the same TraxID, so
        /// duplicates are removed only when the view returns them next to each other. For example,
        /// TraxIDs 5, 5, 8, 5 give 5, 8, 5.
        /// </summary>
        public DataTable GetIncidentVictims(int incidentID)
        {
            Elledor.DataAccess.Views.Incident.IncidentVictim iv = new Elledor.DataAccess.Views.Incident.IncidentVictim();
            iv.Transaction = this.Transaction;

            iv.Fill(incidentID);

            DataTable ret = new DataTable();
            // Clone copies the schema without any rows, which gives ImportRow a target with
            // matching columns.
            ret = iv.DataTable.Clone();


            if (iv.DataTable.Rows.Count > 0)
            {
                // lastTraxID starts at 0, so a first row whose TraxID is 0 counts as a repeat and
                // is not imported.
                int lastTraxID = 0;
                int currentTraxID = 0;

                foreach (DataRow d in iv.DataTable.Rows)
                {
                    currentTraxID = Convert.ToInt32(d["TraxID"]);

                    if (currentTraxID != lastTraxID)
                    {
                        ret.ImportRow(d);
                        lastTraxID = currentTraxID;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Like the responder and equipment getters, it returns the view's DataTable directly.
        /// </summary>
        public DataTable GetPARCounts(int incidentID)
        {
            Elledor.DataAccess.Views.Incident.IncidentPARCountsView pc = new Elledor.DataAccess.Views.Incident.IncidentPARCountsView();
            pc.Transaction = Transaction;

            pc.Fill(incidentID);

            return pc.DataTable;
        }

        /// <summary>
        /// Clears only the select parameters and the DataTable's rows, then filters by
        /// organisation, Name and InProgress together.
        /// </summary>
        public void FillByNameAndInProgress(int orgTraxID, string name, bool inProgress)
        {
            this.ClearSelectParameters();
            this.DataTable.Clear();

            Parameter paramOrgTrax = new Parameter(OrgTraxIDCol, orgTraxID);
            Parameter paramName = new Parameter(NameCol, name);
            Parameter paramInProgress = new Parameter(InProgressCol, inProgress);
            this.AddSelectParameter(paramOrgTrax);
            this.AddSelectParameter(paramName);
            this.AddSelectParameter(paramInProgress);

            this.SelectWhereText = " WHERE " + paramOrgTrax.Clause + " AND " + paramName.Clause + " AND " + paramInProgress.Clause;
            this.Fill();
        }

        /// <summary>
        /// Looks up by RowID, the Guid lookup key also used by FillByLk and SelectByLk. Returns
        /// null unless exactly one row comes back.
        /// </summary>
        public Incident GetIncident(Guid incidentRowID)
        {
            this.Clear();

            Parameter paramID = new Parameter(RowIDCol, incidentRowID);
            this.AddSelectParameter(paramID);

            this.SelectWhereText = " where " + paramID.Clause;

            this.Fill();

            return (this.DataTable.Rows.Count == 1) ? this[0] : null;
        }

        /// <summary>
        /// Searches the entities attached to one incident. The rows Fill loads have the columns
        /// TraxID, TraxType and SearchKey, not the Incident columns.
        /// </summary>
        public void FindIncidentEntity(string searchText, int incidentID)
        {
            this.ClearSelectParameters();

            // Wrapping the text as %text% gives a contains match. Any % or _ inside searchText
            // keeps its LIKE meaning.
            string searchwild = "%" + searchText + "%";

            // Each search parameter matches against several columns joined with +, so a match can
            // span fields: FirstName "Ann" and LastName "Lee" give "AnnLee", which matches "nnLe".
            // The six search parameters get different names because the same value appears six
            // times in one command.
            Parameter paramSearchResponder = new Parameter("FirstName + LastName + IdentityCode", Parameter.DataType.String, searchwild, "@SearchText1", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchResponder);

            Parameter paramSearchVictim = new Parameter("FirstName + LastName + IdentityCode", Parameter.DataType.String, searchwild, "@SearchText2", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchVictim);

            Parameter paramSearchEquip = new Parameter("Description + MfgMake + Model + IdentityCode", Parameter.DataType.String, searchwild, "@SearchText3", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchEquip);

            Parameter paramSearchTeam = new Parameter("IdentityCode + Name", Parameter.DataType.String, searchwild, "@SearchText4", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchTeam);

            Parameter paramSearchCard = new Parameter("Name", Parameter.DataType.String, searchwild, "@SearchText5", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchCard);

            Parameter paramIT = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            this.AddSelectParameter(paramIT);

            // Given the explicit name @IncidentID2 and alias ia so it does not clash with paramIT,
            // which uses the column's default parameter name with alias it.
            Parameter paramIA = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "@IncidentID2", "ia");
            this.AddSelectParameter(paramIA);

            Parameter paramSearchAssignment = new Parameter("IdentityCode + Description", Parameter.DataType.String, searchwild, "@SearchText6", Parameter.Operator.LIKE);
            this.AddSelectParameter(paramSearchAssignment);


            // In SQL Server, CONCAT_NULL_YIELDS_NULL OFF makes + treat NULL as empty text, so a
            // missing FirstName or Model does not turn a whole concatenation or SearchKey into
            // NULL. The batch turns the setting back ON at the end. The five entity selects are
            // unioned and joined to IncidentTrax for this incident, and assignments are unioned
            // separately through IncidentAssignment. UNION also drops duplicate rows.
            string cmdText = "SET CONCAT_NULL_YIELDS_NULL OFF; select r.* from (select p.TraxID, 'Responder' as TraxType, " +
                " lastname + ', ' + firstname + ' ' + identitycode as SearchKey from traxperson p inner join trax t on t.traxid = p.traxid and t.referencetraxtypeid = 4 where " +
                paramSearchResponder.Clause +
                " UNION select p.TraxID,'Patient' as TraxType, " +
                " lastname + ', ' + firstname + ' ' + identitycode as SearchKey from traxperson p inner join trax t on t.traxid = p.traxid and t.referencetraxtypeid = 5 where " +
                paramSearchVictim.Clause +
                " UNION select TraxID,'Equipment' as TraxType, " +
                " description + ' ' + MfgMake + ', ' + Model + ' ' + identitycode as SearchKey from traxequipment where " +
                paramSearchEquip.Clause +
                " UNION select TraxID, 'Company' as TraxType, " +
                " name + ' ' + identitycode as SearchKey from traxteam where " + paramSearchTeam.Clause +
                " UNION select c.TraxID, 'Card' as TraxType, name as SearchKey from TraxCard c inner join Trax t on c.TraxID = t.TraxID and t.ReferenceTraxTypeID = 14 where " +
                paramSearchCard.Clause +
                ") as r inner join IncidentTrax it on r.TraxID = it.TraxID and " + paramIT.Clause +
                " UNION " +
                "select a.TraxID, 'Assignment' as TraxType, description as SearchKey from traxassignment a inner join trax t on a.traxid = t.traxid and t.referencetraxtypeid = 12 " +
                "inner join IncidentAssignment ia on ia.AssignmentTraxID = a.TraxID and " + paramIA.Clause +
                " where " +
                paramSearchAssignment.Clause +
                " SET CONCAT_NULL_YIELDS_NULL ON;";

            this.SelectCommandText = cmdText;
            this.Fill();

        }



        /// <summary>
        /// Replaces the whole command with a SELECT * using alias i and a literal IsExternal = 1
        /// test. The parameter carries alias i to match. Sync loads the rows it compares against
        /// through this method.
        /// </summary>
        public void FillByExternalIncident(int orgTraxID)
        {
            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID, Parameter.Operator.EQ, "i");
            this.AddSelectParameter(paramOrgTraxID);

            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("select * from Incident i ");
            cmdText.Append("where i.IsExternal = 1 ");
            cmdText.Append("and ");
            cmdText.Append(paramOrgTraxID.Clause);

            this.SelectCommandText = cmdText.ToString();
            
            this.Fill();
        }

        public void FillByOrganizationID(int orgTraxID)
        {
            this.Clear();

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID);
            this.AddSelectParameter(paramOrgTraxID);

            // Loads all incidents of one organisation, with no ordering clause.
            this.SelectWhereText = string.Format(" WHERE {0}", paramOrgTraxID.Clause);

            this.Fill();
        }

        public void FillByOrgAndRunNumber(int orgTraxID, string runNumber)
        {
            this.Clear();

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID);
            this.AddSelectParameter(paramOrgTraxID);

            Parameter paramRunNumber = new Parameter(RunNumberCol, runNumber);
            this.AddSelectParameter(paramRunNumber);

            // Both conditions must hold, so the same run number in another organisation is not
            // returned.
            this.SelectWhereText = string.Format(" WHERE {0} AND {1}", paramOrgTraxID.Clause, paramRunNumber.Clause);

            this.Fill();

        }

        /// <summary>
        /// Merges the Incident table of an incoming DataSet into this organisation's external
        /// incidents. Rows are paired by RowID: a match is overwritten through Copy and its
        /// IncidentID recorded, and an unmatched input row is added as new. Afterwards, loaded
        /// external rows that were not matched and are still Unchanged get IsObsolete true instead
        /// of being deleted. A single Update then writes inserts and updates together.
        /// </summary>
        public void Sync(DataSet inSet, IDictionary<string, IDictionary<int, int>> keyDict, int orgTraxID)
        {
            long msStart = Logger.GetTimeMilliSeconds();
            KeyDict = keyDict;

            // DataTableCollection returns null for a missing table name, so a DataSet without this
            // table ends Sync before anything is loaded or logged.
            DataTable inTable = inSet.Tables[TableName];
            if (inTable == null)
                return;

            FillByExternalIncident(orgTraxID);

            Dictionary<int, int> updIncidentIDs = new Dictionary<int, int>();

            foreach (DataRow inRow in inTable.Rows)
            {
                // find a source row in this table with matching lookup key.
                DataRow thisRow = SelectByLk(inRow);
                if (thisRow != null)
                {
                    Copy(inRow, thisRow);
                    // The value 0 is never read. The dictionary serves as a set of matched
                    // IncidentIDs.
                    updIncidentIDs[(int)thisRow[PrimaryKeyColumns[0]]] = 0;
                }
                else
                {
                    // A new row has no IncidentID yet, which is why the second loop skips rows
                    // whose key is DBNull.
                    thisRow = DataTable.NewRow();
                    DataTable.Rows.Add(thisRow);

                    Copy(inRow, thisRow);
                }

                // Relations are synced only for rows that were added or actually changed by Copy.
                // A matched row identical to its input stays Unchanged, and its relations are
                // skipped.
                if (thisRow.RowState != DataRowState.Unchanged)
                    SyncRelations(inSet, inRow, thisRow);
            }

            foreach (DataRow row in DataTable.Rows)
            {
                if (row[PrimaryKeyColumns[0]] != DBNull.Value)
                {
                    int pk = (int)row[PrimaryKeyColumns[0]];
                    // Requiring Unchanged leaves out rows just added or modified, and the
                    // IsExternal test limits obsoleting to external incidents. Example: loaded IDs
                    // 1, 2 and 3 and an input matching 1 and 3 mean only row 2 gets IsObsolete
                    // set.
                    if (!updIncidentIDs.ContainsKey(pk) && row.RowState == DataRowState.Unchanged && (bool)row["IsExternal"])
                    {
                        row["IsObsolete"] = true;
                    }
                }
            }

            // reflect in the database.
            Update();


            // The elapsed time from the start of Sync is logged as a table-sync performance entry
            // under this table's name.
            long msEnd = Logger.GetTimeMilliSeconds();
            Logger.PerfMon(msStart, msEnd, TableName + " | Sync(inSet, trans)", LogType.TableSync);
        }

        /// <summary>
        /// Filters loaded rows only. The bool becomes 1 or 0 in the expression, so true gives
        /// InProgress = 1. Each match gets its own new Incident wrapper, in Select's result order.
        /// </summary>
        public Incident[] SelectByInProgress(bool inProgress)
        {
            DataRow[] rows = DataTable.Select(string.Format("{0} = {1}", InProgressCol.Name, inProgress ? 1 : 0));
            Incident[] incidents = new Incident[rows.Length];
            for (int i = 0; i < incidents.Length; i++)
                incidents[i] = new Incident(this, rows[i]);

            return incidents;
        }

        /// <summary>
        /// Lazily follows ExternalIncidentID links from one incident upward and yields each ID that
        /// exists. It stops when an ID is not found or the link is int.MinValue. Each step calls
        /// FillByPk(id, false), so the visited rows pile up in the table. Example: 30 links to 12,
        /// and 12 links to int.MinValue, which yields 30 then 12.
        /// </summary>
        public IEnumerable<int> EnumerateIncidentHierarchy(int incidentID)
        {
            while (incidentID > int.MinValue)
            {
                Incident incident = FillByPk(incidentID, false);
                if (incident == null)
                {
                    incidentID = int.MinValue;
                }
                else
                {
                    yield return incidentID;
                    incidentID = incident.ExternalIncidentID;
                }
            }
        }


        public void FillDispatchIncidents(int orgTraxID, bool inProgress)
        {

            Parameter paramOrgTraxID = new Parameter(OrgTraxIDCol, orgTraxID);
            AddSelectParameter(paramOrgTraxID);

            Parameter paramInProgress = new Parameter(InProgressCol, inProgress);
            AddSelectParameter(paramInProgress);

            // The literal "D" is the same value as APP_DISPATCHED.
            Parameter paramIsDispatch = new Parameter(ApplicationCodeCol, "D");
            AddSelectParameter(paramIsDispatch);

            // No ORDER BY is added, so the database decides the row order.
            SelectWhereText = new StringBuilder()
                .Append(" WHERE ")
                .Append(paramInProgress.Clause)
                .Append(" AND ")
                .Append(paramIsDispatch.Clause)
                .Append(" AND ")
                .Append(paramOrgTraxID.Clause)
                .ToString();

            Fill();
        }

        #region Member Fields

        #region Static Fields

        /// <summary>
        /// Set once in the static constructor and copied onto each instance by the instance
        /// constructor.
        /// </summary>
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;

        internal static readonly Column IncidentIDCol = new Column(Incident.C_INCIDENTID, "Int32", "@" + Incident.C_INCIDENTID, false, 0, false);
        internal static readonly Column TypeIDCol = new Column(Incident.C_TYPEID, "Int32", "@" + Incident.C_TYPEID, true, 0, true);
        internal static readonly Column NameCol = new Column(Incident.C_NAME, "String", "@" + Incident.C_NAME, true, 50, true);
        internal static readonly Column RunNumberCol = new Column(Incident.C_RUNNUMBER, "String", "@" + Incident.C_RUNNUMBER, true, 50, true);
        internal static readonly Column IsTrainingCol = new Column(Incident.C_ISTRAINING, "Boolean", "@" + Incident.C_ISTRAINING, false, 0, true);
        internal static readonly Column InProgressCol = new Column(Incident.C_INPROGRESS, "Boolean", "@" + Incident.C_INPROGRESS, false, 0, true);
        internal static readonly Column IsExternalCol = new Column(Incident.C_ISEXTERNAL, "Boolean", "@" + Incident.C_ISEXTERNAL, false, 0, true);
        internal static readonly Column StartDateCol = new Column(Incident.C_STARTDATE, "DateTime", "@" + Incident.C_STARTDATE, false, 0, true);
        internal static readonly Column EndDateCol = new Column(Incident.C_ENDDATE, "DateTime", "@" + Incident.C_ENDDATE, true, 0, true);
        internal static readonly Column OrgTraxIDCol = new Column(Incident.C_ORGTRAXID, "Int32", "@" + Incident.C_ORGTRAXID, false, 0, false);
        internal static readonly Column LocationIDCol = new Column(Incident.C_LOCATIONID, "Int32", "@" + Incident.C_LOCATIONID, true, 0, false);
        internal static readonly Column ExternalIncidentIDCol = new Column(Incident.C_EXTERNALINCIDENTID, "Int32", "@" + Incident.C_EXTERNALINCIDENTID, true, 0, false);
        internal static readonly Column ApplicationCodeCol = new Column(Incident.C_APPLICATIONCODE, "String", "@" + Incident.C_APPLICATIONCODE, false, 50, true);
        internal static readonly Column IsObsoleteCol = new Column(Incident.C_ISOBSOLETE, "Boolean", "@" + Incident.C_ISOBSOLETE, false, 0, true);
        internal static readonly Column RowIDCol = new Column(Incident.C_ROWID, "Guid", "@" + Incident.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(Incident.C_ROWCREATED, "DateTime", "@" + Incident.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(Incident.C_ROWVERSION, "DateTime", "@" + Incident.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(Incident.C_ROWSTATUS, "String", "@" + Incident.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled by the static constructor, shared by all instances as their Columns map, and read
        /// by GetColumn.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// The column list and order match the DataColumns added in the instance constructor.
        /// </summary>
        private static readonly string _selectCommandText
            = "SELECT IncidentID, TypeID, Name, RunNumber, IsTraining, InProgress, IsExternal, StartDate, EndDate, OrgTraxID, LocationID, ExternalIncidentID, ApplicationCode, IsObsolete, RowID, RowCreated, RowVersion, RowStatus FROM Incident";
        /// <summary>
        /// IncidentID is missing here because it is the identity column, and the database assigns
        /// its value.
        /// </summary>
        private static readonly string _insertCommandText
            = "INSERT INTO Incident(TypeID, Name, RunNumber, IsTraining, InProgress, IsExternal, StartDate, EndDate, OrgTraxID, LocationID, ExternalIncidentID, ApplicationCode, IsObsolete, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TypeID, @Name, @RunNumber, @IsTraining, @InProgress, @IsExternal, @StartDate, @EndDate, @OrgTraxID, @LocationID, @ExternalIncidentID, @ApplicationCode, @IsObsolete, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Every non-key column is written, so an update overwrites all of them with the in-memory
        /// values. IncidentID appears only in the WHERE clause.
        /// </summary>
        private static readonly string _updateCommandText
            = "UPDATE Incident SET TypeID = @TypeID, Name = @Name, RunNumber = @RunNumber, IsTraining = @IsTraining, InProgress = @InProgress, IsExternal = @IsExternal, StartDate = @StartDate, EndDate = @EndDate, OrgTraxID = @OrgTraxID, LocationID = @LocationID, ExternalIncidentID = @ExternalIncidentID, ApplicationCode = @ApplicationCode, IsObsolete = @IsObsolete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentID = @IncidentID";
        private static readonly string _deleteCommandText
            = "DELETE FROM Incident WHERE IncidentID = @IncidentID";

        #endregion // Static Fields

        #endregion // Member Fields

        #region Constructors

        /// <summary>
        /// Runs once before first use. In C#, static field initializers run before this body, so
        /// the Column objects already exist when they are put into ColumnsDict.
        /// </summary>
        static IncidentTable()
        {
            _model = "Incident";
            _tableName = "Incident";
            _identityColumn = Incident.C_INCIDENTID;
            _primaryKeyColumns = new string[] { Incident.C_INCIDENTID };

            ColumnsDict[Incident.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[Incident.C_TYPEID] = TypeIDCol;
            ColumnsDict[Incident.C_NAME] = NameCol;
            ColumnsDict[Incident.C_RUNNUMBER] = RunNumberCol;
            ColumnsDict[Incident.C_ISTRAINING] = IsTrainingCol;
            ColumnsDict[Incident.C_INPROGRESS] = InProgressCol;
            ColumnsDict[Incident.C_ISEXTERNAL] = IsExternalCol;
            ColumnsDict[Incident.C_STARTDATE] = StartDateCol;
            ColumnsDict[Incident.C_ENDDATE] = EndDateCol;
            ColumnsDict[Incident.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[Incident.C_LOCATIONID] = LocationIDCol;
            ColumnsDict[Incident.C_EXTERNALINCIDENTID] = ExternalIncidentIDCol;
            ColumnsDict[Incident.C_APPLICATIONCODE] = ApplicationCodeCol;
            ColumnsDict[Incident.C_ISOBSOLETE] = IsObsoleteCol;
            ColumnsDict[Incident.C_ROWID] = RowIDCol;
            ColumnsDict[Incident.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Incident.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Incident.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns null for an unknown name, because TryGetValue leaves col at its default. The
        /// dictionary uses the default string comparer, so the lookup is case-sensitive.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// Each instance builds its own DataTable schema. The four DateTime columns use
        /// DataSetDateTime.Utc, which matches the DateTime.UtcNow values the start and end methods
        /// write.
        /// </summary>
        public IncidentTable()
            : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            this._table.Columns.Add(new DataColumn(Incident.C_INCIDENTID, typeof(int)));
            this._table.Columns.Add(new DataColumn(Incident.C_TYPEID, typeof(int)));
            this._table.Columns.Add(new DataColumn(Incident.C_NAME, typeof(string)));
            this._table.Columns.Add(new DataColumn(Incident.C_RUNNUMBER, typeof(string)));
            this._table.Columns.Add(new DataColumn(Incident.C_ISTRAINING, typeof(bool)));
            this._table.Columns.Add(new DataColumn(Incident.C_INPROGRESS, typeof(bool)));
            this._table.Columns.Add(new DataColumn(Incident.C_ISEXTERNAL, typeof(bool)));
            this._table.Columns.Add(new DataColumn(Incident.C_STARTDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Incident.C_ENDDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Incident.C_ORGTRAXID, typeof(int)));
            this._table.Columns.Add(new DataColumn(Incident.C_LOCATIONID, typeof(int)));
            this._table.Columns.Add(new DataColumn(Incident.C_EXTERNALINCIDENTID, typeof(int)));
            this._table.Columns.Add(new DataColumn(Incident.C_APPLICATIONCODE, typeof(string)));
            this._table.Columns.Add(new DataColumn(Incident.C_ISOBSOLETE, typeof(bool)));
            this._table.Columns.Add(new DataColumn(Incident.C_ROWID, typeof(Guid)));
            this._table.Columns.Add(new DataColumn(Incident.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Incident.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            this._table.Columns.Add(new DataColumn(Incident.C_ROWSTATUS, typeof(string)));
        }

        #endregion // Constructors

        #region Exposed Methods

        /// <summary>
        /// The new row is detached and not part of the table until it is added, as AddNewRow does.
        /// </summary>
        public Incident NewRow()
        {
            DataRow row = _table.NewRow();

            return new Incident(this, row);
        }

        /// <summary>
        /// StartIncident relies on this: the row has to be added before Update so it is inserted.
        /// </summary>
        public Incident AddNewRow()
        {
            Incident ret = NewRow();
            Add(ret);
            return ret;
        }

        /// <summary>
        /// Each access builds a new wrapper, so two reads of this[0] are different objects over the
        /// same DataRow.
        /// </summary>
        public Incident this[int idx]
        {
            get
            {
                DataRow r = this.DataTable.Rows[idx];
                Incident o = new Incident(this, r);
                return o;
            }
        }


        /// <summary>
        /// Searches loaded rows only. The ID is quoted in the filter, as in IncidentID = '42'. Null
        /// is returned for no match and also for more than one match.
        /// </summary>
        public Incident SelectByPk(int IncidentID)
        {
            Incident returnValue = null;

            DataRow[] foundRows = this.DataTable.Select(string.Format("IncidentID = '{0}'", IncidentID));

            if (foundRows != null && foundRows.Length == 1)
                returnValue = new Incident(this, foundRows[0]);

            return returnValue;
        }

        #endregion // Exposed Methods

        #region Protected Methods

        /// <summary>
        /// Same order as the INSERT text. IncidentID is left out because it is the identity column.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TypeIDCol);
            AddParameter(command, NameCol);
            AddParameter(command, RunNumberCol);
            AddParameter(command, IsTrainingCol);
            AddParameter(command, InProgressCol);
            AddParameter(command, IsExternalCol);
            AddParameter(command, StartDateCol);
            AddParameter(command, EndDateCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, LocationIDCol);
            AddParameter(command, ExternalIncidentIDCol);
            AddParameter(command, ApplicationCodeCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// IncidentID is added last, for the WHERE clause of the UPDATE text.
        /// </summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, TypeIDCol);
            AddParameter(command, NameCol);
            AddParameter(command, RunNumberCol);
            AddParameter(command, IsTrainingCol);
            AddParameter(command, InProgressCol);
            AddParameter(command, IsExternalCol);
            AddParameter(command, StartDateCol);
            AddParameter(command, EndDateCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, LocationIDCol);
            AddParameter(command, ExternalIncidentIDCol);
            AddParameter(command, ApplicationCodeCol);
            AddParameter(command, IsObsoleteCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, IncidentIDCol);
        }

        /// <summary>
        /// Only the key is needed to delete.
        /// </summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentIDCol);
        }

        #endregion // Protected Methods

        #region Properties

        /// <summary>
        /// Each read creates a new read-only wrapper over this table's current rows.
        /// </summary>
        public IList<Incident> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Its setter calls NotSupported, so a row cannot be replaced through Rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Incident>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table) { }

            public override Incident this[int index]
            {
                get
                {
                    return new Incident(Table, Table.DataTable.Rows[index]);
                }

                set { NotSupported(); }
            }
        }

        #endregion // Properties
        #region Fill methods

        /// <summary>
        /// Void counterpart of FillByPk(int, bool). Callers read this[0] or Rows afterwards, as
        /// UpdateCommandIncident does.
        /// </summary>
        public void FillByPk(int IncidentID)
        {
            this.Recycle();
            Parameter paramIncidentID = new Parameter(IncidentIDCol, IncidentID);
            this.AddSelectParameter(paramIncidentID);
            this.SelectWhereText = " WHERE " + paramIncidentID.Clause;

            this.Fill();
        }

        #endregion // Fill methods

        #region Relations

        /// <summary>
        /// Each read creates new table objects. The third relation points back at Incident:
        /// ExternalIncidentID refers to another incident's IncidentID, the link
        /// EnumerateIncidentHierarchy follows.
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get
            {
                return (new Relation[] {
					new Relation("FR_Incident.OrgTraxID.TraxOrganization"
						, new TraxOrganizationTable()
						, "TraxOrganization"
						, TraxOrganization.C_TRAXID
						, this.TableName
						, Incident.C_ORGTRAXID
						, "ToOne"
						, "Foreign"
						),
					new Relation("FR_Incident.LocationID.Location"
						, new LocationTable()
						, "Location"
						, Location.C_LOCATIONID
						, this.TableName
						, Incident.C_LOCATIONID
						, "ToOne"
						, "Foreign"
						),
					new Relation("FR_Incident.ExternalIncidentID.Incident"
						, new IncidentTable()
						, "Incident"
						, Incident.C_INCIDENTID
						, this.TableName
						, Incident.C_EXTERNALINCIDENTID
						, "ToOne"
						, "Foreign"
						)
			});
            }
        }

        /// <summary>
        /// No parent relation is declared for Incident.
        /// </summary>
        public override Relation ParentRelation
        {
            get { return null; }
        }

        /// <summary>
        /// An empty array, not null, so callers can loop over it without a null check.
        /// </summary>
        public override Relation[] ChildRelations
        {
            get { return (new Relation[] { }); }
        }

        #endregion // Relations

        #region LookupKey methods

        public void FillByLk(Guid RowID)
        {
            // Clears only the select parameters, not the loaded rows.
            this.ClearSelectParameters();

            Parameter paramRowID = new Parameter(RowIDCol, RowID);
            this.AddSelectParameter(paramRowID);

            this.SelectWhereText = " WHERE " + paramRowID.Clause;
            this.Fill();
        }

        public override void FillByLk(DataRow inRow)
        {
            // Input rows without a RowID are skipped, because the lookup key cannot be built from
            // DBNull.
            if (inRow[Incident.C_ROWID] == System.Convert.DBNull)
                return;

            FillByLk((Guid)inRow[Incident.C_ROWID]);
        }

        /// <summary>
        /// Sync uses this to pair an incoming row with a loaded one. It returns null when no row
        /// matches and also when several rows match, and Sync then adds the input as a new row.
        /// </summary>
        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow returnValue = null;

            DataRow[] foundRows = this.DataTable.Select(string.Format("RowID = '{0}'", inRow[Incident.C_ROWID]));

            if (foundRows != null && foundRows.Length == 1)
                returnValue = foundRows[0];

            return returnValue;
        }

        #endregion // LookupKey methods
    }
}
