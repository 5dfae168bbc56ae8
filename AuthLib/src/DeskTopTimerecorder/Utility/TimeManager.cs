/*
 * Supplies the current UTC time from the first working source: an SNTP query to the configured
 * hosts, then the server's clock through NetworkController, then the local clock. GetTime walks
 * that chain and records the source in UseTimeStatus, which callers read after the call.
 * GetUtcDateFromPassTicks converts the server's count of milliseconds or ticks since the Unix
 * epoch.
 */
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Log;
using System;
using System.Net.Sockets;

namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// 時刻管理。NTP、サーバ時刻、端末時刻の順に取得し、取得元を UseTimeStatus で返す。
    /// </summary>
    public class TimeManager
    {
        /// <summary>
        /// 時刻の取得元
        /// </summary>
        public enum TimeStatus
        {
            /// <summary>
            /// NTPサーバ
            /// </summary>
            NTP,
            /// <summary>
            /// サーバの時刻
            /// </summary>
            SERVER,
            /// <summary>
            /// 端末時刻
            /// </summary>
            LOCAL
        }

        private const int NtpPort = 123;
        private const int NtpTimeoutMilliseconds = 3000;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly LocalServiceDTO _localServiceDTO;
        private readonly SettingDTO _settingDTO;

        /// <summary>
        /// Reflects only the most recent GetTime call and starts as LOCAL.
        /// </summary>
        public TimeStatus UseTimeStatus { get; private set; } = TimeStatus.LOCAL;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="localServiceDTO">NTPサーバ名を持つローカルサービス設定(null なら NTP を使わない)</param>
        /// <param name="settingDTO">サーバの接続設定(null ならサーバ時刻を使わない)</param>
        public TimeManager(LocalServiceDTO localServiceDTO, SettingDTO settingDTO)
        {
            _localServiceDTO = localServiceDTO;
            _settingDTO = settingDTO;
        }

        /// <summary>
        /// 現在のUTC時刻を返す
        /// </summary>
        /// <param name="forceLocal">端末時刻を使う</param>
        public DateTime GetTime(bool forceLocal)
        {
            if (forceLocal)
            {
                UseTimeStatus = TimeStatus.LOCAL;
                return DateTime.UtcNow;
            }

            DateTime? time = GetNtpTime();
            // Set before the null check and overwritten below when NTP fails, so after return it
            // names the source that actually produced the value.
            UseTimeStatus = TimeStatus.NTP;
            if (time == null)
            {
                time = GetServerTime();
                UseTimeStatus = TimeStatus.SERVER;
            }
            if (time == null)
            {
                UseTimeStatus = TimeStatus.LOCAL;
                return DateTime.UtcNow;
            }
            return time.Value;
        }

        /// <summary>
        /// サーバから受け取った経過時間をUTC日時に変換する
        /// </summary>
        /// <param name="passTicks">1970/1/1からの経過時間</param>
        /// <param name="isMilliseconds">経過時間がミリ秒か(falseは100ナノ秒単位)</param>
        public static DateTime GetUtcDateFromPassTicks(long passTicks, bool isMilliseconds)
        {
            // Example: passTicks 1500 with isMilliseconds gives Epoch plus 1.5 seconds; the same
            // value read as ticks gives Epoch plus 150 microseconds.
            return isMilliseconds ? Epoch.AddMilliseconds(passTicks) : Epoch.AddTicks(passTicks);
        }

        private DateTime? GetNtpTime()
        {
            if (_localServiceDTO == null || string.IsNullOrEmpty(_localServiceDTO.NtpHostName))
            {
                return null;
            }

            // Hosts are tried in list order and the first one that answers wins; a bad port number
            // or a failed query is logged and the next host is tried.
            foreach (var entry in _localServiceDTO.NtpHostName.Split(','))
            {
                // "host" または "host:port"
                var hostAndPort = entry.Trim().Split(':');
                if (hostAndPort[0].Length == 0)
                {
                    continue;
                }
                try
                {
                    int port = hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : NtpPort;
                    return QuerySntp(hostAndPort[0], port);
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Sends one 48-byte client request and reads the Transmit Timestamp from the reply;
        /// replies shorter than 48 bytes are rejected with an exception.
        /// </summary>
        private static DateTime QuerySntp(string host, int port)
        {
            var request = new byte[48];
            request[0] = 0x1B; // LI=0, VN=3, Mode=3(client)
            using (var client = new UdpClient())
            {
                // Receive throws a SocketException after 3000 ms without a reply, which GetNtpTime
                // catches and logs before moving on to the next host.
                client.Client.ReceiveTimeout = NtpTimeoutMilliseconds;
                client.Connect(host, port);
                client.Send(request, request.Length);
                var remote = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                var reply = client.Receive(ref remote);
                if (reply.Length < 48)
                {
                    throw new InvalidOperationException("short NTP reply from " + host);
                }
                // Transmit Timestamp (40-47): 1900年からの秒と小数部
                ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
                ulong fraction = (ulong)reply[44] << 24 | (ulong)reply[45] << 16 | (ulong)reply[46] << 8 | reply[47];
                // The fraction is in units of 1/2^32 seconds, so 0x80000000 adds 500 ms; the
                // seconds count from NtpEpoch, not the Unix Epoch.
                return NtpEpoch.AddSeconds(seconds).AddMilliseconds(fraction * 1000.0 / 0x100000000L);
            }
        }

        private DateTime? GetServerTime()
        {
            if (_settingDTO == null)
            {
                return null;
            }
            long currentTime = new NetworkController(_settingDTO).GetTelledexServerUtcTime();
            // A value of zero or less from the server is treated as no time available, letting
            // GetTime fall back to the local clock.
            if (currentTime <= 0)
            {
                return null;
            }
            return GetUtcDateFromPassTicks(currentTime, true);
        }
    }
}
