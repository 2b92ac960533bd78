/*
 * Reads a fixed-layout personnel and company contact record; building such a barcode is not
 * supported. ParsedData checks the framing, strips it and splits the body on line breaks, 0x1F and
 * 0x03, and it accepts the result only when exactly 17 values come out. Handles and Parse store a
 * successful result in ParsedBarcodeData. Each property then looks up its value by its enum
 * position through GetData.
 */
using System;
using System.Collections.Generic;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodeFDIC2007:ICBarcodeBase
    {
        List<String> ParsedBarcodeData = new List<string>();
        /// <summary>
        /// Each member's ordinal is its index in the parsed list. The two delimiter members take
        /// slots 9 and 11, which no property reads. EOF is ordinal 17, one past the 17 stored
        /// values, so it always maps to an empty string.
        /// </summary>
        enum barcodefields {
            PersonnelID,
            FirstName,
            MiddleName,
            LastName,
            Title,
            CompanyName,
            CompanyAddr1,
            CompanyAddr2,
            CompanyCity,
            CityStateDelimeter,
            CompanyState,
            StateZipDelimeter,
            CompanyZip,
            CompanyCountry,
            CompanyPhone,
            CompanyFax,
            PersonEmail,
            EOF
        }

        /// <summary>
        /// An index past the end gives an empty string, so every property reads empty until a
        /// successful parse.
        /// </summary>
        private string GetData(barcodefields data)
        {
            if (ParsedBarcodeData.Count <= (int)data)
                return string.Empty;
            return ParsedBarcodeData[(int)data];
        }
        public string PersonnelID        {            get { return GetData(barcodefields.PersonnelID); }        }
        public string FirstName        {            get { return GetData(barcodefields.FirstName); }        }
        public string MiddleName        {            get { return GetData(barcodefields.MiddleName); }        }
        public string LastName        {            get { return GetData(barcodefields.LastName); }        }
        public string Title        {            get { return GetData(barcodefields.Title); }        }
        public string CompanyName        {            get { return GetData(barcodefields.CompanyName); }        }
        public string CompanyAddr1        {            get { return GetData(barcodefields.CompanyAddr1); }        }
        public string CompanyAddr2        {            get { return GetData(barcodefields.CompanyAddr2); }        }
        public string CompanyCity        {            get { return GetData(barcodefields.CompanyCity); }        }
        public string CompanyState        {            get { return GetData(barcodefields.CompanyState); }        }
        public string CompanyZip        {            get { return GetData(barcodefields.CompanyZip); }        }
        public string CompanyCountry        {            get { return GetData(barcodefields.CompanyCountry); }        }
        public string CompanyPhone        {            get { return GetData(barcodefields.CompanyPhone); }        }
        public string CompanyFax        {            get { return GetData(barcodefields.CompanyFax); }        }
        public string PersonEmail        {            get { return GetData(barcodefields.PersonEmail); }        }
        
        /// <summary>
        /// Only tests the input; it stores nothing.
        /// </summary>
        public static bool Handles(String sBarcodeData)
        {
            bool rv = false;
            List<String> barcodedata = ParsedData(sBarcodeData);
            if (barcodedata.Count == 17)
                rv = true;

            return rv;
        }

        /// <summary>
        /// sbMsg is always returned empty, and RecognizedBarcode always equals the return value. On
        /// failure, any previously parsed data is kept.
        /// </summary>
        public bool Handles(String sBarcodeData, out IList<string> sbMsg, out bool RecognizedBarcode)
        {
            bool rv = false;
            sbMsg = new List<string>();
            RecognizedBarcode = false;
            List<String> barcodedata = ParsedData(sBarcodeData);
            
            if (barcodedata.Count == 17)
            {    
                rv = true;
                ParsedBarcodeData = barcodedata;
            }
            RecognizedBarcode = rv;
            return rv;
        }

        /// <summary>
        /// Each 0x1F-separated field is split on 0x03, and every piece except the last is kept. For
        /// example, "A\x03B\x03" gives A and B. A field with no 0x03, such as "A", adds nothing. An
        /// empty record left between \r and \n likewise adds nothing.
        /// </summary>
        private static List<string> ParsedData(string sBarcodeData)
        {
            List<String> rv = new List<String>();
            if (!string.IsNullOrEmpty(sBarcodeData))
            {
                // The length check also makes the three one-character Substring calls safe. The
                // frame is three 0x02 characters at the start and 0x1A at the end.
                if (sBarcodeData.Length > 10)
                {
                    if (sBarcodeData.Substring(0, 1).Equals(((char)0x02).ToString()))
                        if (sBarcodeData.Substring(1, 1).Equals(((char)0x02).ToString()))
                            if (sBarcodeData.Substring(2, 1).Equals(((char)0x02).ToString()))
                                if (sBarcodeData.EndsWith(((char)0x1A).ToString()))
                                {
                                    {
                                        // Removes the three leading 0x02 characters and the
                                        // trailing 0x1A.
                                        sBarcodeData = sBarcodeData.Remove(0, 3);
                                        sBarcodeData = sBarcodeData.Remove(sBarcodeData.Length - 1, 1);
                                        // Split by record(row)
                                        string[] sRecordData = sBarcodeData.Split(new char[] { '\r', '\n' });


                                        /// Itterate through each record
                                        foreach (String sRecord in sRecordData)
                                        {
                                            // Split by Field
                                            string[] sFieldData = sRecord.Split(new char[] { '\x001F' });
                                            /// Iterate through each field
                                            foreach (String sField in sFieldData)
                                            {
                                                // Split by Column
                                                string[] sColumnData = sField.Split(new char[] { '\x0003' });
                                                if (sColumnData.Length > 1)
                                                {
                                                    // Skip last elemented
                                                    for (int sColPos = 0; sColPos < sColumnData.Length - 1; sColPos++)
                                                    {
                                                        rv.Add((sColumnData[sColPos]).Trim());
                                                    }
                                                }
                                            }
                                        }

                                        /// FDIC Format expects 17 output columns;
                                        if (rv.Count != 17)
                                        {
                                            // Any count other than 17 discards every value, so
                                            // callers see an empty list.
                                            rv = new List<string>();
                                        }

                                    }
                                }
                }
            }
            return rv;

        }

        /// <summary>
        /// Both generation overloads always throw, so this type can only read barcodes.
        /// </summary>
        public string GenerateBarcode()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GenerateBarcode(bool bIgnoreLength)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// When the input does not yield 17 values, the earlier ParsedBarcodeData is kept and no
        /// error is reported.
        /// </summary>
        public void Parse(string sBarcodeData)
        {
            List<String> barcodedata = ParsedData(sBarcodeData);
            if (barcodedata.Count == 17)
                ParsedBarcodeData = barcodedata;
        }

        /// <summary>
        /// The only check is that 17 values are held; the content of the fields is not examined.
        /// </summary>
        public bool ValidateData(out IList<string> sMsg)
        {
            bool rv = true;
            sMsg = new List<string>();
            if (ParsedBarcodeData.Count != 17)
            {
                sMsg.Add("Validation Failed");
                rv = false;
            }

            return rv;
        }

        /// <summary>
        /// Always reports 0, and the setter ignores any value assigned.
        /// </summary>
        public int BarcodeLength { get { return 0; } set { ; } }

        /// <summary>
        /// Before a successful parse, PersonnelID is empty, so this returns just "FDIC2007 ID:".
        /// </summary>
        public string BarcodeIdentity()
        {
            return "FDIC2007 ID:" + PersonnelID;
        }
    }
}
