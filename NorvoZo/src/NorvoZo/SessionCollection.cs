/*
 * Keeps a map from Windows session IDs to the WindowsIdentity of the user in that session, so
 * other code can find the user for a session. Every read and write takes the same lock on
 * mapObject, so AddData, RemoveData and SearchUserID can be called from different threads.
 * Identities accepted by AddData are disposed by RemoveData, so once added they belong to the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using NLog;


namespace NorvoZo
{
    /// <summary>
    /// Sessionカウンタ
    /// sessionIDから SIDの取得が目的
    /// スレッドセーフです
    /// </summary>
    class SessionCollection
    {
        /// <summary>
        /// セッション格納領域
        /// </summary>
        Dictionary<int, WindowsIdentity> mapSession;
        /// <summary>
        /// 排他制御用オブジェクト
        /// </summary>
        object mapObject;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SessionCollection()
        {
            mapSession = new Dictionary<int, WindowsIdentity>();
            mapObject = new Object();
        }

        /// <summary>
        /// セッション情報の追加
        /// </summary>
        /// <param name="sessionID">セッションID</param>
        /// <param name="userID">追加するSIDの値</param>
        /// <returns>true 追加成功 false 失敗</returns>
        public bool AddData(int sessionID, WindowsIdentity userID)
        {
            // ロックする、スレッドセーフな実装にする
            lock (mapObject)
            {
                // A second add for an existing session is refused and returns false. The stored
                // identity is kept, and the new one is neither stored nor disposed, so the caller
                // still owns it.
                if (mapSession.ContainsKey(sessionID) == false)
                {
                    mapSession.Add(sessionID, userID);
                    // Logging runs inside the lock, so the SID lookup also happens while other
                    // threads wait.
                    NotificationServer.writeLog(LogLevel.Info, string.Format("Add Session map. SessionID; {0} UserSID; {1}", sessionID, DeskTopTimerecorder.Utility.CommonUtility.GetUserSid(userID).Value));
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// セッション消去
        /// </summary>
        /// <param name="sessionID">削除するセッションID</param>
        public void RemoveData(int sessionID)
        {
            // ロックする、スレッドセーフな実装にする
            lock (mapObject)
            {
                WindowsIdentity win;
                if (mapSession.TryGetValue(sessionID, out win))
                {
                    // The identity is disposed before removal, so any reference returned earlier
                    // by SearchUserID must not be used after this.
                    win.Dispose();
                    mapSession.Remove(sessionID);
                    NotificationServer.writeLog(LogLevel.Info, string.Format("Remove Session map. SessionID; {0}", sessionID));
                }
            }
        }
        /// <summary>
        /// セッションIDからSIDの検索
        /// </summary>
        /// <param name="sessionID">検索するセッションID</param>
        /// <returns>取得したSIDを返します null【条件に合うSIDが無かった場合】</returns>
        public WindowsIdentity SearchUserID(int sessionID)
        {
            // ロックする、スレッドセーフな実装にする
            lock (mapObject)
            {
                WindowsIdentity userID;
                // The stored instance itself is returned. A miss is logged at debug level and
                // yields null.
                if (mapSession.TryGetValue(sessionID, out userID) == false)
                {
                    NotificationServer.writeLog(LogLevel.Debug, string.Format("Search Session map Error. SessionID; {0}", sessionID));
                    return null;
                }
                return userID;
            }
        }
    }
}
