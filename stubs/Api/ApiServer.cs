// Stand-in for the VPN provider's API, on HttpListener at the client's API_URL (this machine). It
// issues OAuth tokens to the users in data/users.txt, and to holders of a token serves the server
// list in data/servers.json and the Windows client settings in data/settings.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Resources;
using System.Text;
using System.Threading;
using System.Web;

namespace Api
{
    public class ApiServer : IDisposable
    {
        static readonly ResourceManager Client =
            new ResourceManager("VPN_Client_WPF.Properties.Resources", typeof(ApiServer).Assembly);

        readonly HttpListener _listener = new HttpListener();
        readonly HashSet<string> _tokens = new HashSet<string>();
        readonly string _data;

        public ApiServer()
        {
            _data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            _listener.Prefixes.Add(Client.GetString("API_URL"));
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }
                using (var response = context.Response)
                {
                    Answer(context.Request, response);
                }
            }
        }

        void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == PathOf("API_URL_OAUTH"))
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                    body = reader.ReadToEnd();
                var token = IssueToken(HttpUtility.ParseQueryString(body));
                if (token == null)
                    Send(response, 401, "application/json", "{\"error\": \"invalid_grant\"}");
                else
                    Send(response, 200, "application/json", "{\"access_token\": \"" + token + "\"}");
            }
            else if (request.HttpMethod == "GET" && path == PathOf("API_URL") + Client.GetString("API_PATH_OPENVPN_LIST"))
                SendFile(request, response, "application/json", "servers.json");
            else if (request.HttpMethod == "GET" && path == PathOf("API_URL") + Client.GetString("API_PATH_WIN_SETTINGS"))
                SendFile(request, response, "application/xml", "settings.xml");
            else
                Send(response, 404, "text/plain", "Not found");
        }

        static string PathOf(string resource)
        {
            return new Uri(Client.GetString(resource)).AbsolutePath;
        }

        // A token for a known client and user with the password grant, else null.
        string IssueToken(System.Collections.Specialized.NameValueCollection form)
        {
            if (form["grant_type"] != "password" || form["client_id"] != Client.GetString("API_CLIENT_ID") ||
                form["client_secret"] != Client.GetString("API_CLIENT_SECRET") || form["scope"] != Client.GetString("API_SCOPE"))
                return null;
            foreach (var line in File.ReadAllLines(Path.Combine(_data, "users.txt")))
            {
                var user = line.Split(new[] { ':' }, 2);
                if (user.Length == 2 && user[0] == form["username"] && user[1] == form["password"])
                {
                    var token = Guid.NewGuid().ToString("N");
                    lock (_tokens)
                        _tokens.Add(token);
                    return token;
                }
            }
            return null;
        }

        void SendFile(HttpListenerRequest request, HttpListenerResponse response, string type, string file)
        {
            var auth = request.Headers["Authorization"] ?? "";
            bool known;
            lock (_tokens)
                known = auth.StartsWith("Bearer ") && _tokens.Contains(auth.Substring(7));
            if (known)
                Send(response, 200, type, File.ReadAllText(Path.Combine(_data, file)));
            else
                Send(response, 401, "application/json", "{\"error\": \"invalid_token\"}");
        }

        static void Send(HttpListenerResponse response, int status, string type, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = type + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void Main()
        {
            using (var server = new ApiServer())
            {
                server.Start();
                Console.WriteLine("API stand-in listening at " + Client.GetString("API_URL") + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
