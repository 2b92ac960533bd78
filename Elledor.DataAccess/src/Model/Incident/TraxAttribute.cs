using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Describes one named setting row, held as text, for the record given by TraxID.
    /// Setting_PolicyRequired below is a known name for Setting.
    /// </summary>
    public class TraxAttribute: Row
    {
        #region TraxAttribute Settings

        /// <summary>
        /// PolicyRequired is the name of the attribute for requiring that a Policy be populated before wrapping the bins on the Trax.
        /// </summary>
        public const string Setting_PolicyRequired = "PolicyRequired";

        #endregion

        public TraxAttribute(Table table, DataRow row): base(table, row)
        {
        }

        /// <summary>
        /// Get or set the TraxAttributeID value. The value coming
        /// from Get Return Value. TraxAttributeID can not be NULL.
        /// </summary>
        public int TraxAttributeID
        {
            get { return this.GetField(C_TRAXATTRIBUTEID, Int32.MinValue); }
            set { this.SetField(C_TRAXATTRIBUTEID, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the TraxID value. The value coming
        /// from Get Return Value. TraxID can not be NULL.
        /// </summary>
        public int TraxID
        {
            get { return this.GetField(C_TRAXID, Int32.MinValue); }
            set { this.SetField(C_TRAXID, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the Setting value. The value coming
        /// from Get Return Value. Setting can not be NULL.
        /// </summary>
        public string Setting
        {
            get { return this.GetField(C_SETTING, String.Empty); }
            // The column's maximum length is passed along with the value so the stored text is
            // kept within the size of the Setting column.
            set { this.SetField(C_SETTING, value, TraxAttributeTable.SettingCol.MaximumLength); }
        }

        /// <summary>
        /// Get or set the Value value. The value coming
        /// from Get Return Value. Value can not be NULL.
        /// </summary>
        public string Value
        {
            get { return this.GetField(C_VALUE, String.Empty); }
            // Value is text whatever the setting means, so callers parse it themselves. The
            // ValueCol maximum length is passed with it.
            set { this.SetField(C_VALUE, value, TraxAttributeTable.ValueCol.MaximumLength); }
        }

        /// <summary>
        /// This method overrides the <see cref="Row"/> RowID property.
        /// Get returns full RowID key.  To speed performance, use base.GetField/SetField.
        /// </summary>
        public override System.Guid RowID
        {
            get { return this.GetField(C_ROWID, Guid.Empty); }
            set { this.SetField(C_ROWID, value); }
        }

        /// <summary>
        /// This method overrides the <see cref="Row"/> RowCreated property.
        /// Get returns full RowCreated key.  To speed performance, use base.GetField/SetField.
        /// </summary>
        public override System.DateTime RowCreated
        {
            // DateTime.MinValue is the value used for a missing date in both the getter and the
            // setter.
            get { return this.GetField(C_ROWCREATED, DateTime.MinValue); }
            set { this.SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        /// <summary>
        /// This method overrides the <see cref="Row"/> RowVersion property.
        /// Get returns full RowVersion key.  To speed performance, use base.GetField/SetField.
        /// </summary>
        public override System.DateTime RowVersion
        {
            get { return this.GetField(C_ROWVERSION, DateTime.MinValue); }
            set { this.SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        /// <summary>
        /// This method overrides the <see cref="Row"/> RowStatus property.
        /// Get returns full RowStatus key.  To speed performance, use base.GetField/SetField.
        /// </summary>
        public override string RowStatus
        {
            get { return this.GetField(C_ROWSTATUS, String.Empty); }
            // The RowStatusCol maximum length is passed with the value, as for the other text
            // columns.
            set { this.SetField(C_ROWSTATUS, value, TraxAttributeTable.RowStatusCol.MaximumLength); }
        }

        /// <summary>
        /// Standard ToString() method override
        /// </summary>
        ///
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Identify Row type
            sb.Append("TraxAttribute Row");

            // Identify each column name and value
            sb.Append(" | " + C_TRAXATTRIBUTEID + "="); sb.Append(TraxAttributeID);
            sb.Append(" | " + C_TRAXID + "="); sb.Append(TraxID);
            sb.Append(" | " + C_SETTING + "="); sb.Append(Setting);
            sb.Append(" | " + C_VALUE + "="); sb.Append(Value);
            sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);

            return sb.ToString();
        }

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_TRAXATTRIBUTEID = "TraxAttributeID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_TRAXID = "TraxID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_SETTING = "Setting";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_VALUE = "Value";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ROWID = "RowID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
    }
}
