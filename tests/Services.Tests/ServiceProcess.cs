using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Services.Tests
{
    /// <summary>Starts a service exe of the test folder under mono-service, as the README does, and stops it with SIGTERM.</summary>
    sealed class ServiceProcess : IDisposable
    {
        readonly Process process;
        readonly string lockFile = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid().ToString("N") + ".lock");

        public ServiceProcess(string exe)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // The lock file is unique per instance, so services started in parallel or left over
            // from earlier runs do not share a lock.
            var info = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + dir + " " + exe)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // Gives the service the same locale on any test machine.
            info.EnvironmentVariables["LANG"] = "C";
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            // The output is read asynchronously and discarded so the child never blocks on a full
            // pipe.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public static void WaitForPort(int port)
        {
            // Polls up to 100 times at 100 ms, about 10 s, before giving up.
            for (int i = 0; i < 100; i++)
            {
                try { using (var c = new TcpClient()) { c.Connect("127.0.0.1", port); return; } }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("nothing listens on " + port);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                // SIGTERM lets mono-service stop the service in order. Kill is the fallback after
                // 5 s.
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                if (!process.WaitForExit(5000)) process.Kill();
            }
            File.Delete(lockFile);
        }
    }
}
