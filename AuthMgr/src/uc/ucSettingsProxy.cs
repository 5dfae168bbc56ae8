/*
 * Edits the proxy used for network access and saves it to a user configuration file. The owner
 * calls setText, then assignValues with the current SettingDTO, which fills the controls and
 * remembers the update settings. enableControls keeps the host, port and login fields usable only
 * for a custom proxy. Save builds a UserConfig from the controls plus the remembered update
 * settings, writes it, replaces the in-memory proxy and raises BackTitle; Back raises BackTitle
 * without saving.
 */
using AuthLib;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;
using System;
using System.IO;
using System.Windows.Forms;

namespace AuthMgr.uc
{
    /// <summary>
    /// プロキシ設定画面。保存すると config_user2 (暗号化した UserConfig) に書き、以後の通信に使う。
    /// </summary>
    public partial class ucSettingsProxy : UserControl
    {
        /// <summary>
        /// ログイン画面へ戻る
        /// </summary>
        public event BackTitle BackTitle;

        /// <summary>
        /// 表示中の更新設定(プロキシと一緒に保存し直す)
        /// </summary>
        private UpdateSetting update = new UpdateSetting();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucSettingsProxy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラベルテキスト設定
        /// </summary>
        public void setText()
        {
            lblTitle.Text = Common.GetMessage("07001");
            rbDirect.Text = Common.GetMessage("07002");
            rbDefault.Text = Common.GetMessage("07003");
            rbCustom.Text = Common.GetMessage("07004");
            lblHost.Text = Common.GetMessage("07005");
            lblPort.Text = Common.GetMessage("07006");
            chkNeedLogin.Text = Common.GetMessage("07007");
            lblAccount.Text = Common.GetMessage("07008");
            lblPassword.Text = Common.GetMessage("07009");
            btnSave.Text = Common.GetMessage("07010");
            btnBack.Text = Common.GetMessage("01015");
        }

        /// <summary>
        /// 現在のプロキシ設定を表示する
        /// </summary>
        /// <param name="settingDTO">現在の設定</param>
        public void assignValues(SettingDTO settingDTO)
        {
            var proxy = settingDTO.Proxy ?? new ProxySetting();
            // Kept because btnSave_Click builds the saved file from a fresh UserConfig, and
            // copying this object in is how the update part is written back.
            update = settingDTO.Update ?? new UpdateSetting();
            // A method matching none of the three leaves every radio button unchecked, which Save
            // then stores as Direct.
            rbDirect.Checked = proxy.Method == ProxySetting.ProxyMethod.Direct;
            rbDefault.Checked = proxy.Method == ProxySetting.ProxyMethod.Default;
            rbCustom.Checked = proxy.Method == ProxySetting.ProxyMethod.Custom;
            txtHost.Text = proxy.Host;
            // NumericUpDown throws on values outside its 0 to 65535 range, so the stored port is
            // clamped first: -1 shows as 0, and 70000 shows as 65535.
            numPort.Value = Math.Min(Math.Max(proxy.Port, 0), 65535);
            chkNeedLogin.Checked = proxy.NeedLogin;
            txtAccount.Text = proxy.Account;
            txtPassword.Text = proxy.Password;
            // Called directly because CheckedChanged fires only when a value changes, so reloading
            // the same method would not refresh the enabled state.
            enableControls();
        }

        /// <summary>
        /// 指定のプロキシを使うときだけ入力欄を有効にする
        /// </summary>
        private void enableControls()
        {
            txtHost.Enabled = numPort.Enabled = chkNeedLogin.Enabled = rbCustom.Checked;
            // Account and password need both a custom proxy and the login box checked.
            txtAccount.Enabled = txtPassword.Enabled = rbCustom.Checked && chkNeedLogin.Checked;
        }

        /// <summary>
        /// 「指定のプロキシ」と「認証が必要」の切替
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Shared by rbCustom and chkNeedLogin; picking another method unchecks rbCustom
                // and also lands here.
                enableControls();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// 保存ボタン押下: 設定を保存してログイン画面へ戻る
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                var config = new UserConfig();
                // Custom wins over Default, and Direct is the fallback when neither is checked.
                config.Proxy.Method = rbCustom.Checked ? ProxySetting.ProxyMethod.Custom : rbDefault.Checked ? ProxySetting.ProxyMethod.Default : ProxySetting.ProxyMethod.Direct;
                // Fields disabled for Direct or Default are still saved as entered; only the host
                // is trimmed.
                config.Proxy.Host = txtHost.Text.Trim();
                config.Proxy.Port = (int)numPort.Value;
                config.Proxy.NeedLogin = chkNeedLogin.Checked;
                config.Proxy.Account = txtAccount.Text;
                config.Proxy.Password = txtPassword.Text;
                config.Update.CopyFrom(update);
                CommonUtility.MakeXMLDataFileFromDTO(config, Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_user2"));
                // The file is written before the in-memory proxy is replaced, so a failed write
                // leaves the session's proxy unchanged and the screen open.
                Settings.SettingDTO.Proxy = config.Proxy;
                CommonUtility.Alert(this, Common.GetMessage("07011"));
                BackTitle(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Leaves the file and Settings.SettingDTO untouched.
                BackTitle(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }
    }
}
