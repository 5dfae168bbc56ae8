/*
 * Wraps Win32 session calls: it returns the console session ID and turns a session's user token
 * into a WindowsIdentity, closing the raw handle itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace getSessionToken
{
    /// <summary>
    /// セッションのユーザー情報を WTS から取得する
    /// </summary>
    public static class TokenInformationAccesser
    {
        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSQueryUserToken(uint sessionId, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// コンソールセッションのID。無い場合は -1
        /// </summary>
        public static int GetActiveConsoleSessionId()
        {
            // The unchecked cast turns the API's all-ones "no session" value into -1 instead of
            // throwing.
            return unchecked((int)WTSGetActiveConsoleSessionId());
        }

        /// <summary>
        /// セッションのユーザー。取得できない場合は null で、error に Win32 エラーコードを返す
        /// </summary>
        public static WindowsIdentity GetUserIdentityBySessionID(int sessionID, out int error)
        {
            error = 0;
            if (!WTSQueryUserToken((uint)sessionID, out IntPtr token))
            {
                // Read right after the failed call, with SetLastError set on the import, so the
                // code belongs to WTSQueryUserToken.
                error = Marshal.GetLastWin32Error();
                return null;
            }
            try
            {
                return new WindowsIdentity(token);
            }
            finally
            {
                // WindowsIdentity keeps its own duplicate of the token, so the original handle is
                // closed whether or not construction succeeds.
                CloseHandle(token);
            }
        }
    }
}
