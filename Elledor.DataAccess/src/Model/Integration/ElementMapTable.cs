/*
 * Supplies the parameter lists for the base Table's insert, update and delete commands, a typed
 * read-only view of loaded rows, and fill methods that load rows matching a filter. Each
 * AddXParameters override adds one parameter per placeholder in the matching command text, in that
 * text's order. Each fill method replaces the select parameters and the WHERE text before it calls
 * Fill, so the filter is in place when the query runs.
 */
namespace Elledor.DataAccess.Model.Integration
{
	#region using
	using System.Collections.Generic;
	using System.Data;
	using Elledor.DataAccess.Common;
	#endregion

	public partial class ElementMapTable
	{
		#region insert methods

		/// <summary>
		/// ElementMapIDCol is left out because the INSERT text has no placeholder for it. The 17
		/// parameters follow the order of the VALUES list.
		/// </summary>
		protected override void AddInsertParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SourceSystemCol);
			AddParameter(command, SourceElementNameCol);
			AddParameter(command, SourceKeyNameCol);
			AddParameter(command, SourceValueNameCol);
			AddParameter(command, SourceDataTypeCol);
			AddParameter(command, TargetSystemCol);
			AddParameter(command, TargetElementNameCol);
			AddParameter(command, TargetDataTypeCol);
			AddParameter(command, TargetKeyNameCol);
			AddParameter(command, TargetValueNameCol);
			AddParameter(command, MaxValueLengthCol);
			AddParameter(command, ParentElementMapIDCol);
			AddParameter(command, InterfaceMapIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		#endregion

		#region update methods

		protected override void AddUpdateParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SourceSystemCol);
			AddParameter(command, SourceElementNameCol);
			AddParameter(command, SourceKeyNameCol);
			AddParameter(command, SourceValueNameCol);
			AddParameter(command, SourceDataTypeCol);
			AddParameter(command, TargetSystemCol);
			AddParameter(command, TargetElementNameCol);
			AddParameter(command, TargetDataTypeCol);
			AddParameter(command, TargetKeyNameCol);
			AddParameter(command, TargetValueNameCol);
			AddParameter(command, MaxValueLengthCol);
			AddParameter(command, ParentElementMapIDCol);
			AddParameter(command, InterfaceMapIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ElementMapIDCol);
		}

		#endregion

		#region delete methods

		protected override void AddDeleteParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, ElementMapIDCol);
		}

		#endregion
	}

	public partial class ElementMapTable
	{
		#region properties

		/// <summary>
		/// Returns a new read-only wrapper on every access. Its items are ElementMap objects built
		/// on demand from the current DataTable rows.
		/// </summary>
		public IList<ElementMap> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		#endregion

		/// <summary>
		/// Fills the table by a specific interface map and source element name
		/// </summary>
		/// <param name="interfaceMapID"></param>
		/// <param name="sourceElementName"></param>
		public void FillByInterfaceMapElementName(int interfaceMapID, string sourceElementName)
		{
			// Clearing first keeps a previous fill's values out of this query. With interfaceMapID
			// 3 and sourceElementName "Order", the WHERE text joins the two parameter clauses with
			// AND, so only rows matching both load.
			ClearSelectParameters();
			var parameter1 = new Parameter(InterfaceMapIDCol, interfaceMapID);
			var parameter2 = new Parameter(SourceElementNameCol, sourceElementName);
			AddSelectParameter(parameter1);
			AddSelectParameter(parameter2);
			SelectWhereText = " WHERE " + parameter1.Clause + " AND " + parameter2.Clause;

			Fill();
		}

		/// <summary>
		/// Fills the table by a specific parent element map ID
		/// </summary>
		/// <param name="parentElementMapID"></param>
		public void FillByParentElementMap(int parentElementMapID)
		{
			ClearSelectParameters();
			var parameter = new Parameter(ParentElementMapIDCol, parentElementMapID);
			AddSelectParameter(parameter);
			// Only ParentElementMapID is tested, so the children of one parent load whatever their
			// InterfaceMapID.
			SelectWhereText = " WHERE " + parameter.Clause;

			Fill();
		}

		/// <summary>
		/// Like the other fill methods, this one clears earlier select parameters before
		/// it adds its own.
		/// </summary>
		public void FillByPk(int ElementMapID)
		{
			ClearSelectParameters();
			var parameter = new Parameter(ElementMapIDCol, ElementMapID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;

			Fill();
		}
	}

	public partial class ElementMapTable
	{
		#region internal class TypedReadOnlyTableWrapper

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ElementMap>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}

			/// <summary>
			/// Reads build a new ElementMap over the row at index. Writes are routed to
			/// NotSupported instead of changing the table.
			/// </summary>
			public override ElementMap this[int index]
			{
				get { return new ElementMap(Table, Table.DataTable.Rows[index]); }
				set { /*DoesNotWork */ NotSupported(); }
			}
		}

		#endregion
	}
}
