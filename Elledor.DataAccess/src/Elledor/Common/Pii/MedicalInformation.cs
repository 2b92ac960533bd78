/*
 * Holds a person's medical record and moves it to and from XML. WriteXml writes one element, named
 * by the caller or "MedicalInformation". It writes each child only when that child carries data,
 * except IsOrganDonor, which is always written. ReadXml walks the sibling child elements and picks
 * a branch by element name, so child order does not matter. Allergies, medications, contacts and
 * history each write and read themselves inside their own wrapper elements. The copy constructor,
 * also used by Clone, gives the copy its own lists and history but shares the insurance, physician
 * and contact objects with the source.
 */
using System;
using System.Xml;

namespace Elledor.Common.Pii
{
    public class MedicalInformation : ICloneable
    {
        private PiiStringCollection _allergies;
        /// <summary>
        /// The default constructor leaves this unassigned, and WriteXml writes it only when both
        /// readings are above zero.
        /// </summary>
        private BloodPressure _bloodPressure;
        private BloodType _bloodType;
        /// <summary>
        /// Initialized here rather than in a constructor, so both constructors start from an empty
        /// collection; the copy constructor relies on that before adding the source's contacts.
        /// </summary>
        private PhoneContactCollection _emergencyContacts = new PhoneContactCollection();
        private MedicalHistory _history;
        private InsuranceInformation _insurance;
        private bool _isOrganDonor;
        private PiiStringCollection _medications;
        private PhysicianInfo _physician;
        private string _religionCode;
        /// <summary>
        /// The setter clamps negatives to 0, and WriteXml leaves out 0, so 0 means no reading;
        /// ReadXml assigns the field directly and does not go through that clamp.
        /// </summary>
        private int _restingPulse;
        private int _respirations;

        /// <summary>
        /// Ctor
        /// </summary>
        public MedicalInformation()
        {
            // Allergies
            _allergies = new PiiStringCollection(3, false);

            // BloodType
            _bloodType = BloodType.Unknown;

            // HealthHistory
            _history = new MedicalHistory();

            // Insurance
            _insurance = null;

            // Medications
            _medications = new PiiStringCollection(3, false);

            // Physician
            _physician = null;

            // ReligionCode
            _religionCode = string.Empty;

            // RestingPulse
            _restingPulse = 0;

            // Respiration
            _respirations = 0;

            // OrganDonor
            _isOrganDonor = false;
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="medicalInfo"></param>
        public MedicalInformation(MedicalInformation medicalInfo)
        {
            // Allergies
            _allergies = new PiiStringCollection(medicalInfo._allergies.Count, false);
            // The entries go into a new collection sized to the source count, so adding or
            // removing allergies on one object leaves the other unchanged.
            _allergies.AddRange(medicalInfo._allergies);

            // BloodPressure
            _bloodPressure = medicalInfo._bloodPressure;

            // BloodType
            _bloodType = medicalInfo._bloodType;

            // EmergencyContacts
            foreach (PhoneContact contact in medicalInfo._emergencyContacts)
                _emergencyContacts.Add(contact);

            // HealthHistory
            _history = new MedicalHistory(medicalInfo._history);

            // Insurance
            _insurance = medicalInfo._insurance;

            // Medications
            _medications = new PiiStringCollection(medicalInfo._medications.Count, false);
            // Same as allergies: the copy gets its own medication list.
            _medications.AddRange(medicalInfo._medications);

            // Physician
            _physician = medicalInfo._physician;

            // ReligionCode
            _religionCode = medicalInfo._religionCode;

            // RestingPulse
            _restingPulse = medicalInfo._restingPulse;

            // Respiration
            _respirations = medicalInfo._respirations;

            // OrganDonor
            _isOrganDonor = medicalInfo._isOrganDonor;
        }

        /// <summary>
        /// Allergies
        /// </summary>
        public PiiStringCollection Allergies { get { return _allergies; } }

        /// <summary>
        /// BloodPressure
        /// </summary>
        public BloodPressure BloodPressure { get { return _bloodPressure; } set { _bloodPressure = value; } }

        /// <summary>
        /// BloodType
        /// </summary>
        public BloodType BloodType { get { return _bloodType; } set { _bloodType = value; } }

        /// <summary>
        /// EmergencyContacts
        /// </summary>
        public IContactCollection EmergencyContacts { get { return _emergencyContacts; } }

        /// <summary>
        /// HealthHistory
        /// </summary>
        public MedicalHistory History { get { return _history; } }

        /// <summary>
        /// Insurance
        /// </summary>
        public InsuranceInformation Insurance { get { return _insurance; } set { _insurance = value; } }

        /// <summary>
        /// Medications
        /// </summary>
        public PiiStringCollection Medications { get { return _medications; } }

        /// <summary>
        /// ReligionCode
        /// </summary>
        public string ReligionCode { get { return _religionCode; } set { _religionCode = (null == value ? string.Empty : value); } }

        /// <summary>
        /// RestingPulse
        /// </summary>
        public int RestingPulse { get { return _restingPulse; } set { _restingPulse = (value < 0 ? 0 : value); } }

        /// <summary>
        /// Respirations
        /// </summary>
        public int Respirations { get { return _respirations; } set { _respirations = (value < 0 ? 0 : value); } }

        /// <summary>
        /// IsOrganDonor
        /// </summary>
        public bool IsOrganDonor { get { return _isOrganDonor; } set { _isOrganDonor = value; } }

        /// <summary>
        /// Physician
        /// </summary>
        public PhysicianInfo Physician { get { return _physician; } set { _physician = value; } }

        /// <summary>
        /// ICloneable.Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Built by the copy constructor, so the clone's Insurance, Physician and each
            // PhoneContact are the source's own instances.
            return new MedicalInformation(this);
        }

