/*
 * Binds the settings window to ModelSettings, passing each option straight through to the stored
 * setting. Bound controls therefore save a setting as soon as it changes. The OK command only
 * closes the window it receives as a parameter; there is no apply step, because values are already
 * saved.
 */
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

namespace VPN_Client_WPF
{
    internal class ViewModelSettings : INotifyPropertyChanged
    {
        private ModelSettings _model = new ModelSettings();


        public ViewModelSettings()
        {
            _model = new ModelSettings();
        }


        public int isTCP
        {
            get { return _model.TCP_Setting; }
            set { _model.TCP_Setting = value; }
        }

        public int isUDP
        {
            get { return _model.UDP_Setting; }
            set { _model.UDP_Setting = value; }
        }

        public int isDPI
        {
            get { return _model.DPI_Setting; }
            set { _model.DPI_Setting = value; }
        }

        public int isCustomCommands
        {
            get { return _model.Custom_Commands; }
            set { _model.Custom_Commands = value; }
        }

        public string CustomConfig
        {
            get { return _model.Custom_Config; }
            set { _model.Custom_Config = value; }
        }


        public int isStunnel
        {
            get { return _model.DPI_Stunnel; }
            set { _model.DPI_Stunnel = value; }
        }

        public int isObfsproxy
        {
            get { return _model.DPI_Obfsproxy; }
            set { _model.DPI_Obfsproxy = value; }
        }

        public int isDNS
        {
            get { return _model.DNS_Setting; }
            set { _model.DNS_Setting = value; }
        }

        public int isKill
        {
            get { return _model.Kill_Switch; }
            set { _model.Kill_Switch = value; }
        }

        private void OkButtonExecute(System.Windows.Window window)
        {
            // The null-conditional call makes the command do nothing when it fires without a
            // window parameter.
            window?.Close();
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

        public ICommand OkButton
        {
            // The window to close arrives as the command parameter; with no CanExecute given, the
            // command is always enabled.
            get { return new RelayCommand<System.Windows.Window>(OkButtonExecute); }
        }
    }
}
