namespace Elledor.Common.Time.Desktop.Ui {
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Elledor.Common.Time.Desktop.Properties;

  partial class MessageForm {
    /// <summary>
    ///   Required designer variable.
    /// </summary>
    private IContainer components;
    private FlowLayoutPanel _flowButtonLayout;
    private Button _btn1;
    private Button _btn2;
    private Button _btn3;
    private TableLayoutPanel _tableMainLayout;
    private Label _lblMsg;
    private PictureBox _picIcon;

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    ///   Required method for Designer support - do not modify.
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      _flowButtonLayout = new FlowLayoutPanel();
      _btn1 = new Button();
      _btn2 = new Button();
      _btn3 = new Button();
      _tableMainLayout = new TableLayoutPanel();
      _lblMsg = new Label();
      _picIcon = new PictureBox();
      _flowButtonLayout.SuspendLayout();
      _tableMainLayout.SuspendLayout();
      ((ISupportInitialize)(_picIcon)).BeginInit();
      SuspendLayout();
      // 
      // _flowButtonLayout
      // 
      _flowButtonLayout.Anchor = AnchorStyles.Bottom;
      _flowButtonLayout.AutoSize = true;
      _flowButtonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      _tableMainLayout.SetColumnSpan(_flowButtonLayout, 2);
      _flowButtonLayout.Controls.Add(_btn1);
      _flowButtonLayout.Controls.Add(_btn2);
      _flowButtonLayout.Controls.Add(_btn3);
      _flowButtonLayout.Location = new Point(56, 69);
      _flowButtonLayout.Margin = new Padding(0);
      _flowButtonLayout.Name = "_flowButtonLayout";
      _flowButtonLayout.Padding = new Padding(0, 5, 0, 0);
      _flowButtonLayout.Size = new Size(243, 28);
      _flowButtonLayout.TabIndex = 0;
      // 
      // _btn1
      // 
      _btn1.Location = new Point(3, 5);
      _btn1.Margin = new Padding(3, 0, 3, 0);
      _btn1.Name = "_btn1";
      _btn1.Size = new Size(75, 23);
      _btn1.TabIndex = 0;
      _btn1.Text = "button1";
      _btn1.UseVisualStyleBackColor = true;
      // 
      // _btn2
      // 
      _btn2.DialogResult = DialogResult.Cancel;
      _btn2.Location = new Point(84, 5);
      _btn2.Margin = new Padding(3, 0, 3, 0);
      _btn2.Name = "_btn2";
      _btn2.Size = new Size(75, 23);
      _btn2.TabIndex = 1;
      _btn2.Text = "button2";
      _btn2.UseVisualStyleBackColor = true;
      // 
      // _btn3
      // 
      _btn3.Location = new Point(165, 5);
      _btn3.Margin = new Padding(3, 0, 3, 0);
      _btn3.Name = "_btn3";
      _btn3.Size = new Size(75, 23);
      _btn3.TabIndex = 2;
      _btn3.Text = "button3";
      _btn3.UseVisualStyleBackColor = true;
      // 
      // _tableMainLayout
      // 
      _tableMainLayout.AutoSize = true;
      _tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      _tableMainLayout.ColumnCount = 2;
      _tableMainLayout.ColumnStyles.Add(new ColumnStyle());
      _tableMainLayout.ColumnStyles.Add(new ColumnStyle());
      _tableMainLayout.Controls.Add(_flowButtonLayout, 0, 1);
      _tableMainLayout.Controls.Add(_lblMsg, 1, 0);
      _tableMainLayout.Controls.Add(_picIcon, 0, 0);
      _tableMainLayout.Dock = DockStyle.Fill;
      _tableMainLayout.Location = new Point(8, 8);
      _tableMainLayout.Name = "_tableMainLayout";
      _tableMainLayout.RowCount = 2;
      _tableMainLayout.RowStyles.Add(new RowStyle());
      _tableMainLayout.RowStyles.Add(new RowStyle());
      _tableMainLayout.Size = new Size(355, 97);
      _tableMainLayout.TabIndex = 1;
      // 
      // _lblMsg
      // 
      _lblMsg.AutoSize = true;
      _lblMsg.Dock = DockStyle.Fill;
      _lblMsg.Location = new Point(41, 0);
      _lblMsg.Name = "_lblMsg";
      _lblMsg.Size = new Size(311, 38);
      _lblMsg.TabIndex = 1;
      _lblMsg.Text = "Message will be displayed here.";
      _lblMsg.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // _picIcon
      // 
      _picIcon.Dock = DockStyle.Fill;
      _picIcon.Location = new Point(3, 3);
      _picIcon.Name = "_picIcon";
      _picIcon.Size = new Size(32, 32);
      _picIcon.SizeMode = PictureBoxSizeMode.AutoSize;
      _picIcon.TabIndex = 2;
      _picIcon.TabStop = false;
      // 
      // MessageForm
      // 
      AcceptButton = _btn1;
      AutoScaleMode = AutoScaleMode.None;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      CancelButton = _btn2;
      ClientSize = new Size(371, 113);
      Controls.Add(_tableMainLayout);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "MessageForm";
      Padding = new Padding(8);
      ShowIcon = false;
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Hide;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Application Message";
      _flowButtonLayout.ResumeLayout(false);
      _tableMainLayout.ResumeLayout(false);
      _tableMainLayout.PerformLayout();
      ((ISupportInitialize)(_picIcon)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
