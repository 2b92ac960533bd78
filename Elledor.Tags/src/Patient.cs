using System;
using System.Collections.Generic;
using Elledor.Tags.IO;
using Elledor.Tags.Validation;
using Elledor.Tags.Variables;
using ProtoBuf;

namespace Elledor.Tags
{
    #region Serialization

    [ProtoContract]
    public sealed partial class Patient
    {
        /// <summary>
        /// These numbers are the protobuf field numbers on the wire. Changing or reusing one breaks
        /// reading tags that were already written.
        /// </summary>
        const int TAG_IDENTITYCODE = 1;
        const int TAG_TRIAGETIME = 2;
        const int TAG_TRIAGE = 3;
        const int TAG_GENDER = 4;//codedGenderValue
        const int TAG_LASTNAME = 5;
        const int TAG_FIRSTNAME = 6;
        const int TAG_CLASS = 7;
        const int TAG_BIRTHDATE = 8; //DateTime
        const int TAG_EXPIRATIONDATE = 9; //DateTime

        /// <summary>
        /// Field 10 has only a getter. protobuf-net adds decoded items to the existing set, so the
        /// set must be created in the constructor.
        /// </summary>
        const int TAG_SPECIALNEEDS = 10;//collection
        const int TAG_ADDRESS = 11;//PostalAddress
        const int TAG_PARENTIDENTITYCODE = 12;

        #region Properties

        PostalAddress address;
        DateTime? birthDate;
        string pclass;
        string firstName;
        CodedGenderValue gender;
        string identityCode;
        string lastName;
        string parentIdentityCode;
        readonly TransformHashSet<string> specialNeeds;
        CodedTriageValue triage;
        DateTime? triageTime;

        /// <summary>
        /// Private mirrors of the public properties. They skip ParseIdentifier and date checks, so
        /// deserialized values are stored exactly as read.
        /// </summary>
        [ProtoMember(TAG_ADDRESS, Name = FLD_ADDRESS)]
        PostalAddress Address_
        {
            get { return address; }
            set { address = value; }
        }

        [ProtoMember(TAG_BIRTHDATE, Name = "BirthDate")]
        DateTime? BirthDate_
        {
            get { return birthDate; }
            set { birthDate = value; }
        }

        [ProtoMember(TAG_CLASS, Name = FLD_CLASS)]
        string Class_
        {
            get { return pclass; }
            set { pclass = value; }
        }

        /// <summary>
        /// ExpirationDate storage lives in the base class; this override exists only so the value
        /// gets a field number in this contract.
        /// </summary>
        [ProtoMember(TAG_EXPIRATIONDATE, Name = "ExpirationDate")]
        protected override DateTime? ExpirationDate_
        {
            get { return base.ExpirationDate_; }
            set { base.ExpirationDate_ = value; }
        }

        [ProtoMember(TAG_FIRSTNAME, Name = "FirstName")]
        string FirstName_
        {
            get { return firstName; }
            set { firstName = value; }
        }

        [ProtoMember(TAG_GENDER, Name = FLD_GENDER)]
        CodedGenderValue Gender_
        {
            get { return gender; }
            set { gender = value; }
        }

        [ProtoMember(TAG_IDENTITYCODE, Name = FLD_IDENTITYCODE)]
        string IdentityCode_
        {
            get { return identityCode; }
            set { identityCode = value; }
        }

        [ProtoMember(TAG_LASTNAME, Name = "LastName")]
        string LastName_
        {
            get { return lastName; }
            set { lastName = value; }
        }

        [ProtoMember(TAG_PARENTIDENTITYCODE, Name = FLD_PARENTIDENTITYCODE)]
        string ParentIdentityCode_
        {
            get { return parentIdentityCode; }
            set { parentIdentityCode = value; }
        }

        [ProtoMember(TAG_SPECIALNEEDS, Name = FLD_SPECIALNEEDS)]
        ICollection<string> SpecialNeeds_
        {
            get { return specialNeeds; }
        }

        [ProtoMember(TAG_TRIAGE, Name = FLD_TRIAGE)]
        CodedTriageValue Triage_
        {
            get { return triage; }
            set { triage = value; }
        }

        [ProtoMember(TAG_TRIAGETIME, Name = FLD_TRIAGETIME)]
        DateTime? TriageTime_
        {
            get { return triageTime; }
            set { triageTime = value; }
        }
        #endregion Properties
    }

    #endregion Serialization

    /// <summary>
    /// Represents a patient tag.
    /// </summary>
    public sealed partial class Patient : Tag, IPersonTag
    {
        #region Fields

        /// <summary>
        /// Contains the name of the Address field.
        /// </summary>
        const string FLD_ADDRESS = "Address";

