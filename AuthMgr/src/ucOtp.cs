/*
 * Drives enrolment of a TOTP key for the current user. The generate button loads any existing key
 * from the client. If one exists and the user confirms, it is deleted from the server and the
 * local store. A random 16-character Base32 key is then created and shown as an otpauth QR code,
 * and the code input is enabled. The register button checks the typed code against the current
 * time window, then sends the encrypted key to the server, saves it locally and resets the screen.
 * SecretKey is the state shared by these steps; InitControls must run while the control sits on a
 * form.
 */
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Control;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AuthLib;
using System.Security.Cryptography;

namespace AuthMgr
{
    /// <summary>
    /// OTPユーザーコントロール
    /// </summary>
    [ComVisible(true)]
    public partial class ucOtp : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucOtp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラベルテキスト設定
        /// </summary>
        public void setText()
        {
            // The texts come from message ids 03010 to 03013, replacing the designer defaults.
            this.lblGuide.Text = Common.GetMessage("03010");
            this.lblTitle.Text = Common.GetMessage("03011");
            this.btnVerifyOtp.DefaultText = Common.GetMessage("03012");
            this.txtOtpCode.WatermarkText = Common.GetMessage("03013");
        }


        #region 画面プロパティ

        /// <summary>
        /// QRコード生成用タイトル
        /// </summary>
        private string OtpTitle
        {
            get
            {
                // The host setting becomes the issuer parameter of the QR payload.
                return Settings.SettingDTO.Host;
            }
        }

        /// <summary>
        /// QRコード生成用名前。ユーザーコード。
        /// </summary>
        private string OtpName
        {
            get
            {
                return Settings.getUserCode();
            }
        }

