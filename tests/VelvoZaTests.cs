/*
 * Builds a folder tree under CommonApplicationData with logs, configuration XML, a copy of the
 * VelvoZa assembly and a service NLog.config. It then runs VelvoZa's entry point in its own
 * AppDomain, configured by Tests.dll.config, takes the zip path from its console output, and
 * checks the archive. It expects logs copied with their paths, some XML elements masked, the
 * service NLog.config reported and put back, and version and step lines in info.txt. The finally
 * block removes the tree, the work folder, the zip, and only those temp folders the test itself
 * caused to exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ionic.Zip;
using VelvoZa;
using Xunit;

namespace Tests
{
    public class VelvoZaTests
    {
        [Fact]
        public void GathersMaskedConfigAndLogsIntoZipAndRestoresTheServiceConfig()
        {
            var root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "velvoza-test");
            var work = Path.Combine(Path.GetTempPath(), "velvoza-" + Guid.NewGuid().ToString("N"));
            var zipBase = Directory.GetParent(Common.GetTempBasePath()).FullName;
            // Folders that already exist are left out, so the cleanup never deletes folders it did
            // not create.
            var madeFolders = new[] { Common.GetTempBasePath(), zipBase }.Where(folder => !Directory.Exists(folder)).ToArray();
            string zip = null;
            try
            {
                Directory.CreateDirectory(Path.Combine(root, "logs", "sub"));
                File.WriteAllText(Path.Combine(root, "logs", "sub", "service.log"), "log line");
                // A non-ASCII file name checks that entry names survive the Shift_JIS encoding
                // used to read the zip.
                File.WriteAllText(Path.Combine(root, "logs", "日本語.txt"), "japanese name");
                Directory.CreateDirectory(Path.Combine(root, "conf"));
                File.WriteAllText(Path.Combine(root, "conf", "app.xml"), "<root><user>taro</user><pass>secret</pass><host>h</host></root>");
                // Per the configuration, this file stays unmasked even though it has a pass
                // element.
                File.WriteAllText(Path.Combine(root, "conf", "ignored.xml"), "<root><pass>kept</pass></root>");
                Directory.CreateDirectory(Path.Combine(root, "bin"));
                // info.txt reports this copy's assembly version.
                File.Copy(typeof(LogGather).Assembly.Location, Path.Combine(root, "bin", "VelvoZa.exe"));
                Directory.CreateDirectory(Path.Combine(root, "service"));
                // The service's NLog.config holds "original" here, and the work folder's holds
                // "logging". The checks below expect "original" in both the service folder and the
                // zip.
                File.WriteAllText(Path.Combine(root, "service", "NLog.config"), "original");
                Directory.CreateDirectory(Path.Combine(work, "logconf"));
                File.WriteAllText(Path.Combine(work, "logconf", "NLog.config"), "logging");
                // VelvoZa runs as its own program: its own domain, with the test's plan as its configuration
                var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll.config") };
                var domain = AppDomain.CreateDomain("VelvoZa", null, setup);
                var runner = (ProgramRunner)domain.CreateInstanceAndUnwrap(typeof(ProgramRunner).Assembly.FullName, typeof(ProgramRunner).FullName);
                // Three empty lines answer the program's console prompts.
                var output = runner.Run(work, "\n\n\n");
                AppDomain.Unload(domain);

                // The path is the first run of non-space characters that ends in KOTSLLog, digits
                // and .zip.
                zip = Regex.Match(output, @"\S+KOTSLLog\d+\.zip").Value;
                Assert.Equal("original", File.ReadAllText(Path.Combine(root, "service", "NLog.config")));
                using (var archive = ZipFile.Read(zip, new ReadOptions { Encoding = Encoding.GetEncoding("Shift_JIS") }))
                {
                    // Entries are addressed with '/' separators, relative to the gathered root.
                    string Read(string name) => new StreamReader(archive[name].OpenReader()).ReadToEnd();
                    Assert.Equal("log line", Read("logs/sub/service.log"));
                    Assert.Equal("japanese name", Read("logs/日本語.txt"));
                    var masked = Read("conf/app.xml");
                    Assert.Contains("<user>***</user>", masked);
                    Assert.Contains("<pass>***</pass>", masked);
                    Assert.Contains("<host>h</host>", masked);
                    Assert.Equal("<root><pass>kept</pass></root>", Read("conf/ignored.xml"));
                    Assert.Equal("original", Read("logconf/NLog.config"));
                    var info = Read("info.txt");
                    Assert.Contains("backupConf ok: service", info);
                    Assert.Contains("VelvoZa.exe: ver.1.0.0.0", info);
                    Assert.Contains("resetConf ok: service", info);
                }
            }
            finally
            {
                Directory.Delete(root, true);
                Directory.Delete(work, true);
                // zip is still null if the run failed before the match, and File.Exists returns
                // false for null.
                if (File.Exists(zip)) File.Delete(zip);
                foreach (var folder in madeFolders.Where(Directory.Exists)) Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>Runs VelvoZa's Main in the domain it is created in, from the folder given, with its input given.</summary>
    public class ProgramRunner : MarshalByRefObject
    {
        /// <summary>
        /// The current directory is process-wide, so it is restored in finally. Console's reader
        /// and writer are swapped only inside this domain.
        /// </summary>
        public string Run(string currentDirectory, string input)
        {
            var output = new StringWriter();
            var processDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = currentDirectory;
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                // Main gets an empty argument array; an exception thrown by it arrives wrapped in
                // a TargetInvocationException.
                typeof(LogGather).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.CurrentDirectory = processDirectory;
            }
            return output.ToString();
        }
    }
}
