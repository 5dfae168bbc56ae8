/*
 * Downloads a file over HTTP with WebClient while a modal frmDialog shows progress and offers
 * cancel. Download creates the wait handle, clears the flags and hands FileTransfer with its
 * arguments to the dialog. FileTransfer starts an asynchronous download and blocks on fileEvent.
 * The wait is released by the completion handler, by OnCancel, or by the progress handler when the
 * dialog cancels. isEnd, isCancel and isError record how the transfer ended, and FileTransfer
 * returns isEnd. FileTransferSync and FileTransferSyncStr are blocking variants without the dialog
 * that log failures and return false; all methods share the one webClient field.
 */
using DeskTopTimerecorder.Log;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace AuthMgr
{
    class DownloaderHTTP
    {
        /// <summary>
        /// Set in Download; the progress handler checks it for null before touching it.
        /// </summary>
        private frmDialog dialog = null;
        private bool isEnd = false;
        private bool isCancel = false;
        private bool isError = false;
        /// <summary>
        /// Created only in Download, so FileTransfer needs Download to have run first, or its Reset
        /// call meets null.
        /// </summary>
        private ManualResetEvent fileEvent = null;
        /// <summary>
        /// The client of the running transfer; OnCancel and the finally blocks dispose it.
        /// </summary>
        private WebClient webClient = null;
        /// <summary>
        /// File removed by removeDownloadFile when the transfer is cancelled or fails.
        /// </summary>
        private string downloadFile;

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="fromFilePath">転送元</param>
        /// <param name="toFilePath">転送先</param>
        /// <returns>true:通信成功</returns>
        public bool Download(string host, IWebProxy webProxy ,string fromFilePath, string toFilePath)
        {
            // A fresh handle and cleared flags on every call keep one run's outcome from leaking
            // into the next.
            fileEvent = new ManualResetEvent(false);
            isEnd = false;
            isCancel = false;
            isError = false;

            // ＵＩスレッド以外でファイル転送する
            Func<string, IWebProxy, string, string, bool> downloadDelegate = FileTransfer;
            object[] downloadParam = new object[] { host, webProxy, fromFilePath, toFilePath };
            // The wait handle is disposed with the dialog, once the download has ended.
            using (fileEvent)
            using (dialog = new frmDialog(Common.GetMessage("06009")))
            {
                dialog.Func = Tuple.Create(downloadDelegate as Delegate, downloadParam);
                dialog.ProgBarStyle = ProgressBarStyle.Continuous;
                dialog.EnableLabel = true;
                dialog.EnableCancel = true;
                dialog.OnCancel = OnCancel;
                // Set before ShowDialog so the completion handler knows which partial file to
                // delete.
                downloadFile = toFilePath;
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// 転送を中止する
        /// </summary>
        private void OnCancel()
        {
            try
            {
                // Set first so the progress handler stops updating the dialog at once.
                isCancel = true;
                if (webClient != null)
                {
                    webClient.CancelAsync();
                    webClient.Dispose();
                    webClient = null;
                }
                if (fileEvent != null)
                {
                    // Releases the WaitOne in FileTransfer so it can finish and return isEnd,
                    // which is still false.
                    fileEvent.Set();
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="fromFilePath">転送元</param>
        /// <param name="toFilePath">転送先</param>
        /// <returns>true:通信成功</returns>
        public bool FileTransferSync(string host, IWebProxy webProxy, string fromFilePath, string toFilePath)
        {
            try
            {
                try
                {
                    Uri addres = new Uri(new Uri(host) , fromFilePath);
                    webClient = new WebClient();
                    webClient.Proxy = webProxy;
                    webClient.DownloadProgressChanged += webClient_OnTransferProgress;
                    webClient.DownloadFileCompleted += webClient_OnTransferEnd;
                    webClient.DownloadFile(addres, toFilePath);
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex);
                    return false;
                }
            }
            finally
            {
                if (webClient != null) webClient.Dispose();
            }
            return true;
        }

        public bool FileTransferSyncStr(string host, IWebProxy webProxy, string fromFilePath, ref string txt )
        {
            // Cleared first, so any failure leaves txt empty.
            txt = string.Empty;
            try
            {
                try
                {
                    Uri addres = new Uri(new Uri(host), fromFilePath);
                    webClient = new WebClient();
                    webClient.Proxy = webProxy;
                    txt = webClient.DownloadString(addres);
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex);
                    return false;
                }
            }
            finally
            {
                if (webClient != null) webClient.Dispose();
                webClient = null;
            }
            return true;
        }

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="host">ホスト</param>
        /// <param name="fromFilePath">転送元</param>
        /// <param name="toFilePath">転送先</param>
        /// <returns>true:成功</returns>
        public bool FileTransfer(string host, IWebProxy webProxy, string fromFilePath, string toFilePath)
        {
            // Clears any earlier signal so the wait below does not return at once.
            fileEvent.Reset();
            try
            {
                try
                {
                    Uri addres = new Uri(new Uri(host), fromFilePath);
                    webClient = new WebClient();
                    webClient.Proxy = webProxy;
                    webClient.DownloadProgressChanged += webClient_OnTransferProgress;
                    webClient.DownloadFileCompleted += webClient_OnTransferEnd;
                    // Returns immediately; the outcome arrives through webClient_OnTransferEnd.
                    webClient.DownloadFileAsync(addres, toFilePath);

                    // 転送処理が中断されるまで待つ
                    fileEvent.WaitOne();

                    //isEndでtrueと導出
                }
                catch (Exception ex)
                {
                    // Errors are only printed; the result then comes from isEnd, which stays false
                    // unless the completion handler set it.
                    Console.WriteLine(ex.Message);
                }
            }
            finally
            {
                if (webClient != null)
                {
                    // A download still running at this point, for example after a cancel woke the
                    // wait, is cancelled before the client is disposed.
                    if (webClient.IsBusy)
                    {
                        webClient.CancelAsync();
                    }

                    webClient.Dispose();
                    webClient = null;
                }
            }
            // True only when the completion handler saw neither cancellation nor an error.
            return isEnd;
        }

        /// <summary>
        /// ファイル読み込み中イベント ファイル転送
        /// </summary>
        private void webClient_OnTransferProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // The dialog is updated only while the transfer is still running.
                if (dialog != null && !isEnd && !isCancel && !isError)
                {
                    dialog.setMaximumValue((int)e.TotalBytesToReceive);
                    dialog.setProgressValue((int)e.BytesReceived);
                }
            }
            catch (OperationCanceledException ex)
            {
                // 処理中止
                Console.WriteLine(ex.Message);
                // An OperationCanceledException from the dialog calls is handled as a cancel, and
                // the waiting transfer is woken.
                isCancel = true;
                if ( fileEvent != null)
                {
                    fileEvent.Set();
                }
            }
        }

        /// <summary>
        /// 転送終了イベント
        /// </summary>
        private void webClient_OnTransferEnd(object sender, AsyncCompletedEventArgs e)
        {

            // On a cancel the wait has already been released by OnCancel or is already past in
            // FileTransfer, so this branch only removes the partial file.
            if ( e.Cancelled )
            {
                removeDownloadFile();
            } 
            else if ( e.Error != null)
            {
                // isError is set before the signal, so FileTransfer wakes with isEnd still false.
                isError = true;
                if (fileEvent != null)
                {
                    fileEvent.Set();
                }
                removeDownloadFile();
            }
            else
            {
                // isEnd is set before the signal, so FileTransfer reads true once it wakes.
                isEnd = true;
                if (fileEvent != null)
                {
                    fileEvent.Set();
                }
            }
        }

        /// <summary>
        /// 中止時はダウンロードしたファイルを削除する
        /// </summary>
        private void removeDownloadFile()
        {
            try
            {
                // A failed delete is logged and not rethrown, so cleanup never ends the transfer
                // with an exception.
                if (System.IO.File.Exists(downloadFile))
                {
                    System.IO.File.Delete(downloadFile);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
            }
        }
    }
}
