using AuthLib;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// ログイン画面。Windowsログイン(ucWindowsLogin)の後、初回ログインではサーバのアカウントでログインする。
    /// </summary>
    public class ucLogin : UserControl
    {
        public event ValidatedLogin ValidatedLogin;
        public event ShowSettings ShowSettings;
        public event ShowLicenseInformation ShowLicenseInformation;
        public event ActivePanelDelegate ActivePanelDelegateEvent;

        private readonly PictureBox pbLogo = new PictureBox();
        private readonly ucWindowsLogin ucWindowsLogin = new ucWindowsLogin();
        private readonly Panel pnlWebLogin = new Panel();
        private readonly Label lblWebLoginGuide = new Label();
        private readonly Label lblCompanyCode = new Label();
        private readonly Label lblUserCode = new Label();
        private readonly Label lblPassword = new Label();
        private readonly TextBox txtCompanyCode = new TextBox();
        private readonly TextBox txtUserCode = new TextBox();
        private readonly TextBox txtPassword = new TextBox();
        private readonly Button btnWebLogin = new Button();
        private readonly LinkLabel lnkSettings = new LinkLabel();
        private readonly LinkLabel lnkLicenseInformation = new LinkLabel();

        public ucLogin()
        {
            pbLogo.SetBounds(236, 60, 320, 52);
            pbLogo.Image = Properties.Resources.img_headerlogo;
            ucWindowsLogin.Location = new Point(186, 160);
            ucWindowsLogin.Name = "ucWindowsLogin";
            pnlWebLogin.SetBounds(186, 160, 420, 244);
            pnlWebLogin.Name = "pnlWebLogin";
            pnlWebLogin.Visible = false;
            lblWebLoginGuide.SetBounds(0, 0, 420, 36);
            int top = 44;
            foreach (var row in new[] { Tuple.Create(lblCompanyCode, txtCompanyCode, "txtCompanyCode"), Tuple.Create(lblUserCode, txtUserCode, "txtUserCode"), Tuple.Create(lblPassword, txtPassword, "txtPassword") })
            {
                row.Item1.SetBounds(0, top + 4, 140, 24);
                row.Item2.SetBounds(150, top, 270, 24);
                row.Item2.Name = row.Item3;
                pnlWebLogin.Controls.Add(row.Item1);
                pnlWebLogin.Controls.Add(row.Item2);
                top += 40;
            }
            txtPassword.UseSystemPasswordChar = true;
            btnWebLogin.SetBounds(150, top + 8, 270, 36);
            btnWebLogin.Name = "btnWebLogin";
            btnWebLogin.Click += btnWebLogin_Click;
            pnlWebLogin.Controls.AddRange(new Control[] { lblWebLoginGuide, btnWebLogin });
            lnkSettings.SetBounds(186, 430, 200, 24);
            lnkSettings.Name = "lnkSettings";
            lnkSettings.LinkClicked += (s, e) => ShowSettings(this, e);
            lnkLicenseInformation.SetBounds(406, 430, 200, 24);
            lnkLicenseInformation.Name = "lnkLicenseInformation";
            lnkLicenseInformation.LinkClicked += (s, e) => ShowLicenseInformation(this, e);
            Controls.AddRange(new Control[] { pbLogo, ucWindowsLogin, pnlWebLogin, lnkSettings, lnkLicenseInformation });

            ucWindowsLogin.ValidatedWindowsLogin += ucWindowsLogin_ValidatedWindowsLogin;
            ucWindowsLogin.ActivePanelDelegateEvent += () => ActivePanelDelegateEvent();
            ucWindowsLogin.WebLoginDelegateEvent += showWebLogin;
        }

        /// <summary>
        /// 各コントロールの文言に対して言語適用
        /// </summary>
        public void setText()
        {
            ucWindowsLogin.setText();
            lblWebLoginGuide.Text = Common.GetMessage("01035");
            lblCompanyCode.Text = Common.GetMessage("01036");
            lblUserCode.Text = Common.GetMessage("01037");
            lblPassword.Text = Common.GetMessage("01038");
            btnWebLogin.Text = Common.GetMessage("01031");
            lnkSettings.Text = Common.GetMessage("01040");
            lnkLicenseInformation.Text = Common.GetMessage("01041");
        }

        /// <summary>
        /// Windowsログイン後: 保存済みのユーザーがあれば認証へ、無ければ(初回ログイン)サーバのログインへ
        /// </summary>
        private WindowsLoginAction ucWindowsLogin_ValidatedWindowsLogin(object sender, EventArgs e)
        {
            var userDTO = CommonUtility.sidToUserDTO(CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).Value);
            Common.IsFirstLogin = userDTO == null;
            if (Common.IsFirstLogin)
            {
                return WindowsLoginAction.WEB_LOGIN;
            }
            Settings.UserDTO = userDTO;
            // セッション(OTPの登録に使う)を取得する。失敗してもメッセージは出さずに続ける
            loginToServer(userDTO, false);
            return ValidatedLogin(this, e) ? WindowsLoginAction.AUTH : WindowsLoginAction.WINDOWS_LOGIN;
        }

        private void showWebLogin()
        {
            ucWindowsLogin.Visible = false;
            pnlWebLogin.Visible = true;
            txtCompanyCode.Focus();
        }

        private void btnWebLogin_Click(object sender, EventArgs e)
        {
            try
            {
                var userDTO = new UserDTO { CompanyCode = txtCompanyCode.Text.Trim(), UserCode = txtUserCode.Text.Trim(), Password = txtPassword.Text };
                bool validated = false;
                GuiUtil.WithWaitIndicator(this, (parent) =>
                {
                    try
                    {
                        if (!loginToServer(userDTO, true))
                        {
                            return;
                        }
                        // ユーザー情報を保存(サービスと資格情報プロバイダが読む)
                        CommonUtility.MakeXMLDataFileFromDTO(userDTO, Path.Combine(CommonUtility.GetUserDataFolder("usr"), "usr"));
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
        /// サーバにログインし、ユーザー情報とセッションIDを設定する
        /// </summary>
        private bool loginToServer(UserDTO userDTO, bool showMessage)
        {
            var network = new NetworkController(Settings.SettingDTO);
            Dictionary<string, string> response = network.Login(userDTO, Application.ProductVersion);
            if (showMessage && !network.CheckConnectStatus(response, this))
            {
                return false;
            }
            if (!response.ContainsKey("res") || response["res"] != "1")
            {
                if (showMessage)
                {
                    CommonUtility.AlertError(this, Common.GetMessage("01039"));
                }
                return false;
            }
            userDTO.UserId = int.Parse(response["uid"]);
            userDTO.SyncToken = response["sync_token"];
            userDTO.IsSP = response.ContainsKey("is_sp") && response["is_sp"] == "1";
            Settings.UserDTO = userDTO;
            Settings.SessionId = response["sid"];
            return true;
        }
    }
}
