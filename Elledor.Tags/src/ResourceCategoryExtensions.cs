/*
 * Converts between ResourceCategory values and one-letter codes. GetAltCode maps each listed
 * category to an uppercase letter and every other value to Z, and GetResourceCategory reverses the
 * mapping for exactly one uppercase character, returning Unknown otherwise. The two switches must
 * list the same pairs for a round trip to hold.
 */
namespace Elledor.Tags
{
    /// <summary>
    /// Provides extension methods for CAP resource categories
    /// </summary>
    public static class ResourceCategoryExtensions
    {
        /// <summary>
        /// Returns the alternative code associated with a resource category.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string GetAltCode(this ResourceCategory self)
        {
            // Several letters differ from the category's initial, for instance M for Hazmat and P
            // for LawEnforcement, so codes must be looked up here rather than derived from names.
            switch (self)
            {
                case ResourceCategory.EmergencyManagementAgency:
                    return "A";
                case ResourceCategory.EmergencyMedicalServices:
                    return "E";
                case ResourceCategory.FireService:
                    return "F";
                case ResourceCategory.GovernmentalAdministrative:
                    return "G";
                // H is already HealthCare, so Hazmat uses M.
                case ResourceCategory.Hazmat:
                    return "M";
                case ResourceCategory.HealthCare:
                    return "H";
                case ResourceCategory.LawEnforcement:
                    return "P";
                case ResourceCategory.Other:
                    return "O";
                case ResourceCategory.PublicHealth:
                    return "D";
                case ResourceCategory.PublicSafetyCommunications:
                    return "C";
                case ResourceCategory.PublicWorks:
                    return "W";
                case ResourceCategory.SearchAndRescue:
                    return "S";
                case ResourceCategory.Transportation:
                    return "T";
                case ResourceCategory.HousingHumanServices:
                    return "U";
                case ResourceCategory.Logistics:
                    return "L";
                case ResourceCategory.Agriculture:
                    return "I";
                case ResourceCategory.Energy:
                    return "N";
                case ResourceCategory.Recovery:
                    return "R";
                case ResourceCategory.ExternalAffairs:
                    return "X";
                case ResourceCategory.Education:
                    return "K";
                case ResourceCategory.Volunteer:
                    return "V";
                // Unknown and any category not listed get Z, which GetResourceCategory does not
                // accept, so such values come back as Unknown.
                default:
                    return "Z";
            }
        }

        /// <summary>
        /// Returns the resource category associated with the given CAP string.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static ResourceCategory GetResourceCategory(this string self)
        {
            // Null, empty and multi-character strings skip the switch, so "FF", " F" and "" all
            // give Unknown.
            if (!string.IsNullOrEmpty(self) && self.Length == 1)
            {
                // The match is case-sensitive, so "f" also gives Unknown.
                switch (self[0])
                {
                    case 'A':
                        return ResourceCategory.EmergencyManagementAgency;
                    case 'E':
                        return ResourceCategory.EmergencyMedicalServices;
                    case 'F':
                        return ResourceCategory.FireService;
                    case 'G':
                        return ResourceCategory.GovernmentalAdministrative;
                    case 'M':
                        return ResourceCategory.Hazmat;
                    case 'H':
                        return ResourceCategory.HealthCare;
                    case 'P':
                        return ResourceCategory.LawEnforcement;
                    case 'O':
                        return ResourceCategory.Other;
                    case 'D':
                        return ResourceCategory.PublicHealth;
                    case 'C':
                        return ResourceCategory.PublicSafetyCommunications;
                    case 'W':
                        return ResourceCategory.PublicWorks;
                    case 'S':
                        return ResourceCategory.SearchAndRescue;
                    case 'T':
                        return ResourceCategory.Transportation;
                    case 'U':
                        return ResourceCategory.HousingHumanServices;
                    case 'L':
                        return ResourceCategory.Logistics;
                    // A is already EmergencyManagementAgency, so Agriculture uses I.
                    case 'I':
                        return ResourceCategory.Agriculture;
                    case 'N':
                        return ResourceCategory.Energy;
                    case 'R':
                        return ResourceCategory.Recovery;
                    case 'X':
                        return ResourceCategory.ExternalAffairs;
                    case 'K':
                        return ResourceCategory.Education;
                    case 'V':
                        return ResourceCategory.Volunteer;
                }
            }

            // Reached for any input without a matching letter, including Z.
            return ResourceCategory.Unknown;
        }
    }
}
