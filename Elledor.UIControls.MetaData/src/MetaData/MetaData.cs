/*
 * Holds per-table metadata for binding and validating controls. MetaDisplayValueMember and
 * MetaDisplayValueMembers map a model and table name to the column shown and the column used as
 * the value. MetaIControlColumns describes list columns as elledorColumn entries. MetaIControlText
 * reads nullability, maximum length and a validation type for one field from supplied Table
 * descriptions. Each class does all its work in the constructor and exposes the results through
 * properties with protected setters; pairs it does not know keep empty defaults, which callers
 * test by length.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#region Required Namespaces
using UI = Elledor.UIControls;
using Elledor.App;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
#endregion

namespace Elledor.UIControls.MetaData
{
    /// <summary>
    /// Resolves one display column and the value column for a model and table. Only the Incident
    /// model has entries: TraxAssignment, Reference, TraxOrganization and Location. Any other model
    /// or table, including Asset, InterTrax or null, leaves both names empty. String switch
    /// matching is exact and case-sensitive.
    /// </summary>
    public class MetaDisplayValueMember
    {
        #region Members
        /// <summary>
        /// Empty strings mean no metadata was found; callers check DisplayMember.Length before
        /// using the values.
        /// </summary>
        private string _DisplayMember = "";
        private string _ValueMember = "";
        #endregion

        #region Constructor
        public MetaDisplayValueMember(string Model, string Table)
        {
            switch (Model)
            {
                case "Asset":
                    break;
                case "Incident":
                    switch (Table)
                    {
                        case "TraxAssignment":
                            DisplayMember = DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION;
                            ValueMember = DataAccess.Model.Incident.TraxAssignment.C_TRAXID;
                            break;
                        case "Reference":
                            DisplayMember = DataAccess.Model.Incident.Reference.C_DESCRIPTION;
                            // Reference entries are keyed by their code column rather than their
                            // numeric id.
                            ValueMember = DataAccess.Model.Incident.Reference.C_CODE;
                            break;
                        case "TraxOrganization":
                            DisplayMember = DataAccess.Model.Incident.TraxOrganization.C_NAME;
                            ValueMember = DataAccess.Model.Incident.TraxOrganization.C_TRAXID;
                            break;
                        case "Location":
                            DisplayMember = DataAccess.Model.Incident.Location.C_NAME;
                            ValueMember = DataAccess.Model.Incident.Location.C_LOCATIONID;
                            break;
                    }
                    break;
                case "InterTrax":
                    break;
            }
        }
        #endregion

        #region Public Properties
        public string DisplayMember
        {
            get { return _DisplayMember; }
            protected set { _DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return _ValueMember; }
            protected set { _ValueMember = value; }
        }
        #endregion
    }

    /// <summary>
    /// Multi-column variant used for list views. It covers the same model and table pairs, but the
    /// display side is an array of column names. Reference, for example, shows description then
    /// code, and uses the code as its value. Unknown pairs keep a zero-length array.
    /// </summary>
    public class MetaDisplayValueMembers
    {
        #region Members
        private string[] _DisplayMember = new string[0];
        private string _ValueMember = "";
        #endregion

        #region Constructor
        public MetaDisplayValueMembers(string Model, string Table)
        {
            switch (Model)
            {
                case "Asset":
                    break;
                case "Incident":
                    switch (Table)
                    {
                        case "TraxAssignment":
                            // Assignments show their identity code beside the description.
                            DisplayMember = new string[]{DataAccess.Model.Incident.TraxAssignment.C_DESCRIPTION, DataAccess.Model.Incident.TraxAssignment.C_IDENTITYCODE };
                            ValueMember = DataAccess.Model.Incident.TraxAssignment.C_TRAXID;
                            break;
                        case "Reference":
                            DisplayMember = new string[] { DataAccess.Model.Incident.Reference.C_DESCRIPTION, DataAccess.Model.Incident.Reference.C_CODE };
                            ValueMember = DataAccess.Model.Incident.Reference.C_CODE;
                            break;
                        case "TraxOrganization":
                            DisplayMember = new string[] { DataAccess.Model.Incident.TraxOrganization.C_NAME };
                            ValueMember = DataAccess.Model.Incident.TraxOrganization.C_TRAXID;
                            break;
                        case "Location":
                            DisplayMember = new string[] { DataAccess.Model.Incident.Location.C_NAME };
                            ValueMember = DataAccess.Model.Incident.Location.C_LOCATIONID;
                            break;
                    }
                    break;
                case "InterTrax":
                    break;
            }
        }
        #endregion

        #region Public Properties
        public string[] DisplayMember
        {
            get { return _DisplayMember; }
            protected set { _DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return _ValueMember; }
            protected set { _ValueMember = value; }
        }
        #endregion
    }

    /// <summary>
    /// Column layouts for list controls. Only Incident Reference has one, with three left-aligned
    /// columns: the reference id hidden at width 150, the description visible at 410 and the code
    /// visible at 150. The code is the value member. Other pairs get no columns and an empty value
    /// member.
    /// </summary>
    public class MetaIControlColumns
    {
        #region Members
        private elledorColumn[] _elledorColumns = new elledorColumn[0];
        private string _ValueMember = "";
        #endregion

        #region Model Specific Constructors
        public MetaIControlColumns(string Model, string TableName)
        {
            switch (Model)
            {
                case "Asset":
                    break;
                case "Incident":
                    switch (TableName)
                    {
                        case "Reference":
                            List<elledorColumn> oCols = new List<elledorColumn>();
                            oCols.Add(new elledorColumn(DataAccess.Model.Incident.Reference.C_REFERENCEID, "ID", 150, false, HorizontalAlignment.Left));
                            oCols.Add(new elledorColumn(DataAccess.Model.Incident.Reference.C_DESCRIPTION, "Description", 410, true, HorizontalAlignment.Left));
                            oCols.Add(new elledorColumn(DataAccess.Model.Incident.Reference.C_CODE, "Code", 150, true, HorizontalAlignment.Left));
                            _elledorColumns = oCols.ToArray();
                            ValueMember = DataAccess.Model.Incident.Reference.C_CODE;
                            break;
                    }
                    break;
                case "InterTrax":
                    break;
            }
        }
        #endregion

        #region Public Properties
        public elledorColumn[] elledorColumns
        {
            get { return _elledorColumns; }
            protected set { _elledorColumns = value; }
        }
        public string ValueMember
        {
            get { return _ValueMember; }
            protected set { _ValueMember = value; }
        }
        #endregion
    }

    /// <summary>
    /// One list column: source field, header text, width, visibility and alignment. With the
    /// parameterless constructor, Width is 150, Visible is true and Alignment holds the enum
    /// default, Left.
    /// </summary>
    public class elledorColumn
    {
        #region Members
        private HorizontalAlignment _Alignment;
        private string _FieldName = string.Empty;
        private string _Header = string.Empty;
        private int _Width = 150;
        private bool _Visible = true;
        #endregion

        #region Constructors
        public elledorColumn()
        {
        }

        public elledorColumn(string sFieldName, string sHeader, int iWidth, bool bVisible, HorizontalAlignment hAlignment)
        {
            _FieldName = sFieldName;
            _Header = sHeader;
            _Width = iWidth;
            _Visible = bVisible;
            _Alignment = hAlignment;
        }
        #endregion

        public string FieldName { get { return _FieldName; } set { _FieldName = value; } }

        public string Header { get { return _Header; } set { _Header = value; } }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        public HorizontalAlignment Alignment { get { return _Alignment; } set { _Alignment = value; } }
    }

    public class MetaIControlText
    {
        #region Members
        private Elledor.App.Common.Validate.ContentValidationType _TextContentType;
        private string _TextRegularExpression = string.Empty;
        private int _MaxLength;
        private bool _IsNullable;
        #endregion

        #region Constructor
        public MetaIControlText(string Model, string TableName, string TableFieldName, DataAccess.Common.Table[] _Tables)
        {
            switch (Model)
            {
                case "Asset":
                    break;
                case "Incident":
                    break;
                case "InterTrax":
                    break;
            }
            // Any exception in the scan, for example from a null _Tables, is swallowed and leaves
            // the values set up to that point.
            try
            {
                // Each table whose model and table name match is applied in turn. Nullability and
                // length come from the last match, while the content type is set only while it is
                // still None, so the first mapped type stays. CompareTo here is a
                // culture-sensitive string comparison.
                foreach (DataAccess.Common.Table oT in _Tables)
                {
                    if (oT.Model.CompareTo(Model) == 0 && oT.TableName.CompareTo(TableName) == 0)
                    {
                        _IsNullable = oT.Columns[TableFieldName].IsNullable;
                        _MaxLength = oT.Columns[TableFieldName].MaximumLength;
                        if (_TextContentType == Elledor.App.Common.Validate.ContentValidationType.None)
                        {
                            _TextContentType = LookupType(oT.Columns[TableFieldName].Type);
                        }
                        // A non-positive length on a numeric type is replaced by the character
                        // count of that type's minimum value, minus sign included: -32768 gives 6,
                        // -2147483648 gives 11 and -9223372036854775808 gives 20. The Double
                        // length comes from Double.MinValue.ToString, so it follows the current
                        // number formatting.
                        if (_MaxLength <= 0)
                        {
                            if (_TextContentType == Elledor.App.Common.Validate.ContentValidationType.Int16)
                            {
                                _MaxLength = Int16.MinValue.ToString().Length;
                            }
                            if (_TextContentType == Elledor.App.Common.Validate.ContentValidationType.Int32)
                            {
                                _MaxLength = Int32.MinValue.ToString().Length;
                            }
                            if (_TextContentType == Elledor.App.Common.Validate.ContentValidationType.Int64)
                            {
                                _MaxLength = Int64.MinValue.ToString().Length;
                            }
                            if (_TextContentType == Elledor.App.Common.Validate.ContentValidationType.Double)
                            {
                                _MaxLength = Double.MinValue.ToString().Length;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        #region Public Properties
        public Elledor.App.Common.Validate.ContentValidationType TextContentType
        {
            get { return _TextContentType; }
            protected set { _TextContentType = value; }
        }

        public string TextRegularExpression
        {
            get { return _TextRegularExpression; }
            protected set { _TextRegularExpression = value; }
        }

        public int MaxLength
        {
            get { return _MaxLength; }
            protected set { _MaxLength = value; }
        }

        public bool IsNullable
        {
            get { return _IsNullable; }
            protected set { _IsNullable = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Maps a type name, either namespace-qualified or short (for example "System.Int32" or
        /// "Int32"), to a validation type. Byte[] and any unlisted name, such as "Decimal", give
        /// None.
        /// </summary>
        private Elledor.App.Common.Validate.ContentValidationType LookupType(string DataAccessGeneratedFieldType)
        {
            Elledor.App.Common.Validate.ContentValidationType oResult = Elledor.App.Common.Validate.ContentValidationType.None;
            switch (DataAccessGeneratedFieldType)
            {
                case "System.Int16":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int16;
                    break;
                case "Int16":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int16;
                    break;
                case "System.Int32":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int32;
                    break;
                case "Int32":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int32;
                    break;
                case "System.Int64":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int64;
                    break;
                case "Int64":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Int64;
                    break;
                case "System.Double":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Double;
                    break;
                case "Double":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Double;
                    break;
                case "System.String":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.String;
                    break;
                case "String":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.String;
                    break;
                case "System.Guid":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Guid;
                    break;
                case "Guid":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.Guid;
                    break;
                case "System.DateTime":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.DateTime;
                    break;
                case "DateTime":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.DateTime;
                    break;
                case "System.Byte[]":
                    oResult = Elledor.App.Common.Validate.ContentValidationType.None;
                    break;
            }
            return oResult;
        }
        #endregion
    }

}
