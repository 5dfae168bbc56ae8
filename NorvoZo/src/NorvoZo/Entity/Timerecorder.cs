/*
 * Resolves the NTP host and time-zone settings for the time recorder, first from the server and
 * then, if allowed, from rows in the local dravaNix database. GetLocalServiceData asks
 * NetworkController only when the caller says the server is reachable. When that yields nothing,
 * it falls back to the database unless the caller wants server data only. It returns a
 * DataSetResult whose Result tells where the data came from, with a null DTO whenever nothing
 * usable was found. CheckIndispensableDtoField decides whether a fetched DTO counts as usable.
 */
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using System;
using dravaNix;

namespace NorvoZo.Entity
{
    public class Timerecorder
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Timerecorder()
        {
        }

        public static DataSetResult GetLocalServiceData(SettingDTO settingDTO, bool serverConnectOnly, bool serverConnectable)
        {
            var dsResult = new DataSetResult();

            // Without a host, no source is tried at all, and the result is NONE with a null DTO.
            if (settingDTO == null || string.IsNullOrEmpty(settingDTO.Host))
            {
                dsResult.Result = DataSetResult.RESULT.NONE;
                dsResult.LocalServiceDTO = null;
                return dsResult;
            }

            try
            {
                // 勤怠側からデータを取得
                LocalServiceDTO localserviceDTO = null;
                // When serverConnectable is false, the DTO stays null, so the check below always
                // sends control to the database fallback.
                if (serverConnectable)
                {
                    localserviceDTO = new NetworkController(settingDTO).GetLocalServiceData(settingDTO, false);
                    dsResult.Result = DataSetResult.RESULT.SERVER;
                    dsResult.LocalServiceDTO = localserviceDTO;
                }

                // A null result from the server is handled the same way as an unreachable server.
                if (!CheckIndispensableDtoField(localserviceDTO))
                {
                    //↓↓↓↓↓↓↓↓↓↓ この部分ローカルのファイルから取得する処理ではない。
                    if (serverConnectOnly)
                    {
                        // Server-only callers get the enum's default value rather than NONE, and
                        // the database is never read.
                        dsResult.Result = default(DataSetResult.RESULT);
                        dsResult.LocalServiceDTO = null;
                        return dsResult;
                    }
                    dravaNix.DBController db = new dravaNix.DBController();

                    // Rows are matched by exact name, and unknown names are ignored. If a name
                    // repeats, the last row wins. Only these three fields are filled, so
                    // NtpWebApiUrl stays unset on this path.
                    var sets = db.getServiceSetting();
                    if(sets.Count == 0) {
                        // ローカルファイルが存在しない。
                        // 勤怠側も接続不可。
                        // エラーで終了。
                        dsResult.Result = DataSetResult.RESULT.NONE;
                        dsResult.LocalServiceDTO = null;
                        return dsResult;
                    }
                    localserviceDTO = new LocalServiceDTO();
                    foreach(var set in sets)
                    {
                        if(set.Name == "NtpHostName")
                        {
                            localserviceDTO.NtpHostName = set.Value;
                        }else if(set.Name == "TimeZone")
                        {
                            localserviceDTO.TimeZone = set.Value;
                        }
                        else if (set.Name == "TimeZoneOffset")
                        {
                            localserviceDTO.TimeZoneOffset = set.Value;
                        }
                    }

                    dsResult.Result = DataSetResult.RESULT.LOCAL;
                    dsResult.LocalServiceDTO = localserviceDTO;

                    // The DTO was just created and the check only tests for null, so this passes
                    // whenever at least one row exists.
                    if (!CheckIndispensableDtoField(localserviceDTO))
                    {
                        dsResult.Result = DataSetResult.RESULT.NONE;
                        dsResult.LocalServiceDTO = null;
                        return dsResult;
                    }
                    //↑↑↑↑↑↑↑↑↑↑
                }

                return dsResult;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ローカルサービスDTOの必須のプロパティに値が入っているかのチェック
        /// </summary>
        /// <returns>入力OKがtrue.必須の値がない・空の場合はfalse</returns>
        public static bool CheckIndispensableDtoField(LocalServiceDTO localserviceDTO)
        {
            // Only null fails the check; the property values are not examined.
            if (localserviceDTO == null)
            {
                return false;
            }

            return true;
        }
    }
}
