/*
 * Helpers shared by the AuthMgr screens. They look up localized messages through I18n and load the
 * current user's account picture through a shell32 export imported by ordinal. They also render QR
 * codes with ZXing, make an image's corner color transparent, and read values from the 64-bit view
 * of HKEY_LOCAL_MACHINE. isExistsCP builds on the registry reader and the two constants. The two
 * static flags hold login state that any caller can read or set.
 */
using DeskTopTimerecorder.Entity;
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ZXing;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AuthMgr
{
    class Common
    {
        /// <summary>
        /// Key whose default value isExistsCP compares with REG_VALUE.
        /// </summary>
        public const string REG_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\Credential Providers\{7372A3D0-85FB-4EC1-8236-9528FC79750B}";
        public const string REG_VALUE = @"PelmeRexAuthCP";

        /// <summary>
        /// ログイン初回フラグ
        /// </summary>
        public static Boolean IsFirstLogin { get; set; }

        /// <summary>
        /// 認証アプリ再起動フラグ
        /// </summary>
        public static Boolean IsFirstLoginClose { get; set; }

        /// <summary>
        /// メッセージを取得する
        /// </summary>
        public static String GetMessage(String key)
        {
            // Looks the key up under the AuthMgr message section; GetMessageLicense does the same
            // under the License section.
            return I18n.GetMessage(new string[] { I18n.PropertySubKey.AuthMgr, key });
        }

        public static String GetMessageLicense(String key)
        {
            return I18n.GetMessage(new string[] { I18n.PropertySubKey.License, key });
        }

        /// <summary>
        /// メッセージを取得する
        /// </summary>
        public static String GetMessageByProduct(String formatStringKey, String localStringKey)
        {
            // The product-name text fills placeholder {0} of the format message: a format "Start
            // {0}" with product text "X" yields "Start X".
            String productName = I18n.GetMessageByProductName(localStringKey);
            String format = GetMessage(formatStringKey);
            return String.Format(format, productName);
        }

        /// <summary>
        /// Imported by ordinal; PreserveSig = false turns a failing HRESULT into a thrown exception
        /// instead of a return value.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#261", CharSet = CharSet.Unicode, PreserveSig = false)]
        public static extern void GetUserTilePath(
                        string userName, // use null for current user
                        UInt32 flags, // pass 0x80000000
                        StringBuilder picPath, int maxLength);

        public static string GetUserTilePath(string userName)
        {
            // The capacity of 1000 characters is passed as maxLength, so the native call writes no
            // more than that.
            StringBuilder sb = new StringBuilder(1000);
            GetUserTilePath(userName, 0x80000000, sb, sb.Capacity);
            return sb.ToString();
        }

        /// <summary>
        /// ユーザタイルを返す。
        /// </summary>
        /// <param name="userName">指定しない場合、ログイン中のユーザタイルを取得する</param>
        public static Image GetUserTile(string userName = null)
        {
            var file = GetUserTilePath(userName);
            // Image.FromFile keeps the file open until the returned image is disposed.
            return Image.FromFile(file);
        }

        /// <summary>
        /// Width and height are in pixels; low error correction, ISO-8859-1 text encoding and a
        /// quiet zone of 4 modules.
        /// </summary>
        public static Image GetQrCodeImage(int width, int height, String param)
        {
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new ZXing.QrCode.QrCodeEncodingOptions
                {
                    ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.L,
                    CharacterSet = "ISO-8859-1",
                    Height = height,
                    Width = width,
                    Margin = 4
                }
            };
            // Mono draws nothing of the writer's own bitmap; a copy of it is drawn
            return new Bitmap(writer.Write(param));
        }

        /// <summary>    
        /// 指示された画像内の左上(0, 0)座標からみて一番左上にある色を透明にする    
        /// (.gifで「背景色」を透明にしている場合は効果なし)    
        /// </summary>    
        /// <param name="img">加工を行うImageオブジェクト</param>    
        /// <returns>背景色を透明色にしたBitmapオブジェクト</returns>    
        public static Bitmap MakeTransparentImage(Image img)
        {

            // Works on a copy, so the caller's image is left unchanged.
            Bitmap retStream = new Bitmap(img);

            //指定座標の背景色を透明色にする    
            retStream.MakeTransparent(retStream.GetPixel(0, 0));

            return retStream;
        }

        /// <summary>
        /// レジストリvalue取得
        /// </summary>
        public static string GetRegistryValue(string regPath, string regName)
        {
            // Opens the 64-bit view explicitly, so a 32-bit process reads the same key and not its
            // redirected WOW6432Node copy.
            using (var view64key = RegistryKey.OpenBaseKey(
                RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (var subKey = view64key.OpenSubKey(regPath))
                {
                    // A missing key and a missing value both give an empty string, never null.
                    if (subKey == null) return string.Empty;
                    var regValue = subKey.GetValue(regName);
                    if (regValue == null) return string.Empty;
                    return regValue.ToString();
                }
            }
        }

        /// <summary>
        /// 資格情報プロバイダが登録されているか
        /// </summary>
        /// <returns>true:登録済み</returns>
        public static bool isExistsCP()
        {
            // A null value name reads the key's default value.
            return GetRegistryValue(REG_PATH, null) == REG_VALUE;
        }
    }
}
