using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 認証情報データ転送オブジェクト
    /// </summary>
    public class CredentialDTO
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CredentialDTO()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inUserId">従業員ID</param>
        /// <param name="credentialTypeName">認証種別名</param>
        /// <param name="inCredentialSubType">認証サブ種別</param>
        /// <param name="credentialData">認証データ</param>
        public CredentialDTO(int inUserId, string credentialTypeName, int inCredentialSubType, string credentialData)
        {
            // This constructor fills only UserId, CredentialTypeName, CredentialSubType and
            // CredentialData. EmployeeId and CredentialCode stay 0.
            this.UserId = inUserId;
            this.CredentialTypeName = credentialTypeName;
            this.CredentialSubType = inCredentialSubType;
            this._credentialData = credentialData;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="employeeId">従業員ID</param>
        /// <param name="credentialCode">認証コード</param>
        /// <param name="credentialData">認証データ</param>
        public CredentialDTO(long employeeId, int credentialCode, string credentialData)
        {
            // This constructor leaves UserId at 0, CredentialTypeName null and CredentialSubType
            // 0.
            this._employeeId = employeeId;
            this._credentialCode = credentialCode;
            this._credentialData = credentialData;
        }

        /// <summary>
        /// 従業員ID
        /// </summary>
        private long _employeeId;

        /// <summary>
        /// 従業員ID用 プロパティ
        /// </summary>
        public long EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        /// <summary>
        /// 認証コード
        /// </summary>
        private int _credentialCode;

        /// <summary>
        /// 認証コード用 プロパティ
        /// </summary>
        public int CredentialCode
        {
            get { return _credentialCode; }
            set { _credentialCode = value; }
        }

        /// <summary>
        /// 従業員ID
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 認証種別名
        /// </summary>
        public string CredentialTypeName { get; set; }

        /// <summary>
        /// 認証サブ種別
        /// </summary>
        public int CredentialSubType { get; set; }

        /// <summary>
        /// 認証データ
        /// </summary>
        private string _credentialData;

        /// <summary>
        /// 認証データ用 プロパティ
        /// </summary>
        public string CredentialData
        {
            get { return _credentialData; }
            set { _credentialData = value; }
        }

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Only EmployeeId, CredentialCode and CredentialData have server fields here. UserId,
            // CredentialTypeName and CredentialSubType are never filled through this map, only
            // through the constructor or their setters.
            return new Dictionary<string, string>{
                {"employee_id", "EmployeeId"},
                {"credential_code", "CredentialCode"},
                {"credential_data", "CredentialData"},
            };
        }
    }
}
