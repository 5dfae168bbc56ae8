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
    public class ucSettingsProxy : UserControl
    {
        public event BackTitle BackTitle;

        private readonly Label lblTitle = new Label();
        private readonly RadioButton rbDirect = new RadioButton { Name = "rbDirect" };
        private readonly RadioButton rbDefault = new RadioButton { Name = "rbDefault" };
        private readonly RadioButton rbCustom = new RadioButton { Name = "rbCustom" };
        private readonly Label lblHost = new Label();
        private readonly TextBox txtHost = new TextBox { Name = "txtHost" };
        private readonly Label lblPort = new Label();
        private readonly NumericUpDown numPort = new NumericUpDown { Name = "numPort", Maximum = 65535 };
        private readonly CheckBox chkNeedLogin = new CheckBox { Name = "chkNeedLogin" };
        private readonly Label lblAccount = new Label();
        private readonly TextBox txtAccount = new TextBox { Name = "txtAccount" };
        private readonly Label lblPassword = new Label();
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true };
        private readonly Button btnSave = new Button { Name = "btnSave" };
        private readonly Button btnBack = new Button { Name = "btnBack" };
        private UpdateSetting update = new UpdateSetting();

        public ucSettingsProxy()
        {
            lblTitle.SetBounds(40, 24, 700, 28);
            rbDirect.SetBounds(60, 64, 600, 24);
            rbDefault.SetBounds(60, 92, 600, 24);
            rbCustom.SetBounds(60, 120, 600, 24);
            lblHost.SetBounds(90, 156, 140, 24);
            txtHost.SetBounds(240, 152, 300, 24);
            lblPort.SetBounds(90, 188, 140, 24);
            numPort.SetBounds(240, 184, 100, 24);
            chkNeedLogin.SetBounds(90, 220, 500, 24);
            lblAccount.SetBounds(120, 252, 110, 24);
            txtAccount.SetBounds(240, 248, 300, 24);
            lblPassword.SetBounds(120, 284, 110, 24);
            txtPassword.SetBounds(240, 280, 300, 24);
            btnSave.SetBounds(240, 330, 140, 36);
            btnBack.SetBounds(400, 330, 140, 36);
            rbCustom.CheckedChanged += (s, e) => enableControls();
            chkNeedLogin.CheckedChanged += (s, e) => enableControls();
            btnSave.Click += btnSave_Click;
            btnBack.Click += (s, e) => BackTitle(this, e);
            Controls.AddRange(new Control[] { lblTitle, rbDirect, rbDefault, rbCustom, lblHost, txtHost, lblPort, numPort, chkNeedLogin, lblAccount, txtAccount, lblPassword, txtPassword, btnSave, btnBack });
        }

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
        public void assignValues(SettingDTO settingDTO)
        {
            var proxy = settingDTO.Proxy ?? new ProxySetting();
            update = settingDTO.Update ?? new UpdateSetting();
            rbDirect.Checked = proxy.Method == ProxySetting.ProxyMethod.Direct;
            rbDefault.Checked = proxy.Method == ProxySetting.ProxyMethod.Default;
            rbCustom.Checked = proxy.Method == ProxySetting.ProxyMethod.Custom;
            txtHost.Text = proxy.Host;
            numPort.Value = Math.Min(Math.Max(proxy.Port, 0), 65535);
            chkNeedLogin.Checked = proxy.NeedLogin;
            txtAccount.Text = proxy.Account;
            txtPassword.Text = proxy.Password;
            enableControls();
        }

        private void enableControls()
        {
            txtHost.Enabled = numPort.Enabled = chkNeedLogin.Enabled = rbCustom.Checked;
            txtAccount.Enabled = txtPassword.Enabled = rbCustom.Checked && chkNeedLogin.Checked;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                var config = new UserConfig();
                config.Proxy.Method = rbCustom.Checked ? ProxySetting.ProxyMethod.Custom : rbDefault.Checked ? ProxySetting.ProxyMethod.Default : ProxySetting.ProxyMethod.Direct;
                config.Proxy.Host = txtHost.Text.Trim();
                config.Proxy.Port = (int)numPort.Value;
                config.Proxy.NeedLogin = chkNeedLogin.Checked;
                config.Proxy.Account = txtAccount.Text;
                config.Proxy.Password = txtPassword.Text;
                config.Update.CopyFrom(update);
                CommonUtility.MakeXMLDataFileFromDTO(config, Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_user2"));
                Settings.SettingDTO.Proxy = config.Proxy;
                CommonUtility.Alert(this, Common.GetMessage("07011"));
                BackTitle(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }
    }
}
