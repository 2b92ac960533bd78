/*
 * Turns a Conduit item record into an Elledor tag object and its serialized bytes. MakeTag asks
 * MakeNewTag for a tag, writes it with Tag.Write, and wraps the object and the bytes in an
 * EncodedTag. MakeNewTag picks the tag type from the interface the item implements: assignment,
 * equipment, person or team. For a team it calls itself again for each member resource to fill the
 * company's people and equipment. After the type-specific step it copies organization and
 * qualification data into any tag that supports them, and it throws NotSupportedException for any
 * other item type.
 */
using System;
using Elledor.Tags;

namespace Elledor.App.Command
{
    /// <summary>
    /// Represents an encoded tag.
    /// </summary>
    internal sealed class EncodedTag
    {
        /// <summary>
        /// The three fields are set once in the constructor and only read through the getters;
        /// MakeTag fills raw from Tag.Write and passes null for rawShort.
        /// </summary>
        private readonly byte[] raw;
        private readonly byte[] rawShort;
        private readonly object tag;


        /// <summary>
        /// Initializes a new instance of the <see cref="EncodedTag" /> class with a specified
        /// tag and encoded value.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="raw">The raw encoding.</param>
        public EncodedTag(object tag, byte[] raw, byte[] rawShort = null)
        {
            this.raw = raw;
            this.rawShort = rawShort;
            this.tag = tag;
        }


        /// <summary>
        /// Gets the raw encoding.
        /// </summary>
        /// <value>The raw encoding, or null if it does not exist.</value>
        public byte[] Raw
        {
            get { return raw; }
        }

        /// <summary>
        /// Gets the short raw encoding.
        /// </summary>
        /// <value>The short raw encoding, or null if it does not exist.</value>
        public byte[] RawShort
        {
            get { return rawShort; }
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag
        {
            get { return tag; }
        }
    }

    /// <summary>
    /// Exposes some extension methods on <see cref="IItemInfo" />.
    /// </summary>
    static class IItemInfoExtensions
    {
        /// <summary>
        /// TAG_VERSION_DEFAULT points at version 4 and is the default value of MakeTag's version
        /// argument.
        /// </summary>
        public const int TAG_VERSION_4 = 4;
        public const int TAG_VERSION_DEFAULT = TAG_VERSION_4;

        /// <summary>
        /// Makes a tag.
        /// </summary>
        /// <param name="item">The item record.</param>
        /// <param name="version">The version of the tag to make.</param>
        /// <returns>Tag data.</returns>
        public static EncodedTag MakeTag(this Conduit.IItemInfo item, int version = TAG_VERSION_DEFAULT)
        {
            // The tag is built first and then cast back to Tag for serialization, so the
            // EncodedTag returned holds both the object and its bytes.
            object tag = MakeNewTag(item);
            byte[] raw = Tag.Write((Tag) tag, null);
            byte[] rawShort = null;

            return new EncodedTag(tag, raw, rawShort);
        }

