/*
 * A header strip with Back, Save and Apply image buttons docked left in a three-column table, and
 * a label that fills the rest with the header text and image. Clicks from all three buttons go
 * through one handler that raises the matching public event. The Show properties collapse a
 * button's column so the label takes the space. Each button also carries a DialogResult (Cancel,
 * OK, Yes), so on a modal host form a click sets that form's result as well as raising the event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class FormHeader : UserControl
    {
        private bool _showSave = true;
        private bool _showBack = true;

        public FormHeader() {
            this.InitializeComponent();

            // One shared handler tells the buttons apart by sender, so any added button needs its
            // own branch there too.
            this._btnBack.Click += this.ClickHandler;
            this._btnSave.Click += this.ClickHandler;
            this._btnApply.Click += this.ClickHandler;
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        [Browsable(true)]
        [Description("If true, displays the 'Save' button as a 'Print' button.")]
        public bool UsePrintMode {
            get { return _usePrintMode; }
            set {
                if (value == _usePrintMode) {
                    return;
                }

                // Only the images change; the button still raises SaveButtonClick and keeps
                // DialogResult.OK.
                if (value) {
                    this._btnSave.MouseOutImage       = Properties.Resources.BtnPrint_Off;
                    this._btnSave.MouseOverImage      = Properties.Resources.BtnPrint_On;
                } else {
                    this._btnSave.MouseOutImage       = Properties.Resources.BtnSave_Off;
                    this._btnSave.MouseOverImage      = Properties.Resources.BtnSave_On;
                }

                this._usePrintMode = value;
            }
        }
        /// <summary>
        /// Starts false, matching the Save images the designer assigns.
        /// </summary>
        private bool _usePrintMode;



        [DefaultValue(true)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Shows or hides the 'Save' button.")]
        public bool ShowSaveButton {
            get { return this._showSave; }
            set {
                if (value == this._showSave) {
                    return;
                }

                this._showSave = value;
                if (this._showSave) {
                    // Column widths are absolute, 40 each. Hiding Save sets column 1 to 0, so the
                    // auto-sized table shrinks from 120 to 80 and the header label gains 40.
                    // Showing Save restores the width from the button, which is 40 unless it was
                    // resized.
                    this._tableButtonLayout.ColumnStyles[1].Width = this._btnSave.Width;
                    this._tableButtonLayout.Controls.Add(this._btnSave);
                }
                else {
                    this._tableButtonLayout.Controls.Remove(this._btnSave);
                    this._tableButtonLayout.ColumnStyles[1].Width = 0;
                }
            }
        }


        [DefaultValue(true)]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Shows or hides the 'Back' button.")]
        public bool ShowBackButton {
            get { return this._showBack; }
            set {
                if (value == this._showBack) {
                    return;
                }

                // This is the same collapse as for Save, applied to column 0.
                if (value) {
                    this._tableButtonLayout.ColumnStyles[0].Width = this._btnBack.Width;
                    this._tableButtonLayout.Controls.Add(this._btnBack);
                }
                else {
                    this._tableButtonLayout.Controls.Remove(this._btnBack);
                    this._tableButtonLayout.ColumnStyles[0].Width = 0;
                }
                this._showBack = value;
            }
        }
        [Browsable(false)]
        public Button SaveButton {
            get { return this._btnSave; }
        }
        [Browsable(false)]
        public Button BackButton {
            get { return this._btnBack; }
        }
        [Browsable(false)]
        public Button ApplyButton {
            get { return this._btnApply; }
        }
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The text to display on the header.")]
        public override string Text {
            get { return base.Text; }
            set {
                // base.Text is kept in step so that reading Text returns the same value the label
                // shows.
                base.Text = value;
                this._lblHeaderText.Text = value;
            }
        }
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The image to display on the header.")]
        public Image Image {
            get { return this._lblHeaderText.Image; }
            set { this._lblHeaderText.Image = value; }
        }
        [Category("Action")]
        [Description("Occurs when the SaveButton is clicked.")]
        public event EventHandler SaveButtonClick;

        [Category("Action")]
        [Description("Occurs when the BackButton is clicked.")]
        public event EventHandler BackButtonClick;

        [Category("Action")]
        [Description("Occurs when the ApplyButton is clicked.")]
        public event EventHandler ApplyButtonClick;

        private void ClickHandler(object sender, EventArgs e) {
            // With no subscriber, nothing is raised. Listeners receive the button as sender and
            // EventArgs.Empty instead of the original click arguments.
            if (sender == this._btnBack && this.BackButtonClick != null) {
                this.BackButtonClick(sender, EventArgs.Empty);
                return;
            }
            else if (sender == this._btnSave && this.SaveButtonClick != null) {
                this.SaveButtonClick(sender, EventArgs.Empty);
                return;
            }
            else if (sender == this._btnApply && this.ApplyButtonClick != null) {
                this.ApplyButtonClick(sender, EventArgs.Empty);
            }
        }
    }
}
