/*
 * Runs the client side of a form-post protocol with one servlet server. Almost every request
 * method builds named parameters and posts them to one base URL, where a page_id value picks the
 * server handler. The reply, a query string or one query string per line, is turned into a
 * dictionary, a list of DTOs or a status string. Most calls run on a thread-pool task through
 * ConnectAsync, while the calling thread polls and raises the static begin, waiting and end
 * events. Each reply carries flag keys such as is_request_timeout, is_throw_exception and
 * http_status_code, and a CheckConnectStatus overload must then judge it, with dialogs or log
 * lines. Cookies from dictionary requests live in one static container shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Reflection;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Sockets;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Entity;
using AuthMgr.Entity;
using AuthMgr.Entity.Dto;
using AuthLib;
using AuthLib.SessionLog;

namespace DeskTopTimerecorder.Control
{
    /// <summary>
    /// サーバ接続を制御する
    /// </summary>
    public class NetworkController
    {

        /// <summary>
        /// Server response error code
        /// </summary>
        public enum ERROR_CODE : int
        {
            /// <summary>管理対象外ユーザーです</summary>
            BIOCA_ERROR_USER_NOT_FOUND = 901,
            /// <summary>ログインに失敗しました</summary>
            BIOCA_ERROR_LOGIN_FAILED = 902,
            /// <summary>同一端末からログイン試行回数が上限に達しました。管理者へ連絡してください</summary>
            BIOCA_ERROR_USER_LOCKED = 903,
            /// <summary>リクエストパラメータに問題があります</summary>
            BIOCA_ERROR_INVALID_PARAMETER = 904,
            /// <summary>リクエストパラメータに問題があります</summary>
            BIOCA_ERROR_INVALID_SITE_ID = 905,
            /// <summary>接続エラー</summary>
            BIOCA_ERROR_INVALID_PROTOCOL_VERSION = 906,
            /// <summary>認証情報が見つかりませんでした</summary>
            BIOCA_ERROR_INVALID_CREDENTIAL_ID = 907,
            /// <summary>認証情報の登録に失敗しました</summary>
            BIOCA_ERROR_CREDENTIAL_EXISTS = 908,
            /// <summary>管理対象ユーザーがログインしようとしています</summary>
            BIOCA_ERROR_USER_IS_ADMIN = 909,
            /// <summary>SP管理対象外ユーザーです</summary>
            BIOCA_ERROR_USER_NOT_FOUND_SP = 910,
            /// <summary>SPログインに失敗しました</summary>
            BIOCA_ERROR_LOGIN_FAILED_SP = 911,
            /// <summary>接続エラー</summary>
            BIOCA_ERROR_INVALID_UNEXPECTED = 999,
        }

        /// <summary>
        /// Imported with SetLastError = true so that IsInternetAvailable can read this call's Win32
        /// error through Marshal.GetLastWin32Error right after it returns.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        /// <summary>
        /// セキュリティプロトコルタイプ
        /// </summary>
        public static SecurityProtocolType SecurityProtocolType
        {
            // The getter holds no state and reads no setting, so every read returns Tls12.
            get { return SecurityProtocolType.Tls12; }
        }

        /// <summary>
        /// ネットワークタイムアウトの初期値
        /// </summary>
        private static int _defaultNetworkTimeout = DEFAULT_NETWORK_TIMEOUT;
        /// <summary>
        /// Default request timeout in milliseconds. createHttpWebRequest uses it whenever a caller
        /// passes zero or less. It is static, so a change affects requests from every instance.
        /// </summary>
        public static int DefaultNetworkTimeout
        {
            get { return _defaultNetworkTimeout; }
            set
            {
                // Zero or negative input is not stored but restores the constant, so setting -1
                // leaves the timeout at 30000 ms rather than disabling it.
                if (value <= 0)
                {
                    _defaultNetworkTimeout = DEFAULT_NETWORK_TIMEOUT;
                    return;
                }
                _defaultNetworkTimeout = value;
            }
        }

        /// <summary>
        /// Settings given to the constructor. getScheme, GetServletUrlBase and createHttpWebRequest
        /// read scheme, host, directory and proxy from it. When it is null, each servlet request
        /// fails inside its try block and comes back flagged is_throw_exception.
        /// </summary>
        private SettingDTO _settingDTO = null;

        /// <summary>
        /// Used by getScheme when the settings give no scheme, so the base URL starts with https by
        /// default.
        /// </summary>
        private const string DefaultScheme = "https";
        /// <summary>
        /// url_type values sent to the get_url_connect_string page. 1 is used by the daily
        /// timerecord list getter, and 2 and 3 go through GetEmployeeLoginConnectUrlString for an
        /// employee's timecard and counter history.
        /// </summary>
        private const int UrlTypeDailyTimerecordList = 1;
        private const int UrlTypeEmployeeTimecard = 2;            //打刻者の出勤簿
        private const int UrlTypeIndividualCounterList = 3;       //打刻者の打刻履歴

        /// <summary>
        /// Fallback for DefaultNetworkTimeout, in milliseconds as HttpWebRequest.Timeout expects.
        /// </summary>
        private const int DEFAULT_NETWORK_TIMEOUT = 30000; 
        /// <summary>
        /// Compared in the flag-based CheckConnectStatus with the integer parsed from the reply's
        /// ec key. On a match, the dialog text is looked up with this number as its message key.
        /// </summary>
        private const int ERROR_SESSION_EXPIRED = 909;     //responseの中のec

        /// <summary>
        /// When a failed request's parameters are copied into exception data for the error log,
        /// values under these names are skipped. Passwords, the OTP key, the sync token and the
        /// session id therefore never reach the log.
        /// </summary>
        private static readonly string[] SecretParamNames = { "pw", "telledex_password", "otpkey", "sync_token", "sid" };

        /// <summary>
        /// Static, so a cookie received by any controller instance is sent by later dictionary
        /// requests from every instance to a matching URI. The dictionary sync methods copy
        /// matching cookies into a fresh container for each request and merge that container back
        /// here after the response.
        /// </summary>
        private static CookieContainer cContainer = new CookieContainer();

        /// <summary>
        /// Per-instance sequence sent as qc. It starts at 0 for each new controller, so a static
        /// helper that builds a controller per call sends qc=0 whenever its request carries qc.
        /// </summary>
        private int queryCount = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NetworkController(SettingDTO inSettingDTO)
        {
            // Only keeps the settings reference. Nothing is checked and no request is made until a
            // method needs the settings.
            _settingDTO = inSettingDTO;
        }

        #region Public Method

        /// <summary>
        /// サーバ時刻取得
        /// </summary>
        /// <returns></returns>
        public long GetTelledexServerUtcTime()
        {
            try
            {
                // The explicit cast picks the list-based overload, because a bare null would fit
                // both the dictionary and the list overloads. The request then carries page_id
                // alone.
                Dictionary<string, string> _result = this.ConnectServletReturnByDictionary((List<Tuple<string, string>>)null, "/user/get_server_utc_time");
                // Uses the bool overload with false, so a failure shows no dialog and only
                // produces the 0 return.
                if (!this.CheckConnectStatus(_result, false))
                {
                    return 0;
                }
                // Reached only when the check passed, which needs a res key. A missing
                // current_time key or a non-numeric value throws and is turned into 0 by the
                // catch, so callers must read 0 as failure.
                return long.Parse(_result["current_time"]);
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                return 0;
            }
        }

        private string getQueryCount()
        {
            // Post-increment: the first call on an instance returns "0", the next "1", and so on.
            return this.queryCount++.ToString();
        }

        private string getOsVersion()
        {
            var os = Environment.OSVersion;
            // Prefixes the runtime OS version with win. For example, version 10.0.19045.0 becomes
            // win10.0.19045.0.
            return string.Format("win{0}", os.Version.ToString());
        }

        /// <summary>
        /// Posts the password login to /login/auth_by_password_sp through the synchronous method,
        /// so it runs on the caller's thread without the begin, waiting and end events. The reply
        /// dictionary comes back without any status check, so the caller must judge it with a
        /// CheckConnectStatus overload. Exceptions while building parameters, such as a null
        /// userDTO, are logged and rethrown.
        /// </summary>
        public Dictionary<string, string> Login(AuthMgr.Entity.Dto.UserDTO userDTO, string version)
        {
            try
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("compcd", userDTO.CompanyCode);
                param.Add("cv", "1.0");
                param.Add("qc", this.getQueryCount());
                param.Add("id", userDTO.UserCode);
                // GetQueryString URL-encodes every value, so '&', '=' or '+' in them do not break
                // the form body.
                param.Add("pw", userDTO.Password);
                // Fixed cid for this login page. GetCredentialData sends c101 instead for its own
                // page.
                param.Add("cid", "c202");
                param.Add("osver", this.getOsVersion());
                param.Add("cliv", version);
                param.Add("telledex_account", userDTO.telledexAccount);
                param.Add("telledex_password", userDTO.telledexPassword);
                // Timeout 0 makes createHttpWebRequest apply DefaultNetworkTimeout.
                return this.ConnectServletReturnByDictionarySync(param, "/login/auth_by_password_sp", 0);
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }

        /// <summary>
        /// スキームを取得
        /// </summary>
        /// <returns></returns>
        public string getScheme()
        {
            // Falls back to https when there are no settings or their Scheme is null or empty, so
            // a blank setting never yields a URL that begins with ://.
            return (_settingDTO != null && !string.IsNullOrEmpty(_settingDTO.Scheme))
                ? _settingDTO.Scheme
                : DefaultScheme;
        }

        /// <summary>
        /// サーバから指定された言語の文字列マスタを読み込む
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="timerecorderId"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public List<I18nDTO> GetLocaleStringList(long? companyId, long? timerecorderId, int? siteId)
        {
            // A missing or zero company id returns null without sending any request.
            if (companyId == null || companyId == 0)
            {
                return null;
            }
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", companyId.ToString());
                // timerecorder_id is sent only when positive, so a null, zero or negative id
                // leaves the parameter out entirely.
                if (timerecorderId != null && timerecorderId > 0)
                {
                    parameters.Add("timerecorder_id", timerecorderId.ToString());
                }
                // siteId is nullable, and a null Nullable<int> converts to an empty string, so the
                // server then receives site_id with no value.
                parameters.Add("site_id", siteId.ToString());

                // The final true argument adds is_need_encode=1 to the request. Every reply value,
                // and every result and res check, is then decoded through DecryptBase64String. A
                // transport or status failure makes the list call return null.
                return ConnectServletReturnByList<I18nDTO>(parameters, "get_locale_string_list", false, true);
            }
            catch (Exception ex)
            {
                // Both ids are attached to the exception data before logging, and the method then
                // returns null just as the early exit does.
                ex.Data.Add("companyId", companyId);
                ex.Data.Add("timerecorderId", timerecorderId);
                ErrorLogger.WriteErrorLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Locale request keyed by company code and user id. Unlike the id-based overload, it sends
        /// cv and qc, asks for no value encoding and shows no dialog on failure. A failed
        /// connection check gives null.
        /// </summary>
        public List<I18nDTO> GetLocaleStringList(string companyCode, string userId)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("compcd", companyCode);
            parameters.Add("cv", "1.0");
            parameters.Add("qc", this.getQueryCount());
            parameters.Add("uid", userId);
            return this.ConnectServletReturnByList<I18nDTO>(parameters, "/user/get_locale_string_list", false);
        }

        /// <summary>
        /// サーバからの処理結果レスポンス（クエリ文字列形式）を引数にDTOを作成する
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        public T MakeDTOInstanceFromQueryString<T>(string queryString, bool needValueDecode = false)
        {
            // Stays default(T), which is null for reference types, when the text has no parameters
            // or creating the instance fails. ConnectServletReturnByListSync skips such null
            // results.
            T instance = default(T);
            Type dtoType = typeof(T);
            try
            {
                // ParseQueryString decodes percent escapes and turns + into a space. A key
                // repeated in the text becomes one entry whose values are joined by commas, so
                // a=1&a=2 reads as "1,2", which an int property cannot parse.
                NameValueCollection urlParams = HttpUtility.ParseQueryString(queryString, Encoding.UTF8);
                if (urlParams != null && urlParams.Count > 0)
                {
                    // Creates T by reflection through its parameterless constructor. A type
                    // without one throws, and the catch logs this and returns default(T).
                    instance = (T)dtoType.InvokeMember(null
                                                     , BindingFlags.CreateInstance
                                                     , null, null, new object[] { });

                    foreach (string paramName in urlParams)
                    {
                        string paramValue = urlParams[paramName];
                        // With encoded replies, each value is decoded before the empty check and
                        // number parsing, so both see the plain text.
                        if (needValueDecode)
                        {
                            paramValue = DecodeParamValue(paramValue);
                        }

                        // Empty values are skipped, so the matching property keeps whatever value
                        // the constructor gave it.
                        if (!string.IsNullOrEmpty(paramValue))
                        {
                            // CommonUtility maps the wire name to a property name on T. An empty
                            // answer means the parameter has no matching property, and it is
                            // ignored.
                            string propertyName = CommonUtility.GetPropertyNameFromParamName(dtoType, paramName);
                            if (!string.IsNullOrEmpty(propertyName))
                            {
                                // Only public instance properties are looked up. A mapped name
                                // with no such property is skipped without error.
                                PropertyInfo p = dtoType.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
                                if (p != null)
                                {
                                    // Types are matched by full name, so only Int32, Int64 and
                                    // Nullable<Int32> are parsed. For example, "42" goes into an
                                    // int property as 42, while "4x" throws FormatException and
                                    // ends the whole fill through the catch, leaving later
                                    // parameters unset.
                                    if (p.PropertyType.FullName == typeof(Int32).FullName)
                                    {
                                        p.SetValue(instance, Int32.Parse(paramValue), null);
                                        continue;
                                    }
                                    else if (p.PropertyType.FullName == typeof(Int64).FullName)
                                    {
                                        p.SetValue(instance, Int64.Parse(paramValue), null);
                                        continue;
                                    }
                                    else if (p.PropertyType.FullName == typeof(Nullable<Int32>).FullName)
                                    {
                                        if (string.IsNullOrEmpty(paramValue))
                                        {
                                            p.SetValue(instance, null, null);
                                        }
                                        else
                                        {
                                            p.SetValue(instance, Int32.Parse(paramValue), null);
                                        }
                                        continue;
                                    }
                                    // Any other property type is given the raw string. A property
                                    // that is not a string makes SetValue throw, and the catch
                                    // then returns the partly filled instance.
                                    p.SetValue(instance, paramValue, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The DTO type name and the query string are attached before logging. The partly
                // filled instance, or default(T), is still returned to the caller.
                ex.Data.Add("dtoType", dtoType.Name);
                ex.Data.Add("queryString", queryString);
                ErrorLogger.WriteErrorLog(ex);
            }
            return instance;
        }

        /// <summary>
        /// パラメータの値を復号
        /// </summary>
        /// <param name="value">値</param>
        /// <returns></returns>
        public string DecodeParamValue(string value)
        {
            // Null or empty input returns an empty string, not null, and the decoder is not
            // called.
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }

            // 文字列以降の必要な文字 +以外が+になるので復号できない
            value = value.Replace(" ", "+");
            // The restored value is decoded through DecryptBase64String, and a null result becomes
            // an empty string. Callers such as the URL getters therefore always receive a non-null
            // string.
            string right = CommonUtility.DecryptBase64String(value) ?? "";
            return right;

        }

        /// <summary>
        /// ローカルサービスデータを取得
        /// </summary>
        /// <param name="settingDTO"></param>
        /// <param name="showErrorMessage"></param>
        /// <returns></returns>
        public LocalServiceDTO GetLocalServiceData(SettingDTO settingDTO, bool showErrorMessage)
        {
            try
            {
                // Besides page_id, the request carries only cv and qc.
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("cv", "1.0");
                parameters.Add("qc", this.getQueryCount());
                List<LocalServiceDTO> resultList = null;

                // showErrorMessage is passed on so that the list call's final check can show a
                // dialog. A failed check comes back as null.
                resultList = ConnectServletReturnByList<LocalServiceDTO>(parameters,
                    "/user/get_local_service_data",
                    showErrorMessage);

                // A failed request (null) and a reply with no data lines both give null. Otherwise
                // only the first DTO is returned, and any further ones are dropped.
                if (resultList == null || resultList.Count() == 0)
                {
                    return null;
                }
                else
                {
                    return resultList[0];
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("showErrorMessage", showErrorMessage.ToString());
                ErrorLogger.WriteErrorLog(ex);
                return null;
            }
        }

        #endregion
 

        #region Private Method

        /// <summary>
        /// サーブレット接続用URLを取得
        /// </summary>
        /// <returns></returns>
        private string GetServletUrlBase()
        {
            return getScheme() + "://" + _settingDTO.Host + _settingDTO.Directory;
        }

        /// <summary>
        /// ページID（サレーブレットで処理を振り分けるためのキー）をパラメータに付加
        /// </summary>
        /// <param name="paramDictionary"></param>
        /// <param name="pageId"></param>
        private void AddPageIdParam(IDictionary<string, string> paramDictionary, string pageId)
        {
            // Dictionary.Add throws if page_id is already present, so one parameter dictionary
            // cannot be passed through GetQueryString twice.
            paramDictionary.Add("page_id", pageId);
        }
        /// <summary>
        /// ページID（サレーブレットで処理を振り分けるためのキー）をパラメータに付加
        /// </summary>
        /// <param name="paramList"></param>
        /// <param name="pageId"></param>
        private void AddPageIdParam(List<Tuple<string, string>> paramList, string pageId)
        {
            // Lists allow repeated names, so a reused list gets a second page_id entry instead of
            // an exception.
            paramList.Add(Tuple.Create<string, string>("page_id", pageId));
        }

        private void AddNeedEncodeParam(IDictionary<string, string> paramDictionary)
        {
            // Tells the server to encode reply values. Readers must then decode them, which the
            // isResponceValueEncode flag arranges on the receiving side.
            paramDictionary.Add("is_need_encode", "1");
        }

        private string GetNativeTimerecorderDistinctionParam()
        {
            // Returns a fragment that starts with an ampersand, so it can only be appended after
            // an existing parameter string.
            return "&is_native_exe_recorder=1";
        }

        private string GetTimerecorderVersionDistinctParam()
        {
            // Same leading-ampersand form, carrying the current recorder version reported by
            // CommonUtility.
            return "&cunnrent_recorder_version=" + CommonUtility.GetCurrentTimerecorderVersion();
        }
        /// <summary>
        /// サレーブレット呼出用のパラメータからパラメータ文字列を生成
        /// </summary>
        /// <param name="param"></param>
        /// <param name="pageId"></param>
        /// <param name="isResponceValueEncode"></param>
        /// <returns></returns>
        private string GetQueryString(IDictionary<string, string> param, string pageId, bool isResponceValueEncode)
        {
            // A null dictionary is replaced by an empty one, so a request can consist of page_id
            // alone.
            if (param == null)
            {
                param = new Dictionary<string, string>();
            }
            // Changes the caller's dictionary in place: page_id, and is_need_encode when
            // requested, remain in it after the call.
            AddPageIdParam(param, pageId);
            if (isResponceValueEncode)
            {
                AddNeedEncodeParam(param);
            }
            StringBuilder _sb = new StringBuilder();
            int index = 0;
            foreach (KeyValuePair<string, string> item in param)
            {
                if (index > 0)
                {
                    _sb.Append("&");
                }
                // Only values are URL-encoded; keys are written as given. For example, id with
                // value "a b" and page id x give id=a+b and page_id=x joined by an ampersand.
                _sb.Append(item.Key + "=" + HttpUtility.UrlEncode(item.Value));
                index++;
            }
            return _sb.ToString();
        }

        /// <summary>
        /// サレーブレット呼出用のパラメータからパラメータ文字列を生成
        /// </summary>
        /// <param name="paramList"></param>
        /// <param name="pageId"></param>
        /// <returns></returns>
        private string GetQueryString(List<Tuple<string, string>> paramList, string pageId)
        {
            // List form of the builder. It keeps order and repeated names, which
            // RegisterAuthConfig needs for its repeated pairs, and it has no is_need_encode
            // option.
            if (paramList == null)
            {
                paramList = new List<Tuple<string, string>>();
            }
            AddPageIdParam(paramList, pageId);
            StringBuilder _sb = new StringBuilder();
            int index = 0;
            foreach (var item in paramList)
            {
                if (index > 0)
                {
                    _sb.Append("&");
                }
                // For example, two config entries give
                // ctype_list=A&config_value_list=1&ctype_list=B&config_value_list=2, followed by
                // page_id.
                _sb.Append(item.Item1 + "=" + HttpUtility.UrlEncode(item.Item2));
                index++;
            }
            return _sb.ToString();
        }

        #region ConnectServletReturnByFile

        /// <summary>
        /// The delegate sets result on the worker task, and it is read only after ConnectAsync has
        /// returned. If the task faults, result stays null, and CheckConnectStatus then fails it
        /// through its catch.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByFile(string url, string savefile, int timeOutTime)
        {
            Dictionary<string, string> result = null;
            ConnectAsync(delegate ()
            {
                result = this.ConnectServletReturnByFileSync(url, savefile, timeOutTime);
            });
            return result;
        }

        private Dictionary<string, string> ConnectServletReturnByFileSync(string url, string savefile, int timeOutTime)
        {
            // Flags for CheckConnectStatus: is_request_timeout for a WebException or a null
            // response, is_throw_exception for other errors, and http_status_code for any
            // response. res is added only once the body has been saved.
            Dictionary<string, string> result = new Dictionary<string, string>();
            HttpWebRequest request = null;
            try
            {
                // Plain GET with no content type. The settings still supply the proxy, and
                // DefaultNetworkTimeout applies when timeOutTime is 0.
                request = createHttpWebRequest(url, "GET", _settingDTO, null, timeOutTime);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response == null)
                    {
                        result.Add("is_request_timeout", "1");
                        return result;
                    }

                    // GetResponse throws WebException for error statuses such as 404, so only
                    // statuses that did not throw are recorded here.
                    HttpStatusCode statusCode = response.StatusCode;
                    result.Add("http_status_code", ((int)statusCode).ToString());

                    // Only status 200 writes the file. Any other status is recorded without res,
                    // so the check still fails.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // DLサイズが1MB以上になる想定
                        Byte[] buffer = new Byte[1048576];
                        // Copied in chunks of up to 1 MB, so memory use stays fixed whatever the
                        // file size.
                        using (Stream stream = response.GetResponseStream())
                        {
                            // File.Create overwrites an existing file at savefile. If the file
                            // cannot be created, the general catch flags is_throw_exception.
                            using (FileStream sw = File.Create(savefile))
                            {
                                while (true)
                                {
                                    // Read returns 0 only at end of stream, and each pass writes
                                    // only the count actually read, so a short final chunk is not
                                    // padded.
                                    int ret = stream.Read(buffer, 0, buffer.Length);
                                    if (ret == 0)
                                    {
                                        break;
                                    }
                                    sw.Write(buffer, 0, ret);
                                }
                            }
                        }
                        // 保存できたのでCheckConnectStatusが成功と判定できるようresを付ける
                        result.Add("res", "1");
                    }
                }
            }
            catch (WebException)
            {
                // Every WebException is reported as is_request_timeout without logging. This
                // includes name lookup failures, refused connections, timeouts and HTTP error
                // statuses.
                result.Add("is_request_timeout", "1");
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                result.Add("is_throw_exception", "1");
            }
            return result;
        }

        #endregion

        #region ConnectServletReturnByDictionary

        /// <summary>
        /// Async wrapper over the dictionary sync method. The captured result variable is filled on
        /// the worker thread before ConnectAsync returns.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByDictionary(IDictionary<string, string> paramDictionary, string pageId, int timeOutTime, bool isResponceValueEncode = false)
        {
            Dictionary<string, string> result = null;
            ConnectAsync(delegate ()
            {
                result = this.ConnectServletReturnByDictionarySync(paramDictionary, pageId, timeOutTime, isResponceValueEncode);
            });
            return result;
        }

        /// <summary>
        /// Same wrapper for list parameters, which keep order and repeated names.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByDictionary(List<Tuple<string, string>> paramList, string pageId, int timeOutTime)
        {
            Dictionary<string, string> result = null;
            ConnectAsync(delegate ()
            {
                result = this.ConnectServletReturnByDictionarySync(paramList, pageId, timeOutTime);
            });
            return result;
        }

        private Dictionary<string, string> ConnectServletReturnByDictionarySync(IDictionary<string, string> paramDictionary, string pageId, int timeOutTime, bool isResponceValueEncode = false)
        {
            // Holds the flag keys plus every key of the server reply. To pass CheckConnectStatus
            // later, the reply itself must supply res.
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                // Form POST to the shared servlet URL. GetServletUrlBase runs inside the try, so
                // missing settings end as is_throw_exception.
                HttpWebRequest request = createHttpWebRequest(GetServletUrlBase(), "POST", _settingDTO, "application/x-www-form-urlencoded", timeOutTime);
                // Each request gets a new container, seeded with the shared cookies for this URI.
                // HttpWebRequest stores the response's cookies in it, and they are merged into the
                // shared container only after a response arrives.
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cContainer.GetCookies(request.RequestUri));
                Byte[] params_ = Encoding.UTF8.GetBytes(GetQueryString(paramDictionary, pageId, isResponceValueEncode));
                // ContentLength is taken from the UTF-8 byte array and set before the request
                // stream is opened.
                request.ContentLength = params_.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(params_, 0, params_.Length);
                }

                // GetResponse blocks the worker thread. It throws WebException for timeouts,
                // network failures and HTTP error statuses, which skips the cookie merge.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response == null)
                    {
                        result.Add("is_request_timeout", "1");
                        return result;
                    }

                    // ログイン時はTimerecorderControllerからParentClassに対し発行されるので処理しないが向こう側で必要な場合は処理しなければならない
                    CookieCollection cookieColl = request.CookieContainer.GetCookies(request.RequestUri);
                    // The request's container now holds the seeded cookies plus any set by this
                    // response. Merging them makes them available to later requests from every
                    // instance.
                    cContainer.Add(cookieColl);

                    HttpStatusCode statusCode = response.StatusCode;
                    result.Add("http_status_code", ((int)statusCode).ToString());

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader sr = new StreamReader(stream))
                            {
                                // The whole body is read as one query string. For example,
                                // res=1&result=ok gives res "1" and result "OK" next to
                                // http_status_code "200".
                                NameValueCollection resultParams = HttpUtility.ParseQueryString(sr.ReadToEnd(), Encoding.UTF8);
                                if (resultParams != null && resultParams.Count > 0)
                                {
                                    foreach (string key in resultParams)
                                    {
                                        string value = resultParams[key];
                                        if (isResponceValueEncode)
                                        {
                                            // With encoded replies, every value, res and result
                                            // included, is decoded before it is stored.
                                            value = DecodeParamValue(value);
                                        }
                                        if (key == "result")
                                        {
                                            // result is upper-cased so that callers can compare it
                                            // with "NG" and "OK" whatever casing the server used.
                                            value = value.ToUpper();
                                        }
                                        result.Add(key, value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException)
            {
                // All WebExceptions, HTTP error statuses included, become the timeout flag, and
                // http_status_code is then absent.
                result.Add("is_request_timeout", "1");
            }
            catch (UriFormatException ex)
            {
                // プロキシの設定が正しくない場合はこの例外が発生する(プロキシの設定だけ見るので処理としては通信エラーにしておく)
                ErrorLogger.WriteErrorLog(ex);
                // Only the Control overload of CheckConnectStatus recognises is_request_proxy. The
                // bool and log overloads reject such a result because it carries no res.
                result.Add("is_request_proxy", "1");                
            }
            catch (Exception ex)
            {
                // The page id and every parameter not named in SecretParamNames are attached to
                // the exception before logging.
                ex.Data.Add("pageId", pageId);
                if (paramDictionary != null && paramDictionary.Count() > 0)
                {
                    foreach (var param in paramDictionary)
                    {
                        if (SecretParamNames.Contains(param.Key))
                        {
                            continue;
                        }
                        ex.Data.Add(param.Key, param.Value);
                    }
                }
                ErrorLogger.WriteErrorLog(ex);
                result.Add("is_throw_exception", "1");
            }
            return result;
        }

        /// <summary>
        /// List-parameter twin of the method above, with the same flags and cookie handling. It has
        /// no UriFormatException branch, so that case ends as is_throw_exception, and it does no
        /// reply value decoding.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByDictionarySync(List<Tuple<string, string>> paramList, string pageId, int timeOutTime)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                HttpWebRequest request = createHttpWebRequest(GetServletUrlBase(), "POST", _settingDTO, "application/x-www-form-urlencoded", timeOutTime);
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cContainer.GetCookies(request.RequestUri));
                Byte[] params_ = Encoding.UTF8.GetBytes(GetQueryString(paramList, pageId));
                request.ContentLength = params_.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(params_, 0, params_.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response == null)
                    {
                        result.Add("is_request_timeout", "1");
                        return result;
                    }

                    // ログイン時はTimerecorderControllerからParentClassに対し発行されるので処理しないが向こう側で必要な場合は処理しなければならない
                    CookieCollection cookieColl = request.CookieContainer.GetCookies(request.RequestUri);
                    cContainer.Add(cookieColl);

                    HttpStatusCode statusCode = response.StatusCode;
                    result.Add("http_status_code", ((int)statusCode).ToString());

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader sr = new StreamReader(stream))
                            {
                                NameValueCollection resultParams = HttpUtility.ParseQueryString(sr.ReadToEnd(), Encoding.UTF8);
                                if (resultParams != null && resultParams.Count > 0)
                                {
                                    foreach (string key in resultParams)
                                    {
                                        string value = resultParams[key];
                                        if (key == "result")
                                        {
                                            value = value.ToUpper();
                                        }
                                        result.Add(key, value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException)
            {
                result.Add("is_request_timeout", "1");
            }
            catch (Exception ex)
            {
                ex.Data.Add("pageId", pageId);
                if (paramList != null && paramList.Count() > 0)
                {
                    foreach (var param in paramList)
                    {
                        if (SecretParamNames.Contains(param.Item1))
                        {
                            continue;
                        }
                        ex.Data.Add(param.Item1, param.Item2);
                    }
                }
                ErrorLogger.WriteErrorLog(ex);
                result.Add("is_throw_exception", "1");
            }
            return result;
        }

        /// <summary>
        /// Passes timeout 0, so DefaultNetworkTimeout applies.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByDictionary(IDictionary<string, string> paramDictionary, string pageId, bool isResponceValueEncode = false)
        {
            return this.ConnectServletReturnByDictionary(paramDictionary, pageId, 0, isResponceValueEncode);
        }

        /// <summary>
        /// Same default-timeout shortcut for list parameters.
        /// </summary>
        private Dictionary<string, string> ConnectServletReturnByDictionary(List<Tuple<string, string>> paramList, string pageId)
        {
            return this.ConnectServletReturnByDictionary(paramList, pageId, 0);
        }
        #endregion

        #region ConnectServletReturnByList

        /// <summary>
        /// データ取得要求のイベントを通知する
        /// </summary>
        private void FireResponseWaiting()
        {
            // Raised on the thread that called ConnectAsync, after each 100 ms wait. The next
            // completion check waits until the handler returns, so a slow handler delays noticing
            // that the request has ended.
            if (OnResponseWaiting != null)
            {
                OnResponseWaiting(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Static event, so handlers hear from every controller instance and stay attached until
        /// removed.
        /// </summary>
        public static event EventHandler OnResponseWaiting = null;

        /// <summary>
        /// リクエスト開始のイベントを通知する
        /// </summary>
        private void FireBeginRequest()
        {
            // Raised once per ConnectAsync call, after the worker task has started and before any
            // waiting notification.
            if (OnBeginRequest != null)
            {
                OnBeginRequest(this, EventArgs.Empty);
            }
        }
        public static event EventHandler OnBeginRequest = null;

        /// <summary>
        /// リクエスト終了のイベントを通知する
        /// </summary>
        private void FireEndRequest()
        {
            // Raised from a finally block, so once the begin notification has gone out, the end
            // notification follows even if a waiting handler throws.
            if (OnEndRequest != null)
            {
                OnEndRequest(this, EventArgs.Empty);
            }
        }
        public static event EventHandler OnEndRequest = null;

        private void ConnectAsync(Action inAction)
        {
            try
            {
                // The action runs on a thread-pool task while this thread stays in the loop below.
                // The caller is therefore blocked until the request finishes, even though the work
                // runs elsewhere.
                Task task = Task.Factory.StartNew(delegate ()
                {
                    inAction();
                });

                FireBeginRequest();
                try
                {
                    while (true)
                    {
                        // Polls in 100 ms steps so the waiting event can fire in between. A
                        // request still running at the first check raises at least one waiting
                        // notification.
                        if (task.IsCanceled || task.IsCompleted || task.IsFaulted)
                        {
                            break;
                        }
                        else
                        {
                            // Wait rethrows a fault of the action as AggregateException. That
                            // leaves the loop, fires the end event and is logged by the outer
                            // catch, and the caller's captured result stays unset.
                            task.Wait(100);
                            FireResponseWaiting();
                        }
                    }
                }
                finally
                {
                    FireEndRequest();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the task or from event handlers are logged and swallowed, so
                // callers see only whatever result their delegate managed to set.
                ErrorLogger.WriteErrorLog(ex);
            }
        }
        
        /// <summary>
        /// Async wrapper for list replies. The captured result stays null if the worker faults.
        /// </summary>
        private List<T> ConnectServletReturnByList<T>(IDictionary<string, string> paramDictionary, string pageId, bool showErrorMessageBox, int timeOutTime, bool isResponceValueEncode = false)
        {
            List<T> result = null;
            ConnectAsync(delegate ()
            {
                result = this.ConnectServletReturnByListSync<T>(paramDictionary, pageId, showErrorMessageBox, timeOutTime, isResponceValueEncode);
            });
            return result;
        }

        /// <summary>
        /// Turns a reply of one query string per line into a list of T. Each line becomes an
        /// instance through MakeDTOInstanceFromQueryString, while checkResult collects the flags
        /// and the res value. The finally block then sets the list to null if the exchange failed.
        /// </summary>
        private List<T> ConnectServletReturnByListSync<T>(IDictionary<string, string> paramDictionary, string pageId, bool showErrorMessageBox, int timeOutTime, bool isResponceValueEncode = false)
        {
            List<T> resultList = null;
            Type dtoType = typeof(T);
            Dictionary<string, string> checkResult = new Dictionary<string, string>();
            try
            {
                // Unlike the dictionary methods, this request gets no CookieContainer, so it sends
                // no shared cookies and stores none from the reply.
                HttpWebRequest request = createHttpWebRequest(GetServletUrlBase(), "POST", _settingDTO, "application/x-www-form-urlencoded", timeOutTime);
                Byte[] params_ = Encoding.UTF8.GetBytes(GetQueryString(paramDictionary, pageId, isResponceValueEncode));
                request.ContentLength = params_.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(params_, 0, params_.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response == null)
                    {
                        checkResult.Add("is_request_timeout", "1");
                        // Returning here still runs the finally block, which sees
                        // is_request_timeout and leaves the result null.
                        return resultList;
                    }

                    HttpStatusCode statusCode = response.StatusCode;
                    checkResult.Add("http_status_code", ((int)statusCode).ToString());

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader sr = new StreamReader(stream))
                            {
                                // The list is created only after a 200 reply, so any other status
                                // leaves it null even before the final check.
                                if (resultList == null)
                                {
                                    resultList = new List<T>();
                                }
                                // Reads until end of stream, one line at a time. Each line stands
                                // alone; for example, res=1 may come on one line and a DTO's
                                // fields on the next.
                                while (sr.Peek() >= 0)
                                {
                                    string queryString = sr.ReadLine();

                                    NameValueCollection resultParams = HttpUtility.ParseQueryString(queryString, Encoding.UTF8);
                                    // A line with result NG discards everything gathered so far
                                    // and stops reading. The empty list then survives the final
                                    // check only if a res line came earlier.
                                    if (checkLineResultNG(resultParams, isResponceValueEncode))
                                    {
                                        resultList = new List<T>();
                                        break;
                                    }

                                    // A line whose only key is result, with value OK, is a bare
                                    // acknowledgement and produces no DTO.
                                    if (checkLineResultOKOnly(resultParams, isResponceValueEncode))
                                    {
                                        continue;
                                    }

                                    string res = null;
                                    // The res line is recorded but still goes on to DTO creation,
                                    // so it also becomes an instance of T, with whatever of its
                                    // fields map to properties. A second res line would hit the
                                    // duplicate key and end as is_throw_exception.
                                    if (checkLineResultRes(resultParams, isResponceValueEncode, out res))
                                    {
                                        checkResult.Add("res", res);
                                    }

                                    T dtoInstance = MakeDTOInstanceFromQueryString<T>(queryString, isResponceValueEncode);
                                    // Null means the line had no parameters, such as a blank line,
                                    // or creating the instance failed. Either way the line is
                                    // skipped.
                                    if (dtoInstance == null)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        resultList.Add(dtoInstance);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException)
            {
                // WebExceptions, HTTP error statuses included, become the timeout flag and are not
                // logged.
                checkResult.Add("is_request_timeout", "1");
            }
            catch (Exception ex)
            {
                // The page id, every parameter not named in SecretParamNames, the DTO type name
                // and the dialog flag are attached before logging.
                ex.Data.Add("pageId", pageId);
                if (paramDictionary != null && paramDictionary.Count() > 0)
                {
                    foreach (var param in paramDictionary)
                    {
                        if (SecretParamNames.Contains(param.Key))
                        {
                            continue;
                        }
                        ex.Data.Add(param.Key, param.Value);
                    }
                }
                ex.Data.Add("dtoType", dtoType.Name);
                ex.Data.Add("showErrorMessage", showErrorMessageBox.ToString());
                ErrorLogger.WriteErrorLog(ex);
                checkResult.Add("is_throw_exception", "1");
            }
            finally
            {
                // Runs in finally, so every path is judged the same way. Reached through
                // ConnectAsync, this check and any dialog it shows run on the worker thread.
                if (!CheckConnectStatus(checkResult, showErrorMessageBox))
                {
                    // A failed check turns even a partly filled list into null. Callers can then
                    // treat null as failure and an empty list as a successful reply with no data.
                    resultList = null;
                }
            }
            return resultList;
        }

        /// <summary>
        /// Passes timeout 0, so DefaultNetworkTimeout applies.
        /// </summary>
        private List<T> ConnectServletReturnByList<T>(IDictionary<string, string> paramDictionary, string pageId, bool showErrorMessageBox, bool isResponceValueEncode = false)
        {
            return this.ConnectServletReturnByList<T>(paramDictionary, pageId, showErrorMessageBox, 0, isResponceValueEncode);
        }

        private bool checkLineResultRes(NameValueCollection parameters, bool isResponceValueEncode, out string res)
        {
            // res stays null unless the line has a res key. With encoded replies, the value is
            // decoded before it is returned.
            res = null;
            if (parameters["res"] != null)
            {
                string value = parameters["res"];
                if (isResponceValueEncode)
                {
                    value = CommonUtility.DecryptBase64String(value);
                }
                res = value;
                return true;
            }
            return false;
        }

        private bool checkLineResultNG(NameValueCollection parameters, bool isResponceValueEncode)
        {
            // Decodes if needed and upper-cases before comparing, so ng and Ng also count as NG.
            if (parameters["result"] != null)
            {
                string value = parameters["result"];
                if (isResponceValueEncode)
                {
                    value = CommonUtility.DecryptBase64String(value);
                }
                value = value.ToUpper();
                if (value == "NG")
                {
                    return true;
                }
            }
            return false;
        }

        private bool checkLineResultOKOnly(NameValueCollection parameters, bool isResponceValueEncode)
        {
            // result must be the only key, so a line like result=OK&name=x is not skipped and
            // becomes a DTO.
            if (parameters["result"] != null && parameters.Count == 1)
            {
                string value = parameters["result"];
                if (isResponceValueEncode)
                {
                    value = CommonUtility.DecryptBase64String(value);
                }
                value = value.ToUpper();
                if (value == "OK")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 接続ステータスをチェックする
        /// </summary>
        /// <param name="requestResult">チェックするデータの配列</param>
        /// <param name="showMessageBox">エラーメッセージを表示する</param>
        /// <returns></returns>
        private bool CheckConnectStatus(Dictionary<string, string> requestResult, bool showMessageBox)
        {
            try
            {
                // Checks run in a fixed order, and the first hit decides: exception flag, timeout
                // flag, HTTP status, the server's ec, then the presence of res. Passing only shows
                // that the exchange worked; a res of 0 still returns true, so callers test its
                // value themselves.
                if (requestResult.ContainsKey("is_throw_exception"))
                {
                    // スローエラー
                    if (showMessageBox)
                    {
                        CommonUtility.Alert(null, I18n.GetMessage("008", I18n.GetLocalMessage("MSG003")));
                    }
                    return false;
                }

                // Reached when a WebException or a null response occurred, so no http_status_code
                // was recorded.
                if (requestResult.ContainsKey("is_request_timeout"))
                {
                    // リクエストタイムアウトエラー
                    if (showMessageBox)
                    {
                        CommonUtility.Alert(null, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                    }
                    return false;
                }

                // Statuses from 200 to 399 pass; for example, 302 passes and 404 fails.
                if (requestResult.ContainsKey("http_status_code"))
                {
                    int statusCode = int.Parse(requestResult["http_status_code"]);

                    // 200 <= response.statusCode < 400 404系、5系などサーバーそのものの障害をチェックするため
                    if (!(statusCode >= 200 && statusCode < 400))
                    {
                        // ステータスコードエラー
                        if (showMessageBox)
                        {
                            CommonUtility.Alert(null, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                        }
                        return false;
                    }
                }

                int errorCode;
                // ec is examined only when it parses as an integer. Codes other than the two
                // handled here fall through to the res check, so a reply with ec 901 and a res key
                // still passes.
                if(requestResult.ContainsKey("ec") && int.TryParse(requestResult["ec"], out errorCode))
                {
                    //セッション切れの場合
                    if(errorCode == ERROR_SESSION_EXPIRED)
                    {
                        if (showMessageBox)
                        {
                            // The dialog text is fetched with the code number itself as the
                            // message key.
                            CommonUtility.Alert(null, I18n.GetMessage(ERROR_SESSION_EXPIRED.ToString()));
                        }
                        return false;
                    }
                    else if(errorCode == (int)ERROR_CODE.BIOCA_ERROR_INVALID_PARAMETER)
                    {
                        //リクエストパラメータエラー
                        if (showMessageBox)
                        {
                            // Shows the server's own em text. With showMessageBox true, a reply
                            // without em throws KeyNotFoundException here, and the catch logs it
                            // and returns false.
                            CommonUtility.Alert(null, requestResult["em"]);
                        }
                        return false;
                    }
                }

                //resが無ければ通信エラー
                if (!requestResult.ContainsKey("res"))
                {
                    // サーバー接続失敗   
                    if (showMessageBox)
                    {
                        CommonUtility.Alert(null, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                    }
                    return false;
                }

            }
            catch (Exception ex)
            {
                // A null requestResult throws at the first ContainsKey and lands here. The null
                // test stops the logging loop from throwing again, and every reply key, res and ec
                // included, is attached to the exception.
                if (requestResult != null && requestResult.Count() > 0)
                {
                    foreach (var result in requestResult)
                    {
                        ex.Data.Add(result.Key, result.Value);
                    }
                }
                ErrorLogger.WriteErrorLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 接続ステータスをチェックする
        /// </summary>
        /// <param name="requestResult">チェックするデータの配列</param>
        /// <param name="parent">エラーメッセージの親コントロール</param>
        /// <returns></returns>
        public bool CheckConnectStatus(Dictionary<string, string> requestResult, System.Windows.Forms.Control parent)
        {
            // Variant for callers that have a parent control. Every failure shows a dialog owned
            // by parent, is_request_proxy is recognised, and ec is not examined. Unexpected
            // exceptions are logged and then rethrown instead of returning false.
            try
            {
                if (requestResult.ContainsKey("is_throw_exception"))
                {
                    // スローエラー
                    CommonUtility.Alert(parent, I18n.GetMessage("008", I18n.GetLocalMessage("MSG003")));
                    return false;
                }

                // Raised when the dictionary sync method caught UriFormatException; it gets the
                // same connection-error text as a timeout.
                if (requestResult.ContainsKey("is_request_proxy"))
                {
                    // ステータスコードエラー
                    CommonUtility.Alert(parent, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                    return false;
                }

                if (requestResult.ContainsKey("is_request_timeout"))
                {
                    // リクエストタイムアウトエラー
                    CommonUtility.Alert(parent, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                    return false;
                }

                if (requestResult.ContainsKey("http_status_code"))
                {
                    // Same 200 to 399 window as the bool overload, written as a negated test.
                    int statusCode = int.Parse(requestResult["http_status_code"]);

                    // 200 <= response.statusCode < 400 404系、5系などサーバーそのものの障害をチェックするため
                    if (statusCode < 200 || statusCode >= 400)
                    {
                        // ステータスコードエラー
                        CommonUtility.Alert(parent, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                        return false;
                    }
                }

                if (!requestResult.ContainsKey("res"))
                {
                    // サーバー接続失敗   
                    CommonUtility.Alert(parent, I18n.GetMessage("009", I18n.GetLocalMessage("MSG004")));
                    return false;
                }

            }
            catch (Exception ex)
            {
                if (requestResult != null && requestResult.Count() > 0)
                {
                    foreach (var result in requestResult)
                    {
                        ex.Data.Add(result.Key, result.Value);
                    }
                }
                ErrorLogger.WriteErrorLog(ex);
                // Rethrowing passes the exception on to the caller, for example when requestResult
                // is null.
                throw;
            }
            return true;
        }

        /// <summary>
        /// 接続ステータスをチェックする
        /// </summary>
        /// <param name="requestResult">チェックするデータの配列</param>
        /// <param name="logDirPath">エラーログの出力先</param>
        /// <returns></returns>
        private bool CheckConnectStatus(Dictionary<string, string> requestResult, string logDirPath)
        {
            // Log-only variant: it writes lines to the error log under logDirPath instead of
            // showing dialogs. It ignores ec and the proxy flag, and returns false on unexpected
            // exceptions.
            try
            {
                if (requestResult.ContainsKey("is_throw_exception"))
                {
                    // スローエラー
                    ErrorLogger.WriteErrorLog("Exception has occurred in response.", logDirPath);
                    return false;
                }

                if (requestResult.ContainsKey("is_request_timeout"))
                {
                    // リクエストタイムアウトエラー
                    ErrorLogger.WriteErrorLog("Could not access to the server. times out.", logDirPath);
                    return false;
                }

                if (requestResult.ContainsKey("http_status_code"))
                {
                    // The logged line includes the numeric status code.
                    int statusCode = int.Parse(requestResult["http_status_code"]);

                    // 200 <= response.statusCode < 400 404系、5系などサーバーそのものの障害をチェックするため
                    if (statusCode < 200 || statusCode >= 400)
                    {
                        // ステータスコードエラー
                        ErrorLogger.WriteErrorLog($"Could not access to the server. StatusCode: {statusCode}", logDirPath);
                        return false;
                    }
                }

                // A reply that passed the earlier checks but has no res is still a failure, logged
                // with its own text.
                if (!requestResult.ContainsKey("res"))
                {
                    // サーバー接続失敗   
                    ErrorLogger.WriteErrorLog("Could not access to the server. No res in the response", logDirPath);
                    return false;
                }

            }
            catch (Exception ex)
            {
                if (requestResult != null && requestResult.Count() > 0)
                {
                    foreach (var result in requestResult)
                    {
                        ex.Data.Add(result.Key, result.Value);
                    }
                }
                ErrorLogger.WriteErrorLog(ex, logDirPath);
                return false;
            }
            return true;
        }

        #endregion

        #region Static Method

        /// <summary>
        /// ネットワーク接続状態を判定する
        /// </summary>
        /// <returns>ネットワーク接続状態（ture：接続OK、false：接続NG）</returns>
        public static bool IsOnLine()
        {
            // Reports only whether a local network interface is available. No request is made, so
            // true does not show that the server can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// URLに接続して結果を返す
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static byte[] ConnectUrlReturnByByteArray(string url, string method, int timeOutTime, Encoding encode)
        {
            byte[] result = null;
            try
            {
                // Static helper with no settings, so no proxy comes from SettingDTO. The form
                // content type is set even for GET, and a timeout of 0 or less uses
                // DefaultNetworkTimeout.
                HttpWebRequest request = createHttpWebRequest(url, method, null, "application/x-www-form-urlencoded", timeOutTime);

                // A null encoding means UTF-8, used both for the request body and for the returned
                // bytes.
                if (encode == null)
                {
                    encode = Encoding.UTF8;
                }
                // GETは本文なし、それ以外はURLのクエリ部分をフォームの本文として送る
                if (request.Method != "GET")
                {
                    // For a POST to h/p?a=1&b=2, the body is a=1&b=2, while the request URL keeps
                    // its query as well.
                    Byte[] params_ = encode.GetBytes(new Uri(url).Query.TrimStart('?'));
                    request.ContentLength = params_.Length;

                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(params_, 0, params_.Length);
                    }
                }

                // A WebException from an error status or a network failure is logged and gives
                // null, as does a success status other than 200.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response == null)
                    {
                        return null;
                    }

                    HttpStatusCode statusCode = response.StatusCode;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader sr = new StreamReader(stream))
                            {
                                // The body is decoded by StreamReader and then re-encoded with
                                // encode, so the result is the text's bytes in that encoding, not
                                // the raw bytes received.
                                result = encode.GetBytes(sr.ReadToEnd());
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                return null;
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                return null;
            }
            return result;
        }

        /// <summary>
        /// サーバ接続用のHttpWebクラスを生成
        /// </summary>
        /// <param name="inUrl"></param>
        /// <param name="inMethod"></param>
        /// <param name="inSettingDTO"></param>
        /// <param name="inContentType"></param>
        /// <param name="inTimeOntTime"></param>
        /// <returns></returns>
        private static HttpWebRequest createHttpWebRequest(string inUrl,
                                                           string inMethod,
                                                           SettingDTO inSettingDTO,
                                                           string inContentType,
                                                           int inTimeOntTime)
        {
            HttpWebRequest request;
            // An unparsable URL makes Create throw UriFormatException, which the dictionary sync
            // method reports as is_request_proxy. A URL that is not http or https makes the cast
            // throw.
            request = (HttpWebRequest)WebRequest.Create(inUrl);
            // An empty method defaults to GET.
            if (string.IsNullOrEmpty(inMethod))
            {
                inMethod = "GET";
            }
            request.Method = inMethod;
            // ContentType is set only when given, which lets the file download send a plain GET.
            if (!string.IsNullOrEmpty(inContentType))
            {
                request.ContentType = inContentType;
            }
            if (inSettingDTO != null)
            {
                // Requests built with settings take the proxy from them. Static callers pass null
                // and keep the request's default proxy.
                request.Proxy = inSettingDTO.Proxy.CreateWebProxy();
            }
            // Zero or negative falls back to DefaultNetworkTimeout; for example, 0 gives 30000 ms
            // unless that default was changed.
            if (inTimeOntTime > 0)
            {
                request.Timeout = inTimeOntTime;
            }
            else
            {
                request.Timeout = NetworkController.DefaultNetworkTimeout;
            }
            // Lets HttpWebRequest undo gzip or deflate compression, so every reader above sees the
            // decompressed body.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return request;
        }

        /// <summary>
        /// UserAgentをセット
        /// iPhoneアプリ判別用
        /// </summary>
        /// <param name="request"></param>
        private static void SetUserAgent(HttpWebRequest request)
        {
            // Builds a fixed product prefix followed by the recorder version, the OS version and
            // the bitness, for example ending in 10.0.19045.0 64bit.
            var os = Environment.OSVersion;
            request.UserAgent =
                "ZendaTec DesktopRecorder " + CommonUtility.GetCurrentTimerecorderVersion() +
                " " + os.Version.ToString();
            if (Environment.Is64BitOperatingSystem)
            {
                request.UserAgent += " 64bit";
            }
            else
            {
                request.UserAgent += " 32bit";
            }
        }
        
        /// <summary>
        /// インターネット接続できるか
        /// </summary>
        /// <returns></returns>
        public static bool IsInternetAvailable()
        {
            int flags;
            // flags receives the connection type bits, but only the boolean result is used.
            bool connected = InternetGetConnectedState(out flags, 0);
            if (!connected)
            {
                // Only a non-zero last error is logged, so being offline with no error code
                // returns false silently.
                int lasterror = Marshal.GetLastWin32Error();
                if (lasterror != 0)
                {
                    ErrorLogger.WriteErrorLog(lasterror, "InternetGetConnectedState");
                }
            }
            return connected;
        }
        #endregion

        /// <summary>
        /// Asks the life_check page whether the server is usable. It returns false both when the
        /// exchange fails and when the server answers without an OK state.
        /// </summary>
        public bool LifeCheck()
        {
            Dictionary<string, string> _lifeCheckResult = ConnectServletReturnByDictionary((List<Tuple<string, string>>)null, "life_check");

            // A transport failure or a reply without res returns false without a dialog.
            if (!this.CheckConnectStatus(_lifeCheckResult, false))
            {
                // サーバーが応答しない
                return false;
            }

            // result was upper-cased when read, so any casing of ng fails here, and so does a
            // missing result key.
            if (!_lifeCheckResult.ContainsKey("result") || _lifeCheckResult["result"] == "NG")
            {
                {
                    // サーバーは応答しているがシステムメンテ中など
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Posts the company id, recorder type and MAC list to certificate_company and maps the
        /// answer to a status string. NG=01 means missing settings or company id 0, and NG=02 a
        /// failed connection check or any exception. NG=04 and NG=05 match server codes 02 and 03,
        /// NG=03 any other NG or a missing result, and OK success.
        /// </summary>
        public string CertificateCompany(SettingDTO settingDTO, bool showErrorMessage)
        {
            if (settingDTO == null || settingDTO.CompanyId == 0)
            {
                return "NG=01";
            }

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", settingDTO.CompanyId.ToString());
                parameters.Add("recorder_type", settingDTO.RecorderType.ToString());
                // The MAC list is comma-joined; for example, two adapters give
                // 001122AABBCC,00AABBCCDDEE, and no qualifying adapter sends an empty value.
                parameters.Add("mac_addr", string.Join(",", GetMacAddressList()));

                // No timeout and no value encoding are given, so DefaultNetworkTimeout applies and
                // values are read as sent.
                var _result = ConnectServletReturnByDictionary(parameters, "certificate_company");

                // showErrorMessage decides whether the bool overload shows a dialog before NG=02
                // is returned.
                if (!this.CheckConnectStatus(_result, showErrorMessage))
                {
                    return "NG=02";
                }

                // Codes are compared as exact strings, so only "02" and "03" map to NG=04 and
                // NG=05.
                if (!_result.ContainsKey("result") || _result["result"] == "NG")
                {
                    if (_result.ContainsKey("code") && _result["code"] == "02")
                    {
                        return "NG=04";
                    }
                    if (_result.ContainsKey("code") && _result["code"] == "03")
                    {
                        return "NG=05";
                    }
                    return "NG=03";
                }

            }
            catch (Exception ex)
            {
                // Reached only past the early null check, so settingDTO's fields can be read for
                // the log.
                ex.Data.Add("companyId", settingDTO.CompanyId);
                ex.Data.Add("recorder_type", settingDTO.RecorderType);
                ex.Data.Add("showErrorMessage", showErrorMessage.ToString());
                ErrorLogger.WriteErrorLog(ex);
                return "NG=02";
            }
            return "OK";
        }

        private static IEnumerable<string> GetMacAddressList()
        {
            // Lists only interfaces that are up and not loopback. PhysicalAddress.ToString gives
            // uppercase hex digits with no separators.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(nic => nic.GetPhysicalAddress().ToString());
        }

        public string CertificateTimerecorder(SettingDTO settingDTO, bool showErrorMessage)
        {
            // Same checks and status strings as CertificateCompany, but TimerecorderId must also
            // be non-zero and is sent as timerecorder_id.
            if (settingDTO == null || settingDTO.CompanyId == 0 || settingDTO.TimerecorderId == 0)
            {
                return "NG=01";
            }

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", settingDTO.CompanyId.ToString());
                parameters.Add("timerecorder_id", settingDTO.TimerecorderId.ToString());
                parameters.Add("recorder_type", settingDTO.RecorderType.ToString());
                parameters.Add("mac_addr", string.Join(",", GetMacAddressList()));

                var _result = ConnectServletReturnByDictionary(parameters, "certificate_timerecorder");

                if (!this.CheckConnectStatus(_result, showErrorMessage))
                {
                    return "NG=02";
                }

                if (!_result.ContainsKey("result") || _result["result"] == "NG")
                {
                    if (_result.ContainsKey("code") && _result["code"] == "02")
                    {
                        return "NG=04";
                    }
                    if (_result.ContainsKey("code") && _result["code"] == "03")
                    {
                        return "NG=05";
                    }
                    return "NG=03";
                }

            }
            catch (Exception ex)
            {
                ex.Data.Add("companyId", settingDTO.CompanyId);
                ex.Data.Add("timerecorderId", settingDTO.TimerecorderId);
                ex.Data.Add("recorder_type", settingDTO.RecorderType);
                ex.Data.Add("showErrorMessage", showErrorMessage.ToString());
                ErrorLogger.WriteErrorLog(ex);
                return "NG=02";
            }
            return "OK";
        }
       
        /// <summary>
        /// 追跡応援打刻者の最新従業員ID配列を取得
        /// </summary>
        /// <param name="timerecorderId"></param>
        /// <returns></returns>
        public long[] GetAdditionalAttendantEmployeeIdArray(long? timerecorderId, bool showErrorMessageBox)
        {
            // A null or zero id returns null without a request.
            if (timerecorderId == null || timerecorderId == 0)
            {
                return null;
            }
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("timerecorder_id", timerecorderId.ToString());

                // The false argument only turns off reply value encoding. Whether a dialog appears
                // is decided by showErrorMessageBox in the check below.
                var _result = ConnectServletReturnByDictionary(parameters, "get_additional_attendant_employee_id_list", false);

                if (!this.CheckConnectStatus(_result, showErrorMessageBox))
                {
                    return null;
                }

                // シーケンスが0件の場合がある
                if (!_result.ContainsKey("result") || _result["result"] == "NG")
                {
                    // Three outcomes: null for failure, an empty array when the server reports NG
                    // or no result, and the parsed ids otherwise.
                    return new long[0];
                }
                else
                {
                    // Splits employee_id_list on commas into longs; for example, 12,34 gives 12
                    // and 34. A missing key throws, and the catch returns null.
                    return CommonUtility.StringDivideToArray<long>(_result["employee_id_list"], ',');
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("timerecorderId", timerecorderId);
                ErrorLogger.WriteErrorLog(ex);
                return null;
            }
        }

        public string GetDailyTimerecordListConnectString(SettingDTO settingDTO)
        {
            // Company id, recorder id and recorder type must all be non-zero; otherwise null is
            // returned without a request.
            if (settingDTO == null || settingDTO.CompanyId == 0 || settingDTO.TimerecorderId == 0 || settingDTO.RecorderType == 0)
            {
                return null;
            }

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", settingDTO.CompanyId.ToString());
                parameters.Add("timerecorder_id", settingDTO.TimerecorderId.ToString());
                parameters.Add("recorder_type", settingDTO.RecorderType.ToString());
                parameters.Add("url_type", UrlTypeDailyTimerecordList.ToString());
                // site_connect_location is taken as a string from the settings and URL-encoded
                // like every other value.
                parameters.Add("site_connect_location", settingDTO.SiteConnectLocation);

                Dictionary<string, string> _result = ConnectServletReturnByDictionary(parameters, "get_url_connect_string", false);

                if (!this.CheckConnectStatus(_result, false))
                {
                    return null;
                }

                // The connect string arrives in param and is decoded with DecodeParamValue. A
                // reply without param gives null, like any failure.
                if (_result.ContainsKey("param"))
                {
                    return DecodeParamValue(_result["param"]);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
            }

            return null;
        }

        /// <summary>
        /// 打刻者の出勤簿のURLを取得
        /// </summary>
        /// <returns></returns>
        public string GetTimecardConnectString(long companyId, long employeeId, SettingDTO settingDTO)
        {
            // url_type 2, through the shared employee URL helper.
            return this.GetEmployeeLoginConnectUrlString(companyId, employeeId, settingDTO, UrlTypeEmployeeTimecard);
        }

        /// <summary>
        /// 打刻者の打刻履歴のURLを取得
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="employeeId"></param>
        /// <param name="settingDTO"></param>
        /// <returns></returns>
        public string GetIndivisualCounterListConnectString(long companyId, long employeeId, SettingDTO settingDTO)
        {
            // url_type 3, through the same helper.
            return this.GetEmployeeLoginConnectUrlString(companyId, employeeId, settingDTO, UrlTypeIndividualCounterList);
        }

        public string DownloadFile(string inURL, string inSaveFile)
        {
            // Returns the last path segment of inURL, for example a.zip for a URL ending in
            // /dir/a.zip, only when the check passes, and an empty string otherwise. A failure
            // during the copy can still leave a partly written file at inSaveFile.
            string fileName = "";
            Dictionary<string, string> checkResult = ConnectServletReturnByFile(inURL, inSaveFile, 0);
            // The download adds res only after the whole stream is written, so passing here means
            // the file is complete.
            if (CheckConnectStatus(checkResult, false))
            {
                fileName = Path.GetFileName(inURL);
            }
            return fileName;
        }

        /// <summary>
        /// 資格情報の重複チェック
        /// 指定した接続先の情報から判断
        /// </summary>
        /// <param name="inCredentialCode">資格情報種別</param>
        /// <param name="inCredentialData">資格情報データ</param>
        /// <returns></returns>
        internal Dictionary<string, string> CheckDuplicationCredentialData(SettingDTO settingDTO, int inCredentialCode, string inCredentialData)
        {
            // Failures are reported in the same shape as a server reply, with result NG and a
            // code. The code is 000 when the settings lack required fields, and 998 for a failed
            // connection check or an exception.
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (!Setting.CheckIndispensableDtoField(settingDTO))
            {
                result.Add("result", "NG");
                result.Add("code", "000");
                return result;
            }

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", settingDTO.CompanyId.ToString());
                parameters.Add("credential_data", inCredentialData);
                parameters.Add("device_type", inCredentialCode.ToString());

                // After a passing check, the raw reply is returned, so the caller reads result and
                // code as the server sent them.
                result = ConnectServletReturnByDictionary(parameters, "check_duplication_credential_data", false);

                if (!this.CheckConnectStatus(result, false))
                {
                    result = new Dictionary<string, string>();
                    result.Add("result", "NG");
                    result.Add("code", "998");
                    return result;
                }

            }
            catch (Exception ex)
            {
                ex.Data.Add("companyId", settingDTO.CompanyId);
                ex.Data.Add("timerecorderId", settingDTO.TimerecorderId);
                ex.Data.Add("recorder_type", settingDTO.RecorderType);
                ex.Data.Add("device_type", settingDTO.DeviceType);
                ErrorLogger.WriteErrorLog(ex);
                result = new Dictionary<string, string>();
                result.Add("result", "NG");
                result.Add("code", "998");
                return result;
            }

            return result;
        }

        /// <summary>
        /// 資格情報再取得のため資格ユーザーID一覧取得
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, string> GetCredentialData(AuthMgr.Entity.Dto.UserDTO userDTO)
        {
            try
            {
                // A list keeps parameter order. The request goes straight to the synchronous
                // method on the caller's thread, without ConnectAsync and its events, and the
                // reply is returned unchecked.
                var parameters = new List<Tuple<string, string>>();
                parameters.Add(Tuple.Create<string, string>("compcd", userDTO.CompanyCode));
                parameters.Add(Tuple.Create<string, string>("cv", "1.0"));
                parameters.Add(Tuple.Create<string, string>("qc", this.getQueryCount()));
                parameters.Add(Tuple.Create<string, string>("cid", "c101"));
                parameters.Add(Tuple.Create<string, string>("uid", userDTO.UserId.ToString()));
                parameters.Add(Tuple.Create<string, string>("pw", userDTO.Password));
                parameters.Add(Tuple.Create<string, string>("telledex_account", userDTO.telledexAccount));
                parameters.Add(Tuple.Create<string, string>("telledex_password", userDTO.telledexPassword));

                return this.ConnectServletReturnByDictionarySync(parameters, "/user/get_credentials", 0);
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }

        /// <summary>
        /// OTPを取得
        /// </summary>
        /// <param name="userDTO"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetOtpkey(AuthMgr.Entity.Dto.UserDTO userDTO)
        {
            try
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("compcd", userDTO.CompanyCode);
                parameters.Add("cv", "1.0");
                parameters.Add("qc", this.getQueryCount());
                parameters.Add("uid", userDTO.UserId.ToString());
                parameters.Add("pw", userDTO.Password);
                // cid is the credential type name that AuthSetter gives for otp.
                parameters.Add("cid", AuthLib.AuthSetter.GetCredentialTypeName("otp"));
                parameters.Add("telledex_account", userDTO.telledexAccount);
                parameters.Add("telledex_password", userDTO.telledexPassword);

                // Goes through ConnectAsync with the default timeout and no value encoding. The
                // reply is returned unchecked, for the caller to pass to CheckConnectStatus.
                return this.ConnectServletReturnByDictionary(parameters, "/user/get_otpkey");
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }

        public Dictionary<string, string> RegisterOtpKey(string companyCode, int userId, string otpKey)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("compcd", companyCode);
            parameters.Add("cv", "1.0");
            parameters.Add("qc", this.getQueryCount());
            // Session id taken from the library settings. Because sid is in SecretParamNames, its
            // value never goes into logged exception data.
            parameters.Add("sid", AuthLib.Settings.SessionId);
            parameters.Add("uid", userId.ToString());
            parameters.Add("cid", AuthLib.AuthSetter.GetCredentialTypeName("otp"));
            parameters.Add("otpkey", otpKey);
            // register_type 1 stores the given key. DropOtpKey posts to the same page with
            // register_type 0 and no otpkey.
            parameters.Add("register_type", "1");

            return this.ConnectServletReturnByDictionary(parameters, "/user/register_otpkey");
        }

        public Dictionary<string, string> DropOtpKey(string companyCode, int userId)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("compcd", companyCode);
            parameters.Add("cv", "1.0");
            parameters.Add("qc", this.getQueryCount());
            parameters.Add("sid", AuthLib.Settings.SessionId);
            parameters.Add("uid", userId.ToString());
            parameters.Add("cid", AuthLib.AuthSetter.GetCredentialTypeName("otp"));
            parameters.Add("register_type", "0");

            return this.ConnectServletReturnByDictionary(parameters, "/user/register_otpkey");
        }

        public static bool RegisterOtpKeyToServer(string otpKey)
        {
            // Each static helper builds a new controller from AuthLib.Settings.SettingDTO, so qc
            // restarts at 0 and only the static cookie container carries over between calls.
            NetworkController _networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            Dictionary<string, string> _response = _networkController.RegisterOtpKey(AuthLib.Settings.UserDTO.CompanyCode, AuthLib.Settings.UserDTO.UserId, otpKey);
            // true selects the bool overload, so any failure shows a dialog.
            if (!_networkController.CheckConnectStatus(_response, true))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                // res is present once the check passes but must be an integer; a value like abc
                // makes int.Parse throw to the caller. Only 1 counts as success.
                if (int.Parse(_response["res"]) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool DropOtpKeyToServer()
        {
            NetworkController _networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            Dictionary<string, string> _response = _networkController.DropOtpKey(AuthLib.Settings.UserDTO.CompanyCode, AuthLib.Settings.UserDTO.UserId);
            // Same dialog-showing check and res rule as the register helper above.
            if (!_networkController.CheckConnectStatus(_response, true))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                if (int.Parse(_response["res"]) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool GetOtpKeyFromServer(ref string secretKey, AuthMgr.Entity.Dto.UserDTO userDTO, string logDirPath, ref Dictionary<string, string> response)
        {
            NetworkController _networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            response = _networkController.GetOtpkey(userDTO);
            // The logDirPath overload writes failures to the error log instead of showing dialogs.
            if (!_networkController.CheckConnectStatus(response, logDirPath))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                // On res 1, the key is taken from the reply by CommonUtility.GetOtpKey and handed
                // back through secretKey, which no failure path changes.
                if (int.Parse(response["res"]) == 1)
                {
                    //成功時
                    secretKey = CommonUtility.GetOtpKey(response);
                    return true;
                }
                else
                {
                    //失敗時
                    ErrorLogger.WriteErrorLog("Failed to load OTP key.", logDirPath);
                    return false;
                }
            }
        }

        public Dictionary<string, string> RegisterAuthLog(string companyCode, int userId, AuthLogData authLogData)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("compcd", companyCode);
            parameters.Add("cv", "1.0");
            parameters.Add("qc", this.getQueryCount());
            parameters.Add("cid", authLogData.GetCredentialTypeName());
            parameters.Add("cred_subtype", authLogData.Subtype.ToString());
            parameters.Add("auth_count", authLogData.Count.ToString());
            parameters.Add("auth_result", authLogData.Result.ToString());
            parameters.Add("auth_score", authLogData.Score.ToString());
            // The timestamp is sent as year-month-day and 24-hour time with milliseconds.
            parameters.Add("datetime", authLogData.Date.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            parameters.Add("uid", userId.ToString());

            return this.ConnectServletReturnByDictionary(parameters, "/user/send_auth_result");
        }

        public static bool RegisterAuthLogToServer(string companyCode, int userId, AuthLogData authLogData, string logDirPath, ref Dictionary<string, string> response)
        {
            NetworkController networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            response = networkController.RegisterAuthLog(companyCode, userId, authLogData);
            if (!networkController.CheckConnectStatus(response, logDirPath))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                // True only for res 1. The reply is also handed back through response, so the
                // caller can inspect it.
                return int.Parse(response["res"]) == 1;
            }
        }

        public Dictionary<string, string> GetAuthConfig(AuthMgr.Entity.Dto.UserDTO userDTO)
        {
            try
            {
                var parameters = new Dictionary<string, string>();
                parameters.Add("compcd", userDTO.CompanyCode);
                parameters.Add("cv", "1.0");
                parameters.Add("qc", this.getQueryCount());
                parameters.Add("uid", userDTO.UserId.ToString());
                parameters.Add("pw", userDTO.Password);
                parameters.Add("telledex_account", userDTO.telledexAccount);
                parameters.Add("telledex_password", userDTO.telledexPassword);

                return this.ConnectServletReturnByDictionary(parameters, "/user/get_authconfig");
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }

        public static bool GetAuthConfigFromServer(Dictionary<string, int> authConfigList, AuthMgr.Entity.Dto.UserDTO userDTO, string logDirPath, ref Dictionary<string, string> response)
        {
            NetworkController networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            // response receives the reply even when a later step fails, so the caller can inspect
            // it.
            response = networkController.GetAuthConfig(userDTO);
            if (!networkController.CheckConnectStatus(response, logDirPath))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                // The caller's authConfigList is filled from the reply only when res is 1;
                // otherwise the list is left as it was.
                if (int.Parse(response["res"]) == 1)
                {
                    //成功時
                    CommonUtility.SetAuthConfigList(response, authConfigList);
                    return true;
                }
                else
                {
                    //失敗時
                    ErrorLogger.WriteErrorLog("Failed to load Authentication methods.", logDirPath);
                    return false;
                }
            }
        }

        public Dictionary<string, string> RegisterAuthConfig(string companyCode, int userId, Dictionary<string, int> authConfigList)
        {
            try
            {
                var parameters = new List<Tuple<string, string>>();
                parameters.Add(Tuple.Create<string, string>("compcd", companyCode));
                parameters.Add(Tuple.Create<string, string>("cv", "1.0"));
                parameters.Add(Tuple.Create<string, string>("qc", this.getQueryCount()));
                parameters.Add(Tuple.Create<string, string>("sid", AuthLib.Settings.SessionId));
                parameters.Add(Tuple.Create<string, string>("uid", userId.ToString()));
                // Each entry adds one ctype_list and one config_value_list in turn, keeping the
                // pairs aligned by position. An empty dictionary sends neither name.
                foreach (var key in authConfigList)
                {
                    parameters.Add(Tuple.Create<string, string>("ctype_list", AuthLib.AuthSetter.GetCredentialTypeName(key.Key)));
                    // authConfigList[key.Key] yields the same number as the entry's Value.
                    parameters.Add(Tuple.Create<string, string>("config_value_list", authConfigList[key.Key].ToString()));
                }

                return this.ConnectServletReturnByDictionary(parameters, "/user/register_authconfig");
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }

        public static bool RegisterAuthConfigToServer(Dictionary<string, int> authConfigList)
        {
            NetworkController _networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            Dictionary<string, string> _response = _networkController.RegisterAuthConfig(AuthLib.Settings.UserDTO.CompanyCode, AuthLib.Settings.UserDTO.UserId, authConfigList);
            if (!_networkController.CheckConnectStatus(_response, true))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                if (int.Parse(_response["res"]) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern as RegisterAuthLogToServer: the log-based check, then true only for res 1.
        /// </summary>
        internal static bool RegisterSessionLogToServer(string companyCode, int userId, SessionLogData sessionLogData, string logDirPath, ref Dictionary<string, string> response)
        {
            NetworkController networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            response = networkController.RegisterSessionLog(companyCode, userId, sessionLogData);
            if (!networkController.CheckConnectStatus(response, logDirPath))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                return int.Parse(response["res"]) == 1;
            }
        }

        public Dictionary<string, string> RegisterSessionLog(string companyCode, int userId, SessionLogData sessionLogData)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("compcd", companyCode);
            parameters.Add("cv", "1.0");
            parameters.Add("qc", this.getQueryCount());
            parameters.Add("cid", AuthLib.AuthSetter.GetCredentialTypeName(sessionLogData.Factor));
            parameters.Add("event", SessionLogData.GetCredentialTypeName(sessionLogData.EventType));
            parameters.Add("uniq", sessionLogData.Uniq);
            parameters.Add("datetime", sessionLogData.Date.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            parameters.Add("uid", userId.ToString());
            parameters.Add("rv", "1.1");
            // con and uts are sent as the integer values of their enum fields.
            parameters.Add("con", ((int)sessionLogData.Connection).ToString());
            parameters.Add("uts", ((int)sessionLogData.UseTimeStatus).ToString());
            parameters.Add("cliv", sessionLogData.ClientVersion);

            return this.ConnectServletReturnByDictionary(parameters, "/user/session_event");
        }

        public static bool GetAllAuthDataFromServer(System.Windows.Forms.Control parent, Dictionary<string, int> authConfigList, ref string secretKey, ref bool resError)
        {
            // resError starts false and becomes true only when the server answered but res was not
            // 1. This lets the caller tell a refused request from a connection failure.
            resError = false;

            Dictionary<string, string> _response = null;

            NetworkController networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            _response = networkController.GetAllAuthData(AuthLib.Settings.UserDTO);
            // The Control overload shows dialogs on parent and rethrows unexpected exceptions, so
            // a null reply or an error in the check reaches this method's caller.
            if (!networkController.CheckConnectStatus(_response, parent))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                // A res other than 1 sets resError, leaves secretKey and authConfigList untouched
                // and returns false.
                if (int.Parse(_response["res"]) != 1)
                {
                    //400系
                    resError = true;
                    return false;
                }

                //成功時
                GetAllSyncData(authConfigList, ref secretKey, AuthLib.Settings.UserDTO, _response);
                return true;
            }
        }

        public static bool GetAllAuthDataFromServer(Dictionary<string, int> authConfigList, ref string secretKey, AuthMgr.Entity.Dto.UserDTO userDTO, string logDirPath, ref Dictionary<string, string> response)
        {
            // An empty sync token stops the call before any request and is only logged. A null
            // token throws NullReferenceException here.
            if (userDTO.SyncToken.Length <= 0)
            {
                ErrorLogger.WriteErrorLog("Syncronize token is not defined.", logDirPath);
                return false;
            }

            NetworkController _networkController = new NetworkController(AuthLib.Settings.SettingDTO);

            response = _networkController.GetAllAuthData(userDTO);
            if (!_networkController.CheckConnectStatus(response, logDirPath))
            {
                // 接続エラーが発生
                return false;
            }
            else
            {
                if (int.Parse(response["res"]) != 1)
                {
                    ErrorLogger.WriteErrorLog("Failed to load Credentials.", logDirPath);
                    return false;
                }

                GetAllSyncData(authConfigList, ref secretKey, userDTO, response);
                return true;
            }
        }

        public static void GetAllSyncData(Dictionary<string, int> authConfigList, ref string secretKey, AuthMgr.Entity.Dto.UserDTO userDTO, Dictionary<string, string> response)
        {
            // Fills authConfigList first and then sets secretKey, both from the same reply
            // dictionary.
            CommonUtility.SetAuthConfigList(response, authConfigList);
            // OTPキーを保存
            secretKey = CommonUtility.GetOtpKey(response);
        }

        public Dictionary<string, string> GetAllAuthData(AuthMgr.Entity.Dto.UserDTO userDTO)
        {
            try
            {
                var parameters = new Dictionary<string, string>();
                // Only uid and sync_token are sent, with no compcd, cv or qc. sync_token is in
                // SecretParamNames, so it stays out of logged exception data.
                parameters.Add("uid", userDTO.UserId.ToString());
                parameters.Add("sync_token", userDTO.SyncToken);

                return this.ConnectServletReturnByDictionary(parameters, "/user/get_clientapp_data");
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
                throw;
            }
        }


        /// <summary>
        /// ユーザーのログイン情報付きの接続URLを取得
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="employeeId"></param>
        /// <param name="urlType"></param>
        /// <returns></returns>
        private string GetEmployeeLoginConnectUrlString(long companyId, long employeeId, SettingDTO settingDTO, int urlType)
        {
            // Zero ids return null without a request. A null settingDTO throws inside the try
            // below and also ends as null.
            if (companyId == 0 || employeeId == 0)
            {
                return null;
            }

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("company_id", companyId.ToString());
                parameters.Add("employee_id", employeeId.ToString());
                parameters.Add("url_type", urlType.ToString());
                parameters.Add("site_connect_location", settingDTO.SiteConnectLocation);

                // Same page as the daily list, told apart by url_type and by sending employee_id
                // instead of recorder data.
                Dictionary<string, string> _result = ConnectServletReturnByDictionary(parameters, "get_url_connect_string", false);

                if (!this.CheckConnectStatus(_result, false))
                {
                    return null;
                }

                if (_result.ContainsKey("param"))
                {
                    // The connect string in param is decoded with DecodeParamValue. A reply
                    // without param falls through to null.
                    return DecodeParamValue(_result["param"]);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
            }

            return null;

        }
    }
}
