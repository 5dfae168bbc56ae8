/*
 * Holds application connection settings as public string fields that all default to empty, for
 * Settings.getConfig to load and copy. Check accepts them only when Scheme, Host, Directory,
 * PublicDNS and SftpDirectory are non-empty and DeviceType parses as an int; the other fields may
 * stay empty.
 */
using System.Xml.Serialization;

namespace AuthLib
{
    public class LocalConfig
    {

        public string Scheme = string.Empty;
        public string Host = string.Empty;
        public string Directory = string.Empty;
        public string DeviceType = string.Empty;
        public string PublicDNS = string.Empty;
        public string SftpDirectory = string.Empty;
        public string DownloadDirectory = string.Empty;
        public string TagFileName = string.Empty;
        public string SetupFileName = string.Empty;
        public string HelpWebSiteAddressName = string.Empty;
        public string ProductNumber = string.Empty;
        public string ProductKind = string.Empty;
        public string IsSP = string.Empty;

        /// <summary>
        /// 値の確認
        /// </summary>
        /// <returns></returns>
        public bool Check()
        {
            // Scheme
            if (string.IsNullOrEmpty(this.Scheme))
                return false;

            // Host
            if (string.IsNullOrEmpty(this.Host))
                return false;

            // Directory
            if (string.IsNullOrEmpty(this.Directory))
                return false;

            // DeviceType
            int deviceType = 0;
            // Settings.getConfig later calls int.Parse on DeviceType, which this check makes
            // succeed. For example, "2" passes, while "" or "x" fails.
            if (!int.TryParse(this.DeviceType,out deviceType))
                return false;

            // PublicDNS
            if (string.IsNullOrEmpty(this.PublicDNS))
                return false;

            // SftpDirectory
            if (string.IsNullOrEmpty(this.SftpDirectory))
                return false;

            return true;
        }
    }
}
