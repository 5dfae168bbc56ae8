/*
 * Reads Remote Desktop Services (WTS) session data through wtsapi32. It enumerates session IDs,
 * queries each session's extended level-1 information, and turns the session flags into a lock
 * state. GetSessionInfoExLevel1List chains GetSessionIds and GetSessionInfoExLevel1 to collect one
 * record per session that answers. GetSessionLockState makes the same query for one session and
 * passes the flags to convertSessionFlags. A static constructor records once whether the OS
 * reports version 6.1, which changes how the flags map.
 */
using System;
using System.Runtime.InteropServices;

namespace NorvoZo
{
    static class SessionInfo
    {
        /// <summary>
        /// Result of convertSessionFlags; Unknown covers failed queries and flag values other than
        /// 0 or 1.
        /// </summary>
        public enum LockState
        {
            Unknown,
            Locked,
            Unlocked
        }

        /// <summary>
        /// Values follow declaration order from 0 to match the native connect-state enumeration,
        /// because SessionState is marshalled as its integer value.
        /// </summary>
        public enum WTS_CONNECTSTATE_CLASS
        {
            WTSActive,
            WTSConnected,
            WTSConnectQuery,
            WTSShadow,
            WTSDisconnected,
            WTSIdle,
            WTSListen,
            WTSReset,
            WTSDown,
            WTSInit
        }

        /// <summary>
        /// Passed as a 32-bit ordinal, so the order must match the native list; WTSSessionInfoEx,
        /// the only member used, comes out as 25.
        /// </summary>
        private enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType,
            WTSIdleTime,
            WTSLogonTime,
            WTSIncomingBytes,
            WTSOutgoingBytes,
            WTSIncomingFrames,
            WTSOutgoingFrames,
            WTSClientInfo,
            WTSSessionInfo,
            WTSSessionInfoEx,
            WTSConfigInfo,
            WTSValidationInfo,
            WTSSessionAddressV4,
            WTSIsRemoteSession
        }

        /// <summary>
        /// Managed image of the buffer returned for WTSSessionInfoEx: a level number followed by
        /// the level data, which is read only when Level is 1.
        /// </summary>
        private struct WTSINFOEX
        {
            public UInt32 Level;
            public UInt32 Reserved; /* filler for alignment */
            public WTSINFOEX_LEVEL Data;
        }

        private struct WTSINFOEX_LEVEL
        {
            public WTSINFOEX_LEVEL1 WTSInfoExLevel1;
        }

        /// <summary>
        /// The query's DllImport has no CharSet, so the ANSI form is used, and the fixed string
        /// lengths of 33, 21 and 18 characters include room for a terminator.
        /// </summary>
        public struct WTSINFOEX_LEVEL1
        {
            public UInt32 SessionId;
            public WTS_CONNECTSTATE_CLASS SessionState;
            public Int32 SessionFlags; /* 0x0 locked, 0x1 unlocked 0xFFFFFFFF unknown, WINSTATIONSTATEFLAGS is no be used (but is not defined) */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string WinStationName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string UserName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string DomainName;
            public Int32 Unknown;
            /// <summary>
            /// The time fields hold FILETIME values, which OutputSessionInfoExLevel1 converts with
            /// DateTime.FromFileTime.
            /// </summary>
            public long LogonTime;
            public long ConnectTime;
            public long DisconnectTime;
            public long LastInputTime;
            public long CurrentTime;
            public Int32 IncomingBytes;
            public Int32 OutgoingBytes;
            public Int32 IncomingFrames;
            public Int32 OutgoingFrames;
            public Int32 IncomingCompressedBytes;
            public Int32 OutgoingCompressedBytes;
        }

        /// <summary>
        /// The query returns a Win32 BOOL, where zero means failure.
        /// </summary>
        private const int FALSE = 0;

        /// <summary>
        /// A null server handle addresses the local machine.
        /// </summary>
        static readonly IntPtr WTS_CURRENT_SERVER = IntPtr.Zero;

