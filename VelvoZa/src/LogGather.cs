/*
 * Collects diagnostic files in two passes, one before and one after a user re-logon. The preparing
 * pass backs up configured configuration files into a working folder, copies replacement files
 * over them and restarts a Windows service. The gathering pass copies configured files and folders
 * into the working folder, records executable versions, masks XML values in the copies, restores
 * the backed-up configuration, restarts the service again and packs the folder into a zip. Every
 * pass logs through the shared writer field, which is open only inside the using block of
 * prepareLogging, gatherLogs or lockSystem, so the helper methods must run within those blocks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Diagnostics;
using Newtonsoft.Json;
using Ionic.Zip;
using Ionic.Zlib;
using System.ServiceProcess;
using System.Reflection;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;

namespace VelvoZa
{
    public class LogGather
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool LockWorkStation();

        /// <summary>
        /// Working folder that receives the backups, the copies and info.txt; gatherLogs deletes it
        /// after zipping.
        /// </summary>
        string newTmpPath;
        string zipFileName;
        /// <summary>
        /// Path lists and options deserialized from the targetDataJson application setting; each
        /// pass walks its arrays.
        /// </summary>
        Rootobject data;
        StreamWriter writer;


        /// <summary>
        /// Each parameterless instance creates a new, randomly named working folder under the base
        /// path.
        /// </summary>
        public LogGather() : this(Common.GetTemporaryDirectory())
        {
        }
        public LogGather(string i_newTmpPath)
        {
            string json = ConfigurationManager.AppSettings["targetDataJson"];
            data = JsonConvert.DeserializeObject<Rootobject>(json);
            newTmpPath = i_newTmpPath;
        }
        public void serviceRestart()
        {
            // Stopping and then starting restarts the service. If the stop times out, the status
            // is not Stopped, so startService returns without starting the service.
            try
            {
                stopService("NorvoZo");
                startService("NorvoZo");
            }
            catch (NotImplementedException)
            {
                // Mono: ServiceController has no service control manager to talk to
                writer.WriteLine(string.Format("{0} skipped: no service control manager", MethodBase.GetCurrentMethod().Name));
            }
        }

        public void prepareLogging()
        {
            // info.txt is opened for append, so both passes add to the same log when they share a
            // working folder.
            using (StreamWriter writer = this.writer = new StreamWriter(Path.Combine(newTmpPath, "info.txt"), true))
            {
                // The backup runs before the restart, so the service starts with the replacement
                // files while the originals sit in the working folder.
                backupConf(data, newTmpPath);
                serviceRestart();
            }
        }
        public string gatherLogs()
        {
            try
            {
                using (StreamWriter writer = this.writer = new StreamWriter(Path.Combine(newTmpPath, "info.txt"), true))
                {
                    // Copying comes before masking so that only the copies in the working folder
                    // are edited, and resetConf runs before the restart so the service starts
                    // again with the restored files.
                    copyFiles(data, newTmpPath);
                    showExeVersion(data);

                    maskFiles(data, newTmpPath);

                    resetConf(data, newTmpPath);

                    serviceRestart();
                }
            }
            finally
            {
                // The zip goes into the parent of the per-version base folder, named with a prefix
                // and a 17-digit timestamp down to milliseconds. Because this is a finally block,
                // the zip is made and the working folder is deleted even when gathering throws.
                string targetPath = Path.Combine(Directory.GetParent(Common.GetTempBasePath()).FullName, "KOTSLLog" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip");

                using (ZipFile zip = new ZipFile())
                {
                    // Shift_JIS is used for entry names only when the default encoding cannot hold
                    // them, and Level9 is the strongest compression.
                    zip.AlternateEncoding = System.Text.Encoding.GetEncoding("Shift_JIS");
                    zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                    zip.CompressionLevel = CompressionLevel.Level9;

                    // An empty directory path inside the archive puts the working folder's
                    // contents at the zip root.
                    zip.AddDirectory(newTmpPath, string.Empty);
                    zip.Save(targetPath);
                }
                // Explorer opens with the new zip selected. The working folder, including
                // info.txt, is deleted only after the zip is saved.
                Process.Start("EXPLORER.EXE", "/select,\"" + targetPath + "\"");
                Directory.Delete(newTmpPath, true);
                zipFileName = targetPath;
            }
            return zipFileName;
        }

        private void maskFiles(Rootobject data, string newTmpPath)
        {
            foreach (var item in data.maskData)
            {
                try
                {
                    string MaskDataDirectory = Path.Combine(newTmpPath, item.Name);
                    // Only entries whose Type is exactly "Directory" are masked, and only the
                    // files directly inside the matching subfolder of the working folder.
                    if (item.Type != "Directory") { continue; }
                    if (!Directory.Exists(MaskDataDirectory)) { continue; }
                    foreach (var file in Directory.EnumerateFiles(MaskDataDirectory))
                    {
                        try
                        {
                            // Files whose name matches an Ignore entry are skipped, and any other
                            // failure for one file is swallowed so the remaining files are still
                            // processed.
                            if (item.Ignore != null && 0 <= Array.FindIndex(item.Ignore, (i) => { return i.Name == Path.GetFileName(file); })) { continue; }
                            maskFile(item, file);
                        }
                        catch {  }
                    }
                }
                catch (Exception ex)
                {
                    writer.WriteLine(ex);
                }
            }
        }
        private void maskFile(Maskdata item, string file)
        {
            try
            {
                if(!File.Exists(file)){return;}
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities that the file references are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.Load(file);
                foreach (var tag in item.Tag)
                {
                    // Each Tag name is evaluated as an XPath expression against the whole
                    // document, every matched node's text becomes ***, and the file is then
                    // overwritten in place.
                    foreach (var node in doc.SelectNodes(tag.Name))
                    {
                        ((XmlNode)node).InnerText = "***";
                    }
                }
                doc.Save(file);
            }
            catch (XmlException ex)
            {
                writer.WriteLine(file + ":" + ex);
            }
            catch (Exception ex)
            {
                writer.WriteLine(file + ":" + ex);
            }
        }
        public void lockSystem()
        {
            // ロック画面に移行
            if (!LockWorkStation())
            {
                // SetLastError on the import lets GetLastWin32Error return the failure code of
                // LockWorkStation.
                int err = Marshal.GetLastWin32Error();
                // The passes' writers are closed by now, so info.txt is opened again for this entry.
                using (StreamWriter writer = this.writer = new StreamWriter(Path.Combine(newTmpPath, "info.txt"), true))
                {
                    writer.WriteLine(string.Format("{0} LockWorkStation: {1}", MethodBase.GetCurrentMethod().Name, err));
                }
            }
        }


        private void startService(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                try
                {
                    // A start is attempted only from the Stopped state. Failures such as a missing
                    // service raise InvalidOperationException and are ignored below.
                    if (controller.Status == ServiceControllerStatus.Stopped)
                    {
                        controller.Start();
                        // The wait lasts up to 30 seconds; a timeout is handled like a failed start.
                        controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
                    }
                    else
                    {
                        return;
                    }
                }
                catch (InvalidOperationException)
                {
                    // 起動失敗時は処理しない
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    // 起動待ちのタイムアウト時も処理しない
                }
            }
        }

        private void stopService(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                try
                {
                    // Stopping is skipped when the service is already stopped or does not accept
                    // stop requests; the wait for Stopped lasts up to 30 seconds.
                    if (controller.Status != ServiceControllerStatus.Stopped && controller.CanStop)
                    {
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
                    }
                    else
                    {
                        return;
                    }
                }
                catch (InvalidOperationException)
                {
                    // 停止失敗時は処理しない
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    // 停止待ちのタイムアウト時も処理しない
                }
            }
        }
        private void resetConf(Rootobject data, string newTmpPath)
        {
            foreach (var item in data.logConf)
            {
                try
                {
                    // The backup that backupConf made at AltPath inside the working folder is
                    // copied back over the original path, overwriting it.
                    string destPath = ApplySpecialFolder(item.OrgPath);
                    string setting = Path.Combine(newTmpPath, item.AltPath);
                    if (File.Exists(setting))
                    {
                        File.Copy(setting, destPath, true);
                        writer.WriteLine(string.Format("{0} ok: {1}", MethodBase.GetCurrentMethod().Name, item.Name));
                    }
                    else
                    {
                        writer.WriteLine(string.Format("{0} No such configuration file: {1} {2}", System.Reflection.MethodBase.GetCurrentMethod().Name, item.Name, setting));
                        // When the working folder holds no backup, CanDelete decides whether the
                        // file now at the original path is deleted.
                        if(item.CanDelete)
                        {
                            writer.WriteLine(string.Format("{0} Delete: {1}", MethodBase.GetCurrentMethod().Name, item.Name));
                            File.Delete(destPath);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(string.Format("{0} error: {1}", MethodBase.GetCurrentMethod().Name, ex));
                }
            }
        }

        private void backupConf(Rootobject data, string newTmpPath)
        {
            foreach (var item in data.logConf)
            {
                string orgPath = "";
                try
                {
                    // Tokens in OrgPath are expanded first. A null OrgPath throws inside
                    // ApplySpecialFolder, which is logged, and the entry is skipped.
                    orgPath = ApplySpecialFolder(item.OrgPath);

                    if (File.Exists(orgPath))
                    {
                        string setting = Path.Combine(newTmpPath, item.AltPath);
                        // AltPath is relative to the working folder and may contain subfolders,
                        // which are created before the copy.
                        Directory.CreateDirectory(Path.GetDirectoryName(setting));
                        File.Copy(orgPath, setting, true);
                    }
                    else
                    {
                        writer.WriteLine(string.Format("{0} No such configuration file: {1} {2}", MethodBase.GetCurrentMethod().Name, item.Name, orgPath));
                    }
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(string.Format("{0} Failed to get and backup configuration file: {1} {2}", MethodBase.GetCurrentMethod().Name, item.Name, ex));
                    // Skipping here leaves the original untouched when taking its backup threw.
                    continue;
                }
                try
                {
                    // This also runs when no original existed. The target folder is created, and
                    // the file at AltPath, resolved against the process's current directory rather
                    // than the working folder, is copied to the original path.
                    DirectoryInfo destDir = new DirectoryInfo(Path.GetDirectoryName(orgPath));
                    if (!destDir.Exists)
                    {
                        destDir.Create();
                    }

                    File.Copy(item.AltPath, orgPath, true);
                    writer.WriteLine(string.Format("{0} ok: {1}", MethodBase.GetCurrentMethod().Name, item.Name));
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(string.Format("{0} ng: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex));
                }
            }
        }

        private void copyFiles(Rootobject data, string newTmpPath)
        {
            foreach (var item in data.targetData)
            {
                string dirPath = "";
                try
                {
                    // Entries whose path expands to empty are skipped. Each copy failure is logged
                    // with only its message, and the loop goes on.
                    dirPath = ApplySpecialFolder(item.Path);
                    if (string.IsNullOrEmpty(dirPath)) { continue; }
                    // The copy lands at item.Name inside the working folder: a folder's contents
                    // go into a subfolder of that name, while a single file is saved under that
                    // name.
                    Common.FileOrDirectoryCopyTo(dirPath, Path.Combine(newTmpPath, item.Name), true);
                    writer.WriteLine(string.Format("copy ok: {0} {1}", item.Name, dirPath));
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(string.Format("error: {0} {1} {2}", item.Name, dirPath, ex.Message));
                }
            }
            foreach (var item in data.confData)
            {

                string dirPath = "";
                try
                {
                    dirPath = ApplySpecialFolder(item.Path);
                    if (string.IsNullOrEmpty(dirPath)) { continue; }
                    // Configuration entries copy only a folder's top-level files, without its
                    // subfolders.
                    Common.FileOrDirectoryCopyTo(dirPath, Path.Combine(newTmpPath, item.Name), false);
                    writer.WriteLine(string.Format("copy ok: {0} {1}", item.Name, dirPath));
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(string.Format("error: {0} {1} {2}", item.Name, dirPath, ex.Message));
                }
            }
        }
        private void showExeVersion(Rootobject data)
        {
            foreach (var item in data.targetExe)
            {
                try
                {
                    string fileName = ApplySpecialFolder(item.Path);
                    if (string.IsNullOrEmpty(fileName)) { continue; }
                    // Missing executables are logged by path and skipped; for the others, the file
                    // version from the version resource is written.
                    if (!Common.getInfo(fileName).Exists)
                    {
                        writer.WriteLine(string.Format("No such file: {0}", fileName));
                        continue;
                    }
                    FileVersionInfo ver = FileVersionInfo.GetVersionInfo(fileName);
                    writer.WriteLine(string.Format("File {0}: ver.{1}", fileName, ver.FileVersion));
                }
                catch (System.Exception ex)
                {
                    writer.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// 特殊なフォルダ名のパスを適切に展開する。
        /// 登録されていない特殊なフォルダを含んでいたら変換されない。
        /// </summary>
        string ApplySpecialFolder(string path)
        {
            string dest = path;
            List<KeyValuePair<string, Environment.SpecialFolder>> list = new List<KeyValuePair<string, Environment.SpecialFolder>>();
            list.Add(new KeyValuePair<string, Environment.SpecialFolder>(@"%CommonApplicationData%", Environment.SpecialFolder.CommonApplicationData));
            list.Add(new KeyValuePair<string, Environment.SpecialFolder>(@"%ProgramFilesX86%", Environment.SpecialFolder.ProgramFilesX86));

            foreach (var keyValue in list)
            {
                // Only the first token found is replaced, using the current machine's folder. For
                // example, %ProgramFilesX86%\Tools\a.exe becomes the 32-bit program files path
                // followed by \Tools\a.exe. A path containing both tokens keeps the second one
                // unexpanded, and a null path throws at IndexOf.
                if (0 <= path.IndexOf(keyValue.Key))
                {
                    dest = path.Replace(keyValue.Key, Environment.GetFolderPath(keyValue.Value));
                    break;
                }
            }
            return dest;
        }
    }
}
