/*
 * Builds the patient badge tag fields from the Fields enum. One FieldDefinition with the value 255
 * is made per enum name, and the list is loaded under "Patient". After loading, each field's
 * ToFieldName is set to its enum name with every underscore replaced by a space. The enum is the
 * single source of the field list, so the field set and display names follow its members exactly.
 */
namespace Elledor.Common.BadgePrinting
{
    using System;
    using System.Collections.Generic;
    using Mapping;

    public class IncidentPTag : CMappedFields
    {
        /// <summary>
        /// Declaration order sets the implicit values from 0 upward, and Enum.GetNames returns the
        /// names in that order, so the definitions list follows this listing starting with
        /// Print_Count.
        /// </summary>
        public enum Fields
        {
            Print_Count, 

            Incident_Name, 
            Issue_Date, 
            ID, 
            Class, 
            First_Name, 
            Middle_Initial, 
            Last_Name, 
            Name_First_Last, 
            Name_First_Mi, 
            /// <summary>
            /// Replace changes every underscore, so Name_First_Mi_Last becomes Name First Mi Last.
            /// </summary>
            Name_First_Mi_Last, 
            Name_Last_First, 
            Name_Last_First_Mi, 

            Photo, 
            Signature_Photo, 

            Triage_Code, 
            Triage_Level, 
            EMS_Agency, 
            EMS_Unit, 
            Assignment, 
            Origin, 
            Destination, 

            Address_1, 
            Address_2, 
            City, 
            State, 
            State_Code, 
            Zip, 
            Country, 
            Country_Code, 
            Phone, 
            Fax, 
            Mobile, 
            Email, 

            Gender, 
            Gender_Code, 
            DOB, 
            SSN, 
            Mothers_Maiden_Name, 

            Allergies_1, 
            Allergies_2, 
            Blood_Type, 
            BP_Normal, 
            Emergency_Contact_1, 
            Emergency_Phone_1, 
            Insurance_Carrier, 
            Insurance_Policy, 
            Medications_1, 
            Medications_2, 
            Organ_Donor, 
            Physician_Name, 
            Physician_Phone, 
            Pulse_Resting, 
            Religion, 

            Height, 
            Weight, 
            Hair, 
            Hair_Code, 
            Eyes, 
            Eyes_Code, 

            Emergency_Contact_2, 
            Emergency_Phone_2, 
            Medical_History_Short, 
            Number_Of_Quals, 

            Patient_Barcode, 
            Medical_Barcode, 
            Complaint, 

            Drivers_License_Number, 
            Drivers_License_Expiration, 
            Drivers_License_State, 

            Organization_ID, 
            Organization_Type_Code, 
            Organization_Name, 
            Organization_Country, 
            Organization_State, 
            Organization_Type, 
            Organization_State_Code, 
            Organization_Country_Code, 

            Special_Need, 
        }

        public IncidentPTag()
        {
            var definitions = new List<FieldDefinition>();
            var names = Enum.GetNames(typeof(Fields));

            String s;
            foreach (var _ in names)
            {
                s = _;
                // Every field gets the same 255 argument; no member of this enum is given a
                // different value.
                definitions.Add(new FieldDefinition(s, 255));
            }
            LoadFields(definitions, "Patient");

            // This loop runs only after LoadFields, since each name is used as a key into
            // _Mapping.Fields. For example, Drivers_License_Expiration becomes Drivers License
            // Expiration, while a name without underscores would keep its key unchanged.
            foreach (var _ in names)
            {
                s = _;
                _Mapping.Fields[s].ToFieldName = s.Replace('_', ' ');
            }
        }
    }
}
