/*
 * A user control that lays out a Start button, Name and Number text boxes and a count box in a
 * table, and exposes their captions, values and enabled states as properties. Each caption setter
 * re-measures the captions and widens the fixed table columns to fit. A button click is passed on
 * to subscribers as IncidentStartClick. The IUserControl members pass the control to CControl and
 * CommonMethods, and each uses its own flag so that a nested call made while it runs does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public partial class IncidentStartStop : UserControl, IUserControl
    {
        /// <summary>
        /// Raised with the button as sender and the button's own EventArgs.
        /// </summary>
        public event System.EventHandler IncidentStartClick;
        /// <summary>
        /// Set only while elledorInit_Control runs, so a nested call during CControl.InitControls
        /// returns at once.
        /// </summary>
        private bool bInit;
        private bool bIsDirty;
        private bool bstiClear;
        private bool bstiErrPrvdrClear;

        public IncidentStartStop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty argument keeps the caption set by the designer; a null argument throws at its
        /// Length check.
        /// </summary>
        public IncidentStartStop(
            string ButtonLabel,
            string NameLabel,
            string NumberLabel,
            string CountLabel
            )
        {
            InitializeComponent();

            #region Set Labels
            if (ButtonLabel.Length > 0)
            {
                btnIncidentStart.Text = ButtonLabel;
            }
            if (NameLabel.Length > 0)
            {
                lblName.Text = NameLabel;
            }
            if (NumberLabel.Length > 0)
            {
                lblNumber.Text = NumberLabel;
            }
            if (CountLabel.Length > 0)
            {
                lblParCount.Text = CountLabel;
            }
            #endregion

            // Reading Handle in AutoResizeColumns creates the window handle if it does not exist
            // yet, so this can run before the control is shown.
            AutoResizeColumns();
        }

        public string IncidentButtonLabel
        {
            get
            {
                return btnIncidentStart.Text;
            }
            set
            {
                btnIncidentStart.Text = value;
                AutoResizeColumns();
            }
        }
        public bool IncidentButtonEnabled
        {
            get
            {
                return btnIncidentStart.Enabled;
            }
            set
            {
                btnIncidentStart.Enabled = value;
            }    
        }

        public string IncidentNameLabel
        {
            get
            {
                return lblName.Text;
            }
            set
            {
                lblName.Text = value;
                AutoResizeColumns();
            }
        }
        public string IncidentName
        {
            get
            {
                // The getter trims the text, but the setter stores the value as given, so reading
                // back "  A1 " gives "A1".
                return txtName.Text.Trim();
            }
            set
            {
                txtName.Text = value;
            }
        }
        public bool IncidentNameEnabled
        {
            get
            {
                return txtName.Enabled;
            }
            set
            {
                txtName.Enabled = value;
            }
        }

        public string IncidentNumberLabel
        {
            get
            {
                return lblNumber.Text;
            }
            set
            {
                lblNumber.Text = value;
                AutoResizeColumns();
            }
        }
        public string IncidentNumber
        {
            get
            {
                return txtNumber.Text.Trim();
            }
            set
            {
                txtNumber.Text = value;
            }
        }
        public bool IncidentNumberEnabled
        {
            get
            {
                return txtNumber.Enabled;
            }
            set
            {
                txtNumber.Enabled = value;
            }
        }

        public string IncidentCountLabel
        {
            get
            {
                return lblParCount.Text;
            }
            set
            {
                lblParCount.Text = value;
                AutoResizeColumns();
            }
        }
        public int IncidentCount
        {
            get
            {
                // The text is converted by DataUtility.ReadInt32; the setter writes the number in
                // decimal with ToString.
                return DataUtility.ReadInt32(txtCount.Text);
            }
            set
            {
                txtCount.Text = value.ToString();
            }
        }

        /// <summary>
        /// Measures each caption in the control's font and sets the fixed column widths. Column 2
        /// is percent-sized and takes the remaining width, and column 4 keeps its designer width of
        /// 86.
        /// </summary>
        private void AutoResizeColumns()
        {
            Graphics g = Graphics.FromHwnd(Handle);

            Size sprefSize;

            #region Start Start Button

            sprefSize = g.MeasureString(btnIncidentStart.Text, this.Font).ToSize();
            // A 40 px button caption gives (40 + 30) * 1.5 = 105 px.
            tableLayoutPanel1.ColumnStyles[0].Width = ((sprefSize.Width + 30) * 1.5f);
            #endregion

            #region Size Name or Number Labels
            sprefSize = g.MeasureString(lblName.Text, this.Font).ToSize();
            Size sprefSize2 = g.MeasureString(lblNumber.Text,this.Font).ToSize();
            // Name and Number share column 1, so the wider caption decides: widths of 50 and 70
            // give 70 + 30 = 100 px.
            tableLayoutPanel1.ColumnStyles[1].Width = ((sprefSize.Width>sprefSize2.Width?sprefSize.Width:sprefSize2.Width) + 30);
            #endregion

            #region Size Number Count Label
            sprefSize = g.MeasureString(lblParCount.Text, this.Font).ToSize();
            tableLayoutPanel1.ColumnStyles[3].Width = (sprefSize.Width + 30);
            #endregion

            // Releases the Graphics taken from the handle.
            g.Dispose();
        }


        /// <summary>
        /// Resizes again on load, when the control's final font is in effect.
        /// </summary>
        private void IncidentStartStop_Load(object sender, EventArgs e)
        {
            AutoResizeColumns();
        }

        private void btnIncidentStart_Click(object sender, EventArgs e)
        {

            // With no subscriber the click is dropped.
            if (this.IncidentStartClick != null)
            {
                this.IncidentStartClick(sender, e);
            }
        }

        #region IUserControl Members

        /// <summary>
        /// Gives the name and number boxes their model, table and field names before
        /// CControl.InitControls runs over the control; the count box gets none of these. The error
        /// icons are moved to the left side.
        /// </summary>
        public void elledorInit_Control()
        {

            if (!bInit)
            {
                bInit = true;

                #region Databinding
                IncidentTable tblIncident = new IncidentTable();

                txtName.elledorModel = "Incident";
                txtName.elledorTableName = "Incident";
                txtName.elledorTableFieldName = IncidentTable.IncidentColumn.Name.ToString();
                txtName.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;

                txtNumber.elledorModel = "Incident";
                txtNumber.elledorTableName = "Incident";
                txtNumber.elledorTableFieldName = IncidentTable.IncidentColumn.RunNumber.ToString();
                txtNumber.elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleLeft;


                CControl.InitControls(this, tblIncident);
                #endregion

                // Clearing the flag lets later calls run the setup again.
                bInit = false;
           }
        }

        public bool elledorValidate_Control()
        {
            // No checks are made here; the result is always true.
            return true;
        }

        public bool elledorIsDirty()
        {
            bool bResult = false;

            // A nested call made while CommonMethods.IsDirty runs returns false instead of
            // recursing.
            if (!bIsDirty)
            {
                bIsDirty = true;

                bResult = CommonMethods.IsDirty(this);

                bIsDirty = false;
            }

            return bResult;
        }

        public void elledorClear()
        {
            // As in elledorIsDirty, the flag blocks re-entry while CommonMethods.Clear walks the
            // child controls.
            if (!bstiClear)
            {
                bstiClear = true;

                CommonMethods.Clear(this);

                bstiClear = false;
            }
        }

        public void elledorErrPrvdrClear()
        {
            // Same guard as elledorClear, with its own flag.
            if (!bstiErrPrvdrClear)
            {
                bstiErrPrvdrClear = true;

                CommonMethods.ErrPrvdrClear(this);

                bstiErrPrvdrClear = false;
            }
        }

        #endregion
    }
}
