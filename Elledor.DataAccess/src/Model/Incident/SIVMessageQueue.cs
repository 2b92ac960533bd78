/*
 * Wraps one DataRow as a typed Row whose properties read and write columns by the names in the C_
 * constants, through the base GetField and SetField. The constructor adds nothing beyond the base
 * Row, so null cells are left as they are. Integer and DateTime columns pass Int32.MinValue or
 * DateTime.MinValue to both the getter and the setter. Status and RowStatus take their length
 * limits from SIVMessageQueueTable.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SIVMessageQueue : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public SIVMessageQueue(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_SIVMESSAGEQUEUEID = "SIVMessageQueueID";
		/// <summary>
		/// ToString and the properties both use these names, so each one must match a column in the
		/// DataTable.
		/// </summary>
		public static readonly string C_STREAM = "Stream";
		public static readonly string C_STATUS = "Status";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int SIVMessageQueueID
		{
			get { return GetField<int>(C_SIVMESSAGEQUEUEID, Int32.MinValue);}
			set { SetField<int>(C_SIVMESSAGEQUEUEID, value, Int32.MinValue);}
		}
		public string Stream
		{
			get { return GetField<string>(C_STREAM, string.Empty);}
			// Stream is written through the generic SetField with no maximum length, while Status
			// and RowStatus pass their column limits from SIVMessageQueueTable.
			set {  SetField<string>(C_STREAM, value);}
		}
		public string Status
		{
			get { return GetField<string>(C_STATUS, string.Empty);}
			// Status is a string here, read with string.Empty as the value passed to GetField.
			set { SetField(C_STATUS, value, SIVMessageQueueTable.StatusCol.MaximumLength);}
		}
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty);}
			set { SetField<Guid>(C_ROWID, value);}
		}
		public override DateTime RowCreated {
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);}
		}
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);}
		}
		public override string RowStatus {
			get { return GetField<string>(C_ROWSTATUS, string.Empty);}
			set { SetField(C_ROWSTATUS, value, SIVMessageQueueTable.RowStatusCol.MaximumLength);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Produces one line such as 'SIVMessageQueue Row | SIVMessageQueueID=4 | Stream=… |
			// Status=…', followed by the four row-tracking columns in order. The whole Stream
			// value is appended.
			var sb = new StringBuilder();
			sb.Append("SIVMessageQueue Row");
			sb.Append(" | " + C_SIVMESSAGEQUEUEID+ "=");
			sb.Append(SIVMessageQueueID);
			sb.Append(" | " + C_STREAM+ "=");
			sb.Append(Stream);
			sb.Append(" | " + C_STATUS+ "=");
			sb.Append(Status);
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
