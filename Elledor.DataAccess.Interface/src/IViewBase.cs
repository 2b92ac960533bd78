using System;
using System.Collections.Generic;
using System.Data;

namespace Elledor.DataAccess.Interface
{
    /// <summary>
    /// enforces all views to contain specific methods, properties...
    /// </summary>
    public interface IViewBase : ITable
    {
        /// <summary>
        /// when no identity column the user org table identity
        /// will be stored in targeted object.
        /// </summary>
        string OrganizationIdentityColumn { get; }

        /// <summary>
        /// Dictionary Key=DatabaseField/ColumnName Value=ViewObjectField
        /// (Sql data column name) / (DataTable Column name)
        /// </summary>
        Dictionary<string, string> TableFields { get; }
        /// <summary>
        /// Keyed like TableFields; the values are type names as strings.
        /// </summary>
        Dictionary<string, string> TableFieldTypes { get; }
        /// <summary>
        /// Only these fields are expected to be valid ISort fields.
        /// </summary>
        List<string> SortableFields { get; }
        /// <summary>
        /// Columns used when Fill is given no column list.
        /// </summary>
        List<string> DefaultColumns { get; }
        /// <summary>
        /// Key (i.e. FilterField)
        /// Description (i.e.  FilterDesc)
        /// Operations (i.e.  SupportedFilterOps)
        /// IncludeChildren (i.e. IncrementOrgTree)
        /// </summary>
        Dictionary<string, IFilterColumn> FilterFields { get; }
        /// <summary>
        /// Dictionary with list of database fields (Values) that can be filtered by a date instead
        /// Key= UI Field
        /// Values = Database fields, in the coma delimited list, the earliest have higher priority
        /// </summary>
        Dictionary<string, string> FilterDateFields { get; }
        /// <summary>
        /// To/s Object when set to zero no filtering when one filter on minimum value.
        /// </summary>
        int ResourceStateMinSetting { get; set; }
        /// <summary>
        /// Typically set with form allow-create and is used to hide/show Add button.
        /// </summary>
        bool AllowCreate { get; }
        /// <summary>
        /// Typically set with form(s) allow-update and is used to show/hide column of check boxes.
        /// </summary>
        string AllowUpdateColumn { get; }
        /// <summary>
        /// Typically set with form(s) allow-delete and is used to show/hide column of check boxes.
        /// </summary>
        string AllowDeleteColumn { get; }
        /// <summary>
        /// Typically set with form(s) allow-print and is used to show/hide column of check boxes.
        /// </summary>
        string AllowPrintColumn { get; }
        /// <summary>
        /// fills the targeted, retaining security rules and process when there are multiple
        /// users filling the targeted a different security filters may apply.
        /// </summary>
        void Fill(IFilterData[] filters, ISort[] sort, int UserID, IEnumerable<string> columns = null);
        /// <summary>
        /// should fill the targeted object 'having data' for GetDataInt
        /// when applicable consider overrides with IGetData implementation
        /// that reduces the amount of database calls
        /// </summary>
        Dictionary<string, List<string>> GetData(string[] tableFields);
        /// <summary>
        /// should fill the targeted object 'having data' when applicable
        /// consider overrides with IGetDataInt implementation that reduces
        /// the amount of database calls
        /// </summary>
        Dictionary<ListIndexer, List<string>> GetDataInt(string[] tableFields);
        /// <summary>
        /// searches all data for matches based on the search settings provided
        /// </summary>
        Dictionary<string, List<string>> SearchAllData(Dictionary<string, List<string>> source, IFilterData searchsettings);
    }

    /// <summary>
    /// Adds a distinct-value lookup for a column, used to populate filter choices in the user
    /// interface.
    /// </summary>
    public interface IViewList : IViewBase, ITable
    {
        /// <summary>
        /// Performs a distinct search of particular column in order to populate
        /// Values provided in metadata in the user interface as a filter
        /// </summary>
        List<string> Fill(string field, int UserID, string startsWith);
    }
    /// <summary>
    /// Builds a map from key to qualification text, ordered as the database returns it.
    /// </summary>
    public interface IViewListQuals
    {
        /// <summary>
        /// Builds dictionary of the proper qualification based of the database order
        /// </summary>
        Dictionary<int, string> FillQuals(IEnumerable<int> PKs, bool QualDescending);
    }

    /// <summary>
    /// Masked to isolate the user org key internal use, only.
    /// </summary>
    public interface IViewUserOrganization
    {
        /// <summary>
        /// Key of the user's organization record, for internal use only.
        /// </summary>
        int UserOrgTraxID { get; set; }
    }

}
