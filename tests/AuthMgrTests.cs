/*
 * Drives the main window, frmMain, through its panels the way a user would: it finds controls by
 * name, fills them and clicks them, then checks the files, server records and alert messages that
 * result. Each test builds a new window. Before that, the constructor hands the user's auth
 * folder, the proxy config and the downloaded catalog to the shared StandIns fixture's Backup,
 * deletes them, and points CommonUtility's alert and confirm hooks at _alerts. Dispose deletes the
 * files again, closes the window, clears the hooks and reloads Settings. Server-side users are
 * written and read through StandIns. Application.DoEvents follows each action so the form handles
 * its queued messages before the asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuthLib;
using AuthMgr;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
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
        /// <summary>
        /// Every confirmation is recorded in _alerts and answered with this value.
        /// </summary>
        private DialogResult _confirmAnswer = DialogResult.Yes;

        public AuthMgrTests(StandIns standIns)
        {
            _standIns = standIns;
            // These three paths are handed to Backup before RemoveUserFiles deletes them.
            _standIns.Backup(UserFile());
            _standIns.Backup(ProxyFile);
            _standIns.Backup(Path.Combine(CommonUtility.GetCommonDataFolder("string"), "i18n"));
            RemoveUserFiles();
            CommonUtility.AlertHandler = (parent, message, caption) => _alerts.Add(message);
            CommonUtility.AlertErrorHandler = (parent, message, caption) => _alerts.Add(message);
            CommonUtility.ConfirmHandler = (parent, message, caption) => { _alerts.Add(message); return _confirmAnswer; };
            // InitSettings reports success as a bool, and a false result stops the test before the
            // window is built.
            Assert.True(Settings.InitSettings());
            _form = new frmMain();
            _form.Show();
            // Lets the messages queued by Show run, so the first panel is in place before the test
            // acts.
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
            // The user files are deleted while the form is still open, and Settings is reloaded
            // only at the end, once those files are gone.
            RemoveUserFiles();
            _form.Close();
            _form.Dispose();
            // The hooks are set to null so that no later code adds messages to this instance's
            // list.
            CommonUtility.ConfirmHandler = null;
            CommonUtility.AlertHandler = CommonUtility.AlertErrorHandler = null;
            Settings.InitSettings();
        }

        /// <summary>
        /// Searches the whole control tree and takes the first match. A missing name throws from
        /// First, and a control of another type throws on the cast.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)_form.Controls.Find(name, true).First();

        private void WindowsLogin(string password)
        {
            // The Windows login panel and the web login panel each hold a txtPassword, so each
            // lookup is made inside its own panel.
            Find<Control>("ucWindowsLogin").Controls.Find("txtPassword", true).First().Text = password;
            Find<Button>("btnLogin").PerformClick();
            Application.DoEvents();
        }

        private void FirstLogin(string company, string user, string password)
        {
            // A first login still passes the Windows password step before the web login fields are
            // filled in.
            WindowsLogin("windows-pass");
            Find<TextBox>("txtCompanyCode").Text = company;
            Find<TextBox>("txtUserCode").Text = user;
            // The false argument limits the search to pnlWebLogin's direct children, so the
            // Windows panel's txtPassword is not the one found.
            Find<Control>("pnlWebLogin").Controls.Find("txtPassword", false).First().Text = password;
            Find<Button>("btnWebLogin").PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Builds paths under FOLDER_AUTH_DATA_PATH in the folder named by the current SID; for
        /// example, UserFile("winusr", "pw") is FOLDER_AUTH_DATA_PATH/SID/winusr/pw.
        /// </summary>
        private string UserFile(params string[] path) => Path.Combine(new[] { CommonUtility.FOLDER_AUTH_DATA_PATH, _standIns.CurrentSid }.Concat(path).ToArray());

        [Fact]
        public void WindowsLoginOfAStoredUserSyncsAndShowsTheMenu()
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            WindowsLogin("windows-pass");

            Assert.True(Find<Control>("ucMenu").Visible);
            Assert.Equal("windows-pass", new AdaptedEncrypter().DecryptFileToString(UserFile("winusr", "pw")));
            // Bits follow the keys string: pw is 0x01, otp is 0x02 and pw+otp is 0x04. So 0x05
            // means pw and pw+otp are on, the same two lines that lblAuthConfigList must show.
            Assert.Equal(0x01 | 0x04, ((IAuthSetter)new AuthSetter()).GetAuthConfigValueOne(UserFile("config", "config"), "pw,otp,pw+otp"));
            Assert.Contains("taro", Find<Label>("lblLoginInfo").Text);
            // The expected text uses the platform's newline, so the comparison also holds off
            // Windows.
            Assert.Equal("Password\r\nPassword + One-time password".Replace("\r\n", Environment.NewLine), Find<Label>("lblAuthConfigList").Text);
        }

        [Fact]
        public void ALoginWhoseSyncFailsLetsTheLockGoForTheNextAttempt()
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "old-pass", "old-token");
            WindowsLogin("windows-pass");
            Assert.False(Find<Control>("ucMenu").Visible);

            // After the usr file is rewritten with good values, a second login must reach the
            // menu. That requires the failed attempt to have released its lock.
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            WindowsLogin("windows-pass");
            Assert.True(Find<Control>("ucMenu").Visible);
        }

        [Fact]
        public void WrongWindowsPasswordStaysOnTheLoginPanel()
        {
            WindowsLogin("not-the-password");

            Assert.False(Find<Control>("ucMenu").Visible);
            Assert.Equal(Common.GetMessage("01003"), Find<Label>("lblGuide").Text);
            // A wrong Windows password must not leave a stored password file behind.
            Assert.False(File.Exists(UserFile("winusr", "pw")));
        }

        [Fact]
        public void FirstLoginWithTheServersUserWritesTheUsrFileAndCatalog()
        {
            FirstLogin("demo", "hanako", "hanako-pass");

            Assert.True(Find<Control>("ucMenu").Visible);
            // The usr file written by the first login is read back by SID, with the server's user
            // id and sync token.
            var user = CommonUtility.sidToUserDTO(_standIns.CurrentSid);
            Assert.Equal(1002, user.UserId);
            Assert.Equal("sync-1002", user.SyncToken);
            Assert.True(I18n.IsMessageFileExists());
            // The OTP key saved on the client must be the one the server holds for this user.
            Assert.Equal(_standIns.ServerUser("hanako", "OtpKey"), CommonUtility.GetOtpKeyFromClient());
        }

        [Fact]
        public void FirstLoginThatTheServerRefusesLeavesNoFiles()
        {
            FirstLogin("demo", "hanako", "wrong");

            Assert.False(Find<Control>("ucMenu").Visible);
            // The refusal shows up as the 01039 message among the recorded alerts.
            Assert.Contains(Common.GetMessage("01039"), _alerts);
            Assert.False(File.Exists(UserFile("usr", "usr")));
            Assert.False(File.Exists(UserFile("config", "config")));
        }

        private void Click(string name)
        {
            var control = Find<Control>(name);
            // Control has no public way to raise Click, so OnClick is invoked by reflection. This
            // works for any control, not only buttons.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Reads ucOtp's non-public SecretKey, the key that the generated QR code carries.
        /// </summary>
        private string Secret => (string)typeof(ucOtp).GetProperty("SecretKey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<ucOtp>("ucOtp"));

        private void EnterOtp(string code)
        {
            Find<Control>("txtOtpCode").Text = code;
            Click("btnVerifyOtp");
        }

        [Fact]
        public void OtpKeyIsRegisteredWithAValidCodeAndDroppedForANewOne()
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            WindowsLogin("windows-pass");
            Click("btnOtp");
            Assert.True(Find<Control>("ucOtp").Visible);

            Click("btnGenerateOtp");
            Assert.NotNull(Find<PictureBox>("pbQrCode").Image);
            var secret = Secret;
            var code = OtpGenerator.GenerateTotp(secret);
            // Changes only the last digit of the valid code (0 becomes 1, any other digit becomes
            // 0; for example 123456 becomes 123450). The rejected code must leave the server's
            // OtpKey empty.
            EnterOtp(code.Substring(0, 5) + (code[5] == '0' ? "1" : "0"));
            Assert.Contains(Common.GetMessage("03004"), _alerts);
            Assert.Equal("", _standIns.ServerUser("taro", "OtpKey"));

            // The correct code registers the secret on the server and on the client.
            EnterOtp(OtpGenerator.GenerateTotp(secret));
            Assert.Contains(Common.GetMessage("03005"), _alerts);
            Assert.Equal(secret, _standIns.ServerUser("taro", "OtpKey"));
            Assert.Equal(secret, CommonUtility.GetOtpKeyFromClient());

            Click("btnBack");
            Assert.True(Find<Control>("ucMenu").Visible);
            Assert.True(Find<Control>("pbRegisteredOtp").Visible);

            // Generating a key again after registration drops the registered one: message 03007,
            // an empty server key, no local otp file and a new secret.
            Click("btnOtp");
            Click("btnGenerateOtp");
            Assert.Contains(Common.GetMessage("03007"), _alerts);
            Assert.Equal("", _standIns.ServerUser("taro", "OtpKey"));
            Assert.False(File.Exists(UserFile("otp", "otp")));
            Assert.NotEqual(secret, Secret);
        }

        [Fact]
        public void ClosingWarnsOnlyWithoutARequiredOtpKeyAndNoKeepsTheWindow()
        {
            _standIns.WriteUsr(_standIns.CurrentSid, "demo", "taro", 1001, "taro-pass", "sync-1001");
            WindowsLogin("windows-pass");
            var warned = false;
            // The closing warning is a modal dialog that blocks Close. This Windows Forms timer
            // still ticks inside the dialog's message loop, finds the dialog and answers No.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The list is copied first, because setting DialogResult closes the dialog and
                // changes OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList().Where(f => f != _form && f.Modal))
                {
                    warned = true;
                    open.DialogResult = DialogResult.No;
                }
            };
            timer.Start();
            _form.Close();
            Assert.True(warned);
            Assert.True(_form.Visible);
            // The window stays open, and so does its credential lock: a second CredentialLock for
            // the same SID cannot take it within one second.
            using (var other = new CredentialLock(_standIns.CurrentSid))
            {
                Assert.False(other.WaitOne(1000, false));
            }

            // with the OTP key stored, no warning comes and the window closes
            warned = false;
            // With an OTP key file in place, the second Close must complete without a dialog
            // appearing.
            new AdaptedEncrypter().EncryptStringToFile("JBSWY3DPEHPK3PXP", CommonUtility.GetOtpKeyFile());
            _form.Close();
            timer.Dispose();
            Assert.False(warned);
            Assert.False(_form.Visible);
        }

        [Fact]
        public void TotpListHoldsTheCodesFifteenSecondsEitherSideOfNowAndNotTheNextStepsOut()
        {
            // RFC 4226's HOTP test values for the secret "12345678901234567890"
            var secret = StringConverter.ToBase32String(System.Text.Encoding.ASCII.GetBytes("12345678901234567890"));
            Assert.Equal("755224", OtpGenerator.GenerateHotp(0, secret));
            Assert.Equal("287082", OtpGenerator.GenerateHotp(1, secret));

            var valid = OtpGenerator.GenerateTotpList(secret);
            // Uses the same counter as TOTP: Unix seconds at now plus the offset, divided by 30
            // with an integer cut. For example, 95 seconds past the epoch gives step 3.
            string CodeAt(int seconds) => OtpGenerator.GenerateHotp((ulong)(DateTime.UtcNow.AddSeconds(seconds) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds / 30, secret);
            Assert.Contains(CodeAt(-15), valid);
            Assert.Contains(CodeAt(15), valid);
            // Now+45 is always exactly one 30-second step after now+15, so these asserts show that
            // the list stops at the steps that now±15 seconds reach.
            Assert.DoesNotContain(CodeAt(-45), valid);
            Assert.DoesNotContain(CodeAt(45), valid);
        }

        [Fact]
        public void ProxySettingsAreSavedForTheNextRequest()
        {
            Find<LinkLabel>("lnkSettings").Links[0].Visited = false;
            // LinkLabel has no PerformClick, so OnLinkClicked is invoked by reflection with the
            // first link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<LinkLabel>("lnkSettings"), new object[] { new LinkLabelLinkClickedEventArgs(Find<LinkLabel>("lnkSettings").Links[0]) });
            Assert.True(Find<Control>("ucSettingsProxy").Visible);
            Find<RadioButton>("rbCustom").Checked = true;
            Find<TextBox>("txtHost").Text = "proxy.example";
            Find<NumericUpDown>("numPort").Value = 8080;
            Find<Button>("btnSave").PerformClick();

            // Saving returns the window to the login panel.
            Assert.True(Find<Control>("ucLogin").Visible);
            var saved = Settings.getConfig().Proxy;
            Assert.Equal(DeskTopTimerecorder.Entity.ProxySetting.ProxyMethod.Custom, saved.Method);
            Assert.Equal("proxy.example", saved.Host);
            Assert.Equal(8080, saved.Port);
            var changed = false;
            // Setting a property on the saved ProxySetting must raise its Changed event.
            saved.Changed += (sender, e) => changed = true;
            saved.Host = "other.example";
            Assert.True(changed);
        }

        [Fact]
        public void LicencePanelShowsTheCatalogsLicenceTexts()
        {
            I18n.MakeI18nMessageFile(new List<I18nDTO>
            {
                new I18nDTO { PropertieKey = "ClientApp.License.001", Content = "licence one" },
                new I18nDTO { PropertieKey = "ClientApp.License.002", Content = "licence two" },
            });
            var link = Find<LinkLabel>("lnkLicenseInformation");
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Assert.True(Find<Control>("ucLicenseInformation").Visible);
            // The licence texts appear in key order, separated by a blank line.
            Assert.Equal("licence one" + Environment.NewLine + Environment.NewLine + "licence two", Find<TextBox>("txtLicense").Text);
        }

        [Fact]
        public void ANewerTagDownloadsTheSetupFileAndAnEqualOneDoesNot()
        {
            var files = Path.Combine(Path.GetDirectoryName(_standIns.DataFile), "files", "update");
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, "setup.exe"), "setup of 9.0");
            var setup = Path.Combine(CommonUtility.FOLDER_KOTSL_AUTHMGR_DOWNLOAD, "setup.exe");
            _standIns.Backup(setup);
            // CheckUpdateClientApp is looked up by reflection on AuthMgr.Updater and invoked as a
            // static method with the window as its argument.
            var check = typeof(frmMain).Assembly.GetType("AuthMgr.Updater").GetMethod("CheckUpdateClientApp");

            File.WriteAllText(Path.Combine(files, "version.txt"), "9.0.0.0");
            Assert.False((bool)check.Invoke(null, new object[] { _form }));
            Assert.Equal("setup of 9.0", File.ReadAllText(setup));
            var url = "http://127.0.0.1:" + _standIns.Port + "/update/setup.exe";
            Assert.Equal("setup.exe", new DeskTopTimerecorder.Control.NetworkController(Settings.SettingDTO).DownloadFile(url, setup));

            File.Delete(setup);
            // A tag equal to the assembly's own version makes the check return true without
            // downloading anything.
            File.WriteAllText(Path.Combine(files, "version.txt"), typeof(frmMain).Assembly.GetName().Version.ToString());
            Assert.True((bool)check.Invoke(null, new object[] { _form }));
            Assert.False(File.Exists(setup));
            // The tag file is removed so that no other test finds one.
            File.Delete(Path.Combine(files, "version.txt"));
        }
    }
}
