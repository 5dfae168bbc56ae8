/*
 * Holds one authentication log record as a set of mutable properties, each one backed by a private
 * field, with no validation or other logic. A record carries a timestamp, user ID, the factor
 * used, the factor that failed, a subtype code, a count, a unique ID, a risk score and a result
 * code.
 */
using System;

namespace HTAuthData
{
    /// <summary>
    /// 認証ログ1行のデータ
    /// </summary>
    public class AuthLogData
    {
        /// <summary>
        /// Until it is set, the date holds DateTime.MinValue, the default for a DateTime field.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// The result is kept as a bare integer, and nothing here limits which codes may be stored.
        /// </summary>
        private int result;
        private string userID;
        private string factor;
        private string errorFactor;
        private int subtype;
        /// <summary>
        /// Count is zero on a new instance, because neither a constructor nor an initializer sets
        /// it.
        /// </summary>
        private int count;
        private string uniq;
        /// <summary>
        /// The score has no range check, so any double is accepted, including negative values and
        /// NaN.
        /// </summary>
        private double score;

        /// <summary>
        /// 発生日時
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>
        /// 認証要素(ユーザーが行った、パスワード認証、電話認証、QA認証、Token認証、FIDO認証など)
        /// </summary>
        public string Factor
        {
            get { return factor; }
            set { factor = value; }
        }

        /// <summary>
        /// 失敗の認証要素(失敗した時の、パスワード認証、電話認証、QA認証、Token認証、FIDO認証など)
        /// </summary>
        public string ErrorFactor
        {
            get { return errorFactor; }
            set { errorFactor = value; }
        }

        /// <summary>
        /// 認証要素に合わせた認証手法(パスワード認証、電話認証、QA認証、Token認証、FIDO認証などの認証で使われた、より細かい認証手法)
        /// </summary>
        public int Subtype
        {
            get { return subtype; }
            set { subtype = value; }
        }

        /// <summary>
        /// 圧縮回数
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        /// <summary>
        /// リスクスコア
        /// </summary>
        public double Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// ユニークID
        /// </summary>
        public string Uniq
        {
            get { return uniq; }
            set { uniq = value; }
        }

        /// <summary>
        /// 認証結果(成功・失敗)
        /// </summary>
        public int Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