        /// <summary>
        /// Contains the name of the Class field.
        /// </summary>
        const string FLD_CLASS = "Class";

        /// <summary>
        /// Contains the name of the Gender field.
        /// </summary>
        const string FLD_GENDER = "Gender";

        /// <summary>
        /// Contains the name of the ParentIdentityCode field.
        /// </summary>
        const string FLD_PARENTIDENTITYCODE = "ParentIdentityCode";

        /// <summary>
        /// Contains the name of the SpecialNeeds field.
        /// </summary>
        const string FLD_SPECIALNEEDS = "SpecialNeeds";

        /// <summary>
        /// Contains the name of the Triage field.
        /// </summary>
        const string FLD_TRIAGE = "Triage";

        /// <summary>
        /// Contains the name of the TriageTime field.
        /// </summary>
        const string FLD_TRIAGETIME = "TriageTime";

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="Patient"/> class.
        /// </summary>
        public Patient()
            : base()
        {
            // Membership ignores case, and each added need is normalized through ParseIdentifier.
            // This relies on TransformHashSet applying the transform on add.
            specialNeeds = new TransformHashSet<string>(StringComparer.OrdinalIgnoreCase,
                                                        s => s.ParseIdentifier());
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="patient">The <see cref="Patient"/> instance to copy.</param>
        public Patient(Patient patient)
            : base(patient)
        {
            // The address is copied so that the clone and the source do not share a mutable
            // PostalAddress.
            address = patient.address != null ? new PostalAddress(patient.address) : null;
            birthDate = patient.birthDate;
            firstName = patient.firstName;
            gender = patient.gender;
            identityCode = patient.identityCode;
            lastName = patient.lastName;

            parentIdentityCode = patient.parentIdentityCode;
            pclass = patient.pclass;

            triage = patient.triage;
            triageTime = patient.triageTime;

            // The special-needs set gets its own copy so that changes to the clone do not affect
            // the original's needs.
            specialNeeds = new TransformHashSet<string>(patient.specialNeeds);
        }

   
        /// <summary>
        /// Gets or sets the address of the patient.
        /// </summary>
        /// <value>A <c>PostalAddress</c> instance describing the place of residence (address, city, state, etc) of the person.</value>
        public PostalAddress Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Gets or sets the birthdate of the patient.
        /// Is nullable.
        /// </summary>
        /// <exception cref="ArgumentException"><c>ElledorValidationException</c> raised when the birthdate does not conform to this definition.</exception>
        /// <value>A <c>DateTime</c> instance of the person's date of birth.</value>
        public DateTime? BirthDate
        {
            get { return birthDate; }
            // DateField.GetDate decides what is stored and may throw for a date it rejects.
            set { DateField.GetDate(value, out birthDate); }
        }

        /// <summary>
        /// Gets or sets the class of the Patient.
        /// </summary>
        /// <value>A <see cref="string"/> representing the patient's class.</value>
        public string Class
        {
            get { return pclass; }
            // Blank or whitespace becomes null, and other text is upper-cased. For example, " "
            // becomes null and "abc" becomes "ABC". The same applies to the name and identity
            // setters below.
            set { pclass = value.ParseIdentifier(); }
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        /// <returns>A deep clone of this instance.</returns>
        public override object Clone()
        {
            // Deep only as far as the copy constructor goes. Address and special needs are
            // duplicated, and the other fields are values or immutable strings.
            return new Patient(this);
        }

        #endregion ICloneable Members

       

        /// <summary>
        /// Gets or sets the first name of the patient.
        /// </summary>
        /// <value>A <see cref="string"/> representing the person's first name.</value>
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value.ParseIdentifier(); }
        }

        /// <summary>
        /// Gets or sets the gender of the patient.
        /// </summary>
        /// <value>A <see cref="CodedGenderValue"/> value of the person's gender.</value>
        public CodedGenderValue Gender
        {
            get { return gender; }
            set { gender = value; }
        }

        /// <summary>
        /// Gets or sets the identity code of the patient.
        /// </summary>
        /// <value>A <see cref="string"/> of at most 15 characters identifying the patient.</value>
        public string IdentityCode
        {
            get { return identityCode; }
            set { identityCode = value.ParseIdentifier(); }
        }

        /// <summary>
        /// Gets or sets the last (or family) name of the patient.
        /// </summary>
        /// <value>A <see cref="string"/> representing the person's last name.</value>
        public string LastName
        {
            get { return lastName; }
            set { lastName = value.ParseIdentifier(); }
        }

