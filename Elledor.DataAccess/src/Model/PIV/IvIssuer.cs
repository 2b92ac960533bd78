using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace Elledor.DataAccess.Model.PIV
{
    //<summary>
    // Базовый класс для IvIssuer, строки таблицы IvIssuer
    //</summary>
    public class IvIssuer : Row
    {
        //<summary>
        // Конструктор: создает объект строки и ассоциирует его с конкретным объектом таблицы
        //</summary>
        public IvIssuer(Table table, DataRow row)
            : base(table, row)
        {
            // * Заполнение полей значениями по умолчанию
            if (Convert.IsDBNull(row["MapPrivileges"])) row["MapPrivileges"] = false;
        }
        //<summary>
        // Имя поля: IvIssuerID
        //</summary>
        public static readonly string C_IVISSUERID = "IvIssuerID";
        //<summary>
        // Имя поля: DName
        //</summary>
        public static readonly string C_DNAME = "DName";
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
        //<summary>
        // Имя поля: MapPrivileges
        //</summary>
        public static readonly string C_MAPPRIVILEGES = "MapPrivileges";

        #region Properties
        //<summary>
        // Поле бд: IvIssuerID
        //</summary>
        public int IvIssuerID
        {
            // An empty ID reads as int.MinValue. IvIssuerOrg.IvIssuerID uses the same marker, so
            // an organisation with no issuer shows the same value.
            get { return GetField(C_IVISSUERID, int.MinValue); }
            set { SetField(C_IVISSUERID, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: DName
        //</summary>
        public string DName
        {
            get { return GetField(C_DNAME, string.Empty); }
            // The limit is IvIssuerTable.DNameCol.MaximumLength. This is a separate column from
            // IvIssuerOrg.DName and may have a different size.
            set { SetField(C_DNAME, value, IvIssuerTable.DNameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: RowID
        //</summary>
        public override Guid RowID
        {
            // An empty RowID reads as Guid.Empty after the cast.
            get { return (Guid)GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }
        //<summary>
        // Поле бд: RowCreated
        //</summary>
        public override DateTime RowCreated
        {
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
            set { SetField(C_ROWSTATUS, value, IvIssuerTable.RowStatusCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: MapPrivileges
        //</summary>
        public bool MapPrivileges
        {
            // The constructor replaces DBNull with false, so this getter's default only applies if
            // the value is cleared after construction.
            get { return GetField(C_MAPPRIVILEGES, false); }
            set { SetField(C_MAPPRIVILEGES, value); }
        }
        #endregion
        //<summary>
        // Формирует строку сообщения с основной информацией
        //</summary>
        public override string ToString()
        {
            // The output has the form "IvIssuer Row | IvIssuerID=... | DName=... | ... |
            // MapPrivileges=False". Booleans print as True or False.
            var sb = new StringBuilder();
            sb.Append("IvIssuer Row");
            sb.Append(" | " + C_IVISSUERID + "=");
            sb.Append(IvIssuerID);
            sb.Append(" | " + C_DNAME + "=");
            sb.Append(DName);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);
            sb.Append(" | " + C_MAPPRIVILEGES + "=");
            sb.Append(MapPrivileges);
            return sb.ToString();
        }
    }
}
