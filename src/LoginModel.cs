/*
 * Holds the login form's state, checks the credentials against an OAuth token endpoint, and
 * persists them for later runs. On construction, ReadSettings reloads the saved user name and the
 * DPAPI-decrypted password, but only if the remember setting is 1. Login calls GetToken and maps
 * its result code (1, 0 or -1) to the logged-in flag, the log text and the error message. On
 * success it also stores the encrypted password and writes the auth file. Failures are announced
 * by raising PropertyChanged with the name "ErrorEvent", and listeners then read ErrorMessage and
 * Flag.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using RestSharp;

namespace VPN_Client_WPF
{
    public class LoginModel : INotifyPropertyChanged
    {
        private string _userName = "";
        private string _userPassword = "";
        private string _errorMessage = "";
        private int _isLogged;
        /// <summary>
        /// Starts at 1 and is copied into _flag when the catch path in Login finds the stored
        /// interface disabled, so Flag reads 1 in that case.
        /// </summary>
        private int _isKilled = 1;
        private int _isRemember;
        /// <summary>
        /// Reset to 0 at the start of each Login, so a kill-switch result from an earlier attempt
        /// does not reach this attempt's error window.
        /// </summary>
        private int _flag;
        private NetworkSettings _network = new NetworkSettings();
        private string _logDisplay = "";
        private int _closeApp;

        public LoginModel()
        {
            ReadSettings();
        }

        public void ReadSettings()
        {
            // Only a stored value of exactly 1 restores credentials; any other value leaves both
            // fields at their empty initial values.
            if (Properties.Settings.Default.login_remember == 1)
            {
                _isRemember = 1;
                ReadData();
            }
            else
            {
                _isRemember = 0;
            }
        }

        private void ReadData()
        {
            // Any failure is swallowed, such as a missing or non-Base64 stored password or data
            // protected under another Windows user. In that case the user name may already be
            // loaded while the password stays empty.
            try
            {
                _userName = Properties.Settings.Default.vpn_username;
                _userPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(
                    Convert.FromBase64String(Properties.Settings.Default.vpn_password), null, DataProtectionScope.CurrentUser));
            }

            catch
            {
            }
        }

        /// <summary>
        /// Takes the user name from settings rather than _userName, so it must run after Login has
        /// copied _userName into settings.
        /// </summary>
        private void WriteData()
        {
            // OpenVPN's --auth-user-pass reads the password from this file as plain text.
            string[] lines = {Properties.Settings.Default.vpn_username, _userPassword};
            File.WriteAllLines(Properties.Resources.PATH_AUTHFILE, lines);
        }


        public void Login()
        {
            // Cleared first so Flag reflects only this attempt.
            _flag = 0;
            var statusCode = 0;
            try
            {
                // GetToken returns 1 for HTTP 200, 0 for 401 and -1 otherwise; an exception thrown
                // while building or running the request falls through to the catch below.
                statusCode = GetToken(_userName, _userPassword);


                if (statusCode == 1)
                {
                    _isLogged = 1;
                    _logDisplay += "Login successful!\n";
                    Properties.Settings.Default.vpn_username = _userName;
                    // Kept encrypted for this Windows user only.
                    Properties.Settings.Default.vpn_password = Convert.ToBase64String(ProtectedData.Protect(
                        Encoding.UTF8.GetBytes(_userPassword), null, DataProtectionScope.CurrentUser));
                    Properties.Settings.Default.Save();
                    WriteData();
                }
                else if (statusCode == 0)
                {
                    _logDisplay += "Login failed! Please check the username and password.\n";
                    _errorMessage = "Invalid/Suspended user or password!";
                    // Matches a space anywhere in the name, so both "bob " and "bo b" add the
                    // whitespace hint.
                    if (_userName.Contains(" "))
                    {
                        _errorMessage += " \n Please make sure there are no trailing white spaces! \n";
                    }
                    // PropertyChanged is invoked directly, so a listener must be attached before
                    // Login runs.
                    PropertyChanged(this, new PropertyChangedEventArgs("ErrorEvent"));
                    _isLogged = 0;
                }
                else if (statusCode == -1)
                {
                    _logDisplay += "Please Check Your Network Connection and try again.";
                    _errorMessage = "Please Check Your Network Connection and try again.";
                    PropertyChanged(this, new PropertyChangedEventArgs("ErrorEvent"));
                    _isLogged = 0;
                }
            }

            catch (Exception)
            {
                // An exception is treated as a kill-switch outage or as an unreachable server,
                // chosen by whether a disabled interface name is stored in settings.
                if (Properties.Settings.Default.string_disabled_nic != "")
                {
                    // The kill-switch message is set only when isEnabled reports 0 for the stored
                    // interface.
                    if (_network.isEnabled(Properties.Settings.Default.string_disabled_nic) == 0)
                    {
                        _flag = _isKilled;
                        _errorMessage = "KillSwitch has disabled the " +
                                        Properties.Settings.Default.string_disabled_nic +
                                        " interface.\n Make sure to close apps that might leak your ip before enabling it.\n\n You might have to reconnect to your network manually.";
                    }
                }
                else
                {
                    _errorMessage =
                        "Server 404. \n\n Cannot check if username is valid. The VPN connection can still be established for paying members only. \n  Proceeding ...";
                    _isLogged = 0;
                    _logDisplay += "Login successful!\n";
                    Properties.Settings.Default.Save();
                    PropertyChanged(this, new PropertyChangedEventArgs("ErrorEvent"));
                    // Returning here skips the shared raise below, so the event fires once on this
                    // path.
                    return;
                }
                PropertyChanged(this, new PropertyChangedEventArgs("ErrorEvent"));
            }
        }


        /// <summary>
        /// Sends a HEAD request with a 7.5-second timeout and returns true only for status 200. Any
        /// exception, including the WebException that GetResponse throws for error statuses, is
        /// logged to the console and yields false.
        /// </summary>
        private static bool IsURLAccessible(string url)
        {
            var request = (HttpWebRequest) WebRequest.Create(url);
            request.Timeout = 7500;
            request.Method = "HEAD";
            try
            {
                using (var response = (HttpWebResponse) request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }

            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // The fixed suffix is appended before hashing, so only hashes built with the same
            // suffix will match.
            input += "SERVER_SALT_PLACEHOLDER";
            var data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            var sBuilder = new StringBuilder();
            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (var i = 0; i < data.Length; i++)
            {
                // "x2" writes each digest byte as two lowercase hex digits, so byte 0x0A becomes
                // "0a" and the 16-byte MD5 digest becomes 32 characters.
                sBuilder.Append(data[i].ToString("x2"));
            }
            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        private static int GetToken(string username, string password)
        {
            // Uses the OAuth password grant: client credentials, user credentials and scope are
            // posted as form parameters with a 30-second timeout.
            var client = new RestClient(Properties.Resources.API_URL_OAUTH);

            var request = new RestRequest(Method.POST);
            request.Timeout = 30000;
            request.AddParameter("grant_type", "password");
            request.AddParameter("client_id", Properties.Resources.API_CLIENT_ID);
            request.AddParameter("client_secret", Properties.Resources.API_CLIENT_SECRET);
            request.AddParameter("username", username);
            request.AddParameter("password", password);
            request.AddParameter("scope", Properties.Resources.API_SCOPE);

            var response = client.Execute<OAuthResponse>(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return 0; // not authorized.
            }
            // A status of 0 means no HTTP status was received, which is reported to Login as a
            // network problem.
            if (response.StatusCode == 0)
            {
                return -1;
            }
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // response.Data is the body deserialized as OAuthResponse; the token is saved to
                // settings only on a 200 response.
                Properties.Settings.Default.OAUTH_TOKEN = response.Data.access_token;
                Properties.Settings.Default.Save();
                return 1;
            }
            else
            {
                return -1;
            }
        }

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


        public int IsLogged
        {
            get { return _isLogged; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public int Flag
        {
            get { return _flag; }
        }

        public int IsRemember
        {
            get { return _isRemember; }
            // Saves immediately, so the choice survives a restart and is the value ReadSettings
            // checks on the next launch.
            set
            {
                _isRemember = value;
                Properties.Settings.Default.login_remember = _isRemember;
                Properties.Settings.Default.Save();
            }
        }

        public int Close
        {
            get { return _closeApp; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
