using System;
using System.Text;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Datacard
{
     
    /// <summary>
    /// Organization - a strongly-typed version of System.Data.DataRow
    /// </summary>
    public class Organization : Row
    {
        /// <summary>
        /// Typed wrapper over one Organization DataRow.
        /// </summary>
        public Organization(Table table, System.Data.DataRow row) :
            base(table, row)
        {
        }

        #region fields
        /// <summary>
        /// This field maps to the column Organization.OrganizationID
        /// </summary>
        public static readonly string C_ORGANIZATIONID = "OrganizationID";
        /// <summary>
        /// This field maps to the column Organization.Name
        /// </summary>
        public static readonly string C_NAME = "Name";
        /// <summary>
        /// This field maps to the column Organization.ShortName
        /// </summary>
        public static readonly string C_SHORTNAME = "ShortName";
        /// <summary>
        /// This field maps to the column Organization.URL
        /// </summary>
        public static readonly string C_URL = "URL";
        /// <summary>
        /// This field maps to the column Organization.RowID
        /// </summary>
        public static readonly string C_ROWID = "RowID";
        /// <summary>
        /// This field maps to the column Organization.RowCreated
        /// </summary>
        public static readonly string C_ROWCREATED = "RowCreated";
        /// <summary>
        /// This field maps to the column Organization.RowVersion
        /// </summary>
        public static readonly string C_ROWVERSION = "RowVersion";
        /// <summary>
        /// This field maps to the column Organization.RowStatus
        /// </summary>
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion


        public int OrganizationID
        {
            // A missing value reads back as int.MinValue. The same value is the sentinel passed to
            // SetField.
            get { return GetField(C_ORGANIZATIONID, int.MinValue); }
            set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
        }

        public string Name
        {
            get { return GetField(C_NAME, string.Empty); }
            // The length limits for Name and ShortName come from the OrganizationTable column
            // descriptors.
            set { SetField(C_NAME, value, OrganizationTable.NameCol.MaximumLength); }
        }

        public string ShortName
        {
            get { return GetField(C_SHORTNAME, string.Empty); }
            set { SetField(C_SHORTNAME, value, OrganizationTable.ShortNameCol.MaximumLength); }
        }

        public string URL
        {
            get { return GetField(C_URL, string.Empty); }
            // URL is written without a length limit, unlike the other string columns of this row.
            set { SetField(C_URL, value); }
        }

    #region system managed data

        public override Guid RowID
        {
            get { return GetField(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField(C_ROWCREATED, DateTime.MinValue); }
            // RowCreated and RowVersion read back as DateTime.MinValue when unset.
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, OrganizationTable.RowStatusCol.MaximumLength); }
        }
        #endregion


        /// <summary>
        /// Builds a single-line dump of every column, with unset values shown as their defaults.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Organization Row");
            sb.Append(" | " + C_ORGANIZATIONID + "=");
            sb.Append(OrganizationID);
            sb.Append(" | " + C_NAME + "=");
            sb.Append(Name);
            sb.Append(" | " + C_SHORTNAME + "=");
            sb.Append(ShortName);
            sb.Append(" | " + C_URL + "=");
            sb.Append(URL);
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
