/*
 * Computes 6-digit one-time codes from a shared key. GenerateHotp turns a 64-bit counter into a
 * code with HMAC-SHA1 and dynamic truncation. GenerateTotp and GenerateTotpList derive that
 * counter from the current UTC time in 30-second steps. The list variant returns codes for several
 * nearby instants so that a verifier can accept small clock drift.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace AuthMgr
{
    public class OtpGenerator
    {
        /// <summary>
        /// 認証コードの桁数
        /// </summary>
        private static readonly int digit = 6;

        /// <summary>
        /// 認証コードの有効期限（秒）
        /// </summary>
        private static readonly int period = 30;

        /// <summary>
        /// HMAC-based One-Time Password algorithm (HOTP algorithm)の実装
        /// </summary>
        /// <param name="c">カウンタ</param>
        /// <param name="secretKey">共通鍵(Base32エンコードされた値)</param>
        /// <returns></returns>
        public static string GenerateHotp(UInt64 c, string secretKey)
        {
            // UInt64のバイト数は8バイト(64bit)固定
            byte[] plainBytes = BitConverter.GetBytes(c);

            // CPUアーキテクチャによってバイト配列の順序(エンディアン)が異なる為バイト配列を反転。
            // ビックエンディアンとリトルエンディアンの詳細は以下参照。
            // http://rfs.jp/sb/sys/doc/sys_03.html
            if (BitConverter.IsLittleEndian)
            {
                // The counter must enter the HMAC as 8 big-endian bytes, so on little-endian CPUs
                // the array is reversed; for example, counter 1 becomes 00 00 00 00 00 00 00 01
                // instead of 01 00 00 00 00 00 00 00.
                plainBytes = plainBytes.Reverse().ToArray();
            }

            // HMAC-SHA1で文字列を生成
            byte[] encryptedBytes;
            // The key string goes through StringConverter.ToByteArray before it becomes the HMAC
            // key; HMACSHA1 always yields 20 bytes, which is why index 19 below is the last byte.
            using (HMACSHA1 hmacsha1 = new HMACSHA1(StringConverter.ToByteArray(secretKey)))
            {
                encryptedBytes = hmacsha1.ComputeHash(plainBytes);
            }

            // DynamicTruncation
            int offset = encryptedBytes[19] & 0xf;
            // The offset is the low 4 bits of the last byte (0 to 15), so bytes offset..offset+3
            // always fall within the 20-byte digest; masking the first byte with 0x7f keeps the
            // 31-bit result non-negative.
            UInt32 val = (UInt32)((encryptedBytes[offset] & 0x7f) << 24 | (encryptedBytes[offset + 1] & 0xff) << 16 | (encryptedBytes[offset + 2] & 0xff) << 8 | (encryptedBytes[offset + 3] & 0xff));

            // DigitsCompute
            string num = val.ToString().PadLeft(digit, '0');

            // Taking the last 6 characters after left-padding equals val mod 1,000,000 with
            // leading zeros: 1234567890 gives "567890" and 42 gives "000042".
            return num.Substring(num.Length - digit);
        }

        /// <summary>
        /// 一時的なパスワードを生成
        /// </summary>
        /// <param name="secretKey">共通鍵</param>
        /// <returns>OTP</returns>
        public static string GenerateTotp(string secretKey)
        {
            // 1970/1/1 からの秒数
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The seconds since the Unix epoch are truncated to an integer and then divided by 30
            // in integer arithmetic, so 95 seconds gives counter 3.
            UInt64 counter = (UInt64)(DateTime.UtcNow - unixStart).TotalSeconds / (UInt64)period;

            // OTPを表す文字列を返す
            return OtpGenerator.GenerateHotp(counter, secretKey);
        }

        /// <summary>
        /// 一時的なパスワードを生成(プラスマイナス15秒)
        /// </summary>
        /// <param name="secretKey">共通鍵</param>
        /// <returns>OTP</returns>
        public static List<string> GenerateTotpList(string secretKey)
        {
            // Exactly three codes are returned, in the order now-15s, now, now+15s.
            var otpList = new List<string>();
            var timeList = new List<DateTime>();

            // 1970/1/1 からの秒数
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime nowTime = DateTime.UtcNow;

            // TOTPの期限（30秒）
            //  前後15秒の時刻を対象とする
            for (int i = -1; i <= 1; i++)
            {
                // now-15s and now+15s are exactly 30 seconds apart, so their counters always
                // differ by one; the middle code repeats one of them, and the list covers the
                // current step and one neighbour.
                timeList.Add(nowTime.AddSeconds(15 * i));

            }
            foreach (DateTime dt in timeList)
            {
                UInt64 counter = (UInt64)(dt - unixStart).TotalSeconds / (UInt64)period;
                // Each instant is reduced to a 30-second counter in the same way as in
                // GenerateTotp.
                otpList.Add(OtpGenerator.GenerateHotp(counter, secretKey));
            }

            return otpList;
        }
    }
}
