/*
 * Shared static helpers for a Windows Forms desktop client. They create data folders under the
 * common application data directory and set their access rules, read and write XML-serialized
 * objects (plain, Base64 or through the AuthLib encrypter), retry file operations, show message
 * boxes on the right UI thread, and synchronise one-time-password and combination settings with a
 * server. Per-user data lives under FOLDER_AUTH_DATA in a folder named by the user's SID, with
 * usr, otp and config subfolders; the all-user sync methods find users by scanning for usr folders
 * and write otp and config beside them. Encrypted files all pass through EncryptStringToFile and
 * DecryptFileToString, so the DTO readers, writers and OTP code share one on-disk format. Several
 * folder getters create missing folders as a side effect, and they set access rules only when they
 * create a folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Deployment.Application;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using DeskTopTimerecorder.Entity;
using AuthLib;
using AuthLib.SessionLog;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Control;
namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// 共通部品
    /// </summary>
    public class CommonUtility
    {
        /// <summary>
        /// データフォルダ名
        /// </summary>
        public const string FOLDER_NAME_KOTSL = "kotsl.example";
        /// <summary>
        /// アプリ名ディレクトリ
        /// </summary>
        public const string FOLDER_NAME_KOTSL_AUTHMGR = "authmgr";
        /// <summary>
        /// ログファイルディレクトリ
        /// </summary>
        public const string FOLDER_NAME_KOTSL_AUTHMGR_LOG = "log";
        /// <summary>
        /// ダウンロードディレクトリ
        /// </summary>
        public const string FOLDER_NAME_KOTSL_AUTHMGR_DOWNLOAD = "download";
        /// <summary>
        /// 取得間隔
        /// </summary>
        public const int FILE_IO_INTERVAL = 1000;
        /// <summary>
        /// リトライ回数
        /// </summary>
        public const int FILE_IO_RETRY_COUNT = 10;
        /// <summary>
        /// Win32 API Error Cod e - ERROR_NOT_ENOUGH_MEMORY
        /// is documented at:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms681381.aspx
        /// </summary>
        private const int ERROR_NOT_ENOUGH_MEMORY = 122;

        /// <summary>
        /// データフォルダ
        /// </summary>
        public const string FOLDER_DATA = "authmgr.example";
        /// <summary>
        /// Name of the per-user authentication data root under the common application data folder.
        /// GetUserDataFolder, the all-user sync loops, GetAuthLogUser, sidToUserDTO and
        /// SendSessionLog all put each user's data in a child folder named by a SID string, which
        /// holds usr, otp and config subfolders.
        /// </summary>
        public readonly static string FOLDER_AUTH_DATA = "authdata.example";

        /// <summary>
        /// PROGRAMDATAフォルダ
        /// </summary>
        public readonly static string FOLDER_PROGRAMDATA = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// アプリ用PROGRAMDATAフォルダ
        /// </summary>
        public readonly static string FOLDER_KOTSL = System.IO.Path.Combine(FOLDER_PROGRAMDATA, FOLDER_NAME_KOTSL);

        /// <summary>
        /// authmgrフォルダ
        /// </summary>
        public readonly static string FOLDER_KOTSL_AUTHMGR = System.IO.Path.Combine(FOLDER_KOTSL, FOLDER_NAME_KOTSL_AUTHMGR);
        /// <summary>
        /// logフォルダ
        /// </summary>
        public readonly static string FOLDER_KOTSL_AUTHMGR_LOG = System.IO.Path.Combine(FOLDER_KOTSL_AUTHMGR, FOLDER_NAME_KOTSL_AUTHMGR_LOG);

        /// <summary>
        /// downloadフォルダ
        /// </summary>
        public readonly static string FOLDER_KOTSL_AUTHMGR_DOWNLOAD = System.IO.Path.Combine(FOLDER_KOTSL_AUTHMGR, FOLDER_NAME_KOTSL_AUTHMGR_DOWNLOAD);

        /// <summary>
        /// authdata用PROGRAMDATAフォルダ
        /// </summary>
        public readonly static string FOLDER_AUTH_DATA_PATH = System.IO.Path.Combine(FOLDER_PROGRAMDATA, FOLDER_AUTH_DATA);

        /// <summary>
        /// InfoBoxのハンドラ
        /// </summary>
        public static Action<IWin32Window, string, string> AlertHandler = null;
        /// <summary>
        /// When set, this replaces the default error box. AlertError passes the caption through
        /// unchanged, which may be null, because only DefaultAlertError substitutes the product
        /// name for null.
        /// </summary>
        public static Action<IWin32Window, string, string> AlertErrorHandler = null;
        /// <summary>
        /// When set, this replaces the default Yes/No confirmation, and its DialogResult is
        /// returned straight from Confirm. Like the alert handlers it is a plain static field, so
        /// one assignment affects every later call in the process.
        /// </summary>
        public static Func<IWin32Window, string, string, DialogResult> ConfirmHandler = null;

        /// <summary>
        /// SID 名の使用タイプ
        /// </summary>
        [ComVisible(false)]
        public enum SID_NAME_USE
        {
            /// <summary>
            /// Values mirror the native enumeration that LookupAccountName writes through its out
            /// parameter. Numbering starts at 1 and each later member takes the next integer, so
            /// SidTypeLabel is 10. Reordering or inserting members would shift those values.
            /// </summary>
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer,
            SidTypeLabel
        }

        /// <summary>
        /// オブジェクトをXMLファイルに保存する
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="inObject"></param>
        public static void SaveObjectToXmlFile(string filePath, object inObject)
        {
            // File.Create truncates or creates the file before the serializer runs. If inObject is
            // null, GetType throws only after the file has already been emptied.
            using (var stream = System.IO.File.Create(filePath))
            {
                var serializer = new XmlSerializer(inObject.GetType());
                serializer.Serialize(stream, inObject);
            }
        }

        /// <summary>
        /// XMLファイルからオブジェクトを読み込む
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static T LoadObjectFromXmlFile<T>(string filePath) where T : new()
        {
            // A missing file yields a freshly constructed T rather than null, which is why T needs
            // a parameterless constructor. Callers cannot tell a missing file from a default
            // object.
            if (!System.IO.File.Exists(filePath)) return new T();
            using (var stream = System.IO.File.OpenRead(filePath))
            {
                // Malformed XML surfaces as an InvalidOperationException from Deserialize and is
                // not caught here.
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// 復号可否判断（Base64）
        /// </summary>
        /// <param name="encryptString">暗号化文字列</param>
        /// <returns>復号可 or NG</returns>
        public static bool IsEncryptedBase64String(string encryptString)
        {
            // Only checks that the input is valid Base64 whose bytes give a non-empty UTF-8
            // string; nothing is decrypted. Null or malformed input throws inside the try and is
            // swallowed, leaving false. An empty string decodes to zero bytes, which also gives
            // false. For example, "YWJj" gives true because it decodes to "abc".
            var isEncrypt = false;
            try
            {
                //Base64
                var byteEncryptString = Convert.FromBase64String(encryptString);
                // Invalid UTF-8 sequences do not throw, because GetString substitutes replacement
                // characters. Any non-empty byte array therefore counts as decodable.
                isEncrypt = !string.IsNullOrEmpty(Encoding.UTF8.GetString(byteEncryptString));

            }
            catch
            {

            }
            return isEncrypt;
        }

        /// <summary>
        /// 復号処理（Base64）
        /// </summary>
        /// <param name="encryptString"></param>
        /// <returns></returns>
        public static string DecryptBase64String(string encryptString)
        {
            // The work is Base64 decoding followed by UTF-8 conversion, so "YWJj" returns "abc".
            // Null or malformed input is logged and yields null, so callers must handle a null
            // result.
            string result = null;
            try
            {
                //Base64
                var byteEncryptString = Convert.FromBase64String(encryptString);
                result = Encoding.UTF8.GetString(byteEncryptString);

            }
            catch (Exception ex)
            {
                // Attaching the input to Exception.Data makes it travel with the exception handed
                // to WriteErrorLog, next to the stack trace.
                ex.Data.Add("encryptString", encryptString);
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog(ex);
                return null;
            }
            return result;
        }
        /// <summary>
        /// 暗号処理（Base64）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EncryptBase64String(string str)
        {
            // Inverse of DecryptBase64String: the UTF-8 bytes are Base64-encoded, so "abc" becomes
            // "YWJj". A null input makes GetBytes throw, which is logged and returns an empty
            // string. An empty input also returns an empty string, so the caller sees the same
            // result for both.
            var result = "";
            try
            {
                //Base64
                result = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
            }
            catch (Exception ex)
            {
                ex.Data.Add("str", str);
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog(ex);
                return "";
            }
            return result;
        }

        /// <summary>
        /// Fileチェック
        /// </summary>
        public static bool FileExsists(string filePath)
        {
            // Thin wrapper over File.Exists, which returns false rather than throwing for null,
            // empty or malformed paths and for paths the process cannot access.
            if (System.IO.File.Exists(filePath))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="data"></param>
        /// <param name="filePath"></param>
        public static void EncryptStringToFile(string data, string filePath)
        {
            // A new AdaptedEncrypter is created on every call and used through the IAuthLib
            // interface. DecryptFileToString uses the same class, so the write and read formats
            // stay paired.
            IAuthLib encrypter = new AdaptedEncrypter();
            encrypter.EncryptStringToFile(data, filePath);
        }

        /// <summary>
        /// 復号化
        /// </summary>
        /// <param name="filePath"></param>
        public static string DecryptFileToString(string filePath)
        {
            // Every encrypted file read in this class (usr, otp, DTO files) comes through here.
            // Changing the encrypter type here but not in EncryptStringToFile would make existing
            // files unreadable.
            IAuthLib encrypter = new AdaptedEncrypter();
            return encrypter.DecryptFileToString(filePath);
        }


        /// <summary>
        /// Xmlファイルから指定したDTOインスタンスを作成する。<br/>
        /// 暗号化されたXmlファイルからインスタンスを作成する。
        /// </summary>
        /// <param name="filePath">作成対象のXmlファイルパス</param>
        /// <returns>作成したDTOインスタンス</returns>
        public static T MakeDTOInstanceFromXMLDataFile<T>(string filePath)
        {
            // A missing file returns default(T), which is null for reference DTOs such as UserDTO;
            // the sync loops rely on this null to skip folders without a usr file. An existing
            // file is decrypted to a string, turned back into UTF-8 bytes and deserialized from
            // memory. Malformed XML throws to the caller.
            string data = null;
            if (!FileExsists(filePath)) return default(T);
            data = DecryptFileToString(filePath);
            using (var outMemStream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(outMemStream);
            }
        }

        /// <summary>
        /// Xmlファイルから指定したDTOインスタンスを作成する。<br/>
        /// 暗号化されていないXmlファイルからインスタンスを作成する。
        /// </summary>
        /// <param name="filePath">作成対象のXmlファイルパス</param>
        /// <returns>作成したDTOインスタンス</returns>
        public static T MakeDTOInstanceFromXMLDataFileNoDecrypt<T>(string filePath)
        {
            // Same as MakeDTOInstanceFromXMLDataFile but reads the file as plain text.
            // File.ReadAllText honours a byte-order mark if one is present, and the text is then
            // re-encoded as UTF-8 for the serializer.
            string data = null;
            if (!FileExsists(filePath)) return default(T);
            data = File.ReadAllText(filePath, Encoding.UTF8);
            using (var outMemStream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                return (T)xmlSerializer.Deserialize(outMemStream);
            }
        }

        /// <summary>
        /// Xmlファイルから指定したDTOのリストインスタンスを作成する。<br/>
        /// 暗号化されたXmlファイルからインスタンスを作成する。
        /// </summary>
        /// <param name="filePath">作成対象のXmlファイルパス</param>
        /// <returns>作成したDTOリスト</returns>
        public static List<T> MakeDTOListFromXMLDataFile<T>(string filePath)
        {
            // A missing file returns an empty list rather than null, unlike the single-DTO reader,
            // so callers can iterate without a null check. The expected root element is the one
            // List<T> produces, which matches what MakeXMLDataFileFromDTOList writes.
            string data = null;
            if (!FileExsists(filePath)) return new List<T>();
            data = DecryptFileToString(filePath);
            using (var outMemStream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                var xmlSerializer = new XmlSerializer(typeof(List<T>));
                return (List<T>)xmlSerializer.Deserialize(outMemStream);
            }
        }

        /// <summary>
        /// dtoで指定されたDTOインスタンスから暗号化したXMLファイルを新規作成する。
        /// </summary>
        /// <param name="dto">作成の元になるDTOインスタンス</param>
        /// <param name="filePath">作成対象のXmlファイルパス</param>
        /// <returns>作成した場合はtrue</returns>
        /// <exception cref="Exception">ファイル作成、システムエラーなど</exception>
        public static bool MakeXMLDataFileFromDTO<T>(T dto, string filePath)
        {
            // Serializes into memory, reads the text back, then hands the whole string to
            // EncryptStringToFile, so the plain XML never reaches disk. The return value is always
            // true, and failures surface as exceptions. A null dto throws at GetType before
            // anything is written.
            var dataString = "";

            var serializer = new XmlSerializer(dto.GetType());
            using (MemoryStream memStream = new MemoryStream())
            {
                using (StreamReader sr = new StreamReader(memStream))
                using (StreamWriter sw = new StreamWriter(memStream))
                {
                    // After Serialize, the stream position sits at the end of the XML. The rewind
                    // that follows is what lets ReadToEnd return the text instead of an empty
                    // string. Disposing the writer and the reader closes memStream, so the text
                    // must be read inside this block.
                    serializer.Serialize(sw, dto);

                    //シークを先頭に戻す
                    memStream.Seek(0, SeekOrigin.Begin);

                    //テキストとして読み込む
                    dataString = sr.ReadToEnd();
                }
            }

            // This is the only write to filePath, so a failure anywhere above leaves any existing
            // file untouched.
            EncryptStringToFile(dataString, filePath);

            return true;
        }
        /// <summary>
        /// List counterpart of MakeXMLDataFileFromDTO, using the same serialize, rewind and encrypt
        /// sequence. The root element comes from the list's runtime type, matching what
        /// MakeDTOListFromXMLDataFile&lt;T&gt; expects. A null list throws at GetType; an empty
        /// list is written as an empty root element and reads back as an empty list.
        /// </summary>
        public static bool MakeXMLDataFileFromDTOList<T>(List<T> list, string filePath)
        {
            var dataString = "";

            var serializer = new XmlSerializer(list.GetType());
            using (MemoryStream memStream = new MemoryStream())
            {
                using (StreamReader sr = new StreamReader(memStream))
                using (StreamWriter sw = new StreamWriter(memStream))
                {
                    serializer.Serialize(sw, list);

                    //シークを先頭に戻す
                    memStream.Seek(0, SeekOrigin.Begin);

                    //テキストとして読み込む
                    dataString = sr.ReadToEnd();
                }
            }

            EncryptStringToFile(dataString, filePath);

            return true;
        }
        /// <summary>
        /// DTOプロパティ名とパラメータ名の対応情報マップを返却する。
        /// </summary>
        /// <param name="dtoType">DTOのType</param>
        /// <returns>Key：パラメータ名、Value：プロパティ名</returns>
        private static Dictionary<string, string> GetParamNameToPropertyMap(Type dtoType)
        {
            // Looks up, by reflection, a public method named GetResponseParamNameToPropertyNameMap
            // on the DTO type and invokes it with no target and no arguments. This works only if
            // that method is static, parameterless and returns Dictionary<string,string>. Any
            // other shape (instance method, wrong return type, overloads that make the lookup
            // ambiguous) throws inside the try, is logged with the type attached and yields null.
            // A missing method also yields null.
            Dictionary<string, string> result = null;
            try
            {
                if (dtoType == null) return null;
                var methodInfoPropertyMap = dtoType.GetMethod("GetResponseParamNameToPropertyNameMap");
                if (methodInfoPropertyMap == null) return null;

                //パラメータとプロパティ名の対応情報を取得する
                result = (Dictionary<string, string>)methodInfoPropertyMap.Invoke(null, null);

            }
            catch (Exception ex)
            {
                ex.Data.Add("dtoType", dtoType);
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog(ex);
            }
            return result;
        }

        /// <summary>
        /// パラメータ名からプロパティ名を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetPropertyNameFromParamName(Type dtoType, string paramName)
        {
            // Maps a server response parameter name to a DTO property name through the type's own
            // map, which is rebuilt by reflection on every call. A null or empty paramName, a
            // missing or empty map, or an unknown key all return an empty string. Any exception is
            // annotated and swallowed, and also gives an empty string, so callers treat "" as no
            // match.
            try
            {
                //未指定
                if (string.IsNullOrEmpty(paramName)) return "";
                //マップ取得
                var propertyNameMap = GetParamNameToPropertyMap(dtoType);
                //マップ存在チェック
                if (propertyNameMap == null || propertyNameMap.Count <= 0 || !propertyNameMap.ContainsKey(paramName)) return "";
                //プロパティ名返却
                return propertyNameMap[paramName];
            }
            catch (Exception ex)
            {
                ex.Data.Add("dtoType", dtoType.Name);
                ex.Data.Add("paramName", paramName);
            }

            return "";
        }


        /// <summary>
        /// Splits on one delimiter and converts each piece to T with the converter from
        /// GetConverter. Null input gives null and an empty string gives an empty array. An
        /// unsupported T, or any piece that fails to convert, makes the whole call return null
        /// rather than a partial array. Example: "1,2,3" with ',' and int gives {1,2,3}, while
        /// "1,x,3" returns null because "x" is not an Int32.
        /// </summary>
        public static T[] StringDivideToArray<T>(string data, char delimiterChar)
        {

            T[] result = null;

            try
            {
                if (data == null) return null;
                if (data == "") return new T[] { };
                string[] strs = data.Split(delimiterChar);
                TypeConverter conv = GetConverter(typeof(T));
                if (conv == null || !conv.CanConvertFrom(typeof(string))) return null;
                result = new T[strs.Length];
                for (int i = 0; i < strs.Length; i++)
                {
                    result[i] = (T)conv.ConvertFromString(strs[i]);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return result;
        }
        /// <summary>
        /// Returns a new converter only for the built-in numeric types, string, bool, char and
        /// DateTime, matched by exact Type. Enums, nullable types and every other type get null,
        /// which StringDivideToArray turns into a null result.
        /// </summary>
        public static TypeConverter GetConverter(Type type)
        {
            if (type == typeof(System.Byte)) return new ByteConverter();
            if (type == typeof(System.Decimal)) return new DecimalConverter();
            if (type == typeof(System.Double)) return new DoubleConverter();
            if (type == typeof(System.Int16)) return new Int16Converter();
            if (type == typeof(System.Int32)) return new Int32Converter();
            if (type == typeof(System.Int64)) return new Int64Converter();
            if (type == typeof(System.SByte)) return new SByteConverter();
            if (type == typeof(System.Single)) return new SingleConverter();
            if (type == typeof(System.UInt16)) return new UInt16Converter();
            if (type == typeof(System.UInt32)) return new UInt32Converter();
            if (type == typeof(System.UInt64)) return new UInt64Converter();
            if (type == typeof(System.String)) return new StringConverter();
            if (type == typeof(System.Boolean)) return new BooleanConverter();
            if (type == typeof(System.Char)) return new CharConverter();
            if (type == typeof(System.DateTime)) return new DateTimeConverter();
            return null;
        }
        /// <summary>
        /// 指定したフォルダの取得
        /// </summary>
        /// <returns>取得できなかった場合はNull</returns>
        public static string GetTempFolder(string inPrefix, int inMaxRetry = 1000)
        {
            // Probes the temp folder for prefix000, prefix001 and so on, then creates and returns
            // the first name that does not exist yet. For example, with prefix "job" and folders
            // job000 and job001 present, it creates and returns job002. It returns null if every
            // candidate up to inMaxRetry - 1 exists, or if inMaxRetry is zero or negative. Under
            // the default limit, numbers 0 to 999 all fit the three-digit format.
            string result = null;
            var tempPath = System.IO.Path.GetTempPath();
            for (var i = 0; i < inMaxRetry; i++)
            {
                var targetFolder = System.IO.Path.Combine(tempPath, inPrefix + i.ToString("000"));
                if (!System.IO.Directory.Exists(targetFolder))
                {
                    System.IO.Directory.CreateDirectory(targetFolder);
                    result = targetFolder;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// アプリケーション共通のデータ保存フォルダの取得
        /// </summary>
        /// <returns>取得できなかった場合はNULL</returns>
        public static string GetCommonDataFolder(string inSubFolder = null)
        {
            // The root is FOLDER_DATA under the common application data folder. The built-in Users
            // group is granted Modify only when this call creates the root; an existing root keeps
            // its rules. A sub-folder gets no rule of its own and relies on inheritance, since
            // AddUserRightsToFolder sets container and object inheritance. Creation failures
            // surface as exceptions.
            var commonDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FOLDER_DATA);
            if (!System.IO.Directory.Exists(commonDataFolder))
            {
                System.IO.Directory.CreateDirectory(commonDataFolder);
                AddUserRightsToFolder(commonDataFolder, WellKnownSidType.BuiltinUsersSid, FileSystemRights.Modify);
            }
            if (!string.IsNullOrEmpty(inSubFolder))
            {
                commonDataFolder = System.IO.Path.Combine(commonDataFolder, inSubFolder);
                if (!System.IO.Directory.Exists(commonDataFolder))
                {
                    System.IO.Directory.CreateDirectory(commonDataFolder);
                }
            }
            return commonDataFolder;
        }

        /// <summary>
        /// アプリケーション共通のデータ保存フォルダの取得（呼び出し時の名称指定）
        /// </summary>
        /// <returns>取得できなかった場合はNULL</returns>
        public static string GetCommonDataFolder(string parentFolder, string subFolder = null)
        {
            // Same as the one-argument overload, except the caller names the top folder. A call
            // with a single string binds to the other overload, because C# prefers the candidate
            // that needs no default arguments. To reach this overload, pass a sub-folder too or
            // name the parentFolder argument.
            var commonDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), parentFolder);
            if (!System.IO.Directory.Exists(commonDataFolder))
            {
                System.IO.Directory.CreateDirectory(commonDataFolder);
                AddUserRightsToFolder(commonDataFolder, WellKnownSidType.BuiltinUsersSid, FileSystemRights.Modify);
            }
            if (!string.IsNullOrEmpty(subFolder))
            {
                commonDataFolder = System.IO.Path.Combine(commonDataFolder, subFolder);
                if (!System.IO.Directory.Exists(commonDataFolder))
                {
                    System.IO.Directory.CreateDirectory(commonDataFolder);
                }
            }
            return commonDataFolder;
        }

        /// <summary>
        /// データ保存フォルダの取得
        /// </summary>
        /// <returns>取得できなかった場合はNULL</returns>
        public static string GetProgramDataFolder(string subFolder)
        {
            // Creates the named folder directly under the common application data folder on first
            // use and grants Users Modify only then. Every per-user path in this class starts from
            // GetProgramDataFolder(FOLDER_AUTH_DATA), so each of those calls also makes sure the
            // auth data root exists.
            var commonDataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), subFolder);
            if (!System.IO.Directory.Exists(commonDataFolder))
            {
                System.IO.Directory.CreateDirectory(commonDataFolder);
                AddUserRightsToFolder(commonDataFolder, WellKnownSidType.BuiltinUsersSid, FileSystemRights.Modify);
            }
            return commonDataFolder;
        }

        /// <summary>
        /// ユーザのSIDを取得する。Mono の WindowsIdentity.User は未実装なので、Token(uid)から S-1-5-21-0-0-0-uid を作る
        /// </summary>
        public static SecurityIdentifier GetUserSid(WindowsIdentity identity)
        {
            // Only NotImplementedException selects the fallback; any other exception from
            // identity.User propagates. The resulting string becomes a folder name under
            // FOLDER_AUTH_DATA, so a user's data is found again only if the same SID is produced
            // each time.
            try
            {
                return identity.User;
            }
            catch (NotImplementedException)
            {
                return new SecurityIdentifier("S-1-5-21-0-0-0-" + identity.Token.ToInt64());
            }
        }

        /// <summary>
        /// ユーザデータ保存フォルダの取得
        /// </summary>
        /// <returns>取得できなかった場合はNULL</returns>
        public static string GetUserDataFolder(string subFolder)
        {
            // Builds FOLDER_AUTH_DATA\<SID>\subFolder for the process user, creating folders as
            // needed. The SID folder's rules are replaced only when this call creates it.
            // Inheritance is cut, every existing rule is removed, and then full control goes to
            // SYSTEM and the current user only, inheriting to children. An existing SID folder
            // keeps whatever rules it has. A null subFolder makes Path.Combine throw.
            var currentUser = GetUserSid(WindowsIdentity.GetCurrent());

            var authDataFolder = System.IO.Path.Combine(GetProgramDataFolder(FOLDER_AUTH_DATA), currentUser.ToString());
            if (!System.IO.Directory.Exists(authDataFolder))
            {
                // ディレクトリ作成
                System.IO.Directory.CreateDirectory(authDataFolder);
                // Only PlatformNotSupportedException is swallowed, and any other failure here
                // propagates. Because the folder now exists, later calls skip this block and leave
                // its rules as they are.
                try
                {
                    // SEC作成
                    var sec = System.IO.Directory.GetAccessControl(authDataFolder);
                    // アクセスルールを全て削除
                    PurgeAccessRules(sec);
                    // The purge has already run, so the rules added from here on are kept. Nothing
                    // reaches the disk until SetAccessControl, so a failure before it leaves the
                    // new folder with the rules it inherited on creation.
                    var systemUser = new NTAccount("SYSTEM");
                    AddAccessRule(sec, (SecurityIdentifier)systemUser.Translate(typeof(SecurityIdentifier)));
                    AddAccessRule(sec, currentUser);
                    System.IO.Directory.SetAccessControl(authDataFolder, sec);
                }
                catch (PlatformNotSupportedException)
                {
                    // Mono: フォルダのアクセス権は設定できない
                }
            }
            // The sub-folder is created after the rule setup, so it inherits the SYSTEM and user
            // rules whenever the SID folder was set up by this method.
            var targetDir = System.IO.Path.Combine(authDataFolder, subFolder);
            // Directory がなければ作成する
            if (!System.IO.Directory.Exists(targetDir))
            {
                System.IO.Directory.CreateDirectory(targetDir);
            }

            return targetDir;
        }

        /// <summary>
        /// ディレクトリの作成とアクセス権を設定する
        /// </summary>
        /// <param name="folderPath">ディレクトリのフルパス</param>
        /// <param name="sidType">アクセス権を付与する対象sid</param>
        /// <param name="rights">アクセス権</param>
        /// <returns>なし</returns>
        public static void CreateFolderAndSetAccessControl(string folderPath, WellKnownSidType sidType, FileSystemRights rights)
        {
            // フォルダが存在しなければ作成して
            if (!Directory.Exists(folderPath))
            {
                // Rights are added only when this call creates the folder; an existing folder is
                // left unchanged even if it lacks them.
                Directory.CreateDirectory(folderPath);

                // アクセス権付与
                AddUserRightsToFolder(folderPath, sidType, rights);
            }
        }

        /// <summary>
        /// フォルダ作成（Usersの書込権限あり）
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>作成したフォルダパス</returns>
        public static string CreateFolderAndSetAccessControl(string folderPath)
        {
            // FolderのUsersに書き込み権限を付ける
            CommonUtility.CreateFolderAndSetAccessControl(
                folderPath,
                WellKnownSidType.BuiltinUsersSid,
                FileSystemRights.Write);
            // Grants the Users group Write rather than Modify. The same path is returned whether
            // or not this call created the folder, so the call can be used inline.
            return folderPath;
        }

        /// <summary>
        /// ディレクトリのアクセスルールを全て削除
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        public static void PurgeAccessRules(DirectorySecurity sec)
        {
            // Identities are collected from both explicit and inherited rules first.
            // SetAccessRuleProtection(true, false) then disables inheritance and drops inherited
            // rules without copying them, and purging each identity removes the explicit ones. The
            // result is an empty rule list, which the caller must fill and apply with
            // SetAccessControl, as GetUserDataFolder does.
            var IdentityReferenceList = new List<IdentityReference>();
            // typeof(NTAccount) makes each rule report its identity as an account name. Duplicates
            // in the list do no harm, because purging an identity with no remaining rules removes
            // nothing.
            var rules = sec.GetAccessRules(true, true, typeof(NTAccount));
            foreach (FileSystemAccessRule rule in rules)
            {
                IdentityReferenceList.Add(rule.IdentityReference);
            }

            sec.SetAccessRuleProtection(true, false);
            IdentityReferenceList.ForEach(X => sec.PurgeAccessRules(X));
        }

        /// <summary>
        /// アクセスルールを追加
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static void AddAccessRule(DirectorySecurity sec, SecurityIdentifier sid)
        {
            // A DirectorySecurity is never a FileSecurity, so isFile is false here. The rule
            // therefore always carries container and object inheritance, and full control flows to
            // every sub-folder and file. The FileSecurity overload below is the one without
            // inheritance.
            var isFile = sec is FileSecurity;
            var rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl,
                isFile ? InheritanceFlags.None : InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow);
            sec.AddAccessRule(rule);
        }

        /// <summary>
        /// フォルダに権限をセット
        /// </summary>
        /// <param name="inFolder">フォルダパス</param>
        /// <param name="inSid">SID</param>
        /// <param name="inRights">権限</param>
        /// <returns>-</returns>
        public static void AddUserRightsToFolder(string inFolder, WellKnownSidType inSid, FileSystemRights inRights)
        {
            //アクセス権限の作成
            DirectorySecurity sec;
            try
            {
                sec = System.IO.Directory.GetAccessControl(inFolder);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono: フォルダのアクセス権は設定できない
                return;
            }
            // The well-known SID is built with a null domain SID, which works for built-in groups
            // such as the BuiltinUsersSid these callers pass. The rule is added to the existing
            // list rather than replacing it, and its inheritance flags apply it to later children.
            // Where ACLs are unsupported, the method returns before changing anything.
            var rule = new FileSystemAccessRule(new SecurityIdentifier(inSid, null), inRights,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow);
            sec.AddAccessRule(rule);
            System.IO.Directory.SetAccessControl(inFolder, sec);
        }

        /// <summary>
        /// フォルダに権限があるかチェック
        /// </summary>
        /// <param name="inFolder">フォルダパス</param>
        /// <param name="inRights">権限</param>
        /// <param name="inSid">SID</param>
        /// <returns>権限があればtrue</returns>
        public static bool HasFolderRights(string inFolder, FileSystemRights inRights, WellKnownSidType inSid)
        {
            // Returns true only when a single Allow rule for the given SID contains every
            // requested bit. Rights split across two rules are not combined, and Deny rules are
            // ignored. Example: asking for Modify against a FullControl rule succeeds, because
            // FullControl includes Modify's bits. A rule granting only Write fails, since Write &
            // Modify equals Write, not Modify. Inherited rules count too.
            var hasRight = false;

            var security = System.IO.Directory.GetAccessControl(inFolder);
            var accessRules = security.GetAccessRules(true, true, typeof(SecurityIdentifier));
            var sid = new SecurityIdentifier(inSid, null);
            foreach (FileSystemAccessRule rule in accessRules)
            {
                hasRight = rule.IdentityReference == sid && rule.AccessControlType == AccessControlType.Allow && (rule.FileSystemRights & inRights) == inRights;
                if (hasRight)
                {
                    break;
                }
            }

            return hasRight;
        }

        /// <summary>
        /// アクセスルールを全て削除
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        public static void PurgeAccessRules(FileSecurity sec)
        {
            // File counterpart of the directory overload, with the same collect, protect and purge
            // sequence. The file has no rules until the caller adds some and applies the security
            // object.
            var IdentityReferenceList = new List<IdentityReference>();
            var rules = sec.GetAccessRules(true, true, typeof(NTAccount));
            foreach (FileSystemAccessRule rule in rules)
            {
                IdentityReferenceList.Add(rule.IdentityReference);
            }

            sec.SetAccessRuleProtection(true, false);
            IdentityReferenceList.ForEach(X => sec.PurgeAccessRules(X));
        }

        /// <summary>
        /// アクセスルールを追加
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="sid"></param>
        /// <returns></returns>
        public static void AddAccessRule(FileSecurity sec, SecurityIdentifier sid)
        {
            // A file cannot pass rules on, so the full-control rule has no inheritance flags. The
            // rule is only staged in sec and takes effect when the caller applies it.
            var rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl,
                InheritanceFlags.None,
                PropagationFlags.None, AccessControlType.Allow);
            sec.AddAccessRule(rule);
        }

        /// <summary>
        /// ファイルアクセス処理をリトライするタスクを開始
        /// </summary>
        /// <param name="inRetryCount">リトライ回数</param>
        /// <param name="inInterval">ファイルアクセス失敗時の時間</param>
        /// <param name="inAction">ファイルアクセスのメソッド</param>
        public static void StartIOTask(int inRetryCount, int inInterval, Action inAction)
        {
            // Runs inAction on a thread-pool task and returns at once, so the caller cannot wait
            // for it or see the outcome. An IOException is retried after sleeping inInterval ms,
            // up to inRetryCount retries. With FILE_IO_RETRY_COUNT and FILE_IO_INTERVAL that means
            // at most 11 attempts about a second apart, after which the last IOException is
            // logged. Any other exception is logged once without retry, and nothing is rethrown.
            Task.Factory.StartNew(() =>
            {
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        inAction.Invoke();
                    }
                    catch (IOException ex)
                    {
                        // retryCount counts failures. The greater-than test lets the action run
                        // inRetryCount + 1 times in total before giving up.
                        retryCount++;
                        if (retryCount > inRetryCount)
                        {
                            DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog(ex);
                            break;
                        }
                        Thread.Sleep(inInterval);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog(ex);
                    }
                    // Reached after a success or after logging a non-IO exception; in both cases
                    // the action does not run again.
                    break;
                }
            });
        }

        /// <summary>
        /// ファイルアクセスの処理を開始
        /// </summary>
        /// <param name="inRetryCount">リトライ回数</param>
        /// <param name="inInterval">ファイルアクセス失敗時の時間</param>
        /// <param name="inAction">ファイルアクセスのメソッド</param>
        /// <returns></returns>
        public static void StartFileIO(int inRetryCount, int inInterval, Action inAction)
        {
            // Synchronous form of StartIOTask: the calling thread runs inAction and sleeps between
            // attempts, so on a UI thread the window stops responding during retries. With a retry
            // count of 10 and an interval of 1000, an action that keeps throwing IOException runs
            // 11 times over about 10 seconds, then the last IOException is rethrown. Any other
            // exception is rethrown on its first occurrence, and throw; keeps the original stack
            // trace.
            int tryCount = 0;
            while (true)
            {
                try
                {
                    // ファイルアクセスメソッドの実行
                    inAction.Invoke();
                }
                catch (IOException ex)
                {
                    // 呼出し側が発生したExceptionを処理できるようスローする
                    // エラーログ出力の指示はなし

                    // リトライ
                    tryCount++;
                    if (tryCount > inRetryCount)
                    {
                        throw;
                    }
                    // ファイルアクセス失敗時の時間
                    Thread.Sleep(inInterval);
                    continue;
                }
                catch (Exception ex)
                {
                    throw;
                }
                // Reached only after inAction returns normally, so a successful action runs
                // exactly once more than the failures before it.
                break;
            }

        }
        /// <summary>
        /// ファイルが存在すれば削除する。
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static void DeleteFile(string filePath)
        {
            // The existence check also covers a missing parent directory, for which File.Delete
            // would throw DirectoryNotFoundException. A locked or read-only file still throws.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// デッドロックを回避してInvokeする
        /// </summary>
        /// <param name="inControl">呼出し元</param>
        /// <param name="inMethod">delegateメソッド</param>
        /// <returns></returns>
        public static void SafetyInvoke(System.Windows.Forms.Control inControl, Action inMethod)
        {
            // On the control's own thread the method runs directly. From another thread it is
            // marshalled with the blocking Invoke, but only while the control is alive and has a
            // handle; otherwise it is skipped without notice. In that case callers that read a
            // result set inside the method, such as DefaultConfirm and Warning, get their preset
            // value.
            if (!inControl.InvokeRequired)
            {
                inMethod.Invoke();
                return;
            }
            if (!inControl.Disposing && !inControl.IsDisposed && inControl.IsHandleCreated)
            {
                inControl.Invoke(inMethod);
            }
        }

        /// <summary>
        /// デッドロックを回避してInvokeする
        /// </summary>
        /// <param name="inParent">呼出し元</param>
        /// <param name="inMethod">delegateメソッド</param>
        /// <returns></returns>
        static void SafetyInvoke(IWin32Window inParent, Action inMethod)
        {
            // Only Control instances are marshalled to their thread. Any other IWin32Window, or
            // null, runs the method inline on the calling thread.
            var inControl = inParent as System.Windows.Forms.Control;
            if (inControl != null)
            {
                SafetyInvoke(inControl, inMethod);
                return;
            }
            inMethod.Invoke();
        }

        /// <summary>
        /// 時刻ステータスを文字に変換する
        /// </summary>
        /// <param name="timeStatus"></param>
        /// <returns></returns>
        public static string TimeStatusToString(TimeManager.TimeStatus timeStatus)
        {
            // NTP is returned as a literal, and the SERVER and LOCAL labels come from I18n message
            // IDs. Any other value shows its number, so a status of 7 becomes "unknown(7)".
            string result;
            switch (timeStatus)
            {
                case TimeManager.TimeStatus.NTP:
                    result = "NTP";
                    break;
                case TimeManager.TimeStatus.SERVER:
                    result = I18n.GetMessage("087");
                    break;
                case TimeManager.TimeStatus.LOCAL:
                    result = I18n.GetMessage("085");
                    break;
                default:
                    result = string.Format("unknown({0})", (int)timeStatus);
                    break;
            }
            return result;
        }

        /// <summary>
        /// ファイルから画像読込<br/>
        /// Image.FromFileで画像を読み込むと、画像をロックしてしまうため暫定対策
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <returns></returns>
        public static Image CreateImage(string filename)
        {
            //ファイルチェック
            if (!System.IO.File.Exists(filename))
            {
                return null;
            }
            // A missing file has already returned null. The result is a separate Bitmap owned by
            // the caller, who should dispose it; the decoded source and the file stream are both
            // released before returning.
            Image result = null;
            using (var fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, FileAccess.Read))
            {
                // A copy of the decoded image no longer needs the stream, so the file is not left
                // locked, which Image.FromFile would do.
                using (var image = Image.FromStream(fs))
                {
                    result = new Bitmap(image);
                }
            }
            return result;
        }

        /// <summary>
        /// ファイルパスから対象ファイル配列取得
        /// </summary>
        /// <param name="baseDir">ファイルの階層</param>
        /// <param name="targetFileName">対象ファイル名</param>
        /// <returns>対象ファイル配列</returns>
        public static string[] GetFilePathsInTargetDir(string baseDir, string targetFileName = null)
        {
            // Null, empty or "*" lists every file directly in baseDir, without recursion. Any
            // other value is a regular expression, not a wildcard, and is matched against each
            // full path. So "\.log$" finds files ending in .log, while "*.log" is an invalid
            // pattern and makes the Regex constructor throw ArgumentException. Because the whole
            // path is tested, a pattern that matches part of baseDir selects every file.
            if (string.IsNullOrEmpty(targetFileName))
            {
                targetFileName = "*";
            }

            if (targetFileName == "*")
            {
                return Directory.GetFiles(baseDir, targetFileName);
            }
            else
            {
                var reg = new Regex(targetFileName);
                var arrs = Directory.GetFiles(baseDir, "*");
                // An empty directory returns that empty listing directly. Otherwise the directory
                // is listed again below and then filtered.
                if (arrs.Length == 0)
                {
                    return arrs;
                }

                var files = Directory.GetFiles(baseDir).Where(file => reg.IsMatch(file)).ToArray();
                return files;
            }
        }

        /// <summary>
        /// リストがnullの場合は、0を返す。
        /// </summary>
        /// <returns></returns>
        public static int GetListCount<T>(List<T> list)
        {
            var listCount = 0;
            //リストがnullの場合は0を返す
            if (list == null) return listCount;

            return list.Count;
        }

        /// <summary>
        /// 現在のタイムレコーダーのバージョンを取得
        /// </summary>
        /// <returns>現在のタイムレコーダーのバージョン</returns>
        public static string GetCurrentTimerecorderVersion()
        {
            // 発行バージョン番号の取得
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                var version = ApplicationDeployment.CurrentDeployment.CurrentVersion;
                return version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
            }

            return "";
        }

        /// <summary>
        /// InfoBox：エラー
        /// </summary>
        /// <param name="inParent"></param>
        /// <param name="inMessage"></param>
        /// <param name="inCaption"></param>
        public static void AlertError(IWin32Window inParent, string inMessage, string inCaption = null)
        {
            // A handler, when set, receives the caption unchanged. Only the default path replaces
            // a null caption and shows an error icon with an OK button.
            if (AlertErrorHandler == null)
            {
                DefaultAlertError(inParent, inMessage, inCaption);
                return;
            }
            AlertErrorHandler(inParent, inMessage, inCaption);
        }

        /// <summary>
        /// 注意用警告InfoBox
        /// </summary>
        /// <param name="inParent"></param>
        /// <param name="inMessage"></param>
        /// <param name="inCaption"></param>
        public static void Alert(IWin32Window inParent, string inMessage, string inCaption = null)
        {
            //警告InfoBox（指定なし）
            if (AlertHandler == null)
            {
                // Without a handler, the default box has only an OK button and no icon.
                DefaultAlert(inParent, inMessage, inCaption);
                return;
            }
            //警告InfoBox
            AlertHandler(inParent, inMessage, inCaption);

        }

        /// <summary>
        /// 確認messageboxを表示する               <br/>
        /// </summary>
        /// <param name="inParent">親フォーム</param>
        /// <param name="inMessage">メッセージボックスに表示するテキストを指定します。</param>
        /// <param name="inCaption">メッセージ ボックスのタイトル バーに表示するテキストを指定します。</param>
        /// <returns>メッセージボックス結果（DialogResult）</returns>
        public static DialogResult Confirm(IWin32Window inParent, string inMessage, string inCaption = null)
        {
            // The handler's DialogResult is returned as is. The default shows Yes and No, so
            // callers compare the result against DialogResult.Yes.
            if (ConfirmHandler == null)
            {
                //確認messageboxを表示する
                return DefaultConfirm(inParent, inMessage, inCaption);
            }
            //確認messageboxを表示する（確認InfoBox）
            return ConfirmHandler(inParent, inMessage, inCaption);
        }

        /// <summary>
        /// デフォルトinfoBoxエラー
        /// </summary>
        /// <param name="inParent"></param>
        /// <param name="inMessage"></param>
        /// <param name="inCaption"></param>
        public static void DefaultAlertError(IWin32Window inParent, string inMessage, string inCaption)
        {
            // Only a null caption is replaced; an empty string stays empty. The box goes through
            // SafetyInvoke, so it shows on the parent's UI thread. It is not shown at all when
            // called from another thread while the parent control is disposed or being disposed.
            if (inCaption is null)
            {
                // 文言取得
                inCaption = I18n.GetFullProductName();
            }

            SafetyInvoke(inParent, () =>
                MessageBox.Show(inParent, inMessage, inCaption, MessageBoxButtons.OK, MessageBoxIcon.Error)
            );
        }
        /// <summary>
        /// デフォルトインフォボックス
        /// </summary>
        /// <param name="inParent"></param>
        /// <param name="inMessage"></param>
        /// <param name="inCaption"></param>
        /// <returns></returns>
        public static void DefaultAlert(IWin32Window inParent, string inMessage, string inCaption)
        {
            // Same caption rule as DefaultAlertError. Show with only text and caption gives an OK
            // button and no icon.
            if (inCaption is null)
            {
                // 文言取得
                inCaption = I18n.GetFullProductName();
            }

            SafetyInvoke(inParent, () =>
                MessageBox.Show(inParent, inMessage, inCaption)
            );
        }

        /// <summary>
        /// デフォルトの確認messageboxを表示する
        /// </summary>
        /// <param name="inParent">親フォーム</param>
        /// <param name="inMessage">メッセージボックスに表示するテキストを指定します。</param>
        /// <param name="inCaption">メッセージ ボックスのタイトル バーに表示するテキストを指定します。</param>
        /// <returns>メッセージボックス結果（DialogResult）</returns>
        public static DialogResult DefaultConfirm(IWin32Window inParent, string inMessage, string inCaption)
        {
            if (inCaption == null)
            {
                // 文言取得
                inCaption = I18n.GetFullProductName();
            }
            // Cancel is the preset result, returned when SafetyInvoke skips the box for a disposed
            // parent. A box that is shown returns Yes or No.
            var result = DialogResult.Cancel;
            SafetyInvoke(inParent, () =>
            {
                //はい、いいえ
                result = MessageBox.Show(inParent, inMessage, inCaption, MessageBoxButtons.YesNo);
            }
            );
            return result;
        }

        /// <summary>
        /// 警告messageboxを表示する
        /// </summary>
        /// <param name="inParent"></param>
        /// <param name="inMessage"></param>
        /// <param name="inCaption"></param>
        public static DialogResult Warning(IWin32Window inParent, string inMessage, string inCaption = null, MessageBoxDefaultButton inDefaultBtn = MessageBoxDefaultButton.Button1)
        {
            if (inCaption == null)
            {
                // 文言取得
                inCaption = I18n.GetFullProductName();
            }
            // No is preset, so a skipped box reads as a refusal. inDefaultBtn chooses whether Yes
            // (Button1) or No (Button2) has the initial focus.
            var result = DialogResult.No;
            SafetyInvoke(inParent, () =>
            {
                result = MessageBox.Show(inParent, inMessage, inCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, inDefaultBtn);
            }
            );
            return result;
        }

        /// <summary>
        /// 端末のコンピュータSIDを取得する
        /// </summary>
        /// <returns>端末のコンピュータSID</returns>
        public static string GetComputerSid()
        {
            // Resolves the machine name as an account name with two calls. The first call, with no
            // SID buffer and a zero length, only reports the sizes it needs; the second fills a
            // buffer of that size. The binary SID is then converted to a string, copied into
            // managed memory and the native string freed. Each native failure is raised as a
            // Win32Exception.
            var machineName = Environment.MachineName;
            byte[] sidBytes;
            uint sidLength = 0;

            var domainNameSize = 256;
            var domainNameBuffer = new StringBuilder(domainNameSize);
            var referencedDomainNameSize = (uint)domainNameBuffer.Capacity;
            // This initial value is replaced through the out parameter and never read.
            var sidUse = SID_NAME_USE.SidTypeGroup;

            // This first call is expected to fail. Only the error code held in
            // ERROR_NOT_ENOUGH_MEMORY is accepted, as the sign that sidLength and
            // referencedDomainNameSize now hold the required sizes; any other code is thrown.
            if (!LookupAccountName(null, machineName, null, ref sidLength, domainNameBuffer, ref referencedDomainNameSize, out sidUse))
            {
                var errorCode = Marshal.GetLastWin32Error();
                if (errorCode != ERROR_NOT_ENOUGH_MEMORY)
                {
                    throw new Win32Exception(errorCode);
                }
            }
            sidBytes = new byte[sidLength];
            domainNameBuffer.EnsureCapacity((int)referencedDomainNameSize); // Workaround broken Mono behaviour

            if (!LookupAccountName(null, machineName, sidBytes, ref sidLength, domainNameBuffer, ref referencedDomainNameSize, out sidUse))
            {
                // The parameterless Win32Exception reads the last Win32 error, which SetLastError
                // = true on the import keeps available.
                throw new Win32Exception();
            }

            IntPtr ptrSid;
            if (!ConvertSidToStringSid(sidBytes, out ptrSid))
            {
                throw new Win32Exception();
            }

            // The string must be copied before LocalFree releases the native buffer from
            // ConvertSidToStringSid. LocalFree returns zero on success, so a non-zero pointer
            // means the free failed.
            var sid = Marshal.PtrToStringUni(ptrSid);

            if (LocalFree(ptrSid) != IntPtr.Zero)
            {
                throw new Win32Exception();
            }

            return sid;
        }

        #region DLLインポート
        /// <summary>
        ///  指定したアカウント名に対する、関連付けられたセキュリティ記述子 (SID) と
        ///  ドメイン名を取得します。
        /// </summary>
        /// <param name="lpSystemName"> アカウントが抽出されるシステムの名前を
        ///  指定します。このパラメータが NULL の場合、ローカル コンピュータが
        ///  使用されます。</param>
        /// <param name="lpAccountName">SID が要求されるアカウント名へのポインタを
        ///  指定します。</param>
        /// <param name="Sid"> 指定されたアカウントに対する SID 構造体を受信する場所へ
        ///  のポインタを指定します。この SID は、lpSystemName が指定された場所で
        ///  検索されます。このパラメータには、NULL を指定できます。
        ///  この場合、関数はアカウントの SID の長さを cbSid に返し
        ///  error: error ERROR_INSUFFICIENT_BUFFER を返します。
        ///  大きすぎる SID 領域がある場合、関数は、cbSid パラメータが示す値と
        ///  アカウントの SID の長さを cbSid に代わりに返し、
        ///  TRUE を返します。</param>
        /// <param name="cbSid">Sid バッファのサイズをバイト単位で指定します。
        ///  cbSid が 0 の場合、Sid は NULL でなければなりません。
        ///  関数が呼び出し元に返すときに、cbSid バッファが大きすぎると、cbSid は、
        ///  アカウントの実際の長さを返します。バッファが小さすぎる可能性がある場合、
        ///  関数は、必要な SID バッファのサイズを cbSid に返し、
        ///  ERROR_INSUFFICIENT_BUFFER エラーで FALSE を返します。</param>
        /// <param name="ReferencedDomainName">アカウントが存在するドメイン名を格納する場所
        ///  へのポインタを指定します。SID がローカル アカウントを参照する場合、
        ///  この文字列はローカル コンピュータ名です。ローカル コンピュータが
        ///  ドメインのメンバではない場合は、ReferencedDomainName は、
        ///  空の文字列に設定されます。ReferencedDomainName が広すぎる場合、
        ///  ドメイン名はヌルで終了します。不十分な場合、cbReferencedDomainName の
        ///  値は、必要なサイズに設定され、ERROR_INSUFFICIENT_BUFFER error: error
        ///  で FALSE を返します。</param>
        /// <param name="cbReferencedDomainName">ReferencedDomainName の
        ///  バッファのサイズをテキスト文字単位で指定します。この値は、関数から関連
        ///  ドメイン名を受信するのに十分な大きさでなければなりません。
        ///  ReferencedDomainName パラメータが大きすぎると、cbReferencedDomainName
        ///  の値は、関数が呼び出し側に戻ったときに、実際のドメイン名の長さに
        ///  設定されます。</param>
        /// <param name="peUse">アカウント タイプを識別する SID_NAME_USE
        /// 値へのポインタを指定します。</param>
        /// <returns></returns>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupAccountName(
            string lpSystemName,
            string lpAccountName,
            [MarshalAs(UnmanagedType.LPArray)] byte[] Sid,
            ref uint cbSid,
            StringBuilder ReferencedDomainName,
            ref uint cbReferencedDomainName,
            out SID_NAME_USE peUse);

        /// <summary>
        /// セキュリティ ID (SID) への
        /// バイナリ形式を文字列表現に変換します。
        /// </summary>
        /// <param name="sid">SID 構造体へのポインタ</param>
        /// <param name="stringSid">Sid 文字列の配置先へのポインタを受信</param>
        /// <returns></returns> 
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool ConvertSidToStringSid(
            [MarshalAs(UnmanagedType.LPArray)] byte[] sid,
            out IntPtr stringSid);

        /// <summary>
        /// LocalAlloc を使用して、ローカル ヒープ メモリ オブジェクト
        /// に割り当てられているメモリオブジェクトを解放します。
        /// </summary>
        /// <param name="hMem">ローカル メモリ オブジェクトのハンドル</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LocalFree(IntPtr hMem);
        #endregion DLLインポート

        /// <summary>
        /// Dictionaryのキー取得
        /// </summary>
        /// <param name="dictionary">Dictionary</param>
        /// <param name="value">キーに紐づく値</param>
        /// <returns>Dictionaryのキー</returns>
        static string GetDictionaryKeyByValue(Dictionary<string, string> dictionary, string value)
        {
            // A linear search in enumeration order that returns the first key whose value matches.
            // When nothing matches, FirstOrDefault yields a default pair whose Key is null. The
            // comparison is ordinary string equality, so case matters.
            return dictionary.FirstOrDefault(x => x.Value == value).Key;
        }

        /// <summary>
        /// フォントのファミリネームとフォントスタイルの変更
        /// </summary>
        /// <param name="inOriginalFont">変換元のフォント</param>
        /// <param name="inFontName">フォントの名称</param>
        /// <param name="inStyle">フォントのスタイル</param>
        /// <returns></returns>
        public static Font ChangeFontNameAndStyle(Font inOriginalFont, string inFontName, FontStyle inStyle)
        {
            // Creates a new Font with the original's size and unit. The original is neither
            // changed nor disposed, and the caller owns the new Font.
            Font newFont = new Font(inFontName, inOriginalFont.Size, inStyle, inOriginalFont.Unit);
            return newFont;
        }

        /// <summary>
        /// フォントのファミリネームの変更
        /// </summary>
        /// <param name="inOriginalFont">変換元のフォント</param>
        /// <param name="inFontName">フォントの名称</param>
        /// <returns></returns>
        public static Font ChangeFontName(Font inOriginalFont, string inFontName)
        {
            // Keeps size, style and unit and swaps only the family name. The new Font is a
            // separate object the caller should dispose.
            Font newFont = new Font(inFontName, inOriginalFont.Size, inOriginalFont.Style, inOriginalFont.Unit);
            return newFont;
        }

        /// <summary>
        /// アンインストール情報のアイコンを更新
        /// </summary>
        /// <returns></returns>
        internal static void UpdateUninstallIcon()
        {
            // The token comes from the ClickOnce application identity and is empty when that
            // lookup fails. Trimming '0' characters means a token made only of zeros also skips
            // the update. Otherwise DisplayIcon on the matching per-user uninstall entry is set to
            // the running executable.
            string publicKeyToken = GetPublicKeyToken();
            if (!string.IsNullOrEmpty(publicKeyToken.Trim('0')))
            {
                // GetUninstallKey returns null when no entry matches, which is checked before
                // writing; the using disposes the writable key after the write.
                using (Microsoft.Win32.RegistryKey uninstallKey = GetUninstallKey(@"DeskTopTimerecorder.application", publicKeyToken, true))
                {
                    if (uninstallKey != null)
                    {
                        uninstallKey.SetValue(@"DisplayIcon", System.Windows.Forms.Application.ExecutablePath);
                    }
                }
            }
        }

        /// <summary>
        /// uninstallKeyを取得
        /// </summary>
        /// <param name="inAppId">アプリケーションID名</param>
        /// <param name="inPublicKeyToken">PublicKeyトークン</param>
        /// <param name="inWritbable">書き込み有無</param>
        /// <returns></returns>
        private static Microsoft.Win32.RegistryKey GetUninstallKey(string inAppId, string inPublicKeyToken, bool inWritbable = false)
        {
            // Scans the current user's Uninstall subkeys and takes the first whose ShortcutAppId
            // contains both the token and the application id, using case-sensitive ordinal
            // Contains. The matching key is reopened with the requested write access and returned
            // open, so the caller must dispose it. A missing Uninstall key or no match gives null.
            using (Microsoft.Win32.RegistryKey uninstall = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (uninstall != null)
                {
                    string subKeyName = null;
                    foreach (var keyName in uninstall.GetSubKeyNames())
                    {
                        using (Microsoft.Win32.RegistryKey targetKey = uninstall.OpenSubKey(keyName))
                        {
                            if (targetKey != null)
                            {
                                string shortcutAppId = targetKey.GetValue("ShortcutAppId") as string;
                                if (shortcutAppId != null
                                    && shortcutAppId.Contains(inPublicKeyToken)
                                    && shortcutAppId.Contains(inAppId))
                                {
                                    subKeyName = keyName;
                                    break;
                                }
                            }
                        }
                    }
                    if (subKeyName != null)
                    {
                        return uninstall.OpenSubKey(subKeyName, inWritbable);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// PublicKeyトークン取得
        /// </summary>
        /// <returns>PublicKeyトークン</returns>
        private static string GetPublicKeyToken()
        {
            const RegexOptions REGEX_OPTIONS = RegexOptions.Compiled;
            // Captures the text between ", PublicKeyToken=" and the next comma. If the token is
            // the last element, with no comma after it, there is no match and an empty string
            // results. Any exception, such as from a null ApplicationIdentity, is swallowed and
            // also gives an empty string. The compiled regex is rebuilt on every call.
            var keytokenRegex = new Regex(@", PublicKeyToken=(?<PublicKeyToken>[^,]*),", REGEX_OPTIONS);

            var matchResult = "";
            try
            {
                var identity = AppDomain.CurrentDomain.ApplicationIdentity;
                matchResult = keytokenRegex.Match(identity.FullName).Groups["PublicKeyToken"].Value;
            }
            catch
            {
                // 影響がないため処理を続行
            }
            return matchResult;
        }

        /// <summary>
        /// レスポンスからワンタイムパスワード取得
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <returns>ワンタイムパスワード</returns>
        public static string GetOtpKey(Dictionary<string, string> response)
        {
            // Returns an empty string when the response has no otp_key entry. Otherwise the value
            // goes through AesEncrypter.GetDecryptString and its result is returned. A null
            // response throws.
            string otpKey = string.Empty;
            string responseParamName = "otp_key";
            if (response.ContainsKey(responseParamName))
            {
                otpKey = AesEncrypter.GetDecryptString(response[responseParamName]);
            }

            return otpKey;
        }

        /// <summary>
        /// ワンタイムパスワードを端末に同期する
        /// </summary>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>同期成功か</returns>
        public static bool SyncOtpKey(string logDirPath, ref Dictionary<string, string> response)
        {
            // Settings must load first; if they do not, the failure is logged to logDirPath and
            // false is returned without touching any user. Then each folder named usr under the
            // auth data root is visited, its encrypted usr file read as a UserDTO, and that user's
            // key fetched from the server. A failed fetch sets the result to false but the loop
            // continues. True means every user found succeeded, or none were found.
            if (!Settings.InitSettings())
            {
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog("Failed to load configuration files.", logDirPath);

                return false;
            }

            bool result = true;

            foreach (var dir in Directory.EnumerateDirectories(GetProgramDataFolder(FOLDER_AUTH_DATA), "usr", SearchOption.AllDirectories))
            {
                var userDTO = MakeDTOInstanceFromXMLDataFile<UserDTO>(System.IO.Path.Combine(dir, "usr"));
                if (userDTO != null)
                {
                    string otpKey = string.Empty;
                    // The same response dictionary is passed by reference to every server call in
                    // the loop.
                    if (!NetworkController.GetOtpKeyFromServer(ref otpKey, userDTO, logDirPath, ref response))
                    {
                        result = false;
                    }
                    else
                    {
                        // ワンタイムパスワードを登録する
                        string otpDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dir), "otp");
                        // GetDirectoryName strips the usr folder, so the key is stored in an otp
                        // folder beside it. An empty key from the server deletes the stored file
                        // instead.
                        RegisterOtpKey(otpKey, otpDir);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// ワンタイムパスワードの同期処理(スタートアップ)
        /// </summary>
        /// <param name="userDTO">対象となるuserDTO</param>
        /// <param name="folder">対象となるusrファイルのフォルダパス</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>同期成功か</returns>
        public static bool SyncOtpKey(UserDTO userDTO, string folder, string logDirPath, ref Dictionary<string, string> response)
        {
            // Single-user form, used at startup: folder is the usr folder path, and the key goes
            // to the otp folder beside it. Settings.InitSettings is not called here, and nothing
            // is written when the fetch fails.
            string otpKey = string.Empty;
            if (!NetworkController.GetOtpKeyFromServer(ref otpKey, userDTO, logDirPath, ref response))
            {
                return false;
            }
            else
            {
                // ワンタイムパスワードを登録する
                string otpDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(folder), "otp");
                RegisterOtpKey(otpKey, otpDir);
            }

            return true;
        }

        /// <summary>
        /// ワンタイムパスワードを端末に登録する
        /// </summary>
        /// <param name="secretKey">シークレットキー</param>
        /// <param name="otpPath">ワンタイムパスワードを格納するデータのパス</param>
        public static void RegisterOtpKey(string secretKey, string otpPath)
        {
            // ディレクトリがなければ作成
            if (!Directory.Exists(otpPath))
            {
                // The folder is created even when the key is empty, so an empty otp folder can
                // remain after a deletion.
                Directory.CreateDirectory(otpPath);
            }

            // ファイルパス
            string otpFilePath = System.IO.Path.Combine(otpPath, "otp");

            // 空文字の場合、取得したワンタイムパスワードを削除して終了
            if (string.IsNullOrEmpty(secretKey))
            {
                // File.Delete does not fail when the file is absent, so clearing an unregistered
                // key is harmless. The parent folder was ensured just above.
                File.Delete(otpFilePath);
                return;
            }

            // A non-empty key replaces the file with its encrypted form, which GetOtpKeyFromClient
            // reads back through DecryptFileToString.
            EncryptStringToFile(secretKey, otpFilePath);
        }

        /// <summary>
        /// ワンタイムパスワードを端末に同期する
        /// </summary>
        /// <param name="parent">親フォーム</param>
        /// <returns>同期成功か</returns>
        public static bool SyncOtpKey(System.Windows.Forms.Control parent)
        {
            // Interactive single-user form, using the settings and user already held in Settings.
            // If CheckConnectStatus rejects the response, the method returns false. A res value of
            // 1 stores the decrypted otp_key in the process user's otp folder; any other value
            // returns false. A missing or non-numeric res entry throws.
            var network = new NetworkController(Settings.SettingDTO);

            var response = network.GetOtpkey(Settings.UserDTO);

            // キャンセルチェック
            if (!network.CheckConnectStatus(response, parent))
            {
                return false;
            }

            if (int.Parse(response["res"]) == 1)
            {
                //データ作成する
                RegisterOtpKey(GetOtpKey(response), GetUserDataFolder("otp"));

                return true;
            }

            return false;
        }

        /// <summary>
        /// ワンタイムパスワードを端末に登録する処理(スタートアップ)
        /// </summary>
        /// <param name="msec">スタートアップ時から同期時間</param>
        /// <param name="parent">親フォーム</param>
        /// <returns>同期成功か</returns>
        public static bool SyncOtpKey(int msec, System.Windows.Forms.Control parent)
        {
            // msec is not used; this overload behaves exactly like SyncOtpKey(parent).
            return SyncOtpKey(parent);
        }

        /// <summary>
        /// 設定ファイルの値を読み込む
        /// </summary>
        /// <param name="section">セクション</param>
        /// <param name="key">キー</param>
        /// <returns>値</returns>
        public static string readUserIni(string section, string key)
        {
            // Each call opens settings.ini in the process user's settings folder through a new
            // IniFileManager, creating the folder chain first. writeUserIni uses the same path, so
            // values it stores are read here.
            IniFileManager iniFileManager = new IniFileManager(System.IO.Path.Combine(GetUserDataFolder("settings"), "settings.ini"));
            return iniFileManager[section, key];
        }

        /// <summary>
        /// 設定ファイルの値を書き込む
        /// </summary>
        /// <param name="section">セクション</param>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        public static void writeUserIni(string section, string key, string value)
        {
            // Same per-user settings.ini as readUserIni; the value is passed to the IniFileManager
            // indexer setter.
            IniFileManager iniFileManager = new IniFileManager(System.IO.Path.Combine(GetUserDataFolder("settings"), "settings.ini"));
            iniFileManager[section, key] = value;
        }

        /// <summary>
        /// 認証ログデータのユーザ情報取得
        /// </summary>
        /// <param name="data">認証ログデータ</param>
        /// <returns>ユーザ情報</returns>
        public static UserDTO GetAuthLogUser(AuthLogData data)
        {
            return MakeDTOInstanceFromXMLDataFile<UserDTO>(
                System.IO.Path.Combine(
                    System.IO.Path.Combine(
                        System.IO.Path.Combine(GetProgramDataFolder(FOLDER_AUTH_DATA), data.UserID), "usr"),
                    "usr"));
        }

        /// <summary>
        /// 認証ログを登録する
        /// </summary>
        /// <param name="data">認証ログデータ</param>
        /// <param name="userDTO">ユーザ情報</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>認証ログ登録に成功か</returns>
        public static bool SyncAuthLog(AuthLogData data, UserDTO userDTO, string logDirPath, ref Dictionary<string, string> response)
        {
            // Sends the company code and user id from userDTO together with the log record. A null
            // userDTO throws here, before any request is made.
            return NetworkController.RegisterAuthLogToServer(userDTO.CompanyCode, userDTO.UserId, data, logDirPath,
                ref response);
        }

        /// <summary>
        /// サーバから取得した前回組み合わせ施設情報登録リストを登録
        /// </summary>
        /// <param name="response">サーバから取得した値</param>
        /// <param name="authConfigList">前回組み合わせ施設情報登録リスト</param>
        public static void SetAuthConfigList(Dictionary<string, string> response, Dictionary<string, int> authConfigList)
        {
            // 前回組み合わせ施設情報登録リストに値に設定
            foreach (var kvs in AuthSetter.GetCredentialTypeList())
            {
                // Each pair from GetCredentialTypeList links a key of authConfigList to a response
                // parameter name. Only parameters present in the response are copied and parsed as
                // integers, so other entries keep their values; a non-numeric value throws
                // FormatException. Example: a pair (k, "p") with response["p"] = "1" sets
                // authConfigList[k] to 1.
                if (response.ContainsKey(kvs.Value))
                {
                    authConfigList[kvs.Key] = int.Parse(response[kvs.Value]);
                }
            }
        }

        /// <summary>
        /// 前回組み合わせ施設情報を登録処理
        /// </summary>
        /// <param name="authSetter">NW構成状態抽象クラス</param>
        /// <param name="configPath">前回組み合わせ施設保存ディレクトリ</param>
        public static void RegisterAuthConfig(AuthSetter authSetter, string configPath)
        {
            // ディレクトリがなければ作成
            if (!Directory.Exists(configPath))
            {
                // After the directory exists, authSetter writes its own AuthConfigList to a file
                // named config inside it. GetConfigFile points at this same layout for the current
                // user.
                Directory.CreateDirectory(configPath);
            }

            // ファイルパス
            string configFilePath = System.IO.Path.Combine(configPath, "config");

            authSetter.WriteAuthConfig(authSetter.AuthConfigList, configFilePath);
        }

        /// <summary>
        /// 前回組み合わせ施設情報を端末に同期する
        /// </summary>
        /// <param name="parent">親フォーム</param>
        /// <returns>同期成功か</returns>
        public static bool SyncAuthConfig(System.Windows.Forms.Control parent)
        {
            // Same flow as SyncOtpKey(parent): check the response, require res equal to 1, copy
            // the listed values into a new AuthSetter and write them to the process user's config
            // file. Entries the server omits keep whatever a new AuthSetter holds. A missing or
            // non-numeric res throws.
            var network = new NetworkController(Settings.SettingDTO);

            var response = network.GetAuthConfig(Settings.UserDTO);

            // キャンセルチェック
            if (!network.CheckConnectStatus(response, parent))
            {
                return false;
            }

            if (int.Parse(response["res"]) == 1)
            {
                var authSetter = new AuthSetter();

                //サーバから取得した前回組み合わせ施設情報登録リストを登録
                SetAuthConfigList(response, authSetter.AuthConfigList);

                //前回組み合わせ施設情報を登録処理
                authSetter.WriteAuthConfig(authSetter.AuthConfigList, GetConfigFile());

                return true;
            }

            return false;
        }

        /// <summary>
        /// 前回組み合わせ施設情報を端末に登録する処理(スタートアップ)
        /// </summary>
        /// <param name="msec">スタートアップ時から同期時間</param>
        /// <param name="parent">親フォーム</param>
        /// <returns>同期成功か</returns>
        public static bool SyncAuthConfig(int msec, System.Windows.Forms.Control parent)
        {
            // msec is ignored; this call is identical to SyncAuthConfig(parent).
            return SyncAuthConfig(parent);
        }

        /// <summary>
        /// サーバから前回組み合わせ施設情報を取得し、同期する
        /// </summary>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>同期成功か</returns>
        public static bool SyncAuthConfig(
            string logDirPath,
            ref Dictionary<string, string> response)
        {
            // All-user counterpart of SyncOtpKey(logDirPath). After Settings load, each usr folder
            // under the auth data root is visited, a new AuthSetter is filled from the server, and
            // the result is written to the config folder beside usr. A failed fetch sets the
            // result to false without stopping the loop, and folders without a usr file are
            // skipped.
            if (!Settings.InitSettings())
            {
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog("Failed to load configuration files.", logDirPath);
                return false;
            }

            // usrフォルダ全てのユーザについて同期を行う
            bool result = true;
            foreach (var dir in Directory.EnumerateDirectories(GetProgramDataFolder(FOLDER_AUTH_DATA), "usr", SearchOption.AllDirectories))
            {
                var userDTO = MakeDTOInstanceFromXMLDataFile<UserDTO>(System.IO.Path.Combine(dir, "usr"));
                if (userDTO != null)
                {
                    // A new AuthSetter for each user keeps one user's values out of the next
                    // user's file.
                    var authSetter = new AuthSetter();

                    //サーバから前回組み合わせ施設情報を取得する
                    if (!NetworkController.GetAuthConfigFromServer(authSetter.AuthConfigList, userDTO, logDirPath, ref response))
                    {
                        result = false;
                    }
                    else
                    {
                        // 前回組み合わせ施設情報を登録する
                        //前回組み合わせ施設保存ディレクトリ
                        string configDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dir), "config");

                        RegisterAuthConfig(authSetter, configDir);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// サーバから前回組み合わせ施設情報を取得し、同期処理実行(スタートアップ)
        /// </summary>
        /// <param name="userDTO">対象となるuserDTO</param>
        /// <param name="folder">対象となるusrファイルのフォルダパス</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>同期成功か</returns>
        public static bool SyncAuthConfig(
            UserDTO userDTO,
            string folder,
            string logDirPath,
            ref Dictionary<string, string> response)
        {
            //サーバから前回組み合わせ施設情報を取得する
            var authSetter = new AuthSetter();

            // folder is the usr folder, and its parent receives the config folder. Settings are
            // not initialised here, and nothing is written when the server call fails.
            if (!NetworkController.GetAuthConfigFromServer(authSetter.AuthConfigList, userDTO, logDirPath, ref response))
            {
                return false;
            }

            // 前回組み合わせ施設情報を登録する
            //前回組み合わせ施設保存ディレクトリ
            var configDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(folder), "config");

            RegisterAuthConfig(authSetter, configDir);
            return true;
        }

        /// <summary>
        /// 前回組み合わせ施設情報ファイルフルパス取得
        /// </summary>
        /// <returns>前回組み合わせ施設情報ファイルフルパス</returns>
        public static string GetConfigFile()
        {
            // Calling this creates the process user's config folder, and the restricted SID folder
            // if it is new, even when the caller only wants to check the file.
            return System.IO.Path.Combine(GetUserDataFolder("config"), "config");
        }

        /// <summary>
        /// ワンタイムパスワードファイルフルパス取得
        /// </summary>
        /// <returns>ワンタイムパスワードファイルフルパス</returns>
        public static string GetOtpKeyFile()
        {
            // Has the same folder side effect as GetConfigFile for the otp folder; the otp file
            // itself is not created.
            return System.IO.Path.Combine(GetUserDataFolder("otp"), "otp");
        }

        /// <summary>
        /// クライアントからワンタイムパスワード取得
        /// </summary>
        /// <returns>ワンタイムパスワード</returns>
        public static string GetOtpKeyFromClient()
        {
            // Returns an empty string when no otp file exists; otherwise it returns the decrypted
            // content that RegisterOtpKey stored.
            string otpKey = string.Empty;

            var otpKeyFile = GetOtpKeyFile();

            if(File.Exists(otpKeyFile))
            {
                // 復号化
                otpKey = DecryptFileToString(otpKeyFile);
            }

            return otpKey;
        }

        /// <summary>
        /// ワンタイムパスワードが登録されているか判定
        /// </summary>
        /// <returns>true:登録されている false：登録されていない</returns>
        public static bool IsRegisteredOtpKey()
        {
            // The stored key is decrypted only to test it. A file that decrypts to null or an
            // empty string counts as not registered.
            return !string.IsNullOrEmpty(GetOtpKeyFromClient());
        }
        
        /// <summary>
        /// 前回組み合わせ施設情報が登録されているか判定
        /// </summary>
        /// <returns>true:登録されている false：登録されていない</returns>
        public static bool IsRegisteredConfig()
        {
            // Reads the current user's config file into a new AuthSetter and reports true when at
            // least one entry equals 1. When the file is missing, the result depends on what
            // ReadAuthConfig leaves in the list.
            var authSetter =new AuthSetter();
            authSetter.ReadAuthConfig(authSetter.AuthConfigList, GetConfigFile());

            return authSetter.AuthConfigList.Any(x => x.Value == 1);
        }

        /// <summary>
        /// SIDからのユーザ情報取得
        /// </summary>
        /// <param name="uid">ユーザSID</param>
        /// <returns>UserDTO</returns>
        public static UserDTO sidToUserDTO(string uid)
        {
            return MakeDTOInstanceFromXMLDataFile<UserDTO>(
            System.IO.Path.Combine(
            System.IO.Path.Combine(
            System.IO.Path.Combine(GetProgramDataFolder(FOLDER_AUTH_DATA), uid), "usr"),
            "usr"));
        }

        /// <summary>
        /// セッションログ登録（Sesson Eventログ）
        /// </summary>
        /// <param name="sld">セッションログデータ</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>セッションログ登録成功か</returns>
        public static bool SendSessionLog(SessionLogData sld, string logDirPath, ref Dictionary<string, string> response)
        {
            // Loads Settings first, then finds the user by the SID stored in the log record. When
            // no usr file exists for that SID, nothing is sent and true is returned. A failed send
            // is logged with the record's Uniq value and returns false.
            if (!Settings.InitSettings())
            {
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog("Failed to load configuration files.", logDirPath);
                return false;
            }

            bool result = true;

            // ユーザ情報を取得する
            UserDTO udTmp = MakeDTOInstanceFromXMLDataFile<UserDTO>(
            System.IO.Path.Combine(
            System.IO.Path.Combine(
            System.IO.Path.Combine(GetProgramDataFolder(FOLDER_AUTH_DATA), sld.UserSID), "usr"),
            "usr"));

            if (udTmp != null)
            {
                if (!NetworkController.RegisterSessionLogToServer(udTmp.CompanyCode, udTmp.UserId, sld, logDirPath, ref response))
                {
                    DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog($"Failed to enroll Session Event Log.（{ sld.Uniq}）", logDirPath);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// セッションログ登録（Sesson Eventログ キャッシュ）
        /// </summary>
        /// <param name="slcd">セッションログデータ</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>セッションログ登録成功か</returns>
        public static bool SendSessionLogCache(SessionLogCacheData slcd, string logDirPath, ref Dictionary<string, string> response)
        {
            // A cached record carries its own company code and user id, so no local user file is
            // read. Settings must still load, and a failed send is logged with Uniq and returns
            // false.
            if (!Settings.InitSettings())
            {
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog("Failed to load configuration files.", logDirPath);
                return false;
            }

            bool result = true;

            if (!NetworkController.RegisterSessionLogToServer(slcd.CompanyCode, slcd.KOTSLUserID, slcd, logDirPath, ref response))
            {
                DeskTopTimerecorder.Log.ErrorLogger.WriteErrorLog($"Failed to enroll Session Event Log.（{slcd.Uniq}）", logDirPath);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 認証関連データをサーバから取得して同期する（スタンドアロン用）
        /// </summary>
        /// <param name="resError">受信時のエラーが発生したか否か</param>
        /// <returns>同期成功か否か</returns>
        public static bool SyncAllAuthData(System.Windows.Forms.Control parent, ref bool resError)
        {
            // 返却値
            resError = false;

            // resError is reset first so that a true left over from an earlier attempt is not
            // reported. The server call fills both the combination settings and the secret key. On
            // success both are saved in the process user's SID folder under the auth data root; on
            // failure nothing is written.
            var authSetter = new AuthSetter();

            var secretKey = string.Empty;
            if (!NetworkController.GetAllAuthDataFromServer(parent, authSetter.AuthConfigList, ref secretKey, ref resError))
            {
                return false;
            }

            //本プロセスのSID取得
            var currentSid = GetUserSid(WindowsIdentity.GetCurrent());

            // data保存先フォルダ(認証データフォルダのSIDフォルダ)
            var folder = System.IO.Path.Combine(GetProgramDataFolder(FOLDER_AUTH_DATA), currentSid.ToString());

            // 保存処理
            SaveAuthData(folder, authSetter, secretKey);

            return true;
        }

        /// <summary>
        /// 認証関連データをサーバから取得して同期する（スタートアップ用）
        /// </summary>
        /// <param name="userDTO">対象となるuserDTO</param>
        /// <param name="folder">スタートアップ時の情報保存フォルダのパス</param>
        /// <param name="logDirPath">ログファイルのパス</param>
        /// <param name="response">HTTPレスポンス</param>
        /// <returns>同期成功か</returns>
        public static bool SyncAllAuthData(
            UserDTO userDTO,
            string folder,
            string logDirPath,
            ref Dictionary<string, string> response)
        {
            // Startup form for one user: folder is that user's usr folder, so GetDirectoryName
            // gives the SID folder that receives config and otp. Nothing is saved when the server
            // call fails.
            var authSetter = new AuthSetter();

            // サーバから認証データを取得する
            var secretKey = string.Empty;
            if (!NetworkController.GetAllAuthDataFromServer(authSetter.AuthConfigList, ref secretKey, userDTO, logDirPath, ref response))
            {
                return false;
            }

            // 保存処理（folderからusrを除いたパスを渡す）
            SaveAuthData(System.IO.Path.GetDirectoryName(folder), authSetter, secretKey);

            return true;
        }

        /// <summary>
        /// 取得した認証関連データを保存する
        /// </summary>
        /// <param name="folder">保存対象フォルダのパス</param>
        /// <param name="authSetter">前回施設＆連携方式</param>
        /// <param name="secretKey">ワンタイムパスワード</param>
        private static void SaveAuthData(string folder, AuthSetter authSetter, string secretKey)
        {
            // 「施設情報と組み合わせ方式状態」にデータを登録
            string configDir = System.IO.Path.Combine(folder, "config"); // 前回組み合わせ施設保存ディレクトリ
            // Config is written before the OTP key, so an exception while writing config leaves
            // the otp file unchanged. An empty secretKey makes RegisterOtpKey delete any stored
            // key.
            RegisterAuthConfig(authSetter, configDir); // 前回組み合わせ施設情報登録処理

            // 「施設情報登録状態」ファイルにデータを登録
            string otpDir = System.IO.Path.Combine(folder, "otp"); // ワンタイムパスワード保存ディレクトリ
            RegisterOtpKey(secretKey, otpDir); // ワンタイムパスワード登録処理
        }
    }
}
