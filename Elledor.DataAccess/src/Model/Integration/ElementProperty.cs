using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region ElementPropertyRow

    /// <summary>
    /// Row wrapper for one ElementProperty record. Its ElementMapID column points to the ElementMap
    /// that owns the property.
    /// </summary>
    public class ElementProperty : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ElementProperty">ElementProperty</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public ElementProperty(Table table, DataRow row) : base(table, row)
        {
        }

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The ElementPropertyID data field ...
        /// </summary>
        public static readonly string C_ELEMENTPROPERTYID = @"ElementPropertyID";

        /// <summary>
        /// The SourceName data field ...
        /// </summary>
        public static readonly string C_SOURCENAME = @"SourceName";

        /// <summary>
        /// The SourceDataType data field ...
        /// </summary>
        public static readonly string C_SOURCEDATATYPE = @"SourceDataType";

        /// <summary>
        /// The TargetName data field ...
        /// </summary>
        public static readonly string C_TARGETNAME = @"TargetName";

        /// <summary>
        /// The TargetDataType data field ...
        /// </summary>
        public static readonly string C_TARGETDATATYPE = @"TargetDataType";

        /// <summary>
        /// The ElementMapID data field ...
        /// </summary>
        public static readonly string C_ELEMENTMAPID = @"ElementMapID";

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
        /// Gets or sets the elementpropertyid.
        /// </summary>
        public int ElementPropertyID 
        { 
            // int.MinValue is the "no value" marker for ElementPropertyID, both when reading and
            // when writing.
            get { return GetField<int>(C_ELEMENTPROPERTYID, int.MinValue); } 
            set { SetField(C_ELEMENTPROPERTYID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the sourcename.
        /// </summary>
        public string SourceName 
        { 
            get { return GetField<string>(C_SOURCENAME, string.Empty); } 
            // The length limit comes from ElementPropertyTable. ElementMap has columns with the
            // same names, but their limits are kept separately.
            set { SetField(C_SOURCENAME, value, ElementPropertyTable.SourceNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the sourcedatatype.
        /// </summary>
        public string SourceDataType 
        { 
            get { return GetField<string>(C_SOURCEDATATYPE, string.Empty); } 
            set { SetField(C_SOURCEDATATYPE, value, ElementPropertyTable.SourceDataTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetname.
        /// </summary>
        public string TargetName 
        { 
            get { return GetField<string>(C_TARGETNAME, string.Empty); } 
            set { SetField(C_TARGETNAME, value, ElementPropertyTable.TargetNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetdatatype.
        /// </summary>
        public string TargetDataType 
        { 
            get { return GetField<string>(C_TARGETDATATYPE, string.Empty); } 
            set { SetField(C_TARGETDATATYPE, value, ElementPropertyTable.TargetDataTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the elementmapid.
        /// </summary>
        public int ElementMapID 
        { 
            // ElementMapID ties this property to its ElementMap, and int.MinValue means it has not
            // been set.
            get { return GetField<int>(C_ELEMENTMAPID, int.MinValue); } 
            set { SetField(C_ELEMENTMAPID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowID.
        /// </summary>
        public override Guid RowID 
        { 
            // Guid.Empty is returned when the RowID field is missing, and the setter passes no
            // default value.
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
            set { SetField(C_ROWSTATUS, value, ElementPropertyTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of ElementProperty.
        /// </returns>
        public override string ToString()
        {
            // Prints the columns in the order they are declared. The value separators are not
            // escaped, so a " | " inside a name makes the output ambiguous.
            StringBuilder b = new StringBuilder();

            b.Append(@"ElementProperty Row");

            b.Append(@" | " + C_ELEMENTPROPERTYID + @"=");
            b.Append(ElementPropertyID);

            b.Append(@" | " + C_SOURCENAME + @"=");
            b.Append(SourceName);

            b.Append(@" | " + C_SOURCEDATATYPE + @"=");
            b.Append(SourceDataType);

            b.Append(@" | " + C_TARGETNAME + @"=");
            b.Append(TargetName);

            b.Append(@" | " + C_TARGETDATATYPE + @"=");
            b.Append(TargetDataType);

            b.Append(@" | " + C_ELEMENTMAPID + @"=");
            b.Append(ElementMapID);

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

    #endregion ElementPropertyRow

}
