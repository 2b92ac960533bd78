/*
 * Defines the responder badge fields mapped under the name "Responders", building one definition
 * per Fields enum member. It then gives each field a target name with spaces in place of
 * underscores. The constructor loads the definitions into the base mapping first and only then
 * renames them, because the renaming looks each field up in _Mapping.Fields.
 */
using System;
using System.Collections.Generic;
using Elledor.Common.Mapping;


namespace Elledor.Common.BadgePrinting
{
    public class IncidentRTag : Elledor.Common.Mapping.CMappedFields
    {
        /// <summary>
        /// Adding or removing a member here changes the mapped fields directly, since the
        /// constructor reads the names back with Enum.GetNames, so no separate list needs editing.
        /// </summary>
        public enum Fields
        {
            Incident_Name,
            Issue_Date,
            Expiration,
            Identity_Barcode,
            Issue_Day,
            Issue_Year,
            Issue_Month,
            Issue_Month_Short,
            Issue_Month_Long,
            Expire_Day,
            Expire_Year,
            Expire_Month,
            Expire_Month_Short,
            Expire_Month_Long,
            Location,
            Role,
            Level,
            Print_Count,
            PID,
            First_Name,
            Last_Name,
            Middle_Initial,
            Name_First_Last,
            Name_First_Middle,
            Name_First_Mi_Last,
            Name_Last_First,
            Name_Last_First_Mi,
            Address_1,
            Address_2,
            City,
            State,
            State_Code,
            Country,
            Country_Code,
            Zip,
            Status,
            Status_Code,
            Number_Of_Qualifications,
            Qualification_Display,
            Personnel_Barcode,
            Personnel_Barcode_Small,
            Photo,
            Signature_Photo,
            EMS_Number,
            Organization_ID,
            Organization_Name,
            Organization_Address_1,
            Organization_Address_2,
            Organization_City,
            Organization_State,
            Organization_State_Code,
            Organization_Country,
            Organization_Country_Code,
            Organization_Zip,
            Organization_Type,
            Organization_Type_Code,
            Organization_Phone_1,
            Organization_Phone_2,
            Organization_Fax,
            Organization_URL,
            Organization_Photo,
            Rank,
            Rank_Abbreviation,
            DOH,
            Phone,
            Fax,
            Mobile,
            Email,
            DOB,
            Gender,
            Gender_Code,
            Height,
            Weight,
            Hair,
            Hair_Code,
            Eyes,
            Eyes_Code,
            Blood_Type,
            BP_Norm,
            Allergies_1,
            Allergies_2,      
            Emergency_Contact_1,
            Emergency_Contact_2,
            Emergency_Phone_1,
            Emergency_Phone_2,
            Insurance_Carrier,
            Insurance_Policy,
            Medications_1,
            Medications_2,
            Organ_Donor,
            Physician_Name,
            Physician_Phone,
            Resting_Pulse,
            Religion,
            Medical_History_Short,
            Medical_Barcode
        }

        public IncidentRTag() :
            base()
        {
            List<FieldDefinition> fd = new List<FieldDefinition>();
            // GetNames returns the names in the order of their underlying values, which here is
            // declaration order, so the definitions run from Incident_Name to Medical_Barcode.
            string[] names = System.Enum.GetNames(typeof(Fields));

            string name;
            foreach (string s in names)
            {
                name = s;
                fd.Add(new FieldDefinition(name, 255));
            }
            // This call must come before the second loop, which indexes each name in
            // _Mapping.Fields and so relies on LoadFields having registered it.
            LoadFields(fd, "Responders");
            foreach (string s in names)
            {
                name = s;
                // Only ToFieldName is changed, and only underscores are affected:
                // Name_First_Mi_Last gets the target "Name First Mi Last" while the definition
                // keeps its own name.
                _Mapping.Fields[name].ToFieldName = name.Replace('_', ' ');
            }
        }
    }
}
