/*
 * Loads lookup lists from the data layer and turns them into NamedID arrays or dictionaries for
 * selection lists. The array builders can reserve blank (null) slots at the start or end of the
 * result, and most of them sort entries by name. Reference data comes from either the internal
 * reference table or an organization's external reference table. It is keyed by code or by name,
 * and GetValuesArray can then order it with a NamedIDComparer. Each lookup has an overload without
 * a transaction, which opens and releases its own connection, and one that runs inside a caller's
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.evacTRAX.Data
{
    public partial class NamedID
    {
#region Public Static Methods
        /// <summary>
        /// Keeps rows in the view's order. Example: 3 rows, emptyElementCount 2, emptyElementsAtEnd
        /// false gives length 5 with offset 2, so rows fill indices 2–4 and indices 0–1 stay null.
        /// A count of zero or less adds no slots.
        /// </summary>
        public static NamedID[] GetIncidentAssignments(int incidentId,
            int emptyElementCount, bool emptyElementsAtEnd)
        {
            AssignmentsByIncidentView view = new AssignmentsByIncidentView();
            view.Fill(incidentId);

            int viewCount = view.DataTable.Rows.Count;
            int offset = 0;

            NamedID[] result;

            if (emptyElementCount > 0)
            {
                result = new NamedID[viewCount + emptyElementCount];
                offset = emptyElementsAtEnd ? 0 : emptyElementCount;
            }
            else
            {
                result = new NamedID[viewCount];
            }

            for (int i = 0; i < viewCount; i++)
            {
                AssignmentsByIncidentView.ViewRecord row = view[i];
                result[offset + i] =
                    new NamedID(row.IncidentAssignmentID, row.Description);
            }

            return result;
        }

        /// <summary>
        /// Both time arguments get the same UTC instant read once. Rows are ordered by incident
        /// name with the default string comparer, and RunNumber becomes each entry's Code.
        /// </summary>
        public static NamedID[] GetValidExternalIncidents(int orgTraxId, int emptyElementCount,
            bool emptyElementsAtEnd)
        {
            DateTime timeNow = DateTime.UtcNow;

            IncidentTable table = new IncidentTable();
            table.FillWithExternalIncidents(orgTraxId, timeNow, timeNow);

            int tableCount = table.DataTable.Rows.Count;
            SortedDictionary<string, NamedID> sorted = new SortedDictionary<string, NamedID>();

            for (int i = 0; i < tableCount; i++)
            {
                Incident row = table[i];
                NamedID named = new NamedID(row.IncidentID, row.Name, row.RunNumber);
                // Keyed by name, so when two incidents share a name the later row replaces the
                // earlier one.
                sorted[named.Name] = named;
            }

            NamedID[] result;
            int valueOffset = 0;

            if (emptyElementCount > 0)
            {
                result = new NamedID[tableCount + emptyElementCount];
                // The reserved blank slots are null entries, placed before the sorted values
                // unless emptyElementsAtEnd is true.
                valueOffset = emptyElementsAtEnd ? 0 : emptyElementCount;
            }
            else
            {
                result = new NamedID[tableCount];
            }

            sorted.Values.CopyTo(result, valueOffset);
            return result;
        }

        /// <summary>
        /// The types filter and the false flag are handed straight to FillByOrg. Results are sorted
        /// by name, and a repeated name keeps the last row.
        /// </summary>
        public static NamedID[] GetLocations(int orgTraxId, int emptyElementCount,
            bool emptyElementsAtEnd, params string[] types)
        {
            LocationTable table = new LocationTable();
            table.FillByOrg(orgTraxId, false, types);

            int tableCount = table.DataTable.Rows.Count;
            SortedDictionary<string, NamedID> sorted = new SortedDictionary<string, NamedID>();

            for (int i = 0; i < tableCount; i++)
            {
                Location row = table[i];
                NamedID named = new NamedID(row.LocationID, row.Name);
                sorted[named.Name] = named;
            }

            NamedID[] result;
            int valueOffset = 0;

            if (emptyElementCount > 0)
            {
                result = new NamedID[tableCount + emptyElementCount];
                valueOffset = emptyElementsAtEnd ? 0 : emptyElementCount;
            }
            else
            {
                result = new NamedID[tableCount];
            }

            sorted.Values.CopyTo(result, valueOffset);
            return result;
        }

        /// <summary>
        /// Keyed by Code, since keyByCode is true.
        /// </summary>
        public static IDictionary<string, NamedID>
            GetGenders(bool useExternalGenders, int orgTraxID)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Gender,
                useExternalGenders, orgTraxID, true);
        }

        /// <summary>
        /// Sorts with the default comparer order: Ordinal, then Code, then Name.
        /// </summary>
        public static NamedID[] GetSortedGenders(bool useExternalGenders, int orgTraxID)
        {
            return GetValuesArray(GetGenders(useExternalGenders, orgTraxID).Values,
                new NamedIDComparer());
        }

        public static IDictionary<string, NamedID> GetGenders(bool useExternalGenders,
            int orgTraxID, DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Gender,
                useExternalGenders, orgTraxID, true, t);
        }

        public static IDictionary<string, NamedID>
            GetPriorities(bool useExternalPriorities, int orgTraxID)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Triage_Priority,
                useExternalPriorities, orgTraxID, true);
        }

        public static NamedID[] GetSortedPriorities(bool useExternalPriorities, int orgTraxID)
        {
            return GetValuesArray(GetPriorities(useExternalPriorities, orgTraxID).Values,
                new NamedIDComparer());
        }

        public static IDictionary<string, NamedID> GetPriorities(bool useExternalPriorities,
            int orgTraxID, DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Triage_Priority,
                useExternalPriorities, orgTraxID, true, t);
        }

        /// <summary>
        /// Reads the internal reference table, so the int.MinValue organization ID is never
        /// consulted on this path.
        /// </summary>
        public static IDictionary<string, NamedID> GetPatientClasses()
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Trax_Victims,
                false, int.MinValue, true);
        }

        /// <summary>
        /// Orders by Name, then Code, then Ordinal.
        /// </summary>
        public static NamedID[] GetSortedPatientClasses()
        {
            return GetValuesArray(GetPatientClasses().Values,
                new NamedIDComparer(NamedIDSortType.Name));
        }

        public static IDictionary<string, NamedID> GetPatientClasses(DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Trax_Victims,
                false, int.MinValue, true, t);
        }

        public static IDictionary<string, NamedID> GetSpecialNeeds(bool useExternal, int orgTraxID)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.SpecialNeedsCodes,
                useExternal, orgTraxID, true);
        }

        /// <summary>
        /// The single-key Ordinal comparer orders by Ordinal, then Name, then Ordinal again, so
        /// Code never breaks a tie. Two entries with equal ordinal and name collapse into one in
        /// GetValuesArray.
        /// </summary>
        public static NamedID[] GetSortedSpecialNeeds(bool useExternal, int orgTraxID)
        {
            return GetValuesArray(GetSpecialNeeds(useExternal, orgTraxID).Values,
                new NamedIDComparer(NamedIDSortType.Ordinal));
        }

        public static IDictionary<string, NamedID> GetSpecialNeeds(bool useExternal,
            int orgTraxID, DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.SpecialNeedsCodes,
                useExternal, orgTraxID, true, t);
        }

        /// <summary>
        /// Countries and states are keyed by Name rather than Code.
        /// </summary>
        public static IDictionary<string, NamedID> GetCountries()
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Country,
                false, int.MinValue, false);
        }

        public static IDictionary<string, NamedID> GetCountries(DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.Country,
                false, int.MinValue, false, t);
        }

        public static IDictionary<string, NamedID> GetStates()
        {
            return GetReferenceData((int)Enum_ReferenceCategory.State,
                false, int.MinValue, false);
        }

        public static IDictionary<string, NamedID> GetStates(DbTransaction t)
        {
            return GetReferenceData((int)Enum_ReferenceCategory.State,
                false, int.MinValue, false, t);
        }

        /// <summary>
        /// The transaction is disposed before the connection goes back to the factory. Both happen
        /// in finally, so they also run when the lookup throws.
        /// </summary>
        public static IDictionary<string, NamedID> GetReferenceData(int category,
            bool useExternalReference, int orgTraxID, bool keyByCode)
        {
            var connFactory = new ConnectionFactory("Incident");
            var conn = connFactory.Open();
            var t = conn.BeginTransaction();

            try
            {
                return GetReferenceData(category, useExternalReference, orgTraxID, keyByCode, t);
            }
            finally
            {
                t.Dispose();
                connFactory.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Chooses the column names that match the source table and fills it through the given
        /// transaction. orgTraxID is used only for external references.
        /// </summary>
        public static IDictionary<string, NamedID> GetReferenceData(int category,
            bool useExternalReference, int orgTraxID, bool keyByCode, DbTransaction t)
        {
            string nameColumn;
            string codeColumn;
            string idColumn;
            DataTable table;

            if (useExternalReference)
            {
                codeColumn = ExternalReference.C_CODE;
                nameColumn = ExternalReference.C_DESCRIPTION;
                idColumn = ExternalReference.C_EXTERNALREFERENCEID;

                ExternalReferenceTable externalReferences = new ExternalReferenceTable();
                externalReferences.Transaction = t;
                externalReferences.FillByCategory(category, orgTraxID);
                table = externalReferences.DataTable;
            }
            else
            {
                nameColumn = Reference.C_DESCRIPTION;
                codeColumn = Reference.C_CODE;
                idColumn = Reference.C_REFERENCEID;

                ReferenceTable references = new ReferenceTable();
                references.Transaction = t;
                references.FillByCategory(category);
                table = references.DataTable;
            }

            Dictionary<string, NamedID> result =
                new Dictionary<string, NamedID>(table.Rows.Count);

            foreach (DataRow row in table.Rows)
            {
                NamedID nid = new NamedID();
                // The direct casts need non-null ID, code and name values; a DBNull in any of them
                // throws InvalidCastException.
                nid.ID = (int)row[idColumn];
                nid.Code = (string)row[codeColumn];
                nid.Name = (string)row[nameColumn];
                // A null SortOrder becomes ordinal 0, so those rows sort with any rows whose
                // SortOrder is 0.
                nid.Ordinal = Convert.IsDBNull(row["SortOrder"]) ? 0 :
                    (int)row["SortOrder"];

                // A repeated key overwrites the earlier row. For example, two rows with code "M"
                // under keyByCode leave only the later one.
                result[keyByCode ? nid.Code : nid.Name] = nid;
            }

            return result;
        }

        /// <summary>
        /// Entries that the comparer reports as equal (Compare returns 0 on every key) share one
        /// dictionary slot, and the later one wins. The array can therefore be shorter than the
        /// input.
        /// </summary>
        public static NamedID[] GetValuesArray(IEnumerable<NamedID> list, NamedIDComparer comparer)
        {
            SortedDictionary<NamedID, NamedID> sorted =
                new SortedDictionary<NamedID, NamedID>(comparer);
            foreach (NamedID nid in list)
            {
                sorted[nid] = nid;
            }

            NamedID[] array = new NamedID[sorted.Count];
            sorted.Values.CopyTo(array, 0);
            return array;
        }
#endregion
    }
}
