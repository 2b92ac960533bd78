/*
 * A modal dialog for editing one time-server address, with a text box in a table layout and a
 * StyledButtonBar that supplies the header and the OK and Cancel buttons. The appearance
 * properties forward to the button bar, and Address reads and writes the text box. When the dialog
 * is closed with the accept button's result, OnClosing checks the trimmed entry against a
 * host-name pattern. A valid entry is written back trimmed; an invalid one shows an error icon and
 * keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.Common.Time.Desktop.Ui
{
    public class TimeServerEditForm : Form, ILookAndFeelEnabled
    {
        /// <summary>
        /// Holds the style last applied through LookAndFeel; the setter compares against it to skip
        /// repeated restyling.
        /// </summary>
        LookAndFeel _laf;

        public TimeServerEditForm()
        {
            InitializeComponent();

            // Enter clicks OK and Esc clicks Cancel; these are set after InitializeComponent
            // because the bar and its buttons are created there.
            AcceptButton = _barButtons.OkButton;
            CancelButton = _barButtons.CancelButton;
        }

        #region Extender Properties

        [Category("Appearance")]
        [DefaultValue(typeof(Size), "75, 23")]
        [Description("The size to use for standard buttons.")]
        public Size ButtonSize
        {
            get { return _barButtons.ButtonSize; }

            set { _barButtons.ButtonSize = value; }
        }

        [Category("Appearance")]
        [Description("The image displayed in the header.")]
        public Image HeaderImage
        {
            get { return _barButtons.Image; }
            set { _barButtons.Image = value; }
        }

        [Category("Appearance")]
        [Description("The font used for the header.")]
        public Font HeaderFont
        {
            get { return _barButtons.HeaderFont; }
            set { _barButtons.HeaderFont = value; }
        }

        [Category("Appearance")]
        [DefaultValue(LookAndFeel.Default)]
        [Description("Determines what style is used when the form is displayed.")]
        public LookAndFeel LookAndFeel
        {
            get { return _laf; }

            set
            {
                if(value == _laf)
                    return;

                // AcceptButton is cleared before the bar is restyled and assigned again
                // afterwards, so it points at whatever OkButton the bar exposes after the change.
                AcceptButton = null;
                // The VisualStudio style puts the bar at the top of the form; every other style
                // puts it at the bottom.
                _barButtons.Dock = value == LookAndFeel.VisualStudio ? DockStyle.Top : DockStyle.Bottom;
                _barButtons.LookAndFeel = value;
                AcceptButton = _barButtons.OkButton;

                _laf = value;
            }
        }
        #endregion

        #region Data Properties

        [Category("Appearance")]
        [DefaultValue("-- Time Server --")]
        [Description("The text displayed in the header.")]
        public string HeaderText
        {
            get { return _barButtons.Text; }
            set { _barButtons.Text = value; }
        }

        [Category("Data")]
        [DefaultValue("")]
        [Description("The address displayed by this form.")]
        public string Address
        {
            get { return _txtAddress.Text; }
            set { _txtAddress.Text = value; }
        }

        #endregion

        #region Overrides

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The owner's icon is copied only when the owner shows a non-null one; otherwise the
            // form keeps ShowIcon false from InitializeComponent.
            if((Owner != null) && Owner.ShowIcon && (Owner.Icon != null))
            {
                ShowIcon = true;
                Icon     = Owner.Icon;
            }

            _txtAddress.Focus();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only a close whose result equals the accept button's result is validated; any other
            // close goes through unchanged.
            if(DialogResult == AcceptButton.DialogResult)
            {
                string s = _txtAddress.Text.Trim();

                // The trimmed text must be under 256 characters and consist of dot-separated
                // labels of letters, digits or hyphens, each starting and ending with a letter or
                // digit. Within a label, a stretch in which no two letters or digits stand side by
                // side (such as "a-b-c") is at most 63 characters long; the lookahead checks this
                // where each such stretch starts. A trailing dot is allowed, and an empty or
                // all-blank entry fails. Dotted IPv4 addresses pass because digits count as label
                // characters. Each character matches only one way, so a refused entry fails
                // without trying other splits of its labels.
                if((s.Length < 256) && System.Text.RegularExpressions.Regex.IsMatch(s, @"\A(?:(?:(?=[A-Za-z0-9][A-Za-z0-9\-]{0,62}(?<!-)(?!-))[A-Za-z0-9](?:-+[A-Za-z0-9])*)+(?:\.|\Z))+\Z", System.Text.RegularExpressions.RegexOptions.None))
                {
                    _errProvider.Clear();
                    // The trimmed value is stored, so an entry of "  host1.lan " makes Address
                    // return "host1.lan".
                    _txtAddress.Text = s;
                }
                else
                {
                    _errProvider.SetIconAlignment(_txtAddress, ErrorIconAlignment.MiddleRight);
                    _errProvider.SetIconPadding(_txtAddress, 3);
                    _errProvider.SetError(_txtAddress, "The value entered is not a valid DNS name or IP address.");
                    // Selecting the rejected text lets the next keystroke replace it.
                    _txtAddress.SelectAll();
                    _txtAddress.Focus();

                    // Resetting the result to None keeps the modal dialog open so the user can
                    // correct the entry (Mono closes it unless the closing is cancelled too).
                    DialogResult = DialogResult.None;
                    e.Cancel = true;
                }
            }

            // The base handler runs in both branches, so Closing handlers see the e.Cancel value
            // set above.
            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // This disposes the container that owns the ErrorProvider.
                if(components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// The table has three rows, and the outer two take 50% each so that the label and text box
        /// row stays vertically centred. Its middle column takes 100% of the spare width, which
        /// stretches the text box. The text box's MaxLength of 255 matches the under-256 check in
        /// OnClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblAddress = new System.Windows.Forms.Label();
            this._txtAddress = new System.Windows.Forms.TextBox();
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._barButtons = new StyledButtonBar();
            this._errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._tableMainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblAddress
            // 
            this._lblAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAddress.AutoSize = true;
            this._lblAddress.Location = new System.Drawing.Point(3, 22);
            this._lblAddress.Name = "_lblAddress";
            this._lblAddress.Size = new System.Drawing.Size(45, 13);
            this._lblAddress.TabIndex = 0;
            this._lblAddress.Text = "Address";
            // 
            // _txtAddress
            // 
            this._txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtAddress.Location = new System.Drawing.Point(54, 19);
            this._txtAddress.MaxLength = 255;
            this._txtAddress.Name = "_txtAddress";
            this._txtAddress.Size = new System.Drawing.Size(247, 20);
            this._txtAddress.TabIndex = 1;
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 3;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.Controls.Add(this._lblAddress, 0, 1);
            this._tableMainLayout.Controls.Add(this._txtAddress, 1, 1);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 3;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableMainLayout.Size = new System.Drawing.Size(324, 58);
            this._tableMainLayout.TabIndex = 5;
            // 
            // _barButtons
            // 
            this._barButtons.AutoSize = true;
            this._barButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._barButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._barButtons.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._barButtons.Image = null;
            this._barButtons.Location = new System.Drawing.Point(0, 58);
            this._barButtons.Name = "_barButtons";
            this._barButtons.Size = new System.Drawing.Size(324, 29);
            this._barButtons.TabIndex = 6;
            // 
            // _errProvider
            // 
            this._errProvider.ContainerControl = this;
            // 
            // TimeServerEditForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(324, 87);
            this.Controls.Add(this._tableMainLayout);
            this.Controls.Add(this._barButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeServerEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Time Server";
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        System.ComponentModel.IContainer components;

        System.Windows.Forms.Label             _lblAddress;
        System.Windows.Forms.TextBox           _txtAddress;
        System.Windows.Forms.TableLayoutPanel  _tableMainLayout;
        System.Windows.Forms.ErrorProvider     _errProvider;
        StyledButtonBar                        _barButtons;
    }
}
