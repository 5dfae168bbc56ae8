/*
 * Holds one time recorder's settings: identity, a security level and a timeout, toggle and show
 * flags for the punch buttons, time zone and NTP settings, button captions, a locale id and plugin
 * options. Every property is a plain get/set over a backing field with no checks.
 * GetResponseParamNameToPropertyNameMap maps each snake_case response parameter name to the
 * property it fills. Three helpers read the stored values. RecorderTypeIsCompany tests
 * RecorderType. AttendButtonAutoTogglePossible and LeaveButtonAutoTogglePossible each combine the
 * shared show flag, their own toggle flag and their own toggle time string. On an instance whose
 * properties were never set, all three helpers return false.
 */
using System;
using System.Collections.Generic;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// タイムレコーダデータ転送オブジェクト
    /// </summary>
    public class TimerecorderDTO
    {
        #region　パラメータ名をプロパティ名に変換したDictionaryを返す
        /// <summary>
        /// パラメータ名をプロパティ名に変換したDictionaryを返す
        /// </summary>
        /// <returns>Dictionary</returns>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Returns a new dictionary on each call. Several values don't follow from their keys:
            // timerecorder_toggled_goout_flag fills ToggledRestInFlag,
            // timerecorder_toggled_comeback_flag fills ToggledRestOutFlag, attendant_button_name
            // fills AttendanceCaption, leave_button_name fills LeaveWorkCaption, and
            // use_timerecorder_select_record_working_flag fills UseSelectRecordWorkingDateFlag.
            // Values are matched to property names as strings, so the compiler cannot catch a
            // rename. Keys must stay unique, because the collection initializer calls Add, which
            // throws ArgumentException on a duplicate.
            return new Dictionary<string, string> {
                {"timerecorder_id", "TimerecorderId"},
                {"timerecorder_code", "TimerecorderCode"},
                {"timerecorder_name", "TimerecorderName"},
                {"company_id", "CompanyId"},
                {"timerecorder_security_level", "SecurityLevel"},
                {"timerecorder_alert_on_stamp_flag", "AlertOnStampFlag"},
                {"timerecorder_time_out_time", "TimeOutTime"},
                {"timerecorder_toggled_attendant_flag", "ToggledAttendandFlag"},
                {"timerecorder_toggled_leave_flag", "ToggledLeaveFlag"},
                {"timerecorder_toggled_goout_flag", "ToggledRestInFlag"},
                {"timerecorder_toggled_comeback_flag", "ToggledRestOutFlag"},
                {"timerecorder_show_attendant_leave_button_flag", "ShowAttendantLeaveButtonFlag"},
                {"timerecorder_show_rest_button_flag", "ShowRestButtonFlag"},
                {"timerecorder_show_timecard_button_flag", "ShowTimecardButtonFlag"},
                {"timerecorder_show_regist_button_flag", "ShowRegistButtonFlag"},
                {"timerecorder_show_extra_attendant_button_flag", "ShowExtraAttendantButtonFlag"},
                {"timerecorder_show_attendant_status_button_flag", "ShowAttendantStatusButtonFlag"},
                {"timerecorder_show_goout_comeback_button_flag", "ShowGoOutComeBackButtonFlag"},
                {"time_zone", "TimeZone"},
                {"time_zone_offset", "TimeZoneOffset"},
                {"recorder_type", "RecorderType"},
                {"section_id", "SectionId"},
                {"ntp_host_name", "NtpHostName"},
                {"attend_button_auto_toggle_time", "AttendButtonAutoToggleTime"},
                {"leave_button_auto_toggle_time", "LeaveButtonAutoToggleTime"},
                {"same_code_reauthentication_interval_seconds", "SameCodeReAuthenticationIntervalSeconds"},
                {"timerecorder_registable_other_section_employee", "RegistableOtherSectionEmployee"},
                {"timerecorder_filter_select_show_flag", "TimerecorderFilterSelectShowFlag"},
                {"attendant_button_name", "AttendanceCaption"},
                {"leave_button_name", "LeaveWorkCaption"},
                {"rest_in_button_name", "RestInCaption"},
                {"rest_out_button_name", "RestOutCaption"},
                {"go_out_button_name", "GoOutCaption"},
                {"come_back_button_name", "ComeBackCaption"},
                {"time_zone_id_for_server", "TimeZoneIdForServer"},
                {"timerecorder_time_zone_name", "TimerecorderTimeZoneName"},
                {"use_timerecorder_select_record_working_flag", "UseSelectRecordWorkingDateFlag"},
                {"ntp_web_api_url", "NtpWebApiUrl"},
                {"locale_code_id", "LocaleCodeId"},
                {"timerecorder_password_authentication_employee_specified_mode", "TimerecorderPasswordAuthenticationEmployeeSpecifiedMode"},
                {"timerecorder_plugin_options", "PluginOptions"},
            };
        }
        #endregion


        #region プロパティ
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
            // Filled from timerecorder_id, the same key that EmployeeDTO maps to its own
            // TimerecorderId. It stays 0 until assigned.
            get { return _timerecorderId; }
            set { _timerecorderId = value; }
        }
        #endregion

        #region TimerecorderCode
        /// <summary>
        /// TimerecorderCode
        /// </summary>
        private string _timerecorderCode;
        /// <summary>
        /// TimerecorderCode用 プロパティ
        /// </summary>
        public string TimerecorderCode
        {
            // TimerecorderCode and TimerecorderName are strings stored as given, null included.
            get { return _timerecorderCode; }
            set { _timerecorderCode = value; }
        }
        #endregion

        #region TimerecorderName
        /// <summary>
        /// TimerecorderName
        /// </summary>
        private string _timerecorderName;
        /// <summary>
        /// TimerecorderName用 プロパティ
        /// </summary>
        public string TimerecorderName
        {
            get { return _timerecorderName; }
            set { _timerecorderName = value; }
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
            // CompanyId is filled from company_id, like the CompanyId in the other DTOs. Nothing
            // here ties it to a CompanyDTO.
            get { return _companyId; }
            set { _companyId = value; }
        }
        #endregion

        #region SecurityLevel
        /// <summary>
        /// SecurityLevel
        /// </summary>
        private int _securityLevel;
        /// <summary>
        /// SecurityLevel用 プロパティ
        /// </summary>
        public int SecurityLevel
        {
            // SecurityLevel is a bare int. This class gives its values no meaning and checks no
            // range.
            get { return _securityLevel; }
            set { _securityLevel = value; }
        }
        #endregion

        #region AlertOnStampFlag
        /// <summary>
        /// AlertOnStampFlag
        /// </summary>
        private int _alertOnStampFlag;
        /// <summary>
        /// AlertOnStampFlag用 プロパティ
        /// </summary>
        public int AlertOnStampFlag
        {
            // AlertOnStampFlag is stored as any int, and none of the helper methods below read it.
            get { return _alertOnStampFlag; }
            set { _alertOnStampFlag = value; }
        }
        #endregion

        #region TimeOutTime
        /// <summary>
        /// TimeOutTime
        /// </summary>
        private int _timeOutTime;
        /// <summary>
        /// TimeOutTime用 プロパティ
        /// </summary>
        public int TimeOutTime
        {
            // TimeOutTime is stored as given, zero and negative values included.
            get { return _timeOutTime; }
            set { _timeOutTime = value; }
        }
        #endregion

        #region ToggledAttendandFlag
        /// <summary>
        /// ToggledAttendandFlag
        /// </summary>
        private int _toggledAttendandFlag;
        /// <summary>
        /// ToggledAttendandFlag用 プロパティ
        /// </summary>
        public int ToggledAttendandFlag
        {
            // AttendButtonAutoTogglePossible needs ToggledAttendandFlag to be exactly 1.
            get { return _toggledAttendandFlag; }
            set { _toggledAttendandFlag = value; }
        }
        #endregion

        #region ToggledLeaveFlag
        /// <summary>
        /// ToggledLeaveFlag
        /// </summary>
        private int _toggledLeaveFlag;
        /// <summary>
        /// ToggledLeaveFlag用 プロパティ
        /// </summary>
        public int ToggledLeaveFlag
        {
            // ToggledLeaveFlag plays the same part for LeaveButtonAutoTogglePossible and must be
            // exactly 1 there.
            get { return _toggledLeaveFlag; }
            set { _toggledLeaveFlag = value; }
        }
        #endregion

        #region ToggledRestInFlag
        /// <summary>
        /// ToggledRestInFlag
        /// </summary>
        private int _toggledRestInFlag;
        /// <summary>
        /// ToggledRestInFlag用 プロパティ
        /// </summary>
        public int ToggledRestInFlag
        {
            // ToggledRestInFlag is filled from timerecorder_toggled_goout_flag, and no helper in
            // this class reads it.
            get { return _toggledRestInFlag; }
            set { _toggledRestInFlag = value; }
        }
        #endregion

        #region ToggledRestOutFlag
        /// <summary>
        /// ToggledRestOutFlag
        /// </summary>
        private int _toggledRestOutFlag;
        /// <summary>
        /// ToggledRestOutFlag用 プロパティ
        /// </summary>
        public int ToggledRestOutFlag
        {
            // ToggledRestOutFlag is filled from timerecorder_toggled_comeback_flag. Like
            // ToggledRestInFlag, it is only stored.
            get { return _toggledRestOutFlag; }
            set { _toggledRestOutFlag = value; }
        }
        #endregion

        #region ShowAttendantLeaveButtonFlag
        /// <summary>
        /// ShowAttendantLeaveButtonFlag
        /// </summary>
        private int _showAttendantLeaveButtonFlag;
        /// <summary>
        /// ShowAttendantLeaveButtonFlag用 プロパティ
        /// </summary>
        public int ShowAttendantLeaveButtonFlag
        {
            // Both auto-toggle helpers share ShowAttendantLeaveButtonFlag. When it is anything but
            // 1, neither the attend button nor the leave button can auto-toggle, whatever the
            // toggle flags and times say.
            get { return _showAttendantLeaveButtonFlag; }
            set { _showAttendantLeaveButtonFlag = value; }
        }
        #endregion

        #region ShowRestButtonFlag
        /// <summary>
        /// ShowRestButtonFlag
        /// </summary>
        private int _showRestButtonFlag;
        /// <summary>
        /// ShowRestButtonFlag用 プロパティ
        /// </summary>
        public int ShowRestButtonFlag
        {
            // This show flag and the other show flags below it are stored without interpretation;
            // no method in this class reads them.
            get { return _showRestButtonFlag; }
            set { _showRestButtonFlag = value; }
        }
        #endregion

        #region ShowTimecardButtonFlag
        /// <summary>
        /// ShowTimecardButtonFlag
        /// </summary>
        private int _showTimecardButtonFlag;
        /// <summary>
        /// ShowTimecardButtonFlag用 プロパティ
        /// </summary>
        public int ShowTimecardButtonFlag
        {
            get { return _showTimecardButtonFlag; }
            set { _showTimecardButtonFlag = value; }
        }
        #endregion

        #region ShowRegistButtonFlag
        /// <summary>
        /// ShowRegistButtonFlag
        /// </summary>
        private int _showRegistButtonFlag;
        /// <summary>
        /// ShowRegistButtonFlag用 プロパティ
        /// </summary>
        public int ShowRegistButtonFlag
        {
            get { return _showRegistButtonFlag; }
            set { _showRegistButtonFlag = value; }
        }
        #endregion

        #region ShowExtraAttendantButtonFlag
        /// <summary>
        /// ShowExtraAttendantButtonFlag
        /// </summary>
        private int _showExtraAttendantButtonFlag;
        /// <summary>
        /// ShowExtraAttendantButtonFlag用 プロパティ
        /// </summary>
        public int ShowExtraAttendantButtonFlag
        {
            get { return _showExtraAttendantButtonFlag; }
            set { _showExtraAttendantButtonFlag = value; }
        }
        #endregion

        #region ShowAttendantStatusButtonFlag
        /// <summary>
        /// ShowAttendantStatusButtonFlag
        /// </summary>
        private int _showAttendantStatusButtonFlag;
        /// <summary>
        /// ShowAttendantStatusButtonFlag用 プロパティ
        /// </summary>
        public int ShowAttendantStatusButtonFlag
        {
            get { return _showAttendantStatusButtonFlag; }
            set { _showAttendantStatusButtonFlag = value; }
        }
        #endregion

        #region ShowGoOutComeBackButtonFlag
        /// <summary>
        /// ShowGoOutComeBackButtonFlag
        /// </summary>
        private int _showGoOutComeBackButtonFlag;
        /// <summary>
        /// ShowGoOutComeBackButtonFlag用 プロパティ
        /// </summary>
        public int ShowGoOutComeBackButtonFlag
        {
            get { return _showGoOutComeBackButtonFlag; }
            set { _showGoOutComeBackButtonFlag = value; }
        }
        #endregion

        #region TimeZone
        /// <summary>
        /// TimeZone
        /// </summary>
        private string _timeZone;
        /// <summary>
        /// TimeZone用 プロパティ
        /// </summary>
        public string TimeZone
        {
            // TimeZone and TimeZoneOffset are both strings kept as assigned. Nothing here parses
            // the offset or checks it against the zone.
            get { return _timeZone; }
            set { _timeZone = value; }
        }
        #endregion

        #region TimeZoneOffset
        /// <summary>
        /// TimeZoneOffset
        /// </summary>
        private string _timeZoneOffset;
        /// <summary>
        /// TimeZoneOffset用 プロパティ
        /// </summary>
        public string TimeZoneOffset
        {
            get { return _timeZoneOffset; }
            set { _timeZoneOffset = value; }
        }
        #endregion

        #region RecorderType
        /// <summary>
        /// RecorderType
        /// </summary>
        private int _recorderType;
        /// <summary>
        /// RecorderType用 プロパティ
        /// </summary>
        public int RecorderType
        {
            // RecorderTypeIsCompany reads RecorderType and compares it with 1.
            get { return _recorderType; }
            set { _recorderType = value; }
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
            // Filled from section_id, the same key that EmployeeDTO maps to its own SectionId.
            get { return _sectionId; }
            set { _sectionId = value; }
        }
        #endregion

        #region NtpHostName
        /// <summary>
        /// NtpHostName
        /// </summary>
        private string _ntpHostName;
        /// <summary>
        /// NtpHostName用 プロパティ
        /// </summary>
        public string NtpHostName
        {
            // NtpHostName and NtpWebApiUrl are separate strings from separate keys. This class
            // neither chooses between them nor checks either one.
            get { return _ntpHostName; }
            set { _ntpHostName = value; }
        }
        #endregion

        #region AttendButtonAutoToggleTime
        /// <summary>
        /// AttendButtonAutoToggleTime
        /// </summary>
        private string _attendButtonAutoToggleTime;
        /// <summary>
        /// AttendButtonAutoToggleTime用 プロパティ
        /// </summary>
        public string AttendButtonAutoToggleTime
        {
            // AttendButtonAutoTogglePossible tests AttendButtonAutoToggleTime only for null or
            // empty. Its format is never parsed here, so a whitespace-only or malformed value
            // still counts as set.
            get { return _attendButtonAutoToggleTime; }
            set { _attendButtonAutoToggleTime = value; }
        }
        #endregion

        #region LeaveButtonAutoToggleTime
        /// <summary>
        /// LeaveButtonAutoToggleTime
        /// </summary>
        private string _leaveButtonAutoToggleTime;
        /// <summary>
        /// LeaveButtonAutoToggleTime用 プロパティ
        /// </summary>
        public string LeaveButtonAutoToggleTime
        {
            // LeaveButtonAutoTogglePossible checks LeaveButtonAutoToggleTime the same way, for
            // null or empty only.
            get { return _leaveButtonAutoToggleTime; }
            set { _leaveButtonAutoToggleTime = value; }
        }
        #endregion

        #region SameCodeReAuthenticationIntervalSeconds
        /// <summary>
        /// SameCodeReAuthenticationIntervalSeconds
        /// </summary>
        private int _sameCodeReAuthenticationIntervalSeconds;
        /// <summary>
        /// SameCodeReAuthenticationIntervalSeconds用 プロパティ
        /// </summary>
        public int SameCodeReAuthenticationIntervalSeconds
        {
            // SameCodeReAuthenticationIntervalSeconds is stored as an int, zero and negative
            // values included.
            get { return _sameCodeReAuthenticationIntervalSeconds; }
            set { _sameCodeReAuthenticationIntervalSeconds = value; }
        }
        #endregion

        #region RegistableOtherSectionEmployee
        /// <summary>
        /// RegistableOtherSectionEmployee
        /// </summary>
        private int _registableOtherSectionEmployee;
        /// <summary>
        /// RegistableOtherSectionEmployee用 プロパティ
        /// </summary>
        public int RegistableOtherSectionEmployee
        {
            // RegistableOtherSectionEmployee has no Flag suffix, but it is an int like the flags.
            // It is filled from timerecorder_registable_other_section_employee.
            get { return _registableOtherSectionEmployee; }
            set { _registableOtherSectionEmployee = value; }
        }
        #endregion

        #region TimerecorderFilterSelectShowFlag
        /// <summary>
        /// TimerecorderFilterSelectShowFlag
        /// </summary>
        private int _timerecorderFilterSelectShowFlag;
        /// <summary>
        /// TimerecorderFilterSelectShowFlag用 プロパティ
        /// </summary>
        public int TimerecorderFilterSelectShowFlag
        {
            // This flag keeps the timerecorder prefix in both its key and its property name. Most
            // show flags drop that prefix in the property name.
            get { return _timerecorderFilterSelectShowFlag; }
            set { _timerecorderFilterSelectShowFlag = value; }
        }
        #endregion

        #region AttendanceCaption
        /// <summary>
        /// AttendanceCaption
        /// </summary>
        private string _attendanceCaption;
        /// <summary>
        /// AttendanceCaption用 プロパティ
        /// </summary>
        public string AttendanceCaption
        {
            // Captions start null, so code that displays one must handle null when no value was
            // assigned.
            get { return _attendanceCaption; }
            set { _attendanceCaption = value; }
        }
        #endregion

        #region LeaveWorkCaption
        /// <summary>
        /// LeaveWorkCaption
        /// </summary>
        private string _leaveWorkCaption;
        /// <summary>
        /// LeaveWorkCaption用 プロパティ
        /// </summary>
        public string LeaveWorkCaption
        {
            get { return _leaveWorkCaption; }
            set { _leaveWorkCaption = value; }
        }
        #endregion

        #region RestInCaption
        /// <summary>
        /// RestInCaption
        /// </summary>
        private string _restInCaption;
        /// <summary>
        /// RestInCaption用 プロパティ
        /// </summary>
        public string RestInCaption
        {
            get { return _restInCaption; }
            set { _restInCaption = value; }
        }
        #endregion

        #region RestOutCaption
        /// <summary>
        /// RestOutCaption
        /// </summary>
        private string _restOutCaption;
        /// <summary>
        /// RestOutCaption用 プロパティ
        /// </summary>
        public string RestOutCaption
        {
            get { return _restOutCaption; }
            set { _restOutCaption = value; }
        }
        #endregion

        #region GoOutCaption
        /// <summary>
        /// GoOutCaption
        /// </summary>
        private string _goOutCaption;
        /// <summary>
        /// GoOutCaption用 プロパティ
        /// </summary>
        public string GoOutCaption
        {
            get { return _goOutCaption; }
            set { _goOutCaption = value; }
        }
        #endregion

        #region ComeBackCaption
        /// <summary>
        /// ComeBackCaption
        /// </summary>
        private string _comeBackCaption;
        /// <summary>
        /// ComeBackCaption用 プロパティ
        /// </summary>
        public string ComeBackCaption
        {
            get { return _comeBackCaption; }
            set { _comeBackCaption = value; }
        }
        #endregion

        #region TimeZoneIdForServer
        /// <summary>
        /// TimeZoneIdForServer
        /// </summary>
        private int _timeZoneIdForServer;
        /// <summary>
        /// TimeZoneIdForServer用 プロパティ
        /// </summary>
        public int TimeZoneIdForServer
        {
            // TimeZoneIdForServer is an int id, separate from the string TimeZone and from
            // TimerecorderTimeZoneName. The three are filled from three different keys and are
            // never compared here.
            get { return _timeZoneIdForServer; }
            set { _timeZoneIdForServer = value; }
        }
        #endregion

        #region TimerecorderTimeZoneName
        /// <summary>
        /// TimerecorderTimeZoneName
        /// </summary>
        private string _timerecorderTimeZoneName;
        /// <summary>
        /// TimerecorderTimeZoneName用 プロパティ
        /// </summary>
        public string TimerecorderTimeZoneName
        {
            // TimerecorderTimeZoneName comes from timerecorder_time_zone_name, while TimeZone
            // comes from time_zone. The two strings are kept apart and may differ.
            get { return _timerecorderTimeZoneName; }
            set { _timerecorderTimeZoneName = value; }
        }
        #endregion

        #region UseSelectRecordWorkingDateFlag
        /// <summary>
        /// UseSelectRecordWorkingDateFlag
        /// </summary>
        private int _useSelectRecordWorkingDateFlag;
        /// <summary>
        /// UseSelectRecordWorkingDateFlag用 プロパティ
        /// </summary>
        public int UseSelectRecordWorkingDateFlag
        {
            get { return _useSelectRecordWorkingDateFlag; }
            set { _useSelectRecordWorkingDateFlag = value; }
        }
        #endregion

        #region NtpWebApiUrl
        /// <summary>
        /// NtpWebApiUrl
        /// </summary>
        private string _ntpWebApiUrl;
        /// <summary>
        /// NtpWebApiUrl用 プロパティ
        /// </summary>
        public string NtpWebApiUrl
        {
            // NtpWebApiUrl is stored as text, and an empty or null value is kept as is.
            get { return _ntpWebApiUrl; }
            set { _ntpWebApiUrl = value; }
        }
        #endregion

        #region LocaleCodeId
        /// <summary>
        /// LocaleCodeId
        /// </summary>
        private int _localeCodeId;
        /// <summary>
        /// LocaleCodeId用 プロパティ
        /// </summary>
        public int LocaleCodeId
        {
            // LocaleCodeId is an int id, and the class maps no locale from it.
            get { return _localeCodeId; }
            set { _localeCodeId = value; }
        }
        #endregion

        #region タイムレコーダーPWを利用した認証において、認証対象の従業員を指定していいかどうかのモード
        /// <summary>
        /// タイムレコーダーPWを利用した認証において、認証対象の従業員を指定していいかどうかのモード
        /// </summary>
        private int _timerecorderPasswordAuthenticationEmployeeSpecifiedMode;
        /// <summary>
        /// TimerecorderPasswordAuthenticationEmployeeSpecifiedMode用プロパティ
        /// </summary>
        public int TimerecorderPasswordAuthenticationEmployeeSpecifiedMode
        {
            // The mode is a raw int, and this class defines no named values for it.
            get { return _timerecorderPasswordAuthenticationEmployeeSpecifiedMode; }
            set { _timerecorderPasswordAuthenticationEmployeeSpecifiedMode = value; }
        }
        #endregion

        #region PluginOptions
        /// <summary>
        /// PluginOptions
        /// </summary>
        private string _pluginOptions;
        /// <summary>
        /// PluginOptions用 プロパティ
        /// </summary>
        public string PluginOptions
        {
            // PluginOptions holds the raw options text, which this class does not parse.
            get { return _pluginOptions; }
            set { _pluginOptions = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// 出力種別が打刻であるかどうか
        /// </summary>
        /// <returns>出力種別が打刻であるか</returns>
        public bool RecorderTypeIsCompany()
        {
            // Returns true only when RecorderType is exactly 1. The default 0 and every other
            // value return false.
            if (this.RecorderType == 1)
            {
                return true;
            }

            return false;
        }

        #region AttendButtonAutoTogglePossible
        /// <summary>
        /// 出勤ボタンが自動切替可能であるかどうかを返す
        /// </summary>
        /// <returns>trueである場合に、当該ボタンが自動切り替えが可能</returns>
        public bool AttendButtonAutoTogglePossible()
        {
            // All three conditions must hold: the show flag is 1, the attend toggle flag is 1, and
            // the toggle time is neither null nor empty. For example, flags 1 and 1 with a null
            // time give false, and flags 1 and 2 give false even with a time set. Whitespace
            // passes IsNullOrEmpty, so " " with both flags at 1 gives true. The && operators stop
            // at the first false test.
            if (ShowAttendantLeaveButtonFlag == 1 && ToggledAttendandFlag == 1 && !string.IsNullOrEmpty(AttendButtonAutoToggleTime))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region LeaveButtonAutoTogglePossible
        /// <summary>
        /// 退勤ボタンが自動切替可能であるかどうかを返す
        /// </summary>
        /// <returns>trueである場合に、当該ボタンが自動切り替えが可能</returns>
        public bool LeaveButtonAutoTogglePossible()
        {
            // Works like AttendButtonAutoTogglePossible but uses ToggledLeaveFlag and
            // LeaveButtonAutoToggleTime. It tests the same ShowAttendantLeaveButtonFlag, so
            // turning that one flag off disables both auto toggles at once. Changing the show-flag
            // test in one method but not the other would let the two buttons disagree.
            if (ShowAttendantLeaveButtonFlag == 1 && ToggledLeaveFlag == 1 && !string.IsNullOrEmpty(LeaveButtonAutoToggleTime))
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
