using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace Elledor.DataAccess.Model.Integration
{
    //<summary>
    // Базовый класс для PartnerSetting, строки таблицы PartnerSetting
    //</summary>
    public class PartnerSetting : Row
    {
        //<summary>
        // Конструктор: создает объект строки и ассоциирует его с конкретным объектом таблицы
        //</summary>
        public PartnerSetting(Table table, DataRow row)
            : base(table, row)
        {
        }
        //<summary>
        // Имя поля: PartnerSettingID
        //</summary>
        public static readonly string C_PARTNERSETTINGID = "PartnerSettingID";
        //<summary>
        // Имя поля: AppName
        //</summary>
        public static readonly string C_APPNAME = "AppName";
        //<summary>
        // Имя поля: Setting
        //</summary>
        public static readonly string C_SETTING = "Setting";
        //<summary>
        // Имя поля: Value
        //</summary>
        public static readonly string C_VALUE = "Value";
        //<summary>
        // Имя поля: Type
        //</summary>
        public static readonly string C_TYPE = "Type";
        //<summary>
        // Имя поля: PartnerInterfaceID
        //</summary>
        public static readonly string C_PARTNERINTERFACEID = "PartnerInterfaceID";
        //<summary>
        // Имя поля: RowID
        //</summary>
        public static readonly string C_ROWID = "RowID";
        //<summary>
        // Имя поля: RowCreated
        //</summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        //<summary>
        // Имя поля: RowVersion
        //</summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        //<summary>
        // Имя поля: RowStatus
        //</summary>
        public static readonly string C_ROWSTATUS = "RowStatus";

        #region Properties
        //<summary>
        // Поле бд: PartnerSettingID
        //</summary>
        public int PartnerSettingID
        {
            // Reads return int.MinValue when the column holds no value, so callers must test for
            // int.MinValue rather than zero to detect a row that has no ID yet.
            get { return GetField(C_PARTNERSETTINGID, int.MinValue); }
            // Passes the same int.MinValue to SetField as the getter uses for an empty column, so
            // the read and write sides share one marker for "no value".
            set { SetField(C_PARTNERSETTINGID, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: AppName
        //</summary>
        public string AppName
        {
            get { return GetField(C_APPNAME, string.Empty); }
            // The length limit comes from the column definition on PartnerSettingTable. A change
            // to the column size in that table changes what this setter accepts.
            set { SetField(C_APPNAME, value, PartnerSettingTable.AppNameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Setting
        //</summary>
        public string Setting
        {
            get { return GetField(C_SETTING, string.Empty); }
            set { SetField(C_SETTING, value, PartnerSettingTable.SettingCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Value
        //</summary>
        public string Value
        {
            get { return GetField(C_VALUE, string.Empty); }
            // Value is stored as text whatever the setting's kind. Its limit is
            // ValueCol.MaximumLength, which can differ from the limits on AppName and Setting.
            set { SetField(C_VALUE, value, PartnerSettingTable.ValueCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: Type
        //</summary>
        public int Type
        {
            // An empty Type reads as int.MinValue, not zero, so zero can be a real stored type.
            get { return GetField(C_TYPE, int.MinValue); }
            set { SetField(C_TYPE, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: PartnerInterfaceID
        //</summary>
        public int PartnerInterfaceID
        {
            get { return GetField(C_PARTNERINTERFACEID, int.MinValue); }
            set { SetField(C_PARTNERINTERFACEID, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: RowID
        //</summary>
        public override Guid RowID
        {
            // GetField is called with a Guid default, and the result is cast to Guid. An empty
            // RowID reads as Guid.Empty.
            get { return (Guid)GetField(C_ROWID, Guid.Empty); }
            // No default or length is passed, so the value goes to the column as given.
            set { SetField(C_ROWID, value); }
        }
        //<summary>
        // Поле бд: RowCreated
        //</summary>
        public override DateTime RowCreated
        {
            // An empty timestamp reads as DateTime.MinValue, which ToString prints as the first
            // day of year 1.
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: RowVersion
        //</summary>
        public override DateTime RowVersion
        {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        //<summary>
        // Поле бд: RowStatus
        //</summary>
        public override string RowStatus
        {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, PartnerSettingTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        //<summary>
        // Формирует строку сообщения с основной информацией
        //</summary>
        public override string ToString()
        {
            // The output has the form "PartnerSetting Row | PartnerSettingID=5 | AppName=... ".
            // Every column is listed in declaration order, and empty ones show their read
            // defaults. For example, an unset ID prints as -2147483648.
            var sb = new StringBuilder();
            sb.Append("PartnerSetting Row");
            sb.Append(" | " + C_PARTNERSETTINGID + "=");
            sb.Append(PartnerSettingID);
            sb.Append(" | " + C_APPNAME + "=");
            sb.Append(AppName);
            sb.Append(" | " + C_SETTING + "=");
            sb.Append(Setting);
            sb.Append(" | " + C_VALUE + "=");
            sb.Append(Value);
            sb.Append(" | " + C_TYPE + "=");
            sb.Append(Type);
            sb.Append(" | " + C_PARTNERINTERFACEID + "=");
            sb.Append(PartnerInterfaceID);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            // DateTime values are appended with the current culture's format, so the text differs
            // between machines.
            sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            return sb.ToString();
        }
    }
}
