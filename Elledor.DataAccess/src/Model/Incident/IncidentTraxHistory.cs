using System;
using System.Data;
using System.Text;
using System.Xml.Serialization;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Class which defines the structure for a row of the 
    /// <see cref="IncidentTraxHistoryTable"/> object.
    /// </summary>
    public class IncidentTraxHistory : Row
    {
        #region FIELD OR COLUMN NAMES ======================================

        /// <summary>
        /// Column display name, or column header name, for 
        /// the IncidentTraxHistoryID column
        /// </summary>
        public static readonly string C_INCIDENTTRAXHISTORYID = "IncidentTraxHistoryID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the TypeCode column
        /// </summary>
        public static readonly string C_TYPECODE = "TypeCode";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the ActivityDate column
        /// </summary>
        public static readonly string C_ACTIVITYDATE = "ActivityDate";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the IncidentTraxID column
        /// </summary>
        public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the FromIncidentAssignmentID column
        /// </summary>
        public static readonly string C_FROMINCIDENTASSIGNMENTID = "FromIncidentAssignmentID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the ToIncidentAssignmentID column
        /// </summary>
        public static readonly string C_TOINCIDENTASSIGNMENTID = "ToIncidentAssignmentID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the IncidentDeviceID column
        /// </summary>
        public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the LocationID column
        /// </summary>
        public static readonly string C_LOCATIONID = "LocationID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the AssignedLocationID column
        /// </summary>
        public static readonly string C_ASSIGNEDLOCATIONID = "AssignedLocationID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the IsMachineRead column
        /// </summary>
        public static readonly string C_ISMACHINEREAD = "IsMachineRead";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the IsLeader column
        /// </summary>
        public static readonly string C_ISLEADER = "IsLeader";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the AssignmentRole column
        /// </summary>
        public static readonly string C_ASSIGNMENTROLE = "AssignmentRole";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the SeatPosition column
        /// </summary>
        public static readonly string C_SEATPOSITION = "SeatPosition";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the RowID column
        /// </summary>
        public static readonly string C_ROWID = "RowID";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the RowCreated column
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the RowVersion column
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";

        /// <summary>
        /// Column display name, or column header name, for 
        /// the RowStatus column
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";

        #endregion

        #region TYPE CODE CONSTANT SECTION ====================================
        /// <summary>
        /// These three strings are the values stored in TypeCode; the column is text, so a change
        /// in spelling or case here no longer matches rows already written with the old value.
        /// </summary>
        public const string TYPE_MOVEMENT = "Movement";
        /// <summary>
        /// The space in this value is part of the stored code, and its length must stay within
        /// TypeCodeCol.MaximumLength since the TypeCode setter passes that limit on.
        /// </summary>
        public const string TYPE_COMMANDMOVEMENT = "Command Movement";
        public const string TYPE_LEADERSHIP = "Leadership";
        #endregion

        #region CONSTRUCTORS ======================================

        /// <summary>
        /// Constructor. Initializes the underlying row (<see cref="DataRow"/>) for the 
        /// table using the specified table definition.
        /// </summary>
        public IncidentTraxHistory(Elledor.DataAccess.Common.Table table, System.Data.DataRow row) : base(table, row)
		{
			// A DBNull flag is replaced with false here, so a fetched or new row never carries a
			// null in either boolean column; the setters pass no sentinel, so once this runs the
			// columns only ever hold true or false from this class.
			if (Convert.IsDBNull(row["IsMachineRead"])) row["IsMachineRead"] = false;
			// Keep this default in step with the IsLeader getter's fallback of false, so a row
			// reads the same before and after it is saved.
			if (Convert.IsDBNull(row["IsLeader"])) row["IsLeader"] = false;
        }

        #endregion

        #region ACCESSORS ======================================

        /// <summary>
        /// Gets or sets the IncidentTraxHistoryID field in the table.
        /// </summary>
        public int IncidentTraxHistoryID
        {
            get
            {
                // int.MinValue stands for an empty column: the getter returns it for a null field
                // and the setter passes it as the value that means no value, so callers must test
                // for int.MinValue rather than zero.
                return GetField<int>(C_INCIDENTTRAXHISTORYID, int.MinValue);
            }
            set
            {
                // The same int.MinValue sentinel is handed to SetField, so assigning int.MinValue
                // is how a caller clears this column; any other number, zero included, is stored
                // as is.
                SetField<int>(C_INCIDENTTRAXHISTORYID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the TypeCode field in the table.
        /// </summary>
        public string TypeCode
        {
            get
            {
                return GetField<string>(C_TYPECODE, string.Empty);
            }
            set
            {
                // The column's MaximumLength is passed with the value so the base row can hold the
                // text to the width of the TypeCodeCol column instead of letting an overlong code
                // reach the table.
                SetField(C_TYPECODE, value, IncidentTraxHistoryTable.TypeCodeCol.MaximumLength);
            }
        }

        /// <summary>
        /// Gets or sets the ActivityDate field in the table.
        /// </summary>
        public DateTime ActivityDate
        {
            get
            {
                // DateTime.MinValue is the empty marker for this date, read and written alike, so
                // an activity with no date compares equal to DateTime.MinValue rather than being
                // null.
                return GetField<DateTime>(C_ACTIVITYDATE, DateTime.MinValue);
            }
            set
            {
                SetField<DateTime>(C_ACTIVITYDATE, value, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the IncidentTraxID field in the table.
        /// </summary>
        public int IncidentTraxID
        {
            get
            {
                return GetField<int>(C_INCIDENTTRAXID, int.MinValue);
            }
            set
            {
                SetField<int>(C_INCIDENTTRAXID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the FromIncidentAssignmentID field in the table.
        /// </summary>
        public int FromIncidentAssignmentID
        {
            get
            {
                return GetField<int>(C_FROMINCIDENTASSIGNMENTID, int.MinValue);
            }
            set
            {
                // From and To assignment IDs each use int.MinValue for none, so a movement with no
                // prior assignment shows int.MinValue in FromIncidentAssignmentID.
                SetField<int>(C_FROMINCIDENTASSIGNMENTID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the ToIncidentAssignmentID field in the table.
        /// </summary>
        public int ToIncidentAssignmentID
        {
            get
            {
                return GetField<int>(C_TOINCIDENTASSIGNMENTID, int.MinValue);
            }
            set
            {
                SetField<int>(C_TOINCIDENTASSIGNMENTID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the IncidentDeviceID field in the table.
        /// </summary>
        public int IncidentDeviceID
        {
            get
            {
                return GetField<int>(C_INCIDENTDEVICEID, int.MinValue);
            }
            set
            {
                SetField<int>(C_INCIDENTDEVICEID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the LocationID field in the table.
        /// </summary>
        public int LocationID
        {
            get
            {
                return GetField<int>(C_LOCATIONID, int.MinValue);
            }
            set
            {
                SetField<int>(C_LOCATIONID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the AssignedLocationID field in the table.
        /// </summary>
        public int AssignedLocationID
        {
            get
            {
                return GetField<int>(C_ASSIGNEDLOCATIONID, int.MinValue);
            }
            set
            {
                SetField<int>(C_ASSIGNEDLOCATIONID, value, int.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the IsMachineRead field in the table.
        /// </summary>
        public bool IsMachineRead
        {
            get
            {
                // The false fallback only matters for rows built without this constructor's
                // defaults; after the constructor runs the column is never DBNull.
                return GetField<bool>(C_ISMACHINEREAD, false);
            }
            set
            {
                // No sentinel is passed for bool, so both true and false are stored as real values
                // and there is no way to set this column back to null through this property.
                SetField<bool>(C_ISMACHINEREAD, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsLeader field in the table.
        /// </summary>
        public bool IsLeader
        {
            get
            {
                return GetField<bool>(C_ISLEADER, false);
            }
            set
            {
                SetField<bool>(C_ISLEADER, value);
            }
        }

        /// <summary>
        /// Gets or sets the AssignmentRole field in the table.
        /// </summary>
        public string AssignmentRole
        {
            get
            {
                return GetField<string>(C_ASSIGNMENTROLE, string.Empty);
            }
            set
            {
                // AssignmentRole and SeatPosition are held to the MaximumLength of their own
                // columns, so each limit follows its column definition in
                // IncidentTraxHistoryTable.
                SetField(C_ASSIGNMENTROLE, value, IncidentTraxHistoryTable.AssignmentRoleCol.MaximumLength);
            }
        }

        /// <summary>
        /// Gets or sets the SeatPosition field in the table.
        /// </summary>
        public string SeatPosition
        {
            get
            {
                return GetField<string>(C_SEATPOSITION, string.Empty);
            }
            set
            {
                SetField(C_SEATPOSITION, value, IncidentTraxHistoryTable.SeatPositionCol.MaximumLength);
            }
        }

        /// <summary>
        /// Gets or sets the RowID field in the table.
        /// </summary>
        public override Guid RowID
        {
            get
            {
                // Guid.Empty is returned for a null RowID; the setter takes no sentinel, so
                // Guid.Empty passed in is stored as a value, not as an empty column.
                return GetField<Guid>(C_ROWID, Guid.Empty);
            }
            set
            {
                SetField<Guid>(C_ROWID, value);
            }
        }

        /// <summary>
        /// Gets or sets the RowCreated field in the table.
        /// </summary>
        public override DateTime RowCreated
        {
            get
            {
                return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
            }
            set
            {
                SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the RowVersion field in the table.
        /// </summary>
        public override DateTime RowVersion
        {
            get
            {
                return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
            }
            set
            {
                SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets or sets the RowStatus field in the table.
        /// </summary>
        public override string RowStatus
        {
            get
            {
                return GetField<string>(C_ROWSTATUS, string.Empty);
            }
            set
            {
                // RowStatus is limited by RowStatusCol.MaximumLength, as the other text columns
                // are by their own column definitions.
                SetField(C_ROWSTATUS, value, IncidentTraxHistoryTable.RowStatusCol.MaximumLength);
            }
        }

        #endregion

        /// <summary>
        /// String representation of this object.
        /// </summary>
        public override string ToString()
        {
            // Each column is written as " | Name=value" in the order the constants are declared,
            // and empty fields print their sentinels, for example " | LocationID=-2147483648" for
            // a missing location, or DateTime.MinValue for a missing date.
            StringBuilder _sb = new StringBuilder();
            _sb.Append("IncidentTraxHistory Row");
            _sb.Append(" | " + IncidentTraxHistory.C_INCIDENTTRAXHISTORYID + "=");
            _sb.Append(IncidentTraxHistoryID);
            _sb.Append(" | " + IncidentTraxHistory.C_TYPECODE + "=");
            _sb.Append(TypeCode);
            _sb.Append(" | " + IncidentTraxHistory.C_ACTIVITYDATE + "=");
            // ActivityDate, RowCreated and RowVersion are appended through the current culture's
            // DateTime formatting, so the text of this summary differs between machines and is
            // meant for reading, not for parsing.
            _sb.Append(ActivityDate);
            _sb.Append(" | " + IncidentTraxHistory.C_INCIDENTTRAXID + "=");
            _sb.Append(IncidentTraxID);
            _sb.Append(" | " + IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID + "=");
            _sb.Append(FromIncidentAssignmentID);
            _sb.Append(" | " + IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID + "=");
            _sb.Append(ToIncidentAssignmentID);
            _sb.Append(" | " + IncidentTraxHistory.C_INCIDENTDEVICEID + "=");
            _sb.Append(IncidentDeviceID);
            _sb.Append(" | " + IncidentTraxHistory.C_LOCATIONID + "=");
            _sb.Append(LocationID);
            _sb.Append(" | " + IncidentTraxHistory.C_ASSIGNEDLOCATIONID + "=");
            _sb.Append(AssignedLocationID);
            _sb.Append(" | " + IncidentTraxHistory.C_ISMACHINEREAD + "=");
            _sb.Append(IsMachineRead);
            _sb.Append(" | " + IncidentTraxHistory.C_ISLEADER + "=");
            _sb.Append(IsLeader);
            _sb.Append(" | " + IncidentTraxHistory.C_ASSIGNMENTROLE + "=");
            _sb.Append(AssignmentRole);
            _sb.Append(" | " + IncidentTraxHistory.C_SEATPOSITION + "=");
            _sb.Append(SeatPosition);
            _sb.Append(" | " + IncidentTraxHistory.C_ROWID + "=");
            _sb.Append(RowID);
            _sb.Append(" | " + IncidentTraxHistory.C_ROWCREATED + "=");
            _sb.Append(RowCreated);
            _sb.Append(" | " + IncidentTraxHistory.C_ROWVERSION + "=");
            _sb.Append(RowVersion);
            _sb.Append(" | " + IncidentTraxHistory.C_ROWSTATUS + "=");
            _sb.Append(RowStatus);
            return _sb.ToString();
        }
    }
}
