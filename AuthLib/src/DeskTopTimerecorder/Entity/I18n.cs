/*
 * Looks up localized message text and product names, and saves server-provided messages to disk.
 * Messages live in an XML file under a common data folder, made of message elements with
 * propertiekey and content attributes; when that file is absent, lookups read the embedded
 * InitialStrings resource instead. SaveI18nMessageFile fetches the list and MakeI18nMessageFile
 * writes it, and the GetMessage overloads read it. Writes and reads share one lock, so they don't
 * overlap within this process. Product names come from string resources keyed with the RES_ prefix
 * and values taken from the settings.
 */
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DeskTopTimerecorder.Entity
{
    /// <summary>
    /// 多言語化管理クラス
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class I18n : II18n
    {
        /// <summary>
        /// 製品の概要名取得Key
        /// </summary>
        public const string RESOURCES_KEY = "RES_";

        #region メッセージファイル
        /// <summary>
        /// Name of the common data subfolder that holds the message file; this same string instance
        /// is also the lock object for every read and write of that file.
        /// </summary>
        public static readonly string BaseDirName = "string";

        /// <summary>
        /// 多言語リソースファイルキー=PropertieKeyの値が除かれている定数からメッセージ取得
        /// </summary>
        public struct PropertySubKey
        {
            /// <summary>
            /// Prefixes joined in front of a message code to form a key: GetMessage(string) always
            /// adds AuthLib, and GetLocaleString adds CP.
            /// </summary>
            public const string AuthLib = "AuthLib.";
            public const string AuthMgr = "AuthMgr.";
            public const string License = "License.";
            public const string CP = "CP.";
            public const string HTLogger = "HTLogger.";
            public const string HTClientUpdater = "HTClientUpdater.";
        }
        // 言語ファイル構造定義
        private const string tagMessages = "messages";
        /// <summary>
        /// Element and attribute names shared by the writer and the readers; changing one makes
        /// lookups in already saved files fall back to their default.
        /// </summary>
        private const string tagMessage = "message";
        private const string tagPropertieKey = "propertiekey";
        private const string tagContent = "content";

        /// <summary>
        /// メッセージ保存ファイル名
        /// </summary>
        public const string fileName = "i18n";

        // プロパティキー
        private const string messagePropertieKey = "ClientApp.";
        // メッセージ取得用デフォルト
        public static readonly string LOCAL_MESSAGE_KEY_NOTHING = "-";
        #endregion
        
        #region II18n メンバ

        /// <summary>
        /// 単言語化文字列を返します
        /// </summary>
        /// <param name="key">i18n0000</param>
        /// <returns></returns>
        public string GetLocaleString(string key)
        {
            // Passing an explicit array selects the params overload, so key "i18n0000" is looked
            // up as "ClientApp.CP.i18n0000" and falls back to "CP.i18n0000".
            return GetMessage(new string[] { I18n.PropertySubKey.CP, key });
        }
        
        /// <summary>
        /// 製品の概要名を取得し、返します。
        /// </summary>
        /// <returns></returns>
        public string GetProductNameString()
        {
            return GetProductNameCP();
        }

        /// <summary>
        /// I18nファイル作成
        /// </summary>
        /// <param name="i18nDTOList"></param>
        public static void MakeI18nMessageFile(List<I18nDTO> i18nDTOList)
        {
            MakeI18nMessageFile(I18n.BaseDirName, fileName, i18nDTOList);
        }

        /// <summary>
        /// I18nファイル作成
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="file"></param>
        /// <param name="i18nDTOList"></param>
        public static void MakeI18nMessageFile(string dir, string file, List<I18nDTO> i18nDTOList)
        {
            // A null or empty list leaves any existing file untouched instead of writing an empty
            // messages element.
            if (i18nDTOList == null || i18nDTOList.Count() == 0)
            {
                return;
            }

            // ドキュメントを作成する
            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "true"),
                new XElement(tagMessages)
                );

            foreach (I18nDTO item in i18nDTOList)
            {
                XElement node = new XElement(tagMessage);
                // 戻り値用ドキュメントに追加情報を作成する
                doc.Element(tagMessages).Add(node);

                // A null key or content means SetAttributeValue adds no attribute, and a lookup
                // that reaches a message without propertiekey throws and returns its default.
                node.SetAttributeValue(tagPropertieKey, item.PropertieKey);
                node.SetAttributeValue(tagContent, item.Content);
            }

            var folderPath = CommonUtility.GetCommonDataFolder(dir);
            // Same lock the readers take, so a load in this process waits until the save has
            // finished.
            lock (I18n.BaseDirName)
            {
                doc.Save(Path.Combine(folderPath, file));
            }
        }

        /// <summary>
        /// 多言語メッセージを生成する
        /// </summary>
        public static string GetMessage(params string[] args)
        {
            // With no args the code stays empty, and the lookup then returns that empty string as
            // its default.
            string code = string.Empty;
            if (args != null && args.Length > 0)
            {
                code = string.Join(string.Empty, args);
            }
            // Four strings bind to the overload that adds "ClientApp.", because it needs no
            // optional argument; they do not reach the five-parameter overload.
            return GetMessage(I18n.BaseDirName, fileName, code, code); // 多言語ファイル名指定しない
        }

        /// <summary>
        /// A single string argument binds here rather than to the params overload, so "233" becomes
        /// "AuthLib.233", which is also the text returned when no entry matches.
        /// </summary>
        public static string GetMessage(string key)
        {
            key = PropertySubKey.AuthLib + key;
            return GetMessage(I18n.BaseDirName, fileName, key, key); // 多言語ファイル名指定しない
        }

        /// <summary>
        /// Adds the same AuthLib prefix, but returns the caller's default when the entry is
        /// missing.
        /// </summary>
        public static string GetMessage(string key, string defaultMessage)
        {
            key = PropertySubKey.AuthLib + key;
            return GetMessage(I18n.BaseDirName, fileName, key, defaultMessage); // 多言語ファイル名指定しない
        }

        /// <param name="dir"></param>
        /// <param name="file"></param>
        /// <param name="key"></param>
        /// <param name="defaultMessage"></param>
        /// <returns></returns>
        public static string GetMessage(string dir, string file, string key, string defaultMessage = "-")
        {
            if (string.IsNullOrEmpty(key))
            {
                return defaultMessage;
            }

            XDocument doc = null;
            var filepath = Path.Combine(CommonUtility.GetCommonDataFolder(dir), file);
            if (!File.Exists(filepath))
            {
                using (var stream = new MemoryStream(AuthLib.Properties.Resources.InitialStrings))
                {
                    doc = XDocument.Load(stream);
                }
            }
            else
            {
                // ファイルからi18n情報を取得する
                lock (I18n.BaseDirName)
                {
                    doc = XDocument.Load(filepath);
                }
            }

            key = messagePropertieKey + key;
            if (doc == null)
            {
                return defaultMessage;
            }

            string value = string.Empty;
            // A missing messages root, no matching message, or a message lacking propertiekey
            // before the match all throw inside this block and yield defaultMessage.
            try
            {
                // First wins when several messages share a key, so any later duplicates are
                // ignored.
                value = doc.Element(tagMessages).Elements(tagMessage)
                   .Where(node => (node.Attribute(tagPropertieKey).Value == key))
                   .First().Attribute(tagContent, defaultMessage);
            }
            catch
            {
                value = defaultMessage;
            }

            return value;
        }

        /// <summary>
        /// Reads the application's string resources: a null or empty key gives "-", and a missing
        /// or empty resource or any exception gives back the key itself, so the result is never
        /// null.
        /// </summary>
        public static string GetLocalMessage(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return LOCAL_MESSAGE_KEY_NOTHING;
            }

            try
            {
                // 多言語ファイルキーで取得する
                var retVal = AuthLib.Properties.Resources.ResourceManager.GetString(key);
                if (string.IsNullOrEmpty(retVal))
                {
                    return key;
                }
                else
                {
                    return retVal;
                }
            }
            catch
            {
                return key;
            }
        }

        /// <summary>
        /// リソースから文字列を取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string _GetLocalMessage(string key)
        {
            return AuthLib.Properties.Resources.ResourceManager.GetString(key);
        }

        /// <summary>
        /// メッセージファイルの存在チェック
        /// </summary>
        /// <returns></returns>
        public static bool IsMessageFileExists()
        {
            // Checks the same path that the lookups and MakeI18nMessageFile(list) use.
            return File.Exists(Path.Combine(CommonUtility.GetCommonDataFolder(I18n.BaseDirName), fileName));
        }

        /// <param name="dir"></param>
        /// <param name="file"></param>
        /// <param name="mainKey"></param>
        /// <param name="subKey"></param>
        /// <param name="defaultMessage"></param>
        /// <returns></returns>
        public static string GetMessage(string dir, string file, string mainKey, string subKey, string defaultMessage = "-")
        {
            if (string.IsNullOrEmpty(subKey))
            {
                return defaultMessage;
            }

            XDocument doc = null;
            var filepath = Path.Combine(CommonUtility.GetCommonDataFolder(dir), file);
            if (!File.Exists(filepath))
            {
                using (var stream = new MemoryStream(AuthLib.Properties.Resources.InitialStrings))
                {
                    doc = XDocument.Load(stream);
                }
            }
            else
            {
                // ファイルからi18n情報を取得する
                lock (I18n.BaseDirName)
                {
                    doc = XDocument.Load(filepath);
                }
            }

            string key = mainKey + subKey;
            if (doc == null)
            {
                return defaultMessage;
            }

            string value = string.Empty;
            try
            {
                value = doc.Element(tagMessages).Elements(tagMessage)
                   .Where(node => (node.Attribute(tagPropertieKey).Value == key))
                   .First().Attribute(tagContent, defaultMessage);
            }
            catch
            {
                value = defaultMessage;
            }

            return value;
        }

        /// <summary>
        /// Fetches messages for the current user's company code and user id, and saves them when
        /// any arrive. Returns false only when no file exists yet and nothing was fetched; when a
        /// file is already present, an empty fetch keeps the old file and still returns true.
        /// </summary>
        public static bool SaveI18nMessageFile(SettingDTO settingDTO)
        {
            List<I18nDTO> i18nDTOList = null;
            NetworkController networkController = new NetworkController(settingDTO);
            i18nDTOList = networkController.GetLocaleStringList(AuthLib.Settings.UserDTO.CompanyCode, AuthLib.Settings.UserDTO.UserId.ToString());

            if (!IsMessageFileExists())
            {
                if (i18nDTOList == null || i18nDTOList.Count() == 0)
                {
                    return false;
                }
            }

            if (i18nDTOList != null && i18nDTOList.Count() > 0)
            {
                // メッセージファイル保存
                MakeI18nMessageFile(i18nDTOList);
            }

            return true;
        }

        /// <summary>
        /// 多言語メッセージを生成する
        /// </summary>
        public static string GetMessageByProduct(string localStringKey)
        {
            // 製品番号取得
            var productNumber = AuthLib.Settings.getConfig(true).ProductNumber;
            return GetLocalMessage(RESOURCES_KEY + productNumber + "_" + localStringKey);
        }

        public static string GetMessageByProductName(string localStringKey)
        {
            var productNumber = AuthLib.Settings.SettingDTO.ProductNumber;
            return GetLocalMessage(RESOURCES_KEY + productNumber + "_" + localStringKey);
        }

        /// <summary>
        /// Uses the product kind alone, giving the key "RES_" + ProductKind.
        /// </summary>
        public static string GetMessageByProduct()
        {
            // 種別取得
            var productKind = AuthLib.Settings.getConfig(true).ProductKind;
            return GetLocalMessage(RESOURCES_KEY + productKind);
        }

        public static string GetMessageByProductName()
        {
            var productKind = AuthLib.Settings.SettingDTO.ProductKind;
            return GetLocalMessage(RESOURCES_KEY + productKind);
        }

        //----------------------------------
        // プロダクト（種別&名称）取得
        //----------------------------------

        public static string GetProductName(SettingDTO settingDTO, string localStringKey)
        {
            // 製品番号取得
            var key = RESOURCES_KEY + settingDTO.ProductNumber + "_" + localStringKey;
            var productName = AuthLib.Properties.Resources.ResourceManager.GetString(key);
            if (string.IsNullOrEmpty(productName))
            {
                return string.Empty;
            }

            // 種別取得
            key = RESOURCES_KEY + settingDTO.ProductKind;
            var productKind = AuthLib.Properties.Resources.ResourceManager.GetString(key)?.Trim();
            if (!string.IsNullOrEmpty(productKind))
            {
                productKind += " ";
            }

            return productKind + productName;
        }

        /// <summary>
        /// プロダクトの概要（種別＋名称）を取得する
        /// </summary>
        public static string GetFullProductName()
        {
            var productName = I18n.GetMessageByProductName("00001");
            var productKind = I18n.GetMessageByProductName().Trim();
            productKind = string.IsNullOrEmpty(productKind) ? productKind : productKind + " ";
            var retVal = productKind + productName;
            return retVal;
        }

        /// <summary>
        /// CPの製品名称を取得する
        /// </summary>
        public static string GetProductNameCP()
        {
            try
            {
                // 「プロダクト(種別＋名称)」の形式で返す
                SettingDTO settingDTO = AuthLib.Settings.getConfig(false);

                //----------------------------------
                // 名称
                //----------------------------------
                // 製品番号取得
                var productNumber = settingDTO.ProductNumber;
                var productNameKey = RESOURCES_KEY + productNumber + "_" + "00001";   // i18nのProductName
                var productName = I18n.GetLocalMessage(productNameKey);

                //----------------------------------
                // 種別
                //----------------------------------
                // 種別取得
                var productKind = settingDTO.ProductKind;
                var productKindKey = RESOURCES_KEY + productKind;    // i18nのProduct
                var productKindName = I18n.GetLocalMessage(productKindKey);
                productKindName = string.IsNullOrEmpty(productKindName) ? productKindName : productKindName + " ";

                return productKindName + productName;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 製品SPかSLで指定するkey値を取得する
        /// </summary>
        public static string GetMessageKey(string localStringKeyTELLEDEX, string localStringKeySL)
        {
            if (!AuthLib.Settings.UserDTO.IsSP)
            {
                return localStringKeySL;
            }
            else
            {
                return localStringKeyTELLEDEX;
            }
        }
        #endregion
    }
}
