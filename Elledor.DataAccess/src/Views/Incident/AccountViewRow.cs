/*
 * Wraps one DataRow of the account view and exposes its columns as typed read-only properties. The
 * C_ constants are the column names shared with AccountView, which uses them for labels, source
 * mappings and filters, so a renamed column must match on both sides. Each getter reads through
 * GetField with a fallback value, and the two permission flags become bools by comparing the
 * stored int with 1.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident{
	public class AccountViewRow : Row{
    #region Constructors

    /// <summary>
    /// Creates a row without giving it a view or a DataRow.
    /// </summary>
    public AccountViewRow()
    {
    }

		/// <summary>
		/// Used by AccountView's indexer and wrapper to wrap a DataRow from the view's DataTable.
		/// </summary>
		public AccountViewRow(Table view, DataRow row) : base(view, row) { } 

		#endregion Constructors

    #region Public Fields

		/// <summary>
		/// Each value must equal a column name in the view's result, because the getters and
		/// AccountView's mappings look columns up by these strings.
		/// </summary>
		public static readonly string C_ACCOUNTID = "AccountID";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_ISLIVEACCOUNT = "IsLiveAccount";
		public static readonly string C_ORGTRAXID = "OrgTraxID";
		public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
		public static readonly string C_STATETERRITORY = "StateTerritory";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_ORGANIZATIONTYPE = "OrganizationType";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_ORGNAME = "OrgName";
		public static readonly string C_PARENTORGTRAXID = "ParentOrgTraxID";
		public static readonly string C_TAGAPP = "TagApp";
		public static readonly string C_TRACKAPP = "TrackApp";
		public static readonly string C_TAGALLOCATED = "TagAllocated";
		public static readonly string C_TRACKALLOCATED = "TrackAllocated";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
    #endregion Public Fields

    #region Public Properties

		/// <summary>
		/// int.MinValue is the fallback for ID columns, so a fallback can be told apart from any
		/// positive key.
		/// </summary>
		public int AccountID                      // field name = AccountID
    {
      get { return GetField<int>(C_ACCOUNTID, int.MinValue); }
    }

		public string AccountName                      // field name = AccountName
    {
      get { return GetField<string>(C_AccountName, string.Empty); }
    }

		public string AccountRelationship                      // field name = AccountRelationship
    {
      get { return GetField<string>(C_AccountRelationship, string.Empty); }
    }

		/// <summary>
		/// Defaults to false when GetField falls back.
		/// </summary>
		public bool IsLiveAccount                      // field name = IsLiveAccount
    {
      get { return GetField<bool>(C_ISLIVEACCOUNT, false); }
    }

		public int OrgTraxID                      // field name = OrgTraxID
    {
      get { return GetField<int>(C_ORGTRAXID, int.MinValue); }
    }

		public string StateTerritoryCode                      // field name = StateTerritoryCode
    {
      get { return GetField<string>(C_STATETERRITORYCODE, string.Empty); }
    }

		public string StateTerritory                      // field name = StateTerritory
    {
      get { return GetField<string>(C_STATETERRITORY, string.Empty); }
    }

		public string TypeCode                      // field name = TypeCode
    {
      get { return GetField<string>(C_TYPECODE, string.Empty); }
    }

		public string OrganizationType                      // field name = OrganizationType
    {
      get { return GetField<string>(C_ORGANIZATIONTYPE, string.Empty); }
    }

		public string IdentityCode                      // field name = IdentityCode
    {
      get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
    }

		public string OrgName                      // field name = OrgName
    {
      get { return GetField<string>(C_ORGNAME, string.Empty); }
    }

		public int ParentOrgTraxID                      // field name = ParentOrgTraxID
    {
      get { return GetField<int>(C_PARENTORGTRAXID, int.MinValue); }
    }

		/// <summary>
		/// The app flags are read as ints, not bools, with 0 as the fallback.
		/// </summary>
		public int TagApp                      // field name = TagApp
    {
      get { return GetField<int>(C_TAGAPP, 0); }
    }

		public int TrackApp                      // field name = TrackApp
    {
      get { return GetField<int>(C_TRACKAPP, 0); }
    }

		/// <summary>
		/// The allocation counts come from the LEFT JOINed toa1 and toa2 subqueries, so accounts
		/// without matching users rely on the fallback of 0.
		/// </summary>
		public int TagAllocated                      // field name = TagAllocated
    {
      get { return GetField<int>(C_TAGALLOCATED, 0); }
    }

		public int TrackAllocated                      // field name = TrackAllocated
    {
      get { return GetField<int>(C_TRACKALLOCATED, 0); }
    }

		/// <summary>
		/// The stored value is MAX(CAST(... AS INT)) from the permissions subquery: 1 gives true,
		/// while 0 or the fallback gives false.
		/// </summary>
		public bool AllowUpdate                      // field name = AllowUpdate
    {
			get { return GetField<int>(C_AllowUpdate, 0) == 1; }
    }


		public bool AllowDelete                      // field name = AllowDelete
    {
			get { return GetField<int>(C_AllowDelete, 0) == 1; }
    }

        /// <summary>
        /// These four overrides read the base row-metadata properties from this view's own RowID,
        /// RowCreated, RowVersion and RowStatus columns.
        /// </summary>
        public override Guid RowID                      // field name = RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
        }

        public override DateTime RowCreated                      // field name = RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
        }

        public override DateTime RowVersion                      // field name = RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
        }

        public override string RowStatus                      // field name = RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
        }

    #endregion Public Properties

    #region Public Methods

		/// <summary>
		/// Builds a single line of "name=value" pairs joined by " | ", such as "AccountViewRow Row
		/// | AccountID=7 | AccountName=…". AccountRelationship, IsLiveAccount, the app flags and
		/// the allocation counts are not included.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("AccountViewRow Row");
			sb.Append(" | " + C_ACCOUNTID + "=");
			sb.Append(AccountID);
			sb.Append(" | " + C_AccountName + "=");
			sb.Append(AccountName);
			sb.Append(" | " + C_ORGTRAXID + "=");
			sb.Append(OrgTraxID);
			sb.Append(" | " + C_STATETERRITORYCODE + "=");
			sb.Append(StateTerritoryCode);
			sb.Append(" | " + C_STATETERRITORY + "=");
			sb.Append(StateTerritory);
			sb.Append(" | " + C_TYPECODE + "=");
			sb.Append(TypeCode);
			sb.Append(" | " + C_ORGANIZATIONTYPE + "=");
			sb.Append(OrganizationType);
			sb.Append(" | " + C_IDENTITYCODE + "=");
			sb.Append(IdentityCode);
			sb.Append(" | " + C_ORGNAME + "=");
			sb.Append(OrgName);
			sb.Append(" | " + C_PARENTORGTRAXID + "=");
			sb.Append(ParentOrgTraxID);
			sb.Append(" | " + C_AllowUpdate + "=");
			sb.Append(AllowUpdate);
			sb.Append(" | " + C_AllowDelete + "=");
			sb.Append(AllowDelete);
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
			#endregion Public Methods

	}
}
