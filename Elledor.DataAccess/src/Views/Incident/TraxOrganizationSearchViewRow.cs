/*
 * Typed, read-only wrapper over one DataRow from the organization search. The C_ constants name
 * its columns, each property reads one column through the base Row's GetField with a default
 * value, and ToString summarises the key and name columns.
 */
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxOrganizationSearchViewRow:Row
	{
		#region Column Name Retrieval Properties
		/// <summary>
		/// TraxOrganizationSearchViewList registers these same names for its labels, source
		/// mappings and filters, so they must stay in step with it.
		/// </summary>
		public static readonly string C_PK="PK";
		public static readonly string C_SCORE="Score";
		public static readonly string C_OrganizationPK="OrganizationPK";
		public static readonly string C_OrganizationName="OrganizationName";
		public static readonly string C_OrganizationIdentityCode="OrganizationIdentityCode";
		public static readonly string C_ORGANIZATIONTYPECODE="OrganizationTypeCode";
		/// <summary>
		/// The list fills OrganizationType and StateTerritory from the Reference table's
		/// description column, alongside their code columns.
		/// </summary>
		public static readonly string C_ORGANIZATIONTYPE="OrganizationType";
		public static readonly string C_ORGANIZATIONSTATECODE="OrganizationStateCode";
		public static readonly string C_StateTerritory="StateTerritory";
		#endregion
		
		public TraxOrganizationSearchViewRow(Table view, DataRow row) : base(view, row)
		{}
		
		#region Property Definitions
		/// <summary>
		/// PK, Score and OrganizationPK pass int.MinValue to GetField as their default; the string
		/// columns pass string.Empty.
		/// </summary>
		public int PK
		{
			get { return GetField(C_PK, int.MinValue); }
		}
		public int Score
		{
			get { return GetField(C_SCORE, int.MinValue); }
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
		public string OrganizationType
		{
			get { return GetField(C_ORGANIZATIONTYPE, string.Empty); }
		}
		public string OrganizationStateCode
		{
			get { return GetField(C_ORGANIZATIONSTATECODE, string.Empty); }
		}
		public string StateTerritory
		{
			get { return GetField(C_StateTerritory, string.Empty); }
		}
		#endregion
		
		/// <summary>
		/// Writes the fixed label followed by " | Name=value" for PK, Score, OrganizationPK and
		/// OrganizationName only.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("TraxOrganizationSearchViewPaged Row");
			sb.Append(" | " + C_PK + "=");
			sb.Append(PK);
			sb.Append(" | " + C_SCORE + "=");
			sb.Append(Score);
			sb.Append(" | " + C_OrganizationPK + "=");
			sb.Append(OrganizationPK);
			sb.Append(" | " + C_OrganizationName + "=");
			sb.Append(OrganizationName);
			return sb.ToString();
		}
	}
}
