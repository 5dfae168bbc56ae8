/*
 * Logs an exception through ErrorLogger and, unless isShowMsg is false, shows its message in an
 * error alert owned by parent.
 */
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Log;
using System;
using System.Windows.Forms;

namespace AuthMgr
{
    class ExUtil
    {
        public static void ExecuteExProc(Exception ex, IWin32Window parent ,bool isShowMsg = true)
        {
            ErrorLogger.WriteErrorLog(ex);
            if (isShowMsg) CommonUtility.AlertError(parent, ex.Message);
        }
    }
}
