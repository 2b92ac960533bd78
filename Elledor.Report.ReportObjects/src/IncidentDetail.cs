/*
 * Loads one of four incident report result sets into the public DataTable: three stored procedures
 * and an inline header query. The StoredProcedure value passed to Fill chooses which one runs.
 * Each path binds the same @IncidentID parameter, fills a new table, and returns the connection in
 * finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
    public class IncidentDetail
    {
        /// <summary>
        /// Selects what Fill runs. Header maps to headerSql, and the other three map to stored
        /// procedures.
        /// </summary>
        public enum StoredProcedure
        {
            PersonnelAlpha,
            EquipmentAlpha,
            Chronological,
            Header
        }

        /// <summary>
        /// Replaced by a new table on each Fill; it holds whichever result set was chosen.
        /// </summary>
        public DataTable DataTable;
        /// <summary>
        /// Joins the incident to its organization on OrgTraxID = TraxID, so an incident without a
        /// matching organization returns no row. The id is bound as a parameter rather than placed
        /// in the SQL text.
        /// </summary>
        string headerSql = @"SELECT TraxOrganization.Name AS OrgName, 
                                Incident.Name AS IncidentName, 
                                Incident.RunNumber, 
                                Incident.StartDate,
                                Incident.EndDate
                                FROM Incident
                                INNER JOIN TraxOrganization ON 
                                    Incident.OrgTraxID = TraxOrganization.TraxID 
                                WHERE Incident.IncidentID = @IncidentID";

        public void Fill(string incidentID, StoredProcedure procedure)
        {
            ConnectionFactory factory = null;
            SqlConnection conn = null;

            try
            {
                // Get the Connection
                factory = new ConnectionFactory("Incident");
                conn = (SqlConnection)factory.Open();

                // Determine which procedure or bit of sql to run
                string spName = string.Empty;
                string sql = string.Empty;
                // An empty spName is what sends execution to the text branch below. A value
                // outside the four enum members leaves both strings empty, so the command has no
                // text and the fill throws InvalidOperationException.
                if (procedure == StoredProcedure.PersonnelAlpha)
                    spName = "usp_rpt_Incident_Detail_Alpha_Personnel";
                else if (procedure == StoredProcedure.EquipmentAlpha)
                    spName = "usp_rpt_Incident_Detail_Alpha_Equipment";
                else if (procedure == StoredProcedure.Header)
                    sql = this.headerSql;
                else if (procedure == StoredProcedure.Chronological)
                    spName = "usp_rpt_Incident_Detail_Chronological";

               
                // Build Query
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                if (!string.IsNullOrEmpty(spName))
                {
                    cmd.CommandText = spName;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The id stays a string, so SqlParameter infers an NVarChar type for it.
                    cmd.Parameters.Add(new SqlParameter("@IncidentID", incidentID));
                }
                else
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add(new SqlParameter("@IncidentID", incidentID));
                }

                // Setup Adapter
                SqlDataAdapter adapter = new SqlDataAdapter();
                adapter.SelectCommand = cmd;
                this.DataTable = new DataTable();
                adapter.Fill(this.DataTable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if ((factory != null) && (conn != null))
                    factory.ReturnConnection(conn);
            }
        }
    }
}
