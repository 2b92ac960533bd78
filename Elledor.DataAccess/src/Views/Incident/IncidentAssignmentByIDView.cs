/*
 * Loads one IncidentAssignment row by its ID, joined to its TraxAssignment for level and
 * description, and exposes the rows through typed ViewRow wrappers. Fill(int) clears the view,
 * registers the ID parameter, builds the SELECT around that parameter's Clause and runs the base
 * Fill. The indexer and the ViewRow properties then read the loaded table.
 */
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentAssignmentByIDView : View
    {
        public IncidentAssignmentByIDView()
            : base("Incident", "IncidentAssignment")
        {
        }

        /// <summary>
        /// Hides the base indexer and wraps the table row at index in a new ViewRow on every call.
        /// An index outside the loaded rows fails in the DataTable row lookup.
        /// </summary>
        public new ViewRow this[int index] 
        {
            get
            {
                return new ViewRow(this, this.DataTable.Rows[index]);
            }
        }
        
        public void Fill(int incidentAssignmentID)
        {
            this.Clear(); 
            
            Parameter incidentAssignmentIDPar = new Parameter(
                "IncidentAssignment.IncidentAssignmentID", Parameter.DataType.Int32,
                  (object)incidentAssignmentID, "@IncidentAssignmentID");

            this.AddSelectParameter(incidentAssignmentIDPar); 
            string where = incidentAssignmentIDPar.Clause;
            
            // The initial capacity covers the fixed SELECT text plus the WHERE clause. Capacity
            // only presizes the buffer, so changing the SQL text still works if this number is not
            // adjusted.
            var sb = new StringBuilder(323 + where.Length);
            
            // The column names in this literal must match the model constants that the ViewRow
            // properties pass to GetField.
            sb.Append("SELECT\r\n" +
                "    IncidentAssignment.IncidentAssignmentID,\r\n" +
                "    IncidentAssignment.AssignmentTraxID,\r\n" +
                "    IncidentAssignment.ParentID,\r\n" +
                "    TraxAssignment.Level,\r\n" +
                "    TraxAssignment.Description\r\n" +
                "FROM\r\n" +
                "    IncidentAssignment \r\n" +
                "        INNER JOIN TraxAssignment ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID\r\n" +
                "WHERE ").Append(where);

            this.SelectCommandText = sb.ToString(); 
            this.Fill(); 
        }

        public new class ViewRow : Row
        {
            public ViewRow(IncidentAssignmentByIDView view, System.Data.DataRow row)
                : base(view, row)
            {
            }
            
            public int IncidentAssignmentID
            {
                // Each integer property passes int.MinValue to GetField as its fallback, and
                // Description passes string.Empty.
                get { return GetField<int>(global::Elledor.DataAccess.Model.Incident.IncidentAssignment.C_INCIDENTASSIGNMENTID, int.MinValue); }
            }
            
            public int AssignmentTraxID
            {
                get { return GetField<int>(global::Elledor.DataAccess.Model.Incident.IncidentAssignment.C_ASSIGNMENTTRAXID, int.MinValue); }
            }
            
            public int ParentID
            {
                get { return GetField<int>(global::Elledor.DataAccess.Model.Incident.IncidentAssignment.C_PARENTID, int.MinValue); }
            }

            public int Level
            {
                get { return GetField<int>(global::Elledor.DataAccess.Model.Incident.TraxAssignment.C_LEVEL, int.MinValue); }
            }

            public string Description
            {
                get { return GetField<string>(global::Elledor.DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION, string.Empty); }
            }  
        }        
    }
}
