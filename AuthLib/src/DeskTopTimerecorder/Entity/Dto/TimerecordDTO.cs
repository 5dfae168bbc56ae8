/*
 * Holds one punch record in plain auto-properties. SetUniqueId fills UniqueId from the punch time
 * and the employee id.
 */
using System;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 打刻記録データ転送オブジェクト
    /// </summary>
    public class TimerecordDTO
    {
        public long EmployeeId { get; set; }

        public long TimerecorderId { get; set; }

        public int RecordingTypeCode { get; set; }

        public int CredentialCode { get; set; }

        public string RecordingTimestamp { get; set; }

        public int LocalTimestampFlag { get; set; }

        public string UniqueId { get; set; }

        public string WorkingDate { get; set; }

        /// <summary>
        /// カスタム打刻区分ID
        /// </summary>
        public long CustomRecordingTypeId { get; set; }

        /// <summary>
        /// ユニークIDを設定する
        /// </summary>
        /// <param name="inPunchTime">打刻日時</param>
        /// <param name="inEmployeeId">従業員ID</param>
        internal void SetUniqueId(DateTime inPunchTime, long inEmployeeId)
        {
            // The id is the punch time as 14 fixed-width digits, followed by the employee id; for
            // example, employee 42 appends "42". Two punches by the same employee in the same
            // second get the same id.
            this.UniqueId = inPunchTime.ToString("yyyyMMddHHmmss") + inEmployeeId.ToString();
        }
    }
}
