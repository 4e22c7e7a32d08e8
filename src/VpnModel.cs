using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Diagnostics;
using System.Management;
using Newtonsoft.Json;
using System.Windows;
using MahApps.Metro.Controls;
using RestSharp;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Xml.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace VPN_Client_WPF
{
    class VpnModel : INotifyPropertyChanged
    {
        #region Fields
        // Api fields
        string _userName = "";
        string _userPassword = "";
        int _isLogged = 0;
        int _kill_if_fail = 0;
		int _isConnected = 0;
		int _isLaunched = 0;
		int _isKillSwitch = 0;
		
		private string _local_client_version = Properties.Resources.CLIENT_VERSION;
		private string _server_client_version = null;
		public event PropertyChangedEventHandler PropertyChanged;

        string _logDisplay = "";
		string connection_type_log = "";
		ServerInfo _selectedServer;
		List<ServerInfo> _serverList = new List<ServerInfo>();
		string _errorMessage = "";
		int _closeApp = 0;

        // URL active on Database
        string _url_db;

        NetworkSettings _network_device = new NetworkSettings();
        #endregion

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow();

        // constructors
        public VpnModel()
        {
            // Both fetches run synchronously during construction, server list first.
            _url_db = Properties.Settings.Default.url_active;
            FetchServerList();
            FetchXMLServerSettings();
        }
        // destructors
        ~VpnModel()
        {
        }

		/*
		 * OpenVPN Related Functions
		 */

		// Make sure xml settings are up to date with the latest configuration files updates
		private void UpdateConfig(String UDP_CONF, String TCP_CONF)
		{
			try
			{
				File.WriteAllText(Properties.Resources.PATH_CFG_OVPN_UDP, UDP_CONF);
				File.WriteAllText(Properties.Resources.PATH_CFG_OVPN_TCP, TCP_CONF);
			}
			catch(Exception ex)
			{

			}
		}

		// Stores details locally
		void WriteData()
        {
            // Write data to database from settings window
            string[] lines = { _userName, _userPassword};
            // Throws if the keys directory does not exist; nothing here catches it.
            File.WriteAllLines(@"keys/data", lines);
        }
        // Reads the data from the local file containing user name and passwords
        void ReadData()
        {
            try
            {
                string[] lines = File.ReadAllLines(@"keys/data");
                _userName = lines[0];
                _userPassword = lines[1];
            }
            catch
            {
            }
        }

		// Search for an existing 'openvpn' process in the windows process trees
		public Boolean IsOpenVpnRunning()
        {
            Process[] processes = Process.GetProcessesByName("openvpn");
            // Matches any process named "openvpn", not only one started by this class.
            if (processes.FirstOrDefault() != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

		// Creates the arguments vector based on the selected parameters and launches the local
		// openvpn process using those arguments.
        public void LaunchOpenVpn()
        {
			// Log the current OS version
			if (_logDisplay == "")
			{
				// Runs only while the log is empty, so the OS line is written once, ahead of the
				// first connection's output.
				object os = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem")
				  .Get().OfType<ManagementObject>()
				  .Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();

				_logDisplay += "\nOperating System: " + (os != null ? os.ToString() : "Unknown OS");
				_logDisplay += "\n";
			}
			// Check if we are unwanted to reactivate the device, then return.
			if (_isKillSwitch == 1)
			{
				_network_device.EnableAdapter();
                _isKillSwitch = 0;
				return;
			}
			// Check if we are connected and want to disconnect, then return.
			if (_isConnected == 1)
            {
                // Cleared before killing, so the exit handler does not treat this user disconnect
                // as a dropped link and fire the kill switch.
                _kill_if_fail = 0;
				KillOpenVpn();
                return;
            }
			// Check if we are connecting but want to interupt it, then return.
			if (_isLaunched == 1)
			{
				KillOpenVpn();
				return;
			}

			// Configure the process
			Process vpn_process = new Process();
            vpn_process.StartInfo.CreateNoWindow = true;
            vpn_process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            vpn_process.StartInfo.UseShellExecute = false;
            vpn_process.StartInfo.RedirectStandardOutput = true;
            vpn_process.StartInfo.FileName = Properties.Resources.PATH_VENDOR_OPENVPN;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                vpn_process.StartInfo.Verb = "runas";
            }
			// Create the openvpn argument vector
			String server_ip = SelectedServer.IP.Trim();
			String main_options_args = "";
			String pull_options_args = "";
			connection_type_log = "Connection INFO: ";

            // Socks proxy retry was required in some previous configs but maybe not now, it remains here for backward compatibility
			pull_options_args = " --route "+server_ip+" 255.255.255.255 net_gateway --pull --socks-proxy-retry";

			// Settings sent to us from the remote server
			if (Properties.Settings.Default.settings_tcp == 1)
			{
				connection_type_log+="[TCP] ";
				main_options_args = "--config " + Properties.Resources.PATH_CFG_OVPN_TCP + " --remote " + server_ip + " ";

				if(Properties.Settings.Default.settings_dpi_stunnel==1 && Properties.Settings.Default.settings_dpi == 1)
				{
					connection_type_log += "[SSL] ";

                    // Set communiction points
	                string accept = "127.0.0.1:"+Properties.Settings.Default.xml_stunnel_aceept_port;
					string connect = server_ip + ":" + Properties.Settings.Default.xml_stunnel_connect_port;
                    // Rebuild custom connection based on who we want to connect to
					BuildSSLConfig(accept, connect);
                    // Launch a custom tunnel
                    LaunchStunnel();
					// Set the openvpn connecting and entry points to localhost, through the tunnel
					main_options_args = "--config " + Properties.Resources.PATH_CFG_OVPN_TCP + pull_options_args + " --remote 127.0.0.1 "+Properties.Settings.Default.xml_stunnel_aceept_port;
                }
			}
			else
			{
                connection_type_log += "[UDP] ";
				main_options_args = "--config " + Properties.Resources.PATH_CFG_OVPN_UDP + " --remote " + server_ip + " ";
			}

            // Secure DNS
			if (Properties.Settings.Default.settings_dns == 1) {
                connection_type_log += "[DNS] ";
            }

            //Custom OpenVPN Settings
            if (Properties.Settings.Default.settings_use_custom_config == 1)
			{
                string custom_settings = Properties.Settings.Default.settings_custom_config;
                custom_settings = custom_settings.Trim();
                if(!(custom_settings.Length == 0)){
                    // Each line of the custom text becomes its own option. For "verb 4\r\nmute
                    // 10", the \n step gives "verb 4\r --mute 10" and the \r step gives "verb 4
                    // --mute 10". The prefix below then yields " --verb 4  --mute 10". Trimming
                    // first keeps a trailing newline from producing an empty "--".
                    custom_settings = custom_settings.Replace("\n", " --");
                    custom_settings = custom_settings.Replace("\r", " ");
                    main_options_args = main_options_args + " --" + custom_settings;
                    connection_type_log = connection_type_log + "\nUsing Custom OpenVPN Settings: [" + custom_settings + "]\n";
                }
              
            }
			_logDisplay += connection_type_log + "\n";

			// Assemble the args command for the configured process
			vpn_process.StartInfo.Arguments = main_options_args + " --auth-user-pass " + Properties.Resources.PATH_AUTHFILE + " --service " + "exit_vpn" + " 0 ";
            vpn_process.OutputDataReceived += new DataReceivedEventHandler(AppendOutput);
            vpn_process.EnableRaisingEvents = true;
            vpn_process.Exited += new EventHandler(handler_OpenVpnExit);
			// Run it and wait for success
			vpn_process.Start();
			// Must follow Start. AppendOutput drives the connection state, so without it no
			// connected or fatal message would ever be seen.
			vpn_process.BeginOutputReadLine();
            // Any process named "openvpn" counts here, including one not started by this class.
            if (IsOpenVpnRunning())
            {
                _isLaunched = 1;
            }
        }

		// Run custom encryption/obfuscation tunnel for deep packet inspection throtle. Currently available options are stunnel and obfsproxy.
        public void LaunchStunnel()
        {
			// Make sure there is no existing stunnel process running
            KillStunnel();

            ScreenLog("Launching SSL Tunnel...\n");
            Process stunnel_process = new Process()
            {
                StartInfo =
                {
                    FileName = Properties.Resources.PATH_VENDOR_STUNNEL,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Normal
                }
            };

            stunnel_process.OutputDataReceived += new DataReceivedEventHandler(AppendOutput);
            stunnel_process.EnableRaisingEvents = true;
            stunnel_process.Exited += new EventHandler(handler_StunnelExit);
            stunnel_process.Start();
            stunnel_process.BeginOutputReadLine();
        }

		public void LaunchObfsproxy()
		{
			// Make sure there is no existing obfsproxy process running
			KillObfsproxy();

			// Build the obfsproxy command
			ScreenLog("Launching Obfsproxy...\n");
			Process obfsproxy_process = new Process()
			{

				StartInfo =
				{
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardOutput = true,
					WindowStyle = ProcessWindowStyle.Normal,
					FileName = "obfs/obfsproxy.exe",
                    Arguments = " --log-min-severity=info scramblesuit socks 127.0.0.1:" + Properties.Settings.Default.xml_obfsproxy_local_port+" "
				}
			};
			
			// Adding the password to the command
			obfsproxy_process.StartInfo.Arguments += "--password=" + Properties.Settings.Default.xml_obfsproxy_password;
			
			// Configuring the output and exit funcitons
			obfsproxy_process.OutputDataReceived += new DataReceivedEventHandler(AppendOutput);
			obfsproxy_process.EnableRaisingEvents = true;
			obfsproxy_process.Exited += new EventHandler(handler_ObfsproxyExit);
			
			obfsproxy_process.Start();
			obfsproxy_process.BeginOutputReadLine();
		}

		// Adopt an stunnel config to a specific accept and connect pair
        public void BuildSSLConfig(String accept, String connect)
        {
            //accept: 127.0.0.1:500
            //connect: destip:ddip
            string Config = "";
            Config+="[openvpn - localhost] \n";
            Config+="client = yes\n";
            Config+="accept="+accept+"\n";
            Config+="connect="+connect+"\n";
            string[] lines = { Config };
            File.WriteAllLines(Properties.Resources.PATH_CFG_STUNNEL, lines);
        }

		// Log the exit of the dpi evasion tunnel
		private void handler_ObfsproxyExit(object sender, EventArgs e)
			{ ScreenLog("Obfsproxy Clossed. \n");}
		private void handler_StunnelExit(object sender, EventArgs e)
            {ScreenLog("SSL Tunnel Clossed. \n");}

        public void LaunchScramblesuit()
        {
           
            Process obfs = new Process();
            obfs.StartInfo.CreateNoWindow = true;
            obfs.StartInfo.UseShellExecute = false;
            obfs.StartInfo.RedirectStandardOutput = true;
            obfs.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            obfs.StartInfo.FileName = "PluggableTransports/obfsproxy.exe";
            if (Environment.OSVersion.Version.Major >= 6)
            {
                obfs.StartInfo.Verb = "runas";
            }
            obfs.StartInfo.Arguments = " --log-min-severity=info scramblesuit socks 127.0.0.1:9999 --password SCRAMBLESUIT_PASSWORD_PLACEHOLDER";
            obfs.OutputDataReceived += new DataReceivedEventHandler(AppendOutput);

            obfs.EnableRaisingEvents = true;
            obfs.Start();
            obfs.BeginOutputReadLine();
        }

        public void ScreenLog(String message)
        {
            _logDisplay += message;
            PropertyChanged(this, new PropertyChangedEventArgs("OpenOut"));
        }

		/*
		 * Data fetching functions using the API
		 */
        // Generic function that reads the server list from the API
        public void FetchServerList()
        {
			RestClient client = new RestClient(Properties.Resources.API_URL + Properties.Resources.API_PATH_OPENVPN_LIST);
			RestRequest request = new RestRequest(Method.GET);
			request.AddHeader("Authorization", "Bearer " + Properties.Settings.Default.OAUTH_TOKEN);
			IRestResponse response = client.Execute(request);
			string JSONresult = response.Content;
			List<ServerInfo> servers = new List<ServerInfo>();
			try
			{
				// Expects {"data":[{ip, name, city, country, domain, country_code}, ...]}. A
				// missing field makes GetValue return null and ToString throw, and an unreachable
				// server gives content that does not parse. Either way the whole list is dropped
				// and _serverList keeps its previous value.
				JArray array = (JArray)JObject.Parse(JSONresult)["data"];
				foreach (var item in array)
				{
					var obj = (JObject)item;
					string ip = obj.GetValue("ip").ToString().Trim();
					string name = obj.GetValue("name").ToString().Trim();
					string city = obj.GetValue("city").ToString().Trim();
					string country = obj.GetValue("country").ToString().Trim();
					string domain = obj.GetValue("domain").ToString().Trim();
					string icon = obj.GetValue("country_code").ToString().Trim();

					var current = new ServerInfo(name, domain, ip, city, country, "good", icon, 1);
					servers.Add(current);
				}
			}
			catch
			{
				this._errorMessage = "Could not load server list.\nCheck you internet connection and restart the application.";
                // The constructor calls this before any handler can subscribe. The
                // null-conditional call is what keeps a failed fetch from throwing out of the
                // constructor.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ErrorEvent"));
				return;
			}
			// Assigned only after every item has parsed, so a partial list is never exposed.
			this._serverList = servers;
        }

		// Fetch the xml configuration settings from the remote server
		public void FetchXMLServerSettings()
		{
			try
			{
				RestClient client = new RestClient(Properties.Resources.API_URL + Properties.Resources.API_PATH_WIN_SETTINGS);
				RestRequest request = new RestRequest(Method.GET);
				string OVPN_CONF_UDP = "";
				string OVPN_CONF_TCP = "";
				request.AddHeader("Authorization", "Bearer " + Properties.Settings.Default.OAUTH_TOKEN);

				// Extract single elements from the XML response
				XElement dataNode = XDocument.Parse(client.Execute(request).Content)
					.Element("server_settings");

				// Parse Each Element
				XElement dnsNode = dataNode.Element("dns_settings");
				// Settings are assigned one by one. A missing element throws partway through,
				// leaving the earlier values updated and the OpenVPN config files unchanged.
				Properties.Settings.Default.xml_dns1_host = dnsNode.Element("dns1").Value.Trim();
				Properties.Settings.Default.xml_dns2_host = dnsNode.Element("dns2").Value.Trim();
				
				// Stunnel dpi settings
				XElement dpi_stunnelNode = dataNode.Element("dpi_stunnel");
				Properties.Settings.Default.xml_stunnel_aceept_port = dpi_stunnelNode.Element("accept_port").Value.Trim();
				Properties.Settings.Default.xml_stunnel_connect_port = dpi_stunnelNode.Element("connect_port").Value.Trim();
				
				// OpenVPN settings
				XElement openvpnNode = dataNode.Element("openvpn");
				Properties.Settings.Default.openvpn_tcp_port = openvpnNode.Element("tcp_port").Value.Trim();
				Properties.Settings.Default.openvpn_udp_port = openvpnNode.Element("udp_port").Value.Trim();

				String CA_string = openvpnNode.Element("ca").Value.Trim();
				String TLS_string = openvpnNode.Element("tls").Value.Trim();
				OVPN_CONF_TCP = openvpnNode.Element("tcp_conf").Value.Trim();
				OVPN_CONF_UDP = openvpnNode.Element("udp_conf").Value.Trim();

				// Wrap the certificate and the tls key in their tags
				CA_string = "\n<ca>\n" + CA_string + "\n</ca>\n";
				TLS_string = "\n<tls-auth>\n" + TLS_string + "\n</tls-auth>\n";
				UpdateConfig(OVPN_CONF_UDP + CA_string + TLS_string, OVPN_CONF_TCP + CA_string + TLS_string);
			}
			catch
			{
				this._errorMessage = "Could not load server list.\nCheck you internet connection and restart the application.";
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ErrorEvent"));
			}

		}

		/*
		 * Network Control Functions
		 */
		public void DoKillSwitch()
        {
            //disable network device
            KillOpenVpn();
            // Setting _isKillSwitch makes the next LaunchOpenVpn call re-enable the adapter
            // instead of connecting. Clearing _kill_if_fail keeps a later exit or signal message
            // from calling DoKillSwitch again.
            _isKillSwitch = 1;
            _kill_if_fail = 0;
            _network_device.DisableAdapter();

            String log_switch = "In order to prevent exposre of your real IP, Kill Switch has disabled the device named \"" + Properties.Settings.Default.string_disabled_nic + "\"\n";
            log_switch+="To reactivate your internet connection click on the Enable Internet button. Please make sure the apps that might leak your real ip are closed.\n";
            ScreenLog(log_switch);
        }

        public void DoConnected()
        {
            string log = "";
            _isConnected = 1;
            // connect
            _kill_if_fail = 1;
			if (Properties.Settings.Default.settings_dns == 1)
            	_network_device.SecureDNS();

            log += "\n" + connection_type_log;
            log += "\nConnected to VPN! Your new IP is: " + SelectedServer.IP + "\n";
            ScreenLog(log);
            PropertyChanged(this, new PropertyChangedEventArgs("SendToBack"));
            PropertyChanged(this, new PropertyChangedEventArgs("ConnectChanged"));
        }

		/*
		 * OpenVPN related event listeneres
		 */

		/* Handles console output for any process that is initialized within this class */
        public void AppendOutput(object sender, DataReceivedEventArgs outline)
        {
            // Output arrives line by line on a thread-pool thread. Blank lines and the
            // end-of-stream null are ignored.
            if (string.IsNullOrWhiteSpace(outline.Data)) return;

            string msg = outline.Data;
            if (msg.Contains("Do NOT rely on ScrambleSuit for strong security!"))
                return;
            _logDisplay += msg + "\n";
            try
            {
                if (msg.Contains("SIGHUP") || msg.Contains("SIGUSR") || msg.Contains("SIGTERM"))
                {
                    // _kill_if_fail stays 1 here, so when OpenVPN exits, handler_OpenVpnExit runs
                    // DoKillSwitch. The return also skips the OpenOut notification for this line.
                    if (_kill_if_fail == 1 && Properties.Settings.Default.settings_killswitch == 1)
                    {
                        KillOpenVpn();
                        return;
                    }
                }
                if (msg.Contains(Properties.Resources.STRING_OPEN_CONNECTED))
                {
                    DoConnected();
                }
                if (msg.Contains(Properties.Resources.STRING_OPEN_FATAL))
                {
                    // LaunchOpenVpn is a toggle. It starts a new process only if the exit handler
                    // has already cleared _isLaunched and _isConnected; otherwise it just calls
                    // KillOpenVpn again.
                    KillOpenVpn();
                    LaunchOpenVpn();
                }
                if (msg.Contains(Properties.Resources.STRING_CLEAN_DISCONNECT))
                {
                    _isConnected = 0;
                    PropertyChanged(this, new PropertyChangedEventArgs("ConnectChanged"));
                }
                if (msg.Contains(Properties.Resources.STRING_OPEN_TIMEOUT) || msg.Contains(Properties.Resources.STRING_OPEN_SIGUSR))
                {
                    _isConnected = 0;
                    PropertyChanged(this, new PropertyChangedEventArgs("ConnectChanged"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BringToFront"));
                }
            }
            catch
            {
            }

            PropertyChanged(this, new PropertyChangedEventArgs("OpenOut"));
        }

        private void handler_OpenVpnExit(object sender, EventArgs e)
        {
			// Stop DNS servers from leaking
			_isLaunched = 0;
            _isConnected = 0;
            _logDisplay += "\nDissconnected from VPN. \n";
			// DNS is reset here, before DoKillSwitch below disables the adapter.
			if (Properties.Settings.Default.settings_dns == 1)
			    _network_device.SetDefaultDNS();
            if (Properties.Settings.Default.settings_killswitch == 1 && _kill_if_fail == 1)
                DoKillSwitch();
			if (Properties.Settings.Default.isDnsSet == 1)
				_network_device.SetDefaultDNS();

			PropertyChanged(this, new PropertyChangedEventArgs("OpenOut"));
			PropertyChanged(this, new PropertyChangedEventArgs("ConnectChanged"));

        }

		/*
		 * Vendor process related termination functions
		 */
		public void KillOpenVpn()
        {
            // Unless an openvpn process exists, nothing is signaled or stopped, stunnel included.
            Process[] existingProcs = Process.GetProcessesByName("openvpn");
            if (existingProcs.FirstOrDefault() != null)
            {
                try{
                    // OpenVPN was started with "--service exit_vpn 0", so it watches this named
                    // event and shuts down when it is signaled. The process then exits on its own
                    // and handler_OpenVpnExit resets the state. If the event does not exist,
                    // OpenExisting throws and nothing is signaled.
                    EventWaitHandle exitEvent = EventWaitHandle.OpenExisting("exit_vpn");
                    exitEvent.Set();
                }catch{
                }
                KillStunnel();
                if(_isConnected==1){
                    _logDisplay += "\nDisconnecting\n";
                }
            }
        }

        // Stop a running stunnel process
        public void KillStunnel()
        {
            // Only the first "tstunnel" process is stopped. The executable at PATH_VENDOR_STUNNEL
            // must carry that process name to be found here.
            Process[] tunnels = Process.GetProcessesByName("tstunnel");
            Process tunnel = tunnels.FirstOrDefault();
            if (tunnel != null)
            {
                try{
                    tunnel.Kill();
                }catch{}
            }
        }

		public void KillObfsproxy()
		{
			// Only the first "obfsproxy" process is stopped.
			Process[] tunnels = Process.GetProcessesByName("obfsproxy");
			Process obfs = tunnels.FirstOrDefault();
			if (obfs != null)
			{
				try
				{
					obfs.Kill();
				}
				catch { }
			}
		}

		#region ViewModel properties

		public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string UserPassword
        {
            get { return _userPassword; }
            set { _userPassword = value; }
        }
        public int IsLogged { get { return _isLogged; } }
        public int IsConnected { get { return _isConnected; } }
		public int IsLaunched { get { return _isLaunched; } }
		public int IsKillSwitch { get { return _isKillSwitch; } }
        public int Close { get { return _closeApp; } }
		public string LocalClientVersion { get { return _local_client_version; } }
		public string ServerClientVersion { get { return _server_client_version; } }
		
        public string LogDisplay { get { return _logDisplay; } }
        public List<ServerInfo> ServerList { get { return _serverList; } }
		public ServerInfo SelectedServer { get { return _selectedServer; } set { _selectedServer = value; } }
		public string ErrorMessage { get { return _errorMessage; } }

		#endregion

		#region String Ops

		// Utility function that returns a text between two words
		public static string GetTextBetween(string source, string leftWord, string rightWord)
		{
			// Example: source "a[x]b" with "[" and "]" gives pFrom 2, pTo 3 and the result "x". If
			// rightWord does not appear after leftWord, pTo is -1 and Substring throws. If
			// leftWord is absent, the search starts at leftWord.Length - 1.
			int pFrom = source.IndexOf(leftWord) + leftWord.Length;
			int pTo = source.IndexOf(rightWord, pFrom);
			return source.Substring(pFrom, pTo - pFrom);
		}

        // MD5 HASH
		static string GetMd5Hash(MD5 md5Hash, string input)
		{

			// Data to hash.
			input += "ireallyneedtoaddsomesaltmethod";
            // Convert the input string to a byte array and compute the hash. 
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < data.Length; i++)
			{
				// Each byte becomes two lowercase hex digits, so the 16-byte MD5 digest becomes 32
				// characters.
				sBuilder.Append(data[i].ToString("x2"));
			}
			// Return the hexadecimal string.
			return sBuilder.ToString();
		}


		#endregion
	}
}
