/*
 * Builds a string key for an event record that comes out the same each time the same record is
 * keyed on the same machine. createUniq joins three parts: a SHA-1 hash of the computer SID, a
 * SHA-1 hash of the timestamp text and record ID joined by a colon, and the timestamp's ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DeskTopTimerecorder.Utility;
using System.Security.Cryptography;
using System.Globalization;

namespace NorvoZo.eventlog
{
    class EventLogUtil
    {
        /// <summary>
        /// EventLogsをユニークなStrにハッシュ化させる
        /// 同じログに対しては同じ値を返す
        /// </summary>
        public static string createUniq(EventLogs log)
        {
            // A record without a creation time cannot be keyed, so it throws ArgumentException.
            if (!log.Date.HasValue)
                throw new ArgumentException();

            DateTime timestamp = log.Date.Value;

            string computerSid = CommonUtility.GetComputerSid();
            Byte[] computerSidb = Encoding.Unicode.GetBytes(computerSid);
            using (SHA1Managed sha1 = new SHA1Managed())
            {
                // マシンSIDをハッシュ化 160bit
                Byte[] computerBytes = sha1.ComputeHash(computerSidb);

                List<string> buf = new List<string>();
                // The timestamp text is culture-invariant, so the same event hashes the same under
                // any culture setting.
                buf.Add(timestamp.ToString(CultureInfo.InvariantCulture));                  //timestamp
                buf.Add(log.Record.RecordId.ToString());     //LogID

                Byte[] dateAndIdBytes = Encoding.Unicode.GetBytes(String.Join(":", buf.ToArray()));
                Byte[] dateAndIdBytesHashed = sha1.ComputeHash(dateAndIdBytes);

                //複合値のままだと衝突する可能性があるため、tickも入れておく
                Byte[] tickb = BitConverter.GetBytes(timestamp.Ticks);

                //全部を繋げる
                Byte[] composit = new byte[computerBytes.Length + dateAndIdBytesHashed.Length + tickb.Length];
                // The layout is 20 hash bytes, 20 hash bytes and 8 tick bytes in the machine's
                // byte order, 48 bytes in all. These encode as 64 Base64 characters after the
                // "elog;" prefix.
                Buffer.BlockCopy(computerBytes, 0, composit, 0, computerBytes.Length);
                Buffer.BlockCopy(dateAndIdBytesHashed, 0, composit, computerBytes.Length, dateAndIdBytesHashed.Length);
                Buffer.BlockCopy(tickb, 0, composit, computerBytes.Length + dateAndIdBytesHashed.Length, tickb.Length);

                return "elog;" + Convert.ToBase64String(composit);
            }

        }
    }
}
