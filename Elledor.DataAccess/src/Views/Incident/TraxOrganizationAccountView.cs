/*
 * Loads every organization left-joined to its account, then in memory gives each organization
 * without an account the resolved account ID and name of its nearest ancestor. Fill builds the
 * query and lets the base class run it. ResolveAccounts then walks the tree downward from rows
 * whose parent is NULL, parent before child, so inherited values cascade. The lookup methods
 * filter the loaded DataTable through SelectRows, so they only see rows from the last Fill.
 * FindAllChildren collects an organization's subtree, and FindAccount climbs parent links to the
 * first organization that owns an account.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxOrganizationAccountView : View
    {
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxOrganizationAccountViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override TraxOrganizationAccountViewRow this[int index]
            {
                get { return new TraxOrganizationAccountViewRow(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// This property is a collection of typed rows suitable for data-binding.
        /// </summary>
        public IList<TraxOrganizationAccountViewRow> Rows
        {
            get { return new TraxOrganizationAccountView.TypedReadOnlyTableWrapper(this); }
        }
        /// <summary>
        /// This property is an indexer into a collection of typed rows.
        /// </summary>
        public TraxOrganizationAccountViewRow this[int index]
        {
            // Range-checked: index -1 or Rows.Count throws ArgumentOutOfRangeException.
            get { if (0 <= index && index < DataTable.Rows.Count) return new TraxOrganizationAccountViewRow(this, DataTable.Rows[index]); else throw new ArgumentOutOfRangeException(); }
        }

        public TraxOrganizationAccountView() : base("Incident", "TraxOrganizationAccountView"){ 
        }

        public DataTable Fill()
        {
            Recycle();

            StringBuilder sb = new StringBuilder();
            sb.Append("select ");
            sb.Append(String.Format(" o.{0} as {1}", TraxOrganization.C_TRAXID, TraxOrganizationAccountViewRow.C_ORGTRAXID));
            sb.Append(String.Format(" , o.{0}", TraxOrganization.C_STATETERRITORYCODE));
            sb.Append(String.Format(" , o.{0}", TraxOrganization.C_TYPECODE));
            sb.Append(String.Format(" , o.{0}", TraxOrganization.C_IDENTITYCODE));
            sb.Append(String.Format(" , o.{0} as {1}", TraxOrganization.C_NAME, TraxOrganizationAccountViewRow.C_ORGNAME));
            sb.Append(String.Format(" , o.{0}", TraxOrganization.C_PARENTORGTRAXID));
            sb.Append(String.Format(" , a.{0}", Account.C_ACCOUNTID));
            sb.Append(String.Format(" , a.{0} as {1}", Account.C_NAME, TraxOrganizationAccountViewRow.C_AccountName));
            // The account ID is selected a second time as the resolved-account column, so rows
            // that own an account start out resolved to themselves. ResolveAccounts fills this
            // column in for the others.
            sb.Append(String.Format(" , a.{0} as {1}", Account.C_ACCOUNTID, TraxOrganizationAccountViewRow.C_RESOLVEDACCOUNTID));
            sb.Append(String.Format(" , a.{0}", Account.C_ROWID));
            sb.Append(String.Format(" , a.{0}", Account.C_ROWCREATED));
            sb.Append(String.Format(" , a.{0}", Account.C_ROWVERSION));
            sb.Append(String.Format(" , a.{0}", Account.C_ROWSTATUS));

            sb.Append(" from TraxOrganization o");
            // The left join keeps organizations that have no account; their account columns come
            // back null.
            sb.Append(String.Format(" left join Account a on o.{0} = a.{1}", TraxOrganization.C_TRAXID, Account.C_ORGTRAXID));

            SelectCommandText = sb.ToString();           

            // Resolution must follow base.Fill, because ResolveAccounts and SelectRows read the
            // filled DataTable.
            return this.ResolveAccounts(base.Fill());
        }

        /// <summary>
        /// Starts from the root organizations, whose ParentOrgTraxID is NULL, and recurses into
        /// each one. AcceptChanges is called only when some row was changed, so the copied values
        /// do not stay as pending edits. A null table is returned as is.
        /// </summary>
        private DataTable ResolveAccounts(DataTable dt)
        {
            if (dt != null)
            {
                bool bResolved = false;
                TraxOrganizationAccountViewRow[] orgs = this.SelectByOrgParent(0);
                if (orgs != null)
                {
                    for (int i = 0; i < orgs.Length; i++)
                    {
                        if (this.ResolveAccounts(orgs[i]))
                            bResolved = true;
                    }
                }

                if (bResolved)
                    dt.AcceptChanges();
            }

            return dt;
        }
        /// <summary>
        /// For each child of the given row whose AccountID is not positive, copies the parent's
        /// ResolvedAccountID and AccountName, then recurses into that child. Because the parent is
        /// handled first, values cascade: with root account 5, a child and grandchild that have no
        /// accounts both end up with 5. A child with its own account keeps it and passes it down.
        /// Returns true if any row below was changed.
        /// </summary>
        private bool ResolveAccounts(TraxOrganizationAccountViewRow row)
        {
            bool bResolved = false;
            if (row != null)
            {
                TraxOrganizationAccountViewRow[] orgs = this.SelectByOrgParent(row.OrgTraxID);
                if (orgs != null)
                {
                    for (int i = 0; i < orgs.Length; i++)
                    {
                        if (!(orgs[i].AccountID > 0))
                        {
                            bResolved = true;
                            orgs[i].ResolvedAccountID = row.ResolvedAccountID;
                            orgs[i].AccountName = row.AccountName;
                        }

                        if (this.ResolveAccounts(orgs[i]))
                            bResolved = true;
                    }
                }
            }

            return bResolved;
        }
        /// <summary>
        /// Returns the first matching row, or null when nothing matches or the table is empty.
        /// </summary>
        public TraxOrganizationAccountViewRow SelectByOrgTraxID(int orgTraxID)
        {
            TraxOrganizationAccountViewRow[] rows = this.SelectRows(TraxOrganizationAccountViewRow.C_ORGTRAXID, orgTraxID.ToString(), " = ");
            if (rows != null && rows.Length > 0)
            {
                return rows[0];
            }

            return null;
        }
        public TraxOrganizationAccountViewRow SelectByAccountID(int accountID)
        {
            TraxOrganizationAccountViewRow[] rows = this.SelectRows(TraxOrganizationAccountViewRow.C_ACCOUNTID, accountID.ToString(), " = ");
            if (rows != null && rows.Length > 0)
            {
                return rows[0];
            }

            return null;
        }
        /// <summary>
        /// A parent ID of 0 or less selects the roots with the IS NULL form, since NULL parent
        /// columns never match an equality test.
        /// </summary>
        public TraxOrganizationAccountViewRow[] SelectByOrgParent(int parentOrgTraxID)
        {
            if (parentOrgTraxID > 0)
                return this.SelectRows(TraxOrganizationAccountViewRow.C_PARENTORGTRAXID, parentOrgTraxID.ToString(), " = ");
            else
                return this.SelectRows(TraxOrganizationAccountViewRow.C_PARENTORGTRAXID, "NULL", " IS ");
        }


        #region
        /// <summary>
        /// Returns the organization itself followed by its descendants, depth-first with each
        /// parent before its children. An unknown ID gives an empty array.
        /// </summary>
        public TraxOrganizationAccountViewRow[] FindAllChildren(int orgTraxID)
        {
            List<TraxOrganizationAccountViewRow> Result = new List<TraxOrganizationAccountViewRow>();
            this.FindAllChildren(this.SelectByOrgTraxID(orgTraxID), Result);

            return Result.ToArray();
        }
        private void FindAllChildren(TraxOrganizationAccountViewRow account, List<TraxOrganizationAccountViewRow> Result)
        {
            if (account != null)
            {
                Result.Add(account);
                TraxOrganizationAccountViewRow[] children = SelectByOrgParent(account.OrgTraxID);
                if (children != null && children.Length > 0)
                {
                    foreach (TraxOrganizationAccountViewRow child in children)
                    {
                        this.FindAllChildren(child, Result);
                    }
                }
            }
        }
        /// <summary>
        /// Climbs parent links until it finds an organization with a positive AccountID. For
        /// example, if org 7 has no account and its parent 3 does, the row for 3 is returned. When
        /// an ID matches no loaded row, the loop breaks and null is returned.
        /// </summary>
        public TraxOrganizationAccountViewRow FindAccount(int orgTraxID)
        {
            TraxOrganizationAccountViewRow Result = null;

            while (Result == null)
            {
                TraxOrganizationAccountViewRow[] orgAccounts = this.SelectRows(TraxOrganizationAccountViewRow.C_ORGTRAXID, orgTraxID.ToString(), " = ");
                if (orgAccounts != null && orgAccounts.Length > 0)
                {
                    if (orgAccounts[0].AccountID > 0)
                    {
                        Result = orgAccounts[0];
                    }
                    else
                    {
                        orgTraxID = orgAccounts[0].ParentOrgTraxID;
                        continue;
                    }
                }
                break;
            }

            return Result;
        }
        #endregion

        /// <summary>
        /// Builds a DataTable.Select expression by concatenation, such as "column = 12" or "column
        /// IS NULL". Returns null rather than an empty array when the table is empty or nothing
        /// matches, which is why every caller checks for null.
        /// </summary>
        private TraxOrganizationAccountViewRow[] SelectRows(string column, string value, string op = " = ")
        {
            TraxOrganizationAccountViewRow[] Result = null;

            if (DataTable.Rows.Count > 0)
            {
                DataRow[] rows = DataTable.Select(column + op + value);
                if (rows != null && rows.Length > 0)
                {
                    Result = new TraxOrganizationAccountViewRow[rows.Length];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        Result[i] = new TraxOrganizationAccountViewRow(this, rows[i]);
                    }
                }
            }

            return Result;
        }
    }
}
