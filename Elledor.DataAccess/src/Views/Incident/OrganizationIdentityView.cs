using Elledor.DataAccess.Common;
using System.Collections.Generic;
using System.Data;
using System;
using System.Text;
namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Lists organisations with a combined identity string so they can be matched against codes
	/// built the same way elsewhere.
	/// </summary>
	public class OrganizationIdentityView : View
	{
		public IList<OrganizationIdentityViewRow> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		public OrganizationIdentityViewRow this[int index]
		{
			get {
				if ((0 <= index) && (index < this.DataTable.Rows.Count))
					return new OrganizationIdentityViewRow(this, this.DataTable.Rows[index]);
				else
					throw new System.ArgumentOutOfRangeException();
			}
		}

		public OrganizationIdentityView() : base("Incident", "TraxOrganization")
		{
			StringBuilder s = new StringBuilder();
			s.Append("SELECT * from (");
				s.Append("SELECT [TraxID]");
				s.Append(" ,[Name]");
				s.Append(" ,[IsExternal]");
				s.Append(" ,[IsObsolete]");
				// The identity is the plain concatenation of state or territory code, type code
				// and identity code with no separator, so callers must build lookup keys the same
				// way.
				s.Append(" ,[StateTerritoryCode]+[TypeCode]+[IdentityCode] as [Identity]");
				s.Append(" FROM [TraxOrganization]");
			// Wrapping the select in a derived table lets a WHERE clause filter on the computed
			// [Identity] alias.
			s.Append(") AS OrganizationIdentityView");
			this.SelectCommandText = s.ToString();
		}

		/// <summary>
		/// When the built IN clause is empty, a filter that matches no row is set and Fill loads no
		/// organisation. The filter is set on every call, so none from an earlier call is reused.
		/// </summary>
		public void FillByIdentities(IEnumerable<string> identities)
		{
			var inStr = DataUtility.ItemsToSQLInString("[Identity]",identities);
			
			if (!string.IsNullOrEmpty(inStr))
			{
				this.SelectWhereText = " WHERE " + inStr;
			}
			else
			{
				this.SelectWhereText = " WHERE 1 = 0";
			}

			this.Fill();
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OrganizationIdentityViewRow>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) {}

			public override OrganizationIdentityViewRow this[int index]
			{
				get { return new OrganizationIdentityViewRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	}
}
