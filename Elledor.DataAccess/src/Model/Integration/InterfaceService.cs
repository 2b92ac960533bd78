using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region InterfaceServiceRow

    /// <summary>
    /// Row wrapper for one InterfaceService record: the service's name, region, URI, user name,
    /// password, method, transfer method and enabled flag.
    /// </summary>
    public class InterfaceService : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="InterfaceService">InterfaceService</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public InterfaceService(Table table, DataRow row) : base(table, row)
        {

			// A null IsEnabled is replaced with false when the wrapper is built, which changes the
			// DataRow that was passed in. A row read from the store can therefore look modified
			// before anyone sets a value. The code requires the row to have an "IsEnabled" column.
			if (Convert.IsDBNull(row["IsEnabled"]))
				row["IsEnabled"] = false;
		}

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The InterfaceServiceID data field ...
        /// </summary>
        public static readonly string C_INTERFACESERVICEID = @"InterfaceServiceID";

        /// <summary>
        /// The ServiceName data field ...
        /// </summary>
        public static readonly string C_SERVICENAME = @"ServiceName";

        /// <summary>
        /// The Region data field ...
        /// </summary>
        public static readonly string C_REGION = @"Region";

        /// <summary>
        /// The URI data field ...
        /// </summary>
        public static readonly string C_URI = @"URI";

        /// <summary>
        /// The UserName data field ...
        /// </summary>
        public static readonly string C_USERNAME = @"UserName";

        /// <summary>
        /// The Password data field ...
        /// </summary>
        public static readonly string C_PASSWORD = @"Password";

        /// <summary>
        /// The MethodName data field ...
        /// </summary>
        public static readonly string C_METHODNAME = @"MethodName";

        /// <summary>
        /// The TransferMethod data field ...
        /// </summary>
        public static readonly string C_TRANSFERMETHOD = @"TransferMethod";

        /// <summary>
        /// The IsEnabled data field ...
        /// </summary>
        public static readonly string C_ISENABLED = @"IsEnabled";

        /// <summary>
        /// The PartnerInterfaceID data field ...
        /// </summary>
        public static readonly string C_PARTNERINTERFACEID = @"PartnerInterfaceID";

        /// <summary>
        /// The RowID data field ...
        /// </summary>
        public static readonly string C_ROWID = @"RowID";

        /// <summary>
        /// The RowCreated data field ...
        /// </summary>
        public static readonly string C_ROWCREATED = @"RowCreated";

        /// <summary>
        /// The RowVersion data field ...
        /// </summary>
        public static readonly string C_ROWVERSION = @"RowVersion";

        /// <summary>
        /// The RowStatus data field ...
        /// </summary>
        public static readonly string C_ROWSTATUS = @"RowStatus";

        #endregion Column Header(s)

        #region Properties

        /// <summary>
        /// Gets or sets the interfaceserviceid.
        /// </summary>
        public int InterfaceServiceID 
        { 
            get { return GetField<int>(C_INTERFACESERVICEID, int.MinValue); } 
            set { SetField(C_INTERFACESERVICEID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the servicename.
        /// </summary>
        public string ServiceName 
        { 
            get { return GetField<string>(C_SERVICENAME, string.Empty); } 
            set { SetField(C_SERVICENAME, value, InterfaceServiceTable.ServiceNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        public string Region 
        { 
            get { return GetField<string>(C_REGION, string.Empty); } 
            set { SetField(C_REGION, value, InterfaceServiceTable.RegionCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the uri.
        /// </summary>
        public string URI 
        { 
            get { return GetField<string>(C_URI, string.Empty); } 
            // URI is limited by the length of its column in InterfaceServiceTable.
            set { SetField(C_URI, value, InterfaceServiceTable.URICol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        public string UserName 
        { 
            get { return GetField<string>(C_USERNAME, string.Empty); } 
            set { SetField(C_USERNAME, value, InterfaceServiceTable.UserNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password 
        { 
            get { return GetField<string>(C_PASSWORD, string.Empty); } 
            // Password is read and written as plain text through this property.
            set { SetField(C_PASSWORD, value, InterfaceServiceTable.PasswordCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the methodname.
        /// </summary>
        public string MethodName 
        { 
            get { return GetField<string>(C_METHODNAME, string.Empty); } 
            set { SetField(C_METHODNAME, value, InterfaceServiceTable.MethodNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the transfermethod.
        /// </summary>
        public string TransferMethod 
        { 
            get { return GetField<string>(C_TRANSFERMETHOD, string.Empty); } 
            set { SetField(C_TRANSFERMETHOD, value, InterfaceServiceTable.TransferMethodCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the isenabled.
        /// </summary>
        public bool IsEnabled 
        { 
            // The getter also falls back to false, which agrees with the default the constructor
            // writes.
            get { return GetField<bool>(C_ISENABLED, false); } 
            // Like the RowID setter, this one passes no default value.
            set { SetField(C_ISENABLED, value); } 
        }

        /// <summary>
        /// Gets or sets the partnerinterfaceid.
        /// </summary>
        public int PartnerInterfaceID 
        { 
            get { return GetField<int>(C_PARTNERINTERFACEID, int.MinValue); } 
            // int.MinValue means no partner interface has been set.
            set { SetField(C_PARTNERINTERFACEID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowID.
        /// </summary>
        public override Guid RowID 
        { 
            get { return GetField<Guid>(C_ROWID, Guid.Empty); } 
            set { SetField(C_ROWID, value); } 
        }

        /// <summary>
        /// Gets or sets the RowCreated.
        /// </summary>
        public override DateTime RowCreated 
        { 
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); } 
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowVersion.
        /// </summary>
        public override DateTime RowVersion 
        { 
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); } 
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowStatus.
        /// </summary>
        public override string RowStatus 
        { 
            get { return GetField<string>(C_ROWSTATUS, string.Empty); } 
            set { SetField(C_ROWSTATUS, value, InterfaceServiceTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of InterfaceService.
        /// </returns>
        public override string ToString()
        {
            // The output includes UserName and Password as they are stored, so anything that logs
            // this string also records those values.
            StringBuilder b = new StringBuilder();

            b.Append(@"InterfaceService Row");

            b.Append(@" | " + C_INTERFACESERVICEID + @"=");
            b.Append(InterfaceServiceID);

            b.Append(@" | " + C_SERVICENAME + @"=");
            b.Append(ServiceName);

            b.Append(@" | " + C_REGION + @"=");
            b.Append(Region);

            b.Append(@" | " + C_URI + @"=");
            b.Append(URI);

            b.Append(@" | " + C_USERNAME + @"=");
            b.Append(UserName);

            b.Append(@" | " + C_PASSWORD + @"=");
            b.Append("********");

            b.Append(@" | " + C_METHODNAME + @"=");
            b.Append(MethodName);

            b.Append(@" | " + C_TRANSFERMETHOD + @"=");
            b.Append(TransferMethod);

            b.Append(@" | " + C_ISENABLED + @"=");
            b.Append(IsEnabled);

            b.Append(@" | " + C_PARTNERINTERFACEID + @"=");
            b.Append(PartnerInterfaceID);

            b.Append(@" | " + C_ROWID + @"=");
            b.Append(RowID);

            b.Append(@" | " + C_ROWCREATED + @"=");
            b.Append(RowCreated);

            b.Append(@" | " + C_ROWVERSION + @"=");
            b.Append(RowVersion);

            b.Append(@" | " + C_ROWSTATUS + @"=");
            b.Append(RowStatus);

            return b.ToString();
        }

        #endregion Methods
    }

    #endregion InterfaceServiceRow

}
