using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region ElementPropertyDataRow

    /// <summary>
    /// Row wrapper for one ElementPropertyData record. It holds one value of an ElementProperty,
    /// keyed by ElementPropertyID and ElementDataID.
    /// </summary>
    public class ElementPropertyData : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ElementPropertyData">ElementPropertyData</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public ElementPropertyData(Table table, DataRow row) : base(table, row)
        {
        }

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The ElementPropertyDataID data field ...
        /// </summary>
        public static readonly string C_ELEMENTPROPERTYDATAID = @"ElementPropertyDataID";

        /// <summary>
        /// The PropertyValue data field ...
        /// </summary>
        public static readonly string C_PROPERTYVALUE = @"PropertyValue";

        /// <summary>
        /// The ElementPropertyID data field ...
        /// </summary>
        public static readonly string C_ELEMENTPROPERTYID = @"ElementPropertyID";

        /// <summary>
        /// The ElementDataID data field ...
        /// </summary>
        public static readonly string C_ELEMENTDATAID = @"ElementDataID";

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
        /// Gets or sets the elementpropertydataid.
        /// </summary>
        public int ElementPropertyDataID 
        { 
            // int.MinValue is the "no value" marker for ElementPropertyDataID, both when reading
            // and when writing.
            get { return GetField<int>(C_ELEMENTPROPERTYDATAID, int.MinValue); } 
            set { SetField(C_ELEMENTPROPERTYDATAID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the propertyvalue.
        /// </summary>
        public string PropertyValue 
        { 
            get { return GetField<string>(C_PROPERTYVALUE, string.Empty); } 
            // PropertyValue is limited by the length of its column in ElementPropertyDataTable,
            // and an absent value reads back as an empty string.
            set { SetField(C_PROPERTYVALUE, value, ElementPropertyDataTable.PropertyValueCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the elementpropertyid.
        /// </summary>
        public int ElementPropertyID 
        { 
            // ElementPropertyID tells which ElementProperty this value belongs to, and
            // int.MinValue means it has not been set.
            get { return GetField<int>(C_ELEMENTPROPERTYID, int.MinValue); } 
            set { SetField(C_ELEMENTPROPERTYID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the elementdataid.
        /// </summary>
        public int ElementDataID 
        { 
            // ElementDataID has the same int.MinValue convention as the other identifiers.
            get { return GetField<int>(C_ELEMENTDATAID, int.MinValue); } 
            set { SetField(C_ELEMENTDATAID, value, int.MinValue); } 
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
            set { SetField(C_ROWSTATUS, value, ElementPropertyDataTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of ElementPropertyData.
        /// </returns>
        public override string ToString()
        {
            // PropertyValue is printed whole, so a long value makes this string long too.
            StringBuilder b = new StringBuilder();

            b.Append(@"ElementPropertyData Row");

            b.Append(@" | " + C_ELEMENTPROPERTYDATAID + @"=");
            b.Append(ElementPropertyDataID);

            b.Append(@" | " + C_PROPERTYVALUE + @"=");
            b.Append(PropertyValue);

            b.Append(@" | " + C_ELEMENTPROPERTYID + @"=");
            b.Append(ElementPropertyID);

            b.Append(@" | " + C_ELEMENTDATAID + @"=");
            b.Append(ElementDataID);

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

    #endregion ElementPropertyDataRow

}
