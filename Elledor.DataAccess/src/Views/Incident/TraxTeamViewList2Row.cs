/*
 * Defines a typed row over team list results, and a separate view that finds team IDs for a parent
 * incident and a device. TraxTeamViewList2Row names each column as a constant and exposes it as a
 * typed property, turning the integer permission columns into booleans. SubscribeTraxTeamView
 * builds and runs its query in its constructor from a parent incident ID, an incident device ID
 * and a transaction. Its IDs property then copies the single result column into an int array.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    #region TraxTeamViewList2

    /// <summary>
    /// The column name constants are used by both the properties and ToString; they must match the
    /// column names in the loaded DataTable for GetField to find the values.
    /// </summary>
    public class TraxTeamViewList2Row : Row
    {
        public static readonly string C_PK = "PK";
        public static readonly string C_DESIGNATION = "Designation";
        public static readonly string C_SUBKIND = "SubKind";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_ISACTIVE = "IsActive";
        public static readonly string C_LEVELCode = "LevelCode";
        public static readonly string C_LEVEL = "Level";
        public static readonly string C_NAME = "Name";
        public static readonly string C_NIMSTYPECODE = "NIMSTypeCode";
        public static readonly string C_NIMSTYPE = "NIMSType";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_OrganizationStateTerritory = "OrganizationStateTerritory";
        public static readonly string C_OrganizationStateTerritoryCode = "OrganizationStateTerritoryCode";
        public static readonly string C_OrganizationTypeCode = "OrganizationTypeCode";
        public static readonly string C_OrganizationType = "OrganizationType";
        public static readonly string C_CredentialExpirationDate = "CredentialExpirationDate";
        public static readonly string C_CredentialIssueDate = "CredentialIssueDate";
        public static readonly string C_CredentialCopies = "CredentialCopies";
        public static readonly string C_QUALIFICATIONS = "Qualifications";
        public static readonly string C_ALLOWUPDATE = "AllowUpdate";
        public static readonly string C_ALLOWDELETE = "AllowDelete";
        public static readonly string C_ALLOWPRINT = "AllowPrint";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        public TraxTeamViewList2Row(Table view, DataRow row)
            : base(view, row)
        {

        }

        /// <summary>
        /// Each property passes a fallback to GetField: int.MinValue for integers, an empty string
        /// for text, false for IsActive and DateTime.MinValue for dates.
        /// </summary>
        public int PK { get { return GetField<int>(C_PK, int.MinValue); } }
        public string Designation { get { return GetField<string>(C_DESIGNATION, string.Empty); } }
        public string SubKind { get { return GetField<string>(C_SUBKIND, string.Empty); } }
        public string IdentityCode { get { return GetField<string>(C_IDENTITYCODE, string.Empty); } }
        public bool IsActive { get { return GetField<bool>(C_ISACTIVE, false); } }
        public int LevelCode { get { return GetField<int>(C_LEVELCode, int.MinValue); } }
        public string Level { get { return GetField<string>(C_LEVEL, string.Empty); } }
        public string Name { get { return GetField<string>(C_NAME, string.Empty); } }
        public int NIMSTypeCode { get { return GetField<int>(C_NIMSTYPECODE, int.MinValue); } }
        public string NIMSType { get { return GetField<string>(C_NIMSTYPE, string.Empty); } }
        public int OrganizationPK { get { return GetField<int>(C_OrganizationPK, int.MinValue); } }
        public string OrganizationIdentityCode { get { return GetField<string>(C_OrganizationIdentityCode, string.Empty); } }
        public string OrganizationName { get { return GetField<string>(C_OrganizationName, string.Empty); } }
        public string OrganizationStateTerritory { get { return GetField<string>(C_OrganizationStateTerritory, string.Empty); } }
        public string OrganizationStateTerritoryCode { get { return GetField<string>(C_OrganizationStateTerritoryCode, string.Empty); } }
        public string OrganizationTypeCode { get { return GetField<string>(C_OrganizationTypeCode, string.Empty); } }
        public string OrganizationType { get { return GetField<string>(C_OrganizationType, string.Empty); } }
        public DateTime CredentialExpirationDate { get { return GetField<DateTime>(C_CredentialExpirationDate, DateTime.MinValue); } }
        public DateTime CredentialIssueDate { get { return GetField<DateTime>(C_CredentialIssueDate, DateTime.MinValue); } }
        public int CredentialCopies { get { return GetField<int>(C_CredentialCopies, int.MinValue); } }
        public string Qualifications { get { return GetField<string>(C_QUALIFICATIONS, string.Empty); } }
        /// <summary>
        /// The permission columns are read as integers, and only the value 1 counts as allowed. The
        /// values 0 and any other number, as well as the fallback 0, give false.
        /// </summary>
        public bool AllowUpdate { get { return GetField<int>(C_ALLOWUPDATE, 0) == 1; } }
        public bool AllowDelete { get { return GetField<int>(C_ALLOWDELETE, 0) == 1; } }
        public bool AllowPrint { get { return GetField<int>(C_ALLOWPRINT, 0) == 1; } }
        public string AccountName { get { return GetField<string>(C_AccountName, string.Empty); } }
        public string AccountRelationship { get { return GetField<string>(C_AccountRelationship, string.Empty); } }

        /// <summary>
        /// Writes each column as name=value after a fixed label, ending with the three permission
        /// flags.
        /// </summary>
        public override string ToString()
        {

            StringBuilder b = new StringBuilder();

            b.Append("TraxTeamViewPaged Row");
            b.Append(" | " + C_PK + "=");
            b.Append(PK);
            b.Append(" | " + C_DESIGNATION + "=");
            b.Append(Designation);
            b.Append(" | " + C_SUBKIND + "=");
            b.Append(SubKind);
            b.Append(" | " + C_IDENTITYCODE + "=");
            b.Append(IdentityCode);
            b.Append(" | " + C_ISACTIVE + "=");
            b.Append(IsActive);
            b.Append(" | " + C_LEVELCode + "=");
            b.Append(LevelCode);
            b.Append(" | " + C_LEVEL + "=");
            b.Append(Level);
            b.Append(" | " + C_NAME + "=");
            b.Append(Name);
            b.Append(" | " + C_NIMSTYPECODE + "=");
            b.Append(NIMSTypeCode);
            b.Append(" | " + C_NIMSTYPE + "=");
            b.Append(NIMSType);
            b.Append(" | " + C_OrganizationPK + "=");
            b.Append(OrganizationPK);
            b.Append(" | " + C_OrganizationIdentityCode + "=");
            b.Append(OrganizationIdentityCode);
            b.Append(" | " + C_OrganizationName + "=");
            b.Append(OrganizationName);
            b.Append(" | " + C_OrganizationStateTerritoryCode + "=");
            b.Append(OrganizationStateTerritoryCode);
            b.Append(" | " + C_OrganizationTypeCode + "=");
            b.Append(OrganizationTypeCode);
            b.Append(" | " + C_OrganizationType + "=");
            b.Append(OrganizationType);
            b.Append(" | " + C_CredentialExpirationDate + "=");
            b.Append(CredentialExpirationDate);
            b.Append(" | " + C_CredentialIssueDate + "=");
            b.Append(CredentialIssueDate);
            b.Append(" | " + C_CredentialCopies + "=");
            b.Append(CredentialCopies);
            b.Append(" | " + C_QUALIFICATIONS + "=");
            b.Append(Qualifications);
            b.Append(" | " + C_AccountName + "=");
            b.Append(AccountName);
            b.Append(" | " + C_AccountRelationship + "=");
            b.Append(AccountRelationship);
            b.Append(" | " + C_ALLOWUPDATE + "=");
            b.Append(AllowUpdate);
            b.Append(" | " + C_ALLOWDELETE + "=");
            b.Append(AllowDelete);
            b.Append(" | " + C_ALLOWPRINT + "=");
            b.Append(AllowPrint);

            return b.ToString();
        }
    }

    public class SubscribeTraxTeamView : View
    {

        /// <summary>
        /// The query is built and run here, so a new instance already holds its results. trans is
        /// stored before Fill so that the fill uses it.
        /// </summary>
        public SubscribeTraxTeamView(int parentIncidentID, int incidentDeviceID, System.Data.Common.DbTransaction trans)
            : base("Incident", "SubscribeTraxTeamView")
        {
            Transaction = trans;

            // Each parameter carries a table alias, "l" or "s", matching the IncidentLink or
            // SubscribeTrax alias in the join where its clause is placed.
            Parameter pi = new Parameter(IncidentLinkTable.ParentIncidentIDCol, parentIncidentID, Parameter.Operator.EQ, "l");
            Parameter pd = new Parameter(SubscribeTraxTable.IncidentDeviceIDCol, incidentDeviceID, Parameter.Operator.EQ, "s");
            AddSelectParameter(pi);
            AddSelectParameter(pd);

            // All joins apply before numbering, so ROW_NUMBER 1 is the newest history entry per
            // trax ID among entries whose assignment points at a Trax with ReferenceTraxTypeID 10
            // that also has a TraxTeam row. The outer DISTINCT collapses repeated team IDs.
            // Example: a trax assigned to team 7 and later to team 9 yields only 9.
            SelectCommandText = string.Format(@"select distinct TeamTraxID from (
                select tt.traxid as TeamTraxID, it.IncidentID, it.TraxID, s.IncidentDeviceID, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc )
                from Incident i 
                inner join IncidentLink l on i.IncidentID = l.IncidentID and {0}
                inner join IncidentTrax it on i.IncidentID = it.IncidentID
                inner join IncidentTraxHistory h on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null
                inner join incidentassignment ia on h.toincidentassignmentid = ia.incidentassignmentid
                inner join Trax t on t.TraxID = ia.AssignmentTraxID and t.ReferenceTraxTypeID = 10
                inner join TraxTeam tt on tt.TraxID = t.TraxID
                inner join SubscribeTrax s on s.TraxID = it.TraxID and {1}
                ) v where v.ROW_NUMBER = 1", pi.Clause, pd.Clause);

            Fill();
        }

        /// <summary>
        /// Returns a new array on each read, with one slot per row. If the result does not have
        /// exactly one column, every slot stays 0. The (int) unboxing needs each value to be a
        /// boxed int; DBNull or any other type throws InvalidCastException.
        /// </summary>
        public int[] IDs
        {
            get
            {
                int[] IDs = new int[DataTable.Rows.Count];
                if (DataTable.Columns.Count == 1)
                {
                    for (int i = 0; i < DataTable.Rows.Count; i++)
                    {
                        IDs[i] = (int)DataTable.Rows[i][0];
                    }
                }

                return IDs;
            }
        }
    }

    #endregion
}
