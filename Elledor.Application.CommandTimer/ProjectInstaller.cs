/*
 * Installs the executable as a Windows service named CommandTimer that runs under the
 * NetworkService account. After the standard install steps, Install tries to write a Description
 * value into the service's registry key.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Elledor.Application.CommandTimer
{
    /// <summary>
    /// This attribute makes the installer tools pick up this class when the assembly is installed.
    /// </summary>
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Override so that we can set the service description.
        /// </summary>
        /// <param name="stateSaver">An IDictionary used to save information needed to perform a commit, rollback, or uninstall operation.</param>
        public override void Install(IDictionary stateSaver)
        {
            //Perform regular installation tasks supplied by .Net Framework
            base.Install(stateSaver);

            RegistryKey rk = null;

            //Attempt to make a modification to the registry.
            try
            {
                // The key path is built from the service name set in InitializeComponent, so the
                // two must match. Any exception from opening the key or writing the value is
                // caught and ignored, so the installation itself does not fail on it.
                rk = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\" + serviceInstaller1.ServiceName, false);
                rk.SetValue("Description", "CommandTimer Description");
                rk.Close();
            }
            catch (Exception) { }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// NetworkService is a built-in account, so no user name or password is supplied.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.NetworkService;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.Description = "Timer Service that triggers Command Server Web Services";
            this.serviceInstaller1.DisplayName = "CommandTimer";
            this.serviceInstaller1.ServiceName = "CommandTimer";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
        }

        #endregion
    }
}
