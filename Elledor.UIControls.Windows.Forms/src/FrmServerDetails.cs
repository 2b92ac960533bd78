using System.ComponentModel;
using Elledor.UIControls.Windows.Forms.Properties;
using Image = System.Drawing.Image;

namespace Elledor.UIControls.Windows.Forms
{
    internal partial class FrmServerDetails : FrmGeneric
    {
        public FrmServerDetails(Server server)
        {
            if(server == null)
                throw new System.ArgumentNullException("server");
            
            InitializeComponent();
            // The designer assigns a fixed font to the control. This line must follow
            // InitializeComponent to replace it with the dialog's label font.
            _ctrlServerInfo.LabelFont = LabelFont;
            _ctrlServerInfo.Server = server;
            // These images replace the designer's HeaderImage. No TraxID means a new entry, a
            // protected entry is view-only, and any other entry is editable.
            if(!server.TraxID.HasValue)
            {
                Text = "New Server Details";
                HeaderImage = Resources.form_new_server;
            }
            else if(server.IsProtected)
            {
                Text = "View Server Details";
                HeaderImage = Resources.FormTitles_viewserver;
            }
            else
            {
                Text = "Edit Server Details";
                HeaderImage = Resources.FormTitles_editserver;
            }
        }

        #region Event methods
        protected override void OnShown(System.EventArgs e)
        {
            // make sure the icon is shown if our owner shows it (since FrmGeneric sets it to false)
            if(Owner != null && Owner.ShowIcon && Owner.Icon != null)
            {
                ShowIcon = true;
                Icon = Owner.Icon;
            }
            base.OnShown(e);
            _ctrlServerInfo.Focus();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // if the form is about to complete its work, make sure the user has completed their editing changes
            base.OnClosing(e);
            // Only an OK close saves, and only if nothing has already cancelled the close. A null
            // result from Save keeps the dialog open so the user can finish editing.
            if(!e.Cancel
                && DialogResult == System.Windows.Forms.DialogResult.OK
                && _ctrlServerInfo.Save() == null)
                e.Cancel = true;
        }
        #endregion
    }
}
