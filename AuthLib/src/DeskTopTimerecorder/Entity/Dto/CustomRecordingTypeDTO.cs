/*
 * Holds one custom recording type together with the span map attached to it: the type's id, code
 * and name, its company, and the span map's id, name and type. Properties are plain wrappers over
 * backing fields and store whatever value they are given. GetResponseParamNameToPropertyNameMap
 * maps each snake_case response parameter name to the property it fills.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// カスタム打刻区分データ転送オブジェクト
    /// </summary>
    public class CustomRecordingTypeDTO
    {
        #region プロパティ
        #region CustomRecordingTypeId
        /// <summary>
        /// CustomRecordingTypeId
        /// </summary>
        private long _customRecordingTypeId;

        /// <summary>
        /// CustomRecordingTypeId用 プロパティ
        /// </summary>
        public long CustomRecordingTypeId
        {
            get { return _customRecordingTypeId; }
            set { _customRecordingTypeId = value; }
        }
        #endregion
        #region CustomRecordingTypeCode
        /// <summary>
        /// CustomRecordingTypeCode
        /// </summary>
        private string _customRecordingTypeCode;

        /// <summary>
        /// CustomRecordingTypeCode用 プロパティ
        /// </summary>
        public string CustomRecordingTypeCode
        {
            get { return _customRecordingTypeCode; }
            set { _customRecordingTypeCode = value; }
        }
        #endregion
        #region CustomRecordingTypeName
        /// <summary>
        /// CustomRecordingTypeName
        /// </summary>
        private string _customRecordingTypeName;

        /// <summary>
        /// CustomRecordingTypeName用 プロパティ
        /// </summary>
        public string CustomRecordingTypeName
        {
            get { return _customRecordingTypeName; }
            set { _customRecordingTypeName = value; }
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
            // Filled from company_id, the same key name that CompanyDTO's map uses for its own
            // CompanyId.
            get { return _companyId; }
            set { _companyId = value; }
        }
        #endregion
        #region SpanMapId
        /// <summary>
        /// SpanMapId
        /// </summary>
        private long _spanMapId;

        /// <summary>
        /// SpanMapId用 プロパティ
        /// </summary>
        public long SpanMapId
        {
            // The span map's id, name and type have their own top-level span_map_ keys in the same
            // map as the type's fields, rather than sitting in a nested object.
            get { return _spanMapId; }
            set { _spanMapId = value; }
        }
        #endregion
        #region SpanMapName
        /// <summary>
        /// SpanMapName
        /// </summary>
        private string _spanMapName;

        /// <summary>
        /// SpanMapName用 プロパティ
        /// </summary>
        public string SpanMapName
        {
            get { return _spanMapName; }
            set { _spanMapName = value; }
        }
        #endregion
        #region SpanMapType
        /// <summary>
        /// SpanMapType
        /// </summary>
        private int _spanMapType;

        /// <summary>
        /// SpanMapType用 プロパティ
        /// </summary>
        public int SpanMapType
        {
            // SpanMapType is a raw int, and this class gives no meaning to its values.
            get { return _spanMapType; }
            set { _spanMapType = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// システムがわからの応答データのパラメータ名(スネークケース)を予約語(Pascalケース)にできるMapを返す
        /// </summary>
        /// <returns>Map</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. Each key is snake_case and each value is
            // spelled exactly like a property above. Because the values are strings, renaming a
            // property without changing its entry here still compiles, but the entry no longer
            // matches any property.
            return new Dictionary<string, string>{
                {"custom_recording_type_id", "CustomRecordingTypeId"},
                {"custom_recording_type_code", "CustomRecordingTypeCode"},
                {"custom_recording_type_name", "CustomRecordingTypeName"},
                {"company_id", "CompanyId"},
                {"span_map_id", "SpanMapId"},
                {"span_map_name", "SpanMapName"},
                {"span_map_type", "SpanMapType"},
            };
        }
    }
}
