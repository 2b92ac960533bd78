using System;
using System.Text.RegularExpressions;

namespace Elledor.Common.Interfaces.Data
{
    /// <summary>
    /// Organization data.
    /// </summary>
    public class OrganizationInfo : IOrganization, ICloneable
    {
        /// <summary>
        /// No state defined string.
        /// </summary>
        public const string NO_STATE = "ZZ";

        /// <summary>
        /// No country defined string.
        /// </summary>
        public const string NO_COUNTRY = "ZZ";

        private string code;
        private string country;
        private string countryCode;
        private int id;
        private string name;
        private string state;
        private string stateCode;
        private bool throwOnInvalidValue;
        private string type;
        private string typeCode;

        /// <summary>
        /// Copies from given organization info.
        /// </summary>
        /// <param name="org">The other organization.</param>
        /// <exception cref="System.ArgumentNullException">Null exception.</exception>
        public OrganizationInfo(IOrganization org)
        {
            if (org == null) throw new ArgumentNullException("org");

            // Copying the fields directly bypasses the setters, so the values are taken as they
            // are without being parsed again.
            if (org is OrganizationInfo)
            {
                var o = (OrganizationInfo)org;
                code = o.code;
                country = o.country;
                countryCode = o.countryCode;
                id = o.id;
                name = o.name;
                state = o.state;
                stateCode = o.stateCode;
                type = o.type;
                typeCode = o.typeCode;
            }
            else
            {
                // Other implementations go through the setters, so their values are trimmed and
                // validated here. This constructor runs no other initialization, so any field the
                // setters do not assign stays at its type default.
                CopyFrom(org);
            }
        }

        /// <summary>
        /// Initializes a new instance of the OrganizationInfo class.
        /// </summary>
        public OrganizationInfo(bool throwOnInvalidValue)
        {
            code = string.Empty;
            country = string.Empty;
            countryCode = NO_COUNTRY;
            // int.MinValue marks an ID that has not been set, matching what the OrgID setter
            // stores for negative input.
            id = int.MinValue;
            name = string.Empty;
            state = string.Empty;
            stateCode = NO_STATE;
            this.throwOnInvalidValue = throwOnInvalidValue;
            type = string.Empty;
            typeCode = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the OrganizationInfo class.
        /// </summary>
        public OrganizationInfo()
            : this(false)
        {
        }

        #region ICloneable Members

        /// <summary>
        /// The copy is made with the copying constructor, so it gets the same field values as this
        /// instance.
        /// </summary>
        object ICloneable.Clone()
        {
            return new OrganizationInfo(this);
        }

        #endregion

        /// <summary>
        /// Copies from another organization.
        /// </summary>
        /// <param name="org">The other organization.</param>
        public void CopyFrom(IOrganization org)
        {
            if (org != null)
            {
                // Null codes and null names become empty strings here; region and name values go
                // through the same checks as any other assignment.
                OrgCode = org.OrgCode;
                OrgCountry = org.OrgCountry;
                OrgCountryName = org.OrgCountryName;
                OrgID = org.OrgID;
                OrgName = org.OrgName;
                OrgState = org.OrgState;
                OrgStateName = org.OrgStateName;
                OrgType = org.OrgType;
                OrgTypeName = org.OrgTypeName;
            }
        }

        /// <summary>
        /// Gets this instance's hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // The hash is built from the code, the type name, the country name and the state name,
            // not from the ID or the region codes. It changes whenever any of those four values is
            // set.
            return (code + type + country + state).GetHashCode();
        }

        /// <summary>
        /// Parses a name.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <param name="name">The name return.</param>
        /// <returns>True if the name was parsed; otherwise false.</returns>
        private static bool GetName(string value, ref string name)
        {
            if (string.IsNullOrEmpty(value))
            {
                name = string.Empty;
                return true;
            }

            // The pattern keeps every whitespace-separated word and drops the outer whitespace;
            // "  New South Wales " gives "New South Wales". Inner whitespace between the words is
            // kept as it was.
            var m = Regex.Match(value, @"\s*(?<name>\S+(\s+\S+)*)\s*");
            if (m.Success)
            {
                name = m.Groups["name"].Value;
                return true;
            }
            else
            {
                // Only a value made entirely of whitespace reaches here, and in that case the
                // caller's field keeps its previous value.
                return false;
            }
        }

