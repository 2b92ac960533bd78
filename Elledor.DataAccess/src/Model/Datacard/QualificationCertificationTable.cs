/*
 * Defines the QualificationCertification table's schema once and binds it to a DataTable and to
 * SQL statements. Static Column objects describe each field, and the static constructor indexes
 * them by name in ColumnsDict. Each instance copies that schema, the four command texts and eight
 * typed DataColumns into the base Table. Rows come back as QualificationCertification wrappers
 * created anew on each access, over DataRows held in the base DataTable. Insert, update and delete
 * parameters are attached in the order of the placeholders in the matching statement, and FillByPk
 * narrows the select to one key before calling the base Fill.
 */
using System;

namespace Elledor.DataAccess.Model.Datacard
{
	public class QualificationCertificationTable : Elledor.DataAccess.Common.Table
	{
		private static readonly string _model = "Datacard";
		private static readonly string _tableName = "QualificationCertification";
		private static readonly string _identityColumn = QualificationCertification.C_QUALIFICATIONCERTIFICATIONID;
		private static readonly string[] _primaryKeyColumns = { QualificationCertification.C_QUALIFICATIONCERTIFICATIONID };

		/// <summary>
		/// Each Column carries the name, a type name, the "@" parameter name and a length. Only the
		/// two string columns give a nonzero length (255 and 1).
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column QualificationCertificationIDCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_QUALIFICATIONCERTIFICATIONID, "Int32", "@" + QualificationCertification.C_QUALIFICATIONCERTIFICATIONID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column QualificationStandardIDCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_QUALIFICATIONSTANDARDID, "Int32", "@" + QualificationCertification.C_QUALIFICATIONSTANDARDID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column CertificationCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_CERTIFICATION, "String", "@" + QualificationCertification.C_CERTIFICATION, true, 255, false);
		internal static readonly Elledor.DataAccess.Common.Column LevelsCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_LEVELS, "Int32", "@" + QualificationCertification.C_LEVELS, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_ROWID, "Guid", "@" + QualificationCertification.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_ROWCREATED, "DateTime", "@" + QualificationCertification.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_ROWVERSION, "DateTime", "@" + QualificationCertification.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(QualificationCertification.C_ROWSTATUS, "String", "@" + QualificationCertification.C_ROWSTATUS, true, 1, false);

		/// <summary>
		/// Shared by every instance, since the constructor assigns this same dictionary to Columns
		/// rather than a copy.
		/// </summary>
		internal static readonly System.Collections.Generic.IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();

