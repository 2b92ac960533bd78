using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace Elledor.DataAccess.Model.PIV
{
    //<summary>
    // Базовый класс для IvIssuerOrg, строки таблицы IvIssuerOrg
    //</summary>
    public class IvIssuerOrg : Row
    {
        //<summary>
        // Конструктор: создает объект строки и ассоциирует его с конкретным объектом таблицы
        //</summary>
        public IvIssuerOrg(Table table, DataRow row)
            : base(table, row)
        {
        }
        //<summary>
        // Имя поля: IvIssuerOrgID
        //</summary>
        public static readonly string C_IVISSUERORGID = "IvIssuerOrgID";
        //<summary>
        // Имя поля: DName
        //</summary>
        public static readonly string C_DNAME = "DName";
        //<summary>
        // Имя поля: IvIssuerID
        //</summary>
        public static readonly string C_IVISSUERID = "IvIssuerID";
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
        // Поле бд: IvIssuerOrgID
        //</summary>
        public int IvIssuerOrgID
        {
            // An empty ID reads as int.MinValue, not zero.
            get { return GetField(C_IVISSUERORGID, int.MinValue); }
            set { SetField(C_IVISSUERORGID, value, int.MinValue); }
        }
        //<summary>
        // Поле бд: DName
        //</summary>
        public string DName
        {
            get { return GetField(C_DNAME, string.Empty); }
            // The limit comes from IvIssuerOrgTable. It can differ from the DName limit on
            // IvIssuer, so copying a name between the two may hit a different limit.
            set { SetField(C_DNAME, value, IvIssuerOrgTable.DNameCol.MaximumLength); }
        }
        //<summary>
        // Поле бд: IvIssuerID
        //</summary>
        public int IvIssuerID
        {
            // This links the organisation to an IvIssuer row by that row's IvIssuerID. An unset
            // link reads as int.MinValue, and nothing here checks that the issuer exists.
            get { return GetField(C_IVISSUERID, int.MinValue); }
            set { SetField(C_IVISSUERID, value, int.MinValue); }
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
            // An empty RowCreated reads as DateTime.MinValue.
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
            set { SetField(C_ROWSTATUS, value, IvIssuerOrgTable.RowStatusCol.MaximumLength); }
        }
        #endregion
        //<summary>
        // Формирует строку сообщения с основной информацией
        //</summary>
        public override string ToString()
        {
            // This lists the columns in declaration order as "Name=value" joined by " | ". Dates
            // use the current culture, and unset IDs print as -2147483648.
            var sb = new StringBuilder();
            sb.Append("IvIssuerOrg Row");
            sb.Append(" | " + C_IVISSUERORGID + "=");
            sb.Append(IvIssuerOrgID);
            sb.Append(" | " + C_DNAME + "=");
            sb.Append(DName);
            sb.Append(" | " + C_IVISSUERID + "=");
            sb.Append(IvIssuerID);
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
    }
}
