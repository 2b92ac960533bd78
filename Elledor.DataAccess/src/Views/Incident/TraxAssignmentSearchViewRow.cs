/*
 * Typed, read-only wrapper over one DataRow from the assignment search. The C_ constants name the
 * result columns, and each property reads its column through the base Row's GetField, using
 * int.MinValue or string.Empty as the default. ToString gives a short text summary of the row.
 */
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxAssignmentSearchViewRow:Row
	{
		#region Column Name Retrieval Properties
		/// <summary>
		/// TraxAssignmentSearchViewList uses these column names for its labels, source mappings and
		/// filters, so changing one here changes how that list registers the column.
		/// </summary>
		public static readonly string C_PK="PK";
		public static readonly string C_SCORE="Score";
		public static readonly string C_Description="Description";
		public static readonly string C_Level="Level";
		/// <summary>
		/// The list registers this column with the display label "ID".
		/// </summary>
		public static readonly string C_IdentityCode="IdentityCode";
		public static readonly string C_OrganizationPK="OrganizationPK";
		public static readonly string C_OrganizationName="OrganizationName";
		public static readonly string C_OrganizationIdentityCode="OrganizationIdentityCode";
		public static readonly string C_ORGANIZATIONTYPECODE="OrganizationTypeCode";
		public static readonly string C_ORGANIZATIONSTATECODE="OrganizationStateCode";
		#endregion
		
		public TraxAssignmentSearchViewRow(Table view, DataRow row) : base(view, row)
		{}
		
		#region Property Definitions
		/// <summary>
		/// PK, Score and OrganizationPK pass int.MinValue to GetField as their default, so test for
		/// that value rather than 0.
		/// </summary>
		public int PK
		{
			get { return GetField(C_PK, int.MinValue); }
		}
		public int Score
		{
			get { return GetField(C_SCORE, int.MinValue); }
		}
		/// <summary>
		/// The text columns pass string.Empty as their default, so callers get an empty string
		/// rather than null from GetField's fallback.
		/// </summary>
		public string Description
		{
			get { return GetField(C_Description, string.Empty); }
		}
		public string Level
		{
			get { return GetField(C_Level, string.Empty); }
		}
		public string IdentityCode
		{
			get { return GetField(C_IdentityCode, string.Empty); }
		}
		public int OrganizationPK
		{
			get { return GetField(C_OrganizationPK, int.MinValue); }
		}
		public string OrganizationName
		{
			get { return GetField(C_OrganizationName, string.Empty); }
		}
		public string OrganizationIdentityCode
		{
			get { return GetField(C_OrganizationIdentityCode, string.Empty); }
		}
		public string OrganizationTypeCode
		{
			get { return GetField(C_ORGANIZATIONTYPECODE, string.Empty); }
		}
		public string OrganizationStateCode
		{
			get { return GetField(C_ORGANIZATIONSTATECODE, string.Empty); }
		}
		#endregion
		
		/// <summary>
		/// Writes a fixed label, then " | Name=value" for PK, Score, Description, Level,
		/// IdentityCode, OrganizationPK and OrganizationName only. The three remaining organization
		/// columns are left out of the text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("TraxAssignmentSearchViewPaged Row");
			sb.Append(" | " + C_PK + "=");
			sb.Append(PK);
			sb.Append(" | " + C_SCORE + "=");
			sb.Append(Score);
			sb.Append(" | " + C_Description + "=");
			sb.Append(Description);
			sb.Append(" | " + C_Level + "=");
			sb.Append(Level);
			sb.Append(" | " + C_IdentityCode + "=");
			sb.Append(IdentityCode);
			sb.Append(" | " + C_OrganizationPK + "=");
			sb.Append(OrganizationPK);
			sb.Append(" | " + C_OrganizationName + "=");
			sb.Append(OrganizationName);
			return sb.ToString();
		}
	}
}
