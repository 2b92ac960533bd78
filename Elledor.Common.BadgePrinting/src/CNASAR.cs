/*
 * Defines the member record fields mapped under the name "SELSAVIK" and registers them with the
 * base mapping when an instance is built. The Fields enum supplies each field name through
 * ToString. The constructor turns every member into a FieldDefinition with the same 255 argument
 * and hands the whole list to LoadFields in one call. No state is kept here beyond what LoadFields
 * stores in the base class, so constructing the object is the only step needed before use.
 */
using System.Collections.Generic;
using System.Windows;
using Elledor;
using Elledor.Common;
using Microsoft.Win32;

namespace Elledor.Common.BadgePrinting 
{
    /// <summary>
    /// Maps member record fields under the name "SELSAVIK"; unlike IncidentRTag, fields are listed
    /// one by one and keep their own names as target names.
    /// </summary>
    public class CNASAR : Elledor.Common.Mapping.CMappedFields
    {
        /// <summary>
        /// Each member's name is the field name itself, spelled and cased exactly as written, so
        /// renaming a member renames the mapped field. Mixed styles such as PHOTO_PATH, Specialty_1
        /// and Canine_Color reach the mapping unchanged.
        /// </summary>
        public enum Fields
        {
            RecordNumber,
            CreateDate,
            PrintCount,
            LastPrintDate,
            LastPrintBadge,
            DefaultBadge,
            AutoCounter,
            AutoDuplicateCopy,
            PHOTO_PATH,
            ID,
            PAID_THRU,
            MEMBER_TYPE,
            FIRST_NAME,
            LAST_NAME,
            COMPANY,
            ADDRESS_1,
            ADDRESS_2,
            CITY,
            STATE_PROVINCE,
            ZIP,
            GENDER,
            HEIGHT,
            DOB,
            QUAL_1,
            QUAL_1_ISSUED,
            QUAL_2,
            QUAL_2_ISSUED,
            QUAL_3,
            QUAL_3_ISSUED,
            QUALS_BARCODE,
            COUNTRY,
            QUAL_4,
            QUAL_5,
            QUAL_6,
            QUAL_4_ISSUED,
            QUAL_5_ISSUED,
            QUAL_6_ISSUED,
            Specialty_1,
            Specialty_2,
            Specialty_3,
            Specialty_4,
            Specialty_5,
            Specialty_6,
            Canine_Color,
            Canine_Breed,
            Canine_Handler
        };

        /// <summary>
        /// The definitions are written out by hand rather than taken from the enum, so a member
        /// added to Fields is not mapped until a matching line is added here. As written, all 46
        /// members appear exactly once.
        /// </summary>
        public CNASAR() : base()
        {
            // The list is handed whole to LoadFields, so its order, not the enum order, is the
            // order in which the definitions arrive.
            List<Elledor.Common.Mapping.FieldDefinition> fd = new List<Elledor.Common.Mapping.FieldDefinition>();
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.RecordNumber.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.CreateDate.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.PrintCount.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.LastPrintDate.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.LastPrintBadge.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.DefaultBadge.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.AutoCounter.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.AutoDuplicateCopy.ToString(), 255));
            // From here the order departs from the enum: ID follows the first eight entries, and
            // PHOTO_PATH, declared ninth in the enum, is added after DOB.
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.ID.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.PAID_THRU.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.MEMBER_TYPE.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.FIRST_NAME.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.LAST_NAME.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.GENDER.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.HEIGHT.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.DOB.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.PHOTO_PATH.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.COMPANY.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.ADDRESS_1.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.ADDRESS_2.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.CITY.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.STATE_PROVINCE.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.ZIP.ToString(), 255));
            // COUNTRY is declared after QUALS_BARCODE in the enum but is placed here with the
            // other address fields.
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.COUNTRY.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_1.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_1_ISSUED.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_2.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_2_ISSUED.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_3.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_3_ISSUED.ToString(), 255));
            // QUAL_4 to QUAL_6 are declared before their issued fields in the enum, but here each
            // qualification is followed directly by its issued entry, as with 1 to 3.
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_4.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_4_ISSUED.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_5.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_5_ISSUED.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_6.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUAL_6_ISSUED.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.QUALS_BARCODE.ToString(), 255));

            // The six specialty entries keep the enum's numbering and casing, so their field names
            // are Specialty_1 through Specialty_6.
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_1.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_2.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_3.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_4.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_5.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Specialty_6.ToString(), 255));

            // The canine entries close the list, matching their place at the end of the enum.
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Canine_Color.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Canine_Breed.ToString(), 255));
            fd.Add(new Elledor.Common.Mapping.FieldDefinition(Fields.Canine_Handler.ToString(), 255));

            // Registers the collected definitions with the base class's LoadFields under
            // "SELSAVIK". The list must be complete before this call, since no field is added
            // afterwards.
            LoadFields(fd, "SELSAVIK");
        }
    }
}
