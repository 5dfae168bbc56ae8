/*
 * Drives the sign-in screen. When the embedded Windows sign-in control reports success, it looks
 * up a saved user for the current Windows SID. If one exists, it goes on to authentication; on a
 * first sign-in, it swaps in the server account panel instead. Both paths reach the server through
 * loginToServer, which fills Settings.UserDTO and Settings.SessionId on success. The parent form
 * decides the outcome through ValidatedLogin and handles navigation through ShowSettings,
 * ShowLicenseInformation and ActivePanelDelegateEvent. Every event handler passes its exceptions
 * to ExUtil.ExecuteExProc rather than letting them escape.
 */
using AuthLib;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// ログイン画面。Windowsログイン(ucWindowsLogin)の後、初回ログインではサーバのアカウントでログインする。
    /// </summary>
    public partial class ucLogin : UserControl
    {
        /// <summary>
        /// ログイン後の認証情報の同期
        /// </summary>
        public event ValidatedLogin ValidatedLogin;
        /// <summary>
        /// プロキシ設定画面の表示
        /// </summary>
        public event ShowSettings ShowSettings;
        /// <summary>
        /// ライセンス情報画面の表示
        /// </summary>
        public event ShowLicenseInformation ShowLicenseInformation;
        /// <summary>
        /// メニュー画面の表示
        /// </summary>
        public event ActivePanelDelegate ActivePanelDelegateEvent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 各コントロールの文言に対して言語適用
        /// </summary>
        public void setText()
        {
            // The child control's texts are refreshed too, so one call relabels the whole screen,
            // replacing the placeholder texts the designer sets; each text is fetched from
            // Common.GetMessage by key.
            ucWindowsLogin.setText();
            lblWebLoginGuide.Text = Common.GetMessage("01035");
            lblCompanyCode.Text = Common.GetMessage("01036");
            lblUserCode.Text = Common.GetMessage("01037");
            lblPassword.Text = Common.GetMessage("01038");
            btnWebLogin.DefaultText = Common.GetMessage("01031");
            lnkSettings.Text = Common.GetMessage("01040");
            lnkLicenseInformation.Text = Common.GetMessage("01041");
        }

        /// <summary>
        /// Windowsログイン後: 保存済みのユーザーがあれば認証へ、無ければ(初回ログイン)サーバのログインへ
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /// <returns>遷移先</returns>
        private WindowsLoginAction ucWindowsLogin_ValidatedWindowsLogin(object sender, EventArgs e)
        {
            try
            {
                // The current process's Windows SID selects the saved user; a null result means no
                // user is stored for this account, and that is what marks a first sign-in.
                var userDTO = CommonUtility.sidToUserDTO(CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).Value);
                Common.IsFirstLogin = userDTO == null;
                if (Common.IsFirstLogin)
                {
                    return WindowsLoginAction.WEB_LOGIN;
                }
                // Set before the server call so the saved user is current even if that call fails;
                // on success loginToServer stores this same object again, now carrying the
                // server's ids.
                Settings.UserDTO = userDTO;
                // セッション(OTPの登録に使う)を取得する。失敗してもメッセージは出さずに続ける
                loginToServer(userDTO, false);
                // The parent's ValidatedLogin decides the step: true moves on to authentication,
                // false returns to the Windows sign-in step.
                return ValidatedLogin(this, e) ? WindowsLoginAction.AUTH : WindowsLoginAction.WINDOWS_LOGIN;
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
            // Reached after the catch has reported an exception from anywhere above, including one
            // thrown inside loginToServer.
            return WindowsLoginAction.WINDOWS_LOGIN;
        }

        /// <summary>
        /// 認証済み: メニュー画面へ
        /// </summary>
        private void ucWindowsLogin_ActivePanelDelegateEvent()
        {
            try
            {
                // Forwards to the parent's handler so the menu panel is shown; this control does
                // no work of its own here.
                ActivePanelDelegateEvent();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// 初回ログイン: サーバのアカウントの入力を表示する
        /// </summary>
        private void ucWindowsLogin_WebLoginDelegateEvent()
        {
            try
            {
                // The web panel has the same location and size as the Windows sign-in control, so
                // hiding one and showing the other swaps them in place before focus goes to the
                // first field.
                ucWindowsLogin.Visible = false;
                pnlWebLogin.Visible = true;
                txtCompanyCode.Focus();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// 初回ログインのボタン押下: サーバにログインし、ユーザー情報を保存して認証情報を同期する
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnWebLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Company and user codes are trimmed, but the password is taken as typed, so
                // leading or trailing spaces are part of it.
                var userDTO = new UserDTO { CompanyCode = txtCompanyCode.Text.Trim(), UserCode = txtUserCode.Text.Trim(), Password = txtPassword.Text };
                bool validated = false;
                // validated is set inside the callback and read only after WithWaitIndicator
                // returns; it stays false on any failed login or exception inside.
                GuiUtil.WithWaitIndicator(this, (parent) =>
                {
                    try
                    {
                        // With messages on, a connection problem or a rejected login is reported
                        // to the user here, and nothing is saved.
                        if (!loginToServer(userDTO, true))
                        {
                            return;
                        }
                        // ユーザー情報を保存(サービスと資格情報プロバイダが読む)
                        CommonUtility.MakeXMLDataFileFromDTO(userDTO, Path.Combine(CommonUtility.GetUserDataFolder("usr"), "usr"));
                        // Written after the user file and before ValidatedLogin is raised, so both
                        // files exist when the parent validates.
                        I18n.SaveI18nMessageFile(Settings.SettingDTO);
                        validated = ValidatedLogin(this, e);
                    }
                    catch (Exception ex)
                    {
                        ExUtil.ExecuteExProc(ex, this);
                    }
                });
                if (validated)
                {
                    // On success the password is cleared and the panels are swapped back, so a
                    // later return to this screen starts at the Windows sign-in step; then the
                    // menu panel is requested.
                    txtPassword.Text = string.Empty;
                    pnlWebLogin.Visible = false;
                    ucWindowsLogin.Visible = true;
                    ActivePanelDelegateEvent();
                }
                else if (Common.IsFirstLoginClose)
                {
                    // 資格情報プロバイダが無い初回ログインは、認証アプリを終了して再起動してもらう
                    FindForm().Close();
                }
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// プロキシ設定のリンク押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void lnkSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ShowSettings(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// ライセンス情報のリンク押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void lnkLicenseInformation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ShowLicenseInformation(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// サーバにログインし、ユーザー情報とセッションIDを設定する
        /// </summary>
        /// <param name="userDTO">ログインするユーザー</param>
        /// <param name="showMessage">失敗をメッセージで知らせるか</param>
        /// <returns>ログインできたか</returns>
        private bool loginToServer(UserDTO userDTO, bool showMessage)
        {
            // A new NetworkController is built from the current settings on each call, and the
            // application's version is sent with the login.
            var network = new NetworkController(Settings.SettingDTO);
            Dictionary<string, string> response = network.Login(userDTO, Application.ProductVersion);
            // Only calls that show messages check the connection status first, and that check
            // reports its own failure; silent calls go straight to the response test.
            if (showMessage && !network.CheckConnectStatus(response, this))
            {
                return false;
            }
            // Success needs a res key equal to "1"; any other value or a missing key returns false
            // and leaves Settings unchanged.
            if (!response.ContainsKey("res") || response["res"] != "1")
            {
                if (showMessage)
                {
                    CommonUtility.AlertError(this, Common.GetMessage("01039"));
                }
                return false;
            }
            // Example: a response with res "1", uid "42", sync_token and sid but no is_sp key
            // gives UserId 42 and IsSP false; a uid that is not an integer throws to the caller's
            // catch.
            userDTO.UserId = int.Parse(response["uid"]);
            userDTO.SyncToken = response["sync_token"];
            userDTO.IsSP = response.ContainsKey("is_sp") && response["is_sp"] == "1";
            // The object the caller passed is stored as is, so the caller's later file save
            // includes the server's UserId, SyncToken and IsSP.
            Settings.UserDTO = userDTO;
            Settings.SessionId = response["sid"];
            return true;
        }
    }
}
