using System.ServiceProcess;

namespace Elledor.App.GraceInterface {
	public static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		public static void Main() {
			// Blocks while the service control manager runs the service until it stops.
			ServiceBase.Run(new GraceInterfaceService());
		}
	}
}
