namespace Elledor.Common.Time.Desktop.Ui {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Elledor.Common.Time.Desktop.Properties;

  /// <summary>
  ///   Copy of: <see cref="MessageBox"/> with customized results, buttons and menu fonts and spacing.
  ///   The results of the <see cref="ShowDialog()"/> are customized to non-standard
  ///   values. This will allow users to know exactly which button was selected.
  ///   This solves the problem of choosing <see cref="MessageBoxButtons.AbortRetryIgnore"/> and
  ///   having the result be the exact same as <see cref="MessageBoxButtons.YesNoCancel"/>
  /// </summary>
  internal sealed partial class MessageForm : Form {
    /// <summary>
    /// Shared by every dialog; set once at startup. Null keeps the designer font.
    /// </summary>
    public static Font ApplicationFont;
    public static Size ApplicationButtonSize = Size.Empty;

    /// <summary>
    ///   Shows you application message box.
    /// </summary>
    /// <param name = "owner">The owner.</param>
    /// <param name = "msg">The MSG.</param>
    /// <param name = "caption">The caption.</param>
    /// <param name = "buttons">The buttons.</param>
    /// <param name = "icon">The icon.</param>
    /// <param name = "defaultBtn">The default btn.</param>
    /// <returns></returns>
    public static DialogResult Show(
      IWin32Window owner,
      string msg,
      string caption,
      MessageBoxButtons buttons,
      MessageBoxIcon icon,
      MessageBoxDefaultButton defaultBtn) {
      // The form is disposed right after ShowDialog returns, so the result is read before disposal
      // and nothing keeps the form.
      using(var msgForm = new MessageForm(msg, caption, buttons, icon, defaultBtn)) {
        if(owner == null) {
          // CenterParent has no parent to center on without an owner, so the dialog centers on the
          // screen instead.
          msgForm.StartPosition = FormStartPosition.CenterScreen;
        }
        return msgForm.ShowDialog(owner);
      }
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="MessageForm"/> class.
    /// </summary>
    /// <param name = "message">The message.</param>
    /// <param name = "caption">The caption.</param>
    /// <param name = "buttons">The buttons.</param>
    /// <param name = "icon">The icon.</param>
    /// <param name = "defaultButton">The default button.</param>
    private MessageForm(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) {
      InitializeComponent();

      // Size.Empty is the "not configured" marker: buttons then keep the designer's 75x23 but grow
      // with AutoSize to fit longer localized captions.
      if(ApplicationButtonSize != Size.Empty) {
        _btn1.Size = ApplicationButtonSize;
        _btn2.Size = ApplicationButtonSize;
        _btn3.Size = ApplicationButtonSize;
      } else {
        _btn1.AutoSize = true;
        _btn2.AutoSize = true;
        _btn3.AutoSize = true;
      }

      if(ApplicationFont != null) {
        Font = ApplicationFont;
      }

      Text = caption;
      _lblMsg.Text = message;

      // Setup the buttons
      switch(buttons) {
      case MessageBoxButtons.AbortRetryIgnore:
        _btn1.Text = Resources.BtnTxtAbort;
        _btn2.Text = Resources.BtnTxtRetry;
        _btn3.Text = Resources.BtnTxtIgnore;
        _btn1.Visible = true;
        _btn2.Visible = true;
        _btn3.Visible = true;
        _btn1.DialogResult = DialogResult.Abort;
        _btn2.DialogResult = DialogResult.Retry;
        _btn3.DialogResult = DialogResult.Ignore;
        // Escape and the close box map to the last visible button, so closing the dialog yields
        // Ignore here rather than a result no button carries.
        CancelButton = _btn3;
        break;
      case MessageBoxButtons.OKCancel:
        _btn1.Text = Resources.BtnTxtOk;
        _btn2.Text = Resources.BtnTxtCancel;
        _btn1.Visible = true;
        _btn2.Visible = true;
        _btn3.Visible = false;
        _btn1.DialogResult = DialogResult.OK;
        _btn2.DialogResult = DialogResult.Cancel;
        CancelButton = _btn2;
        break;
      case MessageBoxButtons.RetryCancel:
        _btn1.Text = Resources.BtnTxtRetry;
        _btn2.Text = Resources.BtnTxtCancel;
        _btn1.Visible = true;
        _btn2.Visible = true;
        _btn3.Visible = false;
        _btn1.DialogResult = DialogResult.Retry;
        _btn2.DialogResult = DialogResult.Cancel;
        CancelButton = _btn2;
        break;
      case MessageBoxButtons.YesNo:
        _btn1.Text = Resources.BtnTxtYes;
        _btn2.Text = Resources.BtnTxtNo;
        _btn1.Visible = true;
        _btn2.Visible = true;
        _btn3.Visible = false;
        _btn1.DialogResult = DialogResult.Yes;
        _btn2.DialogResult = DialogResult.No;
        CancelButton = _btn2;
        break;
      case MessageBoxButtons.YesNoCancel:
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
      default:
        _btn1.Text = Resources.BtnTxtOk;
        _btn1.Visible = true;
        _btn2.Visible = false;
        _btn3.Visible = false;
        _btn1.DialogResult = DialogResult.OK;
        // With a single button, Escape returns OK, matching the only choice offered; unknown
        // MessageBoxButtons values also land here.
        CancelButton = _btn1;
        break;
      }

      // setup the icon
      switch(icon) {
      case MessageBoxIcon.Hand:
        _picIcon.Image = SystemIcons.Error.ToBitmap();
        break;
      case MessageBoxIcon.Exclamation:
        _picIcon.Image = SystemIcons.Exclamation.ToBitmap();
        break;
      case MessageBoxIcon.Asterisk:
        _picIcon.Image = SystemIcons.Information.ToBitmap();
        break;
      case MessageBoxIcon.Question:
        _picIcon.Image = SystemIcons.Question.ToBitmap();
        break;
      // MessageBoxIcon.None and any unmapped value show no picture; Error, Stop and Hand share a
      // value, as do Warning/Exclamation and Information/Asterisk.
      default:
        _picIcon.Image = null;
        break;
      }

      // A default button that is hidden for the chosen layout, such as Button3 with OKCancel,
      // still becomes AcceptButton.
      switch(defaultButton) {
      case MessageBoxDefaultButton.Button2:
        AcceptButton = _btn2;
        break;
      case MessageBoxDefaultButton.Button3:
        AcceptButton = _btn3;
        break;
      default:
        AcceptButton = _btn1;
        break;
      }
    }

    /// <summary>
    /// The owner's icon is applied here rather than in the constructor because Owner is only
    /// assigned once ShowDialog(owner) runs; ShowIcon stays false when there is no owner or the
    /// owner hides its icon.
    /// </summary>
    protected override void OnShown(EventArgs e) {
      if(Owner != null && Owner.ShowIcon && Owner.Icon != null) {
        ShowIcon = true;
        Icon = Owner.Icon;
      }
      base.OnShown(e);
    }

    /// <summary>
    /// Buttons that carry a DialogResult already close a modal form; this assigns the same result
    /// and closes explicitly, ignoring non-button senders.
    /// </summary>
    private void ClickHandler(object sender, EventArgs e) {
      var btn = sender as Button;
      if(btn == null) {
        return;
      }
      DialogResult = btn.DialogResult;
      Close();
    }
  }
}
