/*
 * Builds a mapping with one entry for each member of Fields, each with a length of 255. It then
 * sets each entry's target name to the member name with underscores turned into dots.
 */
using System;
using System.Collections.Generic;
using Elledor.Common.Mapping;
namespace Elledor.Common.BadgePrinting
{
	public class PersonEncodingFields : CMappedFields
    {
        public enum Fields
        {
            IdentityCode,
            FirstName,
            LastName,
            MiddleName,
            Organization_Name,
            Barcode,
            MedicalBarcode
        }

        public PersonEncodingFields() : base()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            // Adding a member to Fields adds a mapped field with no further change here.
            string[] f = Enum.GetNames(typeof(Fields));

            foreach (string fieldName in f) fields.Add(new FieldDefinition(fieldName, 255));
            LoadFields(fields, "Responders");
            // Organization_Name maps to "Organization.Name", while names without an underscore map
            // to themselves. The lookup uses the names just passed to LoadFields, so this loop
            // must follow that call.
            foreach (string fieldName in f) _Mapping.Fields[fieldName].ToFieldName = fieldName.Replace('_', '.');
        }
    }
}
