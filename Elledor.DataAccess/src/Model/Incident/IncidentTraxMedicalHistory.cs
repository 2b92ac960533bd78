/*
 * Wraps one System.Data.DataRow of the incident trax medical history table as typed properties,
 * using the GetField and SetField helpers inherited from Row. Each property reads or writes the
 * column whose name is held in a matching C_ constant, so within this class a column name lives in
 * one place. Integer and date properties pass the same minimum value to both helpers, while string
 * setters pass the column's maximum length from IncidentTraxMedicalHistoryTable. ToString reads
 * every property back, in column order, to build a one-line dump.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class IncidentTraxMedicalHistory : Row
	{
        /// <summary>
        /// These are values for TypeCode, and they differ in casing, so compare against these
        /// constants rather than retyped text.
        /// </summary>
        public const string TYPE_TRIAGE = "TRIAGE";
        public const string TYPE_MEDICAL = "Medical";

		/// <summary>
		/// These names are the keys handed to GetField and SetField by the properties below, and
		/// they are also the labels ToString prints, so renaming one changes both the column used
		/// and the dump text.
		/// </summary>
		public static readonly string C_INCIDENTTRAXMEDICALHISTORYID = "IncidentTraxMedicalHistoryID";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_ACTIVITYDATE = "ActivityDate";
		public static readonly string C_TRANSPORTEQUIPMENTTRAXID = "TransportEquipmentTraxID";
		public static readonly string C_TRANSPORTETAMINUTES = "TransportETAMinutes";
		public static readonly string C_TRIAGECOMPLAINTCODE = "TriageComplaintCode";
		public static readonly string C_TRIAGEPRIORITYCODE = "TriagePriorityCode";
		public static readonly string C_TRIAGEPRIORITY = "TriagePriority";
		public static readonly string C_TRIAGELEVELCODE = "TriageLevelCode";
		public static readonly string C_TRIAGEAGE = "TriageAge";
		public static readonly string C_TRIAGEAGEUNIT = "TriageAgeUnit";
		public static readonly string C_TRIAGESPECIALNEEDSREFID = "TriageSpecialNeedsRefID";
		public static readonly string C_TRIAGESPECIALNEEDS = "TriageSpecialNeeds";
		public static readonly string C_TRIAGESPECIALNEEDSCODE = "TriageSpecialNeedsCode";
		public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
	
		/// <summary>
		/// Both the owning Table and the DataRow holding the values go straight to Row, where the
		/// field helpers act on them.
		/// </summary>
		public IncidentTraxMedicalHistory(Table table, DataRow row) : base(table, row) {}
		
		public int IncidentTraxMedicalHistoryID
		{
			// The getter and setter both pass int.MinValue to the helpers, and every integer
			// property below follows the same pairing, so a change on one side should be mirrored
			// on the other.
			get { return GetField(C_INCIDENTTRAXMEDICALHISTORYID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXMEDICALHISTORYID, value, int.MinValue); }
		}

		public string TypeCode
		{
			get { return GetField(C_TYPECODE, string.Empty); }
			// String setters pass the column's MaximumLength from IncidentTraxMedicalHistoryTable
			// rather than a sentinel, so the limit comes from the table definition instead of
			// being repeated here.
			set { SetField(C_TYPECODE, value, IncidentTraxMedicalHistoryTable.TypeCodeCol.MaximumLength); }
		}

		public DateTime ActivityDate
		{
			get { return GetField(C_ACTIVITYDATE, DateTime.MinValue); }
			// Date properties pair DateTime.MinValue in the getter and setter, the same way the
			// integer properties pair int.MinValue.
			set { SetField(C_ACTIVITYDATE, value, DateTime.MinValue); }
		}

		public int TransportEquipmentTraxID
		{
			get { return GetField(C_TRANSPORTEQUIPMENTTRAXID, int.MinValue); }
			set { SetField(C_TRANSPORTEQUIPMENTTRAXID, value, int.MinValue); }
		}

		public int TransportETAMinutes
		{
			get { return GetField(C_TRANSPORTETAMINUTES, int.MinValue); }
			set { SetField(C_TRANSPORTETAMINUTES, value, int.MinValue); }
		}

		public string TriageComplaintCode
		{
			get { return GetField(C_TRIAGECOMPLAINTCODE, string.Empty); }
			set { SetField(C_TRIAGECOMPLAINTCODE, value, IncidentTraxMedicalHistoryTable.TriageComplaintCodeCol.MaximumLength); }
		}

		public string TriagePriorityCode
		{
			get { return GetField(C_TRIAGEPRIORITYCODE, string.Empty); }
			set { SetField(C_TRIAGEPRIORITYCODE, value, IncidentTraxMedicalHistoryTable.TriagePriorityCodeCol.MaximumLength); }
		}

		public string TriagePriority
		{
			get { return GetField(C_TRIAGEPRIORITY, string.Empty); }
			set { SetField(C_TRIAGEPRIORITY, value, IncidentTraxMedicalHistoryTable.TriagePriorityCol.MaximumLength); }
		}

		public string TriageLevelCode
		{
			get { return GetField(C_TRIAGELEVELCODE, string.Empty); }
			set { SetField(C_TRIAGELEVELCODE, value, IncidentTraxMedicalHistoryTable.TriageLevelCodeCol.MaximumLength); }
		}

		public int TriageAge
		{
			get { return GetField(C_TRIAGEAGE, int.MinValue); }
			set { SetField(C_TRIAGEAGE, value, int.MinValue); }
		}

		public string TriageAgeUnit
		{
			get { return GetField(C_TRIAGEAGEUNIT, string.Empty); }
			set { SetField(C_TRIAGEAGEUNIT, value, IncidentTraxMedicalHistoryTable.TriageAgeUnitCol.MaximumLength); }
		}

		public int TriageSpecialNeedsRefID
		{
			get { return GetField(C_TRIAGESPECIALNEEDSREFID, int.MinValue); }
			set { SetField(C_TRIAGESPECIALNEEDSREFID, value, int.MinValue); }
		}

		public string TriageSpecialNeeds
		{
			get { return GetField(C_TRIAGESPECIALNEEDS, string.Empty); }
			set { SetField(C_TRIAGESPECIALNEEDS, value, IncidentTraxMedicalHistoryTable.TriageSpecialNeedsCol.MaximumLength); }
		}

		public string TriageSpecialNeedsCode
		{
			get { return GetField(C_TRIAGESPECIALNEEDSCODE, string.Empty); }
			set { SetField(C_TRIAGESPECIALNEEDSCODE, value, IncidentTraxMedicalHistoryTable.TriageSpecialNeedsCodeCol.MaximumLength); }
		}

		public int IncidentTraxID
		{
			get { return GetField(C_INCIDENTTRAXID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
		}

		public int IncidentDeviceID
		{
			get { return GetField(C_INCIDENTDEVICEID, int.MinValue); }
			set { SetField(C_INCIDENTDEVICEID, value, int.MinValue); }
		}
		
		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// Unlike every other setter in this class, RowID passes no third argument to SetField.
			set { SetField(C_ROWID, value); }
		}
		
		/// <summary>
		/// RowID, RowCreated, RowVersion and RowStatus override members of Row, so code working
		/// against the base class reaches these columns through this class.
		/// </summary>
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
			// RowStatus takes its length limit from the table's RowStatusCol, just as the other
			// string columns do.
			set { SetField(C_ROWSTATUS, value, IncidentTraxMedicalHistoryTable.RowStatusCol.MaximumLength); }
		}
		
		public override string ToString()
		{
			// The output looks like "IncidentTraxMedicalHistory Row |
			// IncidentTraxMedicalHistoryID=7 | TypeCode=TRIAGE | ...". Each value comes through
			// its getter, so an int property whose getter returns int.MinValue prints -2147483648.
			StringBuilder sb = new StringBuilder();
			sb.Append("IncidentTraxMedicalHistory Row");
			sb.Append(" | " + C_INCIDENTTRAXMEDICALHISTORYID + "=");
			sb.Append(IncidentTraxMedicalHistoryID);
			sb.Append(" | " + C_TYPECODE + "=");
			sb.Append(TypeCode);
			sb.Append(" | " + C_ACTIVITYDATE + "=");
			// StringBuilder.Append formats DateTime values with the current culture, so the text
			// for dates can differ between machines and is not meant to be parsed back.
			sb.Append(ActivityDate);
			sb.Append(" | " + C_TRANSPORTEQUIPMENTTRAXID + "=");
			sb.Append(TransportEquipmentTraxID);
			sb.Append(" | " + C_TRANSPORTETAMINUTES + "=");
			sb.Append(TransportETAMinutes);
			sb.Append(" | " + C_TRIAGECOMPLAINTCODE + "=");
			sb.Append(TriageComplaintCode);
			sb.Append(" | " + C_TRIAGEPRIORITYCODE + "=");
			sb.Append(TriagePriorityCode);
            sb.Append(" | " + C_TRIAGEPRIORITY + "=");
            sb.Append(TriagePriority);
			sb.Append(" | " + C_TRIAGELEVELCODE + "=");
			sb.Append(TriageLevelCode);
			sb.Append(" | " + C_TRIAGEAGE + "=");
			sb.Append(TriageAge);
			sb.Append(" | " + C_TRIAGEAGEUNIT + "=");
			sb.Append(TriageAgeUnit);
			sb.Append(" | " + C_TRIAGESPECIALNEEDSREFID + "=");
			sb.Append(TriageSpecialNeedsRefID);
			sb.Append(" | " + C_TRIAGESPECIALNEEDS + "=");
			sb.Append(TriageSpecialNeeds);
			sb.Append(" | " + C_TRIAGESPECIALNEEDSCODE + "=");
			sb.Append(TriageSpecialNeedsCode);
			sb.Append(" | " + C_INCIDENTTRAXID + "=");
			sb.Append(IncidentTraxID);
			sb.Append(" | " + C_INCIDENTDEVICEID + "=");
			sb.Append(IncidentDeviceID);
			sb.Append(" | " + C_ROWID + "=");
			// Append prints a Guid in its default hyphenated form, and Guid.Empty prints as all
			// zeros.
			sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			// RowStatus is the last pair and has no trailing separator, so a new column belongs
			// before the return, with its own " | Name=" prefix.
			sb.Append(RowStatus);
			return sb.ToString();
		}
	}
}
