/*
 * Holds UI helpers: a wait indicator that covers the main window with a translucent CoverForm
 * while work runs off the UI thread, and a layout-suspending wrapper for swapping controls.
 * CoverForm keeps the newest cover in a static field so AdjustToMainForm can re-fit it to the main
 * window.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 画面操作の共通処理
    /// </summary>
    static class GuiUtil
    {
        /// <summary>
        /// 待機中のカバーをメイン画面に表示し、処理を UI スレッド以外で実行する。
        /// 処理からの通知(Alert など)は UI スレッドで表示される。
        /// </summary>
        public static void WithWaitIndicator(Control owner, Action<Form> work)
        {
            var form = owner.FindForm();
            using (var cover = new CoverForm(form))
            {
                cover.Show(form);
                var task = Task.Factory.StartNew(() => work(form), TaskCreationOptions.LongRunning);
                // The UI thread polls the task every 20 ms and pumps messages, so the work can
                // marshal calls back with Invoke without deadlocking and the window keeps
                // repainting.
                while (!task.Wait(20))
                {
                    Application.DoEvents();
                }
                // Rethrows a failure from the work as its own exception, not wrapped in
                // AggregateException; the using block still disposes the cover.
                task.GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// 画面の切り替えを、レイアウトを止めて一度に行う
        /// </summary>
        public static void ChangeControl(Control owner, Action change)
        {
            owner.SuspendLayout();
            try
            {
                change();
            }
            finally
            {
                owner.ResumeLayout(true);
            }
        }
    }

    /// <summary>
    /// 処理中にメイン画面を覆うカバー
    /// </summary>
    class CoverForm : Form
    {
        private static CoverForm current;
        private readonly Form mainForm;

        public CoverForm(Form mainForm)
        {
            this.mainForm = mainForm;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Opacity = 0.3;
            Cursor = Cursors.WaitCursor;
            current = this;
            Adjust();
        }

        /// <summary>
        /// 表示中のカバーをメイン画面に合わせる(カバーが無ければ何もしない)
        /// </summary>
        public static void AdjustToMainForm()
        {
            current?.Adjust();
        }

        private void Adjust()
        {
            if (mainForm != null && !IsDisposed)
            {
                Bounds = mainForm.RectangleToScreen(mainForm.ClientRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Clears the static only when it still points here, so disposing an older cover leaves
            // a newer one reachable.
            if (current == this)
            {
                current = null;
            }
            base.Dispose(disposing);
        }
    }
}
