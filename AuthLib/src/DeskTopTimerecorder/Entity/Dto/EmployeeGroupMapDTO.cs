/*
 * Holds one link between an employee group and an employee as a pair of long ids. An employee in
 * several groups therefore needs one instance per group.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 従業員グループ対応データ転送オブジェクト
    /// </summary>
    public class EmployeeGroupMapDTO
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

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. The two keys match those that
            // EmployeeGroupDTO and EmployeeDTO use for the same ids.
            return new Dictionary<string, string>{
                {"employee_group_id", "EmployeeGroupId"},
                {"employee_id", "EmployeeId"},
            };
        }
    }
}
