using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
	/// <summary>
	/// Displays the legend of responders.
	/// </summary>
	public partial class FrmLegend : Form
	{
		public delegate void FrmLegend_FrmClosed ();
		
		FrmLegend_FrmClosed frmClosed_callback;
		
		/// <summary>
		/// Displays the legend of responders
		/// </summary>
		/// <param name="frmClosed">The callback invoked when the form has been closed</param>
		public FrmLegend (FrmLegend_FrmClosed frmClosed)
		{
			InitializeComponent();

            frmClosed_callback = frmClosed;
		}

        void FrmLegend_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The callback runs on every close, whatever the close reason. The constructor does
            // not check it, so it must be non-null.
            frmClosed_callback();
        }
	}
}
