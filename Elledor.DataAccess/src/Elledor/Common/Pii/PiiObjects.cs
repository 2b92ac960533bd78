/*
 * Defines the two concrete records, an organization and a person, plus the phone contact that
 * MedicalInformation keeps as emergency contacts. OrganizationPii and PersonPii plug into the base
 * XML cycle: PiiObject.WriteXml opens the type's element and calls OnWriteXml, and
 * PiiObject.ReadXml passes each child element to OnHandleElement, skipping it when that returns
 * false. Both overrides call the AddressablePiiObject version first, so the address is written
 * first and Address elements are claimed before any other check. Copy constructors, reached
 * through Clone, give each copy its own collections and most sub-records, while PersonPii's copy
 * shares its phone number instances.
 */
using System;
using System.Xml;

namespace Elledor.Common.Pii
{
	/// <summary>
	/// OrganizationPii
	/// </summary>
	public sealed class OrganizationPii : AddressablePiiObject, IOrganizationPii
	{
		private PhoneNumberCollection _phoneNumbers;
		private string _url;

		/// <summary>
		/// Ctor
		/// </summary>
		public OrganizationPii() : base(PiiType.Organization)
		{
			_phoneNumbers = new PhoneNumberCollection();
			_url = string.Empty;
		}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="pii"></param>
		public OrganizationPii(OrganizationPii pii)
			: base(pii)
		{
			// The copy gets a new collection filled by CopyTo from the source, so adding numbers
			// to one organization does not change the other.
			_url = pii._url;
			_phoneNumbers = new PhoneNumberCollection();
			pii._phoneNumbers.CopyTo(_phoneNumbers);
		}

        /// <summary>
        /// ICloneable.Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new OrganizationPii(this);
        }

		/// <summary>
		/// IOrganizationPii.PhoneNumbers
		/// </summary>
		public IPhoneNumberCollection PhoneNumbers { get { return _phoneNumbers; } }

		/// <summary>
		///  IOrganizationPii.Url
		/// </summary>
		public string Url { get { return _url; } set { _url = (null == value ? string.Empty : value); } }

		/// <summary>
		/// The base writes the address first, then phone numbers under the collection's default
		/// element name (null is passed), and Url only when it is non-empty.
		/// </summary>
		protected override void OnWriteXml(XmlWriter xWriter)
		{
			base.OnWriteXml(xWriter);
			_phoneNumbers.WriteXml(xWriter, null);
			if (!string.IsNullOrEmpty(_url))
				xWriter.WriteElementString("Url", _url);
		}

