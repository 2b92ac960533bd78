/*
 * Wraps one DataRow of a Table and exposes each of its columns as a typed property whose getter
 * and setter go through the base Row's GetField and SetField, keyed by the C_ column-name strings.
 * The constructor writes false into the IsLeader cell when it holds DBNull, before any property is
 * read. String setters pass the matching column's MaximumLength from TraxTeamLinkTable, and
 * ToString reads every property back in declaration order to build a one-line dump.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Model.Incident
{
	public class TraxTeamLink : Row
	{
        /// <summary>
        /// Column names are public static readonly strings, so other code can index the DataRow
        /// with the same spelling; every property and ToString label in this class uses the
        /// constant rather than a literal.
        /// </summary>
        public static readonly string C_TRAXTEAMLINKID = "TraxTeamLinkID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_PARENTTRAXID = "ParentTraxID";
        public static readonly string C_ISLEADER = "IsLeader";
        public static readonly string C_DEFAULTROLE = "DefaultRole";
        public static readonly string C_SEATPOSITION = "SeatPosition";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
			
        #region Constructors
  		/// <summary>
  		/// Indexing row by C_ISLEADER throws ArgumentException when the row's table has no such
  		/// column, so the DataRow must carry it. The DBNull check rewrites the cell in the DataRow
  		/// itself, so later readers of the raw row also see false instead of DBNull.
  		/// </summary>
  		public TraxTeamLink(Table table, DataRow row) : base(table, row)
  		{
            if (Convert.IsDBNull(row[C_ISLEADER])) row[C_ISLEADER] = false;
		}
        #endregion
	
        #region Field Properties
  		public int TraxTeamLinkID
		{
			// int.MinValue is the default passed to both GetField and SetField for every int
			// column here; keep the two in step if one is changed.
			get { return GetField<int>(C_TRAXTEAMLINKID, int.MinValue); }
			set { SetField<int>(C_TRAXTEAMLINKID, value, int.MinValue); }
		}
  		public int TraxID
		{
			get { return GetField<int>(C_TRAXID, int.MinValue); }
			set { SetField<int>(C_TRAXID, value, int.MinValue); }
		}
  		public int ParentTraxID
		{
			get { return GetField<int>(C_PARENTTRAXID, int.MinValue); }
			set { SetField<int>(C_PARENTTRAXID, value, int.MinValue); }
		}
  		public bool IsLeader
		{
			get { return GetField<bool>(C_ISLEADER, false); }
			set { SetField<bool>(C_ISLEADER, value); }
		}
  		public string DefaultRole
		{
			get { return GetField<string>(C_DEFAULTROLE, string.Empty); }
			// SetField receives the MaximumLength of DefaultRoleCol from TraxTeamLinkTable, so the
			// limit follows that table's column definition rather than a number written here.
			set { SetField(C_DEFAULTROLE, value, TraxTeamLinkTable.DefaultRoleCol.MaximumLength); }
		}
  		public string SeatPosition
		{
			get { return GetField<string>(C_SEATPOSITION, string.Empty); }
			set { SetField(C_SEATPOSITION, value, TraxTeamLinkTable.SeatPositionCol.MaximumLength); }
		}
  		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { SetField<Guid>(C_ROWID, value); }
		}
  		public override DateTime RowCreated
		{
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}
  		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			// RowCreated and RowVersion pass DateTime.MinValue to both GetField and SetField,
			// while RowID's setter passes no default at all.
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}
  		public override string RowStatus
		{
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, TraxTeamLinkTable.RowStatusCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Yields text such as "TraxTeamLink Row | TraxTeamLinkID=5 | TraxID=12 | ParentTraxID=3 |
		/// IsLeader=False | ..."; bool values print as True or False and DateTime values in the
		/// current culture's format.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append("TraxTeamLink Row");
			buffer.Append(" | " + C_TRAXTEAMLINKID + "=");
            buffer.Append(TraxTeamLinkID);
			buffer.Append(" | " + C_TRAXID + "=");
            buffer.Append(TraxID);
			buffer.Append(" | " + C_PARENTTRAXID + "=");
            buffer.Append(ParentTraxID);
			buffer.Append(" | " + C_ISLEADER + "=");
            buffer.Append(IsLeader);
			buffer.Append(" | " + C_DEFAULTROLE + "=");
            buffer.Append(DefaultRole);
			buffer.Append(" | " + C_SEATPOSITION + "=");
            buffer.Append(SeatPosition);
			buffer.Append(" | " + C_ROWID + "=");
            buffer.Append(RowID);
			buffer.Append(" | " + C_ROWCREATED + "=");
            buffer.Append(RowCreated);
			buffer.Append(" | " + C_ROWVERSION + "=");
            buffer.Append(RowVersion);
			buffer.Append(" | " + C_ROWSTATUS + "=");
            buffer.Append(RowStatus);
			return buffer.ToString();
		}
        #endregion
	}
}
