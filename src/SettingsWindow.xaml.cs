/*
 * Code-behind for the settings window: it opens clicked hyperlinks through the system's default
 * handler, and clears the DPI checkbox whenever the UDP radio button ends up checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace VPN_Client_WPF
{
    /// <summary>
    ///     Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops the window itself from trying to navigate.
            e.Handled = true;
        }

        private void radio_udp_Click(object sender, RoutedEventArgs e)
        {
            if (((RadioButton) sender).IsChecked == true)
            {
                checkbox_dpi.IsChecked = false;
            }
        }
    }
}
