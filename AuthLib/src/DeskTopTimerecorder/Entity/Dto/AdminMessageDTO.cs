/*
 * Holds one administrator notice: its id, the code and name of whoever last updated it, an update
 * time count, the body text and a new-registration flag. GetResponseParamNameToPropertyNameMap
 * maps each snake_case response parameter name to the property it fills. Once LastUpdateTicks is
 * set, GetLastUpDateUtcDate turns it into a DateTime through TimeManager.
 */
using System;
using System.Collections.Generic;
using DeskTopTimerecorder.Utility;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 管理者からのおしらせデータ転送オブジェクト
    /// </summary>
    public class AdminMessageDTO
    {
        #region プロパティ

        #region メッセージID
        /// <summary>
        /// メッセージ
        /// </summary>
        public long MessageId { get; set; }
        #endregion

        #region 最終更新者の従業員コード
        /// <summary>
        /// 最終更新者の従業員コード
        /// </summary>
        public string LastUpdateAdminCode { get; set; }
        #endregion

        #region 最終更新者の従業員名
        /// <summary>
        /// 最終更新者の従業員名
        /// </summary>
        public string LastUpdateAdminName { get; set; }
        #endregion

        #region 最終更新日時
        /// <summary>
        /// 最終更新日時
        /// </summary>
        public long LastUpdateTicks { get; set; }
        #endregion

        #region 本文
        /// <summary>
        /// 本文
        /// </summary>
        public string Content { get; set; }
        #endregion

        #region 新規登録フラグ
        /// <summary>
        /// 新規登録フラグ
        /// </summary>
        public int NewFlag { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// 最終更新日時を処理内部表現(DateTime)でかえす
        /// </summary>
        /// <returns>最終日時</returns>
        public DateTime GetLastUpDateUtcDate()
        {
            // A LastUpdateTicks of 0 is the long default, so an instance that was never given an
            // update time reports DateTime.MinValue instead of passing 0 to TimeManager. Callers
            // can test for MinValue to spot a missing time.
            if (this.LastUpdateTicks == 0)
            {
                return DateTime.MinValue;
            }

            // Any non-zero value, negative ones included, goes to
            // TimeManager.GetUtcDateFromPassTicks with the second argument always true, and that
            // call's result is returned unchanged.
            return TimeManager.GetUtcDateFromPassTicks(this.LastUpdateTicks, true);
        }

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Builds a new dictionary on each call, so callers may change it freely. The response
            // field last_update_time_millseconds fills LastUpdateTicks, so that property holds
            // whatever count arrives under that name.
            return new Dictionary<string, string>{
                {"message_id", "MessageId"},
                {"last_update_admin_code", "LastUpdateAdminCode"},
                {"last_update_admin_name", "LastUpdateAdminName"},
                {"last_update_time_millseconds", "LastUpdateTicks"},
                {"content", "Content"},
                {"new_flag", "NewFlag"},
            };
        }
    }
}