        /// <summary>
        /// Falls back to "MedicalInformation" when elementName is null or empty. PersonPii passes
        /// null, and its reader looks for that same name, so changing the default would stop a
        /// PersonPii from reading its medical data back.
        /// </summary>
        internal void WriteXml(XmlWriter xWriter, string elementName)
        {
            if (!string.IsNullOrEmpty(elementName))
                xWriter.WriteStartElement(elementName);
            else
                xWriter.WriteStartElement("MedicalInformation");

            // Allergies and medications are always handed to the collection; whether an empty list
            // still writes a wrapper element is up to the collection.
            _allergies.WriteXml(xWriter, "Allergies", "Allergy");

            // If either value is 0 or below, the reading counts as absent and no element is
            // written.
            if (_bloodPressure.Diastolic > 0 && _bloodPressure.Systolic > 0)
                xWriter.WriteElementString("BloodPressure", _bloodPressure.ToString());

            if (BloodType.Unknown != _bloodType)
                xWriter.WriteElementString("BloodType", PiiHelper.FormatBloodType(_bloodType));

            _emergencyContacts.WriteXml(xWriter, "EmergencyContacts");

            _history.WriteXml(xWriter, "History");

            // Written only if insurance exists and has a company or a policy number; each child is
            // left out on its own when empty, so an object with only a policy number yields an
            // Insurance element holding just Policy.
            if (null != _insurance && (_insurance.Company.Length > 0 || _insurance.PolicyNumber.Length > 0))
            {
                xWriter.WriteStartElement("Insurance");
                if (_insurance.Company.Length > 0)
                    xWriter.WriteElementString("Company", _insurance.Company);
                if (_insurance.PolicyNumber.Length > 0)
                    xWriter.WriteElementString("Policy", _insurance.PolicyNumber);
                xWriter.WriteEndElement(); //-- </Insurance> --//
            }

            // Written even when false, unlike the other scalar fields, so the read-back always
            // carries an explicit donor flag.
            xWriter.WriteStartElement("IsOrganDonor");
            xWriter.WriteValue(_isOrganDonor);
            xWriter.WriteEndElement();

            _medications.WriteXml(xWriter, "Medications", "Medication");

            // Same rule as Insurance: a non-empty name or a non-null phone number; the phone is
            // written through PhoneNumber's string conversion.
            if (null != _physician && (_physician.Name.Length > 0 || null != _physician.PhoneNumber))
            {
                xWriter.WriteStartElement("Physician");
                if (_physician.Name.Length > 0)
                    xWriter.WriteElementString("Name", _physician.Name);
                if (null != _physician.PhoneNumber)
                    xWriter.WriteElementString("Phone", (string)_physician.PhoneNumber);
                xWriter.WriteEndElement(); // </Physician>
            }

            if (!string.IsNullOrEmpty(_religionCode))
                xWriter.WriteElementString("ReligionCode", _religionCode);

            // Zero means no reading, so a pulse of 0 is not written, and ReadXml then leaves the
            // field as it was.
            if (_restingPulse > 0)
            {
                xWriter.WriteStartElement("RestingPulse");
                xWriter.WriteValue(_restingPulse);
                xWriter.WriteEndElement();
            }

            if (_respirations > 0)
            {
                xWriter.WriteStartElement("Respirations");
                xWriter.WriteValue(_respirations);
                xWriter.WriteEndElement();
            }

            xWriter.WriteEndElement(); // </MedicalInformation> //
            // Pushes buffered output out once the element is closed.
            xWriter.Flush();
        }