        private const int WTS_SESSIONSTATE_LOCK = 0x00000000;
        private const int WTS_SESSIONSTATE_UNLOCK = 0x00000001;
     
        [DllImport("wtsapi32.dll")]
        private static extern int WTSQuerySessionInformation(
            System.IntPtr hServer,
            [MarshalAs(UnmanagedType.U4)] UInt32 SessionId,
            [MarshalAs(UnmanagedType.U4)] WTS_INFO_CLASS WTSInfoClass,
            out IntPtr ppBuffer,
            [MarshalAs(UnmanagedType.U4)] out UInt32 pBytesReturned);

        private enum WTS_TYPE_CLASS
        {
            WTSTypeProcessInfoLevel0,
            WTSTypeProcessInfoLevel1,
            WTSTypeSessionInfoLevel1
        }

        [DllImport("wtsapi32.dll")]
        private static extern void WTSFreeMemoryEx(
            SessionInfo.WTS_TYPE_CLASS WTSTypeClass,
            IntPtr pMemory,
            UInt32 NumberOfEntries
        );

        /// <summary>
        /// True when the OS reports Win32NT version 6.1; convertSessionFlags reads it to choose the
        /// flag mapping.
        /// </summary>
        static bool _is_win7 = false;

        static SessionInfo()
        {
            OperatingSystem os = Environment.OSVersion;

            _is_win7 =
                os.Platform == PlatformID.Win32NT &&
                os.Version.Major == 6 &&
                os.Version.Minor == 1;
        }

        /// <summary>
        /// Returns Unknown if the query fails or the buffer is not level 1. Otherwise it copies the
        /// session's flags out, frees the buffer and maps the flags through convertSessionFlags.
        /// </summary>
        public static LockState GetSessionLockState(UInt32 session_id)
        {
            IntPtr ppBuffer;
            UInt32 pBytesReturned;

            if (SessionInfo.WTSQuerySessionInformation(
                SessionInfo.WTS_CURRENT_SERVER,
                session_id,
                SessionInfo.WTS_INFO_CLASS.WTSSessionInfoEx,
                out ppBuffer,
                out pBytesReturned) == FALSE)
            {
                return SessionInfo.LockState.Unknown;
            }

            SessionInfo.WTSINFOEX info = (SessionInfo.WTSINFOEX)Marshal.PtrToStructure(ppBuffer, typeof(SessionInfo.WTSINFOEX));
           
            // This early return happens after a successful query, so the buffer is not passed to
            // WTSFreeMemory on this path.
            if (info.Level != 1)
            {
                return SessionInfo.LockState.Unknown;
            }

            Int32 sessionFlags = info.Data.WTSInfoExLevel1.SessionFlags;

            SessionInfo.WTSFreeMemory(ppBuffer);

            return convertSessionFlags(sessionFlags);
        }

        /// <summary>
        /// Maps 0 and 1 to lock states, with their meaning swapped when the OS is version 6.1.
        /// There, 0 gives Unlocked and 1 gives Locked; elsewhere, 0 gives Locked and 1 gives
        /// Unlocked. Any other value, such as -1, gives Unknown.
        /// </summary>
        public static LockState convertSessionFlags(Int32 lock_state)
        {
            if (_is_win7)
            {
                switch (lock_state)
                {
                    case WTS_SESSIONSTATE_LOCK:
                        return LockState.Unlocked;
                    case WTS_SESSIONSTATE_UNLOCK:
                        return LockState.Locked;
                    default:
                        return LockState.Unknown;
                }
            }
            else
            {
                switch (lock_state)
                {
                    case WTS_SESSIONSTATE_LOCK:
                        return LockState.Locked;
                    case WTS_SESSIONSTATE_UNLOCK:
                        return LockState.Unlocked;
                    default:
                        return LockState.Unknown;

                }
            }
        }

