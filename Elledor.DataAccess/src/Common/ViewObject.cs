/*
 * Builds SQL select text from filter and sort objects, loads data, and turns the loaded table's
 * rows into lists of display strings keyed by an identity column. Fill asks three abstract
 * builders that subclasses supply for the selection, WHERE and ORDER BY text, assigns them to the
 * view's command properties, and then runs the parameterless Fill. GetData and GetDataInt read a
 * table and format each requested column by its .NET type, with optional per-column override
 * values looked up by row key. SortData and SearchAllData then work in memory on those
 * dictionaries. Both put each row's key in front of its value list and hand their settings to a
 * comparison or predicate callback through instance fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Common
{
    /// <summary>
    /// Subclasses must implement BuildSelectionString, BuildFilterString and BuildSortString.
    /// Everything else here works on the resulting table or on dictionaries produced from it.
    /// </summary>
    public abstract class ViewObject : View, IView
    {
        /// <summary>
        /// Empty unless the four-argument constructor sets it. While it is empty, GetDataInt skips
        /// the organization column check and uses int.MinValue as the organization part of every
        /// key.
        /// </summary>
        private string _OrgnizationIdentityColumn = string.Empty;
        private Dictionary<string, string> _TableFields = new Dictionary<string, string>();
        private Dictionary<string, IFilterColumn> _FilterFields = new Dictionary<string, IFilterColumn>();
        /// <summary>
        /// Protected, unlike the other field dictionaries, so subclasses can write it directly as
        /// well as through the protected setter.
        /// </summary>
        protected Dictionary<string, string> _FilterDateFields = new Dictionary<string, string>();
        /// <summary>
        /// Together with _Sort, holds the arguments of the last Fill call. Both stay null until
        /// Fill runs.
        /// </summary>
        protected IFilterData[] _Filters = null;
        protected ISort[] _Sort = null;
        /// <summary>
        /// Defaults to int.MinValue until a caller assigns ResourceStateMinSetting.
        /// </summary>
        private int _ResourceStateMinSetting = int.MinValue;
        /// <summary>
        /// Maps a position in a key-prefixed row list to its descending flag. SortData replaces
        /// this dictionary on every call, and SortDataCompare reads it while List.Sort runs.
        /// </summary>
        private Dictionary<int, bool> _SortDataCompareIndexes = new Dictionary<int, bool>();
        /// <summary>
        /// Set by SearchAllData just before FindAll so the predicate SearchAllDataList can read the
        /// current search settings. Each call overwrites it.
        /// </summary>
        private IFilterData _SearchAllDataFilter;

        public ViewObject(string Model, string Name)
            : base(Model, Name)
        {
        }

        public ViewObject(string Model, string Name, string identityColumn)
            : base(Model, Name)
        {
            this.IdentityColumn = identityColumn;
        }

        /// <summary>
        /// The organization identity column can only be set here, because the property that exposes
        /// it has no setter.
        /// </summary>
        public ViewObject(string Model, string Name, string identityColumn, string orgnizationIdentityColumn)
            : base(Model, Name)
        {
            this.IdentityColumn = identityColumn;
            this._OrgnizationIdentityColumn = orgnizationIdentityColumn;
        }

        #region Members
        public string OrgnizationIdentityColumn
        {
            get { return this._OrgnizationIdentityColumn; }
        }

        public Dictionary<string, string> TableFields
        {
            get { return this._TableFields; }
            protected set { this._TableFields = value; }
        }

        public Dictionary<string, IFilterColumn> FilterFields
        {
            get { return this._FilterFields; }
            protected set { this._FilterFields = value; }
        }

        public Dictionary<string, string> FilterDateFields
        {
            get { return this._FilterDateFields; }
            protected set { this._FilterDateFields = value; }
        }
        #endregion

        #region Methods
        abstract protected string BuildSelectionString();

        abstract protected string BuildFilterString(IFilterData[] filters);

        abstract protected string BuildSortString(ISort[] sort);

        public void Fill(IFilterData[] filters, ISort[] sort)
        {
            this.Clear();
            // The filters and sort are stored before the builders run, so subclasses can also
            // reach them through _Filters and _Sort.
            this._Filters = filters;
            this._Sort = sort;
            StringBuilder tmpsb = new StringBuilder();
            // The WHERE part is appended before ORDER BY, matching SQL clause order. For example,
            // builders returning "A=1" and "B" give " WHERE A=1 ORDER BY B". Each part is left out
            // when its builder returns null or empty.
            string filterString = this.BuildFilterString(filters);
            if (!string.IsNullOrEmpty(filterString))
            {
                tmpsb.Append(string.Format(" WHERE {0}", filterString));
            }

            string sortString = this.BuildSortString(sort);
            if (!string.IsNullOrEmpty(sortString))
            {
                tmpsb.Append(string.Format(" ORDER BY {0}", sortString));
            }
            this.SelectCommandText = this.BuildSelectionString();
            // When both parts are empty, SelectWhereText is not assigned here at all.
            if (tmpsb.Length > 0)
            {
                this.SelectWhereText = tmpsb.ToString();
            }
            // The parameterless overload runs only after SelectCommandText and SelectWhereText
            // have been set above.
            Fill();
        }

        #region GetDataInt
        /// <summary>
        /// Returns rows keyed by a pair of identity and organization integers. Each value list
        /// follows the order of tableFields.
        /// </summary>
        public Dictionary<ListIndexer, List<string>> GetDataInt(string[] tableFields)
        {
            // A subclass that implements IGetDataIntPre supplies its own table, built from the
            // requested fields. Otherwise the view's own _table is read.
            if (this is IGetDataIntPre)
            {
                return GetDataInt(IdentityColumn, OrgnizationIdentityColumn, ((IGetDataIntPre)this).GetDataIntPre(tableFields), tableFields, new Dictionary<string, Dictionary<int, string>>());
            }
            else
            {
                return GetDataInt(IdentityColumn, OrgnizationIdentityColumn, this._table, tableFields, new Dictionary<string, Dictionary<int, string>>());
            }
        }

        /// <summary>
        /// Every requested field, the key column and any organization column must exist either in
        /// the table or in specialcolumndata. Otherwise an ArgumentException is thrown before any
        /// row is read. An empty table yields an empty dictionary.
        /// </summary>
        protected Dictionary<ListIndexer, List<string>> GetDataInt(string keycolumn, string orgnizationkeycolumn, DataTable dt, string[] tableFields, Dictionary<string, Dictionary<int, string>> specialcolumndata)
        {
            Dictionary<ListIndexer, List<string>> tmpDic = new Dictionary<ListIndexer, List<string>>();
            List<string> tmplis = new List<string>();

            foreach (string tableField in tableFields)
            {
                if (!dt.Columns.Contains(tableField) && !specialcolumndata.ContainsKey(tableField))
                {
                    throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", tableField));
                }
            }

            if (!dt.Columns.Contains(keycolumn) && !specialcolumndata.ContainsKey(keycolumn))
            {
                throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", keycolumn));
            }
            // The organization column is checked only when one is named. An empty name makes
            // GetIntVal return int.MinValue for it below.
            if (!string.IsNullOrEmpty(orgnizationkeycolumn) && !dt.Columns.Contains(orgnizationkeycolumn) && !specialcolumndata.ContainsKey(orgnizationkeycolumn))
            {
                throw new ArgumentException(string.Format("GetDataInt: Column {0} is invalid.", orgnizationkeycolumn));
            }

            int tmpkey, tmporgkey;
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // GetIntVal accepts only Int32 or Int16 key columns and throws for any other
                    // type.
                    tmpkey = GetIntVal(dt, dr, keycolumn);
                    tmporgkey = GetIntVal(dt, dr, orgnizationkeycolumn);
                    tmplis = new List<string>();

                    foreach (string tableField in tableFields)
                    {
                        // Override values are looked up by the integer row key. A row with no
                        // override entry gets an empty string, so the value list stays the same
                        // length as tableFields.
                        if (specialcolumndata.ContainsKey(tableField))
                        {
                            if (specialcolumndata[tableField].ContainsKey(tmpkey))
                            {
                                tmplis.Add(specialcolumndata[tableField][tmpkey]);
                            }
                            else
                            {
                                tmplis.Add(string.Empty);
                            }
                        }
                        else
                        {
                            // The cell is formatted by the column's CLR type name. Unlisted types
                            // fall back to ReadString.
                            switch (dt.Columns[tableField].DataType.ToString())
                            {
                                case "System.String": tmplis.Add(DataUtility.ReadString(dr[tableField])); break;
                                case "System.Int32":
                                    int intDvalue = DataUtility.ReadInt32(dr[tableField], int.MinValue);
                                    // int.MinValue is the fallback passed to ReadInt32, so that
                                    // value shows as an empty string rather than as a number.
                                    tmplis.Add(intDvalue == int.MinValue ? string.Empty : intDvalue.ToString()); break;
                                case "System.DateTime":
                                    DateTime datetimeDvalue = DataUtility.ReadDateTime(dr[tableField], DateTime.MinValue);
                                    // The result is month/day/year, then hour:minute with only the
                                    // minutes padded to two digits. For example, hour 9 and minute
                                    // 5 give "9:05". The DateTime.MinValue fallback becomes an
                                    // empty string.
                                    string datetimeValue = datetimeDvalue == DateTime.MinValue ? string.Empty : datetimeDvalue.Month.ToString() + @"/" + datetimeDvalue.Day.ToString() + @"/" + datetimeDvalue.Year.ToString() + @" " + datetimeDvalue.Hour.ToString() + @":" + datetimeDvalue.Minute.ToString("00");
                                    tmplis.Add(datetimeValue);
                                    break;
                                case "System.Boolean": tmplis.Add(DataUtility.Readbool(dr[tableField]).ToString()); break;
                                case "System.Guid": tmplis.Add(DataUtility.ReadGuid(dr[tableField]).ToString()); break;
                                case "System.Double": tmplis.Add(DataUtility.ReadDouble(dr[tableField]).ToString()); break;
                                case "System.Int16": tmplis.Add(DataUtility.ReadInt16(dr[tableField]).ToString()); break;
                                case "System.Int64": tmplis.Add(DataUtility.ReadInt64(dr[tableField]).ToString()); break;
                                default: tmplis.Add(DataUtility.ReadString(dr[tableField])); break;
                            }
                        }
                    }
                    // Dictionary.Add throws when two rows share the same identity and organization
                    // pair.
                    tmpDic.Add(new ListIndexer(tmpkey, tmporgkey), tmplis);
                }
            }
            return tmpDic;
        }
        #endregion

        #region GetData
        /// <summary>
        /// Reads the view's own _table with no override values, keyed by IdentityColumn turned into
        /// text.
        /// </summary>
        public Dictionary<string, List<string>> GetData(string[] tableFields)
        {
            return GetData(IdentityColumn, this._table, tableFields, new Dictionary<string, Dictionary<string, string>>());
        }

        protected Dictionary<string, List<string>> GetData(string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {
            return GetData(IdentityColumn, this._table, tableFields, specialcolumndata);
        }

        protected Dictionary<string, List<string>> GetData(DataTable dt, string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {
            return GetData(IdentityColumn, dt, tableFields, specialcolumndata);
        }

        /// <summary>
        /// Does the same as GetDataInt, but the key is the key column's value formatted as a
        /// string, so any column type can serve as the key. Override dictionaries are looked up by
        /// that string.
        /// </summary>
        protected Dictionary<string, List<string>> GetData(string keycolumn, DataTable dt, string[] tableFields, Dictionary<string, Dictionary<string, string>> specialcolumndata)
        {
            Dictionary<string, List<string>> tmpDic = new Dictionary<string, List<string>>();
            List<string> tmplis = new List<string>();

            foreach (string tableField in tableFields)
            {
                if (!dt.Columns.Contains(tableField) && !specialcolumndata.ContainsKey(tableField))
                {
                    throw new ArgumentException(string.Format("GetData: Column {0} is invalid.", tableField));
                }
            }

            if (!dt.Columns.Contains(keycolumn) && !specialcolumndata.ContainsKey(keycolumn))
            {
                throw new ArgumentException(string.Format("GetData: Column {0} is invalid.", keycolumn));
            }

            string tmpkey;
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    tmpkey = string.Empty;
                    // The key is formatted by column type in the same way as the field values
                    // below.
                    switch (dt.Columns[keycolumn].DataType.ToString())
                    {
                        case "System.String": tmpkey = DataUtility.ReadString(dr[keycolumn]); break;
                        case "System.Int32":
                            // Unlike the field values, the int.MinValue fallback is not turned
                            // into an empty string here. It is converted to text as it is.
                            int tmpkeyInt32 = DataUtility.ReadInt32(dr[keycolumn], int.MinValue);
                            tmpkey = tmpkeyInt32.ToString();
                            break;
                        case "System.DateTime":
                            DateTime dtDvalue = DataUtility.ReadDateTime(dr[keycolumn], DateTime.MinValue);
                            tmpkey = dtDvalue == DateTime.MinValue ? string.Empty : dtDvalue.Month.ToString() + @"/" + dtDvalue.Day.ToString() + @"/" + dtDvalue.Year.ToString() + @" " + dtDvalue.Hour.ToString() + @":" + dtDvalue.Minute.ToString("00");
                            break;
                        case "System.Boolean": tmpkey = DataUtility.Readbool(dr[keycolumn]).ToString(); break;
                        case "System.Guid": tmpkey = DataUtility.ReadGuid(dr[keycolumn]).ToString(); break;
                        case "System.Double": tmpkey = DataUtility.ReadDouble(dr[keycolumn]).ToString(); break;
                        case "System.Int16": tmpkey = DataUtility.ReadInt16(dr[keycolumn]).ToString(); break;
                        case "System.Int64": tmpkey = DataUtility.ReadInt64(dr[keycolumn]).ToString(); break;
                        default: tmpkey = DataUtility.ReadString(dr[keycolumn]); break;
                    }

                    tmplis = new List<string>();
                    foreach (string tableField in tableFields)
                    {
                        if (specialcolumndata.ContainsKey(tableField))
                        {
                            // The lookup uses the formatted key string, so an override
                            // dictionary's keys must match that formatting, for example the
                            // month/day/year text for a DateTime key.
                            if (specialcolumndata[tableField].ContainsKey(tmpkey))
                            {
                                tmplis.Add(specialcolumndata[tableField][tmpkey]);
                            }
                            else
                            {
                                tmplis.Add(string.Empty);
                            }
                        }
                        else
                        {
                            switch (dt.Columns[tableField].DataType.ToString())
                            {
                                case "System.String": tmplis.Add(DataUtility.ReadString(dr[tableField])); break;
                                case "System.Int32":
                                    int intDvalue = DataUtility.ReadInt32(dr[tableField], int.MinValue);
                                    tmplis.Add(intDvalue == int.MinValue ? string.Empty : intDvalue.ToString());
                                    break;
                                case "System.DateTime":
                                    DateTime datetimeDvalue = DataUtility.ReadDateTime(dr[tableField], DateTime.MinValue);
                                    string datetimeValue = datetimeDvalue == DateTime.MinValue ? string.Empty : datetimeDvalue.Month.ToString() + @"/" + datetimeDvalue.Day.ToString() + @"/" + datetimeDvalue.Year.ToString() + @" " + datetimeDvalue.Hour.ToString() + @":" + datetimeDvalue.Minute.ToString("00");
                                    tmplis.Add(datetimeValue);
                                    break;
                                case "System.Boolean": tmplis.Add(DataUtility.Readbool(dr[tableField]).ToString()); break;
                                case "System.Guid": tmplis.Add(DataUtility.ReadGuid(dr[tableField]).ToString()); break;
                                case "System.Double": tmplis.Add(DataUtility.ReadDouble(dr[tableField]).ToString()); break;
                                case "System.Int16": tmplis.Add(DataUtility.ReadInt16(dr[tableField]).ToString()); break;
                                case "System.Int64": tmplis.Add(DataUtility.ReadInt64(dr[tableField]).ToString()); break;
                                default: tmplis.Add(DataUtility.ReadString(dr[tableField])); break;
                            }
                        }
                    }
                    // Rows whose keys format to the same string make Dictionary.Add throw an
                    // ArgumentException.
                    tmpDic.Add(tmpkey, tmplis);
                }
            }
            return tmpDic;
        }
        #endregion

        #region resources
        public int ResourceStateMinSetting
        {
            get { return _ResourceStateMinSetting; }
            set { _ResourceStateMinSetting = value; }
        }
        #endregion

        #region SortData
        /// <summary>
        /// Sorts the rows of a GetData-style dictionary by the named fields and returns a new
        /// dictionary built in sorted order. listFieldNames gives the field name for each position
        /// in the value lists.
        /// </summary>
        public Dictionary<string, List<string>> SortData(Dictionary<string, List<string>> source, string[] listFieldNames, ISort[] sort)
        {
            List<List<string>> sourceList = new List<List<string>>();
            foreach (string key in source.Keys)
            {
                List<string> li = new List<string>();
                // The key goes at position 0, so value position n sits at position n+1 in each row
                // list.
                li.Add(key);
                foreach (string s in source[key])
                {
                    li.Add(s);
                }
                sourceList.Add(li);
            }
            _SortDataCompareIndexes = new Dictionary<int, bool>();
            int tmpsortindex;
            foreach (ISort s in sort)
            {
                // Sort fields that are not found in listFieldNames are ignored. For example, with
                // fields {"Name","City"}, sorting on "City" records compare position 2.
                tmpsortindex = Array.IndexOf<string>(listFieldNames, s.Field);
                if (tmpsortindex >= 0)
                {
                    // Naming the same field twice in sort makes Dictionary.Add throw.
                    _SortDataCompareIndexes.Add(tmpsortindex + 1, s.DescendingOrder);
                }
            }
            Dictionary<string, List<string>> tmpDic = new Dictionary<string, List<string>>();
            if (_SortDataCompareIndexes.Count > 0)
            {
                // List.Sort is not a stable sort, so rows that are equal on every sort field may
                // come out in any relative order.
                sourceList.Sort(SortDataCompare);
                List<string> tmpList;
                foreach (List<string> l in sourceList)
                {
                    tmpList = new List<string>();
                    for (int tmpindex = 1; tmpindex < l.Count; tmpindex++)
                    {
                        tmpList.Add(l[tmpindex]);
                    }
                    tmpDic.Add(l[0], tmpList);
                }
            }
            else 
            {
                // When no sort field matched, the caller gets back the very same dictionary
                // instance that was passed in.
                tmpDic = source;
            }

            return tmpDic;
        }

        /// <summary>
        /// Checks the sort positions in the dictionary's enumeration order and returns the first
        /// nonzero result, negated for a descending field. An empty value sorts before a non-empty
        /// one in ascending order. Two empty values count as equal and move on to the next field.
        /// </summary>
        private int SortDataCompare(List<string> x, List<string> y)
        {
            int tmpresult = 0;
            foreach (int i in this._SortDataCompareIndexes.Keys)
            {
                // A row too short to have this position is treated like an empty value at that
                // position.
                if (x.Count > i && y.Count > i)
                {
                    if (!string.IsNullOrEmpty(x[i]) && !string.IsNullOrEmpty(y[i]))
                    {
                        // Uses string.CompareTo, which is culture-sensitive. Numbers stored as
                        // text therefore compare as text, so "10" sorts before "9".
                        tmpresult = x[i].CompareTo(y[i]);
                    }
                    else if (!string.IsNullOrEmpty(x[i]))
                    {
                        tmpresult = 1;
                    }
                    else if (!string.IsNullOrEmpty(y[i]))
                    {
                        tmpresult = -1;
                    }
                }
                else if (x.Count > i)
                {
                    if (!string.IsNullOrEmpty(x[i]))
                    {
                        tmpresult = 1;
                    }
                }
                else if (y.Count > i)
                {
                    if (!string.IsNullOrEmpty(y[i]))
                    {
                        tmpresult = -1;
                    }
                }
                // Only the first differing field decides the result. For example, an ascending 1
                // on a descending field becomes -1.
                if (tmpresult != 0)
                {
                    if (!this._SortDataCompareIndexes[i])
                    {
                        break;
                    }
                    else
                    {
                        tmpresult = tmpresult * -1;
                        break;
                    }
                }
            }
            return tmpresult;
        }
        #endregion

        #region SearchAllData
        /// <summary>
        /// Keeps the rows where at least one value, but not the key, satisfies searchsettings. It
        /// returns a new dictionary, and an unrecognized Operation gives an empty one.
        /// </summary>
        public Dictionary<string, List<string>> SearchAllData(Dictionary<string, List<string>> source, IFilterData searchsettings)
        {
            List<List<string>> sourceList = new List<List<string>>();
            foreach (string key in source.Keys)
            {
                List<string> li = new List<string>();
                li.Add(key);
                foreach (string s in source[key])
                {
                    li.Add(s);
                }
                sourceList.Add(li);
            }

            // The FindAll predicate cannot take extra arguments, so the settings are passed to it
            // through this field.
            _SearchAllDataFilter = searchsettings;

            // FindAll keeps the source order, so the result follows the enumeration order of
            // source.
            List<List<string>> searchedSourceList = sourceList.FindAll(SearchAllDataList);
            Dictionary<string, List<string>> tmpDic = new Dictionary<string, List<string>>();
            List<string> tmpList;
            foreach (List<string> l in searchedSourceList)
            {
                tmpList = new List<string>();
                for (int tmpindex = 1; tmpindex < l.Count; tmpindex++)
                {
                    tmpList.Add(l[tmpindex]);
                }
                // The keys come from the source dictionary's keys, so adding them here cannot
                // collide.
                tmpDic.Add(l[0], tmpList);
            }
            return tmpDic;
        }

        /// <summary>
        /// Scans from position 1 and stops at the first match. When the search value is empty, any
        /// operation matches a row that has at least one empty value.
        /// </summary>
        private bool SearchAllDataList(List<string> data)
        {
            bool tmpResult = false;
            for (int i = 1; i < data.Count; i++)
            {
                // LIKE means a substring match that ignores case under the current culture. For
                // example, "ob" matches "Bob".
                if (_SearchAllDataFilter.Operation == "LIKE")
                {
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                        {
                            tmpResult = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(data[i]) && data[i].IndexOf(_SearchAllDataFilter.Value, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        tmpResult = true;
                    }
                }

                // STARTWITH requires the case-insensitive match to begin at index 0. For example,
                // "bo" matches "Bob" but "ob" does not.
                if (_SearchAllDataFilter.Operation == "STARTWITH")
                {
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                        {
                            tmpResult = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(data[i]) && data[i].IndexOf(_SearchAllDataFilter.Value, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        tmpResult = true;
                    }
                }
                else if (_SearchAllDataFilter.Operation == "EQ")
                {
                    // EQ uses string.Equals, so it is an exact, case-sensitive match: "bob" does
                    // not match "Bob".
                    if (string.IsNullOrEmpty(_SearchAllDataFilter.Value))
                    {
                        if (string.IsNullOrEmpty(data[i]))
                        {
                            tmpResult = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(data[i]) && _SearchAllDataFilter.Value.Equals(data[i]))
                    {
                        tmpResult = true;
                    }
                }

                // Stopping at the first matching value avoids checking the rest of the row once it
                // is known to be included.
                if (tmpResult)
                {
                    break;
                }
            }
            return tmpResult;
        }
        #endregion

        #region Convert

        /// <summary>
        /// Reads a key cell as an int. Int32 and Int16 columns are the only ones accepted, and
        /// every other type throws an ArgumentException. An empty column name returns int.MinValue
        /// without touching the row.
        /// </summary>
        private int GetIntVal(DataTable dt, DataRow dr, string keycolumn)
        {
            int ret = int.MinValue;
            if (string.IsNullOrEmpty(keycolumn))
                return ret;

            switch (dt.Columns[keycolumn].DataType.ToString())
            {
                case "System.String": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Int32": ret = DataUtility.ReadInt32(dr[keycolumn], int.MinValue); break;
                case "System.DateTime": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Boolean": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Guid": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                case "System.Double": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                // An Int16 value widens to int without loss. Unlike the Int32 case, this call
                // passes no fallback argument.
                case "System.Int16": ret = DataUtility.ReadInt16(dr[keycolumn]); break;
                case "System.Int64": throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
                default: throw new ArgumentException(string.Format("GetIntVal: Key Column {0} is not an integer.", keycolumn));
            }
            return ret;
        }
        #endregion

        #endregion
    }
}
