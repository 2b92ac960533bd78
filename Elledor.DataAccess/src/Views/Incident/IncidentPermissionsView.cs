using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// A <see cref="View"/> object.
    /// </summary>
    public class IncidentPermissionsView : View
    {
        #region Constructors ---------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public IncidentPermissionsView()
            : base("Incident", "IncidentPermissionsView")
        { }

        #endregion


        #region Table Access ---------------------------------------------------

        /// <summary>
        /// This loads the user's permission rows through a stored procedure. A zero or negative
        /// orgTraxID is sent as NULL, but only a negative typeCode is, so typeCode 0 is passed as a
        /// real value.
        /// </summary>
        public void Fill(string token, int orgTraxID, int typeCode)
        {
            // This runs before any parameters are built, so the view is reset first and then
            // filled by the procedure call below.
            Recycle();

            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@accessToken", token));
            // Values of 0 or less become DBNull, so -5, 0 and int.MinValue all send the same NULL
            // to the procedure.
            if (orgTraxID <= 0) parameters.Add(new SqlParameter("@OrgTraxID", DBNull.Value));
            else parameters.Add(new SqlParameter("@OrgTraxID", orgTraxID));
            // Here the test is < 0, not <= 0. For example, typeCode -1 sends NULL, while typeCode
            // 0 sends 0.
            if (typeCode < 0) parameters.Add(new SqlParameter("@TypeCode", DBNull.Value));
            else parameters.Add(new SqlParameter("@TypeCode", typeCode));

            // The parameter names must match the procedure's declared parameters exactly.
            FillByStoredProcedure("usp_query_Incident_Permissions", parameters.ToArray());
        }

        #endregion

        #region Read Only Table------------------------------------------------

        /// <summary>
        /// Returns a reference to an <see cref="IList{IncidentPermissionsViewRow}"/>
        /// object that wraps the table rows of this table. 
        /// </summary>
        public IList<IncidentPermissionsViewRow> Rows
        {
            // A new wrapper is made on every read. It is cheap, but it reads the live DataTable,
            // so a later Fill changes what existing wrappers show.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// This exposes the table as a read-only typed list, so callers cannot add or replace rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentPermissionsViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            { }

            public override IncidentPermissionsViewRow this[int index]
            {
                // Each access builds a new row object over the same DataRow, so two reads of one
                // index give different objects.
                get { return new IncidentPermissionsViewRow(base.Table, base.Table.DataTable.Rows[index]); }
                // Setting an element is rejected, which keeps the list read-only.
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Returns a reference to the row in the row-collection at index.
        /// </summary>
        public IncidentPermissionsViewRow this[int index]
        {
            get
            {
                // The bounds are checked here so callers get ArgumentOutOfRangeException rather
                // than the DataTable's own index error.
                if (0 <= index && index < base.DataTable.Rows.Count)
                    return new IncidentPermissionsViewRow(this, base.DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion


        #region Utility Methods ------------------------------------------------

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemCreate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> ResourceOrgCreate(int typecode, int resourceOrgTraxID = int.MinValue)
        {
            // This collects distinct resource org IDs with create rights for the type, in row
            // order. Unlike the incident lists, it does not drop non-positive IDs. For example,
            // type 3 rows with resource orgs 10, 10 and 12 give [10, 12]. Passing 12 gives [12],
            // and passing 99 gives [].
            List<int> Results = new List<int>();
            // A resourceOrgTraxID of 0 or less, including the int.MinValue default, means all
            // resource orgs.
            foreach (IncidentPermissionsViewRow row in Rows)
                if (resourceOrgTraxID <= 0 || resourceOrgTraxID == row.OrgResourceTraxID) { 
                    if (row.TypeCode == typecode && row.ItemCreate)
                        if (!Results.Contains(row.OrgResourceTraxID)) { 
                            Results.Add(row.OrgResourceTraxID);
                            // When one org was asked for, the list can hold only that ID, so the
                            // first match is enough and the scan stops.
                            if (resourceOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemRead Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> ResourceOrgRead(int typecode, int resourceOrgTraxID = int.MinValue)
        {
            // This works the same way as ResourceOrgCreate, but tests the read flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (resourceOrgTraxID <= 0 || resourceOrgTraxID == row.OrgResourceTraxID) { 
                    if (row.TypeCode == typecode && row.ItemRead)
                        if (!Results.Contains(row.OrgResourceTraxID)) { 
                            Results.Add(row.OrgResourceTraxID);
                            if (resourceOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemUpdate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> ResourceOrgUpdate(int typecode, int resourceOrgTraxID = int.MinValue)
        {
            // This works the same way as ResourceOrgCreate, but tests the update flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (resourceOrgTraxID <= 0 || resourceOrgTraxID == row.OrgResourceTraxID) { 
                    if (row.TypeCode == typecode && row.ItemUpdate)
                        if (!Results.Contains(row.OrgResourceTraxID)) { 
                            Results.Add(row.OrgResourceTraxID);
                            if (resourceOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemDelete Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> ResourceOrgDelete(int typecode, int resourceOrgTraxID = int.MinValue)
        {
            // This works the same way as ResourceOrgCreate, but tests the delete flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (resourceOrgTraxID <= 0 || resourceOrgTraxID == row.OrgResourceTraxID) { 
                    if (row.TypeCode == typecode && row.ItemDelete)
                        if (!Results.Contains(row.OrgResourceTraxID)) { 
                            Results.Add(row.OrgResourceTraxID);
                            if (resourceOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemPrint Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> ResourceOrgPrint(int typecode, int resourceOrgTraxID = int.MinValue)
        {
            // This works the same way as ResourceOrgCreate, but tests the print flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (resourceOrgTraxID <= 0 || resourceOrgTraxID == row.OrgResourceTraxID) { 
                    if (row.TypeCode == typecode && row.ItemPrint)
                        if (!Results.Contains(row.OrgResourceTraxID)) { 
                            Results.Add(row.OrgResourceTraxID);
                            if (resourceOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemCreate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IncidentOrgCreate(int typecode, int incidentOrgTraxID = int.MinValue)
        {
            // This collects distinct incident org IDs with create rights. Only positive IDs are
            // kept, so rows with no incident org never add to the list. For example, incident orgs
            // 7, 0 and 7 give [7].
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (incidentOrgTraxID <= 0 || incidentOrgTraxID == row.OrgIncidentTraxID) { 
                    if (row.TypeCode == typecode && row.ItemCreate)
                        if (row.OrgIncidentTraxID > 0 && 
                            !Results.Contains(row.OrgIncidentTraxID)) { 
                            Results.Add(row.OrgIncidentTraxID);
                            // For a single requested org, the scan stops at its first positive
                            // match. If that org's ID is non-positive, the result stays empty.
                            if (incidentOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemRead Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IncidentOrgRead(int typecode, int incidentOrgTraxID = int.MinValue)
        {
            // This works the same way as IncidentOrgCreate, but tests the read flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (incidentOrgTraxID <= 0 || incidentOrgTraxID == row.OrgIncidentTraxID) { 
                    if (row.TypeCode == typecode && row.ItemRead)
                        if (row.OrgIncidentTraxID > 0 && 
                            !Results.Contains(row.OrgIncidentTraxID)) { 
                            Results.Add(row.OrgIncidentTraxID);
                            if (incidentOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemUpdate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IncidentOrgUpdate(int typecode, int incidentOrgTraxID = int.MinValue)
        {
            // This works the same way as IncidentOrgCreate, but tests the update flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (incidentOrgTraxID <= 0 || incidentOrgTraxID == row.OrgIncidentTraxID) { 
                    if (row.TypeCode == typecode && row.ItemUpdate)
                        if (row.OrgIncidentTraxID > 0 && 
                            !Results.Contains(row.OrgIncidentTraxID)) { 
                            Results.Add(row.OrgIncidentTraxID);
                            if (incidentOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemDelete Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IncidentOrgDelete(int typecode, int incidentOrgTraxID = int.MinValue)
        {
            // This works the same way as IncidentOrgCreate, but tests the delete flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (incidentOrgTraxID <= 0 || incidentOrgTraxID == row.OrgIncidentTraxID) { 
                    if (row.TypeCode == typecode && row.ItemDelete)
                        if (row.OrgIncidentTraxID > 0 && 
                            !Results.Contains(row.OrgIncidentTraxID)) { 
                            Results.Add(row.OrgIncidentTraxID);
                            if (incidentOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of OrgTraxIDs that have an ItemPrint Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IncidentOrgPrint(int typecode, int incidentOrgTraxID = int.MinValue)
        {
            // This works the same way as IncidentOrgCreate, but tests the print flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (incidentOrgTraxID <= 0 || incidentOrgTraxID == row.OrgIncidentTraxID) { 
                    if (row.TypeCode == typecode && row.ItemPrint)
                        if (row.OrgIncidentTraxID > 0 && 
                            !Results.Contains(row.OrgIncidentTraxID)) { 
                            Results.Add(row.OrgIncidentTraxID);
                            if (incidentOrgTraxID > 0) break;
                        }
                }
            return Results;
        }

        /// <summary>
        /// This method returns a list of Integration OrgTraxIDs that have an ItemCreate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IntregrationOrgCreate(int typecode)
        {
            // This has no org filter, so it always scans every row. It returns distinct positive
            // integration org IDs in first-seen order, and it returns an empty list when nothing
            // matches.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (row.TypeCode == typecode && row.ItemCreate)
                    if (row.OrgIntegrationTraxID > 0 && 
                        !Results.Contains(row.OrgIntegrationTraxID))
                        Results.Add(row.OrgIntegrationTraxID);
            return Results;
        }

        /// <summary>
        /// This method returns a list of Integration OrgTraxIDs that have an ItemRead Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IntegrationOrgRead(int typecode)
        {
            // This works the same way as the create variant above, but tests the read flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (row.TypeCode == typecode && row.ItemRead)
                    if (row.OrgIntegrationTraxID > 0 && 
                        !Results.Contains(row.OrgIntegrationTraxID))
                        Results.Add(row.OrgIntegrationTraxID);
            return Results;
        }

        /// <summary>
        /// This method returns a list of Integration OrgTraxIDs that have an ItemUpdate Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IntegrationOrgUpdate(int typecode)
        {
            // This works the same way as the create variant above, but tests the update flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (row.TypeCode == typecode && row.ItemUpdate)
                    if (row.OrgIntegrationTraxID > 0 && 
                        !Results.Contains(row.OrgIntegrationTraxID))
                        Results.Add(row.OrgIntegrationTraxID);
            return Results;
        }

        /// <summary>
        /// This method returns a list of Integration OrgTraxIDs that have an ItemDelete Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IntegrationOrgDelete(int typecode)
        {
            // This works the same way as the create variant above, but tests the delete flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (row.TypeCode == typecode && row.ItemDelete)
                    if (row.OrgIntegrationTraxID > 0 && 
                        !Results.Contains(row.OrgIntegrationTraxID))
                        Results.Add(row.OrgIntegrationTraxID);
            return Results;
        }

        /// <summary>
        /// This method returns a list of Integration OrgTraxIDs that have an ItemPrint Value of true
        /// for the provided TypeCode.
        /// </summary>
        public List<int> IntegrationOrgPrint(int typecode)
        {
            // This works the same way as the create variant above, but tests the print flag.
            List<int> Results = new List<int>();
            foreach (IncidentPermissionsViewRow row in Rows)
                if (row.TypeCode == typecode && row.ItemPrint)
                    if (row.OrgIntegrationTraxID > 0 && 
                        !Results.Contains(row.OrgIntegrationTraxID))
                        Results.Add(row.OrgIntegrationTraxID);
            return Results;
        }

        #endregion
    }
}