        /// <summary>
        /// On success, copies the level-1 record into infoLevel1 and returns true. On a failed
        /// query or a buffer that is not level 1, it returns false and leaves infoLevel1 as the
        /// caller passed it.
        /// </summary>
        public static bool GetSessionInfoExLevel1(UInt32 session_id, ref WTSINFOEX_LEVEL1 infoLevel1)
        {
            IntPtr ppBuffer;
            UInt32 pBytesReturned;

            if (SessionInfo.WTSQuerySessionInformation(
                SessionInfo.WTS_CURRENT_SERVER,
                session_id,
                SessionInfo.WTS_INFO_CLASS.WTSSessionInfoEx,
                out ppBuffer,
                out pBytesReturned) == FALSE)
            {
                return false;
            }

            WTSINFOEX info = (WTSINFOEX)Marshal.PtrToStructure(ppBuffer, typeof(WTSINFOEX));

            // As in GetSessionLockState, a non-level-1 result returns before WTSFreeMemory is
            // called.
            if (info.Level != 1)
            {
                return false;
            }

            infoLevel1 = info.Data.WTSInfoExLevel1;

            SessionInfo.WTSFreeMemory(ppBuffer);

            return true;
        }

        /// <summary>
        /// Sends one line per field to outFunc, each as "Name: value", between a begin line and an
        /// end line. Times go through DateTime.FromFileTime, which gives local time and throws
        /// ArgumentOutOfRangeException for negative values.
        /// </summary>
        public static void OutputSessionInfoExLevel1(WTSINFOEX_LEVEL1 infoLevel1, Action<string> outFunc)
        {
            outFunc("WTSInfoExLevel1 out begin");
            outFunc(string.Format("{0}: {1}", "SessionId", infoLevel1.SessionId));
            outFunc(string.Format("{0}: {1}", "SessionState", infoLevel1.SessionState));
            outFunc(string.Format("{0}: {1}", "SessionFlags", infoLevel1.SessionFlags));
            outFunc(string.Format("{0}: {1}", "WinStationName", infoLevel1.WinStationName));
            outFunc(string.Format("{0}: {1}", "UserName", infoLevel1.UserName));
            outFunc(string.Format("{0}: {1}", "DomainName", infoLevel1.DomainName));
            outFunc(string.Format("{0}: {1}", "Unknown", infoLevel1.Unknown));
            outFunc(string.Format("{0}: {1}", "LogonTime", DateTime.FromFileTime(infoLevel1.LogonTime)));
            outFunc(string.Format("{0}: {1}", "ConnectTime", DateTime.FromFileTime(infoLevel1.ConnectTime)));
            outFunc(string.Format("{0}: {1}", "DisconnectTime", DateTime.FromFileTime(infoLevel1.DisconnectTime)));
            outFunc(string.Format("{0}: {1}", "LastInputTime", DateTime.FromFileTime(infoLevel1.LastInputTime)));
            outFunc(string.Format("{0}: {1}", "CurrentTime", DateTime.FromFileTime(infoLevel1.CurrentTime)));
            outFunc(string.Format("{0}: {1}", "IncomingBytes", infoLevel1.IncomingBytes));
            outFunc(string.Format("{0}: {1}", "OutgoingBytes", infoLevel1.OutgoingBytes));
            outFunc(string.Format("{0}: {1}", "IncomingFrames", infoLevel1.IncomingFrames));
            outFunc(string.Format("{0}: {1}", "OutgoingFrames", infoLevel1.OutgoingFrames));
            outFunc(string.Format("{0}: {1}", "IncomingCompressedBytes", infoLevel1.IncomingCompressedBytes));
            outFunc(string.Format("{0}: {1}", "OutgoingCompressedBytes", infoLevel1.OutgoingCompressedBytes));
            outFunc("WTSInfoExLevel1 out end");
        }

