/*
 * Describes the TraxImage table: its columns, its SQL text and the queries that load image rows by
 * TraxID, by TraxID plus TypeCode, or by a set of TraxIDs plus TypeCode. The constructor passes
 * the shared column dictionary and command texts to the Table base class and builds the matching
 * DataTable schema. Each query method resets the table, registers its select parameters, sets
 * SelectWhereText and then calls Fill, in that order. SelectByLk and SelectByPk search only rows
 * already loaded. AddUpdate combines a database lookup, an optional insert and an Update into one
 * upsert keyed on TraxID and TypeCode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
using System.Security.Permissions;

namespace Elledor.DataAccess.Model.Incident
{
	public class TraxImageTable : Table
	{
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxImage";
		/// <summary>
		/// TraxImageID is both the identity column and the only primary key column, so the insert
		/// text leaves it out and the update and delete texts filter on it.
		/// </summary>
		private static readonly string _identityColumn = TraxImage.C_TRAXIMAGEID;
		private static readonly string[] _primaryKeyColumns = {TraxImage.C_TRAXIMAGEID };
		/// <summary>
		/// The enum lists the columns in the same order as the select list and the DataColumns
		/// added in the constructor.
		/// </summary>
		public enum ColumnNames {TraxImageID,Image,ImageFormat,TypeCode,TraxID,RowID,RowCreated,RowVersion,RowStatus}
		internal static readonly Column TraxImageIDCol			= new Column(TraxImage.C_TRAXIMAGEID, DbType.Int32.ToString(), "@" + TraxImage.C_TRAXIMAGEID, false, 0);
		internal static readonly Column ImageCol			= new Column(TraxImage.C_IMAGE, SqlDbType.Image.ToString(), "@" + TraxImage.C_IMAGE, false, 0);
		internal static readonly Column ImageFormatCol			= new Column(TraxImage.C_IMAGEFORMAT, DbType.String.ToString(), "@" + TraxImage.C_IMAGEFORMAT, true, 20);
		internal static readonly Column TypeCodeCol			= new Column(TraxImage.C_TYPECODE, DbType.String.ToString(), "@" + TraxImage.C_TYPECODE, true, 20);
		internal static readonly Column TraxIDCol			= new Column(TraxImage.C_TRAXID, DbType.Int32.ToString(), "@" + TraxImage.C_TRAXID, false, 0);
		internal static readonly Column RowIDCol			= new Column(TraxImage.C_ROWID, DbType.Guid.ToString(), "@" + TraxImage.C_ROWID, true, 0);
		internal static readonly Column RowCreatedCol			= new Column(TraxImage.C_ROWCREATED, DbType.DateTime.ToString(), "@" + TraxImage.C_ROWCREATED, true, 0);
		internal static readonly Column RowVersionCol			= new Column(TraxImage.C_ROWVERSION, DbType.DateTime.ToString(), "@" + TraxImage.C_ROWVERSION, true, 0);
		internal static readonly Column RowStatusCol			= new Column(TraxImage.C_ROWSTATUS, DbType.String.ToString(), "@" + TraxImage.C_ROWSTATUS, false, 1);
		/// <summary>
		/// This dictionary is static and shared by every instance. The static constructor fills it
		/// once, and each instance constructor hands it to base.Columns.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		/// <summary>
		/// Returns the default value instead of throwing when the name is not a key in ColumnsDict.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}
		static TraxImageTable()
		{
			ColumnsDict[TraxImage.C_TRAXIMAGEID]	 = TraxImageIDCol;
			ColumnsDict[TraxImage.C_IMAGE]	 = ImageCol;
			ColumnsDict[TraxImage.C_IMAGEFORMAT]	 = ImageFormatCol;
			ColumnsDict[TraxImage.C_TYPECODE]	 = TypeCodeCol;
			ColumnsDict[TraxImage.C_TRAXID]	 = TraxIDCol;
			ColumnsDict[TraxImage.C_ROWID]	 = RowIDCol;
			ColumnsDict[TraxImage.C_ROWCREATED]	 = RowCreatedCol;
			ColumnsDict[TraxImage.C_ROWVERSION]	 = RowVersionCol;
			ColumnsDict[TraxImage.C_ROWSTATUS]	 = RowStatusCol;
		}

		// CommandText strings that are used to build the SqlCommand objects for each action.
		private static readonly string _selectCommandText = "SELECT TraxImageID, Image, ImageFormat, TypeCode, TraxID, RowID, RowCreated, RowVersion, RowStatus FROM TraxImage";
		private static readonly string _insertCommandText = "INSERT INTO TraxImage(Image, ImageFormat, TypeCode, TraxID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Image, @ImageFormat, @TypeCode, @TraxID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Every non-identity column is written back from the row, including RowID and RowCreated,
		/// so whatever the row holds for those columns replaces the stored values.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE TraxImage SET Image = @Image, ImageFormat = @ImageFormat, TypeCode = @TypeCode, TraxID = @TraxID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxImageID = @TraxImageID";
		private static readonly string _deleteCommandText = "DELETE FROM TraxImage WHERE TraxImageID = @TraxImageID";

		/// <summary>
		/// Fills the table using the rows indicated by a key.  
		/// </summary>
		public void FillByTraxID(int traxID)
		{
			// Clear runs first, then the new parameter and WHERE text are set, and only then does
			// Fill query with them.
			this.Clear();
			Parameter parameter = new Parameter(TraxIDCol, traxID);
			AddSelectParameter(parameter);
			SelectWhereText = string.Format(" WHERE {0}", parameter.Clause);
			Fill();
		}
		
		/// <summary>
		/// Fills the table using the rows indicated by a key.  
		/// </summary>
		public TraxImage FillByLk(int traxID, string typeCode)
		{
			this.Clear();
			Parameter parameter0 = new Parameter(TraxIDCol, traxID);
			this.AddSelectParameter(parameter0);
			Parameter parameter1 = new Parameter(TypeCodeCol, typeCode);
			this.AddSelectParameter(parameter1);
			SelectWhereText = " WHERE " + parameter0.Clause + " AND " + parameter1.Clause;
			Fill();
			// Returns only the first loaded row. If several rows share this TraxID and TypeCode,
			// the others stay in the table but are not returned. If none match, it returns null.
			return DataTable.Rows.Count > 0 ? this[0] : null;
		}

		/// <summary>
		/// Fills the table using an array of keys and a TypeCode.
		/// </summary>
		public void FillByLk(int[] TraxIDs, string typeCode)
		{
			this.Clear();
			// With an empty array, the table is cleared and no query runs, so it stays empty.
			if (TraxIDs.Length > 0)
			{
				// The TraxID criterion is built as text by DataUtility, and only typeCode goes
				// through AddSelectParameter.
				string pkRowCritere = DataUtility.ArrayToSQLInString<int>(TraxImage.C_TRAXID, TraxIDs);
				// If the criterion comes back null or empty, Fill is skipped and the table stays
				// cleared.
				if (!string.IsNullOrEmpty(pkRowCritere))
				{
					Parameter typeCodeParameter = new Parameter(TypeCodeCol, typeCode);
					AddSelectParameter(typeCodeParameter);
					SelectWhereText = string.Format(" WHERE {0} AND {1}", pkRowCritere, typeCodeParameter.Clause);
					Fill();
				}
			}
		}
		
		/// <summary>
		/// Selects a row from the table using the rows indicated by a key.  
		/// </summary>
		public TraxImage SelectByLk(int traxID, string typeCode)
		{
			TraxImage row = null;
			// Searches the rows already loaded and does not touch the database. For example,
			// typeCode "PH" and traxID 12 give the filter "TypeCode = 'PH' AND TraxID = 12 ".
			DataRow[] rows = this.DataTable.Select(String.Format("{0} = '{1}' AND {2} = {3} ", TraxImage.C_TYPECODE, typeCode, TraxImage.C_TRAXID, traxID ));
			// Zero matches or more than one match both give null.
			if (rows != null && rows.Length == 1)
				row = new TraxImage(this, rows[0]);
			return row;
		}

		/// <summary>
		/// Adds or updates an image using TraxID/TypeCode as the primary key.
		/// </summary>
		/// <returns>The added or updated TraxImage row.</returns>
		public TraxImage AddUpdate(int traxID, string typeCode, string imageFormat, byte[] image)
		{
			// The existing row is looked up in the database through FillByLk, not with the
			// in-memory SelectByLk, so this table is reset and reloaded before any change is made.
			TraxImage row = FillByLk(traxID, typeCode);
	
			// A null or empty image writes nothing. The method then returns the existing row, or
			// null if none was found.
			if (image != null && image.Length > 0) {
				if (row == null)
				{
					// A new row gets only its TraxID and TypeCode here. TraxImageID is left for
					// the identity column to supply on insert.
					row = this.AddNewRow();
					row.TraxID = traxID;
					row.TypeCode = typeCode;
				}
	
				row.ImageFormat = imageFormat;
				row.Image = image;
				// Update persists either the insert or the change to ImageFormat and Image.
				this.Update();
			}
	
			return row;
		}


		public TraxImageTable()
			: base(_model, _tableName)
		{
			base.IdentityColumn = _identityColumn;
			base.PrimaryKeyColumns = _primaryKeyColumns;
			base.Columns = ColumnsDict;
			base.SelectCommandText = _selectCommandText;
			base.InsertCommandText = _insertCommandText;
			base.UpdateCommandText = _updateCommandText;
			base.DeleteCommandText = _deleteCommandText;
			// DataTable columns
			_table.Columns.Add(new DataColumn(TraxImage.C_TRAXIMAGEID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxImage.C_IMAGE, typeof(System.Byte[]) ));
			_table.Columns.Add(new DataColumn(TraxImage.C_IMAGEFORMAT, typeof(System.String) ));
			_table.Columns.Add(new DataColumn(TraxImage.C_TYPECODE, typeof(System.String) ));
			_table.Columns.Add(new DataColumn(TraxImage.C_TRAXID, typeof(System.Int32) ));
			_table.Columns.Add(new DataColumn(TraxImage.C_ROWID, typeof(System.Guid) ));
			DataColumn col0 = new DataColumn(TraxImage.C_ROWCREATED, typeof(DateTime));
			// RowCreated and RowVersion are held in UTC mode.
			col0.DateTimeMode = DataSetDateTime.Utc;
			_table.Columns.Add(col0);
			DataColumn col1 = new DataColumn(TraxImage.C_ROWVERSION, typeof(DateTime));
			col1.DateTimeMode = DataSetDateTime.Utc;
			_table.Columns.Add(col1);
			_table.Columns.Add(new DataColumn(TraxImage.C_ROWSTATUS, typeof(System.String) ));
		}
		/// <summary>
		/// The DataRow comes from _table but is not added to it. AddNewRow adds it through the base
		/// Add.
		/// </summary>
		public TraxImage NewRow()
		{
			DataRow row = _table.NewRow();
			return new TraxImage(this, row);
		}

		public TraxImage AddNewRow()
		{
			TraxImage newRow = NewRow();
			Add(newRow);
			return newRow;
		}

		/// <summary>
		/// Each access wraps the DataRow in a new TraxImage object. An index out of range throws
		/// from the DataTable's row collection.
		/// </summary>
		public TraxImage this[int idx]
		{
			get
			{	
				DataRow row = this.DataTable.Rows[idx];
				TraxImage typedRow = new TraxImage(this, row);
				return typedRow;
			}
		}

		/// <summary>
		/// Gets an existing TraxImage row using the Primary Key value.
		/// </summary>
		public TraxImage SelectByPk(
			int TraxImageID)
		{
			TraxImage row = null;
			// The key is formatted as a quoted literal, for example "TraxImageID = '42'", and
			// compared against the Int32 column. Only an exact single match is returned, otherwise
			// null.
			DataRow[] rows = this.DataTable.Select(String.Format("TraxImageID = '{0}'", TraxImageID));
			if (rows != null && rows.Length == 1)
				row = new TraxImage(this, rows[0]);
			return row;
		}

		/// <summary>
		/// The parameters follow the order of the VALUES list in the insert text, with the identity
		/// column left out.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ImageCol);
			AddParameter(command, ImageFormatCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// TraxImageID is added last because it feeds the WHERE clause instead of the SET list.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ImageCol);
			AddParameter(command, ImageFormatCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, TraxImageIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, TraxImageIDCol);
		}

		/// <summary>
		/// Each read creates a new read-only wrapper over the current DataTable rows.
		/// </summary>
		public IList<TraxImage> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		/// <summary>
		/// Unlike FillByTraxID, this method does not call Clear before adding its parameter and
		/// WHERE text.
		/// </summary>
		public void FillByPk(
			int TraxImageID)
		{
			Parameter parameter = new Parameter(TraxImageIDCol, TraxImageID);
			AddSelectParameter(parameter);
			SelectWhereText = " WHERE " + parameter.Clause;
			this.Fill();
		}

		/// <summary>
		/// The indexer builds a new TraxImage for each read, and the setter always calls
		/// NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxImage>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) {}
			
			public override TraxImage this[int index]
			{
				get { return new TraxImage(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	} // End of TraxImageTable class

} // End of namespace
