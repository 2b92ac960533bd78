/*
 * Lists the roster links of rosters, each joined to Trax to add its trax type ID. The constructor
 * sets the SELECT and the join. Fill(int) limits the rows to one roster. FillActive first extends
 * the join text with Roster and then keeps only rows where both the roster status and the link
 * status exceed zero. Results are read through Rows, the indexer or Count, each of which builds a
 * RosterViewRow on demand over the loaded DataTable.
 */
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;
using System.Collections.Generic;
using System.Data;

namespace Elledor.DataAccess.Views.Incident
{
   /// <summary>
   /// Joins Roster Links and Trax tables for additional information.
   /// </summary>
   public class RosterView : View
   {
      public const string VIEW_NAME = "RosterView";

      #region Constructor

      /// <summary>
      /// Constructor that sets the base info for accessing the roster view.
      /// </summary>
      public RosterView() : base("Incident", VIEW_NAME)
      {
         base.SelectCommandText = "SELECT rl." + RosterLink.C_ROSTERLINKID
            + ", rl." + RosterLink.C_ROSTERID
            + ", rl." + RosterLink.C_TRAXID
            + ", rl." + RosterLink.C_DEFAULTROLE
            + ", rl." + RosterLink.C_STATUS
            + ", t." + Trax.C_REFERENCETRAXTYPEID
            + ", rl." + RosterLink.C_ISLEADER
            + ", rl." + RosterLink.C_SEATPOSITION
            + " FROM RosterLink rl"
            + " INNER JOIN Trax t on t." + Trax.C_TRAXID + " = rl." + RosterLink.C_TRAXID;
      }
      #endregion

      #region Fill Methods
      /// <summary>
      /// Fills the view with the given roster, does join with trax for additional information.
      /// </summary>
      public void Fill(int rosterID)
      {
         // Add Paramater to only get this Roster
         Parameter rosterParam = new Parameter(RosterLinkTable.RosterIDCol, rosterID);
         // The parameter is registered before base.Fill so that the placeholder in Clause is bound
         // to rosterID.
         AddSelectParameter(rosterParam);
         base.SelectWhereText = " WHERE " + rosterParam.Clause;
         base.Fill();
      }

      /// <summary>
      /// Fills the view only with active rosters and rosterlinks.
      /// </summary>
      public void FillActive()
      {
         // Modify the original text
         string orgSql = base.SelectCommandText;
         // Changes the command text itself, adding the Roster join that the r alias in the status
         // clause below needs. The longer text stays on the instance after this call.
         base.SelectCommandText = orgSql + " INNER JOIN Roster r on r." + Elledor.DataAccess.Model.Incident.Roster.C_ROSTERID
                            + " = rl." + Elledor.DataAccess.Model.Incident.RosterLink.C_ROSTERID;


         Parameter activeRosterParam = new Parameter(RosterTable.StatusCol, 0, Parameter.Operator.GT, "r");
         AddSelectParameter(activeRosterParam);
         // Named with a 2 suffix so the link status parameter does not share the roster status
         // parameter's name in one command.
         Parameter activeRosterLinkParam = new Parameter(RosterLinkTable.StatusCol, 0, Parameter.Operator.GT, RosterLinkTable.StatusCol.DefaultParameterName + "2", "rl");
         AddSelectParameter(activeRosterLinkParam);
         base.SelectWhereText = " WHERE " + activeRosterParam.Clause + " AND " + activeRosterLinkParam.Clause;
         base.Fill();
      }


      #endregion

      #region Data Table Accessors
      /// <summary>
      /// Read-only list over the loaded rows. Each element access builds a new RosterViewRow rather
      /// than returning a stored one, and writes through the list go to NotSupported.
      /// </summary>
      public IList<RosterViewRow> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
      public RosterViewRow this[int index] { get { return new RosterViewRow(this, DataTable.Rows[index]); } }
      public int Count { get { return DataTable.Rows.Count; } }

