/*
 * Wraps one DataRow of a qualification tree branch-node result as a typed, read-only row. The C_
 * constants name the columns, and each property reads its column through the base Row's GetField,
 * passing a default value. ToString writes all ten columns out as text.
 */
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	public class QualificationTreeBranchNodesRow:Row
	{
		#region Column Name Retrieval Properties
		/// <summary>
		/// These column names are used by both the typed properties and ToString, so each one must
		/// match its column name in the underlying DataTable.
		/// </summary>
		public static readonly string C_QUALIFICATIONTREEID = "QualificationTreeID";
		public static readonly string C_DISCIPLINECODE = "DisciplineCode";
		public static readonly string C_ENTITYTYPECODE = "EntityTypeCode";
		public static readonly string C_ENTITYID = "EntityID";
		public static readonly string C_PARENTID = "ParentID";
		public static readonly string C_PARENTNODEOFFSET = "ParentNodeOffset";
		public static readonly string C_LOCKED = "Locked";
		public static readonly string C_LABEL = "Label";
		public static readonly string C_QUALIFICATION = "Qualification";
		public static readonly string C_QUALIFICATIONCODE = "QualificationCode";
		#endregion
		
		public QualificationTreeBranchNodesRow(Table view, DataRow row) : base(view, row)
		{}
		
		#region Property Definitions
		/// <summary>
		/// Each integer column here passes int.MinValue to GetField as its default, so code that
		/// checks these values should test for int.MinValue rather than 0.
		/// </summary>
		public int QualificationTreeID
		{
			get { return GetField(C_QUALIFICATIONTREEID, int.MinValue); }
		}
		public int DisciplineCode
		{
			get { return GetField(C_DISCIPLINECODE, int.MinValue); }
		}
		public int EntityTypeCode
		{
			get { return GetField(C_ENTITYTYPECODE, int.MinValue); }
		}
		public int EntityID
		{
			get { return GetField(C_ENTITYID, int.MinValue); }
		}
		public int ParentID
		{
			get { return GetField(C_PARENTID, int.MinValue); }
		}
		public int ParentNodeOffset
		{
			get { return GetField(C_PARENTNODEOFFSET, int.MinValue); }
		}
		/// <summary>
		/// Locked passes false to GetField as its default, and the three string columns pass
		/// string.Empty.
		/// </summary>
		public bool Locked
		{
			get { return GetField(C_LOCKED, false); }
		}
		public string Label
		{
			get { return GetField(C_LABEL, string.Empty); }
		}
		public string Qualification
		{
			get { return GetField(C_QUALIFICATION, string.Empty); }
		}
		public string QualificationCode
		{
			get { return GetField(C_QUALIFICATIONCODE, string.Empty); }
		}
		#endregion
		
		/// <summary>
		/// Builds one line: the fixed label, then " | Name=value" for every column in declaration
		/// order. The bool is appended as text, so a row reads like " | Locked=False".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("QualificationTreeBranchNodesRow Row");
			sb.Append(" | " + C_QUALIFICATIONTREEID + "=");
			sb.Append(QualificationTreeID);
			sb.Append(" | " + C_DISCIPLINECODE + "=");
			sb.Append(DisciplineCode);
			sb.Append(" | " + C_ENTITYTYPECODE + "=");
			sb.Append(EntityTypeCode);
			sb.Append(" | " + C_ENTITYID + "=");
			sb.Append(EntityID);
			sb.Append(" | " + C_PARENTID + "=");
			sb.Append(ParentID);
			sb.Append(" | " + C_PARENTNODEOFFSET + "=");
			sb.Append(ParentNodeOffset);
			sb.Append(" | " + C_LOCKED + "=");
			sb.Append(Locked);
			sb.Append(" | " + C_LABEL + "=");
			sb.Append(Label);
			sb.Append(" | " + C_QUALIFICATION + "=");
			sb.Append(Qualification);
			sb.Append(" | " + C_QUALIFICATIONCODE + "=");
			sb.Append(QualificationCode);
			return sb.ToString();
		}
	}
}
