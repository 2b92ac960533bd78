/*
 * Defines a typed row over a DataRow for a TraxNote record, with one property per column name
 * constant and a ToString that lists every column value. The properties delegate to the base Row's
 * GetField and SetField. Integer and date properties pass int.MinValue or DateTime.MinValue,
 * string getters pass an empty string, and string setters pass the maximum length of the matching
 * TraxNoteTable column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using System.Text;

namespace Elledor.DataAccess.Model.Incident
{
	public class TraxNote : Row
	{
		#region Column Names
		/// <summary>
		/// These constants are the column names that every property and ToString use to reach the
		/// DataRow.
		/// </summary>
		public static readonly string C_TRAXNOTEID = "TraxNoteID";
		public static readonly string C_NOTE = "Note";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion


		public TraxNote(Table table, DataRow row) : base(table, row) {}

		public int TraxNoteID
		{
			// int.MinValue is the value passed to both GetField and SetField for this column.
			get { return GetField(C_TRAXNOTEID, int.MinValue); }
			set { SetField(C_TRAXNOTEID, value, int.MinValue); }
		}

		public string Note
		{
			get { return GetField(C_NOTE, string.Empty); }
			// The setter passes the maximum length declared on TraxNoteTable.NoteCol.
			set { SetField(C_NOTE, value, TraxNoteTable.NoteCol.MaximumLength); }
		}

		public string TypeCode
		{
			get { return GetField(C_TYPECODE, string.Empty); }
			set { SetField(C_TYPECODE, value, TraxNoteTable.TypeCodeCol.MaximumLength); }
		}

		public int TraxID
		{
			get { return GetField(C_TRAXID, int.MinValue); }
			set { SetField(C_TRAXID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// Unlike the other setters, SetField for RowID gets no third argument.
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
			set { SetField(C_ROWSTATUS, value, TraxNoteTable.RowStatusCol.MaximumLength); }
		}

		#region ToString()
		/// <summary>
		/// The output is pipe-separated, for example "TraxNote Row | TraxNoteID=5 | Note=... |
		/// TypeCode=...", ending with RowStatus.
		/// </summary>
		public override string ToString() 
		{
			StringBuilder s = new StringBuilder();
			s.Append("TraxNote Row");
			s.Append(" | " + C_TRAXNOTEID + "=");
			s.Append(TraxNoteID);
			s.Append(" | " + C_NOTE + "=");
			s.Append(Note);
			s.Append(" | " + C_TYPECODE + "=");
			s.Append(TypeCode);
			s.Append(" | " + C_TRAXID + "=");
			s.Append(TraxID);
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
	} // End of TraxNote class

} // End of namespace
