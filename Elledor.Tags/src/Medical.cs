using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ProtoBuf;

using Elledor.Tags.IO;

namespace Elledor.Tags
{
	/// <summary>
	/// Represents a Medical Tag entity.
	/// </summary>
	[ProtoContract]
	public sealed class Medical : Tag, IOrganizationalTag
	{
		#region Fields (17)

		private const string FLD_ALLERGIES            = "Allergies";
		private const string FLD_BASELINEMEDICALINFO  = "BaselineMedicalInfo";
		private const string FLD_EMERGENCYCONTACTS    = "EmergencyContacts";
		private const string FLD_GENDER               = "Gender";
		private const string FLD_INSURANCECARRIER     = "InsuranceCarrier";
		private const string FLD_ISORGANDONOR         = "IsOrganDonor";
		private const string FLD_MEDICATIONS          = "Medications";
		private const string FLD_PHYSICIAN            = "Physician";
		private const string FLD_RELIGION             = "Religion";

		/// <summary>
		/// Protobuf field numbers for Medical; changing any of them breaks payloads that already
		/// exist.
		/// </summary>
		private const int    TAG_IDENTITYCODE         = 1;
		private const int    TAG_ORGANIZATION         = 2;
		private const int    TAG_EXPIRATIONDATE       = 3;

		private const int    TAG_ALLERGIES            = 4;
		private const int    TAG_MEDICATIONS          = 5;
		private const int    TAG_RELIGION             = 6;
		private const int    TAG_EMERGENCYCONTACTS    = 7;
		private const int    TAG_PHYSICIAN            = 8;
		private const int    TAG_GENDER               = 9;
		private const int    TAG_ISORGANDONOR         = 10;
		private const int    TAG_BASELINEMEDICALINFO  = 11;
		private const int    TAG_INSURANCECARRIER     = 12;

		private TransformHashSet<string> allergies;
		private BaseMedicalInformation baselineMedicalInfo;
		/// <summary>
		/// Emergency contacts begin as an empty list rather than null, so the copy constructor and
		/// validation can enumerate it directly.
		/// </summary>
		private ICollection<ContactInformation> emergencyContacts = new LinkedList<ContactInformation>();
		private Gender gender;
		private string identityCode;
		private InsuranceCarrier insuranceCarrier;
		private bool isOrganDonor;
		private TransformHashSet<string> medications;
		private Organization organization;
		private ContactInformation physician;
		private string religion;

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// Initializes a new instance of the <see cref="Medical" /> class.
		/// </summary>
		public Medical()
		{
			// Both sets compare without regard to case and normalize each entry through
			// ParseIdentifier, so "Aspirin" and "aspirin" count as one item.
			allergies        = new TransformHashSet<string>(StringComparer.OrdinalIgnoreCase, s => s.ParseIdentifier());
			medications      = new TransformHashSet<string>(StringComparer.OrdinalIgnoreCase, s => s.ParseIdentifier());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Medical"/> class.
		/// </summary>
		/// <param name="other">A <see cref="Medical"/> descriptor from which property values are copied</param>
		public Medical(Medical other) : base(other)
		{
			// Collections and contact objects are copied in depth, so changing the clone leaves
			// the source untouched. Organization is shared by reference rather than copied.
			allergies               = new TransformHashSet<string>(other.allergies);
			// The copy constructors are called even when the source fields are null; whether that
			// works depends on those constructors' handling of null.
			baselineMedicalInfo     = new BaseMedicalInformation(other.baselineMedicalInfo);
			emergencyContacts       = new LinkedList<ContactInformation>(other.emergencyContacts.Select(c => new ContactInformation(c)));
			identityCode            = other.identityCode;
			insuranceCarrier        = other.insuranceCarrier == null ? null : new InsuranceCarrier(other.insuranceCarrier);
			isOrganDonor            = other.isOrganDonor;
			gender                  = other.gender;
			medications             = new TransformHashSet<string>(other.medications);
			organization            = other.organization;
			physician               = new ContactInformation(other.physician);
			religion                = other.religion;
		}

		#endregion Constructors

		#region Methods (3)

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return new Medical(this);
		}

		/// <summary>
		/// Gets the fields of the <see cref="Medical"/> descriptor
		/// for validation.
		/// </summary>
		/// <returns>The fields of the <see cref="Medical"/> descriptor/></returns>
		protected override Tags.Validation.FieldCollection GetFields()
		{
			var fields = base.GetFields();

			fields.Add(new Tags.Validation.EnumerableField<string>(FLD_ALLERGIES) { Value = allergies });
			fields.Add(new Tags.Validation.Field<BaseMedicalInformation>(FLD_BASELINEMEDICALINFO) { Value = baselineMedicalInfo });
			fields.Add(new Tags.Validation.EnumerableField<ContactInformation>(FLD_EMERGENCYCONTACTS) { Value = emergencyContacts });
			fields.Add(new Tags.Validation.Field<Gender>(FLD_GENDER) { Value = gender });
			fields.Add(new Tags.Validation.StringField(FLD_IDENTITYCODE, 0, MAXL_IDENTITYCODE, true) { Value = identityCode });
			fields.Add(new Tags.Validation.Field<InsuranceCarrier>(FLD_INSURANCECARRIER) { Value = insuranceCarrier });
			fields.Add(new Tags.Validation.Field<bool>(FLD_ISORGANDONOR) { Value = isOrganDonor });
			fields.Add(new Tags.Validation.EnumerableField<string>(FLD_MEDICATIONS) { Value = medications });
			// Organization is the one field in this class flagged as required here.
			fields.Add(new Tags.Validation.Field<Organization>(FLD_ORGANIZATION, true) { Value = organization });
			fields.Add(new Tags.Validation.Field<ContactInformation>(FLD_PHYSICIAN) { Value = physician });
			fields.Add(new Tags.Validation.Field<string>(FLD_RELIGION) { Value = religion });

			return fields;
		}

