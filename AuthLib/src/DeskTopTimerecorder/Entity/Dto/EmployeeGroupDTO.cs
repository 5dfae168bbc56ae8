/*
 * Holds one employee group: its numeric id, code, display name and owning company, each a plain
 * get/set over a backing field. GetResponseParamNameToPropertyNameMap maps each snake_case
 * response parameter name to the property it fills.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 従業員グループデータ転送オブジェクト
    /// </summary>
    public class EmployeeGroupDTO
    {
        /// <summary>
        /// EmployeeGroupId
        /// </summary>
        private long _employeeGroupId;

        /// <summary>
        /// EmployeeGroupId用 プロパティ
        /// </summary>
        public long EmployeeGroupId
        {
            get { return _employeeGroupId; }
            set { _employeeGroupId = value; }
        }

        /// <summary>
        /// EmployeeGroupCode
        /// </summary>
        private string _employeeGroupCode;

        /// <summary>
        /// EmployeeGroupCode用 プロパティ
        /// </summary>
        public string EmployeeGroupCode
        {
            get { return _employeeGroupCode; }
            set { _employeeGroupCode = value; }
        }

        /// <summary>
        /// EmployeeGroupName
        /// </summary>
        private string _employeeGroupName;

        /// <summary>
        /// EmployeeGroupName用 プロパティ
        /// </summary>
        public string EmployeeGroupName
        {
            get { return _employeeGroupName; }
            set { _employeeGroupName = value; }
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
            // CompanyId stays 0 until assigned. The class does not check it against any company.
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. The employee_group_id key is the same one
            // EmployeeGroupMapDTO maps, so a group and its membership rows use the same parameter
            // name for the group id.
            return new Dictionary<string, string>{
                {"employee_group_id", "EmployeeGroupId"},
                {"employee_group_code", "EmployeeGroupCode"},
                {"employee_group_name", "EmployeeGroupName"},
                {"company_id", "CompanyId"},
            };
        }
    }
}
