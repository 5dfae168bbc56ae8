/*
 * Holds where a data-set fetch got its data (the server or the local store), or that no data or an
 * error came back, together with the local DTO. It turns that outcome into a localized status
 * message through I18n.
 */
using DeskTopTimerecorder.Entity.Dto;

namespace DeskTopTimerecorder.Entity
{
    /// <summary>
    /// サーバ/ローカルのDataSetクラス
    /// </summary>
    public class DataSetResult
    {
        /// <summary>
        /// NONE is the value of Result on a new instance, so a result that was never set reads as
        /// no data.
        /// </summary>
        public enum RESULT
        {
            NONE = 0,
            SERVER = 1,
            LOCAL = 2,
            ERROR = 3
        }

        // DataSetResult情報
        private RESULT _result;
        /// <summary>
        /// DataSet取得結果
        /// </summary>
        public RESULT Result
        {
            get { return _result; }
            set { _result = value; }
        }

        private LocalServiceDTO _localServiceDTO;
        
        /// <summary>
        /// ローカル結果DTO
        /// </summary>
        public LocalServiceDTO LocalServiceDTO
        {
            get { return _localServiceDTO; }
            set { _localServiceDTO = value; }
        }
        
        /// <summary>
        /// Serverの情報を取得できたか確認
        /// </summary>
        public bool IsResultFromServer()
        {
            return Result == RESULT.SERVER;
        }

        /// <summary>
        /// Localの情報を取得できたか確認
        /// </summary>
        public bool IsResultFromLocal()
        {
            return Result == RESULT.LOCAL;
        }

        /// <summary>
        /// Each case calls I18n.GetMessage(string), which prefixes "AuthLib." and then
        /// "ClientApp.", so NONE looks up "ClientApp.AuthLib.233" and falls back to "AuthLib.233"
        /// when no such entry exists; a value outside the enum yields an empty string.
        /// </summary>
        public string GetResultString()
        {
            string sResult = "";
            switch (Result)
            {
                case RESULT.NONE:
                    // MSG.233：該当するデータがありません。
                    sResult = I18n.GetMessage("233");

                    break;
                case RESULT.ERROR:
                    // MSG.2：予期せぬエラーが発生しました。
                    sResult = I18n.GetMessage("002");

                    break;
                case RESULT.SERVER:
                    //	サーバーから取得しました。
                    sResult = I18n.GetMessage("087");

                    break;
                case RESULT.LOCAL:
                    // ローカルから取得しました。
                    sResult = I18n.GetMessage("085");

                    break;
            }

            return sResult;
        }
    }
}
