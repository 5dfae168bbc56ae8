// Stand-in for the product installer's set-up of a machine: writes config_app (which server the
// programs talk to) with AuthLib's own code, and the credential provider's registry key that
// AuthMgr checks. Here the server is the server stand-in on 127.0.0.1.
using AuthLib;
using DeskTopTimerecorder.Utility;
using Microsoft.Win32;
using System;
using System.IO;

namespace SetupStandIn
{
    public static class Program
    {
        private const string CredentialProviderKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\Credential Providers\{7372A3D0-85FB-4EC1-8236-9528FC79750B}";
        private const string CredentialProviderName = "PelmeRexAuthCP";

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SetupStandIn.exe PORT");
                Environment.Exit(2);
            }
            Run(int.Parse(args[0]));
        }

        public static void Run(int port)
        {
            var host = "127.0.0.1:" + port;
            var config = new LocalConfig
            {
                Scheme = "http",
                Host = host,
                Directory = "/servlet",
                DeviceType = "1",
                PublicDNS = host,
                SftpDirectory = "/update",
                DownloadDirectory = "/update",
                TagFileName = "version.txt",
                SetupFileName = "setup.exe",
                ProductNumber = "1",
                ProductKind = "1",
                IsSP = "0",
            };
            var path = Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_app");
            CommonUtility.MakeXMLDataFileFromDTO(config, path);
            Console.WriteLine("wrote " + path);

            using (var key = Registry.LocalMachine.CreateSubKey(CredentialProviderKey))
            {
                key.SetValue("", CredentialProviderName);
            }
            Console.WriteLine("registered credential provider key HKLM\\" + CredentialProviderKey);
        }
    }
}