		/// <summary>
		/// Returns null for an unknown name because TryGetValue leaves col at its default. A null
		/// name throws from the dictionary.
		/// </summary>
		public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		/// <summary>
		/// Static field initializers run before this body, so the Column fields are already set
		/// when they are put into ColumnsDict.
		/// </summary>
		static QualificationCertificationTable()
		{
			ColumnsDict[QualificationCertification.C_QUALIFICATIONCERTIFICATIONID] = QualificationCertificationIDCol;
			ColumnsDict[QualificationCertification.C_QUALIFICATIONSTANDARDID] = QualificationStandardIDCol;
			ColumnsDict[QualificationCertification.C_CERTIFICATION] = CertificationCol;
			ColumnsDict[QualificationCertification.C_LEVELS] = LevelsCol;
			ColumnsDict[QualificationCertification.C_ROWID] = RowIDCol;
			ColumnsDict[QualificationCertification.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[QualificationCertification.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[QualificationCertification.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Values follow the order in which the constructor adds DataColumns, so
		/// (int)ColumnOrdinal.Levels is 3, the index of the Levels column. Adding a column means
		/// keeping both lists in step.
		/// </summary>
		public enum ColumnOrdinal
		{
			QualificationCertificationID,
			QualificationStandardID,
			Certification,
			Levels,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}

		public QualificationCertificationTable() : base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_QUALIFICATIONCERTIFICATIONID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_QUALIFICATIONSTANDARDID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_CERTIFICATION, typeof(string)));
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_LEVELS, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_ROWID, typeof(System.Guid)));
			// The two DateTime columns use Utc mode, so the DataTable holds their values as UTC.
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(QualificationCertification.C_ROWSTATUS, typeof(string)));
		}

		public QualificationCertification NewRow()
		{
			// DataTable.NewRow creates a row with this schema that is not yet in the table. Use
			// AddNewRow, or the base Add, to make it part of Rows.
			System.Data.DataRow row = _table.NewRow();
			QualificationCertification tRow = new QualificationCertification(this, row);
			return tRow;
		}
		public QualificationCertification AddNewRow()
		{
			QualificationCertification tRow = NewRow();
			this.Add(tRow);
			return tRow;
		}

		/// <summary>
		/// Builds a fresh wrapper on every read, so two reads of the same index give different
		/// objects over one DataRow. An out-of-range index throws from the DataRowCollection.
		/// </summary>
		public QualificationCertification this[int idx]
		{
			get {
				System.Data.DataRow row = this.DataTable.Rows[idx];
				QualificationCertification tRow = new QualificationCertification(this, row);
				return tRow;
			}
		}

		/// <summary>
		/// Selects a single row by its primary key, from the table's underlying DataTable object.
		/// </summary>
		/// <returns>null if the row was not found</returns>
		public QualificationCertification SelectByPk(int QualificationCertificationID)
		{
			QualificationCertification retRow = null;
			// Searches only rows already loaded in the DataTable, not the database. The filter
			// reads, for example, "QualificationCertificationID = '42'", and the quoted text is
			// converted to the int column type for the comparison.
			System.Data.DataRow[] rows = this.DataTable.Select(string.Format("QualificationCertificationID = '{0}'", QualificationCertificationID));
			// Zero matches and more than one match both give null.
			if (rows != null && rows.Length == 1) retRow = new QualificationCertification(this, rows[0]);
			return retRow;
		}

		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// The identity column is left out because the INSERT statement does not list it. The
			// rest follow the order of the VALUES placeholders.
			AddParameter(command, QualificationStandardIDCol);
			AddParameter(command, CertificationCol);
			AddParameter(command, LevelsCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// These column lists must stay aligned with the parameter methods and with the C_ names on
		/// the row class.
		/// </summary>
		private static readonly string _selectCommandText = @"SELECT QualificationCertificationID, QualificationStandardID, Certification, Levels, RowID, RowCreated, RowVersion, RowStatus FROM QualificationCertification";
		private static readonly string _insertCommandText = @"INSERT INTO QualificationCertification(QualificationStandardID, Certification, Levels, RowID, RowCreated, RowVersion, RowStatus) VALUES (@QualificationStandardID, @Certification, @Levels, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = @"UPDATE QualificationCertification SET QualificationStandardID = @QualificationStandardID, Certification = @Certification, Levels = @Levels, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE QualificationCertificationID = @QualificationCertificationID";
		private static readonly string _deleteCommandText = @"DELETE FROM QualificationCertification WHERE QualificationCertificationID = @QualificationCertificationID";

		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, QualificationStandardIDCol);
			AddParameter(command, CertificationCol);
			AddParameter(command, LevelsCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key is added last, matching its place in the WHERE clause after all SET
			// placeholders.
			AddParameter(command, QualificationCertificationIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, QualificationCertificationIDCol);
		}

		/// <summary>
		/// Each read returns a new read-only view that indexes the live DataTable, so rows added
		/// later appear in it.
		/// </summary>
		public System.Collections.Generic.IList<QualificationCertification> Rows
		{
			get {
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<QualificationCertification>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table)
			{
			}

			public override QualificationCertification this[int index]
			{
				get
				{
					return new QualificationCertification(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					// Assigning through the view is rejected via the base NotSupported helper.
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Loads from the database only the row whose key equals the argument. The parameter is
		/// registered on the select command, and its Clause becomes the WHERE text before the base
		/// Fill runs.
		/// </summary>
		public void FillByPk(int QualificationCertificationID)
		{
			Elledor.DataAccess.Common.Parameter param;
			param = new Elledor.DataAccess.Common.Parameter(QualificationCertificationIDCol, QualificationCertificationID);
			this.AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}
	}
}
