namespace Elledor.Common.Interfaces.Data
{
    /// <summary>
    /// Organization data interface.
    /// </summary>
    public interface IOrganization
    {
        /// <summary>
        /// Gets/sets the name.
        /// </summary>
        string OrgName { get; set; }

        /// <summary>
        /// Gets/sets the ID.
        /// </summary>
        int OrgID { get; set; }

        /// <summary>
        /// Gets/sets the organization code.
        /// </summary>
        string OrgCode { get; set; }

        /// <summary>
        /// Gets/sets the organization type code.
        /// </summary>
        string OrgType { get; set; }

        /// <summary>
        /// Gets the organization type name.
        /// </summary>
        string OrgTypeName { get; }

        /// <summary>
        /// Gets/sets the state code.
        /// </summary>
        string OrgState { get; set; }

        /// <summary>
        /// Gets the state name.
        /// </summary>
        string OrgStateName { get; }

        /// <summary>
        /// Gets/sets the country code.
        /// </summary>
        string OrgCountry { get; set; }

        /// <summary>
        /// Gets the country name.
        /// </summary>
        string OrgCountryName { get; }

        /// <summary>
        /// Copies from another organization.
        /// </summary>
        /// <param name="org">The other organization.</param>
        void CopyFrom(IOrganization org);
    }
}
