/*
 * Wraps one DataRow of an IvLogTable in typed properties, so callers read and write log fields
 * without column-name strings or casts. Each property goes through the base Row's GetField and
 * SetField under one of the C_ name constants. IvLogTable uses the same constants for its
 * DataColumns, its Column metadata and its @ parameter names, so renaming a constant here renames
 * it in all of those places. IvLogTable's NewRow, indexer, SelectByPk and Rows view create the
 * instances by passing the table and the row.
 */
#region Using Directives

using System;
using System.Data;
using System.Text;

#endregion


namespace Elledor.DataAccess.Model.PIV
{

	public class IvLog : Elledor.DataAccess.Common.Row
	{

		#region Constructors

		public IvLog(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row)
		{
		}

		#endregion

		#region Fields

		/// <summary>
		/// These names must match the column names in IvLogTable's SQL texts. For example,
		/// C_REQUEST is both the DataColumn name and, with @ in front, the parameter name.
		/// </summary>
		public static readonly string C_IVLOGID = "IvLogID";
		public static readonly string C_REQUEST = "Request";
		public static readonly string C_CLIENT = "Client";
		public static readonly string C_STARTED = "Started";
		public static readonly string C_FINISHED = "Finished";
		public static readonly string C_ERROR = "Error";
		public static readonly string C_RESULT = "Result";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion

		#region Properties

		public int IvLogID
		{
			// The key passes int.MinValue to both GetField and SetField, like the other int
			// properties in this model.
			get { return GetField(C_IVLOGID, int.MinValue); }
			set { SetField(C_IVLOGID, value, int.MinValue); }
		}

		public string Request
		{
			get { return GetField(C_REQUEST, string.Empty); }
			// Request, Client, Error and Result pass no length to SetField. This matches their
			// Column entries in IvLogTable, which are built with -1 instead of a fixed size.
			set { SetField(C_REQUEST, value); }
		}

		public string Client
		{
			get { return GetField(C_CLIENT, string.Empty); }
			set { SetField(C_CLIENT, value); }
		}

		public DateTime Started
		{
			get { return GetField(C_STARTED, DateTime.MinValue); }
			set { SetField(C_STARTED, value, DateTime.MinValue); }
		}

		public DateTime Finished
		{
			get { return GetField(C_FINISHED, DateTime.MinValue); }
			set { SetField(C_FINISHED, value, DateTime.MinValue); }
		}

		public string Error
		{
			get { return GetField(C_ERROR, string.Empty); }
			set { SetField(C_ERROR, value); }
		}

		public string Result
		{
			get { return GetField(C_RESULT, string.Empty); }
			set { SetField(C_RESULT, value); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// RowID is the only setter that passes no third argument and is not a string. The int
			// and DateTime setters pass int.MinValue or DateTime.MinValue.
			set { SetField(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }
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
			// The limit passed here is 1, because IvLogTable's static constructor builds
			// RowStatusCol with length 1.
			set { SetField(C_ROWSTATUS, value, IvLogTable.RowStatusCol.MaximumLength); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Produces one line with the fields in declaration order, e.g. "IvLog Row | IvLogID=7 |
		/// Request=... | RowStatus=A". Values are read through the properties, so GetField's
		/// fallbacks apply to each of them.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IvLog Row");

			sb.Append(" | " + C_IVLOGID + "=");
			sb.Append(IvLogID);
			sb.Append(" | " + C_REQUEST + "=");
			sb.Append(Request);
			sb.Append(" | " + C_CLIENT + "=");
			sb.Append(Client);
			sb.Append(" | " + C_STARTED + "=");
			sb.Append(Started);
			sb.Append(" | " + C_FINISHED + "=");
			sb.Append(Finished);
			sb.Append(" | " + C_ERROR + "=");
			sb.Append(Error);
			sb.Append(" | " + C_RESULT + "=");
			sb.Append(Result);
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
