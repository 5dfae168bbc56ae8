/*
 * Carries the application's settings as one mutable object: connection details, company and
 * recorder identifiers, site, scheme, proxy and update sections, and file and directory names.
 * Every property stores and returns its value unchanged with no checks, so any validation must
 * happen where the object is filled or read. Its one piece of logic is the site check, which reads
 * zero as no site.
 */
using System;

namespace DeskTopTimerecorder.Entity.Dto
{
    public class SettingDTO
    {
        /// <summary>
        /// Sentinel compared against SiteId; an int field defaults to zero, so a site that was
        /// never set counts as absent.
        /// </summary>
        private const int SITE_ID_NONE = 0;
        /// <summary>
        /// 実行ディレクトリ
        /// </summary>
        public string Directory { set; get; }
        private string _connectString;
        public string ConnectString
        {
            get { return _connectString; }
            set { _connectString = value; }
        }
        private string _host;
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }
        private long _companyId;
        public long CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        private long _timerecorderId;
        public long TimerecorderId
        {
            get { return _timerecorderId; }
            set { _timerecorderId = value; }
        }
        private int _deviceType;
        public int DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }


        private int _recorderType;

        /// <summary>
        /// タイムレコーダ機種
        /// </summary>
        public int RecorderType
        {
            get { return _recorderType; }
            set { _recorderType = value; }
        }

        private string _siteConnectLocation;

        public string SiteConnectLocation
        {
            set { _siteConnectLocation = value; }
            get { return _siteConnectLocation; }
        }

        private int _siteId;

        public int SiteId
        {
            set { _siteId = value; }
            get { return _siteId; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until something assigns it, as no initializer is given.
        /// </summary>
        private DateTime _lastUpdateTime;

       
        public DateTime LastUpdateTime
        {
            get { return _lastUpdateTime; }
            set { _lastUpdateTime = value; }
        }

        private string _scheme;

        /// <summary>
        /// プロトコル種別
        /// </summary>
        public string Scheme
        {
            get { return _scheme; }
            set { _scheme = value; }
        }

        /// <summary>
        /// Returns false only when SiteId equals zero; any other value, including a negative such
        /// as -1, returns true.
        /// </summary>
        public bool SiteIdExsists()
        {
            if (SiteId == SITE_ID_NONE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both sections start as new instances, so their members can be read without creating them
        /// first; as public fields they can still be replaced.
        /// </summary>
        public ProxySetting Proxy = new ProxySetting();
        public UpdateSetting Update = new UpdateSetting();

        public string PublicDNS { get; set; }

        public string SftpDirectory { get; set; }

        public string DownloadDirectory { get; set; }

        public string TagFileName { get; set; }

        public string SetupFileName { get; set; }

        public string HelpWebSiteAddressName { get; set; }

        public string ProductNumber { get; set; }

        public string ProductKind { get; set; }

        /// <summary>
        /// Kept as a string, not a bool; this class never parses or checks it.
        /// </summary>
        public string IsSP { get; set; }
    }
}
