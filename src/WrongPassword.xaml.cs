/*
 * Small message window whose flag sets its role. Flag 1 is the kill-switch prompt, whose button
 * re-enables the saved adapter. Flag 2 is the disconnect-before-close prompt. Any other flag gives
 * a plain OK message whose height grows with the text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Net.NetworkInformation;
using MahApps.Metro.Controls;
namespace VPN_Client_WPF
{
    /// <summary>
    /// Interaction logic for WrongPassword.xaml
    /// </summary>
    public partial class WrongPassword : MetroWindow
    {
        int _flag;
        public WrongPassword(string error, int flag)
        {

            _flag = flag;
            InitializeComponent();
            txtBox_error.Text = error;
            this.Focus();
            if(_flag == 1)
            {

                Button1.Content = "Enable";
                this.Title = "Killswitch Leak Protection";
            }
            else if(_flag == 2)
            {

                Button1.Content = "OK";
                this.Title = "VPN Connection still Active";
                this.Height = 150.10;
                txtBox_error.Height = 40;

            }
            else
            {

                Button1.Content = "OK";
                // Integer division: a 100-character message adds 50, which gives a height of
                // 200.108.
                this.Height = 150.108 + (error.Length) / 2;
            }
            // Focus is moved only after Loaded, once the window's elements exist and can take
            // keyboard focus.
            this.Loaded += (sender, e) =>
            {
                // here you know that your windows is initialized and ready
                // set keybord focus where you want
                MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            };

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (_flag == 1)
            {

                // A new instance looks up the active adapter and its DNS again, but EnableAdapter
                // uses only the adapter name saved in settings.
                NetworkSettings net = new NetworkSettings();
                net.EnableAdapter();

            }
            // The window closes for every flag, after the adapter is re-enabled when the flag is
            // 1.
            this.Close();

        }
    }
}
