/*
 * Stores one value in a CPrintData under a key made from the field's text with underscores turned
 * into spaces, so Incident_Name becomes "Incident Name".
 */
using System;
using System.Collections.Generic;
using Elledor.App.Common.Validate;


namespace Elledor.App.Command
{
    internal static class CPrintDataExtensions
    {
        public static void Set(this CPrintData data, Object field, Object value, String dataType = null, String dataFormat = null)
        {
            // A null data or value leaves the data unchanged.
            if (data == null || null == value) return;

            String key = field.ToString().Replace('_', ' ');
            // Byte arrays go to ByteData and other values to TextData, each dictionary created on
            // first use; a later call with the same key replaces the entry.
            if (value is byte[])
            {
                if (data.ByteData == null) data.ByteData = new Dictionary<String, CByteData>();

                data.ByteData[key] = new CByteData()
                {
                    Data = (byte[])value,
                    DataFormat = dataFormat,
                    DataType = dataType
                };
            }
            else
            {
                if (data.TextData == null) data.TextData = new Dictionary<String, CTextData>();

                // DateTime values are stored as short date strings, dropping the time.
                data.TextData[key] = new CTextData()
                {
                    Data = (value is DateTime) ? ((DateTime)value).ToShortDateString() : value.ToString(),
                    DataFormat = dataFormat,
                    DataType = dataType
                };
            }
        }
    }
}
