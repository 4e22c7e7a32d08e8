using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Api;
using VPN_Client_WPF;
using VPN_Client_WPF.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VPN_Client_WPF.Tests
{
    /// <summary>
    /// One test's surroundings: settings reset, a temporary working folder, stubs/bin first on
    /// PATH, and the API stand-in listening unless asked not to. Dispose stops what the test started.
    /// </summary>
    sealed class Workspace : IDisposable
    {
        static readonly string StubsBin = FindStubsBin();
        readonly string _previousFolder = Environment.CurrentDirectory;
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly ApiServer _api;

        readonly List<string> _events = new List<string>();

        public Workspace(bool api = true)
        {
            // Each setting back to its default and saved (under Mono, Reset keeps an earlier run's values).
            foreach (SettingsProperty property in Settings.Default.Properties)
                Settings.Default[property.Name] = TypeDescriptor.GetConverter(property.PropertyType)
                    .ConvertFromString((string)property.DefaultValue);
            Settings.Default.Save();
            Directory.CreateDirectory(_folder);
            Environment.CurrentDirectory = _folder;
            if (api)
            {
                _api = new ApiServer();
                _api.Start();
            }
        }

        static string FindStubsBin()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "bin")))
                dir = dir.Parent;
            var bin = Path.Combine(dir.FullName, "stubs", "bin");
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return bin;
        }

        void Record(object sender, PropertyChangedEventArgs e)
        {
            lock (_events)
                _events.Add(e.PropertyName);
        }

        public bool Raised(string name)
        {
            lock (_events)
                return _events.Contains(name);
        }

        public LoginModel SignIn(string user, string password)
        {
            var login = new LoginModel { UserName = user, UserPassword = password };
            login.PropertyChanged += Record;
            login.Login();
            return login;
        }

        // A signed-in VpnModel, subscribed as the view model is.
        public VpnModel Vpn()
        {
            SignIn("alice", "correct horse");
            var vpn = new VpnModel();
            vpn.PropertyChanged += Record;
            return vpn;
        }

        // Ends a stand-in in stubs/bin with SIGTERM, as Windows ends openvpn through its exit event.
        public static void Stop(string stub)
        {
            Process.Start("pkill", "-TERM -f " + Path.Combine(StubsBin, stub)).WaitForExit();
        }

        public static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15), "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            Stop("openvpn");
            Stop("tstunnel");
            if (_api != null)
                _api.Dispose();
            Environment.CurrentDirectory = _previousFolder;
            Directory.Delete(_folder, true);
        }
    }
}
