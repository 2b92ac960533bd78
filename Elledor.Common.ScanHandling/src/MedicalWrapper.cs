/*
 * Gives a single property surface over a tag-model Medical record or a scanned IMedicalBarcode.
 * Plain values pass straight through. Composite values (circulatory baseline, insurance,
 * physician, emergency contacts) are assembled from the barcode's flat strings on first read and
 * cached in private fields, which a Medical source never touches. Composites are built only when
 * their required strings are present, so BaselineMedicalInfo, Insurance and Physician can return
 * null. Organization is the one cache used for both source types, and CreateSalamanderIdentity
 * depends on it together with IdentityCode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Elledor.Tags;
using ScannerTags = Elledor.App.Common.Barcode;
using ValidateTags = Elledor.App.Common.Validate.Proxy;

namespace Elledor.Common.ScanHandling
{
    public sealed class MedicalWrapper : ScanWrapper
    {
        public MedicalWrapper(object medical)
            : base(medical)
        {
            if (!(medical is Medical || medical is ScannerTags.IMedicalBarcode))
            { throw new System.ArgumentException("Unsupported type."); }
        }

        public ICollection<string> Allergies
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).Allergies;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    return ((ScannerTags.IMedicalBarcode)source).Allergy;
                }

                // This is reached only if Source is neither type. The empty array satisfies
                // ICollection<string> but is fixed-size, so Add on it throws
                // NotSupportedException.
                return new System.String[0];
            }
        }

        public BaseMedicalInformation BaselineMedicalInfo
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).BaselineMedicalInfo;
                }
                // The null check makes the barcode composite a one-time build. If none of the
                // three fields has data, nothing is cached, so the checks run again on every read
                // and null is returned.
                if (source is ScannerTags.IMedicalBarcode && this.circulatory == null)
                {
                    var medical = (ScannerTags.IMedicalBarcode)source;

                    // assume lack of blood pressure, type, pulse means no data
                    if (!string.IsNullOrEmpty(medical.PulseResting) || !string.IsNullOrEmpty(medical.BloodType) || !string.IsNullOrEmpty(medical.BloodPressure))
                    {
                        Int32 pulse;
                        // A missing or non-numeric PulseResting leaves pulse at 0 instead of
                        // failing; for example, "72" gives 72, while "" or "n/a" gives 0.
                        Parsers.TryParse(medical.PulseResting, out pulse);

                        // Only one of the three fields needs data to get here. BloodPressure
                        // therefore goes through its explicit string conversion, and BloodType
                        // through ToBloodType, even when their own strings are empty.
                        this.circulatory = new BaseMedicalInformation
                        {
                            BloodPressure = (BloodPressure)medical.BloodPressure,
                            BloodType = BloodTypeExtensions.ToBloodType(medical.BloodType),
                            RestingPulse = pulse
                        };
                    }
                }

                return this.circulatory;
            }
        }

        protected override ValidateTags.SalIdentity CreateSalamanderIdentity()
        {
            var org = this.Organization;
            // IdentityCode is passed twice after the four organization codes, in the positions
            // where EquipmentWrapper passes its identity code and then Description.
            return new ValidateTags.SalIdentityMedical(
                org.CountryCode,
                org.TerritoryCode,
                org.CategoryCode,
                org.IdentityCode,
                this.IdentityCode,
                this.IdentityCode,
                System.Int32.MinValue
            );
        }

        public ICollection<ContactInformation> EmergencyContacts
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).EmergencyContacts;
                }
                // Built only when both the contact name and phone are non-empty, giving a
                // one-element array.
                if (source is ScannerTags.IMedicalBarcode && this.emergencyContacts == null)
                {
                    var medical = (ScannerTags.IMedicalBarcode)source;

                    if (!string.IsNullOrEmpty(medical.EmergencyContact) && !string.IsNullOrEmpty(medical.EmergencyContactPhone))
                    {
                        this.emergencyContacts = new[]
                        {
                            new ContactInformation
                            {
                                // Numbers = { ... } below is a collection initializer, so it calls
                                // Add on the Numbers collection the new ContactInformation already
                                // holds rather than assigning one. The phone is always tagged
                                // Work.
                                Name = medical.EmergencyContact,
                                Numbers =
                                {
                                    new PhoneNumberInformation
                                    {
                                        Number = (PhoneNumber)medical.EmergencyContactPhone,
                                        NumberClass = PhoneNumberClass.Work
                                    }
                                }
                            }
                        };
                    }
                }

                // Unlike the other composites, a missing contact is cached as an empty array, so
                // the barcode path never returns null and is not re-examined on later reads. The
                // Medical branch above returns its own collection without reaching this.
                if (this.emergencyContacts == null) { this.emergencyContacts = new ContactInformation[0]; }
                return this.emergencyContacts;
            }
        }

        public Gender Gender
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).Gender;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    // The barcode's raw gender value is mapped by ToGender; default(Gender) below
                    // applies only when Source matches neither type.
                    return GenderExtensions.ToGender(((ScannerTags.IMedicalBarcode)source).Gender);
                }

                return default(Gender);
            }
        }

        public string IdentityCode
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).IdentityCode;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    // For a barcode, the identity code is the PID field.
                    return ((ScannerTags.IMedicalBarcode)source).PID;
                }

                return null;
            }
        }

        public InsuranceCarrier Insurance
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).InsuranceCarrier;
                }
                // Both carrier name and policy number must be present. Otherwise nothing is cached
                // and null is returned, and the check repeats on the next read.
                if (source is ScannerTags.IMedicalBarcode && this.insurance == null)
                {
                    var medical = (ScannerTags.IMedicalBarcode)source;

                    if (!string.IsNullOrEmpty(medical.InsuranceCarrier) && !string.IsNullOrEmpty(medical.PolicyNumber))
                    {
                        this.insurance = new InsuranceCarrier
                        {
                            Name = medical.InsuranceCarrier,
                            PolicyNumber = medical.PolicyNumber
                        };
                    }
                }

                return this.insurance;
            }
        }

        public bool IsOrganDonor
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).IsOrganDonor;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    // The grouped alternation is anchored at both ends, so the whole value must be
                    // "y"/"yes", "t"/"true" or "1", case-insensitively, with optional surrounding
                    // whitespace. A null OrganDonor throws ArgumentNullException.
                    return Regex.IsMatch(
                        ((ScannerTags.IMedicalBarcode)source).OrganDonor,
                        @"\A\s*(?:y(?:es)?|t(?:rue)?|1)\s*\z",
                        RegexOptions.Compiled | RegexOptions.IgnoreCase);
                }

                return default(bool);
            }
        }

        public ICollection<string> Medications
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).Medications;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    return ((ScannerTags.IMedicalBarcode)source).Medication;
                }

                // Same empty, fixed-size fallback as Allergies.
                return new System.String[0];
            }
        }

        public OrganizationWrapper Organization
        {
            get
            {
                // Cached for both source types, so once an OrganizationWrapper is built it is
                // reused for the life of this instance.
                if (this.organization == null)
                {
                    var source = this.Source;

                    if (source is Medical)
                    {
                        this.organization = new OrganizationWrapper(((Medical)source).Organization);
                    }
                    else if (source is ScannerTags.IMedicalBarcode)
                    {
                        // The barcode itself is wrapped, so it must also be an Organization or
                        // IBarcodeOrganization; otherwise OrganizationWrapper's type check rejects
                        // it with ArgumentException.
                        this.organization = new OrganizationWrapper(source);
                    }
                }

                return this.organization;
            }
        }

        public ContactInformation Physician
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).Physician;
                }
                if (source is ScannerTags.IMedicalBarcode && this.physician == null)
                {
                    var medical = (ScannerTags.IMedicalBarcode)source;

                    // Same rule as EmergencyContacts, with name and phone both required, but here
                    // a miss leaves null and is re-checked on each read.
                    if (!string.IsNullOrEmpty(medical.PhysicianName) && !string.IsNullOrEmpty(medical.PhysicianPhone))
                    {
                        this.physician = new ContactInformation
                        {
                            Name = medical.PhysicianName,
                            Numbers =
                            {
                                new PhoneNumberInformation
                                {
                                    Number = (PhoneNumber)medical.PhysicianPhone,
                                    NumberClass = PhoneNumberClass.Work
                                }
                            }
                        };
                    }
                }

                return this.physician;
            }
        }

        public string Religion
        {
            get
            {
                var source = this.Source;

                if (source is Medical)
                {
                    return ((Medical)source).Religion;
                }
                if (source is ScannerTags.IMedicalBarcode)
                {
                    return ((ScannerTags.IMedicalBarcode)source).Religion;
                }

                return null;
            }
        }

        /// <summary>
        /// These are per-instance caches that stay null until their getters build them. Only
        /// organization is ever written for a Medical source.
        /// </summary>
        private BaseMedicalInformation circulatory;
        private InsuranceCarrier insurance;
        private OrganizationWrapper organization;
        private ContactInformation physician;
        private ICollection<ContactInformation> emergencyContacts;
    }
}
