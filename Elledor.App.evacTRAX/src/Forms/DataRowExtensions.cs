/*
 * Lets callers set a DataRow column by IncidentPTag.Fields member instead of a column-name string.
 */
using System.Data;

using Elledor.Common.BadgePrinting;

namespace Elledor.App.evacTRAX.Forms
{
    internal static class DataRowExtensions
    {
        public static void SetField(this DataRow row , IncidentPTag.Fields field , object value)
        {
            // The enum member's name must match a column name, or the indexer throws
            // ArgumentException.
            row[field.ToString()] = value;
        }
    }
}
