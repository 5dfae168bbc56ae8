namespace AuthMgr.Entity.Dto
{
    /// <summary>
    /// ログインユーザー情報。各ユーザーの usr ファイルに XML で保存される。
    /// </summary>
    public class UserDTO
    {
        /// <summary>
        /// 企業コード
        /// </summary>
        public string CompanyCode { get; set; }
        /// <summary>
        /// 従業員コード
        /// </summary>
        public string UserCode { get; set; }
        /// <summary>
        /// サーバのユーザーID
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// サーバのパスワード
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 勤怠管理のアカウント
        /// </summary>
        public string telledexAccount { get; set; }
        /// <summary>
        /// 勤怠管理のパスワード
        /// </summary>
        public string telledexPassword { get; set; }
        /// <summary>
        /// 認証情報の同期に使うトークン
        /// </summary>
        public string SyncToken { get; set; }
        /// <summary>
        /// SP 版のユーザーか
        /// </summary>
        public bool IsSP { get; set; }
    }
}
