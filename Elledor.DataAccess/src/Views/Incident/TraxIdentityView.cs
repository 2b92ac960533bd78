/*
 * Loads identity records for trax items (assignments, equipment, organizations, people and teams)
 * by wrapping a union of per-type subqueries in one outer select, which the View base class then
 * runs. Each Fill overload and FillBy lookup sets SelectCommandText, mostly through
 * BuildSelectStatement, plus an optional SelectWhereText, and then calls the parameterless Fill,
 * which clears the view and loads it. When no types are given, Fill first runs a distinct-type
 * query over Trax to learn which types occur for the given IDs, then reuses the same view for the
 * real query. Results are read as TraxIdentityViewRow objects through the indexer or Rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// Every unioned subquery yields the same fourteen columns in the same order, and the outer
    /// select reads them by name; adding a column means changing Prefix, People, Equipment,
    /// Assignments, Teams and Organizations together.
    /// </summary>
    public class TraxIdentityView : View
    {
        // return type for list of people tied to an incident identity such as an assignment
        public IList<TraxIdentityViewRow> Rows
        {
            // A new read-only wrapper is built on each access; its indexer reads Table.DataTable
            // when called, so it shows rows from the latest fill.
            get { return new TypedReadOnlyTableWrapper(this); }
        }



        // zero based index
        public TraxIdentityViewRow this[int index]
        {
            get
            {
                // Bounds are checked here so callers get ArgumentOutOfRangeException; the Rows
                // wrapper leaves out-of-range indexes to DataTable.Rows.
                if (index >= 0 && index < DataTable.Rows.Count)
                {
                    return new TraxIdentityViewRow(this, DataTable.Rows[index]);
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }



        /// <summary>
        /// No select text is set here, so the first parameterless Fill builds the all-types query
        /// through Fill(null, null).
        /// </summary>
        public TraxIdentityView()
            : base("Incident", "TraxIdentityView")
        {
        }


        // fill this view with all the information from the database
        public void Fill()
        {
            // Clear runs before every load, including the nested call made from Fill(traxTypes,
            // traxIDs).
            Clear();
            // An empty command means no overload has built a query yet; Fill(null, null) assigns
            // SelectCommandText before it calls back into this method.
            if (String.IsNullOrEmpty(SelectCommandText))
            {
                this.Fill(null, null);
            }
            else
            {
                // currently using case of filling from the database rather than return empty results
                base.Fill();
            }
        }



        public void Fill(IEnumerable<int> traxIDs)
        {
            // Passing null types makes the two-argument overload look up which types the given IDs
            // have before building the union.
            this.Fill(null, traxIDs);
        }



        public void Fill(IEnumerable<Common.TraxTypes> traxTypes, IEnumerable<int> traxIDs)
        {
            // Discovery pass: the view is first filled with distinct ReferenceTraxTypeID values
            // from Trax, so only subqueries for types that occur are unioned.
            if (traxTypes == null)
            {
                SelectCommandText = "select distinct " + global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID + " from Trax";

                // limit to specific traxIDs
                if (traxIDs != null)
                {
                    string itemsToSQLInString = DataUtility.ItemsToSQLInString(global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, traxIDs);
                    // An empty IN string, for example from an empty ID list, leaves
                    // SelectWhereText unassigned here.
                    if (!String.IsNullOrEmpty(itemsToSQLInString))
                    {
                        SelectWhereText = " WHERE " + DataUtility.ItemsToSQLInString(global::Elledor.DataAccess.Model.Incident.Trax.C_TRAXID, traxIDs);
                    }
                }

                Fill();

                List<TraxTypes> distinctTraxTypes = new List<TraxTypes>();

                // Example: if the given IDs have the Team and Victim types, only Team is kept, so
                // traxTypes becomes {Team}. Keeping Card or Unknown would make
                // BuildSelectStatement throw; Victim and Evacuee are dropped here as well.
                foreach (DataRow dataRow in DataTable.Rows)
                {
                    switch (DataUtility.ReadInt32(dataRow[global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID]))
                    {
                        case (int)TraxTypes.Assignment:
                        case (int)TraxTypes.Equipment:
                        case (int)TraxTypes.Organization:
                        case (int)TraxTypes.Responder:
                        case (int)TraxTypes.Team:
                            distinctTraxTypes.Add((TraxTypes)DataUtility.ReadInt32(dataRow[global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID]));
                            break;
                        case (int)TraxTypes.Card:
                        case (int)TraxTypes.Victim:
                        case (int)TraxTypes.Evacuee:
                        case (int)TraxTypes.Unknown:
                        default:
                            break;
                    }
                }

                // The discovery rows are cleared so they do not mix with the identity rows loaded
                // next.
                Clear();

                // When no supported type is found, all five supported types are queried instead of
                // building an empty union.
                if (distinctTraxTypes.Count > 0)
                {
                    traxTypes = distinctTraxTypes.ToArray();
                }
                else
                {
                    traxTypes = new TraxTypes[] { TraxTypes.Assignment, TraxTypes.Equipment, TraxTypes.Organization, TraxTypes.Responder, TraxTypes.Team };
                }
            }

            // From here on, explicit and discovered types follow the same path.
            SelectCommandText = BuildSelectStatement(traxTypes);

            // limit to specific traxIDs
            if (traxIDs != null)
            {
                // only add criteria if there are items in the list
                string itemsToSQLInString = DataUtility.ItemsToSQLInString(TraxIdentityViewRow.C_TRAXID, traxIDs);
                // The IN list is applied to the TraxID alias of the derived table x, so it filters
                // across every unioned subquery at once.
                if (!String.IsNullOrEmpty(itemsToSQLInString))
                {
                    SelectWhereText = " WHERE " + DataUtility.ItemsToSQLInString(TraxIdentityViewRow.C_TRAXID, traxIDs);
                }
            }

            // SelectCommandText is non-empty at this point, so the parameterless Fill takes its
            // base.Fill branch.
            Fill();
        }



        public void FillTeamMembers(IEnumerable<int> traxIDs)
        {
            // Team members are loaded as the equipment and responder records among the given IDs.
            this.Fill(new TraxTypes[] { TraxTypes.Equipment, TraxTypes.Responder }, traxIDs);
        }



        public TraxIdentityViewRow FillByPerson(int traxID)
        {
            TraxIdentityViewRow traxIdentity = null;
            // Responder selects the People subquery, which reads TraxPerson together with its
            // organization.
            TraxTypes[] traxTypes = new TraxTypes[] { TraxTypes.Responder };
            this.Fill(traxTypes, new int[] { traxID });
            // With no match the method returns null; with several matches only the first row is
            // returned, though all of them stay in the view.
            if (DataTable.Rows.Count > 0)
            {
                traxIdentity = Rows[0];
            }
            return traxIdentity;
        }



        public TraxIdentityViewRow FillByPerson(string orgCountry, string orgState, string orgTypecode, string orgIdentlty, string personIdentlty)
        {
            TraxIdentityViewRow traxIdentity = null;
            SelectCommandText = BuildSelectStatement(new TraxTypes[] { TraxTypes.Responder });
            // Matches on the outer aliases for the organization's country, state, type code and
            // identity code plus the person's own identity code; each value goes through
            // DataUtility.SqlString before it is joined into the SQL text.
            SelectWhereText = " WHERE "
                + TraxIdentityViewRow.C_ORGCOUNTRY + " = " + DataUtility.SqlString(orgCountry)
                + " AND " + TraxIdentityViewRow.C_ORGSTATE + " = " + DataUtility.SqlString(orgState)
                + " AND " + TraxIdentityViewRow.C_ORGTYPECODE + " = " + DataUtility.SqlString(orgTypecode)
                + " AND " + TraxIdentityViewRow.C_ORGIDENTITYCODE + " = " + DataUtility.SqlString(orgIdentlty)
                + " AND " + TraxIdentityViewRow.C_IDENTITYCODE + " = " + DataUtility.SqlString(personIdentlty);
            Fill();
            if (DataTable.Rows.Count > 0)
            {
                traxIdentity = Rows[0];
            }
            return traxIdentity;
        }



        public TraxIdentityViewRow FillByTeam(string orgCountry, string orgState, string orgTypecode, string orgIdentlty, string teamIdentlty)
        {
            TraxIdentityViewRow traxIdentity = null;
            SelectCommandText = BuildSelectStatement(new TraxTypes[] { TraxTypes.Team });
            // Same five-part match as the person lookup, applied to the Teams subquery only.
            SelectWhereText = " WHERE "
                + TraxIdentityViewRow.C_ORGCOUNTRY + " = " + DataUtility.SqlString(orgCountry)
                + " AND " + TraxIdentityViewRow.C_ORGSTATE + " = " + DataUtility.SqlString(orgState)
                + " AND " + TraxIdentityViewRow.C_ORGTYPECODE + " = " + DataUtility.SqlString(orgTypecode)
                + " AND " + TraxIdentityViewRow.C_ORGIDENTITYCODE + " = " + DataUtility.SqlString(orgIdentlty)
                + " AND " + TraxIdentityViewRow.C_IDENTITYCODE + " = " + DataUtility.SqlString(teamIdentlty);
            Fill();
            if (DataTable.Rows.Count > 0)
            {
                traxIdentity = Rows[0];
            }
            return traxIdentity;
        }



        public TraxIdentityViewRow FillByAssignment(string assignmentIdentlty)
        {
            TraxIdentityViewRow traxIdentity = null;
            SelectCommandText = BuildSelectStatement(new TraxTypes[] { TraxTypes.Assignment });
            // Assignments are matched on IdentityCode alone; since their organization joins are
            // left joins, an assignment without an organization can still match.
            SelectWhereText = " WHERE "
                + TraxIdentityViewRow.C_IDENTITYCODE + " = " + DataUtility.SqlString(assignmentIdentlty);
            Fill();
            if (DataTable.Rows.Count > 0)
            {
                traxIdentity = Rows[0];
            }
            return traxIdentity;
        }



        // builds select command
        private string BuildSelectStatement(IEnumerable<TraxTypes> traxTypes)
        {
            // A null sequence falls back to all five supported types.
            if (traxTypes == null)
            {
                traxTypes = new TraxTypes[] { TraxTypes.Assignment, TraxTypes.Equipment, TraxTypes.Organization, TraxTypes.Responder, TraxTypes.Team };
            }

            // union these statements; people, victims and evacuees all come from the same parent structure in TraxPerson
            StringBuilder sb = new StringBuilder();

            // personAdded keeps People in the union only once, since Responder, Evacuee and Victim
            // all read TraxPerson.
            bool personAdded = false;
            foreach (TraxTypes traxType in traxTypes)
            {
                // Example: {Responder, Victim, Team} gives People (no separator, builder empty),
                // then nothing for Victim (person already added, so neither separator nor
                // subquery), then " union " and Teams.
                if (sb.Length > 0 && !(personAdded && (traxType == TraxTypes.Responder || traxType == TraxTypes.Evacuee || traxType == TraxTypes.Victim)))
                {
                    // SQL union, unlike union all, drops duplicate rows, so a type listed twice
                    // adds no extra rows.
                    sb.Append(" union ");
                }

                switch (traxType)
                {
                    case Common.TraxTypes.Assignment:
                        sb.Append(Assignments());
                        break;
                    case Common.TraxTypes.Equipment:
                        sb.Append(Equipment());
                        break;
                    case Common.TraxTypes.Organization:
                        sb.Append(Organizations());
                        break;
                    case TraxTypes.Responder:
                    case TraxTypes.Evacuee:
                    case TraxTypes.Victim:
                        if (!personAdded)
                        {
                            // person,victim,evacuee all in the same table
                            personAdded = true;
                            sb.Append(People());
                        }
                        break;
                    case Common.TraxTypes.Team:
                        sb.Append(Teams());
                        break;
                    default:
                        // Card, Unknown and any other value throw; the partly built statement is
                        // discarded with the exception.
                        throw new ArgumentException($"TraxIdentityView.Fill(), Trax type not handled {traxType.ToString()}.");
                }
            }

            // Result shape: "select x.TraxID as TraxID, ... from (" + "(subquery) union
            // (subquery)" + ") as x".
            return Prefix() + sb.ToString() + Suffix();
        }



        private string Prefix()
        {
            // Columns are read by name from x, whose names come from the first unioned subquery;
            // Description is bracketed here just as it is in every subquery.
            return "select x." + TraxIdentityViewRow.C_TRAXID + " as " + TraxIdentityViewRow.C_TRAXID + ", x.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID
                + ", x.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE + ", x.RowID as " + TraxIdentityViewRow.C_ROWID + ", x.FirstName as " + TraxIdentityViewRow.C_FIRSTNAME
                + ", x.LastName as " + TraxIdentityViewRow.C_LASTNAME + ", x.[Description] as [" + TraxIdentityViewRow.C_DESCRIPTION + "], x." + TraxIdentityViewRow.C_ORGTRAXID
                + " as " + TraxIdentityViewRow.C_ORGTRAXID + ", x." + TraxIdentityViewRow.C_ORGIDENTITYCODE + " as " + TraxIdentityViewRow.C_ORGIDENTITYCODE
                + ", x." + TraxIdentityViewRow.C_ORGROWID + " as " + TraxIdentityViewRow.C_ORGROWID + ", x.ORGCountry as " + TraxIdentityViewRow.C_ORGCOUNTRY
                + ", x.ORGState as " + TraxIdentityViewRow.C_ORGSTATE + ", x.ORGTypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", x.ORGName as " + TraxIdentityViewRow.C_ORGNAME + " from (";
        }



        private string Suffix()
        {
            return ") as x";
        }



        private string People()
        {
            // Description becomes "LastName, FirstName", e.g. LastName "A" and FirstName "B" give
            // "A, B". Inner joins drop persons whose organization or state reference row is
            // missing; the state reference's parent row supplies the country code.
            return "(select tp." + TraxIdentityViewRow.C_TRAXID + ", tpx.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID + ", tp.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE
                + ", tp.RowID as " + TraxIdentityViewRow.C_ROWID + ", tp.FirstName as " + TraxIdentityViewRow.C_FIRSTNAME + ", tp.LastName as " + TraxIdentityViewRow.C_LASTNAME
                + ", tp.LastName + ', ' + tp.FirstName as [" + TraxIdentityViewRow.C_DESCRIPTION + "], tpo.TraxID as " + TraxIdentityViewRow.C_ORGTRAXID
                + ", tpo.IdentityCode as " + TraxIdentityViewRow.C_ORGIDENTITYCODE + ", tpo.RowID as " + TraxIdentityViewRow.C_ORGROWID
                + ", tprc.Code as " + TraxIdentityViewRow.C_ORGCOUNTRY + ", tpo.StateTerritoryCode as " + TraxIdentityViewRow.C_ORGSTATE
                + ", tpo.TypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", tpo.Name as " + TraxIdentityViewRow.C_ORGNAME
                + " from TraxPerson tp inner join TraxOrganization tpo on tp.OrgTraxID = tpo.TraxID "
                + "inner join Reference tpr on tpo.StateTerritoryCode = tpr.Code and tpr.ReferenceCategoryID = 2 "
                + "inner join Reference tprc on tpr.ParentReferenceID = tprc.ReferenceID inner join Trax tpx on tp.TraxID = tpx.TraxID)";
        }



        private string Equipment()
        {
            // Empty strings for FirstName and LastName keep the column list aligned with People so
            // the union is valid.
            return "(select te." + TraxIdentityViewRow.C_TRAXID + ", tex.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID + ", te.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE + ", te.RowID as " + TraxIdentityViewRow.C_ROWID
                + ", '' as " + TraxIdentityViewRow.C_FIRSTNAME + ", '' as " + TraxIdentityViewRow.C_LASTNAME + ", te.[Description] as [" + TraxIdentityViewRow.C_DESCRIPTION + "], teo.TraxID as " + TraxIdentityViewRow.C_ORGTRAXID
                + ", teo.IdentityCode as " + TraxIdentityViewRow.C_ORGIDENTITYCODE + ", teo.RowID as " + TraxIdentityViewRow.C_ORGROWID
                + ", terc.Code as " + TraxIdentityViewRow.C_ORGCOUNTRY + ", teo.StateTerritoryCode as " + TraxIdentityViewRow.C_ORGSTATE
                + ", teo.TypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", teo.Name as " + TraxIdentityViewRow.C_ORGNAME
                + " from TraxEquipment te inner join TraxOrganization teo on te.OrgTraxID = teo.TraxID "
                + "inner join Reference ter on teo.StateTerritoryCode = ter.Code and ter.ReferenceCategoryID = 2 "
                + "inner join Reference terc on ter.ParentReferenceID = terc.ReferenceID "
                + "inner join Trax tex on te.TraxID = tex.TraxID)";
        }



        private string Assignments()
        {
            // Left joins keep assignments that have no organization, with null organization
            // columns; only the Trax join is inner, and it is limited to the Assignment type.
            return "(select ta." + TraxIdentityViewRow.C_TRAXID + ", tax.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID + ", ta.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE + ", ta.RowID as " + TraxIdentityViewRow.C_ROWID
                + ", '' as " + TraxIdentityViewRow.C_FIRSTNAME + ", '' as " + TraxIdentityViewRow.C_LASTNAME + ", ta.[Description] as [" + TraxIdentityViewRow.C_DESCRIPTION + "], tao.TraxID as " + TraxIdentityViewRow.C_ORGTRAXID
                + ", tao.IdentityCode as " + TraxIdentityViewRow.C_ORGIDENTITYCODE + ", tao.RowID as " + TraxIdentityViewRow.C_ORGROWID
                + ", tarc.Code as " + TraxIdentityViewRow.C_ORGCOUNTRY + ", tao.StateTerritoryCode as " + TraxIdentityViewRow.C_ORGSTATE
                + ", tao.TypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", tao.Name as " + TraxIdentityViewRow.C_ORGNAME
                + " from TraxAssignment ta left join TraxOrganization tao on ta.OrgTraxID = tao.TraxID "
                + "left join Reference tar on tao.StateTerritoryCode = tar.Code and tar.ReferenceCategoryID = 2 "
                + "left join Reference tarc on tar.ParentReferenceID = tarc.ReferenceID "
                + "inner join Trax tax on ta.TraxID = tax.TraxID and tax." + global::Elledor.DataAccess.Model.Incident.Trax.C_REFERENCETRAXTYPEID + " = " + (int)TraxTypes.Assignment + ")";
        }



        private string Teams()
        {
            // The team's Name fills Description; inner joins drop teams without a matching
            // organization and state reference.
            return "(select tt." + TraxIdentityViewRow.C_TRAXID + ", ttx.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID + ", tt.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE + ", tt.RowID as " + TraxIdentityViewRow.C_ROWID
                + ", '' as " + TraxIdentityViewRow.C_FIRSTNAME + ", '' as " + TraxIdentityViewRow.C_LASTNAME + ", tt.Name as [" + TraxIdentityViewRow.C_DESCRIPTION + "], tto.TraxID as " + TraxIdentityViewRow.C_ORGTRAXID
                + ", tto.IdentityCode as " + TraxIdentityViewRow.C_ORGIDENTITYCODE + ", tto.RowID as " + TraxIdentityViewRow.C_ORGROWID
                + ", ttrc.Code as " + TraxIdentityViewRow.C_ORGCOUNTRY + ", tto.StateTerritoryCode as " + TraxIdentityViewRow.C_ORGSTATE
                + ", tto.TypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", tto.Name as " + TraxIdentityViewRow.C_ORGNAME
                + " from TraxTeam tt inner join TraxOrganization tto on tt.OrgTraxID = tto.TraxID "
                + "inner join Reference ttr on tto.StateTerritoryCode = ttr.Code and ttr.ReferenceCategoryID = 2 "
                + "inner join Reference ttrc on ttr.ParentReferenceID = ttrc.ReferenceID "
                + "inner join Trax ttx on tt.TraxID = ttx.TraxID)";
        }



        private string Organizations()
        {
            // An organization is its own owner here, so ORGTraxID equals TraxID and ORGName
            // repeats the Name used for Description.
            return "(select tto." + TraxIdentityViewRow.C_TRAXID + ", ttx.ReferenceTraxTypeID as " + TraxIdentityViewRow.C_REFERENCETRAXTYPEID + ", tto.IdentityCode as " + TraxIdentityViewRow.C_IDENTITYCODE + ", tto.RowID as " + TraxIdentityViewRow.C_ROWID
                + ", '' as " + TraxIdentityViewRow.C_FIRSTNAME + ", '' as " + TraxIdentityViewRow.C_LASTNAME + ", tto.Name as [" + TraxIdentityViewRow.C_DESCRIPTION + "], tto.TraxID as " + TraxIdentityViewRow.C_ORGTRAXID
                + ", tto.IdentityCode as " + TraxIdentityViewRow.C_ORGIDENTITYCODE + ", tto.RowID as " + TraxIdentityViewRow.C_ORGROWID
                + ", ttrc.Code as " + TraxIdentityViewRow.C_ORGCOUNTRY + ", tto.StateTerritoryCode as " + TraxIdentityViewRow.C_ORGSTATE
                + ", tto.TypeCode as " + TraxIdentityViewRow.C_ORGTYPECODE + ", tto.Name as " + TraxIdentityViewRow.C_ORGNAME
                + " from TraxOrganization tto inner join Reference ttr on tto.StateTerritoryCode = ttr.Code and ttr.ReferenceCategoryID = 2 "
                + "inner join Reference ttrc on ttr.ParentReferenceID = ttrc.ReferenceID "
                + "inner join Trax ttx on tto.TraxID = ttx.TraxID)";
        }



        /// <summary>
        /// Typed list adapter behind Rows; only reading by index is overridden.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxIdentityViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override TraxIdentityViewRow this[int index]
            {
                get
                {
                    // A new row object is built on each access, over the DataRow currently at that
                    // index.
                    return new TraxIdentityViewRow(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Writes are rejected because the list is read-only.
                    TypedReadOnlyTableWrapper.NotSupported();
                }
            }
        }
    }
}
