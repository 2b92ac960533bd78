using System.Collections.Generic;

namespace Elledor.App.Common.Validate
{
    /// <summary>
    /// One print/encode record: text fields and binary fields (images, barcodes) by field name.
    /// </summary>
    public class CPrintData
    {
        /// <summary>
        /// Either dictionary may be null. Count, Clear and CloneMe treat a null dictionary as
        /// holding no fields.
        /// </summary>
        public Dictionary<string, CTextData> TextData { get; set; }
        public Dictionary<string, CByteData> ByteData { get; set; }

        /// <summary>Number of fields held, text and binary together.</summary>
        public int Count
        {
            // For example, 3 text fields and 2 byte fields give 5. A null dictionary adds 0.
            get { return (TextData == null ? 0 : TextData.Count) + (ByteData == null ? 0 : ByteData.Count); }
        }

        /// <summary>Removes all fields; the dictionaries stay for the next record.</summary>
        public void Clear()
        {
            if (TextData != null) TextData.Clear();
            if (ByteData != null) ByteData.Clear();
        }

        /// <summary>A copy whose dictionaries, field objects and byte arrays are all new.</summary>
        public CPrintData CloneMe()
        {
            CPrintData copy = new CPrintData();
            // A null dictionary stays null in the copy rather than becoming empty. A null entry is
            // copied as a null entry under the same key.
            if (TextData != null)
            {
                // The copy uses the default key comparer, whatever comparer the source dictionary
                // had.
                copy.TextData = new Dictionary<string, CTextData>();
                foreach (KeyValuePair<string, CTextData> pair in TextData)
                    copy.TextData.Add(pair.Key, pair.Value == null ? null : new CTextData(pair.Value.DataType, pair.Value.DataFormat, pair.Value.Data));
            }
            if (ByteData != null)
            {
                copy.ByteData = new Dictionary<string, CByteData>();
                // Byte arrays are cloned, so changing the copy's bytes leaves the source
                // unchanged. Strings are shared because they cannot be changed.
                foreach (KeyValuePair<string, CByteData> pair in ByteData)
                    copy.ByteData.Add(pair.Key, pair.Value == null ? null : new CByteData(pair.Value.DataType, pair.Value.DataFormat,
                        pair.Value.Data == null ? null : (byte[])pair.Value.Data.Clone()));
            }
            return copy;
        }
    }

    /// <summary>
    /// One text field with optional type and format tags. Any of the three may be null.
    /// </summary>
    public class CTextData
    {
        public CTextData() { }
        public CTextData(string data) { Data = data; }
        public CTextData(string dataType, string dataFormat, string data)
        {
            DataType = dataType;
            DataFormat = dataFormat;
            Data = data;
        }

        public string Data { get; set; }
        public string DataType { get; set; }
        public string DataFormat { get; set; }
    }

    public class CByteData
    {
        public CByteData() { }
        public CByteData(string dataType, string dataFormat, byte[] data)
        {
            DataType = dataType;
            DataFormat = dataFormat;
            Data = data;
        }

        public byte[] Data { get; set; }
        public string DataType { get; set; }
        public string DataFormat { get; set; }
    }
}
