/*
 * Reports session changes to the server with a time from TimeAdjuster, keeping events that fail to
 * send for a later retry. Start must run before SessionChange or Stop. Start creates the clock and
 * the SessionCollector that maps session IDs to users, sends the security log events recorded
 * since the last boot event, and starts the resend timer. SessionChange and the startup scan both
 * hand events to Send, which tries once and, on failure, appends the event to an in-memory cache.
 * The timer drains that cache through SendCache. Send and SendCache share sendLock, so the timer
 * thread and event callers never touch the cache at once.
 */
using AuthLib;
using AuthLib.SessionLog;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using NLog;
using NorvoZo.eventlog;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Threading;

namespace NorvoZo
{
    /// <summary>
    /// セッションイベント通知サービス。セッションの変化(ログオン、ログオフ、ロック、アンロック…)を
    /// 信頼できる時刻付きでサーバへ送り、起動前のイベントはセキュリティログから送る。
    /// </summary>
    class NotificationServer
    {
        public static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public const string FOLDER_ERROR_LOG = "ErrorLog";
        /// <summary>
        /// 送信に失敗したイベントの再送間隔(ミリ秒)
        /// </summary>
        const int RESEND_TICK = 60000;
        /// <summary>
        /// Security log entries up to and including the last one with this ID are skipped by
        /// SendBeforeStartEvents.
        /// </summary>
        private const int EVENT_ID_BOOT = 4826;
        /// <summary>
        /// Only these security log event IDs are sent by the startup scan; two different IDs both
        /// count as a logoff.
        /// </summary>
        private static readonly Dictionary<int, SessionLogData.SessionChangeReasonCode> eventReasons = new Dictionary<int, SessionLogData.SessionChangeReasonCode>
        {
            { 4624, SessionLogData.SessionChangeReasonCode.SessionLogon },
            { 4634, SessionLogData.SessionChangeReasonCode.SessionLogoff },
            { 4647, SessionLogData.SessionChangeReasonCode.SessionLogoff },
            { 4800, SessionLogData.SessionChangeReasonCode.SessionLock },
            { 4801, SessionLogData.SessionChangeReasonCode.SessionUnlock },
        };

        /// <summary>
        /// Static, so log lines from every instance and thread are written one at a time.
        /// </summary>
        private static readonly object writeLogLock = new object();
        private readonly object sendLock = new object();
        /// <summary>
        /// Held only in memory, so events still waiting here are gone once the process ends.
        /// </summary>
        private readonly List<SessionLogCacheData> cache = new List<SessionLogCacheData>();
        private TimeAdjuster timeAdjuster;
        private SessionCollector collector;
        private Timer resendTimer;

        /// <summary>
        /// サービス開始。時刻管理を始め、セッションの収集と起動前イベントの送信、再送タイマーを開始する
        /// </summary>
        public void Start()
        {
            writeLog(LogLevel.Info, "Service Start.");
            timeAdjuster = new TimeAdjuster();
            if (timeAdjuster.InitTimerecorderSettings(false, null)["result"] != "OK")
            {
                writeLog(LogLevel.Warn, "No settings (config_app) yet: the local clock is used until the hourly refresh finds them.");
            }
            timeAdjuster.StartCurrentTimeStampWorker();
            writeLog(LogLevel.Info, "Trusted clock: {0:u} from {1}.", timeAdjuster.CurrentTime, timeAdjuster.TimeManager.UseTimeStatus);

            collector = new SessionCollector();
            collector.Start();

            // Runs before the timer exists, so a startup send failure is first retried on the
            // first tick, 60000 ms later.
            SendBeforeStartEvents();
            // The callback runs on a thread-pool thread every RESEND_TICK ms; sendLock keeps it
            // from overlapping Send.
            resendTimer = new Timer(state => SendCache(), null, RESEND_TICK, RESEND_TICK);
        }

        /// <summary>
        /// サービス停止。セッションの収集と再送タイマーを止める
        /// </summary>
        public void Stop()
        {
            // Requires a prior Start, which sets both fields.
            collector.Stop();
            resendTimer.Dispose();
            writeLog(LogLevel.Info, "Service Stopped.");
        }

