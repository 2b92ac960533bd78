// Stand-in for the Windows Time service (W32Time, w32time.dll under svchost) and for its control through
// System.ServiceProcess.ServiceController, which can't be had here: Mono has no Service Control Manager and its
// ServiceController throws NotImplementedException. Only the members 001's BackgroundService calls.
// The "installed" service is its key HKLM\SYSTEM\CurrentControlSet\Services\<name> in Mono's registry
// (/etc/mono/registry, or $MONO_REGISTRY_PATH): on first use it is made with the values Windows sets for a
// stand-alone machine. The running state is the key's value "Status" (a ServiceControllerStatus), which Start and
// Stop change at once; "Started" holds the time of the last start. No clock is synchronised.
using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace W32Time
{
	public class ServiceController : IDisposable
	{
		const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

		public ServiceController(string name)
		{
			ServiceName = name;
			if (Registry.LocalMachine.OpenSubKey(ServicesKey + name) == null)
				Install();
		}

		public string ServiceName { get; private set; }

		public ServiceControllerStatus Status
		{
			get { return (ServiceControllerStatus)(int)Key(false).GetValue("Status", (int)ServiceControllerStatus.Stopped); }
		}

		public void Refresh() { }

		public void Start()
		{
			if (Status != ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Cannot start service " + ServiceName + ": it is not stopped.");
			SetStatus(ServiceControllerStatus.Running);
			using (var key = Key(true))
				key.SetValue("Started", DateTime.UtcNow.ToString("o"), RegistryValueKind.String);
		}

		public void Stop()
		{
			if (Status != ServiceControllerStatus.Running)
				throw new InvalidOperationException("Cannot stop service " + ServiceName + ": it is not running.");
			SetStatus(ServiceControllerStatus.Stopped);
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			if (Status != desiredStatus)
				throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
		}

		public void Dispose() { }

		RegistryKey Key(bool writable)
		{
			return Registry.LocalMachine.OpenSubKey(ServicesKey + ServiceName, writable);
		}

		void SetStatus(ServiceControllerStatus status)
		{
			using (var key = Key(true))
				key.SetValue("Status", (int)status, RegistryValueKind.DWord);
		}

		void Install()
		{
			string root = ServicesKey + ServiceName;
			using (var key = Registry.LocalMachine.CreateSubKey(root + @"\Config"))
			{
				key.SetValue("AnnounceFlags", 10, RegistryValueKind.DWord);
				key.SetValue("MaxNegPhaseCorrection", 54000, RegistryValueKind.DWord);
				key.SetValue("MaxPosPhaseCorrection", 54000, RegistryValueKind.DWord);
			}
			using (var key = Registry.LocalMachine.CreateSubKey(root + @"\Parameters"))
			{
				key.SetValue("NtpServer", "time.windows.com,0x9", RegistryValueKind.String);
				key.SetValue("Type", "NTP", RegistryValueKind.String);
			}
			using (var key = Registry.LocalMachine.CreateSubKey(root + @"\TimeProviders\NtpClient"))
			{
				key.SetValue("Enabled", 1, RegistryValueKind.DWord);
				key.SetValue("SpecialPollInterval", 604800, RegistryValueKind.DWord);
			}
			using (var key = Registry.LocalMachine.CreateSubKey(root + @"\TimeProviders\NtpServer"))
				key.SetValue("Enabled", 0, RegistryValueKind.DWord);
			SetStatus(ServiceControllerStatus.Stopped);
			Start();
		}
	}
}
