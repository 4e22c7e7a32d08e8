/*
 * Finds one active physical adapter and records its DNS state when constructed. It then switches
 * that adapter's DNS between the servers in settings and the recorded values, and can disable or
 * enable it through netsh. WMI lookups match the adapter description kept in _active_network,
 * while netsh needs the connection name kept in _name_active_network, so GetActiveNic must run
 * before the other calls. DisableAdapter saves the name in settings, so a later instance can
 * re-enable the same adapter with EnableAdapter. The isDnsSet setting records whether the
 * configured servers are applied.
 */
using System;
using Microsoft.Win32;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Diagnostics;

namespace VPN_Client_WPF
{
    public class NetworkSettings
    {
        /// <summary>
        /// True when GetDNS returned null: the adapter uses DHCP, no adapter matched, or it had no
        /// server list. Restoring then resets DNS to automatic.
        /// </summary>
        bool _isDhcp;
        string _default_dns1 = "";
        string _default_dns2 = "";
        string _active_network = "";
        string _name_active_network = "";

        public NetworkSettings()
        {

            GetActiveNic();
            string[] dns_servers = GetDNS(_active_network);
            if (dns_servers != null)
            {
                // A list of one server leaves the second empty.
                _default_dns1 = dns_servers[0];
                if (dns_servers.Length > 1)
                    _default_dns2 = dns_servers[1];
            }
            else
            {
                _isDhcp = true;
            }
        }
        /// <summary>
        /// The loop never breaks, so if several adapters pass the filter the last one enumerated
        /// wins. With no network available, both fields stay empty.
        /// </summary>
        public void GetActiveNic()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return ;

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Ignore loopback and tunnel interface, as they're always up and reports
                // a functional network...
                if ((ni.OperationalStatus == OperationalStatus.Up) &&
                    (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback) &&
                    (ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel) &&
                    ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 && // Filter out VirtualBox virtual adapters
        ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0 && // Filter out VMWare virtual adapters
        !ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase)) // Filter out Microsoft Loopback adapters, just in case
                {
                    this._active_network = ni.Description;
                    this._name_active_network = ni.Name;
                  

                }
            }

        }

        /// <summary>
        /// Returns 1 when any interface has exactly this name, whatever its operational status, and
        /// 0 otherwise.
        /// </summary>
        public int isEnabled(String nic)
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.Name.CompareTo(nic) == 0)
                {

                    return 1;

                }
            }
            return 0;

        }
        public string[] DisableAdapter()
        {

            // Quotes are removed from the name so it stays one quoted netsh argument. A null name
            // becomes empty.
            String disable_command = "interface set interface \"" + (_name_active_network ?? "").Replace("\"", "") + "\" disable";
            ProcessStartInfo netsh_info = new ProcessStartInfo("netsh", disable_command);
            Process netsh_process = new Process();
            netsh_process.StartInfo = netsh_info;
            netsh_process.StartInfo.CreateNoWindow = true;
            netsh_process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The process is started and disposed without waiting, so the adapter may still be up
            // when this returns. The return value is always null.
            netsh_process.Start();
            netsh_process.Dispose();
            Properties.Settings.Default.string_disabled_nic = _name_active_network;
            Properties.Settings.Default.Save();
            return null;
        }

        public string[] EnableAdapter()
        {

            String enable_command = "interface set interface \"" + (Properties.Settings.Default.string_disabled_nic ?? "").Replace("\"", "") + "\" enable";
            // The saved name is cleared before netsh runs, so a second call sends an enable
            // command for an empty name.
            Properties.Settings.Default.string_disabled_nic = "";
            Properties.Settings.Default.Save();
            Console.WriteLine("netsh " + enable_command);

            ProcessStartInfo netsh_info = new ProcessStartInfo("netsh", enable_command);
            Process netsh_process = new Process();
            netsh_process.StartInfo = netsh_info;
            netsh_process.StartInfo.CreateNoWindow = true;
            netsh_process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            netsh_process.Start();
            netsh_process.Dispose();

            return null;
        }

        public string[] GetDNS(string desc)
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // Only Description is compared here, not IPEnabled, and the first matching adapter
                // decides the result.
                if (((string)mo["Description"]) == desc)
                {
                   
                // A DHCP adapter returns null, just as no match does, so the constructor treats
                // both cases as automatic DNS.
                if (((bool)mo["DHCPEnabled"]))
                    {
                        return null; // default values for DNS
                    }
                        return (string[])mo["DNSServerSearchOrder"];
                   



                }
            }
            
            return null;
        }
        /// <summary>
        /// Only the first IP-enabled adapter with this description is changed. A dns1 of "0" passes
        /// a null list, resetting DNS to automatic. Otherwise dns1 and dns2 become the search order,
        /// an empty dns2 left out.
        /// </summary>
        public void SetDNS(string desc, string dns1 = "0", string dns2 = "0")
        {

            String resulting_dns = dns1 + "," + dns2;

            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {

                if ((bool)mo["IPEnabled"] && ((string)mo["Description"]) == desc)
                {
                    ManagementBaseObject newDNS = mo.GetMethodParameters("SetDNSServerSearchOrder");

                    if (dns1 == "0")
                    {

                        newDNS["DNSServerSearchOrder"] = null;

                    }
                    else
                    {
                        newDNS["DNSServerSearchOrder"] = resulting_dns.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    // The return value of the WMI call is not checked, so a failed change goes
                    // unnoticed here.
                    mo.InvokeMethod("SetDNSServerSearchOrder", newDNS, null);
                    return;
                   
                }
            }
        }


        public void SetDefaultDNS()
        {

            // The flag is cleared before the restore is tried, so it reads 0 even if no adapter
            // matches.
            Properties.Settings.Default.isDnsSet = 0;
            Properties.Settings.Default.Save();

 
            if (_isDhcp == true)
            {


                // With no DNS arguments, dns1 keeps its default of "0", which resets the adapter
                // to automatic DNS.
                this.SetDNS(_active_network);
               


            }
            else
            {
               
                // A static adapter that had only one server passes an empty dns2, and SetDNS
                // leaves it out.
                this.SetDNS(_active_network, _default_dns1, _default_dns2);
            }
        }

        public void SecureDNS()
        {
        // If xml_dns1_host in settings is "0", this resets DNS to automatic rather than securing
        // it, yet isDnsSet still becomes 1.
        this.SetDNS(_active_network, Properties.Settings.Default.xml_dns1_host,Properties.Settings.Default.xml_dns2_host);
            Properties.Settings.Default.isDnsSet = 1;
            Properties.Settings.Default.Save();
        }
    }
}
