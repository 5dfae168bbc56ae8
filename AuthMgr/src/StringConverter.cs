/*
 * Converts bytes to and from Base32 text with the RFC 4648 alphabet, using an intermediate string
 * of '0' and '1' characters. Each byte becomes 8 bits, and each full 5-bit group becomes one
 * letter. No padding is written, and leftover bits are dropped: the one byte 0xFF gives
 * "11111111", so its first group "11111" becomes "7" and the last 3 bits are lost. Decoding
 * reverses the steps and upper-cases its input first. An empty input makes the seedless Aggregate
 * throw.
 */
using System;
using System.Linq;

namespace AuthMgr
{
    /// <summary>
    /// Base32文字コード変換クラス
    /// </summary>
    public static class StringConverter
    {

        /// <summary>
        /// ベース32文字コード変換用文字定義列
        /// </summary>
        private const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        /// <summary>
        /// Base32文字コードに変換
        /// </summary>
        /// <param name="secret">バイナリデータ</param>
        /// <returns>文字列</returns>
        public static string ToBase32String(this byte[] secret)
        {
            // 変換用文字列
            var bits =
                secret.Select(
                           b =>
                           Convert.ToString(b, 2).PadLeft(8, '0'))
                      .Aggregate((a, b) => a + b);

            // Base32文字コード
            var chars =
                    Enumerable.Range(0, bits.Length / 5)
                              .Select(i => ALPHABET.Substring(
                                               Convert.ToInt32(bits.Substring(i * 5, 5), 2), 1))
                              .Aggregate((a, b) => a + b);

            return chars;
        }

        /// <summary>
        /// Base32文字コードが参照していたバイナリデータを復旧
        /// </summary>
        /// <param name="secret">シークレット文字列</param>
        /// <returns>バイナリデータ列</returns>
        public static byte[] ToByteArray(this string secret)
        {
            // 文字列結合
            var bits =
                secret.ToUpper().ToCharArray()
                   .Select(c => Convert.ToString(ALPHABET.IndexOf(c), 2).PadLeft(5, '0'))
                   .Aggregate((a, b) => a + b);

            // バイナリデータを復旧
            var ret = Enumerable.Range(0, bits.Length / 8)
                                .Select(i => Convert.ToByte(bits.Substring(i * 8, 8), 2))
                                .ToArray();
            // Trailing bits that do not fill a whole byte are discarded: "7" gives only 5 bits, so
            // the result is an empty array.
            return ret;
        }
    }

}
