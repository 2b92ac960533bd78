/*
 * Maps the PivCertificate database table onto an in-memory DataTable and typed PivCertificate row
 * objects, on top of the shared Table base class. Static Column descriptors and the ColumnsDict
 * lookup describe each column once. The constructor hands them to the base class, together with
 * fixed SELECT, INSERT, UPDATE and DELETE text, and builds the matching DataColumns. Each Fill
 * variant registers select parameters, sets SelectWhereText to a WHERE clause built from those
 * parameters, and then calls the base Fill, so the filter must be set before Fill runs. Loaded
 * rows are read back through the indexer, Rows or SelectByPk, or as X509 certificates through
 * GetCertificates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.PIV
{
	public class PivCertificateTable : Table
	{
		/// <summary>
		/// _model and _tableName go to the base constructor; _identityColumn and _primaryKeyColumns
		/// both name PivCertificateID, which the update and delete text use as their only key.
		/// </summary>
		private static readonly string _model = "PIV";
		private static readonly string _tableName = "PivCertificate";
		private static readonly string _identityColumn = PivCertificate.C_PIVCERTIFICATEID;
		private static readonly string[] _primaryKeyColumns = new string[] { PivCertificate.C_PIVCERTIFICATEID };
		/// <summary>
		/// Each parameter name is the column constant with an @ prefix, so these constants must
		/// match the placeholders written into the command text further down.
		/// </summary>
		internal static readonly Column PivCertificateIDCol = new Column(PivCertificate.C_PIVCERTIFICATEID, "Int32", "@" + PivCertificate.C_PIVCERTIFICATEID, false, 0, false);
		internal static readonly Column NameCol = new Column(PivCertificate.C_NAME, "String", "@" + PivCertificate.C_NAME, true, 255, false);
		internal static readonly Column IssuerCol = new Column(PivCertificate.C_ISSUER, "String", "@" + PivCertificate.C_ISSUER, true, 255, false);
		internal static readonly Column SerialNumberCol = new Column(PivCertificate.C_SERIALNUMBER, "String", "@" + PivCertificate.C_SERIALNUMBER, true, 255, false);
		internal static readonly Column IssueDateCol = new Column(PivCertificate.C_ISSUEDATE, "DateTime", "@" + PivCertificate.C_ISSUEDATE, true, 0, false);
		internal static readonly Column ExpireDateCol = new Column(PivCertificate.C_EXPIREDATE, "DateTime", "@" + PivCertificate.C_EXPIREDATE, true, 0, false);
		internal static readonly Column BytesCol = new Column(PivCertificate.C_BYTES, "Varbinary", "@" + PivCertificate.C_BYTES, true, 0, false);
		internal static readonly Column TypeCol = new Column(PivCertificate.C_TYPE, "Int32", "@" + PivCertificate.C_TYPE, false, 0, false);
		internal static readonly Column PivSubscriberIDCol = new Column(PivCertificate.C_PIVSUBSCRIBERID, "Int32", "@" + PivCertificate.C_PIVSUBSCRIBERID, true, 0, false);
		internal static readonly Column OrganizationIDCol = new Column(PivCertificate.C_ORGANIZATIONID, "Int32", "@" + PivCertificate.C_ORGANIZATIONID, true, 0, false);
		internal static readonly Column RowIDCol = new Column(PivCertificate.C_ROWID, "Guid", "@" + PivCertificate.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(PivCertificate.C_ROWCREATED, "DateTime", "@" + PivCertificate.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(PivCertificate.C_ROWVERSION, "DateTime", "@" + PivCertificate.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(PivCertificate.C_ROWSTATUS, "String", "@" + PivCertificate.C_ROWSTATUS, false, 1, false);
		
		/// <summary>
		/// Keyed by column name with the default case-sensitive string comparer; filled once by the
		/// static constructor and shared by every instance through Columns.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		
		/// <summary>
		/// Loads rows whose organization and type both match, sorted by Name; the filter text ends
		/// up as " WHERE ", the org clause, " AND ", the type clause, then " Order By " and the
		/// name column.
		/// </summary>
		public void FillByOrg(int orgID, int type)
		{
			Parameter orgIDParm = new Parameter(OrganizationIDCol, orgID);
			Parameter typeParm = new Parameter(TypeCol, type);
			AddSelectParameter(orgIDParm);
			AddSelectParameter(typeParm);
			
			StringBuilder sqlBuilder = new StringBuilder(" WHERE ");
			sqlBuilder.Append(orgIDParm.Clause);
			sqlBuilder.Append(" AND ");
			sqlBuilder.Append(typeParm.Clause);
			sqlBuilder.Append(" Order By ");
			sqlBuilder.Append(PivCertificate.C_NAME);
			
			SelectWhereText = sqlBuilder.ToString();
			
			Fill();
		}
		
		/// <summary>
		/// Runs the same filtered, name-ordered load as FillByOrg, then turns each loaded row's
		/// Bytes into an X509Certificate, keeping row order.
		/// </summary>
		public System.Security.Cryptography.X509Certificates.X509Certificate[] GetCertificates(int orgID, int type)
		{
			Parameter orgIDParm = new Parameter(OrganizationIDCol, orgID);
			Parameter typeParm = new Parameter(TypeCol, type);
			AddSelectParameter(orgIDParm);
			AddSelectParameter(typeParm);
			
			StringBuilder sqlBuilder = new StringBuilder(" WHERE ");
			sqlBuilder.Append(orgIDParm.Clause);
			sqlBuilder.Append(" AND ");
			sqlBuilder.Append(typeParm.Clause);
			sqlBuilder.Append(" Order By ");
			sqlBuilder.Append(PivCertificate.C_NAME);
			
			SelectWhereText = sqlBuilder.ToString();
			
			Fill();

			// The array is sized from DataTable.Rows.Count after Fill, so it has one slot per row,
			// and no rows gives an empty array; if the X509Certificate constructor throws on a
			// row's bytes, the exception leaves the method and no array is returned.
			System.Security.Cryptography.X509Certificates.X509Certificate[] certs = new System.Security.Cryptography.X509Certificates.X509Certificate[DataTable.Rows.Count];
			for (int i = 0; i < DataTable.Rows.Count; i++)
			{
				PivCertificate cert = new PivCertificate(this, DataTable.Rows[i]);
				certs[i] = new System.Security.Cryptography.X509Certificates.X509Certificate(cert.Bytes);
			}
			return certs;
		}
		
		/// <summary>
		/// Narrows the load to one organization, type, issuer and serial number, with all four
		/// conditions joined by AND and no ORDER BY.
		/// </summary>
		public void Fill(int orgID, int type, string issuer, string serialNumber)
		{
			Parameter orgIDParm = new Parameter(OrganizationIDCol, orgID);
			Parameter typeParm = new Parameter(TypeCol, type);
			Parameter issuerParm = new Parameter(IssuerCol, issuer);
			Parameter serialNumberParm = new Parameter(SerialNumberCol, serialNumber);
			AddSelectParameter(orgIDParm);
			AddSelectParameter(typeParm);
			AddSelectParameter(issuerParm);
			AddSelectParameter(serialNumberParm);
			
			StringBuilder sqlBuilder = new StringBuilder(" WHERE ");
			sqlBuilder.Append(orgIDParm.Clause);
			sqlBuilder.Append(" AND ");
			sqlBuilder.Append(typeParm.Clause);
			sqlBuilder.Append(" AND ");
			sqlBuilder.Append(issuerParm.Clause);
			sqlBuilder.Append(" AND ");
			sqlBuilder.Append(serialNumberParm.Clause);
			
			SelectWhereText = sqlBuilder.ToString();
			
			Fill();
		}
		
		/// <summary>
		/// Static field initializers run before this body, so every Column referenced here is
		/// already built; ColumnsDict ends with fourteen entries, one per column.
		/// </summary>
		static PivCertificateTable()
		{
			ColumnsDict[PivCertificate.C_PIVCERTIFICATEID] = PivCertificateIDCol;
			ColumnsDict[PivCertificate.C_NAME] = NameCol;
			ColumnsDict[PivCertificate.C_ISSUER] = IssuerCol;
			ColumnsDict[PivCertificate.C_SERIALNUMBER] = SerialNumberCol;
			ColumnsDict[PivCertificate.C_ISSUEDATE] = IssueDateCol;
			ColumnsDict[PivCertificate.C_EXPIREDATE] = ExpireDateCol;
			ColumnsDict[PivCertificate.C_BYTES] = BytesCol;
			ColumnsDict[PivCertificate.C_TYPE] = TypeCol;
			ColumnsDict[PivCertificate.C_PIVSUBSCRIBERID] = PivSubscriberIDCol;
			ColumnsDict[PivCertificate.C_ORGANIZATIONID] = OrganizationIDCol;
			ColumnsDict[PivCertificate.C_ROWID] = RowIDCol;
			ColumnsDict[PivCertificate.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[PivCertificate.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[PivCertificate.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Returns null instead of throwing for an unknown name, because TryGetValue leaves col at
		/// its default; a null name still throws ArgumentNullException from the dictionary.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}
		
		/// <summary>
		/// The SELECT lists all fourteen columns in the order of the DataColumns and ColumnIndex.
		/// INSERT omits PivCertificateID because it is the identity column, and UPDATE and DELETE
		/// locate the row by it.
		/// </summary>
		private readonly static string _selectCommandText = "SELECT PivCertificateID, Name, Issuer, SerialNumber, IssueDate, ExpireDate, Bytes, Type, PivSubscriberID, OrganizationID, RowID, RowCreated, RowVersion, RowStatus FROM PivCertificate";
		private readonly static string _insertCommandText = "INSERT INTO PivCertificate(Name, Issuer, SerialNumber, IssueDate, ExpireDate, Bytes, Type, PivSubscriberID, OrganizationID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @Issuer, @SerialNumber, @IssueDate, @ExpireDate, @Bytes, @Type, @PivSubscriberID, @OrganizationID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private readonly static string _updateCommandText = "UPDATE PivCertificate SET Name = @Name, Issuer = @Issuer, SerialNumber = @SerialNumber, IssueDate = @IssueDate, ExpireDate = @ExpireDate, Bytes = @Bytes, Type = @Type, PivSubscriberID = @PivSubscriberID, OrganizationID = @OrganizationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE PivCertificateID = @PivCertificateID";
		private readonly static string _deleteCommandText = "DELETE FROM PivCertificate WHERE PivCertificateID = @PivCertificateID";
		public PivCertificateTable() : base(_model, _tableName)
		{
			// All instances share the same ColumnsDict and primary key array by reference, so
			// changing either one affects every PivCertificateTable.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			
			_table.Columns.Add(new DataColumn(PivCertificate.C_PIVCERTIFICATEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_NAME, typeof(String)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_ISSUER, typeof(String)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_SERIALNUMBER, typeof(String)));
			// IssueDate, ExpireDate, RowCreated and RowVersion use DataSetDateTime.Utc, so these
			// columns hold their DateTime values as UTC.
			_table.Columns.Add(new DataColumn(PivCertificate.C_ISSUEDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivCertificate.C_EXPIREDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivCertificate.C_BYTES, typeof(byte[])));
			_table.Columns.Add(new DataColumn(PivCertificate.C_TYPE, typeof(Int32)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_PIVSUBSCRIBERID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_ORGANIZATIONID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(PivCertificate.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivCertificate.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(PivCertificate.C_ROWSTATUS, typeof(String)));
		}
		
		/// <summary>
		/// Creates a row with this table's schema but does not attach it; call AddNewRow, or pass
		/// the result to Add, to make it part of the table.
		/// </summary>
		public PivCertificate NewRow()
		{
			DataRow row = _table.NewRow();
			return new PivCertificate(this, row);
		}
		
		public PivCertificate AddNewRow()
		{
			PivCertificate rowObj = NewRow();
			Add(rowObj);
			return rowObj;
		}
		
		/// <summary>
		/// Wraps the DataRow at idx in a new PivCertificate on every call; an out-of-range idx
		/// throws from the DataRowCollection.
		/// </summary>
		public PivCertificate this[int idx]
		{
			get 
			{
				DataRow row = DataTable.Rows[idx];
				PivCertificate rowObj = new PivCertificate(this, row);
				return rowObj;
			}
		}
		
		/// <summary>
		/// Searches only rows already loaded into DataTable, not the database. With
		/// PivCertificateID 42 the filter expression is PivCertificateID = '42'. The result is null
		/// when no row matches and also when more than one does.
		/// </summary>
		public PivCertificate SelectByPk(int PivCertificateID)
		{
			PivCertificate row = null;
			DataRow[] rows = DataTable.Select(string.Format("PivCertificateID = '{0}'", PivCertificateID));
			if (rows != null && rows.Length == 1)
				row = new PivCertificate(this, rows[0]);
			return row;
		}
		
		/// <summary>
		/// PivCertificateID is left out because the INSERT text does not set the identity column;
		/// the other thirteen columns follow the order of the VALUES list.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, NameCol);
			AddParameter(command, IssuerCol);
			AddParameter(command, SerialNumberCol);
			AddParameter(command, IssueDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, BytesCol);
			AddParameter(command, TypeCol);
			AddParameter(command, PivSubscriberIDCol);
			AddParameter(command, OrganizationIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		
		/// <summary>
		/// Adds the thirteen SET values, then PivCertificateIDCol last for the WHERE clause, in the
		/// same order the placeholders appear in the UPDATE text.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, NameCol);
			AddParameter(command, IssuerCol);
			AddParameter(command, SerialNumberCol);
			AddParameter(command, IssueDateCol);
			AddParameter(command, ExpireDateCol);
			AddParameter(command, BytesCol);
			AddParameter(command, TypeCol);
			AddParameter(command, PivSubscriberIDCol);
			AddParameter(command, OrganizationIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, PivCertificateIDCol);
		}
		
		/// <summary>
		/// Only the key is needed, matching the single placeholder in the DELETE text.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, PivCertificateIDCol);
		}
		
		/// <summary>
		/// Ordinals follow the column order used in the constructor and the SELECT list, e.g.
		/// PivCertificateID = 0, Bytes = 6, RowStatus = 13, so reordering either side breaks
		/// positional access.
		/// </summary>
		public enum ColumnIndex
		{
			PivCertificateID,
			Name,
			Issuer,
			SerialNumber,
			IssueDate,
			ExpireDate,
			Bytes,
			Type,
			PivSubscriberID,
			OrganizationID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}
		
		/// <summary>
		/// Returns a new read-only view on each call; its indexer reads Table.DataTable.Rows at
		/// access time rather than copying the rows.
		/// </summary>
		public IList<PivCertificate> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}
		
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<PivCertificate>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{ }
			
			/// <summary>
			/// Each get builds a fresh PivCertificate over the current DataRow at index; set is
			/// routed to NotSupported instead of replacing a row.
			/// </summary>
			public override PivCertificate this[int index]
			{
				get { return new PivCertificate(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Loads the row with this key; SelectWhereText becomes " WHERE " followed by the key
		/// parameter's clause.
		/// </summary>
		public void FillByPk(int PivCertificateID)
		{
			Parameter PivCertificateIDParm = new Parameter(PivCertificateIDCol, PivCertificateID);
			AddSelectParameter(PivCertificateIDParm);
			SelectWhereText = " WHERE " + PivCertificateIDParm.Clause;
			Fill();
		}

		/// <summary>
		/// Loads every certificate linked to one PIV subscriber, filtering on the PivSubscriberID
		/// foreign key with no ordering.
		/// </summary>
		public void FillPivSubscriberFk(int pivSubscriberID)
		{
			Parameter pivSubscriberIDParm = new Parameter(PivSubscriberIDCol, pivSubscriberID);
			AddSelectParameter(pivSubscriberIDParm);
			StringBuilder sqlBuilder = new StringBuilder(" WHERE ");
			sqlBuilder.Append(pivSubscriberIDParm.Clause);
			SelectWhereText = sqlBuilder.ToString();
			Fill();
		}
	}
}
