/*
 * A modal message dialog that works like MessageBox. Every static Show overload fills in defaults
 * and passes them to the six-argument Show. That overload builds a MessageForm, sets its caption,
 * text, button set, icon and default button through the protected properties, and runs ShowDialog.
 * Each property setter stores its value and at once updates the designer-created controls, so
 * those controls must exist before any setter runs. The two public static fields are read once, in
 * the constructor, and let the application choose a font and button size for every dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms.Properties;

namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// The constructor is private, so instances are created only through the static methods of this
    /// class.
    /// </summary>
    public class MessageForm : Form
    {
        #region Public Static

        /// <summary>
        /// Null leaves the form's own font in place. This field is public and mutable, and it is
        /// shared by every dialog made after it is set.
        /// </summary>
        public static Font ApplicationFont = null;
        /// <summary>
        /// Applied to all three buttons by the constructor. Size.Empty (0 x 0) counts as unset.
        /// </summary>
        public static Size ApplicationButtonSize = Size.Empty;

        #region Show overloads...

        /// <summary>
        /// Runs on the parent's UI thread when called from another thread. That call is
        /// BeginInvoke, so it returns at once, before the dialog closes, and the user's choice is
        /// lost. A null or disposed parent skips the marshalling, and the dialog is shown on the
        /// calling thread, without an owner.
        /// </summary>
        public static void ShowMessage(Form parent, string msg, string cap, MessageBoxIcon icon)
        {
            // On the parent's own thread, or with no usable parent, the else branch shows the
            // dialog directly and blocks until it closes.
            if (parent != null && !parent.IsDisposed && parent.InvokeRequired)
            {
                // The delegate points back to this same method. On the UI thread that second call
                // sees InvokeRequired as false and takes the else branch.
                parent.BeginInvoke(new ShowMessageDelegate(ShowMessage), parent, msg, cap, icon);
            }
            else
            {
                // A disposed parent is replaced with null, so the dialog has no owner and Show
                // centres it on the screen.
                Show(parent != null && parent.IsDisposed ? null : parent, msg, cap, MessageBoxButtons.OK, icon);
            }
        }

        public static DialogResult Show(string msg)
        {
            // The cast is needed because a bare null would match both Show(IWin32Window, string)
            // and Show(string, string).
            return Show((IWin32Window)null, msg);
        }
        public static DialogResult Show(IWin32Window owner, string msg)
        {
            // Callers that give no caption get the caption text from the resource file.
            return Show(owner, msg, Resources.DefaultMessageFormCaption);
        }

        public static DialogResult Show(string msg, string caption)
        {
            // A bare null is unambiguous here, because the other three-argument overload takes a
            // MessageBoxButtons last, not a string.
            return Show(null, msg, caption);
        }
        public static DialogResult Show(IWin32Window owner, string msg, string caption)
        {
            return Show(owner, msg, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string msg, string caption, MessageBoxButtons buttons)
        {
            return Show(null, msg, caption, buttons);
        }
        public static DialogResult Show(IWin32Window owner, string msg, string caption, MessageBoxButtons buttons)
        {
            // With no icon given, None leaves the picture box empty.
            return Show(owner, msg, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, msg, caption, buttons, icon);
        }
        public static DialogResult Show(IWin32Window owner, string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // With no default given, the first button is the one Enter presses.
            return Show(owner, msg, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultBtn)
        {
            return Show(null, msg, caption, buttons, icon, defaultBtn);
        }
        /// <summary>
        /// The overload every other Show ends up calling. The result is read inside the using
        /// block, so the form is disposed only after the modal loop has ended.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultBtn)
        {
            DialogResult result = DialogResult.None;

            // The using block disposes the form and its controls once ShowDialog has returned.
            using (MessageForm frm = new MessageForm())
            {
                frm.Text = caption;
                frm.Message = msg;
                // Sets the button texts, visibility, results and the Esc button before the default
                // button is chosen.
                frm.Buttons = buttons;
                frm.MessageIcon = icon;
                frm.DefaultButton = defaultBtn;

                // The designer sets CenterParent, which needs an owner, so an ownerless dialog is
                // centred on the screen instead.
                if (owner == null)
                {
                    frm.StartPosition = FormStartPosition.CenterScreen;
                }

                // On a modal form, clicking a button whose DialogResult is not None sets the
                // form's DialogResult and closes the form. That value is what ShowDialog returns
                // here, for example Retry when the first button is clicked with RetryCancel.
                result = frm.ShowDialog(owner);
            }

            return result;
        }
        #endregion
        #endregion

        #region Protected Properties

        protected Size ButtonSize
        {
            get { return _buttonSize; }
            // Every later assignment resizes all three buttons at once, hidden ones included.
            set { _buttonSize = value; SetButtonSizes(); }
        }

        protected string Message
        {
            get { return _lblMsg.Text; }
            // The label and its containers auto-size, so the dialog's size follows the length of
            // the text.
            set { _lblMsg.Text = value; }
        }

        protected MessageBoxIcon MessageIcon
        {
            get { return _icon; }
            // Setting this replaces the picture box image right away.
            set { _icon = value; UpdateDisplayedIcon(); }
        }

        protected MessageBoxButtons Buttons
        {
            get { return _buttons; }
            // Setting this re-labels the buttons, shows or hides them, and resets CancelButton.
            set { _buttons = value; UpdateButtons(); }
        }

        protected MessageBoxDefaultButton DefaultButton
        {
            get { return _default; }
            // Setting this moves AcceptButton right away. The setter does not look at which
            // buttons are visible.
            set { _default = value; ChangeDefaultButton(); }
        }

        #endregion

        #region Ctor

        private MessageForm()
        {
            // Must run first, because the property setters below touch the designer-created
            // controls.
            InitializeComponent();

            // Size.Empty means no application-wide size is set, and the designer size of 75 x 23
            // is kept. In that case _buttonSize stays Size.Empty, so the ButtonSize getter does
            // not report the real button size.
            if (MessageForm.ApplicationButtonSize != Size.Empty)
            {
                // Goes through the property setter, so SetButtonSizes resizes the buttons now.
                ButtonSize = MessageForm.ApplicationButtonSize;
            }

            // These static values are read only here, so changing them affects only dialogs
            // created afterwards.
            if (MessageForm.ApplicationFont != null)
            {
                // Font is set on the form. Child controls that do not set their own font take it
                // from the form.
                Font = MessageForm.ApplicationFont;
            }

            // These defaults give a single OK button with no icon. Show overwrites all three
            // before the dialog is displayed.
            MessageIcon = MessageBoxIcon.None;
            Buttons = MessageBoxButtons.OK;
            DefaultButton = MessageBoxDefaultButton.Button1;
        }

        protected override void OnShown(System.EventArgs e)
        {
            // The caption icon stays hidden, as set in the designer, unless the owner form shows
            // an icon of its own.
            if (Owner != null && Owner.ShowIcon && Owner.Icon != null)
            {
                ShowIcon = true;
                // The owner's window icon is copied, so the dialog's caption bar matches its
                // owner.
                Icon = Owner.Icon;
            }

            // Called after the icon change, so Shown handlers see the final icon.
            base.OnShown(e);
        }
        #endregion

        #region Private

        /// <summary>
        /// Matches ShowMessage's signature, so BeginInvoke can call ShowMessage with the same four
        /// arguments.
        /// </summary>
        private delegate void ShowMessageDelegate(Form parent, string msg, string cap, MessageBoxIcon icon);

        /// <summary>
        /// All three buttons get the same size whether visible or not, so a later change of Buttons
        /// keeps them uniform.
        /// </summary>
        private void SetButtonSizes()
        {
            _btn1.Size = _buttonSize;
            _btn2.Size = _buttonSize;
            _btn3.Size = _buttonSize;
        }

        private void ClickHandler(object sender, System.EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) { return; }
            DialogResult = btn.DialogResult;
            Close();
        }

        private void UpdateDisplayedIcon()
        {
            // Stays null for None and any unlisted value, which clears the picture box.
            Icon icon = null;

            // Error and Stop share Hand's value in MessageBoxIcon, as do Warning with Exclamation
            // and Information with Asterisk. So these four cases cover every icon. None and any
            // other value leave no image.
            switch (_icon)
            {
                // Hand also matches Error and Stop, and shows the system error icon.
                case MessageBoxIcon.Hand:
                    icon = SystemIcons.Error;
                    break;
                case MessageBoxIcon.Exclamation:
                    icon = SystemIcons.Exclamation;
                    break;
                case MessageBoxIcon.Asterisk:
                    icon = SystemIcons.Information;
                    break;
                case MessageBoxIcon.Question:
                    icon = SystemIcons.Question;
                    break;
                default:
                    break;
            }

            // A new bitmap is made on each change of the icon.
            _picIcon.Image = (icon == null ? null : icon.ToBitmap());
        }

        /// <summary>
        /// Maps the stored MessageBoxDefaultButton to the AcceptButton the Enter key presses.
        /// </summary>
        private void ChangeDefaultButton()
        {
            // Button1 and any value not listed fall to the first button. The Enter key presses
            // AcceptButton.
            switch (_default)
            {
                case MessageBoxDefaultButton.Button2:
                    {
                        AcceptButton = _btn2;
                        break;
                    }
                case MessageBoxDefaultButton.Button3:
                    {
                        AcceptButton = _btn3;
                        break;
                    }
                default:
                    {
                        AcceptButton = _btn1;
                        break;
                    }
            }
        }

        /// <summary>
        /// Each case sets the texts, the visibility, each button's DialogResult and CancelButton
        /// for one MessageBoxButtons value. Hidden buttons keep their old text and results, but
        /// they are not shown.
        /// </summary>
        private void UpdateButtons()
        {
            // Buttons hidden here take no room in the flow panel. Because the form auto-sizes with
            // GrowAndShrink, the dialog narrows to fit the buttons that are visible.
            switch (_buttons)
            {
                // Three visible buttons return Abort, Retry and Ignore from left to right.
                case MessageBoxButtons.AbortRetryIgnore:
                    {
                        _btn1.Text = Resources.BtnTxtAbort;
                        _btn2.Text = Resources.BtnTxtRetry;
                        _btn3.Text = Resources.BtnTxtIgnore;
                        _btn1.Visible = true;
                        _btn2.Visible = true;
                        _btn3.Visible = true;

                        _btn1.DialogResult = DialogResult.Abort;
                        _btn2.DialogResult = DialogResult.Retry;
                        _btn3.DialogResult = DialogResult.Ignore;
                        
                        // The Esc key presses CancelButton. With no Cancel button in this set, Esc
                        // returns Ignore.
                        CancelButton = _btn3;
                        break;
                    }
                // Two buttons. The third is hidden, so the button panel shrinks to two.
                case MessageBoxButtons.OKCancel:
                    {
                        _btn1.Text = Resources.BtnTxtOk;
                        _btn2.Text = Resources.BtnTxtCancel;
                        _btn1.Visible = true;
                        _btn2.Visible = true;
                        _btn3.Visible = false;

                        _btn1.DialogResult = DialogResult.OK;
                        _btn2.DialogResult = DialogResult.Cancel;

                        CancelButton = _btn2;
                        break;
                    }
                // Retry comes first and Cancel second, and Esc returns Cancel.
                case MessageBoxButtons.RetryCancel:
                    {
                        _btn1.Text = Resources.BtnTxtRetry;
                        _btn2.Text = Resources.BtnTxtCancel;
                        _btn1.Visible = true;
                        _btn2.Visible = true;
                        _btn3.Visible = false;

                        _btn1.DialogResult = DialogResult.Retry;
                        _btn2.DialogResult = DialogResult.Cancel;

                        CancelButton = _btn2;
                        break;
                    }
                // Two buttons, Yes on the left and No on the right.
                case MessageBoxButtons.YesNo:
                    {
                        _btn1.Text = Resources.BtnTxtYes;
                        _btn2.Text = Resources.BtnTxtNo;
                        _btn1.Visible = true;
                        _btn2.Visible = true;
                        _btn3.Visible = false;

                        _btn1.DialogResult = DialogResult.Yes;
                        _btn2.DialogResult = DialogResult.No;

                        // Esc answers No.
                        CancelButton = _btn2;
                        break;
                    }
                // Esc returns Cancel, the rightmost of the three buttons.
                case MessageBoxButtons.YesNoCancel:
                    {
                        _btn1.Text = Resources.BtnTxtYes;
                        _btn2.Text = Resources.BtnTxtNo;
                        _btn3.Text = Resources.BtnTxtCancel;
                        _btn1.Visible = true;
                        _btn2.Visible = true;
                        _btn3.Visible = true;

                        _btn1.DialogResult = DialogResult.Yes;
                        _btn2.DialogResult = DialogResult.No;
                        _btn3.DialogResult = DialogResult.Cancel;

                        CancelButton = _btn3;
                        break;
                    }
                // Covers OK and any value not listed. Esc presses the only button and returns OK.
                default:
                    {
                        // The designer gave the second button a Cancel result, but here it is
                        // hidden and takes no part.
                        _btn1.Text = Resources.BtnTxtOk;
                        _btn1.Visible = true;
                        _btn2.Visible = false;
                        _btn3.Visible = false;

                        _btn1.DialogResult = DialogResult.OK;

                        // The only button doubles as the cancel button, so Esc closes the dialog
                        // too.
                        CancelButton = _btn1;
                        break;
                    }
            }
        }
        #endregion

        #region Form Designer...

        #region Private Fields

        /// <summary>
        /// Holds the last ButtonSize that was set. Stays Size.Empty when no application size is
        /// set.
        /// </summary>
        private Size _buttonSize;
        /// <summary>
        /// These three fields hold the values the protected properties return.
        /// </summary>
        private MessageBoxIcon _icon;
        private MessageBoxButtons _buttons;
        private MessageBoxDefaultButton _default;

        #endregion

        /// <summary>
        /// base.Dispose also disposes the child controls held in the form's Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-by-two table. The icon sits in column 0 of row 0 and the message in column
        /// 1 of row 0. The button panel takes row 1 across both columns and is anchored only to the
        /// bottom, so it stays centred. Layout is suspended while properties are set and run once
        /// at the end. The form and its panels auto-size, and the designer sets CenterParent,
        /// Accept = _btn1 and Cancel = _btn2.
        /// </summary>
        private void InitializeComponent()
        {
            this._flowButtonLayout = new FlowLayoutPanel();
            this._btn1 = new Button();
            this._btn2 = new Button();
            this._btn3 = new Button();
            this._tableMainLayout = new TableLayoutPanel();
            this._lblMsg = new Label();
            this._picIcon = new PictureBox();

            this._flowButtonLayout.SuspendLayout();
            this._tableMainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picIcon)).BeginInit();
            this.SuspendLayout();
            // _flowButtonLayout
            this._flowButtonLayout.Anchor = AnchorStyles.Bottom;
            this._flowButtonLayout.AutoSize = true;
            this._flowButtonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.SetColumnSpan(this._flowButtonLayout, 2);
            this._flowButtonLayout.Controls.Add(this._btn1);
            this._flowButtonLayout.Controls.Add(this._btn2);
            this._flowButtonLayout.Controls.Add(this._btn3);
            this._flowButtonLayout.Location = new Point(56, 69);
            this._flowButtonLayout.Margin = new Padding(0);
            this._flowButtonLayout.Name = "_flowButtonLayout";
            this._flowButtonLayout.Padding = new Padding(0, 5, 0, 0);
            this._flowButtonLayout.Size = new Size(243, 28);
            this._flowButtonLayout.TabIndex = 0;
            // _btn1
            this._btn1.Location = new Point(3, 5);
            this._btn1.Margin = new Padding(3, 0, 3, 0);
            this._btn1.Name = "_btn1";
            this._btn1.Size = new Size(75, 23);
            this._btn1.TabIndex = 0;
            this._btn1.Text = "button1";
            this._btn1.UseVisualStyleBackColor = true;
            // _btn2
            this._btn2.DialogResult = DialogResult.Cancel;
            this._btn2.Location = new Point(84, 5);
            this._btn2.Margin = new Padding(3, 0, 3, 0);
            this._btn2.Name = "_btn2";
            this._btn2.Size = new Size(75, 23);
            this._btn2.TabIndex = 1;
            this._btn2.Text = "button2";
            this._btn2.UseVisualStyleBackColor = true;
            // _btn3
            this._btn3.Location = new Point(165, 5);
            this._btn3.Margin = new Padding(3, 0, 3, 0);
            this._btn3.Name = "_btn3";
            this._btn3.Size = new Size(75, 23);
            this._btn3.TabIndex = 2;
            this._btn3.Text = "button3";
            this._btn3.UseVisualStyleBackColor = true;
            // _tableMainLayout
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 2;
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            this._tableMainLayout.Controls.Add(this._flowButtonLayout, 0, 1);
            this._tableMainLayout.Controls.Add(this._lblMsg, 1, 0);
            this._tableMainLayout.Controls.Add(this._picIcon, 0, 0);
            this._tableMainLayout.Dock = DockStyle.Fill;
            this._tableMainLayout.Location = new Point(8, 8);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 2;
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.Size = new Size(355, 97);
            this._tableMainLayout.TabIndex = 1;
            // _lblMsg
            this._lblMsg.AutoSize = true;
            this._lblMsg.Dock = DockStyle.Fill;
            this._lblMsg.Location = new Point(41, 0);
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new Size(311, 38);
            this._lblMsg.TabIndex = 1;
            this._lblMsg.Text = "Message will be displayed here.";
            this._lblMsg.TextAlign = ContentAlignment.MiddleLeft;
            // _picIcon
            this._picIcon.Dock = DockStyle.Fill;
            this._picIcon.Location = new Point(3, 3);
            this._picIcon.Name = "_picIcon";
            this._picIcon.Size = new Size(32, 32);
            this._picIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this._picIcon.TabIndex = 2;
            this._picIcon.TabStop = false;
            // MessageForm
            this.AcceptButton = this._btn1;
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._btn2;
            this.ClientSize = new Size(371, 113);
            this.Controls.Add(this._tableMainLayout);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.Padding = new Padding(8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Application Message";
            this._flowButtonLayout.ResumeLayout(false);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Form Designer Items

        #region Private Fields

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Lays out _btn1, _btn2 and _btn3 left to right in that order. A hidden button takes no
        /// space.
        /// </summary>
        private FlowLayoutPanel _flowButtonLayout;
        private Button _btn1;
        private Button _btn2;
        private Button _btn3;
        private TableLayoutPanel _tableMainLayout;
        /// <summary>
        /// Shows the message text, centred vertically beside the icon.
        /// </summary>
        private Label _lblMsg;
        /// <summary>
        /// AutoSize mode makes the picture box take the size of its image.
        /// </summary>
        private PictureBox _picIcon;
        
        #endregion
        #endregion
        #endregion
    }
}
