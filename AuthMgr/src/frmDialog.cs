using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 進捗ダイアログ。表示されると Func を UI スレッド以外で実行し、true が返れば OK で閉じる。
    /// 中止ボタンは OnCancel を呼ぶ。
    /// </summary>
    public partial class frmDialog : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        public frmDialog(string message)
        {
            InitializeComponent();
            this.Text = DeskTopTimerecorder.Entity.I18n.GetFullProductName();
            this.lblMessage.Text = message;
            this.btnCancel.Text = Common.GetMessage("06010");
        }

        /// <summary>
        /// 実行する処理と引数
        /// </summary>
        public Tuple<Delegate, object[]> Func { get; set; }

        /// <summary>
        /// 進捗バーの表示スタイル
        /// </summary>
        public ProgressBarStyle ProgBarStyle
        {
            get { return progressBar.Style; }
            set { progressBar.Style = value; }
        }

        /// <summary>
        /// メッセージを表示するか
        /// </summary>
        public bool EnableLabel
        {
            get { return lblMessage.Visible; }
            set { lblMessage.Visible = value; }
        }

        /// <summary>
        /// 中止ボタンを使えるか
        /// </summary>
        public bool EnableCancel
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        /// <summary>
        /// 中止ボタン押下時の処理
        /// </summary>
        public Action OnCancel { get; set; }

        /// <summary>
        /// 進捗の最大値を設定する(UI スレッド以外から呼べる)
        /// </summary>
        /// <param name="value">最大値</param>
        public void setMaximumValue(int value)
        {
            Invoke((Action)(() => progressBar.Maximum = Math.Max(value, 0)));
        }

        /// <summary>
        /// 進捗の値を設定する(UI スレッド以外から呼べる)
        /// </summary>
        /// <param name="value">進捗の値</param>
        public void setProgressValue(int value)
        {
            Invoke((Action)(() => progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum)));
        }

        /// <summary>
        /// Shown イベントです: 処理を開始し、終われば結果で閉じる
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmDialog_Shown(object sender, EventArgs e)
        {
            try
            {
                Task.Factory.StartNew(() => (bool)Func.Item1.DynamicInvoke(Func.Item2), TaskCreationOptions.LongRunning)
                    .ContinueWith(task => BeginInvoke((Action)(() =>
                    {
                        DialogResult = !task.IsFaulted && task.Result ? DialogResult.OK : DialogResult.Cancel;
                    })));
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }

        /// <summary>
        /// 中止ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                OnCancel?.Invoke();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }
    }
}