		/// <summary>
		/// Returns true for every element it consumes, including an empty PhoneNumbers element it
		/// skips; false hands the element back to PiiObject.ReadXml, which skips it.
		/// </summary>
		protected override bool OnHandleElement(XmlReader xReader)
		{
			if (base.OnHandleElement(xReader))
				return true;

			if (xReader.IsStartElement("PhoneNumbers"))
			{
				if (xReader.IsEmptyElement)
					xReader.Skip();
				else
				{
					using (XmlReader xr = xReader.ReadSubtree())
					{
						xr.Read();
						xr.ReadStartElement("PhoneNumbers"); // </PhoneNumbers> //
						_phoneNumbers.ReadXml(xr);
					}
				}
			}
			else if (xReader.IsStartElement("Url"))
				_url = xReader.ReadString();
			else
				return false;
			return true;
		}
	}

	/// <summary>
	/// PersonPii
	/// </summary>
	public sealed class PersonPii : AddressablePiiObject, IPersonPii
	{
		/// <summary>
		/// MinValue means no birth date: the default constructor sets it, and OnWriteXml writes the
		/// element only for dates strictly between MinValue and MaxValue.
		/// </summary>
		private DateTime _birthDate;
		private CreditCard _creditCard;
		private DriverLicense _driverLicense;
		private string _emailAddress;
		private string _eyeColor;
		/// <summary>
		/// The four phone fields may be null, meaning none; GetPhoneNumbers and SetPhoneNumbers map
		/// each one to a single category.
		/// </summary>
		private PhoneNumber _faxPhone;
		private string _gender;
		private GenderCode _genderCode;
		private string _hairColor;
		private Measurement _height;
		private PhoneNumber _homePhone;
		private MedicalInformation _medicalInformation;
		private MilitaryId _militaryId;
		private PhoneNumber _mobilePhone;
		private string _mothersMaidenName;
		private string _socialSecurityNumber;
		private Measurement _weight;
		private PhoneNumber _workPhone;

		/// <summary>
		/// Ctor
		/// </summary>
		public PersonPii() : base(PiiType.Person)
		{
			_birthDate = DateTime.MinValue;
			// Sub-records are created up front so OnWriteXml and OnHandleElement can call them
			// without null checks; phone numbers start null instead.
			_creditCard = new CreditCard();
			_driverLicense = new DriverLicense();
			_emailAddress = string.Empty;
			_eyeColor = string.Empty;
			_faxPhone = null;
			_gender = string.Empty;
			_genderCode = GenderCode.Unknown;
			_hairColor = string.Empty;
			_height = new Measurement();
			_homePhone = null;
			_medicalInformation = new MedicalInformation();
			_militaryId = new MilitaryId();
			_mobilePhone = null;
			_mothersMaidenName = string.Empty;
			_socialSecurityNumber = string.Empty;
			_weight = new Measurement();
			_workPhone = null;
		}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="pii"></param>
		public PersonPii(PersonPii pii)
			: base(pii)
		{
			_birthDate = pii._birthDate;
			_creditCard = new CreditCard(pii._creditCard);
			_driverLicense = new DriverLicense(pii._driverLicense);
			_emailAddress = pii._emailAddress;
			_eyeColor = pii._eyeColor;
			// Phone numbers are shared with the source by reference, while credit card, license,
			// medical information and military ID get their own copies through their copy
			// constructors.
			_faxPhone = pii._faxPhone;
			_gender = pii._gender;
			_genderCode = pii._genderCode;
			_hairColor = pii._hairColor;
			_height = pii._height;
			_homePhone = pii._homePhone;
			_medicalInformation = new MedicalInformation(pii._medicalInformation);
			_militaryId = new MilitaryId(pii._militaryId);
			_mobilePhone = pii._mobilePhone;
			_mothersMaidenName = pii._mothersMaidenName;
			_socialSecurityNumber = pii._socialSecurityNumber;
			_weight = pii._weight;
			_workPhone = pii._workPhone;
		}

        /// <summary>
        /// ICloneable.Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new PersonPii(this);
        }

		/// <summary>
		/// IPersonPii.BirthDate
		/// </summary>
		public DateTime BirthDate { get { return _birthDate; } set { _birthDate = value; } }

		/// <summary>
		/// IPersonPii.CreditCard
		/// </summary>
		public ICreditCard CreditCard { get { return _creditCard; } }

		/// <summary>
		/// IPersonPii.DriverLicense
		/// </summary>
		public IDriverLicense DriverLicense { get { return _driverLicense; } }

		/// <summary>
		/// IPersonPii.EmailAddress
		/// </summary>
		public string EmailAddress { get { return _emailAddress; } set { _emailAddress = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.EyeColor
		/// </summary>
		public string EyeColor { get { return _eyeColor; } set { _eyeColor = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.FaxPhone
		/// </summary>
		public PhoneNumber FaxPhone { get { return _faxPhone; } set { _faxPhone = value; } }

		/// <summary>
		/// IPersonPii.Gender
		/// </summary>
		public string Gender { get { return _gender; } set { _gender = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.GenderCode
		/// </summary>
		public GenderCode GenderCode { get { return _genderCode; } set { _genderCode = value; } }

		/// <summary>
		/// IPersonPii.HairColor
		/// </summary>
		public string HairColor { get { return _hairColor; } set { _hairColor = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.Height
		/// </summary>
		public Measurement Height { get { return _height; } set { _height = value; } }

		/// <summary>
		/// IPersonPii.HomePhone
		/// </summary>
		public PhoneNumber HomePhone { get { return _homePhone; } set { _homePhone = value; } }

		/// <summary>
		/// IPersonPii.MedicalInformation
		/// </summary>
		public MedicalInformation MedicalInformation { get { return _medicalInformation; } }

		/// <summary>
		/// IPersonPii.MilitaryId
		/// </summary>
		public IMilitaryId MilitaryId { get { return _militaryId; } }

		/// <summary>
		/// IPersonPii.MobilePhone
		/// </summary>
		public PhoneNumber MobilePhone { get { return _mobilePhone; } set { _mobilePhone = value; } }

		/// <summary>
		/// IPersonPii.MothersMaidenName
		/// </summary>
		public string MothersMaidenName { get { return _mothersMaidenName; } set { _mothersMaidenName = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.SocialSecurityNumber
		/// </summary>
		public string SocialSecurityNumber { get { return _socialSecurityNumber; } set { _socialSecurityNumber = (null == value ? string.Empty : value); } }

		/// <summary>
		/// IPersonPii.Weight
		/// </summary>
		public Measurement Weight { get { return _weight; } set { _weight = value; } }

		/// <summary>
		/// IPersonPii.WorkPhone
		/// </summary>
		public PhoneNumber WorkPhone { get { return _workPhone; } set { _workPhone = value; } }

		/// <summary>
		/// IPersonPii.GetPhoneNumbers
		/// </summary>
		/// <returns></returns>
		public IPhoneNumberCollection GetPhoneNumbers()
		{
			// Builds a new collection on every call and puts each non-null phone in its category,
			// so a null phone leaves its category empty; adding to the returned collection does
			// not change these fields.
			PhoneNumberCollection phoneNumberCollection = new PhoneNumberCollection();
			if (null != _faxPhone)
				phoneNumberCollection[PhoneNumberCategory.Fax].Add(_faxPhone);
			if (null != _homePhone)
				phoneNumberCollection[PhoneNumberCategory.Home].Add(_homePhone);
			if (null != _mobilePhone)
				phoneNumberCollection[PhoneNumberCategory.Mobile].Add(_mobilePhone);
			if (null != _workPhone)
				phoneNumberCollection[PhoneNumberCategory.Work].Add(_workPhone);
			return phoneNumberCollection;
		}

		/// <summary>
		/// IPersonPii.SetPhoneNumbers
		/// </summary>
		/// <param name="phoneNumbers"></param>
		/// <param name="resetCurrentValues"></param>
		public void SetPhoneNumbers(IPhoneNumberCollection phoneNumbers, bool resetCurrentValues)
		{
			// When resetCurrentValues is false, a category with no entries keeps its current
			// number; when true, it becomes null. For example, input with two Home numbers and
			// nothing else, with reset false, sets _homePhone to the first Home number and leaves
			// fax, mobile and work as they were.
			if (resetCurrentValues)
			{
				_faxPhone = null;
				_homePhone = null;
				_mobilePhone = null;
				_workPhone = null;
			}

			// Only the first number in each category is kept; any further entries are ignored.
			if (phoneNumbers[PhoneNumberCategory.Fax].Count > 0)
				_faxPhone = phoneNumbers[PhoneNumberCategory.Fax][0];
			if (phoneNumbers[PhoneNumberCategory.Home].Count > 0)
				_homePhone = phoneNumbers[PhoneNumberCategory.Home][0];
			if (phoneNumbers[PhoneNumberCategory.Mobile].Count > 0)
				_mobilePhone = phoneNumbers[PhoneNumberCategory.Mobile][0];
			if (phoneNumbers[PhoneNumberCategory.Work].Count > 0)
				_workPhone = phoneNumbers[PhoneNumberCategory.Work][0];
		}

		protected override void OnWriteXml(XmlWriter xWriter)
		{
			base.OnWriteXml(xWriter);
			// Written as four-digit year, two-digit month and two-digit day with no separators;
			// reading goes through PiiHelper.ParseDate.
			if (DateTime.MinValue < _birthDate && _birthDate < DateTime.MaxValue)
				xWriter.WriteElementString("BirthDate", _birthDate.ToString("yyyyMMdd"));

			// Credit card and driver license are always handed off; what they write when empty is
			// up to them.
			_creditCard.WriteXml(xWriter, "CreditCard");
			_driverLicense.WriteXml(xWriter, "DriverLicense");

			// The element is spelled Emailaddress here and in OnHandleElement; both must change
			// together, or saved email addresses will be skipped on read.
			if (!string.IsNullOrEmpty(_emailAddress))
				xWriter.WriteElementString("Emailaddress", _emailAddress);
			if (!string.IsNullOrEmpty(_eyeColor))
				xWriter.WriteElementString("EyeColor", _eyeColor);
			if (null != _faxPhone)
				xWriter.WriteElementString("FaxPhone", (string)_faxPhone);
			// A non-empty Gender also writes GenderCode, even when that is Unknown; without Gender
			// text, GenderCode is written only when it is not Unknown.
			if (!string.IsNullOrEmpty(_gender))
			{
				xWriter.WriteElementString("Gender", _gender);
				xWriter.WriteElementString("GenderCode", PiiHelper.FormatGenderCode(_genderCode));
			}
			else if (GenderCode.Unknown != _genderCode)
				xWriter.WriteElementString("GenderCode", PiiHelper.FormatGenderCode(_genderCode));

			if (!string.IsNullOrEmpty(_hairColor))
				xWriter.WriteElementString("HairColor", _hairColor);

			_height.WriteXml(xWriter, "Height");

			if (null != _homePhone)
				xWriter.WriteElementString("HomePhone", (string)_homePhone);

			_militaryId.WriteXml(xWriter, "MilitaryId");
			if (null != _mobilePhone)
				xWriter.WriteElementString("MobilePhone", (string)_mobilePhone);
			// Passing null makes MedicalInformation use its default element name, which is the
			// name OnHandleElement looks for.
			_medicalInformation.WriteXml(xWriter, null);
			if (!string.IsNullOrEmpty(_mothersMaidenName))
				xWriter.WriteElementString("MothersMaidenName", _mothersMaidenName);
			if (!string.IsNullOrEmpty(_socialSecurityNumber))
				xWriter.WriteElementString("SocialSecurityNumber", _socialSecurityNumber);

			_weight.WriteXml(xWriter, "Weight");

			if (null != _workPhone)
				xWriter.WriteElementString("WorkPhone", (string)_workPhone);
		}

		/// <summary>
		/// Plain fields are read with ReadString. CreditCard, DriverLicense, Height, MilitaryId and
		/// Weight receive the reader still on their own start element, while MedicalInformation
		/// gets a subtree reader already past its start tag. Returning false lets the base loop
		/// skip the element.
		/// </summary>
		protected override bool OnHandleElement(XmlReader xReader)
		{
			if (base.OnHandleElement(xReader))
				return true;
			else if (xReader.IsStartElement("BirthDate"))
				_birthDate = PiiHelper.ParseDate(xReader.ReadString());
			else if (xReader.IsStartElement("CreditCard"))
				_creditCard.ReadXml(xReader);
			else if (xReader.IsStartElement("DriverLicense"))
				_driverLicense.ReadXml(xReader);
			else if (xReader.IsStartElement("Emailaddress"))
				_emailAddress = xReader.ReadString();
			else if (xReader.IsStartElement("EyeColor"))
				_eyeColor = xReader.ReadString();
			else if (xReader.IsStartElement("FaxPhone"))
				_faxPhone = new PhoneNumber(xReader.ReadString());
			else if (xReader.IsStartElement("Gender"))
				_gender = xReader.ReadString();
			else if (xReader.IsStartElement("GenderCode"))
				_genderCode = PiiHelper.ParseGenderCode(xReader.ReadString());
			else if (xReader.IsStartElement("HairColor"))
				_hairColor = xReader.ReadString();
			else if (xReader.IsStartElement("Height"))
				_height.ReadXml(xReader);
			else if (xReader.IsStartElement("HomePhone"))
				_homePhone = new PhoneNumber(xReader.ReadString());
			else if (xReader.IsStartElement("MedicalInformation"))
			{
				// An empty MedicalInformation element is skipped, so the record keeps whatever it
				// already holds.
				if (xReader.IsEmptyElement)
					xReader.Skip();
				else
				{
					// Bounding the reader to this subtree is what stops the loop in
					// MedicalInformation.ReadXml at the MedicalInformation end tag.
					using (XmlReader xr = xReader.ReadSubtree())
					{
						xr.Read();
						xr.ReadStartElement(); // </MedicalInformation> //
						_medicalInformation.ReadXml(xr);
					}
				}
			}
			else if (xReader.IsStartElement("MilitaryId"))
				_militaryId.ReadXml(xReader);
			else if (xReader.IsStartElement("MobilePhone"))
				_mobilePhone = new PhoneNumber(xReader.ReadString());
			else if (xReader.IsStartElement("MothersMaidenName"))
				_mothersMaidenName = xReader.ReadString();
			else if (xReader.IsStartElement("SocialSecurityNumber"))
				_socialSecurityNumber = xReader.ReadString();
			else if (xReader.IsStartElement("Weight"))
				_weight.ReadXml(xReader);
			else if (xReader.IsStartElement("WorkPhone"))
				_workPhone = new PhoneNumber(xReader.ReadString());
			else
				return false;
			return true;
		}
	}

	/// <summary>
	/// PhoneContact
	/// </summary>
	public sealed class PhoneContact : ICloneable
	{
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="contact"></param>
        public PhoneContact(PhoneContact contact)
        {
            // The field initializer has already created an empty _phoneNumbers, so Clear leaves it
            // empty before CopyTo fills it from the source.
            if (null == contact) throw new ArgumentNullException();
            _name = contact._name;
            _phoneNumbers.Clear();
            contact._phoneNumbers.CopyTo(_phoneNumbers);
        }

		public PhoneContact(string name)
		{
			// Null becomes an empty name and other names are trimmed; the phone collection starts
			// empty from its initializer.
			_name = (null == name ? string.Empty : name.Trim());	// allow empty string
		}

		public PhoneContact(string name, PhoneNumberCollection phoneNumbers)
		{
			_name = (null == name ? string.Empty : name.Trim());	// allow empty string
			_phoneNumbers.Clear();
			phoneNumbers.CopyTo(_phoneNumbers);
		}

		public string Name { get { return _name; } }

		public IPhoneNumberCollection PhoneNumbers { get { return _phoneNumbers; } }

        /// <summary>
        /// Explicit interface implementation, so callers must cast to ICloneable to clone a
        /// contact.
        /// </summary>
        object ICloneable.Clone()
        {
            return new PhoneContact(this);
        }

		/// <summary>
		/// Opens a PhoneContact element unless a name is given, leaves out Name when it is empty,
		/// and always hands off the phone numbers; unlike MedicalInformation.WriteXml, it does not
		/// flush.
		/// </summary>
		internal void WriteXml(XmlWriter xWriter, string elementName)
		{
			if (string.IsNullOrEmpty(elementName))
				xWriter.WriteStartElement("PhoneContact");
			else
				xWriter.WriteStartElement(elementName);

			if (!string.IsNullOrEmpty(_name))
				xWriter.WriteElementString("Name", _name);
			_phoneNumbers.WriteXml(xWriter, null);
			xWriter.WriteEndElement();
		}

		/// <summary>
		/// Walks the contact's children until Read returns false, so it expects a reader bounded to
		/// one contact element. If Name appears more than once, the last one wins; PhoneNumbers
		/// content goes to the collection's own ReadXml.
		/// </summary>
		internal void ReadXml(XmlReader xReader)
		{
			do
			{
				if (xReader.IsStartElement("Name"))
				{
					_name = xReader.ReadString();
					if (null == _name) _name = string.Empty;
				}
				else if (xReader.IsStartElement("PhoneNumbers"))
				{
					// An empty PhoneNumbers element is skipped rather than opened as a subtree.
					if (xReader.IsEmptyElement)
						xReader.Skip();
					else
					{
						using (XmlReader xr = xReader.ReadSubtree())
						{
							xr.Read();
							xr.ReadStartElement();
							_phoneNumbers.ReadXml(xr);
						}
					}
				}
				else
					xReader.Skip();
			} while (xReader.IsStartElement() || xReader.Read());
		}

		#region Private Fields
		private string _name;
		/// <summary>
		/// Created by the initializer, so every constructor, including the name-only one, has a
		/// collection to fill or return.
		/// </summary>
		private PhoneNumberCollection _phoneNumbers = new PhoneNumberCollection();
		#endregion
	}
}
