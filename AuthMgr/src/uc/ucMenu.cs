/*
 * Menu screen that shows who is logged in, which authentication methods the server has registered,
 * and an OTP button only when OTP is among them. The owner calls setText and ShowLoginInfo, then
 * passes the same AuthSetter to ShowAuthConfigList and ShowDeviceControl. Both of those filter
 * AuthConfigList through AuthSetter.GetRegisteredConfigList, so the list and the button agree.
 * Clicking the button raises RegisterOtpClick.
 */
using AuthLib;
using System;
using System.Linq;
using System.Windows.Forms;

namespace AuthMgr.uc
{
    /// <summary>
    /// メニュー画面: ログイン中のユーザー、有効な認証方式、OTP登録ボタン(登録済みの印付き)
    /// </summary>
    public partial class ucMenu : UserControl
    {
        /// <summary>
        /// OTP登録ボタン押下
        /// </summary>
        public event RegisterOtpClick RegisterOtpClick;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラベルテキスト設定
        /// </summary>
        public void setText()
        {
            lblAuthConfigTitle.Text = Common.GetMessage("02002");
            btnOtp.Text = Common.GetMessage("02003");
            lblRegisteredOtp.Text = Common.GetMessage("02004");
        }

        /// <summary>
        /// ログイン中のユーザーを表示する
        /// </summary>
        public void ShowLoginInfo()
        {
            lblLoginInfo.Text = string.Format(Common.GetMessage("02001"), Settings.UserDTO.CompanyCode, Settings.getUserCode());
        }

        /// <summary>
        /// サーバで有効な認証方式を表示する
        /// </summary>
        /// <param name="authSetter">サーバの認証設定</param>
        public void ShowAuthConfigList(AuthSetter authSetter)
        {
            // Each registered key is looked up in AuthNameList, and line breaks inside a name are
            // removed so that each method fills one line; for example, a name stored as "Face" +
            // NewLine + "Auth" shows as "FaceAuth".
            var names = AuthSetter.GetRegisteredConfigList(authSetter.AuthConfigList).Keys.Select(key => authSetter.AuthNameList[key].Replace(Environment.NewLine, ""));
            // Puts one name per line; an empty registered list leaves the label blank.
            lblAuthConfigList.Text = string.Join(Environment.NewLine, names);
        }

        /// <summary>
        /// OTPが使える設定のときだけOTP登録ボタンを表示する
        /// </summary>
        /// <param name="authSetter">サーバの認証設定</param>
        public void ShowDeviceControl(AuthSetter authSetter)
        {
            btnOtp.Visible = AuthSetter.IsAvailableOtp(AuthSetter.GetRegisteredConfigList(authSetter.AuthConfigList));
        }

        /// <summary>
        /// OTP登録ボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnOtp_Click(object sender, EventArgs e)
        {
            try
            {
                // With no subscriber, the click does nothing.
                RegisterOtpClick?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this);
            }
        }
    }
}
