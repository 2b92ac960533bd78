/*
 * Wraps one DataRow of the incident assignment view and exposes its columns as typed, read-only
 * properties. The C_ constants hold the column names. The list view uses the same constants as
 * keys for its field maps, filters and sorting, and this class uses them to look up values. Every
 * getter reads through the base GetField with a type-specific default, and ToString prints the
 * whole row for display or logging.
 */
namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Text;
	using Elledor.DataAccess.Common;
	using Elledor.DataAccess.Model.Incident;

	public class IncidentAssignmentViewList2Row : Row
	{
		/// <summary>
		/// Each value is the DataTable column name that GetField looks up, so renaming one requires
		/// the same change in the list view's registrations.
		/// </summary>
		public static readonly string C_IncidentAssignmentID = "IncidentAssignmentID";
		public static readonly string C_ParentID = "ParentID";
		public static readonly string C_IncidentID = "IncidentID";
		public static readonly string C_IncidentOrgTraxID = "IncidentOrgTraxID";
		public static readonly string C_TraxID = "TraxID";
		public static readonly string C_ReferenceTraxTypeID = "ReferenceTraxTypeID";
		public static readonly string C_AssignmentIdentityCode = "AssignmentIdentityCode";
		public static readonly string C_AssignmentLevel = "AssignmentLevel";
		public static readonly string C_AssignmentDescription = "AssignmentDescription";
		public static readonly string C_TeamIdentityCode = "TeamIdentityCode";
		public static readonly string C_TeamName = "TeamName";
		public static readonly string C_NIMSType = "NIMSType";
		public static readonly string C_Designation = "Designation";
		public static readonly string C_SubKind = "SubKind";
		public static readonly string C_TeamLevel = "TeamLevel";
		public static readonly string C_TeamOrgTraxID = "TeamOrgTraxID";
		public static readonly string C_TeamOrgStateTerritoryCode = "TeamOrgStateTerritoryCode";
		public static readonly string C_TeamOrgTypeCode = "TeamOrgTypeCode";
		public static readonly string C_TeamOrgIdentityCode = "TeamOrgIdentityCode";
		public static readonly string C_TeamOrgName = "TeamOrgName";
		public static readonly string C_Identity = "Identity";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <summary>
		/// Keeps no state of its own; the base class holds the owning view and the DataRow that all
		/// getters read from.
		/// </summary>
		public IncidentAssignmentViewList2Row(Table view, System.Data.DataRow row) : base(view, row) 
		{
		}

		public int IncidentAssignmentID { 
			// Passes int.MinValue to GetField as the default. Callers should compare against
			// int.MinValue rather than 0 when a value may be absent, for example after a left join
			// finds no row.
			get { return GetField<int>(C_IncidentAssignmentID, int.MinValue); }
		}

		public int ParentID { 
			get { return GetField<int>(C_ParentID, int.MinValue); }
		}

		public int IncidentID { 
			get { return GetField<int>(C_IncidentID, int.MinValue); }
		}

		public int IncidentOrgTraxID { 
			get { return GetField<int>(C_IncidentOrgTraxID, int.MinValue); }
		}

		public int TraxID { 
			get { return GetField<int>(C_TraxID, int.MinValue); }
		}

		public int ReferenceTraxTypeID { 
			get { return GetField<int>(C_ReferenceTraxTypeID, int.MinValue); }
		}

		public string AssignmentIdentityCode { 
			// Text columns pass string.Empty as the default, so callers get an empty string rather
			// than null back from this getter.
			get { return GetField<string>(C_AssignmentIdentityCode, string.Empty); }
		}

		public int AssignmentLevel { 
			get { return GetField<int>(C_AssignmentLevel, int.MinValue); }
		}

		public string AssignmentDescription { 
			get { return GetField<string>(C_AssignmentDescription, string.Empty); }
		}

		public string TeamIdentityCode { 
			get { return GetField<string>(C_TeamIdentityCode, string.Empty); }
		}

		public string TeamName { 
			get { return GetField<string>(C_TeamName, string.Empty); }
		}

		public int NIMSType { 
			get { return GetField<int>(C_NIMSType, int.MinValue); }
		}

		public string Designation { 
			get { return GetField<string>(C_Designation, string.Empty); }
		}

		public string SubKind { 
			get { return GetField<string>(C_SubKind, string.Empty); }
		}

		public int TeamLevel { 
			get { return GetField<int>(C_TeamLevel, int.MinValue); }
		}

		public int TeamOrgTraxID { 
			get { return GetField<int>(C_TeamOrgTraxID, int.MinValue); }
		}

		public string TeamOrgStateTerritoryCode { 
			get { return GetField<string>(C_TeamOrgStateTerritoryCode, string.Empty); }
		}

		public string TeamOrgTypeCode { 
			get { return GetField<string>(C_TeamOrgTypeCode, string.Empty); }
		}

		public string TeamOrgIdentityCode { 
			get { return GetField<string>(C_TeamOrgIdentityCode, string.Empty); }
		}

		public string TeamOrgName { 
			get { return GetField<string>(C_TeamOrgName, string.Empty); }
		}

		public string Identity { 
			// Holds the value of the CustomSelection expression, so it can come back as the string
			// default when the assignment's Trax type matched neither branch.
			get { return GetField<string>(C_Identity, string.Empty); }
		}

		/// <summary>
		/// These overrides return the bookkeeping columns selected from IncidentAssignment, with
		/// Guid.Empty and DateTime.MinValue as the defaults.
		/// </summary>
		public override Guid RowID { 
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
		}

		public override DateTime RowCreated { 
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
		}

		public override DateTime RowVersion { 
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
		}

		public override string RowStatus { 
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
		}

		/// <summary>
		/// Writes every column as " | Name=value" after a fixed prefix. For example, it starts
		/// "IncidentAssignmentViewList2Row Row | IncidentAssignmentID=5 | ParentID=...". Values
		/// come from the getters, so defaults such as int.MinValue print as numbers.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("IncidentAssignmentViewList2Row Row");
			sb.Append(" | " + C_IncidentAssignmentID + "=");
			sb.Append(this.IncidentAssignmentID);
			sb.Append(" | " + C_ParentID + "=");
			sb.Append(this.ParentID);
			sb.Append(" | " + C_IncidentID + "=");
			sb.Append(this.IncidentID);
			sb.Append(" | " + C_IncidentOrgTraxID + "=");
			sb.Append(this.IncidentOrgTraxID);
			sb.Append(" | " + C_TraxID + "=");
			sb.Append(this.TraxID);
			sb.Append(" | " + C_ReferenceTraxTypeID + "=");
			sb.Append(this.ReferenceTraxTypeID);
			sb.Append(" | " + C_AssignmentIdentityCode + "=");
			sb.Append(this.AssignmentIdentityCode);
			sb.Append(" | " + C_AssignmentLevel + "=");
			sb.Append(this.AssignmentLevel);
			sb.Append(" | " + C_AssignmentDescription + "=");
			sb.Append(this.AssignmentDescription);
			sb.Append(" | " + C_TeamIdentityCode + "=");
			sb.Append(this.TeamIdentityCode);
			sb.Append(" | " + C_TeamName + "=");
			sb.Append(this.TeamName);
			sb.Append(" | " + C_NIMSType + "=");
			sb.Append(this.NIMSType);
			sb.Append(" | " + C_Designation + "=");
			sb.Append(this.Designation);
			sb.Append(" | " + C_SubKind + "=");
			sb.Append(this.SubKind);
			sb.Append(" | " + C_TeamLevel + "=");
			sb.Append(this.TeamLevel);
			sb.Append(" | " + C_TeamOrgTraxID + "=");
			sb.Append(this.TeamOrgTraxID);
			sb.Append(" | " + C_TeamOrgStateTerritoryCode + "=");
			sb.Append(this.TeamOrgStateTerritoryCode);
			sb.Append(" | " + C_TeamOrgTypeCode + "=");
			sb.Append(this.TeamOrgTypeCode);
			sb.Append(" | " + C_TeamOrgIdentityCode + "=");
			sb.Append(this.TeamOrgIdentityCode);
			sb.Append(" | " + C_TeamOrgName + "=");
			sb.Append(this.TeamOrgName);
			sb.Append(" | " + C_Identity + "=");
			sb.Append(this.Identity);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(this.RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(this.RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(this.RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(this.RowStatus);
			return sb.ToString();
		}
	}
}
