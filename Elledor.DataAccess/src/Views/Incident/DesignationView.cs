/*
 * Lists the distinct non-null Designation values of TraxTeam. The constructor fixes the select and
 * where text. The indexer, Count and both enumerators read the base DataTable, wrapping each
 * DataRow in a new DesignationViewRow.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public sealed class DesignationView : View, IEnumerable<DesignationViewRow>, IEnumerable
	{
		public DesignationView() : base("Incident", "Designation")
		{
			this.SelectCommandText = "select distinct Designation from TraxTeam";
			this.SelectWhereText = " where Designation is not null";
		}
		public DesignationViewRow this[int index] {
			get
			{
				// A new wrapper is built on every access, and an index outside 0..Count-1 throws
				// from DataRowCollection.
				return new DesignationViewRow(this, this.DataTable.Rows[index]);
			}
		}
		public int Count {
			get
			{
				return this.DataTable.Rows.Count;
			}
		}
		public IEnumerator<DesignationViewRow> GetEnumerator()
		{
			int i = 0;
			while ((i < this.Count))
			{
				DesignationViewRow current = this[i];
				yield return current;
				i = (i + 1);
			}
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			int i = 0;
			while ((i < this.Count))
			{
				object current = this[i];
				yield return current;
				i = (i + 1);
			}
		}
	}
}
