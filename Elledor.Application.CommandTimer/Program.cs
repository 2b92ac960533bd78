using System.ServiceProcess;

namespace Elledor.Application.CommandTimer
{
    /// <summary>
    /// Hosts the single CommandTimer service in this process.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
			    new CommandTimer()
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