        /// <summary>
        /// 暗号化済み登録コード
        /// </summary>
        private string SecretKey
        {
            // Filled by getSecretKey from the client store or by generateSecretKey; the same value
            // feeds the QR code, the TOTP check and server registration.
            get;
            set;
        }
        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 「QRコードを生成」ボタン押下(Click)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnGenerateOtp_Click(object sender, EventArgs e)
        {
            try
            {
                // getSecretKey overwrites SecretKey as a side effect and returns true when a
                // stored key exists.
                if (this.getSecretKey())
                {
                    // 登録コードが既にあるのにquickOtpFlag=0の場合は、OTP登録済みのためアラート表示
                    DialogResult res = CommonUtility.Confirm(this, Common.GetMessage("03007"));
                    if (res == DialogResult.No)
                    {
                        // Declining leaves the stored key in place and the screen unchanged.
                        return;
                    }

                    // サーバーに設定されているOTPを削除する
                    if (this.dropOtpKey())
                    {
                        CommonUtility.Alert(this, Common.GetMessage("03008"));
                    }
                    else
                    {
                        CommonUtility.AlertError(this, Common.GetMessage("03009"));
                        // If deletion fails, no new key is generated, so server and client keep
                        // the old key.
                        return;
                    }
                }

                // デスクトップに保持している情報を更新する
                this.SecretKey = this.generateSecretKey();
                // Showing the QR code also clears the input box.
                this.showQrCode();

                // 入力欄を有効化
                this.txtOtpCode.Enabled = true;
                this.txtOtpCode.Focus();

                // ボタン状態
                this.btnVerifyOtp.Enabled = true;
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        /// <summary>
        /// 「登録」ボタン押下(Click)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータ</param>
        private void btnVerifyOtp_Click(object sender, EventArgs e)
        {
            try
            {
                // 登録確認。エラーの場合はフォーカスオン
                if (!this.verifyOtp())
                {
                    // Any failure (wrong code or server rejection) has already been reported, so
                    // only focus is returned to the input.
                    txtOtpCode.Focus();
                }
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }


        /// <summary>
        /// 登録コード入力欄に文字が入力された時。(KeyPress)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータ</param>
        private void txtOtpCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 数字確認(0x08=バックスペース)
            if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != 0x08)
            {
                // Only digits and backspace reach the box; every other key is swallowed.
                e.Handled = true;
            }
        }
        #endregion

        #region 一般メソッド

        /// <summary>
        /// Otp情報を同期します。
        /// </summary>
        public bool SyncOtpKey(Control parent)
        {
            // The result is also returned, so the caller can react after the error alert.
            bool res = CommonUtility.SyncOtpKey(-1, parent);
            if (!res)
            {
                CommonUtility.AlertError(parent, Common.GetMessage("03001"));
            }

            return res;
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public void InitControls()
        {
            // QRコード生成ボタンのテキストを変える
            if (this.getSecretKey())
            {
                // The button text depends on whether a key is already stored.
                this.btnGenerateOtp.Text = Common.GetMessage("03002");
            }
            else
            {
                this.btnGenerateOtp.Text = Common.GetMessage("03003");
            }

            // QRコード表示
            this.showQrCode();

            // 入力欄無効化
            this.txtOtpCode.Enabled = false;
            // Input stays disabled until a new key is generated. The next line makes Enter press
            // the register button; FindForm returns null when the control has no parent form, and
            // that line then throws.
            this.btnVerifyOtp.Enabled = false;

            // フォームのEnterキーイベント登録
            this.FindForm().AcceptButton = this.btnVerifyOtp;
        }

        /// <summary>
        /// 暗号化済みの登録コードを取得します。
        /// </summary>
        /// <returns>登録コード</returns>
        private bool getSecretKey()
        {
            this.SecretKey = CommonUtility.GetOtpKeyFromClient();

            // Both null and empty count as having no key.
            return !String.IsNullOrEmpty(SecretKey);
        }

        /// <summary>
        /// 新しい暗号化済みの登録コードを生成します。
        /// </summary>
        /// <returns>登録コード</returns>
        private string generateSecretKey()
        {
            // cryptographically random shared secret (HMAC hash size)
            byte[] b = new byte[HMAC.Create().HashSize / 8];

            // generate a cryptographically random value
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                // HMAC.Create().HashSize / 8 sets the buffer to the default HMAC's hash length in
                // bytes, and the whole buffer is filled with random bytes.
                rng.GetBytes(b);
            }

            // 先頭16文字までカットする
            return StringConverter.ToBase32String(b).Substring(0, 16);
        }

        /// <summary>
        /// 登録を確認し、端末に情報を保存し、その他の画面の状態を更新します。
        /// </summary>
        /// <returns>エラーが発生した場合はfalse. それ以外はtrue.</returns>
        private bool verifyOtp()
        {
            // The three codes span the current 30-second step and one neighbour, so a code typed
            // up to about 15 seconds across a step boundary still matches.
            List<string> otpList = OtpGenerator.GenerateTotpList(SecretKey);

            // The comparison is an exact string match, so the input must be all six digits
            // including leading zeros; empty text never matches.
            if (otpList.Contains(this.txtOtpCode.Text))
            {
                // サーバーにOTPを登録
                if (this.registerOtpKey())
                {
                    // 保存確認
                    CommonUtility.Alert(this, Common.GetMessage("03005"));

                    // チェックOKならtrue
                    return true;
                }
                else
                {
                    // The server refused or the request failed; the new key is kept in SecretKey,
                    // so the user can retry without rescanning.
                    CommonUtility.AlertError(this, Common.GetMessage("03006"));

                    // 登録NGならfalse
                    return false;
                }
            }
            else
            {
                // アラート表示
                CommonUtility.AlertError(this, Common.GetMessage("03004"));

                // チェックNGならfalse
                return false;
            }
        }

        /// <summary>
        /// 登録コードのQRコードを表示します。
        /// </summary>
        private void showQrCode()
        {
            if (!String.IsNullOrEmpty(this.SecretKey))
            {
                // OTP認証アプリ用の情報
                string otpInfo = String.Format(
                    "otpauth://totp/{0}?secret={1}&issuer={2}",
                    this.OtpName,
                    this.SecretKey,
                    this.OtpTitle);

                this.pbQrCode.Image = Common.GetQrCodeImage(200, 200, otpInfo);
            }
            else
            {
                // Without a key, the picture is cleared rather than left showing an earlier code.
                this.pbQrCode.Image = null;
            }

            // Every QR refresh, including the one in InitControls, clears the typed code.
            this.txtOtpCode.Text = String.Empty;
        }

        /// <summary>
        /// サーバーにOTPKeyを登録します。
        /// </summary>
        /// <returns>サーバーのレスポンス</returns>
        private bool registerOtpKey()
        {
            // Only the copy sent to the server is encrypted here; the local store receives
            // SecretKey as the control holds it.
            bool result = false;

            // OTPKeyを暗号化
            string encrypted = AesEncrypter.GetEncryptString(this.SecretKey);

            // サーバーに登録
            result = NetworkController.RegisterOtpKeyToServer(encrypted);

            // レスポンスが登録成功ならばクライアントのGUIを変更。NGならエラーが表示されて終了するので特に書かない。
            if (result)
            {
                // ファイルに登録
                CommonUtility.RegisterOtpKey(this.SecretKey, CommonUtility.GetUserDataFolder("otp"));
                // Resetting reloads the newly saved key, relabels the generate button and disables
                // input again.
                this.InitControls();
            }

            return result;
        }

        /// <summary>
        /// サーバーに登録されているOTPKeyを削除します。
        /// </summary>
        /// <returns>サーバーのレスポンス</returns>
        private bool dropOtpKey()
        {
            bool result = false;

            // サーバーから削除
            result = NetworkController.DropOtpKeyToServer();

            // ファイルも削除
            if (result)
            {
                // Writing an empty string clears the local key, so a later getSecretKey returns
                // false.
                CommonUtility.RegisterOtpKey(string.Empty, CommonUtility.GetUserDataFolder("otp"));
            }

            return result;
        }
        #endregion

    }
}
