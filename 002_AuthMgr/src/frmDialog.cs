using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 進捗ダイアログ。表示されると Func を UI スレッド以外で実行し、true が返れば OK で閉じる。
    /// 中止ボタンは OnCancel を呼ぶ。
    /// </summary>
    public class frmDialog : Form
    {
        private readonly Label lblMessage = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button btnCancel = new Button();

        public frmDialog(string message)
        {
            Text = DeskTopTimerecorder.Entity.I18n.GetFullProductName();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(400, 120);
            lblMessage.SetBounds(12, 12, 376, 24);
            lblMessage.Text = message;
            progressBar.SetBounds(12, 44, 376, 20);
            btnCancel.SetBounds(300, 80, 88, 28);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = Common.GetMessage("06010");
            btnCancel.Click += (s, e) => OnCancel?.Invoke();
            Controls.AddRange(new Control[] { lblMessage, progressBar, btnCancel });
        }

        /// <summary>実行する処理と引数</summary>
        public Tuple<Delegate, object[]> Func { get; set; }

        public ProgressBarStyle ProgBarStyle
        {
            get { return progressBar.Style; }
            set { progressBar.Style = value; }
        }

        public bool EnableLabel
        {
            get { return lblMessage.Visible; }
            set { lblMessage.Visible = value; }
        }

        public bool EnableCancel
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        public Action OnCancel { get; set; }

        public void setMaximumValue(int value)
        {
            Invoke((Action)(() => progressBar.Maximum = Math.Max(value, 0)));
        }

        public void setProgressValue(int value)
        {
            Invoke((Action)(() => progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum)));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Task.Factory.StartNew(() => (bool)Func.Item1.DynamicInvoke(Func.Item2), TaskCreationOptions.LongRunning)
                .ContinueWith(task => BeginInvoke((Action)(() =>
                {
                    DialogResult = !task.IsFaulted && task.Result ? DialogResult.OK : DialogResult.Cancel;
                })));
        }
    }
}
