/*
 * Builds the field list for an equipment record. The nested Fields enum names every field, and the
 * constructor turns each enum member into a FieldDefinition whose name is that member's ToString()
 * text. It then hands the finished list to the inherited LoadFields together with the group name
 * "Equipment". The enum and the list are linked only by those name strings, so a member added to
 * Fields but not to the list is never passed to LoadFields. All of the work happens once, inside
 * the parameterless constructor, so every new instance starts with the same definitions.
 */
using System.Collections.Generic;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Holds no state of its own; everything it sets up goes to the CMappedFields base class
    /// through LoadFields, and beyond the inherited members it adds only the Fields enum and the
    /// constructor.
    /// </summary>
    public class CEquipment : CMappedFields
    {
        #region Enumeration

        /// <summary>
        /// Names of the 90 fields, in the same order the constructor lists them.
        /// Fields.X.ToString() yields exactly "X", which is the name the constructor registers, so
        /// renaming a member renames the mapped field and can break anything that looks it up by
        /// the old text. The members have implicit values 0 to 89, but the constructor passes only
        /// the names, so reordering members changes the list order, not the names.
        /// </summary>
        public enum Fields
        {
            EID,
            MfgMake,
            Model,
            Description,
            MfgDate,
            DateInService,
            EquipmentCode,
            /// <summary>
            /// FDTypeCode through FDName form one block and DeptLogo through DeptURL another.
            /// Several come in pairs, such as FDIDState and FDIDStateCode or DeptCountry and
            /// DeptCountryCode, and each member of a pair is registered as a separate field.
            /// </summary>
            FDTypeCode,
            FDType,
            FDIDState,
            FDIDStateCode,
            FDID,
            FDName,
            DeptLogo,
            DeptAddr1,
            DeptAddr2,
            DeptCity,
            DeptState,
            DeptStateCode,
            DeptZip,
            DeptCountry,
            DeptCountryCode,
            DeptPhone1,
            DeptPhone2,
            DeptFax,
            DeptURL,
            /// <summary>
            /// Qualification data is flattened into ten numbered slots, Qual01 to Qual10, each with
            /// the same six suffixes in the same order: Qualification, Description, Expiration,
            /// Type, GroupLevel, GroupDescription. There is no Qual11, so this layout holds at most
            /// ten. Adding a slot means six new enum members and six matching definitions in the
            /// constructor.
            /// </summary>
            Qual01Qualification,
            Qual01Description,
            Qual01Expiration,
            Qual01Type,
            Qual01GroupLevel,
            Qual01GroupDescription,
            Qual02Qualification,
            Qual02Description,
            Qual02Expiration,
            Qual02Type,
            Qual02GroupLevel,
            Qual02GroupDescription,
            Qual03Qualification,
            Qual03Description,
            Qual03Expiration,
            Qual03Type,
            Qual03GroupLevel,
            Qual03GroupDescription,
            Qual04Qualification,
            Qual04Description,
            Qual04Expiration,
            Qual04Type,
            Qual04GroupLevel,
            Qual04GroupDescription,
            Qual05Qualification,
            Qual05Description,
            Qual05Expiration,
            Qual05Type,
            Qual05GroupLevel,
            Qual05GroupDescription,
            Qual06Qualification,
            Qual06Description,
            Qual06Expiration,
            Qual06Type,
            Qual06GroupLevel,
            Qual06GroupDescription,
            Qual07Qualification,
            Qual07Description,
            Qual07Expiration,
            Qual07Type,
            Qual07GroupLevel,
            Qual07GroupDescription,
            Qual08Qualification,
            Qual08Description,
            Qual08Expiration,
            Qual08Type,
            Qual08GroupLevel,
            Qual08GroupDescription,
            Qual09Qualification,
            Qual09Description,
            Qual09Expiration,
            Qual09Type,
            Qual09GroupLevel,
            Qual09GroupDescription,
            /// <summary>
            /// Last slot; the constructor's list also ends its qualification entries at
            /// Qual10GroupDescription, just before the four trailing fields.
            /// </summary>
            Qual10Qualification,
            Qual10Description,
            Qual10Expiration,
            Qual10Type,
            Qual10GroupLevel,
            Qual10GroupDescription,
            /// <summary>
            /// The four trailing members come after every slot, so they are the last entries passed
            /// to LoadFields. Like the rest, they are plain named fields, and this class computes
            /// no value for them.
            /// </summary>
            NumberOfQuals,
            QualsDisplay,
            QualsBarcode,
            /// <summary>
            /// Final member and final definition; a new field appended after it should also be
            /// appended after its entry in the constructor, so that both orders stay matched.
            /// </summary>
            EquipmentPassBC
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Runs the whole setup: builds the definition list, then loads it. Nothing here depends on
        /// input or prior state, so every instance built this way receives an identical list.
        /// </summary>
        public CEquipment()
        {
            // One FieldDefinition per enum member, in enum order, each taking its name from
            // ToString() and the same second argument, 255. For example, the first entry becomes a
            // definition named "EID" with 255, and the last one is named "EquipmentPassBC" with
            // 255. Because names come from the enum rather than typed strings, a misspelled field
            // name is a compile error, though a member left out of this list goes unnoticed.
            var fieldMappings = new List<FieldDefinition>
                                    {
                                        new FieldDefinition(Fields.EID.ToString(),  255),
                                        new FieldDefinition(Fields.MfgMake.ToString(),  255),
                                        new FieldDefinition(Fields.Model.ToString(),  255),
                                        new FieldDefinition(Fields.Description.ToString(),  255),
                                        new FieldDefinition(Fields.MfgDate.ToString(),  255),
                                        new FieldDefinition(Fields.DateInService.ToString(),  255),
                                        new FieldDefinition(Fields.EquipmentCode.ToString(),  255),
                                        new FieldDefinition(Fields.FDTypeCode.ToString(),  255),
                                        new FieldDefinition(Fields.FDType.ToString(),  255),
                                        new FieldDefinition(Fields.FDIDState.ToString(),  255),
                                        new FieldDefinition(Fields.FDIDStateCode.ToString(),  255),
                                        new FieldDefinition(Fields.FDID.ToString(),  255),
                                        new FieldDefinition(Fields.FDName.ToString(),  255),
                                        new FieldDefinition(Fields.DeptLogo.ToString(), 255),
                                        new FieldDefinition(Fields.DeptAddr1.ToString(),  255),
                                        new FieldDefinition(Fields.DeptAddr2.ToString(),  255),
                                        new FieldDefinition(Fields.DeptCity.ToString(),  255),
                                        new FieldDefinition(Fields.DeptState.ToString(),  255),
                                        new FieldDefinition(Fields.DeptStateCode.ToString(),  255),
                                        new FieldDefinition(Fields.DeptZip.ToString(),  255),
                                        new FieldDefinition(Fields.DeptCountry.ToString(),  255),
                                        new FieldDefinition(Fields.DeptCountryCode.ToString(),  255),
                                        new FieldDefinition(Fields.DeptPhone1.ToString(), 255),
                                        new FieldDefinition(Fields.DeptPhone2.ToString(),  255),
                                        new FieldDefinition(Fields.DeptFax.ToString(),  255),
                                        new FieldDefinition(Fields.DeptURL.ToString(), 255),
                                        new FieldDefinition(Fields.Qual01Qualification.ToString(),  255),
                                        new FieldDefinition(Fields.Qual01Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual01Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual01Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual01GroupLevel.ToString(),  255),
                                        new FieldDefinition(Fields.Qual01GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual02Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual02Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual02Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual02Type.ToString(), 255),
                                        new FieldDefinition(Fields.Qual02GroupLevel.ToString(),  255),
                                        new FieldDefinition(Fields.Qual02GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual03Qualification.ToString(),  255),
                                        new FieldDefinition(Fields.Qual03Description.ToString(), 255),
                                        new FieldDefinition(Fields.Qual03Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual03Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual03GroupLevel.ToString(), 255),
                                        new FieldDefinition(Fields.Qual03GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual04Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual04Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual04Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual04Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual04GroupLevel.ToString(), 255),
                                        new FieldDefinition(Fields.Qual04GroupDescription.ToString(), 255),
                                        new FieldDefinition(Fields.Qual05Qualification.ToString(),  255),
                                        new FieldDefinition(Fields.Qual05Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual05Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual05Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual05GroupLevel.ToString(), 255),
                                        new FieldDefinition(Fields.Qual05GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual06Qualification.ToString(),  255),
                                        new FieldDefinition(Fields.Qual06Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual06Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual06Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual06GroupLevel.ToString(), 255),
                                        new FieldDefinition(Fields.Qual06GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual07Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual07Description.ToString(), 255),
                                        new FieldDefinition(Fields.Qual07Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual07Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual07GroupLevel.ToString(),  255),
                                        new FieldDefinition(Fields.Qual07GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual08Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual08Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual08Expiration.ToString(),  255),
                                        new FieldDefinition(Fields.Qual08Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual08GroupLevel.ToString(), 255),
                                        new FieldDefinition(Fields.Qual08GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual09Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual09Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual09Expiration.ToString(), 255),
                                        new FieldDefinition(Fields.Qual09Type.ToString(), 255),
                                        new FieldDefinition(Fields.Qual09GroupLevel.ToString(),  255),
                                        new FieldDefinition(Fields.Qual09GroupDescription.ToString(),  255),
                                        new FieldDefinition(Fields.Qual10Qualification.ToString(), 255),
                                        new FieldDefinition(Fields.Qual10Description.ToString(),  255),
                                        new FieldDefinition(Fields.Qual10Expiration.ToString(), 255),
                                        new FieldDefinition(Fields.Qual10Type.ToString(),  255),
                                        new FieldDefinition(Fields.Qual10GroupLevel.ToString(),  255),
                                        new FieldDefinition(Fields.Qual10GroupDescription.ToString(), 255),
                                        new FieldDefinition(Fields.NumberOfQuals.ToString(),  255),
                                        new FieldDefinition(Fields.QualsDisplay.ToString(), 255),
                                        new FieldDefinition(Fields.QualsBarcode.ToString(),  255),
                                        new FieldDefinition(Fields.EquipmentPassBC.ToString(), 255),
                                    };

            // Called only after the list is complete, so LoadFields receives all 90 definitions in
            // one call; "Equipment" is a fixed literal second argument, not a member of Fields.
            LoadFields(fieldMappings, "Equipment");
        }
        #endregion
    }
}
