/*
 * Checks what VpnModel fetches after sign-in: the server list in API order with each field mapped,
 * the UDP and TCP openvpn config files written to the working folder, and the ports and DNS hosts
 * stored in settings. With no API, it checks that the model is still built.
 */
using System.IO;
using System.Linq;
using VPN_Client_WPF.Properties;
using Xunit;

namespace VPN_Client_WPF.Tests
{
    public class ServerListTests
    {
        [Fact]
        public void AfterSignInTheServerListAndServerSettingsAreFetched()
        {
            using (var ws = new Workspace())
            {
                var vpn = ws.Vpn();

                Assert.Equal(new[] { "Amsterdam #1", "Frankfurt #1", "New York #1" }, vpn.ServerList.Select(s => s.Name));
                var server = vpn.ServerList[1];
                Assert.Equal(new[] { "127.0.0.12", "Frankfurt", "Germany", "Resources/flags/de.png" },
                    new[] { server.IP, server.City, server.Country, server.Flag });

                var udp = File.ReadAllText(Resources.PATH_CFG_OVPN_UDP);
                Assert.StartsWith("client\ndev tun\nproto udp", udp);
                // Each config file ends with the CA and tls-auth blocks written inline after its
                // options.
                Assert.EndsWith("verb 3\n<ca>\nPLACEHOLDER CA CERTIFICATE\n</ca>\n\n<tls-auth>\nPLACEHOLDER TLS AUTH KEY\n</tls-auth>\n", udp);
                Assert.Contains("proto tcp", File.ReadAllText(Resources.PATH_CFG_OVPN_TCP));
                Assert.Contains("<ca>\nPLACEHOLDER CA CERTIFICATE\n</ca>", File.ReadAllText(Resources.PATH_CFG_OVPN_TCP));

                var settings = Settings.Default;
                Assert.Equal(new[] { "127.0.0.53", "127.0.0.54", "1194", "443", "1443", "3994" },
                    new[] { settings.xml_dns1_host, settings.xml_dns2_host, settings.xml_stunnel_aceept_port,
                        settings.xml_stunnel_connect_port, settings.openvpn_tcp_port, settings.openvpn_udp_port });
            }
        }

        [Fact]
        public void WithNoApiAnswerTheModelIsStillMadeWithNoServersAndKeepsTheError()
        {
            using (new Workspace(api: false))
            {
                // The constructor must not throw when there is no answer: the list is left empty
                // and ErrorMessage holds the text shown to the user.
                var vpn = new VpnModel();

                Assert.Empty(vpn.ServerList);
                Assert.Equal("Could not load server list.\nCheck you internet connection and restart the application.", vpn.ErrorMessage);
            }
        }
    }
}
