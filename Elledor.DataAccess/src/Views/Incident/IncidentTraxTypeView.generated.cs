/*
 * Loads the IncidentTrax rows of one incident, optionally limited to a set of trax IDs. Each row
 * carries the type of its trax plus the trax and type named by its assignment. SelectStatement
 * builds the joined select; each Fill registers the incident parameter, sets that text, puts the
 * filters in SelectWhereText and runs the base Fill. Rows and the indexer expose results as
 * IncidentTraxTypeRow, which reads columns by the aliases declared on it.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class IncidentTraxTypeView : View
    {
        /// <summary>
        /// Holds the same text as the view name passed to the base constructor.
        /// </summary>
        public const string VIEW_NAME = "IncidentTraxTypeView";

		public IList<IncidentTraxTypeRow> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
		
		/// <summary>
		/// Unlike the history view, this indexer has no bounds check, so an invalid index fails
		/// inside DataTable.Rows.
		/// </summary>
		public new IncidentTraxTypeRow this[int index] { get { return new IncidentTraxTypeRow(this, DataTable.Rows[index]); } }
		/// <summary>
		/// Hides the base Count and returns the number of loaded DataTable rows.
		/// </summary>
		public new int Count { get { return DataTable.Rows.Count; } }

		public IncidentTraxTypeView() : base("Incident", "IncidentTraxTypeView")
        {
		}

        /// <summary>
        /// Trax is joined twice. t2 is the IncidentTrax row's own trax and supplies TraxTypeID; t
        /// is the trax named by the row's assignment and supplies ParentTraxID and
        /// ParentTraxTypeID. Both joins are inner, so rows lacking an assignment or either trax are
        /// dropped.
        /// </summary>
        private string SelectStatement()
        {
            return "SELECT it." + IncidentTrax.C_INCIDENTTRAXID + ", it." + IncidentTrax.C_INCIDENTID + ", it." +
                   IncidentTrax.C_INCIDENTDEVICEID + ", it." + IncidentTrax.C_TRAXID + 
                   ", t2." + Trax.C_REFERENCETRAXTYPEID + " as " + IncidentTraxTypeRow.C_TRAXTYPEID + ", it." +
                   IncidentTrax.C_INCIDENTASSIGNMENTID + ", t." + Trax.C_TRAXID + " as " + IncidentTraxTypeRow.C_PARENTTRAXID +
                   ", t." + Trax.C_REFERENCETRAXTYPEID + " as " + IncidentTraxTypeRow.C_PARENTTRAXTYPEID + ", it." +
                   IncidentTrax.C_ISLEADER + ", it." + IncidentTrax.C_ASSIGNMENTROLE + ", it." + IncidentTrax.C_SEATPOSITION +" FROM IncidentTrax it " +
                   "INNER JOIN IncidentAssignment ia on it." + IncidentTrax.C_INCIDENTASSIGNMENTID + " = ia." + IncidentAssignment.C_INCIDENTASSIGNMENTID + " " +
                   "INNER JOIN Trax t on ia." + IncidentAssignment.C_ASSIGNMENTTRAXID + " = t." + Trax.C_TRAXID + " " +
                   "INNER JOIN Trax t2 on t2." + Trax.C_TRAXID + " = it."+ IncidentTrax.C_TRAXID;
        }

        /// <summary>
        /// DataUtility.ItemsToSQLInString writes the trax list into the SQL text right after
        /// "it.TraxID "; only the incident ID travels as a parameter.
        /// </summary>
        public void Fill(int incidentID, IList<int> traxIDs)
		{
            var incidentIDParm = new Parameter(IncidentTraxTable.ColumnsDict[IncidentTrax.C_INCIDENTID], incidentID, Parameter.Operator.EQ, "it");
		    AddSelectParameter(incidentIDParm);
		    SelectCommandText = SelectStatement();

		    StringBuilder sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(incidentIDParm.Clause);
            sb.Append(" and ");
            sb.Append("it.TraxID ");
            DataUtility.ItemsToSQLInString(traxIDs, sb, false);

            // Filters go in SelectWhereText while the select stays in SelectCommandText. The
            // incident clause is aliased "it" to match the FROM alias.
            SelectWhereText = sb.ToString();
            Fill();
        }
        /// <summary>
        /// Loads all IncidentTrax rows of the incident, with no trax filter.
        /// </summary>
        public void Fill(int incidentID)
        {
            var incidentIDParm = new Parameter(IncidentTraxTable.ColumnsDict[IncidentTrax.C_INCIDENTID], incidentID, Parameter.Operator.EQ, "it");
            AddSelectParameter(incidentIDParm);
            SelectCommandText = SelectStatement();

            StringBuilder sb = new StringBuilder();
            sb.Append(" where ");
            sb.Append(incidentIDParm.Clause);

            SelectWhereText = sb.ToString();
            Fill();
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxTypeRow>
		{
			public TypedReadOnlyTableWrapper(Common.Table table) : base(table) { }

            public override IncidentTraxTypeRow this[int index]
			{
				get { return new IncidentTraxTypeRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	}

	/// <summary>
	/// The column names here must equal the aliases and column names that SelectStatement produces.
	/// </summary>
	public class IncidentTraxTypeRow : Row
    {
        public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_TRAXTYPEID = "TraxTypeID";
        public static readonly string C_INCIDENTASSIGNMENTID = "IncidentAssignmentID";
        public static readonly string C_PARENTTRAXID = "ParentTraxID";
        public static readonly string C_PARENTTRAXTYPEID = "ParentTraxTypeID";
        public static readonly string C_ISLEADER = "IsLeader";
        public static readonly string C_ASSIGNMENTROLE = "AssignmentRole";
	    public static readonly string C_SEATPOSITION = "SeatPosition";
		
        public IncidentTraxTypeRow(Common.Table table, DataRow row) : base(table, row) { }
		
        public int IncidentTraxID			{ get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); } }
        public int IncidentID			{ get { return GetField<int>(C_INCIDENTID, int.MinValue); } }
        public int IncidentDeviceID			{ get { return GetField<int>(C_INCIDENTDEVICEID, int.MinValue); } }
        public int TraxID				{ get { return GetField<int>(C_TRAXID, int.MinValue); } }
        /// <summary>
        /// The stored int is cast to TraxType. The fallback -1 is cast as well, so it may not match
        /// any named TraxType value.
        /// </summary>
        public TraxType TraxTypeID		{ get { return (TraxType) GetField<int>(C_TRAXTYPEID, -1); } }
        public int IncidentAssignmentID { get { return GetField<int>(C_INCIDENTASSIGNMENTID, int.MinValue); } }
        public int ParentTraxID         { get { return GetField<int>(C_PARENTTRAXID, int.MinValue); } }
        public TraxType ParentTraxTypeID    { get { return (TraxType) GetField<int>(C_PARENTTRAXTYPEID, -1); } }
        public bool IsLeader			{ get { return GetField<bool>(C_ISLEADER, false); } }
        public string AssignmentRole	{ get { return GetField<string>(C_ASSIGNMENTROLE, string.Empty); } }
        /// <summary>
        /// SeatPosition is read as an int here, with int.MinValue as the fallback.
        /// </summary>
        public int SeatPosition { get { return GetField<int>(C_SEATPOSITION, int.MinValue); } }
	}
}
