using System;
using System.IO;
using System.Linq;
using System.Text;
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
            var cwd = Environment.CurrentDirectory;
            var zipBase = Directory.GetParent(Common.GetTempBasePath()).FullName;
            string zip = null;
            try
            {
                Directory.CreateDirectory(Path.Combine(root, "logs", "sub"));
                File.WriteAllText(Path.Combine(root, "logs", "sub", "service.log"), "log line");
                File.WriteAllText(Path.Combine(root, "logs", "日本語.txt"), "japanese name");
                Directory.CreateDirectory(Path.Combine(root, "conf"));
                File.WriteAllText(Path.Combine(root, "conf", "app.xml"), "<root><user>taro</user><pass>secret</pass><host>h</host></root>");
                File.WriteAllText(Path.Combine(root, "conf", "ignored.xml"), "<root><pass>kept</pass></root>");
                Directory.CreateDirectory(Path.Combine(root, "bin"));
                File.Copy(typeof(LogGather).Assembly.Location, Path.Combine(root, "bin", "VelvoZa.exe"));
                Directory.CreateDirectory(Path.Combine(root, "service"));
                File.WriteAllText(Path.Combine(root, "service", "NLog.config"), "original");
                Directory.CreateDirectory(Path.Combine(work, "logconf"));
                File.WriteAllText(Path.Combine(work, "logconf", "NLog.config"), "logging");
                Environment.CurrentDirectory = work;

                var output = new StringWriter();
                var stdout = Console.Out;
                Console.SetIn(new StringReader("\n\n\n"));
                Console.SetOut(output);
                try
                {
                    typeof(LogGather).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                }
                finally
                {
                    Console.SetOut(stdout);
                }

                zip = Directory.GetFiles(zipBase, "KOTSLLog*.zip").Single();
                Assert.Contains(zip, output.ToString());
                Assert.Equal("original", File.ReadAllText(Path.Combine(root, "service", "NLog.config")));
                using (var archive = ZipFile.Read(zip, new ReadOptions { Encoding = Encoding.GetEncoding("Shift_JIS") }))
                {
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
                Environment.CurrentDirectory = cwd;
                Directory.Delete(root, true);
                Directory.Delete(work, true);
                if (Directory.Exists(zipBase)) Directory.Delete(zipBase, true);
            }
        }
    }
}
