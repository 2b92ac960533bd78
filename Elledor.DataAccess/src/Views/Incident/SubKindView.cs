/*
 * Lists the distinct non-null SubKind values of TraxTeam. The constructor fixes the select and
 * where text. The indexer, Count and both enumerators read the base DataTable, wrapping each
 * DataRow in a new SubKindViewRow.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public sealed class SubKindView : View, IEnumerable<SubKindViewRow>, IEnumerable
	{
		public SubKindView() : base("Incident", "SubKind")
		{
			this.SelectCommandText = "select distinct SubKind from TraxTeam";
			this.SelectWhereText = " where SubKind is not null";
		}
		public SubKindViewRow this[int index] {
			get
			{
				return new SubKindViewRow(this, this.DataTable.Rows[index]);
			}
		}
		public int Count {
			get
			{
				return this.DataTable.Rows.Count;
			}
		}
		public IEnumerator<SubKindViewRow> GetEnumerator()
		{
			int i = 0;
			// Count is re-read on each pass, so the loop stops at the table's row count at that
			// moment.
			while ((i < this.Count))
			{
				SubKindViewRow current = this[i];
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
