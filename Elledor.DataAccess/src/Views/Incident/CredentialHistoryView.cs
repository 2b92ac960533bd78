/*
 * Describes a scan-history view that joins incident trax, person, organization and verify-history
 * rows, and the item type that exposes their columns. The constructor passes the view name to
 * IdentityScanHistoryView and sets the select text. CreateItem turns each source row into a
 * CredentialHistoryViewItem. OrderByClause supplies the ordering, because the select text carries
 * neither a where nor an order by clause. The C_ constants link the item's property lookups to the
 * column names the select returns.
 */
using System.Data;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;


namespace Elledor.DataAccess.Views.Incident
{
    public class CredentialHistoryView : IdentityScanHistoryView<CredentialHistoryViewItem>
    {
        /// <summary>
        /// The select returns lower-case names such as firstname; DataTable column lookup by name
        /// falls back to a case-insensitive match, so these names still resolve.
        /// </summary>
        public const string C_FIRSTNAME = "FirstName";
        public const string C_IDENTITYCODE = "IdentityCode";
        public const string C_IDENTITYRESULT = "IdentityResult";
        public const string C_ISSUER = "Issuer";
        public const string C_LASTNAME = "LastName";
        public const string C_ORGIDENTITYCODE = "OrgIdentityCode";
        public const string C_ORGNAME = "OrgName";
        public const string C_ORGRANK = "OrgRank";
        public const string C_ORGSTATECODE = "OrgStateCode";
        public const string C_ORGTYPECODE = "OrgTypeCode";
        public const string C_TREATMENT = "Treatment";
        public const string C_VERIFYREASON = "VerifyReason";
        public const string C_VERIFYRESULT = "VerifyResult";


        public CredentialHistoryView()
            : base( "CardHistoryView" )
        {
            // Organization columns are aliased, for example torg.name as OrgName, so they do not
            // clash with the person's identitycode.
            this.SelectCommandText =
                "select tp.traxid, tp.identitycode, tp.firstname, tp.lastname, tp.orgrank, torg.name as OrgName, " +
                "torg.identitycode as OrgIdentityCode, torg.stateterritorycode as OrgStateCode, torg.typecode as OrgTypeCode, " +
                "vh.activitydate, vh.ExpireDate, vh.Issuer, vh.identityresult, vh.verifyresult, vh.verifyreason, vh.treatment " +

                "from (incidenttrax it inner join traxperson tp on it.traxid = tp.traxid) " +
                    "inner join traxorganization torg on torg.traxid = tp.orgtraxid " +
                    "inner join incidenttraxverifyhistory vh on vh.incidenttraxid = it.incidenttraxid";
        }

        /// <summary>
        /// Override through which each source row becomes a CredentialHistoryViewItem bound to this
        /// view.
        /// </summary>
        protected override CredentialHistoryViewItem CreateItem( DataRow sourceRow )
        {
            return new CredentialHistoryViewItem( this , sourceRow );
        }

        protected override string OrderByClause
        {
            get
            {
                // Newest activity comes first, and rows with the same date are ordered by last
                // name, then first name.
                return "order by vh.activitydate desc, tp.lastname asc, tp.firstname asc";
            }
        }
    }

    public class CredentialHistoryViewItem : IdentityScanHistoryViewItem
    {
        public CredentialHistoryViewItem( Table table , DataRow source )
            : base( table , source ) { }


        public string FirstName
        {
            // The as cast returns null for a DBNull value instead of throwing.
            get { return DataRow[ CredentialHistoryView.C_FIRSTNAME ] as string; }
        }

        public string IdentityCode
        {
            get { return DataRow[ CredentialHistoryView.C_IDENTITYCODE ] as string; }
        }

        public int? IdentityResult
        {
            // The as int? cast returns null for DBNull and for any value that is not a boxed int.
            get { return DataRow[ CredentialHistoryView.C_IDENTITYRESULT ] as int?; }
        }

        public string Issuer
        {
            get { return DataRow[ CredentialHistoryView.C_ISSUER ] as string; }
        }

        public string LastName
        {
            get { return DataRow[ CredentialHistoryView.C_LASTNAME ] as string; }
        }

        public string OrgIdentityCode
        {
            get { return DataRow[ CredentialHistoryView.C_ORGIDENTITYCODE ] as string; }
        }

        public string OrgName
        {
            get { return DataRow[ CredentialHistoryView.C_ORGNAME ] as string; }
        }

        public string OrgStateCode
        {
            get { return DataRow[ CredentialHistoryView.C_ORGSTATECODE ] as string; }
        }

        public string OrgTypeCode
        {
            get { return DataRow[ CredentialHistoryView.C_ORGTYPECODE ] as string; }
        }

        public string Rank
        {
            // Exposed as Rank but reads the OrgRank column.
            get { return DataRow[ CredentialHistoryView.C_ORGRANK ] as string; }
        }

        public int? Treatment
        {
            get { return DataRow[ CredentialHistoryView.C_TREATMENT ] as int?; }
        }

        public string VerifyReason
        {
            get { return DataRow[ CredentialHistoryView.C_VERIFYREASON ] as string; }
        }

        public int? VerifyResult
        {
            get { return DataRow[ CredentialHistoryView.C_VERIFYRESULT ] as int?; }
        }
    }
}