        /// <summary>
        /// セッション変化。表に無い理由は送らない。
        /// </summary>
        public void SessionChange(string reason, int sessionID)
        {
            writeLog(LogLevel.Info, "Session changed: {0} {1}", reason, sessionID);
            if (reason == SessionLogData.SessionChangeReasonCode.SessionLogon.ToString())
            {
                // Only a logon registers the session: the user's identity comes from the session's
                // token, and queryError holds the Win32 code when none is returned.
                var identity = getSessionToken.TokenInformationAccesser.GetUserIdentityBySessionID(sessionID, out int queryError);
                if (identity == null)
                {
                    writeLog(LogLevel.Debug, "WTSQueryUserToken Error. ErrorCode: {0}", queryError);
                }
                else if (!collector.AddSession(sessionID, identity))
                {
                    // AddSession returned false, so the collector did not keep the identity and it
                    // is disposed here; otherwise the collector owns it.
                    identity.Dispose();
                }
            }

            // Looked up after the logon branch, so a logon event finds its user; a session that
            // was never registered gives null and sends nothing.
            var user = collector.GetUserID(sessionID);
            // Reasons not in the credential type list are logged above but not sent.
            if (user != null && SessionLogData.GetCredentialTypeList().ContainsKey(reason))
            {
                var data = new SessionLogData();
                // Live events carry the adjusted clock and its status, unlike startup events,
                // which use the log's own time.
                data.init(CommonUtility.GetUserSid(user).Value, reason, AuthSetter.AuthKey.PW, timeAdjuster.CurrentTime, timeAdjuster.TimeManager.UseTimeStatus);
                data.initConnection(SessionLogData.ConnectionCode.Connect);
                Send(data);
            }

            if (reason == SessionLogData.SessionChangeReasonCode.SessionLogoff.ToString())
            {
                // Removed only after the send above, so the logoff event is still matched to its
                // user.
                collector.RemoveSession(sessionID);
            }
        }

        /// <summary>
        /// 起動(ブート)以降、サービス開始前のセキュリティログのイベントを送る。uniq はイベントから作るので再送はサーバで判別できる。
        /// </summary>
        public void SendBeforeStartEvents()
        {
            try
            {
                var logs = new BeforeStartEventLogManager("Security", PathType.LogName).getLogs();
                // FindLastIndex gives -1 when no boot event is present, so Skip(0) sends the whole
                // log; with the last boot event at index 5, Skip(6) starts right after it.
                var sinceBoot = logs.Skip(logs.FindLastIndex(log => log.EventID == EVENT_ID_BOOT) + 1);
                // Entries without a SID or a date are skipped, since both are needed to build the
                // data.
                foreach (var log in sinceBoot.Where(log => eventReasons.ContainsKey(log.EventID) && log.UserSID != null && log.Date.HasValue))
                {
                    var data = new SessionLogData();
                    // The log's local time is converted to UTC and marked LOCAL, since it did not
                    // come from the adjusted clock.
                    data.init(log.UserSID.Value, eventReasons[log.EventID].ToString(), AuthSetter.AuthKey.PW, log.Date.Value.ToUniversalTime(), TimeManager.TimeStatus.LOCAL);
                    data.Uniq = EventLogUtil.createUniq(log);
                    Send(data);
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the error log and not rethrown, so Start still goes on to
                // create the resend timer.
                ErrorLogger.WriteErrorLog(ex, FOLDER_ERROR_LOG);
            }
        }

        /// <summary>
        /// 送信に失敗して保持しているイベントを再送する
        /// </summary>
        public void SendCache()
        {
            lock (sendLock)
            {
                Dictionary<string, string> response = null;
                // RemoveAll drops each entry for which the send returns true; failed entries stay
                // for the next tick.
                cache.RemoveAll(data => CommonUtility.SendSessionLogCache(data, FOLDER_ERROR_LOG, ref response));
            }
        }

        private void Send(SessionLogData data)
        {
            lock (sendLock)
            {
                Dictionary<string, string> response = null;
                if (CommonUtility.SendSessionLog(data, FOLDER_ERROR_LOG, ref response))
                {
                    writeLog(LogLevel.Info, "Session event {0} of {1} at {2} ({3}) sent, or not sent for a user without a usr file.", data.EventType, data.UserSID, data.Date, data.UseTimeStatus);
                    return;
                }
                // Only events whose SID has a saved user are kept for resending, with that user's
                // company code and user ID in the cache entry; the rest are dropped.
                var user = CommonUtility.sidToUserDTO(data.UserSID);
                if (user == null)
                {
                    return;
                }
                var cacheData = new SessionLogCacheData();
                cacheData.init(user.CompanyCode, user.UserId, data.UserSID, data.EventType, data.Factor, data.Date, data.UseTimeStatus);
                // Uniq is copied so a resent startup event keeps the identifier built from its log
                // entry.
                cacheData.Uniq = data.Uniq;
                cacheData.initConnection(data.Connection);
                cache.Add(cacheData);
                writeLog(LogLevel.Info, "Kept session event {0} of {1} to send again.", data.EventType, data.UserSID);
            }
        }

        public static void writeLog(string st, params object[] args)
        {
            // Calls without a level are logged at Debug.
            writeLog(LogLevel.Debug, st, args);
        }

        public static void writeLog(LogLevel level, string st, params object[] args)
        {
            lock (writeLogLock)
            {
                // Each line is prefixed with the managed thread ID, which tells timer and event
                // threads apart.
                string log = string.Format("ThreadID : {0} ", Thread.CurrentThread.ManagedThreadId);
                _logger.Log(level, log + st, args);
            }
        }
    }
}
