/*
 * Shows the license text and returns to the login screen on request. setText fills the title, the
 * license body and the back button from the message catalogs, putting a blank line between the two
 * license messages. Pressing Back raises BackTitleLicenseInformation, and any exception is handed
 * to ExUtil.ExecuteExProc.
 */
using System;
using System.Windows.Forms;

namespace AuthMgr.uc
{
    /// <summary>
    /// ライセンス情報画面
    /// </summary>
    public partial class ucLicenseInformation : UserControl
    {
        /// <summary>
        /// ログイン画面へ戻る
        /// </summary>
        public event BackTitleLicenseInformation BackTitleLicenseInformation;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucLicenseInformation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラベルテキスト設定
        /// </summary>
        public void setText()
        {
            lblTitle.Text = Common.GetMessage("08001");
            txtLicense.Text = Common.GetMessageLicense("001") + Environment.NewLine + Environment.NewLine + Common.GetMessageLicense("002");
            btnBack.Text = Common.GetMessage("01015");
        }

        /// <summary>
        /// 戻るボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Raised without a null check, so the owner must subscribe before the button can
                // be pressed.
                BackTitleLicenseInformation(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }
    }
}
