/*
 * Carries one company's settings: its id, code and name, several int feature flags, contact, help
 * and support page URLs, and the desktop recorder's logo URL, logo version and application title.
 * Each property is a plain get/set over its own backing field with no checks, so any value, null
 * or any number is stored as given. GetResponseParamNameToPropertyNameMap maps each snake_case
 * response parameter name to the property it fills.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// カンパニーデータ転送オブジェクト
    /// </summary>
    public class CompanyDTO
    {
        /// <summary>
        /// CompanyId
        /// </summary>
        private long _companyId;

        /// <summary>
        /// CompanyId用 プロパティ
        /// </summary>
        public long CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// CompanyCode
        /// </summary>
        private string _companyCode;

        /// <summary>
        /// CompanyCode用 プロパティ
        /// </summary>
        public string CompanyCode
        {
            get { return _companyCode; }
            set { _companyCode = value; }
        }

        /// <summary>
        /// CompanyName
        /// </summary>
        private string _companyName;

        /// <summary>
        /// CompanyName用 プロパティ
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        /// <summary>
        /// UseCounterFlag
        /// </summary>
        private int _useCounterFlag;

        /// <summary>
        /// UseCounterFlag用 プロパティ
        /// </summary>
        public int UseCounterFlag
        {
            // UseCounterFlag and the other int flags here hold whatever number they are given.
            // This class never interprets them, and each stays 0 until something assigns it.
            get { return _useCounterFlag; }
            set { _useCounterFlag = value; }
        }

        /// <summary>
        /// UseEmployeeGroupFlag
        /// </summary>
        private int _useEmployeeGroupFlag;

        /// <summary>
        /// UseEmployeeGroupFlag用 プロパティ
        /// </summary>
        public int UseEmployeeGroupFlag
        {
            get { return _useEmployeeGroupFlag; }
            set { _useEmployeeGroupFlag = value; }
        }

        /// <summary>
        /// UseGoOutFlag
        /// </summary>
        private int _useGoOutFlag;

        /// <summary>
        /// UseGoOutFlag用 プロパティ
        /// </summary>
        public int UseGoOutFlag
        {
            get { return _useGoOutFlag; }
            set { _useGoOutFlag = value; }
        }

        /// <summary>
        /// Filled from the view_time_zone_flag parameter. It stays 0 until assigned.
        /// </summary>
        private int _viewTimeZoneFlag;

        public int ViewTimeZoneFlag
        {
            get { return _viewTimeZoneFlag; }
            set { _viewTimeZoneFlag = value; }
        }

        /// <summary>
        /// Filled from enable_auto_regist_on_regist_help_flag. The class stores the number without
        /// reading it.
        /// </summary>
        private int _enableAutoRegistOnRegistHelpFlag;

        public int EnableAutoRegistOnRegistHelpFlag
        {
            get { return _enableAutoRegistOnRegistHelpFlag; }
            set { _enableAutoRegistOnRegistHelpFlag = value; }
        }

        /// <summary>
        /// サポート連絡ページ URL
        /// </summary>
        private string _contactPageUrl;

        /// <summary>
        /// サポート連絡ページ URL用 プロパティ
        /// </summary>
        public string ContactPageUrl
        {
            get { return _contactPageUrl; }
            set { _contactPageUrl = value; }
        }

        /// <summary>
        /// ヘルプページ URL
        /// </summary>
        private string _helpPageUrl;

        /// <summary>
        /// ヘルプページ URL用 プロパティ
        /// </summary>
        public string HelpPageUrl
        {
            get { return _helpPageUrl; }
            set { _helpPageUrl = value; }
        }

        /// <summary>
        /// サポートページ URL
        /// </summary>
        private string _supportPageUrl;

        /// <summary>
        /// サポートページ URL用 プロパティ
        /// </summary>
        public string SupportPageUrl
        {
            get { return _supportPageUrl; }
            set { _supportPageUrl = value; }
        }

        /// <summary>
        /// LogoDownloadUrl, LogoVersion and ApplicationTitle are filled from keys prefixed
        /// desktop_recorder_, so their property names don't mirror the response names the way the
        /// other fields do.
        /// </summary>
        private string _logoDownloadUrl;

        public string LogoDownloadUrl
        {
            get { return _logoDownloadUrl; }
            set { _logoDownloadUrl = value; }
        }

        /// <summary>
        /// LogoVersion is the only field in this class with an initializer. A new instance reports
        /// 1, not 0, until something assigns it, so code comparing versions sees 1 for a company
        /// object built without that value.
        /// </summary>
        private int _logoVersion = 1;

        public int LogoVersion
        {
            get { return _logoVersion; }
            set { _logoVersion = value; }
        }

        private string _applicationTitle;

        public string ApplicationTitle
        {
            get { return _applicationTitle; }
            set { _applicationTitle = value; }
        }

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. The collection initializer calls Add, so a
            // repeated key would throw ArgumentException every time this runs.
            // UseEmployeeGroupFlag is matched only by the key use_emplyee_group_flag, exactly as
            // spelled here, so a response field spelled any other way does not reach that property
            // through this map.
            return new Dictionary<string, string>{
                {"company_id", "CompanyId"},
                {"company_code", "CompanyCode"},
                {"company_name", "CompanyName"},
                {"use_counter_flag", "UseCounterFlag"},
                {"use_emplyee_group_flag", "UseEmployeeGroupFlag"},
                {"use_goout_flag", "UseGoOutFlag"},
                {"view_time_zone_flag", "ViewTimeZoneFlag"},
                {"enable_auto_regist_on_regist_help_flag", "EnableAutoRegistOnRegistHelpFlag"},
                {"contact_page_url", "ContactPageUrl"},
                {"help_page_url", "HelpPageUrl"},
                {"support_page_url", "SupportPageUrl"},
                {"desktop_recorder_logo_download_url", "LogoDownloadUrl"},
                {"desktop_recorder_logo_version", "LogoVersion"},
                {"desktop_recorder_application_title", "ApplicationTitle"},
            };
        }
    }
}
