/*
 * Purges incident data using SQL read from an embedded XML resource with a "count" group and a
 * "delete" group of per-table statements. Both public methods build a transaction-bound command
 * carrying @IncidentID and pass it to the private static worker. The worker runs every count
 * first, throws PurgeDataException if any count is above zero, and then runs the deletes. The
 * batch method purges all closed incidents in one shared transaction, while the single-incident
 * method opens its own connection.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Elledor.DataAccess.Replication
{
    public class PurgeDataHandler
    {
        public void RemoveClosedDeviceIncidents()
        {
            TransactionManager mgr = new TransactionManager();
            TableCache cache = new TableCache(mgr);
            DbCommand cmd = null;
            try
            {
                mgr.Open("Incident");

                IncidentTable incidentTable = cache.GetTable<IncidentTable>(false);
                incidentTable.FillWithClosedIncidents();

                // With no closed incidents, no statements are loaded and nothing is committed,
                // though the finally block still closes the manager.
                if (incidentTable.DataTable.Rows.Count > 0)
                {
                    XElement statements = GetStatements();

                    cmd = mgr.Transaction.Connection.CreateCommand();
                    cmd.Transaction = mgr.Transaction;

                    foreach (Incident incident in incidentTable.Rows)
                    {
                        // The parameter collection is cleared on each pass, so the shared command
                        // carries only the current incident's @IncidentID.
                        DbParameter param = cmd.CreateParameter();
                        param.ParameterName = "@IncidentID";
                        param.Value = incident.IncidentID;
                        param.DbType = DbType.Int32;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(param);

                        PurgeDataHandler.RemoveDeviceIncident(incident.IncidentID, cmd, statements);
                    }

                    // The single commit means a PurgeDataException for any incident rolls back the
                    // deletes already made for earlier incidents.
                    mgr.Commit();
                }
            }
            catch
            {
                mgr.Rollback();
                throw;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                mgr.Close();
                cache.Dispose();
            }
        }

        public void RemoveDeviceIncident(int incidentID)
        {
            XElement statements = GetStatements();

            ConnectionFactory factory = null;
            DbConnection conn = null;
            DbTransaction tx = null;
            DbCommand cmd = null;

            try
            {
                factory = new ConnectionFactory("Incident");
                conn = factory.Open();
                // One transaction covers the checks and the deletes, so a failing step leaves this
                // incident's rows untouched.
                tx = conn.BeginTransaction();

                cmd = conn.CreateCommand();
                cmd.Transaction = tx;
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@IncidentID";
                param.Value = incidentID;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                PurgeDataHandler.RemoveDeviceIncident(incidentID, cmd, statements);

                tx.Commit();
            }
            catch
            {
                if (tx != null)
                {
                    tx.Rollback();
                }
                throw;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                if (tx != null)
                {
                    tx.Dispose();
                }
                if (conn != null)
                {
                    // The connection goes back to the factory rather than being disposed.
                    factory.ReturnConnection(conn);
                }
            }
        }

        private static void RemoveDeviceIncident(int incidentID, DbCommand cmd, XElement commands)
        {
            //..PRE-CHECK: Make sure all records are exported
            foreach (var item in commands.Element("count").Elements("cmd").Select(e => new { Table = e.Attribute("table").Value, SQL = e.Value }))
            {
                cmd.CommandText = item.SQL;
                // Non-int results are skipped; for example, a count of 3 throws for that table,
                // while 0 lets the loop continue.
                int? result = cmd.ExecuteScalar() as int?;
                if (result.HasValue)
                {
                    Debug.WriteLine(string.Format("Records found: {0} - {1}", item.Table, result));
                    if (result.Value > 0)
                    {
                        throw new PurgeDataException(incidentID, item.Table);
                    }
                }
            }

            //..DELETE ALL RECORDS
            foreach (var item in commands.Element("delete").Elements("cmd").Select(e => new { Table = e.Attribute("table").Value, SQL = e.Value }))
            {
                cmd.CommandText = item.SQL;
                // The deleted-row count only goes to debug output, so deleting zero rows is not an
                // error.
                int result = cmd.ExecuteNonQuery();
                Debug.WriteLine(string.Format("Records deleted: {0} - {1}", item.Table, result));
            }
        }

        private static XElement GetStatements()
        {
            // The resource is re-read on every call, with comments and processing instructions
            // skipped so that element values hold the SQL.
            using (Stream stream = typeof(PurgeDataHandler).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.purgecmds.xml"))
            {
                XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { IgnoreComments = true, IgnoreProcessingInstructions = true, IgnoreWhitespace = true });
                try
                {
                    return XElement.Load(reader);
                }
                finally
                {
                    reader.Close();
                }
            }
        }
    }
}
