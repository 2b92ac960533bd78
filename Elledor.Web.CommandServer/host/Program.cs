// Host for CommandServer (032) in place of IIS/ASP.NET, which can't run it here (Mono's xsp4 fails to start):
// it does what IIS and Global.asax did: configures the Remoting client from its config and serves Services.svc
// (ServicesWcf, endpoint in CommandServerHost.exe.config) until it is stopped.
using System;
using System.ServiceModel;
using System.Threading;

namespace Elledor.Web.CommandServer.Host
{
    public static class Program
    {
        public static void Main()
        {
            System.Runtime.Remoting.RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, true);
            var host = new ServiceHost(typeof(ServicesWcf));
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
                Console.WriteLine("CommandServer listening on " + endpoint.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
