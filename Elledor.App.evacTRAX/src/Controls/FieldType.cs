namespace Elledor.App.evacTRAX.Controls
{
    /// <summary>
    /// Names the editable evacuee field that a change or validation event refers to. The members
    /// from DriversLicenseNumber through MothersMaidenName hold sensitive identity data.
    /// </summary>
    public enum FieldType
    {
        FirstName,
        MiddleName,
        LastName,
        Gender,
        DOB,
        Role,
        AddressLine1,
        AddressLine2,
        City,
        State,
        Country,
        ZipCode,
        Priority,
        SpecialNeeds,
        ID,
        Destination,
        Assignment,

        /// <summary>
        /// Drivers License Number
        /// </summary>
        DriversLicenseNumber,

        /// <summary>
        /// Drivers License State of Issue
        /// </summary>
        DriversLicenseState,

        /// <summary>
        /// Drivers License Expiration Date
        /// </summary>
        DriversLicenseExpires,

        /// <summary>
        /// Drivers License Issued Date
        /// </summary>
        DriversLicenseIssued,

        /// <summary>
        /// Social Security Number
        /// </summary>
        SocialSecurityNumber,

        /// <summary>
        /// Mother's Maiden Name
        /// </summary>
        MothersMaidenName,

        Class,
    }
}
