/*
 * Wraps one DataRow of the IvTreatment table as a typed object whose properties read and write
 * single columns through the Row base class's GetField and SetField. Ints pass int.MinValue to
 * both helpers. Strings pass the maximum length from IvTreatmentTable, and the bool and Guid
 * columns use the two-argument SetField. ToString lists every column on one line for display.
 */
namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	public class IvTreatment : Elledor.DataAccess.Common.Row
	{		

		#region Constructors

		/// <summary>
		/// Table and row go straight to the Row base class; nothing else is stored here, so all
		/// state lives in the DataRow.
		/// </summary>
		public IvTreatment(Table table, DataRow row) : base(table, row) { }

		#endregion

		#region #.        Column Properties

		public int IvTreatmentID
		{
			get { return GetField(C_IVTREATMENTID, int.MinValue); }
			set { SetField(C_IVTREATMENTID, value, int.MinValue); }
		}

		public string IvType
		{
			get { return GetField(C_IVTYPE, string.Empty); }
			// IvType, Result and AssignmentName each take their limit from the matching column
			// object on IvTreatmentTable, so a longer column must be changed there.
			set { SetField(C_IVTYPE, value, IvTreatmentTable.IvTypeCol.MaximumLength); }
		}

		public string Result
		{
			get { return GetField(C_RESULT, string.Empty); }
			set { SetField(C_RESULT, value, IvTreatmentTable.ResultCol.MaximumLength); }
		}

		public bool JoinIncident
		{
			// Unlike the int and string columns, the setter passes no third argument, and the
			// getter gives GetField false as its default.
			get { return GetField(C_JOININCIDENT, false); }			// Column allows nulls.
			set { SetField(C_JOININCIDENT, value); }
		}

		public string AssignmentName
		{
			get { return GetField(C_ASSIGNMENTNAME, string.Empty); }
			set { SetField(C_ASSIGNMENTNAME, value, IvTreatmentTable.AssignmentNameCol.MaximumLength); }
		}

		public int OrganizationID
		{
			// Although this column allows nulls, it passes the same int.MinValue to GetField and
			// SetField as the required IvTreatmentID does.
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }			// Column allows nulls.
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }			// Column allows nulls.
			set { SetField(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, String.Empty); }			// Column allows nulls.
			set { SetField(C_ROWSTATUS, value, IvTreatmentTable.RowStatusCol.MaximumLength); }
		}		
		#endregion

		#region #.        Static Members
		/// <summary>
		/// Column-name keys shared by the properties and ToString; each must match the DataRow
		/// column name, and renaming one here changes both reads and writes.
		/// </summary>
		public static readonly string C_IVTREATMENTID = "IvTreatmentID";
		public static readonly string C_IVTYPE = "IvType";
		public static readonly string C_RESULT = "Result";
		public static readonly string C_JOININCIDENT = "JoinIncident";
		public static readonly string C_ASSIGNMENTNAME = "AssignmentName";
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region #.        ToString()
		/// <summary>
		/// Produces "IvTreatment Row | IvTreatmentID=... | ... | RowStatus=..." in declaration
		/// order; JoinIncident prints as True or False, and an OrganizationID read with the
		/// int.MinValue default prints as -2147483648.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("IvTreatment Row");
			s.Append(" | " + C_IVTREATMENTID + "=");
			s.Append(IvTreatmentID);
			s.Append(" | " + C_IVTYPE + "=");
			s.Append(IvType);
			s.Append(" | " + C_RESULT + "=");
			s.Append(Result);
			s.Append(" | " + C_JOININCIDENT + "=");
			s.Append(JoinIncident);
			s.Append(" | " + C_ASSIGNMENTNAME + "=");
			s.Append(AssignmentName);
			s.Append(" | " + C_ORGANIZATIONID + "=");
			s.Append(OrganizationID);
			s.Append(" | " + C_ROWID + "=");
			s.Append(RowID);
			s.Append(" | " + C_ROWCREATED + "=");
			s.Append(RowCreated);
			s.Append(" | " + C_ROWVERSION + "=");
			s.Append(RowVersion);
			s.Append(" | " + C_ROWSTATUS + "=");
			s.Append(RowStatus);
			return s.ToString();
		}
		#endregion
	}
}
