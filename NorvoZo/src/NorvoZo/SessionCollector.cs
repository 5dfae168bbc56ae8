/*
 * Polls on a thread-pool timer for the user signed in at the active console session, and records
 * that session's Windows identity. It stops once one identity has been obtained. The timer first
 * fires after 5 seconds and then every 60 seconds until Stop disposes it. The callback calls Stop
 * itself after a lookup succeeds, and failures are logged and left for the next tick.
 */
using System;
using System.Security.Principal;
using System.Threading;

namespace NorvoZo
{
    class SessionCollector
    {
        Timer timer;
        const int DUE_TIME = 5000;
        const int PERIOD_TIME = 60000;
        SessionCollection collection;


        public SessionCollector()
        {
            collection = new SessionCollection();
        }

        public void Start()
        {
            try
            {
                timer = new Timer(new TimerCallback(timerCallback), null, DUE_TIME, PERIOD_TIME);
                NotificationServer.writeLog(NLog.LogLevel.Info, "Session Collection Timer Start.");
            }
            catch (Exception ex)
            {
                NotificationServer.writeLog(NLog.LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        public void Stop()
        {
            try
            {
                // Disposing the timer and setting it to null makes a second Stop a no-op.
                if (timer != null)
                {
                    timer.Dispose();
                    NotificationServer.writeLog(NLog.LogLevel.Info, "Session Collection Timer Finished.");
                    timer = null;
                }
            }
            catch (Exception ex)
            {
                NotificationServer.writeLog(NLog.LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Session IDs of zero or below are skipped and retried on the next tick. If the token
        /// query gives no identity, the error code is logged and the timer keeps running.
        /// </summary>
        private void timerCallback(Object state)
        {
            try
            {
                int sessionID = getSessionToken.TokenInformationAccesser.GetActiveConsoleSessionId();
                if (sessionID > 0)
                {
                    int queryError;
                    WindowsIdentity wi = getSessionToken.TokenInformationAccesser.GetUserIdentityBySessionID(sessionID, out queryError);
                    if (wi == null)
                    {
                        NotificationServer.writeLog(NLog.LogLevel.Debug, string.Format("WTSQueryUserToken Error. ErrorCode: {0}", queryError));
                        return;
                    }

                    // When the collection refuses the entry, the identity is disposed here. When
                    // it accepts it, the identity is left undisposed for the collection to hold.
                    // Stop runs either way.
                    if(!AddSession(sessionID, wi))
                    {
                        wi.Dispose();
                        wi = null;
                    }
                    Stop();
                }
            }
            catch (Exception ex)
            {
                NotificationServer.writeLog(NLog.LogLevel.Error, ex.Message + ex.StackTrace);
            }
        }

        public bool AddSession(int sessionID, WindowsIdentity wi)
        {
            return collection.AddData(sessionID, wi);
        }

        public void RemoveSession(int sessionID)
        {
            collection.RemoveData(sessionID);
        }

        public WindowsIdentity GetUserID(int sessionID)
        {
            return collection.SearchUserID(sessionID);
        }
    }
}
