using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 集計データ転送オブジェクト
    /// </summary>
    public class CounterDTO
    {
        /// <summary>
        /// CounterId
        /// </summary>
        private long _counterId;

        /// <summary>
        /// CounterId用 プロパティ
        /// </summary>
        public long CounterId
        {
            // Ids are long and stay 0 until set. Code and name stay null.
            get { return _counterId; }
            set { _counterId = value; }
        }

        /// <summary>
        /// CompanyId
        /// </summary>
        private long _companyId;

        /// <summary>
        /// CompanyId用 プロパティ
        /// </summary>
        public long CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// CounterCode
        /// </summary>
        private string _counterCode;

        /// <summary>
        /// CounterCode用 プロパティ
        /// </summary>
        public string CounterCode
        {
            get { return _counterCode; }
            set { _counterCode = value; }
        }

        /// <summary>
        /// CounterName
        /// </summary>
        private string _counterName;

        /// <summary>
        /// CounterName用 プロパティ
        /// </summary>
        public string CounterName
        {
            get { return _counterName; }
            set { _counterName = value; }
        }

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Builds a new dictionary per call. The company_id key also appears in other DTO maps,
            // but each map is its own dictionary, so the keys never collide.
            return new Dictionary<string, string>{
                {"counter_id", "CounterId"},
                {"company_id", "CompanyId"},
                {"counter_code", "CounterCode"},
                {"counter_name", "CounterName"},
            };
        }
    }
}
