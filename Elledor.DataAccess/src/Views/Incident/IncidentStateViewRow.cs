/*
 * Wraps one DataRow of an incident state result as typed properties, with one C_ constant naming
 * each column. Every property except RowNumber is a read-only call to GetField with a per-type
 * default: int.MinValue for ints, string.Empty for strings, false for bools, DateTime.MinValue for
 * dates and null for TriageAge. RowNumber alone accepts an Int32 or Int64 column, clamps a 64-bit
 * value into the int range, and has a setter. ToString reads all properties in declaration order
 * into one pipe-separated line.
 */
using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Text;


namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Instances are built either from a view and a DataRow, or with the parameterless constructor.
    /// </summary>
    public class IncidentStateViewRow : Elledor.DataAccess.Common.Row
    {
        /// <summary>
        /// Each constant must equal a column name in the result the row wraps, because every getter
        /// looks up its column by this string.
        /// </summary>
        public static readonly string C_RowNumber = "RowNumber";
        public static readonly string C_IncidentAssignmentID = "IncidentAssignmentID";
        public static readonly string C_IncidentTraxID = "IncidentTraxID";
        public static readonly string C_ParentIncidentAssignmentID = "ParentIncidentAssignmentID";
        public static readonly string C_IncidentID = "IncidentID";
        public static readonly string C_IncidentDeviceID = "IncidentDeviceID";
        public static readonly string C_ActivityDate = "ActivityDate";
        /// <summary>
        /// C_INCIDENTTRAXHISTORYID and C_ISMACHINEREAD have upper-case identifiers but hold
        /// mixed-case values. Code refers to the identifier; the DataTable matches the value.
        /// </summary>
        public static readonly string C_INCIDENTTRAXHISTORYID = "IncidentTraxHistoryID";
        public static readonly string C_ActionTypeCode = "ActionTypeCode";
        public static readonly string C_FromIncidentAssignmentID = "FromIncidentAssignmentID";
        public static readonly string C_ISMACHINEREAD = "IsMachineRead";
        public static readonly string C_IsLeader = "IsLeader";
        public static readonly string C_AssignmentRole = "AssignmentRole";
        public static readonly string C_SeatPosition = "SeatPosition";
        public static readonly string C_AssignedLocationID = "AssignedLocationID";
        public static readonly string C_LocationID = "LocationID";
        public static readonly string C_TraxID = "TraxID";
        public static readonly string C_TraxTypeID = "TraxTypeID";
        public static readonly string C_TraxType = "TraxType";
        public static readonly string C_TriagePriorityCode = "TriagePriorityCode";
        public static readonly string C_TriageActivityDate = "TriageActivityDate";
        public static readonly string C_IncidentTraxMedicalHistoryID = "IncidentTraxMedicalHistoryID";
        public static readonly string C_MedicalTypeCode = "MedicalTypeCode";
        public static readonly string C_TransportEquipmentTraxID = "TransportEquipmentTraxID";
        public static readonly string C_TransportETAMinutes = "TransportETAMinutes";
        public static readonly string C_TriageAge = "TriageAge";
        public static readonly string C_TriageAgeUnit = "TriageAgeUnit";
        public static readonly string C_TriageComplaintCode = "TriageComplaintCode";
        public static readonly string C_TriageLevelCode = "TriageLevelCode";
        public static readonly string C_TriageSpecialNeedsCode = "TriageSpecialNeedsCode";
        public static readonly string C_TransportEquipmentOrgName = "TransportEquipmentOrgName";
        public static readonly string C_TransportEquipmentOrgTraxID = "TransportEquipmentOrgTraxID";
        public static readonly string C_TransportEquipmentIdentity = "TransportEquipmentIdentity";
        public static readonly string C_TransportEquipmentDescription = "TransportEquipmentDescription";
        public static readonly string C_TransportEquipmentIdentityCode = "TransportEquipmentIdentityCode";
        public static readonly string C_TransportEquipmentOrgSalid = "TransportEquipmentOrgSalid";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_OrgTraxID = "OrgTraxID";
        /// <summary>
        /// C_Identity, C_Description, C_IdentityCode and C_OrgSalid each have a
        /// TransportEquipment-prefixed counterpart above, and each pair are separate columns.
        /// </summary>
        public static readonly string C_Identity = "Identity";
        public static readonly string C_Description = "Description";
        public static readonly string C_IdentityCode = "IdentityCode";
        public static readonly string C_OrgSalid = "OrgSalid";
        /// <summary>
        /// The six Parent constants are separate columns from their unprefixed counterparts and are
        /// read independently.
        /// </summary>
        public static readonly string C_ParentTraxID = "ParentTraxID";
        public static readonly string C_ParentTraxTypeID = "ParentTraxTypeID";
        public static readonly string C_ParentTraxType = "ParentTraxType";
        public static readonly string C_ParentOrganizationName = "ParentOrganizationName";
        public static readonly string C_ParentIdentity = "ParentIdentity";
        public static readonly string C_ParentDescription = "ParentDescription";
        public static readonly string C_FirstName = "FirstName";
        public static readonly string C_LastName = "LastName";
        public static readonly string C_OrgRank = "OrgRank";

        /// <summary>
        /// Supplies no view or DataRow to the base. The RowNumber getter dereferences _row and
        /// _table directly.
        /// </summary>
        public IncidentStateViewRow() { }
        public IncidentStateViewRow(Elledor.DataAccess.Common.Table view, DataRow row) : base(view, row) { }
        /// <summary>
        /// Always returns an int. A null column gives int.MinValue, an Int64 column is clamped into
        /// range, and any other column type is read through GetField&lt;int&gt;.
        /// </summary>
        public int RowNumber
        {
            get
            {
                // The null check comes before the type check. DataRow.IsNull(string) throws
                // ArgumentException when no column has that name, so the column must exist in the
                // row's table.
                if (_row.IsNull(C_RowNumber)) { return int.MinValue; }
                else if (_table.DataTable.Columns[C_RowNumber].DataType.Equals(typeof(System.Int64)))
                {
                    // Int64.MinValue is only the default handed to GetField; a null value has
                    // already returned above.
                    var res = GetField<System.Int64>(C_RowNumber, System.Int64.MinValue);
                    // For example, 3,000,000,000 returns Int32.MaxValue (2,147,483,647),
                    // -3,000,000,000 returns Int32.MinValue, and 42 passes through unchanged.
                    if (res > System.Int32.MaxValue)
                    {
                        return System.Int32.MaxValue;
                    }
                    else if (res < System.Int32.MinValue)
                    {
                        // A clamped large negative value yields int.MinValue, which is also what a
                        // null column returns, so callers cannot tell the two apart.
                        return System.Int32.MinValue;
                    }
                    // The value is within Int32 range at this point, so Convert.ToInt32 cannot
                    // overflow.
                    return Convert.ToInt32(res);
                }
                else { return GetField<int>(C_RowNumber, int.MinValue); }
            }
            // The setter always passes an int, even when the column is typed Int64; storing it is
            // left to SetField.
            set { SetField<int>(C_RowNumber, value); }
        }
        public int IncidentAssignmentID
        {
            // Integer properties pass int.MinValue as GetField's default, so callers compare
            // against int.MinValue, not 0, to detect that default.
            get { return GetField<int>(C_IncidentAssignmentID, int.MinValue); }
        }
        public int IncidentTraxID
        {
            get { return GetField<int>(C_IncidentTraxID, int.MinValue); }
        }
        public int ParentIncidentAssignmentID
        {
            get { return GetField<int>(C_ParentIncidentAssignmentID, int.MinValue); }
        }
        public int IncidentID
        {
            get { return GetField<int>(C_IncidentID, int.MinValue); }
        }
        public int IncidentDeviceID
        {
            get { return GetField<int>(C_IncidentDeviceID, int.MinValue); }
        }
        public DateTime ActivityDate
        {
            // Dates pass DateTime.MinValue as the default.
            get { return GetField<DateTime>(C_ActivityDate, DateTime.MinValue); }
        }
        public int IncidentTraxHistoryID
        {
            get { return GetField<int>(C_INCIDENTTRAXHISTORYID, int.MinValue); }
        }
        public string ActionTypeCode
        {
            get { return GetField<string>(C_ActionTypeCode, string.Empty); }
        }
        public int FromIncidentAssignmentID
        {
            get { return GetField<int>(C_FromIncidentAssignmentID, int.MinValue); }
        }
        public bool IsMachineRead
        {
            // Bool columns pass false as the default, so a stored false and the default read the
            // same.
            get { return GetField<bool>(C_ISMACHINEREAD, false); }
        }
        public bool IsLeader
        {
            get { return GetField<bool>(C_IsLeader, false); }
        }
        public string AssignmentRole
        {
            get { return GetField<string>(C_AssignmentRole, string.Empty); }
        }
        public string SeatPosition
        {
            get { return GetField<string>(C_SeatPosition, string.Empty); }
        }
        public int AssignedLocationID
        {
            get { return GetField<int>(C_AssignedLocationID, int.MinValue); }
        }
        public int LocationID
        {
            get { return GetField<int>(C_LocationID, int.MinValue); }
        }
        public int TraxID
        {
            get { return GetField<int>(C_TraxID, int.MinValue); }
        }
        public int TraxTypeID
        {
            get { return GetField<int>(C_TraxTypeID, int.MinValue); }
        }
        public string TraxType
        {
            get { return GetField<string>(C_TraxType, string.Empty); }
        }
        public string TriagePriorityCode
        {
            get { return GetField<string>(C_TriagePriorityCode, string.Empty); }
        }
        public DateTime TriageActivityDate
        {
            get { return GetField<DateTime>(C_TriageActivityDate, DateTime.MinValue); }
        }
        public int IncidentTraxMedicalHistoryID
        {
            get { return GetField<int>(C_IncidentTraxMedicalHistoryID, int.MinValue); }
        }
        public string MedicalTypeCode
        {
            get { return GetField<string>(C_MedicalTypeCode, string.Empty); }
        }
        public int TransportEquipmentTraxID
        {
            get { return GetField<int>(C_TransportEquipmentTraxID, int.MinValue); }
        }
        /// <summary>
        /// Treated as a plain int like the ID columns, with the same int.MinValue default.
        /// </summary>
        public int TransportETAMinutes
        {
            get { return GetField<int>(C_TransportETAMinutes, int.MinValue); }
        }
        public Nullable<int> TriageAge
        {
            // default(Nullable<int>) is null. This is the only integer property whose default is
            // null rather than int.MinValue.
            get { return GetField<Nullable<int>>(C_TriageAge, default(Nullable<int>)); }
        }
        public string TriageAgeUnit
        {
            get { return GetField<string>(C_TriageAgeUnit, string.Empty); }
        }
        public string TriageComplaintCode
        {
            get { return GetField<string>(C_TriageComplaintCode, string.Empty); }
        }
        public string TriageLevelCode
        {
            get { return GetField<string>(C_TriageLevelCode, string.Empty); }
        }
        public string TriageSpecialNeedsCode
        {
            get { return GetField<string>(C_TriageSpecialNeedsCode, string.Empty); }
        }
        public string TransportEquipmentOrgName
        {
            get { return GetField<string>(C_TransportEquipmentOrgName, string.Empty); }
        }
        public int TransportEquipmentOrgTraxID
        {
            get { return GetField<int>(C_TransportEquipmentOrgTraxID, int.MinValue); }
        }
        public string TransportEquipmentIdentity
        {
            get { return GetField<string>(C_TransportEquipmentIdentity, string.Empty); }
        }
        public string TransportEquipmentDescription
        {
            get { return GetField<string>(C_TransportEquipmentDescription, string.Empty); }
        }
        public string TransportEquipmentIdentityCode
        {
            get { return GetField<string>(C_TransportEquipmentIdentityCode, string.Empty); }
        }
        public string TransportEquipmentOrgSalid
        {
            get { return GetField<string>(C_TransportEquipmentOrgSalid, string.Empty); }
        }
        public string OrganizationName
        {
            get { return GetField<string>(C_OrganizationName, string.Empty); }
        }
        public int OrgTraxID
        {
            get { return GetField<int>(C_OrgTraxID, int.MinValue); }
        }
        public string Identity
        {
            get { return GetField<string>(C_Identity, string.Empty); }
        }
        public string Description
        {
            get { return GetField<string>(C_Description, string.Empty); }
        }
        public string IdentityCode
        {
            get { return GetField<string>(C_IdentityCode, string.Empty); }
        }
        public string OrgSalid
        {
            get { return GetField<string>(C_OrgSalid, string.Empty); }
        }
        /// <summary>
        /// ParentTraxID, ParentTraxTypeID, ParentTraxType, ParentOrganizationName, ParentIdentity
        /// and ParentDescription use the same types and defaults as TraxID, TraxTypeID, TraxType,
        /// OrganizationName, Identity and Description.
        /// </summary>
        public int ParentTraxID
        {
            get { return GetField<int>(C_ParentTraxID, int.MinValue); }
        }
        public int ParentTraxTypeID
        {
            get { return GetField<int>(C_ParentTraxTypeID, int.MinValue); }
        }
        public string ParentTraxType
        {
            get { return GetField<string>(C_ParentTraxType, string.Empty); }
        }
        public string ParentOrganizationName
        {
            get { return GetField<string>(C_ParentOrganizationName, string.Empty); }
        }
        public string ParentIdentity
        {
            get { return GetField<string>(C_ParentIdentity, string.Empty); }
        }
        public string ParentDescription
        {
            get { return GetField<string>(C_ParentDescription, string.Empty); }
        }
        public string FirstName
        {
            get { return GetField<string>(C_FirstName, string.Empty); }
        }
        public string LastName
        {
            get { return GetField<string>(C_LastName, string.Empty); }
        }
        public string OrgRank
        {
            get { return GetField<string>(C_OrgRank, string.Empty); }
        }
        /// <summary>
        /// Appends all fifty-one properties after a fixed label, each as " | " plus the column
        /// name, "=" and the value, in declaration order. Every value comes through its getter, so
        /// defaults and clamping show up in the text.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("IncidentStateViewRow Row");
            sb.Append(" | " + IncidentStateViewRow.C_RowNumber + "=");
            // Shows the clamped int from the getter, not the raw Int64 in the column.
            sb.Append(RowNumber);
            sb.Append(" | " + IncidentStateViewRow.C_IncidentAssignmentID + "=");
            // A defaulted integer prints as -2147483648.
            sb.Append(IncidentAssignmentID);
            sb.Append(" | " + IncidentStateViewRow.C_IncidentTraxID + "=");
            sb.Append(IncidentTraxID);
            sb.Append(" | " + IncidentStateViewRow.C_ParentIncidentAssignmentID + "=");
            sb.Append(ParentIncidentAssignmentID);
            sb.Append(" | " + IncidentStateViewRow.C_IncidentID + "=");
            sb.Append(IncidentID);
            sb.Append(" | " + IncidentStateViewRow.C_IncidentDeviceID + "=");
            sb.Append(IncidentDeviceID);
            sb.Append(" | " + IncidentStateViewRow.C_ActivityDate + "=");
            // StringBuilder has no DateTime overload, so the date goes through Append(object) and
            // is formatted by DateTime.ToString in the current culture. A defaulted date prints as
            // DateTime.MinValue's text.
            sb.Append(ActivityDate);
            sb.Append(" | " + IncidentStateViewRow.C_INCIDENTTRAXHISTORYID + "=");
            sb.Append(IncidentTraxHistoryID);
            sb.Append(" | " + IncidentStateViewRow.C_ActionTypeCode + "=");
            sb.Append(ActionTypeCode);
            sb.Append(" | " + IncidentStateViewRow.C_FromIncidentAssignmentID + "=");
            sb.Append(FromIncidentAssignmentID);
            sb.Append(" | " + IncidentStateViewRow.C_ISMACHINEREAD + "=");
            // Bools print as True or False.
            sb.Append(IsMachineRead);
            sb.Append(" | " + IncidentStateViewRow.C_IsLeader + "=");
            sb.Append(IsLeader);
            sb.Append(" | " + IncidentStateViewRow.C_AssignmentRole + "=");
            sb.Append(AssignmentRole);
            sb.Append(" | " + IncidentStateViewRow.C_SeatPosition + "=");
            sb.Append(SeatPosition);
            sb.Append(" | " + IncidentStateViewRow.C_AssignedLocationID + "=");
            sb.Append(AssignedLocationID);
            sb.Append(" | " + IncidentStateViewRow.C_LocationID + "=");
            sb.Append(LocationID);
            sb.Append(" | " + IncidentStateViewRow.C_TraxID + "=");
            sb.Append(TraxID);
            sb.Append(" | " + IncidentStateViewRow.C_TraxTypeID + "=");
            sb.Append(TraxTypeID);
            sb.Append(" | " + IncidentStateViewRow.C_TraxType + "=");
            sb.Append(TraxType);
            sb.Append(" | " + IncidentStateViewRow.C_TriagePriorityCode + "=");
            sb.Append(TriagePriorityCode);
            sb.Append(" | " + IncidentStateViewRow.C_TriageActivityDate + "=");
            sb.Append(TriageActivityDate);
            sb.Append(" | " + IncidentStateViewRow.C_IncidentTraxMedicalHistoryID + "=");
            sb.Append(IncidentTraxMedicalHistoryID);
            sb.Append(" | " + IncidentStateViewRow.C_MedicalTypeCode + "=");
            sb.Append(MedicalTypeCode);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentTraxID + "=");
            sb.Append(TransportEquipmentTraxID);
            sb.Append(" | " + IncidentStateViewRow.C_TransportETAMinutes + "=");
            sb.Append(TransportETAMinutes);
            sb.Append(" | " + IncidentStateViewRow.C_TriageAge + "=");
            // A null TriageAge boxes to a null object, and Append adds nothing for null, so the
            // output reads "TriageAge=" with no value.
            sb.Append(TriageAge);
            sb.Append(" | " + IncidentStateViewRow.C_TriageAgeUnit + "=");
            // Defaulted strings are string.Empty, so such fields also print with nothing after the
            // "=".
            sb.Append(TriageAgeUnit);
            sb.Append(" | " + IncidentStateViewRow.C_TriageComplaintCode + "=");
            sb.Append(TriageComplaintCode);
            sb.Append(" | " + IncidentStateViewRow.C_TriageLevelCode + "=");
            sb.Append(TriageLevelCode);
            sb.Append(" | " + IncidentStateViewRow.C_TriageSpecialNeedsCode + "=");
            sb.Append(TriageSpecialNeedsCode);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentOrgName + "=");
            sb.Append(TransportEquipmentOrgName);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentOrgTraxID + "=");
            sb.Append(TransportEquipmentOrgTraxID);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentIdentity + "=");
            sb.Append(TransportEquipmentIdentity);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentDescription + "=");
            sb.Append(TransportEquipmentDescription);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentIdentityCode + "=");
            sb.Append(TransportEquipmentIdentityCode);
            sb.Append(" | " + IncidentStateViewRow.C_TransportEquipmentOrgSalid + "=");
            sb.Append(TransportEquipmentOrgSalid);
            sb.Append(" | " + IncidentStateViewRow.C_OrganizationName + "=");
            sb.Append(OrganizationName);
            sb.Append(" | " + IncidentStateViewRow.C_OrgTraxID + "=");
            sb.Append(OrgTraxID);
            sb.Append(" | " + IncidentStateViewRow.C_Identity + "=");
            sb.Append(Identity);
            sb.Append(" | " + IncidentStateViewRow.C_Description + "=");
            sb.Append(Description);
            sb.Append(" | " + IncidentStateViewRow.C_IdentityCode + "=");
            sb.Append(IdentityCode);
            sb.Append(" | " + IncidentStateViewRow.C_OrgSalid + "=");
            sb.Append(OrgSalid);
            sb.Append(" | " + IncidentStateViewRow.C_ParentTraxID + "=");
            sb.Append(ParentTraxID);
            sb.Append(" | " + IncidentStateViewRow.C_ParentTraxTypeID + "=");
            sb.Append(ParentTraxTypeID);
            sb.Append(" | " + IncidentStateViewRow.C_ParentTraxType + "=");
            sb.Append(ParentTraxType);
            sb.Append(" | " + IncidentStateViewRow.C_ParentOrganizationName + "=");
            sb.Append(ParentOrganizationName);
            sb.Append(" | " + IncidentStateViewRow.C_ParentIdentity + "=");
            sb.Append(ParentIdentity);
            sb.Append(" | " + IncidentStateViewRow.C_ParentDescription + "=");
            sb.Append(ParentDescription);
            sb.Append(" | " + IncidentStateViewRow.C_FirstName + "=");
            sb.Append(FirstName);
            sb.Append(" | " + IncidentStateViewRow.C_LastName + "=");
            sb.Append(LastName);
            sb.Append(" | " + IncidentStateViewRow.C_OrgRank + "=");
            sb.Append(OrgRank);
            // The result is a single line with no line breaks, however many fields are empty.
            return sb.ToString();
        }
    }
}
