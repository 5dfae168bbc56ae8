/*
 * Holds the time-recorder settings returned by a local service: recorder identity, company, time
 * zone, recorder type, section and NTP endpoints. A static map pairs each snake_case response
 * field with its property, and RecorderTypeIsCompany interprets the stored type code.
 */
using System;
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    public class LocalServiceDTO
    {
        private long _timerecorderId;
        private string _timerecorderCode;
        private string _timerecorderName;
        private long _companyId;
        private string _timeZone;
        /// <summary>
        /// Kept as a string, so the offset is stored exactly as received and is not parsed here.
        /// </summary>
        private string _timeZoneOffset;
        /// <summary>
        /// Only the value 1 is given a meaning here, by RecorderTypeIsCompany.
        /// </summary>
        private int _recorderType;
        private long _sectionId;
        private string _ntpHostName;
        private string _ntpWebApiUrl;

        /// <summary>
        /// Every field starts at its default: the ids and RecorderType at 0 and the strings at
        /// null.
        /// </summary>
        public LocalServiceDTO()
        {
        }

        /// <summary>
        /// レスポンスのレコード項目名とDTOのプロパティ名のマップを返します。
        /// </summary>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Ten entries, one for each property of this class; each value matches a property name
            // exactly, e.g. time_zone_offset maps to TimeZoneOffset.
            return new Dictionary<string, string> { { "timerecorder_id", "TimerecorderId" }, { "timerecorder_code", "TimerecorderCode" }, { "timerecorder_name", "TimerecorderName" }, { "company_id", "CompanyId" }, { "time_zone", "TimeZone" }, { "time_zone_offset", "TimeZoneOffset" }, { "recorder_type", "RecorderType" }, { "section_id", "SectionId" }, { "ntp_host_name", "NtpHostName" }, { "ntp_web_api_url", "NtpWebApiUrl" } };
        }

        public long TimerecorderId
        {
            get { return _timerecorderId; }
            set { _timerecorderId = value; }
        }

        public string TimerecorderCode
        {
            get { return _timerecorderCode; }
            set { _timerecorderCode = value; }
        }

        public string TimerecorderName
        {
            get { return _timerecorderName; }
            set { _timerecorderName = value; }
        }

        public long CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        public string TimeZone
        {
            get { return _timeZone; }
            set { _timeZone = value; }
        }

        public string TimeZoneOffset
        {
            get { return _timeZoneOffset; }
            set { _timeZoneOffset = value; }
        }

        public int RecorderType
        {
            get { return _recorderType; }
            set { _recorderType = value; }
        }

        public long SectionId
        {
            get { return _sectionId; }
            set { _sectionId = value; }
        }

        public string NtpHostName
        {
            get { return _ntpHostName; }
            set { _ntpHostName = value; }
        }

        public string NtpWebApiUrl
        {
            get { return _ntpWebApiUrl; }
            set { _ntpWebApiUrl = value; }
        }

        /// <summary>
        /// レコーダー種別が企業の場合、<c>true</c>を返します。
        /// </summary>
        public bool RecorderTypeIsCompany()
        {
            // Only code 1 counts as company; 0, which a fresh instance holds, and any other value
            // return false.
            if (this.RecorderType == 1)
            {
                return true;
            }

            // 上記以外の場合
            return false;
        }
    }
}
