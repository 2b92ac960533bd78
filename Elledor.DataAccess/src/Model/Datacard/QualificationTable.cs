/*
 * Holds the schema, SQL text and typed row access for the Qualification table, whose ten columns
 * include the key QualificationID and a QualificationCertificationID link. The static constructor
 * registers the static Column definitions by name in ColumnsDict. Every instance hands that
 * dictionary, the identity and key names and the four statements to the base Table, then builds a
 * matching DataTable. Typed access wraps stored DataRows in new Qualification objects on demand.
 * The parameter methods feed insert, update and delete commands in placeholder order. SelectByPk
 * searches loaded rows, while FillByPk queries the database for one key.
 */
namespace Elledor.DataAccess.Model.Datacard
{
	public class QualificationTable : Elledor.DataAccess.Common.Table
	{
		private static readonly string _model = "Datacard";
		private static readonly string _tableName = "Qualification";
		private static readonly string _identityColumn = Qualification.C_QUALIFICATIONID;
		private static readonly string[] _primaryKeyColumns = { Qualification.C_QUALIFICATIONID };

		/// <summary>
		/// Column names come from the Qualification C_ constants. The string columns are declared
		/// with lengths 10 (Code, AlternateCode), 50 (Description) and 1 (RowStatus), and the
		/// others with 0.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column QualificationIDCol = new Elledor.DataAccess.Common.Column(Qualification.C_QUALIFICATIONID, "Int32", "@" + Qualification.C_QUALIFICATIONID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column QualificationCertificationIDCol = new Elledor.DataAccess.Common.Column(Qualification.C_QUALIFICATIONCERTIFICATIONID, "Int32", "@" + Qualification.C_QUALIFICATIONCERTIFICATIONID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column CodeCol = new Elledor.DataAccess.Common.Column(Qualification.C_CODE, "String", "@" + Qualification.C_CODE, true, 10, false);
		internal static readonly Elledor.DataAccess.Common.Column QualifiedLevelCol = new Elledor.DataAccess.Common.Column(Qualification.C_QUALIFIEDLEVEL, "Int32", "@" + Qualification.C_QUALIFIEDLEVEL, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DescriptionCol = new Elledor.DataAccess.Common.Column(Qualification.C_DESCRIPTION, "String", "@" + Qualification.C_DESCRIPTION, true, 50, false);
		internal static readonly Elledor.DataAccess.Common.Column AlternateCodeCol = new Elledor.DataAccess.Common.Column(Qualification.C_ALTERNATECODE, "String", "@" + Qualification.C_ALTERNATECODE, true, 10, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(Qualification.C_ROWID, "Guid", "@" + Qualification.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(Qualification.C_ROWCREATED, "DateTime", "@" + Qualification.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(Qualification.C_ROWVERSION, "DateTime", "@" + Qualification.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(Qualification.C_ROWSTATUS, "String", "@" + Qualification.C_ROWSTATUS, true, 1, false);

		internal static readonly System.Collections.Generic.IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();

		/// <summary>
		/// An unrecognised name yields null rather than an exception.
		/// </summary>
		public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		/// <summary>
		/// Runs once before first use of the type. The dictionary field is initialized before this
		/// body, so the indexer assignments never hit a null.
		/// </summary>
		static QualificationTable()
		{
			ColumnsDict[Qualification.C_QUALIFICATIONID] = QualificationIDCol;
				ColumnsDict[Qualification.C_QUALIFICATIONCERTIFICATIONID] = QualificationCertificationIDCol;
				ColumnsDict[Qualification.C_CODE] = CodeCol;
				ColumnsDict[Qualification.C_QUALIFIEDLEVEL] = QualifiedLevelCol;
				ColumnsDict[Qualification.C_DESCRIPTION] = DescriptionCol;
				ColumnsDict[Qualification.C_ALTERNATECODE] = AlternateCodeCol;
				ColumnsDict[Qualification.C_ROWID] = RowIDCol;
				ColumnsDict[Qualification.C_ROWCREATED] = RowCreatedCol;
				ColumnsDict[Qualification.C_ROWVERSION] = RowVersionCol;
				ColumnsDict[Qualification.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Must list columns in the same order as the DataColumns added in the constructor; for
		/// example, RowID is 6 in both.
		/// </summary>
		public enum ColumnOrdinal
		{
			QualificationID,
				QualificationCertificationID,
				Code,
				QualifiedLevel,
				Description,
				AlternateCode,
				RowID,
				RowCreated,
				RowVersion,
				RowStatus,
		}

		public QualificationTable() : base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

			// QualificationID goes in at index 0, the position ColumnOrdinal.QualificationID
			// refers to.
			_table.Columns.Add(new System.Data.DataColumn(Qualification.C_QUALIFICATIONID, typeof(int)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_QUALIFICATIONCERTIFICATIONID, typeof(int)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_CODE, typeof(string)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_QUALIFIEDLEVEL, typeof(int)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_DESCRIPTION, typeof(string)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_ALTERNATECODE, typeof(string)));
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_ROWID, typeof(System.Guid)));
				// Both date columns use Utc mode, so stored values are held as UTC.
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
				_table.Columns.Add(new System.Data.DataColumn(Qualification.C_ROWSTATUS, typeof(string)));
		}

		/// <summary>
		/// The row is detached until added, so it does not appear in Rows, the indexer or
		/// SelectByPk before then.
		/// </summary>
		public Qualification NewRow()
		{
			System.Data.DataRow row = _table.NewRow();
			Qualification tRow = new Qualification(this, row);
			return tRow;
		}
		public Qualification AddNewRow()
		{
			Qualification tRow = NewRow();
			// Appends through the base Add so the new row is visible to Rows, the indexer and
			// SelectByPk.
			this.Add(tRow);
			return tRow;
		}

		/// <summary>
		/// A new Qualification wrapper is built over DataTable.Rows[idx] on each read, so object
		/// identity differs between reads.
		/// </summary>
		public Qualification this[int idx]
		{
			get {
				System.Data.DataRow row = this.DataTable.Rows[idx];
				Qualification tRow = new Qualification(this, row);
				return tRow;
			}
		}

		/// <summary>
		/// Selects a single row by its primary key, from the table's underlying DataTable object.
		/// </summary>
		/// <returns>null if the row was not found</returns>
		public Qualification SelectByPk(int QualificationID)
		{
			Qualification retRow = null;
			// For QualificationID 7 the filter is "QualificationID = '7'". Only rows in memory are
			// checked, and any result other than exactly one row returns null.
			System.Data.DataRow[] rows = this.DataTable.Select(string.Format("QualificationID = '{0}'", QualificationID));
			if (rows != null && rows.Length == 1) retRow = new Qualification(this, rows[0]);
			return retRow;
		}

		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// QualificationID is omitted because the INSERT has no placeholder for it. The nine
			// parameters follow the VALUES order.
			AddParameter(command, QualificationCertificationIDCol);
				AddParameter(command, CodeCol);
				AddParameter(command, QualifiedLevelCol);
				AddParameter(command, DescriptionCol);
				AddParameter(command, AlternateCodeCol);
				AddParameter(command, RowIDCol);
				AddParameter(command, RowCreatedCol);
				AddParameter(command, RowVersionCol);
				AddParameter(command, RowStatusCol);
		}

		private static readonly string _selectCommandText = @"SELECT QualificationID, QualificationCertificationID, Code, QualifiedLevel, Description, AlternateCode, RowID, RowCreated, RowVersion, RowStatus FROM Qualification";
		private static readonly string _insertCommandText = @"INSERT INTO Qualification(QualificationCertificationID, Code, QualifiedLevel, Description, AlternateCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@QualificationCertificationID, @Code, @QualifiedLevel, @Description, @AlternateCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// The statement sets every non-key column, not only changed ones, and targets one row by
		/// key.
		/// </summary>
		private static readonly string _updateCommandText = @"UPDATE Qualification SET QualificationCertificationID = @QualificationCertificationID, Code = @Code, QualifiedLevel = @QualifiedLevel, Description = @Description, AlternateCode = @AlternateCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE QualificationID = @QualificationID";
		private static readonly string _deleteCommandText = @"DELETE FROM Qualification WHERE QualificationID = @QualificationID";

		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, QualificationCertificationIDCol);
				AddParameter(command, CodeCol);
				AddParameter(command, QualifiedLevelCol);
				AddParameter(command, DescriptionCol);
				AddParameter(command, AlternateCodeCol);
				AddParameter(command, RowIDCol);
				AddParameter(command, RowCreatedCol);
				AddParameter(command, RowVersionCol);
				AddParameter(command, RowStatusCol);
			// Added after the SET parameters because @QualificationID appears last, in the WHERE
			// clause.
			AddParameter(command, QualificationIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// Delete needs only the key, matching the statement's single placeholder.
			AddParameter(command, QualificationIDCol);
		}

		/// <summary>
		/// A new wrapper per read. It reads the DataTable at each index access, so later additions
		/// appear in it.
		/// </summary>
		public System.Collections.Generic.IList<Qualification> Rows
		{
			get {
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<Qualification>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table)
			{
			}

			public override Qualification this[int index]
			{
				get
				{
					return new Qualification(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// Writes through the view go to NotSupported.
					NotSupported();
				}
			}
		}

		/// <summary>
		/// The parameter built from QualificationIDCol supplies both the select parameter and the
		/// WHERE clause text, and then the base Fill runs with them.
		/// </summary>
		public void FillByPk(int QualificationID)
		{
			Elledor.DataAccess.Common.Parameter param;
			param = new Elledor.DataAccess.Common.Parameter(QualificationIDCol, QualificationID);
			this.AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}
	}
}
