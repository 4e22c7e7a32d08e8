/*
 * Main VPN window. It shows the view model's log in a rich text box and keeps the view scrolled to
 * the end. On load it selects the first server. It refuses to close while an openvpn process
 * exists and the view model reports a connection, and shows a disconnect prompt instead. When no
 * openvpn process exists, closing sets the named event "exit_vpn" if it exists, then pauses half a
 * second before the window goes away.
 */
using MahApps.Metro.Controls;
using System.Linq;
using System.Security;
using System.Management;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using RestSharp;
using Newtonsoft.Json.Linq;

namespace VPN_Client_WPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {

      
      
        public MainWindow()
        {
            
         
            InitializeComponent();
            // openvpn's output arrives on another thread, so the log is replaced through the Dispatcher.
            ((VpnViewModel)DataContext).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "LogDisplay")
                    Dispatcher.BeginInvoke(new System.Action(() =>
                        RichTextLog.Document = new FlowDocument(new Paragraph(new Run(((VpnViewModel)DataContext).LogDisplay)))));
            };

        }

        /// <summary>
        /// Scrolls to the end after each change, so the newest log output stays visible.
        /// </summary>
        private void RichTextLog_TextChanged(object sender, TextChangedEventArgs e)
        {
      
            RichTextLog.ScrollToEnd();
          


        }
        
        private void MetroWindow_Loaded_1(object sender, RoutedEventArgs e)
        {

            // Code that asks Application.Current for its main window gets this window from here
            // on, not the window that opened first.
            Application.Current.MainWindow = this;
            // LaunchOpenVpn reads the selected server, so one is selected from the start.
            cbServers.SelectedIndex = 0;
        }

        /// <summary>
        /// Uses a single prompt, found by the window name "DisconnectPrompt" through
        /// VpnViewModel.IsWindowOpen. An open prompt is restored if minimized and then focused.
        /// Otherwise a new one is shown with flag 2, which gives an OK button and the "still
        /// active" title.
        /// </summary>
        public void ClosePromptWindow()
        {

        WrongPassword wndw = VpnViewModel.IsWindowOpen<WrongPassword>("DisconnectPrompt");
            if (wndw != null)
            {

                if (wndw.WindowState == WindowState.Minimized)
                {
                    wndw.WindowState = WindowState.Normal;
                   
                    
                }
                wndw.Focus();
            }
            else
            {

                wndw = new WrongPassword("Please disconnect before closing the client ", 2);
                wndw.Name = "DisconnectPrompt";
                wndw.Show();

            }

        }
        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Closing is cancelled only when an openvpn process exists and IsConnected is nonzero.
            // If openvpn runs but IsConnected is 0, the window closes without setting the event
            // below.
            if (Process.GetProcessesByName("openvpn").FirstOrDefault() != null)
            {

                if (((VpnViewModel)this.DataContext).IsConnected != 0)
                {
                    ClosePromptWindow();
                 
                    e.Cancel = true;


                }

            }
            else
            {
                // OpenExisting throws when no event named "exit_vpn" exists, and the empty catch
                // then lets the close go ahead. If the event exists, it is set and the thread
                // sleeps 500 ms before the window closes.
                try
                {
                    EventWaitHandle exitEvent = EventWaitHandle.OpenExisting("exit_vpn");
                    exitEvent.Set();
                    Thread.Sleep(500);

                }
                catch { }


            }

        }
    }


}