        /// <summary>
        /// The interface tests run in order, so an item that implements more than one of them gets
        /// the tag of the first match; the organization and qualification steps then run on
        /// whatever tag was chosen.
        /// </summary>
        private static Elledor.Tags.Tag MakeNewTag(Conduit.IItemInfo item)
        {
            Elledor.Tags.Tag tag;

            #region Resource

            if (item is Conduit.IAssignmentInfo)
            {
                var assignment = (Conduit.IAssignmentInfo) item;

                tag = new Assignment
                {
                    IdentityCode = assignment.IdentityCode,
                    Level = assignment.Level,
                    Name = assignment.Name,
                };
            }
            else if (item is Conduit.IEquipmentInfo)
            {
                var equip = (Conduit.IEquipmentInfo) item;

                var t = new Equipment
                {
                    Description = equip.Description,
                    IdentityCode = equip.IdentityCode,
                    Make = equip.Make,
                    Model = equip.Model,
                };

                // DateTime.MinValue stands for no in-service date, so DateInService is left unset
                // in that case.
                if (equip.InServiceDate > DateTime.MinValue)
                {
                    t.DateInService = equip.InServiceDate;
                }
                // MfgDate is used as a year, and only values from 1 to 2999 are kept: for example
                // 2015 becomes 1 January 2015, while 0 or 3000 leaves DateOfManufacture unset.
                if (equip.MfgDate > 0 && equip.MfgDate < 3000)
                {
                    t.DateOfManufacture = new DateTime(Convert.ToInt32(equip.MfgDate), 1, 1);
                }

                tag = t;
            }

            #endregion

            #region Person

            else if (item is Conduit.IPersonInfo)
            {
                var person = (Conduit.IPersonInfo) item;

                // Responders become Personnel tags; every other person type becomes a Patient tag.
                if (person.PersonType == Conduit.ItemType.Responder)
                {
                    tag = new Personnel
                    {
                        Rank = person.Rank,
                        Role = person.Role,
                        SeatPosition = person.SeatPosition,
                    };
                }
                else
                {
                    var patient = new Patient
                    {
                        Class = person.Class.ToString(),
                    };
                    // An Unknown gender code leaves Gender unset; any other code that is not Male
                    // maps to Female, and the free-text Pii.Gender value is passed along with it.
                    if (person.Pii.GenderCode != global::Elledor.Common.Pii.GenderCode.Unknown)
                    {
                        patient.Gender = new CodedGenderValue(
                            person.Pii.GenderCode == global::Elledor.Common.Pii.GenderCode.Male ? Gender.Male : Gender.Female,
                            person.Pii.Gender);
                    }
                    // Triage is only set when Triage exists and carries a non-empty priority code.
                    if (person.Triage != null && !String.IsNullOrEmpty(person.Triage.PriorityCode))
                    {
                        patient.Triage = new CodedTriageValue(person.Triage.PriorityCode, person.Triage.PriorityName);
                    }

                    tag = patient;
                }

                #region IPersonTag properties

                // The cast requires both Personnel and Patient to implement IPersonTag, which lets
                // the name, identity and birth date be set once here for both branches.
                var personTag = (IPersonTag) tag;

                personTag.FirstName = person.FirstName;
                personTag.IdentityCode = person.IdentityCode;
                personTag.LastName = person.LastName;

                // birth date
                var date = person.Pii.BirthDate;
                // A birth date of DateTime.MinValue is treated as missing and is not copied.
                if (date > DateTime.MinValue)
                {
                    personTag.BirthDate = date;
                }

                #endregion
            }

            #endregion

            #region Team

            else if (item is Conduit.ITeamInfo)
            {
                // The team's NIMSType value is cast directly to the tags' NIMSType enum.
                var team = (Conduit.ITeamInfo) item;

                Company company = new Company
                {
                    Designation = team.Designation,
                    IdentityCode = team.IdentityCode,
                    Name = team.Name,
                    ResourceType = (Elledor.Tags.NIMSType) team.NIMSType,
                    SubKind = team.SubKind,
                };


                Personnel teamLeader = null;

                // Each person resource is built by a recursive MakeNewTag call and added to
                // People, and each equipment resource is added to Equipment; any other resource
                // type is skipped.
                foreach (Conduit.IResourceInfo resource in team.Resources)
                {
                    if (resource is Conduit.IPersonInfo)
                    {
                        var t = (Personnel) MakeNewTag(resource);
                        company.People.Add(t);
                        // When several members are flagged as leader, the last one in the loop
                        // becomes company.Leader.
                        if (((Conduit.IPersonInfo) resource).IsLeader)
                        {
                            teamLeader = t;
                        }
                    }
                    else if (resource is Conduit.IEquipmentInfo)
                    {
                        company.Equipment.Add((Equipment) MakeNewTag(resource));
                    }
                }

                if (teamLeader != null)
                {
                    company.Leader = teamLeader;
                }

                tag = company;
            }

            else
            {
                // An item that matches none of the four interfaces cannot be tagged.
                throw new NotSupportedException("The specified type is not supported.");
            }

            #endregion

            #region IOrganizationalTag

            // The organization's fields are copied into a new Organization, with Category derived
            // from OrgType through GetResourceCategory.
            if (tag is Elledor.Tags.IOrganizationalTag)
            {
                var organization = item.Organization;

                ((Elledor.Tags.IOrganizationalTag)tag).Organization = new Elledor.Tags.Organization()
                {
                    Category = organization.OrgType.GetResourceCategory(),
                    CountryCode = organization.OrgCountry,
                    IdentityCode = organization.OrgCode,
                    Name = organization.OrgName,
                    TerritoryCode = organization.OrgState,
                };

            }

            #endregion

            #region IQualificationTag

            // Qualifications are read through an IResourceInfo cast, and each one is wrapped in a
            // new Qualification and appended to the tag's existing collection.
            if (tag is Elledor.Tags.IQualifiedTag)
            {
                var qualifications = ((Conduit.IResourceInfo)item).Qualifications;
                var tagQualifications = ((Elledor.Tags.IQualifiedTag)tag).Qualifications;

                foreach (var quallification in qualifications)
                {
                    tagQualifications.Add(new Elledor.Tags.Qualification(quallification));
                }
            }

            #endregion

            return tag;
        }
    }
}
