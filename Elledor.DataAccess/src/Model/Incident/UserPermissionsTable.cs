using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents the strongly named DataTable class.
    /// </summary>
    ///
    public class UserPermissionsTable: Table, IPrePostUpdate
    {
        /// <summary>
        /// Provide the Model name
        /// </summary>
        static readonly string _model = "Incident";

        /// <summary>
        /// Provide the Table name
        /// </summary>
        static readonly string _tableName = "UserPermissions";

        /// <summary>
        /// Provide the Identity Column
        /// </summary>
        static readonly string _identityColumn = "";

        /// <summary>
        /// Provide the primary key columns
        /// </summary>
        static readonly string[] _primaryKeyColumns = new string[] {};

        /// <summary>
        /// Provide a Parameter Column definition for column UserID
        /// </summary>
        internal static readonly Column UserIDCol = new Column(UserPermissions.C_USERID, "Int32", "@" + UserPermissions.C_USERID, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column OrgTraxID
        /// </summary>
        internal static readonly Column OrgTraxIDCol = new Column(UserPermissions.C_ORGTRAXID, "Int32", "@" + UserPermissions.C_ORGTRAXID, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column RowID
        /// </summary>
        internal static readonly Column RowIDCol = new Column(UserPermissions.C_ROWID, "Guid", "@" + UserPermissions.C_ROWID, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column AccountRelationship
        /// </summary>
        internal static readonly Column AccountRelationshipCol = new Column(UserPermissions.C_ACCOUNTRELATIONSHIP, "Int32", "@" + UserPermissions.C_ACCOUNTRELATIONSHIP, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column PermissionOrgId
        /// </summary>
        internal static readonly Column PermissionOrgIdCol = new Column(UserPermissions.C_PERMISSIONORGID, "Int32", "@" + UserPermissions.C_PERMISSIONORGID, true, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column SecurityGroupID
        /// </summary>
        internal static readonly Column SecurityGroupIDCol = new Column(UserPermissions.C_SECURITYGROUPID, "Int32", "@" + UserPermissions.C_SECURITYGROUPID, true, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column TypeCode
        /// </summary>
        internal static readonly Column TypeCodeCol = new Column(UserPermissions.C_TYPECODE, "Int32", "@" + UserPermissions.C_TYPECODE, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column ItemCreate
        /// </summary>
        internal static readonly Column ItemCreateCol = new Column(UserPermissions.C_ITEMCREATE, "Boolean", "@" + UserPermissions.C_ITEMCREATE, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column ItemRead
        /// </summary>
        internal static readonly Column ItemReadCol = new Column(UserPermissions.C_ITEMREAD, "Boolean", "@" + UserPermissions.C_ITEMREAD, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column ItemUpdate
        /// </summary>
        internal static readonly Column ItemUpdateCol = new Column(UserPermissions.C_ITEMUPDATE, "Boolean", "@" + UserPermissions.C_ITEMUPDATE, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column ItemDelete
        /// </summary>
        internal static readonly Column ItemDeleteCol = new Column(UserPermissions.C_ITEMDELETE, "Boolean", "@" + UserPermissions.C_ITEMDELETE, false, 0, false);

        /// <summary>
        /// Provide a Parameter Column definition for column ItemPrint
        /// </summary>
        internal static readonly Column ItemPrintCol = new Column(UserPermissions.C_ITEMPRINT, "Boolean", "@" + UserPermissions.C_ITEMPRINT, false, 0, false);

        /// <summary>
        /// Provide a dictionary of Column definitions, keyed by column name
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Provide the SELECT statement
        /// </summary>
        static readonly string _selectCommandText = "SELECT UserID, OrgTraxID, RowID, AccountRelationship, PermissionOrgId, SecurityGroupID, TypeCode, ItemCreate, ItemRead, ItemUpdate, ItemDelete, ItemPrint FROM UserPermissions";

        /// <summary>
        /// Provide the INSERT statement
        /// </summary>
        static readonly string _insertCommandText = "INSERT INTO UserPermissions(UserID, OrgTraxID, RowID, AccountRelationship, PermissionOrgId, SecurityGroupID, TypeCode, ItemCreate, ItemRead, ItemUpdate, ItemDelete, ItemPrint) VALUES (@UserID, @OrgTraxID, @RowID, @AccountRelationship, @PermissionOrgId, @SecurityGroupID, @TypeCode, @ItemCreate, @ItemRead, @ItemUpdate, @ItemDelete, @ItemPrint)";

        /// <summary>
        /// Provide the UPDATE statement
        /// </summary>
        static readonly string _updateCommandText = null;

        /// <summary>
        /// Provide the DELETE statement
        /// </summary>
        static readonly string _deleteCommandText = null;

        /// <summary>
        /// Its members follow the column order of the SELECT and INSERT statements.
        /// </summary>
        public enum ColumnIndex { UserID, OrgTraxID, RowID, AccountRelationship, PermissionOrgId, SecurityGroupID, TypeCode, ItemCreate, ItemRead, ItemUpdate, ItemDelete, ItemPrint };

        /// <summary>
        /// Replaces the loaded rows with every row stored for one user. The ORDER BY starts with
        /// the same five key columns that CompareKeys compares, in the same order, so ResolveUser
        /// can walk this table and the rebuilt rows side by side. AccountRelationship comes last
        /// and only orders rows whose keys are equal.
        /// </summary>
        public void FillByUser(int userID)
        {
            // Clear first so that rows from an earlier fill or user do not mix into the merge.
            this.Clear();
            Parameter parmarg1 = new Parameter(UserIDCol, userID);
            this.AddSelectParameter(parmarg1);
            SelectWhereText = " WHERE " + parmarg1.Clause;
            SelectWhereText = SelectWhereText + " ORDER BY UserID, OrgTraxID, PermissionOrgId, SecurityGroupID, TypeCode, AccountRelationship";
            // execute SQL
            Fill();
        }

        /// <summary>
        /// Brings the stored rows for one user into line with the rows rebuilt by
        /// usp_bld_UserPermissions_records. It adds missing keys, rewrites changed values and
        /// deletes keys the procedure no longer returns. A positive userID wins over AccessToken.
        /// With neither, or when a token gives no rows, the method returns and nothing is loaded or
        /// written.
        /// </summary>
        public void ResolveUser(int userID, string AccessToken)
        {
            // A separate table runs the procedure so this table's own rows stay untouched until
            // FillByUser. It shares the transaction so the read and the later write happen in the
            // same unit of work.
            UserPermissionsTable uPs = new UserPermissionsTable();
            uPs.Transaction = this.Transaction;
            DataTable dt = new DataTable();

            if (userID > 0)
            {
                uPs.ExecuteStoredProcedure("usp_bld_UserPermissions_records", new SqlParameter[] { new SqlParameter("@UserID", userID),
                    new SqlParameter("@AccessToken", DBNull.Value), new SqlParameter("@NewOrgTraxID", DBNull.Value) }, dt);
            }
            else if (!string.IsNullOrEmpty(AccessToken))
            {
                uPs.ExecuteStoredProcedure("usp_bld_UserPermissions_records", new SqlParameter[] { new SqlParameter("@UserID", DBNull.Value),
                    new SqlParameter("@AccessToken", AccessToken), new SqlParameter("@NewOrgTraxID", DBNull.Value) }, dt);
                // With a token, the user id is only known from the result, so an empty result ends
                // the method here.
                if (dt.Rows.Count <= 0)
                    return;
                // Every returned row is taken to belong to this one user, so the first row is
                // enough.
                userID = DataUtility.ReadInt32(dt.Rows[0][UserPermissions.C_USERID]);
            }
            else
                return;

            this.FillByUser(userID);

            // sort orders permissions by the Primary key on the user permissions table      
            bool hasChanges = false; 
            // This is a merge of two sorted lists, walked from the last row toward the first. It
            // requires the procedure result in dt to be in the same ascending key order as
            // FillByUser. Otherwise matching keys are missed and rows are deleted and added again.
            // Walking backward keeps indexes below myI stable: rows added by AddNewRow go on the
            // end, and deleted rows that were filled from the database stay in Rows, only marked
            // Deleted.
            int myI = this.DataTable.Rows.Count - 1;
            UserPermissions myUp = null;
            if (myI >= 0)
                myUp = new UserPermissions(this, this.DataTable.Rows[myI]);
            // Worked example with stored keys [1,2,4] and rebuilt keys [2,3,4]. Key 4 matches. Key
            // 3 is greater than stored key 2, so it is added. Key 2 matches. The leftover key 1 is
            // deleted by the loop after this one.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {            
                UserPermissions newUp = new UserPermissions(this, dt.Rows[i]);
                // A null myUp compares as smaller, so once the stored rows are used up every
                // remaining rebuilt row is added.
                int cR = newUp.CompareKeys(myUp);

                // A stored key larger than the current rebuilt key cannot appear further down in
                // the rebuilt rows, so it is gone and is deleted.
                while (cR < 0)
                {
                    this.DataTable.Rows[myI--].Delete();
                    if (myI >= 0)
                    {
                        myUp = new UserPermissions(this, this.DataTable.Rows[myI]);
                    }
                    else
                    {
                        myUp = null;
                    }
                    cR = newUp.CompareKeys(myUp);
                }

                // Key columns and RowID are left alone on a match. Only the value columns are
                // copied, and only when they differ, so unchanged rows stay Unchanged and are not
                // written.
                if (cR == 0)
                {
                    // they match now check value
                    cR = newUp.CompareValues(myUp);
                    // The Number getters are used on newUp because it wraps a row of dt, whose
                    // column types are set by the procedure and not by this table.
                    if (cR != 0)
                    {
                        myUp.AccountRelationship = newUp.AccountRelationship;
                        myUp.ItemCreate = newUp.ItemCreateNumber;
                        myUp.ItemRead = newUp.ItemReadNumber;
                        myUp.ItemUpdate = newUp.ItemUpdateNumber;
                        myUp.ItemDelete = newUp.ItemDeleteNumber;
                        myUp.ItemPrint = newUp.ItemPrintNumber;
                        hasChanges = true;
                    }

                    //move to the next value
                    myI--;
                    if (myI >= 0)
                    {
                        myUp = new UserPermissions(this, this.DataTable.Rows[myI]);
                    }
                    else
                    {
                        myUp = null;
                    }
                }
                else
                { // there is an extra value and need to add it.
                    // RowID is copied from the rebuilt row and not generated here.
                    UserPermissions userPermissions = AddNewRow();
                    userPermissions.UserID = newUp.UserID;
                    userPermissions.OrgTraxID = newUp.OrgTraxID;
                    userPermissions.PermissionOrgId = newUp.PermissionOrgId;
                    userPermissions.SecurityGroupID = newUp.SecurityGroupID;
                    userPermissions.TypeCode = newUp.TypeCode;
                    userPermissions.RowID = newUp.RowID;
                    userPermissions.AccountRelationship = newUp.AccountRelationship;
                    userPermissions.ItemCreate = newUp.ItemCreateNumber;
                    userPermissions.ItemRead = newUp.ItemReadNumber;
                    userPermissions.ItemUpdate = newUp.ItemUpdateNumber;
                    userPermissions.ItemDelete = newUp.ItemDeleteNumber;
                    userPermissions.ItemPrint = newUp.ItemPrintNumber;
                    hasChanges = true;
                }                
            }

            // Stored rows below every rebuilt key are left over and removed. This includes all
            // stored rows when the procedure returned none for a positive userID.
            while (myI >= 0)
            {
                hasChanges = true;
                this.DataTable.Rows[myI--].Delete();               
            }
            // Update runs only when something changed, which saves a round trip when the rights
            // already match.
            if (hasChanges == true)
            {
                this.Update();
            }           
        }

        /// <summary>
        /// The table has no primary key and no UPDATE or DELETE text of its own, so both commands
        /// are built here. They match rows on the five key columns used by CompareKeys. RowID is
        /// written as a value, not used to find the row.
        /// </summary>
        public void OnPreUpdate(DbCommand insertCommand, DbCommand deleteCommand, DbCommand updateCommand, DbConnection connection)
        {
            updateCommand.CommandText = String.Format("UPDATE UserPermissions SET {0} = @{0}, {1} = @{1}, {2} = @{2}, {3} = @{3}, {4} = @{4}, {5} = @{5}, {6} = @{6} WHERE {7} = @{7} AND {8} = @{8} AND ({9} = @{9} OR ({9} IS NULL AND @{9} IS NULL)) AND ({10} = @{10} OR ({10} IS NULL AND @{10} IS NULL)) AND {11} = @{11}", UserPermissions.C_ROWID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_ITEMCREATE, UserPermissions.C_ITEMREAD, UserPermissions.C_ITEMUPDATE, UserPermissions.C_ITEMDELETE, UserPermissions.C_ITEMPRINT, UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_PERMISSIONORGID, UserPermissions.C_SECURITYGROUPID, UserPermissions.C_TYPECODE);

            // The Contains checks let this method run more than once on the same command without
            // adding a parameter twice.
            if (!updateCommand.Parameters.Contains(UserIDCol.DefaultParameterName)) AddParameter(updateCommand, UserIDCol);            
            if (!updateCommand.Parameters.Contains(OrgTraxIDCol.DefaultParameterName)) AddParameter(updateCommand, OrgTraxIDCol);            
            if (!updateCommand.Parameters.Contains(RowIDCol.DefaultParameterName)) AddParameter(updateCommand, RowIDCol);            
            if (!updateCommand.Parameters.Contains(AccountRelationshipCol.DefaultParameterName)) AddParameter(updateCommand, AccountRelationshipCol);            
            if (!updateCommand.Parameters.Contains(PermissionOrgIdCol.DefaultParameterName)) AddParameter(updateCommand, PermissionOrgIdCol);            
            if (!updateCommand.Parameters.Contains(SecurityGroupIDCol.DefaultParameterName)) AddParameter(updateCommand, SecurityGroupIDCol);            
            if (!updateCommand.Parameters.Contains(TypeCodeCol.DefaultParameterName)) AddParameter(updateCommand, TypeCodeCol);            
            if (!updateCommand.Parameters.Contains(ItemCreateCol.DefaultParameterName)) AddParameter(updateCommand, ItemCreateCol);            
            if (!updateCommand.Parameters.Contains(ItemReadCol.DefaultParameterName)) AddParameter(updateCommand, ItemReadCol);            
            if (!updateCommand.Parameters.Contains(ItemUpdateCol.DefaultParameterName)) AddParameter(updateCommand, ItemUpdateCol);            
            if (!updateCommand.Parameters.Contains(ItemDeleteCol.DefaultParameterName)) AddParameter(updateCommand, ItemDeleteCol);            
            if (!updateCommand.Parameters.Contains(ItemPrintCol.DefaultParameterName)) AddParameter(updateCommand, ItemPrintCol);           

            // DELETE needs only the five key parameters. AddDeleteParameters adds none, so these
            // are the only parameters the command gets.
            deleteCommand.CommandText = String.Format("DELETE FROM UserPermissions WHERE {0} = @{0} AND {1} = @{1} AND ({2} = @{2} OR ({2} IS NULL AND @{2} IS NULL)) AND ({3} = @{3} OR ({3} IS NULL AND @{3} IS NULL)) AND {4} = @{4}", UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_PERMISSIONORGID, UserPermissions.C_SECURITYGROUPID, UserPermissions.C_TYPECODE);

            if (!deleteCommand.Parameters.Contains(UserIDCol.DefaultParameterName)) AddParameter(deleteCommand, UserIDCol);            
            if (!deleteCommand.Parameters.Contains(OrgTraxIDCol.DefaultParameterName)) AddParameter(deleteCommand, OrgTraxIDCol);            
            if (!deleteCommand.Parameters.Contains(PermissionOrgIdCol.DefaultParameterName)) AddParameter(deleteCommand, PermissionOrgIdCol);            
            if (!deleteCommand.Parameters.Contains(SecurityGroupIDCol.DefaultParameterName)) AddParameter(deleteCommand, SecurityGroupIDCol);            
            if (!deleteCommand.Parameters.Contains(TypeCodeCol.DefaultParameterName)) AddParameter(deleteCommand, TypeCodeCol);            
        }

        /// <summary>
        /// Left empty because the interface requires it.
        /// </summary>
        public void OnPostUpdate ()
        {
        }

        /// <summary>
        /// Provide a static singleton implementation of the column dictionary.
        /// </summary>
        ///
        static UserPermissionsTable()
        {
            ColumnsDict[UserPermissions.C_USERID] = UserIDCol;
            ColumnsDict[UserPermissions.C_ORGTRAXID] = OrgTraxIDCol;
            ColumnsDict[UserPermissions.C_ROWID] = RowIDCol;
            ColumnsDict[UserPermissions.C_ACCOUNTRELATIONSHIP] = AccountRelationshipCol;
            ColumnsDict[UserPermissions.C_PERMISSIONORGID] = PermissionOrgIdCol;
            ColumnsDict[UserPermissions.C_SECURITYGROUPID] = SecurityGroupIDCol;
            ColumnsDict[UserPermissions.C_TYPECODE] = TypeCodeCol;
            ColumnsDict[UserPermissions.C_ITEMCREATE] = ItemCreateCol;
            ColumnsDict[UserPermissions.C_ITEMREAD] = ItemReadCol;
            ColumnsDict[UserPermissions.C_ITEMUPDATE] = ItemUpdateCol;
            ColumnsDict[UserPermissions.C_ITEMDELETE] = ItemDeleteCol;
            ColumnsDict[UserPermissions.C_ITEMPRINT] = ItemPrintCol;
        }

        /// <summary>
        /// Returns null for a name that is not a column of this table.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column col;
            ColumnsDict.TryGetValue(name, out col);
            return col;
        }

        /// <summary>
        /// Initialize a new UserPermissionsTable object.
        /// </summary>
        ///
        public UserPermissionsTable()
            : base(_model, _tableName)
        {
            // The empty identity column and empty key list mean the base class gets no key from
            // this table. Matching on update and delete comes from OnPreUpdate.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            // Load the columns into the DataTable
            _table.Columns.Add(new DataColumn(UserPermissions.C_USERID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ORGTRAXID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ROWID, typeof(Guid)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ACCOUNTRELATIONSHIP, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_PERMISSIONORGID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_SECURITYGROUPID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_TYPECODE, typeof(Int32)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ITEMCREATE, typeof(Boolean)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ITEMREAD, typeof(Boolean)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ITEMUPDATE, typeof(Boolean)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ITEMDELETE, typeof(Boolean)));
            _table.Columns.Add(new DataColumn(UserPermissions.C_ITEMPRINT, typeof(Boolean)));
        }

        /// <summary>
        /// Provide a new UserPermissions object, complete with a new DataRow.
        /// </summary>
        /// <remarks>
        /// The row has not yet been added to the DataTable.
        /// </remarks>
        ///
        public UserPermissions NewRow()
        {
            // Make a new row
            DataRow row = _table.NewRow();
            UserPermissions obj = new UserPermissions(this, row);
            return obj;
        }

        /// <summary>
        /// Provide a new UserPermissions object, which has been added to the internal DataTable.
        /// </summary>
        ///
        public UserPermissions AddNewRow()
        {
            UserPermissions obj = NewRow();
            this.Add(obj);
            return obj;
        }

        /// <summary>
        /// Get a UserPermissions object for the given DataRow index.
        /// </summary>
        ///
        public UserPermissions this[int idx]
        {            
            get
            {                
                DataRow row = DataTable.Rows[idx];
                UserPermissions userPermissions = new UserPermissions(this, row);
                return userPermissions;
            }
        }

        /// <summary>Add the INSERT command parameters</summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, UserIDCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, AccountRelationshipCol);
            AddParameter(command, PermissionOrgIdCol);
            AddParameter(command, SecurityGroupIDCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, ItemCreateCol);
            AddParameter(command, ItemReadCol);
            AddParameter(command, ItemUpdateCol);
            AddParameter(command, ItemDeleteCol);
            AddParameter(command, ItemPrintCol);
        }

        /// <summary>Add the UPDATE command parameters</summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, UserIDCol);
            AddParameter(command, OrgTraxIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, AccountRelationshipCol);
            AddParameter(command, PermissionOrgIdCol);
            AddParameter(command, SecurityGroupIDCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, ItemCreateCol);
            AddParameter(command, ItemReadCol);
            AddParameter(command, ItemUpdateCol);
            AddParameter(command, ItemDeleteCol);
            AddParameter(command, ItemPrintCol);
        }

        /// <summary>Add the DELETE command parameters</summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
        }

        /// <summary>
        /// Each call returns a new read-only wrapper over the current rows. Its setter refuses
        /// changes.
        /// </summary>
        public IList<UserPermissions> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        private sealed class TypedReadOnlyTableWrapper: ReadOnlyTableWrapper<UserPermissions>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            { }

            public override UserPermissions this[int index]
            {
                // A new UserPermissions is made on each access, so two reads of one index are
                // different objects over the same DataRow.
                get { return new UserPermissions(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
    }

    public class UserPermissions: Row, IComparable
    {
        /// <summary>
        /// Orders by UserID, OrgTraxID, PermissionOrgId, SecurityGroupID and TypeCode, the order
        /// used by FillByUser's ORDER BY and by the UPDATE and DELETE WHERE clauses. A null other
        /// gives 1, and because result is then non-zero no field of other is read.
        /// </summary>
        public int CompareKeys(UserPermissions other)
        {
            int result = 0;
            if (other == null) result = 1;
            if (result == 0) result = UserID.CompareTo(other.UserID);
            if (result == 0) result = OrgTraxID.CompareTo(other.OrgTraxID);
            if (result == 0) result = PermissionOrgId.CompareTo(other.PermissionOrgId);
            if (result == 0) result = SecurityGroupID.CompareTo(other.SecurityGroupID);
            if (result == 0) result = TypeCode.CompareTo(other.TypeCode);
            return result;
        }
        /// <summary>
        /// Compares the non-key columns. This side is read through the Number getters and other
        /// through the bool getters, so it expects this to wrap a procedure result row and other a
        /// row of this table. A null other gives 1.
        /// </summary>
        public int CompareValues(UserPermissions other)
        {
            int result = 0;
            if (other == null) result = 1;
            if (result.Equals(0)) result = AccountRelationship.CompareTo(other.AccountRelationship);
            if (result.Equals(0)) result = ItemCreateNumber.CompareTo(other.ItemCreate);
            if (result.Equals(0)) result = ItemReadNumber.CompareTo(other.ItemRead);
            if (result.Equals(0)) result = ItemUpdateNumber.CompareTo(other.ItemUpdate);
            if (result.Equals(0)) result = ItemDeleteNumber.CompareTo(other.ItemDelete);
            if (result.Equals(0)) result = ItemPrintNumber.CompareTo(other.ItemPrint);

            return result;
        }

        /// <summary>Compares this with Other: value less than 0 for less than, 0 for equal, value greater than 0 for greater than.</summary>
        public int CompareTo(Object obj)
        {
            // Gives 1 for null. An object that is not a UserPermissions becomes null through the
            // cast and also ends as 1.
            return (obj == null) ? 1 : this.CompareTo(obj as UserPermissions);
        }
        /// <summary>
        /// Compares keys first, then values, so the order is the one the merge relies on with
        /// values breaking ties.
        /// </summary>
        public int CompareTo(UserPermissions other)
        {
            int result = CompareKeys(other);
            if (result.Equals(0)) result = CompareValues(other);

            return result;
        }
        

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_USERID = "UserID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ORGTRAXID = "OrgTraxID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ROWID = "RowID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ACCOUNTRELATIONSHIP = "AccountRelationship";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_PERMISSIONORGID = "PermissionOrgId";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_SECURITYGROUPID = "SecurityGroupID";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_TYPECODE = "TypeCode";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ITEMCREATE = "ItemCreate";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ITEMREAD = "ItemRead";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ITEMUPDATE = "ItemUpdate";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ITEMDELETE = "ItemDelete";

        /// <summary>
        /// Provide a readable column name for Database Queries
        /// </summary>
        public static readonly string C_ITEMPRINT = "ItemPrint";

        /// <summary>
        /// Initialize a new UserPermissions object for the given DataRow.
        /// </summary>
        /// 
        public UserPermissions(Table table, DataRow row)
            : base(table, row)
        { }

        /// <summary>
        /// Get or set the UserID value. The value coming 
        /// from Get Return Value. UserID can not be NULL.
        /// </summary>
        public int UserID
        {
            get { return this.GetField(C_USERID, Int32.MinValue); }
            set { this.SetField(C_USERID, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the OrgTraxID value. The value coming 
        /// from Get Return Value. OrgTraxID can not be NULL.
        /// </summary>
        public int OrgTraxID
        {
            get { return this.GetField(C_ORGTRAXID, Int32.MinValue); }
            set { this.SetField(C_ORGTRAXID, value, Int32.MinValue); }
        }
 
        /// <summary>
        /// This method overrides the <see cref="Row"/> RowID property.
        /// Get returns full RowID key.  To speed performance, use base.GetField/SetField.
        /// </summary>
        public override System.Guid RowID
        {
            get { return this.GetField(C_ROWID, Guid.Empty); }
            set { this.SetField(C_ROWID, value); }
        }

        /// <summary>
        /// Get or set the AccountRelationship value. The value coming 
        /// from Get Return Value. AccountRelationship can not be NULL.
        /// </summary>
        public int AccountRelationship
        {
            get { return this.GetField(C_ACCOUNTRELATIONSHIP, Int32.MinValue); }
            set { this.SetField(C_ACCOUNTRELATIONSHIP, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the PermissionOrgId value. The value coming 
        /// from Get Return Value. PermissionOrgId can not be NULL.
        /// </summary>
        public int PermissionOrgId
        {
            get { return this.GetField(C_PERMISSIONORGID, Int32.MinValue); }
            set { this.SetField(C_PERMISSIONORGID, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the SecurityGroupID value. The value coming 
        /// from Get Return Value. SecurityGroupID can not be NULL.
        /// </summary>
        public int SecurityGroupID
        {
            get { return this.GetField(C_SECURITYGROUPID, Int32.MinValue); }
            set { this.SetField(C_SECURITYGROUPID, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the TypeCode value. The value coming 
        /// from Get Return Value. TypeCode can not be NULL.
        /// </summary>
        public int TypeCode
        {
            get { return this.GetField(C_TYPECODE, Int32.MinValue); }
            set { this.SetField(C_TYPECODE, value, Int32.MinValue); }
        }

        /// <summary>
        /// Get or set the ItemCreate value. The value coming 
        /// from Get Return Value. ItemCreate can not be NULL.
        /// </summary>
        public bool ItemCreate
        {
            get { return this.GetField(C_ITEMCREATE, false); }
            set { this.SetField(C_ITEMCREATE, value); }
        }

        /// <summary>
        /// Reads the column with an integer default of 0 and treats any non-zero value as true.
        /// This lets the merge read flags from result rows whose type need not be Boolean. It has
        /// no setter, and writes go through ItemCreate. The other Number getters work the same way.
        /// </summary>
        public bool ItemCreateNumber
        {
            get { return this.GetField(C_ITEMCREATE, 0) != 0; }
        }
        /// <summary>
        /// Get or set the ItemRead value. The value coming 
        /// from Get Return Value. ItemRead can not be NULL.
        /// </summary>
        public bool ItemRead
        {
            get { return this.GetField(C_ITEMREAD, false); }
            set { this.SetField(C_ITEMREAD, value); }
        }

        public bool ItemReadNumber
        {
            get { return this.GetField(C_ITEMREAD, 0) != 0; }
        }
        /// <summary>
        /// Get or set the ItemUpdate value. The value coming 
        /// from Get Return Value. ItemUpdate can not be NULL.
        /// </summary>
        public bool ItemUpdate
        {
            get { return this.GetField(C_ITEMUPDATE, false); }
            set { this.SetField(C_ITEMUPDATE, value); }
        }

        public bool ItemUpdateNumber
        {
            get { return this.GetField(C_ITEMUPDATE, 0) != 0; }
        }
        /// <summary>
        /// Get or set the ItemDelete value. The value coming 
        /// from Get Return Value. ItemDelete can not be NULL.
        /// </summary>
        public bool ItemDelete
        {
            get { return this.GetField(C_ITEMDELETE, false); }
            set { this.SetField(C_ITEMDELETE, value); }
        }

        public bool ItemDeleteNumber
        {
            get { return this.GetField(C_ITEMDELETE, 0) != 0; }
        }
        /// <summary>
        /// Get or set the ItemPrint value. The value coming 
        /// from Get Return Value. ItemPrint can not be NULL.
        /// </summary>
        public bool ItemPrint
        {
            get { return this.GetField(C_ITEMPRINT, false); }
            set { this.SetField(C_ITEMPRINT, value); }
        }

        public bool ItemPrintNumber
        {
            get { return this.GetField(C_ITEMPRINT, 0) != 0; }
        }

        /// <summary>
        /// Standard ToString() method override
        /// </summary>
        /// 
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Identify Row type
            sb.Append("UserPermissions Row");

            // Identify each column name and value
            sb.Append(" | " + C_USERID + "="); sb.Append(UserID);
            sb.Append(" | " + C_ORGTRAXID + "="); sb.Append(OrgTraxID);
            sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
            sb.Append(" | " + C_ACCOUNTRELATIONSHIP + "="); sb.Append(AccountRelationship);
            sb.Append(" | " + C_PERMISSIONORGID + "="); sb.Append(PermissionOrgId);
            sb.Append(" | " + C_SECURITYGROUPID + "="); sb.Append(SecurityGroupID);
            sb.Append(" | " + C_TYPECODE + "="); sb.Append(TypeCode);
            sb.Append(" | " + C_ITEMCREATE + "="); sb.Append(ItemCreate);
            sb.Append(" | " + C_ITEMREAD + "="); sb.Append(ItemRead);
            sb.Append(" | " + C_ITEMUPDATE + "="); sb.Append(ItemUpdate);
            sb.Append(" | " + C_ITEMDELETE + "="); sb.Append(ItemDelete);
            sb.Append(" | " + C_ITEMPRINT + "="); sb.Append(ItemPrint);

            return sb.ToString();
        }
    }
}
