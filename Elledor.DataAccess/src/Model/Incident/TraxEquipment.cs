/*
 * Wraps one equipment record as a typed view over a DataRow owned by a Table, reading and writing
 * each column through the base Row's GetField and SetField by the column-name constants below.
 * Related records (organization, qualifications, type text and the Trax row) are loaded on first
 * access and cached in private fields. Dispose clears those caches. Most of these lookups reuse
 * this row's Table.Transaction, so they read within the same transaction as the row itself.
 */
using System.Collections.Generic;
using System.Data;
using System;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public  class TraxEquipment : Row
	{
		/// <summary>
		/// Plain flags for callers; nothing in this class reads or changes them.
		/// </summary>
		private bool isNew;
		private bool isUpdated;

		public bool IsNew { get => isNew; set => isNew = value; }
		public bool IsUpdated { get => isUpdated; set => isUpdated = value; }

        private TraxOrganization organization;

        /// <summary>
        /// Loaded by OrgTraxID on first get and kept afterwards. Assigning a value replaces the
        /// cache, and a later get returns that object without querying.
        /// </summary>
        public TraxOrganization TraxOrganization
        {
            get {

                if (organization == null)
                    organization = new TraxOrganizationTable { Transaction = this.Table.Transaction }.FillByPk(OrgTraxID, false);

                return organization; }
            set { organization = value; }
        }
        private List<TraxQualification> _TraxQualifications = null;
        private string _TraxType = null;
        private Trax _Trax = null;

        /// <summary>
        /// Only drops the cached related objects, so the next access to each property reloads it;
        /// for example, TraxQualifications queries again after Dispose. The row data itself is
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            organization = null;
            _TraxQualifications = null;

            _TraxType = null;
            _Trax = null;

        }
         public List<TraxQualification> TraxQualifications
        {
            get
            {
                // Fetched once per instance by TraxID. Later database changes are not seen until
                // Dispose resets the cache.
                if (_TraxQualifications == null)
                {
                    TraxQualificationTable qt = new TraxQualificationTable()
                    {
                        Transaction = this.Table.Transaction
                    };
                   
                    _TraxQualifications = qt.GetResourceQualifications(this.TraxID);
                }
                return _TraxQualifications;
            }
        }

        public string TraxType
        {
            get
            {

                // The cache test is null, so if GetTraxType returns null the lookup runs again on
                // every access.
                if (_TraxType == null)
                {
                    // Unlike the other lookups, no Transaction is assigned to this table object.
                    ReferenceTraxTypeTable ut = new ReferenceTraxTypeTable();

                    _TraxType = ut.GetTraxType(this.TraxID);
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
                    TraxTable b = new TraxTable()
                    {
                        Transaction = this.Table.Transaction
                    };

                    // Fills the table by the primary key and takes its first row as the related
                    // Trax.
                    b.FillByPk(this.TraxID);
                    _Trax = b[0];
                }
                return _Trax;
            }
        }

        #region Standard Row Constructors

        public TraxEquipment( Table table, DataRow row ) : base ( table, row ) {}
			
		#endregion

        #region Column Names

		/// <summary>
		/// Column names used as keys into the underlying DataRow and as labels in ToString; they
		/// must match the table's column names.
		/// </summary>
		public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_MFGMAKE = "MfgMake";
		public static readonly string C_MODEL = "Model";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_MFGDATE = "MfgDate";
		public static readonly string C_TYPE = "Type";
		public static readonly string C_INSERVICEDATE = "InServiceDate";
		public static readonly string C_ORGTRAXID = "OrgTraxID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region Property Definitions

		/// <summary>
		/// Key used by the TraxQualifications, TraxType and Trax lookups. Each int getter passes
		/// int.MinValue as the fallback argument to GetField, and each setter passes the same
		/// value.
		/// </summary>
		public int TraxID
		{
			get { return GetField<int>(C_TRAXID, int.MinValue); }
			set { SetField<int>(C_TRAXID, value, int.MinValue); }
		}
				
		public string IdentityCode
		{
			get { return GetField<string>(C_IDENTITYCODE, string.Empty); }
			// String setters pass the column's MaximumLength from TraxEquipmentTable instead of a
			// fallback value.
			set { SetField(C_IDENTITYCODE, value, TraxEquipmentTable.IdentityCodeCol.MaximumLength); }
		}
				
		public string MfgMake
		{
			get { return GetField<string>(C_MFGMAKE, string.Empty); }
			set { SetField(C_MFGMAKE, value, TraxEquipmentTable.MfgMakeCol.MaximumLength); }
		}
				
		public string Model
		{
			get { return GetField<string>(C_MODEL, string.Empty); }
			set { SetField(C_MODEL, value, TraxEquipmentTable.ModelCol.MaximumLength); }
		}
				
		public string Description
		{
			get { return GetField<string>(C_DESCRIPTION, string.Empty); }
			set { SetField(C_DESCRIPTION, value, TraxEquipmentTable.DescriptionCol.MaximumLength); }
		}
				
		/// <summary>
		/// Stored as an int, not a DateTime, and handled like the other int columns.
		/// </summary>
		public int MfgDate
		{
			get { return GetField<int>(C_MFGDATE, int.MinValue); }
			set { SetField<int>(C_MFGDATE, value, int.MinValue); }
		}
				
		public string Type
		{
			get { return GetField<string>(C_TYPE, string.Empty); }
			set { SetField(C_TYPE, value, TraxEquipmentTable.TypeCol.MaximumLength); }
		}
				
		public DateTime InServiceDate
		{
			get { return GetField<DateTime>(C_INSERVICEDATE, DateTime.MinValue); }
			set { SetField<DateTime>(C_INSERVICEDATE, value, DateTime.MinValue); }
		}
				
		public int OrgTraxID
		{
			get { return GetField<int>(C_ORGTRAXID, int.MinValue); }
			set { SetField<int>(C_ORGTRAXID, value, int.MinValue); }
		}
				
		public override Guid RowID
		{
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			// Unlike the other setters, this one passes no third argument to SetField.
			set { SetField<Guid>(C_ROWID, value); }
		}
				
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}
				
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}
				
		public override string RowStatus
		{
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, TraxEquipmentTable.RowStatusCol.MaximumLength); }
		}
				
		#endregion

		#region ToString

		/// <summary>
		/// Builds a single pipe-separated line such as "TraxEquipment Row | TraxID=5 |
		/// IdentityCode=...", in column order. It reads only the row's columns and never touches
		/// the lazily loaded related objects, so it triggers no queries.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			sb.Append("TraxEquipment Row");
			sb.Append(" | " + C_TRAXID + "="); sb.Append(TraxID);
			sb.Append(" | " + C_IDENTITYCODE + "="); sb.Append(IdentityCode);
			sb.Append(" | " + C_MFGMAKE + "="); sb.Append(MfgMake);
			sb.Append(" | " + C_MODEL + "="); sb.Append(Model);
			sb.Append(" | " + C_DESCRIPTION + "="); sb.Append(Description);
			sb.Append(" | " + C_MFGDATE + "="); sb.Append(MfgDate);
			sb.Append(" | " + C_TYPE + "="); sb.Append(Type);
			sb.Append(" | " + C_INSERVICEDATE + "="); sb.Append(InServiceDate);
			sb.Append(" | " + C_ORGTRAXID + "="); sb.Append(OrgTraxID);
			sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);
			return sb.ToString();
		}

		#endregion
	}
}
