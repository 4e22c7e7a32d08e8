/*
 * Drives the main VPN window from a VpnModel, exposing the model's state as bindable text and
 * flags and turning named model events into UI actions. The constructor subscribes four handlers
 * to the model's PropertyChanged, covering log updates, connection changes, errors and window
 * raise or lower requests. GetOverallState collapses the model's kill-switch, connected, launched
 * and logged flags into one index that picks the connect button caption. Reading ConnectButton
 * also minimizes or restores the main window using flags set earlier by the handlers, so the order
 * of events before that read matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace VPN_Client_WPF
{
    internal class VpnViewModel : INotifyPropertyChanged
    {
        private VpnModel _model;
        /// <summary>
        /// One-shot flags set by the handlers and consumed when ConnectButton is read.
        /// </summary>
        private int _justDisconnected;
        private int _bringToFront;
        private int _sendToBack;
        private int _isExpanded;

        /// <summary>
        /// Indexed by GetOverallState (0 to 4): states 0 and 1 both show "Connect", and 4 is used
        /// while the kill switch is active.
        /// </summary>
        readonly string[] connect_button_state =
        {
            "Connect", // 0
            "Connect", // 1
            "Connecting...", // 2
            "Disconnect", // 3
            "Enable Internet"
        };

        private readonly string _productName = Properties.Resources.STRING_PRODUCT_NAME + " " +
                                               Properties.Resources.CLIENT_VERSION;

        public VpnViewModel()
        {
            _model = new VpnModel();
            _model.PropertyChanged += handle_OpenOutput;
            _model.PropertyChanged += handle_ConnectChanged;
            _model.PropertyChanged += handle_ErrorHandling;
            _model.PropertyChanged += handle_BringToFront;
            // A fetch that failed while the model was built is reported now that it is heard.
            if (_model.ErrorMessage != "")
                handle_ErrorHandling(_model, new PropertyChangedEventArgs("ErrorEvent"));
        }

        public void handle_OpenOutput(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OpenOut")
            {
                RaisePropertyChanged("LogDisplay");
            }
        }

        public void handle_BringToFront(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BringToFront")
            {
                _bringToFront = 1;
            }
            else if (e.PropertyName == "SendToBack")
            {
                _sendToBack = 1;
            }
        }

        public void handle_ErrorHandling(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ErrorEvent")
            {
                Window mainWindow = Application.Current.MainWindow;
                // Always passes flag 0, unlike the login window, which forwards the model's flag.
                var errorWindow = new WrongPassword(ErrorMessage, 0);
                errorWindow.Show();
                errorWindow.Focus();
                if (_model.Close == 1)
                {
                    mainWindow.Close();
                }
            }
        }

        public void handle_ConnectChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectChanged")
            {
                // Records a drop to disconnected so the next ConnectButton read can restore the
                // window.
                if (_model.IsConnected == 0)
                    _justDisconnected = 1;
                // Bound controls re-read ConnectButton here, and that getter performs the minimize
                // and restore work.
                RaisePropertyChanged("ConnectButton");
                RaisePropertyChanged("EnabledCombobox");
            }
        }

        public VpnModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public bool EnableLogin
        {
            get { return !Convert.ToBoolean(_model.IsLogged); }
        }

        public string ErrorMessage
        {
            get { return _model.ErrorMessage; }
        }

        /// <summary>
        /// Checks run in priority order, so the highest state wins. For example, connected=1 with
        /// launched=1 gives 3 ("Disconnect"), and setting the kill switch to 1 as well gives 4
        /// ("Enable Internet").
        /// </summary>
        public int GetOverallState
        {
            get
            {
                if (_model.IsKillSwitch == 1)
                {
                    return 4;
                }
                if (_model.IsConnected == 1)
                {
                    return 3;
                }
                if (_model.IsLaunched == 1)
                {
                    return 2;
                }
                if (_model.IsLogged == 1)
                {
                    return 1;
                }
                return 0;
            }
        }

        public string LoginButtonText
        {
            get
            {
                if (_model.IsLogged == 1)
                {
                    return "Logout";
                }
                return "Login";
            }
        }

        public string EnabledCombobox
        {
            get
            {
                if (_model.IsConnected == 1)
                {
                    return "false";
                }
                return "true";
            }
        }

        public string ConnectButton
        {
            get
            {
                // Window handling is skipped until a main window exists; only the caption is
                // returned then.
                if (Application.Current.MainWindow != null)
                {
                    // Raised from inside the getter so the flag image refreshes whenever the
                    // button text does.
                    RaisePropertyChanged("OverlayFlag");
                    if (_model.IsConnected == 1)
                    {
                        if (_sendToBack == 1)
                        {
                            Application.Current.MainWindow.WindowState = WindowState.Minimized;

                            _sendToBack = 0;
                        }
                    }
                    else
                    {
                        // Restores only when both a disconnect and a BringToFront request were
                        // seen. _justDisconnected is cleared on every disconnected read, so a
                        // request arriving later waits for the next disconnect.
                        if (_justDisconnected == 1 && _bringToFront == 1)
                        {
                            _bringToFront = 0;
                            Application.Current.MainWindow.Activate();
                            Application.Current.MainWindow.WindowState = WindowState.Normal;
                        }
                        _justDisconnected = 0;
                    }
                }

                return connect_button_state[GetOverallState];
            }
        }

        public string ProductName
        {
            get { return _productName; }
        }

        public string UserName
        {
            get { return _model.UserName; }
            set
            {
                if (_model.UserName != value)
                {
                    _model.UserName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }

        public string OverlayFlag
        {
            get
            {
                if (_model.IsConnected == 1)
                {
                    // Reads the selected server's Flag, so a server must be selected while
                    // connected.
                    return _model.SelectedServer.Flag;
                }
                return "";
            }
        }

        public List<ServerInfo> ServerList
        {
            get { return _model.ServerList; }
        }

        public ServerInfo SelectedServer
        {
            get { return _model.SelectedServer; }
            set
            {
                if (_model.SelectedServer != value)
                {
                    // The running connection is told to stop before the new server is stored.
                    _model.KillOpenVpn();
                    _model.SelectedServer = value;
                    RaisePropertyChanged("SelectedServer");
                }
            }
        }

        public string UserPassword
        {
            get { return _model.UserPassword; }
            set
            {
                if (_model.UserPassword != value)
                {
                    _model.UserPassword = value;
                    RaisePropertyChanged("UserPassword");
                }
            }
        }

        public string LogDisplay
        {
            get { return _model.LogDisplay; }
        }

        public int IsLogged
        {
            get { return _model.IsLogged; }
        }

        public int IsConnected
        {
            get { return _model.IsConnected; }
        }

        public int IsLaunched
        {
            get { return _model.IsLaunched; }
        }

        private void LaunchOpenExecute()
        {
            _model.LaunchOpenVpn();
            RaisePropertyChanged("ConnectButton");
            RaisePropertyChanged("LogDisplay");
        }

        public void SettingsExecute()
        {
            // Looks up the window by the same name assigned below, so repeated clicks reuse one
            // settings window instead of opening another.
            var existingWindow = IsWindowOpen<SettingsWindow>("SettingsVPN");
            if (existingWindow != null)
            {
                if (existingWindow.WindowState == WindowState.Minimized)
                    existingWindow.WindowState = WindowState.Normal;

                existingWindow.Focus();
                return;
            }

            var settingsWindow = new SettingsWindow();
            settingsWindow.Name = "SettingsVPN";
            settingsWindow.Show();
        }

        public static T IsWindowOpen<T>(string name = null) where T : Window
        {
            var windows = Application.Current.Windows.OfType<T>();
            // A null or empty name returns the first window of type T; otherwise the Name must
            // match exactly.
            return string.IsNullOrEmpty(name) ? windows.FirstOrDefault() : windows.FirstOrDefault(w => w.Name.Equals(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool CanRun()
        {
            return true;
        }

        public ICommand LaunchOpen
        {
            get { return new RelayCommand(LaunchOpenExecute, CanRun); }
        }

        public ICommand Settings
        {
            get { return new RelayCommand(SettingsExecute, CanRun); }
        }

        public ICommand CloseWindowCommand
        {
            get { return new RelayCommand(CloseWindow, CanRun); }
        }

        public ICommand ToggleLog
        {
            get { return new RelayCommand(ToggleLogExecute, CanRun); }
        }

        public ICommand OpenHelp
        {
            get { return new RelayCommand(OpenHelpExecute, CanRun); }
        }

        private void OpenHelpExecute()
        {
            Process.Start(Properties.Resources.URL_KNOWLEDGE);
        }

        /// <summary>
        /// _isExpanded starts at 0, so the first toggle switches to the taller height and the next
        /// one switches back.
        /// </summary>
        private void ToggleLogExecute()
        {
            if (_isExpanded == 1)
            {
                _isExpanded = 0;
                Application.Current.MainWindow.Height = 106;
            }
            else
            {
                _isExpanded = 1;
                Application.Current.MainWindow.Height = 500;
            }
        }

        private void CloseWindow()
        {
            Application.Current.MainWindow.Close();
        }
    }
}
