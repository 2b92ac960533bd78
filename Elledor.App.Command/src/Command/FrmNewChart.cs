/*
 * Modal dialog that asks for a page name and exposes it through SavedPageName. The name is checked
 * only when the form closes with an OK result: blank or whitespace-only input cancels the close
 * and shows an error icon, otherwise the trimmed text is stored.
 */
using System;
using System.Windows.Forms;


namespace Elledor.App.Command
{
    public class FrmNewChart : Elledor.UIControls.Windows.Forms.FrmGeneric
    {
        private System.ComponentModel.IContainer components;

        private TableLayoutPanel _tableContentLayout;
        private Label _lblPageName;
        private TextBox _txtPageName;
        private ErrorProvider _errorProvider;

        /// <summary>
        /// Stays empty unless an OK close passes validation, so callers should read it only after
        /// an OK result.
        /// </summary>
        private string _savedName = string.Empty;

        public FrmNewChart()
        {
            InitializeComponent();

            _lblPageName.Font = this.LabelFont;
            _errorProvider.SetIconAlignment(_txtPageName, ErrorIconAlignment.MiddleLeft);
            _errorProvider.SetIconPadding(_txtPageName, 4);
        }

        public string SavedPageName { get { return _savedName; } }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            _txtPageName.Focus();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Cancel or other results skip validation entirely.
            if (this.DialogResult == DialogResult.OK)
            {
                // Trimming makes input such as three spaces count as empty, length 0.
                string name = _txtPageName.Text.Trim();

                if (name.Length < 1)
                {
                    _errorProvider.SetError(_txtPageName, "Empty page names are not allowed.");
                    e.Cancel = true;
                    // Clears the OK result along with cancelling, so the still-open form no longer
                    // reports OK.
                    this.DialogResult = DialogResult.None;
                }
                else
                {
                    // Removes any error left from an earlier rejected attempt.
                    _errorProvider.SetError(_txtPageName, null);
                    _savedName = name;
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewChart));
            this._tableContentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblPageName = new System.Windows.Forms.Label();
            this._txtPageName = new System.Windows.Forms.TextBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._tableContentLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableContentLayout
            // 
            this._tableContentLayout.AutoSize = true;
            this._tableContentLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.ColumnCount = 3;
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Controls.Add(this._lblPageName, 0, 0);
            this._tableContentLayout.Controls.Add(this._txtPageName, 2, 0);
            this._tableContentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableContentLayout.Location = new System.Drawing.Point(5, 65);
            this._tableContentLayout.Name = "_tableContentLayout";
            this._tableContentLayout.RowCount = 1;
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Size = new System.Drawing.Size(362, 39);
            this._tableContentLayout.TabIndex = 1;
            // 
            // _lblPageName
            // 
            this._lblPageName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPageName.AutoSize = true;
            this._lblPageName.Location = new System.Drawing.Point(3, 10);
            this._lblPageName.Name = "_lblPageName";
            this._lblPageName.Size = new System.Drawing.Size(84, 18);
            this._lblPageName.TabIndex = 0;
            this._lblPageName.Text = "Page Name";
            // 
            // _txtPageName
            // 
            this._txtPageName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtPageName.Location = new System.Drawing.Point(109, 6);
            this._txtPageName.MaxLength = 20;
            this._txtPageName.Name = "_txtPageName";
            this._txtPageName.Size = new System.Drawing.Size(250, 26);
            this._txtPageName.TabIndex = 1;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // FrmNewChart
            // 
            this.ClientSize = new System.Drawing.Size(372, 109);
            this.Controls.Add(this._tableContentLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HeaderImage = global::Elledor.App.Command.Properties.Resources.FormTitles_AddTab;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmNewChart";
            this.ShowIcon = true;
            this.Controls.SetChildIndex(this._tableContentLayout, 0);
            this._tableContentLayout.ResumeLayout(false);
            this._tableContentLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
