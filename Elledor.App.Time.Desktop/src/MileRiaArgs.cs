/*
 * Defines two command-line switches and links them: RunAsService defaults to false and is set by
 * background or b, UseGui defaults to true, and OnParse turns the GUI off whenever service mode is
 * requested.
 */
using Elledor.Common.Startup.CommandLine;

namespace Elledor.App.Time.Desktop {
	internal sealed class MileRiaArgs : ArgParser {

		public MileRiaArgs() : base() {
			base.AddArgument(new BooleanArgument("RunAsService", false, new[] { "background", "b" }));
			base.AddArgument(new BooleanArgument("UseGui", true, new[] { "gui" }));
		}

		public bool RunAsService { 
			get { return ((BooleanArgument)base["RunAsService"]).Value; }
			set { ((BooleanArgument)base["RunAsService"]).Value = value; }
		}

		public bool UseGui {
			get { return ((BooleanArgument)base["UseGui"]).Value; }
			set { ((BooleanArgument)base["UseGui"]).Value = value; }
		}

		protected override void OnParse() {
			if(this.RunAsService) {
				this.UseGui = false;
			}
		}
	}
}
