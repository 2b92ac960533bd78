using System;
using System.Data;

namespace Elledor.DataAccess.Model.Incident
{	
	/// <summary>
	/// Represents strong-type row for the <see cref="AccountTable"> table.
	/// </summary>
	public class Account
		: Elledor.DataAccess.Common.Row
	{
		#region Member Variables

		/// <summary>
		/// The column name for the <see cref="AccountID"/> value property.
		/// </summary>
		public static readonly string C_ACCOUNTID = "AccountID";

		/// <summary>
		/// The column name for the <see cref="OrgTraxID"/> value property.
		/// </summary>
		public static readonly string C_ORGTRAXID = "OrgTraxID";

		/// <summary>
		/// The column name for the <see cref="Name"/> value property.
		/// </summary>
		public static readonly string C_NAME = "Name";

		/// <summary>
		/// The column name for the <see cref="IsLiveAccount"/> value property.
		/// </summary>
		public static readonly string C_ISLIVEACCOUNT = "IsLiveAccount";

		/// <summary>
		/// The column name for the <see cref="TrackApp"/> value property.
		/// </summary>
		public static readonly string C_TRACKAPP = "TrackApp";

		/// <summary>
		/// The column name for the <see cref="TagApp"/> value property.
		/// </summary>
		public static readonly string C_TAGAPP = "TagApp";

		/// <summary>
		/// The column name for the <see cref="RowID"/> value property.
		/// </summary>
		public static readonly string C_ROWID = "RowID";

		/// <summary>
		/// The column name for the <see cref="RowCreated"/> value property.
		/// </summary>
		public static readonly string C_ROWCREATED = "RowCreated";

		/// <summary>
		/// The column name for the <see cref="RowVersion"/> value property.
		/// </summary>
		public static readonly string C_ROWVERSION = "RowVersion";

		/// <summary>
		/// The column name for the <see cref="RowStatus"/> value property.
		/// </summary>
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <summary>
		/// The column name for the <see cref="Timezone"/> value property.
		/// </summary>
		public static readonly string C_TIMEZONE = "Timezone";

		#endregion
		#region Construction

		/// <summary>
		/// Default constructor. Generally only used when inserting a new row. The inheritors of
		/// this class should follow the same convention.
		/// </summary>
		public Account() { }

        /// <summary>
        /// Read-only count that is only present when the query behind the table returns a
        /// TrackAllocated column. When the column is absent the property returns int.MinValue, so
        /// callers can tell "not selected" apart from a real count of zero. When the column is
        /// present but DBNull, it returns 0.
        /// </summary>
        public Int32 TrackAllocated
        {
            get
            {
                return (DataRow.Table.Columns.Contains("TrackAllocated")) ? GetField<Int32>("TrackAllocated", 0) : int.MinValue;
            }
        }

        /// <summary>
        /// Same pattern as TrackAllocated. The result is int.MinValue when the TagAllocated column
        /// is not in the result set, and 0 when the column is present but DBNull.
        /// </summary>
        public Int32 TagAllocated
        {
            get
            {
                return (DataRow.Table.Columns.Contains("TagAllocated")) ? GetField<Int32>("TagAllocated", 0) : int.MinValue;
            }
        }

		/// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="table">The strong-typed data table the row represents.</param>
		/// <param name="row">The untyped data row containing the base data.</param>
		public Account( Elledor.DataAccess.Common.Table table, DataRow row )
			: base( table, row )
		{
            // Replaces a DBNull IsLiveAccount with false as soon as the row is wrapped. The column
            // is declared non-nullable, so this lets a freshly created row be inserted without
            // setting the flag first. It writes into the DataRow, which changes the row state of a
            // loaded row whose value was null.
            if (Convert.IsDBNull(row["IsLiveAccount"])) row["IsLiveAccount"] = false;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the <see cref="AccountID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="AccountID"/> property for the row.</value>
		public Int32 AccountID
		{
			// Int32.MinValue stands for "no value" on both get and set. Assigning Int32.MinValue
			// therefore stores it as empty rather than as a real id. An unsaved row reads back
			// Int32.MinValue until the identity value is filled in.
			get { return GetField<Int32>( C_ACCOUNTID, Int32.MinValue ); }
			set { SetField<Int32>( C_ACCOUNTID, value, Int32.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="OrgTraxID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="OrgTraxID"/> property for the row.</value>
		public Int32 OrgTraxID
		{
			// Uses the same Int32.MinValue "no value" convention as AccountID. FillByOrg and
			// FindAccountByOrg query on this value.
			get { return GetField<Int32>( C_ORGTRAXID, Int32.MinValue ); }
			set { SetField<Int32>( C_ORGTRAXID, value, Int32.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Name"/> property for the row. Maximum length is 50.
		/// </summary>
		/// <value>The <see cref="Name"/> property for the row.</value>
		public string Name
		{
			get { return GetField<string>( C_NAME, String.Empty ); }
			// The length limit comes from NameCol (50). Changing the column definition changes
			// what this setter accepts.
			set { SetField( C_NAME, value, AccountTable.NameCol.MaximumLength ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="IsLiveAccount"/> property for the row.
		/// </summary>
		/// <value>The <see cref="IsLiveAccount"/> property for the row.</value>
		public Boolean IsLiveAccount
		{
			// Reads as false when null. The constructor already replaces null with false, so a
			// wrapped row should never be null here.
			get { return GetField<Boolean>( C_ISLIVEACCOUNT, false ); }
			set { SetField<Boolean>( C_ISLIVEACCOUNT, value ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="TrackApp"/> property for the row.
		/// </summary>
		/// <value>The <see cref="TrackApp"/> property for the row.</value>
		public Int32 TrackApp
		{
            // Unlike the id columns, 0 is the empty marker here. Reading null gives 0, and writing
            // 0 stores it as empty, so 0 and null cannot be told apart.
            get { return GetField<Int32>(C_TRACKAPP, 0); }
			set { SetField<Int32>( C_TRACKAPP, value, 0 ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="TagApp"/> property for the row.
		/// </summary>
		/// <value>The <see cref="TagApp"/> property for the row.</value>
		public Int32 TagApp
		{
            // Uses the same 0-as-empty convention as TrackApp.
            get { return GetField<Int32>(C_TAGAPP, 0); }
			set { SetField<Int32>( C_TAGAPP, value, 0 ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowID"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowID"/> property for the row.</value>
		public override Guid RowID
		{
			get { return GetField<Guid>( C_ROWID, Guid.Empty ); }
			// There is no sentinel for this column. Guid.Empty is stored as an actual value, and
			// only a null column reads back as Guid.Empty.
			set { SetField<Guid>( C_ROWID, value ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowCreated"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowCreated"/> property for the row.</value>
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue ); }
			// DateTime.MinValue marks "no value". The table column uses DataSetDateTime.Utc mode,
			// so values are treated as UTC.
			set { SetField<DateTime>( C_ROWCREATED, value, DateTime.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowVersion"/> property for the row.
		/// </summary>
		/// <value>The <see cref="RowVersion"/> property for the row.</value>
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue ); }
			// Uses the same DateTime.MinValue convention and UTC column mode as RowCreated.
			set { SetField<DateTime>( C_ROWVERSION, value, DateTime.MinValue ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="RowStatus"/> property for the row. Maximum length is 1.
		/// </summary>
		/// <value>The <see cref="RowStatus"/> property for the row.</value>
		public override string RowStatus
		{
			get { return GetField<string>( C_ROWSTATUS, String.Empty ); }
			// Limited to one character by RowStatusCol.
			set { SetField( C_ROWSTATUS, value, AccountTable.RowStatusCol.MaximumLength ); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Timezone"/> property for the row. Maximum length is 50.
		/// </summary>
		/// <value>The <see cref="Timezone"/> property for the row.</value>
		public string Timezone
		{
			get { return GetField<string>( C_TIMEZONE, String.Empty ); }
			// The length limit of 50 comes from TimezoneCol. This is one of the nullable columns
			// in AccountTable.
			set { SetField( C_TIMEZONE, value, AccountTable.TimezoneCol.MaximumLength ); }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Override of the ToString() method to display column constant with value.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Builds a one-line dump of the row for diagnostics. Sentinel values such as
			// Int32.MinValue appear as they are.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append( "Account Row" );
			sb.Append( " | " + C_ACCOUNTID + "=" ); sb.Append( this.AccountID );
			sb.Append( " | " + C_ORGTRAXID + "=" ); sb.Append( this.OrgTraxID );
			sb.Append( " | " + C_NAME + "=" ); sb.Append( this.Name );
			sb.Append( " | " + C_ISLIVEACCOUNT + "=" ); sb.Append( this.IsLiveAccount );
			sb.Append( " | " + C_TRACKAPP + "=" ); sb.Append( this.TrackApp );
			sb.Append( " | " + C_TAGAPP + "=" ); sb.Append( this.TagApp );
			sb.Append( " | " + C_ROWID + "=" ); sb.Append( this.RowID );
			sb.Append( " | " + C_ROWCREATED + "=" ); sb.Append( this.RowCreated );
			sb.Append( " | " + C_ROWVERSION + "=" ); sb.Append( this.RowVersion );
			sb.Append( " | " + C_ROWSTATUS + "=" ); sb.Append( this.RowStatus );
			sb.Append( " | " + C_TIMEZONE + "=" ); sb.Append( this.Timezone );

			return sb.ToString();
		}

		#endregion
	}
}
