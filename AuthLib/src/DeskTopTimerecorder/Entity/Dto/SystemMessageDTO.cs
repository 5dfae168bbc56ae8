/*
 * Holds one system notice in plain auto-properties: a title, the date and time as separate
 * strings, a link URL and its link text. GetResponseParamNameToPropertyNameMap gives the
 * snake_case parameter name for each.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// システムからのおしらせデータ転送オブジェクト
    /// </summary>
    public class SystemMessageDTO
    {

        #region プロパティ
        #region MessageTitle
        /// <summary>
        /// タイトル
        /// </summary>
        public string MessageTitle { get; set; }
        #endregion

        #region MessageDay
        /// <summary>
        /// 日付
        /// </summary>
        public string MessageDay { get; set; }
        #endregion

        #region MessageTime
        /// <summary>
        /// 時刻
        /// </summary>
        public string MessageTime { get; set; }
        #endregion

        #region EncryptLinkUrl
        /// <summary>
        /// ダウンロードサイトへのリンク
        /// </summary>
        public string EncryptLinkUrl { get; set; }
        #endregion

        #region LinkText
        /// <summary>
        /// リンクテキスト
        /// </summary>
        public string LinkText { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. The day and time stay as separate strings
            // that are never parsed. This class only stores the value assigned to EncryptLinkUrl
            // and never joins, parses or decodes any of these fields.
            return new Dictionary<string, string>{
                                      {"message_title", "MessageTitle"},
                                      {"message_day", "MessageDay"},
                                      {"message_time", "MessageTime"},
                                      {"encrypt_link_url", "EncryptLinkUrl"},
                                      {"link_text", "LinkText"},
                                  };
        }
    }
}
