/*
 * Sends every encrypt call to DPEncrypter and picks the decrypter from the data's format. Each
 * write therefore starts with DPEncrypter's 20-byte marker. Each read first checks for that marker
 * with DPEncrypter._validFormatFile or _validFormatString. If the marker is absent, the data goes
 * to AesEncrypter, so AES-format data can still be read while every new write uses the DPEncrypter
 * format.
 */
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;

namespace AuthLib
{
    /// <summary>
    /// DPEncrypterの互換クラス
    /// AesEncrypterファイルの場合は、AesEncrypterで復号 
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AdaptedEncrypter : IAuthLib {

        /// <summary>
        /// ファイルの暗号化
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="outFilePath"></param>
        public static void EncryptFile(string filePath, string outFilePath)
        {
            // 常にDPClient暗号化
            DPEncrypter.EncryptFile(filePath, outFilePath);
        }

        /// <summary>
        /// ファイルの復号化
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="outFilePath"></param>
        public static void DecryptFile(string filePath, string outFilePath)
        {
            // A missing input returns without creating outFilePath, so the return gives no sign of
            // whether anything was decrypted.
            if (!File.Exists(filePath))
                return;
            // Any file whose first 20 bytes are not DPEncrypter's marker goes to AesEncrypter,
            // including a file shorter than 20 bytes.
            if (DPEncrypter._validFormatFile(filePath))
            {
                // DPClient暗号化の復号化
                DPEncrypter.DecryptFile(filePath, outFilePath);
            }
            else
            {
                // Aes暗号化の復号化
                AesEncrypter.DecryptFile(filePath, outFilePath);
            }
        }

        /// <summary>
        /// バイト配列を暗号化して、パスにファイルを作成
        /// </summary>
        /// <param name="data"></param>
        /// <param name="outFilePath"></param>
        public void EncryptStringToFile(string data, string outFilePath)
        {
            // 常にDPClient暗号化
            DPEncrypter encrypter = new DPEncrypter();
            encrypter.EncryptStringToFile(data, outFilePath);
        }

        /// <summary>
        /// ファイルから復号化
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string DecryptFileToString(string filePath)
        {
            // A missing file yields an empty string, not an exception.
            if (!File.Exists(filePath))
                return string.Empty;

            // Both decrypters implement IAuthLib, so the chosen one is called through the
            // interface below.
            IAuthLib cipher = null;
            if (DPEncrypter._validFormatFile(filePath))
            {
                // DPClient暗号化の復号化
                cipher = new DPEncrypter();
            }
            else
            {
                // Aes暗号化の復号化
                cipher = new AesEncrypter();
            }
            return cipher.DecryptFileToString(filePath);
        }

        public static string GetEncryptString(string data)
        {
            // 常にDPClient暗号化
            return DPEncrypter.GetEncryptString(data);
        }

        public static string GetDecryptString(string data)
        {
            // data must be Base64, because _validFormatString decodes it before checking the
            // marker. Non-Base64 text throws FormatException here and never reaches AesEncrypter.
            if (DPEncrypter._validFormatString(data))
            {
                // DPClient暗号化の復号化
                return DPEncrypter.GetDecryptString(data);
            }
            else
            {
                // Aes暗号化の復号化
                return AesEncrypter.GetDecryptString(data);
            }
        }

    }   // End-of-Class
}
