using System;
using System.Collections.Generic;
using System.Linq;
using Elledor.App.Common.Validate.Interfaces;

namespace Elledor.App.Common.Barcode
{
    /// <summary>
    /// Raw scanner payload given both as a string and as bytes, since the separator values above
    /// 0x7F do not survive a 7-bit text decoding.
    /// </summary>
    public interface IRawBarcode
    {
        string BarcodeData      { get; }
        byte[] BarcodeDataBytes { get; }
    }

    public interface IBarcodeOrganization
    {
        string ORGCountry { get; }
        string ORGState { get; }
        string ORGType { get; }
        string ORGID { get; }
    }

    /// <summary>
    /// Expiry is a non-nullable DateTime, so a barcode without an expiry must supply some default
    /// value.
    /// </summary>
    public interface IPassportBarcode : IRawBarcode, ISalID
    {
        DateTime BCExpires { get; }
    }

    /// <summary>
    /// Adds issuer name and qualifications to organization and passport data; Quals is a mutable
    /// list shared with the caller.
    /// </summary>
    public interface IResourceBarcode : IBarcodeOrganization, IPassportBarcode
    {
        string ORGName { get; }
        List<string> Quals { get; }
    }


    #region Personnel

    //==============================================================

    public interface IPersonnelBarcode : IResourceBarcode
    {
        /// <summary>
        /// Non-nullable, unlike ParsedMfgDate, so a missing date must be shown as a sentinel value.
        /// </summary>
        DateTime ParsedDOB { get; }
        string FirstName { get; }
        string LastName { get; }
        string PID { get; }
        string Rank { get; }
    }

    #endregion

    //==============================================================

    #region Equipment (Personal Character, Medical, and Assignment)

    public interface IEquipmentBarcode : IResourceBarcode
    {
        #region Consignor

        // Consignor Equipment serial number. It could be a combination of the NSN Serial #/part #.
        string EID { get; }

        // Equipment type - Identifies the Equipment Type. Values are I, E, M, T, V, D, C and F
        string EquipmentType { get; }

        #endregion

        #region Equipment

        // Described as a combination of model and make in Org manifest 
        string Model { get; }

        // Description of the piece of equipment - NSN
        string Description { get; }

        string MfgMake { get; }
        string MfgDate { get; }

        /// <summary>
        /// Nullable so a manufacture date that is missing or unparseable can be told apart from a
        /// real value.
        /// </summary>
        int? ParsedMfgDate { get; }
        DateTime ParsedDateInService { get; }

        #endregion
    }

    #endregion

    //========================================================================================

    #region Assignment

    /// <summary>
    /// Defines the contents of an incoming Assignment barcode.
    /// </summary>
    public interface IAssignmentBarcode : IBarcodeOrganization, IPassportBarcode
    {
        /// <summary>
        /// Assignment barcodes do not inherit IResourceBarcode, so they carry no ORGName or Quals.
        /// </summary>
        string Assignment { get; }
    }

    #endregion

    //========================================================================================

    #region Medical Character

    public interface IMedicalBarcode : IBarcodeOrganization, IPassportBarcode
    {
        string EmergencyContact { get; }
        string EmergencyContactPhone { get; }
        string BloodPressure { get; }
        string OrganDonor { get; }
        string PolicyNumber { get; }
        string InsuranceCarrier { get; }
        string PhysicianName { get; }
        string PhysicianPhone { get; }
        string PulseResting { get; }
        string BloodType { get; }        // the string value taken directly from the barcode
        string Gender { get; }
        string Religion { get; }        // this is the field that we assume to contain the Religion argument
        /// <summary>
        /// Multi-valued fields are exposed as lists; an empty list means no entries.
        /// </summary>
        List<string> Allergy { get; }
        List<string> Medication { get; }
        string PID { get; }         // labeled Identity Field in doctrine
    }

    #endregion

    //========================================================================================

    #region Patient

    public interface IPatientBarcode : IPassportBarcode
    {
        string IdentityCode { get; }        // PID location at position 8-51
        string ParentIdentityCode { get; }        // Parent PID location at position 8-51
        string FirstName { get; }      // w/Last Name must be less than 16 characters
        string LastName { get; }      // w/First Name must be less than 16 characters
        DateTime BirthDate { get; }      // Birthdate
        /// <summary>
        /// Gender and GenderCode are both exposed, so one may hold a description and the other the
        /// raw code.
        /// </summary>
        string Gender { get; }      // SORS Gender codes: Male (M), Female (F), unknown (U)
        string GenderCode { get; }      // SORS Gender codes: Male (M), Female (F), unknown (U)

        string AddressLine { get; }      // Home Address line
        string AddressCity { get; }      // Home address city
        string StateTerritoryCode { get; }      // Home address situs
        string PostalCode { get; }      // Home postal code such as 5-digit Zip Code
        string Class { get; }      // designated creator for the barcode (caregiver's barcode valid)
        /// <summary>
        /// Stored in UTC, so convert it before showing local time.
        /// </summary>
        DateTime TriageUniversalTime { get; }      // TIME(10) Time of triage – included on additional field appended to patient barcode tag. This time will be recorded in UTC
        string TriagePriority { get; }      // PRIORITY(1) Alpha character I, D, M, E (20), T (40), C (60) representing Immediate, Delayed, Minor, Expectant, Transferred, or Cancelled   
        string TriagePriorityCode { get; }      // PRIORITY(1) Alpha character I, D, M, E (20), T (40), C (60) representing Immediate, Delayed, Minor, Expectant, Transferred, or Cancelled   
        /// <summary>
        /// Split from a "::" delimited field into separate entries.
        /// </summary>
        List<string> SpecialNeeds { get; }      // data1::data2::data3::data4::dataN
    }

    #endregion
}
