/*
 * Maps the QualificationDefinition and Qualification database tables onto in-memory DataTables
 * through the shared Table base class. Each class has a static constructor that builds its Column
 * descriptors, a name-to-column dictionary and fixed SELECT, INSERT, UPDATE and DELETE text once
 * per type. Each instance constructor hands these to base properties and adds matching DataColumns
 * to _table. The FillBy methods clear the table, set SelectWhereText (sometimes with select
 * parameters) and call Fill. Rows are read back through wrappers built fresh around each DataRow,
 * and the Add*Parameters overrides supply the named placeholders used in the command text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Incident
{
/// <summary>
/// Typed table for QualificationDefinition rows: it holds the loaded rows in the base _table and
/// exposes them as QualificationDefinition objects bound to this table.
/// </summary>
public class QualificationDefinitionTable : global::Elledor.DataAccess.Common.Table
{
	/// <summary>
	/// Set once in the static constructor and copied into the base class by the instance
	/// constructor, so every instance shares the same model, table name and key columns.
	/// </summary>
	private static readonly string _model;
	private static readonly string _tableName;
	private static readonly string _identityColumn;
	private static readonly string[] _primaryKeyColumns;
	
	#region Columns collection
	/// <summary>
	/// One descriptor per database column; each is also registered in ColumnsDict under its
	/// column-name constant, and the same objects feed the select, insert, update and delete
	/// parameters.
	/// </summary>
	internal static readonly global::Elledor.DataAccess.Common.Column QualificationDefinitionIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RecordTypeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column ResourceKindCol;
	internal static readonly global::Elledor.DataAccess.Common.Column ResourceTypeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column DefiningOrganizationIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column CodeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column DescriptionCol;
	internal static readonly global::Elledor.DataAccess.Common.Column EvaluationIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowCreatedCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowVersionCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowStatusCol;
	internal static readonly global::Elledor.DataAccess.Common.Column LockedCol;
	
	/// <summary>
	/// Lookup from column name to descriptor, filled by the static constructor and used both by
	/// GetColumn and as the Columns collection of every instance.
	/// </summary>
	internal static readonly IDictionary<string, global::Elledor.DataAccess.Common.Column> ColumnsDict;
	#endregion

	#region SQL Commands
	/// <summary>
	/// Fixed statements; the select text carries no WHERE clause, and the FillBy methods supply the
	/// filter separately through SelectWhereText.
	/// </summary>
	private static readonly string _selectCommandText;
	
	private static readonly string _insertCommandText;	
	
	private static readonly string _updateCommandText;	
	
	private static readonly string _deleteCommandText;	
	
	#endregion

	#region Methods

    /// <summary>
    /// Values match the order in which the constructor adds DataColumns, so for example
    /// (int)ColumnOrdinal.Code is 5 and indexes the Code column of a loaded DataRow.
    /// </summary>
    public enum ColumnOrdinal
    {
	     QualificationDefinitionID = 0
	    ,RecordType = 1
	    ,ResourceKind = 2
	    ,ResourceType = 3
	    ,DefiningOrganizationID = 4
	    ,Code = 5
	    ,Description = 6
	    ,EvaluationID = 7
	    ,RowID = 8
	    ,RowCreated = 9
	    ,RowVersion = 10
	    ,RowStatus = 11
	    ,Locked = 12

    }
    #region custom methods
    /// <summary>
    /// Loads the rows whose identity is in the given list; Clear runs first so the table never
    /// mixes rows from an earlier fill with this one.
    /// </summary>
    public void FillByPk(int[] QualificationDefinitionIDs)
    {
        Clear();
        
        var strSQL = DataUtility.ArrayToSQLInString<int>(QualificationDefinition.C_QUALIFICATIONDEFINITIONID, QualificationDefinitionIDs);
        
        // When the helper yields no IN text, Fill is skipped and the table stays empty rather than
        // being loaded without a filter.
        if (!string.IsNullOrEmpty(strSQL))
        {
            this.SelectWhereText = string.Format(" WHERE {0}", strSQL);
            this.Fill();
        }
    }
    
    /// <summary>
    /// Loads rows by their RowID Guid; a null sequence just leaves the table cleared.
    /// </summary>
    public void FillByRowID(IEnumerable<Guid> qualificationIDs)
    {
        Clear();
        
        if (qualificationIDs != null)
        {
            var idList = new List<string>();
            
            // Guid.ToString() uses the default hyphenated 32-digit hex form, so the IN list holds
            // Guid text rather than binary values.
            foreach(Guid g in qualificationIDs)
                idList.Add(g.ToString());
            
            var whereText = DataUtility.ArrayToSQLInString<string>(QualificationDefinition.C_ROWID, idList.ToArray());
            // Fill runs only with an IN clause, so a null or empty id list leaves the table
            // cleared instead of loading every row.
            if (!string.IsNullOrEmpty(whereText))
            {
                this.SelectWhereText = string.Format(" WHERE {0}", whereText);
                Fill();
            }
        }
    }
    
    /// <summary>
    /// Loads rows whose Code is in the given set, optionally limited to one defining organization.
    /// </summary>
    public void FillByCode(int OrgTraxID, IEnumerable<string> QualificationCodes)
    {
        Clear();
        
        var codeList = DataUtility.ItemsToSQLInString<string>(QualificationDefinition.C_CODE, (IEnumerable<string>)QualificationCodes);
        
        if (!string.IsNullOrEmpty(codeList))
        {
            // Only a positive OrgTraxID adds the organization filter; 0 or a negative value
            // returns matching codes from every organization.
            if (OrgTraxID > 0)
            {
                // Columns is the ColumnsDict assigned in the constructor, so this finds the same
                // descriptor as DefiningOrganizationIDCol; the parameter's Clause is combined with
                // the IN list using AND.
                var param = new Parameter(Columns[QualificationDefinition.C_DEFININGORGANIZATIONID], OrgTraxID);
                AddSelectParameter(param);
                
                this.SelectWhereText = string.Format(" WHERE {0} AND {1}", codeList, param.Clause);
            }
            else
                this.SelectWhereText = string.Format(" WHERE {0}", codeList);
            
            Fill();
        }
    }
    
   	/// <summary>
   	/// Unlike the list-based loaders, this always calls Fill, because the single parameter always
   	/// produces a WHERE clause.
   	/// </summary>
   	public void FillByOrganizationID(int orgTraxID)
    {
        Clear();
        
        var param = new Parameter(DefiningOrganizationIDCol, orgTraxID);
        AddSelectParameter(param);
        this.SelectWhereText = string.Format(" WHERE {0}", param.Clause);
    	Fill();
    }

    public void FillByCode(string code)
    {
        Clear();
        
		// The parameter is built from the column name with an explicit String type and the name
		// "@Code", rather than from CodeCol.
		var param = new Parameter(QualificationDefinition.C_CODE, Parameter.DataType.String, code, "@Code");
		AddSelectParameter(param);
        this.SelectWhereText = string.Format(" WHERE {0}", param.Clause);
    	Fill();
    }
    
    /// <summary>
    /// Unlike the list overload, this applies the organization filter for any OrgTraxID, including
    /// 0, so both conditions must match.
    /// </summary>
    public void FillByCode(int OrgTraxID, string code)
    {
        Clear();
        
        var param = new Parameter(QualificationDefinition.C_CODE, Parameter.DataType.String, code, "@Code");
		AddSelectParameter(param);
        var orgParam = new Parameter(Columns[QualificationDefinition.C_DEFININGORGANIZATIONID], OrgTraxID);
        AddSelectParameter(orgParam);
        
        this.SelectWhereText = string.Format(" WHERE {0} AND {1}", param.Clause, orgParam.Clause);
    	Fill();
    }
    #endregion
    
    #endregion
    #region Init Readonly/Static Members

	/// <summary>
	/// Runs once before the type is first used; every Column field must be created before the
	/// dictionary is populated, or the dictionary entries would be null.
	/// </summary>
	static QualificationDefinitionTable()
	{
		_model = "Incident";
		_tableName = "QualificationDefinition";
		_identityColumn = QualificationDefinition.C_QUALIFICATIONDEFINITIONID;
		_primaryKeyColumns = new string[] { QualificationDefinition.C_QUALIFICATIONDEFINITIONID };

		// The numeric argument is non-zero only for the String columns (10 for Code, 100 for
		// Description, 1 for RowStatus); all other columns pass 0.
		QualificationDefinitionIDCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_QUALIFICATIONDEFINITIONID, "Int32", "@" + QualificationDefinition.C_QUALIFICATIONDEFINITIONID, false, 0, false);
		RecordTypeCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_RECORDTYPE, "Int32", "@" + QualificationDefinition.C_RECORDTYPE, false, 0, false);
		ResourceKindCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_RESOURCEKIND, "Int32", "@" + QualificationDefinition.C_RESOURCEKIND, false, 0, false);
		ResourceTypeCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_RESOURCETYPE, "Int32", "@" + QualificationDefinition.C_RESOURCETYPE, true, 0, false);
		DefiningOrganizationIDCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_DEFININGORGANIZATIONID, "Int32", "@" + QualificationDefinition.C_DEFININGORGANIZATIONID, false, 0, false);
		CodeCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_CODE, "String", "@" + QualificationDefinition.C_CODE, false, 10, false);
		DescriptionCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_DESCRIPTION, "String", "@" + QualificationDefinition.C_DESCRIPTION, true, 100, false);
		EvaluationIDCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_EVALUATIONID, "Int32", "@" + QualificationDefinition.C_EVALUATIONID, true, 0, false);
		RowIDCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_ROWID, "Guid", "@" + QualificationDefinition.C_ROWID, true, 0, false);
		RowCreatedCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_ROWCREATED, "DateTime", "@" + QualificationDefinition.C_ROWCREATED, true, 0, false);
		RowVersionCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_ROWVERSION, "DateTime", "@" + QualificationDefinition.C_ROWVERSION, true, 0, false);
		RowStatusCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_ROWSTATUS, "String", "@" + QualificationDefinition.C_ROWSTATUS, false, 1, false);
		LockedCol = new global::Elledor.DataAccess.Common.Column(QualificationDefinition.C_LOCKED, "Boolean", "@" + QualificationDefinition.C_LOCKED, false, 0, false);
				
		// The dictionary is created here and filled only after all descriptors exist, so GetColumn
		// returns the finished descriptors.
		ColumnsDict = new Dictionary<String, global::Elledor.DataAccess.Common.Column>();
		_selectCommandText = "SELECT QualificationDefinitionID, RecordType, ResourceKind, ResourceType, DefiningOrganizationID, Code, Description, EvaluationID, RowID, RowCreated, RowVersion, RowStatus, Locked FROM QualificationDefinition";
		// The identity column is left out of the insert, so the database assigns
		// QualificationDefinitionID.
		_insertCommandText = "INSERT INTO QualificationDefinition(RecordType, ResourceKind, ResourceType, DefiningOrganizationID, Code, Description, EvaluationID, RowID, RowCreated, RowVersion, RowStatus, Locked) VALUES (@RecordType, @ResourceKind, @ResourceType, @DefiningOrganizationID, @Code, @Description, @EvaluationID, @RowID, @RowCreated, @RowVersion, @RowStatus, @Locked)";
		// Every non-key column is written, and the row is found by its identity value, so the
		// identity must be present in the row being updated.
		_updateCommandText = "UPDATE QualificationDefinition SET RecordType = @RecordType, ResourceKind = @ResourceKind, ResourceType = @ResourceType, DefiningOrganizationID = @DefiningOrganizationID, Code = @Code, Description = @Description, EvaluationID = @EvaluationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, Locked = @Locked WHERE QualificationDefinitionID = @QualificationDefinitionID";
		_deleteCommandText = "DELETE FROM QualificationDefinition WHERE QualificationDefinitionID = @QualificationDefinitionID";
		
		ColumnsDict[QualificationDefinition.C_QUALIFICATIONDEFINITIONID] = QualificationDefinitionIDCol;
		ColumnsDict[QualificationDefinition.C_RECORDTYPE] = RecordTypeCol;
		ColumnsDict[QualificationDefinition.C_RESOURCEKIND] = ResourceKindCol;
		ColumnsDict[QualificationDefinition.C_RESOURCETYPE] = ResourceTypeCol;
		ColumnsDict[QualificationDefinition.C_DEFININGORGANIZATIONID] = DefiningOrganizationIDCol;
		ColumnsDict[QualificationDefinition.C_CODE] = CodeCol;
		ColumnsDict[QualificationDefinition.C_DESCRIPTION] = DescriptionCol;
		ColumnsDict[QualificationDefinition.C_EVALUATIONID] = EvaluationIDCol;
		ColumnsDict[QualificationDefinition.C_ROWID] = RowIDCol;
		ColumnsDict[QualificationDefinition.C_ROWCREATED] = RowCreatedCol;
		ColumnsDict[QualificationDefinition.C_ROWVERSION] = RowVersionCol;
		ColumnsDict[QualificationDefinition.C_ROWSTATUS] = RowStatusCol;
		ColumnsDict[QualificationDefinition.C_LOCKED] = LockedCol;
	}
	
	/// <summary>
	/// Returns null for a name that is not registered, because TryGetValue leaves the out value at
	/// its default; a null name makes the dictionary throw ArgumentNullException.
	/// </summary>
	public static global::Elledor.DataAccess.Common.Column GetColumn(string name)
	{
		global::Elledor.DataAccess.Common.Column col;
		ColumnsDict.TryGetValue(name, out col);
		return col;
	}
	

	#endregion

	#region Constructor

	/// <summary>
	/// Hands the shared static configuration to the base class, then gives _table one DataColumn
	/// per database column.
	/// </summary>
	public QualificationDefinitionTable() : 
		base(_model, _tableName)
	{
		// Identity column
		IdentityColumn = _identityColumn;

		// Primary Key columns
		PrimaryKeyColumns = _primaryKeyColumns;
		
		// Columns
		Columns = ColumnsDict;

		// Update SQL
		SelectCommandText = _selectCommandText;
		InsertCommandText = _insertCommandText;
		UpdateCommandText = _updateCommandText;
		DeleteCommandText = _deleteCommandText;
		
		// The order here matches the select list and ColumnOrdinal, so ordinal access and the
		// column names agree.
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_QUALIFICATIONDEFINITIONID, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_RECORDTYPE, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_RESOURCEKIND, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_RESOURCETYPE, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_DEFININGORGANIZATIONID, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_CODE, typeof(String)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_DESCRIPTION, typeof(String)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_EVALUATIONID, typeof(Int32)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_ROWID, typeof(Guid)));
		// The two timestamp columns use DataSetDateTime.Utc, so the DataTable holds these values
		// as UTC DateTime values.
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_ROWSTATUS, typeof(String)));
		_table.Columns.Add(new DataColumn(QualificationDefinition.C_LOCKED, typeof(Boolean)));
	}
	#endregion
	

	#region Public Properties


	#endregion
	
	#region CRUD Helper Methods

	/// <summary>
	/// Creates a new row that can be added to the table
	/// </summary>
	public QualificationDefinition NewRow()
	{
		// The DataRow is created with this table's schema but is not attached to it; AddNewRow or
		// Add is needed before the row takes part in an Update.
		var row = _table.NewRow();
        var obj = new QualificationDefinition(this, row);
        return obj;
	}
	
	/// <summary>
	/// Creates a new row and adds it to the table
	/// </summary>
	public QualificationDefinition AddNewRow()
	{
		var obj = NewRow();
        // NewRow must come first so the wrapper already refers to this table when it is added.
        Add(obj);
        return obj;
	}

    /// <summary>
    /// Each access builds a new wrapper around the same DataRow, so two reads of the same index are
    /// different objects; compare them by key, not by reference.
    /// </summary>
    public QualificationDefinition this[int idx]
	{
		get
		{
            var row = this.DataTable.Rows[idx];
            var obj = new QualificationDefinition(this, row);
			return obj;
		}
	}

	public QualificationDefinition SelectByPk(int QualificationDefinitionID)
	{
        QualificationDefinition obj = null;
        // Searches only the rows already loaded, not the database; for ID 42 the filter is
        // "QualificationDefinitionID = '42'". It returns null when no loaded row matches and also
        // when more than one does.
        var rows = DataTable.Select(string.Format("QualificationDefinitionID = '{0}'", QualificationDefinitionID));
        if (rows != null && rows.Length == 1)
            obj = new QualificationDefinition(this, rows[0]);
        return obj;
	}
	#endregion

	#region IDbCommands Members

	/// <summary>
	/// Add the column data to the insert command
	/// </summary>
	/// <param name="command"></param>
	/// <param name="conn"></param>
	protected override void AddInsertParameters(DbCommand command, DbConnection conn)
	{
		// The order follows the insert text; the identity column is left out because the database
		// assigns it.
		AddParameter(command, RecordTypeCol);
		AddParameter(command, ResourceKindCol);
		AddParameter(command, ResourceTypeCol);
		AddParameter(command, DefiningOrganizationIDCol);
		AddParameter(command, CodeCol);
		AddParameter(command, DescriptionCol);
		AddParameter(command, EvaluationIDCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
		AddParameter(command, LockedCol);
	}

	/// <summary>
	/// Add the column data to the update command
	/// </summary>
	/// <param name="command"></param>
	/// <param name="conn"></param>
	protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
	{
		AddParameter(command, RecordTypeCol);
		AddParameter(command, ResourceKindCol);
		AddParameter(command, ResourceTypeCol);
		AddParameter(command, DefiningOrganizationIDCol);
		AddParameter(command, CodeCol);
		AddParameter(command, DescriptionCol);
		AddParameter(command, EvaluationIDCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
		AddParameter(command, LockedCol);
		// The identity parameter feeds the WHERE clause of the update text, so it must stay in
		// this list even though that column is never set.
		AddParameter(command, QualificationDefinitionIDCol);
	}
    
    /// <summary>
    /// Add the key columns to the delete command
    /// </summary>
    /// <param name="command"></param>
    /// <param name="conn"></param>
	protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
	{
		// Only the identity is needed, because the delete text filters on
		// QualificationDefinitionID alone.
		AddParameter(command, QualificationDefinitionIDCol);
	}
	#endregion
	
	/// <summary>
	/// Returns a new read-only view on each call; the view reads straight from DataTable.Rows, so
	/// it reflects rows added or removed after it was obtained.
	/// </summary>
	public IList<QualificationDefinition> Rows
    {
        get
        {
            return new TypedReadOnlyTableWrapper(this);
        }
    }
	
	
	/// <summary>
	/// Builds a new QualificationDefinition around the DataRow at the requested position on each
	/// read.
	/// </summary>
	private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationDefinition>
    {
        public TypedReadOnlyTableWrapper(Table table)
            : base(table)
        { }

        public override QualificationDefinition this[int index]
        {
            get { return new QualificationDefinition(Table, Table.DataTable.Rows[index]); }
            // Replacing a row through the list is rejected; change rows through the returned
            // objects or through AddNewRow instead.
            set { NotSupported(); }
        }
    }
	/// <summary>
	/// Loads one row by its identity using a typed parameter; unlike the other Fill methods, it
	/// does not call Clear first.
	/// </summary>
	public void FillByPk(int QualificationDefinitionID)
    {
        var param = new Parameter(QualificationDefinitionIDCol, QualificationDefinitionID);
        AddSelectParameter(param);
        this.SelectWhereText = " WHERE " + param.Clause;
        Fill();
    }
	
}


/// <summary>
/// Typed table for Qualification rows, with the same layout as QualificationDefinitionTable, plus
/// code-based insert-or-update and delete helpers that write straight back to the database.
/// </summary>
public class QualificationTable : global::Elledor.DataAccess.Common.Table
{
	private static readonly string _model;
	private static readonly string _tableName;
	private static readonly string _identityColumn;
	private static readonly string[] _primaryKeyColumns;
	
	#region Columns collection
	/// <summary>
	/// Descriptors for the eleven Qualification columns, also registered in ColumnsDict under their
	/// column-name constants.
	/// </summary>
	internal static readonly global::Elledor.DataAccess.Common.Column QualificationIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column CodeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column DescriptionCol;
	internal static readonly global::Elledor.DataAccess.Common.Column CategoryCol;
	internal static readonly global::Elledor.DataAccess.Common.Column KindCol;
	internal static readonly global::Elledor.DataAccess.Common.Column TypeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column SourceCodeCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowIDCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowCreatedCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowVersionCol;
	internal static readonly global::Elledor.DataAccess.Common.Column RowStatusCol;
	
	internal static readonly IDictionary<string, global::Elledor.DataAccess.Common.Column> ColumnsDict;
	#endregion

	#region SQL Commands
	private static readonly string _selectCommandText;
	
	private static readonly string _insertCommandText;	
	
	private static readonly string _updateCommandText;	
	
	private static readonly string _deleteCommandText;	
	
	#endregion

	#region Methods

    /// <summary>
    /// Values match the order of the DataColumns added by the constructor, for example
    /// (int)ColumnOrdinal.SourceCode is 6.
    /// </summary>
    public enum ColumnOrdinal
    {
	     QualificationID = 0
	    ,Code = 1
	    ,Description = 2
	    ,Category = 3
	    ,Kind = 4
	    ,Type = 5
	    ,SourceCode = 6
	    ,RowID = 7
	    ,RowCreated = 8
	    ,RowVersion = 9
	    ,RowStatus = 10

    }
    #region custom methods 
    /// <summary>
    /// Inserts or updates the Qualification with the given code and saves it at once with Update.
    /// For example, with no row for code "A1" the first call inserts one with the given SourceCode;
    /// a second call for "A1" updates that row's Description, Category, Kind and Type but leaves
    /// its SourceCode unchanged.
    /// </summary>
    public Qualification AddUpdate(string code, string description, string category, string kind, string type, string sourceCode)
    {
        Qualification row = null;

        Clear();
        // FillByCode also clears the table, so only rows with this exact code are loaded before
        // the decision below.
        FillByCode(code);

        // No match means a new row; otherwise the first loaded row is reused, and any other rows
        // that share the code are left untouched.
        if (this.DataTable.Rows.Count == 0)
        {
            row = AddNewRow();
            // SourceCode is written only when the row is created, so later calls cannot change it.
            row.SourceCode = sourceCode;
        }
        else
            row = this[0];
            
        row.Code = code;
        row.Description = description;
        row.Category = category;
        row.Kind = kind;
        row.Type = type;

        // Saves the inserted or changed row; the returned wrapper still refers to that row after
        // the save.
        Update();
             
        return row;
    }
    
    /// <summary>
    /// Deletes the first row whose Code equals code and returns true; returns false and writes
    /// nothing when no row matches.
    /// </summary>
    public bool Delete(string code)
    {
        var retVal = false;

        Clear();
        FillByCode(code);
        
        if (this._table.Rows.Count > 0)
        {
            // DataRow.Delete only marks the row as deleted; the following Update sends the DELETE,
            // and further rows with the same code stay in place.
            this._table.Rows[0].Delete();
            Update();
            retVal = true;
        }
         
        return retVal;
    }
    /// <summary>
    /// Loads rows with exactly this code, using the CodeCol descriptor to build the parameter.
    /// </summary>
    public void FillByCode(string code)
    {
        Clear();
		var param = new Parameter(CodeCol, code);
		AddSelectParameter(param);
        this.SelectWhereText = " WHERE " + param.Clause;
    	Fill();
    }
    
    /// <summary>
    /// Loads rows whose Code is in the list; a null list throws at ToArray.
    /// </summary>
    public void FillByCode(List<string> code)
    {
        Clear();
        
        var strSQL = DataUtility.ArrayToSQLInString<string>(QualificationTable.CodeCol.Name, code.ToArray());
        
        // When the helper yields no IN text, Fill is skipped and the table stays empty rather than
        // being loaded without a filter.
        if (!string.IsNullOrEmpty(strSQL))
        {
            this.SelectWhereText = " WHERE " + strSQL;
            this.Fill();
        }
    }

    #endregion
    #endregion
    #region Init Readonly/Static Members

	/// <summary>
	/// Runs once before first use and builds the descriptors before registering them, in the same
	/// order as the select list.
	/// </summary>
	static QualificationTable()
	{
		_model = "Incident";
		_tableName = "Qualification";
		// QualificationID is both the identity column and the only primary-key column.
		_identityColumn = Qualification.C_QUALIFICATIONID;
		_primaryKeyColumns = new string[] { Qualification.C_QUALIFICATIONID };

		QualificationIDCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_QUALIFICATIONID, "Int32", "@" + Qualification.C_QUALIFICATIONID, false, 0, false);
		CodeCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_CODE, "String", "@" + Qualification.C_CODE, true, 10, false);
		DescriptionCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_DESCRIPTION, "String", "@" + Qualification.C_DESCRIPTION, true, 50, false);
		CategoryCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_CATEGORY, "String", "@" + Qualification.C_CATEGORY, true, 1, false);
		KindCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_KIND, "String", "@" + Qualification.C_KIND, true, 1, false);
		TypeCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_TYPE, "String", "@" + Qualification.C_TYPE, true, 10, false);
		SourceCodeCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_SOURCECODE, "String", "@" + Qualification.C_SOURCECODE, true, 10, false);
		RowIDCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_ROWID, "Guid", "@" + Qualification.C_ROWID, false, 0, false);
		RowCreatedCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_ROWCREATED, "DateTime", "@" + Qualification.C_ROWCREATED, false, 0, false);
		RowVersionCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_ROWVERSION, "DateTime", "@" + Qualification.C_ROWVERSION, false, 0, false);
		RowStatusCol = new global::Elledor.DataAccess.Common.Column(Qualification.C_ROWSTATUS, "String", "@" + Qualification.C_ROWSTATUS, false, 1, false);
				
		ColumnsDict = new Dictionary<String, global::Elledor.DataAccess.Common.Column>();
		_selectCommandText = "SELECT QualificationID, Code, Description, Category, Kind, Type, SourceCode, RowID, RowCreated, RowVersion, RowStatus FROM Qualification";
		// The identity is omitted, so the database assigns QualificationID on insert.
		_insertCommandText = "INSERT INTO Qualification(Code, Description, Category, Kind, Type, SourceCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Code, @Description, @Category, @Kind, @Type, @SourceCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		// All ten non-key columns are rewritten, and the row is found by QualificationID.
		_updateCommandText = "UPDATE Qualification SET Code = @Code, Description = @Description, Category = @Category, Kind = @Kind, Type = @Type, SourceCode = @SourceCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE QualificationID = @QualificationID";
		_deleteCommandText = "DELETE FROM Qualification WHERE QualificationID = @QualificationID";
		
		ColumnsDict[Qualification.C_QUALIFICATIONID] = QualificationIDCol;
		ColumnsDict[Qualification.C_CODE] = CodeCol;
		ColumnsDict[Qualification.C_DESCRIPTION] = DescriptionCol;
		ColumnsDict[Qualification.C_CATEGORY] = CategoryCol;
		ColumnsDict[Qualification.C_KIND] = KindCol;
		ColumnsDict[Qualification.C_TYPE] = TypeCol;
		ColumnsDict[Qualification.C_SOURCECODE] = SourceCodeCol;
		ColumnsDict[Qualification.C_ROWID] = RowIDCol;
		ColumnsDict[Qualification.C_ROWCREATED] = RowCreatedCol;
		ColumnsDict[Qualification.C_ROWVERSION] = RowVersionCol;
		ColumnsDict[Qualification.C_ROWSTATUS] = RowStatusCol;
	}
	
	/// <summary>
	/// Returns null for an unregistered name; lookups are case-sensitive because the dictionary
	/// uses the default string comparer.
	/// </summary>
	public static global::Elledor.DataAccess.Common.Column GetColumn(string name)
	{
		global::Elledor.DataAccess.Common.Column col;
		ColumnsDict.TryGetValue(name, out col);
		return col;
	}
	

	#endregion

	#region Constructor

	/// <summary>
	/// Copies the static configuration into the base class and adds one DataColumn per database
	/// column to _table.
	/// </summary>
	public QualificationTable() : 
		base(_model, _tableName)
	{
		// Identity column
		IdentityColumn = _identityColumn;

		// Primary Key columns
		PrimaryKeyColumns = _primaryKeyColumns;
		
		// Columns
		Columns = ColumnsDict;

		// Update SQL
		SelectCommandText = _selectCommandText;
		InsertCommandText = _insertCommandText;
		UpdateCommandText = _updateCommandText;
		DeleteCommandText = _deleteCommandText;
		
		// The order matches ColumnOrdinal and the select list; the two timestamps below are kept
		// in UTC mode.
		_table.Columns.Add(new DataColumn(Qualification.C_QUALIFICATIONID, typeof(Int32)));
		_table.Columns.Add(new DataColumn(Qualification.C_CODE, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_DESCRIPTION, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_CATEGORY, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_KIND, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_TYPE, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_SOURCECODE, typeof(String)));
		_table.Columns.Add(new DataColumn(Qualification.C_ROWID, typeof(Guid)));
		_table.Columns.Add(new DataColumn(Qualification.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
		_table.Columns.Add(new DataColumn(Qualification.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
		_table.Columns.Add(new DataColumn(Qualification.C_ROWSTATUS, typeof(String)));
	}
	#endregion
	

	#region Public Properties


	#endregion
	
	#region CRUD Helper Methods

	/// <summary>
	/// Creates a new row that can be added to the table
	/// </summary>
	public Qualification NewRow()
	{
		// Creates a row with this table's schema that is not yet part of the table; use AddNewRow
		// to add it.
		var row = _table.NewRow();
        var obj = new Qualification(this, row);
        return obj;
	}
	
	/// <summary>
	/// Creates a new row and adds it to the table
	/// </summary>
	public Qualification AddNewRow()
	{
		var obj = NewRow();
        Add(obj);
        return obj;
	}

    public Qualification this[int idx]
	{
		get
		{
            var row = this.DataTable.Rows[idx];
            var obj = new Qualification(this, row);
			return obj;
		}
	}

	/// <summary>
	/// Searches only the rows already loaded; for ID 7 the filter is "QualificationID = '7'". It
	/// returns null when no row matches and also when more than one does.
	/// </summary>
	public Qualification SelectByPk(int QualificationID)
	{
        Qualification obj = null;
        var rows = DataTable.Select(string.Format("QualificationID = '{0}'", QualificationID));
        if (rows != null && rows.Length == 1)
            obj = new Qualification(this, rows[0]);
        return obj;
	}
	#endregion

	#region IDbCommands Members

	/// <summary>
	/// Add the column data to the insert command
	/// </summary>
	/// <param name="command"></param>
	/// <param name="conn"></param>
	protected override void AddInsertParameters(DbCommand command, DbConnection conn)
	{
		// Parameters match the insert placeholders; QualificationID is left out because the
		// database assigns it.
		AddParameter(command, CodeCol);
		AddParameter(command, DescriptionCol);
		AddParameter(command, CategoryCol);
		AddParameter(command, KindCol);
		AddParameter(command, TypeCol);
		AddParameter(command, SourceCodeCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
	}

	/// <summary>
	/// Add the column data to the update command
	/// </summary>
	/// <param name="command"></param>
	/// <param name="conn"></param>
	protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
	{
		AddParameter(command, CodeCol);
		AddParameter(command, DescriptionCol);
		AddParameter(command, CategoryCol);
		AddParameter(command, KindCol);
		AddParameter(command, TypeCol);
		AddParameter(command, SourceCodeCol);
		AddParameter(command, RowIDCol);
		AddParameter(command, RowCreatedCol);
		AddParameter(command, RowVersionCol);
		AddParameter(command, RowStatusCol);
		// Added last, for the WHERE clause that picks the row being updated.
		AddParameter(command, QualificationIDCol);
	}
    
    /// <summary>
    /// Add the key columns to the delete command
    /// </summary>
    /// <param name="command"></param>
    /// <param name="conn"></param>
	protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
	{
		// The delete text filters on QualificationID only, so no other column is bound.
		AddParameter(command, QualificationIDCol);
	}
	#endregion
	
	/// <summary>
	/// Returns a fresh read-only view over the loaded rows on each call.
	/// </summary>
	public IList<Qualification> Rows
    {
        get
        {
            return new TypedReadOnlyTableWrapper(this);
        }
    }
	
	
	private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Qualification>
    {
        public TypedReadOnlyTableWrapper(Table table)
            : base(table)
        { }

        /// <summary>
        /// Reads wrap the DataRow at index in a new Qualification, while writes through the list
        /// are rejected.
        /// </summary>
        public override Qualification this[int index]
        {
            get { return new Qualification(Table, Table.DataTable.Rows[index]); }
            set { NotSupported(); }
        }
    }
	/// <summary>
	/// Loads one row by identity through a typed parameter; it calls Fill without calling Clear
	/// first.
	/// </summary>
	public void FillByPk(int QualificationID)
    {
        var param = new Parameter(QualificationIDCol, QualificationID);
        AddSelectParameter(param);
        this.SelectWhereText = " WHERE " + param.Clause;
        Fill();
    }
	
}


}
