using System;

namespace AuthMgr
{
    /// <summary>
    /// ログイン後の認証情報の同期。成功すれば true を返す
    /// </summary>
    public delegate bool ValidatedLogin(object sender, EventArgs e);
    /// <summary>
    /// プロキシ設定画面を表示する
    /// </summary>
    public delegate void ShowSettings(object sender, EventArgs e);
    /// <summary>
    /// ライセンス情報画面を表示する
    /// </summary>
    public delegate void ShowLicenseInformation(object sender, EventArgs e);
    /// <summary>
    /// Windowsログイン後の処理。遷移先を返す
    /// </summary>
    public delegate WindowsLoginAction ValidatedWindowsLogin(object sender, EventArgs e);
    /// <summary>
    /// メニュー画面をアクティブにする
    /// </summary>
    public delegate void ActivePanelDelegate();
    /// <summary>
    /// 初回ログイン(サーバのアカウント)の入力を表示する
    /// </summary>
    public delegate void WebLoginDelegate();

    /// <summary>
    /// Windowsログイン後の遷移先
    /// </summary>
    public enum WindowsLoginAction
    {
        /// <summary>
        /// Windowsログイン画面のまま
        /// </summary>
        WINDOWS_LOGIN,
        /// <summary>
        /// 認証済み: メニュー画面へ
        /// </summary>
        AUTH,
        /// <summary>
        /// 初回ログイン: サーバのログインへ
        /// </summary>
        WEB_LOGIN,
    }
}

namespace AuthMgr.uc
{
    /// <summary>
    /// OTP登録画面を表示する
    /// </summary>
    public delegate void RegisterOtpClick(object sender, EventArgs e);
    /// <summary>
    /// プロキシ設定画面からログイン画面へ戻る
    /// </summary>
    public delegate void BackTitle(object sender, EventArgs e);
    /// <summary>
    /// ライセンス情報画面からログイン画面へ戻る
    /// </summary>
    public delegate void BackTitleLicenseInformation(object sender, EventArgs e);
}
