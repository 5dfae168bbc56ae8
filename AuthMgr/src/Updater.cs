/*
 * Decides at startup whether the app may keep running: it reads a version string from a tag file
 * on the public server, compares it with this assembly's version, and on a newer release asks the
 * user, downloads the setup file and starts it. The outcome is stored in VersionStateClientApp; a
 * false return tells the caller to end the app.
 */
using AuthLib;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 起動時の更新チェック。公開サーバのタグファイルに書かれたバージョンが自分より新しければ、
    /// 確認の上でセットアップファイルをダウンロードして起動する。
    /// </summary>
    static class Updater
    {
        public enum MyVersion
        {
            UNKNOWN,
            LATEST,
            OLD_UPDATE_REQUIRED,
        }

        public static MyVersion VersionStateClientApp { get; private set; } = MyVersion.UNKNOWN;

        /// <summary>
        /// 更新チェック
        /// </summary>
        /// <returns>false: 更新が必要で、アプリを終了する</returns>
        public static bool CheckUpdateClientApp(Form parent)
        {
            var setting = Settings.SettingDTO;
            var host = setting.Scheme + "://" + setting.PublicDNS + "/";
            var proxy = setting.Proxy.CreateWebProxy();
            var downloader = new DownloaderHTTP();

            string tag = string.Empty;
            Version latest;
            if (!downloader.FileTransferSyncStr(host, proxy, setting.DownloadDirectory + "/" + setting.TagFileName, ref tag)
                || !Version.TryParse(tag.Trim(), out latest))
            {
                // タグが読めない場合はそのまま起動する
                ErrorLogger.WriteErrorLog("Failed to read the update tag file.");
                VersionStateClientApp = MyVersion.UNKNOWN;
                // Any failure to fetch or parse the tag lets the app start normally rather than
                // blocking on the update check.
                return true;
            }

            if (latest <= Assembly.GetExecutingAssembly().GetName().Version)
            {
                VersionStateClientApp = MyVersion.LATEST;
                return true;
            }

            VersionStateClientApp = MyVersion.OLD_UPDATE_REQUIRED;
            if (CommonUtility.Confirm(parent, string.Format(Common.GetMessage("06011"), latest)) != DialogResult.Yes)
            {
                return false;
            }

            var setupFile = Path.Combine(CommonUtility.CreateFolderAndSetAccessControl(CommonUtility.FOLDER_KOTSL_AUTHMGR_DOWNLOAD), setting.SetupFileName);
            if (!downloader.Download(host, proxy, setting.DownloadDirectory + "/" + setting.SetupFileName, setupFile))
            {
                CommonUtility.AlertError(parent, Common.GetMessage("06012"));
                return false;
            }
            try
            {
                Process.Start(setupFile);
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                CommonUtility.AlertError(parent, Common.GetMessage("06013"));
            }
            // Reached whether or not the setup started, so the app exits in both cases.
            return false;
        }
    }
}
