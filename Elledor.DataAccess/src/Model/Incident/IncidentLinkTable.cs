/*
 * Adds IncidentLink queries that load links by child, by parent or by the pair, with an optional
 * excluded ID on the opposite column. Further helpers create or update a link, collect the
 * distinct IncidentIDs that are loaded, match correlated rows and re-point links to a new parent
 * directly in the database.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using Elledor.DataAccess.Common;

    public partial class IncidentLinkTable
    {
        // The names of the columns
        public enum ColumnName
        {
            IncidentLinkID,
            IncidentID,
            ParentIncidentID,
            IsActive,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        public void FillByIncidentID(int incidentID)
        {
            // Passing 0 as the excluded ID switches the exclusion off in the two-argument
            // overload.
            FillByIncidentID(incidentID, 0);
        }

        public void FillByIncidentID(int incidentID, int excludedIncidentID)
        {
            ClearSelectParameters();
            Parameter p = new Parameter(IncidentIDCol, incidentID);
            AddSelectParameter(p);
            System.Text.StringBuilder select = new System.Text.StringBuilder(" WHERE ");
            select.Append(p.Clause);
            // Only a positive ID excludes anything; FillByIncidentID(10, 3) loads links with
            // IncidentID 10 whose ParentIncidentID is not 3.
            if (excludedIncidentID > 0)
            {
                Parameter excludedID = new Parameter(ParentIncidentIDCol, excludedIncidentID, Parameter.Operator.NEQ);
                AddSelectParameter(excludedID);
                select.Append(" AND ");
                select.Append(excludedID.Clause);
            }
            SelectWhereText = select.ToString();
            Fill();
        }

        public void FillByRelationship(int childID, int parentID)
        {
            ClearSelectParameters();
            Parameter child = new Parameter(IncidentIDCol, childID);
            AddSelectParameter(child);

            Parameter parent = new Parameter(ParentIncidentIDCol, parentID);
            AddSelectParameter(parent);
            // Both parameters must match, so only links between this child and this parent are
            // loaded.
            SelectWhereText = String.Format(" where {0} and {1}", child.Clause, parent.Clause);

            Fill();
        }

        public void FillByParentIncidentID(int parentIncidentID)
        {
            FillByParentIncidentID(parentIncidentID, 0);
        }

        public void FillByParentIncidentID(int parentIncidentID, int excludedIncidentID)
        {
            ClearSelectParameters();
            Parameter p = new Parameter(ParentIncidentIDCol, parentIncidentID);
            AddSelectParameter(p);
            System.Text.StringBuilder select = new System.Text.StringBuilder(" WHERE ");
            select.Append(p.Clause);
            // Mirrors FillByIncidentID with the columns swapped; FillByParentIncidentID(7, 2)
            // loads links under parent 7 except the one whose IncidentID is 2.
            if (excludedIncidentID > 0)
            {
                Parameter excludedID = new Parameter(IncidentIDCol, excludedIncidentID, Parameter.Operator.NEQ);
                AddSelectParameter(excludedID);
                select.Append(" AND ");
                select.Append(excludedID.Clause);
            }
            SelectWhereText = select.ToString();
            Fill();
        }

        public IncidentLink[] SelectByIncidentID(int childID, int parentID)
        {
            // Works on rows already loaded and filters by both column names, for example
            // IncidentID = 5 and ParentIncidentID = 9; an empty array means no loaded link
            // matches.
            DataRow[] rows = DataTable.Select(String.Format("{0} = {1} and {2} = {3}"
                , IncidentIDCol.Name, childID, ParentIncidentIDCol.Name, parentID));
            IncidentLink[] links = new IncidentLink[rows.Length];
            for (int i = 0; i < links.Length; i++)
                links[i] = new IncidentLink(this, rows[i]);
            return links;
        }

        public IncidentLink UpdateIncidentLink(int childID, int parentID, bool isActive, bool prefilled)
        {
            IncidentLink link = null;
            // With prefilled true, the loaded rows are searched as they are; otherwise the table
            // is cleared and reloaded for just this pair. In both cases the first match is used,
            // or a new link with the given child and parent is added, and then IsActive is set and
            // Update writes it.
            if (prefilled)
            {
                IncidentLink[] links = SelectByIncidentID(childID, parentID);
                if (links.Length > 0)
                    link = links[0];
            }
            else
            {
                DataTable.Clear();
                FillByRelationship(childID, parentID);
                if (Rows.Count > 0)
                    link = this[0];
            }
            if (link == null)
            {
                link = AddNewRow();
                link.IncidentID = childID;
                link.ParentIncidentID = parentID;
            }
            link.IsActive = isActive;
            this.Update();
            return link;
        }

        public int[] GetIncidentIDs()
        {
            Dictionary<int, int> incidentIDs = new Dictionary<int, int>();
            // The dictionary acts as a set, so IncidentIDs 5, 7 and 5 across three rows give two
            // entries; the order of the returned IDs follows Dictionary enumeration, which is not
            // specified.
            for (int i = 0, id; i < Rows.Count; i++)
            {
                id = this[i].IncidentID;
                if (!incidentIDs.ContainsKey(id))
                    incidentIDs[id] = id;
            }
            int[] results = new int[incidentIDs.Count];
            incidentIDs.Values.CopyTo(results, 0);
            return results;
        }

        public override void FillByCorrelation(DataRow[] correlateRows, DataSet inSet, ref int?[] ids)
        {
            // Expects two rows, the first giving the child and the second the parent. Both
            // IncidentIDs are mapped through GetDataRowSyncPk under the Incident table name and
            // written back into ids[0] and ids[1]. The method throws if either row is null or
            // either mapping has no value.
            if (correlateRows[0] == null || correlateRows[1] == null)
                throw new Exception("FillByCorrelation Error - Attempt to Correllate null Row!");
            IncidentTable incident = new IncidentTable();
            incident.Transaction = this.Transaction;
            incident.KeyDict = this.KeyDict;
            int t = (int)correlateRows[0][Incident.C_INCIDENTID];
            ids[0] = GetDataRowSyncPk(incident.TableName, t);
            int t2 = (int)correlateRows[1][Incident.C_INCIDENTID];
            ids[1] = GetDataRowSyncPk(incident.TableName, t2);
            if (!ids[0].HasValue || !ids[1].HasValue)
                throw new Exception("FillByCorrelation Error - Attempt to Correllate Rows - Not Found!");
            this.Clear();
            Parameter p1 = new Parameter(IncidentIDCol, ids[0].Value);
            AddSelectParameter(p1);
            Parameter p2 = new Parameter(ParentIncidentIDCol, ids[1].Value);
            AddSelectParameter(p2);

            // Fill() with WHERE clause
            this.SelectWhereText = " WHERE " + p1.Clause + " AND " + p2.Clause;
            this.Fill();
        }

        /// <summary>
        /// Runs a direct UPDATE that re-points every link whose parent is incidentID to
        /// parentIncidentID; MoveIncidentLinks(4, 9) moves the links under 9 to 4. Returns whatever
        /// ExecuteNonQuery reports.
        /// </summary>
        public int MoveIncidentLinks(int parentIncidentID, int incidentID)
        {
            String sqlCmd = String.Format(@"update incidentlink set parentincidentid = {0} where parentincidentid = {1}", parentIncidentID, incidentID);
            return ExecuteNonQuery(sqlCmd);
        }
    }
}
