using System;

namespace AuthMgr
{
    public delegate bool ValidatedLogin(object sender, EventArgs e);
    public delegate void ShowSettings(object sender, EventArgs e);
    public delegate void ShowLicenseInformation(object sender, EventArgs e);
    public delegate WindowsLoginAction ValidatedWindowsLogin(object sender, EventArgs e);
    public delegate void ActivePanelDelegate();
    public delegate void WebLoginDelegate();

    /// <summary>
    /// Windowsログイン後の遷移先
    /// </summary>
    public enum WindowsLoginAction
    {
        WINDOWS_LOGIN,
        AUTH,
        WEB_LOGIN,
    }
}

namespace AuthMgr.uc
{
    public delegate void RegisterOtpClick(object sender, EventArgs e);
    public delegate void BackTitle(object sender, EventArgs e);
    public delegate void BackTitleLicenseInformation(object sender, EventArgs e);
}
