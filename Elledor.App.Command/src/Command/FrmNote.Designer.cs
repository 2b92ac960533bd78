namespace Elledor.App.Command
{
    partial class FrmNote
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNote));
            this._tableContentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblNoteText = new System.Windows.Forms.Label();
            this._txtNoteText = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._tableContentLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableContentLayout
            // 
            this._tableContentLayout.ColumnCount = 1;
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Controls.Add(this._lblNoteText, 0, 0);
            this._tableContentLayout.Controls.Add(this._txtNoteText, 0, 1);
            this._tableContentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableContentLayout.Location = new System.Drawing.Point(5, 65);
            this._tableContentLayout.Name = "_tableContentLayout";
            this._tableContentLayout.RowCount = 2;
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableContentLayout.Size = new System.Drawing.Size(353, 112);
            this._tableContentLayout.TabIndex = 1;
            // 
            // _lblNoteText
            // 
            this._lblNoteText.AutoSize = true;
            this._lblNoteText.ForeColor = System.Drawing.Color.Red;
            this._lblNoteText.Location = new System.Drawing.Point(3, 0);
            this._lblNoteText.Name = "_lblNoteText";
            this._lblNoteText.Size = new System.Drawing.Size(47, 18);
            this._lblNoteText.TabIndex = 0;
            this._lblNoteText.Text = "*Text";
            // 
            // _txtNoteText
            // 
            this._txtNoteText.AcceptsReturn = true;
            this._txtNoteText.AcceptsTab = true;
            this._txtNoteText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtNoteText.Location = new System.Drawing.Point(3, 21);
            this._txtNoteText.Multiline = true;
            this._txtNoteText.Name = "_txtNoteText";
            this._txtNoteText.Size = new System.Drawing.Size(347, 88);
            this._txtNoteText.elledorAutoCleanDirty = false;
            this._txtNoteText.elledorErrorTextValidationMsg = "";
            this._txtNoteText.elledorErrPrvdrBlinkRate = 250;
            this._txtNoteText.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtNoteText.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtNoteText.elledorErrPrvdrIcon")));
            this._txtNoteText.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this._txtNoteText.elledorErrPrvdrIconAlignmentControl = this._lblNoteText;
            this._txtNoteText.elledorErrPrvdrIconPadding = 2;
            this._txtNoteText.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtNoteText.elledorIsDirty = true;
            this._txtNoteText.elledorIsNullable = true;
            this._txtNoteText.elledorModel = "";
            this._txtNoteText.elledorReadOnly = false;
            this._txtNoteText.elledorTableFieldName = "";
            this._txtNoteText.elledorTableName = "";
            this._txtNoteText.elledorTextContentType = default(Elledor.App.Common.Validate.ContentValidationType);
            this._txtNoteText.elledorTextMaximum = "";
            this._txtNoteText.elledorTextMinimum = "";
            this._txtNoteText.elledorTextRegularExpression = "";
            this._txtNoteText.elledorTitle = "";
            this._txtNoteText.elledorValidateActive = true;
            this._txtNoteText.elledorValidateErrorMsg = "";
            this._txtNoteText.TabIndex = 1;
            // 
            // FrmNote
            // 
            this.ClientSize = new System.Drawing.Size(363, 182);
            this.Controls.Add(this._tableContentLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HeaderImage = global::Elledor.App.Command.Properties.Resources.FormTitles_AddNote;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmNote";
            this.ShowIcon = true;
            this.Controls.SetChildIndex(this._tableContentLayout, 0);
            this._tableContentLayout.ResumeLayout(false);
            this._tableContentLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableContentLayout;
        private System.Windows.Forms.Label _lblNoteText;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox _txtNoteText;
    }
}
