using System;
using System.Collections.Generic;
using System.Text;
using Elledor.App.Common.Validate.Interfaces;
using Elledor.App.Common.Validate.Proxy;
using System.Globalization;

namespace Elledor.App.Common.Barcode
{
    public class CBarcodeEquipmentV2 : OrganizationalBarcode, IEquipmentBarcode, ISalID
    {
        /// <summary>
        /// The numeric pairs given to each field match the V1 length checks for organization name
        /// (1-35), EID (1-15), make and model (0-25), mfg date (0-4), equipment type (0-15) and
        /// qualification (0-10). Description's field uses 1-25 and the in-service date uses 0-10.
        /// The qualifications group alone uses MAX_LENGTH and sets its repeating flag.
        /// </summary>
        public CBarcodeEquipmentV2()
            : base(BarcodeFactory.BarcodeType.Equipment)
        {
            this.AddGroup(new CBarcodeGroup("Organization Name", FLDNAME_ORGNAME, 1, 35, false, new CBarcodeField("Organization Name", FLDNAME_ORGNAME, String.Empty, BarcodeValueType.Alpha, 1, 35, true, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup("Equipment ID", FLDNAME_EQUIPMENTID, 1, 15, false, new CBarcodeField("Equipment ID", FLDNAME_EQUIPMENTID, String.Empty, BarcodeValueType.Alpha, 1, 15, true, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup("Mfg Make", FLDNAME_MAKE, 1, 25, false, new CBarcodeField("Mfg Make", FLDNAME_MAKE, String.Empty, BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup(FLDNAME_MODEL, FLDNAME_MODEL, 1, 25, false, new CBarcodeField(FLDNAME_MODEL, FLDNAME_MODEL, String.Empty, BarcodeValueType.Alpha, 0, 25, false, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION, 1, 25, false, new CBarcodeField(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION, String.Empty, BarcodeValueType.Alpha, 1, 25, true, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup("Mfg Date", FLDNAME_MFGDATE, 0, 4, false, new CBarcodeField("Mfg Date", FLDNAME_MFGDATE, string.Empty, BarcodeValueType.Year, 0, 4, false, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup("Equipment Type", FLDNAME_TYPE, 0, 15, false, new CBarcodeField("Equipment Type", FLDNAME_TYPE, String.Empty, BarcodeValueType.Alpha, 0, 15, false, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup("In Service Date", FLDNAME_INSERVICE, 0, 10, false, new CBarcodeField("In Service Date", FLDNAME_INSERVICE, string.Empty, BarcodeValueType.YearDateTimeString, 0, 10, false, false, new string[0], true)));
            this.AddGroup(new CBarcodeGroup(FLDNAME_QUALS, FLDNAME_QUALS, 0, MAX_LENGTH, true, new CBarcodeField(FLDNAME_QUALS, FLDNAME_QUALS, String.Empty, BarcodeValueType.Alpha, 0, 10, false, true, new string[0], true)));
        }

        #region IBarcodeOrganization Members

        /// <summary>
        /// This class keeps no field state of its own. Each property passes the same constant as
        /// both group name and field name to the base store.
        /// </summary>
        public string ORGName { get { return this.GetFieldValue(FLDNAME_ORGNAME, FLDNAME_ORGNAME); } set { this.SetFieldValue(FLDNAME_ORGNAME, FLDNAME_ORGNAME, value); } }

        #endregion

        #region IEquipmentBarcode Members

        public string EID { get { return this.GetFieldValue(FLDNAME_EQUIPMENTID, FLDNAME_EQUIPMENTID); } set { this.SetFieldValue(FLDNAME_EQUIPMENTID, FLDNAME_EQUIPMENTID, value); } }

        public string MfgMake { get { return this.GetFieldValue(FLDNAME_MAKE, FLDNAME_MAKE); } set { this.SetFieldValue(FLDNAME_MAKE, FLDNAME_MAKE, value); } }

        public string Model { get { return this.GetFieldValue(FLDNAME_MODEL, FLDNAME_MODEL); } set { this.SetFieldValue(FLDNAME_MODEL, FLDNAME_MODEL, value); } }

        public string Description { get { return this.GetFieldValue(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION); } set { this.SetFieldValue(FLDNAME_DESCRIPTION, FLDNAME_DESCRIPTION, value); } }

        public string MfgDate { get { return this.GetFieldValue(FLDNAME_MFGDATE, FLDNAME_MFGDATE); } set { this.SetFieldValue(FLDNAME_MFGDATE, FLDNAME_MFGDATE, value); } }

        /// <summary>
        /// Same rules as ParsedMfgDate in the V1 class: a non-numeric, empty or overflowing year
        /// gives null.
        /// </summary>
        public int? ParsedMfgDate
        {
            get
            {
                string sYr = MfgDate;
                if (!String.IsNullOrEmpty(MfgDate))
                {
                    try
                    {
                        return int.Parse(sYr);
                    }
                    catch (FormatException e) { }
                    catch (OverflowException e) { }
                }
                return null;
            }
        }

        public string EquipmentType { get { return this.GetFieldValue(FLDNAME_TYPE, FLDNAME_TYPE); } set { this.SetFieldValue(FLDNAME_TYPE, FLDNAME_TYPE, value); } }

        public string DateInService { get { return this.GetFieldValue(FLDNAME_INSERVICE, FLDNAME_INSERVICE); } set { this.SetFieldValue(FLDNAME_INSERVICE, FLDNAME_INSERVICE, value); } }

        /// <summary>
        /// DateInService is read once into a local. An 8-character value is read as yyyyMMdd; any
        /// other value goes through DateTime.Parse. Failure or empty input gives DateTime.MinValue.
        /// </summary>
        public DateTime ParsedDateInService
        {
            get
            {
                DateTime parsedDate = DateTime.MinValue;
                string d = this.DateInService;
                if (!string.IsNullOrEmpty(d))
                {
                    try
                    {
                        if (d.Length == 8)
                            parsedDate = DateTime.ParseExact(d, "yyyyMMdd", CultureInfo.InvariantCulture);
                        else
                            parsedDate = DateTime.Parse(d);
                    }
                    catch
                    {
                        ;
                    }
                }
                return parsedDate;
            }
        }

        #endregion

        #region IEquipmentBarcode Members

        public List<string> Quals { get { return this.GetFieldRecords(FLDNAME_QUALS, FLDNAME_QUALS); } 
            set 
            {
                StringBuilder sb = new StringBuilder();
                foreach (String s in value)
                {
                    if (sb.Length > 0)
                        sb.Append('\u001E');
                    sb.Append(s);
                }

                this.SetFieldValue(FLDNAME_QUALS, FLDNAME_QUALS, sb.ToString()); 
            } }

        #endregion

        /// <summary>
        /// Each constant serves as both the group key and the field key for one value.
        /// </summary>
        public const string FLDNAME_ORGNAME = "OrganizationName";
        public const string FLDNAME_EQUIPMENTID = "EquipmentID";
        public const string FLDNAME_MAKE = "MfgMake";
        public const string FLDNAME_MODEL = "Model";
        public const string FLDNAME_DESCRIPTION = "Description";
        public const string FLDNAME_MFGDATE = "MfgDate";
        public const string FLDNAME_TYPE = "EquipmentType";
        public const string FLDNAME_INSERVICE = "InServiceDate";
        public const string FLDNAME_QUALS = "Qualifications";

        #region Elledor.App.Common.Validate.Interfaces.ISalID Members

        public override string BarcodeIdentity()
        {
            return string.Format("Equipment: {0}.{1}.{2}.{3}\t ID: {4}", this.ORGCountry, this.ORGState, this.ORGType, this.ORGID, this.EID);
        }

        /// <summary>
        /// Unlike the V1 class, the description is passed as is, without the EID appended.
        /// </summary>
        public Elledor.App.Common.Validate.Proxy.SalIdentity SalID
        {
            get
            {
                return new Elledor.App.Common.Validate.Proxy.SalIdentityEquipment(ORGCountry, ORGState, ORGType, ORGID, EID, this.Description, int.MinValue);
            }
        }

        #endregion
    }
}
