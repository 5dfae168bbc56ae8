/*
 * Resolves settings file paths inside the config subfolder of the common data folder, with
 * Setting.ini as the named settings file.
 */
using System.IO;

namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// 設定ファイルの場所
    /// </summary>
    public static class ConfigurationFile
    {
        public const string SettingIniFileName = "Setting.ini";

        /// <summary>
        /// 共通データフォルダの config に置く設定ファイルのパスを返す
        /// </summary>
        public static string GetConfigFilePath(string fileName)
        {
            return Path.Combine(CommonUtility.GetCommonDataFolder("config"), fileName);
        }
    }
}
