/*
 * Declares the fixed set of personnel field names that a badge layout can map to, and registers
 * all of them with the CMappedFields base each time a CPersonnel is constructed. The Fields enum
 * is the single source of those names. The constructor turns each member into its identifier text
 * with ToString, wraps it in a FieldDefinition with the value 255, and appends it to a local list
 * in the enum's declaration order. Only after all 332 definitions are in that list is it passed,
 * with the label "Personnel", to the inherited LoadFields, so the base receives the complete set
 * in one call. The class declares no fields of its own; everything it builds is handed to the
 * base.
 */
using System.Collections.Generic;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// All possible personnel fields available for mapping onto a badge.
    /// Each of these fields may be up to 255 characters in length.
    /// </summary>
    public class CPersonnel : CMappedFields
    {
        /// <summary>
        /// The 332 members fall into 92 single fields followed by 30 qualification slots of eight
        /// members each. Members carry implicit int values from 0 upward in declaration order, so
        /// PID is 0, EMSNum is 1, DOB is 7 and QualsDisplay is 91. Inserting or removing a member
        /// anywhere but the end shifts the value of every member after it. Reordering members never
        /// changes their names, and the names are what the constructor registers as field names.
        /// </summary>
        public enum Fields { PID, EMSNum, LastName, FirstName, MiddleInitial, Rank, RankAbbreviation, DOB, DOH, DriversLicense,
            /// <summary>
            /// StateCode comes before State on this line, while DLState/DLStateCode, Hair/HairCode,
            /// Eyes/EyesCode and Country/CountryCode put the name before its code. The constructor
            /// repeats this exact order, with StateCode at value 22 and State at 23, so keep both
            /// places in step if either is rearranged.
            /// </summary>
            DLExpires, DLState, DLStateCode, Hair, HairCode, Eyes, EyesCode, Height, Weight, Addr1, Addr2, City, StateCode, State,
            /// <summary>
            /// Photo and Signature sit among the ordinary members and later receive the same 255
            /// value as every other field; this class gives them no separate treatment or type.
            /// </summary>
            Zip, Country, CountryCode, Phone, Fax, Mobile, Email, Photo, Status, StatusCode, Signature,
            /// <summary>
            /// The contact members interleave as ERContact1, ERPhone1, ERContact2, ERPhone2,
            /// whereas Allergies1 and Allergies2, and then Medications1 and Medications2 on the
            /// next line, are grouped by kind. Each numbered member is a distinct field, and the
            /// constructor adds them in this same order.
            /// </summary>
            PhysName, PhysPhone, InsCarrier, InsPolicy, ERContact1, ERPhone1, ERContact2, ERPhone2, Allergies1, Allergies2,
            /// <summary>
            /// This line ends at Gender, value 53, which closes the first 54 members; Sex and
            /// Gender are two separate fields, each registered on its own.
            /// </summary>
            Medications1, Medications2, MedHistoryShort, OrganDonor, BPNorm, PulseResting, BloodType, Sex, Gender,
            /// <summary>
            /// Religion is value 54, the FD members run from FDTypeCode at 55 to FDName at 60, and
            /// the Dept group begins with DeptLogo at 61. FDTypeCode precedes FDType, code before
            /// name, while FDIDState precedes FDIDStateCode, name before code; the constructor
            /// mirrors both orders.
            /// </summary>
            Religion, FDTypeCode, FDType, FDIDState, FDIDStateCode, FDID, FDName, DeptLogo, DeptAddr1, DeptAddr2, DeptCity,
            /// <summary>
            /// The Dept group ends with DeptURL at value 73. Like the personal address members, it
            /// holds two phone slots, DeptPhone1 and DeptPhone2, plus a single DeptFax.
            /// </summary>
            DeptState, DeptStateCode, DeptZip, DeptCountry, DeptCountryCode, DeptPhone1, DeptPhone2, DeptFax, DeptURL,
            /// <summary>
            /// The Equip members occupy values 74 (EquipEID) to 80 (EquipCode). EquipMfgDate and
            /// EquipDateInService are plain names with no date type attached in this class.
            /// </summary>
            EquipEID, EquipMfgMake, EquipModel, EquipDescription, EquipMfgDate, EquipDateInService, EquipCode,
            /// <summary>
            /// EquipmentPassBC, PersonnelPassBC and MedicalBC are values 81 to 83, and the five
            /// Name members are 84 to 88. This class neither derives the Name members from
            /// LastName, FirstName or MiddleInitial nor checks them against those members; each is
            /// registered as an independent field name.
            /// </summary>
            EquipmentPassBC, PersonnelPassBC, MedicalBC, NameFirstLast, NameFirstMi, NameFirstMiLast, NameLastFirst, NameLastFirstMi,
            /// <summary>
            /// QualsBarcode, NumberOfQuals and QualsDisplay close the single fields at values 89,
            /// 90 and 91. Nothing in this class ties NumberOfQuals to how many of the 30 slots
            /// below hold data, because every slot is registered regardless.
            /// </summary>
            QualsBarcode, NumberOfQuals, QualsDisplay,
            /// <summary>
            /// Each qualification slot NN from 01 to 30 has the same eight suffixes in the same
            /// order: Qualification, Description, Expiration, IssueDate, Certification, Type,
            /// GroupLevel, GroupDescription. The first member of slot NN has value 92 + 8 × (NN −
            /// 1), so Qual01Qualification is 92. Add 0 to 7 for the suffix position, so
            /// Qual01Expiration is 92 + 2 = 94. The two-digit zero padding keeps every slot prefix
            /// the same length, so the identifiers also sort as text in slot order.
            /// </summary>
            Qual01Qualification, Qual01Description, Qual01Expiration, Qual01IssueDate, Qual01Certification, Qual01Type, Qual01GroupLevel, Qual01GroupDescription,
            /// <summary>
            /// Slot 02 starts at 92 + 8 × 1 = 100, making Qual02Expiration 102 and
            /// Qual02GroupDescription 107.
            /// </summary>
            Qual02Qualification, Qual02Description, Qual02Expiration, Qual02IssueDate, Qual02Certification, Qual02Type, Qual02GroupLevel, Qual02GroupDescription,
            Qual03Qualification, Qual03Description, Qual03Expiration, Qual03IssueDate, Qual03Certification, Qual03Type, Qual03GroupLevel, Qual03GroupDescription,
            Qual04Qualification, Qual04Description, Qual04Expiration, Qual04IssueDate, Qual04Certification, Qual04Type, Qual04GroupLevel, Qual04GroupDescription,
            Qual05Qualification, Qual05Description, Qual05Expiration, Qual05IssueDate, Qual05Certification, Qual05Type, Qual05GroupLevel, Qual05GroupDescription,
            /// <summary>
            /// Slot 06 starts at 92 + 8 × 5 = 132 and ends with Qual06GroupDescription at 139.
            /// </summary>
            Qual06Qualification, Qual06Description, Qual06Expiration, Qual06IssueDate, Qual06Certification, Qual06Type, Qual06GroupLevel, Qual06GroupDescription,
            Qual07Qualification, Qual07Description, Qual07Expiration, Qual07IssueDate, Qual07Certification, Qual07Type, Qual07GroupLevel, Qual07GroupDescription,
            Qual08Qualification, Qual08Description, Qual08Expiration, Qual08IssueDate, Qual08Certification, Qual08Type, Qual08GroupLevel, Qual08GroupDescription,
            Qual09Qualification, Qual09Description, Qual09Expiration, Qual09IssueDate, Qual09Certification, Qual09Type, Qual09GroupLevel, Qual09GroupDescription,
            /// <summary>
            /// Slot 10 starts at 92 + 8 × 9 = 164, so Qual10GroupDescription, the last member on
            /// this line, is 171.
            /// </summary>
            Qual10Qualification, Qual10Description, Qual10Expiration, Qual10IssueDate, Qual10Certification, Qual10Type, Qual10GroupLevel, Qual10GroupDescription,
            Qual11Qualification, Qual11Description, Qual11Expiration, Qual11IssueDate, Qual11Certification, Qual11Type, Qual11GroupLevel, Qual11GroupDescription,
            Qual12Qualification, Qual12Description, Qual12Expiration, Qual12IssueDate, Qual12Certification, Qual12Type, Qual12GroupLevel, Qual12GroupDescription,
            Qual13Qualification, Qual13Description, Qual13Expiration, Qual13IssueDate, Qual13Certification, Qual13Type, Qual13GroupLevel, Qual13GroupDescription,
            Qual14Qualification, Qual14Description, Qual14Expiration, Qual14IssueDate, Qual14Certification, Qual14Type, Qual14GroupLevel, Qual14GroupDescription,
            /// <summary>
            /// Slot 15 starts at 92 + 8 × 14 = 204; its IssueDate member, fourth in the slot, is
            /// 204 + 3 = 207.
            /// </summary>
            Qual15Qualification, Qual15Description, Qual15Expiration, Qual15IssueDate, Qual15Certification, Qual15Type, Qual15GroupLevel, Qual15GroupDescription,
            Qual16Qualification, Qual16Description, Qual16Expiration, Qual16IssueDate, Qual16Certification, Qual16Type, Qual16GroupLevel, Qual16GroupDescription,
            Qual17Qualification, Qual17Description, Qual17Expiration, Qual17IssueDate, Qual17Certification, Qual17Type, Qual17GroupLevel, Qual17GroupDescription,
            Qual18Qualification, Qual18Description, Qual18Expiration, Qual18IssueDate, Qual18Certification, Qual18Type, Qual18GroupLevel, Qual18GroupDescription,
            Qual19Qualification, Qual19Description, Qual19Expiration, Qual19IssueDate, Qual19Certification, Qual19Type, Qual19GroupLevel, Qual19GroupDescription,
            /// <summary>
            /// Slot 20 starts at 92 + 8 × 19 = 244 and ends at 251.
            /// </summary>
            Qual20Qualification, Qual20Description, Qual20Expiration, Qual20IssueDate, Qual20Certification, Qual20Type, Qual20GroupLevel, Qual20GroupDescription,
            Qual21Qualification, Qual21Description, Qual21Expiration, Qual21IssueDate, Qual21Certification, Qual21Type, Qual21GroupLevel, Qual21GroupDescription,
            Qual22Qualification, Qual22Description, Qual22Expiration, Qual22IssueDate, Qual22Certification, Qual22Type, Qual22GroupLevel, Qual22GroupDescription,
            Qual23Qualification, Qual23Description, Qual23Expiration, Qual23IssueDate, Qual23Certification, Qual23Type, Qual23GroupLevel, Qual23GroupDescription,
            Qual24Qualification, Qual24Description, Qual24Expiration, Qual24IssueDate, Qual24Certification, Qual24Type, Qual24GroupLevel, Qual24GroupDescription,
            /// <summary>
            /// Slot 25 starts at 92 + 8 × 24 = 284; Qual25Certification, at suffix position 4, is
            /// 288.
            /// </summary>
            Qual25Qualification, Qual25Description, Qual25Expiration, Qual25IssueDate, Qual25Certification, Qual25Type, Qual25GroupLevel, Qual25GroupDescription,
            Qual26Qualification, Qual26Description, Qual26Expiration, Qual26IssueDate, Qual26Certification, Qual26Type, Qual26GroupLevel, Qual26GroupDescription,
            Qual27Qualification, Qual27Description, Qual27Expiration, Qual27IssueDate, Qual27Certification, Qual27Type, Qual27GroupLevel, Qual27GroupDescription,
            Qual28Qualification, Qual28Description, Qual28Expiration, Qual28IssueDate, Qual28Certification, Qual28Type, Qual28GroupLevel, Qual28GroupDescription,
            Qual29Qualification, Qual29Description, Qual29Expiration, Qual29IssueDate, Qual29Certification, Qual29Type, Qual29GroupLevel, Qual29GroupDescription,
            /// <summary>
            /// Slot 30 starts at 92 + 8 × 29 = 324, and Qual30GroupDescription is 331, the highest
            /// value and the 332nd member. A member appended after it would take 332 without
            /// shifting any existing value; a thirty-first slot would need eight new members here
            /// and eight matching Add calls in the constructor.
            /// </summary>
            Qual30Qualification, Qual30Description, Qual30Expiration, Qual30IssueDate, Qual30Certification, Qual30Type, Qual30GroupLevel, Qual30GroupDescription
        }

        /// <summary>
        /// CPersonnel constructor that simply builds the list of field definitions and calls the base CMappedFields
        /// class to complete the initialization.
        /// </summary>
        public CPersonnel()
        {
            // The list is local and is filled completely before LoadFields runs, so the base only
            // ever receives the finished list. Its final Count is 332, one entry per enum member.
            // Each member is added exactly once, and in the same order as the enum declares it, so
            // every entry's list index equals its member's int value.
            List<FieldDefinition> fieldlist = new List<FieldDefinition>();

            // Each entry takes its name from the member's ToString, which yields the bare
            // identifier, so this call registers the text "PID", not "Fields.PID" and not "0".
            // Renaming a member therefore also changes the registered name string. Every call
            // passes 255 as the second argument; a field that needs a different value must be
            // given its own number in its own call, because nothing else in this class sets it.
            fieldlist.Add( new FieldDefinition( Fields.PID.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EMSNum.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.LastName.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FirstName.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.MiddleInitial.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Rank.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.RankAbbreviation.ToString(), 255 ) );
            // DOB, DOH and later DLExpires are registered exactly like the text fields, with a
            // name and 255; no date type or format is attached to them here.
            fieldlist.Add( new FieldDefinition( Fields.DOB.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DOH.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DriversLicense.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DLExpires.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DLState.ToString(), 255 ) );
            // Index 12, DLStateCode, follows DLState at 11, matching the name-then-code order of
            // the DL members in the enum.
            fieldlist.Add( new FieldDefinition( Fields.DLStateCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Hair.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.HairCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Eyes.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EyesCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Height.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Weight.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Addr1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Addr2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.City.ToString(), 255 ) );
            // StateCode is added before State, indices 22 and 23, to match the enum, whose order
            // on this point differs from the DL, Country and Dept pairs.
            fieldlist.Add( new FieldDefinition( Fields.StateCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.State.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Zip.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Country.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.CountryCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Phone.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Fax.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Mobile.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Email.ToString(), 255 ) );
            // Photo at index 31 and Signature at 34 go through the same call shape as every other
            // field, with no separate kind or size distinct from the text fields.
            fieldlist.Add( new FieldDefinition( Fields.Photo.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Status.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.StatusCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Signature.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.PhysName.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.PhysPhone.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.InsCarrier.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.InsPolicy.ToString(), 255 ) );
            // The emergency contact members are added contact-then-phone for each of the two
            // slots, indices 39 to 42, as the enum declares them.
            fieldlist.Add( new FieldDefinition( Fields.ERContact1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.ERPhone1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.ERContact2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.ERPhone2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Allergies1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Allergies2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Medications1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Medications2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.MedHistoryShort.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.OrganDonor.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.BPNorm.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.PulseResting.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.BloodType.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Sex.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Gender.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Religion.ToString(), 255 ) );
            // FDTypeCode is added before FDType, indices 55 and 56, while FDIDState precedes
            // FDIDStateCode two lines later, at indices 57 and 58; both orders follow the enum.
            fieldlist.Add( new FieldDefinition( Fields.FDTypeCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FDType.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FDIDState.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FDIDStateCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FDID.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.FDName.ToString(), 255 ) );
            // The Dept group begins here at index 61 with DeptLogo and runs through DeptURL at
            // index 73.
            fieldlist.Add( new FieldDefinition( Fields.DeptLogo.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptAddr1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptAddr2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptCity.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptState.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptStateCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptZip.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptCountry.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptCountryCode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptPhone1.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptPhone2.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptFax.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.DeptURL.ToString(), 255 ) );
            // Equip members occupy indices 74 to 80; their dates, EquipMfgDate and
            // EquipDateInService, are registered as plain named fields like the rest.
            fieldlist.Add( new FieldDefinition( Fields.EquipEID.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipMfgMake.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipModel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipMfgDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipDateInService.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.EquipCode.ToString(), 255 ) );
            // The three members ending in BC are indices 81 to 83 and, like every other entry, are
            // registered with 255.
            fieldlist.Add( new FieldDefinition( Fields.EquipmentPassBC.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.PersonnelPassBC.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.MedicalBC.ToString(), 255 ) );
            // The five Name members, indices 84 to 88, are registered as fields of their own; this
            // constructor does not compose them from LastName, FirstName or MiddleInitial.
            fieldlist.Add( new FieldDefinition( Fields.NameFirstLast.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.NameFirstMi.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.NameFirstMiLast.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.NameLastFirst.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.NameLastFirstMi.ToString(), 255 ) );
            // QualsBarcode, NumberOfQuals and QualsDisplay take indices 89 to 91, the last of the
            // single fields before the repeating qualification blocks.
            fieldlist.Add( new FieldDefinition( Fields.QualsBarcode.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.NumberOfQuals.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.QualsDisplay.ToString(), 255 ) );
            // The qualification slots start here at index 92, immediately after QualsDisplay. Each
            // slot is added as a block of eight calls in the enum's suffix order, so slot NN
            // occupies indices 92 + 8 × (NN − 1) through that value plus 7. Adding, removing or
            // reordering a suffix must be done in all 30 blocks here and in all 30 slot groups of
            // the enum to keep the names and their order aligned.
            fieldlist.Add( new FieldDefinition( Fields.Qual01Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01Description.ToString(), 255 ) );
            // Expiration and IssueDate are registered with the same 255 value as the text
            // suffixes; this class attaches no date type or format to them.
            fieldlist.Add( new FieldDefinition( Fields.Qual01Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual01GroupDescription.ToString(), 255 ) );
            // Slot 02 occupies indices 100 to 107: 92 + 8 × (2 − 1) = 100, plus 7 for
            // GroupDescription.
            fieldlist.Add( new FieldDefinition( Fields.Qual02Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual02GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual03GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual04GroupDescription.ToString(), 255 ) );
            // Slot 05 occupies indices 124 to 131, since 92 + 8 × 4 = 124.
            fieldlist.Add( new FieldDefinition( Fields.Qual05Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual05GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual06GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual07GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual08GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual09GroupDescription.ToString(), 255 ) );
            // Slot 10 occupies indices 164 to 171, since 92 + 8 × 9 = 164.
            fieldlist.Add( new FieldDefinition( Fields.Qual10Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual10GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual11GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual12GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual13GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual14GroupDescription.ToString(), 255 ) );
            // Slot 15 occupies indices 204 to 211, since 92 + 8 × 14 = 204.
            fieldlist.Add( new FieldDefinition( Fields.Qual15Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual15GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual16GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual17GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual18GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual19GroupDescription.ToString(), 255 ) );
            // Slot 20 occupies indices 244 to 251, since 92 + 8 × 19 = 244.
            fieldlist.Add( new FieldDefinition( Fields.Qual20Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual20GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual21GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual22GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual23GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual24GroupDescription.ToString(), 255 ) );
            // Slot 25 occupies indices 284 to 291, since 92 + 8 × 24 = 284.
            fieldlist.Add( new FieldDefinition( Fields.Qual25Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual25GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual26GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual27GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual28GroupDescription.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29GroupLevel.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual29GroupDescription.ToString(), 255 ) );
            // Slot 30, the last, occupies indices 324 to 331, since 92 + 8 × 29 = 324.
            fieldlist.Add( new FieldDefinition( Fields.Qual30Qualification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30Description.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30Expiration.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30IssueDate.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30Certification.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30Type.ToString(), 255 ) );
            fieldlist.Add( new FieldDefinition( Fields.Qual30GroupLevel.ToString(), 255 ) );
            // This is the 332nd and final Add, at index 331, matching the last enum value. A
            // member appended to the enum is not registered until it gets its own Add. Placing
            // that Add after this line keeps each entry's list index equal to its member's value.
            fieldlist.Add( new FieldDefinition( Fields.Qual30GroupDescription.ToString(), 255 ) );

            // Initialize the Mapping Fields object.
            LoadFields( fieldlist, "Personnel" );
        }
    }
}
