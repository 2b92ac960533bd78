/*
 * Holds one piece of equipment's identity (organization, ID, make, model, description, dates,
 * qualifications) and converts it between text fields and a separator-delimited barcode string. A
 * scanned string is first tested by OnHandles, which passes accepted input to ParseV1; ParseV1
 * fills the fields by position and returns any problems as messages. ValidateData checks each
 * field's length, can normalise values, and can drop qualifications until the generated string
 * fits BarcodeLength. GenerateBarcodeString writes a header, the organization block and every
 * field in a fixed order. BarcodeIdentity and SalID derive display and identity values from the
 * same fields, including the organization values kept in the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Elledor.App.Common.Validate.Interfaces;
using System.Globalization;
using Elledor.App.Common.Validate.Proxy;

namespace Elledor.App.Common.Barcode
{
    internal class CBarcodeEquipment : CBarcodeBase, IEquipmentBarcode, ISalID
    {
        /// <summary>
        /// Indexes into the array that ParseV1 builds after it drops the leading type character.
        /// Index 7 and every later index hold one qualification each.
        /// </summary>
        protected const int V1_EID_POS = 0;
        protected const int V1_ORGID_POS = 1;
        protected const int V1_MFGMAKE_POS = 2;
        protected const int V1_MODEL_POS = 3;
        protected const int V1_DESCRIPTION_POS = 4;
        protected const int V1_MFGDATE_POS = 5;
        protected const int V1_ORGNAME_POS = 6;
        protected const int V1_QUAL_POS = 7;

        #region IBarcodeOrganization Members

        /// <summary>
        /// The setter trims the value and turns null into an empty string, so the getter never
        /// returns null. The other string properties below follow the same rule.
        /// </summary>
        public string ORGName { get { return _orgName; } set { _orgName = value != null ? value.Trim() : string.Empty; } }

        #endregion

        private string _orgName = string.Empty;

        #region IEquipmentBarcode Members

        public string EID { get { return _eid; } set { _eid = value != null ? value.Trim() : string.Empty; } }

        public string MfgMake { get { return _make; } set { _make = value != null ? value.Trim() : string.Empty; } }

        public string Model { get { return _model; } set { _model = value != null ? value.Trim() : string.Empty; } }

        public string Description { get { return _desc; } set { _desc = value != null ? value.Trim() : string.Empty; } }

        public string MfgDate { get { return _mfgDate == null ? String.Empty : _mfgDate; } set { _mfgDate = value != null ? value.Trim() : string.Empty; } }

        /// <summary>
        /// Parses MfgDate as an integer. For example, "1998" gives 1998, while "98ab", an
        /// out-of-range number or an empty value gives null, so a bad year never throws.
        /// </summary>
        public int? ParsedMfgDate
        {
            get
            {
                String sYr = MfgDate;
                if (!String.IsNullOrEmpty(MfgDate))
                {
                    try
                    {
                        return int.Parse(sYr);
                    }
                    catch(FormatException e) { }
                    catch (OverflowException e) { }
                }
                return null;
            }
        }
        public string EquipmentType { get { return _equipmentType; } set { _equipmentType = value != null ? value.Trim() : string.Empty; } }

        public string DateInService { get { return _dateInService; } set { _dateInService = value != null ? value.Trim() : string.Empty; } }

        /// <summary>
        /// An 8-character value is read exactly as yyyyMMdd with the invariant culture, so
        /// "20190315" gives 15 March 2019. Any other length goes through DateTime.Parse with the
        /// current culture. An empty or unparseable value gives DateTime.MinValue, so callers must
        /// treat MinValue as "no date".
        /// </summary>
        public DateTime ParsedDateInService
        {
            get
            {
                DateTime parsedDate = DateTime.MinValue;
                if (!string.IsNullOrEmpty(_dateInService))
                {
                    try
                    {
                        if (_dateInService.Length == 8)
                            parsedDate = DateTime.ParseExact(_dateInService, "yyyyMMdd", CultureInfo.InvariantCulture);
                        else
                            parsedDate = DateTime.Parse(_dateInService);
                    }
                    catch
                    {
                        // Every parse exception is swallowed, which leaves parsedDate at MinValue.
                        ;
                    }
                }
                return parsedDate;
            }
        }

        #endregion

        private string _eid = string.Empty;
        private string _make = string.Empty;
        private string _model = string.Empty;
        private string _desc = string.Empty;
        private string _mfgDate = string.Empty;
        private string _equipmentType = string.Empty;
        private string _dateInService = string.Empty;

        #region IEquipmentBarcode Members

        /// <summary>
        /// The setter stores the given list object itself, so later changes made through either
        /// reference are seen by both this object and the caller.
        /// </summary>
        public List<string> Quals { get { return _quals; } set { _quals = value; } }

        #endregion

        /// <summary>
        /// ParseV1 appends to this list and never clears it, so parsing twice into one instance
        /// adds the second set of qualifications to the first.
        /// </summary>
        private List<string> _quals = new List<string>();

        /// <summary>
        /// The input must be non-null and non-empty because character 0 is read directly. The input
        /// is accepted only when it starts with the equipment type character and the first origin
        /// separator sits at index 1 to 16. For example, the type character, a 5-character EID and
        /// then the separator put eofI at 6, so ParseV1 runs. A null return means "not this
        /// format", whereas an accepted input returns a list of messages, which may be empty.
        /// </summary>
        protected override IList<string> OnHandles(string sBarcodeData)
        {
            // Test header type map
            int eofI = sBarcodeData.IndexOf(Convert.ToChar(ASC_ORIG_SEP));
            if (sBarcodeData[0] == Convert.ToChar(ASC_EQUIPMENT) && 0 < eofI && eofI <= 16)
            {
                return ParseV1(sBarcodeData);
            }
            // Most Basic Barcode type Map
            return null;
        }


        private IList<string> ParseV1(string sBarcodeData)
        {
            IList<string> messages = new List<string>();
            String sSeg;

            // Drops the type character and splits on the separator. For example,
            // "<type>ABC<sep>ORG1<sep>ACME" gives ["ABC","ORG1","ACME"], so EID=ABC, ORGID=ORG1,
            // MfgMake=ACME and the later fields are empty. Split on a non-null string always
            // returns at least one element.
            String[] sData = sBarcodeData.Substring(1).Split(Convert.ToChar(ASC_ORIG_SEP).ToString().ToCharArray());
            if (sData != null && sData.Length > 0)
            {
                // EID
                sSeg = string.Empty;
                // Each position is read only when the array is long enough, so a short barcode
                // leaves the missing fields empty instead of throwing.
                sSeg = sData.Length > V1_EID_POS ? sData[V1_EID_POS].Trim() : string.Empty;
                EID = sSeg;

                // ORGID
                sSeg = sData.Length > V1_ORGID_POS ? sData[V1_ORGID_POS].Trim() : string.Empty;
                ORGID = sSeg;

                // V1 data carries no country, state or type, so these fixed values are set. They
                // later appear in the generated string, in BarcodeIdentity and in SalID.
                ORGCountry = "ZZ";
                ORGState = "ZZ";
                ORGType = "Z";

                // Mfg Make
                sSeg = sData.Length > V1_MFGMAKE_POS ? sData[V1_MFGMAKE_POS].Trim() : string.Empty;
                MfgMake = sSeg;

                // Model
                sSeg = sData.Length > V1_MODEL_POS ? sData[V1_MODEL_POS].Trim() : string.Empty;
                Model = sSeg;

                // Description
                sSeg = sData.Length > V1_DESCRIPTION_POS ? sData[V1_DESCRIPTION_POS].Trim() : string.Empty;
                // Description is the only field that reports a missing value. It is then left at
                // its earlier value rather than being blanked, and parsing continues.
                if (string.IsNullOrEmpty(sSeg))
                    messages.Add("No value for description.");
                else
                    Description = sSeg;

                // Mfg Date
                sSeg = sData.Length > V1_MFGDATE_POS ? sData[V1_MFGDATE_POS].Trim() : string.Empty;
                MfgDate = sSeg;

                // Organization Name
                sSeg = sData.Length > V1_ORGNAME_POS ? sData[V1_ORGNAME_POS].Trim() : string.Empty;
                ORGName = sSeg;

                // Qual
                if (sData.Length > V1_QUAL_POS)
                {
                    // Each segment is uppercased before the duplicate check, and empty segments
                    // are skipped. For example, "ab", "AB", "" and "cd" give AB and CD.
                    for (int pos = V1_QUAL_POS; pos < sData.Length; pos++)
                    {
                        sSeg = sData[pos].Trim().ToUpper();
                        // When no qualification survives these checks, the EMPTY_FIELD value is
                        // added below so the list is never left empty after a parse.
                        if (sSeg != string.Empty && !_quals.Contains(sSeg))
                            _quals.Add(sSeg);
                    }
                    
                }
                // Set emptyfield if non exist
                if (_quals.Count == 0)
                    _quals.Add(EMPTY_FIELD);

            }
            // The returned list is always non-null here, which is how callers tell a parsed input
            // apart from OnHandles' null.
            return messages;
        }
        protected override string GenerateBarcodeString(bool bIgnoreLength)
        {
            StringBuilder barcode = new StringBuilder("ELLEDOR");// ELLEDOR

            barcode.Append('ò'.ToString());// Type ò

            barcode.Append("02");// Version 02

            // Expires
            if (BCExpires > DateTime.MinValue && BCExpires < DateTime.MaxValue)
                barcode.Append(BCExpires.ToString("yyyyMMddHHmmss"));
            else
                barcode.Append("0");

            barcode.Append('\u001D');                     // EOF

            // Country
            barcode.Append(ORGCountry);

            // State
            barcode.Append(ORGState);

            // Type
            barcode.Append(ORGType);

            // Source ID
            barcode.Append(ORGID);
            
            // Country, state, type and source ID are appended back to back, with no separator
            // between them.
            barcode.Append('\u001D');                     // EOF

            // Gov Name  
            barcode.Append(this.ORGName);

            barcode.Append('\u001D');                     // EOF

            // EID
            barcode.Append(EID);

            barcode.Append('\u001D');                     // EOF

            // Make
            barcode.Append(MfgMake);

            barcode.Append('\u001D');                     // EOF

            // Model
            barcode.Append(Model);

            barcode.Append('\u001D');                     // EOF

            // Description
            barcode.Append(Description);

            barcode.Append('\u001D');                     // EOF

            // Mfg Date
            barcode.Append(MfgDate);

            barcode.Append('\u001D');                     // EOF

            // Type
            barcode.Append(EquipmentType);

            barcode.Append('\u001D');                     // EOF

            // Date In Service
            barcode.Append(DateInService);

            barcode.Append('\u001D');                     // EOF
           
            // Quals
            barcode.Append(this.BuildRecords(this._quals));
            
            // When the length check is on and the string exceeds BarcodeLength, an empty string is
            // returned rather than a truncated one. ValidateData passes true so that it can
            // measure the real length.
            barcode.Append('\u0004');                         // EOT Char

            //
            // If default length exceeded generate user length message
            //
            if (!bIgnoreLength && barcode.Length > BarcodeLength)
                return string.Empty;
            
            
            
            return barcode.ToString();
        }

        /// <summary>
        /// Starts from the header result of ValidateHeader. Every failing check adds a message and
        /// clears rv but does not stop, so all problems are reported in one call. With bAdjustData
        /// set, ORGName and EID are uppercased only when they pass their checks, and qualifications
        /// may be removed to fit the length limit.
        /// </summary>
        public override bool ValidateData(out IList<string> sMsg, bool bAdjustData)
        {
            // Check Common Fields
            bool rv = ValidateHeader(out sMsg, bAdjustData);

            //////////////////////////////////////////////////
            // ORGName
            if (this.ORGName.Trim().Length < 1 || this.ORGName.Trim().Length > 35)
            {
                sMsg.Add("ORGName: Organization Name must be 1-35 chars");
                rv = false;
            }
            else if (bAdjustData)
                ORGName = this.ORGName.Trim().ToUpper();

            //////////////////////////////////////////////////
            // EID
            if (this.EID.Trim().Length < 1 || this.EID.Trim().Length > 15)
            {
                sMsg.Add("EID: Equipment ID must be 1-15 chars");
                rv = false;
            }
            else if (bAdjustData)
                EID = this.EID.Trim().ToUpper();
           

            //////////////////////////////////////////////////
            // MfgMake
            if (this.MfgMake.Trim().Length > 25)
            {
                sMsg.Add("MfgMake: Manfacture Make must be 0-25 chars");
                rv = false;
            }
        

            //////////////////////////////////////////////////
            // Model
            if (this.Model.Trim().Length > 25)
            {
                sMsg.Add("Model: Model must be 0-25 chars");
                rv = false;
            }
            //////////////////////////////////////////////////
            // Description
            if (this.Description.Trim().Length > 25)
            {
                sMsg.Add("Description: Description must be 0-25 chars");
                rv = false;
            }
            
            //////////////////////////////////////////////////
            // MfgDate
            if (this.MfgDate.Trim().Length != 4 && this.MfgDate.Trim().Length != 0)
            {
                sMsg.Add("MfgDate: Manufacture Date must be 4 char Year yyyy");
                rv = false;
            }         
           
            //////////////////////////////////////////////////
            // EquipmentType
            if (this.EquipmentType.Trim().Length > 15)
            {
                sMsg.Add("EquipmentType: Equipment Type must be 0-15 chars");
                rv = false;
            }
            //////////////////////////////////////////////////
            // DateInService
            if (this.DateInService.Trim().Length != 8 && this.DateInService.Trim().Length != 0)
            {
                sMsg.Add("DateInService: Date in Service must be 1-8 chars in a date format yyyymmdd");
                rv = false;
            }
            else if (this.DateInService.Trim().Length != 0 && !base.ValidateDate(this.DateInService))
            {
                sMsg.Add("DateInService: Date in Service is invalid");
                rv = false;
            }
            
            //////////////////////////////////////////////////
            // Quals
            foreach (String qual in _quals)
            {
                if (qual.Trim().Length < 1 || qual.Trim().Length > 10)
                {
                    sMsg.Add("Quals: Qualification must be 1-10 chars");
                    rv = false;
                }
            }
           
            /// Check length of barcode
            if (rv && GenerateBarcodeString(true).Length > BarcodeLength)
            {
                if (bAdjustData && _quals.Count > 0)
                    do
                    {
                        _quals.RemoveAt(_quals.Count - 1);
                    }
                    while (this.GenerateBarcodeString(true).Length > BarcodeLength && _quals.Count > 0);
                
                if (GenerateBarcodeString(true).Length > BarcodeLength)
                {
                    sMsg.Add(string.Format("Barcode Length Exceeds {0} Chars", BarcodeLength.ToString()));
                    rv = false;
                }
            }
            
            return rv;
        }

        /// <summary>
        /// For example, after ParseV1 with ORGID "ORG1" and EID "ABC", this gives "Equipment:
        /// ZZ.ZZ.Z.ORG1\t ID: ABC".
        /// </summary>
        public override string BarcodeIdentity()
        {
            return string.Format("Equipment: {0}.{1}.{2}.{3}\t ID: {4}", this.ORGCountry, this.ORGState, this.ORGType, this.ORGID, this.EID);
        }


        #region Elledor.App.Common.Validate.Interfaces.ISalID Members

        /// <summary>
        /// A new identity is built on every read. Its description is Description followed by the
        /// EID in brackets, for example "Pump [ABC]".
        /// </summary>
        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            get { 
                String desc = this.Description + " [" + this.EID + "]";
                return new SalIdentityEquipment(ORGCountry, ORGState, ORGType, ORGID, EID, desc, int.MinValue); }
        }

        #endregion
    }
}
