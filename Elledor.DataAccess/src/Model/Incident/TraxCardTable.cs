/*
 * Defines the TraxCard table: its column metadata, the SQL texts for select, insert, update and
 * delete, and an in-memory DataTable whose columns mirror them, keyed by the TraxID primary key.
 * Select* methods search only rows already loaded. Fill* methods set select parameters and a WHERE
 * text, then call the base Fill to read from the database. The Fill overloads that return a card
 * compare the row count before and after Fill to find the first appended row. GetOrCreateCard uses
 * these through a TableCache to return an existing card, or to save a new Trax row and a card
 * sharing its TraxID.
 */
namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Collections.Generic;
	using ElledorDataAccess = Elledor.DataAccess.Common;
    using System.Data;
    using System.Data.Common;

    public class TraxCardTable : ElledorDataAccess.Table
    {
        /// <summary>
        /// Member order matches the DataColumns added in the constructor and the SELECT and INSERT
        /// column lists, so each member's value is that column's position; for example, RowID is
        /// 13.
        /// </summary>
        public enum ColumnIndex
        {
            TraxID,
            Name,
            Issuer,
            SerialNumber,
            ExpireDate,
            EmployeeAffiliation1,
            EmployeeAffiliation2,
            OrgAffiliation1,
            OrgAffiliation2,
            Fascn,
            Guid,
            X509Certificate,
            CardType,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
        }
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "TraxCard";
        private static readonly string _identityColumn = "";
		/// <summary>
		/// TraxID alone is the primary key. UPDATE and DELETE locate rows by it, and SelectByPk and
		/// FillByPk search on it.
		/// </summary>
		private static readonly string[] _primaryKeyColumns = { TraxCard.C_TRAXID };
		/// <summary>
		/// These column descriptors are static and shared by every instance. TraxCard's string
		/// setters read MaximumLength from them. Each parameter name is "@" plus the column name,
		/// matching the placeholders in the insert, update and delete texts.
		/// </summary>
		internal static readonly ElledorDataAccess.Column TraxIDCol = new ElledorDataAccess.Column(TraxCard.C_TRAXID, "Int32", "@" + TraxCard.C_TRAXID, false, 0, false);
		internal static readonly ElledorDataAccess.Column NameCol = new ElledorDataAccess.Column(TraxCard.C_NAME, "String", "@" + TraxCard.C_NAME, true, 100, true);
		internal static readonly ElledorDataAccess.Column IssuerCol = new ElledorDataAccess.Column(TraxCard.C_ISSUER, "String", "@" + TraxCard.C_ISSUER, true, 255, true);
		internal static readonly ElledorDataAccess.Column SerialNumberCol = new ElledorDataAccess.Column(TraxCard.C_SERIALNUMBER, "String", "@" + TraxCard.C_SERIALNUMBER, true, 255, true);
		internal static readonly ElledorDataAccess.Column ExpireDateCol = new ElledorDataAccess.Column(TraxCard.C_EXPIREDATE, "DateTime", "@" + TraxCard.C_EXPIREDATE, true, 0, true);
		internal static readonly ElledorDataAccess.Column EmployeeAffiliation1Col = new ElledorDataAccess.Column(TraxCard.C_EMPLOYEEAFFILIATION1, "String", "@" + TraxCard.C_EMPLOYEEAFFILIATION1, true, 20, true);
		internal static readonly ElledorDataAccess.Column EmployeeAffiliation2Col = new ElledorDataAccess.Column(TraxCard.C_EMPLOYEEAFFILIATION2, "String", "@" + TraxCard.C_EMPLOYEEAFFILIATION2, true, 20, true);
		internal static readonly ElledorDataAccess.Column OrgAffiliation1Col = new ElledorDataAccess.Column(TraxCard.C_ORGAFFILIATION1, "String", "@" + TraxCard.C_ORGAFFILIATION1, true, 20, true);
		internal static readonly ElledorDataAccess.Column OrgAffiliation2Col = new ElledorDataAccess.Column(TraxCard.C_ORGAFFILIATION2, "String", "@" + TraxCard.C_ORGAFFILIATION2, true, 20, true);
		internal static readonly ElledorDataAccess.Column FascnCol = new ElledorDataAccess.Column(TraxCard.C_FASCN, "Binary", "@" + TraxCard.C_FASCN, true, 0, true);
		internal static readonly ElledorDataAccess.Column GuidCol = new ElledorDataAccess.Column(TraxCard.C_GUID, "Guid", "@" + TraxCard.C_GUID, true, 0, true);
		internal static readonly ElledorDataAccess.Column X509CertificateCol = new ElledorDataAccess.Column(TraxCard.C_X509CERTIFICATE, "Varbinary", "@" + TraxCard.C_X509CERTIFICATE, true, 0, true);
		internal static readonly ElledorDataAccess.Column CardTypeCol = new ElledorDataAccess.Column(TraxCard.C_CARDTYPE, "String", "@" + TraxCard.C_CARDTYPE, false, 50, true);
		internal static readonly ElledorDataAccess.Column RowIDCol = new ElledorDataAccess.Column(TraxCard.C_ROWID, "Guid", "@" + TraxCard.C_ROWID, false, 0, false);
		internal static readonly ElledorDataAccess.Column RowCreatedCol = new ElledorDataAccess.Column(TraxCard.C_ROWCREATED, "DateTime", "@" + TraxCard.C_ROWCREATED, false, 0, true);
		internal static readonly ElledorDataAccess.Column RowVersionCol = new ElledorDataAccess.Column(TraxCard.C_ROWVERSION, "DateTime", "@" + TraxCard.C_ROWVERSION, false, 0, true);
		internal static readonly ElledorDataAccess.Column RowStatusCol = new ElledorDataAccess.Column(TraxCard.C_ROWSTATUS, "String", "@" + TraxCard.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Maps each column name to its descriptor, and every instance assigns this same dictionary
        /// to Columns. It is filled by the static constructor, whose body runs after all the static
        /// field initializers, so no column field is null when it is added.
        /// </summary>
        internal static readonly IDictionary<string, ElledorDataAccess.Column> ColumnsDict = new Dictionary<string, ElledorDataAccess.Column>();
        static TraxCardTable()
        {
            // Dictionary.Add throws on a repeated key, so two columns sharing a name would make
            // the type's initialization fail.
            ColumnsDict.Add(TraxCard.C_TRAXID, TraxIDCol);
            ColumnsDict.Add(TraxCard.C_NAME, NameCol);
            ColumnsDict.Add(TraxCard.C_ISSUER, IssuerCol);
            ColumnsDict.Add(TraxCard.C_SERIALNUMBER, SerialNumberCol);
            ColumnsDict.Add(TraxCard.C_EXPIREDATE, ExpireDateCol);
            ColumnsDict.Add(TraxCard.C_EMPLOYEEAFFILIATION1, EmployeeAffiliation1Col);
            ColumnsDict.Add(TraxCard.C_EMPLOYEEAFFILIATION2, EmployeeAffiliation2Col);
            ColumnsDict.Add(TraxCard.C_ORGAFFILIATION1, OrgAffiliation1Col);
            ColumnsDict.Add(TraxCard.C_ORGAFFILIATION2, OrgAffiliation2Col);
            ColumnsDict.Add(TraxCard.C_FASCN, FascnCol);
            ColumnsDict.Add(TraxCard.C_GUID, GuidCol);
            ColumnsDict.Add(TraxCard.C_X509CERTIFICATE, X509CertificateCol);
            ColumnsDict.Add(TraxCard.C_CARDTYPE, CardTypeCol);
            ColumnsDict.Add(TraxCard.C_ROWID, RowIDCol);
            ColumnsDict.Add(TraxCard.C_ROWCREATED, RowCreatedCol);
            ColumnsDict.Add(TraxCard.C_ROWVERSION, RowVersionCol);
            ColumnsDict.Add(TraxCard.C_ROWSTATUS, RowStatusCol);
        }
        /// <summary>
        /// Returns null when the name is not a known column, because TryGetValue leaves the out
        /// value at its default. The lookup is case-sensitive, so "traxid" finds nothing, and a
        /// null name throws ArgumentNullException.
        /// </summary>
        public static ElledorDataAccess.Column GetColumn(string name)
        {
            ElledorDataAccess.Column value;
            ColumnsDict.TryGetValue(name, out value);
            return value;
        }
		private static readonly string _selectCommandText = "SELECT TraxID, Name, Issuer, SerialNumber, ExpireDate, EmployeeAffiliation1, EmployeeAffiliation2, OrgAffiliation1, OrgAffiliation2, Fascn, Guid, X509Certificate, CardType, RowID, RowCreated, RowVersion, RowStatus"
			+ " FROM TraxCard";
		private static readonly string _insertCommandText = "INSERT INTO TraxCard(TraxID, Name, Issuer, SerialNumber, ExpireDate, EmployeeAffiliation1, EmployeeAffiliation2, OrgAffiliation1, OrgAffiliation2, Fascn, Guid, X509Certificate, CardType, RowID, RowCreated, RowVersion, RowStatus)"
			+ " VALUES (@TraxID, @Name, @Issuer, @SerialNumber, @ExpireDate, @EmployeeAffiliation1, @EmployeeAffiliation2, @OrgAffiliation1, @OrgAffiliation2, @Fascn, @Guid, @X509Certificate, @CardType, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Every column except TraxID is written, and TraxID appears only in the WHERE clause, so
		/// this command cannot change a card's key.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE TraxCard SET Name = @Name, Issuer = @Issuer, SerialNumber = @SerialNumber, ExpireDate = @ExpireDate, EmployeeAffiliation1 = @EmployeeAffiliation1, EmployeeAffiliation2 = @EmployeeAffiliation2, OrgAffiliation1 = @OrgAffiliation1, OrgAffiliation2 = @OrgAffiliation2, Fascn = @Fascn, Guid = @Guid, X509Certificate = @X509Certificate, CardType = @CardType, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus" 
			+ " WHERE TraxID = @TraxID";
		private static readonly string _deleteCommandText = "DELETE FROM TraxCard WHERE TraxID = @TraxID";


        /// <summary>
        /// Searches only rows already in the DataTable and returns the first match, or null. Null
        /// arguments become empty strings so the filter expression stays well formed.
        /// AppendSqlString writes each value into the expression passed to DataTable.Select, and
        /// the builder capacity is only a starting estimate.
        /// </summary>
        public TraxCard SelectByLk(string issuer, string serialNumber)
        {
            string issuerName = IssuerCol.Name;
            string serialNumberName = SerialNumberCol.Name;
            issuer = issuer ?? string.Empty;
            serialNumber = serialNumber ?? string.Empty;

            System.Text.StringBuilder filter = new System.Text.StringBuilder(issuerName.Length + issuer.Length + serialNumberName.Length + serialNumber.Length + 24);
            filter.Append(issuerName).Append(" = ");
            ElledorDataAccess.DataUtility.AppendSqlString(filter, issuer);
            filter.Append(" and ").Append(serialNumberName).Append(" = ");
            ElledorDataAccess.DataUtility.AppendSqlString(filter, serialNumber);

            // If several loaded rows match, rows[0] is returned. SelectByPk and the DataRow
            // overload of SelectByLk instead require exactly one match.
            DataRow[] rows = this.DataTable.Select(filter.ToString());
            return rows.Length > 0 ? new TraxCard(this, rows[0]) : null;
        }

        /// <summary>
        /// Loads cards with this issuer and serial number from the database and returns the first
        /// row Fill appended, or null if Fill appended none. The row count is taken after Clear, so
        /// it counts whatever rows Clear leaves in place.
        /// </summary>
        public TraxCard FillByLk(string issuer, string serialNumber, bool clearTable)
        {
            this.Clear(clearTable);

		    ElledorDataAccess.Parameter issuerParameter = new ElledorDataAccess.Parameter(IssuerCol, issuer);
            string issuerClause = issuerParameter.Clause;
		    this.AddSelectParameter(issuerParameter);

		    ElledorDataAccess.Parameter serialNumberParameter = new ElledorDataAccess.Parameter(SerialNumberCol, serialNumber);
            string serialNumberClause = serialNumberParameter.Clause;
		    this.AddSelectParameter(serialNumberParameter);

            // The extra 12 is the exact length of " where " (7) plus " and " (5), added to the two
            // clause lengths.
            this.SelectWhereText = new System.Text.StringBuilder(issuerClause.Length + serialNumberClause.Length + 12)
                .Append(" where ").Append(issuerClause)
                .Append(" and ").Append(serialNumberClause).ToString();

            int oldRowCount = this.DataTable.Rows.Count;
            this.Fill();
            // Worked case: with 3 rows loaded, if Fill appends 1 the count becomes 4 > 3 and
            // this[3], the new row, is returned. If Fill appends nothing the count stays 3 and
            // null is returned.
            return this.DataTable.Rows.Count > oldRowCount ? this[oldRowCount] : null;
        }

        /// <summary>
        /// Looks in memory first and queries the database only when no loaded row matches.
        /// clearTable is false, so rows already loaded are kept.
        /// </summary>
        public TraxCard GetByLk(string issuer, string serialNumber)
        {
            return this.SelectByLk(issuer, serialNumber) ?? this.FillByLk(issuer, serialNumber, false);
        }

        /// <summary>
        /// Same before-and-after count pattern as FillByLk, keyed on TraxID. Returns the first
        /// appended row, or null.
        /// </summary>
        public TraxCard FillByPk(int traxID, bool clearTable)
        {
            this.Clear(clearTable);

            ElledorDataAccess.Parameter traxIDParameter = new ElledorDataAccess.Parameter(TraxIDCol, traxID);
            string traxIDClause = traxIDParameter.Clause;
            this.AddSelectParameter(traxIDParameter);

            this.SelectWhereText = new System.Text.StringBuilder(traxIDClause.Length + 6)
                .Append(" where ").Append(traxIDClause).ToString();

            int oldRowCount = this.DataTable.Rows.Count;
            this.Fill();
            return oldRowCount < this.DataTable.Rows.Count ? this[oldRowCount] : null;
        }

        public void FillByIncidentAssignment(int incidentId, int assignmentTraxId)
        {
            // Replaces SelectCommandText with a join from TraxCard through IncidentTrax to
            // IncidentAssignment. It selects every card linked to the incident whose assignment
            // has the given AssignmentTraxID; {0} is incidentId and {1} is assignmentTraxId, both
            // formatted into the text as integers. No select parameters or WHERE text are set
            // here.
            this.SelectCommandText = string.Format(@"select c.* from TraxCard c
             inner join IncidentTrax it on c.TraxID = it.TraxID
             inner join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID
             where ia.AssignmentTraxID = {1} and it.IncidentId = {0}", incidentId, assignmentTraxId);
            this.Fill();
        }

        /// <summary>
        /// Returns the card for this issuer and serial number from memory or the database. When
        /// none exists, it saves a new Trax row and then a new card. For an existing card, the
        /// cardholder, cardType, expireDate and isMachineRead arguments are not applied.
        /// </summary>
        public static TraxCard GetOrCreateCard(string issuer, string serialNumber, string cardholder, string cardType, DateTime expireDate, bool isMachineRead, ElledorDataAccess.TableCache tc)
        {
            TraxCardTable table = tc.GetTable<TraxCardTable>(false);
            TraxCard card = table.GetByLk(issuer, serialNumber);
            if (card == null)
            {
                // The Trax row is saved first so its TraxID can be copied into the card. That
                // value is the card's primary key and the key of ParentRelation to Trax, so the
                // two saves depend on this order.
                Trax trax = tc.GetTable<TraxTable>(false).AddNewRow();
                trax.DecodeType = TraxType.Card.ToString();
                trax.IsMachineRead = isMachineRead;
                trax.ReferenceTraxTypeID = (int)TraxType.Card;
                trax.Table.Update();

                card = table.AddNewRow();
                card.CardType = cardType;
                card.ExpireDate = expireDate;
                card.Issuer = issuer;
                card.Name = cardholder;
                card.SerialNumber = serialNumber;
                card.TraxID = trax.TraxID;
                // Saves the new card. This method sets no affiliation, Fascn, Guid or certificate
                // values.
                table.Update();
            }
            return card;
        }

        /// <summary>
        /// Each instance points at the shared static metadata and command texts, then builds its
        /// own DataTable columns in ColumnIndex order under the same names the SQL uses.
        /// </summary>
        public TraxCardTable()
			: base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(TraxCard.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCard.C_NAME, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_ISSUER, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_SERIALNUMBER, typeof(String)));
			// The DateTime columns use DataSetDateTime.Utc mode; RowCreated and RowVersion below
			// are set up the same way.
			_table.Columns.Add(new DataColumn(TraxCard.C_EXPIREDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCard.C_EMPLOYEEAFFILIATION1, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_EMPLOYEEAFFILIATION2, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_ORGAFFILIATION1, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_ORGAFFILIATION2, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_FASCN, typeof(Byte[])));
			_table.Columns.Add(new DataColumn(TraxCard.C_GUID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(TraxCard.C_X509CERTIFICATE, typeof(Byte[])));
			_table.Columns.Add(new DataColumn(TraxCard.C_CARDTYPE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCard.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(TraxCard.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCard.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCard.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// DataTable.NewRow returns a row with this table's schema that is not yet in Rows.
		/// AddNewRow is the variant that also adds it through the base Add.
		/// </summary>
		public TraxCard NewRow()
		{
			DataRow table_row = _table.NewRow();
            return new TraxCard(this, table_row);
		}

		public TraxCard AddNewRow()
		{
			TraxCard ret = this.NewRow();
			this.Add(ret);
			return ret;
		}

		/// <summary>
		/// Wraps the DataRow at that position in a new TraxCard on each call. An index outside Rows
		/// throws IndexOutOfRangeException from DataRowCollection.
		/// </summary>
		public TraxCard this[int idx] 
		{
			get 
			{
				DataRow dr = this.DataTable.Rows[idx];
				TraxCard ret = new TraxCard(this, dr);
				return ret;
			}
		}

		/// <summary>
		/// Searches only loaded rows. The filter quotes the number, for example TraxID = '42', and
		/// DataTable.Select compares it against the Int32 column. Zero matches, or more than one,
		/// yield null.
		/// </summary>
		public TraxCard SelectByPk(int TraxID)
		{
            TraxCard ret = null;
			DataRow[] drArr = this.DataTable.Select(string.Format("TraxID = '{0}'", TraxID));
			if (drArr != null && drArr.Length == 1) ret = new TraxCard(this, drArr[0]);
			return ret;
		}
		#region Modify Storage Methods

		/// <summary>
		/// Parameters are added in the same column order as the INSERT text.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, TraxIDCol);
			this.AddParameter(command, NameCol);
			this.AddParameter(command, IssuerCol);
			this.AddParameter(command, SerialNumberCol);
			this.AddParameter(command, ExpireDateCol);
			this.AddParameter(command, EmployeeAffiliation1Col);
			this.AddParameter(command, EmployeeAffiliation2Col);
			this.AddParameter(command, OrgAffiliation1Col);
			this.AddParameter(command, OrgAffiliation2Col);
			this.AddParameter(command, FascnCol);
			this.AddParameter(command, GuidCol);
			this.AddParameter(command, X509CertificateCol);
			this.AddParameter(command, CardTypeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Order follows the UPDATE text: the SET columns first, then TraxID for the WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, NameCol);
			this.AddParameter(command, IssuerCol);
			this.AddParameter(command, SerialNumberCol);
			this.AddParameter(command, ExpireDateCol);
			this.AddParameter(command, EmployeeAffiliation1Col);
			this.AddParameter(command, EmployeeAffiliation2Col);
			this.AddParameter(command, OrgAffiliation1Col);
			this.AddParameter(command, OrgAffiliation2Col);
			this.AddParameter(command, FascnCol);
			this.AddParameter(command, GuidCol);
			this.AddParameter(command, X509CertificateCol);
			this.AddParameter(command, CardTypeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			this.AddParameter(command, TraxIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, TraxIDCol);
		}
		#endregion

		#region Data Access
        /// <summary>
        /// Each access builds a new read-only list whose indexer reads the DataTable at call time.
        /// Assigning an element calls NotSupported.
        /// </summary>
        public IList<TraxCard> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		private sealed class TypedReadOnlyTableWrapper : ElledorDataAccess.ReadOnlyTableWrapper<TraxCard>
		{
			public TypedReadOnlyTableWrapper(ElledorDataAccess.Table table)
				: base(table)
			{
			}

			public override TraxCard this[int index]
			{
				get
				{
                    return new TraxCard(this.Table, this.Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}

        /// <summary>
        /// Unlike FillByPk(int, bool), this overload neither clears the table nor returns the
        /// loaded row.
        /// </summary>
        public void FillByPk(int TraxID)
		{
			ElledorDataAccess.Parameter traxIDParameter = new ElledorDataAccess.Parameter(TraxIDCol, TraxID);
			this.AddSelectParameter(traxIDParameter);
			this.SelectWhereText = " WHERE " + traxIDParameter.Clause;
			this.Fill();
		}

		/// <summary>
		/// No foreign relations are listed; the link to Trax is expressed through ParentRelation
		/// instead.
		/// </summary>
		public override ElledorDataAccess.Relation[] ForeignRelations
		{
			get
			{
				ElledorDataAccess.Relation[] ret = new ElledorDataAccess.Relation[0];
				return ret;
			}
		}

		public override ElledorDataAccess.Relation ParentRelation
		{
			get
			{
				// Each read builds a new Relation and a new TraxTable. It ties Trax.TraxID
				// one-to-one to this table's TraxID, the same key GetOrCreateCard copies.
				ElledorDataAccess.Relation ret = new ElledorDataAccess.Relation("PR_TraxCard.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, this.TableName, TraxCard.C_TRAXID, "ToOne", "Parent");
				return ret;
			}
		}

		public override ElledorDataAccess.Relation[] ChildRelations
		{
			get
			{
				ElledorDataAccess.Relation[] ret = new ElledorDataAccess.Relation[1];
				// A single child relation: the TraxPII row keyed by the same TraxID, one per card.
				ret[0] = new ElledorDataAccess.Relation("CR_TraxCard.TraxID.TraxPII", new TraxPIITable(), this.TableName, TraxCard.C_TRAXID, "TraxPII", TraxPII.C_TRAXID, "ToOne", "Child");
				return ret;
			}
		}

		#endregion

		#region Lookup Access
        /// <summary>
        /// Clears earlier select parameters before adding the issuer and serial number parameters,
        /// then fills without clearing rows and without returning a result.
        /// </summary>
        public void FillByLk(string Issuer, string SerialNumber)
        {
            this.ClearSelectParameters();
            ElledorDataAccess.Parameter issuerParameter = new ElledorDataAccess.Parameter(IssuerCol, Issuer);
            this.AddSelectParameter(issuerParameter);
            ElledorDataAccess.Parameter serialNumberParameter = new ElledorDataAccess.Parameter(SerialNumberCol, SerialNumber);
            this.AddSelectParameter(serialNumberParameter);
            this.SelectWhereText = " WHERE " + issuerParameter.Clause + " AND " + serialNumberParameter.Clause;
			this.Fill();
        }

        public override void FillByLk(System.Data.DataRow inRow)
        {
            // Leaves the table untouched when either lookup column is DBNull, since the WHERE text
            // needs both values.
            if (inRow[TraxCard.C_ISSUER] == System.Convert.DBNull || inRow[TraxCard.C_SERIALNUMBER] == System.Convert.DBNull)
                return;
            FillByLk((string)inRow[TraxCard.C_ISSUER], (string)inRow[TraxCard.C_SERIALNUMBER]);
        }

        /// <summary>
        /// Looks for the single loaded row with the same issuer and serial number as inRow. The
        /// string casts throw InvalidCastException if either column is DBNull, and two or more
        /// matches return null, the same as none.
        /// </summary>
        public override System.Data.DataRow SelectByLk(System.Data.DataRow inRow)
        {
            DataRow ret = null;
            DataRow[] drArr = this.DataTable.Select(string.Format("Issuer = {0} AND SerialNumber = {1}", ElledorDataAccess.DataUtility.SqlString((string)inRow[TraxCard.C_ISSUER], false), ElledorDataAccess.DataUtility.SqlString((string)inRow[TraxCard.C_SERIALNUMBER], false)));
            if (drArr != null && drArr.Length == 1) ret = drArr[0];
            return ret;
        }
        #endregion
	}
}
