/*
 * Builds and runs SQL for the QualificationTree table, a tree of nodes linked by ParentID and
 * ordered among siblings by ParentNodeOffset, and exposes the loaded rows as QualificationTree
 * objects. Each Fill method follows the same pattern: reset the table, register parameters with
 * AddSelectParameter, assemble SelectWhereText from their clauses, then call Fill. FillPath and
 * FillByParent walk a tree path one level per query, starting from the root level. FillByParent
 * also swaps in a joined SELECT for its final query and puts the previous one back afterwards. A
 * static constructor sets up the shared column metadata and the insert, update and delete command
 * text, and the instance constructor copies it onto each table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// TypedTable for Elledor.Framework.DataAccess.QualificationTree.
    /// </summary>
    public class QualificationTreeTable : Table
    {
        #region Static fields

        /// <summary>
        /// Model and table names passed to the base constructor, plus the identity and key columns
        /// copied onto every instance.
        /// </summary>
        private static readonly string _model;
        private static readonly string _tableName;
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;
        internal static readonly Column QualificationTreeIDCol;
        internal static readonly Column DisciplineCodeCol;
        internal static readonly Column EntityTypeCodeCol;
        internal static readonly Column EntityIDCol;
        internal static readonly Column ParentIDCol;
        internal static readonly Column ParentNodeOffsetCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;
        internal static readonly Column LockedCol;
        internal static readonly Column AccountIDCol;
        /// <summary>
        /// Maps each column-name constant to its Column, filled once in the static constructor and
        /// shared by every instance as its Columns collection.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict;

        /// <summary>
        /// Default command text; SelectCommandText starts from _selectCommandText and FillByParent
        /// restores this value after its joined query.
        /// </summary>
        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;
        #endregion

        /// <summary>
        /// Descendents by Parent.
        /// </summary>
        public QualificationTree SelectAParentPk(int QualificationTreeID)
        {
            QualificationTree row = null;
            // Filters the rows already loaded in memory, not the database; with
            // QualificationTreeID 5 the filter is "ParentID = '5'", so the result is a child of
            // node 5, not its parent.
            DataRow[] filteredRows =
                DataTable.Select(string.Format("{0} = '{1}'", QualificationTree.C_PARENTID, QualificationTreeID));
            // When several children match, only the first in DataTable order is wrapped; with
            // none, null is returned.
            if (filteredRows != null && filteredRows.Length > 0) row = new QualificationTree(this, filteredRows[0]);
            return row;
        }

        /// <summary>
        /// Descendents by Parent.
        /// </summary>
        public List<QualificationTree> SelectByParent(int parentID)
        {
            // Filters the rows already loaded in memory on ParentID through the base SelectRows
            // helper.
            return SelectRows<QualificationTree>(new Parameter(ParentIDCol, parentID));
        }

        public void FillByPk(IEnumerable<int> qualificationTreeID)
        {
            // Recycle comes before any WHERE text is built, so each query starts from reset state.
            Recycle();
            // Builds an IN clause over the given IDs; if DataUtility returns an empty string, no
            // WHERE is set here and Fill runs with whatever filter Recycle left in place.
            string inString = DataUtility.ItemsToSQLInString(QualificationTree.C_QUALIFICATIONTREEID, qualificationTreeID);
            if (!string.IsNullOrEmpty(inString))
            {
                SelectWhereText = " WHERE " + inString;
            }
            Fill();
        }

        /// <summary>
        /// Loads every node of one discipline, ordered so that siblings sit together under their
        /// parent in offset order.
        /// </summary>
        public void FillByQualificationDiscipline(int qualificationDisciplineCode, int accountID)
        {
            Recycle();
            List<Parameter> parameters = new List<Parameter>();
            parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode));
            // Discipline codes of 100 and above are also narrowed to the given account; lower
            // codes ignore accountID.
            if (qualificationDisciplineCode >= 100)
                parameters.Add(new Parameter(AccountIDCol, accountID));

            foreach (Parameter parameter in parameters)
            {
                AddSelectParameter(parameter);
                // The first clause opens the WHERE and later ones are joined with "and"; with code
                // 150 and account 9 the text becomes " WHERE <discipline clause> and <account
                // clause>".
                if (string.IsNullOrEmpty(SelectWhereText))
                    SelectWhereText = " WHERE";
                else
                    SelectWhereText += " and";

                SelectWhereText += string.Format(" {0}", parameter.Clause);
            }

            // The ORDER BY is added after every clause, so it always ends the statement.
            SelectWhereText += string.Format(" ORDER BY {0}, {1}", QualificationTree.C_PARENTID, QualificationTree.C_PARENTNODEOFFSET);
            Fill();
        }

        /// <summary>
        /// Returns the last selected node found. Recycle before calling this. Follow this by calling FillPathNodes
        /// 
        /// </summary>
        /// <param name="qualificationDisciplineCode"></param>
        /// <param name="children"></param>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public QualificationTree FillPath(int qualificationDisciplineCode, List<PathNodes> children, int accountID)
        {
            // Also resets state for the root-node branch; the path branch calls Recycle again
            // before each level.
            Recycle();
            // int.MinValue stands for "no parent found yet" and is the ParentID compared for the
            // first path entry.
            int parentID = int.MinValue;
            if (children == null || children.Count < 1)
            {
                // display all root nodes
                List<Parameter> parameters = new List<Parameter>();
                // The fourth argument passes the table name "QualificationTree" to the parameter,
                // as every multi-table filter in this class does.
                parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                if (qualificationDisciplineCode >= 100)
                    parameters.Add(new Parameter(AccountIDCol, accountID));

                foreach (Parameter parameter in parameters)
                {
                    AddSelectParameter(parameter);
                    if (string.IsNullOrEmpty(SelectWhereText))
                        SelectWhereText = " WHERE";
                    else
                        SelectWhereText += " AND";

                    SelectWhereText += string.Format(" {0}", parameter.Clause);
                }

                // Root nodes are the rows with a NULL ParentID.
                SelectWhereText += string.Format(" AND {0} IS NULL", QualificationTree.C_PARENTID);

                Fill();
            }
            else
            {
                // use the path provided to populate the table with hierarchy to root
                for (int i = 0; i < children.Count; i++)
                {
                    PathNodes path = children[i];
                    // Each level is a separate query, so the table is reset and the WHERE text
                    // rebuilt for every entry.
                    Recycle();

                    List<Parameter> parameters = new List<Parameter>();
                    parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                    parameters.Add(new Parameter(ParentIDCol, parentID, Parameter.Operator.EQ, "QualificationTree"));
                    // A level matches only when discipline, parent, EntityID and EntityTypeCode
                    // all agree, plus account for codes of 100 and above.
                    parameters.Add(new Parameter(EntityIDCol, path.EntityID, Parameter.Operator.EQ, "QualificationTree"));
                    parameters.Add(new Parameter(EntityTypeCodeCol, path.EntityTypeCode, Parameter.Operator.EQ, "QualificationTree"));
                    if (qualificationDisciplineCode >= 100)
                        parameters.Add(new Parameter(AccountIDCol, accountID));

                    foreach (Parameter parameter in parameters)
                    {
                        AddSelectParameter(parameter);
                        if (string.IsNullOrEmpty(SelectWhereText))
                            SelectWhereText = " WHERE";
                        else
                            SelectWhereText += " AND";

                        SelectWhereText += string.Format(" {0}", parameter.Clause);
                    }

                    Fill();
                    if (DataTable.Rows.Count > 0)
                    {
                        // Only the first returned row is used when several nodes match the same
                        // level.
                        QualificationTree node = Rows[0];
                        parentID = node.QualificationTreeID;
                        // Writes the database values back into the caller's PathNodes object, so
                        // the caller's list is updated in place up to the last matched level.
                        path.Locked = node.Locked;
                        path.QualificationTreeID = node.QualificationTreeID;
                        path.ParentID = node.ParentID;
                        path.ParentNodeOffset = node.ParentNodeOffset;
                    }
                    else
                    {
                        // On a miss the walk stops; entries already matched keep the values copied
                        // into them, later entries are left untouched.
                        Recycle();
                        break;
                    }
                }
            }

            // After a complete walk the loaded rows come from the last level's query, so Rows[0]
            // is the node matched for the final path entry; with no path it is the first root
            // node.
            if (DataTable.Rows.Count > 0)
                return Rows[0];
            else
                return null;
        }

        /// <summary>
        /// Call to get a list of path nodes with qualification tree ids. Useful to get the leaf node selected from the tree.
        /// </summary>
        /// <returns></returns>
        public List<PathNodes> FillPathNodes()
        {
            List<PathNodes> returnValue = new List<PathNodes>();
            if (DataTable.Rows.Count > 0)
            {
                foreach (QualificationTree row in Rows)
                {
                    // NodeType and Description have no column in this table and are left null.
                    returnValue.Add(new PathNodes()
                    {
                        EntityID = row.EntityID,
                        EntityTypeCode = row.EntityTypeCode,
                        Locked = row.Locked,
                        ParentID = row.ParentID,
                        ParentNodeOffset = row.ParentNodeOffset,
                        QualificationTreeID = row.QualificationTreeID
                    });
                }
            }

            // An empty list is returned when nothing is loaded, never null.
            return returnValue;
        }


        /// <summary>
        /// Loads the children of the node reached by following ParentIDs (entity IDs, one per
        /// level) from the root, or the root nodes, then reloads them through a join that can
        /// filter definition nodes by defining organization.
        /// </summary>
        public void FillByParent(int qualificationDisciplineCode, IEnumerable<int> ParentIDs, IEnumerable<int> QualificationOrgIDs, int accountID)
        {
            // The organization IDs are copied before any query runs; a null QualificationOrgIDs
            // makes the List constructor throw ArgumentNullException.
            List<int> qOrgIDs = new List<int>(QualificationOrgIDs);
            Recycle();
            // Saved so the joined SELECT built later can be replaced by the previous command text
            // at the end.
            string selectCommandText = SelectCommandText;

            // Only a null ParentIDs takes the root branch; an empty sequence goes through the walk
            // below and reaches the root query by a different route.
            if (ParentIDs == null)
            {
                // display all root nodes
                List<Parameter> parameters = new List<Parameter>();
                parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                if (qualificationDisciplineCode >= 100)
                    parameters.Add(new Parameter(AccountIDCol, accountID));

                foreach (Parameter parameter in parameters)
                {
                    AddSelectParameter(parameter);
                    if (string.IsNullOrEmpty(SelectWhereText))
                        SelectWhereText = " WHERE";
                    else
                        SelectWhereText += " AND";

                    SelectWhereText += string.Format(" {0}", parameter.Clause);
                }

                SelectWhereText += string.Format (" AND {0} IS NULL", QualificationTree.C_PARENTID);

                Fill();
            }
            else
            {
                // use the path provided to find final parent.
                int parentID = int.MinValue;
                // Each value is matched as an EntityID under the node found for the previous
                // value, with no EntityTypeCode filter, unlike FillPath.
                foreach (int parentIDValue in ParentIDs)
                {
                    List<Parameter> parameters = new List<Parameter>();
                    parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                    parameters.Add(new Parameter(ParentIDCol, parentID, Parameter.Operator.EQ, "QualificationTree"));
                    parameters.Add(new Parameter(EntityIDCol, parentIDValue, Parameter.Operator.EQ, "QualificationTree"));
                    if (qualificationDisciplineCode >= 100)
                        parameters.Add(new Parameter(AccountIDCol, accountID));


                    foreach (Parameter parameter in parameters)
                    {
                        AddSelectParameter(parameter);
                        if (string.IsNullOrEmpty(SelectWhereText))
                            SelectWhereText = " WHERE";
                        else
                            SelectWhereText += " AND";

                        SelectWhereText += string.Format(" {0}", parameter.Clause);
                    }

                    Fill();
                    if (DataTable.Rows.Count > 0)
                    {
                        // Records the found node as the parent for the next level and resets
                        // before the next query.
                        parentID = Rows[0].QualificationTreeID;
                        Recycle();
                    }
                    else
                    {
                        // Stops at the first value with no match; parentID still holds the last
                        // node found.
                        break;
                    }
                }

                // if not found then use root
                if (DataTable.Rows.Count <= 0)
                {
                    // parentID is still int.MinValue when ParentIDs was empty or its first value
                    // matched nothing; in both cases the root nodes are loaded.
                    if (parentID == int.MinValue)
                    {
                        Recycle();
                        List<Parameter> parameters = new List<Parameter>();
                        parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                        if (qualificationDisciplineCode >= 100)
                            parameters.Add(new Parameter(AccountIDCol, accountID));

                        foreach (Parameter parameter in parameters)
                        {
                            AddSelectParameter(parameter);
                            if (string.IsNullOrEmpty(SelectWhereText))
                                SelectWhereText = " WHERE";
                            else
                                SelectWhereText += " AND";

                            SelectWhereText += string.Format(" {0}", parameter.Clause);
                        }

                        SelectWhereText += string.Format(" AND {0} IS NULL", QualificationTree.C_PARENTID);

                        Fill();
                    }
                    else
                    {
                        Recycle();
                        List<Parameter> parameters = new List<Parameter>();
                        parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                        // Otherwise loads the children of the deepest node matched, for example
                        // the children of node 42 when the walk matched 10 then 42.
                        parameters.Add(new Parameter(ParentIDCol, parentID, Parameter.Operator.EQ, "QualificationTree"));
                        if (qualificationDisciplineCode >= 100)
                            parameters.Add(new Parameter(AccountIDCol, accountID));

                        foreach (Parameter parameter in parameters)
                        {
                            AddSelectParameter(parameter);
                            if (string.IsNullOrEmpty(SelectWhereText))
                                SelectWhereText = " WHERE";
                            else
                                SelectWhereText += " AND";

                            SelectWhereText += string.Format(" {0}", parameter.Clause);
                        }

                        Fill();
                    }
                }
            }

            // Skipped when no rows were found, leaving the table empty apart from restoring the
            // select text.
            if (DataTable.Rows.Count > 0)
            {
                // cache current tree item ids to use for join filter on reselection
                List<int> qualificationTreeIDValues = new List<int>();
                // Collects the IDs of the rows just loaded; the joined query below reloads exactly
                // these rows, so it can only drop rows, never add any.
                foreach (QualificationTree row in this.Rows)
                {
                    qualificationTreeIDValues.Add(row.QualificationTreeID);
                }

                Recycle();

                // Column names are prefixed with the table name because the joined query refers to
                // two tables.
                string filterForQualificationTreeID = DataUtility.ItemsToSQLInString("QualificationTree." + QualificationTree.C_QUALIFICATIONTREEID, qualificationTreeIDValues);
                string filterForQualificationDefinition_DefiningOrganization = DataUtility.ItemsToSQLInString("QualificationDefinition." + QualificationDefinition.C_DEFININGORGANIZATIONID, qOrgIDs);
                
                string columns = string.Empty;
                // Qualifying every selected column with the table name keeps the result to this
                // table's columns, matching the DataTable schema set up in the constructor.
                foreach (Column column in this.Columns.Values)
                {
                    if (columns.Length > 0)
                        columns += ", ";

                    columns += this.TableName + "." + column.Name;
                }

                // Temporarily replaces the instance select text; the value saved at the start is
                // put back at the end of the method.
                SelectCommandText = "SELECT " + columns + " FROM " + TableName;
                
                // have to use left join because there are nodes in qualification tree which
                // has no entries in qualification definition. as they are in different schemas

                // join qualification tree with qualification definition to get rows that have an entry.
                SelectCommandText += string.Format(" left join QualificationDefinition on QualificationDefinition.{0} = QualificationTree.{1} and QualificationTree.{2} = 1", QualificationDefinition.C_QUALIFICATIONDEFINITIONID, QualificationTree.C_ENTITYID, QualificationTree.C_ENTITYTYPECODE);
                
                // filter results by the cached tree item ids and, if given, the org ids
                if (!string.IsNullOrEmpty(filterForQualificationTreeID))
                {
                    // Select all the root nodes belonging to the discipline and user
                    List<Parameter> parameters = new List<Parameter>();
                    // Despite the comment above, no IS NULL clause is added here; rows are limited
                    // by discipline, account when required, and the cached ID list.
                    parameters.Add(new Parameter(DisciplineCodeCol, qualificationDisciplineCode, Parameter.Operator.EQ, "QualificationTree"));
                    if (qualificationDisciplineCode >= 100)
                        parameters.Add(new Parameter(AccountIDCol, accountID));

                    foreach (Parameter parameter in parameters)
                    {
                        AddSelectParameter(parameter);
                        if (string.IsNullOrEmpty(SelectWhereText))
                            SelectWhereText = " WHERE";
                        else
                            SelectWhereText += " AND";

                        SelectWhereText += string.Format(" {0}", parameter.Clause);
                    }

                    // With no organization IDs the cached ID list is the only extra filter.
                    if (string.IsNullOrEmpty(filterForQualificationDefinition_DefiningOrganization))
                    {
                        SelectWhereText += string.Format(" AND {2} ORDER BY {0}, {1}", QualificationTree.C_PARENTID, QualificationTree.C_PARENTNODEOFFSET, filterForQualificationTreeID);
                    }
                    else
                    {
                        // Nodes with EntityTypeCode 0 always pass; type 1 nodes pass only if their
                        // joined definition has a listed defining organization, so with orgs {7} a
                        // definition from org 3 is dropped, as is a type 1 node with no definition
                        // row; other type codes are excluded.
                        SelectWhereText += string.Format(" AND {4} AND (QualificationTree.{3} = 0 OR (QualificationTree.{3} = 1 AND {2})) ORDER BY {0}, {1}", QualificationTree.C_PARENTID, QualificationTree.C_PARENTNODEOFFSET, filterForQualificationDefinition_DefiningOrganization, QualificationTree.C_ENTITYTYPECODE, filterForQualificationTreeID);
                    }
                    
                    Fill();
                }
            }
            
            // restore previous sql select command for subsequent returns
            SelectCommandText = selectCommandText;
        }

        /// <summary>
        /// The overloads below convert the enum to its int value or wrap a single ID in an array
        /// and all end in the int[] version.
        /// </summary>
        public void FillByEntityID(Enum_EntityTypeCode entityTypeCode, int eEntityID, int accountID)
        {
            FillByEntityID((int)entityTypeCode, new int[] {eEntityID}, accountID);
        }

        public void FillByEntityID(int entityTypeCode, int eEntityID, int accountID)
        {
            FillByEntityID(entityTypeCode, new int[] { eEntityID }, accountID);
        }

        public void FillByEntityID(Enum_EntityTypeCode entityTypeCode, int[] eEntityIDs, int accountID)
        {
            FillByEntityID((int)entityTypeCode, eEntityIDs, accountID);
        }

        public void FillByEntityID(int entityTypeCode, int[] eEntityIDs, int accountID)
        {
            // Uses Clear rather than Recycle, unlike the other Fill methods.
            Clear();
            // eEntityIDs must not be null; an empty array leaves the table cleared and runs no
            // query.
            if (eEntityIDs.Length > 0)
            {
                string filter = DataUtility.ArrayToSQLInString(QualificationTree.C_ENTITYID, eEntityIDs);
                if (!string.IsNullOrEmpty(filter))
                {
                    Parameter param = new Parameter(EntityTypeCodeCol, entityTypeCode); 
                    AddSelectParameter(param);
                    
                    // Assigns the WHERE text outright rather than appending, with the entity-type
                    // parameter first and the EntityID IN list second.
                    SelectWhereText = string.Format(" WHERE {0} AND {1}", param.Clause, filter);
                    
                    Fill();
                }
            }
        }

        /// <summary>
        /// Loads the direct children of one node, with no discipline or account filter and no
        /// ordering.
        /// </summary>
        public void FillByParentID(int parentID)
        {
            Recycle();
            Parameter param = new Parameter(ParentIDCol, parentID);
            
            AddSelectParameter(param);
            SelectWhereText = string.Format(" WHERE {0}", param.Clause);
            
            Fill();
        }

        public void FillByAccountID(int accountID, int disciplineCode)
        {
            Recycle();
            Parameter param = new Parameter(AccountIDCol, accountID);
            AddSelectParameter(param);
            Parameter param2 = null;
            // A disciplineCode of 0 or less loads every discipline for the account.
            if (disciplineCode > 0)
            {
                param2 = new Parameter(DisciplineCodeCol, disciplineCode);
                AddSelectParameter(param2);
            }

            SelectWhereText = string.Format(" WHERE {0}", param.Clause);
            if (param2 != null)
            {
                SelectWhereText += string.Format(" AND {0}", param2.Clause);
            }

            // Ordered by parent and then offset, matching FillByQualificationDiscipline.
            SelectWhereText += " Order By " + QualificationTree.C_PARENTID + ", " + QualificationTree.C_PARENTNODEOFFSET;

            Fill();
        }

        /// <summary>
        /// Runs once before first use of the class, so every instance and the static GetColumn see
        /// the same Column objects and command text.
        /// </summary>
        static QualificationTreeTable()
        {
            #region Static field initialization

            _model = "Incident";
            _tableName = "QualificationTree";
            // QualificationTreeID is both the identity and the only primary-key column, which is
            // why insert leaves it out and update and delete key on it.
            _identityColumn = QualificationTree.C_QUALIFICATIONTREEID;
            _primaryKeyColumns = new[] { QualificationTree.C_QUALIFICATIONTREEID };
            QualificationTreeIDCol = new Column(QualificationTree.C_QUALIFICATIONTREEID, "Int32", "@" + QualificationTree.C_QUALIFICATIONTREEID,false, 0, false);
            DisciplineCodeCol = new Column(QualificationTree.C_DISCIPLINECODE, "Int32", "@" + QualificationTree.C_DISCIPLINECODE,false, 0, false);
            EntityTypeCodeCol = new Column(QualificationTree.C_ENTITYTYPECODE, "Int32", "@" + QualificationTree.C_ENTITYTYPECODE,false, 0, false);
            EntityIDCol = new Column(QualificationTree.C_ENTITYID, "Int32", "@" + QualificationTree.C_ENTITYID,false, 0, false);
            ParentIDCol = new Column(QualificationTree.C_PARENTID, "Int32", "@" + QualificationTree.C_PARENTID,true, 0, false);
            ParentNodeOffsetCol = new Column(QualificationTree.C_PARENTNODEOFFSET, "Int32", "@" + QualificationTree.C_PARENTNODEOFFSET,false, 0, false);
            RowIDCol = new Column(QualificationTree.C_ROWID, "Guid", "@" + QualificationTree.C_ROWID,true, 0, false);
            RowCreatedCol = new Column(QualificationTree.C_ROWCREATED, "DateTime", "@" + QualificationTree.C_ROWCREATED,true, 0, false);
            RowVersionCol = new Column(QualificationTree.C_ROWVERSION, "DateTime", "@" + QualificationTree.C_ROWVERSION,true, 0, false);
            RowStatusCol = new Column(QualificationTree.C_ROWSTATUS, "String", "@" + QualificationTree.C_ROWSTATUS,false, 1, false);
            LockedCol = new Column(QualificationTree.C_LOCKED, "Boolean", "@" + QualificationTree.C_LOCKED,false, 0, false);
            AccountIDCol = new Column(QualificationTree.C_ACCOUNTID, "Int32", "@" + QualificationTree.C_ACCOUNTID, true, 0, false);
            ColumnsDict = new Dictionary<string, Column>();
            
            // Lists the columns in the same order as the DataTable columns added in the instance
            // constructor and as the ColumnIndex enum.
            _selectCommandText = "SELECT QualificationTreeID, DisciplineCode, EntityTypeCode, EntityID, ParentID, ParentNodeOffset, RowID, RowCreated, RowVersion, RowStatus, Locked, AccountID FROM QualificationTree";
            _insertCommandText = "INSERT INTO QualificationTree(DisciplineCode, EntityTypeCode, EntityID, ParentID, ParentNodeOffset, RowID, RowCreated, RowVersion, RowStatus, Locked, AccountID) VALUES (@DisciplineCode, @EntityTypeCode, @EntityID, @ParentID, @ParentNodeOffset, @RowID, @RowCreated, @RowVersion, @RowStatus, @Locked, @AccountID)";
            _updateCommandText = "UPDATE QualificationTree SET DisciplineCode = @DisciplineCode, EntityTypeCode = @EntityTypeCode, EntityID = @EntityID, ParentID = @ParentID, ParentNodeOffset = @ParentNodeOffset, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, Locked = @Locked, AccountID = @AccountID WHERE QualificationTreeID = @QualificationTreeID";
            _deleteCommandText = "DELETE FROM QualificationTree WHERE QualificationTreeID = @QualificationTreeID";
            
            // Keys are the same name constants used for DataTable columns, so a DataColumn name
            // can be used to look up its Column.
            ColumnsDict[QualificationTree.C_QUALIFICATIONTREEID] = QualificationTreeIDCol;
            ColumnsDict[QualificationTree.C_DISCIPLINECODE] = DisciplineCodeCol;
            ColumnsDict[QualificationTree.C_ENTITYTYPECODE] = EntityTypeCodeCol;
            ColumnsDict[QualificationTree.C_ENTITYID] = EntityIDCol;
            ColumnsDict[QualificationTree.C_PARENTID] = ParentIDCol;
            ColumnsDict[QualificationTree.C_PARENTNODEOFFSET] = ParentNodeOffsetCol;
            ColumnsDict[QualificationTree.C_ROWID] = RowIDCol;
            ColumnsDict[QualificationTree.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[QualificationTree.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[QualificationTree.C_ROWSTATUS] = RowStatusCol;
            ColumnsDict[QualificationTree.C_LOCKED] = LockedCol;
            ColumnsDict[QualificationTree.C_ACCOUNTID] = AccountIDCol;
            #endregion
        }
        
        /// <summary>
        /// Returns null for an unknown name, since TryGetValue leaves the out value at its default.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }
        

        
        /// <summary>
        /// Copies the shared static metadata onto this instance and gives the in-memory DataTable
        /// one typed column per database column.
        /// </summary>
        public QualificationTreeTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            _table.Columns.Add(new DataColumn(QualificationTree.C_QUALIFICATIONTREEID, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_DISCIPLINECODE, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_ENTITYTYPECODE, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_ENTITYID, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_PARENTID, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_PARENTNODEOFFSET, typeof(int)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_ROWID, typeof(Guid)));
            // Both DateTime columns use DataSetDateTime.Utc, so their values are treated as UTC
            // within the DataTable.
            _table.Columns.Add(new DataColumn(QualificationTree.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(QualificationTree.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(QualificationTree.C_ROWSTATUS, typeof(string)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_LOCKED, typeof(bool)));
            _table.Columns.Add(new DataColumn(QualificationTree.C_ACCOUNTID, typeof(int)));
        }
        
        
        /// <summary>
        /// Creates a row with this table's schema without adding it; use AddNewRow to also add it
        /// to the table.
        /// </summary>
        public QualificationTree NewRow()
        {
            DataRow row = _table.NewRow();
            return new QualificationTree(this, row);
        }

        public QualificationTree AddNewRow()
        {
            QualificationTree row = NewRow();
            Add(row);
            return row;
        }

        /// <summary>
        /// Each access wraps the DataRow at that position in a new QualificationTree, so two reads
        /// of the same index give different wrapper objects over one row.
        /// </summary>
        public QualificationTree this[int idx]
        {
            get
            {
                DataRow dataRow = DataTable.Rows[idx];
                QualificationTree row = new QualificationTree(this, dataRow);
                return row;
            }
        }

        public QualificationTree SelectByPk(int QualificationTreeID)
        {
            QualificationTree row = null;
            // Searches rows already in memory; null is returned unless exactly one row matches.
            DataRow[] filteredRows = DataTable.Select(string.Format("QualificationTreeID = '{0}'", QualificationTreeID));
            if (filteredRows != null && filteredRows.Length == 1) row = new QualificationTree(this, filteredRows[0]);
            return row;
        }

        /// <summary>
        /// Registers one parameter per value in _insertCommandText, in the same order;
        /// QualificationTreeID is left out because it is the identity column.
        /// </summary>
        protected override void AddInsertParameters (DbCommand command, DbConnection conn)
        {
            AddParameter(command, DisciplineCodeCol);
            AddParameter(command, EntityTypeCodeCol);
            AddParameter(command, EntityIDCol);
            AddParameter(command, ParentIDCol);
            AddParameter(command, ParentNodeOffsetCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, LockedCol);
            AddParameter(command, AccountIDCol);
        }

        /// <summary>
        /// The same ten data columns as insert, plus QualificationTreeID last for the WHERE clause
        /// of _updateCommandText.
        /// </summary>
        protected override void AddUpdateParameters (DbCommand command, DbConnection conn)
        {
            AddParameter(command, DisciplineCodeCol);
            AddParameter(command, EntityTypeCodeCol);
            AddParameter(command, EntityIDCol);
            AddParameter(command, ParentIDCol);
            AddParameter(command, ParentNodeOffsetCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, LockedCol);
            AddParameter(command, AccountIDCol);
            
            AddParameter(command, QualificationTreeIDCol);
        }

        /// <summary>
        /// Delete keys only on the primary key.
        /// </summary>
        protected override void AddDeleteParameters (DbCommand command, DbConnection conn)
        {
            AddParameter(command, QualificationTreeIDCol);
        }

        #region Custom code block

        /// <summary>
        /// A strongly-typed IList<QualificationTreeTable.Row> wrapper around the current table.
        /// </summary>
        public IList<QualificationTree> Rows
        {
            // Returns a new read-only wrapper on each call; it wraps rows on demand rather than
            // copying them.
            get { return new TypedReadOnlyTableWrapper(this); }
        }
        #endregion


        
        /// <summary>
        /// Unlike the other Fill methods this overload does not call Recycle before setting its
        /// parameter and WHERE text.
        /// </summary>
        public void FillByPk(int QualificationTreeID)
        {
            Parameter param = new Parameter(QualificationTreeIDCol, QualificationTreeID);
            
            AddSelectParameter(param);
            SelectWhereText = " WHERE " + param.Clause;
            
            Fill();
        }
        
        
        /// <summary>
        /// Read-only list view over the loaded rows; indexing builds a QualificationTree around the
        /// DataRow and assigning through it calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationTree>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) {}
            public override QualificationTree this[int index]
            {
                get { return new QualificationTree(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// Plain holder for one level of a tree path; callers set EntityTypeCode and EntityID, and
        /// FillPath or FillPathNodes fill in the tree fields.
        /// </summary>
        public class PathNodes
        {
            int _entityTypeCode;
            public int EntityTypeCode
            {
                get { return _entityTypeCode; }
                set { _entityTypeCode = value; }
            }

            int _entityID;
            public int EntityID
            {
                get { return _entityID; }
                set { _entityID = value; }
            }

            int _qualificationTreeID;
            public int QualificationTreeID
            {
                get { return _qualificationTreeID; }
                set { _qualificationTreeID = value; }
            }

            int _parentID;
            public int ParentID
            {
                get { return _parentID; }
                set { _parentID = value; }
            }

            int _parentNodeOffset;
            public int ParentNodeOffset
            {
                get { return _parentNodeOffset; }
                set { _parentNodeOffset = value; }
            }

            string _nodeType;
            public string NodeType
            {
                get { return _nodeType; }
                set { _nodeType = value; }
            }

            string _description;
            public string Description
            {
                get { return _description; }
                set { _description = value; }
            }

            bool _locked;
            public bool Locked
            {
                get { return _locked; }
                set { _locked = value; }
            }
            
            /// <summary>
            /// return a list of integer key values for records that match the nodeType.
            /// </summary>
            /// <param name="collection"></param>
            /// <param name="nodetype"></param>
            /// <returns></returns>
            public static List<int> FindEntries(List<PathNodes> collection, int nodetype)
            {
                List<int> returnValue = null;
                List<PathNodes> list = collection.FindAll(delegate(PathNodes value)
                {
                    return value.EntityTypeCode == nodetype;
                });
                
                if (list != null)
                {
                    returnValue = new List<int>(list.Count);
                    foreach (PathNodes node in list)
                    {
                        returnValue.Add(node.EntityID);
                    }
                }

                return returnValue;
            }
        }
        /// <summary>
        /// Positions match the column order of the select text and of the DataTable built in the
        /// constructor.
        /// </summary>
        public enum ColumnIndex
        {
            QualificationTreeID,
            DisciplineCode,
            EntityTypeCode,
            EntityID,
            ParentID,
            ParentNodeOffset,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
            Locked,
            AccountID
        }
    }
}
