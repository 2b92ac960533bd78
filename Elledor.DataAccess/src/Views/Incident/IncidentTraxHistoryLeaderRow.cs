namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Views;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>DataRow representing a row in the IncidentTraxHistoryLeader table.</summary>
    public class IncidentTraxHistoryLeaderRow : Row
    {
        #region Public methods

        // Implementation Note: reflect results in ToString() implementation

        /// <summary>
        /// Constructs a Row with given Table and DataRow.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="row"></param>
        public IncidentTraxHistoryLeaderRow(Table view, DataRow row) : base(view, row)
        {
        }

        /// <summary>
        /// Static string representing column name.
        /// </summary>
        public static readonly string C_PARENTINCIDENTID = "ParentIncidentID";

        /// <summary>Static string representing column name.</summary>
        public static readonly string C_INCIDENTID = "IncidentID";

        /// <summary>Static string representing column name.</summary>
        public static readonly string C_TRAXID = "TraxID";

        /// <summary>Static string representing column name.</summary>
        public static readonly string C_ASSIGNMENTTRAXID = "AssignmentTraxID";

        /// <summary>Static string representing column name.</summary>
        public static readonly string C_ACTIVITYDATE = "ActivityDate";

        /// <summary>
        /// Int32.MinValue is returned when the column is null or absent. This applies to every
        /// integer id in this row.
        /// </summary>
        public int ParentIncidentID
        {
            get { return GetField<int>(C_PARENTINCIDENTID, Int32.MinValue); }
        }

        /// <summary>
        /// IncidentID
        /// </summary>
        public int IncidentID { get { return GetField<int>(C_INCIDENTID, Int32.MinValue); } }

        /// <summary>
        /// TraxID
        /// </summary>
        public int TraxID { get { return GetField<int>(C_TRAXID, Int32.MinValue); } }

        /// <summary>
        /// AssignmentTraxID
        /// </summary>
        public int AssignmentTraxID { get { return GetField<int>(C_ASSIGNMENTTRAXID, Int32.MinValue); } }

        /// <summary>
        /// DateTime.MinValue is returned when no activity date is present.
        /// </summary>
        public DateTime ActivityDate { get { return GetField<DateTime>(C_ACTIVITYDATE, DateTime.MinValue); } }

        /// <summary>Provides a string representation of the values of all columns.</summary>
        /// <returns>A string representing the values of all columns in this DataRow</returns>
        public override string ToString()
        {
             // ParentIncidentID is not part of this dump. Only the four columns below are printed.
             StringBuilder s = new StringBuilder();
             s.Append("IncidentTraxHistoryLeaderRow Row");
             s.Append(" | " + C_INCIDENTID + "=" ); s.Append(IncidentID);
             s.Append(" | " + C_TRAXID + "=" ); s.Append(TraxID);
             s.Append(" | " + C_ASSIGNMENTTRAXID + "=" ); s.Append(AssignmentTraxID);
             s.Append(" | " + C_ACTIVITYDATE + "=" ); s.Append(ActivityDate);
             return s.ToString();
         }

        #endregion
    }
}
