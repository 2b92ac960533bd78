namespace Elledor.UIControls.Map
{
    /// <summary>
    /// Numbered kinds of resource item; None is 0.
    /// </summary>
    public enum ResourceItemType
    {
        None = 0,

        Equipment = 1,

        Responder = 2,

        Patient = 3,

        Incident = 4,

        Company = 5,

    }

    /// <summary>
    /// Each value is the ASCII code of a single letter, so the type can be stored or sent as one
    /// character, for example 'F' is 70 for FireService.
    /// </summary>
    public enum ResourceOrganizationType : byte
    {
        //  Emergency Management Agency

        EmergencyManagementAgency = (byte)'A',

        //  Emergency Medical Services

        EmergencyMedicalServices = (byte)'E',

        //  Fire Department

        FireService = (byte)'F',

        //  Governmental - Administrative

        GovernmentAdministrative = (byte)'G',

        //  Hazmat

        Hazmat = (byte)'M',

        //  Health-Medical Emergency Care

        HealthCare = (byte)'H',

        //  Law Enforcement

        LawEnforcement = (byte)'P',

        //  Other

        Other = (byte)'O',

        //  Public Health

        PublicHealth = (byte)'D',

        //  Public Safety Communications

        PublicSafetyCommunications = (byte)'C',

        //  Public Works

        PublicWorks = (byte)'W',

        //  Search and Rescue

        SearchAndRescue = (byte)'S',

        //  Unknown

        Unknown = (byte)'Z'
    }

    /// <summary>
    /// Lower values are more urgent, from Black at 0 to White at 4.
    /// </summary>
    public enum ResourceTriageType
    {
        PatientBlack = 0, //Black indicates an expectant case where personnel, time, and or other required resources are not available

        PatientRed = 1, //Red indicates immediate (need for immediate care with decontamination for survival)

        PatientYellow = 2, //Yellow indicates delayed medical transport (unstable and require prolonged care)

        PatientGreen = 3, //Green indicates ambulatory

        PatientWhite = 4, //White is used where EMS has not been notified, and patient care has not been delayed

    }
}
