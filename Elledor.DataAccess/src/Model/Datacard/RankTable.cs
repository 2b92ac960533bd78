/*
 * Maps the Datacard "Rank" table onto a typed Table whose rows are wrapped as Rank objects. The
 * static constructor builds the column metadata and SQL command texts once, and each instance
 * hands those shared objects to the base Table and defines its DataTable schema. Fill variants set
 * SelectWhereText before calling Fill. The insert, update and delete hooks add parameters for the
 * placeholders used in the matching command text. Every row access creates a fresh Rank around the
 * underlying DataRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;
namespace Elledor.DataAccess.Model.Datacard
{
	public class RankTable : Table
	{
		public enum ColumnIndex
		{
			RankID,
			Code,
			Description,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column RankIDCol;
		internal static readonly Column CodeCol;
		internal static readonly Column DescriptionCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		internal static readonly IDictionary<string, Column> ColumnsDict;
		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;
		public void FillOrderByDescription()
		{
			// The clause is assigned to SelectWhereText rather than appended to any text already
			// set there.
			this.SelectWhereText = " ORDER BY " + Rank.C_DESCRIPTION;
			this.Fill();
		}
		static RankTable()
		{
			RankTable._model = "Datacard";
			RankTable._tableName = "Rank";
			RankTable._identityColumn = Rank.C_RANKID;
			RankTable._primaryKeyColumns = new string[]
			{
				Rank.C_RANKID
			};
			// Each column pairs its name with a .NET type name and an '@'-prefixed parameter name
			// that matches a placeholder in the command texts below.
			RankTable.RankIDCol = new Column(Rank.C_RANKID, "Int32", "@" + Rank.C_RANKID, true, 0, false);
			RankTable.CodeCol = new Column(Rank.C_CODE, "String", "@" + Rank.C_CODE, true, 15, false);
			RankTable.DescriptionCol = new Column(Rank.C_DESCRIPTION, "String", "@" + Rank.C_DESCRIPTION, true, 25, false);
			RankTable.RowIDCol = new Column(Rank.C_ROWID, "Guid", "@" + Rank.C_ROWID, true, 0, false);
			RankTable.RowCreatedCol = new Column(Rank.C_ROWCREATED, "DateTime", "@" + Rank.C_ROWCREATED, true, 0, false);
			RankTable.RowVersionCol = new Column(Rank.C_ROWVERSION, "DateTime", "@" + Rank.C_ROWVERSION, true, 0, false);
			RankTable.RowStatusCol = new Column(Rank.C_ROWSTATUS, "String", "@" + Rank.C_ROWSTATUS, true, 1, false);
			RankTable.ColumnsDict = new Dictionary<string, Column>();
			RankTable._selectCommandText = "SELECT RankID, Code, Description, RowID, RowCreated, RowVersion, RowStatus FROM Rank";
			// RankID is left out because it is the identity column, so the database supplies its
			// value.
			RankTable._insertCommandText = "INSERT INTO Rank(Code, Description, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Code, @Description, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// RankID appears only in the WHERE clause, which is why AddUpdateParameters adds its
			// parameter last.
			RankTable._updateCommandText = "UPDATE Rank SET Code = @Code, Description = @Description, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE RankID = @RankID";
			RankTable._deleteCommandText = "DELETE FROM Rank WHERE RankID = @RankID";
			// Keyed by column name; every instance receives this same dictionary through Columns.
			RankTable.ColumnsDict[Rank.C_RANKID] = RankTable.RankIDCol;
			RankTable.ColumnsDict[Rank.C_CODE] = RankTable.CodeCol;
			RankTable.ColumnsDict[Rank.C_DESCRIPTION] = RankTable.DescriptionCol;
			RankTable.ColumnsDict[Rank.C_ROWID] = RankTable.RowIDCol;
			RankTable.ColumnsDict[Rank.C_ROWCREATED] = RankTable.RowCreatedCol;
			RankTable.ColumnsDict[Rank.C_ROWVERSION] = RankTable.RowVersionCol;
			RankTable.ColumnsDict[Rank.C_ROWSTATUS] = RankTable.RowStatusCol;
		}
		public static Column GetColumn(string name)
		{
			Column result;
			// An unknown name leaves result at its default, so the method returns null instead of
			// throwing.
			RankTable.ColumnsDict.TryGetValue(name, out result);
			return result;
		}
		public RankTable() : base(RankTable._model, RankTable._tableName)
		{
			this.IdentityColumn = RankTable._identityColumn;
			this.PrimaryKeyColumns = RankTable._primaryKeyColumns;
			this.Columns = RankTable.ColumnsDict;
			this.SelectCommandText = RankTable._selectCommandText;
			this.InsertCommandText = RankTable._insertCommandText;
			this.UpdateCommandText = RankTable._updateCommandText;
			this.DeleteCommandText = RankTable._deleteCommandText;
			// Columns are added in ColumnIndex order, so each enum value equals the ordinal of its
			// DataColumn.
			this._table.Columns.Add(new DataColumn(Rank.C_RANKID, typeof(int)));
			this._table.Columns.Add(new DataColumn(Rank.C_CODE, typeof(string)));
			this._table.Columns.Add(new DataColumn(Rank.C_DESCRIPTION, typeof(string)));
			this._table.Columns.Add(new DataColumn(Rank.C_ROWID, typeof(Guid)));
			// Utc mode makes the DataTable treat these timestamps as UTC.
			this._table.Columns.Add(new DataColumn(Rank.C_ROWCREATED, typeof(DateTime))
			{
				DateTimeMode = DataSetDateTime.Utc
			});
			this._table.Columns.Add(new DataColumn(Rank.C_ROWVERSION, typeof(DateTime))
			{
				DateTimeMode = DataSetDateTime.Utc
			});
			this._table.Columns.Add(new DataColumn(Rank.C_ROWSTATUS, typeof(string)));
		}
		public Rank NewRow()
		{
			// The DataRow is created detached; only AddNewRow puts it into the table, through Add.
			DataRow dataRow = this._table.NewRow();
			return new Rank(this, dataRow);
		}
		public Rank AddNewRow()
		{
			Rank rank = this.NewRow();
			this.Add(rank);
			return rank;
		}
		public Rank this[int idx]
		{
			get
			{
				DataRow dataRow = base.DataTable.Rows[idx];
				// Two reads of the same index give separate Rank objects that share one DataRow.
				Rank result = new Rank(this, dataRow);
				return result;
			}
		}
		public Rank SelectByPk(int RankID)
		{
			Rank result = null;
			// Searches only rows already loaded, not the database; for RankID 7 the filter is
			// "RankID = '7'". A result of zero or several matches yields null.
			DataRow[] array = base.DataTable.Select(string.Format("RankID = '{0}'", RankID));
			if (array != null && array.Length == 1)
			{
				result = new Rank(this, array[0]);
			}
			return result;
		}
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Each column here has a placeholder in the insert text; RankID has none and is
			// skipped.
			this.AddParameter(command, RankTable.CodeCol);
			this.AddParameter(command, RankTable.DescriptionCol);
			this.AddParameter(command, RankTable.RowIDCol);
			this.AddParameter(command, RankTable.RowCreatedCol);
			this.AddParameter(command, RankTable.RowVersionCol);
			this.AddParameter(command, RankTable.RowStatusCol);
		}
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, RankTable.CodeCol);
			this.AddParameter(command, RankTable.DescriptionCol);
			this.AddParameter(command, RankTable.RowIDCol);
			this.AddParameter(command, RankTable.RowCreatedCol);
			this.AddParameter(command, RankTable.RowVersionCol);
			this.AddParameter(command, RankTable.RowStatusCol);
			this.AddParameter(command, RankTable.RankIDCol);
		}
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// The delete text needs only the key placeholder @RankID.
			this.AddParameter(command, RankTable.RankIDCol);
		}
		public IList<Rank> Rows
		{
			get
			{
				// A new wrapper is returned on every get, and it reads the table live instead of
				// copying the rows.
				return new RankTable.TypedReadOnlyTableWrapper(this);
			}
		}
		public void FillByPk(int RankID)
		{
			// The key value is passed as a bound parameter, and its Clause supplies the WHERE
			// text.
			Parameter parameter = new Parameter(RankTable.RankIDCol, RankID);
			base.AddSelectParameter(parameter);
			this.SelectWhereText = " WHERE " + parameter.Clause;
			this.Fill();
		}
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Rank>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}
			public override Rank this[int index]
			{
				get
				{
					// Builds the Rank from the row at the given position in the wrapped table.
					return new Rank(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// Assigning through the list is rejected, which keeps the view read-only.
					ReadOnlyTableWrapper<Rank>.NotSupported();
				}
			}
		}
	}
}
