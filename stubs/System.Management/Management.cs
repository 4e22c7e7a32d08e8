// Stand-in for Windows's WMI (System.Management), which Mono does not implement. It serves the two
// classes the program asks for: Win32_NetworkAdapterConfiguration, one object per network
// interface of this machine, whose DNS search order SetDNSServerSearchOrder keeps for the life of
// the process; and Win32_OperatingSystem, whose Caption is Environment.OSVersion.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        /// <summary>
        /// A property that was never set gives null in this stub, unlike System.Management, which
        /// throws ManagementException.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                _properties.TryGetValue(propertyName, out value);
                return value;
            }
            set { _properties[propertyName] = value; }
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        // DNS search orders set per adapter description; an adapter absent here is on DHCP.
        static readonly Dictionary<string, string[]> DnsOrders = new Dictionary<string, string[]>();

        internal static ManagementObject ForAdapter(NetworkInterface ni)
        {
            var mo = new ManagementObject();
            string[] order;
            lock (DnsOrders)
            {
                DnsOrders.TryGetValue(ni.Description, out order);
            }
            mo["Description"] = ni.Description;
            mo["IPEnabled"] = ni.OperationalStatus == OperationalStatus.Up;
            mo["DHCPEnabled"] = order == null;
            mo["DNSServerSearchOrder"] = order;
            return mo;
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        /// <summary>
        /// Here SetDNSServerSearchOrder only records the order for this process and leaves the
        /// adapter alone, and it returns 0 where WMI gives an out-parameters object.
        /// </summary>
        public object InvokeMethod(string methodName, ManagementBaseObject inParameters, object options)
        {
            if (methodName != "SetDNSServerSearchOrder")
                throw new NotSupportedException(methodName);
            var order = (string[])inParameters["DNSServerSearchOrder"];
            lock (DnsOrders)
            {
                if (order == null)
                    DnsOrders.Remove((string)this["Description"]);
                else
                    DnsOrders[(string)this["Description"]] = order;
            }
            this["DHCPEnabled"] = order == null;
            this["DNSServerSearchOrder"] = order;
            return 0u;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            _objects = objects.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class ManagementClass : ManagementObject
    {
        readonly string _path;

        public ManagementClass(string path)
        {
            _path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            switch (_path)
            {
                case "Win32_NetworkAdapterConfiguration":
                    return new ManagementObjectCollection(
                        NetworkInterface.GetAllNetworkInterfaces().Select(ManagementObject.ForAdapter));
                case "Win32_OperatingSystem":
                    var os = new ManagementObject();
                    os["Caption"] = Environment.OSVersion.VersionString;
                    return new ManagementObjectCollection(new[] { os });
                default:
                    throw new NotSupportedException(_path);
            }
        }
    }

    public class ManagementObjectSearcher
    {
        readonly string _className;

        // Takes a query of the form "SELECT * FROM <class>".
        public ManagementObjectSearcher(string queryString)
        {
            // Only the class after FROM is kept, so a WHERE clause, which WMI honours, makes
            // GetInstances throw NotSupportedException.
            var from = queryString.LastIndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
            _className = queryString.Substring(from + 6).Trim();
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementClass(_className).GetInstances();
        }
    }
}
