/*
 * Builds incident reports of people (TraxPerson) or equipment (TraxEquipment) on an incident, each
 * joined to its organization and to its incident credentials. The reports can be filtered by last
 * name, description, rank, organization, access role, access level or an expire-date range. The
 * list classes instead return the distinct rank, organization name, role or level values for an
 * incident. Each detail Fill registers its parameters, builds SQL in a StringBuilder, sets
 * SelectCommandText and calls View's parameterless Fill. It then copies one row per IncidentTraxID
 * into its public filterDataTable, which depends on the shared ORDER BY.
 */
using System.Data;
using System.Text;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;
using System;


namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Lists people on an incident whose last name contains a given text, with rank, organization,
    /// credential dates, role and level. DataTable holds every credential row, while
    /// filterDataTable holds only the latest-issued row per IncidentTraxID.
    /// </summary>
    public class RptResponderLastNameView : View
    {
        /// <summary>
        /// Each FillLastName call replaces this with a new table that has DataTable's columns and
        /// only the reduced rows. It is null before the first call and reflects only the most
        /// recent search.
        /// </summary>
        public DataTable filterDataTable;

        public RptResponderLastNameView()
            : base("Incident", "RptResponderLastNameView")
        {
        }

        /// <summary>
        /// lastname must not be null, since ToUpper is called on it. An empty string produces like
        /// '%%', which matches every row of the incident that has a non-null LastName.
        /// </summary>
        public void FillLastName(string lastname, int incidentID)
        {
            // Only the incident filter is registered with AddSelectParameter; the name filter is
            // written into the SQL text as a literal.
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);


            StringBuilder sb = new StringBuilder();
            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);
            // Both sides are upper-cased, so the match ignores case, and the % on each side makes
            // it a contains test. Doubling single quotes keeps the literal closed: o'brien is
            // appended as O''BRIEN, giving like '%O''BRIEN%', which matches a stored O'Brien.
            sb.Append(" and upper(p.LastName) like '%");
            sb.Append(lastname.ToUpper().Replace("'", "''"));
            sb.Append("%' ");
            // The reduction loop below compares each row only with the one before it, so rows must
            // arrive grouped by IncidentTraxID. Within a group, issuedate desc puts the most
            // recently issued credential first, and that is the row kept.
            sb.Append("order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            // This call binds to View's parameterless Fill. SelectCommandText is assigned just
            // before it, so the new query is the one in place when Fill runs.
            Fill();

            // rowSelection holds the IncidentTraxID of the row copied last; it starts at 0 before
            // any row has been read.
            int rowSelection = 0;
            int secondRow;
            // Clone copies DataTable's column schema without its rows, so ImportRow below can take
            // rows that have matching columns.
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                // The (int) unboxing requires the column to hold an Int32. IncidentTraxID comes
                // through an inner join on equality, so it is not null here.
                secondRow = (int)row["IncidentTraxID"];

                // Trace: ordered rows with IncidentTraxID 4, 4, 9 and issue dates March, January,
                // February keep the March row for 4 and the row for 9. The January row for 4 is
                // skipped because its ID equals rowSelection.
                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }

    /// <summary>
    /// Runs the same contains search and per-IncidentTraxID reduction as RptResponderLastNameView,
    /// but over equipment. The lastname argument is matched against the equipment Description, and
    /// the columns returned are identity code, make, model and description.
    /// </summary>
    public class RptResponderDescriptionView : View
    {
        public DataTable filterDataTable;

        public RptResponderDescriptionView()
            : base("Incident", "RptResponderDescriptionView")
        {
        }

        public void FillLastName(string lastname, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);


            StringBuilder sb = new StringBuilder();
            sb.Append("select p.IdentityCode, ");
            sb.Append("p.MfgMake, ");
            sb.Append("p.Model, ");
            sb.Append("p.Description, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            // The alias p names TraxEquipment in this query, so p.Description and p.IdentityCode
            // are equipment columns.
            sb.Append("from TraxEquipment p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);
            sb.Append(" and upper(p.Description) like '%");
            // lastname must not be null. Quotes are doubled as in RptResponderLastNameView, and an
            // empty value matches every non-null Description.
            sb.Append(lastname.ToUpper().Replace("'", "''"));
            sb.Append("%' ");
            sb.Append("order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            // Keeps the first row per IncidentTraxID from the ordered result, which is the most
            // recently issued one.
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }


    /// <summary>
    /// Lists people on an incident filtered by rank (OrgRank), keeping one latest-issued row per
    /// IncidentTraxID in filterDataTable.
    /// </summary>
    public class RptResponderRankView : View
    {
        public DataTable filterDataTable;
        public RptResponderRankView()
            : base("Incident", "RptResponderRankView")
        {
        }

        public void Fill(string rank, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter rankParameter = null;

            // There are three cases. A non-empty rank adds the rank parameter's clause, and null
            // adds a literal IS NULL test so only people with no rank are returned. An empty
            // string adds neither, so Fill("", 5) lists every person on incident 5, while
            // Fill(null, 5) lists only the unranked ones.
            if (!string.IsNullOrEmpty(rank))
            {
                rankParameter = new Parameter(TraxPersonTable.OrgRankCol, rank);
                AddSelectParameter(rankParameter);
            }

            StringBuilder sb = new StringBuilder();

            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (rankParameter != null)
            {
                sb.Append(" and ");
                sb.Append(rankParameter.Clause);
            }
            else if (rank == null)
            {
                // The leading space and the p. prefix are needed because this text follows the
                // incident clause directly and TraxPerson is aliased p.
                sb.Append(" and p.");
                sb.Append(TraxPerson.C_ORGRANK);
                sb.Append(" is null");
            }


            // Begins with a space because the fragment before it, a parameter clause or " is
            // null", may end without one.
            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            // Reduces the rows to the latest-issued credential row per IncidentTraxID, as in the
            // other views.
            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }


    /// <summary>
    /// Returns the distinct OrgRank values of the incident's people in ascending order. There is no
    /// credential join here, so a rank can be listed even when none of its people has an
    /// IncidentCredential row; the rank view, which inner joins credentials, then returns nothing
    /// for it.
    /// </summary>
    public class RptRankList : View
    {


        public RptRankList()
            : base("Incident", "RptRankList")
        {
        }

        /// <summary>
        /// Fill() with no arguments resolves to View's parameterless Fill, not to this Fill(int)
        /// overload, so it does not recurse.
        /// </summary>
        public void Fill(int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);

            StringBuilder sb = new StringBuilder();

            // A person with no rank gives a null entry here. Selecting such people needs a null
            // rank in RptResponderRankView.Fill, because an empty string removes the rank filter
            // instead.
            sb.Append("select distinct p.OrgRank from TraxPerson p ");
            sb.Append("inner join IncidentTrax i on i.TraxID = p.TraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);
            sb.Append(" order by p.OrgRank asc ");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }


    /// <summary>
    /// Lists people on an incident whose organization Name matches the org argument, keeping one
    /// row per IncidentTraxID in filterDataTable.
    /// </summary>
    public class RptResponderOrgView : View
    {
        public DataTable filterDataTable;

        public RptResponderOrgView()
            : base("Incident", "RptResponderOrgView")
        {
        }

        public void Fill(string org, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter orgParameter = null;

            // Unlike the rank, role and level views, there is no IS NULL branch here. Null and
            // empty org both leave the organization unfiltered, so Fill(null, 5) and Fill("", 5)
            // return the same rows.
            if (!string.IsNullOrEmpty(org))
            {
                orgParameter = new Parameter(TraxOrganizationTable.NameCol, org);
                AddSelectParameter(orgParameter);
            }


            StringBuilder sb = new StringBuilder();

            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (orgParameter != null)
            {
                sb.Append(" and ");
                sb.Append(orgParameter.Clause);
            }

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }

    /// <summary>
    /// Equipment counterpart of RptResponderOrgView, with the same organization filter rules,
    /// equipment columns, and one row per IncidentTraxID in filterDataTable.
    /// </summary>
    public class RptEquipmentOrgView : View
    {
        public DataTable filterDataTable;

        public RptEquipmentOrgView()
            : base("Incident", "RptEquipmentOrgView")
        {
        }

        public void Fill(string org, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter orgParameter = null;

            if (!string.IsNullOrEmpty(org))
            {
                orgParameter = new Parameter(TraxOrganizationTable.NameCol, org);
                AddSelectParameter(orgParameter);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("select p.IdentityCode, ");
            sb.Append("p.MfgMake, ");
            sb.Append("p.Model, ");
            sb.Append("p.Description, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxEquipment p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (orgParameter != null)
            {
                sb.Append(" and ");
                sb.Append(orgParameter.Clause);
            }

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }

    /// <summary>
    /// Returns the distinct organization names for the incident in alphabetical order. The names
    /// are reached through the incident's people or its equipment, depending on type.
    /// </summary>
    public class RptOrgList : View
    {
        public RptOrgList()
            : base("Incident", "RptOrgList")
        {
        }

        public void Fill(int incidentID, Enum_ReferenceTraxType type)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);

            StringBuilder sb = new StringBuilder();
            // Only Responder goes through TraxPerson; every other Enum_ReferenceTraxType value
            // takes the equipment branch. Both branches use the same incident clause and ordering.
            if (type == Enum_ReferenceTraxType.Responder)
            {
                sb.Append("select distinct o.Name from TraxOrganization o ");
                sb.Append("inner join TraxPerson p on p.OrgTraxID = o.TraxID ");
                sb.Append("inner join IncidentTrax i on i.TraxID = p.TraxID ");
                sb.Append(" where ");
                sb.Append(incidentIDParameter.Clause);
                sb.Append(" order by o.Name asc ");
            }
            else
            {
                sb.Append("select distinct o.Name from TraxOrganization o ");
                sb.Append("inner join TraxEquipment e on e.OrgTraxID = o.TraxID ");
                sb.Append("inner join IncidentTrax i on i.TraxID = e.TraxID ");
                sb.Append(" where ");
                sb.Append(incidentIDParameter.Clause);
                sb.Append(" order by o.Name asc ");

            }
            SelectCommandText = sb.ToString();
            Fill();
        }
    }


    /// <summary>
    /// Lists people on an incident filtered by credential AccessRole, keeping one latest-issued row
    /// per IncidentTraxID in filterDataTable.
    /// </summary>
    public class RptResponderRoleView : View
    {
        public DataTable filterDataTable;
        public RptResponderRoleView()
            : base("Incident", "RptResponderRoleView")
        {
        }

        public void Fill(string role, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter roleParameter = null;

            // role follows the same three cases as rank. A non-empty value adds the role
            // parameter, null adds an IS NULL test on the credential's role column, and an empty
            // string adds nothing, so all roles are returned.
            if (!string.IsNullOrEmpty(role))
            {
                roleParameter = new Parameter(IncidentCredentialTable.AccessRoleCol, role);
                AddSelectParameter(roleParameter);
            }


            StringBuilder sb = new StringBuilder();

            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (roleParameter != null)
            {
                sb.Append(" and ");
                sb.Append(roleParameter.Clause);
            }
            else if (role == null)
            {
                // The c. prefix targets the IncidentCredential alias, because the role is stored
                // on the credential, not on the person.
                sb.Append(" and c.");
                sb.Append(IncidentCredential.C_ACCESSROLE);
                sb.Append(" is null");
            }
             

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }

    /// <summary>
    /// Equipment version of RptResponderRoleView, with the same rules for null, empty and non-empty
    /// role.
    /// </summary>
    public class RptEquipmentRoleView : View
    {
        public DataTable filterDataTable;
        public RptEquipmentRoleView()
            : base("Incident", "RptEquipmentRoleView")
        {
        }

        public void Fill(string role, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter roleParameter = null;

            if (!string.IsNullOrEmpty(role))
            {
                roleParameter = new Parameter(IncidentCredentialTable.AccessRoleCol, role);
                AddSelectParameter(roleParameter);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("select p.IdentityCode, ");
            sb.Append("p.MfgMake, ");
            sb.Append("p.Model, ");
            sb.Append("p.Description, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxEquipment p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (roleParameter != null)
            {
                sb.Append(" and ");
                sb.Append(roleParameter.Clause);
            }
            else if (role == null)
            {
                sb.Append(" and c.");
                sb.Append(IncidentCredential.C_ACCESSROLE);
                sb.Append(" is null");
            }

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }

    /// <summary>
    /// Returns the distinct AccessRole values of the incident's credentials in ascending order. A
    /// credential without a role appears as a null entry, which the role views select only when
    /// they are passed a null role.
    /// </summary>
    public class RptRoleList : View
    {


        public RptRoleList()
            : base("Incident", "RptRoleList")
        {
        }

        public void Fill(int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);

            StringBuilder sb = new StringBuilder();

            sb.Append("select distinct c.AccessRole from IncidentCredential c ");
            sb.Append("inner join IncidentTrax i on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);
            sb.Append(" order by c.AccessRole asc ");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }

    /// <summary>
    /// Lists people on an incident filtered by credential AccessLevel. level follows the same three
    /// cases as rank and role.
    /// </summary>
    public class RptResponderLevelView : View
    {
        public DataTable filterDataTable;
        public RptResponderLevelView()
            : base("Incident", "RptResponderLevelView")
        {
        }

        public void Fill(string level, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter levelParameter = null;

            if (!string.IsNullOrEmpty(level))
            {
                levelParameter = new Parameter(IncidentCredentialTable.AccessLevelCol, level);
                AddSelectParameter(levelParameter);
            }




            StringBuilder sb = new StringBuilder();

            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (levelParameter != null)
            {
                sb.Append(" and ");
                sb.Append(levelParameter.Clause);
            }
            else if (level == null)
            {
                // This IS NULL test on the credential level column is reached only when level is
                // null, not when it is empty.
                sb.Append(" and c.");
                sb.Append(IncidentCredential.C_ACCESSLEVEL);
                sb.Append(" is null");
            }

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }
            }
        }
    }


    /// <summary>
    /// Equipment counterpart of RptResponderLevelView, with identical level handling.
    /// </summary>
    public class RptEquipmentLevelView : View
    {
        public DataTable filterDataTable;
        public RptEquipmentLevelView()
            : base("Incident", "RptEquipmentLevelView")
        {
        }

        public void Fill(string level, int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            Parameter levelParameter = null;

            if (!string.IsNullOrEmpty(level))
            {
                levelParameter = new Parameter(IncidentCredentialTable.AccessLevelCol, level);
                AddSelectParameter(levelParameter);
            }


            StringBuilder sb = new StringBuilder();
            sb.Append("select p.IdentityCode, ");
            sb.Append("p.MfgMake, ");
            sb.Append("p.Model, ");
            sb.Append("p.Description, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxEquipment p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            if (levelParameter != null)
            {
                sb.Append(" and ");
                sb.Append(levelParameter.Clause);
            }
            else if (level == null)
            {
                sb.Append(" and c.");
                sb.Append(IncidentCredential.C_ACCESSLEVEL);
                sb.Append(" is null");
            }

            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }
            }
        }
    }
    /// <summary>
    /// Returns the distinct AccessLevel values of the incident's credentials in ascending order. As
    /// in RptRoleList, a missing level shows up as a null entry.
    /// </summary>
    public class RptLevelList : View
    {
        public RptLevelList()
            : base("Incident", "RptLevelList")
        {
        }

        public void Fill(int incidentID)
        {
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);

            StringBuilder sb = new StringBuilder();

            sb.Append("select distinct c.AccessLevel from IncidentCredential c ");
            sb.Append("inner join IncidentTrax i on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);
            sb.Append(" order by c.AccessLevel asc ");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }

    /// <summary>
    /// Lists people on an incident with their credentials, optionally limited to credentials whose
    /// ExpireDate falls within a range. It keeps one row per IncidentTraxID in filterDataTable.
    /// </summary>
    public class RptResponderExpireDateView : View
    {
        public DataTable filterDataTable;

        public RptResponderExpireDateView()
            : base("Incident", "RptResponderExpireDateView")
        {
        }

        /// <summary>
        /// fromDate and toDate are read only when rangeEnabled is true. Otherwise every credential
        /// of the incident's people is returned, whatever dates are passed.
        /// </summary>
        public void Fill(int incidentID, DateTime fromDate, DateTime toDate, bool rangeEnabled)
        {
            RptActiveCredentialView isVW = new RptActiveCredentialView();
            isVW.Fill(incidentID);
            Parameter incidentIDParameter = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID);
            AddSelectParameter(incidentIDParameter);
            

            StringBuilder sb = new StringBuilder();

            sb.Append("select p.LastName, ");
            sb.Append("p.FirstName, ");
            sb.Append("p.orgrank as Rank, ");
            sb.Append("o.name as Organization, ");
            sb.Append("c.IssueDate, ");
            sb.Append("c.ExpireDate, ");
            sb.Append("c.AccessRole, ");
            sb.Append("c.AccessLevel, ");
            sb.Append("i.IncidentTraxID ");
            sb.Append("from TraxPerson p ");
            sb.Append("inner join TraxOrganization o on p.OrgTraxID = o.TraxID ");
            sb.Append("inner join IncidentTrax i on p.TraxID = i.TraxID ");
            sb.Append("inner join IncidentCredential c on i.IncidentTraxID = c.IncidentTraxID ");
            sb.Append(" where ");
            sb.Append(incidentIDParameter.Clause);

            // With the range on, both bounds are registered as parameters and written into the
            // WHERE text. The GTE and LTE operators make the range inclusive at both ends, so a
            // credential that expires exactly at toDate is kept.
            if (rangeEnabled)
            {
                // ToUniversalTime leaves a value of Utc kind unchanged but shifts Local or
                // Unspecified values by the machine's offset; for example, 10:00 at UTC+2 becomes
                // 08:00.
                Parameter fromParameter = new Parameter(IncidentCredentialTable.ExpireDateCol, fromDate.ToUniversalTime(), Parameter.Operator.GTE, "@FromDate", "c");
                Parameter toParameter = new Parameter(IncidentCredentialTable.ExpireDateCol, toDate.ToUniversalTime(), Parameter.Operator.LTE, "@ToDate", "c");
                AddSelectParameter(fromParameter);
                AddSelectParameter(toParameter);
                // The trailing space separates the last clause from the ORDER BY text that
                // follows.
                sb.Append(" and ").Append(fromParameter.Clause).Append(" and ").Append(toParameter.Clause).Append(' ');
            }
            sb.Append(" order by i.incidenttraxid, issuedate desc ");

            SelectCommandText = sb.ToString();
            Fill();

            // This reduction also keeps the latest-issued row per IncidentTraxID, which is not
            // necessarily the row with the latest ExpireDate.
            int rowSelection = 0;
            int secondRow;
            filterDataTable = DataTable.Clone();

            foreach (DataRow row in DataTable.Rows)
            {
                secondRow = (int)row["IncidentTraxID"];

                if (rowSelection == secondRow)
                {
                    continue;
                }
                else
                {
                    filterDataTable.ImportRow(row);
                    rowSelection = secondRow;
                }

            }
        }
    }
}