        /// <summary>
        /// Parses a region code.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <param name="none">The default to use if there is not <paramref name="value"/>.</param>
        /// <param name="code">The code return.</param>
        /// <returns>True if <paramref name="value"/> is empty, or a two-character region code, false otherwise.</returns>
        private static bool GetRegionCode(string value, string none, ref string code)
        {
            if (string.IsNullOrEmpty(value))
            {
                // A null or empty input counts as valid and stores the "no region" default rather
                // than an empty string.
                code = none;
                return true;
            }

            // The match is anchored and the letter case is kept, so " ca " gives "ca", while "CAN"
            // or "C1" fail and leave the caller's field unchanged.
            var m = Regex.Match(value, @"^\s*(?<code>[a-zA-Z]{2})\s*$");
            if (m.Success)
            {
                code = m.Groups["code"].Value;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Verifies this instance's state.
        /// </summary>
        public bool IsValidOrg
        {
            get
            {
                // The setters store "ZZ" instead of an empty region code, so a state code set
                // through OrgState does not make a record invalid. The org code and type code must
                // still be non-empty.
                return !(string.IsNullOrEmpty(code)
                    || string.IsNullOrEmpty(stateCode)
                    || string.IsNullOrEmpty(typeCode));
            }
        }

        #region IOrganization Members

        /// <summary>
        /// Gets/sets the organization code.
        /// </summary>
        public string OrgCode
        {
            get
            {
                return code;
            }
            set
            {
                code = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets/sets the country code.
        /// </summary>
        public string OrgCountry
        {
            get
            {
                return countryCode;
            }
            set
            {
                // An invalid code never overwrites the stored one; the setter throws only when
                // ThrowOnInvalidValue is set, and otherwise it silently ignores the value.
                if (!GetRegionCode(value, NO_COUNTRY, ref countryCode))
                {
                    if (throwOnInvalidValue) throw new ArgumentException("Invalid country code.");
                }
            }
        }

        /// <summary>
        /// Gets/sets the country name.
        /// </summary>
        public string OrgCountryName
        {
            get
            {
                return country;
            }
            set
            {
                // A null or empty name clears the field, while a name made only of whitespace is
                // rejected and the old name is kept.
                if (!GetName(value, ref country))
                {
                    if (throwOnInvalidValue) throw new ArgumentException("Invalid country name.");
                }
            }
        }

        /// <summary>
        /// Gets/sets the ID.
        /// </summary>
        public int OrgID
        {
            get
            {
                return id;
            }
            set
            {
                // Every negative ID is folded into int.MinValue, the same value a new instance
                // starts with. So -1 and -500 both read back as int.MinValue.
                id = (value < 0) ? int.MinValue : value;
            }
        }

        /// <summary>
        /// Gets/sets the name.
        /// </summary>
        public string OrgName
        {
            get
            {
                return name;
            }
            set
            {
                name = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets/sets the state code.
        /// </summary>
        public string OrgState
        {
            get
            {
                return stateCode;
            }
            set
            {
                if (!GetRegionCode(value, NO_STATE, ref stateCode))
                {
                    if (throwOnInvalidValue) throw new ArgumentException("Invalid state code.");
                }
            }
        }

        /// <summary>
        /// Gets/sets the state name.
        /// </summary>
        public string OrgStateName
        {
            get
            {
                return state;
            }
            set
            {
                if (!GetName(value, ref state))
                {
                    if (throwOnInvalidValue) throw new ArgumentException("Invalid state name.");
                }
            }
        }

        /// <summary>
        /// Gets/sets the organization type code.
        /// </summary>
        public string OrgType
        {
            get
            {
                return typeCode;
            }
            set
            {
                typeCode = (value ?? string.Empty);
            }
        }

        /// <summary>
        /// Gets/sets the organization type name.
        /// </summary>
        public string OrgTypeName
        {
            get
            {
                return type;
            }
            set
            {
                if (!GetName(value, ref type))
                {
                    if (throwOnInvalidValue) throw new ArgumentException("Invalid organization type name.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets/sets whether invalid values passed to setters should throw exceptions.
        /// </summary>
        public bool ThrowOnInvalidValue
        {
            get
            {
                return throwOnInvalidValue;
            }
            set
            {
                throwOnInvalidValue = value;
            }
        }
    }
}
