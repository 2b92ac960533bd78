namespace Elledor.App.Command
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Elledor.Tags;

    public partial class FrmMedicalInfo : Form
    {
        private const string PHONE_FORMAT = "{0}: {1}";

        public FrmMedicalInfo(Elledor.Common.ScanHandling.MedicalWrapper barcode)
        {
            InitializeComponent();

            this.UpdateMedical(barcode);
        }

        public void UpdateMedical(Elledor.Common.ScanHandling.MedicalWrapper barcode)
        {
            this.bloodPressure.Text = null;
            this.bloodType.Text = null;
            this.gender.Text = null;
            this.insuranceCompany.Text = null;
            this.organDonor.Text = null;
            this.policyNumber.Text = null;
            this.religion.Text = null;
            this.restingPulse.Text = null;
            this.physicianName.Text = null;
            this.allergies.Items.Clear();
            this.medications.Items.Clear();
            this.emergencyContacts.Items.Clear();
            this.physicianPhones.Items.Clear();
            this.respirations.Text = null;

            if (barcode != null)
            {
                this.religion.Text = barcode.Religion;
                this.organDonor.Text = barcode.IsOrganDonor ? Command.Properties.Resources.txt_yes : Command.Properties.Resources.txt_no;
                string txt_gender;
                if (barcode.Gender == Gender.Female)
                    txt_gender = Command.Properties.Resources.txt_gender_female;
                else if (barcode.Gender == Gender.Male)
                    txt_gender = Command.Properties.Resources.txt_gender_male;
                else
                    txt_gender = Command.Properties.Resources.txt_gender_unknown;
                this.gender.Text = txt_gender;
                BaseMedicalInformation bmi = barcode.BaselineMedicalInfo;
                if (bmi != null)
                {
                    this.bloodPressure.Text = (string)bmi.BloodPressure;
                    this.bloodType.Text = bmi.BloodType.GetString();
                    this.restingPulse.Text = bmi.RestingPulse.ToString();
                    this.respirations.Text = bmi.Respirations.ToString();
                }

                InsuranceCarrier insurance = barcode.Insurance;
                if (insurance != null)
                {
                    this.insuranceCompany.Text = insurance.Name;
                    this.policyNumber.Text = insurance.PolicyNumber;
                }

                ContactInformation physician = barcode.Physician;
                if (physician != null)
                {
                    this.physicianName.Text = physician.Name;
                    this.physicianPhones.BeginUpdate();
                    ICollection<PhoneNumberInformation> numbers = physician.Numbers;
                    if (numbers.Count > 0)
                        foreach (PhoneNumberInformation pi in numbers)
                            this.physicianPhones.Items.Add(DisplayPhone(pi));
                    else
                        this.physicianPhones.Items.Add(Command.Properties.Resources.txt_none);
                    this.physicianPhones.SelectedIndex = 0;
                    this.physicianPhones.EndUpdate();
                }

                this.emergencyContacts.BeginUpdate();
                this.emergencyContacts.Items.Clear();
                foreach (ContactInformation c in barcode.EmergencyContacts.OrderBy(contact => contact.Name))
                {
                    ListViewItem item = GetListViewItem(c);
                    if (item != null)
                        this.emergencyContacts.Items.Add(item);
                }
                this.emergencyContacts.EndUpdate();

                UpdateList(this.allergies, barcode.Allergies);
                UpdateList(this.medications, barcode.Medications);
            }
        }

        private static ListViewItem GetListViewItem(ContactInformation contact)
        {
            string primary = null;
            string secondary = null;
            foreach (PhoneNumberInformation number in contact.Numbers)
                if (primary == null)
                    primary = DisplayPhone(number);
                else if (secondary == null)
                {
                    secondary = DisplayPhone(number);
                    break;
                }
            return primary != null ? new ListViewItem(contact.Name) { SubItems = { primary, secondary } } : null;
        }

        private static string DisplayPhone(PhoneNumberInformation pi)
        {
            string result = null;
            if (pi != null)
            {
                string label;
                switch (pi.NumberClass)
                {
                    case PhoneNumberClass.Home:
                        label = Command.Properties.Resources.txt_phone_home;
                        break;

                    case PhoneNumberClass.Mobile:
                        label = Command.Properties.Resources.txt_phone_mobile;
                        break;

                    case PhoneNumberClass.Work:
                        label = Command.Properties.Resources.txt_phone_work;
                        break;

                    default:
                        label = Command.Properties.Resources.txt_phone_other;
                        break;
                }
                result = string.Format(PHONE_FORMAT, label, pi.Number);
            }
            return result;
        }

        private static void UpdateList(ListView view, ICollection<string> items)
        {
            view.BeginUpdate();
            view.Items.Clear();
            if ((items != null) && (items.Count > 0))
                foreach (string i in items.OrderBy(i => i))
                    view.Items.Add(i);
            else
                view.Items.Add(Command.Properties.Resources.txt_none);
            view.EndUpdate();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FrmMedicalInfo));
            this.organDonor = new System.Windows.Forms.TextBox();
            this.organDonorLabel = new System.Windows.Forms.Label();
            this.bloodType = new System.Windows.Forms.TextBox();
            this.gender = new System.Windows.Forms.TextBox();
            this.genderLabel = new System.Windows.Forms.Label();
            this.bloodTypeLabel = new System.Windows.Forms.Label();
            this.policyNumber = new System.Windows.Forms.TextBox();
            this.policyNumberLabel = new System.Windows.Forms.Label();
            this.insuranceCompany = new System.Windows.Forms.TextBox();
            this.insuranceCompanyLabel = new System.Windows.Forms.Label();
            this.restingPulse = new System.Windows.Forms.TextBox();
            this.restingPulseLabel = new System.Windows.Forms.Label();
            this.bloodPressure = new System.Windows.Forms.TextBox();
            this.bloodPressureLabel = new System.Windows.Forms.Label();
            this.religion = new System.Windows.Forms.TextBox();
            this.religionLabel = new System.Windows.Forms.Label();
            this.tabs = new System.Windows.Forms.TabControl();
            this.allergiesTab = new System.Windows.Forms.TabPage();
            this.allergies = new System.Windows.Forms.ListView();
            this.medicationsTab = new System.Windows.Forms.TabPage();
            this.medications = new System.Windows.Forms.ListView();
            this.emergencyContactsTab = new System.Windows.Forms.TabPage();
            this.emergencyContacts = new System.Windows.Forms.ListView();
            this.contactNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contactPrimaryNumberCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.contactSecondaryNumberCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.medicalCareTab = new System.Windows.Forms.TabPage();
            this.medicalCareLayout = new System.Windows.Forms.TableLayoutPanel();
            this.physicianPhones = new System.Windows.Forms.ComboBox();
            this.physicianPhonesLabel = new System.Windows.Forms.Label();
            this.physicianName = new System.Windows.Forms.TextBox();
            this.physicianNameLabel = new System.Windows.Forms.Label();
            this.backButton = new Elledor.UIControls.Windows.Controls.HoverButton();
            this.primaryInfoLayout = new System.Windows.Forms.TableLayoutPanel();
            this.baselineMedicalGroup = new System.Windows.Forms.GroupBox();
            this.baselineMedicalLayout = new System.Windows.Forms.TableLayoutPanel();
            this.respirationsLabel = new System.Windows.Forms.Label();
            this.respirations = new System.Windows.Forms.TextBox();
            this.otherInfoGroup = new System.Windows.Forms.GroupBox();
            this.otherInfoLayout = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.tabs.SuspendLayout();
            this.allergiesTab.SuspendLayout();
            this.medicationsTab.SuspendLayout();
            this.emergencyContactsTab.SuspendLayout();
            this.medicalCareTab.SuspendLayout();
            this.medicalCareLayout.SuspendLayout();
            this.primaryInfoLayout.SuspendLayout();
            this.baselineMedicalGroup.SuspendLayout();
            this.baselineMedicalLayout.SuspendLayout();
            this.otherInfoGroup.SuspendLayout();
            this.otherInfoLayout.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // organDonor
            // 
            this.organDonor.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.organDonor.BackColor = System.Drawing.SystemColors.Window;
            this.organDonor.Location = new System.Drawing.Point(114, 4);
            this.organDonor.Margin = new System.Windows.Forms.Padding(4);
            this.organDonor.Name = "organDonor";
            this.organDonor.ReadOnly = true;
            this.organDonor.Size = new System.Drawing.Size(206, 27);
            this.organDonor.TabIndex = 162;
            // 
            // organDonorLabel
            // 
            this.organDonorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.organDonorLabel.AutoSize = true;
            this.organDonorLabel.Location = new System.Drawing.Point(4, 8);
            this.organDonorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.organDonorLabel.Name = "organDonorLabel";
            this.organDonorLabel.Size = new System.Drawing.Size(102, 19);
            this.organDonorLabel.TabIndex = 161;
            this.organDonorLabel.Text = "Organ Donor";
            // 
            // bloodType
            // 
            this.bloodType.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.bloodType.BackColor = System.Drawing.SystemColors.Window;
            this.bloodType.Location = new System.Drawing.Point(126, 39);
            this.bloodType.Margin = new System.Windows.Forms.Padding(4);
            this.bloodType.Name = "bloodType";
            this.bloodType.ReadOnly = true;
            this.bloodType.Size = new System.Drawing.Size(194, 27);
            this.bloodType.TabIndex = 160;
            // 
            // gender
            // 
            this.gender.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.gender.BackColor = System.Drawing.SystemColors.Window;
            this.gender.Location = new System.Drawing.Point(114, 39);
            this.gender.Margin = new System.Windows.Forms.Padding(4);
            this.gender.Name = "gender";
            this.gender.ReadOnly = true;
            this.gender.Size = new System.Drawing.Size(206, 27);
            this.gender.TabIndex = 159;
            // 
            // genderLabel
            // 
            this.genderLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.genderLabel.AutoSize = true;
            this.genderLabel.Location = new System.Drawing.Point(46, 43);
            this.genderLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.genderLabel.Name = "genderLabel";
            this.genderLabel.Size = new System.Drawing.Size(60, 19);
            this.genderLabel.TabIndex = 136;
            this.genderLabel.Text = "Gender";
            // 
            // bloodTypeLabel
            // 
            this.bloodTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bloodTypeLabel.AutoSize = true;
            this.bloodTypeLabel.Location = new System.Drawing.Point(29, 43);
            this.bloodTypeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bloodTypeLabel.Name = "bloodTypeLabel";
            this.bloodTypeLabel.Size = new System.Drawing.Size(89, 19);
            this.bloodTypeLabel.TabIndex = 135;
            this.bloodTypeLabel.Text = "Blood Type";
            // 
            // policyNumber
            // 
            this.policyNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.policyNumber.BackColor = System.Drawing.SystemColors.Window;
            this.policyNumber.Location = new System.Drawing.Point(449, 4);
            this.policyNumber.Margin = new System.Windows.Forms.Padding(4);
            this.policyNumber.Name = "policyNumber";
            this.policyNumber.ReadOnly = true;
            this.policyNumber.Size = new System.Drawing.Size(205, 27);
            this.policyNumber.TabIndex = 134;
            // 
            // policyNumberLabel
            // 
            this.policyNumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.policyNumberLabel.AutoSize = true;
            this.policyNumberLabel.Location = new System.Drawing.Point(374, 8);
            this.policyNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.policyNumberLabel.Name = "policyNumberLabel";
            this.policyNumberLabel.Size = new System.Drawing.Size(67, 19);
            this.policyNumberLabel.TabIndex = 133;
            this.policyNumberLabel.Text = "Policy #";
            // 
            // insuranceCompany
            // 
            this.insuranceCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.insuranceCompany.BackColor = System.Drawing.SystemColors.Window;
            this.insuranceCompany.Location = new System.Drawing.Point(162, 4);
            this.insuranceCompany.Margin = new System.Windows.Forms.Padding(4);
            this.insuranceCompany.Name = "insuranceCompany";
            this.insuranceCompany.ReadOnly = true;
            this.insuranceCompany.Size = new System.Drawing.Size(204, 27);
            this.insuranceCompany.TabIndex = 132;
            // 
            // insuranceCompanyLabel
            // 
            this.insuranceCompanyLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.insuranceCompanyLabel.AutoSize = true;
            this.insuranceCompanyLabel.Location = new System.Drawing.Point(4, 8);
            this.insuranceCompanyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.insuranceCompanyLabel.Name = "insuranceCompanyLabel";
            this.insuranceCompanyLabel.Size = new System.Drawing.Size(150, 19);
            this.insuranceCompanyLabel.TabIndex = 131;
            this.insuranceCompanyLabel.Text = "Insurance Company";
            // 
            // restingPulse
            // 
            this.restingPulse.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.restingPulse.BackColor = System.Drawing.SystemColors.Window;
            this.restingPulse.Location = new System.Drawing.Point(126, 74);
            this.restingPulse.Margin = new System.Windows.Forms.Padding(4);
            this.restingPulse.Name = "restingPulse";
            this.restingPulse.ReadOnly = true;
            this.restingPulse.Size = new System.Drawing.Size(194, 27);
            this.restingPulse.TabIndex = 130;
            // 
            // restingPulseLabel
            // 
            this.restingPulseLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.restingPulseLabel.AutoSize = true;
            this.restingPulseLabel.Location = new System.Drawing.Point(15, 78);
            this.restingPulseLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.restingPulseLabel.Name = "restingPulseLabel";
            this.restingPulseLabel.Size = new System.Drawing.Size(103, 19);
            this.restingPulseLabel.TabIndex = 129;
            this.restingPulseLabel.Text = "Resting Pulse";
            // 
            // bloodPressure
            // 
            this.bloodPressure.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.bloodPressure.BackColor = System.Drawing.SystemColors.Window;
            this.bloodPressure.Location = new System.Drawing.Point(126, 4);
            this.bloodPressure.Margin = new System.Windows.Forms.Padding(4);
            this.bloodPressure.Name = "bloodPressure";
            this.bloodPressure.ReadOnly = true;
            this.bloodPressure.Size = new System.Drawing.Size(194, 27);
            this.bloodPressure.TabIndex = 128;
            // 
            // bloodPressureLabel
            // 
            this.bloodPressureLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bloodPressureLabel.AutoSize = true;
            this.bloodPressureLabel.Location = new System.Drawing.Point(4, 8);
            this.bloodPressureLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bloodPressureLabel.Name = "bloodPressureLabel";
            this.bloodPressureLabel.Size = new System.Drawing.Size(114, 19);
            this.bloodPressureLabel.TabIndex = 127;
            this.bloodPressureLabel.Text = "Blood Pressure";
            // 
            // religion
            // 
            this.religion.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.religion.BackColor = System.Drawing.SystemColors.Window;
            this.religion.Location = new System.Drawing.Point(114, 74);
            this.religion.Margin = new System.Windows.Forms.Padding(4);
            this.religion.Name = "religion";
            this.religion.ReadOnly = true;
            this.religion.Size = new System.Drawing.Size(206, 27);
            this.religion.TabIndex = 170;
            // 
            // religionLabel
            // 
            this.religionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.religionLabel.AutoSize = true;
            this.religionLabel.Location = new System.Drawing.Point(40, 78);
            this.religionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.religionLabel.Name = "religionLabel";
            this.religionLabel.Size = new System.Drawing.Size(66, 19);
            this.religionLabel.TabIndex = 169;
            this.religionLabel.Text = "Religion";
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.allergiesTab);
            this.tabs.Controls.Add(this.medicationsTab);
            this.tabs.Controls.Add(this.emergencyContactsTab);
            this.tabs.Controls.Add(this.medicalCareTab);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(6, 242);
            this.tabs.Margin = new System.Windows.Forms.Padding(4);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(672, 214);
            this.tabs.TabIndex = 171;
            // 
            // allergiesTab
            // 
            this.allergiesTab.Controls.Add(this.allergies);
            this.allergiesTab.Location = new System.Drawing.Point(4, 28);
            this.allergiesTab.Margin = new System.Windows.Forms.Padding(4);
            this.allergiesTab.Name = "allergiesTab";
            this.allergiesTab.Padding = new System.Windows.Forms.Padding(4);
            this.allergiesTab.Size = new System.Drawing.Size(664, 182);
            this.allergiesTab.TabIndex = 0;
            this.allergiesTab.Text = "Allergies";
            this.allergiesTab.UseVisualStyleBackColor = true;
            // 
            // allergies
            // 
            this.allergies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allergies.Location = new System.Drawing.Point(4, 4);
            this.allergies.Name = "allergies";
            this.allergies.Size = new System.Drawing.Size(656, 174);
            this.allergies.TabIndex = 0;
            this.allergies.UseCompatibleStateImageBehavior = false;
            this.allergies.View = System.Windows.Forms.View.List;
            // 
            // medicationsTab
            // 
            this.medicationsTab.Controls.Add(this.medications);
            this.medicationsTab.Location = new System.Drawing.Point(4, 28);
            this.medicationsTab.Margin = new System.Windows.Forms.Padding(4);
            this.medicationsTab.Name = "medicationsTab";
            this.medicationsTab.Padding = new System.Windows.Forms.Padding(4);
            this.medicationsTab.Size = new System.Drawing.Size(664, 182);
            this.medicationsTab.TabIndex = 1;
            this.medicationsTab.Text = "Medications";
            this.medicationsTab.UseVisualStyleBackColor = true;
            // 
            // medications
            // 
            this.medications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.medications.Location = new System.Drawing.Point(4, 4);
            this.medications.Name = "medications";
            this.medications.Size = new System.Drawing.Size(656, 174);
            this.medications.TabIndex = 0;
            this.medications.UseCompatibleStateImageBehavior = false;
            this.medications.View = System.Windows.Forms.View.List;
            // 
            // emergencyContactsTab
            // 
            this.emergencyContactsTab.Controls.Add(this.emergencyContacts);
            this.emergencyContactsTab.Location = new System.Drawing.Point(4, 28);
            this.emergencyContactsTab.Name = "emergencyContactsTab";
            this.emergencyContactsTab.Padding = new System.Windows.Forms.Padding(3);
            this.emergencyContactsTab.Size = new System.Drawing.Size(664, 182);
            this.emergencyContactsTab.TabIndex = 2;
            this.emergencyContactsTab.Text = "Emergency Contacts";
            this.emergencyContactsTab.UseVisualStyleBackColor = true;
            // 
            // emergencyContacts
            // 
            this.emergencyContacts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.contactNameCol,
            this.contactPrimaryNumberCol,
            this.contactSecondaryNumberCol});
            this.emergencyContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emergencyContacts.FullRowSelect = true;
            this.emergencyContacts.Location = new System.Drawing.Point(3, 3);
            this.emergencyContacts.MultiSelect = false;
            this.emergencyContacts.Name = "emergencyContacts";
            this.emergencyContacts.Size = new System.Drawing.Size(658, 176);
            this.emergencyContacts.TabIndex = 0;
            this.emergencyContacts.TileSize = new System.Drawing.Size(240, 60);
            this.emergencyContacts.UseCompatibleStateImageBehavior = false;
            this.emergencyContacts.View = System.Windows.Forms.View.Tile;
            // 
            // contactNameCol
            // 
            this.contactNameCol.Text = "Name";
            // 
            // contactPrimaryNumberCol
            // 
            this.contactPrimaryNumberCol.Text = "Primary Number";
            // 
            // contactSecondaryNumberCol
            // 
            this.contactSecondaryNumberCol.Text = "Secondary Number";
            // 
            // medicalCareTab
            // 
            this.medicalCareTab.Controls.Add(this.medicalCareLayout);
            this.medicalCareTab.Location = new System.Drawing.Point(4, 28);
            this.medicalCareTab.Name = "medicalCareTab";
            this.medicalCareTab.Padding = new System.Windows.Forms.Padding(3);
            this.medicalCareTab.Size = new System.Drawing.Size(664, 182);
            this.medicalCareTab.TabIndex = 3;
            this.medicalCareTab.Text = "Medical Care";
            this.medicalCareTab.UseVisualStyleBackColor = true;
            // 
            // medicalCareLayout
            // 
            this.medicalCareLayout.ColumnCount = 4;
            this.medicalCareLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.medicalCareLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.medicalCareLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.medicalCareLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.medicalCareLayout.Controls.Add(this.insuranceCompanyLabel, 0, 0);
            this.medicalCareLayout.Controls.Add(this.insuranceCompany, 1, 0);
            this.medicalCareLayout.Controls.Add(this.policyNumberLabel, 2, 0);
            this.medicalCareLayout.Controls.Add(this.policyNumber, 3, 0);
            this.medicalCareLayout.Controls.Add(this.physicianNameLabel, 0, 1);
            this.medicalCareLayout.Controls.Add(this.physicianName, 1, 1);
            this.medicalCareLayout.Controls.Add(this.physicianPhonesLabel, 2, 1);
            this.medicalCareLayout.Controls.Add(this.physicianPhones, 3, 1);
            this.medicalCareLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.medicalCareLayout.Location = new System.Drawing.Point(3, 3);
            this.medicalCareLayout.Name = "medicalCareLayout";
            this.medicalCareLayout.RowCount = 3;
            this.medicalCareLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.medicalCareLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.medicalCareLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.medicalCareLayout.Size = new System.Drawing.Size(658, 176);
            this.medicalCareLayout.TabIndex = 139;
            // 
            // physicianPhones
            // 
            this.physicianPhones.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.physicianPhones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.physicianPhones.FormattingEnabled = true;
            this.physicianPhones.Location = new System.Drawing.Point(448, 41);
            this.physicianPhones.Name = "physicianPhones";
            this.physicianPhones.Size = new System.Drawing.Size(207, 27);
            this.physicianPhones.TabIndex = 138;
            // 
            // physicianPhonesLabel
            // 
            this.physicianPhonesLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.physicianPhonesLabel.AutoSize = true;
            this.physicianPhonesLabel.Location = new System.Drawing.Point(389, 42);
            this.physicianPhonesLabel.Name = "physicianPhonesLabel";
            this.physicianPhonesLabel.Size = new System.Drawing.Size(53, 19);
            this.physicianPhonesLabel.TabIndex = 137;
            this.physicianPhonesLabel.Text = "Phone";
            // 
            // physicianName
            // 
            this.physicianName.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.physicianName.BackColor = System.Drawing.SystemColors.Window;
            this.physicianName.Location = new System.Drawing.Point(161, 38);
            this.physicianName.Name = "physicianName";
            this.physicianName.ReadOnly = true;
            this.physicianName.Size = new System.Drawing.Size(206, 27);
            this.physicianName.TabIndex = 136;
            // 
            // physicianNameLabel
            // 
            this.physicianNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.physicianNameLabel.AutoSize = true;
            this.physicianNameLabel.Location = new System.Drawing.Point(25, 42);
            this.physicianNameLabel.Name = "physicianNameLabel";
            this.physicianNameLabel.Size = new System.Drawing.Size(130, 19);
            this.physicianNameLabel.TabIndex = 135;
            this.physicianNameLabel.Text = "Physician\'s Name";
            // 
            // backButton
            // 
            this.backButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.backButton.Location = new System.Drawing.Point(3, 3);
            this.backButton.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.WhiteMinimalist;
            this.backButton.MouseOutImage = Command.Properties.Resources.BtnBack_Off;
            this.backButton.MouseOverImage = Command.Properties.Resources.BtnBack_On;
            this.backButton.Name = "backButton";
            this.backButton.PreventNotifyDefaultChanges = true;
            this.backButton.Size = new System.Drawing.Size(47, 60);
            this.backButton.TabIndex = 172;
            this.backButton.UseVisualStyleBackColor = true;
            // 
            // primaryInfoLayout
            // 
            this.primaryInfoLayout.AutoSize = true;
            this.primaryInfoLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.primaryInfoLayout.ColumnCount = 2;
            this.primaryInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.primaryInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.primaryInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.primaryInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.primaryInfoLayout.Controls.Add(this.baselineMedicalGroup, 0, 0);
            this.primaryInfoLayout.Controls.Add(this.otherInfoGroup, 1, 0);
            this.primaryInfoLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.primaryInfoLayout.Location = new System.Drawing.Point(6, 72);
            this.primaryInfoLayout.Name = "primaryInfoLayout";
            this.primaryInfoLayout.RowCount = 1;
            this.primaryInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.primaryInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.primaryInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.primaryInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.primaryInfoLayout.Size = new System.Drawing.Size(672, 170);
            this.primaryInfoLayout.TabIndex = 173;
            // 
            // baselineMedicalGroup
            // 
            this.baselineMedicalGroup.AutoSize = true;
            this.baselineMedicalGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.baselineMedicalGroup.Controls.Add(this.baselineMedicalLayout);
            this.baselineMedicalGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baselineMedicalGroup.Location = new System.Drawing.Point(3, 3);
            this.baselineMedicalGroup.Name = "baselineMedicalGroup";
            this.baselineMedicalGroup.Size = new System.Drawing.Size(330, 164);
            this.baselineMedicalGroup.TabIndex = 173;
            this.baselineMedicalGroup.TabStop = false;
            this.baselineMedicalGroup.Text = "Baseline Medical";
            // 
            // baselineMedicalLayout
            // 
            this.baselineMedicalLayout.AutoSize = true;
            this.baselineMedicalLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.baselineMedicalLayout.ColumnCount = 2;
            this.baselineMedicalLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.baselineMedicalLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baselineMedicalLayout.Controls.Add(this.bloodPressureLabel, 0, 0);
            this.baselineMedicalLayout.Controls.Add(this.bloodPressure, 1, 0);
            this.baselineMedicalLayout.Controls.Add(this.bloodTypeLabel, 0, 1);
            this.baselineMedicalLayout.Controls.Add(this.bloodType, 1, 1);
            this.baselineMedicalLayout.Controls.Add(this.restingPulseLabel, 0, 2);
            this.baselineMedicalLayout.Controls.Add(this.restingPulse, 1, 2);
            this.baselineMedicalLayout.Controls.Add(this.respirationsLabel, 0, 3);
            this.baselineMedicalLayout.Controls.Add(this.respirations, 1, 3);
            this.baselineMedicalLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baselineMedicalLayout.Location = new System.Drawing.Point(3, 23);
            this.baselineMedicalLayout.Name = "baselineMedicalLayout";
            this.baselineMedicalLayout.RowCount = 5;
            this.baselineMedicalLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.baselineMedicalLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.baselineMedicalLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.baselineMedicalLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.baselineMedicalLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baselineMedicalLayout.Size = new System.Drawing.Size(324, 138);
            this.baselineMedicalLayout.TabIndex = 0;
            // 
            // respirationsLabel
            // 
            this.respirationsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.respirationsLabel.AutoSize = true;
            this.respirationsLabel.Location = new System.Drawing.Point(24, 112);
            this.respirationsLabel.Name = "respirationsLabel";
            this.respirationsLabel.Size = new System.Drawing.Size(95, 19);
            this.respirationsLabel.TabIndex = 161;
            this.respirationsLabel.Text = "Respirations";
            // 
            // respirations
            // 
            this.respirations.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.respirations.BackColor = System.Drawing.SystemColors.Window;
            this.respirations.Location = new System.Drawing.Point(125, 108);
            this.respirations.Name = "respirations";
            this.respirations.ReadOnly = true;
            this.respirations.Size = new System.Drawing.Size(196, 27);
            this.respirations.TabIndex = 162;
            // 
            // otherInfoGroup
            // 
            this.otherInfoGroup.AutoSize = true;
            this.otherInfoGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.otherInfoGroup.Controls.Add(this.otherInfoLayout);
            this.otherInfoGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherInfoGroup.Location = new System.Drawing.Point(339, 3);
            this.otherInfoGroup.Name = "otherInfoGroup";
            this.otherInfoGroup.Size = new System.Drawing.Size(330, 164);
            this.otherInfoGroup.TabIndex = 175;
            this.otherInfoGroup.TabStop = false;
            this.otherInfoGroup.Text = "Other Information";
            // 
            // otherInfoLayout
            // 
            this.otherInfoLayout.AutoSize = true;
            this.otherInfoLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.otherInfoLayout.ColumnCount = 2;
            this.otherInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.otherInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.otherInfoLayout.Controls.Add(this.organDonorLabel, 0, 0);
            this.otherInfoLayout.Controls.Add(this.organDonor, 1, 0);
            this.otherInfoLayout.Controls.Add(this.genderLabel, 0, 1);
            this.otherInfoLayout.Controls.Add(this.gender, 1, 1);
            this.otherInfoLayout.Controls.Add(this.religionLabel, 0, 2);
            this.otherInfoLayout.Controls.Add(this.religion, 1, 2);
            this.otherInfoLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherInfoLayout.Location = new System.Drawing.Point(3, 23);
            this.otherInfoLayout.Name = "otherInfoLayout";
            this.otherInfoLayout.RowCount = 4;
            this.otherInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.otherInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.otherInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.otherInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.otherInfoLayout.Size = new System.Drawing.Size(324, 138);
            this.otherInfoLayout.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.backButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonPanel.Location = new System.Drawing.Point(6, 6);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(672, 66);
            this.buttonPanel.TabIndex = 174;
            // 
            // FrmMedicalInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.backButton;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.primaryInfoLayout);
            this.Controls.Add(this.buttonPanel);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "FrmMedicalInfo";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "COMMAND";
            this.tabs.ResumeLayout(false);
            this.allergiesTab.ResumeLayout(false);
            this.medicationsTab.ResumeLayout(false);
            this.emergencyContactsTab.ResumeLayout(false);
            this.medicalCareTab.ResumeLayout(false);
            this.medicalCareLayout.ResumeLayout(false);
            this.medicalCareLayout.PerformLayout();
            this.primaryInfoLayout.ResumeLayout(false);
            this.primaryInfoLayout.PerformLayout();
            this.baselineMedicalGroup.ResumeLayout(false);
            this.baselineMedicalGroup.PerformLayout();
            this.baselineMedicalLayout.ResumeLayout(false);
            this.baselineMedicalLayout.PerformLayout();
            this.otherInfoGroup.ResumeLayout(false);
            this.otherInfoGroup.PerformLayout();
            this.otherInfoLayout.ResumeLayout(false);
            this.otherInfoLayout.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox organDonor;
        private System.Windows.Forms.Label organDonorLabel;
        private System.Windows.Forms.TextBox bloodType;
        private System.Windows.Forms.TextBox gender;
        private System.Windows.Forms.Label genderLabel;
        private System.Windows.Forms.Label bloodTypeLabel;
        private System.Windows.Forms.TextBox policyNumber;
        private System.Windows.Forms.Label policyNumberLabel;
        private System.Windows.Forms.TextBox insuranceCompany;
        private System.Windows.Forms.Label insuranceCompanyLabel;
        private System.Windows.Forms.TextBox restingPulse;
        private System.Windows.Forms.Label restingPulseLabel;
        private System.Windows.Forms.TextBox bloodPressure;
        private System.Windows.Forms.Label bloodPressureLabel;
        private System.Windows.Forms.TextBox religion;
        private System.Windows.Forms.Label religionLabel;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage allergiesTab;
        private System.Windows.Forms.ListView allergies;
        private System.Windows.Forms.TabPage medicationsTab;
        private System.Windows.Forms.ListView medications;
        private Elledor.UIControls.Windows.Controls.HoverButton backButton;
        private System.Windows.Forms.TableLayoutPanel primaryInfoLayout;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.TabPage emergencyContactsTab;
        private System.Windows.Forms.ListView emergencyContacts;
        private System.Windows.Forms.ColumnHeader contactNameCol;
        private System.Windows.Forms.ColumnHeader contactPrimaryNumberCol;
        private System.Windows.Forms.ColumnHeader contactSecondaryNumberCol;
        private System.Windows.Forms.TabPage medicalCareTab;
        private System.Windows.Forms.GroupBox baselineMedicalGroup;
        private System.Windows.Forms.TableLayoutPanel baselineMedicalLayout;
        private System.Windows.Forms.Label respirationsLabel;
        private System.Windows.Forms.TextBox respirations;
        private System.Windows.Forms.GroupBox otherInfoGroup;
        private System.Windows.Forms.TableLayoutPanel otherInfoLayout;
        private System.Windows.Forms.TableLayoutPanel medicalCareLayout;
        private System.Windows.Forms.ComboBox physicianPhones;
        private System.Windows.Forms.Label physicianPhonesLabel;
        private System.Windows.Forms.TextBox physicianName;
        private System.Windows.Forms.Label physicianNameLabel;
    }
}
