/*
 * Binds the login window to a LoginModel. The user name, password and remember flag pass through
 * to the model, and change notifications are raised. The Login command runs the model's login and
 * refreshes the button text and log; on success it opens the main VPN window and closes the login
 * window. Model errors reach handle_ErrorHandling, which shows a WrongPassword window with the
 * model's message and flag.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace VPN_Client_WPF
{
    internal class LoginViewModel : INotifyPropertyChanged
    {
        private LoginModel _model;

        public LoginViewModel()
        {
            _model = new LoginModel();
            // Must be attached before any login attempt, because LoginModel raises "ErrorEvent"
            // without checking for listeners.
            _model.PropertyChanged += handle_ErrorHandling;
        }


        public void handle_ErrorHandling(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ErrorEvent")
            {
                var mainWindow = Application.Current.MainWindow;
                // Flag is passed through, so the popup can tell a kill-switch outage (1) from
                // other errors (0).
                var errorWindow = new WrongPassword(_model.ErrorMessage, _model.Flag);
                errorWindow.Show();
                errorWindow.Focus();
                if (_model.Close == 1)
                {
                    mainWindow.Close();
                }
            }
        }

        public LoginModel Model
        {
            get { return _model; }
        }

        public string UserName
        {
            get { return _model.UserName; }
            set
            {
                // Skipping unchanged values keeps two-way bindings from raising notifications that
                // echo back.
                if (_model.UserName != value)
                {
                    _model.UserName = value;
                    RaisePropertyChanged("UserName");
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

        public int IsLogged
        {
            get { return _model.IsLogged; }
        }

        public int IsRemember
        {
            get { return _model.IsRemember; }
            set
            {
                if (_model.IsRemember != value)
                {
                    _model.IsRemember = value;
                    RaisePropertyChanged("IsRemember");
                }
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

        private void LoginExecute()
        {
            _model.Login();
            RaisePropertyChanged("LoginButtonText");
            RaisePropertyChanged("LogDisplay");
            // The main-window reference is taken before the new window is shown, so it points at
            // the login window being left.
            if (IsLogged == 1)
            {
                var mainWindow = Application.Current.MainWindow;
                var vpnWindow = new MainWindow();
                vpnWindow.Show();
                mainWindow.Close();
            }
        }

        private bool CanRun()
        {
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public ICommand Login
        {
            // A new RelayCommand is built on every read; CanRun always returns true, so the button
            // is never disabled.
            get { return new RelayCommand(LoginExecute, CanRun); }
        }
    }
}
