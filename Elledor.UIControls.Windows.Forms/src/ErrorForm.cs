/*
 * Shows an exception in a fixed dialog, with its message in a label and its full text in a
 * read-only box that the Details button toggles. ShowError is the entry point from any thread.
 * Static defaults for button size and font are applied to each new instance in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms.Properties;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class ErrorForm : Form
    {
        private delegate void ShowErrorDelegate(Form parent, string msg, Exception ex);
        public static void ShowError(Form parent, string msg, Exception ex) {
            // When called from a non-UI thread, the call is queued on the parent's thread with
            // BeginInvoke and returns at once, before the dialog appears.
            if (parent != null && parent.InvokeRequired)
            {
                parent.BeginInvoke(new ShowErrorDelegate(ErrorForm.ShowError), new object[] { parent, msg, ex });
                return;
            }
            // A message wraps the exception. For example, "Save failed" over an IOException puts
            // "Save failed" in the label and the IOException as the inner exception in the detail
            // text. An empty message uses ex unchanged.
            Exception exception = string.IsNullOrEmpty(msg) ? ex : new Exception(msg, ex);
            using (ErrorForm dialog = new ErrorForm(exception)) {
                dialog.TopMost = true;
                // With no usable owner, CenterParent has nothing to center on, so the dialog
                // centers on the screen instead.
                if (parent == null || parent.IsDisposed || !parent.Visible)
                {
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                }
                dialog.ShowDialog(parent != null && parent.IsDisposed ? null : parent);
            }
        }

        public ErrorForm() {
            InitializeComponent();
            this._btnDetails.Text = Resources.BtnTxtMore;
            // These statics are read only here, so changing them affects forms created later, not
            // open ones. Size.Empty and null keep the designer values.
            if (ErrorForm.ApplicationButtonSize != Size.Empty) {
                this.ButtonSize = ErrorForm.ApplicationButtonSize;
            }
            if (ErrorForm.ApplicationFont != null) {
                this.Font = ErrorForm.ApplicationFont;
            }
        }

        public ErrorForm(Exception ex)
          : this() {
            this.Error = ex;
        }

        [Category("Appearance")]
        [Browsable(true)]
        public Size ButtonSize {
            get { return this._buttonSize; }
            set {
                this._buttonSize = value;
                this.SetButtonSizes();
            }
        }
        public static Size ApplicationButtonSize = Size.Empty;

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("")]
        public string DefaultMessage {
            get { return this._lblMsg.Text; }
            set { this._lblMsg.Text = value; }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("")]
        public string DefaultDetail {
            get { return this._txtDetail.Text; }
            set { this._txtDetail.Text = value; }
        }

        [Browsable(false)]
        public Exception Error {
            get { return this._ex; }
            set {
                this._ex = value;
                // A null exception leaves whatever text the label and detail box already hold.
                if (this._ex != null) {
                    this._lblMsg.Text = this._ex.Message;
                    this._txtDetail.Text = this._ex.ToString();
                }
            }
        }
        public static Font ApplicationFont = null;

        protected override void OnShown(EventArgs e) {
            // The dialog hides its icon by default and borrows the owner's icon only when the
            // owner shows one.
            if (this.Owner != null && this.Owner.ShowIcon && this.Owner.Icon != null) {
                this.ShowIcon = true;
                this.Icon = this.Owner.Icon;
            }
            base.OnShown(e);
        }

        private void SetButtonSizes() {
            this._btnClose.Size = this._buttonSize;
            this._btnDetails.Size = this._buttonSize;
        }

        private void _btnDetails_Click(object sender, EventArgs e) {
            // The form auto-sizes with GrowAndShrink, so showing or hiding the detail box grows or
            // shrinks the dialog.
            this._txtDetail.Visible = !this._txtDetail.Visible;
            this._btnDetails.Text = this._txtDetail.Visible ? Resources.BtnTxtLess : Resources.BtnTxtMore;
        }
    }
}