        /// <summary>
        /// Expects a reader that sits on the first node inside the MedicalInformation element and
        /// is bounded to that element's subtree, as PersonPii supplies. The loop stops only when
        /// Read returns false, so an unbounded reader would consume the rest of the document. Each
        /// branch consumes its own element; unknown elements are skipped.
        /// </summary>
        internal void ReadXml(XmlReader xReader)
        {
            do
            {
                if (xReader.IsStartElement("Allergies"))
                {
                    // An empty Allergies element has no children and no end tag, so it is skipped
                    // instead of being opened as a subtree.
                    if (xReader.IsEmptyElement)
                        xReader.Skip();
                    else
                    {
                        // The subtree reader keeps the collection's reading inside this element;
                        // disposing it leaves the outer reader on the Allergies end tag, which the
                        // loop condition then reads past.
                        using (XmlReader xr = xReader.ReadSubtree())
                        {
                            // The first Read puts the new subtree reader on the Allergies start
                            // tag, and ReadStartElement moves past it to the first item.
                            xr.Read();
                            xr.ReadStartElement("Allergies"); // </Allergies> //
                            _allergies.ReadXml(xr, "Allergy");
                        }
                    }
                }
                else if (xReader.IsStartElement("BloodPressure"))
                    _bloodPressure = BloodPressure.Parse(xReader.ReadString());
                else if (xReader.IsStartElement("BloodType"))
                    _bloodType = PiiHelper.ParseBloodType(xReader.ReadString());
                else if (xReader.IsStartElement("EmergencyContacts"))
                {
                    if (xReader.IsEmptyElement)
                        xReader.Skip();
                    else
                    {
                        using (XmlReader xr = xReader.ReadSubtree())
                        {
                            xr.Read();
                            xr.ReadStartElement(); // </EmergencyContacts> //
                            _emergencyContacts.ReadXml(xr);
                        }
                    }
                }
                else if (xReader.IsStartElement("History"))
                {
                    using (XmlReader xr = xReader.ReadSubtree())
                    {
                        xr.Read();
                        // Moves past the History start tag so MedicalHistory.ReadXml begins at the
                        // first child.
                        xr.ReadStartElement(); // </History> //
                        _history.ReadXml(xr);
                    }
                }
                else if (xReader.IsStartElement("Insurance"))
                {
                    string company = null;
                    string policyNumber = null;

                    using (XmlReader xr = xReader.ReadSubtree())
                    {
                        xr.Read();
                        xr.ReadStartElement(); // </Insurance> //
                        // Same loop shape as the outer one; the subtree reader ends at the
                        // Insurance end tag, so this loop cannot run past it.
                        do
                        {
                            if (xr.IsStartElement("Company"))
                                company = xr.ReadString();
                            else if (xr.IsStartElement("Policy"))
                                policyNumber = xr.ReadString();
                            else
                                xr.Skip();
                        } while (xr.IsStartElement() || xr.Read());
                    }
                    // _insurance is replaced only when at least one child was found; an Insurance
                    // element with neither child leaves the current value, possibly null, in
                    // place.
                    if (null != company || null != policyNumber)
                        _insurance = new InsuranceInformation(company, policyNumber);
                }
                else if (xReader.IsStartElement("IsOrganDonor"))
                    _isOrganDonor = xReader.ReadElementContentAsBoolean();
                else if (xReader.IsStartElement("Medications"))
                {
                    if (xReader.IsEmptyElement)
                        xReader.Skip();
                    else
                    {
                        using (XmlReader xr = xReader.ReadSubtree())
                        {
                            xr.Read();
                            xr.ReadStartElement("Medications"); // </Medications> //
                            _medications.ReadXml(xr, "Medication");
                        }
                    }
                }
                else if (xReader.IsStartElement("Physician"))
                {
                    string name = null;
                    PhoneNumber phoneNumber = null;

                    using (XmlReader xr = xReader.ReadSubtree())
                    {
                        xr.Read();
                        xr.ReadStartElement("Physician"); // </Physician> //
                        do
                        {
                            if (xr.IsStartElement("Name"))
                                name = xr.ReadString();
                            else if (xr.IsStartElement("Phone"))
                                phoneNumber = new PhoneNumber(xr.ReadString());
                            else
                                xr.Skip();
                        } while (xr.IsStartElement() || xr.Read());
                    }
                    // Same rule as insurance: a Physician element with neither Name nor Phone
                    // keeps the existing physician, and a missing child reaches the constructor as
                    // null.
                    if (null != phoneNumber || null != name)
                        _physician = new PhysicianInfo(name, phoneNumber);
                }
                else if (xReader.IsStartElement("ReligionCode"))
                    _religionCode = xReader.ReadString();
                else if (xReader.IsStartElement("RestingPulse"))
                    _restingPulse = xReader.ReadElementContentAsInt();
                else if (xReader.IsStartElement("Respirations"))
                    _respirations = xReader.ReadElementContentAsInt();
                else
                    xReader.Skip();
            } while (xReader.IsStartElement() || xReader.Read());
        }
    }
}
