using AuthLib;
using DeskTopTimerecorder.UX2014;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AuthMgr.uc
{
    /// <summary>
    /// メニュー画面: ログイン中のユーザー、有効な認証方式、OTP登録ボタン(登録済みの印付き)
    /// </summary>
    public class ucMenu : UserControl
    {
        public event RegisterOtpClick RegisterOtpClick;

        private readonly Label lblLoginInfo = new Label();
        private readonly Label lblAuthConfigTitle = new Label();
        private readonly Label lblAuthConfigList = new Label();
        private readonly BoxButton btnOtp = new BoxButton();
        private readonly PictureBox pbRegisteredOtp = new PictureBox();
        private readonly Label lblRegisteredOtp = new Label();

        public ucMenu()
        {
            lblLoginInfo.SetBounds(40, 24, 700, 28);
            lblLoginInfo.Name = "lblLoginInfo";
            lblAuthConfigTitle.SetBounds(40, 64, 700, 24);
            lblAuthConfigList.SetBounds(60, 92, 680, 72);
            lblAuthConfigList.Name = "lblAuthConfigList";
            btnOtp.Name = "btnOtp";
            btnOtp.SetBounds(40, 180, 320, 120);
            btnOtp.Click += (s, e) => RegisterOtpClick?.Invoke(this, e);
            pbRegisteredOtp.Name = "pbRegisteredOtp";
            pbRegisteredOtp.SetBounds(8, 8, 30, 32);
            pbRegisteredOtp.Image = Properties.Resources.img_arrow;
            lblRegisteredOtp.Name = "lblRegisteredOtp";
            lblRegisteredOtp.SetBounds(40, 12, 200, 24);
            btnOtp.Controls.AddRange(new Control[] { pbRegisteredOtp, lblRegisteredOtp });
            Controls.AddRange(new Control[] { lblLoginInfo, lblAuthConfigTitle, lblAuthConfigList, btnOtp });
        }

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
        public void ShowAuthConfigList(AuthSetter authSetter)
        {
            var names = AuthSetter.GetRegisteredConfigList(authSetter.AuthConfigList).Keys.Select(key => authSetter.AuthNameList[key].Replace(Environment.NewLine, ""));
            lblAuthConfigList.Text = string.Join(Environment.NewLine, names);
        }

        /// <summary>
        /// OTPが使える設定のときだけOTP登録ボタンを表示する
        /// </summary>
        public void ShowDeviceControl(AuthSetter authSetter)
        {
            btnOtp.Visible = AuthSetter.IsAvailableOtp(AuthSetter.GetRegisteredConfigList(authSetter.AuthConfigList));
        }
    }
}
