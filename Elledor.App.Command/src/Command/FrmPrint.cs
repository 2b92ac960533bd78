/*
 * Shows one item's details (person, equipment, team or assignment) beside badge print settings,
 * and prints a badge for it when the dialog is closed with OK. The constructor sorts the item into
 * a type once, fills the labels and sets itemTypeName, which titles and the print job name reuse.
 * Closing with OK makes OnClosing validate the settings and call Print. Print selects the project
 * and design, builds one CPrintData through FillBadgeFields, checks it against the design's fields
 * and sends it by one of three printer paths. A failed print cancels the close so the user can
 * retry, and Printed and Config report the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Elledor.App.Command.Conduit;
using Elledor.App.Common.Validate;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.Pii;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.Tags;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
    public partial class FrmPrint : FrmGeneric
    {
        /// <summary>
        /// Item being shown and printed; Print reads it again for the job name, the tag and the
        /// badge fields.
        /// </summary>
        private IItemInfo _item;
        /// <summary>
        /// Assigned in every branch of the constructor's type checks, which is why it can be
        /// readonly.
        /// </summary>
        private readonly string itemTypeName;
        /// <summary>
        /// Font change handlers can run before the child controls exist (during base construction
        /// or InitializeComponent); this flag keeps them from touching the still-null label fields.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Reset at the start of each Print call and set true only when the printer call returned
        /// 0.
        /// </summary>
        private bool _printed;
        /// <summary>
        /// Passed to FillBadgeFields, which reads its Name for the Incident_Name field.
        /// </summary>
        private Incident _incident = null;

        public FrmPrint(IPrintConfig config, IItemInfo item, Incident incident)
        {
            _item = item;
            _incident = incident;
            InitializeComponent();
            _isInitialized = true;

            // Fonts are copied here once because the font change handlers only forward changes
            // made after _isInitialized is set.
            _ctrlSettings.AddPrintConfig(config);
            _ctrlSettings.Font = Font;
            _ctrlSettings.LabelFont = LabelFont;
            _grpItemDetails.Font = LabelFont;

            // The ID and organization labels are filled for every item type; the name and
            // more-info labels depend on the branch below.
            _lblId.Text = item.IdentityCode;
            _lblOrgId.Text = item.Organization.OrgCode;
            _lblId.Font = Font;
            _lblName.Font = Font;
            _lblOrgId.Font = Font;
            _lblMoreInfo.Font = Font;

            // The first matching interface wins, so an item implementing several of these is
            // labelled by the earliest check.
            if (item is IEquipmentInfo)
            {
                var equip = (IEquipmentInfo)item;
                itemTypeName = "Equipment";
                // Writes the converted date back onto the item itself, so FillBadgeFields later
                // prints the local-time value for DateInService.
                equip.InServiceDate = equip.InServiceDate.ToLocalTime();
                _lblName.Text = equip.Description;
                // The parts are joined with no separator between them and then trimmed.
                _lblMoreInfo.Text = new StringBuilder().Append(equip.MfgDate).Append(equip.Make).Append(equip.Model).ToString().Trim();
            }
            else if (item is IResourceParentInfo)
            {
                // Inside the resource-parent branch, teams show as "Company" and every other
                // resource parent as "Assignment".
                itemTypeName = (item is ITeamInfo) ? "Company" : "Assignment";
                _lblName.Text = ((IResourceParentInfo)item).Name;
            }
            else if (item is IPersonInfo)
            {
                var person = (IPersonInfo)item;
                var sb = new StringBuilder();
                if (person.PersonType == ItemType.Victim)
                {
                    itemTypeName = "Victim";
                    // Priority text appears only when a triage with a non-empty priority name
                    // exists; otherwise the more-info label stays empty.
                    if (person.Triage != null && !String.IsNullOrEmpty(person.Triage.PriorityName))
                    {
                        _lblMoreInfo.Text = "Priority " + person.Triage.PriorityName;
                    }
                }
                else
                {
                    itemTypeName = "Responder";
                    _lblMoreInfo.Text = person.Rank;
                }

                // Builds "Last, First Middle" and trims it. A last name "Doe" with first "Ann" and
                // no middle gives "Doe, Ann "; the trim leaves "Doe, Ann". With only a last name
                // the result is "Doe,", because Trim drops only the trailing space.
                if (!String.IsNullOrEmpty(person.LastName))
                {
                    sb.Append(person.LastName);
                    sb.Append(", ");
                }

                if (!String.IsNullOrEmpty(person.FirstName))
                {
                    sb.Append(person.FirstName);
                    sb.Append(' ');
                }

                if (!String.IsNullOrEmpty(person.MiddleName))
                {
                    sb.Append(person.MiddleName);
                }

                _lblName.Text = sb.ToString().Trim();
            }
            else
            {
                // Such items still display, but FillBadgeFields throws NotSupportedException for
                // them, and Print calls it before its try block.
                itemTypeName = "Unknown";
            }

            _ctrlSettings.Text = itemTypeName + " Print Settings";
            _grpItemDetails.Text = itemTypeName + " Details";

            // Covers a person with no name parts and any item whose branch set no name.
            if (String.IsNullOrEmpty(_lblName.Text))
            {
                _lblName.Text = "[None]";
            }
        }

        /// <summary>
        /// Returns the configuration selected in the settings control at read time, which can
        /// differ from the one passed to the constructor.
        /// </summary>
        public IPrintConfig Config
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            get { return _ctrlSettings.SelectedConfig; }
        }

        /// <summary>
        /// Callers read this after the dialog closes to learn whether the last print attempt
        /// succeeded.
        /// </summary>
        public bool Printed
        {
            get { return _printed; }
        }

        /// <summary>
        /// Only an OK close triggers validation and printing; any other close passes through
        /// unchanged.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (DialogResult == DialogResult.OK)
            {
                if (!_ctrlSettings.ValidateCurrentSelections())
                {
                    MessageForm.ShowMessage(this, "Some of your selections are invalid.", "Invalid Selection", MessageBoxIcon.Warning);
                    // Cancelling the close keeps the dialog open so the selections can be
                    // corrected.
                    e.Cancel = true;
                    return;
                }

                // A successful print lets the form close; a failed one cancels the close for
                // another attempt.
                e.Cancel = !Print();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Forwards later font changes to the labels and settings control, matching what the
            // constructor did.
            if (_isInitialized)
            {
                _lblId.Font = Font;
                _lblName.Font = Font;
                _lblOrgId.Font = Font;
                _lblMoreInfo.Font = Font;
                _ctrlSettings.Font = Font;
            }
        }

        protected override void OnLabelFontChanged(EventArgs e)
        {
            base.OnLabelFontChanged(e);

            // Label font goes to the settings control's labels and the details group box title.
            if (_isInitialized)
            {
                _ctrlSettings.LabelFont = LabelFont;
                _grpItemDetails.Font = LabelFont;
            }
        }

        /// <summary>
        /// Selects the design, builds and validates the badge data, then sends it by the first
        /// print path the project supports. Returns true only when the printer call returned 0.
        /// </summary>
        private bool Print()
        {
            _printed = false;
            // For a responder with identity code "R12" this gives "<product name> Badge,
            // (Responder) R12".
            string jobName = string.Format("{0} Badge, ({1}) {2}", ProductName, itemTypeName, _item.IdentityCode);

            var badgePrinter = _ctrlSettings.BadgePrinter;
            var config = _ctrlSettings.SelectedConfig;
            // Short-circuit evaluation means the design is selected only after the project
            // selection succeeded.
            if (!badgePrinter.SelectProject(config.BadgeProject) || !badgePrinter.SelectBadge(config.BadgeDesign))
            {
                MessageForm.ShowMessage(this, "Unable to open selected design for printing.", "Print Error", MessageBoxIcon.Warning);
                return false;
            }

            // The encoded tag supplies the Raw and RawShort values written to the barcode fields.
            var encodedTag = _item.MakeTag();
            var printData = new List<CPrintData> { FillBadgeFields(_item, encodedTag, _incident) };

            try
            {
                // let's see if we can send data to the printer
                var fields = badgePrinter.FieldsOnBadge(config.BadgeDesign);
                // Checks the data against the fields actually present on the selected design
                // before anything is sent.
                var result = badgePrinter.ValidateCPrintData(printData, fields);
                int printResult;
                if (!result.Result)
                {
                    // Any non-zero result counts as failure; this value lets the failed validation
                    // take the same failure path below with no print call made.
                    printResult = -10108;
                }
                else if (badgePrinter.SupportsManagedPrint(config.BadgeProject))
                {
                    printResult = badgePrinter.ManagedPrintProcessData(jobName, (short)1, (short)config.Copies, false, config.BadgePrinter, printData);
                }
                else if (badgePrinter.SupportsIQuickPrint(config.BadgeProject))
                {
                    // Quick print is handed the system temporary directory for its working files.
                    printResult = badgePrinter.QuickPrint(config.BadgeProject, config.BadgeDesign, false, jobName, (short)1, (short)config.Copies, false, config.BadgePrinter, printData, System.IO.Path.GetTempPath());
                }
                else
                {
                    printResult = badgePrinter.PrintData(config.BadgeProject, config.BadgeDesign, config.BadgePrinter, (short)config.Copies, (short)1, printData, false);
                }
                _printed = (printResult == 0);

                if (!_printed)
                {
                    // Output is cancelled on every failure. Validation errors are listed only when
                    // validation failed; a non-zero printer result gets the generic text alone.
                    badgePrinter.CancelOutput();
                    var msgSb = new StringBuilder("The data could not be sent to the printer.");
                    if (!result.Result)
                    {
                        foreach (AppError err in result.ErrorCollection)
                        {
                            msgSb.AppendLine().Append(err.Description);
                        }
                    }
                    MessageForm.ShowMessage(this, msgSb.ToString(), "Print Error", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                ErrorForm.ShowError(this, "An unexpected error occurred while attempting to print.", ex);
                Trace.WriteLine(string.Format("{0}: Print job '{1}' failed because of an error - {2}", DateTime.Now, jobName, ex));
            }

            return _printed;
        }

        /// <summary>
        /// Expands a small format language. F, L and M insert the full first, last or middle name,
        /// and f, l, m insert only its first character. A backslash copies the next character as
        /// is, and other characters are copied unless the most recent name token was empty. "L, F
        /// m." with Smith, John and Quincy gives "Smith, John Q."; with an empty middle name the
        /// '.' is dropped, giving "Smith, John"; with an empty last name the ", " is dropped,
        /// giving "John Q.".
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private static string FormatName(string format, string lastName = null, string firstName = null, string middleName = null)
        {
            var sb = new StringBuilder();
            bool literal = false;
            bool noStr = false;

            foreach (char c in format)
            {
                // An escaped character is appended even when the preceding name token was empty; a
                // trailing backslash appends nothing.
                if (literal)
                {
                    sb.Append(c);
                    literal = false;
                    continue;
                }

                string str = null;
                switch (c)
                {
                    case 'F':
                    case 'f':
                        str = firstName;
                        noStr = String.IsNullOrEmpty(str);
                        break;

                    case 'L':
                    case 'l':
                        str = lastName;
                        noStr = String.IsNullOrEmpty(str);
                        break;

                    case 'M':
                    case 'm':
                        str = middleName;
                        noStr = String.IsNullOrEmpty(str);
                        break;

                    case '\\':
                        literal = true;
                        break;

                    // noStr lasts until the next name token, so every separator after an empty
                    // name is suppressed, not just the first.
                    default:
                        if (!noStr)
                        {
                            sb.Append(c);
                        }
                        break;
                }

                // str is non-empty only for a name token with a value; the token letter's case
                // picks the full name or its first character.
                if (!String.IsNullOrEmpty(str))
                {
                    if (Char.IsUpper(c))
                    {
                        sb.Append(str);
                    }
                    else
                    {
                        sb.Append(str[0]);
                    }
                }
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Maps badge field names to values for one item. Issue-date, organization and incident
        /// fields come first, then fields for the first matching item type; any other type throws
        /// NotSupportedException.
        /// </summary>
        private static CPrintData FillBadgeFields(IItemInfo item, EncodedTag etag, Incident incident)
        {
            var printData = new CPrintData();
            // One captured time keeps the date and its day, month and year parts consistent with
            // each other.
            var now = DateTime.Now;

            printData.Set("Issue_Date", now);
            printData.Set("Issue_Day", now.ToString("dd"));
            printData.Set("Issue_Month", now.ToString("MM"));
            printData.Set("Issue_Year", now.ToString("yyyy"));
            printData.Set("Issue_Month_Long", now.ToString("MMMM"));
            printData.Set("Issue_Month_Short", now.ToString("MMM"));

            // set fields common to all items
            if (item.Organization != null)
            {
                IOrganization org = item.Organization;
                printData.Set("Organization_ID", org.OrgCode);

                printData.Set("Organization_Type", org.OrgType);
                printData.Set("Organization_Type_Code", org.OrgType);

                printData.Set("Organization_Name", org.OrgName);

                printData.Set("Organization_Country", org.OrgCountryName);
                printData.Set("Organization_Country_Code", org.OrgCountry);

                printData.Set("Organization_State", org.OrgStateName);
                printData.Set("Organization_State_Code", org.OrgState);
            }

            printData.Set("Incident_Name", incident.Name);

            // Only IResourceInfo items contribute a count; the team and responder branches write 0
            // otherwise.
            int qualCount = 0;
            if (item is IResourceInfo)
            {
                var qualifications = ((IResourceInfo)item).Qualifications;
                if (qualifications != null && qualifications.Count > 0)
                {
                    qualCount = qualifications.Count;
                    printData.Set("Qualification_Display", String.Join(", ", qualifications));
                }
            }

            if (item is ITeamInfo)
            {
                ITeamInfo team = (ITeamInfo)item;
                printData.Set(IncidentTTag.Fields.Barcode, etag.Raw, "Barcode");
                printData.Set(IncidentTTag.Fields.Role, team.Role);
                printData.Set(IncidentTTag.Fields.Name, ((IResourceParentInfo)team).Name);
                printData.Set(IncidentTTag.Fields.ID, item.IdentityCode);
                // The numeric type is shown as its enum member name with underscores turned into
                // spaces, so a member named A_B prints "A B".
                printData.Set(IncidentTTag.Fields.NIMSType, ((Enum_ResourceType)team.NIMSType).ToString().Replace('_', ' '));
                printData.Set(IncidentTTag.Fields.NIMSKind, NIMSKind.Teams);
                printData.Set(IncidentTTag.Fields.Designation, team.Designation);
                printData.Set(IncidentTTag.Fields.SubKind, team.SubKind);
                printData.Set(IncidentTTag.Fields.Number_Of_Qualifications, qualCount);

                if (team.Resources != null && team.Resources.Count > 0)
                {
                    // Leaders use the prefix "Leader " and are not counted; the first five
                    // non-leaders get Person01 to Person05 and later ones are skipped. Several
                    // leaders write the same keys, so the last one wins. Non-person resources are
                    // filtered out by OfType.
                    int personCount = 0;
                    foreach (IPersonInfo person in team.Resources.OfType<IPersonInfo>())
                    {
                        string prefix;
                        if (person.IsLeader)
                        {
                            prefix = "Leader ";
                        }
                        else if (++personCount <= 5)
                        {
                            prefix = "Person" + personCount.ToString("00");
                        }
                        else
                        {
                            continue;
                        }

                        // Keys are prefix plus suffix with no added space, for example
                        // "Person01First Name" or "Leader First Name".
                        printData.Set(prefix + "First Name", person.FirstName);
                        printData.Set(prefix + "Middle_Initial", person.MiddleName);
                        printData.Set(prefix + "Last Name", person.LastName);
                        printData.Set(prefix + "Name Suffix", person.NameSuffix);
                        printData.Set(prefix + "Name Title", person.NameTitle);
                        printData.Set(prefix + "Name Last First Mi", FormatName("L, F m.", person.LastName, person.FirstName, person.MiddleName));
                        printData.Set(prefix + "ID", person.IdentityCode);
                        printData.Set(prefix + "Rank", person.Rank);
                        printData.Set(prefix + "Role", person.Role);
                        printData.Set(prefix + "Seat Position", person.SeatPosition);
                    }
                }
            }
            else if (item is IAssignmentInfo)
            {
                printData.Set(IncidentATag.Fields.Assignment_Barcode, etag.Raw, "Barcode");
                printData.Set(IncidentATag.Fields.Assignment_Code, item.IdentityCode);
                printData.Set(IncidentATag.Fields.Assignment_Name, ((IResourceParentInfo)(IAssignmentInfo)item).Name);
            }
            else if (item is IPersonInfo)
            {
                var person = (IPersonInfo)item;
                // Victims and responders use some different key names, such as ID versus PID and
                // BP_Normal versus BP_Norm.
                bool isVictim = (person.PersonType == ItemType.Victim);

                // common person fields
                printData.Set("Last_Name", person.LastName);
                printData.Set("First_Name", person.FirstName);
                // "m" yields just the first character of the middle name, or an empty string when
                // it is missing.
                printData.Set("Middle_Initial", FormatName("m", null, null, person.MiddleName));

                printData.Set("Name_First_Last", FormatName("F L", person.LastName, person.FirstName, null));
                printData.Set("Name_Last_First", FormatName("L, F", person.LastName, person.FirstName, null));
                printData.Set("Name_First_Mi", FormatName("F m.", null, person.FirstName, person.MiddleName));
                printData.Set("Name_First_Mi_Last", FormatName("F m. L", person.LastName, person.FirstName, person.MiddleName));
                printData.Set("Name_Last_First_Mi", FormatName("L, F m.", person.LastName, person.FirstName, person.MiddleName));

                // All PII-based fields, including the ID or PID, are written only when the person
                // has PII.
                IPersonPii pii = person.Pii;
                if (pii != null)
                {
                    printData.Set(isVictim ? "ID" : "PID", person.IdentityCode);
                    printData.Set("Gender", pii.Gender);
                    printData.Set("Gender_Code", PiiHelper.FormatGenderCode(pii.GenderCode));
                    printData.Set("Hair", pii.HairColor);
                    printData.Set("Eyes", pii.EyeColor);
                    Elledor.Common.Pii.BloodType bloodType = pii.MedicalInformation.BloodType;
                    // Unknown, zero, minimum-date and unspecified-unit values are treated as
                    // unset, so those fields are left out rather than printed with placeholder
                    // values.
                    if (bloodType != Elledor.Common.Pii.BloodType.Unknown) printData.Set("Blood_Type", PiiHelper.FormatBloodType(bloodType));

                    Elledor.Common.Pii.BloodPressure bloodPressure = pii.MedicalInformation.BloodPressure;
                    if (bloodPressure.Diastolic > 0 && bloodPressure.Systolic > 0) printData.Set(isVictim ? "BP_Normal" : "BP_Norm", bloodPressure);

                    DateTime birthDate = pii.BirthDate;
                    if (birthDate > DateTime.MinValue) printData.Set("DOB", birthDate);

                    Measurement measurement = pii.Height;
                    if (measurement.Magnitude > 0 && measurement.Units != UnitOfMeasure.Unspecified)
                        printData.Set("Height", measurement);

                    measurement = pii.Weight;
                    if (measurement.Magnitude > 0 && measurement.Units != UnitOfMeasure.Unspecified)
                        printData.Set("Weight", measurement);

                    if (pii.Address.IsSet)
                    {
                        IAddress address = pii.Address;
                        printData.Set("City", address.City);
                        printData.Set("State", address.StateTerritoryName);
                        printData.Set("State_Code", address.StateTerritoryCode);
                        printData.Set("Zip", address.PostalCode);
                        printData.Set("Country", address.CountryName);
                        printData.Set("Country_Code", address.CountryCode);
                        // Address_1 and Address_2 are set only when the address has at least one
                        // or two lines.
                        if (((AddressablePiiObject)person.Pii).Address.Lines.Count > 0)
                        {
                            printData.Set("Address_1", address.Lines[0]);
                        }
                        if (((AddressablePiiObject)person.Pii).Address.Lines.Count > 1)
                        {
                            printData.Set("Address_2", address.Lines[1]);
                        }
                    }
                }

                // fields specific to victims or responders
                if (isVictim)
                {
                    printData.Set(IncidentPTag.Fields.Class, person.ClassString);

                    printData.Set(IncidentPTag.Fields.Patient_Barcode, etag.Raw, "Barcode");
                    ITriageInfo triage = person.Triage;
                    if (triage != null)
                    {
                        printData.Set(IncidentPTag.Fields.Triage_Code, triage.PriorityCode);
                        printData.Set(IncidentPTag.Fields.Triage_Level, triage.PriorityName);

                        printData.Set(IncidentPTag.Fields.Complaint, triage.Complaint);

                        printData.Set(IncidentPTag.Fields.Special_Need, triage.SpecialNeedsRefID);
                    }

                    if (pii != null)
                    {
                        int rp = pii.MedicalInformation.RestingPulse;
                        // A resting pulse of 0 is still printed; only negative values are skipped.
                        if (rp >= 0)
                        {
                            printData.Set(IncidentPTag.Fields.Pulse_Resting, rp);
                        }

                        string religion = pii.MedicalInformation.ReligionCode;
                        if (!String.IsNullOrEmpty(religion))
                        {
                            printData.Set(IncidentPTag.Fields.Religion, religion);
                        }

                        // License fields are written only when the license reports itself as set.
                        if (pii.DriverLicense.IsSet)
                        {
                            IDriverLicense license = pii.DriverLicense;
                            printData.Set(IncidentPTag.Fields.Drivers_License_Number, license.Number);
                            printData.Set(IncidentPTag.Fields.Drivers_License_Expiration, license.Expires);
                            printData.Set(IncidentPTag.Fields.Drivers_License_State, license.StateCode);
                        }
                    }
                }
                else
                {
                    // set responder fields
                    printData.Set(IncidentRTag.Fields.Number_Of_Qualifications, qualCount);
                    // The responder's barcode uses the full raw tag; the small barcode is added
                    // only when the tag has a short form.
                    printData.Set(IncidentRTag.Fields.Personnel_Barcode, etag.Raw, "Barcode");
                    printData.Set(IncidentRTag.Fields.Rank, person.Rank);
                    if (etag.RawShort != null) printData.Set(IncidentRTag.Fields.Personnel_Barcode_Small, etag.RawShort, "Barcode");
                }
            }
            else if (item is IEquipmentInfo)
            {
                IEquipmentInfo equip = (IEquipmentInfo)item;
                printData.Set(IncidentETag.Fields.Role, equip.Role);
                printData.Set(IncidentETag.Fields.ID, item.IdentityCode);
                printData.Set(IncidentETag.Fields.Description, equip.Description);
                printData.Set(IncidentETag.Fields.Mfg_Make, equip.Make);
                printData.Set(IncidentETag.Fields.Model, equip.Model);
                printData.Set(IncidentETag.Fields.Mfg_Date, equip.MfgDate);
                // Receives the local-time value written back by the constructor when the same item
                // object was shown in this form.
                printData.Set(IncidentETag.Fields.DateInService, equip.InServiceDate);
                printData.Set(IncidentETag.Fields.EquipmentType, equip.Type);
                printData.Set(IncidentETag.Fields.Equipment_Barcode, etag.Raw, "Barcode");
            }
            else
            {
                throw new NotSupportedException("Item type is not supported.");
            }

            return printData;
        }
    }
}
