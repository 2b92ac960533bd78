/*
 * Wraps one DataRow of the IssuerInviteViewList2 result as a typed, read-only object. Each column
 * name is held in a static string, and each property reads its column through the base Row's
 * GetField. The fallback passed to GetField depends on the type: int.MinValue for integer keys,
 * string.Empty for text, DateTime.MinValue for Expires and 0 for the permission flags. The
 * constants are the only link between these properties and the DataRow's column names, so a
 * renamed column must be renamed here too.
 */
using System;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class IssuerInviteViewList2Row : Elledor.DataAccess.Common.Row
	{
		/// <summary>
		/// Column names for the invite, responder, organization, user and account data. Every
		/// getter below looks its column up by one of these strings, so each must match the
		/// DataRow's column name exactly.
		/// </summary>
		public static readonly string
			C_PK = "PK",
			C_InviteToken = "InviteToken",
			C_TOKENNOTIFICATION = "TokenNotification",
			C_Expires = "Expires",
			C_IssuerName = "IssuerName",
			C_ResponderPK = "ResponderPK",
			C_ResponderIdentity = "ResponderIdentity",
			C_LastName = "LastName",
			C_FirstName = "FirstName",
			C_OrganizationPK = "OrganizationPK",
			C_OrganizationIdentityCode = "OrganizationIdentityCode",
			C_OrganizationName = "OrganizationName",
			C_OrganizationStateTerritory = "OrganizationStateTerritory",
			C_OrganizationTypeCode = "OrganizationTypeCode",
			C_OrganizationType = "OrganizationType",
			C_UserPK = "UserPK",
			C_UserName = "UserName",
			C_FullName = "FullName",
			C_UserPrimaryOrganizationPK = "UserPrimaryOrganizationPK",
			C_UserPrimaryOrganizationIdentityCode = "UserPrimaryOrganizationIdentityCode",
			C_UserPrimaryOrganizationName = "UserPrimaryOrganizationName",
			C_UserPrimaryOrganizationStateTerritory = "UserPrimaryOrganizationStateTerritory",
			C_UserPrimaryOrganizationTypeCode = "UserPrimaryOrganizationTypeCode",
			C_UserPrimaryOrganizationType = "UserPrimaryOrganizationType",
			C_AccountName = "AccountName",
			C_AccountRelationship = "AccountRelationship";

		/// <summary>
		/// Permission columns, stored as integers and exposed below as bool flags.
		/// </summary>
		public static readonly string
			C_AllowUpdate = "AllowUpdate",
			C_AllowDelete = "AllowDelete";

		/// <summary>
		/// Row bookkeeping column names; no property in this class reads them.
		/// </summary>
		public static readonly string
			C_RowID = "RowID",
			C_RowCreated = "RowCreated",
			C_RowVersion = "RowVersion",
			C_RowStatus = "RowStatus";

		/// <summary>
		/// Declares no instance fields, so every getter reads the wrapped DataRow afresh.
		/// </summary>
		public IssuerInviteViewList2Row(Table view, DataRow row) : base(view, row) { }
		//field access
		public int PK { get { return GetField<int>(C_PK, int.MinValue); } }
        public string InviteToken { get { return GetField<string>(C_InviteToken, string.Empty); } }
        public string TokenNotification { get { return GetField<string>(C_TOKENNOTIFICATION, string.Empty); } }
        /// <summary>
        /// Expires falls back to DateTime.MinValue, the earliest DateTime, so a test such as
        /// Expires &lt; DateTime.Now is true for that fallback.
        /// </summary>
        public DateTime Expires { get { return GetField<DateTime>(C_Expires, DateTime.MinValue); } }
        public string IssuerName { get { return GetField<string>(C_IssuerName, string.Empty); } }
        public int ResponderPK { get { return GetField<int>(C_ResponderPK, int.MinValue); } }
        public string ResponderIdentity { get { return GetField<string>(C_ResponderIdentity, string.Empty); } }
        public string LastName { get { return GetField<string>(C_LastName, string.Empty); } }
        public string FirstName { get { return GetField<string>(C_FirstName, string.Empty); } }
        public int OrganizationPK { get { return GetField<int>(C_OrganizationPK, int.MinValue); } }
        public string OrganizationIdentityCode { get { return GetField<string>(C_OrganizationIdentityCode, string.Empty); } }
        public string OrganizationName { get { return GetField<string>(C_OrganizationName, string.Empty); } }
        public string OrganizationStateTerritory { get { return GetField<string>(C_OrganizationStateTerritory, string.Empty); } }
        public string OrganizationTypeCode { get { return GetField<string>(C_OrganizationTypeCode, string.Empty); } }
        public string OrganizationType { get { return GetField<string>(C_OrganizationType, string.Empty); } }
        public int UserPK { get { return GetField<int>(C_UserPK, int.MinValue); } }
        public string UserName { get { return GetField<string>(C_UserName, string.Empty); } }
        public string FullName { get { return GetField<string>(C_FullName, string.Empty); } }
        public int UserPrimaryOrganizationPK { get { return GetField<int>(C_UserPrimaryOrganizationPK, int.MinValue); } }
        public string UserPrimaryOrganizationIdentityCode { get { return GetField<string>(C_UserPrimaryOrganizationIdentityCode, string.Empty); } }
        public string UserPrimaryOrganizationName { get { return GetField<string>(C_UserPrimaryOrganizationName, string.Empty); } }
        public string UserPrimaryOrganizationStateTerritory { get { return GetField<string>(C_UserPrimaryOrganizationStateTerritory, string.Empty); } }
        public string UserPrimaryOrganizationTypeCode { get { return GetField<string>(C_UserPrimaryOrganizationTypeCode, string.Empty); } }
        public string UserPrimaryOrganizationType { get { return GetField<string>(C_UserPrimaryOrganizationType, string.Empty); } }
        /// <summary>
        /// The flag is true only when the stored integer is exactly 1. The fallback 0, and any
        /// other number such as 2, give false.
        /// </summary>
        public bool AllowUpdate { get { return GetField<int>(C_AllowUpdate, 0) == 1; } }
		public bool AllowDelete { get { return GetField<int>(C_AllowDelete, 0) == 1; } }
		public string AccountName { get { return GetField<string>(C_AccountName, string.Empty); } }
        public string AccountRelationship { get { return GetField<string>(C_AccountRelationship, string.Empty); } }

		//ToString
		public override string ToString() {
			// Builds a one-line summary: the view name followed by PK, InviteToken, AccountName
			// and AccountRelationship as name=value pairs split by ' | ', e.g.
			// 'IssuerInviteViewList2 Row | PK=7 | InviteToken=abc | ...'. All other columns are
			// left out.
			StringBuilder buffer = new StringBuilder();
			buffer.Append("IssuerInviteViewList2 Row");
			buffer.Append(" | " + IssuerInviteViewList2Row.C_PK + "="); buffer.Append(this.PK);
			buffer.Append(" | " + IssuerInviteViewList2Row.C_InviteToken + "="); buffer.Append(this.InviteToken);
			buffer.Append(" | " + IssuerInviteViewList2Row.C_AccountName + "="); buffer.Append(this.AccountName);
            buffer.Append(" | " + IssuerInviteViewList2Row.C_AccountRelationship + "="); buffer.Append(this.AccountRelationship);
            return buffer.ToString();
		}
	}
}
