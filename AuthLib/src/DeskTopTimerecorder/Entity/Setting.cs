/*
 * Builds the settings DTO from one of two sources, the Setting.ini XML file or an encrypted
 * connect string of query parameters, and checks that the required fields are set. Both factories
 * return null rather than a partial DTO when a required field is missing; the connect-string
 * parser also logs any exception it catches.
 */
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using System;
using System.Web;

namespace DeskTopTimerecorder.Entity
{
    /// <summary>
    /// Setting.iniファイル情報取得
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, since nothing here fills it in.
        /// </summary>
        private SettingDTO _Dto;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Setting()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="settingDTO"></param>
        public Setting(SettingDTO settingDTO)
        {
            _Dto = settingDTO;
        }

        /// <summary>
        /// Dto
        /// </summary>
        public SettingDTO DTO
        {
            set { _Dto = value; }
            get { return _Dto; }
        }

        /// <summary>
        /// Setting.iniファイルからSetting.iniファイル情報を取得する
        /// </summary>
        /// <returns>Setting.iniファイル情報</returns>
        public static SettingDTO GetSettingDTOFromSettingIni()
        {
            SettingDTO dto = null;
            try
            {
                if (!CommonUtility.FileExsists(ConfigurationFile.GetConfigFilePath(ConfigurationFile.SettingIniFileName)))
                {
                    return null;
                }
                dto = CommonUtility.MakeDTOInstanceFromXMLDataFile<SettingDTO>(ConfigurationFile.GetConfigFilePath(ConfigurationFile.SettingIniFileName));
            }
            catch (Exception)
            {
                throw;
            }

            if (!CheckIndispensableDtoField(dto))
            {
                return null;
            }

            return dto;
        }

        /// <summary>
        /// 接続文字列からSetting.iniファイル情報を取得する
        /// </summary>
        /// <param name="connectString"></param>
        /// <returns>Setting.iniファイル情報</returns>
        public static SettingDTO GetSettingDTOParamFromConnectString(string connectString)
        {
            string host = null;
            long? companyId = null;
            long? timerecorderId = null;
            int? deviceType = null;
            int ? recorderType = null;
            string siteConnectLocation = null;
            int siteId = 0;
            string scheme = null;
            try
            {
                string decipheredConnectString = CommonUtility.DecryptBase64String(connectString);
                // 復号失敗
                if (string.IsNullOrEmpty(decipheredConnectString))
                {
                    return null;
                }
                // ParseQueryString decodes percent-escapes as UTF-8, and a repeated parameter
                // comes back as its values joined by commas, which then fails the numeric parses
                // below.
                System.Collections.Specialized.NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(decipheredConnectString, System.Text.Encoding.UTF8);

                SettingDTO dto = new SettingDTO();

                // 復元失敗
                if (nameValueCollection == null || nameValueCollection.Count == 0)
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(nameValueCollection["host"]))
                {
                    host = nameValueCollection["host"];
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["company_id"]))
                {
                    // A non-numeric or out-of-range value throws here; the catch logs the values
                    // parsed so far and the method returns null.
                    companyId = long.Parse(nameValueCollection["company_id"]);
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["timerecorder_id"]))
                {
                    timerecorderId = long.Parse(nameValueCollection["timerecorder_id"]);
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["device_type"]))
                {
                    deviceType = int.Parse(nameValueCollection["device_type"]);
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["recorder_type"]))
                {
                    recorderType = int.Parse(nameValueCollection["recorder_type"]);
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["site_connect_location"]))
                {
                    siteConnectLocation = nameValueCollection["site_connect_location"];
                }
                
                if (!string.IsNullOrEmpty(nameValueCollection["site_id"]))
                {
                    siteId = int.Parse(nameValueCollection["site_id"]);
                }

                if (!string.IsNullOrEmpty(nameValueCollection["scheme"]))
                {
                    scheme = nameValueCollection["scheme"];
                }

                // Only presence is checked, so a value of 0 passes here even though
                // CheckIndispensableDtoField would reject it.
                if (string.IsNullOrEmpty(host) || !companyId.HasValue || !timerecorderId.HasValue || !deviceType.HasValue || !recorderType.HasValue)
                {
                    return null;
                }
                // The original, still encrypted string is stored, not the decrypted text.
                dto.ConnectString = connectString;
                dto.Host = host;
                dto.CompanyId = companyId.Value;
                dto.TimerecorderId = timerecorderId.Value;
                dto.DeviceType = deviceType.Value;
                dto.RecorderType = recorderType.Value;
                dto.SiteConnectLocation = siteConnectLocation;
                dto.SiteId = siteId;
                dto.Scheme = scheme;
                return dto;
            }
            catch (Exception ex)
            {
                // エラー情報をログファイルに出力
                ex.Data.Add("connectString", connectString);
                // These entries become the [Params] lines of the error log entry; values not yet
                // parsed are logged as empty text.
                ex.Data.Add("host", host);
                ex.Data.Add("companyId", companyId);
                ex.Data.Add("timerecorderId", timerecorderId);
                ex.Data.Add("deviceType", deviceType);
                ex.Data.Add("recorderType", recorderType);
                ErrorLogger.WriteErrorLog(ex);
            }
            return null;
        }

        /// <summary>
        /// 設定情報クラスに設定されていなければならない項目を確認する。
        /// </summary>
        /// <param name="settingDTO"></param>
        /// <returns>設定されていなければならない項目が設定されていればtrue</returns>
        public static bool CheckIndispensableDtoField(SettingDTO settingDTO)
        {
            if (settingDTO == null
                || string.IsNullOrEmpty(settingDTO.Host)
                || settingDTO.CompanyId == 0
                || settingDTO.TimerecorderId == 0
                || settingDTO.DeviceType == 0
                || settingDTO.RecorderType == 0)
            {
                return false;
            }
            return true;
        }
    }
}
