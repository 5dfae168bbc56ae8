/*
 * Runs a callback only while holding a named system-wide Mutex, so callers that pass the same
 * subName, from any process, never run their callbacks at once. Synchronize creates a
 * CredentialLock, waits up to msec milliseconds, runs the callback if the Mutex was acquired, and
 * always disposes the lock, which releases and closes the Mutex. The Global\ prefix puts the name
 * in the namespace shared across sessions. An allow rule for the Everyone (World) SID lets
 * processes under other accounts open and wait on it.
 */
using System;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace AuthLib
{
    /// <summary>
    /// Mutex同期制御クラス
    /// </summary>
    public class AuthSynchronize
    {
        /// <summary>
        /// Mutex同期制御 -処理の実行
        /// </summary>
        /// <param name="subName"></param>
        /// <param name="callback"></param>
        public static bool Synchronize(int msec,string subName, Action callback)
        {
            CredentialLock myLockObject = null;
            bool isAcquire = false;
            try
            {
                // 類似機能の非多重起動防止
                myLockObject = new CredentialLock(subName);
                // A timeout returns false without running the callback. An exception from the
                // callback propagates after the finally block disposes the lock.
                isAcquire = myLockObject.WaitOne(msec,false);       // Mutexを取得する
                if (isAcquire)      // Mutexを取得した
                {
                    // 処理の実行
                    callback();
                }
                return isAcquire;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposal runs whether or not the Mutex was acquired. When it was not,
                // ReleaseMutex inside Dispose throws and is caught there.
                myLockObject?.Dispose();
                myLockObject = null;
            }

        }   // End-of-Synchronize

    }   // End-of-CLass


    /// <summary>
    /// Mutex操作クラス
    /// </summary>
    public class CredentialLock : IDisposable
    {
        // Mutexオブジェクト
        private Mutex _mutex;
        // Mutexの名前
        private const String MUTEX_NAME = "Global\\HTSyncService-";

        /// <summary>
        /// Each instance creates the Mutex, or opens the existing one, named by the prefix plus
        /// subName. It is not initially owned, so ownership comes only from WaitOne.
        /// </summary>
        public CredentialLock(string subName)
        {
            // Everyoneグループに対する、Mutexのアクセス制限を付ける。
            MutexSecurity oMuSecure = new MutexSecurity();
            // Modify and Synchronize rights are what other accounts need to release the Mutex and
            // wait on it.
            MutexAccessRule oMuRule = new MutexAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                MutexRights.Modify | MutexRights.Synchronize,
                AccessControlType.Allow
            );
            oMuSecure.AddAccessRule(oMuRule);

            // Mutexオブジェクトの作成
            bool result = false;
            this._mutex = new Mutex(false, MUTEX_NAME + subName, out result, oMuSecure);
        }

        /// <summary>
        /// Mutexを取得する
        /// </summary>
        /// <param name="millisecondsTimeout">Mutex取得時のタイムアウト時間（ミリ秒）</param>
        /// <returns>Mutexを所有した場合、true。Mutexを取得できなかった場合、false。</returns>
        public bool WaitOne(Int32 millisecondsTimeout, bool exitContext)
        {
            return _mutex.WaitOne(millisecondsTimeout,exitContext);
        }

        /// <summary>
        /// Mutexを解放する
        /// </summary>
        public void Dispose()
        {
            // A second Dispose does nothing, because _mutex is null after the first.
            try
            {
                if (_mutex != null)
                {
                    // Mutexを解放する
                    try
                    {
                        // ReleaseMutex throws when this thread does not own the Mutex, for example
                        // after a timed-out WaitOne. The empty catch lets Close still run.
                        _mutex.ReleaseMutex();
                    }
                    catch { }

                    _mutex.Close();
                    _mutex = null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

    }   // End-of-CLass

}
