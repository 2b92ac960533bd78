/*
 * Wraps one DataRow of the IncidentAssignment table and exposes its columns as typed properties,
 * each read and written through the base row's GetField and SetField. IsNew and IsUpdated are
 * in-memory flags kept only on this wrapper, separate from the DataRow's own state. The related
 * TraxAssignment row is loaded from the database on first access and then cached. ToString joins
 * every field into one pipe-separated line.
 */
using System;
using System.Data;
using System.Text;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Wraps a row of the IncidentAssignment table.
    /// </summary>
    public class IncidentAssignment : Common.Row
    {
        #region Field Names

        /// <summary>
        /// These names must match the DataRow's column names exactly, because every property getter
        /// and setter and ToString look up columns by these strings.
        /// </summary>
        public static readonly string C_INCIDENTASSIGNMENTID = "IncidentAssignmentID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ASSIGNMENTTRAXID = "AssignmentTraxID";
        public static readonly string C_PARENTID = "ParentID";
        public static readonly string C_ISOBSOLETE = "IsObsolete";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        #endregion

        //Methods
        #region Constructors

        public IncidentAssignment(Common.Table table,
                                DataRow row) : base(table, row)
        {
            // This writes into the wrapped row itself. If an attached, unchanged row has a null
            // IsObsolete, wrapping it sets the value to false, which marks the row as modified.
            if (Convert.IsDBNull(row["IsObsolete"])) row["IsObsolete"] = false;
        }

        #endregion

        private bool _isUpdated = false;
        public bool IsUpdated
        {
            // A new row always counts as updated. For example, with IsNew = true, setting
            // IsUpdated = false still reads back true.
            get => _isUpdated || IsNew;

            set => _isUpdated = value;
        }

        /// <summary>
        /// Nothing here derives this from DataRowState; it stays false until a caller sets it.
        /// </summary>
        private bool _isNew = false;
        public bool IsNew
        {
            get => _isNew;

            set => _isNew = value;
        }

        #region Foreign References

        /// <summary>
        /// The cache lives on this wrapper instance only, so a fresh wrapper over the same row
        /// queries again.
        /// </summary>
        private TraxAssignment _TraxAssignment = null;
        public TraxAssignment TraxAssignment
        {
            get
            {
                // Once cached, a later change to AssignmentTraxID does not reload this property.
                if (_TraxAssignment == null)
                {
                    TraxAssignmentTable mTable = new TraxAssignmentTable();
                    // This queries through a new TraxAssignmentTable by primary key, and the first
                    // row of the result is kept.
                    mTable.FillByPk(AssignmentTraxID);
                    _TraxAssignment = mTable[0];
                }
                return _TraxAssignment;
            }
        }
        #endregion

        //Properties
        #region Properties
        public int IncidentAssignmentID
        {
            get
            {
                // Int32.MinValue is the default passed to GetField and SetField for every integer
                // column here, so callers can compare against it rather than use a nullable int.
                return GetField<int>(C_INCIDENTASSIGNMENTID, Int32.MinValue);
            }
            set
            {
                SetField<int>(C_INCIDENTASSIGNMENTID, value, Int32.MinValue);
            }
        }

        public int IncidentID
        {
            get
            {
                return GetField<int>(C_INCIDENTID, Int32.MinValue);
            }
            set
            {
                SetField<int>(C_INCIDENTID, value, Int32.MinValue);
            }
        }

        public int AssignmentTraxID
        {
            get
            {
                return GetField<int>(C_ASSIGNMENTTRAXID, Int32.MinValue);
            }
            set
            {
                SetField<int>(C_ASSIGNMENTTRAXID, value, Int32.MinValue);
            }
        }

        public int ParentID
        {
            get
            {
                return GetField<int>(C_PARENTID, Int32.MinValue);
            }
            set
            {
                SetField<int>(C_PARENTID, value, Int32.MinValue);
            }
        }

        public bool IsObsolete
        {
            get
            {
                return GetField<bool>(C_ISOBSOLETE, false);
            }
            set
            {
                // Unlike the integer setters, this SetField call passes no default value.
                SetField<bool>(C_ISOBSOLETE, value);
            }
        }

        public override Guid RowID
        {
            get
            {
                return GetField<Guid>(C_ROWID, Guid.Empty);
            }
            set
            {
                SetField<Guid>(C_ROWID, value);
            }
        }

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

        public override String RowStatus
        {
            get
            {
                return GetField<String>(C_ROWSTATUS, String.Empty);
            }
            set
            {
                // Instead of a default, this call passes the maximum length from the table's
                // RowStatus column definition, so that limit governs what SetField receives.
                SetField(C_ROWSTATUS, value, IncidentAssignmentTable.RowStatusCol.MaximumLength);
            }
        }
        #endregion

        //Method: ToString
        #region ToString
        /// <summary>
        /// Build and return a string representation of the data in this DataRow.
        /// </summary>
        /// <returns>A String containing a string representation of the data in this DataRow.</returns>
        public override String ToString()
        {
            // The output looks like "IncidentAssignment Row | IncidentAssignmentID=5 |
            // IncidentID=12 | AssignmentTraxID=3 | ..." and continues through RowStatus. Values
            // come from the property getters, so defaults such as Int32.MinValue appear as
            // numbers.
            StringBuilder sb = new StringBuilder();
            sb.Append("IncidentAssignment Row");
            sb.Append(" | " + C_INCIDENTASSIGNMENTID + "=");
            sb.Append(IncidentAssignmentID);
            sb.Append(" | " + C_INCIDENTID + "=");
            sb.Append(IncidentID);
            sb.Append(" | " + C_ASSIGNMENTTRAXID + "=");
            sb.Append(AssignmentTraxID);
            sb.Append(" | " + C_PARENTID + "=");
            sb.Append(ParentID);
            sb.Append(" | " + C_ISOBSOLETE + "=");
            sb.Append(IsObsolete);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            return sb.ToString();
        }
        #endregion
    }
}
