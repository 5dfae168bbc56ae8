/*
 * Keeps process-wide static state: the SettingDTO built from config files, a session id and the
 * current UserDTO. InitSettings must run before getUserCode or isSP, since those use UserDTO and
 * SettingDTO. getConfig loads the app config and copies it into a new SettingDTO when it passes
 * LocalConfig.Check. It can then add proxy and update settings from a user config file.
 */
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;
using System;
using System.IO;

namespace AuthLib
{
    // 機能
    public static class Settings
    {
        public static SettingDTO SettingDTO { get; set; }
        public static string SessionId { get; set; }
        public static UserDTO UserDTO { get; set; }

        public static bool InitSettings()
        {
            UserDTO = new UserDTO();
            SettingDTO = getConfig();
            // False when the app config is missing or fails Check, though UserDTO has already been
            // replaced.
            return SettingDTO != null;
        }

        public static SettingDTO getConfig(bool usrConfig = true)
        {
            //LocalSesstion情報XMLロード
            LocalConfig localConfig = CommonUtility.MakeDTOInstanceFromXMLDataFile<LocalConfig>(Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_app"));

            SettingDTO settingDTO = null;
            // A missing or incomplete app config leaves settingDTO null, so the user config is
            // never read.
            if (localConfig != null && localConfig.Check())
            {
                settingDTO = new SettingDTO();
                settingDTO.Scheme = localConfig.Scheme;
                settingDTO.Host = localConfig.Host;
                settingDTO.Directory = localConfig.Directory;
                settingDTO.DeviceType = int.Parse(localConfig.DeviceType);
                settingDTO.PublicDNS= localConfig.PublicDNS;
                settingDTO.SftpDirectory = localConfig.SftpDirectory;
                settingDTO.DownloadDirectory = localConfig.DownloadDirectory;
                settingDTO.TagFileName = localConfig.TagFileName;
                settingDTO.SetupFileName = localConfig.SetupFileName;
                settingDTO.HelpWebSiteAddressName = localConfig.HelpWebSiteAddressName;
                settingDTO.ProductNumber = localConfig.ProductNumber;
                settingDTO.ProductKind = localConfig.ProductKind;
                settingDTO.IsSP = localConfig.IsSP;

            }

            if (settingDTO != null)
            {
                if (usrConfig)
                {
                    // config_user2 is tried first. If it does not load, config_user is read
                    // through the NoDecrypt variant, and if neither loads, Proxy and Update are
                    // not set here.
                    var conf = CommonUtility.MakeDTOInstanceFromXMLDataFile<UserConfig>(Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_user2"));
                    if (conf == null)
                        conf = CommonUtility.MakeDTOInstanceFromXMLDataFileNoDecrypt<UserConfig>(Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_user"));
                    if (conf != null)
                    {
                        settingDTO.Proxy = conf.Proxy;
                        settingDTO.Update = conf.Update;
                    }
                }
            }

            return settingDTO;
        }

        public static String getUserCode()
        {
            // Chooses by UserDTO.IsSP, not by the SettingDTO.IsSP that isSP() checks.
            if (!UserDTO.IsSP)
            {
                return UserDTO.UserCode;
            }else
            {
                return UserDTO.telledexAccount;
            }
        }
        public static bool isSP() { 
            // Only the exact string "1" counts; "true" or " 1" gives false.
            return SettingDTO.IsSP =="1";
        }

    }
}
