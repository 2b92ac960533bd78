/*
 * Runs inserts, updates and fills for one table through a SqlDataAdapter. Update hooks this
 * handler's row events onto the adapter, sets the insert, delete and update commands from the
 * event arguments, and runs the adapter. Table_RowUpdating stamps RowID, RowCreated, RowVersion
 * and RowStatus into both the parameters and the DataRow. Table_RowUpdated reads back the
 * generated identity after each insert. Timestamps here are UTC and keep their fractional seconds.
 * Update, Fill and the identity read-back each time themselves with Logger.GetTimeMilliSeconds and
 * report through Logger.PerfMon.
 */
namespace Elledor.DataAccess.EventHandlers
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Elledor.DataAccess;
	using Elledor.DataAccess.Interface;


	public class SqlTableEventHandler : TableEventHandler<SqlDataAdapter> 
	{
		public SqlTableEventHandler(ITable t) : base(t)
		{}

		/// <summary>
		/// Only parameters bound to a SourceColumn are touched. Each stamped value is copied into
		/// the row, so the row matches what was sent.
		/// </summary>
		private void Table_RowUpdating(object sender, SqlRowUpdatingEventArgs e)
		{
			if (e.StatementType == System.Data.StatementType.Insert)
			{
				// A single UTC instant is shared by RowCreated and RowVersion. It is not
				// truncated, unlike a local timestamp cut to whole seconds.
				DateTime time = DateTime.UtcNow;

				foreach(SqlParameter param in e.Command.Parameters)
				{
					switch(param.SourceColumn)
					{
						case "RowID":
							// A preset RowID is kept; only DBNull gets a new Guid.
							if (e.Row["RowID"] == DBNull.Value)
							{
								param.Value = Guid.NewGuid();
								e.Row["RowID"] = param.Value;
							}
							break;
						case "RowCreated":
							if (e.Row["RowCreated"] == DBNull.Value)
							{
								param.Value = time;
								e.Row["RowCreated"] = time;
							}
							break;
						case "RowVersion":
							if (e.Row["RowVersion"] == DBNull.Value)
							{
								param.Value = time;
								e.Row["RowVersion"] = time;
							}
							break;
						case "RowStatus":
                            // R for a replicate table, C otherwise. This is set on every insert,
                            // whatever the row held.
                            param.Value = (base.Table.IsReplicate ? "R" : "C");
							e.Row["RowStatus"] = param.Value;
							break;
					}
				}
			}
			else if (e.StatementType == System.Data.StatementType.Update)
			{
				DateTime time = DateTime.UtcNow;
                foreach (SqlParameter param in e.Command.Parameters)
                {
                    switch (param.SourceColumn)
                    {
                        case "RowVersion":
                            // A replicate table keeps an incoming RowVersion. Every other case,
                            // including a replicate row with no version, gets the current UTC
                            // time.
                            if (!(base.Table.IsReplicate && (e.Row["RowVersion"] != DBNull.Value)))
                            {
                                param.Value = time;
                                e.Row["RowVersion"] = param.Value;
                            }
                            break;
                        case "RowStatus":
                            // U for a local update, R for a replicate table.
                            param.Value = (base.Table.IsReplicate ? "R" : "U");
                            e.Row["RowStatus"] = param.Value;
                            break;
                    }
                }
			}
		}

		private void Table_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
            base.RaiseExceptionIfNecessary(e);
            // Without an identity column nothing is timed or logged. With one, every statement
            // type is timed, though only inserts query.
            if (string.IsNullOrEmpty(Table.IdentityColumn)) return;
            //if identity column exists in the table, read back the generated value
            int ident = 0;
            long start = Logger.GetTimeMilliSeconds();
			if (e.StatementType == System.Data.StatementType.Insert)
			{
				// Runs on the insert's connection and transaction, so @@IDENTITY belongs to that
				// insert.
				IDbCommand cmd = e.Command.Connection.CreateCommand();
                cmd.Transaction = e.Command.Transaction;
                cmd.CommandText = "SELECT @@IDENTITY";
                object val = cmd.ExecuteScalar();
                // If the query yields null or DBNull, the row's identity column is left untouched.
                if ((val != null) && (val != DBNull.Value))
                {
                    ident = Convert.ToInt32(val);
                    e.Row[this.Table.IdentityColumn] = ident;
                }
			}
            long end = Logger.GetTimeMilliSeconds();
            // Logs the elapsed time together with the text of the command that raised the event.
            Logger.PerfMon(start, end, "Table_RowUpdated :"  + e.Command.CommandText, LogType.TableEventHandler);
        
		}

		public override void Update(TableEventArgs e)
		{
            long t1 = Logger.GetTimeMilliSeconds();
			// If the adapter is not a SqlDataAdapter, nothing is sent, but the timing is still
			// logged with 0 rows.
			SqlDataAdapter Adapter = e.Adapter as SqlDataAdapter;
            int updRows = 0;
			if (Adapter != null)
			{
				Adapter.RowUpdated += new SqlRowUpdatedEventHandler(Table_RowUpdated);
				Adapter.RowUpdating += new SqlRowUpdatingEventHandler(Table_RowUpdating);
				Adapter.InsertCommand = (SqlCommand) e.InsertCommand;
				Adapter.DeleteCommand = (SqlCommand) e.DeleteCommand;
				Adapter.UpdateCommand = (SqlCommand) e.UpdateCommand;
                // The row events fire during this call, and the adapter's return value becomes the
                // logged row count.
                updRows = Adapter.Update(e.Table); 
			}
            long t2 = Logger.GetTimeMilliSeconds();
            // Produces a message such as "Orders | UpdateEvent | Rows Updated= 3".
            Logger.PerfMon(t1, t2, e.Table.TableName + " | UpdateEvent | Rows Updated= " + updRows, LogType.TableEventHandler);
		}

		public override void Fill(TableEventArgs e)
		{
 
            long t1 = Logger.GetTimeMilliSeconds();
			SqlDataAdapter Adapter = e.Adapter as SqlDataAdapter;
			if (Adapter != null)
			{
				Adapter.SelectCommand = (SqlCommand) e.SelectCommand;
				Adapter.Fill(e.Table);
			}
            long t2 = Logger.GetTimeMilliSeconds();
            // The message reads table, FillEvent, whether the select ran in a transaction, and the
            // SQL, for example "Orders | FillEvent | Trans | True | SELECT ...".
            StringBuilder strMsg = new StringBuilder();
            strMsg.Append(e.Table.TableName);
            strMsg.Append(" | FillEvent | Trans | ");
            strMsg.Append(((SqlCommand)e.SelectCommand).Transaction != null);
            strMsg.Append(" | ");
            strMsg.Append(e.SelectCommand.CommandText);
            Logger.PerfMon(t1, t2, strMsg.ToString(), LogType.TableEventHandler);
		}
        public override void AddParameter(AddParameterEventArgs e)
        {
            SqlCommand cmd = (SqlCommand)e.Command;
            SqlParameter parms = cmd.CreateParameter();
            // Exact name matches map to SqlDbType, for instance Guid to UniqueIdentifier and
            // Boolean to Bit. Unknown names leave the default type.
            if (e.DbType.Equals("DateTime")) 
                parms.SqlDbType = SqlDbType.DateTime;
            else if (e.DbType.Equals("String"))
                parms.SqlDbType = SqlDbType.VarChar;
            else if (e.DbType.Equals("Int32"))
                parms.SqlDbType = SqlDbType.Int;
            else if (e.DbType.Equals("Guid"))
                parms.SqlDbType = SqlDbType.UniqueIdentifier;
            else if (e.DbType.Equals("Boolean"))
                parms.SqlDbType = SqlDbType.Bit;
            else if (e.DbType.Equals("Binary"))
                parms.SqlDbType = SqlDbType.Binary;
            else if (e.DbType.Equals("Varbinary"))
                parms.SqlDbType = SqlDbType.VarBinary;
            else if (e.DbType.Equals("Image"))
                parms.SqlDbType = SqlDbType.Image;
            parms.ParameterName = e.ParameterName; 
            // A non-null Value fixes the parameter. Otherwise it is bound to SourceColumn, so the
            // adapter takes each row's value and the row stamping can recognise it.
            if (e.Value != null)
            {
                parms.Value = e.Value;
            }
            else
            {
                parms.SourceColumn = e.SourceColumn;
            } 
            cmd.Parameters.Add(parms);
            
        }
    }
}
