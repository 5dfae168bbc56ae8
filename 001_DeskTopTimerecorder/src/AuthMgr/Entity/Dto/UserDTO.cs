namespace AuthMgr.Entity.Dto
{
    /// <summary>
    /// ログインユーザー情報。各ユーザーの usr ファイルに XML で保存される。
    /// </summary>
    public class UserDTO
    {
        public string CompanyCode { get; set; }
        public string UserCode { get; set; }
        public int UserId { get; set; }
        public string Password { get; set; }
        public string telledexAccount { get; set; }
        public string telledexPassword { get; set; }
        public string SyncToken { get; set; }
        public bool IsSP { get; set; }
    }
}
