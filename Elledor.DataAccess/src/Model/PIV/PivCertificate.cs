/*
 * Wraps one DataRow of the PivCertificate table as a typed object. Most columns go through the Row
 * base class's GetField and SetField, with int.MinValue for ints, DateTime.MinValue for dates and
 * a PivCertificateTable maximum length for strings. Bytes is the exception: it reads and writes
 * the DataRow indexer directly and so takes no default or length limit. ToString prints all
 * fourteen columns on one line.
 */
namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	public class PivCertificate : Elledor.DataAccess.Common.Row
	{		

		#region Constructors

		/// <summary>
		/// Table and row go to the Row base class; the Bytes property below reaches that row
		/// through the inherited _row field.
		/// </summary>
		public PivCertificate(Table table, DataRow row) : base(table, row) { }

		#endregion

		#region #.        Column Properties

		public int PivCertificateID
		{
			get { return GetField(C_PIVCERTIFICATEID, int.MinValue); }
			set { SetField(C_PIVCERTIFICATEID, value, int.MinValue); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			// Name, Issuer and SerialNumber each take their length limit from the matching column
			// object on PivCertificateTable.
			set { SetField(C_NAME, value, PivCertificateTable.NameCol.MaximumLength); }
		}

		public string Issuer
		{
			get { return GetField(C_ISSUER, string.Empty); }
			set { SetField(C_ISSUER, value, PivCertificateTable.IssuerCol.MaximumLength); }
		}

		public string SerialNumber
		{
			get { return GetField(C_SERIALNUMBER, string.Empty); }
			set { SetField(C_SERIALNUMBER, value, PivCertificateTable.SerialNumberCol.MaximumLength); }
		}

		public DateTime IssueDate
		{
			// IssueDate and ExpireDate both pass DateTime.MinValue to GetField and SetField, and
			// the shown code does not compare the two dates.
			get { return GetField(C_ISSUEDATE, DateTime.MinValue); }
			set { SetField(C_ISSUEDATE, value, DateTime.MinValue); }
		}

		public DateTime ExpireDate
		{
			get { return GetField(C_EXPIREDATE, DateTime.MinValue); }
			set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
		}

		public byte[] Bytes
		{
			// Bypasses GetField and uses the literal "Bytes", which equals C_BYTES; "as byte[]"
			// gives null when the cell holds DBNull or any value that is not a byte array, and the
			// setter stores the array reference as given.
			get	{ return _row["Bytes"] as byte[]; }			// Column allows nulls.
			set	{ _row["Bytes"] = value; }
		}

		public int Type
		{
			// Type is a plain int passed through with int.MinValue like the id columns.
			get { return GetField(C_TYPE, int.MinValue); }
			set { SetField(C_TYPE, value, int.MinValue); }
		}

		public int PivSubscriberID
		{
			get { return GetField(C_PIVSUBSCRIBERID, int.MinValue); }
			set { SetField(C_PIVSUBSCRIBERID, value, int.MinValue); }
		}

		public int OrganizationID
		{
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }			// Column allows nulls.
			set { SetField(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, String.Empty); }			// Column allows nulls.
			set { SetField(C_ROWSTATUS, value, PivCertificateTable.RowStatusCol.MaximumLength); }
		}		
		#endregion

		#region #.        Static Members
		/// <summary>
		/// Column-name keys for the properties and ToString; C_BYTES must stay equal to the literal
		/// used in the Bytes property.
		/// </summary>
		public static readonly string C_PIVCERTIFICATEID = "PivCertificateID";
		public static readonly string C_NAME = "Name";
		public static readonly string C_ISSUER = "Issuer";
		public static readonly string C_SERIALNUMBER = "SerialNumber";
		public static readonly string C_ISSUEDATE = "IssueDate";
		public static readonly string C_EXPIREDATE = "ExpireDate";
		public static readonly string C_BYTES = "Bytes";
		public static readonly string C_TYPE = "Type";
		public static readonly string C_PIVSUBSCRIBERID = "PivSubscriberID";
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region #.        ToString()
		/// <summary>
		/// Produces "PivCertificate Row | PivCertificateID=... | ... | RowStatus=..." in
		/// declaration order. Bytes goes through StringBuilder.Append(object), so it prints the
		/// type name System.Byte[] or nothing when null, never the certificate content. Dates
		/// follow the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("PivCertificate Row");
			s.Append(" | " + C_PIVCERTIFICATEID + "=");
			s.Append(PivCertificateID);
			s.Append(" | " + C_NAME + "=");
			s.Append(Name);
			s.Append(" | " + C_ISSUER + "=");
			s.Append(Issuer);
			s.Append(" | " + C_SERIALNUMBER + "=");
			s.Append(SerialNumber);
			s.Append(" | " + C_ISSUEDATE + "=");
			s.Append(IssueDate);
			s.Append(" | " + C_EXPIREDATE + "=");
			s.Append(ExpireDate);
			s.Append(" | " + C_BYTES + "=");
			s.Append(Bytes);
			s.Append(" | " + C_TYPE + "=");
			s.Append(Type);
			s.Append(" | " + C_PIVSUBSCRIBERID + "=");
			s.Append(PivSubscriberID);
			s.Append(" | " + C_ORGANIZATIONID + "=");
			s.Append(OrganizationID);
			s.Append(" | " + C_ROWID + "=");
			s.Append(RowID);
			s.Append(" | " + C_ROWCREATED + "=");
			s.Append(RowCreated);
			s.Append(" | " + C_ROWVERSION + "=");
			s.Append(RowVersion);
			s.Append(" | " + C_ROWSTATUS + "=");
			s.Append(RowStatus);
			return s.ToString();
		}
		#endregion
	}
}
