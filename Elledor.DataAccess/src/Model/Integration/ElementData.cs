/*
 * Wraps one DataRow that pairs a source key, value, code and type with a target key and value
 * under an ElementMapID, and exposes each column as a typed property over the base Row's GetField
 * and SetField. SourceRowID and SourceRelatedRowID are Guid columns; ParentElementDataID,
 * PartnerInterfaceID and SortOrder are ints; string setters get their length limits from
 * ElementDataTable. There are no bool columns, so the constructor does nothing beyond the base
 * call, and ToString reads every property in declaration order.
 */
using System;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Model.Integration;


namespace Elledor.DataAccess.Model.Integration
{
	public class ElementData : Row
	{
        /// <summary>
        /// Seventeen public column-name constants, each used by its property and by the matching
        /// ToString label.
        /// </summary>
        public static readonly string C_ELEMENTDATAID = "ElementDataID";
        public static readonly string C_ELEMENTMAPID = "ElementMapID";
        public static readonly string C_SOURCEKEY = "SourceKey";
        public static readonly string C_SOURCEVALUE = "SourceValue";
        public static readonly string C_SOURCECODE = "SourceCode";
        public static readonly string C_SOURCETYPE = "SourceType";
        public static readonly string C_SOURCEROWID = "SourceRowID";
        public static readonly string C_SOURCERELATEDROWID = "SourceRelatedRowID";
        public static readonly string C_TARGETKEY = "TargetKey";
        public static readonly string C_TARGETVALUE = "TargetValue";
        public static readonly string C_PARENTELEMENTDATAID = "ParentElementDataID";
        public static readonly string C_PARTNERINTERFACEID = "PartnerInterfaceID";
        public static readonly string C_SORTORDER = "SortOrder";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
			
        #region Constructors
  		/// <summary>
  		/// No column is normalized here, so DBNull values stay in the DataRow as loaded and each
  		/// getter passes its own default to GetField.
  		/// </summary>
  		public ElementData(Table table, DataRow row) : base(table, row)
  		{
		}
        #endregion
	
        #region Field Properties
  		public int ElementDataID
		{
			get { return GetField<int>(C_ELEMENTDATAID, int.MinValue); }
			set { SetField<int>(C_ELEMENTDATAID, value, int.MinValue); }
		}
  		public int ElementMapID
		{
			get { return GetField<int>(C_ELEMENTMAPID, int.MinValue); }
			set { SetField<int>(C_ELEMENTMAPID, value, int.MinValue); }
		}
  		public string SourceKey
		{
			get { return GetField<string>(C_SOURCEKEY, string.Empty); }
			set { SetField(C_SOURCEKEY, value, ElementDataTable.SourceKeyCol.MaximumLength); }
		}
  		public string SourceValue
		{
			get { return GetField<string>(C_SOURCEVALUE, string.Empty); }
			// SourceValue and TargetValue each take their own MaximumLength from ElementDataTable,
			// so a limit change on one column does not affect the other.
			set { SetField(C_SOURCEVALUE, value, ElementDataTable.SourceValueCol.MaximumLength); }
		}
  		public string SourceCode
		{
			get { return GetField<string>(C_SOURCECODE, string.Empty); }
			set { SetField(C_SOURCECODE, value, ElementDataTable.SourceCodeCol.MaximumLength); }
		}
  		public string SourceType
		{
			get { return GetField<string>(C_SOURCETYPE, string.Empty); }
			set { SetField(C_SOURCETYPE, value, ElementDataTable.SourceTypeCol.MaximumLength); }
		}
  		public Guid SourceRowID
		{
			// Guid columns pass Guid.Empty as the getter default and no default to the setter, the
			// same as RowID.
			get { return GetField<Guid>(C_SOURCEROWID, Guid.Empty); }
			set { SetField<Guid>(C_SOURCEROWID, value); }
		}
  		public Guid SourceRelatedRowID
		{
			get { return GetField<Guid>(C_SOURCERELATEDROWID, Guid.Empty); }
			set { SetField<Guid>(C_SOURCERELATEDROWID, value); }
		}
  		public string TargetKey
		{
			get { return GetField<string>(C_TARGETKEY, string.Empty); }
			set { SetField(C_TARGETKEY, value, ElementDataTable.TargetKeyCol.MaximumLength); }
		}
  		public string TargetValue
		{
			get { return GetField<string>(C_TARGETVALUE, string.Empty); }
			set { SetField(C_TARGETVALUE, value, ElementDataTable.TargetValueCol.MaximumLength); }
		}
  		public int ParentElementDataID
		{
			// ParentElementDataID uses the same int.MinValue default as the primary key; this
			// class does not check that the value matches any other row.
			get { return GetField<int>(C_PARENTELEMENTDATAID, int.MinValue); }
			set { SetField<int>(C_PARENTELEMENTDATAID, value, int.MinValue); }
		}
  		public int PartnerInterfaceID
		{
			get { return GetField<int>(C_PARTNERINTERFACEID, int.MinValue); }
			set { SetField<int>(C_PARTNERINTERFACEID, value, int.MinValue); }
		}
  		public int SortOrder
		{
			// SortOrder passes int.MinValue, not 0, as its default to GetField and SetField, the
			// same sentinel as the ID columns.
			get { return GetField<int>(C_SORTORDER, int.MinValue); }
			set { SetField<int>(C_SORTORDER, value, int.MinValue); }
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
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}
  		public override string RowStatus
		{
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			// RowStatus takes its limit from ElementDataTable.RowStatusCol, like the other string
			// columns in this class.
			set { SetField(C_ROWSTATUS, value, ElementDataTable.RowStatusCol.MaximumLength); }
		}
        #endregion
        #region ToString
		/// <summary>
		/// Example output: "ElementData Row | ElementDataID=10 | ElementMapID=3 | SourceKey=A1 |
		/// ... | SortOrder=2 | ..."; Guid values print in the 32-digit hyphenated form and bools
		/// are absent since this row has none.
		/// </summary>
		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();
			buffer.Append("ElementData Row");
			buffer.Append(" | " + C_ELEMENTDATAID + "=");
            buffer.Append(ElementDataID);
			buffer.Append(" | " + C_ELEMENTMAPID + "=");
            buffer.Append(ElementMapID);
			buffer.Append(" | " + C_SOURCEKEY + "=");
            buffer.Append(SourceKey);
			buffer.Append(" | " + C_SOURCEVALUE + "=");
            buffer.Append(SourceValue);
			buffer.Append(" | " + C_SOURCECODE + "=");
            buffer.Append(SourceCode);
			buffer.Append(" | " + C_SOURCETYPE + "=");
            buffer.Append(SourceType);
			buffer.Append(" | " + C_SOURCEROWID + "=");
            buffer.Append(SourceRowID);
			buffer.Append(" | " + C_SOURCERELATEDROWID + "=");
            buffer.Append(SourceRelatedRowID);
			buffer.Append(" | " + C_TARGETKEY + "=");
            buffer.Append(TargetKey);
			buffer.Append(" | " + C_TARGETVALUE + "=");
            buffer.Append(TargetValue);
			buffer.Append(" | " + C_PARENTELEMENTDATAID + "=");
            buffer.Append(ParentElementDataID);
			buffer.Append(" | " + C_PARTNERINTERFACEID + "=");
            buffer.Append(PartnerInterfaceID);
			buffer.Append(" | " + C_SORTORDER + "=");
            buffer.Append(SortOrder);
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
