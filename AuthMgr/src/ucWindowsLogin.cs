/*
 * User control that confirms the password of the Windows user who is signed in. On load it shows
 * the account picture, domain and user name. The button checks the password with LogonUser and
 * stores it encrypted in the user data folder. It then writes the SID list behind a wait indicator
 * and asks the ValidatedWindowsLogin subscriber which step follows, raising
 * ActivePanelDelegateEvent or WebLoginDelegateEvent to match. A wrong password only shows the red
 * guide text, which typing clears. setText replaces the designer's fixed texts with localized
 * ones.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Log;
using System.Runtime.InteropServices;
using System.Drawing;

namespace AuthMgr
{
    public partial class ucWindowsLogin : UserControl
    {
        /// <summary>
        /// The handler's return value picks the next step; all three events are raised without a
        /// null check, so subscribers must be attached before the button is used.
        /// </summary>
        public event ValidatedWindowsLogin ValidatedWindowsLogin;
        public event ActivePanelDelegate ActivePanelDelegateEvent;
        public event WebLoginDelegate WebLoginDelegateEvent;

        public ucWindowsLogin()
        {
            InitializeComponent();
        }

        public void setText()
        {
            btnLogin.Text = Common.GetMessage("01031");
            lblPcName.Text = Common.GetMessage("01032");
            lblAccount.Text = Common.GetMessage("01033");
            txtPassword.WatermarkText = Common.GetMessage("01034");
        }

        private void ucWindowsLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // No user name is given, so the tile of the current user is loaded.
                pbUserTile.Image = Common.GetUserTile();
                lblDomainName.Text = Environment.UserDomainName;
                lblUserName.Text = Environment.UserName;

                setGuide("");
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // With this default, if the handler throws or returns it, neither follow-up event is
            // raised.
            WindowsLoginAction ret = WindowsLoginAction.WINDOWS_LOGIN;
            try
            {
                setGuide("");
                if (logonUser(lblUserName.Text, lblDomainName.Text, txtPassword.Text))
                {
                    // The password is stored only after LogonUser accepted it, and before the SID
                    // list and the handler run.
                    registUserDataToClient(txtPassword.Text);
                    GuiUtil.WithWaitIndicator(this.Parent, (parent) =>
                    {
                        try
                        {
                            //認証後に勤務表システムのSIDリストを書き出し
                            if (!SidUtil.WriteUserSidList())
                            {
                                String message = Common.GetMessage("01007");
                                ErrorLogger.WriteErrorLog("Failed to save SID list.");
                                CommonUtility.Alert(this, message);
                            }
                            ret = this.ValidatedWindowsLogin(this, e);
                        }
                        catch (Exception ex)
                        {
                            ExUtil.ExecuteExProc(ex, this);
                        }
                    });
                    if (ret == WindowsLoginAction.AUTH)
                    {
                        this.ActivePanelDelegateEvent();
                    }
                    else if (ret == WindowsLoginAction.WEB_LOGIN)
                    {
                        this.WebLoginDelegateEvent();
                    }
                    // Cleared only on success; a rejected password stays in the box.
                    txtPassword.Text = String.Empty;
                }
                else
                {
                    setGuide(Common.GetMessage("01003"));
                }
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setGuide("");
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        private void setGuide(String text = "")
        {
            lblGuide.Text = text;
        }

        private String getUserFile()
        {
            return Path.Combine(CommonUtility.GetUserDataFolder("winusr"), "pw");
        }

        private void registUserDataToClient(String password)
        {
            CommonUtility.EncryptStringToFile(password, getUserFile());
        }

        private bool logonUser(String userName, String domainName, string password)
        {
            IntPtr phToken = IntPtr.Zero;
            try
            {
                // See http://msdn.microsoft.com/library/default.asp?url=/library/en-us/secauthn/security/logonuser.asp
                bool isLogon = LogonUser(userName, domainName, password, /* LOGON32_LOGON_INTERACTIVE*/2, 0, out phToken);

                if (!isLogon)
                {
                    // Log the error.
                    int ret = Marshal.GetLastWin32Error();
                    ErrorLogger.WriteErrorLog(ret, "LogonUser");
                }
                return isLogon;
            }
            finally
            {
                // The token serves only to prove the password, so it is closed in every path.
                if (phToken != IntPtr.Zero) CloseHandle(phToken);
            }
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(
        String lpszUsername, String lpszDomain, String lpszPassword,
        int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
