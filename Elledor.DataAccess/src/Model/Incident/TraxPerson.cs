/*
 * TraxPerson wraps one person DataRow and exposes typed column accessors through the inherited
 * GetField and SetField, with a default for reads and each column's maximum length from
 * TraxPersonTable for string writes. Related data (organization, PII row, qualifications, type and
 * Trax row) is loaded lazily on first access and cached in private fields. Most of these loaders
 * reuse the owning table's Transaction. The two InitializePii overloads find or create the single
 * PII row for TraxID and cache it. Dispose clears every cache, so the next access queries again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.Common.Pii;

namespace Elledor.DataAccess.Model.Incident
{
    public class TraxPerson : Row
    {
        /// <summary>
        /// Column names used by every accessor and by ToString; each must match a column name in
        /// the row's DataTable.
        /// </summary>
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_LASTNAME = "LastName";
        public static readonly string C_FIRSTNAME = "FirstName";
        public static readonly string C_MIDDLENAME = "MiddleName";
        public static readonly string C_NAMETITLE = "NameTitle";
        public static readonly string C_NAMESUFFIX = "NameSuffix";
        public static readonly string C_CLASS = "Class";
        public static readonly string C_ORGTRAXID = "OrgTraxID";
        public static readonly string C_ORGRANK = "OrgRank";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        /// <summary>
        /// Lazily filled caches for related records; null means not yet loaded, and each getter or
        /// loader below checks for it before querying.
        /// </summary>
        private TraxOrganization organization;
        private TraxPII traxPII;
        private Trax _Trax;
        private String _TraxType;
        private List<TraxQualification> _TraxQualifications = null;
        /// <summary>
        /// These flags are only stored here; nothing else in this class reads or sets them.
        /// </summary>
        private bool _IsUpdated;
        private bool _IsNew;

        public bool IsUpdated { get { return _IsUpdated; } set { _IsUpdated = value; } }
        public bool IsNew { get { return _IsNew; } set { _IsNew = value; } }

        /// <summary>
        /// Attempts to use the TraxOrganization ID to fill and return the TraxOrganization
        /// </summary>
        /// <remarks>Uses local private variable</remarks>
        public TraxOrganization TraxOrganization
        {
            get
            {
                // Loaded once from OrgTraxID; setting OrgTraxID later does not clear this cache,
                // so the old organization keeps being returned until the setter or Dispose resets
                // it.
                if (organization == null)
                {
                    organization = (new TraxOrganizationTable() { Transaction = base.Table.Transaction }).FillByPk(OrgTraxID, false);
                }
                return (organization);
            }
            set { organization = value; }
        }

        /// <summary>
        /// This function initializes the PersonPii object and return the object for values lookup.
        /// </summary>
        /// <param name="force">if true reloads the pii object whether or not it's already in the structure</param>
        /// <returns>If there is multiple pii data throw exception.  If no data the return an empty object, else return the object.</returns>
        public PersonPii InitializePii(bool force)
        {
            // The cache is reused only when it belongs to the current TraxID; for example, a row
            // cached for 42 is ignored once TraxID becomes 43, and force skips the cache
            // altogether.
            int id = TraxID;
            if (!force && traxPII != null && traxPII.TraxID == id)
                return (PersonPii) traxPII.ReadPiiObject();
            TraxPIITable table = new TraxPIITable() { Transaction = base.Table.Transaction };
            table.FillByPk(id);
            TraxPII pii;
            PersonPii deserialize;
            int numrows = table.DataTable.Rows.Count;
            // A TraxID must map to at most one PII row, so two or more rows raise an error instead
            // of picking one.
            if (numrows > 1)
            {
                throw new InvalidOperationException("Multiple TraxPII records exist.");
            }
            else if (numrows == 1)
            {
                pii = table[0];
                deserialize = (PersonPii) pii.ReadPiiObject();
            }
            else
            {
                // With no stored row, a new one is added to the local table and tagged with this
                // TraxID, and an empty PersonPii is returned for the caller to fill.
                pii = table.AddNewRow();
                pii.TraxID = id;
                deserialize = new PersonPii();
            }
            // Whether found or newly added, the row is cached so later non-forced calls read from
            // it and TraxPII returns it.
            traxPII = pii;
            return (deserialize);
        }

        /// <summary>
        /// This function initializes the TraxPII object if needed, reads the values of the TraxPII into the pii object as needed and returns whether or
        /// not a new TraxPII object had to be created for the traxid.
        /// </summary>
        /// <param name="tc">the tablecache to rule the session</param>
        /// <param name="pii">a pii object to be read into and returned</param>
        /// <returns>True if no TraxPII object existed for the TraxPerson and a new one was added</returns>
        public bool InitializePii(TableCache tc, out PersonPii pii)
        {
            TraxPII deserialize;
            int id = TraxID;
            bool newrow = false;
            // The caller always gets a fresh PersonPii; it stays empty when a new row had to be
            // created.
            pii = new PersonPii();
            // This overload has no force flag, so a cached row whose TraxID matches is reused
            // without querying.
            if (traxPII == null || traxPII.TraxID != id)
            {
                // The table comes from the session's TableCache rather than a new instance, so the
                // added or filled row lives in that shared table.
                TraxPIITable table = tc.GetTable<TraxPIITable>(true);
                table.FillByPk(id);
                int numrows = table.DataTable.Rows.Count;
                if (numrows > 1)
                {
                    throw new InvalidOperationException("Multiple TraxPII records exist.");
                }
                else if (numrows == 1)
                {
                    deserialize = table[0];
                }
                else
                {
                    // Newly added rows hold no PII yet, so newrow also tells the code below to
                    // skip reading.
                    deserialize = table.AddNewRow();
                    deserialize.TraxID = id;
                    newrow = true;
                }
                traxPII = deserialize;
            }
            else
            {
                deserialize = traxPII;
            }
            if (!newrow)
                deserialize.ReadPiiObject((PiiObject)pii);
            return (newrow);
        }

        /// <summary>
        /// This property gets and sets the TraxPII record for this TraxPerson.
        /// </summary>
        /// <returns>Returns the first TraxPII record found, or null if there is none.</returns>
        public TraxPII TraxPII
        {
            get
            {
                // Unlike InitializePii, this never adds a row and does not compare TraxID; when no
                // row exists it returns null and queries again on every access.
                if (traxPII == null)
                {
                    TraxPIITable table = new TraxPIITable() { Transaction = base.Table.Transaction };
                    table.FillByPk(TraxID);
                    if (table.DataTable.Rows.Count > 0)
                    {
                        traxPII = table[0];
                    }
                }
                return traxPII;
            }
            set { traxPII = value; }
        }

        /// <summary>
        /// Set the traxPversons contained items to null for the garbage collector. 
        /// </summary>
        public void Dispose()
        {
            // Only the cached related objects are dropped; the underlying DataRow and table are
            // untouched, and later property reads reload from the database.
            _Trax = null;
            organization = null;
            _TraxQualifications = null;
            _TraxType = null;
            traxPII = null;
        }


        public List<TraxQualification> TraxQualifications
        {
            get
            {
                // Queried once per instance through GetResourceQualifications with the shared
                // transaction; the cached list itself is returned, so changes callers make to it
                // are seen by later reads.
                if(_TraxQualifications == null )
                { 
                    TraxQualificationTable tqt = new TraxQualificationTable();
                    tqt.Transaction = Table.Transaction;
                    _TraxQualifications = tqt.GetResourceQualifications(this.TraxID);
                }
                return _TraxQualifications;
            }
        }
        public String TraxType
        {
             get
             {
                // Unlike the other loaders, this lookup table gets no Transaction assigned; if
                // GetTraxType yields null the lookup runs again on each access.
                if(_TraxType == null)
                {
                    ReferenceTraxTypeTable rtrt = new ReferenceTraxTypeTable();
                    _TraxType = rtrt.GetTraxType(this.TraxID);
                }
                return _TraxType; 
             }
        }
        public Trax Trax
        {
            get
            {
                if (_Trax == null)
                {
                    // Fills by TraxID and caches the first row of the result under the owning
                    // table's transaction.
                    TraxTable tt = new TraxTable();
                    tt.Transaction = Table.Transaction;
                    tt.FillByPk(TraxID);
                    _Trax = tt[0];
                }
                return _Trax;
            }
        }

        /// <summary>
        /// The table passed here becomes base.Table, whose Transaction the lazy loaders above copy.
        /// </summary>
        public TraxPerson(Table table, DataRow row)
            : base(table, row)
        {

        }

        public int TraxID
        {
            // int.MinValue is the default handed to GetField and SetField for this column.
            get { return this.GetField<int>(C_TRAXID, int.MinValue); }
            set { this.SetField<int>(C_TRAXID, value, int.MinValue); }
        }

        public String IdentityCode
        {
            get { return this.GetField<String>(C_IDENTITYCODE, String.Empty); }
            // String setters pass the column's MaximumLength from TraxPersonTable; how an
            // over-long value is handled is up to SetField.
            set { SetField(C_IDENTITYCODE, value, TraxPersonTable.IdentityCodeCol.MaximumLength); }
        }

        public String LastName
        {
            get { return this.GetField<String>(C_LASTNAME, String.Empty); }
            set { SetField(C_LASTNAME, value, TraxPersonTable.LastNameCol.MaximumLength); }
        }

        public String FirstName
        {
            get { return this.GetField<String>(C_FIRSTNAME, String.Empty); }
            set { SetField(C_FIRSTNAME, value, TraxPersonTable.FirstNameCol.MaximumLength); }
        }

        public String MiddleName
        {
            get { return this.GetField<String>(C_MIDDLENAME, String.Empty); }
            set { SetField(C_MIDDLENAME, value, TraxPersonTable.MiddleNameCol.MaximumLength); }
        }

        public String NameTitle
        {
            get { return this.GetField<String>(C_NAMETITLE, String.Empty); }
            set { SetField(C_NAMETITLE, value, TraxPersonTable.NameTitleCol.MaximumLength); }
        }

        public String NameSuffix
        {
            get { return this.GetField<String>(C_NAMESUFFIX, String.Empty); }
            set { SetField(C_NAMESUFFIX, value, TraxPersonTable.NameSuffixCol.MaximumLength); }
        }

        public String Class
        {
            get { return this.GetField<String>(C_CLASS, String.Empty); }
            set { SetField(C_CLASS, value, TraxPersonTable.ClassCol.MaximumLength); }
        }

        public int OrgTraxID
        {
            // This is the key the TraxOrganization getter loads by.
            get { return this.GetField<int>(C_ORGTRAXID, int.MinValue); }
            set { this.SetField<int>(C_ORGTRAXID, value, int.MinValue); }
        }

        public String OrgRank
        {
            get { return this.GetField<String>(C_ORGRANK, String.Empty); }
            set { SetField(C_ORGRANK, value, TraxPersonTable.OrgRankCol.MaximumLength); }
        }

        public override Guid RowID
        {
            get { return this.GetField<Guid>(C_ROWID, Guid.Empty); }
            // Unlike the other setters, no default value is passed to SetField here.
            set { this.SetField<Guid>(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return this.GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { this.SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return this.GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { this.SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override String RowStatus
        {
            get { return this.GetField<String>(C_ROWSTATUS, String.Empty); }
            set { SetField(C_ROWSTATUS, value, TraxPersonTable.RowStatusCol.MaximumLength); }
        }

        /// <summary>
        /// Builds "TraxPerson Row" followed by " | Name=value" for each column, e.g. " | TraxID=5 |
        /// LastName=..."; it reads only column accessors, so no lazy loads or queries are
        /// triggered.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder("TraxPerson Row");
            sb.Append(" | ").Append(C_TRAXID).Append("=").Append(TraxID);
            sb.Append(" | ").Append(C_IDENTITYCODE).Append("=").Append(IdentityCode);
            sb.Append(" | ").Append(C_LASTNAME).Append("=").Append(LastName);
            sb.Append(" | ").Append(C_FIRSTNAME).Append("=").Append(FirstName);
            sb.Append(" | ").Append(C_MIDDLENAME).Append("=").Append(MiddleName);
            sb.Append(" | ").Append(C_NAMETITLE).Append("=").Append(NameTitle);
            sb.Append(" | ").Append(C_NAMESUFFIX).Append("=").Append(NameSuffix);
            sb.Append(" | ").Append(C_CLASS).Append("=").Append(Class);
            sb.Append(" | ").Append(C_ORGTRAXID).Append("=").Append(OrgTraxID);
            sb.Append(" | ").Append(C_ORGRANK).Append("=").Append(OrgRank);
            sb.Append(" | ").Append(C_ROWID).Append("=").Append(RowID.ToString());
            sb.Append(" | ").Append(C_ROWCREATED).Append("=").Append(RowCreated.ToString());
            sb.Append(" | ").Append(C_ROWVERSION).Append("=").Append(RowVersion.ToString());
            sb.Append(" | ").Append(C_ROWSTATUS).Append("=").Append(RowStatus);
            return sb.ToString();
        }
    }
}
