/*
 * Connects the generic table event handler to SQL Server Compact data adapters. Fill and Update
 * take an adapter and commands from TableEventArgs and run them only when the adapter is a
 * SqlCeDataAdapter. Before Update, two adapter handlers are attached: one stamps bookkeeping
 * columns on inserted and updated rows, and the other reads back identity values after inserts.
 * AddParameter builds typed SqlCe parameters from a type name string.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.EventHandlers
{
    public class CeTableEventHandler : TableEventHandler<SqlCeDataAdapter>
    {
        public CeTableEventHandler(ITable t)
            : base(t)
        {

        }
        /// <summary>
        /// Fills the RowID, RowCreated, RowVersion and RowStatus parameters and writes the same
        /// values into the DataRow, so the row matches what is stored. Only parameters whose
        /// SourceColumn has one of these names are touched. One timestamp serves the whole row, so
        /// the RowCreated and RowVersion of a new row are equal.
        /// </summary>
        private void Table_RowUpdating(object sender, SqlCeRowUpdatingEventArgs e)
        {
            if (e.StatementType == System.Data.StatementType.Insert)
            {
                var utcNow = DateTime.UtcNow;
                foreach (SqlCeParameter parameter in e.Command.Parameters)
                {
                    switch (parameter.SourceColumn)
                    {
                        case "RowID":
                            // Existing values are kept; only a DBNull RowID gets a new Guid.
                            if (e.Row["RowID"] == Convert.DBNull)
                            {
                                parameter.Value = Guid.NewGuid();
                                e.Row["RowID"] = parameter.Value;
                            }
                            break;
                        case "RowCreated":
                            if (e.Row["RowCreated"] == Convert.DBNull)
                            {
                                parameter.Value = utcNow;
                                e.Row["RowCreated"] = utcNow;
                            }
                            break;
                        case "RowVersion":
                            if (e.Row["RowVersion"] == Convert.DBNull)
                            {
                                parameter.Value = utcNow;
                                e.Row["RowVersion"] = utcNow;
                            }
                            break;
                        case "RowStatus":
                            // The status is always overwritten on insert: 'R' for a replicate
                            // table, otherwise 'C'.
                            parameter.Value = this.Table.IsReplicate ? "R" : "C";
                            e.Row["RowStatus"] = parameter.Value;
                            break;
                    }
                }
            }
            else if(e.StatementType == System.Data.StatementType.Update)
            {
                var utcNow = DateTime.UtcNow;
                foreach(SqlCeParameter parameter in e.Command.Parameters)
                {
                    switch (parameter.SourceColumn)
                    {
                        case "RowVersion":
                            // On a replicate table, a RowVersion that already has a value is kept;
                            // otherwise it is set to the current UTC time.
                            if (this.Table.IsReplicate && e.Row["RowVersion"] != Convert.DBNull)
                                break; // Let RowVersion be udpated by machine.
                            parameter.Value = utcNow;
                            e.Row["RowVersion"] = parameter.Value;
                            break;

                        case "RowStatus":
                            // 'R' for a replicate table, otherwise 'U' on update.
                            parameter.Value = this.Table.IsReplicate ? "R" : "U";
                            e.Row["RowStatus"] = parameter.Value;
                            break;
                    }
                }
            }
        }
        private void Table_RowUpdated(object sender, SqlCeRowUpdatedEventArgs e)
        {
            this.RaiseExceptionIfNecessary(e);

            if (string.IsNullOrEmpty(Table.IdentityColumn))
                return;

            int newIdentity = 0;
            if (e.StatementType == System.Data.StatementType.Insert)
            {
                var cmd = e.Command.Connection.CreateCommand();
                cmd.Transaction = e.Command.Transaction;
                cmd.CommandText = "SELECT @@IDENTITY";
                object val = cmd.ExecuteScalar();
                if (val != null && val != Convert.DBNull)
                {
                    newIdentity = Convert.ToInt32(val);
                    e.Row[Table.IdentityColumn] = newIdentity;
                }
                // When the query returns null or DBNull, the column is set to 0.
                e.Row[Table.IdentityColumn] = newIdentity;
            }
        }
        /// <summary>
        /// Attaches the two row handlers, assigns the insert, delete and update commands, and then
        /// writes the table's changes. Commands that are not SqlCeCommand become null through the
        /// as casts, and a non-SqlCe adapter makes the call do nothing.
        /// </summary>
        public override void Update(TableEventArgs e)
        {
            var ada = e.Adapter as SqlCeDataAdapter;
            if (ada != null)
            {
                ada.RowUpdated += new SqlCeRowUpdatedEventHandler(Table_RowUpdated);
                ada.RowUpdating += new SqlCeRowUpdatingEventHandler(Table_RowUpdating);
                ada.InsertCommand = e.InsertCommand as SqlCeCommand;
                ada.DeleteCommand = e.DeleteCommand as SqlCeCommand;
                ada.UpdateCommand = e.UpdateCommand as SqlCeCommand;
                ada.Update(e.Table);
            }
        }

        /// <summary>
        /// Assigns the select command and fills the table; does nothing when the adapter is not a
        /// SqlCeDataAdapter.
        /// </summary>
        public override void Fill(TableEventArgs e)
        {
            var ada = e.Adapter as SqlCeDataAdapter;
            if (ada != null)
            {
                ada.SelectCommand = e.SelectCommand as SqlCeCommand;
                ada.Fill(e.Table);
            }
        }

        /// <summary>
        /// Maps the DbType string to a SqlDbType by comparing it with CLR type names. The expected
        /// strings are therefore 'DateTime', 'String', 'Int32', 'Guid' and 'Boolean', plus the
        /// literals 'Binary', 'Varbinary' and 'Image'. The comparison is case-sensitive, and an
        /// unmatched name leaves the provider's default type.
        /// </summary>
        public override void AddParameter(AddParameterEventArgs e)
        {
            var cmd = e.Command as SqlCeCommand;
            var param = cmd.CreateParameter();
            if (e.DbType.Equals(typeof(DateTime).Name))
            {
                param.SqlDbType = SqlDbType.DateTime;
            }
            else if (e.DbType.Equals(typeof(string).Name))
            {
                param.SqlDbType = SqlDbType.NVarChar;
            }
            else if (e.DbType.Equals(typeof(int).Name))
            {
                param.SqlDbType = SqlDbType.Int;
            }
            else if (e.DbType.Equals(typeof(Guid).Name))
            {
                param.SqlDbType = SqlDbType.UniqueIdentifier;
            }
            else if (e.DbType.Equals(typeof(bool).Name))
            {
                param.SqlDbType = SqlDbType.Bit;
            }
            else if (e.DbType.Equals("Binary"))
            {
                param.SqlDbType = SqlDbType.Binary;
            }
            else if (e.DbType.Equals("Varbinary"))
            {
                param.SqlDbType = SqlDbType.VarBinary;
            }
            else if (e.DbType.Equals("Image"))
            {
                param.SqlDbType = SqlDbType.Image;
            }

            param.ParameterName = e.ParameterName;

            // A supplied value makes the parameter fixed. Otherwise it is bound to SourceColumn,
            // so the adapter takes the value from each row; that binding is also how the
            // row-updating handler finds the bookkeeping columns.
            if (e.Value != null)
                param.Value = e.Value;
            else
                param.SourceColumn = e.SourceColumn;

            cmd.Parameters.Add(param);
        }
    }
        
}
