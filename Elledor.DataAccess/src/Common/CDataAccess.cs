/*
 * Converts between numbered enum values, display text and short text codes for resource types,
 * credential sources and log entry types, and defines string constants for names such as Incident,
 * Asset and Identity. Resource types go from an int to a label with DescriptionFromResourceType
 * and back with ResourceTypeFromDescription. Log entry types go to a short code with
 * Enum_LogEntryTypesCode and back with TryParseLogEntryTypeCode or Enum_LogEntryTypesCodeToEnum,
 * which wraps it. Every method is static and keeps no state, so they can be called in any order.
 */
using System;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.Cryptography;

namespace Elledor.DataAccess.Common
{
    /// <summary>
    /// Stateless holder for the conversion helpers. Each lookup is a hand-written switch, so a new
    /// enum member needs a case added in both directions or it falls through to the empty or
    /// default result.
    /// </summary>
    public class Enumerations
    {
        /// <summary>
        /// Members take their implicit values in order: Type_I is 0 through Type_VII at 6, None is
        /// 7, Other is 8 and Type_VIII is 9. The conversion methods work on these ints, so
        /// inserting or reordering members shifts every later value.
        /// </summary>
        public enum Enum_ResourceType
        {
            Type_I,
            Type_II,
            Type_III,
            Type_IV,
            Type_V,
            Type_VI,
            Type_VII,
            None,
            Other,
            /// <summary>
            /// Type_VIII comes after Other rather than after Type_VII, so its value is 9 and not 7.
            /// </summary>
            Type_VIII
        }
        /// <summary>
        /// Maps an int resource type to its label with a space, such as 9 giving "Type VIII". Any
        /// int outside 0 to 9 matches no case and gives the empty string.
        /// </summary>
        public static string DescriptionFromResourceType(int resourceType)
        {
            string sDescription = string.Empty;

            // Each case casts an enum member to int because the parameter is a plain int, not the
            // enum type.
            switch (resourceType)
            {
                case (int)Enum_ResourceType.Type_I:
                    sDescription = "Type I";
                    break;
                case (int)Enum_ResourceType.Type_II:
                    sDescription = "Type II";
                    break;
                case (int)Enum_ResourceType.Type_III:
                    sDescription = "Type III";
                    break;
                case (int)Enum_ResourceType.Type_IV:
                    sDescription = "Type IV";
                    break;
                case (int)Enum_ResourceType.Type_V:
                    sDescription = "Type V";
                    break;
                case (int)Enum_ResourceType.Type_VI:
                    sDescription = "Type VI";
                    break;
                case (int)Enum_ResourceType.Type_VII:
                    sDescription = "Type VII";
                    break;
                case (int)Enum_ResourceType.None:
                    sDescription = "None";
                    break;
                case (int)Enum_ResourceType.Other:
                    sDescription = "Other";
                    break;
                case (int)Enum_ResourceType.Type_VIII:
                    sDescription = "Type VIII";
                    break;
            }

            // Still the empty string when nothing matched, and ResourceTypeFromDescription turns
            // that back into None, not the int that was passed in.
            return sDescription;
        }
        /// <summary>
        /// Inverse of DescriptionFromResourceType, also accepting the member name with an
        /// underscore. "Type IV" and "Type_IV" both give 3, and any text that matches no case gives
        /// None, which is 7.
        /// </summary>
        public static int ResourceTypeFromDescription(string description)
        {
            // Starts at None so that unmatched text, the empty string or null returns None.
            int nResourceType = (int)Enum_ResourceType.None;

            // Matching is exact and case-sensitive, so "type iv" or "Type IV " with a trailing
            // space matches nothing and leaves None. A null string also matches no case and does
            // not throw.
            switch (description)
            {
                case "Type I":
                case "Type_I":
                    nResourceType = (int)Enum_ResourceType.Type_I;
                    break;

                case "Type II":
                case "Type_II":
                    nResourceType = (int)Enum_ResourceType.Type_II;
                    break;

                case "Type III":
                case "Type_III":
                    nResourceType = (int)Enum_ResourceType.Type_III;
                    break;

                case "Type IV":
                case "Type_IV":
                    nResourceType = (int)Enum_ResourceType.Type_IV;
                    break;

                case "Type V":
                case "Type_V":
                    nResourceType = (int)Enum_ResourceType.Type_V;
                    break;

                case "Type VI":
                case "Type_VI":
                    nResourceType = (int)Enum_ResourceType.Type_VI;
                    break;

                case "Type VII":
                case "Type_VII":
                    nResourceType = (int)Enum_ResourceType.Type_VII;
                    break;

                // Listed on its own although the starting value is already None, so "None" returns
                // the same as unmatched text.
                case "None":
                    nResourceType = (int)Enum_ResourceType.None;
                    break;
                case "Other":
                    nResourceType = (int)Enum_ResourceType.Other;
                    break;

                case "Type VIII":
                case "Type_VIII":
                    nResourceType = (int)Enum_ResourceType.Type_VIII;
                    break;
            }
            return nResourceType;
        }

