using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region InterfaceMapRow

    /// <summary>
    /// Row wrapper for one InterfaceMap record. ElementMap rows refer to it through their
    /// InterfaceMapID.
    /// </summary>
    public class InterfaceMap : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="InterfaceMap">InterfaceMap</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public InterfaceMap(Table table, DataRow row) : base(table, row)
        {
        }

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The InterfaceMapID data field ...
        /// </summary>
        public static readonly string C_INTERFACEMAPID = @"InterfaceMapID";

        /// <summary>
        /// The Name data field ...
        /// </summary>
        public static readonly string C_NAME = @"Name";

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
        /// Gets or sets the interfacemapid.
        /// </summary>
        public int InterfaceMapID 
        { 
            // int.MinValue is the "no value" marker for InterfaceMapID, both when reading and when
            // writing.
            get { return GetField<int>(C_INTERFACEMAPID, int.MinValue); } 
            set { SetField(C_INTERFACEMAPID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name 
        { 
            get { return GetField<string>(C_NAME, string.Empty); } 
            // Name is limited by the length of its column in InterfaceMapTable.
            set { SetField(C_NAME, value, InterfaceMapTable.NameCol.MaximumLength); } 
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
            set { SetField(C_ROWSTATUS, value, InterfaceMapTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of InterfaceMap.
        /// </returns>
        public override string ToString()
        {
            // Prints the identifier, the name and then the row bookkeeping columns, in that order.
            StringBuilder b = new StringBuilder();

            b.Append(@"InterfaceMap Row");

            b.Append(@" | " + C_INTERFACEMAPID + @"=");
            b.Append(InterfaceMapID);

            b.Append(@" | " + C_NAME + @"=");
            b.Append(Name);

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

    #endregion InterfaceMapRow

}