		/// <summary>
		/// Serializes this instance to the specified <paramref name="stream"/>
		/// </summary>
		/// <param name="stream">The stream to which the object is to be serialized</param>
		/// <returns>Value indicating the type of content serialized to the stream.</returns>
		protected override PayloadType Serialize(Stream stream)
		{
			Serializer.Serialize<Medical>(stream, this);
			return PayloadType.Medical;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			var country = string.Empty;
			var state = string.Empty;
			var category = string.Empty;
			var orgid = string.Empty;

			var id = this.identityCode ?? string.Empty;
			// The five parts are always joined by four dots, even when some are empty. With no
			// organization, id "42" gives "....42".
			const char SEP = '.';

			if(this.organization != null)
			{
				country = this.organization.CountryCode     ?? string.Empty;
				state = this.organization.TerritoryCode     ?? string.Empty;
				category = this.organization.Category.ToString();
				orgid = this.organization.IdentityCode      ?? string.Empty;
			}

			return new System.Text.StringBuilder(country.Length + state.Length + category.Length + orgid.Length + id.Length + 4)
				.Append(country).Append(SEP)
				.Append(state).Append(SEP)
				.Append(category).Append(SEP)
				.Append(orgid).Append(SEP)
				.Append(id)
				.ToString();
		}

		#endregion Methods

		#region Properties (16)

		/// <summary>
		/// Gets an unordered collection of allergies
		/// </summary>
		[ProtoMember(TAG_ALLERGIES, Name = FLD_ALLERGIES)]
		public System.Collections.Generic.ICollection<string> Allergies => allergies;

		/// <summary>
		/// Gets or sets the baseline medical information.
		/// </summary>
		[ProtoMember(TAG_BASELINEMEDICALINFO, Name = FLD_BASELINEMEDICALINFO)]
		public BaseMedicalInformation BaselineMedicalInfo
		{
			get { return baselineMedicalInfo; }
			set { baselineMedicalInfo = value; }
		}

		/// <summary>
		/// Gets the list of emergency contact numbers.
		/// </summary>
		[ProtoMember(TAG_EMERGENCYCONTACTS, Name = FLD_EMERGENCYCONTACTS)]
		public System.Collections.Generic.ICollection<ContactInformation> EmergencyContacts => emergencyContacts;

		[ProtoMember(TAG_EXPIRATIONDATE, Name = "ExpirationDate")]
		protected override DateTime? ExpirationDate_
		{
			get { return base.ExpirationDate_; }
			set { base.ExpirationDate_ = value; }
		}

		/// <summary>
		/// Gets or sets the least significant demographic data about the subject.
		/// </summary>
		public Gender Gender
		{
			get { return gender; }
			set { gender = value; }
		}

		/// <summary>
		/// Gender travels as its numeric enum value; changing the Gender enum's numbers changes
		/// what stored data decodes to.
		/// </summary>
		[ProtoMember(TAG_GENDER, Name = FLD_GENDER)]
		private int Gender_
		{
			get { return (int)gender; }
			set { gender = (Gender)value; }
		}

		/// <summary>
		/// Gets or sets the unique identifier for the med tag
		/// </summary>
		/// <value>The identity code.</value>
		public string IdentityCode
		{
			get { return identityCode; }
			set { identityCode = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// The raw accessor used by protobuf, which skips ParseIdentifier when reading.
		/// </summary>
		[ProtoMember(TAG_IDENTITYCODE, Name = FLD_IDENTITYCODE)]
		private string IdentityCode_
		{
			get { return identityCode; }
			set { identityCode = value; }
		}

		/// <summary>
		/// Gets or sets the insurance carrier.
		/// </summary>
		[ProtoMember(TAG_INSURANCECARRIER, Name = FLD_INSURANCECARRIER)]
		public InsuranceCarrier InsuranceCarrier
		{
			get { return insuranceCarrier; }
			set { insuranceCarrier = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is organ donor.
		/// </summary>
		/// <value>true if this instance is organ donor; otherwise, false.</value>
		[ProtoMember(TAG_ISORGANDONOR, Name = FLD_ISORGANDONOR)]
		public bool IsOrganDonor
		{
			get { return isOrganDonor; }
			set { isOrganDonor = value; }
		}

		/// <summary>
		/// Gets an unordered collection of medications
		/// </summary>
		[ProtoMember(TAG_MEDICATIONS, Name = FLD_MEDICATIONS)]
		public System.Collections.Generic.ICollection<string> Medications => medications;

		/// <summary>
		/// The organization under which the medical provider acts.
		/// </summary>
		[ProtoMember(TAG_ORGANIZATION, Name = FLD_ORGANIZATION)]
		public Organization Organization
		{
			get { return organization; }
			set { organization = value; }
		}

		/// <summary>
		/// Gets or sets the descriptor for the subject's primary physician.
		/// </summary>
		[ProtoMember(TAG_PHYSICIAN, Name = FLD_PHYSICIAN)]
		public ContactInformation Physician
		{
			get { return physician; }
			set { physician = value; }
		}

		/// <summary>
		/// Gets or sets the religion
		/// </summary>
		public string Religion
		{
			get { return religion; }
			set { religion = StringExtensions.ParseIdentifier(value); }
		}

		/// <summary>
		/// Religion is serialized through this raw accessor, so the normalizing setter is not
		/// applied on load.
		/// </summary>
		[ProtoMember(TAG_RELIGION, Name = FLD_RELIGION)]
		private string Religion_
		{
			get { return religion; }
			set { religion = value; }
		}

		#endregion Properties
	}
}
