using System;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// DataAccess class for IncidentDiagramNode
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("DataAccessGenerator", "4.0.5406.19314")]
    public class IncidentDiagramNode : Row
    {
        /// <summary>
        /// Constructor for IncidentDiagramNode
        /// </summary>
        public IncidentDiagramNode(Elledor.DataAccess.Common.Table table, DataRow row) : base(table, row)
        {
			// set all nulls values; this enforces present non-nullability
			
            if (Convert.IsDBNull(row[C_ISEXPANDED]))
                row[C_ISEXPANDED] = false;
            
            if (Convert.IsDBNull(row[C_ISVISIBLE]))
                row[C_ISVISIBLE] = false;
            
            if (Convert.IsDBNull(row[C_ISNOTE]))
                row[C_ISNOTE] = false;
            
        }

        // ==============================================
        // column name constants (useful for use in DataBinding expressions)
        // ==============================================
        
        public static readonly string C_INCIDENTDIAGRAMNODEID = "IncidentDiagramNodeID";
        public static readonly string C_INCIDENTDIAGRAMID = "IncidentDiagramID";
        public static readonly string C_INCIDENTDIAGRAMPARENTNODEID = "IncidentDiagramParentNodeID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_X = "X";
        public static readonly string C_Y = "Y";
        public static readonly string C_ISEXPANDED = "IsExpanded";
        public static readonly string C_ISVISIBLE = "IsVisible";
        public static readonly string C_ISNOTE = "IsNote";
        public static readonly string C_NOTETEXT = "NoteText";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        // ==============================================
        // table column accessor properties (the table is special, strictly-typed, 
        // and defined by the dvg)
        // ==============================================
        
        /// <summary>
        /// Gets or sets the IncidentDiagramNodeID (Int32) column value
        /// </summary>
        public int IncidentDiagramNodeID
        {
            get { return this.GetField<int>(C_INCIDENTDIAGRAMNODEID, Int32.MinValue); }
            set { this.SetField(C_INCIDENTDIAGRAMNODEID, value, Int32.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the IncidentDiagramID (Int32) column value
        /// </summary>
        public int IncidentDiagramID
        {
            get { return this.GetField<int>(C_INCIDENTDIAGRAMID, Int32.MinValue); }
            set { this.SetField(C_INCIDENTDIAGRAMID, value, Int32.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the IncidentDiagramParentNodeID (Int32) column value
        /// </summary>
        public int IncidentDiagramParentNodeID
        {
            get { return this.GetField<int>(C_INCIDENTDIAGRAMPARENTNODEID, Int32.MinValue); }
            set { this.SetField(C_INCIDENTDIAGRAMPARENTNODEID, value, Int32.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the TraxID (Int32) column value
        /// </summary>
        public int TraxID
        {
            get { return this.GetField<int>(C_TRAXID, Int32.MinValue); }
            set { this.SetField(C_TRAXID, value, Int32.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the X (Decimal) column value
        /// </summary>
        public decimal X
        {
            get { return this.GetField<Decimal>(C_X, Decimal.MinValue); }
            set { this.SetField(C_X, value, Decimal.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the Y (Decimal) column value
        /// </summary>
        public decimal Y
        {
            get { return this.GetField<Decimal>(C_Y, Decimal.MinValue); }
            set { this.SetField(C_Y, value, Decimal.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the IsExpanded (Boolean) column value
        /// </summary>
        public bool IsExpanded
        {
            get { return this.GetField<Boolean>(C_ISEXPANDED, false); }
            set { this.SetField(C_ISEXPANDED, value); }
        }
        
        /// <summary>
        /// Gets or sets the IsVisible (Boolean) column value
        /// </summary>
        public bool IsVisible
        {
            get { return this.GetField<Boolean>(C_ISVISIBLE, false); }
            set { this.SetField(C_ISVISIBLE, value); }
        }
        
        /// <summary>
        /// Gets or sets the IsNote (Boolean) column value
        /// </summary>
        public bool IsNote
        {
            get { return this.GetField<Boolean>(C_ISNOTE, false); }
            set { this.SetField(C_ISNOTE, value); }
        }
        
        /// <summary>
        /// Gets or sets the NoteText (String) column value
        /// </summary>
        public string NoteText
        {
            get { return this.GetField<String>(C_NOTETEXT, String.Empty); }
            set { this.SetField(C_NOTETEXT, value, IncidentDiagramNodeTable.NoteTextCol.MaximumLength); }
        }
        
        /// <summary>
        /// Gets or sets the RowID (Guid) column value
        /// </summary>
        public override Guid RowID
        {
            get { return this.GetField<Guid>(C_ROWID, Guid.Empty); }
            set { this.SetField(C_ROWID, value); }
        }
        
        /// <summary>
        /// Gets or sets the RowCreated (DateTime) column value
        /// </summary>
        public override DateTime RowCreated
        {
            get { return this.GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { this.SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the RowVersion (DateTime) column value
        /// </summary>
        public override DateTime RowVersion
        {
            get { return this.GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { this.SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }
        
        /// <summary>
        /// Gets or sets the RowStatus (String) column value
        /// </summary>
        public override string RowStatus
        {
            get { return this.GetField<String>(C_ROWSTATUS, String.Empty); }
            set { this.SetField(C_ROWSTATUS, value, IncidentDiagramNodeTable.RowStatusCol.MaximumLength); }
        }
        
        public override string ToString()
        {
        	System.Text.StringBuilder strBuf = new System.Text.StringBuilder();
        	strBuf.Append("IncidentDiagramNode Row");
        	strBuf.Append(" | " + ( C_INCIDENTDIAGRAMNODEID ?? "IncidentDiagramNodeID" ) + "=");
        	strBuf.Append(this.IncidentDiagramNodeID);
        	strBuf.Append(" | " + ( C_INCIDENTDIAGRAMID ?? "IncidentDiagramID" ) + "=");
        	strBuf.Append(this.IncidentDiagramID);
        	strBuf.Append(" | " + ( C_INCIDENTDIAGRAMPARENTNODEID ?? "IncidentDiagramParentNodeID" ) + "=");
        	strBuf.Append(this.IncidentDiagramParentNodeID);
        	strBuf.Append(" | " + ( C_TRAXID ?? "TraxID" ) + "=");
        	strBuf.Append(this.TraxID);
        	strBuf.Append(" | " + ( C_X ?? "X" ) + "=");
        	strBuf.Append(this.X);
        	strBuf.Append(" | " + ( C_Y ?? "Y" ) + "=");
        	strBuf.Append(this.Y);
        	strBuf.Append(" | " + ( C_ISEXPANDED ?? "IsExpanded" ) + "=");
        	strBuf.Append(this.IsExpanded);
        	strBuf.Append(" | " + ( C_ISVISIBLE ?? "IsVisible" ) + "=");
        	strBuf.Append(this.IsVisible);
        	strBuf.Append(" | " + ( C_ISNOTE ?? "IsNote" ) + "=");
        	strBuf.Append(this.IsNote);
        	strBuf.Append(" | " + ( C_NOTETEXT ?? "NoteText" ) + "=");
        	strBuf.Append(this.NoteText);
        	strBuf.Append(" | " + ( C_ROWID ?? "RowID" ) + "=");
        	strBuf.Append(this.RowID);
        	strBuf.Append(" | " + ( C_ROWCREATED ?? "RowCreated" ) + "=");
        	strBuf.Append(this.RowCreated);
        	strBuf.Append(" | " + ( C_ROWVERSION ?? "RowVersion" ) + "=");
        	strBuf.Append(this.RowVersion);
        	strBuf.Append(" | " + ( C_ROWSTATUS ?? "RowStatus" ) + "=");
        	strBuf.Append(this.RowStatus);
        	return strBuf.ToString();
        }

    }
}
