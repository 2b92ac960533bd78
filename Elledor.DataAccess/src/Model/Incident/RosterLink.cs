/*
 * Wraps one DataRow as a typed Row, with one property per column that reads or writes that column
 * by name through the base GetField and SetField. The C_ constants hold the column names that both
 * the properties and ToString use. The constructor runs after the base Row has been given the
 * table and row, and fills a null leader flag before any caller reads it. Integer columns pass
 * Int32.MinValue to both GetField and SetField. String columns read with string.Empty and write
 * with the column's maximum length from RosterLinkTable.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class RosterLink : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public RosterLink(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
			// A DBNull IsLeader cell is replaced by false in the DataRow itself, so later reads
			// through IsLeader see a stored bool. The indexer needs an IsLeader column in the
			// row's table, and on an unchanged row this write leaves the DataRow marked as
			// modified.
			if(Convert.IsDBNull(row[C_ISLEADER])) row[C_ISLEADER] = false;
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_ROSTERLINKID = "RosterLinkID";
		/// <summary>
		/// Each property indexes the row by these names, so each value must match a column name in
		/// the DataTable exactly.
		/// </summary>
		public static readonly string C_ROSTERID = "RosterID";
		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_ISLEADER = "IsLeader";
		public static readonly string C_DEFAULTROLE = "DefaultRole";
		public static readonly string C_SEATPOSITION = "SeatPosition";
		public static readonly string C_STATUS = "Status";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int RosterLinkID
		{
			get { return GetField<int>(C_ROSTERLINKID, Int32.MinValue);}
			set { SetField<int>(C_ROSTERLINKID, value, Int32.MinValue);}
		}
		public int RosterID
		{
			get { return GetField<int>(C_ROSTERID, Int32.MinValue);}
			set { SetField<int>(C_ROSTERID, value, Int32.MinValue);}
		}
		public int TraxID
		{
			get { return GetField<int>(C_TRAXID, Int32.MinValue);}
			set { SetField<int>(C_TRAXID, value, Int32.MinValue);}
		}
		public bool IsLeader
		{
			get { return GetField<bool>(C_ISLEADER, false);}
			// Unlike the int setters, the bool setter passes no Int32.MinValue-style value to
			// SetField.
			set { SetField<bool>(C_ISLEADER, value);}
		}
		public string DefaultRole
		{
			get { return GetField<string>(C_DEFAULTROLE, string.Empty);}
			// The length limit is taken from RosterLinkTable's DefaultRole column definition, not
			// from a constant here.
			set { SetField(C_DEFAULTROLE, value, RosterLinkTable.DefaultRoleCol.MaximumLength);}
		}
		public string SeatPosition
		{
			get { return GetField<string>(C_SEATPOSITION, string.Empty);}
			set { SetField(C_SEATPOSITION, value, RosterLinkTable.SeatPositionCol.MaximumLength);}
		}
		public int Status
		{
			get { return GetField<int>(C_STATUS, Int32.MinValue);}
			set { SetField<int>(C_STATUS, value, Int32.MinValue);}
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
			set { SetField(C_ROWSTATUS, value, RosterLinkTable.RowStatusCol.MaximumLength);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Joins the label and each name=value pair with ' | ' in declaration order. For
			// example, RosterLinkID 7 and IsLeader false give 'RosterLink Row | RosterLinkID=7 |
			// RosterID=… | TraxID=… | IsLeader=False | …'. The DateTime values are formatted with
			// the current culture.
			var sb = new StringBuilder();
			sb.Append("RosterLink Row");
			sb.Append(" | " + C_ROSTERLINKID+ "=");
			sb.Append(RosterLinkID);
			sb.Append(" | " + C_ROSTERID+ "=");
			sb.Append(RosterID);
			sb.Append(" | " + C_TRAXID+ "=");
			sb.Append(TraxID);
			sb.Append(" | " + C_ISLEADER+ "=");
			sb.Append(IsLeader);
			sb.Append(" | " + C_DEFAULTROLE+ "=");
			sb.Append(DefaultRole);
			sb.Append(" | " + C_SEATPOSITION+ "=");
			sb.Append(SeatPosition);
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
