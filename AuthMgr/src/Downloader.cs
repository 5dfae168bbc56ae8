using Tamir.SharpSsh;
using System;

namespace AuthMgr
{
    /// <summary>
    /// Downloads over SFTP through SharpSSH. The dialog is static and shared, so only one download
    /// should run at a time.
    /// </summary>
    class Downloader
    {
        /// <summary>
        /// プログレスダイアログ
        /// </summary>
        static frmDialog dialog = null;

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="userName">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <param name="fromFilePath">転送元</param>
        /// <param name="toFilePath">転送先</param>
        /// <returns>true:通信成功</returns>
        public static bool Download(string host, string userName, string password, string fromFilePath, string toFilePath)
        {
            // ＵＩスレッド以外でファイル転送する
            Func<string, string, string, string, string, bool> downloadDelegate = FileTransfer;
            object[] downloadParam = new object[] { host, userName, password, fromFilePath, toFilePath };

            // The dialog is assigned before ShowDialog so transfer events raised on the worker can
            // find it, and disposed once it has closed.
            using (dialog = new frmDialog(Common.GetMessage("06009")))
            {
                dialog.Func = Tuple.Create(downloadDelegate as Delegate, downloadParam);
                dialog.ProgBarStyle = System.Windows.Forms.ProgressBarStyle.Continuous;
                dialog.EnableLabel = true;
                dialog.EnableCancel = true;
                // Returns true only when the dialog closes with OK.
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="userName">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <param name="fromFilePath">転送元</param>
        /// <param name="toFilePath">転送先</param>
        /// <returns>true:成功</returns>
        public static bool FileTransfer(string host, string userName, string password, string fromFilePath, string toFilePath)
        {
            Sftp sshCp = null;
            try
            {
                sshCp = new Sftp(host, userName, password);
                sshCp.OnTransferStart += sshCp_OnTransferStart;
                sshCp.OnTransferProgress += sshCp_OnTransferProgress;
                sshCp.OnTransferEnd += sshCp_OnTransferEnd;
                // The handlers are attached before Connect and Get so the first transfer events
                // reach the dialog.
                sshCp.Connect();
                sshCp.Get(fromFilePath, toFilePath);
            }
            catch (OperationCanceledException ex)
            {
                // 処理中止
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Only OperationCanceledException is caught. Other exceptions reach the caller
                // after Close has run.
                if (sshCp != null) sshCp.Close();
            }
            return true;
        }

        /// <summary>
        /// 転送開始イベント
        /// </summary>
        static void sshCp_OnTransferStart(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            if (dialog != null)
            {
                // The maximum is set once at start. Later progress values are absolute byte
                // counts, not deltas.
                dialog.setMaximumValue(totalBytes);
            }
        }

        /// <summary>
        /// ファイル読み込み中イベント ファイル転送
        /// </summary>
        static void sshCp_OnTransferProgress(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            if (dialog != null)
            {
                dialog.setProgressValue(transferredBytes);
            }
        }

        /// <summary>
        /// 転送終了イベント
        /// </summary>
        static void sshCp_OnTransferEnd(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
        }

    }
}
