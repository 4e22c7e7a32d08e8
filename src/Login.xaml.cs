using System.Windows;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Management;
using MahApps.Metro.Controls;

namespace VPN_Client_WPF
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : MetroWindow
    {
        /// <summary>
        /// Startup window named by StartupUri in App.xaml. The password box shows the remembered
        /// password and hands each change to the view model, as a PasswordBox can't be bound.
        /// </summary>
        public Login()
        {
            InitializeComponent();
            PasswordBox.Password = ((LoginViewModel)DataContext).UserPassword;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginViewModel)DataContext).UserPassword = PasswordBox.Password;
        }
    }
}
