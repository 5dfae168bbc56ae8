// Stand-in for the time-recorder server (the servlet every online job posts to). It serves, on
// 127.0.0.1, only the page_ids that this repository calls, from a data file read at start; OTP keys
// registered or dropped are written back to that file, and the auth results and session events
// it receives are appended to received.log beside it. It also answers SNTP on the same port (UDP)
// and serves the static update files under files/ beside the data file.
using AuthLib;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Server
    {
        private readonly string _dataFile;
        private readonly XDocument _data;
        private readonly Dictionary<string, XElement> _sessions = new Dictionary<string, XElement>();
        private readonly object _lock = new object();

        public Server(string dataFile)
        {
            _dataFile = Path.GetFullPath(dataFile);
            _data = XDocument.Load(_dataFile);
        }

        public string ReceivedLog => Path.Combine(Path.GetDirectoryName(_dataFile), "received.log");

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ServerStandIn.exe PORT [DATA_FILE]");
                Environment.Exit(2);
            }
            int port = int.Parse(args[0]);
            var server = new Server(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            new Thread(() => server.ServeSntp(port)) { IsBackground = true }.Start();
            server.ServeHttp(port);
        }

        public void ServeHttp(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("server stand-in on http://127.0.0.1:" + port + "/ with " + _dataFile);
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        /// <summary>SNTP: answers a client request with this machine's clock.</summary>
        public void ServeSntp(int port)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
            {
                while (true)
                {
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    var request = udp.Receive(ref remote);
                    if (request.Length < 48)
                    {
                        continue;
                    }
                    var reply = new byte[48];
                    reply[0] = 0x1C; // LI=0, VN=3, Mode=4(server)
                    reply[1] = 1;    // stratum
                    var since1900 = DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    ulong seconds = (ulong)since1900.TotalSeconds;
                    ulong fraction = (ulong)((since1900.TotalSeconds - seconds) * 0x100000000L);
                    // The stub answers any packet of 48 bytes or more, whatever its mode, and
                    // fills only the transmit and originate timestamps. An SNTP server also sets
                    // the receive timestamp, but here it and the reference timestamp stay zero, so
                    // a client that computes its offset from all four timestamps gets a different
                    // result than it would from a real server.
                    for (int i = 0; i < 4; i++)
                    {
                        reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
                        reply[44 + i] = (byte)(fraction >> (24 - 8 * i));
                    }
                    Array.Copy(request, 40, reply, 24, 8); // originate timestamp
                    udp.Send(reply, reply.Length, remote);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string body = "";
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    ServeFile(context);
                    return;
                }
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = Answer(HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 500;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private void ServeFile(HttpListenerContext context)
        {
            var root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(_dataFile), "files"));
            var path = Path.GetFullPath(Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/')));
            if (!path.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            var bytes = File.ReadAllBytes(path);
            context.Response.ContentLength64 = bytes.Length;
            try
            {
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (IOException)
            {
                // the client stopped the download (AuthMgr's cancel): the headers are sent, so no status can follow
                context.Response.Abort();
            }
        }

        /// <summary>The reply to one servlet POST, as the query-string text that NetworkController parses.</summary>
        public string Answer(NameValueCollection form)
        {
            lock (_lock)
            {
                var page = form["page_id"];
                var body = Route(page, form);
                if (body.StartsWith("result="))
                {
                    return body;
                }
                // the status that every reply carries; a list page has it on a line of its own
                return (page == "/user/get_local_service_data" || page == "/user/get_locale_string_list" ? "result=OK\n" : "result=OK&") + body;
            }
        }

        private string Route(string page, NameValueCollection form)
        {
            switch (page)
            {
                case "life_check":
                    return "res=1";
                case "/user/get_server_utc_time":
                    return "res=1&current_time=" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                case "/user/get_local_service_data":
                    var service = _data.Root.Element("LocalService");
                    return Query("ntp_host_name", (string)service.Attribute("NtpHostName"), "time_zone", (string)service.Attribute("TimeZone"),
                        "time_zone_offset", (string)service.Attribute("TimeZoneOffset"), "res", "1");
                case "/login/auth_by_password_sp":
                    return Login(form);
                case "/user/get_clientapp_data":
                    return GetClientAppData(form);
                case "/user/get_otpkey":
                    return GetOtpKey(form);
                case "/user/register_otpkey":
                    return RegisterOtpKey(form);
                case "/user/send_auth_result":
                    return Receive(form, "auth_result", "cid", "cred_subtype", "auth_count", "auth_result", "auth_score", "datetime");
                case "/user/session_event":
                    return Receive(form, "session_event", "cid", "event", "uniq", "datetime", "con", "uts", "cliv");
                case "/user/get_locale_string_list":
                    return GetLocaleStringList(form);
                default:
                    return Error(904, "unknown page_id " + form["page_id"]);
            }
        }

        private string Login(NameValueCollection form)
        {
            var user = FindUser(form["compcd"], u => (string)u.Attribute("Code") == form["id"]);
            if (user == null)
            {
                return Error(901, "user not found");
            }
            if ((string)user.Attribute("Password") != form["pw"])
            {
                return Error(902, "login failed");
            }
            var sessionId = Guid.NewGuid().ToString("N");
            _sessions[sessionId] = user;
            return Query("res", "1", "uid", (string)user.Attribute("Uid"), "sid", sessionId,
                "sync_token", (string)user.Attribute("SyncToken"), "is_sp", (string)user.Attribute("IsSP") ?? "0");
        }

        private string GetClientAppData(NameValueCollection form)
        {
            var user = FindUser(null, u => (string)u.Attribute("Uid") == form["uid"]);
            if (user == null || string.IsNullOrEmpty(form["sync_token"]) || (string)user.Attribute("SyncToken") != form["sync_token"])
            {
                return Error(907, "credential not found");
            }
            return Query("res", "1", "c301", (string)user.Attribute("c301"), "c401", (string)user.Attribute("c401"),
                "c301c401", (string)user.Attribute("c301c401"), "otp_key", EncryptedOtpKey(user));
        }

        private string GetOtpKey(NameValueCollection form)
        {
            var user = FindUser(form["compcd"], u => (string)u.Attribute("Uid") == form["uid"]);
            if (user == null || (string)user.Attribute("Password") != form["pw"])
            {
                return Error(902, "login failed");
            }
            return Query("res", "1", "otp_key", EncryptedOtpKey(user));
        }

        private string RegisterOtpKey(NameValueCollection form)
        {
            if (form["sid"] == null || !_sessions.TryGetValue(form["sid"], out var user))
            {
                return Error(909, "session expired");
            }
            if ((string)user.Attribute("Uid") != form["uid"] || (string)user.Parent.Attribute("Code") != form["compcd"])
            {
                return Error(904, "invalid parameter");
            }
            // otpkey arrives AES-encrypted and Base64
            user.SetAttributeValue("OtpKey", form["register_type"] == "1" ? AesEncrypter.GetDecryptString(form["otpkey"]) : "");
            _data.Save(_dataFile);
            return "res=1";
        }

        private string Receive(NameValueCollection form, string kind, params string[] fields)
        {
            var user = FindUser(form["compcd"], u => (string)u.Attribute("Uid") == form["uid"]);
            if (user == null)
            {
                return Error(901, "user not found");
            }
            var uniq = form["uniq"];
            if (uniq != null && File.Exists(ReceivedLog) && File.ReadLines(ReceivedLog).Any(l => l.Contains("uniq=" + uniq + "\t")))
            {
                return "res=1"; // a resend of an event already received
            }
            var line = new StringBuilder(kind + "\tcompcd=" + form["compcd"] + "\tuid=" + form["uid"]);
            foreach (var field in fields)
            {
                line.Append("\t" + field + "=" + form[field]);
            }
            File.AppendAllText(ReceivedLog, line + "\t" + Environment.NewLine);
            return "res=1";
        }

        private string GetLocaleStringList(NameValueCollection form)
        {
            if (FindUser(form["compcd"], u => (string)u.Attribute("Uid") == form["uid"]) == null)
            {
                return "result=NG";
            }
            // the server's catalog is the one AuthLib ships as its initial catalog
            var catalog = XDocument.Load(new MemoryStream(AuthLib.Properties.Resources.InitialStrings));
            var lines = catalog.Root.Elements("message").Select((m, i) =>
                Query("propertie_key", (string)m.Attribute("propertiekey"), "content", (string)m.Attribute("content")) + (i == 0 ? "&res=1" : ""));
            return string.Join("\n", lines);
        }

        private XElement FindUser(string companyCode, Func<XElement, bool> match)
        {
            return _data.Root.Elements("Company")
                .Where(c => companyCode == null || (string)c.Attribute("Code") == companyCode)
                .SelectMany(c => c.Elements("User")).FirstOrDefault(match);
        }

        private static string EncryptedOtpKey(XElement user)
        {
            // no key goes out as an encrypted empty string, which the client takes as "none"
            return AesEncrypter.GetEncryptString((string)user.Attribute("OtpKey") ?? "");
        }

        private static string Error(int code, string message)
        {
            return "result=NG&" + Query("res", "0", "ec", code.ToString(), "em", message);
        }

        private static string Query(params string[] pairs)
        {
            var parts = new List<string>();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                parts.Add(pairs[i] + "=" + HttpUtility.UrlEncode(pairs[i + 1] ?? ""));
            }
            return string.Join("&", parts);
        }
    }
}
