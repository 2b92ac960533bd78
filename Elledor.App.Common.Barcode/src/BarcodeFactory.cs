using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// Picks the label class from the leading bytes of the scanned text, then lets that class check
    /// and parse the data.
    /// </summary>
    public static class BarcodeFactory
    {
        /// <summary>
        /// Separator byte looked for in the first 17 characters to detect a v1 label.
        /// </summary>
        private const byte V1SEPARATOR = 240;

        /// <summary>
        /// Create a CBarcodeBase implementation from this barcodeData.
        /// This factory will determine whether or not the barcodeData meets
        /// the requirements of any of these formats and is equivalent in outcome
        /// to prior version of barcode that merely returned a null value
        /// if what was passed was not a Barcode.
        /// </summary>
        /// <param name="barcodeData"></param>
        /// <returns></returns>
        public static BarcodeResult CreateBarcodeFromData(string barcodeData)
        {

            BarcodeType type = BarcodeType.Unknown;
            int version = -1;
            ICBarcodeBase result = null;
            bool isRecognized = false;
            bool isError = false;
            IList<string> validationErrors = null;

            if (barcodeData.Length == 0)
                return new BarcodeResult();

            /* If the first character is the Assignment type value OR
             * the first 17 characters of the string contain the EMBARC separator
             * value, then we will interrogate this for v1 support 
             * 
             * Note: removing this contains check will cause all old FDIC2007
             * barcodes to now not work.
             */
            
            if ((byte)barcodeData[0] == (byte)BarcodeType.Assignment || barcodeData.IndexOf(((char)V1SEPARATOR), 0, Math.Min(17, barcodeData.Length)) >= 0)
            {
                // Only the first character is cast to an enum byte value here, so a v1 label whose
                // first character is not a defined BarcodeType leaves version at -1 and falls
                // through to the FDIC2007 attempt below.
                if (Enum.IsDefined(typeof(BarcodeType), (byte)barcodeData[0]))
                {
                    version = 1;
                    type = (BarcodeType)barcodeData[0];
                }
            }
            else if (barcodeData.StartsWith("ELLEDOR"))
            {
                // The type byte follows the 7-character "ELLEDOR" prefix, at index 7.
                if (barcodeData.Length > 7 && Enum.IsDefined(typeof(BarcodeType), (byte)barcodeData[7]))
                {
                    version = 2;
                    type = (BarcodeType)barcodeData[7];
                }
            }

            if (version > 0)
            {
                switch ( type )
                {
                    case BarcodeType.Assignment:
                        if ( version == 1 )
                            result = new CBarcodeAssignment();
                        else
                            result = new CBarcodeAssignmentV2();
                        break;
                    case BarcodeType.Equipment:
                        if (version == 1)
                            result = new CBarcodeEquipment();
                        else
                            result = new CBarcodeEquipmentV2();
                        break;
                    case BarcodeType.Medical:
                        if (version == 1)
                            result = new CBarcodeMedical();
                        else
                            result = new CBarcodeMedicalV2();
                        break;
                    case BarcodeType.Patient:
                        // Patient has a single class, so v1 and v2 labels of this type both build
                        // CBarcodePatient.
                        result = new CBarcodePatient();
                        break;
                    case BarcodeType.Personnel:
                        if (version == 1)
                            result = new CBarcodePerson();
                        else
                            result = new CBarcodePersonV2();
                        break;

                }
                // result stays null only when the type byte is Unknown or FDIC2007, which have no
                // case in the switch; the result then carries that type, isRecognized false and no
                // errors.
                if (result != null)
                {
                    if (!result.Handles(barcodeData, out  validationErrors, out isRecognized))
                    {
                        // Handles returned false but produced no detail, so the data matched none
                        // of this type's rules; that case alone is flagged as an error, while
                        // detailed failures are left to IsValid.
                        if (validationErrors.Count < 1) // not valid but no detail error means we aren't even an EMBARC for this ELLEDOR version
                            isError = true;
                    }
                }
            }
            else
            {
                //try FDIC2007
                CBarcodeFDIC2007 fdicBarcode = new CBarcodeFDIC2007();
                // When FDIC2007 does not handle the data, type stays Unknown and result stays
                // null, but any validation errors it produced are still returned.
                if (fdicBarcode.Handles(barcodeData, out validationErrors, out isRecognized))
                {
                    type = BarcodeType.FDIC2007;
                    result = fdicBarcode;
                }
            }

            // The list is copied to an array so the result does not share the list returned by
            // Handles.
            string[] validationErrorArray=null;
            if (validationErrors != null)
            {
                validationErrorArray = new string[validationErrors.Count];
                validationErrors.CopyTo(validationErrorArray, 0);
            }
            else
                validationErrorArray = null;

            // A null array here becomes an empty array in the BarcodeResult constructor, so
            // ValidationErrors is never null.
            return new BarcodeResult(result,type,isRecognized, isError, validationErrorArray);
        }

        public enum BarcodeType : byte
        {
            Unknown = 0x00,
            FDIC2007 = 0x01,
            Patient =  0x50,
            Personnel = 0xF1,
            Equipment = 0xF2,
            Assignment = 0xF3,
            Medical = 0xF4,
        };

        public class BarcodeResult
        {
            private ICBarcodeBase _barcodeObject;
            private object[] _validationErrors;
            private bool _isRecognized;
            private bool _isError;
            private BarcodeType _type;

            internal BarcodeResult()
                :this(null,0,false,false)
            {}

            
            internal BarcodeResult(ICBarcodeBase barcodeObj, BarcodeType type, bool isRecognized, bool isError, params object[] validationErrors)
            {
                this._barcodeObject = barcodeObj;
                this._type = type;
                this._isRecognized = isRecognized;
                this._isError = isError;
                this._validationErrors = validationErrors == null ? new object[0] : validationErrors;
            }

         
            public BarcodeType BarcodeType
            {
                get { return _type; }
            }

            public bool IsValid
            {
                // Valid needs all three: recognised, not flagged as an error, and an empty error
                // list.
                get { return (!this._isError && this._isRecognized && _validationErrors.Length < 1); }
            }

            public bool IsRecognized {  get { return _isRecognized; } }

            public object[] ValidationErrors
            {
                get { return _validationErrors; }
            }

            public ICBarcodeBase BarcodeObject
            {
                get { return this._barcodeObject; }
            }
        }
    }
}
