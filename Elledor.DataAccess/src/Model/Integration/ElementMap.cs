using System;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
    #region ElementMapRow

    /// <summary>
    /// Row wrapper for one ElementMap record. Each property reads and writes its column by the
    /// names held in the C_ constants, so a constant must match its column name in the table
    /// exactly.
    /// </summary>
    public class ElementMap : Row
    {

        #region ctor(s)

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ElementMap">ElementMap</see>
        /// class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="row">The row.</param>
        public ElementMap(Table table, DataRow row) : base(table, row)
        {
        }

        #endregion ctor(s)

        #region Column Header(s)

        /// <summary>
        /// The ElementMapID data field ...
        /// </summary>
        public static readonly string C_ELEMENTMAPID = @"ElementMapID";

        /// <summary>
        /// The SourceSystem data field ...
        /// </summary>
        public static readonly string C_SOURCESYSTEM = @"SourceSystem";

        /// <summary>
        /// The SourceElementName data field ...
        /// </summary>
        public static readonly string C_SOURCEELEMENTNAME = @"SourceElementName";

        /// <summary>
        /// The SourceKeyName data field ...
        /// </summary>
        public static readonly string C_SOURCEKEYNAME = @"SourceKeyName";

        /// <summary>
        /// The SourceValueName data field ...
        /// </summary>
        public static readonly string C_SOURCEVALUENAME = @"SourceValueName";

        /// <summary>
        /// The SourceDataType data field ...
        /// </summary>
        public static readonly string C_SOURCEDATATYPE = @"SourceDataType";

        /// <summary>
        /// The TargetSystem data field ...
        /// </summary>
        public static readonly string C_TARGETSYSTEM = @"TargetSystem";

        /// <summary>
        /// The TargetElementName data field ...
        /// </summary>
        public static readonly string C_TARGETELEMENTNAME = @"TargetElementName";

        /// <summary>
        /// The TargetDataType data field ...
        /// </summary>
        public static readonly string C_TARGETDATATYPE = @"TargetDataType";

        /// <summary>
        /// The TargetKeyName data field ...
        /// </summary>
        public static readonly string C_TARGETKEYNAME = @"TargetKeyName";

        /// <summary>
        /// The TargetValueName data field ...
        /// </summary>
        public static readonly string C_TARGETVALUENAME = @"TargetValueName";

        /// <summary>
        /// The MaxValueLength data field ...
        /// </summary>
        public static readonly string C_MAXVALUELENGTH = @"MaxValueLength";

        /// <summary>
        /// The ParentElementMapID data field ...
        /// </summary>
        public static readonly string C_PARENTELEMENTMAPID = @"ParentElementMapID";

        /// <summary>
        /// The InterfaceMapID data field ...
        /// </summary>
        public static readonly string C_INTERFACEMAPID = @"InterfaceMapID";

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
        /// Gets or sets the elementmapid.
        /// </summary>
        public int ElementMapID 
        { 
            // A missing or null ElementMapID reads back as int.MinValue, so int.MinValue, not
            // zero, means the identifier has not been set.
            get { return GetField<int>(C_ELEMENTMAPID, int.MinValue); } 
            // The third argument is int.MinValue, the same value the getter returns for a missing
            // field, so reads and writes share one sentinel for "no value".
            set { SetField(C_ELEMENTMAPID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the sourcesystem.
        /// </summary>
        public string SourceSystem 
        { 
            // An absent SourceSystem reads back as an empty string, so callers cannot tell an
            // empty value from a null one.
            get { return GetField<string>(C_SOURCESYSTEM, string.Empty); } 
            // The length limit comes from the SourceSystem column of ElementMapTable, so widening
            // the column there also changes what this setter accepts.
            set { SetField(C_SOURCESYSTEM, value, ElementMapTable.SourceSystemCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the sourceelementname.
        /// </summary>
        public string SourceElementName 
        { 
            get { return GetField<string>(C_SOURCEELEMENTNAME, string.Empty); } 
            set { SetField(C_SOURCEELEMENTNAME, value, ElementMapTable.SourceElementNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the sourcekeyname.
        /// </summary>
        public string SourceKeyName 
        { 
            get { return GetField<string>(C_SOURCEKEYNAME, string.Empty); } 
            set { SetField(C_SOURCEKEYNAME, value, ElementMapTable.SourceKeyNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the sourcevaluename.
        /// </summary>
        public string SourceValueName 
        { 
            get { return GetField<string>(C_SOURCEVALUENAME, string.Empty); } 
            set { SetField(C_SOURCEVALUENAME, value, ElementMapTable.SourceValueNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the sourcedatatype.
        /// </summary>
        public string SourceDataType 
        { 
            get { return GetField<string>(C_SOURCEDATATYPE, string.Empty); } 
            set { SetField(C_SOURCEDATATYPE, value, ElementMapTable.SourceDataTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetsystem.
        /// </summary>
        public string TargetSystem 
        { 
            get { return GetField<string>(C_TARGETSYSTEM, string.Empty); } 
            set { SetField(C_TARGETSYSTEM, value, ElementMapTable.TargetSystemCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetelementname.
        /// </summary>
        public string TargetElementName 
        { 
            get { return GetField<string>(C_TARGETELEMENTNAME, string.Empty); } 
            set { SetField(C_TARGETELEMENTNAME, value, ElementMapTable.TargetElementNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetdatatype.
        /// </summary>
        public string TargetDataType 
        { 
            get { return GetField<string>(C_TARGETDATATYPE, string.Empty); } 
            set { SetField(C_TARGETDATATYPE, value, ElementMapTable.TargetDataTypeCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetkeyname.
        /// </summary>
        public string TargetKeyName 
        { 
            get { return GetField<string>(C_TARGETKEYNAME, string.Empty); } 
            set { SetField(C_TARGETKEYNAME, value, ElementMapTable.TargetKeyNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the targetvaluename.
        /// </summary>
        public string TargetValueName 
        { 
            get { return GetField<string>(C_TARGETVALUENAME, string.Empty); } 
            set { SetField(C_TARGETVALUENAME, value, ElementMapTable.TargetValueNameCol.MaximumLength); } 
        }

        /// <summary>
        /// Gets or sets the maxvaluelength.
        /// </summary>
        public int MaxValueLength 
        { 
            // MaxValueLength also uses int.MinValue for "no value", so a caller reading it as a
            // length should check for that before comparing lengths.
            get { return GetField<int>(C_MAXVALUELENGTH, int.MinValue); } 
            set { SetField(C_MAXVALUELENGTH, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the ParentElementMapID.
        /// </summary>
        public int ParentElementMapID 
        { 
            // int.MinValue here stands for an absent parent map, so a top-level map and an unset
            // field look the same to callers.
            get { return GetField<int>(C_PARENTELEMENTMAPID, int.MinValue); } 
            set { SetField(C_PARENTELEMENTMAPID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the InterfaceMapID.
        /// </summary>
        public int InterfaceMapID 
        { 
            // InterfaceMapID links this map to an InterfaceMap row, and int.MinValue means no link
            // has been set.
            get { return GetField<int>(C_INTERFACEMAPID, int.MinValue); } 
            set { SetField(C_INTERFACEMAPID, value, int.MinValue); } 
        }

        /// <summary>
        /// Gets or sets the RowID.
        /// </summary>
        public override Guid RowID 
        { 
            // RowID reads back as Guid.Empty when absent. Its setter passes no default value,
            // unlike the int and DateTime setters.
            get { return GetField<Guid>(C_ROWID, Guid.Empty); } 
            set { SetField(C_ROWID, value); } 
        }

        /// <summary>
        /// Gets or sets the RowCreated.
        /// </summary>
        public override DateTime RowCreated 
        { 
            // RowCreated and RowVersion read back as DateTime.MinValue when absent, and that same
            // value is passed to their setters.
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
            // RowStatus is limited by the RowStatus column of this class's own table, not a shared
            // one.
            set { SetField(C_ROWSTATUS, value, ElementMapTable.RowStatusCol.MaximumLength); } 
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts the value of this instance to
        /// its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string representation of value of this
        /// instance of ElementMap.
        /// </returns>
        public override string ToString()
        {
            // Builds one line of "Name=value" pairs joined by " | ", in column order. Unset fields
            // print their defaults, such as -2147483648 for an int or 01/01/0001 for a date.
            StringBuilder b = new StringBuilder();

            b.Append(@"ElementMap Row");

            b.Append(@" | " + C_ELEMENTMAPID + @"=");
            b.Append(ElementMapID);

            b.Append(@" | " + C_SOURCESYSTEM + @"=");
            b.Append(SourceSystem);

            b.Append(@" | " + C_SOURCEELEMENTNAME + @"=");
            b.Append(SourceElementName);

            b.Append(@" | " + C_SOURCEKEYNAME + @"=");
            b.Append(SourceKeyName);

            b.Append(@" | " + C_SOURCEVALUENAME + @"=");
            b.Append(SourceValueName);

            b.Append(@" | " + C_SOURCEDATATYPE + @"=");
            b.Append(SourceDataType);

            b.Append(@" | " + C_TARGETSYSTEM + @"=");
            b.Append(TargetSystem);

            b.Append(@" | " + C_TARGETELEMENTNAME + @"=");
            b.Append(TargetElementName);

            b.Append(@" | " + C_TARGETDATATYPE + @"=");
            b.Append(TargetDataType);

            b.Append(@" | " + C_TARGETKEYNAME + @"=");
            b.Append(TargetKeyName);

            b.Append(@" | " + C_TARGETVALUENAME + @"=");
            b.Append(TargetValueName);

            b.Append(@" | " + C_MAXVALUELENGTH + @"=");
            b.Append(MaxValueLength);

            b.Append(@" | " + C_PARENTELEMENTMAPID + @"=");
            b.Append(ParentElementMapID);

            b.Append(@" | " + C_INTERFACEMAPID + @"=");
            b.Append(InterfaceMapID);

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

    #endregion ElementMapRow

}
