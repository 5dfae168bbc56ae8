/*
 * Opens a URL by handing it straight to Process.Start; any exception from that call reaches the
 * caller.
 */
using System.Diagnostics;

namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// 外部アプリケーションの起動
    /// </summary>
    public static class ExternalApplicationUtility
    {
        /// <summary>
        /// 既定のブラウザでURLを開く
        /// </summary>
        public static void OpenBrowser(string url)
        {
            Process.Start(url);
        }
    }
}
