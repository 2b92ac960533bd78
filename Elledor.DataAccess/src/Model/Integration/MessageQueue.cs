/*
 * A typed view over one DataRow of the MessageQueue table. Each property reads or writes one
 * column by name through the inherited GetField and SetField. Integer and date properties hand a
 * type-specific sentinel to both the getter and the setter. String setters pass the matching
 * column's MaximumLength from MessageQueueTable. The row links a MessageEnvelopeID and an
 * InterfaceServiceID with a Status, a ProcessedDate and an ErrorMessage, plus the common Row*
 * bookkeeping columns. ToString flattens all of them into one line.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// MessageQueue
	/// </summary>
	public class MessageQueue : Row
	{
		/// <summary>
		/// These constants are the exact DataRow column names used by every getter, setter and
		/// ToString below; a spelling change here makes the property address a different column.
		/// </summary>
		public static readonly string C_MESSAGEQUEUEID = "MessageQueueID";
		public static readonly string C_MESSAGEENVELOPEID = "MessageEnvelopeID";
		public static readonly string C_INTERFACESERVICEID = "InterfaceServiceID";
		public static readonly string C_STATUS = "Status";
		public static readonly string C_PROCESSEDDATE = "ProcessedDate";
		public static readonly string C_ERRORMESSAGE = "ErrorMessage";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";


		/// <summary>
		/// Only passes the table and row to the base; no column gets a default here, unlike
		/// Organization's constructor.
		/// </summary>
		public MessageQueue(Table table, DataRow row)
			:base(table, row)
		{

		}


		public int MessageQueueID
		{
			// The getter and the setter pass the same int.MinValue to the base, so a real ID of 0
			// stays distinct from that sentinel, and both sides agree on it.
			get { return GetField(C_MESSAGEQUEUEID, int.MinValue); }
			set { SetField(C_MESSAGEQUEUEID, value, int.MinValue); }
		}

		public int MessageEnvelopeID
		{
			get { return GetField(C_MESSAGEENVELOPEID, int.MinValue); }
			set { SetField(C_MESSAGEENVELOPEID, value, int.MinValue); }
		}

		public int InterfaceServiceID
		{
			get { return GetField(C_INTERFACESERVICEID, int.MinValue); }
			set { SetField(C_INTERFACESERVICEID, value, int.MinValue); }
		}

		public string Status
		{
			get { return GetField(C_STATUS, string.Empty); }
			// The length cap comes from MessageQueueTable.StatusCol, so changing that column
			// definition changes what this setter accepts without touching this class.
			set { SetField(C_STATUS, value, MessageQueueTable.StatusCol.MaximumLength); }
		}

		public DateTime ProcessedDate
		{
			// DateTime.MinValue plays the same sentinel role for dates that int.MinValue plays for
			// the ID columns.
			get { return GetField(C_PROCESSEDDATE, DateTime.MinValue); }
			set { SetField(C_PROCESSEDDATE, value, DateTime.MinValue); }
		}

		public string ErrorMessage
		{
			get { return GetField(C_ERRORMESSAGE, string.Empty); }
			set { SetField(C_ERRORMESSAGE, value, MessageQueueTable.ErrorMessageCol.MaximumLength); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// RowID is the one non-string setter here that passes no sentinel, so Guid.Empty is
			// passed through like any other Guid.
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
			set { SetField(C_ROWSTATUS, value, MessageQueueTable.RowStatusCol.MaximumLength); }
		}


		/// <summary>
		/// Reads every column through its getter, so sentinel values print as they are, e.g.
		/// "MessageQueue Row | MessageQueueID=-2147483648 | ..." for an unset ID. Dates use the
		/// current culture's formatting.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("MessageQueue Row");
			builder.Append(" | MessageQueueID="); builder.Append(MessageQueueID);
			builder.Append(" | MessageEnvelopeID="); builder.Append(MessageEnvelopeID);
			builder.Append(" | InterfaceServiceID="); builder.Append(InterfaceServiceID);
			builder.Append(" | Status="); builder.Append(Status);
			builder.Append(" | ProcessedDate="); builder.Append(ProcessedDate);
			builder.Append(" | ErrorMessage="); builder.Append(ErrorMessage);
			builder.Append(" | RowID="); builder.Append(RowID);
			builder.Append(" | RowCreated="); builder.Append(RowCreated);
			builder.Append(" | RowVersion="); builder.Append(RowVersion);
			builder.Append(" | RowStatus="); builder.Append(RowStatus);
			return builder.ToString();
		}

	}
}