        /// <summary>
        /// Parses a credential source name without regard to case and returns defaultValue when
        /// parsing fails.
        /// </summary>
        public static Enum_CredentialSource parseCredentialSource(string credentialSource,
            Enum_CredentialSource defaultValue)
        {
            // Set before parsing so the fallback is already in place if Enum.Parse throws.
            Enum_CredentialSource result = defaultValue;

            // The empty catch swallows every exception from Enum.Parse, so null, empty or unknown
            // text quietly returns defaultValue instead of reaching the caller.
            try
            {
                // Enum.Parse also accepts numeric text and comma-separated names, so "5" parses to
                // value 5 even when no member has that value, and the default is not used.
                result =
                    (Enum_CredentialSource)Enum.Parse(typeof(Enum_CredentialSource), credentialSource, true);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Maps each log entry type to a short upper-case code, such as Incident_Start to "IS" or
        /// Device_Move_Patient to "DMP". Codes for device and user actions are built from the
        /// actor, the verb and the object.
        /// </summary>
        public static string Enum_LogEntryTypesCode(Enum_LogEntryTypes logEntryType)
        {
            switch (logEntryType)
            {
                case Enum_LogEntryTypes.Add_Log_Entry:
                    return "ALE";
                case Enum_LogEntryTypes.Incident_Start:
                    return "IS";
                case Enum_LogEntryTypes.Incident_Open:
                    return "IO";
                case Enum_LogEntryTypes.Incident_Close:
                    return "IC";
                case Enum_LogEntryTypes.Incident_Ended:
                    return "IE";
                case Enum_LogEntryTypes.Incident_Restarted:
                    return "IR";
                case Enum_LogEntryTypes.Checklist_Item_Added:
                    return "CIA";
                case Enum_LogEntryTypes.Checklist_Item_Removed:
                    return "CIR";
                case Enum_LogEntryTypes.Checklist_Item_Checked:
                    return "CIC";
                case Enum_LogEntryTypes.Checklist_Item_Uncheck:
                    return "CIU";
                case Enum_LogEntryTypes.PAR_Checked:
                    return "PC";
                case Enum_LogEntryTypes.Medical_Viewed:
                    return "MV";
                case Enum_LogEntryTypes.Timer_Expired:
                    return "TE";
                case Enum_LogEntryTypes.Device_Add_Assignment:
                    return "DAA";
                case Enum_LogEntryTypes.Device_Add_Card:
                    return "DAC";
                // Company entries end in T, as in DAT, DMT, UAT, UMT and UET, because C already
                // ends the Card codes such as DAC, so every code stays distinct.
                case Enum_LogEntryTypes.Device_Add_Company:
                    return "DAT";
                case Enum_LogEntryTypes.Device_Add_Responder:
                    return "DAR";
                case Enum_LogEntryTypes.Device_Add_Equipment:
                    return "DAE";
                case Enum_LogEntryTypes.Device_Add_Patient:
                    return "DAP";
                case Enum_LogEntryTypes.Device_Add_Note:
                    return "DAN";
                case Enum_LogEntryTypes.Device_Move_Assignment:
                    return "DMA";
                case Enum_LogEntryTypes.Device_Move_Card:
                    return "DMC";
                case Enum_LogEntryTypes.Device_Move_Company:
                    return "DMT";
                case Enum_LogEntryTypes.Device_Move_Responder:
                    return "DMR";
                case Enum_LogEntryTypes.Device_Move_Equipment:
                    return "DME";
                case Enum_LogEntryTypes.Device_Move_Patient:
                    return "DMP";
                case Enum_LogEntryTypes.Device_Move_Note:
                    return "DMN";
                case Enum_LogEntryTypes.Device_Sync:
                    return "DS";
                case Enum_LogEntryTypes.User_Add_Assignment:
                    return "UAA";
                case Enum_LogEntryTypes.User_Add_Card:
                    return "UAC";
                case Enum_LogEntryTypes.User_Add_Company:
                    return "UAT";
                case Enum_LogEntryTypes.User_Add_Responder:
                    return "UAR";
                case Enum_LogEntryTypes.User_Add_Equipment:
                    return "UAE";
                case Enum_LogEntryTypes.User_Add_Patient:
                    return "UAP";
                case Enum_LogEntryTypes.User_Add_Note:
                    return "UAN";
                case Enum_LogEntryTypes.User_Move_Assignment:
                    return "UMA";
                case Enum_LogEntryTypes.User_Move_Card:
                    return "UMC";
                case Enum_LogEntryTypes.User_Move_Company:
                    return "UMT";
                case Enum_LogEntryTypes.User_Move_Responder:
                    return "UMR";
                case Enum_LogEntryTypes.User_Move_Equipment:
                    return "UME";
                case Enum_LogEntryTypes.User_Move_Patient:
                    return "UMP";
                case Enum_LogEntryTypes.User_Move_Note:
                    return "UMN";
                case Enum_LogEntryTypes.User_Edit_Note:
                    return "UEN";
                case Enum_LogEntryTypes.Device_Set_Leader:
                    return "DSL";
                case Enum_LogEntryTypes.User_Set_Leader:
                    return "USL";
                case Enum_LogEntryTypes.Device_Remove_Leader:
                    return "DRL";
                case Enum_LogEntryTypes.User_Remove_Leader:
                    return "URL";
                case Enum_LogEntryTypes.User_Edit_Company:
                    return "UET";
                case Enum_LogEntryTypes.User_Edit_Responder:
                    return "UER";
                case Enum_LogEntryTypes.User_Edit_Equipment:
                    return "UEE";
                case Enum_LogEntryTypes.User_Edit_Patient:
                    return "UEP";
                case Enum_LogEntryTypes.User_Set_Triage:
                    return "UST";
                case Enum_LogEntryTypes.User_Set_Medical:
                    return "USM";
                // Any value without a case, including an int cast to the enum that names no
                // member, gives the empty string. TryParseLogEntryTypeCode rejects the empty
                // string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reverse of Enum_LogEntryTypesCode: each code that method returns maps back here to the
        /// same member. Returns true on a match, and otherwise false with entryType set to
        /// Add_Log_Entry.
        /// </summary>
        public static bool TryParseLogEntryTypeCode(string typeCode, out Enum_LogEntryTypes entryType)
        {
            // Matching is exact and case-sensitive, so "ale" is not "ALE". Null and the empty
            // string reach the default case.
            switch (typeCode)
            {
                case "ALE":
                    entryType = Enum_LogEntryTypes.Add_Log_Entry;
                    break;
                case "IS":
                    entryType = Enum_LogEntryTypes.Incident_Start;
                    break;
                case "IO":
                    entryType = Enum_LogEntryTypes.Incident_Open;
                    break;
                case "IC":
                    entryType = Enum_LogEntryTypes.Incident_Close;
                    break;
                case "IE":
                    entryType = Enum_LogEntryTypes.Incident_Ended;
                    break;
                case "IR":
                    entryType = Enum_LogEntryTypes.Incident_Restarted;
                    break;
                case "CIA":
                    entryType = Enum_LogEntryTypes.Checklist_Item_Added;
                    break;
                case "CIR":
                    entryType = Enum_LogEntryTypes.Checklist_Item_Removed;
                    break;
                case "CIC":
                    entryType = Enum_LogEntryTypes.Checklist_Item_Checked;
                    break;
                case "CIU":
                    entryType = Enum_LogEntryTypes.Checklist_Item_Uncheck;
                    break;
                case "PC":
                    entryType = Enum_LogEntryTypes.PAR_Checked;
                    break;
                case "MV":
                    entryType = Enum_LogEntryTypes.Medical_Viewed;
                    break;
                case "TE":
                    entryType = Enum_LogEntryTypes.Timer_Expired;
                    break;
                case "DAA":
                    entryType = Enum_LogEntryTypes.Device_Add_Assignment;
                    break;
                case "DAC":
                    entryType = Enum_LogEntryTypes.Device_Add_Card;
                    break;
                case "DAT":
                    entryType = Enum_LogEntryTypes.Device_Add_Company;
                    break;
                case "DAR":
                    entryType = Enum_LogEntryTypes.Device_Add_Responder;
                    break;
                case "DAE":
                    entryType = Enum_LogEntryTypes.Device_Add_Equipment;
                    break;
                case "DAP":
                    entryType = Enum_LogEntryTypes.Device_Add_Patient;
                    break;
                case "DAN":
                    entryType = Enum_LogEntryTypes.Device_Add_Note;
                    break;
                case "DMA":
                    entryType = Enum_LogEntryTypes.Device_Move_Assignment;
                    break;
                case "DMC":
                    entryType = Enum_LogEntryTypes.Device_Move_Card;
                    break;
                case "DMT":
                    entryType = Enum_LogEntryTypes.Device_Move_Company;
                    break;
                case "DMR":
                    entryType = Enum_LogEntryTypes.Device_Move_Responder;
                    break;
                case "DME":
                    entryType = Enum_LogEntryTypes.Device_Move_Equipment;
                    break;
                case "DMP":
                    entryType = Enum_LogEntryTypes.Device_Move_Patient;
                    break;
                case "DMN":
                    entryType = Enum_LogEntryTypes.Device_Move_Note;
                    break;
                case "DS":
                    entryType = Enum_LogEntryTypes.Device_Sync;
                    break;
                case "UAA":
                    entryType = Enum_LogEntryTypes.User_Add_Assignment;
                    break;
                case "UAC":
                    entryType = Enum_LogEntryTypes.User_Add_Card;
                    break;
                case "UAT":
                    entryType = Enum_LogEntryTypes.User_Add_Company;
                    break;
                case "UAR":
                    entryType = Enum_LogEntryTypes.User_Add_Responder;
                    break;
                case "UAE":
                    entryType = Enum_LogEntryTypes.User_Add_Equipment;
                    break;
                case "UAP":
                    entryType = Enum_LogEntryTypes.User_Add_Patient;
                    break;
                case "UAN":
                    entryType = Enum_LogEntryTypes.User_Add_Note;
                    break;
                case "UMA":
                    entryType = Enum_LogEntryTypes.User_Move_Assignment;
                    break;
                case "UMC":
                    entryType = Enum_LogEntryTypes.User_Move_Card;
                    break;
                case "UMT":
                    entryType = Enum_LogEntryTypes.User_Move_Company;
                    break;
                case "UMR":
                    entryType = Enum_LogEntryTypes.User_Move_Responder;
                    break;
                case "UME":
                    entryType = Enum_LogEntryTypes.User_Move_Equipment;
                    break;
                case "UMP":
                    entryType = Enum_LogEntryTypes.User_Move_Patient;
                    break;
                case "UMN":
                    entryType = Enum_LogEntryTypes.User_Move_Note;
                    break;
                case "UEN":
                    entryType = Enum_LogEntryTypes.User_Edit_Note;
                    break;
                case "DSL":
                    entryType = Enum_LogEntryTypes.Device_Set_Leader;
                    break;
                case "USL":
                    entryType = Enum_LogEntryTypes.User_Set_Leader;
                    break;
                case "DRL":
                    entryType = Enum_LogEntryTypes.Device_Remove_Leader;
                    break;
                case "URL":
                    entryType = Enum_LogEntryTypes.User_Remove_Leader;
                    break;
                case "UET":
                    entryType = Enum_LogEntryTypes.User_Edit_Company;
                    break;
                case "UER":
                    entryType = Enum_LogEntryTypes.User_Edit_Responder;
                    break;
                case "UEE":
                    entryType = Enum_LogEntryTypes.User_Edit_Equipment;
                    break;
                case "UEP":
                    entryType = Enum_LogEntryTypes.User_Edit_Patient;
                    break;
                case "UST":
                    entryType = Enum_LogEntryTypes.User_Set_Triage;
                    break;
                case "USM":
                    entryType = Enum_LogEntryTypes.User_Set_Medical;
                    break;
                // entryType must be assigned before an out method returns, so the fallback uses
                // Add_Log_Entry, the same member that "ALE" yields. Callers must check the bool to
                // tell the two apart.
                default:
                    entryType = Enum_LogEntryTypes.Add_Log_Entry;
                    return false;
            }

            // Reached only after one of the matching cases breaks out of the switch.
            return true;
        }
 
        #region Enum convert Methods
        /// <summary>
        /// Converts a code to its log entry type with no failure signal: an unknown code, null or
        /// the empty string gives Add_Log_Entry, just as "ALE" does.
        /// </summary>
        public static Enum_LogEntryTypes Enum_LogEntryTypesCodeToEnum(string logEntryTypeCode)
        {
            Enum_LogEntryTypes result;

            // The bool result is discarded, so success and failure give the same kind of value,
            // and result is assigned either way.
            TryParseLogEntryTypeCode(logEntryTypeCode, out result);

            return result;
        }
        #endregion
    }
    /// <summary>
    /// Holds string constants only and has no members to create or call. DEFAULT and INCIDENT hold
    /// the same text, "Incident", so either one gives the same name.
    /// </summary>
    public class Model
    {
        //constant for incident database
        public const string DEFAULT = "Incident";

        //constant for the CAS database
        public const string ASSET = "Asset";

        //constant for the Identity database
        public const string IDENTITY = "Identity";


        //constant for the Incident database
        public const string INCIDENT = "Incident";
        
        //constant for IPAWS database
        public const string INTEGRATION = "Integration";
        
        //constant for the ESI database
        public const string Esi = "Esi";
        
        //constant for the licens key
        public const string LICENSE = "License";

        //constant for the datacard XML database
        public const string DATACARD = "Datacard";

        //constant for the PIV
        public const string PIV = "PIV";
    }
}
