/*
 * Holds one employee's record: codes and names, login account and password, the ids of the
 * employee's recorder, section, company and working type, the last enter, leave and rest times as
 * strings, and two permission flags. Properties are plain get/set wrappers with no validation.
 * IsAllowFreeBreak reads AllowFreeBreakFlag as a bool. GetResponseParamNameToPropertyNameMap maps
 * each snake_case response parameter name to the property it fills.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 従業員データ転送オブジェクト
    /// </summary>
    public class EmployeeDTO
    {
        #region プロパティ
        #region EmployeeId
        /// <summary>
        /// EmployeeId
        /// </summary>
        private long _employeeId;

        /// <summary>
        /// EmployeeId用 プロパティ
        /// </summary>
        public long EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }
        #endregion
        #region EmployeeCode
        /// <summary>
        /// EmployeeCode
        /// </summary>
        private string _employeeCode;

        /// <summary>
        /// EmployeeCode用 プロパティ
        /// </summary>
        public string EmployeeCode
        {
            // EmployeeCode is a string code, separate from the numeric EmployeeId.
            get { return _employeeCode; }
            set { _employeeCode = value; }
        }
        #endregion
        #region FullName
        /// <summary>
        /// FullName
        /// </summary>
        private string _fullName;

        /// <summary>
        /// FullName用 プロパティ
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }
        #endregion
        #region FullNameKana
        /// <summary>
        /// FullNameKana
        /// </summary>
        private string _fullNameKana;

        /// <summary>
        /// FullNameKana用 プロパティ
        /// </summary>
        public string FullNameKana
        {
            // FullNameKana is a separate string from FullName, and nothing here derives one from
            // the other.
            get { return _fullNameKana; }
            set { _fullNameKana = value; }
        }
        #endregion
        #region LoginAccount
        /// <summary>
        /// LoginAccount
        /// </summary>
        private string _loginAccount;

        /// <summary>
        /// LoginAccount用 プロパティ
        /// </summary>
        public string LoginAccount
        {
            // LoginAccount is stored as given, null included.
            get { return _loginAccount; }
            set { _loginAccount = value; }
        }
        #endregion
        #region LoginPassword
        /// <summary>
        /// LoginPassword
        /// </summary>
        private string _loginPassword;

        /// <summary>
        /// LoginPassword用 プロパティ
        /// </summary>
        public string LoginPassword
        {
            // LoginPassword keeps whatever string is assigned. No hashing or comparison happens in
            // this class.
            get { return _loginPassword; }
            set { _loginPassword = value; }
        }
        #endregion

        #region AllowPasswordCertificationFlag
        /// <summary>
        /// AllowPasswordCertificationFlag
        /// </summary>
        private int _allowPasswordCertificationFlag;

        /// <summary>
        /// AllowPasswordCertificationFlag用 プロパティ
        /// </summary>
        public int AllowPasswordCertificationFlag
        {
            // AllowPasswordCertificationFlag can be filled from either of two response keys; see
            // the map below.
            get { return _allowPasswordCertificationFlag; }
            set { _allowPasswordCertificationFlag = value; }
        }
        #endregion

        #region TimerecorderId
        /// <summary>
        /// TimerecorderId
        /// </summary>
        private long _timerecorderId;

        /// <summary>
        /// TimerecorderId用 プロパティ
        /// </summary>
        public long TimerecorderId
        {
            // TimerecorderId, SectionId, CompanyId and WorkingTypeId are raw long ids that stay 0
            // until assigned.
            get { return _timerecorderId; }
            set { _timerecorderId = value; }
        }
        #endregion
        #region SectionId
        /// <summary>
        /// SectionId
        /// </summary>
        private long _sectionId;

        /// <summary>
        /// SectionId用 プロパティ
        /// </summary>
        public long SectionId
        {
            get { return _sectionId; }
            set { _sectionId = value; }
        }
        #endregion
        #region CompanyId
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
        #endregion
        #region WorkingTypeId
        /// <summary>
        /// WorkingTypeId
        /// </summary>
        private long _workingTypeId;

        /// <summary>
        /// WorkingTypeId用 プロパティ
        /// </summary>
        public long WorkingTypeId
        {
            get { return _workingTypeId; }
            set { _workingTypeId = value; }
        }
        #endregion

        #region LastEnterTime
        /// <summary>
        /// LastEnterTime
        /// </summary>
        private string _lastEnterTime;

        /// <summary>
        /// LastEnterTime用 プロパティ
        /// </summary>
        public string LastEnterTime
        {
            // The last enter, leave and rest times are stored as text exactly as assigned. Parsing
            // them into dates, and handling null or empty strings, is up to the code that reads
            // them.
            get { return _lastEnterTime; }
            set { _lastEnterTime = value; }
        }
        #endregion
        #region LastLeaveTime
        /// <summary>
        /// LastLeaveTime
        /// </summary>
        private string _lastLeaveTime;

        /// <summary>
        /// LastLeaveTime用 プロパティ
        /// </summary>
        public string LastLeaveTime
        {
            get { return _lastLeaveTime; }
            set { _lastLeaveTime = value; }
        }
        #endregion
        #region LastRestInTime
        /// <summary>
        /// LastRestInTime
        /// </summary>
        private string _lastRestInTime;

        /// <summary>
        /// LastRestInTime用 プロパティ
        /// </summary>
        public string LastRestInTime
        {
            get { return _lastRestInTime; }
            set { _lastRestInTime = value; }
        }
        #endregion
        #region LastRestOutTime
        /// <summary>
        /// LastRestOutTime
        /// </summary>
        private string _lastRestOutTime;

        /// <summary>
        /// LastRestOutTime用 プロパティ
        /// </summary>
        public string LastRestOutTime
        {
            get { return _lastRestOutTime; }
            set { _lastRestOutTime = value; }
        }
        #endregion

        #region AllowFreeBreakFlag
        /// <summary>
        /// 自由に休憩を入力できることを許可しているかどうか
        /// </summary>
        private int _allowFreeBreakFlag;

        /// <summary>
        /// 自由に休憩を入力できることを許可しているかどうか
        /// </summary>
        public bool IsAllowFreeBreak
        {
            get
            {
                // Only a flag of exactly 1 counts as allowed. A value of 0, which is also the
                // default for a new instance, gives false, and so does any other value, such as 2
                // or -1. This property has no setter, so to change the permission you set
                // AllowFreeBreakFlag.
                return AllowFreeBreakFlag == 1;
            }
        }

        /// <summary>
        /// 自由に休憩を入力できるかどうかのフラグ用プロパティ
        /// </summary>
        public int AllowFreeBreakFlag
        {
            get { return _allowFreeBreakFlag; }
            set { _allowFreeBreakFlag = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Both allow_password_certificat_flag and allow_password_certification_flag point at
            // AllowPasswordCertificationFlag, so a response using either spelling fills the same
            // property. Keys must stay unique, because the collection initializer calls Add and a
            // repeated key throws ArgumentException on every call. Values may repeat, as they do
            // here. Each call returns a new dictionary.
            return new Dictionary<string, string>{
                {"employee_id", "EmployeeId"},
                {"employee_code", "EmployeeCode"},
                {"full_name", "FullName"},
                {"full_name_kana", "FullNameKana"},
                {"login_account", "LoginAccount"},
                {"login_password", "LoginPassword"},
                {"allow_password_certificat_flag", "AllowPasswordCertificationFlag"},
                {"allow_password_certification_flag", "AllowPasswordCertificationFlag"},
                {"timerecorder_id", "TimerecorderId"},
                {"section_id", "SectionId"},
                {"company_id", "CompanyId"},
                {"working_type_id", "WorkingTypeId"},
                {"last_enter_time", "LastEnterTime"},
                {"last_leave_time", "LastLeaveTime"},
                {"last_rest_in_time", "LastRestInTime"},
                {"last_rest_out_time", "LastRestOutTime"},
                {"allow_free_break_flag", "AllowFreeBreakFlag"},
            };
        }
    }
}
