using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuthLib;
using AuthMgr;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Utility;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AuthMgr's main window as Program starts it (under Xvfb), driven through its panels, with
    /// CommonUtility's alert hooks answering and recording.
    /// </summary>
    [Collection("stand-ins")]
    public class AuthMgrTests : IDisposable
    {
        private readonly StandIns _standIns;
        private readonly frmMain _form;
        private readonly List<string> _alerts = new List<string>();
        private DialogResult _confirmAnswer = DialogResult.Yes;

        public AuthMgrTests(StandIns standIns)
        {
            _standIns = standIns;
            _standIns.Backup(UserFile());
            _standIns.Backup(ProxyFile);
            _standIns.Backup(Path.Combine(CommonUtility.GetCommonDataFolder("string"), "i18n"));
            RemoveUserFiles();
            CommonUtility.AlertHandler = (parent, message, caption) => _alerts.Add(message);
            CommonUtility.AlertErrorHandler = (parent, message, caption) => _alerts.Add(message);
            CommonUtility.ConfirmHandler = (parent, message, caption) => { _alerts.Add(message); return _confirmAnswer; };
            Assert.True(Settings.InitSettings());
            _form = new frmMain();
            _form.Show();
            Application.DoEvents();
        }

        private static string ProxyFile => Path.Combine(CommonUtility.GetCommonDataFolder("config"), "config_user2");

        /// <summary>The user's files and the downloaded catalog of an earlier test go; so does the closing warning.</summary>
        private void RemoveUserFiles()
        {
            if (Directory.Exists(UserFile())) Directory.Delete(UserFile(), true);
            File.Delete(ProxyFile);
            File.Delete(Path.Combine(CommonUtility.GetCommonDataFolder("string"), "i18n"));
        }

        public void Dispose()
        {
            RemoveUserFiles();
            _form.Close();
            _form.Dispose();
            CommonUtility.ConfirmHandler = null;
            CommonUtility.AlertHandler = CommonUtility.AlertErrorHandler = null;
            Settings.InitSettings();
        }

        private T Find<T>(string name) where T : Control => (T)_form.Controls.Find(name, true).First();

        private void WindowsLogin(string password)
        {
            Find<Control>("ucWindowsLogin").Controls.Find("txtPassword", true).First().Text = password;
            Find<Button>("btnLogin").PerformClick();
            Application.DoEvents();
        }

        private void FirstLogin(string company, string user, string password)
        {
            WindowsLogin("windows-pass");
            Find<TextBox>("txtCompanyCode").Text = company;
            Find<TextBox>("txtUserCode").Text = user;
            Find<Control>("pnlWebLogin").Controls.Find("txtPassword", false).First().Text = password;
            Find<Button>("btnWebLogin").PerformClick();
            Application.DoEvents();
        }

        private string UserFile(params string[] path) => Path.Combine(new[] { CommonUtility.FOLDER_AUTH_DATA_PATH, _standIns.CurrentSid }.Concat(path).ToArray());

        [Fact]
        public void WindowsLoginOfAStoredUserSyncsAndShowsTheMenu()
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            WindowsLogin("windows-pass");

            Assert.True(Find<Control>("ucMenu").Visible);
            Assert.Equal("windows-pass", new AdaptedEncrypter().DecryptFileToString(UserFile("winusr", "pw")));
            Assert.Equal(0x01 | 0x04, ((IAuthSetter)new AuthSetter()).GetAuthConfigValueOne(UserFile("config", "config"), "pw,otp,pw+otp"));
            Assert.Contains("taro", Find<Label>("lblLoginInfo").Text);
            Assert.Equal("Password\r\nPassword + One-time password".Replace("\r\n", Environment.NewLine), Find<Label>("lblAuthConfigList").Text);
        }

        [Fact]
        public void WrongWindowsPasswordStaysOnTheLoginPanel()
        {
            WindowsLogin("not-the-password");

            Assert.False(Find<Control>("ucMenu").Visible);
            Assert.Equal(Common.GetMessage("01003"), Find<Label>("lblGuide").Text);
            Assert.False(File.Exists(UserFile("winusr", "pw")));
        }

        [Fact]
        public void FirstLoginWithTheServersUserWritesTheUsrFileAndCatalog()
        {
            FirstLogin("demo", "hanako", "hanako-pass");

            Assert.True(Find<Control>("ucMenu").Visible);
            var user = CommonUtility.sidToUserDTO(_standIns.CurrentSid);
            Assert.Equal(1002, user.UserId);
            Assert.Equal("sync-1002", user.SyncToken);
            Assert.True(I18n.IsMessageFileExists());
            Assert.Equal(_standIns.ServerUser("hanako", "OtpKey"), CommonUtility.GetOtpKeyFromClient());
        }

        [Fact]
        public void FirstLoginThatTheServerRefusesLeavesNoFiles()
        {
            FirstLogin("demo", "hanako", "wrong");

            Assert.False(Find<Control>("ucMenu").Visible);
            Assert.Contains(Common.GetMessage("01039"), _alerts);
            Assert.False(File.Exists(UserFile("usr", "usr")));
            Assert.False(File.Exists(UserFile("config", "config")));
        }
    }
}
