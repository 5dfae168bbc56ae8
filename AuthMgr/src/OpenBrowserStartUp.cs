/*
 * Opens a web site in the browser while ignoring repeated requests. The first StartUp sets
 * nowOpenLink, starts a Windows Forms timer and opens the browser. Later calls do nothing until
 * the timer's first tick clears the flag and disposes the timer. For example, clicks at 0 s and 1
 * s open the site once, and a click at 4 s opens it again.
 */
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Entity;
using System;
using System.Windows.Forms;

namespace AuthMgr
{
    public class OpenBrowserStartUp
    {
        bool nowOpenLink = false;

        /// <summary>
        /// 起動タイマ
        /// </summary>
        private Timer linkControlTimer = null;

        /// <summary>
        /// WEBサイトの起動処理
        /// </summary>
        /// <param name="webSiteAddress">WEBサイトのURL</param>
        public void StartUp(string webSiteAddress)
        {
            if (!nowOpenLink)
            {
                nowOpenLink = true;
                RunLinkControlTimer();
                ExternalApplicationUtility.OpenBrowser(webSiteAddress);
            }
        }

        private void RunLinkControlTimer()
        {
            linkControlTimer = new Timer();
            linkControlTimer.Enabled = true;
            // Milliseconds, so 3000 gives the 3-second lockout.
            linkControlTimer.Interval = 3000;
            linkControlTimer.Tick += new EventHandler(linkControlTimer_Tick);
        }

        private void linkControlTimer_Tick(object sender, EventArgs e)
        {
            nowOpenLink = false;
            DisposeLinkControlTimer();
        }

        private void DisposeLinkControlTimer()
        {
            linkControlTimer.Stop();
            linkControlTimer.Dispose();
            linkControlTimer = null;
        }
    }
}
