/*
 * Wraps one DataRow of the TraxCard table as a typed record. Each property reads or writes a
 * single column, either through the base Row's GetField/SetField or directly on the row, using the
 * column-name constants declared here. String setters take their length limits from the static
 * column fields on TraxCardTable, so the two classes must agree on column names and sizes.
 * TraxCardTable creates these wrappers around rows it holds, and ToString lists every column on
 * one line.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Data.Common;
    using Elledor.DataAccess.Common;
    

    public class TraxCard : Row
    {
        /// <summary>
        /// Each constant is used by TraxCardTable as a DataColumn name and as a ColumnsDict key.
        /// Its SQL texts spell the same names out literally, so a rename must change both places.
        /// </summary>
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_NAME = "Name";
        public static readonly string C_ISSUER = "Issuer";
        public static readonly string C_SERIALNUMBER = "SerialNumber";
        public static readonly string C_EXPIREDATE = "ExpireDate";
        public static readonly string C_EMPLOYEEAFFILIATION1 = "EmployeeAffiliation1";
        public static readonly string C_EMPLOYEEAFFILIATION2 = "EmployeeAffiliation2";
        public static readonly string C_ORGAFFILIATION1 = "OrgAffiliation1";
        public static readonly string C_ORGAFFILIATION2 = "OrgAffiliation2";
        public static readonly string C_FASCN = "Fascn";
        public static readonly string C_GUID = "Guid";
        public static readonly string C_X509CERTIFICATE = "X509Certificate";
        public static readonly string C_CARDTYPE = "CardType";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        /// <summary>Values of IncidentTraxCardHistory.CardResult (as Elledor.PIV.CardResult in 038).</summary>
        public enum eCardVerificationResults { Invalid = 0, ValidWithWarning = 1, Valid = 2 }

        /// <summary>
        /// Nothing is copied or checked here. TraxCardTable builds a new wrapper around an existing
        /// DataRow each time it hands one out, from its indexer, NewRow, the Rows list and the
        /// lookups.
        /// </summary>
        public TraxCard(Table table, DataRow row) : base(table, row)
        {
        }

        #region Column Properties
        public int TraxID
        {
            // Int32.MinValue is passed to both GetField and SetField for this column. TraxID is
            // the primary key, and for cards made by GetOrCreateCard it is copied from a Trax row.
            get { return GetField<int>(C_TRAXID, Int32.MinValue); }
            set { SetField(C_TRAXID, value, Int32.MinValue); }
        }

        public string Name
        {
            get { return GetField<string>(C_NAME, string.Empty); }
            // String setters pass the MaximumLength of the matching TraxCardTable column field. A
            // size change there therefore reaches every setter here without further edits.
            set { SetField(C_NAME, value, TraxCardTable.NameCol.MaximumLength); }
        }

        public string Issuer
        {
            get { return GetField<string>(C_ISSUER, string.Empty); }
            set { SetField(C_ISSUER, value, TraxCardTable.IssuerCol.MaximumLength); }
        }

        public string SerialNumber
        {
            get { return GetField<string>(C_SERIALNUMBER, string.Empty); }
            set { SetField(C_SERIALNUMBER, value, TraxCardTable.SerialNumberCol.MaximumLength); }
        }

        public DateTime ExpireDate
        {
            get { return GetField<DateTime>(C_EXPIREDATE, DateTime.MinValue); }
            set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
        }

        public string EmployeeAffiliation1
        {
            get { return GetField<string>(C_EMPLOYEEAFFILIATION1, string.Empty); }
            set { SetField(C_EMPLOYEEAFFILIATION1, value, TraxCardTable.EmployeeAffiliation1Col.MaximumLength); }
        }

        public string EmployeeAffiliation2
        {
            get { return GetField<string>(C_EMPLOYEEAFFILIATION2, string.Empty); }
            set { SetField(C_EMPLOYEEAFFILIATION2, value, TraxCardTable.EmployeeAffiliation2Col.MaximumLength); }
        }

        public string OrgAffiliation1
        {
            get { return GetField<string>(C_ORGAFFILIATION1, string.Empty); }
            set { SetField(C_ORGAFFILIATION1, value, TraxCardTable.OrgAffiliation1Col.MaximumLength); }
        }

        public string OrgAffiliation2
        {
            get { return GetField<string>(C_ORGAFFILIATION2, string.Empty); }
            set { SetField(C_ORGAFFILIATION2, value, TraxCardTable.OrgAffiliation2Col.MaximumLength); }
        }

        public byte[] Fascn
        {
            // Reads the DataRow directly instead of going through GetField. The as-cast turns
            // DBNull or any value that is not a byte[] into null, so callers must check for null.
            get { return _row["Fascn"] as byte[]; }
            set { _row["Fascn"] = value; }
        }

        public Guid Guid
        {
            get { return GetField<Guid>(C_GUID, Guid.Empty); }
            // Uses the two-argument SetField overload with no default or length argument, the same
            // overload RowID uses.
            set { SetField<Guid>(C_GUID, value); }
        }

        public byte[] X509Certificate
        {
            // Like Fascn, this is read and written on the raw DataRow. TraxCardTable creates the
            // column with type Byte[].
            get { return _row["X509Certificate"] as byte[]; }
            set { _row["X509Certificate"] = value; }
        }

        public string CardType
        {
            get { return GetField<string>(C_CARDTYPE, string.Empty); }
            set { SetField(C_CARDTYPE, value, TraxCardTable.CardTypeCol.MaximumLength); }
        }

        /// <summary>
        /// These four overrides supply the base Row's bookkeeping members. In every column list of
        /// TraxCardTable they come after the card data.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, TraxCardTable.RowStatusCol.MaximumLength); }
        }

        #endregion

        /// <summary>
        /// A value meant for CardType. GetOrCreateCard in TraxCardTable stores whatever cardType
        /// string it receives and does not compare it with this constant.
        /// </summary>
        public const string CARD_TYPE_DL = "elledor.id.dl";

        #region Misc
        /// <summary>
        /// Builds a single line of "Column=value" pairs, starting with "TraxCard Row" and separated
        /// by " | ". The columns appear in the same order as the table's SELECT list, and each
        /// value is taken from its property getter.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("TraxCard Row");
            
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(TraxID);
            sb.Append(" | " + C_NAME + "=");
            sb.Append(Name);
            sb.Append(" | " + C_ISSUER + "=");
            sb.Append(Issuer);
            sb.Append(" | " + C_SERIALNUMBER + "=");
            sb.Append(SerialNumber);
            sb.Append(" | " + C_EXPIREDATE + "=");
            sb.Append(ExpireDate);
            sb.Append(" | " + C_EMPLOYEEAFFILIATION1 + "=");
            sb.Append(EmployeeAffiliation1);
            sb.Append(" | " + C_EMPLOYEEAFFILIATION2 + "=");
            sb.Append(EmployeeAffiliation2);
            sb.Append(" | " + C_ORGAFFILIATION1 + "=");
            sb.Append(OrgAffiliation1);
            sb.Append(" | " + C_ORGAFFILIATION2 + "=");
            sb.Append(OrgAffiliation2);
            sb.Append(" | " + C_FASCN + "=");
            // StringBuilder.Append(object) calls ToString on an array, so Fascn prints as its type
            // name rather than its bytes. A null array appends nothing, and X509Certificate below
            // behaves the same way.
            sb.Append(Fascn);
            sb.Append(" | " + C_GUID + "=");
            sb.Append(Guid);
            sb.Append(" | " + C_X509CERTIFICATE + "=");
            sb.Append(X509Certificate);
            sb.Append(" | " + C_CARDTYPE + "=");
            sb.Append(CardType);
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
