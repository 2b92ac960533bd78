/*
 * Loads the .NET Remoting channel and type settings from the site's Web.config once, when the web
 * application starts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace Elledor.Web.CommandServer
{
    /// <summary>
    /// Global Application Class
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(Object sender, EventArgs e)
        {
            // Configue the .Net Remoting stuff
            string path = Context.Server.MapPath("Web.config");
            // MapPath turns the virtual name into a physical file path, and the second argument
            // turns on Remoting security for the configured channels.
            System.Runtime.Remoting.RemotingConfiguration.Configure(path,true);
        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }
       
    }
}
