/*
 * Drives VpnModel from sign-in to a running openvpn and back. Each test makes a Workspace, picks a
 * server, calls LaunchOpenVpn, and then checks LogDisplay, the files in the temporary working
 * folder, the saved settings and each adapter's DNS order. Settings are changed only after the
 * Workspace is made, because its constructor resets them. The tests run one at a time because they
 * share Settings.Default, the current folder and the process-wide DNS table.
 */
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using VPN_Client_WPF.Properties;
using Xunit;

namespace VPN_Client_WPF.Tests
{
    public class ConnectionTests
    {
        // Connects to the listed server at index and waits for openvpn's connected line to be handled.
        static VpnModel Connect(Workspace ws, int index)
        {
            var vpn = ws.Vpn();
            vpn.SelectedServer = vpn.ServerList[index];
            vpn.LaunchOpenVpn();
            // WaitFor polls every 50 ms and fails the test with "timed out" after 15 s, so a
            // launch that never reports a connection fails here rather than hanging.
            Workspace.WaitFor(() => ws.Raised("ConnectChanged"));
            return vpn;
        }

        // The DNS order of every adapter that has one set.
        static string[][] DnsOrders()
        {
            var network = new NetworkSettings();
            // GetDNS is expected to give null for an adapter with no static order, so an empty
            // result means every adapter is back on DHCP.
            return NetworkInterface.GetAllNetworkInterfaces().Select(ni => network.GetDNS(ni.Description))
                .Where(order => order != null).ToArray();
        }

        [Fact]
        public void ConnectingOverUdpStartsOpenVpnOnTheServerAndReportsTheNewIp()
        {
            using (var ws = new Workspace())
            {
                var vpn = Connect(ws, 1);

                Assert.Equal(1, vpn.IsConnected);
                Assert.Contains("[UDP] ", vpn.LogDisplay);
                Assert.Contains("\n--config udp.ovpn --remote 127.0.0.12 --auth-user-pass auth.txt --service exit_vpn 0\n", vpn.LogDisplay);
                Assert.Contains("Connected to VPN! Your new IP is: 127.0.0.12\n", vpn.LogDisplay);
            }
        }

        [Fact]
        public void OverTcpWithTheSslTunnelOpenVpnGoesThroughStunnelWithTheCustomOptions()
        {
            using (var ws = new Workspace())
            {
                Settings.Default.settings_tcp = 1;
                Settings.Default.settings_udp = 0;
                Settings.Default.settings_dpi = 1;
                Settings.Default.settings_use_custom_config = 1;
                // Both \r\n and \n endings must be handled: "verb 4\r\n" and "mute 20\n" are
                // expected to become "--verb 4 --mute 20", just ahead of --auth-user-pass.
                Settings.Default.settings_custom_config = "verb 4\r\nmute 20\n";
                var vpn = Connect(ws, 0);

                var stunnel = File.ReadAllText(Resources.PATH_CFG_STUNNEL);
                Assert.Contains("accept=127.0.0.1:1194\n", stunnel);
                Assert.Contains("connect=127.0.0.11:443\n", stunnel);
                Assert.Contains("[TCP] [SSL] ", vpn.LogDisplay);
                Assert.Contains("Launching SSL Tunnel...", vpn.LogDisplay);
                Workspace.WaitFor(() => vpn.LogDisplay.Contains("accepted on 127.0.0.1:1194, connecting to 127.0.0.11:443"));
                Assert.Contains("\n--config tcp.ovpn --route 127.0.0.11 255.255.255.255 net_gateway --pull --socks-proxy-retry" +
                    " --remote 127.0.0.1 1194 --verb 4 --mute 20 --auth-user-pass auth.txt --service exit_vpn 0\n", vpn.LogDisplay);
            }
        }

        [Fact]
        public void VpnDnsIsSetWhileConnectedAndGivenBackWhenOpenVpnExits()
        {
            using (var ws = new Workspace())
            {
                Settings.Default.settings_dns = 1;
                var vpn = Connect(ws, 0);

                // Exactly one adapter is expected to hold the VPN's DNS pair, the xml_dns1_host
                // and xml_dns2_host values fetched from the API.
                Assert.Equal(new[] { new[] { "127.0.0.53", "127.0.0.54" } }, DnsOrders());
                Assert.Equal(1, Settings.Default.isDnsSet);

                Workspace.Stop("openvpn");
                Workspace.WaitFor(() => vpn.LogDisplay.Contains("Dissconnected from VPN.") && DnsOrders().Length == 0);
                Assert.Equal(0, vpn.IsConnected);
                Assert.Equal(0, Settings.Default.isDnsSet);
            }
        }

        // Sets the DNS order of every adapter through WMI, as Windows's own settings would; null is DHCP.
        static void SetDnsOrders(string[] order)
        {
            foreach (ManagementObject adapter in new ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances())
            {
                var parameters = adapter.GetMethodParameters("SetDNSServerSearchOrder");
                parameters["DNSServerSearchOrder"] = order;
                adapter.InvokeMethod("SetDNSServerSearchOrder", parameters, null);
            }
        }

        [Fact]
        public void AStaticDnsOfOneServerIsGivenBackAsItWasAfterTheVpnDns()
        {
            using (new Workspace(api: false))
            {
                SetDnsOrders(new[] { "127.0.0.9" });
                try
                {
                    Settings.Default.xml_dns1_host = "127.0.0.53";
                    Settings.Default.xml_dns2_host = "127.0.0.54";
                    var network = new NetworkSettings();
                    network.SecureDNS();
                    network.SetDefaultDNS();

                    Assert.NotEmpty(DnsOrders());
                    Assert.All(DnsOrders(), order => Assert.Equal(new[] { "127.0.0.9" }, order));
                }
                finally
                {
                    SetDnsOrders(null);
                }
            }
        }

        [Fact]
        public void TheKillSwitchDisablesTheAdapterWhenOpenVpnFailsAndTheNextLaunchEnablesIt()
        {
            using (var ws = new Workspace())
            {
                Settings.Default.settings_killswitch = 1;
                var vpn = Connect(ws, 0);

                Workspace.Stop("openvpn");
                Workspace.WaitFor(() => File.Exists("netsh.log") && vpn.LogDisplay.Contains("Kill Switch has disabled"));
                var adapter = Settings.Default.string_disabled_nic;
                Assert.NotEqual("", adapter);
                Assert.Equal(1, vpn.IsKillSwitch);
                Assert.Equal(new[] { "interface set interface \"" + adapter + "\" disable" }, File.ReadAllLines("netsh.log"));
                Assert.Contains("Kill Switch has disabled the device named \"" + adapter + "\"", vpn.LogDisplay);

                // The relaunch must clear the kill switch state at once, before any wait, while
                // the enable command reaches netsh.log only later as its second line; IsConnected
                // stays 0 because nothing has connected yet.
                vpn.LaunchOpenVpn();
                Assert.Equal(0, vpn.IsKillSwitch);
                Assert.Equal("", Settings.Default.string_disabled_nic);
                Workspace.WaitFor(() => File.ReadAllLines("netsh.log").Length == 2);
                Assert.Equal("interface set interface \"" + adapter + "\" enable", File.ReadAllLines("netsh.log")[1]);
                Assert.Equal(0, vpn.IsConnected);
            }
        }
    }
}
