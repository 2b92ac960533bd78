using System;

namespace Elledor.App.Common.Validate.Proxy
{
    /// <summary>
    /// The logical identity of an item, built like the SalIdentity column of 026's
    /// Trax*LastUpdated views: "0", the trax type (026 TraxType), the organisation's country,
    /// state/territory, type and identity codes, then the item's identity code, tab-separated.
    /// Two identities are equal when their keys are equal. ID is the item's database id
    /// (Int32.MinValue when unknown).
    /// </summary>
    public abstract class SalIdentity : IEquatable<SalIdentity>
    {
        protected SalIdentity(int traxType, string countryCode, string stateCode, string typeCode, string organizationCode,
            string identityCode, string description, int id)
        {
            TraxType = traxType;
            CountryCode = Clean(countryCode);
            StateCode = Clean(stateCode);
            TypeCode = Clean(typeCode);
            OrganizationCode = Clean(organizationCode);
            IdentityCode = Clean(identityCode);
            Description = description ?? string.Empty;
            ID = id;
        }

        public int TraxType { get; private set; }
        public string CountryCode { get; private set; }
        public string StateCode { get; private set; }
        public string TypeCode { get; private set; }
        public string OrganizationCode { get; private set; }
        public string IdentityCode { get; private set; }
        public string Description { get; private set; }
        public int ID { get; private set; }

        public string Key
        {
            get
            {
                return string.Join("\t", new[] { "0", TraxType.ToString(), CountryCode, StateCode, TypeCode, OrganizationCode, IdentityCode });
            }
        }

        public bool Equals(SalIdentity other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Key, other.Key, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) { return Equals(obj as SalIdentity); }
        public override int GetHashCode() { return StringComparer.OrdinalIgnoreCase.GetHashCode(Key); }
        public override string ToString() { return Key; }

        private static string Clean(string s) { return s == null ? string.Empty : s.Trim(); }
    }

    /// <summary>Organisation (TraxType 1): the organisation code is also the identity code.</summary>
    public class SalIdentityOrganization : SalIdentity
    {
        public SalIdentityOrganization(string countryCode, string stateCode, string typeCode, string organizationCode, string name, int id)
            : base(1, countryCode, stateCode, typeCode, organizationCode, organizationCode, name, id) { }
    }

    /// <summary>Responder (TraxType 4), described "Last, First".</summary>
    public class SalIdentityResponder : SalIdentity
    {
        public SalIdentityResponder(string countryCode, string stateCode, string typeCode, string organizationCode,
            string identityCode, string lastName, string firstName, int id)
            : base(4, countryCode, stateCode, typeCode, organizationCode, identityCode, (lastName ?? string.Empty) + ", " + (firstName ?? string.Empty), id)
        {
            LastName = lastName ?? string.Empty;
            FirstName = firstName ?? string.Empty;
        }

        public string LastName { get; private set; }
        public string FirstName { get; private set; }
    }

    /// <summary>Medical card of a responder: the responder's identity (TraxType 4).</summary>
    public class SalIdentityMedical : SalIdentity
    {
        public SalIdentityMedical(string countryCode, string stateCode, string typeCode, string organizationCode,
            string identityCode, string description, int id)
            : base(4, countryCode, stateCode, typeCode, organizationCode, identityCode, description, id) { }
    }

    /// <summary>Patient (TraxType 5, Victim); a patient has no organisation.</summary>
    public class SalIdentityPatient : SalIdentity
    {
        public SalIdentityPatient(string identityCode, string name, int id)
            : base(5, null, null, null, null, identityCode, name, id) { }
    }

    /// <summary>Equipment (TraxType 6).</summary>
    public class SalIdentityEquipment : SalIdentity
    {
        public SalIdentityEquipment(string countryCode, string stateCode, string typeCode, string organizationCode,
            string identityCode, string description, int id)
            : base(6, countryCode, stateCode, typeCode, organizationCode, identityCode, description, id) { }
    }

    /// <summary>Assignment (TraxType 12); an assignment has no organisation.</summary>
    public class SalIdentityAssignment : SalIdentity
    {
        public SalIdentityAssignment(string identityCode, string name, int id)
            : base(12, null, null, null, null, identityCode, name, id) { }
    }
}
