/*
 * Loads qualification tree nodes, each joined to its label text when its entity type is 0 or to
 * its qualification definition when its entity type is 1. The constructor fixes the query to one
 * discipline and one parent level. FillByAccountID swaps in an account filter instead. SortNodes
 * uses that account load to renumber the parent node offsets of every node, level by level, in a
 * separate QualificationTreeTable that shares the same transaction. It then saves those offsets
 * with Update.
 */
using Elledor.DataAccess.Common;
using System.Collections.Generic;
using System.Data;
using System;
using System.Text;
using Elledor.DataAccess.Model.Incident;
using System.Linq;
namespace Elledor.DataAccess.Views.Incident
{
	public class QualificationTreeBranchNodes : View
	{
		public IList<QualificationTreeBranchNodesRow> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		/// <summary>
		/// Builds a new row wrapper on each access, so two reads of the same index give two
		/// different objects over one DataRow.
		/// </summary>
		public QualificationTreeBranchNodesRow this[int index]
		{
			get {
				if ((0 <= index) && (index < this.DataTable.Rows.Count))
					return new QualificationTreeBranchNodesRow(this, this.DataTable.Rows[index]);
				else
					throw new System.ArgumentOutOfRangeException();
			}
		}

		//
		//	private variables
		//
		int QualificationTreeID = Int32.MinValue;
		/// <summary>
		/// Both fields start at Int32.MinValue and are set only by the constructor.
		/// </summary>
		int Discipline = Int32.MinValue;

		public QualificationTreeBranchNodes(int discipline, int qualificationTreeID) : base("Incident", "QualificationTreeBranchNodes")
		{
			Discipline = discipline;
			QualificationTreeID = qualificationTreeID;

			StringBuilder s = new StringBuilder();
			// Seven columns come from the tree table, plus three aliased columns (Label,
			// Qualification, QualificationCode) that the row's ToString and SortNodes read by
			// those alias names.
			s.Append(string.Format("select qt.{0}, qt.{1}, qt.{2}, qt.{3}, qt.{4}, qt.{5}, qt.{6}, qtl.[{7}] as Label, qd.[{8}] as Qualification, qd.[{9}] as QualificationCode from QualificationTree qt", Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID, Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE, Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE, Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYID, Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID, Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTNODEOFFSET, Elledor.DataAccess.Model.Incident.QualificationTree.C_LOCKED, Elledor.DataAccess.Model.Incident.QualificationTreeLabel.C_DESCRIPTION, Elledor.DataAccess.Model.Incident.QualificationDefinition.C_DESCRIPTION, Elledor.DataAccess.Model.Incident.QualificationDefinition.C_CODE));
			// Left joins keep every tree node. Each node matches at most one side: type 0 nodes
			// get a Label and type 1 nodes get a Qualification, and the other alias stays null.
			s.Append(string.Format(" left join QualificationTreeLabel qtl on qt.{0} = 0 and qt.{1} = qtl.{2}", Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE, Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYID, Elledor.DataAccess.Model.Incident.QualificationTreeLabel.C_QUALIFICATIONTREELABELID));
			s.Append(string.Format(" left join QualificationDefinition qd on qt.{0} = 1 and qt.{1} = qd.{2}", Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE, Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYID, Elledor.DataAccess.Model.Incident.QualificationDefinition.C_QUALIFICATIONDEFINITIONID));
			this.SelectCommandText = s.ToString();
			// The discipline number is formatted straight into the SQL text as an integer.
			this.SelectWhereText = string.Format(" where qt.{0} = {1}", Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE, Discipline);
			// A positive ID selects the children of that node. A value of 0, a negative value or
			// Int32.MinValue selects root nodes, meaning those whose parent is null.
			if (qualificationTreeID > 0)
			{
				this.SelectWhereText += string.Format(" and qt.{0} = {1}", Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID, qualificationTreeID);
			}
			else
			{
				this.SelectWhereText += string.Format(" and qt.{0} is null", Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID);
			}

			// The where text ends with the ORDER BY: label nodes come before definition nodes,
			// each sorted alphabetically.
			this.SelectWhereText += string.Format(" order by qt.{0}, qtl.[{1}], qd.[{2}]",Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE, Elledor.DataAccess.Model.Incident.QualificationTreeLabel.C_DESCRIPTION, Elledor.DataAccess.Model.Incident.QualificationDefinition.C_DESCRIPTION);
		}

		/// <summary>
		/// Replaces the whole where text set by the constructor, including its discipline, parent
		/// and ORDER BY parts, so the loaded rows are the ones matched by the account parameter on
		/// the qt alias.
		/// </summary>
		public void FillByAccountID(int accountID)
		{
			Recycle();
			Parameter param = new Parameter(QualificationTreeTable.AccountIDCol, accountID, Parameter.Operator.EQ, "qt");
			AddSelectParameter(param);
			this.SelectWhereText = string.Format(" WHERE {0}", param.Clause);
			Fill();
		}

