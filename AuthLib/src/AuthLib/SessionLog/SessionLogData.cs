using DeskTopTimerecorder.Utility;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

namespace AuthLib.SessionLog
{
    /// <summary>
    /// Adds the company code and user id to a session log entry; the rest of the fields come from
    /// the base init, so both must be set together.
    /// </summary>
    public class SessionLogCacheData : SessionLogData
    {

        /// <summary>
        /// 会社コード
        /// </summary>
        public string CompanyCode
        {
            get; set;
        }

        /// <summary>
        /// 社員ID
        /// </summary>
        public int KOTSLUserID
        {
            get; set;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="companyCode">会社コード</param>
        /// <param name="kotslUserID">社員ID</param>
        /// <param name="userSID">ユーザーSID</param>
        /// <param name="eventType">イベントタイプ</param>
        /// <param name="factor">要因</param>
        /// <param name="ct">発生日時</param>
        /// <param name="ts">使用している時刻の状態</param>
        public void init(string companyCode, int kotslUserID, string userSID, string eventType, string factor , DateTime ct, TimeManager.TimeStatus ts)
        {
            CompanyCode = companyCode;
            KOTSLUserID = kotslUserID;
            // Delegates to the base init, which assigns the PC id, date, unique id, time status
            // and connection state, so a cache entry gets the same defaults as a plain entry.
            init(userSID, eventType, factor ,ct,ts);
        }
    }

    /// <summary>
    /// One Windows session event record; init must run before Uniq is used, because the id is built
    /// from PCSID.
    /// </summary>
    public class SessionLogData
    {
        /// <summary>
        /// 一意になるID
        /// </summary>
        public string Uniq
        {
            get;
            set;
        }

        /// <summary>
        /// ユーザーの識別子
        /// </summary>
        public string UserSID
        {
            get; set;
        }

        /// <summary>
        /// 発生日時
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// PCの識別子
        /// </summary>
        public string PCSID { get; set; }

        /// <summary>
        /// データのイベントのタイプ
        /// </summary>
        public string EventType { get; set; }

        /// <summary>
        /// 要因
        /// </summary>
        public string Factor { get; set; }

        /// <summary>
        /// 接続状態(作成時はDisconnect)
        /// </summary>
        public ConnectionCode Connection { get; set; }

        /// <summary>
        /// 使用している時刻の状態(クラウド時刻か端末時刻か)
        /// </summary>
        public TimeManager.TimeStatus UseTimeStatus { get; set; }

        /// <summary>
        /// クライアントバージョン
        /// </summary>
        public string ClientVersion { get; set; } = "";

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="userSID">ユーザーSID(ユーザー名)</param>
        /// <param name="eventType">イベントタイプ</param>
        /// <param name="factor">要因</param>
        /// <param name="ct">発生日時</param>
        /// <param name="ts">使用している時刻の状態</param>
        public void init(string userSID, string eventType, string factor,DateTime ct, TimeManager.TimeStatus ts)
        {
            // Order matters: initPCInfo must run before initUniq, since getUniq hashes PCSID and
            // Encoding.GetBytes throws on a null string.
            initUserInfo(userSID);
            initEventType(eventType);
            initFactor(factor);
            initPCInfo();
            initDate(ct);
            initUniq();
            initUseTimeStatus(ts);
            // Every new entry starts as Disconnect; callers switch it to Connect themselves.
            initConnection(ConnectionCode.Disconnect); //初期化ではDisconnectとして作成
        }

        /// <summary>
        /// ユーザー情報の初期化
        /// </summary>
        /// <param name="userSID">ユーザーSID(ユーザー名)</param>
        protected void initUserInfo(string userSID)
        {
            this.UserSID = userSID;
        }

        /// <summary>
        /// PCの識別情報セット
        /// </summary>
        public void initPCInfo()
        {
            this.PCSID = CommonUtility.GetComputerSid();
        }


        /// <summary>
        /// This overload stamps UTC, while init stores the caller's time as given, so the two can
        /// differ in kind.
        /// </summary>
        public void initDate()
        {
            Date = DateTime.UtcNow;
        }

        /// <summary>
        /// 発生日時のセット
        /// </summary>
        public void initDate(DateTime date)
        {
            Date=date;
        }

        /// <summary>
        /// 使用している時刻の状態の初期化(クラウド時刻か端末時刻か)
        /// </summary>
        /// <param name="useTimeStatus">クラウド時刻か端末時刻か</param>
        public void initUseTimeStatus(TimeManager.TimeStatus useTimeStatus= TimeManager.TimeStatus.LOCAL)
        {
            UseTimeStatus = useTimeStatus;
        }

        /// <summary>
        /// 接続状態の初期化
        /// </summary>
        /// <param name="cn">(既定値=Disconnect)</param>
        public void initConnection(ConnectionCode cn = ConnectionCode.Disconnect)
        {
            Connection = cn;
        }


