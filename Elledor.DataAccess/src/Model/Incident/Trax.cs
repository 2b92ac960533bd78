/*
 * Wraps one System.Data.DataRow in a typed object derived from Row. The constructor hands the
 * table and row to Row first, then replaces a DBNull IsMachineRead with false. Each property reads
 * and writes one column through the inherited GetField and SetField, naming the column by its C_
 * constant. String setters also pass the length limit that TraxTable gives for that column.
 * ToString lists every property in declaration order.
 */
namespace Elledor.DataAccess.Model.Incident
{
	
	public class Trax : Elledor.DataAccess.Common.Row
	{
		public Trax(Elledor.DataAccess.Common.Table table, System.Data.DataRow row) : base(table, row)
		{
			// This runs after base(table, row), so Row still sees the original DBNull. The
			// assignment changes the caller's DataRow in place, and in ADO.NET an Unchanged row
			// then reports RowState Modified. The literal must stay equal to C_ISMACHINEREAD.
			if (System.Convert.IsDBNull(row["IsMachineRead"])) row["IsMachineRead"] = false;
		}
		
		#region "Constants"
		
		/// <summary>
		/// These strings are the only link between a property and its column, and they also serve
		/// as the labels in ToString. Because they are static readonly rather than const,
		/// referencing assemblies read the value at run time instead of compiling it in.
		/// </summary>
		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_DECODETYPE = "DecodeType";
		public static readonly string C_DECODEDATA = "DecodeData";
		public static readonly string C_REFERENCETRAXTYPEID = "ReferenceTraxTypeID";
		public static readonly string C_ISMACHINEREAD = "IsMachineRead";
		public static readonly string C_CATEGORY = "Category";
		public static readonly string C_KIND = "Kind";
		public static readonly string C_TYPE = "Type";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion
		
		#region "Properties"
		
		public int TraxID
		{
			// The same int.MinValue is passed to both the getter and the setter, so keep the two
			// equal if either one changes.
			get { return GetField(C_TRAXID, int.MinValue); }
			set { SetField(C_TRAXID, value, int.MinValue); }
		}
		
		
		public string DecodeType
		{
			get { return GetField(C_DECODETYPE, string.Empty); }
			// The length bound comes from TraxTable's column, so resizing the column there changes
			// what this setter passes without any edit here.
			set { SetField(C_DECODETYPE, value, TraxTable.DecodeTypeCol.MaximumLength); }
		}
		
		
		public string DecodeData
		{
			get { return GetField(C_DECODEDATA, string.Empty); }
			set { SetField(C_DECODEDATA, value, TraxTable.DecodeDataCol.MaximumLength); }
		}
		
		
		public int ReferenceTraxTypeID
		{
			get { return GetField(C_REFERENCETRAXTYPEID, int.MinValue); }
			set { SetField(C_REFERENCETRAXTYPEID, value, int.MinValue); }
		}
		
		
		public bool IsMachineRead
		{
			get { return GetField(C_ISMACHINEREAD, false); }
			// Bool setters pass no third argument, unlike the int, DateTime and string setters.
			set { SetField(C_ISMACHINEREAD, value); }
		}
		
		
		public string Category
		{
			get { return GetField(C_CATEGORY, string.Empty); }
			set { SetField(C_CATEGORY, value, TraxTable.CategoryCol.MaximumLength); }
		}
		
		
		public string Kind
		{
			get { return GetField(C_KIND, string.Empty); }
			set { SetField(C_KIND, value, TraxTable.KindCol.MaximumLength); }
		}
		
		
		public string Type
		{
			get { return GetField(C_TYPE, string.Empty); }
			set { SetField(C_TYPE, value, TraxTable.TypeCol.MaximumLength); }
		}
		
		
		public override System.Guid RowID
		{
			get { return GetField(C_ROWID, System.Guid.Empty); }
			set { SetField(C_ROWID, value); }
		}
		
		
		public override System.DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, System.DateTime.MinValue); }
			set { SetField(C_ROWCREATED, value, System.DateTime.MinValue); }
		}
		
		
		public override System.DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, System.DateTime.MinValue); }
			set { SetField(C_ROWVERSION, value, System.DateTime.MinValue); }
		}
		
		
		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, TraxTable.RowStatusCol.MaximumLength); }
		}
		#endregion
		
		#region "To String"
		
		/// <summary>
		/// Builds one line such as "Trax Row | TraxID=42 | DecodeType=... | IsMachineRead=False |
		/// ...". Each value is read through its property, so the text shows GetField's result, not
		/// the raw cell. Append prints bools as True or False and formats DateTimes with the
		/// current culture.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Trax Row");
			sb.Append(" | " + C_TRAXID + "=");
			sb.Append(this.TraxID);
			sb.Append(" | " + C_DECODETYPE + "=");
			sb.Append(this.DecodeType);
			sb.Append(" | " + C_DECODEDATA + "=");
			sb.Append(this.DecodeData);
			sb.Append(" | " + C_REFERENCETRAXTYPEID + "=");
			sb.Append(this.ReferenceTraxTypeID);
			sb.Append(" | " + C_ISMACHINEREAD + "=");
			sb.Append(this.IsMachineRead);
			sb.Append(" | " + C_CATEGORY + "=");
			sb.Append(this.Category);
			sb.Append(" | " + C_KIND + "=");
			sb.Append(this.Kind);
			sb.Append(" | " + C_TYPE + "=");
			sb.Append(this.Type);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(this.RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(this.RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(this.RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(this.RowStatus);
			 
			return sb.ToString();
		}
		#endregion
	}
}
