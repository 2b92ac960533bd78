/*
 * Turns field definitions into name lists and defines a field mapping for incident tag data whose
 * field set comes straight from an enum. The ToFields extension copies each definition's Name into
 * a new list in the same order. IncidentTTag's constructor creates one mapping field per enum
 * name, passes the whole list to the base LoadFields together with "Company", and then sets each
 * field's ToFieldName to its name with underscores turned into spaces. Adding, removing or
 * renaming an enum member therefore changes the mapped fields and their display names with no
 * other edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elledor.App.Common.Validate;
using Elledor.Common.Mapping;

namespace Elledor.Common.BadgePrinting
{
  public static class Extensions
  {
    /// <summary>
    /// Capacity is set to data.Count so the list does not grow while filling; an empty input gives
    /// an empty list, and a null input throws NullReferenceException at data.Count, since extension
    /// methods can be called on a null reference.
    /// </summary>
    public static List<String> ToFields(this List<FieldDefinition> data)
    {
      var ret = new List<String>(data.Count);

      // Order is kept: the output at index i is the Name of the input at index i, duplicates and
      // nulls included.
      foreach (var column in data)
      {
        ret.Add(column.Name);
      }

      return ret;
    }
  }

  public class IncidentTTag : Mapping.CMappedFields
  {
    #region Field Definitions

    /// <summary>
    /// Each member's name becomes a field name, so members stay unique and their underscores turn
    /// into spaces in the mapped names.
    /// </summary>
    public enum Fields
    {
      Barcode,
      Level,
      Role,
      Issue_Date,
      Expiration,
      Name,
      ID,
      Issuer,
      Issuer_Organization_Address_Line_1,
      Issuer_Organization_Address_Line_2,
      Issuer_Organization_Address_Type,
      Issuer_Organization_Address_City,
      Issuer_Organization_Address_Country,
      Issuer_Organization_Address_Country_Code,
      Issuer_Organization_Address_Zip,
      Issuer_Organization_Address_State,
      Issuer_Organization_Address_State_Code,
      Issuer_Organization_Country,
      Issuer_Organization_Country_Code,
      Issuer_Organization_ID,
      Issuer_Organization_Name,
      Issuer_Organization_Note,
      Issuer_Organization_Type,
      Issuer_Organization_Type_Code,
      Issuer_Organization_Phone_Main,
      Issuer_Organization_Phone_Work,
      Issuer_Organization_Fax,
      Issuer_Organization_State,
      Issuer_Organization_State_Code,
      Issuer_Organization_URL,
      Issuer_Organization_Logo,
      Organization_Address_Line_1,
      Organization_Address_Line_2,
      Organization_Address_Type,
      Organization_Address_City,
      Organization_Address_Country,
      Organization_Address_Country_Code,
      Organization_Address_Zip,
      Organization_Address_State,
      Organization_Address_State_Code,
      Organization_Country,
      Organization_Country_Code,
      Organization_ID,
      Organization_Name,
      Organization_Note,
      Organization_Type,
      Organization_Type_Code,
      Organization_Phone_Main,
      Organization_Phone_Work,
      Organization_Phone_Fax,
      Organization_State,
      Organization_State_Code,
      Organization_URL,
      Organization_Logo,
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
      NIMSType,
      NIMSKind,
      Designation,
      SubKind,
      Incident_Name,
      Number_Of_Qualifications,
      Qualification_Display,
      Leader_First_Name,
      Leader_Middle_Initial,
      Leader_Last_Name,
      Leader_Name_Suffix,
      Leader_Name_Title,
      Leader_Name_Last_First_Mi,
      Leader_Name_First_Mi_Last,
      Leader_ID,
      Leader_Rank,
      Leader_Role,
      Leader_Seat_Position,
      Person01_First_Name,
      Person01_Middle_Initial,
      Person01_Last_Name,
      Person01_Name_Title,
      Person01_Name_Last_First_Mi,
      Person01_Name_First_Mi_Last,
      Person01_ID,
      Person01_Rank,
      Person01_Role,
      Person01_Seat_Position,
      Person01_Name_Suffix,
      Person02_First_Name,
      Person02_Middle_Initial,
      Person02_Last_Name,
      Person02_Name_Suffix,
      Person02_Name_Title,
      Person02_Name_Last_First_Mi,
      Person02_Name_First_Mi_Last,
      Person02_ID,
      Person02_Rank,
      Person02_Role,
      Person02_Seat_Position,
      Person03_First_Name,
      Person03_Middle_Initial,
      Person03_Last_Name,
      Person03_Name_Suffix,
      Person03_Name_Title,
      Person03_Name_Last_First_Mi,
      Person03_Name_First_Mi_Last,
      Person03_ID,
      Person03_Rank,
      Person03_Role,
      Person03_Seat_Position,
      Person04_First_Name,
      Person04_Middle_Initial,
      Person04_Last_Name,
      Person04_Name_Suffix,
      Person04_Name_Title,
      Person04_Name_Last_First_Mi,
      Person04_Name_First_Mi_Last,
      Person04_ID,
      Person04_Rank,
      Person04_Role,
      Person04_Seat_Position,
      Person05_First_Name,
      Person05_Middle_Initial,
      Person05_Last_Name,
      Person05_Name_Suffix,
      Person05_Name_Title,
      Person05_Name_Last_First_Mi,
      Person05_Name_First_Mi_Last,
      Person05_ID,
      Person05_Rank,
      Person05_Role,
      Person05_Seat_Position
    };
    #endregion

    public IncidentTTag()
    {
      // build fields from Enum
      var fields = new List<Mapping.FieldDefinition>();
      // Enum.GetNames returns names in order of their values; these members have implicit values
      // counting up from zero, so the field list follows declaration order.
      var names = Enum.GetNames(typeof(IncidentTTag.Fields));
      foreach (var name in names)
      {
        // Every field gets the same second argument, 255.
        fields.Add(new Mapping.FieldDefinition(name, 255));
      }
      // The renaming loop runs only after this call and looks each field up by its exact enum
      // name.
      base.LoadFields(fields, "Company");
      foreach (var name in names)
      {
        _Mapping.Fields[name].ToFieldName = name.Replace('_', ' ');
      }
    }
  }
}
