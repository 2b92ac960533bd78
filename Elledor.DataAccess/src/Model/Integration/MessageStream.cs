/*
 * A typed wrapper around one DataRow of the MessageStream table, pairing a Stream text column with
 * a MessageEnvelopeID. Each property goes through the inherited GetField and SetField by column
 * name. RowStatus takes its length cap from MessageStreamTable, and ToString renders every column
 * in a single pipe-separated line.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// MessageStream
	/// </summary>
	public class MessageStream : Row
	{
		public static readonly string C_MESSAGESTREAMID = "MessageStreamID";
		public static readonly string C_STREAM = "Stream";
		public static readonly string C_MESSAGEENVELOPEID = "MessageEnvelopeID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";


		/// <summary>
		/// Adds no defaults of its own; every column is read straight from the wrapped row.
		/// </summary>
		public MessageStream(Table table, DataRow row)
			:base(table, row)
		{

		}


		public int MessageStreamID
		{
			get { return GetField(C_MESSAGESTREAMID, int.MinValue); }
			set { SetField(C_MESSAGESTREAMID, value, int.MinValue); }
		}

		public string Stream
		{
			get { return GetField(C_STREAM, string.Empty); }
			// Unlike RowStatus, this string setter passes no MaximumLength, so the row wrapper
			// places no length cap on Stream.
			set { SetField(C_STREAM, value); }
		}

		public int MessageEnvelopeID
		{
			// int.MinValue is the shared sentinel for this foreign-key column in both directions,
			// keeping 0 usable as an ordinary ID.
			get { return GetField(C_MESSAGEENVELOPEID, int.MinValue); }
			set { SetField(C_MESSAGEENVELOPEID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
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
			set { SetField(C_ROWSTATUS, value, MessageStreamTable.RowStatusCol.MaximumLength); }
		}


		/// <summary>
		/// Stream is appended in full, so the result grows with the stored text; for a large stream
		/// the output is as large as the stream itself.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("MessageStream Row");
			builder.Append(" | MessageStreamID="); builder.Append(MessageStreamID);
			builder.Append(" | Stream="); builder.Append(Stream);
			builder.Append(" | MessageEnvelopeID="); builder.Append(MessageEnvelopeID);
			builder.Append(" | RowID="); builder.Append(RowID);
			builder.Append(" | RowCreated="); builder.Append(RowCreated);
			builder.Append(" | RowVersion="); builder.Append(RowVersion);
			builder.Append(" | RowStatus="); builder.Append(RowStatus);
			return builder.ToString();
		}
	}
}
