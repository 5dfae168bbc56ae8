/*
 * Holds one working-type record (id, code, name and company id) as a plain data object, and pairs
 * each snake_case response parameter name with the property that stores it.
 */
using System.Collections.Generic;
namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// 勤務体系のDTO
    /// </summary>
    public class WorkingTypeDTO
    {
        private long _workingTypeId;
        private string _workingTypeCode;
        private string _workingTypeName;
        private long _companyId;

        /// <summary>
        /// Builds a fresh dictionary on every call, so a caller can modify the result without
        /// affecting other callers. Each value must exactly match a property name below, so
        /// renaming a property means updating its entry here.
        /// </summary>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("working_type_id", "WorkingTypeId");
            map.Add("working_type_code", "WorkingTypeCode");
            map.Add("working_type_name", "WorkingTypeName");
            map.Add("company_id", "CompanyId");
            return map;
        }

        public long WorkingTypeId
        {
            get { return _workingTypeId; }
            set { _workingTypeId = value; }
        }

        public string WorkingTypeCode
        {
            get { return _workingTypeCode; }
            set { _workingTypeCode = value; }
        }

        public string WorkingTypeName
        {
            get { return _workingTypeName; }
            set { _workingTypeName = value; }
        }

        public long CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
    }
}
