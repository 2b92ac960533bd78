using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.DataAccess.Common
{
    /// <summary>
    /// Utility class that provides methods for converting / reading objects.
    /// </summary>
    public static class DataUtility
    {
        /// <summary>
        /// Changes utc datetimes to local datetimes using the current utc offset.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        [Obsolete]
        public static DataTable TimesToLocalChangeValue(this DataTable dt)
        {
            // The offset is UTC minus local, so subtracting it from a UTC value yields local time;
            // east of UTC it is negative and the subtraction adds hours.
            TimeSpan t = DateTime.UtcNow.Subtract(DateTime.Now);
            return TimesToLocalChangeValue(dt, t);
        }

        /// <summary>
        /// Changes utc datetimes to local datetimes using a utc offset.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="utcOffset"></param>
        /// <returns></returns>

        [Obsolete]
        public static DataTable TimesToLocalChangeValue(this DataTable dt, TimeSpan utcOffset)
        {
            // Only DateTime columns flagged as Utc are touched; Local, Unspecified and
            // UnspecifiedLocal columns keep their values.
            for (int c = 0; c < dt.Columns.Count; c++)
                if (dt.Columns[c].DataType == typeof(DateTime) && dt.Columns[c].DateTimeMode == DataSetDateTime.Utc)
                {
                    // Values are changed in place, so the rows become Modified and the table is
                    // the same instance that is returned.
                    for (int r = 0; r < dt.Rows.Count; r++)
                        if (dt.Rows[r][c] != DBNull.Value)
                            dt.Rows[r][c] = ((DateTime)dt.Rows[r][c]).Subtract(utcOffset);
                }
            return dt;
        }

        /// <summary>
        /// Forces the datatable to treat all utc datatimes as local datetimes.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DataTable TimesToLocalConvert(this DataTable dt)
        {
            // Clone copies the schema only, which lets the column DateTimeMode be changed before
            // any rows exist; DataColumn refuses that change once the table holds data.
            DataTable conv = dt.Clone();
            for (int c = 0; c < conv.Columns.Count; c++)
                if (conv.Columns[c].DataType == typeof(DateTime)
                    && conv.Columns[c].DateTimeMode == DataSetDateTime.Utc)
                    conv.Columns[c].DateTimeMode = DataSetDateTime.Local;
            // Rows are copied value by value, so the new rows are Added rather than keeping the
            // source RowState, and the source table is left unchanged.
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                DataRow row = conv.NewRow();
                for (int c = 0; c < dt.Columns.Count; c++)
                    row[c] = dt.Rows[r][c];
                conv.Rows.Add(row);
            }
            return conv;
        }

        /// <summary>
        /// Joins the values with ", "; an empty array gives an empty string and a null array
        /// throws.
        /// </summary>
        public static string ArrayToString(int[] value)
        {
            StringBuilder s = new StringBuilder();
            foreach (int i in value)
            {
                if (s.Length > 0) s.Append(", ");
                s.Append(i.ToString());
            }
            return s.ToString();
        }

        /// <summary>
        /// Strings are joined as they are, with no quoting, so the result is not a SQL literal
        /// list; null elements add nothing.
        /// </summary>
        public static string ArrayToString(string[] value)
        {
            StringBuilder s = new StringBuilder();
            foreach (string str in value)
            {
                if (s.Length > 0) s.Append(", ");
                s.Append(str);
            }
            return s.ToString();
        }

        /// <summary>
        /// Performs a value comparison on the contents of an array.
        /// </summary>
        /// <remarks>
        /// Multi-dimensional arrays are not supported.
        /// </remarks>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool ArraysAreEqual(Array a, Array b)
        {
            // Rank is read before the null checks, so a null argument throws
            // NullReferenceException here rather than returning false.
            if (a.Rank > 1 || b.Rank > 1)
                throw new ArgumentException("Multi-dimensional arrays are " +
                                            "not supported.");

            // Be sure they're the same type. 
            if (a.GetType().GetElementType() !=
                b.GetType().GetElementType())
                return false;

            // Checking reference equality first is a performance gain. 
            if (object.ReferenceEquals(a, b)) return true;

            // Don't allow any null arrays. 
            if (a == null || b == null) return false;

            // Make sure they're the same size. 
            if (a.Length != b.Length) return false;

            // Compare each layer of the two arrays. If there 
            // are any items that are different, we return false. 
            int i = -1;
            bool isEqual = true;

            while (isEqual && (++i < a.Length))
            {
                // GetValue boxes each element, so value types are compared with Equals on the
                // boxed values instead of by reference.
                object left = a.GetValue(i), right = b.GetValue(i);
                if (left == null)
                {
                    if (right != null)
                        isEqual = false;
                }
                else
                {
                    // left is known to be non-null here, so Equals may be called on it; a null
                    // right makes Equals return false.
                    if (!left.Equals(right))
                        isEqual = false;
                }
            }

            return isEqual;
        }

        /// <summary>
        /// Converts a string into a sql string by adding quotes and
        /// doubling quotes.
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string SqlString(string inputString)
        {
            // Leading and trailing whitespace is trimmed by default; call the two-argument
            // overload with false to keep it.
            return SqlString(inputString, true);
        }

        public static string SqlString(string inputString, bool trim)
        {
            // The extra 10 leaves room for the two quotes and some doubled quotes; the builder
            // still grows if more are needed.
            StringBuilder s = new StringBuilder(inputString.Length + 10);
            s.Append('\'');
            // Embedded single quotes are doubled, so "O'Neil" becomes 'O''Neil'. A null input
            // throws on the Length read above.
            s.Append((trim ? inputString.Trim() : inputString).Replace("'", "''"));
            s.Append('\'');
            return s.ToString();
        }

        /// <summary>
        /// Unlike SqlString this never trims and writes into the caller's builder, returning the
        /// same builder so calls can be chained.
        /// </summary>
        public static StringBuilder AppendSqlString(StringBuilder b, string input)
        {
            b.Append('\'');
            foreach (char c in input)
            {
                if (c == '\'') b.Append("''");
                else b.Append(c);
            }
            return b.Append('\'');
        }

        /// <summary>
        /// Converts an object into a string.
        /// Strings are turned into sql strings and surrounded with quotes and
        /// doubled quotes within the string. Other types are ignored.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string SqlValueFormat(object o)
        {
            // ReadToText returns empty for DBNull and for MinValue sentinels, so those values
            // produce an empty string instead of a literal.
            string sql = ReadToText(o);
            // Only strings are quoted; numbers, dates and other types are returned as plain
            // ToString text.
            if (o != null && sql.Length > 0)
                switch (o.GetType().ToString())
                {
                    case "System.String":
                        sql = SqlString(sql);
                        break;
                }
            return sql;
        }

        /// <summary>
        /// Converts an array of items into a SQL-Server style IN Clause.
        /// Example: In <code>"Status IN ('First', 'Second', 'Third')"</code>,
        ///	"Status IN" is the column parameter, <code>{"First", "Second", "Third"}</code> is the array, and the output is everything 
        /// after the column name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="column">The column name or expression to the left of the IN operator.
        /// Example: <code>"Status IN"</code>, <code>"Status = 'New' AND Category NOT IN"</code></param>
        /// <param name="values">The array of values to insert in the IN list.</param>
        /// <returns></returns>
        public static string ArrayToSQLInString<T>(string column, T[] values)
        {
            return ArrayToSQLInString<T>(column, values, false);
        }

        /// <summary>
        /// When the list ends up empty the column text is left out too, so no dangling "Status IN"
        /// is produced.
        /// </summary>
        public static string ArrayToSQLInString<T>(string column, T[] values, bool not)
        {
            string s = ArrayToSQLInString<T>(values, not);
            if (string.IsNullOrEmpty(s)) return string.Empty;
            return string.Format("{0} {1}", column, s);
        }

        /// <summary>
        /// Converts a list of items into a SQL-Server style IN Clause.
        /// Throws an ArgumentNullException if the items list is null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ArrayToSQLInString<T>(T[] input)
        {
            return ArrayToSQLInString<T>(input, false);
        }

        /// <summary>
        /// Converts a list of items into a SQL-Server style IN Clause.
        /// Throws an ArgumentNullException if the items list is null.
        /// Returns nothing if empty array is supplied.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <param name="excludeItems"></param>
        /// <returns></returns>
        public static string ArrayToSQLInString<T>(T[] input, bool excludeItems)
        {
            // Each value goes through SqlValueFormat, so strings are quoted and escaped, while
            // MinValue sentinels and empty strings format to "" and are dropped.
            if (input == null) throw new ArgumentNullException("input");
            Dictionary<string, string> values = new Dictionary<string, string>();
            int i;
            string value;
            for (i = 0; i < input.Length; i++)
            {
                value = DataUtility.SqlValueFormat(input[i]);
                // The dictionary removes duplicate formatted values, e.g. {1, 1, 2} gives "IN
                // (1,2)".
                if (value.Length > 0) if (!values.ContainsKey(value)) values[value] = value;
            }
            StringBuilder sb = new StringBuilder();

            // A single distinct value becomes "= x" or "<> x" instead of a one-item IN list.
            if (values.Count == 1)
            {
                if (excludeItems)
                {
                    sb.Append("<> ");
                }
                else
                {
                    sb.Append("= ");
                }
                foreach (string v in values.Values)
                {
                    value = v;
                    sb.Append(value);
                }
            }
            else if (values.Count > 1)
            {
                if (excludeItems)
                {
                    sb.Append("NOT ");
                }
                sb.Append("IN (");
                bool first = true;
                foreach (string v in values.Values)
                {
                    value = v;
                    if (!first) sb.Append(',');
                    sb.Append(value);
                    first = false;
                }
                sb.Append(')');
            }

            // With no usable values the result is an empty string, which the column overloads
            // treat as no clause.
            return sb.ToString();
        }

        /// <summary>
        /// Converts a list of items into a SQL-Server style IN Clause.
        /// Throws an ArgumentNullException if the items list is null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        public static string ItemsToSQLInString<T>(IEnumerable<T> items)
        {
            // The overload below starts from a new builder, so the returned text is only the
            // clause.
            return ItemsToSQLInString<T>(items, null, false).ToString();
        }

        /// <summary>
        /// Converts a list of items into a SQL-Server style IN Clause.
        /// Throws an ArgumentNullException if the items list is null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="column">The column name or expression to the left of the IN operator.
        /// Example: <code>"Status IN"</code>, <code>"Status = 'New' AND Category NOT IN"</code></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public static string ItemsToSQLInString<T>(string column, IEnumerable<T> items)
        {
            string s = ItemsToSQLInString<T>(items);
            if (string.IsNullOrEmpty(s)) return string.Empty;
            return string.Format("{0} {1}", column, s);
        }

        /// <summary>
        /// Converts a list of items into a SQL-Server style IN Clause.
        /// Throws an ArgumentNullException if the items list is null.
        /// Duplicate items will appear in the in list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <param name="b"></param>
        /// <param name="excludeItems"></param>
        /// <returns></returns>
        public static StringBuilder ItemsToSQLInString<T>(IEnumerable<T> items, StringBuilder b, bool excludeItems)
        {
            // Unlike ArrayToSQLInString, items are written raw: no sentinel filtering, no
            // de-duplication, and only strings, DateTime and Guid get quotes.
            if (items == null) throw new ArgumentNullException("items");
            if (b == null) b = new StringBuilder();

            int itemCount = 0;
            // The operator text is inserted at this start position once the count is known, so
            // text already in the caller's builder stays ahead of it.
            int cur = b.Length;
            foreach (T item in items)
            {
                // Null items are skipped and are not counted, so they do not affect the choice of
                // "=" or "IN".
                if (item == null) continue;
                if (itemCount++ > 0) b.Append(',');
                // DateTime values are quoted using their ToString text in the current culture.
                if (typeof(T) == typeof(string) || typeof(T) == typeof(DateTime)
                        || typeof(T) == typeof(Guid))
                {
                    b.Append('\'');
                    if (typeof(T) == typeof(string))
                        b.Append((item as String).Replace("'", "''"));
                    else
                        b.Append(item);
                    b.Append('\'');
                }
                else
                    b.Append(item);
            }
            // More than one item gives "IN (a,b)" or "NOT IN (a,b)"; exactly one gives "= a" or
            // "<> a"; none leaves the builder unchanged.
            if (itemCount > 1)
            {
                b.Insert(cur, excludeItems ? "NOT IN (" : "IN (");
                b.Append(')');
            }
            else if (itemCount == 1)
            {
                b.Insert(cur, excludeItems ? "<> " : "= ");
            }
            return b;
        }

        /// <summary>
        /// Converts a list of items into a XML-Style list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        public static string ItemsToXMLString<T>(IEnumerable<T> items, string xmlroot, string xmlitem)
        {
            // Element names and item text are not escaped, so values containing '<' or '&' give
            // malformed XML.
            if (items == null) throw new ArgumentNullException("items");
            StringBuilder b = new StringBuilder("<");
            b.Append(xmlroot);
            b.Append(">");
            foreach (T item in items)
            {
                if (item == null) continue;
                b.Append("<");
                b.Append(xmlitem);
                b.Append(">");
                b.Append(item);
                b.Append("</");
                b.Append(xmlitem);
                b.Append(">");
            }
            b.Append("</");
            b.Append(xmlroot);
            b.Append(">");
            return b.ToString();
        }

        /// <summary>
        /// Coverts a string to its hex equivalent.
        /// </summary>
        /// <example>
        /// String.ConvertToHex("234") returns "323334"
        /// </example>
        /// <param name="asciiString"></param>
        /// <returns></returns>
        public static string ConvertToHex(string asciiString)
        {
            if (asciiString == null) return null;
            // Each char becomes at least two hex digits. A char above 0xFF produces four digits,
            // which ConvertToString will not read back as the same text.
            StringBuilder b = new StringBuilder(asciiString.Length * 2);
            foreach (char c in asciiString)
                b.AppendFormat(CultureInfo.InvariantCulture, "{0:x2}", (ushort)c);
            return b.ToString();
        }

        /// <summary>
        /// Converts a hex string in the equivalent string representation.
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static string ConvertToString(string hexString)
        {
            if (hexString == null) return null;
            StringBuilder b = new StringBuilder();
            // The input is read two digits at a time, so an odd trailing digit is ignored, e.g.
            // "3233" gives "23". A non-hex pair throws FormatException.
            for (int i = 0; i <= hexString.Length - 2; i += 2)
            {
                b.Append(Convert.ToString(Convert.ToChar(int.Parse(hexString.Substring(i, 2), System.Globalization.NumberStyles.HexNumber))));
            }
            return b.ToString();
        }

        /// <summary>
        /// Reads an object as a byte value.  
        /// If the object does not contain a byte, 0 is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static byte ReadByte(object o)
        {
            return ReadByte(o, Byte.MinValue);
        }

        /// <summary>
        /// A null input gives 0 from Convert.ToByte, not iDefault. A failed or overflowing
        /// conversion is swallowed and returns iDefault.
        /// </summary>
        public static byte ReadByte(object o, byte iDefault)
        {
            // The Read* methods below follow this pattern: DBNull or a failed conversion yields
            // the default and never throws.
            byte retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToByte(o);
            }
            catch { }
            return retValue;
        }

        public static char ReadChar(object o)
        {
            return ReadChar(o, char.MinValue);
        }

        public static char ReadChar(object o, char iDefault)
        {
            char retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToChar(o);
            }
            catch { }
            return retValue;
        }

        public static sbyte ReadSByte(object o)
        {
            // The sentinel is SByte.MinValue (-128), not 0, so a stored -128 cannot be told apart
            // from a missing value.
            return ReadSByte(o, SByte.MinValue);
        }

        public static sbyte ReadSByte(object o, sbyte iDefault)
        {
            sbyte retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToSByte(o);
            }
            catch { }
            return retValue;
        }

        public static float ReadSingle(object o)
        {
            return ReadSingle(o, Single.MinValue);
        }

        public static float ReadSingle(object o, float iDefault)
        {
            float retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToSingle(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a TimeSpan value.  
        /// If the object does not contain a TimeSpan, TimeSpan.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static TimeSpan ReadTimeSpan(object o)
        {
            return ReadTimeSpan(o, TimeSpan.MinValue);
        }

        public static TimeSpan ReadTimeSpan(object o, TimeSpan iDefault)
        {
            TimeSpan retValue = iDefault;
            try
            {
                // This is an unbox, not a conversion, so strings and other types always fall back
                // to the default.
                if (o != DBNull.Value) retValue = (TimeSpan)o;
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as an decimal value.  
        /// If the object does not contain a decimal, decimal.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static decimal ReadDecimal(object o)
        {
            return ReadDecimal(o, Decimal.MinValue);
        }

        public static decimal ReadDecimal(object o, decimal iDefault)
        {
            decimal retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToDecimal(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a double value.  
        /// If the object does not contain a double, double.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static double ReadDouble(object o)
        {
            return ReadDouble(o, Double.MinValue);
        }

        public static double ReadDouble(object o, double iDefault)
        {
            double retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToDouble(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a string value.  
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string ReadString(object o)
        {
            string retValue = string.Empty;
            try
            {
                // Without a DBNull check, a null object throws inside the try and is returned as
                // an empty string.
                if (o != DBNull.Value) retValue = o.ToString();
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a string value.  
        /// If the object's value is empty, then returns null.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string ReadString(object o, bool orNull)
        {
            // With orNull set, DBNull, null and "" all come back as null.
            string retValue = DataUtility.ReadString(o);
            if (string.IsNullOrEmpty(retValue) && orNull) return null;
            else return retValue;
        }

        /// <summary>
        /// Reads an object as a bool value.  
        /// If the object does not contain a bool, false is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool Readbool(object o)
        {
            bool retValue = false;
            try
            {
                // Convert.ToBoolean accepts "True"/"False" text and nonzero numbers; any other
                // text falls back to false.
                if (o != DBNull.Value) retValue = Convert.ToBoolean(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a short value using short.MinValue as the default value.  
        /// If the object does not contain a valid short, short.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static short ReadInt16(object o)
        {
            return ReadInt16(o, Int16.MinValue);
        }

        public static short ReadInt16(object o, short iDefault)
        {
            short retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToInt16(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a int value using int.MinValue as the default value.  
        /// If the object does not contain a valid int, int.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static int ReadInt32(object o)
        {
            return ReadInt32(o, Int32.MinValue);
        }

        public static int ReadInt32(object o, int iDefault)
        {
            int retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToInt32(o);
            }
            catch { }
            return retValue;
        }


        /// <summary>
        /// Reads an object as a long value using long.MinValue as the default value.  
        /// If the object does not contain a valid long, long.MinValue is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static long ReadInt64(object o)
        {
            return ReadInt64(o, Int64.MinValue);
        }

        public static long ReadInt64(object o, long iDefault)
        {
            long retValue = iDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToInt64(o);
            }
            catch { }
            return retValue;
        }


        /// <summary>
        /// Reads an object as a unsigned int value using 0 as the default value.  
        /// If the object does not contain a valid unsigned int, 0 is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static UInt16 ReadUInt16(object o)
        {
            return ReadUInt16(o, UInt16.MinValue);
        }

        public static UInt16 ReadUInt16(object o, UInt16 uDefault)
        {
            UInt16 retValue = uDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToUInt16(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a unsigned int value using 0 as the default value.  
        /// If the object does not contain a valid unsigned int, 0 is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static UInt32 ReadUInt32(object o)
        {
            return ReadUInt32(o, UInt32.MinValue);
        }

        public static UInt32 ReadUInt32(object o, UInt32 uDefault)
        {
            UInt32 retValue = uDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToUInt32(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a unsigned int value using 0 as the default value.  
        /// If the object does not contain a valid unsigned int, 0 is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static UInt64 ReadUInt64(object o)
        {
            return ReadUInt64(o, UInt64.MinValue);
        }

        public static UInt64 ReadUInt64(object o, UInt64 uDefault)
        {
            UInt64 retValue = uDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToUInt64(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a DateTime value.
        /// If the object does not contain a DateTime, DateTime.MinValue is 
        /// returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static DateTime ReadDateTime(object o)
        {
            return ReadDateTime(o, DateTime.MinValue);
        }

        public static DateTime ReadDateTime(object o, DateTime dtDefault)
        {
            DateTime retValue = dtDefault;
            try
            {
                if (o != DBNull.Value) retValue = Convert.ToDateTime(o);
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads an object as a Guid value.  
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Guid ReadGuid(object o)
        {
            Guid retValue = Guid.Empty;
            try
            {
                // An unbox like ReadTimeSpan, so a Guid held as a string gives Guid.Empty.
                if (o != DBNull.Value) retValue = (Guid)o;
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Converts a db value into text, leaving .MinValue text blank.
        /// This is the opposite of SetFromText.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string ReadToText(object o)
        {
            // Values equal to their type's sentinel (MinValue, 0 for Byte, Empty for Guid) come
            // out as "", so they read back as DBNull through SetFromText.
            string Text = string.Empty;
            try
            {
                if (o != DBNull.Value)
                {
                    switch (o.GetType().ToString())
                    {
                        case "System.Byte":
                            // Byte and the unsigned types use 0 as the sentinel because their
                            // MinValue is 0.
                            if (ReadByte(o) != Byte.MinValue) Text = o.ToString();
                            break;
                        case "System.Char":
                            if (ReadChar(o) != Char.MinValue) Text = o.ToString();
                            break;
                        case "System.Decimal":
                            if (ReadDecimal(o) != Decimal.MinValue) Text = o.ToString();
                            break;
                        case "System.Double":
                            if (ReadDouble(o) != Double.MinValue) Text = o.ToString();
                            break;
                        case "System.Int16":
                            if (ReadInt16(o) != Int16.MinValue) Text = o.ToString();
                            break;
                        case "System.Int32":
                            if (ReadInt32(o) != Int32.MinValue) Text = o.ToString();
                            break;
                        case "System.Int64":
                            if (ReadInt64(o) != Int64.MinValue) Text = o.ToString();
                            break;
                        case "System.String":
                            Text = ReadString(o);
                            break;
                        case "System.Boolean":
                            // Boolean ToString gives "True" or "False", so this reduces to the
                            // same text on every culture.
                            if (ReadString(o).CompareTo("True") == 0)
                            {
                                Text = "True";
                            }
                            else
                            {
                                Text = "False";
                            }
                            break;
                        case "System.UInt16":
                            if (ReadUInt16(o) != UInt16.MinValue) Text = o.ToString();
                            break;
                        case "System.UInt32":
                            if (ReadUInt32(o) != UInt32.MinValue) Text = o.ToString();
                            break;
                        case "System.UInt64":
                            if (ReadUInt64(o) != UInt64.MinValue) Text = o.ToString();
                            break;
                        case "System.DateTime":
                            if (ReadDateTime(o) != DateTime.MinValue) Text = ReadDateTime(o).ToString();
                            break;
                        case "System.Guid":
                            if (ReadGuid(o) != Guid.Empty) Text = ReadGuid(o).ToString();
                            break;
                        case "System.SByte":
                            if (ReadSByte(o) != SByte.MinValue) Text = ReadSByte(o).ToString();
                            break;
                        case "System.Single":
                            if (ReadSingle(o) != Single.MinValue) Text = ReadSingle(o).ToString();
                            break;
                        case "System.TimeSpan":
                            if (ReadTimeSpan(o) != TimeSpan.MinValue) Text = ReadTimeSpan(o).ToString();
                            break;
                        default:
                            Text = o.ToString();
                            break;
                    }
                }
            }
            catch { }
            return Text;
        }

        /// <summary>
        /// Converts a string into the appropriate element type and defaults
        /// to .MinValue if text is empty.
        /// This is the oposite of ReadToText.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="ReturnType"></param>
        /// <returns></returns>
        public static object SetFromText(string text, Type ReturnType)
        {
            // DBNull is returned when the text is empty, unparsable, or equal to the type's
            // sentinel.
            object o = DBNull.Value;
            try
            {
                switch (ReturnType.ToString())
                {
                    case "System.Byte":
                        // Text goes through Convert with the current culture, e.g. "1,5" is read
                        // as a decimal only where the comma is the decimal separator.
                        if (ReadByte(text) != Byte.MinValue) o = ReadByte(text);
                        break;
                    case "System.Char":
                        if (ReadChar(text) != Char.MinValue) o = ReadChar(text);
                        break;
                    case "System.Decimal":
                        if (ReadDecimal(text) != Decimal.MinValue) o = ReadDecimal(text);
                        break;
                    case "System.Double":
                        if (ReadDouble(text) != Double.MinValue) o = ReadDouble(text);
                        break;
                    case "System.Int16":
                        if (ReadInt16(text) != Int16.MinValue) o = ReadInt16(text);
                        break;
                    case "System.Int32":
                        if (ReadInt32(text) != Int32.MinValue) o = ReadInt32(text);
                        break;
                    case "System.Int64":
                        if (ReadInt64(text) != Int64.MinValue) o = ReadInt64(text);
                        break;
                    case "System.String":
                        o = text;
                        break;
                    case "System.Boolean":
                        if (ReadString(text).CompareTo("True") == 0)
                        {
                            o = true;
                        }
                        else
                        {
                            o = false;
                        }
                        break;
                    case "System.UInt16":
                        if (ReadUInt16(text) != UInt16.MinValue) o = ReadUInt16(text);
                        break;
                    case "System.UInt32":
                        if (ReadUInt32(text) != UInt32.MinValue) o = ReadUInt32(text);
                        break;
                    case "System.UInt64":
                        if (ReadUInt64(text) != UInt64.MinValue) o = ReadUInt64(text);
                        break;
                    case "System.DateTime":
                        if (ReadDateTime(text) != DateTime.MinValue) o = ReadDateTime(text);
                        break;
                    case "System.Guid":
                        // ReadGuid unboxes, so a Guid held as text always comes back as DBNull.
                        if (ReadGuid(text) != Guid.Empty) o = ReadGuid(text);
                        break;
                    case "System.SByte":
                        if (ReadSByte(text) != SByte.MinValue) o = ReadSByte(text);
                        break;
                    case "System.Single":
                        if (ReadSingle(text) != Single.MinValue) o = ReadSingle(text);
                        break;
                    case "System.TimeSpan":
                        // The TimeSpan cast on a string always fails, so TimeSpan text always
                        // comes back as DBNull.
                        if (ReadTimeSpan(text) != TimeSpan.MinValue) o = ReadTimeSpan(text);
                        break;
                    default:
                        o = text;
                        break;
                }
            }
            catch { }
            return o;
        }

        /// <summary>
        /// True when there are no tables or every table has zero rows. A null set throws.
        /// </summary>
        public static bool IsDataSetEmpty(DataSet set)
        {
            bool isEmpty = true;
            foreach (DataTable t in set.Tables)
            {
                if (t.Rows.Count > 0)
                {
                    isEmpty = false;
                    break;
                }
            }
            return isEmpty;
        }
    }
}
