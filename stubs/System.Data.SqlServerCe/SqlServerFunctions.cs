// Part of the SQL Server Compact stand-in: the SQL Server functions the project's SQL calls that SQLite lacks, as
// SQLite functions on every connection. SqlCeCommand.ToSqlite turns "x.value(" into "xml_value(x, " and passes the
// type or date-part name of CONVERT and DATEDIFF as a string.
using System.Globalization;
using System.IO;
using System.Xml.XPath;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlServerFunctions
    {
        internal static void Register()
        {
            foreach (Type function in new[] { typeof(XmlValue), typeof(ConvertTo), typeof(DateDiff), typeof(GetDate) })
                SqliteFunction.RegisterFunction(function);
        }

        private static DateTime Date(object value)
        {
            return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>xml.value(XPath, type): the first node's text, NULL when there is no such node or no XML.</summary>
        [SqliteFunction(Name = "xml_value", Arguments = 3, FuncType = FunctionType.Scalar)]
        private sealed class XmlValue : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string xml = args[0] as string;
                XPathNavigator node = string.IsNullOrEmpty(xml) ? null : new XPathDocument(new StringReader(xml)).CreateNavigator().SelectSingleNode((string)args[1]);
                return node == null ? (object)DBNull.Value : node.Value;
            }
        }

        /// <summary>CONVERT(type, value[, style]) to datetime or a character type; styles 101 (mm/dd/yyyy) and 112 (yyyymmdd).</summary>
        [SqliteFunction(Name = "convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        private sealed class ConvertTo : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string type = ((string)args[0]).ToLowerInvariant();
                int style = args.Length > 2 ? Convert.ToInt32(args[2]) : 0;
                string format = style == 101 ? "MM/dd/yyyy" : style == 112 ? "yyyyMMdd" : null;
                if (args[1] is DBNull)
                    return DBNull.Value;
                string text = Convert.ToString(args[1], CultureInfo.InvariantCulture);
                if (type.StartsWith("datetime"))
                    return format == null ? Date(text) : DateTime.ParseExact(text, format, CultureInfo.InvariantCulture);
                if (!type.Contains("char"))
                    throw new NotSupportedException("CONVERT to " + type);
                DateTime date;
                if (format != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    text = date.ToString(format, CultureInfo.InvariantCulture);
                int open = type.IndexOf('(');
                int length = open < 0 ? 30 : int.Parse(type.Substring(open + 1).TrimEnd(')', ' '));
                return text.Length > length ? text.Substring(0, length) : text;
            }
        }

        /// <summary>DATEDIFF(datepart, start, end): the number of datepart boundaries crossed; years only.</summary>
        [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        private sealed class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string part = ((string)args[0]).ToLowerInvariant();
                if (part != "yy" && part != "yyyy" && part != "year")
                    throw new NotSupportedException("DATEDIFF " + part);
                return args[1] is DBNull || args[2] is DBNull ? (object)DBNull.Value : Date(args[2]).Year - Date(args[1]).Year;
            }
        }

        /// <summary>GETDATE(): the local date and time.</summary>
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        private sealed class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.Now;
            }
        }
    }
}