        /// <summary>
        /// Gets or sets the parents identity.
        /// This patient might be a child and therefore another patient who has a triage tag.
        /// </summary>
        /// <value>An identifier in the form of a <see cref="string"/>.</value>
        public string ParentIdentityCode
        {
            get { return parentIdentityCode; }
            set { parentIdentityCode = value.ParseIdentifier(); }
        }

        /// <summary>
        /// Gets the special needs for the patient.
        /// </summary>
        /// <value>A <see cref="ICollection&lt;string&gt;"/> where each member is a special need.</value>
        public ICollection<string> SpecialNeeds
        {
            get { return specialNeeds; }
        }
        /// <summary>
        /// Validates a single special need on behalf of the TransformHashSet instance.
        /// This checks its length, which must not exceed 15.
        /// </summary>
        /// <param name="specialNeed"></param>
        /// <returns>ValidationResult.InvalidLength if the special need is too long; otherwise ValidationResult.Ok.</returns>
        ValidationResult CheckNeed(string specialNeed)
        {
                // Throws on a null element. The limit of 15 matches the identity code length
                // below.
                if (specialNeed.Length > 15)
                {
                    return ValidationResult.InvalidLength;
                }

                return ValidationResult.Ok;
        }

        /// <summary>
        /// Returns a string that represents the current instance.
        /// </summary>
        /// <returns>A string that represents the current instance.</returns>
        public override string ToString()
        {
            return this.MakeString();
        }

        #region Serialization

      

        /// <summary>
        /// Gets or sets the triage level.
        /// </summary>
        /// <value>A <c>CodedTriageValue</c> value representing the patient's triage level color.</value>
        public CodedTriageValue Triage
        {
            get { return triage; }
            set { triage = value; }
        }

        /// <summary>
        /// Gets or sets the time that triage level was determined.
        /// Can be null.
        /// </summary>
        /// <exception cref="ArgumentException"><c>ElledorValidationException</c> raised when the triage time does not conform to this definition.</exception>
        /// <value>A <c>DateTime?</c> value representing the time the patient's triage value was determined.</value>
        public DateTime? TriageTime
        {
            get
            {
                return triageTime;
            }
            set
            {
                // DateTimeField.GetDateTime decides what is stored and may throw for a value it
                // rejects.
                DateTimeField.GetDateTime(value, out triageTime);
            }
        }

        /// <summary>
        /// Returns a protocol buffers-compatible byte representation of the current instance.
        /// </summary>
        /// <param name="stream">The destination <see cref="System.IO.Stream"/>.</param>
        /// <returns>A <see cref="PayloadType"/> value identifying the type of stream written.</returns>
        protected override PayloadType Serialize(
            System.IO.Stream stream)
        {
            // protobuf-net writes only the ProtoMember-tagged private properties above, not the
            // public ones.
            Serializer.Serialize(stream, this);

            // The returned type tells the reader which class to rebuild from the payload, so it
            // must stay Patient.
            return PayloadType.Patient;
        }

        #endregion Serialization
        
        #region Validation

        /// <summary>
        /// Retrieves a collection of fields to validate.
        /// </summary>
        /// <returns>A <see cref="FieldCollection" /> that contains the fields to validate.</returns>
        /// 
        protected override FieldCollection GetFields()
        {
            // Validation reads the backing fields directly. This includes values set through
            // deserialization, which never went through the public setters.
            FieldCollection fields = base.GetFields();
            fields.Add(new Field<PostalAddress>(FLD_ADDRESS) { Value = address });
            fields.Add(new DateField("BirthDate") { Value = birthDate });
            // Class is checked against lowercase characters, but the Class setter upper-cases its
            // value. A class set through the property is therefore checked as stored, in upper
            // case.
            fields.Add(new StringField(FLD_CLASS, Characters.Lowercase) { Value = pclass });
            fields.Add(new StringField("FirstName", 0, 25) { Value = firstName });
            // IdentityCode is the only required string. Since blank input is stored as null, a
            // blank code fails here.
            fields.Add(new StringField(FLD_IDENTITYCODE, 0, MAXL_IDENTITYCODE, true) { Value = identityCode });
            fields.Add(new StringField("LastName", 0, 25) { Value = lastName });
            fields.Add(new StringField(FLD_PARENTIDENTITYCODE, 0, MAXL_IDENTITYCODE) { Value = parentIdentityCode });
            fields.Add(new EnumerableField<string>(FLD_SPECIALNEEDS, CheckNeed)
                           { Value = specialNeeds });
            fields.Add(new DateTimeField(FLD_TRIAGETIME, true) { Value = triageTime });
            fields.Add(new Field<CodedGenderValue>(FLD_GENDER) { Value = gender });
            fields.Add(new Field<CodedTriageValue>(FLD_TRIAGE, true) { Value = triage });

            return fields;
        }

        #endregion Validation

      }
}
