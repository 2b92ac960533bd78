using System.Data;
using Elledor.DataAccess.Common;
using System;
using System.Text;

namespace Elledor.DataAccess.Model.Incident {
	/// <summary>
	/// Database Row Object for Database Table "TraxServer".
	/// </summary>
	public class TraxServer : Row {

		public string GetAddress() {
			StringBuilder uri = new StringBuilder(Protocol);
			uri.Append(Uri.SchemeDelimiter);
			uri.Append(Address);
			// A null Port reads as Int32.MinValue, and a zero or negative port is left out.
			if (Port > 0) {
				uri.Append(':');
				uri.Append(Port);
			}
			if (!String.IsNullOrEmpty(Path)) {
				// Adds the leading slash only when Path lacks one, so "/api" and "api" give the
				// same result.
				if (Path[0] != '/') uri.Append('/');
				uri.Append(Path); }
			// Avoids a doubled slash when Path already ends in "/".
			if (uri[uri.Length - 1] != '/') uri.Append("/Services.svc");
			else uri.Append("Services.svc");
			return uri.ToString();
		}

		#region Fields

		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_NAME = "Name";
		public static readonly string C_PROTOCOL = "Protocol";
		public static readonly string C_ADDRESS = "Address";
		public static readonly string C_PORT = "Port";
		public static readonly string C_PATH = "Path";
		public static readonly string C_ISPROTECTED = "IsProtected";
		public static readonly string C_ISSELECTED = "IsSelected";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Replaces null flags with false inside the DataRow itself. ADO.NET marks an Unchanged row
		/// as Modified when it is written, so this can flag a freshly filled row as changed.
		/// </summary>
		public TraxServer(Table table, DataRow row) : base(table, row) {
			if (Convert.IsDBNull(row["IsProtected"])) row["IsProtected"] = false;
			if (Convert.IsDBNull(row["IsSelected"])) row["IsSelected"] = false;
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "TraxID".
		/// </summary>
		public Int32 TraxID {
			// A null TraxID reads as Int32.MinValue, and setting that value writes it back as
			// null.
			get { return GetField<Int32>(C_TRAXID, Int32.MinValue); }
			set { SetField<Int32>(C_TRAXID, value, Int32.MinValue); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "Name".
		/// </summary>
		public String Name {
			get { return GetField<String>(C_NAME, String.Empty); }
			// The setter passes the column's maximum length to SetField.
			set { SetField(C_NAME, value, TraxServerTable.NameCol.MaximumLength); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "Protocol".
		/// </summary>
		public String Protocol {
			get { return GetField<String>(C_PROTOCOL, String.Empty); }
			set { SetField(C_PROTOCOL, value, TraxServerTable.ProtocolCol.MaximumLength); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "Address".
		/// </summary>
		public String Address {
			get { return GetField<String>(C_ADDRESS, String.Empty); }
			set { SetField(C_ADDRESS, value, TraxServerTable.AddressCol.MaximumLength); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "Port".
		/// </summary>
		public Int32 Port {
			get { return GetField<Int32>(C_PORT, Int32.MinValue); }
			set { SetField<Int32>(C_PORT, value, Int32.MinValue); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "Path".
		/// </summary>
		public String Path {
			get { return GetField<String>(C_PATH, String.Empty); }
			set { SetField(C_PATH, value, TraxServerTable.PathCol.MaximumLength); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "IsProtected".
		/// </summary>
		public Boolean IsProtected {
			get { return GetField<Boolean>(C_ISPROTECTED, false); }
			set { SetField<Boolean>(C_ISPROTECTED, value); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "IsSelected".
		/// </summary>
		public Boolean IsSelected {
			get { return GetField<Boolean>(C_ISSELECTED, false); }
			set { SetField<Boolean>(C_ISSELECTED, value); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "RowID".
		/// </summary>
		public override Guid RowID {
			// A null RowID reads as Guid.Empty.
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "RowCreated".
		/// </summary>
		public override DateTime RowCreated {
			// Int32.MinValue, DateTime.MinValue and String.Empty serve as the "no value" readings
			// for null columns throughout this row.
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "RowVersion".
		/// </summary>
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}

		/// <summary>
		/// Define Getter/Setter for Property mapped onto Database Column "RowStatus".
		/// </summary>
		public override String RowStatus {
			get { return GetField<String>(C_ROWSTATUS, String.Empty); }
			set { SetField(C_ROWSTATUS, value, TraxServerTable.RowStatusCol.MaximumLength); }
		}

		#endregion Public Properties

		#region Methods

		/// <summary>
		/// Returns a string that represents the current row values.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("TraxServer Row");
			sb.Append(" | " + C_TRAXID + "=");
			sb.Append(TraxID);
			sb.Append(" | " + C_NAME + "=");
			sb.Append(Name);
			sb.Append(" | " + C_PROTOCOL + "=");
			sb.Append(Protocol);
			sb.Append(" | " + C_ADDRESS + "=");
			sb.Append(Address);
			sb.Append(" | " + C_PORT + "=");
			sb.Append(Port);
			sb.Append(" | " + C_PATH + "=");
			sb.Append(Path);
			sb.Append(" | " + C_ISPROTECTED + "=");
			sb.Append(IsProtected);
			sb.Append(" | " + C_ISSELECTED + "=");
			sb.Append(IsSelected);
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

		#endregion Methods

	}
}
