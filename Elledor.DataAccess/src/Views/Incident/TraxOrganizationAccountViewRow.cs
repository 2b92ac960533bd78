/*
 * Wraps one DataRow of an organization-and-account view with typed getters, including a settable
 * resolved account ID and account name. Navigation methods reach back into the owning
 * TraxOrganizationAccountView to find the row's children, its parent and its account by
 * organization Trax ID.
 */
namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Text;
	using Elledor.DataAccess.Common;
	using Elledor.DataAccess.Model.Incident;

	public class TraxOrganizationAccountViewRow : Row
	{
		/// <summary>
		/// The column names that GetField and SetField use as keys.
		/// </summary>
		public static readonly string C_ORGTRAXID = "OrgTraxID";
		public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_ORGNAME = "OrgName";
		public static readonly string C_PARENTORGTRAXID = "ParentOrgTraxID";
		public static readonly string C_ACCOUNTID = "AccountID";
		public static readonly string C_RESOLVEDACCOUNTID = "ResolvedAccountID";
		public static readonly string C_AccountName = "AccountName";

		/// <summary>
		/// Creates a row with no table or DataRow given here.
		/// </summary>
		public TraxOrganizationAccountViewRow() : base() 
		{
		}

		public TraxOrganizationAccountViewRow(Table view, System.Data.DataRow row) : base(view, row) 
		{
		}

		public int OrgTraxID { 
			get { return GetField<int>(C_ORGTRAXID, int.MinValue); }
		}

		public string StateTerritoryCode { 
			get { return GetField<string>(C_STATETERRITORYCODE, string.Empty); }
		}

		public string TypeCode { 
			get { return GetField<string>(C_TYPECODE, string.Empty); }
		}

		public string IdentityCode { 
			get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
		}

		public string OrgName { 
			get { return GetField<string>(C_ORGNAME, string.Empty); }
		}

		public int ParentOrgTraxID { 
			get { return GetField<int>(C_PARENTORGTRAXID, int.MinValue); }
		}

		public int AccountID { 
			get { return GetField<int>(C_ACCOUNTID, int.MinValue); }
		}

		/// <summary>
		/// One of only two settable properties; SetField writes the new value back into the
		/// underlying DataRow's column.
		/// </summary>
		public int ResolvedAccountID { 
			get { return GetField<int>(C_RESOLVEDACCOUNTID, int.MinValue); }
			set { SetField<int>(C_RESOLVEDACCOUNTID, value); }
		}

		public string AccountName { 
			get { return GetField<string>(C_AccountName, string.Empty); }
			set { SetField<string>(C_AccountName, value); }
		}

		/// <summary>
		/// ResolvedAccountID is not included in this output.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append("TraxOrganizationAccountViewRow Row");
			sb.Append(" | " + C_ORGTRAXID + "=");
			sb.Append(this.OrgTraxID);
			sb.Append(" | " + C_STATETERRITORYCODE + "=");
			sb.Append(this.StateTerritoryCode);
			sb.Append(" | " + C_TYPECODE + "=");
			sb.Append(this.TypeCode);
			sb.Append(" | " + C_IDENTITYCODE + "=");
			sb.Append(this.IdentityCode);
			sb.Append(" | " + C_ORGNAME + "=");
			sb.Append(this.OrgName);
			sb.Append(" | " + C_PARENTORGTRAXID + "=");
			sb.Append(this.ParentOrgTraxID);
			sb.Append(" | " + C_ACCOUNTID + "=");
			sb.Append(this.AccountID);
			sb.Append(" | " + C_AccountName + "=");
			sb.Append(this.AccountName);
			return sb.ToString();
		}

		public TraxOrganizationAccountViewRow[] Children() {
			 // Casts the owning table to TraxOrganizationAccountView, so a row held by any other
			 // table type throws InvalidCastException; the same holds for Parent and Account.
			 return ((TraxOrganizationAccountView)Table).SelectByOrgParent(OrgTraxID);
		}

		public TraxOrganizationAccountViewRow Parent() {
			 // Returns null for a ParentOrgTraxID of 0 or below, which includes the int.MinValue
			 // default.
			 if(ParentOrgTraxID > 0)
			     return ((TraxOrganizationAccountView)Table).SelectByOrgTraxID(ParentOrgTraxID);
			 return null;
		}

		public TraxOrganizationAccountViewRow Account() {
			 return ((TraxOrganizationAccountView)Table).FindAccount(OrgTraxID);
		}

	}
}
