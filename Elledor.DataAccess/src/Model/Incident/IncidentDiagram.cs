/*
 * Wraps one DataRow of an incident diagram table as a typed row, reading and writing each column
 * named by a C_ constant through the base Row's GetField and SetField. Every property, Zoom
 * included, goes through the row rather than through a field on the wrapper, unlike Latitude and
 * Longitude on IncidentDevice. The C_ constants serve as column keys for these calls and as labels
 * in ToString.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using System.Data.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class IncidentDiagram : Elledor.DataAccess.Common.Row
	{
		#region Constructors
		public IncidentDiagram(Table table, System.Data.DataRow row)
		: base(table, row)
		{
		}
		#endregion

		#region Public Properties
		public int IncidentDiagramID
		{
			get { return GetField(C_INCIDENTDIAGRAMID, int.MinValue); }
			// As with every numeric property here, the same MinValue constant is passed to both
			// GetField and SetField, so the getter and setter must be changed together.
			set { SetField(C_INCIDENTDIAGRAMID, value, int.MinValue); }
		}
		public int IncidentID
		{
			get { return GetField(C_INCIDENTID, int.MinValue); }
			set { SetField(C_INCIDENTID, value, int.MinValue); }
		}
		public string PageName
		{
			get { return GetField(C_PAGENAME, string.Empty); }
			set { SetField(C_PAGENAME, value, IncidentDiagramTable.PageNameCol.MaximumLength); }
		}
		/// <summary>
		/// Ordinal is a short, so it uses short.MinValue as its fallback instead of int.MinValue.
		/// </summary>
		public short Ordinal
		{
			get { return GetField(C_ORDINAL, short.MinValue); }
			set { SetField(C_ORDINAL, value, short.MinValue); }
		}
		public decimal Zoom
		{
			// The fallback here is the same decimal constant that IncidentDevice uses to
			// initialise Latitude and Longitude, and it is repeated in the setter below.
			get { return GetField(C_ZOOM, (decimal)-0.0000000000000000000000000001); }
			set { SetField(C_ZOOM, value, (decimal)-0.0000000000000000000000000001); }
		}
		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// This is the only setter that passes SetField just the column and the value, with no
			// limit or fallback.
			set { SetField(C_ROWID, value); }
		}
		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}
		public override DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, DateTime.MinValue); }
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}
		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, IncidentDiagramTable.RowStatusCol.MaximumLength); }
		}
		#endregion

		#region Column Names
		public static readonly string C_INCIDENTDIAGRAMID = "IncidentDiagramID";
		public static readonly string C_INCIDENTID = "IncidentID";
		public static readonly string C_PAGENAME = "PageName";
		public static readonly string C_ORDINAL = "Ordinal";
		public static readonly string C_ZOOM = "Zoom";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		/// <summary>
		/// Gives one line listing all nine columns in declaration order, for example
		/// "IncidentDiagram Row | IncidentDiagramID=3 | IncidentID=12 | PageName=Main | Ordinal=1 |
		/// ...".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IncidentDiagram Row");
			sb.Append(" | " + C_INCIDENTDIAGRAMID + "=");
			sb.Append(IncidentDiagramID);
			sb.Append(" | " + C_INCIDENTID + "=");
			sb.Append(IncidentID);
			sb.Append(" | " + C_PAGENAME + "=");
			sb.Append(PageName);
			sb.Append(" | " + C_ORDINAL + "=");
			sb.Append(Ordinal);
			sb.Append(" | " + C_ZOOM + "=");
			sb.Append(Zoom);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(RowStatus);

			return sb.ToString();
		}
	}

}
