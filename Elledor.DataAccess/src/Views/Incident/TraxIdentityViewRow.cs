/*
 * Gives typed, read-only access to one row of TraxIdentityView. Each property reads one column
 * through GetField by its C_ constant name and passes a fallback of int.MinValue, string.Empty or
 * Guid.Empty. TraxIdentityView builds its SQL aliases from these same constants, so renaming one
 * changes both the query and the lookup. ToString formats every field for diagnostics.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxIdentityViewRow : Row
    {
        // TraxIdentityView
        public int TraxID
        {
            get { return GetField<int>(C_TRAXID, int.MinValue); }
        }



        // TraxIdentityView
        public int ReferenceTraxTypeID
        {
            get { return GetField<int>(C_REFERENCETRAXTYPEID, int.MinValue); }
        }



        // TraxIdentityView
        public string IdentityCode
        {
            get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
        }



        // TraxIdentityView
        public override Guid RowID
        {
            // Overrides Row's RowID so it reads this view's RowID column alias.
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
        }



        // TraxIdentityView
        public string FirstName
        {
            get { return GetField<string>(C_FIRSTNAME, string.Empty); }
        }



        // TraxIdentityView
        public string LastName
        {
            get { return GetField<string>(C_LASTNAME, string.Empty); }
        }



        // TraxIdentityView
        public string Description
        {
            get { return GetField<string>(C_DESCRIPTION, string.Empty); }
        }



        // TraxIdentityView
        public int ORGTraxID
        {
            // For assignments without an organization, the left joins leave this column null, so
            // GetField receives int.MinValue as its fallback.
            get { return GetField<int>(C_ORGTRAXID, int.MinValue); }
        }



        // TraxIdentityView
        public string ORGIdentityCode
        {
            get { return GetField<string>(C_ORGIDENTITYCODE, string.Empty); }
        }



        // TraxIdentityView
        public Guid ORGRowID
        {
            get { return GetField<Guid>(C_ORGROWID, Guid.Empty); }
        }



        // TraxIdentityView
        public string ORGCountry
        {
            get { return GetField<string>(C_ORGCOUNTRY, string.Empty); }
        }



        // TraxIdentityView
        public string ORGState
        {
            get { return GetField<string>(C_ORGSTATE, string.Empty); }
        }



        // TraxIdentityView
        public string ORGTypeCode
        {
            get { return GetField<string>(C_ORGTYPECODE, string.Empty); }
        }



        // TraxIdentityView
        public string ORGName
        {
            get { return GetField<string>(C_ORGNAME, string.Empty); }
        }



        #region Column names/selects
        /// <summary>
        /// Each value must equal an alias in TraxIdentityView's outer select; GetField looks
        /// columns up by these names.
        /// </summary>
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_REFERENCETRAXTYPEID = "ReferenceTraxTypeID";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_ROWID = "RowID";

        public static readonly string C_FIRSTNAME = "FirstName";
        public static readonly string C_LASTNAME = "LastName";
        public static readonly string C_DESCRIPTION = "Description";

        /// <summary>
        /// ORG-prefixed columns describe the owning organization; for organization rows they repeat
        /// the row's own values.
        /// </summary>
        public static readonly string C_ORGTRAXID = "ORGTraxID";
        public static readonly string C_ORGIDENTITYCODE = "ORGIdentityCode";
        public static readonly string C_ORGROWID = "ORGRowID";
        public static readonly string C_ORGCOUNTRY = "ORGCountry";
        public static readonly string C_ORGSTATE = "ORGState";
        public static readonly string C_ORGTYPECODE = "ORGTypeCode";
        public static readonly string C_ORGNAME = "ORGName";
        #endregion



        /// <summary>
        /// The owning Table is passed to Row together with the DataRow that backs the properties.
        /// </summary>
        public TraxIdentityViewRow(Table view, DataRow row) : base(view, row) { }



        /// <summary>
        /// Output is one line, e.g. "TraxIdentityView Row | TraxID=12 | ReferenceTraxTypeID=3 |
        /// ...", with the fields in column-constant order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append("TraxIdentityView Row");
            buffer.Append(" | " + C_TRAXID + "=");
            buffer.Append(TraxID);
            buffer.Append(" | " + C_REFERENCETRAXTYPEID + "=");
            buffer.Append(ReferenceTraxTypeID);
            buffer.Append(" | " + C_IDENTITYCODE + "=");
            buffer.Append(IdentityCode);
            buffer.Append(" | " + C_ROWID + "=");
            buffer.Append(RowID);
            buffer.Append(" | " + C_FIRSTNAME + "=");
            buffer.Append(FirstName);
            buffer.Append(" | " + C_LASTNAME + "=");
            buffer.Append(LastName);
            buffer.Append(" | " + C_DESCRIPTION + "=");
            buffer.Append(Description);
            buffer.Append(" | " + C_ORGTRAXID + "=");
            buffer.Append(ORGTraxID);
            buffer.Append(" | " + C_ORGIDENTITYCODE + "=");
            buffer.Append(ORGIdentityCode);
            buffer.Append(" | " + C_ORGROWID + "=");
            buffer.Append(ORGRowID);
            buffer.Append(" | " + C_ORGCOUNTRY + "=");
            buffer.Append(ORGCountry);
            buffer.Append(" | " + C_ORGSTATE + "=");
            buffer.Append(ORGState);
            buffer.Append(" | " + C_ORGTYPECODE + "=");
            buffer.Append(ORGTypeCode);
            buffer.Append(" | " + C_ORGNAME + "=");
            buffer.Append(ORGName);

            return buffer.ToString();
        }
    }
}
