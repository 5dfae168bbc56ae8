/*
 * Starts the WinForms login app: it sets visual styles and the HTTPS security protocol before any
 * request is made, and if settings fail to load it shows an error and exits without opening
 * frmMain.
 */
using AuthLib;
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Utility;
using System;
using System.Net;
using System.Windows.Forms;

namespace AuthMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ServicePointManager.SecurityProtocol = NetworkController.SecurityProtocolType;
            if (!Settings.InitSettings())
            {
                CommonUtility.AlertError(null, "Failed to load configuration files.", "AuthMgr");
                return;
            }
            Application.Run(new frmMain());
        }
    }
}