        /// <summary>
        /// One entry of the array returned by WTSEnumerateSessions; its Marshal.SizeOf is the
        /// stride GetSessionIds uses to walk that array.
        /// </summary>
        private struct WTS_SESSION_INFO
        {
            public UInt32 SessionID;
            [MarshalAs(UnmanagedType.LPStr)]
            public String WinStationName;
            public WTS_CONNECTSTATE_CLASS State;
        }

        /// <summary>
        /// The reserved argument must be 0 and the version must be 1.
        /// </summary>
        [DllImport("wtsapi32.dll")]
        public static extern bool WTSEnumerateSessions(
            System.IntPtr hServer,
            [MarshalAs(UnmanagedType.U4)] UInt32 reserved,
            [MarshalAs(UnmanagedType.U4)] UInt32 version,
            out System.IntPtr ppSessionInfo,
            [MarshalAs(UnmanagedType.U4)] out UInt32 pCount);

        [DllImport("wtsapi32.dll")]
        private static extern void WTSFreeMemory(
            System.IntPtr pMemory
        );

        /// <summary>
        /// Appends the ID of every session on the local server to sessionIds without clearing the
        /// list first. If enumeration fails, it adds nothing and returns false.
        /// </summary>
        public static bool GetSessionIds(ref System.Collections.Generic.List<UInt32> sessionIds)
        {
            IntPtr pSessionInfo = IntPtr.Zero;
            UInt32 sessionCnt = 0;
            if (!WTSEnumerateSessions(
                    IntPtr.Zero,
                    0,
                    1,
                    out pSessionInfo,
                    out sessionCnt))
            {
                return false;
            }

            var dataSize = Marshal.SizeOf(typeof(WTS_SESSION_INFO));
            var pos = pSessionInfo;
            // The array is contiguous, so entry i starts at i times the struct size past the
            // start. For example, with a 24-byte entry in a 64-bit process, three sessions are
            // read at offsets 0, 24 and 48.
            for (int i = 0; i < sessionCnt; ++i)
            {
                var data = (WTS_SESSION_INFO)Marshal.PtrToStructure(pos, typeof(WTS_SESSION_INFO));
                pos += dataSize;

                sessionIds.Add(data.SessionID);
            }

            // A single WTSFreeMemory call releases the whole array after every entry has been
            // copied out.
            WTSFreeMemory(pSessionInfo);
            return true;
        }

        /// <summary>
        /// Returns one record per session whose level-1 query succeeds; sessions that fail are
        /// logged and skipped. A failed enumeration yields an empty list, never null.
        /// </summary>
        public static System.Collections.Generic.List<WTSINFOEX_LEVEL1> GetSessionInfoExLevel1List()
        {
            NotificationServer.writeLog(NLog.LogLevel.Debug, "GetSessionInfoExLevel1List begin");
            var infos = new System.Collections.Generic.List<WTSINFOEX_LEVEL1>();

            System.Collections.Generic.List<UInt32> ids = new System.Collections.Generic.List<UInt32>();
            if (GetSessionIds(ref ids))
            {
                NotificationServer.writeLog(NLog.LogLevel.Debug, "GetSessionInfoExLevel1List 1 {0}",
                    ids == null ? -1 : ids.Count);
                foreach (var id in ids)
                {
                    WTSINFOEX_LEVEL1 tInfo = new WTSINFOEX_LEVEL1();
                    if (GetSessionInfoExLevel1(id, ref tInfo))
                    {
                        NotificationServer.writeLog(NLog.LogLevel.Debug, "GetSessionInfoExLevel1List 2");
                        infos.Add(tInfo);
                    }
                    else
                    {
                        NotificationServer.writeLog(NLog.LogLevel.Debug, "GetSessionInfoExLevel1List 3");
                    }
                }
            }
            NotificationServer.writeLog(NLog.LogLevel.Debug, "GetSessionInfoExLevel1List end");
            return infos;
        }
    }
}
