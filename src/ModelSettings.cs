/*
 * Exposes the connection options (protocol, DNS, DPI handling, custom configuration and kill
 * switch) as properties backed directly by the application's user settings. Every getter reads the
 * current stored value, with no cached copy. Every setter writes the value and saves the whole
 * settings store at once, so changes survive a restart without a separate save step.
 * PropertyChanged is declared for binding but none of these properties raise it, so bound views
 * see new values only when they read again.
 */
using System.ComponentModel;
using System.Windows;

namespace VPN_Client_WPF
{
    public class ModelSettings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ModelSettings()
        {
        }

        public int Custom_Commands
        {
            get { return Properties.Settings.Default.settings_use_custom_config; }
            // Saving inside each setter means changing several options performs several saves, and
            // each one stands on its own if a later one fails.
            set
            {
                Properties.Settings.Default.settings_use_custom_config = value;
                Properties.Settings.Default.Save();
            }
        }

        public string Custom_Config
        {
            get { return Properties.Settings.Default.settings_custom_config; }
            set
            {
                Properties.Settings.Default.settings_custom_config = value;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// TCP and UDP are stored as separate integers; this class does not keep them mutually
        /// exclusive, which is left to the settings window's radio buttons.
        /// </summary>
        public int TCP_Setting
        {
            get { return Properties.Settings.Default.settings_tcp; }
            set
            {
                Properties.Settings.Default.settings_tcp = value;
                Properties.Settings.Default.Save();
            }
        }

        public int UDP_Setting
        {
            get { return Properties.Settings.Default.settings_udp; }
            set
            {
                Properties.Settings.Default.settings_udp = value;
                Properties.Settings.Default.Save();
            }
        }

        public int DNS_Setting
        {
            get { return Properties.Settings.Default.settings_dns; }
            set
            {
                Properties.Settings.Default.settings_dns = value;
                Properties.Settings.Default.Save();
            }
        }

        public int DPI_Setting
        {
            get { return Properties.Settings.Default.settings_dpi; }
            set
            {
                Properties.Settings.Default.settings_dpi = value;
                Properties.Settings.Default.Save();
            }
        }

        public int DPI_Stunnel
        {
            get { return Properties.Settings.Default.settings_dpi_stunnel; }
            set
            {
                Properties.Settings.Default.settings_dpi_stunnel = value;
                Properties.Settings.Default.Save();
            }
        }

        public int DPI_Obfsproxy
        {
            get { return Properties.Settings.Default.settings_dpi_obfsproxy; }
            set
            {
                Properties.Settings.Default.settings_dpi_obfsproxy = value;
                Properties.Settings.Default.Save();
            }
        }

        public int Kill_Switch
        {
            get { return Properties.Settings.Default.settings_killswitch; }
            set
            {
                Properties.Settings.Default.settings_killswitch = value;
                Properties.Settings.Default.Save();
            }
        }
    }
}
