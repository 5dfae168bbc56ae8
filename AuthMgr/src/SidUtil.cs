/*
 * Writes the sidlist file in the auth data folder: the names of its subfolders that start with
 * S-1-, plus the current user's SID, one per line in ordinal order. Errors are logged and reported
 * by returning false.
 */
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace AuthMgr
{
    /// <summary>
    /// 勤務表システムのSIDリスト(認証データを持つWindowsユーザーのSID、1行に1つ)
    /// </summary>
    static class SidUtil
    {
        public const string SidListFileName = "sidlist";

        /// <summary>
        /// 認証データフォルダのユーザーと現在のユーザーのSIDを書き出す
        /// </summary>
        public static bool WriteUserSidList()
        {
            try
            {
                var folder = CommonUtility.GetProgramDataFolder(CommonUtility.FOLDER_AUTH_DATA);
                // Union drops duplicates, so a user who already has a folder is listed once; other
                // folder names are filtered out.
                var sids = Directory.GetDirectories(folder).Select(Path.GetFileName)
                    .Where(name => name.StartsWith("S-1-"))
                    .Union(new[] { CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).Value })
                    .OrderBy(sid => sid, StringComparer.Ordinal);
                File.WriteAllLines(Path.Combine(folder, SidListFileName), sids);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                return false;
            }
        }
    }
}
