/*
 * Builds the equipment badge tag fields the same way as the other tags. Each name in Fields
 * becomes a FieldDefinition with the value 255, and the list is loaded under "IncidentEquipment".
 * Each loaded field's ToFieldName is then set to its name with underscores turned into spaces.
 */
namespace Elledor.Common.BadgePrinting
{
    using System;
    using System.Collections.Generic;
    using Elledor.Common.Mapping;

    public class IncidentETag : CMappedFields
    {
        /// <summary>
        /// The member names are the field keys themselves, so renaming one changes both the key
        /// used in _Mapping.Fields and the display name derived from it.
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

            ID, 
            Description, 
            Mfg_Make, 
            Model, 
            Mfg_Date, 
            /// <summary>
            /// Names without underscores, such as DateInService and EquipmentType, keep a display
            /// name identical to their key.
            /// </summary>
            DateInService, 
            EquipmentType, 
            Equipment_Barcode, 
            Qualification_Display, 

            Organization_ID, 
            Organization_Type, 
            Organization_Type_Code, 
            Organization_Name, 
            Organization_Address_1, 
            Organization_Address_2, 
            Organization_City, 
            Organization_State, 
            Organization_State_Code, 
            Organization_Zip, 
            Organization_Country, 
            Organization_Country_Code, 
            Organization_Phone_1, 
            Organization_Phone_2, 
            Organization_Fax, 
            Organization_URL, 
            Organization_Photo, 
        }

        public IncidentETag()
        {
            var definitions = new List<FieldDefinition>();
            var names = Enum.GetNames(typeof(Fields));

            String s;
            foreach (var _ in names)
            {
                s = _;
                definitions.Add(new FieldDefinition(s, 255));
            }
            // LoadFields has to come before the renaming loop, which indexes _Mapping.Fields by
            // each name in the list just loaded.
            LoadFields(definitions, "IncidentEquipment");

            // This second pass depends on LoadFields having created an entry for every name; a
            // missing entry would make the lookup fail. Mfg_Date becomes Mfg Date.
            foreach (var _ in names)
            {
                s = _;
                _Mapping.Fields[s].ToFieldName = s.Replace('_', ' ');
            }
        }
    }
}
