/*
 * Supplies the parameter lists for the base Table's insert, update and delete commands on
 * ElementPropertyData, a typed read-only view of loaded rows, and fill methods. Each fill method
 * sets select parameters and a WHERE text and then calls Fill. Each parameter list follows the
 * placeholder order of its command text.
 */
namespace Elledor.DataAccess.Model.Integration
{
	#region using
	using System.Collections.Generic;
	using System.Data;
	using Elledor.DataAccess.Common;
	#endregion

	public partial class ElementPropertyDataTable
	{
		#region insert methods

		/// <summary>
		/// Seven parameters in VALUES order. ElementPropertyDataIDCol has no INSERT placeholder.
		/// </summary>
		protected override void AddInsertParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, PropertyValueCol);
			AddParameter(command, ElementPropertyIDCol);
			AddParameter(command, ElementDataIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		#endregion

		#region update methods

		/// <summary>
		/// The key parameter comes last, after the seven SET values, for the WHERE clause that
		/// picks the row.
		/// </summary>
		protected override void AddUpdateParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, PropertyValueCol);
			AddParameter(command, ElementPropertyIDCol);
			AddParameter(command, ElementDataIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ElementPropertyDataIDCol);
		}

		#endregion

		#region delete methods

		protected override void AddDeleteParameters(global::System.Data.Common.DbCommand command, global::System.Data.Common.DbConnection conn)
		{
			AddParameter(command, ElementPropertyDataIDCol);
		}

		#endregion
	}

	public partial class ElementPropertyDataTable
	{
		#region properties

		/// <summary>
		/// Returns a new wrapper on each access. Its items are built on demand from the current
		/// DataTable rows.
		/// </summary>
		public IList<ElementPropertyData> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		#endregion

		/// <summary>
		/// Fills the table by a specific element data and property
		/// </summary>
		/// <param name="elementDataID"></param>
		/// <param name="elementPropertyID"></param>
		public void FillByDataIDPropertyID(int elementDataID, int elementPropertyID)
		{
			// Earlier select parameters are dropped before these are added. For elementDataID 4
			// and elementPropertyID 9, the WHERE text joins both clauses with AND, so only rows
			// matching both values load.
			ClearSelectParameters();
			var parameter1 = new Parameter(ElementDataIDCol, elementDataID);
			var parameter2 = new Parameter(ElementPropertyIDCol, elementPropertyID);
			AddSelectParameter(parameter1);
			AddSelectParameter(parameter2);
			SelectWhereText = " WHERE " + parameter1.Clause + " AND " + parameter2.Clause;

			Fill();
		}

		/// <summary>
		/// Fills the table by a specific-element data
		/// </summary>
		/// <param name="elementDataID"></param>
		public void FillByDataID(int elementDataID)
		{
			Clear();
			var parameter = new Parameter(ElementDataIDCol, elementDataID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;

			Fill();
		}

		public void FillByPk(int ElementPropertyDataID)
		{
			var parameter = new Parameter(ElementPropertyDataIDCol, ElementPropertyDataID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;

			Fill();
		}
	}

	public partial class ElementPropertyDataTable
	{
		#region internal class TypedReadOnlyTableWrapper

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ElementPropertyData>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}

			/// <summary>
			/// Reads wrap the row at index in a new ElementPropertyData. Writes go to NotSupported
			/// rather than changing the table.
			/// </summary>
			public override ElementPropertyData this[int index]
			{
				get { return new ElementPropertyData(Table, Table.DataTable.Rows[index]); }
				set { /*DoesNotWork */ NotSupported(); }
			}
		}

		#endregion
	}
}
