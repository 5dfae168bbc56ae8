/*
 * Carries one message entry, a property key and its text, as received in a response and written by
 * I18n into the message file.
 */
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    public class I18nDTO
    {
        private string _propertieKey;

        public I18nDTO()
        {
        }

        /// <summary>
        /// レスポンスのレコード項目名とDTOのプロパティ名のマップを返します。
        /// </summary>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Two entries, one per property; a response field not listed here has no property
            // mapped to it.
            return new Dictionary<string, string> { { "propertie_key", "PropertieKey" }, { "content", "Content" } };
        }

        private string _content;

        public string PropertieKey
        {
            get { return _propertieKey; }
            set { _propertieKey = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
