/*
 * Wraps one row of the qualification tree branch query with no typed properties. Values are read
 * only through the base indexer, by column name. ToString reads the seven tree columns named by
 * the QualificationTree constants, plus the Label, Qualification and QualificationCode aliases
 * produced by the view's query. A row loaded without those aliases makes ToString fail when it
 * reaches them.
 */
using Elledor.DataAccess.Common;
using System;
using System.Data;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
	public class QualificationTreeBranchNodesRow : Row
	{	
		//
		//  constructor
		//
		public QualificationTreeBranchNodesRow(Table table, DataRow row) : base(table, row)
		{
		}

		//
		//  standard methods
		//
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append("QualificationTreeBranchNodesRow Row");
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYID + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYID]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID + "=");
			// ParentID is null for root nodes, so it is checked against DBNull first and printed
			// as "NULL" rather than being passed to ReadInt32.
			builder.Append(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID] == DBNull.Value ? "NULL" : Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTNODEOFFSET + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadInt32(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTNODEOFFSET]).ToString());
			builder.Append(" | " + Elledor.DataAccess.Model.Incident.QualificationTree.C_LOCKED + "=");
			builder.Append(Elledor.DataAccess.Common.DataUtility.ReadBoolean(this[Elledor.DataAccess.Model.Incident.QualificationTree.C_LOCKED]).ToString());
			// Label and Qualification are appended without conversion. Because of the left joins
			// one of them is DBNull for any node, and appending DBNull adds an empty string, so a
			// type 1 node prints " | Label=" with nothing after it.
			builder.Append(" | Label=");
			builder.Append(this["Label"]);
			builder.Append(" | Qualification=");
			builder.Append(this["Qualification"]);
			builder.Append(" | QualificationCode=");
			builder.Append(this["QualificationCode"]);

			return builder.ToString();
		}
	}
}
