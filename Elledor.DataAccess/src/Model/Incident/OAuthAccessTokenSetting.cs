/*
 * Wraps one DataRow holding a Setting name and its string Value for a given OAuthAccessTokenID,
 * alongside the row's own ID and the standard metadata columns. Properties read and write through
 * the base Row's GetField and SetField keyed by the C_ constants. String lengths come from
 * OAuthAccessTokenSettingTable, and Int32.MinValue is the marker for both ID columns. ToString
 * joins every property into a single line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class OAuthAccessTokenSetting : Row
    {
        #region Column names

        /// <summary>
        /// Keys for the DataRow lookups; each string must match a column of the underlying table.
        /// </summary>
        public static readonly string C_OAUTHACCESSTOKENSETTINGID = "OAuthAccessTokenSettingID";
        public static readonly string C_OAUTHACCESSTOKENID = "OAuthAccessTokenID";
        public static readonly string C_SETTING = "Setting";
        public static readonly string C_VALUE = "Value";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion

        public OAuthAccessTokenSetting(Table table, DataRow row) : base(table, row) {}

		#region Properties

        public int OAuthAccessTokenSettingID
        {
            get { return GetField<int>(C_OAUTHACCESSTOKENSETTINGID, Int32.MinValue); }
            set { SetField<int>(C_OAUTHACCESSTOKENSETTINGID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// OAuthAccessTokenID is a plain int column. Nothing here checks that the referenced row
        /// exists or that its Setting names are unique.
        /// </summary>
        public int OAuthAccessTokenID
        {
            get { return GetField<int>(C_OAUTHACCESSTOKENID, Int32.MinValue); }
            set { SetField<int>(C_OAUTHACCESSTOKENID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// Setting and Value each pass their own column's MaximumLength from
        /// OAuthAccessTokenSettingTable, so the two limits are independent.
        /// </summary>
        public string Setting
        {
            get { return GetField<string>(C_SETTING, string.Empty); }
            set { SetField(C_SETTING, value, OAuthAccessTokenSettingTable.SettingCol.MaximumLength); }
        }        

        /// <summary>
        /// Value is a plain string column; any typed meaning is left to callers, as no conversion
        /// happens here.
        /// </summary>
        public string Value
        {
            get { return GetField<string>(C_VALUE, string.Empty); }
            set { SetField(C_VALUE, value, OAuthAccessTokenSettingTable.ValueCol.MaximumLength); }
        }        

        #region Inherited

        /// <summary>
        /// RowID uses the two-argument SetField with no marker.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }        

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }        

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }        

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, OAuthAccessTokenSettingTable.RowStatusCol.MaximumLength); }
        }        

        #endregion
        #endregion
        
        #region Extension methods

        /// <summary>
        /// Produces "OAuthAccessTokenSetting Row | OAuthAccessTokenSettingID=... | ... |
        /// RowStatus=..." in declaration order. Whatever the Value getter returns is included in
        /// full in that line.
        /// </summary>
        public override string ToString()
		{
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("OAuthAccessTokenSetting Row");
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_OAUTHACCESSTOKENSETTINGID + "=");
            stringBuilder.Append(this.OAuthAccessTokenSettingID);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_OAUTHACCESSTOKENID + "=");
            stringBuilder.Append(this.OAuthAccessTokenID);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_SETTING + "=");
            stringBuilder.Append(this.Setting);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_VALUE + "=");
            stringBuilder.Append(this.Value);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_ROWID + "=");
            stringBuilder.Append(this.RowID);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_ROWCREATED + "=");
            stringBuilder.Append(this.RowCreated);
            // DateTime segments follow the current culture's format.
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_ROWVERSION + "=");
            stringBuilder.Append(this.RowVersion);
            stringBuilder.Append(" | " + OAuthAccessTokenSetting.C_ROWSTATUS + "=");
            stringBuilder.Append(this.RowStatus);

			return stringBuilder.ToString();
		}

        #endregion
    }
}
