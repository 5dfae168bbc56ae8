/*
 * Encrypts and decrypts files and strings with AES-128 in CBC mode with PKCS7 padding, using one
 * fixed key derived from the Password constant. Every output starts with a fresh random 16-byte IV
 * in clear, followed by the ciphertext, and the decrypt methods read that IV back before
 * decrypting the rest. settingAesCryptoServiceProvider builds a new provider for each call, so no
 * cipher state is shared between calls. String results are Base64 of the same IV-plus-ciphertext
 * layout, and both validFormat methods accept anything.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using DeskTopTimerecorder.Utility;

namespace AuthLib
{
    /// <summary>settings-資格情報用暗号/復号</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AesEncrypter : IAuthLib, IFileProcesser {
        // Token Encryption
        private static readonly string Password = @"YOUR_AES_PASSWORD";

        /// <summary>
        /// ファイルの暗号化
        /// </summary>
        /// <param name="filePath">読込みファイル</param>
        /// <param name="outFilePath">出力ファイル</param>
        public static void EncryptFile(string filePath, string outFilePath) {
            // A new IV per call means encrypting the same file twice gives different bytes. The IV
            // is stored at the front so DecryptFile can recover it.
            using (var aesProvider = settingAesCryptoServiceProvider()) {
                // 初期化ベクトルの作成
                aesProvider.GenerateIV();
                // IVの取り出し
                byte[] bytesIV = aesProvider.IV;

                // 暗号化
                using (ICryptoTransform encryptor = aesProvider.CreateEncryptor()) {
                    // FileMode.Create truncates any existing output. The 16 IV bytes go straight
                    // to the file stream before the CryptoStream wraps it, so they stay
                    // unencrypted.
                    using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                        // ファイルにIVを書込み
                        outfs.Write(bytesIV, 0, 16);

                        // 暗号化ストリームの作成
                        using (CryptoStream cyptoStream = new CryptoStream(outfs, encryptor, CryptoStreamMode.Write)) {
                            // The using nesting matters: cyptoStream is disposed before outfs, and
                            // that disposal writes the final padded block into the file.
                            using (FileStream infs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                                byte[] bytes = new byte[infs.Length];

                                // ファイルを暗号化して書込み
                                int readSize;
                                // The buffer is sized to the whole file, so for a 100-byte file
                                // the first Read normally returns 100 and the next returns 0. An
                                // empty file gives a zero-length buffer, and the output holds the
                                // IV plus one padding block, 32 bytes.
                                while ((readSize = infs.Read(bytes, 0, bytes.Length)) > 0) {
                                    cyptoStream.Write(bytes, 0, readSize);
                                }
                            }   // End-of-using
                        }   // End-of-using
                    }   // End-of-using
                }   // End-of-using
            }   // End-of-using
        }   // End-of-EncryptFile

        /// <summary>
        /// ファイルの復号化
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="outFilePath"></param>
        public static void DecryptFile(string filePath, string outFilePath) {
            // bytesIV and buf are filled inside the lambda passed to StartFileIO and used after it
            // returns, so the decryption below depends on that lambda having run to completion.
            byte[] bytesIV = new byte[16];
            byte[] buf = null;
            CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () => {
                using (FileStream infs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    // ファイルからIVを取得
                    infs.Read(bytesIV, 0, 16);
                    // Everything after the first 16 bytes is ciphertext. A file shorter than 16
                    // bytes makes this length negative, and the allocation throws.
                    buf = new byte[infs.Length - 16];

                    int readLen;
                    int posLen = 0;
                    // Reads until the remaining ciphertext length is consumed or Read returns 0.
                    // For a 48-byte file, buf holds 32 bytes, one Read normally returns all 32,
                    // and the next Read, asked for 0 bytes, returns 0.
                    while ((readLen = infs.Read(buf, posLen, (int)infs.Length - 16 - posLen)) > 0)
                    {
                        posLen += readLen;
                        if (posLen >= infs.Length)
                        {
                            break;
                        }
                    }
                }
            });

            // 復号化
            using (var aesProvider = settingAesCryptoServiceProvider()) {
                // ファイルから取得したIVを適用する
                aesProvider.IV = bytesIV;

                // Disposing the write-mode CryptoStream checks and strips the PKCS7 padding. A
                // wrong key or damaged data therefore throws CryptographicException at the end of
                // this block, after outFilePath has already been created.
                using (ICryptoTransform transform = aesProvider.CreateDecryptor()) {
                    // ファイル書き込みストリーム
                    using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                        // 復号化ストリームの作成
                        using (CryptoStream cyptoStream = new CryptoStream(outfs, transform, CryptoStreamMode.Write)) {
                            // 復号化
                            cyptoStream.Write(buf, 0, buf.Length);
                        }   // End-of-using
                    }   // End-of-using
                }   // End-of-using
            }   // End-of-using
        }   // End-of-DecryptFile

        /// <summary>
        /// バイト配列を暗号化して、パスにファイルを作成
        /// </summary>
        /// <param name="data"></param>
        /// <param name="outFilePath"></param>
        public void EncryptStringToFile(string data, string outFilePath) {
            // 生成したIVを取り出す
            byte[] bytesIV;
            // The provider stays open across StartFileIO because the lambda creates its encryptor
            // from it.
            using (var aesProvider = settingAesCryptoServiceProvider()) {
                // 初期化ベクトルの作成
                aesProvider.GenerateIV();
                bytesIV = aesProvider.IV;

                // The encryptor and the output file are recreated inside the lambda, so each run
                // of it rewrites the whole file from the start with the same IV.
                CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () => {
                    // 暗号化してファイルに保存する
                    using (ICryptoTransform enc = aesProvider.CreateEncryptor()) {
                        // ファイル書き込みストリーム
                        using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.None)) {
                            // ファイルにIVを書込み
                            outfs.Write(bytesIV, 0, 16);

                            // 暗号化ストリームの作成
                            using (CryptoStream cyptoStream = new CryptoStream(outfs, enc, CryptoStreamMode.Write)) {
                                // 一度データを取り出す
                                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data))) {
                                    // Copies the UTF-8 bytes of data into buf. Null data throws
                                    // from GetBytes, and empty data gives an output of the IV plus
                                    // one padding block, 32 bytes.
                                    byte[] buf = new byte[ms.Length];
                                    int readLen;
                                    int posLen = 0;
                                    while ((readLen = ms.Read(buf, posLen, (int)ms.Length - posLen)) > 0){
                                        posLen += readLen;
                                        if (posLen >= ms.Length){
                                            break;
                                        }
                                    }
                                    cyptoStream.Write(buf, 0, buf.Length);
                                }   // End-of-outms
                            }   // End-of-cyptoStream
                        }   // End-of-outfs
                    }   // End-of-enc
                    });
            }   // End-of-using
        }   // End-of-EncryptStringToFile

        /// <summary>
        /// ファイルから復号化
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string DecryptFileToString(string filePath)
        {
            if (!File.Exists(filePath))
                return string.Empty;

            string ret = string.Empty;
            // GetTempFileName creates an empty temp file. DecryptFile overwrites it, and the
            // finally block deletes it whether reading succeeds or throws.
            string tmpFileName = Path.GetTempFileName();
            try
            {
                DecryptFile(filePath, tmpFileName);
                ret = File.ReadAllText(tmpFileName, Encoding.UTF8);
            }
            catch
            {
                // Only rethrows, so errors from DecryptFile or ReadAllText reach the caller after
                // the temp file is deleted.
                throw;
            }
            finally
            {
                File.Delete(tmpFileName);
            }
            return ret;
        }   // End-of-DecryptFileToString

        /// <summary>
        /// Aesプロバイダの取得
        /// </summary>
        /// <returns></returns>
        private static AesCryptoServiceProvider settingAesCryptoServiceProvider() {
            // Block and key size are both 128 bits, so the key assigned below must be exactly 16
            // bytes.
            AesCryptoServiceProvider aesProvider = new AesCryptoServiceProvider();
            aesProvider.BlockSize = 128;
            aesProvider.KeySize = 128;
            aesProvider.Mode = CipherMode.CBC;
            aesProvider.Padding = PaddingMode.PKCS7;

            // パスワード(UTF8)から共通鍵を作る
            byte[] keysU12 = Encoding.UTF8.GetBytes(Password);
            // The key is the first 16 UTF-8 bytes of Password, padded with zero bytes when it is
            // shorter. For a 10-byte password, key[10] through key[15] are 0.
            byte[] key = new byte[16];
            for (int i = 0; i < 16; ++i)
            {
                if (i < keysU12.Length){
                    key[i] = keysU12[i];
                }else{
                    key[i] = 0;
                }
            }
            aesProvider.Key = key;

            // Return
            return (aesProvider);
        }   // End-of-settingAesCryptoServiceProvider

        /// <summary>
        /// バイト配列を暗号化して返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// <remarks>Base64エンコード</remarks>
        public static string GetEncryptString(string data) {
            // Produces the same layout as the file format, a 16-byte IV followed by ciphertext,
            // then Base64-encodes the whole buffer.
            string ret = string.Empty;
            // Aesプロバイダの取得
            using (var aesProvider = settingAesCryptoServiceProvider()) {
                // 生成したIVを取り出す
                aesProvider.GenerateIV();

                using (MemoryStream outfs = new MemoryStream()) {
                    // ストリームにIVを書込み
                    byte[] bytesIV = aesProvider.IV;
                    outfs.Write(bytesIV, 0, 16);

                    // 暗号化して保存する
                    using (ICryptoTransform enc = aesProvider.CreateEncryptor()) {
                        // 暗号化ストリームの作成
                        using (CryptoStream cyptoStream = new CryptoStream(outfs, enc, CryptoStreamMode.Write)) {
                            // Disposing the StreamWriter flushes its UTF-8 text and closes the
                            // CryptoStream, which writes the final block. ToArray must therefore
                            // come after this using, and MemoryStream.ToArray still works once the
                            // stream is closed.
                            using (StreamWriter swEncrypter = new StreamWriter(cyptoStream)) {
                                // 一度にデータを書き込み
                                swEncrypter.Write(data);
                            }   // End-of-swEncrypterrStream
                            // BASE64でエンコードして返す
                            ret = Convert.ToBase64String(outfs.ToArray());
                            return ret;
                        }   // End-of-cyptoStream
                    }   // End-of-enc
                }   // End-of-outfs
            }   // End-of-using
        }   // End-of-GetEncryptString

        /// <summary>
        /// Base64エンコードされた文字列から復号化して返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetDecryptString(string data) {
            // Expects Base64 text whose first 16 decoded bytes are the IV, as GetEncryptString
            // produces. Invalid Base64 throws FormatException.
            string ret = string.Empty;
            // Aesプロバイダの取得
            using (var aesProvider = settingAesCryptoServiceProvider()) {
                // データからIVを取得
                using (MemoryStream msSource = new MemoryStream(Convert.FromBase64String(data)))
                {
                    byte[] bytesIv = new byte[16];
                    // Reading the IV moves msSource to offset 16, so the CryptoStream below starts
                    // at the ciphertext.
                    msSource.Read(bytesIv, 0, 16);
                    aesProvider.IV = bytesIv;

                    // 復号化する
                    using (ICryptoTransform enc = aesProvider.CreateDecryptor()) {
                        // 復号化ストリームの作成
                        using (CryptoStream cyptoStream = new CryptoStream(msSource, enc, CryptoStreamMode.Read)) {
                            // StreamReader decodes as UTF-8 by default, which matches the
                            // StreamWriter used in GetEncryptString.
                            using (StreamReader sr = new StreamReader(cyptoStream))
                            {
                                ret = sr.ReadToEnd();
                            }   // End-of-sr
                            return ret;
                        }   // End-of-cyptoStream
                    }   // End-of-enc
                }   // End-of-msSource
            }   // End-of-using

        }   // End-of-GetDecryptString

        /// <summary>
        /// データの形式を確認する
        /// 現フォーマットを無条件にTrue
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool validFormatFile(string filePath)
        {
            // Always true, so this check cannot tell AES data from other content. AdaptedEncrypter
            // decides by DPEncrypter's marker instead.
            return true;
        }

        /// <summary>
        /// データの形式を確認する
        /// 現フォーマットを無条件にTrue
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool validFormatString(string data)
        {
            return true;
        }

    }   // End-of-Class
}
