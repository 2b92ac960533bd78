/*
 * Settings window that hosts a TimeSettingsControl, sets its icon, and passes the control this
 * assembly's file path and, when present, the assembly's product name as its application id.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Elledor.App.Time.Desktop {
	public partial class MileRiaForm : Form {
		public MileRiaForm() {
			InitializeComponent();
			Icon = Properties.Resources.MileRiaIcon;
			Assembly assembly = typeof(MileRiaForm).Assembly;
			AssemblyProductAttribute[] products = (AssemblyProductAttribute[])assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			if(products.Length > 0) {
				_timeSettings.ApplicationId = products[0].Product;
			}
			_timeSettings.MileRiaPath = assembly.Location;
		}
	}
}
