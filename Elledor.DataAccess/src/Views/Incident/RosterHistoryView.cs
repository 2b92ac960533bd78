/*
 * Reads the change history of rosters together with the team, the team's organization, and the
 * person or equipment each history row points to. The constructor builds the fixed SELECT and
 * joins. Fill(int) and FillActive each register their parameters, set the WHERE and ORDER BY text,
 * and call the base Fill. After that, the indexer wraps each result row in a RosterHistoryViewRow
 * whose properties read the aliased columns. Person columns and equipment columns are only filled
 * for the matching trax type, so each row carries defaults in at least one of those groups.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
    {
    public class RosterHistoryView : View
        {
        public const string VIEW_NAME = "RosterView";

        /// <summary>
        /// Builds a new row wrapper over the loaded DataTable on every access. An index outside 0
        /// to Count-1 throws from the DataRowCollection.
        /// </summary>
        public RosterHistoryViewRow this[int index]
            {
            get
                {
                // The view itself is passed as the owning table, which is the table argument the
                // row constructor takes.
                return new RosterHistoryViewRow( this , this.DataTable.Rows[ index ] );
                }
            }


        /// <summary>
        /// Row count of the DataTable loaded by the last Fill.
        /// </summary>
        public int Count
            {
            get
                {
                return this.DataTable.Rows.Count;
                }
            }


        public RosterHistoryView()
            : base( "Incident" , VIEW_NAME )
            {
            // Columns are appended one at a time. The AS aliases below are the names the
            // RosterHistoryViewRow getters look up, so renaming an alias means changing the
            // matching getter too.
            this.SelectCommandText = "SELECT";
            this.SelectCommandText = this.SelectCommandText + " rh." + RosterHistory.C_ROSTERID ;
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_STATUS ;
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_DEFAULTROLE ;
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_NOTE ;
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_ACTIVITYDATE ;
            this.SelectCommandText = this.SelectCommandText + ", tt." + TraxTeam.C_NAME;
            this.SelectCommandText = this.SelectCommandText + ", tt." + TraxTeam.C_IDENTITYCODE;
            this.SelectCommandText = this.SelectCommandText + ", tt." + TraxTeam.C_ORGTRAXID;
            // The team's level is exposed under the alias DefaultLevel, the name the row's
            // DefaultLevel getter reads.
            this.SelectCommandText = this.SelectCommandText + ", tt." + TraxTeam.C_LEVEL + " AS DefaultLevel";
            // TraxOrganization is joined three times: tor for the team, tptor for the person and
            // tetor for the equipment. The ORG, PersonORG and EquipORG prefixes keep their columns
            // from colliding in the result.
            this.SelectCommandText = this.SelectCommandText + ", tor." + TraxOrganization.C_STATETERRITORYCODE + " AS ORGStateTerritoryCode";
            this.SelectCommandText = this.SelectCommandText + ", tor." + TraxOrganization.C_TYPECODE + " AS ORGTypeCode";
            this.SelectCommandText = this.SelectCommandText + ", tor." + TraxOrganization.C_IDENTITYCODE + " AS ORGIdentityCode";
            // Trax
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_TRAXID;
            // This trax type ID also decides which of the person and equipment joins below produce
            // data for the row.
            this.SelectCommandText = this.SelectCommandText + ", t." + Trax.C_REFERENCETRAXTYPEID ;
            // TraxPerson
            this.SelectCommandText = this.SelectCommandText + ", tp." + TraxPerson.C_LASTNAME ;
            this.SelectCommandText = this.SelectCommandText + ", tp." + TraxPerson.C_FIRSTNAME ;
            // The person's identity code and organization get aliases so they do not clash with
            // the team's unaliased IdentityCode and OrgTraxID.
            this.SelectCommandText = this.SelectCommandText + ", tp." + TraxPerson.C_IDENTITYCODE + " AS PersonIdentityCode";
            this.SelectCommandText = this.SelectCommandText + ", tp." + TraxPerson.C_ORGTRAXID + " AS PersonOrgTraxID";
            // Did this for Person
            this.SelectCommandText = this.SelectCommandText + ", tptor." + TraxOrganization.C_STATETERRITORYCODE + " AS PersonORGStateTerritoryCode";
            this.SelectCommandText = this.SelectCommandText + ", tptor." + TraxOrganization.C_TYPECODE + " AS PersonORGTypeCode";
            this.SelectCommandText = this.SelectCommandText + ", tptor." + TraxOrganization.C_IDENTITYCODE + " AS PersonORGIdentityCode";
            // TraxEquipment
            this.SelectCommandText = this.SelectCommandText + ", te." + TraxEquipment.C_DESCRIPTION + " AS EquipmentDescription";
            // Equipment columns get their own aliases for the same reason, so they stay apart from
            // the team's and the person's columns of the same name.
            this.SelectCommandText = this.SelectCommandText + ", te." + TraxEquipment.C_IDENTITYCODE + " AS EquipmentIdentityCode";
            this.SelectCommandText = this.SelectCommandText + ", te." + TraxEquipment.C_ORGTRAXID + " AS EquipmentOrgTraxID";
            // Did this for Equip
            this.SelectCommandText = this.SelectCommandText + ", tetor." + TraxOrganization.C_STATETERRITORYCODE + " AS EquipORGStateTerritoryCode";
            this.SelectCommandText = this.SelectCommandText + ", tetor." + TraxOrganization.C_TYPECODE + " AS EquipORGTypeCode";
            this.SelectCommandText = this.SelectCommandText + ", tetor." + TraxOrganization.C_IDENTITYCODE + " AS EquipORGIdentityCode";
            // SeatPosition and IsLeader are selected without aliases, so the row reads them
            // through the RosterHistory constants.
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_SEATPOSITION ;
            this.SelectCommandText = this.SelectCommandText + ", rh." + RosterHistory.C_ISLEADER;
            this.SelectCommandText = this.SelectCommandText + " FROM RosterHistory rh";
            // The inner joins to Roster, TraxTeam and the team's organization drop any history row
            // whose roster has no team, or whose team has no organization row.
            this.SelectCommandText = this.SelectCommandText + " INNER JOIN Roster r ON r." + Roster.C_ROSTERID + " = rh." + RosterHistory.C_ROSTERID;
            this.SelectCommandText = this.SelectCommandText + " INNER JOIN TraxTeam tt ON tt." + TraxTeam.C_TRAXID + " = r." + Roster.C_TRAXID;
            this.SelectCommandText = this.SelectCommandText + " INNER JOIN TraxOrganization tor ON tt." + TraxTeam.C_ORGTRAXID + " = tor." + TraxOrganization.C_TRAXID;
            // From here on the joins are LEFT joins, so a history row is kept even when it has no
            // trax. Its trax, person and equipment columns then come back as DBNull.
            this.SelectCommandText = this.SelectCommandText + " LEFT JOIN Trax t ON rh." + RosterHistory.C_TRAXID + " = t." + Trax.C_TRAXID;
            // The type check sits in the ON clause, not in the WHERE text, so rows of other trax
            // types are kept with null person columns. For example, a row whose trax has type ID 6
            // gets a null LastName here but equipment columns from the join two lines down.
            this.SelectCommandText = this.SelectCommandText + " LEFT JOIN TraxPerson tp ON t." + Trax.C_TRAXID + " = tp." + TraxPerson.C_TRAXID + " AND t." + Trax.C_REFERENCETRAXTYPEID + " = 4";
            // Organization of the person. It can only match when the person join above found a
            // row.
            this.SelectCommandText = this.SelectCommandText + " LEFT JOIN TraxOrganization tptor ON tp." + TraxPerson.C_ORGTRAXID + " = tptor." + TraxOrganization.C_TRAXID;
            this.SelectCommandText = this.SelectCommandText + " LEFT JOIN TraxEquipment te ON t." + Trax.C_TRAXID + " = te." + TraxEquipment.C_TRAXID + " AND t." + Trax.C_REFERENCETRAXTYPEID + " = 6";
            this.SelectCommandText = this.SelectCommandText + " LEFT JOIN TraxOrganization tetor ON te." + TraxEquipment.C_ORGTRAXID + " = tetor." + TraxOrganization.C_TRAXID;
            // The WHERE text set by the Fill methods is appended after this text, so each Fill
            // method puts the ORDER BY at the end of its WHERE text.
            }



        /// <summary>
        /// Loads every history row of one roster, ordered by activity date ascending.
        /// </summary>
        public void Fill( int rosterID )
            {
            // The rh alias qualifies RosterID, which also exists on Roster r in the same
            // statement.
            Parameter param = new Parameter( RosterHistoryTable.RosterIDCol , rosterID , Parameter.Operator.EQ , "rh" );

            this.AddSelectParameter( param );

            this.SelectWhereText = " WHERE " + param.Clause + " ORDER BY " + RosterHistory.C_ACTIVITYDATE;

            this.Fill();
            }


        /// <summary>
        /// Loads history rows where both the roster and the history row have a status above zero,
        /// ordered by activity date across all rosters.
        /// </summary>
        public void FillActive()
            {
            // Status greater than zero counts as active for both the roster and the history row.
            Parameter param1 = new Parameter( RosterTable.StatusCol , 0 , Parameter.Operator.GT , "r" );
            this.AddSelectParameter( param1 );

            // The explicit parameter name, the column's default name with 2 appended, keeps this
            // parameter apart from the roster status parameter in the same command. The rh alias
            // picks the history row's Status rather than the roster's.
            Parameter param2 = new Parameter( RosterHistoryTable.StatusCol , 0 , Parameter.Operator.GT , RosterHistoryTable.StatusCol.DefaultParameterName + "2" , "rh" );
            this.AddSelectParameter( param2 );

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " ORDER BY " + RosterHistory.C_ACTIVITYDATE;

            this.Fill();
            }
        }

    /// <summary>
    /// Typed read-only access to one row of RosterHistoryView. Each getter reads a result column by
    /// name and passes GetField a fixed default for the no-value case: int.MinValue for integers,
    /// an empty string for text, DateTime.MinValue for dates and false for IsLeader.
    /// </summary>
    public class RosterHistoryViewRow : Row
        {
        public int RosterID
            {
            get
                {
                return GetField<int>( "RosterID" , int.MinValue );
                }
            }


        /// <summary>
        /// IdentityCode, Name and OrgTraxID have no alias in the query, so they read the team
        /// columns under the names the TraxTeam constants give them. These literals must equal
        /// those names.
        /// </summary>
        public string IdentityCode
            {
            get
                {
                return GetField<string>( "IdentityCode" , string.Empty );
                }
            }


        public string DefaultRole
            {
            get
                {
                return GetField<string>( "DefaultRole" , string.Empty );
                }
            }


        public int Status
            {
            get
                {
                return GetField<int>( "Status" , int.MinValue );
                }
            }


        public string Note
            {
            get
                {
                return GetField<string>( "Note" , String.Empty );
                }
            }


        public DateTime ActivityDate
            {
            get
                {
                return GetField<DateTime>( "ActivityDate" , DateTime.MinValue );
                }
            }


        public string Name
            {
            get
                {
                return GetField<string>( "Name" , string.Empty );
                }
            }


        /// <summary>
        /// Organization ID of the team. The person's and the equipment's organizations are read
        /// through PersonOrgTraxID and EquipmentOrgTraxID.
        /// </summary>
        public int OrgTraxID
            {
            get
                {
                return GetField<int>( "OrgTraxID" , int.MinValue );
                }
            }


        public int DefaultLevel
            {
            get
                {
                return GetField<int>( "DefaultLevel" , int.MinValue );
                }
            }

        public string ORGStateTerritoryCode
            {
            get
                {
                return GetField<string>( "ORGStateTerritoryCode" , string.Empty );
                }
            }


        public string ORGTypeCode
            {
            get
                {
                return GetField<string>( "ORGTypeCode" , string.Empty );
                }
            }


        public string ORGIdentityCode
            {
            get
                {
                return GetField<string>( "ORGIdentityCode" , string.Empty );
                }
            }


        public int TraxID
            {
            get
                {
                return GetField<int>( "TraxID" , int.MinValue );
                }
            }

        
        public int ReferenceTraxTypeID
            {
            get
                {
                return GetField<int>( "ReferenceTraxTypeID" , int.MinValue );
                }
            }

        /// <summary>
        /// Reads the same column as ReferenceTraxTypeID but casts it to TraxTypes, with -1 rather
        /// than int.MinValue when no value is present.
        /// </summary>
        public TraxTypes TraxType
            {
            get
                {
                return (TraxTypes)GetField<int>( "ReferenceTraxTypeID" , -1 );
                }
            }


        /// <summary>
        /// Person fields only hold data when the row's trax has type ID 4. For every other row they
        /// return their defaults.
        /// </summary>
        public string LastName
            {
            get
                {
                return GetField<string>( "LastName" , string.Empty );
                }
            }


        public string FirstName
            {
            get
                {
                return GetField<string>( "FirstName" , string.Empty );
                }
            }


        public string PersonIdentityCode
            {
            get
                {
                return GetField<string>( "PersonIdentityCode" , string.Empty );
                }
            }


        public int PersonOrgTraxID
            {
            get
                {
                return GetField<int>( "PersonOrgTraxID" , int.MinValue );
                }
            }


        public string PersonORGStateTerritoryCode
            {
            get
                {
                return GetField<string>( "PersonORGStateTerritoryCode" , string.Empty );
                }
            }


        public string PersonORGTypeCode
            {
            get
                {
                return GetField<string>( "PersonORGTypeCode" , string.Empty );
                }
            }


        public string PersonORGIdentityCode
            {
            get
                {
                return GetField<string>( "PersonORGIdentityCode" , string.Empty );
                }
            }


        /// <summary>
        /// Equipment fields only hold data when the row's trax has type ID 6. For every other row
        /// they return their defaults.
        /// </summary>
        public string EquipmentDescription
            {
            get
                {
                return GetField<string>( "EquipmentDescription" , string.Empty );
                }
            }


        public string EquipmentIdentityCode
            {
            get
                {
                return GetField<string>( "EquipmentIdentityCode" , string.Empty );
                }
            }


        public int EquipmentOrgTraxID
            {
            get
                {
                return GetField<int>( "EquipmentOrgTraxID" , int.MinValue );
                }
            }


        public string EquipORGStateTerritoryCode
            {
            get
                {
                return GetField<string>( "EquipORGStateTerritoryCode" , string.Empty );
                }
            }


        public string EquipORGTypeCode
            {
            get
                {
                return GetField<string>( "EquipORGTypeCode" , string.Empty );
                }
            }


        public string EquipORGIdentityCode
            {
            get
                {
                return GetField<string>( "EquipORGIdentityCode" , string.Empty );
                }
            }


        /// <summary>
        /// Uses the RosterHistory constant because the query selects this column without an alias.
        /// </summary>
        public string SeatPosition
            {
            get
                {
                return GetField<string>( RosterHistory.C_SEATPOSITION , string.Empty );
                }
            }


        public bool IsLeader
            {
            get
                {
                return GetField<bool>( RosterHistory.C_ISLEADER , false );
                }
            }



        /// <summary>
        /// The indexer passes the RosterHistoryView itself as the table argument.
        /// </summary>
        public RosterHistoryViewRow( Table table , DataRow row )
            : base( table , row )
            {
            }
        }
    }
