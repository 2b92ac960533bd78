using System;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// Value type to be used to interpret received data
    /// </summary>
    public enum BarcodeValueType
    {
        /// <summary>
        /// Numeric is pinned to 0 so a default value reads as numeric; the others count up from
        /// there, so inserting a member shifts every later value.
        /// </summary>
        Numeric = 0, Year, Alpha, Date, DateTime, Time, Constant, DateTimeString, YearDateTimeString, Unknown 
    }
}
