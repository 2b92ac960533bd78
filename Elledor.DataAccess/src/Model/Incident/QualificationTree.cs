/*
 * Wraps one System.Data.DataRow of a qualification tree table as a typed row object, with a
 * property for each column that reads and writes by a column-name constant. An instance is bound
 * either by the two-argument constructor or by creating it empty and assigning _Table and _DataRow
 * through the IRowSetter setters. All reads and writes go through the base Row's GetField and
 * SetField.
 */
using System;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class QualificationTree : Row, IRowSetter
	{
		/// <summary>
		/// Leaves the row and table unset until the _DataRow and _Table setters assign them; this
		/// path skips the Locked default applied by the other constructor.
		/// </summary>
		public QualificationTree() {}
		
		public System.Data.DataRow _DataRow { set { this._row = value; } }
		public Table _Table { set { this._table = value; } }
		
		public QualificationTree(Table table, System.Data.DataRow row) : base(table, row)
		{ 
			// Replaces a database null in Locked with false; because it writes into the DataRow
			// itself, wrapping an Unchanged row marks it Modified.
			if (Convert.IsDBNull(row["Locked"])) row["Locked"] = false;
		}

		/// <summary>
		/// Each constant is the DataRow column name shared by its property and ToString, so a
		/// renamed column needs only its constant changed.
		/// </summary>
		public static readonly string C_QUALIFICATIONTREEID = "QualificationTreeID";
		/// <summary>
		/// Int32.MinValue goes both to the getter as its fallback and to the setter as its extra
		/// argument; a new int column should keep the two in step like the others.
		/// </summary>
		public int QualificationTreeID { get { return this.GetField(C_QUALIFICATIONTREEID, Int32.MinValue); } set { SetField(C_QUALIFICATIONTREEID, value, Int32.MinValue); } }
		public static readonly string C_DISCIPLINECODE = "DisciplineCode";
		public int DisciplineCode { get { return this.GetField(C_DISCIPLINECODE, Int32.MinValue); } set { SetField(C_DISCIPLINECODE, value, Int32.MinValue); } }
		public static readonly string C_ENTITYTYPECODE = "EntityTypeCode";
		public int EntityTypeCode { get { return this.GetField(C_ENTITYTYPECODE, Int32.MinValue); } set { SetField(C_ENTITYTYPECODE, value, Int32.MinValue); } }
		public static readonly string C_ENTITYID = "EntityID";
		public int EntityID { get { return this.GetField(C_ENTITYID, Int32.MinValue); } set { SetField(C_ENTITYID, value, Int32.MinValue); } }
		public static readonly string C_PARENTID = "ParentID";
		public int ParentID { get { return this.GetField(C_PARENTID, Int32.MinValue); } set { SetField(C_PARENTID, value, Int32.MinValue); } }
		public static readonly string C_PARENTNODEOFFSET = "ParentNodeOffset";
		public int ParentNodeOffset { get { return this.GetField(C_PARENTNODEOFFSET, Int32.MinValue); } set { SetField(C_PARENTNODEOFFSET, value, Int32.MinValue); } }
		public static readonly string C_ROWID = "RowID";
		/// <summary>
		/// The setter passes no fallback argument, unlike the Guid.Empty used in the getter.
		/// </summary>
		public override System.Guid RowID { get { return this.GetField(C_ROWID, System.Guid.Empty); } set { SetField(C_ROWID, value); } }
		public static readonly string C_ROWCREATED = "RowCreated";
		public override System.DateTime RowCreated { get { return this.GetField(C_ROWCREATED, DateTime.MinValue); } set { SetField(C_ROWCREATED, value, DateTime.MinValue); } }
		public static readonly string C_ROWVERSION = "RowVersion";
		public override System.DateTime RowVersion { get { return this.GetField(C_ROWVERSION, DateTime.MinValue); } set { SetField(C_ROWVERSION, value, DateTime.MinValue); } }
		public static readonly string C_ROWSTATUS = "RowStatus";
		/// <summary>
		/// The setter passes the RowStatus column's MaximumLength from QualificationTreeTable, so
		/// the length limit comes from the table schema.
		/// </summary>
		public override System.String RowStatus { get { return this.GetField(C_ROWSTATUS, string.Empty); } set { SetField(C_ROWSTATUS, value, QualificationTreeTable.RowStatusCol.MaximumLength); } }
		public static readonly string C_LOCKED = "Locked";
		public bool Locked { get { return this.GetField(C_LOCKED, false); } set { SetField(C_LOCKED, value); } }
		public static readonly string C_ACCOUNTID = "AccountID";
		public int AccountID { get { return this.GetField(C_ACCOUNTID, Int32.MinValue); } set { SetField(C_ACCOUNTID, value, Int32.MinValue); } }
		
		/// <summary>
		/// Emits the twelve columns in declaration order as pipe-separated name=value pairs, read
		/// through the getters so fallbacks print as returned.
		/// </summary>
		public override string ToString()
		{
			var s = new System.Text.StringBuilder();
			s.Append("QualificationTree Row");
			s.Append(" | " + C_QUALIFICATIONTREEID + "="); s.Append(QualificationTreeID);
			s.Append(" | " + C_DISCIPLINECODE + "="); s.Append(DisciplineCode);
			s.Append(" | " + C_ENTITYTYPECODE + "="); s.Append(EntityTypeCode);
			s.Append(" | " + C_ENTITYID + "="); s.Append(EntityID);
			s.Append(" | " + C_PARENTID + "="); s.Append(ParentID);
			s.Append(" | " + C_PARENTNODEOFFSET + "="); s.Append(ParentNodeOffset);
			s.Append(" | " + C_ROWID + "="); s.Append(RowID);
			s.Append(" | " + C_ROWCREATED + "="); s.Append(RowCreated);
			s.Append(" | " + C_ROWVERSION + "="); s.Append(RowVersion);
			s.Append(" | " + C_ROWSTATUS + "="); s.Append(RowStatus);
			s.Append(" | " + C_LOCKED + "="); s.Append(Locked);
			s.Append(" | " + C_ACCOUNTID + "="); s.Append(AccountID);
			return s.ToString();
		}
	}
}
