/*
 * Defines the three authentication method keys. Each instance made by the parameterless
 * constructor keeps a key-to-flag dictionary and a key-to-display-name dictionary. The flag
 * dictionary is stored as encrypted CSV lines of key,value through CommonUtility: ReadAuthConfig
 * overlays the file's values onto a dictionary, and WriteAuthConfig writes it back or deletes the
 * file when no flag equals 1. The two-argument constructor instead builds plain key/text pairs for
 * GetAuthSelections. Static helpers filter flag dictionaries for registered or OTP-related
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Entity;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;

namespace AuthLib
{
    // 認証用キー
    [ClassInterface(ClassInterfaceType.None)]
    public class AuthSetter : IAuthSetter
    {
        // 認証方法(多重防止用)
        public struct AuthKey
        {
            /// <summary>
            /// These strings are both the dictionary keys and the keys stored in the config file,
            /// so changing one stops older files from matching.
            /// </summary>
            public const string PW = "pw";
            public const string OTP = "otp";
            public const string PW_OTP = "pw+otp";
        }

        // OTPに関連する認証キー
        public static string[] AuthKeyOtp = new string[] { AuthKey.OTP, AuthKey.PW_OTP };

        // 画面に表示される値
        public struct AuthName
        {
            public string pw;
            public string otp;
        }

        //認証方法(多重防止用)*画面表示用の名称付き
        [ComVisible(false)]
        public Dictionary<string, int> AuthConfigList { get; set; }

        //認証方法(多重防止用)*画面表示用の名称付き
        [ComVisible(false)]
        public Dictionary<string, string> AuthNameList { get; set; }

        /// <summary>
        /// Static and reassigned by every parameterless construction, so all instances see the
        /// names from the most recent one.
        /// </summary>
        private static AuthName authName;

        public string Key { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AuthSetter()
        {
            authName = new AuthName {
                pw = I18n.GetMessage("503"),
                otp = I18n.GetMessage("505")
            };
            
            // 認証
            this.AuthConfigList = new Dictionary<string, int>();
            // All three keys start at 0, so lookups by any AuthKey value succeed even before a
            // config file is read.
            this.AuthConfigList.Add(AuthKey.PW, 0);
            this.AuthConfigList.Add(AuthKey.OTP, 0);
            this.AuthConfigList.Add(AuthKey.PW_OTP, 0);

            this.AuthNameList = new Dictionary<string, string>();
            this.AuthNameList.Add(AuthKey.PW, authName.pw);
            this.AuthNameList.Add(AuthKey.OTP, authName.otp);
            // The combined name puts the OTP name on a new line after the password name and " + ".
            this.AuthNameList.Add(AuthKey.PW_OTP, $"{authName.pw} + {Environment.NewLine}{authName.otp}");
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key"></param>
        /// <param name="text"></param>
        public AuthSetter(string key, string text)
        {
            // This constructor leaves AuthConfigList and AuthNameList null and sets only Key and
            // Text.
            this.Key = key;
            this.Text = text;
        }

        /// <summary>
        /// 資格情報の辞書
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetCredentialTypeList()
        {
            // Each call builds a new dictionary, so callers may modify the result without
            // affecting others.
            return new Dictionary<string, string>() {
                { AuthKey.PW, "c301" },
                { AuthKey.OTP, "c401" },
                { AuthKey.PW_OTP, "c301c401" }
            };
        }

        /// <summary>
        /// 資格情報
        /// </summary>
        /// <param name="authKey"></param>
        /// <returns></returns>
        public static string GetCredentialTypeName(string authKey)
        {
            // An unknown key throws KeyNotFoundException, and a null key throws
            // ArgumentNullException.
            return AuthSetter.GetCredentialTypeList()[authKey];
        }

        /// <summary>
        /// 認証種別のリスト
        /// </summary>
        /// <returns></returns>
        public static List<AuthSetter> GetAuthSelections()
        {
            // The first entry has an empty Key and Text, and PW_OTP is not in this list.
            return new List<AuthSetter> {
                new AuthSetter(string.Empty, string.Empty),
                new AuthSetter(AuthKey.PW, I18n.GetMessage("503")),
                new AuthSetter(AuthKey.OTP, I18n.GetMessage("505"))
            };
        }

        /// <summary>
        /// 登録されている設定の抽出
        /// </summary>
        /// <param name="authConfigList"></param>
        /// <returns></returns>
        public static Dictionary<string, int> GetRegisteredConfigList(Dictionary<string, int> authConfigList)
        {
            // Only a value of exactly 1 counts as registered here, whereas GetAuthConfigValueOne
            // treats any non-zero value as set.
            return authConfigList.Where(x => x.Value == 1).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// OTPを含む設定の抽出
        /// </summary>
        /// <param name="authConfigList"></param>
        /// <returns></returns>
        public static Dictionary<string, int> GetConfigListOtp(Dictionary<string, int> authConfigList)
        {
            // Filters by key alone; the values, including 0, are kept.
            return authConfigList.Where(x => AuthKeyOtp.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// OTP認証が使用できるかの有無
        /// </summary>
        /// <returns></returns>
        public static bool IsAvailableOtp(Dictionary<string, int> authConfigList)
        {
            // True whenever an OTP-related key is present, whatever its value. A dictionary from
            // the parameterless constructor always holds both OTP keys, so for it this returns
            // true.
            return (AuthSetter.GetConfigListOtp(authConfigList).Count > 0);
        }

        /// <summary>
        /// 認証設定用ファイル読取り
        /// </summary>
        /// <param name="authConfigList"></param>
        /// <param name="fileName"></param>
        [ComVisible(false)]
        public bool ReadAuthConfig(Dictionary<string, int> authConfigList, string fileName)
        {
            // A missing file returns false and leaves the dictionary unchanged.
            if (!File.Exists(fileName))
                return false;

            // ファイル取り込み
            using (TextFieldParser tfp = new TextFieldParser(new StringReader(CommonUtility.DecryptFileToString(fileName))))
            {
                // CSV読込設定
                tfp.Delimiters = new string[] { "," };
                // Each line is one key,value pair, and assignment overwrites an existing key or
                // adds a new one. A line with one field throws IndexOutOfRangeException, and a
                // non-numeric value throws FormatException from Int32.Parse.
                while (!tfp.EndOfData)
                {
                    string[] buf = tfp.ReadFields();            // 区切り文字で分割

                    // 配列リストを更新(存在しない場合は追加する)
                    authConfigList[buf[0]] = Int32.Parse(buf[1]);
                }
            }
            return true;
        }

        /// <summary>
        /// 認証設定用ファイル書込み
        /// </summary>
        /// <param name="authConfigList"></param>
        /// <param name="fileName"></param>
        [ComVisible(false)]
        public void WriteAuthConfig(Dictionary<string, int> authConfigList, string fileName)
        {
            // 登録が0の場合は、設定ファイルを削除
            if (AuthSetter.GetRegisteredConfigList(authConfigList).Count == 0)
            {
                // Delete
                File.Delete(fileName);
                // File.Delete does not throw when the file is already absent.
                return;
            }

            // Every entry is written, zeros included, one line each, such as "pw,1" or "otp,0".
            StringBuilder buf = new StringBuilder();
            foreach (var config in authConfigList)
            {
                buf.AppendLine(config.Key + "," + config.Value);
            }
            CommonUtility.EncryptStringToFile(buf.ToString(), fileName);
        }
        
        /// <summary>
        /// 認証設定値の取得
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetAuthConfigValue(string fileName, string key)
        {
            // A fresh AuthSetter gives defaults of 0, and the read result is ignored, so a missing
            // file yields 0. A key outside the defaults and the file throws KeyNotFoundException.
            var auth = new AuthSetter();
            auth.ReadAuthConfig(auth.AuthConfigList, fileName);
            return auth.AuthConfigList[key];
        }
        
        /// <summary>
        /// 認証設定値の取得(１つでも有効であれば認証有とみなすケース用)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="keyStr"></param>
        /// <returns></returns>
        public int GetAuthConfigValueOne(string fileName, string keyStr)
        {
            // Each key sets a bit by its position in keyStr: first 0x01, second 0x02, third 0x04.
            // For "pw,otp" with pw=1 and otp=0 the result is 0x01, and with both non-zero it is
            // 0x03. A fourth key throws IndexOutOfRangeException.
            int[] nums = new int[] { 0x01, 0x02, 0x04 };
            int ret = 0;
            var auth = new AuthSetter();
            // Returns -1 so a missing file differs from a result of 0, where no listed method is
            // enabled.
            if (!auth.ReadAuthConfig(auth.AuthConfigList, fileName))
                return -1;

            string[] keys = keyStr.Split(',');
            int idx = 0;
            foreach (string key in keys)
            {
                if (auth.AuthConfigList[key] != 0)
                    ret |= nums[idx];
                idx += 1;
            }
            return ret;
        }
        
    }   // End-of-Class AuthSetter

}