      private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<RosterViewRow>
      {
         public TypedReadOnlyTableWrapper(Table table) : base(table) { }
         public override RosterViewRow this[int index]
         {
            // The index goes straight to DataTable.Rows, so an out-of-range index throws there.
            get { return new RosterViewRow(Table, Table.DataTable.Rows[index]); }
            set { NotSupported(); }
         }
      }

      #endregion
   }

   /// <summary>
   /// Provide the ability to get and set columns in the row more efficiently by using string constants,
   /// overriding columns that conflict with Row's methods or members and exposing casting and enumeration.
   /// </summary>
   public class RosterViewRow : Row
   {
      // 2. string constants for each column
      public static readonly string C_ROSTERLINKID = "RosterLinkID";
      /// <summary>
      /// These constants serve both as the keys the properties read and as the labels ToString
      /// prints.
      /// </summary>
      public static readonly string C_ROSTERID = "RosterID";
      public static readonly string C_TRAXID = "TraxID";
      public static readonly string C_DEFAULTROLE = "DefaultRole";
      public static readonly string C_STATUS = "Status";      
      public static readonly string C_REFERENCETRAXTYPEID = "ReferenceTraxTypeID";
      public static readonly string C_ISLEADER = "IsLeader";
      public static readonly string C_SEATPOSITION = "SeatPosition";

      // 3. properties for each column
      public int RosterLinkID { get { return GetField(C_ROSTERLINKID, int.MinValue); } }
      public int RosterID { get { return GetField(C_ROSTERID, int.MinValue); } }
      public int TraxID { get { return GetField(C_TRAXID, int.MinValue); } }
      public string DefaultRole { get { return GetField(C_DEFAULTROLE, String.Empty); } }
      public int Status { get { return GetField(C_STATUS, int.MinValue); } }
      public int ReferenceTraxTypeID { get { return GetField(C_REFERENCETRAXTYPEID, int.MinValue); } }
      /// <summary>
      /// Defaults to -1, not int.MinValue as ReferenceTraxTypeID does, and casts the result to
      /// TraxTypes.
      /// </summary>
      public Elledor.DataAccess.Common.TraxTypes TraxType { get { return (Elledor.DataAccess.Common.TraxTypes)GetField(C_REFERENCETRAXTYPEID, -1); } }
      public bool IsLeader { get { return GetField(C_ISLEADER, false); } }
      public int SeatPosition { get { return GetField(C_SEATPOSITION, int.MinValue); } }

      // 4. constructor
      public RosterViewRow(Table table, DataRow row) : base(table, row) { }

      // 6. optional - override ToString()
      public override string ToString()
      {
         // Builds a one-line summary such as "RosterViewRow Row | RosterLinkID=12 | RosterID=3 |
         // TraxID=40 | DefaultRole=Lead | Status=1 | ReferenceTraxTypeID=4 | IsLeader=True |
         // SeatPosition=2". Values that are not present print as their defaults, such as
         // -2147483648.
         StringBuilder result = new StringBuilder();
         result.Append("RosterViewRow Row");
         result.Append(" | " + C_ROSTERLINKID + "=");
         result.Append(this.RosterLinkID);
         result.Append(" | " + C_ROSTERID + "=");
         result.Append(this.RosterID);
         result.Append(" | " + C_TRAXID + "=");
         result.Append(this.TraxID);
         result.Append(" | " + C_DEFAULTROLE + "=");
         result.Append(this.DefaultRole);
         result.Append(" | " + C_STATUS + "=");
         result.Append(this.Status);
         result.Append(" | " + C_REFERENCETRAXTYPEID + "=");
         result.Append(this.ReferenceTraxTypeID);
         result.Append(" | " + C_ISLEADER + "=");
         result.Append(this.IsLeader);
         result.Append(" | " + C_SEATPOSITION + "=");
         result.Append(this.SeatPosition);
         return result.ToString();
      }
   }
}
