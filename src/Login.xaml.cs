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
        /// Startup window named by StartupUri in App.xaml. It only builds the password box.
        /// </summary>
        public Login()
        {
            InitializeComponent();
          
        }
    }
}
