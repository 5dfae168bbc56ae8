/*
 * Encrypts and decrypts files and strings through DPClient, writing a fixed 20-byte ASCII marker
 * in front of every encrypted payload. Encrypted files hold the marker followed by DPClient
 * output, and encrypted strings hold the same bytes as Base64. The decrypt methods check and skip
 * the marker with _validFormatDataStream, then pass the rest to DPClient.Decrypt in one call.
 * AdaptedEncrypter uses _validFormatFile and _validFormatString to choose between this class and
 * AesEncrypter.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;

using AuthLib.DPAPI;
using DeskTopTimerecorder.Utility;

namespace AuthLib
{
    /// <summary>settings-資格情報用暗号/復号</summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class DPEncrypter : IAuthLib, IFileProcesser
    {
        //20Byte ASCII 文字列の 12345678901234567890
        private readonly static byte[] magic = Encoding.ASCII.GetBytes("12345678901234567890");
        
        /// <summary>ファイルの暗号化</summary>
        /// <param name="filePath">読込みファイル</param>
        /// <param name="outFilePath">出力ファイル</param>
        /// <remarks>マジック文字列付き</remarks>
        public static void EncryptFile(string filePath, string outFilePath)
        {
            // マジック文字列
            byte[] bufXMagic = magic;
            
            // The output is created and the marker written before the input is opened, so a
            // failing input still leaves a 20-byte output file.
            using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                outfs.Write(bufXMagic, 0, 20);
                using (FileStream infs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The buffer holds the whole file, so the loop normally runs once and DPClient
                    // encrypts everything in one call. An empty input gives a zero-length buffer,
                    // the loop never runs, and the output is just the marker.
                    byte[] buf = new byte[infs.Length];
                    while (infs.Read(buf, 0, buf.Length) > 0)
                    {
                        DPClient dpc = new DPClient();
                        var bl = dpc.Encrypt(buf);
                        outfs.Write(bl, 0, bl.Length);
                    }
                }
            }
        }   // End-of-EncryptFile

        /// <summary>ファイルの復号化</summary>
        /// <param name="filePath"></param>
        /// <param name="outFilePath"></param>
        /// <remarks>マジック文字列付き</remarks>
        public static void DecryptFile(string filePath, string outFilePath)
        {
            // buf is assigned inside the StartFileIO lambda and read after it returns.
            byte[] buf = null;
            CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () => {
                // A file shorter than 20 bytes, or one whose first 20 bytes differ from the
                // marker, throws "file format error" from inside the lambda.
                using (FileStream infs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // マジック文字列
                    if (!_validFormatDataStream(infs))
                        throw new Exception("file format error");

                    // 一致したので本データを読み込む
                    buf = new byte[infs.Length - infs.Position];

                    // After the check the position is 20, so buf covers the rest, and Read repeats
                    // until buf is full or Read returns 0. A 120-byte file gives a 100-byte buf.
                    int readLen;
                    int posLen = 0;
                    while((readLen = infs.Read(buf, posLen, buf.Length - posLen)) > 0)
                    {
                        posLen += readLen;
                        if(posLen >= buf.Length)
                        {
                            break;
                        }
                    }
                }
            });
            
            // 復号化
            DPClient dpc = new DPClient();
            // The whole payload is decrypted in one call, and outFilePath is created only after
            // that call returns.
            var bl = dpc.Decrypt(buf);
            using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                outfs.Write(bl, 0, bl.Length);
            }
        }   // End-of-DecryptFile

        /// <summary>バイト配列を暗号化して、パスにファイルを作成</summary>
        /// <param name="data"></param>
        /// <param name="outFilePath"></param>
        /// <remarks>マジック文字列付き</remarks>
        public void EncryptStringToFile(string data, string outFilePath)
        {
            // 一度データを取り出す
            byte[] buf = null;
            // Copies the UTF-8 bytes of data into buf. Null data throws from GetBytes.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                buf = new byte[ms.Length];
                int readLen;
                int posLen = 0;
                while ((readLen = ms.Read(buf, posLen, (int)ms.Length - posLen)) > 0)
                {
                    posLen += readLen;
                    if (posLen >= ms.Length)
                    {
                        break;
                    }
                }
            }

            // 暗号化
            DPClient dpc = new DPClient();
            // Encryption runs once, before StartFileIO, so each run of the lambda writes the same
            // marker and ciphertext again.
            var bl = dpc.Encrypt(buf);
            
            CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () => {
                // FileShare.None keeps other opens out while the file is being written.
                using (FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // マジック文字列
                    byte[] bufXMagic = magic;
                    outfs.Write(bufXMagic, 0, 20);

                    outfs.Write(bl, 0, bl.Length);
                }
            });
        }   // End-of-EncryptStringToFile

        /// <summary>ファイルから復号化</summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        public string DecryptFileToString(string filePath)
        {
            if (!File.Exists(filePath))
                return string.Empty;

            string ret = string.Empty;
            // The decrypted bytes go to a temp file that the finally block deletes, whether
            // ReadAllText succeeds or an exception passes through.
            string tmpFileName = Path.GetTempFileName();
            try
            {
                DecryptFile(filePath, tmpFileName);
                ret = File.ReadAllText(tmpFileName, Encoding.UTF8);
            }
            catch
            {
                throw;
            }
            finally
            {
                File.Delete(tmpFileName);
            }
            return ret;
        }   // End-of-DecryptFileToString

        /// <summary>バイト配列を暗号化して返す</summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        public static string GetEncryptString(string data)
        {
            string ret = string.Empty;
            // The stream collects the marker plus ciphertext, which is then Base64-encoded whole.
            // For example, 20 marker bytes plus 40 ciphertext bytes make 60 bytes, which encode to
            // 80 characters.
            using (MemoryStream outfs = new MemoryStream())
            {
                // 暗号化ストリームの作成
                GetEncryptString(data, outfs);
                ret = Convert.ToBase64String(outfs.ToArray());
            }
            return ret;
        }   // End-of-GetEncryptString

        /// <summary>バイト配列を暗号化して返す</summary>
        /// <param name="data"></param>
        /// <param name="outfs"></param>
        /// <remarks>マジック文字列付き</remarks>
        static void GetEncryptString(string data, Stream outfs)
        {
            // マジック文字列
            byte[] bufXMagic = magic;
            // Writes at the caller stream's current position and leaves the stream open for the
            // caller to read.
            outfs.Write(bufXMagic, 0, 20);
            
            using (MemoryStream inms = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                byte[] buf = new byte[inms.Length];
                // As in EncryptFile, the buffer holds all of data, so DPClient is normally called
                // once. Empty data writes only the marker.
                while (inms.Read(buf, 0, buf.Length) > 0)
                {
                    DPClient dpc = new DPClient();
                    var bl = dpc.Encrypt(buf);
                    outfs.Write(bl, 0, bl.Length);
                }
            }
        }   // End-of-GetEncryptString

        /// <summary>復号化して文字列で返す</summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        public static string GetDecryptString(string data)
        {
            string ret = string.Empty;
            
            // Invalid Base64 throws FormatException. Decoded bytes without the marker throw "data
            // format error".
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(data))){
                
                // マジック文字列
                if (!_validFormatDataStream(ms))
                    throw new Exception("data format error");

                // 一致したので本データを取り出す
                using (MemoryStream outms = new MemoryStream()){
                    // 復号化
                    byte[] buf = new byte[ms.Length - ms.Position];
                    // The position is 20 after the check, so the first Read fills buf and the next
                    // returns 0. Exactly 20 decoded bytes give an empty buf, no Decrypt call and
                    // an empty string.
                    while (ms.Read(buf, 0, buf.Length) > 0)
                    {
                        DPClient dpc = new DPClient();
                        var bl = dpc.Decrypt(buf);
                        outms.Write(bl, 0, bl.Length);
                    }
                    // 文字列で返す
                    outms.Position = 0;
                    // outms was rewound just before, and StreamReader's default UTF-8 decoding
                    // matches the UTF-8 bytes encrypted in GetEncryptString.
                    using (StreamReader sr = new StreamReader(outms))
                    {
                        ret = sr.ReadToEnd();
                    }
                }
            }
            return ret;
        }   // End-of-GetDecryptString

        /// <summary>ファイル形式が正しいか否か</summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        public bool validFormatFile(string filePath)
        {
            return _validFormatFile(filePath);
        }   // End-of-validFormatFile

        /// <summary>ファイル形式が正しいか否か</summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        internal static bool _validFormatFile(string filePath)
        {
            bool ret = false;
            // Only the first 20 bytes are read, and the file is closed before the result is
            // returned.
            CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () => {
                using (FileStream inms = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    ret = _validFormatDataStream(inms);
                }
            });
            return ret;
        }   // End-of-_validFormatFile

        /// <summary>ファイル形式が正しいか否か</summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        static bool _validFormatDataStream(Stream fs)
        {
            // マジック文字列
            if (fs.Length < 20)
                return false;
            // Reads from the current position, so the caller must pass a stream at its start. On a
            // match the position is left just after the marker, and DecryptFile and
            // GetDecryptString rely on that to read the payload next.
            byte[] buf = new byte[20];
            fs.Read(buf, 0, 20);

            // 一致を確認
            if (!magic.SequenceEqual(buf))
                return false;

            return true;
        }   // End-of-_validFormatDataStream

        /// <summary>データ形式が正しいか否か（調整用に外部公開）</summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// <remarks>マジック文字列付き</remarks>
        public bool validFormatString(string data)
        {
            return _validFormatString(data);
        }   // End-of-validFormatString

        /// <summary>
        /// Decodes the whole string to check its first 20 bytes. Null throws ArgumentNullException
        /// and non-Base64 text throws FormatException instead of returning false.
        /// </summary>
        internal static bool _validFormatString(string data)
        {
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(data)))
            {
                return _validFormatDataStream(ms);
            }
        }   // End-of-_validFormatString
    }   // End-of-Class
}
