/*
 * Display record for one server entry. The constructor builds image paths for the flag and the
 * load from resource path prefixes and the given text. It picks the tooltip by whether the load
 * text contains "bad".
 */
using VPN_Client_WPF.Properties;

namespace VPN_Client_WPF
{
    public class ServerInfo
    {

        public string Name { get; set; }
        public string IP { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Flag { get; set; }
        public string Load { get; set; }
        public string Domain { get; set; }
        public string LoadTooltip { get; set; }
        public int isPaidServer { get; set; }
        public ServerInfo(string name, string domain, string ip, string city, string country, string load, string code, int isPaid = 1)
        {

            IP = ip;
            Name = name;
            Country = country;

            City = city;
            CountryCode = code;
            Domain = domain;
            // The lowercased code gives the file name, for example "US" becomes PATH_FLAGS +
            // "us.png". A null code throws.
            Flag = Resources.PATH_FLAGS + CountryCode.ToLower() + ".png";
            isPaidServer = isPaid;
            // The test is case-sensitive and matches anywhere in the text, so "verybad" counts but
            // "Bad" does not.
            if (load.Contains("bad"))
            {
                LoadTooltip = "You'll get faster speeds on diffrent server.";

            }
            else
            {

                LoadTooltip = "Plenty of room on this server!";

            }

            if (isServerRestricted() == true)
            {


                LoadTooltip = "Upgrade your account to access this server!";
                IP = "PRO Server - Upgrade";
                load = "lock";

            }
            // The load name becomes an image path, for example "good" becomes PATH_MISC +
            // "good.png".
            Load = Resources.PATH_MISC + load + ".png";
        }

        public bool isServerRestricted()
        {
            return false;
        }
        /// <summary>
        /// Creates an empty free entry. Domain, Load and LoadTooltip stay null.
        /// </summary>
        public ServerInfo()
        {
            IP = "";
            Name = "";
            Country = "";
            Flag = "";
            City = "";

            CountryCode = "";
            isPaidServer = 0;
        }


    }
}