        /// <summary>
        /// 一意になるIDの作成
        /// </summary>
        public void initUniq()
        {
            Uniq = getUniq();
        }

        /// <summary>
        /// イベントタイプのセット
        /// </summary>
        /// <param name="eventType">イベントタイプ</param>
        public void initEventType(string eventType)
        {
            this.EventType = (eventType);
        }

        /// <summary>
        /// 要因のセット
        /// </summary>
        /// <param name="factor">要因</param>
        public void initFactor(string factor)
        {
            this.Factor = (factor);
        }

        /// <summary>
        /// 一意になるIDの作成(各要素を連結しsha1で作成しbase64に変換)
        /// </summary>
        /// <returns></returns>
        private string getUniq()
        {
            //SHA1
            byte[] strForSHA1 = Encoding.Unicode.GetBytes(PCSID);
            // Hashing the PC id gives a fixed 20-byte prefix, so ids from one machine share the
            // same first bytes.
            SHA1Managed sha = new SHA1Managed();
            Byte[] hashSHA1 = sha.ComputeHash(strForSHA1);

            //一意なByte[]を作成する
            Byte[] uniqByte = Guid.NewGuid().ToByteArray();

            //Byte配列を連結するのに使うバッファ
            //ハッシュ+一意のID
            byte[] bufAll = new byte[hashSHA1.Length + uniqByte.Length];

            //byte配列を連結する
            Buffer.BlockCopy(hashSHA1, 0, bufAll, 0, hashSHA1.Length);
            // Layout is 20 hash bytes followed by 16 GUID bytes, 36 bytes in all, which Base64
            // turns into a 48-character string with no padding.
            Buffer.BlockCopy(uniqByte, 0, bufAll, hashSHA1.Length, uniqByte.Length);

            //Base64に変換,Base64に変換できる文字だけなので
            return Convert.ToBase64String(bufAll);
        }

        /// <summary>
        /// 通信状況
        /// </summary>
        public enum ConnectionCode
        {
            /// <summary>
            /// Numeric values may be stored or sent, so keep 0 and 1 unchanged.
            /// </summary>
            Disconnect = 0,
            Connect = 1
        }

        /// <summary>
        /// システムイベント一覧
        /// </summary>
        public enum SessionChangeReasonCode
        {
            /// <summary>
            /// Values follow the WM_WTSSESSION_CHANGE wParam codes, so they must not be renumbered.
            /// </summary>
            ConsoleConnect = 1,             //WM_WTSSESSION_CHANGE	wParam	コンソールセッション上のターミナル サービス セッションが接続されています。
            ConsoleDisconnect = 2,          //WM_WTSSESSION_CHANGE	wParam	コンソールセッション上のターミナル サービス セッションが切断されています。
            RemoteConnect = 3,              //WM_WTSSESSION_CHANGE	wParam	リモート セッション上のターミナル サービス セッションが接続されています。
            RemoteDisconnect = 4,           //WM_WTSSESSION_CHANGE	wParam	リモート セッション上のターミナル サービス セッションが切断されています。
            SessionLogon = 5,               //WM_WTSSESSION_CHANGE	wParam	リモート制御のためにイベントに設定されているセッションのユーザーがログオンされています。  
            SessionLogoff = 6,              //WM_WTSSESSION_CHANGE	wParam	リモート制御のためにイベントに設定されているセッションのユーザーがログオフしています。
            SessionLock = 7,                //WM_WTSSESSION_CHANGE	wParam	このイベントはセッションがロックされていることを通知します。
            SessionUnlock = 8,              //WM_WTSSESSION_CHANGE	wParam	このイベントはセッションのロック解除されたことを通知します。
            SessionRemoteControl = 9,       //WM_WTSSESSION_CHANGE	wParam	セッションでリモート制御がオンまたはオフに状態が変更されている ことを通知します。
        }

        /// <summary>
        /// Keys are enum names as strings, such as "SessionLock"; only six of the nine reasons are
        /// listed.
        /// </summary>
        static Dictionary<string, string> credentialTypeList = new Dictionary<string, string>()
        {
            {SessionChangeReasonCode.SessionLogon.ToString(),"c905"},
            {SessionChangeReasonCode.SessionLogoff.ToString(),"c906"},
            {SessionChangeReasonCode.SessionLock.ToString(),"c907"},
            {SessionChangeReasonCode.SessionUnlock.ToString(),"c908"},
            {SessionChangeReasonCode.ConsoleConnect.ToString(),"c909"},
            {SessionChangeReasonCode.ConsoleDisconnect.ToString(),"c910"},
        };

        public static Dictionary<string, string> GetCredentialTypeList()
        {
            return credentialTypeList;
        }

        public static string GetCredentialTypeName(string reasonCode)
        {
            // The indexer throws KeyNotFoundException for a reason not in the table, for example
            // RemoteConnect, and ArgumentNullException for null.
            return GetCredentialTypeList()[reasonCode];
        }
    }
}
