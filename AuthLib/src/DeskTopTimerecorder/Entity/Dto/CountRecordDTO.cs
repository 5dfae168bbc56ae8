/*
 * Holds one counter punch in plain auto-properties: the employee, credential code, counter,
 * timestamp and target date as strings, a local-timestamp flag and a double amount.
 */
namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 集計打刻データ転送オブジェクト
    /// </summary>
    public class CountRecordDTO
    {
        public long EmployeeId { get; set; }

        public int CredentialCode { get; set; }

        public long CounterId { get; set; }

        public string RecordingTimestamp { get; set; }

        public string TargetDate { get; set; }

        public int LocalTimestampFlag { get; set; }

        public double Amount { get; set; }
    }
}
