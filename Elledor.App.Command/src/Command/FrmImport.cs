/*
 * Lets the user choose an export file and passes its path to a progress dialog that does the
 * import. The Browse button fills the read-only path box, and Save opens the same file dialog if
 * the box is still empty.
 */
using System;
using System.Windows;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
   public partial class FrmImport : FrmGeneric
   {
      public FrmImport()
      {
         this.InitializeComponent();
      }

      private void _btnBrowse_Click(object sender, EventArgs e)
      {
         if (this._dlgImportFile.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            _txtImportPath.Text = _dlgImportFile.FileName;
      }

      protected override void OnLabelFontChanged(EventArgs e)
      {
         base.OnLabelFontChanged(e);
         _lblImportFrom.Font = this.LabelFont;
      }

      protected override void OnSaveClicked()
      {
         base.OnSaveClicked();

         // Setting None keeps this modal form open after Save, whatever the base call set, so the
         // user stays on it when no file is chosen and after an import finishes.
         DialogResult = System.Windows.Forms.DialogResult.None;
         if (_txtImportPath.Text.Length < 1)
         {
            // The path box is read-only, so an empty box means no file was picked yet; cancelling
            // this dialog warns and imports nothing.
            if (this._dlgImportFile.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
               MessageForm.ShowMessage(this, "You must select a file to import.",
                                             "No File Selected",
                                             System.Windows.Forms.MessageBoxIcon.Exclamation);
               return;
            }
            _txtImportPath.Text = _dlgImportFile.FileName;
         }
         // The progress form gets the chosen path and is disposed once its modal dialog closes.
         using (var frm = new FrmImportProgress(_txtImportPath.Text))
         {
            frm.ShowDialog(this);
         }
      }
   }
}
