/*
 * A typed wrapper around one DataRow of the MessageTransform table: an XslTransform text, an
 * InputStream and an OutputStream text, and the MessageQueueID they belong to. Properties read and
 * write columns by name through the inherited GetField and SetField. MessageTransformTable builds
 * its Column definitions, DataColumns and ColumnsDict keys from the C_ constants declared here.
 * The string setters differ: only XslTransform and RowStatus pass a length from that table.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// MessageTransform
	/// </summary>
	public class MessageTransform : Row
	{
		public static readonly string C_MESSAGETRANSFORMID = "MessageTransformID";
		/// <summary>
		/// MessageTransformTable uses this same constant for its Column entry, its DataColumn and
		/// its dictionary key, so the name must stay in step with the SQL column names in that
		/// table's command texts.
		/// </summary>
		public static readonly string C_XSLTRANSFORM = "XslTransform";
		public static readonly string C_INPUTSTREAM = "InputStream";
		public static readonly string C_OUTPUTSTREAM = "OutputStream";
		public static readonly string C_MESSAGEQUEUEID = "MessageQueueID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";


		public MessageTransform(Table table, DataRow row)
			:base(table, row)
		{

		}


		public int MessageTransformID
		{
			get { return GetField(C_MESSAGETRANSFORMID, int.MinValue); }
			set { SetField(C_MESSAGETRANSFORMID, value, int.MinValue); }
		}

		public string XslTransform
		{
			get { return GetField(C_XSLTRANSFORM, string.Empty); }
			// The cap is XslTransformCol.MaximumLength; InputStream and OutputStream below pass
			// none, matching their different Column definitions in MessageTransformTable.
			set { SetField(C_XSLTRANSFORM, value, MessageTransformTable.XslTransformCol.MaximumLength); }
		}

		public string InputStream
		{
			get { return GetField(C_INPUTSTREAM, string.Empty); }
			set { SetField(C_INPUTSTREAM, value); }
		}

		public string OutputStream
		{
			get { return GetField(C_OUTPUTSTREAM, string.Empty); }
			set { SetField(C_OUTPUTSTREAM, value); }
		}

		public int MessageQueueID
		{
			// The same int.MinValue goes to GetField and SetField, so an unset link reads back as
			// int.MinValue rather than 0.
			get { return GetField(C_MESSAGEQUEUEID, int.MinValue); }
			set { SetField(C_MESSAGEQUEUEID, value, int.MinValue); }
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
			set { SetField(C_ROWSTATUS, value, MessageTransformTable.RowStatusCol.MaximumLength); }
		}


		/// <summary>
		/// Columns print in the same order as MessageTransformTable.ColumnIndex, with both stream
		/// texts written out in full.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("MessageTransform Row");
			builder.Append(" | MessageTransformID="); builder.Append(MessageTransformID);
			builder.Append(" | XslTransform="); builder.Append(XslTransform);
			builder.Append(" | InputStream="); builder.Append(InputStream);
			builder.Append(" | OutputStream="); builder.Append(OutputStream);
			builder.Append(" | MessageQueueID="); builder.Append(MessageQueueID);
			builder.Append(" | RowID="); builder.Append(RowID);
			builder.Append(" | RowCreated="); builder.Append(RowCreated);
			builder.Append(" | RowVersion="); builder.Append(RowVersion);
			builder.Append(" | RowStatus="); builder.Append(RowStatus);
			return builder.ToString();
		}

	}
}
