/*
 * Runs a Windows service job on a timer. Each tick, under a lock, it checks the network and
 * configuration, forwards queued authentication logs through AuthLogSync, and then synchronizes
 * every user's stored credential data with the server. Per-user failures are folded into one
 * SyncStatus that is only logged. Stop takes the same lock, so it waits for a tick in progress
 * before disposing the timer, and the response helpers decide whether a failed sync came from the
 * connection.
 */
using AuthLib;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ElvaRex
{
    class CredentialSyncService
    {
        /// <summary>
        /// Also used by AuthLogSync, which logs through this logger and writes errors to the same
        /// folder.
        /// </summary>
        public static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private Timer _timer;
        public static string FOLDER_ERROR_LOG = "ErrorLog";
        /// <summary>
        /// Serializes ticks with each other and with Stop.
        /// </summary>
        private object objProc = new object();

        private enum SyncStatus
        {
            OK = 0,
            NG = 1,
            NETWORK_ERROR = 2,
        };
        private const string typeAuth = "auth";
        private const string connection = "connection";

        /// <summary>
        /// Milliseconds: the first tick comes 300000 ms (5 minutes) after Start, then one every
        /// 7200000 ms (2 hours).
        /// </summary>
        const int FIRST_TICK = 300000;
        const int PERIOD_TICK = 7200000;

        /// <summary>
        /// Kept for the service's lifetime, so its resendList is reused across ticks.
        /// </summary>
        private AuthLogSync authLog = new AuthLogSync();

        public CredentialSyncService()
        {
        }

        private void timerCallback(Object state)
        {
            lock (objProc)
            {
                try
                {
                    // When offline the whole tick is skipped; the next attempt is the next period.
                    if (!NetworkController.IsOnLine())
                    {
                        _logger.Info("CredentialSyncService sync Offline.");
                        return;
                    }

                    if (!AuthLib.Settings.InitSettings())
                    {
                        ErrorLogger.WriteErrorLog("Failed to load configuration files.", FOLDER_ERROR_LOG);
                        return;
                    }

                    _logger.Info("CredentialSyncService begin authlog sync.");

                    // The result is not checked; credential sync runs even if log sync stopped
                    // early.
                    authLog.StartSync();

                    _logger.Info("CredentialSyncService end authlog sync.");

                    SyncStatus status = serviceSyncCredential();
                    if (status == SyncStatus.NETWORK_ERROR)
                    {
                        _logger.Info("CredentialSyncService Network Error.");
                        return;
                    }
                    else if (status == SyncStatus.NG)
                    {
                        _logger.Info("CredentialSyncService sync NG.");
                        return;
                    }

                    _logger.Info("CredentialSyncService sync OK.");
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex, FOLDER_ERROR_LOG);
                }
            }
        }

        private SyncStatus serviceSyncCredential()
        {
            var retVal = SyncStatus.OK;
            Dictionary<String, String> response = null;
            _logger.Info("CredentialSyncService begin sync.");

            try
            {
                foreach (string folder in Directory.EnumerateDirectories(CommonUtility.FOLDER_AUTH_DATA_PATH, "usr", SearchOption.AllDirectories))
                {
                    try
                    {
                        string xmlPath = Path.Combine(folder, "usr");
                        UserDTO userDTO = CommonUtility.MakeDTOInstanceFromXMLDataFile<UserDTO>(xmlPath);
                        if (userDTO != null)
                        {
                            string uid = System.IO.Path.GetFileName(Path.GetDirectoryName(folder));
                            // A false return from Synchronize is treated as the user's data being
                            // locked elsewhere and counts as NG.
                            if (!AuthLib.AuthSynchronize.Synchronize(0, uid, () =>
                            {
                                if (!CommonUtility.SyncAllAuthData(userDTO, folder, CredentialSyncService.FOLDER_ERROR_LOG, ref response))
                                {
                                    // A failure with a response that does not pass LifeCheck is
                                    // classed as a network error rather than NG.
                                    if (response != null && !LifeCheck(response))
                                    {
                                        writeLog("SyncAllAuthData LifeCheck false");
                                        retVal = SyncStatus.NETWORK_ERROR;
                                        response = null;
                                        return;
                                    }
                                    retVal = SyncStatus.NG;
                                }

                                // response is captured by the callback and shared by all folders,
                                // so it is reset before the next one.
                                if (response != null)
                                {
                                    response.Clear();
                                    response = null;
                                }
                            }))
                            {
                                _logger.Info("CredentialSyncService data was locked. no operation.");
                                retVal = SyncStatus.NG;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in one folder is recorded and the loop moves on to the next.
                        ErrorLogger.WriteErrorLog(ex, FOLDER_ERROR_LOG);
                        retVal = SyncStatus.NG;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, FOLDER_ERROR_LOG);
                return SyncStatus.NG;
            }

            _logger.Info("CredentialSyncService end sync.");

            // retVal is never set back to OK, so OK means every folder succeeded; otherwise it
            // holds the status of the last folder that failed.
            return retVal;

        }
        public void Start()
        {
            _logger.Info("Service Start.");
            // The timer keeps firing until it is disposed in Stop; callbacks run on thread pool
            // threads.
            _timer = new Timer(new TimerCallback(timerCallback), null, FIRST_TICK, PERIOD_TICK);
        }

        public void Stop()
        {
            lock (objProc)
            {
                try
                {
                    _timer.Dispose();
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex, FOLDER_ERROR_LOG);
                }
                _logger.Info("Service Stopped.");
            }
        }

        private object writeLogLock = new object();
        public void writeLog(string st, params object[] args)
        {
            writeLog(LogLevel.Debug, st, args);
        }
        public void writeLog(LogLevel level, string st, params object[] args)
        {
            lock (writeLogLock)
            {
                // Prefixes each message with the managed thread id so lines from different timer
                // threads can be told apart.
                string log = string.Format("ThreadID : {0} ", Thread.CurrentThread.ManagedThreadId);
                _logger.Log(level, log + st, args);
            }
        }
        /// <summary>
        /// The connection is judged good only when CheckConnectStatus passes and the response also
        /// holds a result key.
        /// </summary>
        public bool LifeCheck(Dictionary<String, String> requestResult)
        {
            if (!CheckConnectStatus(requestResult))
            {
                return false;
            }

            if (!requestResult.ContainsKey("result"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// レスポンスから通信の成否を判断する
        /// </summary>
        /// <param name="requestResult"></param>
        /// <returns></returns>
        private bool CheckConnectStatus(Dictionary<String, String> requestResult)
        {
            try
            {
                // Exceptionあったらだめ
                if (requestResult.ContainsKey("is_throw_exception"))
                {
                    writeLog("CheckConnectStatus is_throw_exception");
                    return false;
                }
                // time outならだめ
                if (requestResult.ContainsKey("is_request_timeout"))
                {
                    writeLog("CheckConnectStatus is_request_timeout");
                    return false;
                }
                // Httpで200番台と300番台じゃないならだめ
                if (requestResult.ContainsKey("http_status_code"))
                {
                    // Only 200 to 399 inclusive pass, e.g. 302 passes and 404 fails; a response
                    // without this key is not rejected here, and a non-numeric value throws into
                    // the catch below.
                    int statusCode = int.Parse(requestResult["http_status_code"]);
                    if (statusCode < 200 || statusCode >= 400)
                    {
                        writeLog("CheckConnectStatus http_status_code");
                        return false;
                    }
                }
                if (!requestResult.ContainsKey("res"))
                {
                    writeLog("CheckConnectStatus no res");
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Response entries are attached to the exception data so the failing response is
                // logged along with the exception.
                if (requestResult != null && requestResult.Count > 0)
                {
                    foreach (var responce in requestResult)
                    {
                        ex.Data.Add(responce.Key, responce.Value);
                    }
                }
                writeLog("CheckConnectStatus ex {0}", ex);
                return false;
            }
            return true;
        }
    }
}
