using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AlveRio.Properties;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// Starts stubs/ServiceStandIn on a free port for the tests of the "service" collection, and
    /// points the program's local-proxy setting at it.
    /// </summary>
    public class ServiceStandIn : IDisposable
    {
        public const string Users = "--account alice:alicepw --account bob:bobpw --account carol:carolpw " +
            "--follow alice:bob --follow alice:carol --follow bob:alice --page-size 1";

        private Process process;
        private List<string> log = new List<string>();

        public int Port { get; private set; }

        public ServiceStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "AlveRio.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string project = Path.Combine(root, "stubs", "ServiceStandIn");
            using (Process build = Process.Start(Dotnet("build " + project + " -c Release -nologo -v q")))
            {
                build.WaitForExit();
            }
            process = Process.Start(Dotnet(Path.Combine(project, "bin", "Release", "net10.0", "ServiceStandIn.dll") +
                " --urls http://127.0.0.1:" + Port + " " + Users));
            process.OutputDataReceived += (sender, e) => { lock (log) { if (e.Data != null) log.Add(e.Data); } };
            process.BeginOutputReadLine();

            DateTime limit = DateTime.Now.AddMinutes(3);
            while (true)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) break;
                }
                catch (SocketException)
                {
                    if (DateTime.Now > limit || process.HasExited) throw new Exception("The stand-in did not start: " + string.Join("\n", log));
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// dotnet with the test host's MSBuild variables taken out, so that it builds on its own.
        /// </summary>
        private static ProcessStartInfo Dotnet(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", arguments);
            foreach (string name in Environment.GetEnvironmentVariables().Keys)
            {
                if (name.StartsWith("MSBuild", StringComparison.OrdinalIgnoreCase))
                {
                    info.EnvironmentVariables.Remove(name);
                }
            }
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            return info;
        }

        /// <summary>
        /// Mono's Reset leaves a setting not read yet in this process at its saved value, so each
        /// is read first.
        /// </summary>
        public static void Reset(ApplicationSettingsBase settings)
        {
            foreach (SettingsProperty property in settings.Properties)
            {
                object value = settings[property.Name];
            }
            settings.Reset();
        }

        /// <summary>
        /// Resets the settings, points the local proxy at the stand-in and holds no account.
        /// </summary>
        public void UseInSettings()
        {
            Reset(Settings.Default);
            Settings.Default.UseStaticSkin = false;
            Settings.Default.CosoCommunicationEnable = true;
            Settings.Default.LocalProxyPort = Port;
            AlverioMainForm.Proxy = new VidaliaConf().CreateWebProxy();
        }

        /// <summary>
        /// Waits until the stand-in has logged a line that contains every part.
        /// </summary>
        public string WaitForLog(params string[] parts)
        {
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < limit)
            {
                lock (log)
                {
                    foreach (string line in log)
                    {
                        if (Array.TrueForAll(parts, part => line.Contains(part))) return line;
                    }
                }
                Application.DoEvents();
                Thread.Sleep(50);
            }
            throw new Exception("Not logged: " + string.Join(" ", parts));
        }

        /// <summary>
        /// Pumps the UI thread until done holds.
        /// </summary>
        public static void PumpUntil(Func<bool> done)
        {
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < limit, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            try
            {
                process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            Reset(Settings.Default);
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceStandIn>
    {
    }
}
