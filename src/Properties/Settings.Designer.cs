namespace VPN_Client_WPF.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public Settings()
		{
		}
		
		private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int login_remember {
            get {
                return ((int)(this["login_remember"]));
            }
            set {
                this["login_remember"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_tcp {
            get {
                return ((int)(this["settings_tcp"]));
            }
            set {
                this["settings_tcp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int settings_udp {
            get {
                return ((int)(this["settings_udp"]));
            }
            set {
                this["settings_udp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_dpi {
            get {
                return ((int)(this["settings_dpi"]));
            }
            set {
                this["settings_dpi"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_dns {
            get {
                return ((int)(this["settings_dns"]));
            }
            set {
                this["settings_dns"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int settings_dpi_stunnel {
            get {
                return ((int)(this["settings_dpi_stunnel"]));
            }
            set {
                this["settings_dpi_stunnel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_dpi_obfsproxy {
            get {
                return ((int)(this["settings_dpi_obfsproxy"]));
            }
            set {
                this["settings_dpi_obfsproxy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public string xml_stunnel_aceept_port {
            get {
                return ((string)(this["xml_stunnel_aceept_port"]));
            }
            set {
                this["xml_stunnel_aceept_port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("465")]
        public string xml_stunnel_connect_port {
            get {
                return ((string)(this["xml_stunnel_connect_port"]));
            }
            set {
                this["xml_stunnel_connect_port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string xml_dns1_host {
            get {
                return ((string)(this["xml_dns1_host"]));
            }
            set {
                this["xml_dns1_host"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string xml_dns2_host {
            get {
                return ((string)(this["xml_dns2_host"]));
            }
            set {
                this["xml_dns2_host"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string xml_obfsproxy_local_port {
            get {
                return ((string)(this["xml_obfsproxy_local_port"]));
            }
            set {
                this["xml_obfsproxy_local_port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string xml_obfsproxy_remote_port {
            get {
                return ((string)(this["xml_obfsproxy_remote_port"]));
            }
            set {
                this["xml_obfsproxy_remote_port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string xml_obfsproxy_password {
            get {
                return ((string)(this["xml_obfsproxy_password"]));
            }
            set {
                this["xml_obfsproxy_password"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_killswitch {
            get {
                return ((int)(this["settings_killswitch"]));
            }
            set {
                this["settings_killswitch"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string string_disabled_nic {
            get {
                return ((string)(this["string_disabled_nic"]));
            }
            set {
                this["string_disabled_nic"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int isDnsSet {
            get {
                return ((int)(this["isDnsSet"]));
            }
            set {
                this["isDnsSet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string settings_custom_config {
            get {
                return ((string)(this["settings_custom_config"]));
            }
            set {
                this["settings_custom_config"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int settings_use_custom_config {
            get {
                return ((int)(this["settings_use_custom_config"]));
            }
            set {
                this["settings_use_custom_config"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string url_active {
            get {
                return ((string)(this["url_active"]));
            }
            set {
                this["url_active"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OAUTH_TOKEN {
            get {
                return ((string)(this["OAUTH_TOKEN"]));
            }
            set {
                this["OAUTH_TOKEN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string vpn_username {
            get {
                return ((string)(this["vpn_username"]));
            }
            set {
                this["vpn_username"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string vpn_password {
            get {
                return ((string)(this["vpn_password"]));
            }
            set {
                this["vpn_password"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1443")]
        public string openvpn_tcp_port {
            get {
                return ((string)(this["openvpn_tcp_port"]));
            }
            set {
                this["openvpn_tcp_port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3994")]
        public string openvpn_udp_port {
            get {
                return ((string)(this["openvpn_udp_port"]));
            }
            set {
                this["openvpn_udp_port"] = value;
            }
        }
    }
}
