namespace Elledor.Tags
{
	/// <summary>
	/// Defines the types of alternate ID values.
	/// </summary>
	public enum AlternateIDType : int
	{
		/// <summary>
		/// P.A.S.S. card.
		/// </summary>
		PASS,

		/// <summary>
		/// Radio or tetra ID.
		/// </summary>
		Radio,

		/// <summary>
		/// Cell phone number.
		/// </summary>
		CellPhone,

		/// <summary>
		/// Driver's license.
		/// </summary>
		DriversLicense
	}

	/// <summary>
	/// Defines the blood types.
	/// </summary>
	public enum BloodType : int
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// A positive.
		/// </summary>
		APositive = 1,

		/// <summary>
		/// A negative.
		/// </summary>
		ANegative = 2,

		/// <summary>
		/// AB positive.
		/// </summary>
		ABPositive = 3,

		/// <summary>
		/// AB negative.
		/// </summary>
		ABNegative = 4,

		/// <summary>
		/// B positive.
		/// </summary>
		BPositive = 5,

		/// <summary>
		/// B negative.
		/// </summary>
		BNegative = 6,

		/// <summary>
		/// O positive.
		/// </summary>
		OPositive = 7,

		/// <summary>
		/// O negative.
		/// </summary>
		ONegative = 8,
	}

	/// <summary>
	/// Defines genders.
	/// </summary>
	public enum Gender : int
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Female.
		/// </summary>
		Female = 1,

		/// <summary>
		/// Male.
		/// </summary>
		Male = 2
	}

	/// <summary>
	/// Defines the NIMS resource kinds.
	/// </summary>
	public enum NIMSKind : int
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0,

		/// <summary>
		/// Teams.
		/// </summary>
		Teams = 1,

		/// <summary>
		/// Personnel.
		/// </summary>
		Personnel = 2,

		/// <summary>
		/// Equipment.
		/// </summary>
		Equipment = 3,

		/// <summary>
		/// Supplies.
		/// </summary>
		Supplies = 4,

		/// <summary>
		/// Vehicles.
		/// </summary>
		Vehicles = 5,

		/// <summary>
		/// Aircraft.
		/// </summary>
		Aircraft = 6,
	}

	/// <summary>
	/// Defines the NIMS resource types.
	/// </summary>
	public enum NIMSType : int
	{
		/// <summary>
		/// Unspecified.
		/// </summary>
		None = 0,

		/// <summary>
		/// Type 1.
		/// </summary>
		I = 1,

		/// <summary>
		/// Type 2.
		/// </summary>
		II = 2,

		/// <summary>
		/// Type 3.
		/// </summary>
		III = 3,

		/// <summary>
		/// Type 4.
		/// </summary>
		IV = 4,

		/// <summary>
		/// Type 5.
		/// </summary>
		V = 5,

		/// <summary>
		/// Type 6.
		/// </summary>
		VI = 6,

		/// <summary>
		/// Type 7.
		/// </summary>
		VII = 7,

		/// <summary>
		/// Type 8.
		/// </summary>
		VIII = 8,

		/// <summary>
		/// Other.
		/// </summary>
		Other = 9,
	}

	/// <summary>
	/// Defines phone number classes.
	/// </summary>
	public enum PhoneNumberClass : int
	{
		/// <summary>
		/// Other.
		/// </summary>
		Other = 0,

		/// <summary>
		/// Home.
		/// </summary>
		Home = 1,

		/// <summary>
		/// Work.
		/// </summary>
		Work = 2,

		/// <summary>
		/// Mobile.
		/// </summary>
		Mobile = 3,
	}

	/// <summary>
	/// Defines the resource categories.
	/// </summary>
	public enum ResourceCategory : int
	{
		/// <summary>
		/// None.
		/// </summary>
		None = 0,

		/// <summary>
		/// Emergency management agency.
		/// </summary>
		EmergencyManagementAgency = 78,

		/// <summary>
		/// Emergency medical services.
		/// </summary>
		EmergencyMedicalServices = 79,

		/// <summary>
		/// Fire service.
		/// </summary>
		FireService = 80,

		/// <summary>
		/// Governmental administrative.
		/// </summary>
		GovernmentalAdministrative = 81,

		/// <summary>
		/// Hazardous materials.
		/// </summary>
		Hazmat = 82,

		/// <summary>
		/// Health care.
		/// </summary>
		HealthCare = 83,

		/// <summary>
		/// Law enforcement.
		/// </summary>
		LawEnforcement = 84,

		/// <summary>
		/// Other.
		/// </summary>
		Other = 85,

		/// <summary>
		/// Public health.
		/// </summary>
		PublicHealth = 86,

		/// <summary>
		/// Public safety communications.
		/// </summary>
		PublicSafetyCommunications = 87,

		/// <summary>
		/// Public works.
		/// </summary>
		PublicWorks = 88,

		/// <summary>
		/// Search and rescue.
		/// </summary>
		SearchAndRescue = 89,

		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = 90,

		/// <summary>
		/// Transportation.
		/// </summary>
		Transportation = 329,

		/// <summary>
		/// Housing and human services.
		/// </summary>
		HousingHumanServices = 330,

		/// <summary>
		/// Logistics.
		/// </summary>
		Logistics = 331,

		/// <summary>
		/// Agriculture.
		/// </summary>
		Agriculture = 332,

		/// <summary>
		/// Energy.
		/// </summary>
		Energy = 333,

		/// <summary>
		/// Recovery.
		/// </summary>
		Recovery = 334,

		/// <summary>
		/// External affairs.
		/// </summary>
		ExternalAffairs = 335,

		/// <summary>
		/// Education.
		/// </summary>
		Education = 370,

		/// <summary>
		/// Volunteer.
		/// </summary>
		Volunteer = 371,
	}
}
