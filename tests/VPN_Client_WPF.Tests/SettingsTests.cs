/*
 * Checks that the settings window's view model saves each value it is given and that a new
 * instance reads them back.
 */
using VPN_Client_WPF.Properties;
using Xunit;

namespace VPN_Client_WPF.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ValuesSetInTheSettingsWindowAreSavedAndReadBack()
        {
            using (new Workspace(api: false))
            {
                // The object is discarded at once, so each setter must save its value by itself;
                // Reload then makes the new model read the stored values.
                new ViewModelSettings
                {
                    isTCP = 1, isUDP = 0, isDPI = 1, isStunnel = 1, isObfsproxy = 1, isDNS = 1, isKill = 1,
                    isCustomCommands = 1, CustomConfig = "verb 4\nmute 20"
                };
                Settings.Default.Reload();

                var read = new ViewModelSettings();
                Assert.Equal(new[] { 1, 0, 1, 1, 1, 1, 1, 1 },
                    new[] { read.isTCP, read.isUDP, read.isDPI, read.isStunnel, read.isObfsproxy, read.isDNS, read.isKill, read.isCustomCommands });
                Assert.Equal("verb 4\nmute 20", read.CustomConfig);
            }
        }
    }
}
