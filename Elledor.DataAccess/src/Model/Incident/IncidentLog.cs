/*
 * Gives typed access to one IncidentLog DataRow held by an IncidentLogTable, and defines the
 * column names and TypeCode values that IncidentLogTable uses. The C_ names serve as DataColumn
 * names, as ColumnsDict keys and, prefixed with "@", as SQL parameter names, so renaming one
 * changes all three. Each property reads through GetField with a fallback default and writes
 * through SetField. String setters pass the column's MaximumLength from IncidentLogTable: Entry
 * 100, TypeCode 20, RowStatus 1. ToString reads every property in column order to build one
 * diagnostic line.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Wraps a <see cref="System.Data.DataTable" /> row that is part of a Table in the related Model.
	/// </summary>
	public class IncidentLog : Row
	{
		// Literal name definitions:
		public static readonly string C_INCIDENTLOGID = "IncidentLogID";
		public static readonly string C_ENTRY = "Entry";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_INCIDENTID = "IncidentID";
		/// <summary>
		/// RowID is the lookup key: IncidentLogTable.FillByLk and SelectByLk search on this column,
		/// and FillByLk does nothing for a row whose RowID is DBNull.
		/// </summary>
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		// TypeCode values:
		public const string TYPE_ADDLOGENTRY = "ALE";
		/// <summary>
		/// These codes are stored in TypeCode, and each is at most three characters, well within
		/// the 20-character column; the int-taking AddIncidentLog overload writes TYPE_ADDLOGENTRY.
		/// </summary>
		public const string TYPE_DEV_SYNC = "DS";
		public const string TYPE_PARCHECKED = "PC";
		public const string TYPE_MEDICALVIEWED = "MV";
		public const string TYPE_TIMEREXPIRED = "TE";
		public const string TYPE_GPS = "GPS";
		public const string TYPE_INCIDENT_START = "IS";
		public const string TYPE_INCIDENT_OPEN = "IO";
		public const string TYPE_INCIDENT_CLOSE = "IC";
		public const string TYPE_INCIDENT_ENDED = "IE";
		public const string TYPE_INCIDENT_RESTARTED = "IR";
		public const string TYPE_CL_ITEMADDED = "CIA";
		public const string TYPE_CL_ITEMREMOVED = "CIR";
		public const string TYPE_CL_ITEMCHECKED = "CIC";
		public const string TYPE_CL_ITEMUNCHECKED = "CIU";
		public const string TYPE_DEV_ADDASSIGNMENT = "DAA";
		public const string TYPE_DEV_MOVEASSIGNMENT = "DMA";
		public const string TYPE_DEV_ADDCARD = "DAC";
		public const string TYPE_DEV_MOVECARD = "DMC";
		public const string TYPE_DEV_ADDCOMPANY = "DAT";
		public const string TYPE_DEV_MOVECOMPANY = "DMT";
		public const string TYPE_DEV_ADDRESPONDER = "DAR";
		public const string TYPE_DEV_MOVERESPONDER = "DMR";
		public const string TYPE_DEV_ADDEQUIPMENT = "DAE";
		public const string TYPE_DEV_MOVEEQUIPMENT = "DME";
		public const string TYPE_DEV_ADDPATIENT = "DAP";
		public const string TYPE_DEV_MOVEPATIENT = "DMP";
		public const string TYPE_DEV_ADDNOTE = "DAN";
		public const string TYPE_DEV_MOVENOTE = "DMN";
		public const string TYPE_DEV_SETLEADER = "DSL";
		public const string TYPE_DEV_REMOVELEADER = "DRL";
		public const string TYPE_USER_ADDASSIGNMENT = "UAA";
		public const string TYPE_USER_MOVEASSIGNMENT = "UMA";
		public const string TYPE_USER_ADDCARD = "UAC";
		public const string TYPE_USER_MOVECARD = "UMC";
		public const string TYPE_USER_ADDCOMPANY = "UAT";
		public const string TYPE_USER_MOVECOMPANY = "UMT";
		public const string TYPE_USER_ADDRESPONDER = "UAR";
		public const string TYPE_USER_MOVERESPONDER = "UMR";
		public const string TYPE_USER_ADDEQUIPMENT = "UAE";
		public const string TYPE_USER_MOVEEQUIPMENT = "UME";
		public const string TYPE_USER_ADDPATIENT = "UAP";
		public const string TYPE_USER_MOVEPATIENT = "UMP";
		public const string TYPE_USER_ADDNOTE = "UAN";
		public const string TYPE_USER_EDITNOTE = "UEN";
		public const string TYPE_USER_MOVENOTE = "UMN";
		public const string TYPE_USER_SETLEADER = "USL";
		public const string TYPE_USER_REMOVELEADER = "URL";
		public const string TYPE_USER_EDITCOMPANY = "UET";
		public const string TYPE_USER_EDITRESPONDER = "UER";
		public const string TYPE_USER_EDITEQUIPMENT = "UEE";
		public const string TYPE_USER_EDITPATIENT = "UEP";
		public const string TYPE_USER_SETTRIAGE = "UST";
		public const string TYPE_USER_SETMEDICAL = "USM";
		
		
		
		/// <summary>
		/// Create a wrapper around a <see cref="System.Data.DataRow" /> with a typed interface.
		/// </summary>
		/// <param name="table">The <see cref="Table" /> this row belongs to.</param>
		/// <param name="row">The <see cref="System.Data.DataRow" /> being wrapped.</param>
		public IncidentLog ( Table table, System.Data.DataRow row )
			: base ( table, row ) { }

		#region Public Properties:
		/// <summary>
		/// IncidentLogID is the identity and primary key. The INSERT command leaves it out, while
		/// UPDATE and DELETE match on it in their WHERE clause.
		/// </summary>
		public Int32 IncidentLogID
		{
			get
			{
				return GetField<Int32>( C_INCIDENTLOGID, Int32.MinValue );
			}
			set
			{
				SetField<Int32>( C_INCIDENTLOGID, value, Int32.MinValue );
			}
		}
		
		public String Entry
		{
			get
			{
				return GetField<String>( C_ENTRY, String.Empty );
			}
			set
			{
                // AddIncidentLog(int, string, string) already trims the text and cuts it to this
                // 100-character limit before assigning it. The timestamp overload stores a single
                // space for a null or blank entry.
                SetField(C_ENTRY, value, IncidentLogTable.EntryCol.MaximumLength);
			}
		}
		
		public String TypeCode
		{
			get
			{
				return GetField<String>( C_TYPECODE, String.Empty );
			}
			set
			{
                SetField(C_TYPECODE, value, IncidentLogTable.TypeCodeCol.MaximumLength);
			}
		}
		/// <summary>
		/// Links the row to its Incident through the FR_IncidentLog.IncidentID.Incident relation;
		/// every FillByIncident overload filters on this column.
		/// </summary>
		public Int32 IncidentID
		{
			get
			{
				return GetField<Int32>( C_INCIDENTID, Int32.MinValue );
			}
			set
			{
				SetField<Int32>( C_INCIDENTID, value, Int32.MinValue );
			}
		}
		
		public override Guid RowID
		{
			get
			{
				return GetField<Guid>( C_ROWID, Guid.Empty );
			}
			set
			{
				// Unlike the other typed setters, no default value is passed here.
				SetField<Guid>( C_ROWID, value );
			}
		}
		
		public override DateTime RowCreated
		{
			get
			{
				return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue );
			}
			set
			{
				SetField<DateTime>( C_ROWCREATED, value, DateTime.MinValue );
			}
		}
		
		/// <summary>
		/// The FillByIncident overloads order by RowVersion, and the date-filtered overload sorts
		/// it descending. The timestamp overload of AddIncidentLog matches it against the given
		/// timestamp to find an existing entry before adding one. The DataColumn uses UTC
		/// DateTimeMode.
		/// </summary>
		public override DateTime RowVersion
		{
			get
			{
				return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue );
			}
			set
			{
				SetField<DateTime>( C_ROWVERSION, value, DateTime.MinValue );
			}
		}
		
		public override String RowStatus
		{
			get
			{
				return GetField<String>( C_ROWSTATUS, String.Empty );
			}
			set
			{
                // RowStatus is limited to a single character.
                SetField(C_ROWSTATUS, value, IncidentLogTable.RowStatusCol.MaximumLength);
			}
		}
		#endregion // Properties
   
        /// <summary>
        /// Yields text such as "IncidentLog Row | IncidentLogID=5 | Entry=Arrived | TypeCode=ALE |
        /// IncidentID=12 | ...", with dates in the current culture's default format.
        /// </summary>
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
	        SB.Append("IncidentLog Row");
            SB.Append(" | " + C_INCIDENTLOGID + "=");
            SB.Append(IncidentLogID);
            SB.Append(" | " + C_ENTRY + "=");
            SB.Append(Entry);
            SB.Append(" | " + C_TYPECODE + "=");
            SB.Append(TypeCode);
            SB.Append(" | " + C_INCIDENTID + "=");
            SB.Append(IncidentID);
            SB.Append(" | " + C_ROWID + "=");
            SB.Append(RowID);
            SB.Append(" | " + C_ROWCREATED + "=");
            SB.Append(RowCreated);
            SB.Append(" | " + C_ROWVERSION + "=");
            SB.Append(RowVersion);
            SB.Append(" | " + C_ROWSTATUS + "=");
            SB.Append(RowStatus);
	        return SB.ToString();
        }
    }
}
