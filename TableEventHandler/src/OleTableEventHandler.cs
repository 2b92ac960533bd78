/*
 * Runs inserts, updates and fills for one table through an OleDbDataAdapter. Update hooks this
 * handler's row events onto the adapter, sets the insert, delete and update commands from the
 * event arguments, and runs the adapter. While it runs, Table_RowUpdating stamps the audit columns
 * RowID, RowCreated, RowVersion and RowStatus into the outgoing parameters and the DataRow.
 * Table_RowUpdated then reads back the generated identity after each insert. AddParameter builds
 * those commands' parameters, each either constant or bound to a source column.
 */
namespace Elledor.DataAccess.EventHandlers
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using Elledor.DataAccess;
	using Elledor.DataAccess.Interface;


	public class OleTableEventHandler : TableEventHandler<OleDbDataAdapter> 
	{
		public OleTableEventHandler(ITable t) : base(t)
		{}

		/// <summary>
		/// Parameters are found by SourceColumn, so only those bound to a column are stamped. Each
		/// stamped value is also written to the row, so the DataRow ends up holding exactly what
		/// was sent.
		/// </summary>
		private void Table_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
		{
			if (e.StatementType == System.Data.StatementType.Insert)
			{
				// Uses local time and drops fractional seconds: 10:15:30.734 becomes 10:15:30.
				// RowCreated and RowVersion share this one value.
				DateTime time = DateTime.Now;
				time = new DateTime(time.Year, time.Month, time.Day
					, time.Hour, time.Minute, time.Second);

				foreach(OleDbParameter param in e.Command.Parameters)
				{
					switch(param.SourceColumn)
					{
						case "RowID":
							// An existing RowID is kept; only an unset one gets a fresh Guid.
							if (e.Row["RowID"] == DBNull.Value)
							{
								param.Value = Guid.NewGuid();
								e.Row["RowID"] = param.Value;
							}
							break;
						// Like RowID, RowCreated and RowVersion are stamped only when not yet set.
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
							// R when the table's IsReplicate is set, otherwise C. It is always
							// overwritten, whatever the row held.
							param.Value = (base.Table.IsReplicate ? "R" : "C");
							e.Row["RowStatus"] = param.Value;
							break;
					}
				}
			}
			else if (e.StatementType == System.Data.StatementType.Update)
			{
				// Truncated to whole seconds the same way as on insert.
				DateTime time = DateTime.Now;
				time = new DateTime(time.Year, time.Month, time.Day
					, time.Hour, time.Minute, time.Second);
				foreach(OleDbParameter param in e.Command.Parameters)
				{
					switch(param.SourceColumn)
					{
						// A replicated row keeps its incoming RowVersion; any other row, or one
						// with no version yet, gets the current time.
						case "RowVersion":
							if (!(base.Table.IsReplicate && (e.Row["RowVersion"] != DBNull.Value)))
							{
								param.Value = time;
								e.Row["RowVersion"] = param.Value;
							}
							break;
						case "RowStatus":
							// U for a local update, R for a replicate table; any earlier status is
							// overwritten.
							param.Value = (base.Table.IsReplicate ? "R" : "U");
							e.Row["RowStatus"] = param.Value;
							break;
					}
				}
			}
		}

        private void Table_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            base.RaiseExceptionIfNecessary(e);
            if (string.IsNullOrEmpty(Table.IdentityColumn) || (e.StatementType != System.Data.StatementType.Insert))
                return;

            // Runs on the insert's own connection and transaction, so @@IDENTITY returns the value
            // that insert just generated.
            IDbCommand cmd = e.Command.Connection.CreateCommand();
            cmd.Transaction = e.Command.Transaction;
            cmd.CommandText = "SELECT @@IDENTITY";
            // Converted to an int and written into the row's identity column.
            e.Row[this.Table.IdentityColumn] = Convert.ToInt32(cmd.ExecuteScalar());
        }

		public override void Update(TableEventArgs e)
		{
			// If the adapter is not an OleDbDataAdapter, Update does nothing at all.
			OleDbDataAdapter Adapter = e.Adapter as OleDbDataAdapter;
			if (Adapter != null)
			{
				Adapter.RowUpdated += new OleDbRowUpdatedEventHandler(Table_RowUpdated);
				Adapter.RowUpdating += new OleDbRowUpdatingEventHandler(Table_RowUpdating);
				Adapter.InsertCommand = (OleDbCommand) e.InsertCommand;
				Adapter.DeleteCommand = (OleDbCommand) e.DeleteCommand;
				Adapter.UpdateCommand = (OleDbCommand) e.UpdateCommand;
				// During this call the row events fire around each changed row's command.
				Adapter.Update(e.Table); 
			}
		}

		public override void Fill(TableEventArgs e)
		{
			// If the adapter is not an OleDbDataAdapter, no fill takes place.
			OleDbDataAdapter Adapter = e.Adapter as OleDbDataAdapter;
			if (Adapter != null)
			{
				Adapter.SelectCommand = (OleDbCommand) e.SelectCommand;
				Adapter.Fill(e.Table);
			}
		}

        public override void AddParameter(AddParameterEventArgs e)
        {
            OleDbCommand cmd = (OleDbCommand)e.Command;
            OleDbParameter parms = cmd.CreateParameter();
            // Type names are matched exactly, case included. Any other name leaves the parameter's
            // OleDbType at its default.
            if (e.DbType.Equals("DateTime"))
                parms.OleDbType = OleDbType.DBTimeStamp;
            else if (e.DbType.Equals("String"))
                parms.OleDbType = OleDbType.VarChar;
            else if (e.DbType.Equals("Int32"))
                parms.OleDbType = OleDbType.Integer;
            else if (e.DbType.Equals("Guid"))
                parms.OleDbType = OleDbType.Guid;
            else if (e.DbType.Equals("Boolean"))
                parms.OleDbType = OleDbType.Boolean;
            else if (e.DbType.Equals("Binary"))
                parms.OleDbType = OleDbType.Binary;
            else if (e.DbType.Equals("Varbinary"))
                parms.OleDbType = OleDbType.VarBinary;
            else if (e.DbType.Equals("Image"))
                parms.OleDbType = OleDbType.LongVarBinary;

            parms.ParameterName = e.ParameterName; 
            // A non-null Value gives a constant parameter. Otherwise the parameter is bound to
            // SourceColumn, so the adapter reads that column from each row, and the row stamping
            // can see it.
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