		/// <summary>
		/// With one row or none there is nothing to reorder, and no second table is filled or
		/// saved.
		/// </summary>
		public void SortNodes(int accountID)
		{
			FillByAccountID(accountID);
			if (this.DataTable.Rows.Count > 1)
			{
				Elledor.DataAccess.Model.Incident.QualificationTreeTable qtt = new Elledor.DataAccess.Model.Incident.QualificationTreeTable();
				// Both helper tables take this view's transaction so that their reads and the
				// final Update run within it.
				qtt.Transaction = Transaction;
				qtt.FillByAccountID(accountID, Int32.MinValue);

				if (qtt.DataTable.Rows.Count > 0)
				{
					Elledor.DataAccess.Model.Incident.ReferenceTable rt = new Elledor.DataAccess.Model.Incident.ReferenceTable();
					rt.Transaction = Transaction;
					rt.FillByCategory(Elledor.DataAccess.Common.Enum_ReferenceCategory.QualificationDiscipline);
					// Each discipline code from the reference category starts a separate walk from
					// that discipline's root nodes, and every walk writes into the same qtt.
					// Update then runs once at the end.
					foreach (Elledor.DataAccess.Model.Incident.Reference reference in rt.Rows)
					{
						SortNodes(qtt, reference.Code, Int32.MinValue);
					}

					qtt.Update();
				}
			}
		}

		/// <summary>
		/// Offsets restart at 0 for each parent. Label nodes take the first numbers in Label order,
		/// and qualification nodes continue the count in Qualification order. For example, two
		/// labels and three qualifications get 0,1 and then 2,3,4. A node with no match in qtt
		/// takes no number.
		/// </summary>
		private void SortNodes(Elledor.DataAccess.Model.Incident.QualificationTreeTable qtt, string disciplineCode, int ParentID)
		{
			int offset = 0;

			// A positive ParentID filters on that parent. Otherwise the filter is "is null and"
			// the discipline code, which is inserted into the expression without quotes.
			DataRow[] sorted = DataTable.Select(Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID + (ParentID > 0 ? " = " + ParentID.ToString() : " is null and " + Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE + " = " + disciplineCode) + " and " + Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE + " = 0", "Label");
			DataRow[] sorted2 = DataTable.Select(Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTID + (ParentID > 0 ? " = " + ParentID.ToString() : " is null and " + Elledor.DataAccess.Model.Incident.QualificationTree.C_DISCIPLINECODE + " = " + disciplineCode) + " and " + Elledor.DataAccess.Model.Incident.QualificationTree.C_ENTITYTYPECODE + " = 1", "Qualification");

			if (sorted != null && sorted.Length > 0)
			{
				foreach (DataRow row in sorted)
				{
					// Matches the same node in qtt by its ID, because the offset is written to
					// qtt, the table that Update saves, and not to this view.
					DataRow[] resort = qtt.DataTable.Select(Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID + " = " + Elledor.DataAccess.Common.DataUtility.ReadInt32(row[Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID]).ToString());
					if (resort != null && resort.Length > 0)
					{
						resort[0][Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTNODEOFFSET] = offset++;
					}
				}
			}

            if (sorted2 != null && sorted2.Length > 0)
            {
                foreach (DataRow row in sorted2)
                {
                    DataRow[] resort = qtt.DataTable.Select(Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID + " = " + Elledor.DataAccess.Common.DataUtility.ReadInt32(row[Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID]).ToString());
                    if (resort != null && resort.Length > 0)
                    {
                        resort[0][Elledor.DataAccess.Model.Incident.QualificationTree.C_PARENTNODEOFFSET] = offset++;
                    }
                }
            }

			// Only label nodes are descended into, so children of qualification nodes keep their
			// old offsets. Recursion depth grows with the depth of the tree.
			if (sorted != null && sorted.Length > 0)
			{
				foreach (DataRow row in sorted)
				{
					SortNodes(qtt, disciplineCode, Elledor.DataAccess.Common.DataUtility.ReadInt32(row[Elledor.DataAccess.Model.Incident.QualificationTree.C_QUALIFICATIONTREEID]));
				}
			}
		}

		/// <summary>
		/// Gives Rows a read-only IList view: the setter calls NotSupported, and the getter wraps
		/// the DataRow at the index.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationTreeBranchNodesRow>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) {}

			public override QualificationTreeBranchNodesRow this[int index]
			{
				get { return new QualificationTreeBranchNodesRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	}
}
