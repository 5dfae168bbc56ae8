using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Threading;
using System.Xml.Linq;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Utility;
using Xunit;

// The tests share Mono's CommonApplicationData, and NetworkController waits on tasks that a
// limited test scheduler would starve: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The server stand-in on a free port with a copy of its data file, and the set-up stand-in's
    /// config_app pointing at it, as the README's commands make them. Removes what it creates.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public int Port { get; }
        public string DataFile { get; }
        public string CurrentSid { get; } = CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).ToString();

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "standins-" + Guid.NewGuid().ToString("N"));
        private readonly string _configApp = Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_app");
        private readonly List<string> _created = new List<string>();
        private readonly ServerStandIn.Server _server;

        public StandIns()
        {
            Directory.CreateDirectory(_dir);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            DataFile = Path.Combine(_dir, "data.xml");
            var data = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            data.Root.Element("LocalService").SetAttributeValue("NtpHostName", "127.0.0.1:" + Port);
            data.Save(DataFile);
            _server = new ServerStandIn.Server(DataFile);
            new Thread(() => _server.ServeHttp(Port)) { IsBackground = true }.Start();
            new Thread(() => _server.ServeSntp(Port)) { IsBackground = true }.Start();

            Backup(_configApp);
            SetupStandIn.Program.Run(Port);
            Thread.Sleep(500);
        }

        /// <summary>The server user's attribute, as the server's data file holds it now.</summary>
        public string ServerUser(string code, string attribute)
        {
            foreach (var user in XDocument.Load(DataFile).Descendants("User"))
            {
                if ((string)user.Attribute("Code") == code) return (string)user.Attribute(attribute);
            }
            return null;
        }

        public string[] Received() => File.Exists(_server.ReceivedLog) ? File.ReadAllLines(_server.ReceivedLog) : new string[0];

        /// <summary>Writes the user's usr file under the SID's auth-data folder, as AuthMgr's first login does.</summary>
        public string WriteUsr(string sid, string company, string code, int uid, string password, string syncToken)
        {
            var sidFolder = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, sid);
            Backup(sidFolder);
            Directory.CreateDirectory(Path.Combine(sidFolder, "usr"));
            CommonUtility.MakeXMLDataFileFromDTO(new UserDTO { CompanyCode = company, UserCode = code, UserId = uid, Password = password, SyncToken = syncToken },
                Path.Combine(sidFolder, "usr", "usr"));
            return sidFolder;
        }

        /// <summary>Moves an existing file or folder aside until Dispose puts it back.</summary>
        public void Backup(string path)
        {
            if (_created.Contains(path)) return;
            _created.Add(path);
            if (File.Exists(path)) File.Move(path, path + ".testbak");
            if (Directory.Exists(path)) Directory.Move(path, path + ".testbak");
        }

        public void Dispose()
        {
            foreach (var path in _created)
            {
                if (File.Exists(path)) File.Delete(path);
                if (Directory.Exists(path)) Directory.Delete(path, true);
                if (File.Exists(path + ".testbak")) File.Move(path + ".testbak", path);
                if (Directory.Exists(path + ".testbak")) Directory.Move(path + ".testbak", path);
            }
            Directory.Delete(_dir, true);
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }
}
