/*
 * Declares the assignment badge fields as an enum. On construction it turns every enum name into a
 * FieldDefinition and passes the list to LoadFields with the label "Assignment". It then gives
 * each loaded field a display name made by replacing underscores with spaces.
 */
namespace Elledor.Common.BadgePrinting
{
    using System;
    using System.Collections.Generic;
    using Elledor.Common.Mapping;

    public class IncidentATag : CMappedFields
    {
        public enum Fields
        {
            Print_Count, 

            Issue_Date, 
            Expiration, 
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

            Assignment_Barcode, 

            Assignment_Code, 
            Assignment_Name, 

            Organization_ID, 
            Organization_Name, 
            Organization_State, 
            Organization_State_Code, 
            Organization_Country, 
            Organization_Country_Code, 
            Organization_Type, 
            Organization_Type_Code, 
        }

        public IncidentATag()
        {
            var definitions = new List<FieldDefinition>();
            // Enum.GetNames returns the members in declaration order, so adding a member to Fields
            // is enough to add a field.
            var names = Enum.GetNames(typeof(Fields));

            String s;
            foreach (var _ in names)
            {
                s = _;
                definitions.Add(new FieldDefinition(s, 255));
            }
            LoadFields(definitions, "Assignment");

            // This loop runs after LoadFields because it looks up _Mapping.Fields by the same
            // names; for example, Expire_Month_Long gets the display name Expire Month Long.
            foreach (var _ in names)
            {
                s = _;
                _Mapping.Fields[s].ToFieldName = s.Replace('_', ' ');
            }
        }
    }
}
