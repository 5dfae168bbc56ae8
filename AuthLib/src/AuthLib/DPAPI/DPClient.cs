/*
 * Encrypts and decrypts data with Windows DPAPI through ProtectedData at LocalMachine scope, so
 * the data decrypts only on the machine that encrypted it. The string overloads wrap the byte
 * overloads: UTF-8 encode, protect, then Base64 on the way in, and the exact reverse on the way
 * out. Both directions pass the same entropy field.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace AuthLib.DPAPI
{
    /// <summary>
    /// パスワード暗号化処理クラス。
    /// </summary>
    /// <remarks>
    /// Windowsプラットホームの APIDPAPIを使ってパスワードの暗号化/複合化を行う
    /// .Netの標準のクラスを使っているだけ
    /// </remarks>
    public class DPClient
    {
        /// <summary>
        /// 文字列からUTF8形式でのencode→暗号化が行われる(Base64文字列で結果が戻される)
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string Encrypt(string text)
        {
            byte[] _text = Encoding.UTF8.GetBytes(text);
            // Base64 lets the ciphertext be stored as text; Decrypt(string) expects exactly this
            // form.
            return Convert.ToBase64String(Encrypt(_text));
        }

        /// <summary>
        /// 保存パスワードのエンユリプト
        /// </summary>
        /// <param name="userData">保存したいパスワード(ハッシュ化前?)</param>
        /// <returns>エンユリプトされたユーザー保存パスワード</returns>
        public byte[] Encrypt(byte[] userData)
        {
            return ProtectedData.Protect(userData,
                entropy,
                DataProtectionScope.LocalMachine);
        }

        /// <summary>
        /// 複合化処理(文字列で戻される)
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>複合化された文字列</returns>
        public string Decrypt(string text)
        {
            try
            {
                // Non-Base64 input raises FormatException here, and failed unprotection raises
                // CryptographicException; every catch rethrows, so callers receive these
                // unchanged.
                byte[] _text = Decrypt(Convert.FromBase64String(text));
                return Encoding.UTF8.GetString(_text);
            }
            catch (FormatException e)
            {
                throw;
            }
            catch (CryptographicException e)
            {
                throw;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// 暗号解除処理
        /// </summary>
        /// <param name="encryptedData">保存された暗号化パスワード</param>
        /// <returns>複合化アレイ</returns>
        public byte[] Decrypt(byte[] encryptedData)
        {
            return ProtectedData.Unprotect(encryptedData,
                entropy,
                DataProtectionScope.LocalMachine);
        }

        /// <summary>
        /// Protect and Unprotect must get identical entropy; changing these bytes makes existing
        /// ciphertext undecryptable.
        /// </summary>
        private byte[] entropy = new byte[]
            {
                0x00,0x00,0x00,0x00
            };
    }

}
