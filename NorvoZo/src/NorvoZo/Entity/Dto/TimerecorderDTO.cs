/*
 * Holds one time recorder's settings as private fields behind plain get/set properties; no
 * accessor validates or converts a value. A static map pairs the snake_case parameter names of a
 * response with the property names, so code that reads a response can look up which property to
 * fill for each key. Most on/off settings are stored as ints, and the helper checks treat only the
 * value 1 as on. Three helper methods read the loaded values: one compares RecorderType with the
 * company recorder type, and two decide whether the attend or leave button may toggle
 * automatically.
 */
using System;
using System.Collections.Generic;

namespace NorvoZo.Entity.Dto
{
    public class TimerecorderDTO
    {
        /// <summary>
        /// Identifiers are Int64, so the properties and the map must keep these as long values for
        /// any code that fills them by property name.
        /// </summary>
        private Int64 _timerecorderId;
        private string _timerecorderCode;
        private string _timerecorderName;
        private Int64 _companyId;

        /// <summary>
        /// Settings from here are mostly int flags; the auto-toggle checks below compare them with
        /// exactly 1, so a value such as 2 counts as off there.
        /// </summary>
        private int _securityLevel;
        private int _alertOnStampFlag;
        private int _timeOutTime;
        /// <summary>
        /// One of the three conditions that AttendButtonAutoTogglePossible requires, together with
        /// the attendant/leave button flag and a non-empty attend toggle time.
        /// </summary>
        private int _toggledAttendandFlag;
        private int _toggledLeaveFlag;
        /// <summary>
        /// The map fills this from the timerecorder_toggled_goout_flag key, and the next field from
        /// timerecorder_toggled_comeback_flag, not from keys named after rest.
        /// </summary>
        private int _toggledRestInFlag;
        private int _toggledRestOutFlag;
        private int _showAttendantLeaveButtonFlag;
        private int _showRestButtonFlag;
        private int _showTimecardButtonFlag;
        private int _showRegistButtonFlag;
        private int _showExtraAttendantButtonFlag;
        private int _showAttendantStatusButtonFlag;
        private int _showGoOutComeBackButtonFlag;
        /// <summary>
        /// The zone string and its offset are kept as raw strings here; TimeZoneIdForServer and
        /// TimerecorderTimeZoneName further down are separate fields filled from their own keys.
        /// </summary>
        private string _timeZone;
        private string _timeZoneOffset;
        private int _recorderType;
        private Int64 _sectionId;
        private string _ntpHostName;
        /// <summary>
        /// Auto-toggle times are kept as strings and never parsed in this class; the toggle checks
        /// only test whether they are null or empty.
        /// </summary>
        private string _attendButtonAutoToggleTime;
        private string _leaveButtonAutoToggleTime;
        /// <summary>
        /// An interval in seconds, stored as given with no range check.
        /// </summary>
        private int _sameCodeReAuthenticationIntervalSeconds;
        private int _registableOtherSectionEmployee;
        private int _timerecorderFilterSelectShowFlag;
        /// <summary>
        /// Button captions come from the *_button_name keys in the map, so a response key and its
        /// property name differ here.
        /// </summary>
        private string _attendanceCaption;
        private string _leaveWorkCaption;
        private string _restInCaption;
        private string _restOutCaption;
        private string _goOutCaption;
        private string _comeBackCaption;
        private int _timeZoneIdForServer;
        private string _timerecorderTimeZoneName;
        private int _useSelectRecordWorkingDateFlag;
        /// <summary>
        /// A URL kept next to NtpHostName; each is filled from its own key and neither is checked
        /// here.
        /// </summary>
        private string _ntpWebApiUrl;
        private int _localeCodeId;
        private int _timerecorderPasswordAuthenticationEmployeeSpecifiedMode;
        /// <summary>
        /// Plugin options are held as one unparsed string.
        /// </summary>
        private string _pluginOptions;

        /// <summary>
        /// Leaves every field at its default: 0 for numbers and null for strings. An unfilled flag
        /// therefore reads as off in the toggle checks, and a missing toggle time fails the
        /// IsNullOrEmpty test.
        /// </summary>
        public TimerecorderDTO()
        {

        }

        /// <summary>
        /// Builds a new dictionary on each call, so a caller may change the result without
        /// affecting other callers. Keys are response parameter names and values are property
        /// names; for example "attendant_button_name" maps to "AttendanceCaption". The default
        /// string comparer is case-sensitive, and the indexer throws KeyNotFoundException for a key
        /// not listed, so callers reading unknown keys should use TryGetValue.
        /// </summary>
        public static Dictionary<string, string> GetResponseParamNameToPropertyNameMap()
        {
            // Keys must stay unique, because a duplicate in this collection initializer throws
            // ArgumentException on every call. Each value must match a property name below exactly
            // if a caller resolves it by name.
            return new Dictionary<string, string>() {
                { "timerecorder_id", "TimerecorderId" },
                { "timerecorder_code", "TimerecorderCode" },
                { "timerecorder_name", "TimerecorderName" },
                { "company_id", "CompanyId" },

                { "timerecorder_security_level", "SecurityLevel" },
                { "timerecorder_alert_on_stamp_flag", "AlertOnStampFlag" },
                { "timerecorder_time_out_time", "TimeOutTime" },
                { "timerecorder_toggled_attendant_flag", "ToggledAttendandFlag" },
                { "timerecorder_toggled_leave_flag", "ToggledLeaveFlag" },
                { "timerecorder_toggled_goout_flag", "ToggledRestInFlag" },
                { "timerecorder_toggled_comeback_flag", "ToggledRestOutFlag" },
                { "timerecorder_show_attendant_leave_button_flag", "ShowAttendantLeaveButtonFlag" },
                { "timerecorder_show_rest_button_flag", "ShowRestButtonFlag" },
                { "timerecorder_show_timecard_button_flag", "ShowTimecardButtonFlag" },
                { "timerecorder_show_regist_button_flag", "ShowRegistButtonFlag" },
                { "timerecorder_show_extra_attendant_button_flag", "ShowExtraAttendantButtonFlag" },
                { "timerecorder_show_attendant_status_button_flag", "ShowAttendantStatusButtonFlag" },
                { "timerecorder_show_goout_comeback_button_flag", "ShowGoOutComeBackButtonFlag" },
                { "time_zone", "TimeZone" },
                { "time_zone_offset", "TimeZoneOffset" },
                { "recorder_type", "RecorderType" },
                { "section_id", "SectionId" },
                { "ntp_host_name", "NtpHostName" },
                { "attend_button_auto_toggle_time", "AttendButtonAutoToggleTime" },
                { "leave_button_auto_toggle_time", "LeaveButtonAutoToggleTime" },
                { "same_code_reauthentication_interval_seconds", "SameCodeReAuthenticationIntervalSeconds" },
                { "timerecorder_registable_other_section_employee", "RegistableOtherSectionEmployee" },
                { "timerecorder_filter_select_show_flag", "TimerecorderFilterSelectShowFlag" },
                { "attendant_button_name", "AttendanceCaption" },
                { "leave_button_name", "LeaveWorkCaption" },
                { "rest_in_button_name", "RestInCaption" },
                { "rest_out_button_name", "RestOutCaption" },
                { "go_out_button_name", "GoOutCaption" },
                { "come_back_button_name", "ComeBackCaption" },
                { "time_zone_id_for_server", "TimeZoneIdForServer" },
                { "timerecorder_time_zone_name", "TimerecorderTimeZoneName" },
                { "use_timerecorder_select_record_working_flag", "UseSelectRecordWorkingDateFlag" },
                { "ntp_web_api_url", "NtpWebApiUrl" },
                { "locale_code_id", "LocaleCodeId" },
                { "timerecorder_password_authentication_employee_specified_mode", "TimerecorderPasswordAuthenticationEmployeeSpecifiedMode" },
                { "timerecorder_plugin_options", "PluginOptions" }
            };
        }
        /// <summary>
        /// Each property only reads or writes its backing field, with no null checks or range
        /// checks.
        /// </summary>
        public Int64 TimerecorderId {
            get { return this._timerecorderId; }
            set { this._timerecorderId = value; }
        }
        public string TimerecorderCode{
            get { return this._timerecorderCode; }
            set { this._timerecorderCode = value; }
        }
        public string TimerecorderName {
            get { return this._timerecorderName; }
            set { this._timerecorderName = value; }
        }
        public Int64 CompanyId{
            get { return this._companyId; }
            set { this._companyId = value; }
          }
        public int SecurityLevel {
            get { return this._securityLevel; }
            set { this._securityLevel = value; }
        }
        public int AlertOnStampFlag {
            get { return this._alertOnStampFlag; }
            set { this._alertOnStampFlag = value; }
        }
        public int TimeOutTime {
            get { return this._timeOutTime; }
            set { this._timeOutTime = value; }
        }
        public int ToggledAttendandFlag {
            get { return this._toggledAttendandFlag; }
            set { this._toggledAttendandFlag = value; }
        }
        public int ToggledLeaveFlag {
            get { return this._toggledLeaveFlag; }
            set { this._toggledLeaveFlag = value; }
        }
        public int ToggledRestInFlag {
            get { return this._toggledRestInFlag; }
            set { this._toggledRestInFlag = value; }
        }
        public int ToggledRestOutFlag {
            get { return this._toggledRestOutFlag; }
            set { this._toggledRestOutFlag = value; }
        }
        public int ShowAttendantLeaveButtonFlag {
            get { return this._showAttendantLeaveButtonFlag; }
            set { this._showAttendantLeaveButtonFlag = value; }
        }
        public int ShowRestButtonFlag {
            get { return this._showRestButtonFlag; }
            set { this._showRestButtonFlag = value; }
        }
        public int ShowTimecardButtonFlag {
            get { return this._showTimecardButtonFlag; }
            set { this._showTimecardButtonFlag = value; }
        }
        public int ShowRegistButtonFlag {
            get { return this._showRegistButtonFlag; }
            set { this._showRegistButtonFlag = value; }
        }
        public int ShowExtraAttendantButtonFlag {
            get { return this._showExtraAttendantButtonFlag; }
            set { this._showExtraAttendantButtonFlag = value; }
        }
        public int ShowAttendantStatusButtonFlag {
            get { return this._showAttendantStatusButtonFlag; }
            set { this._showAttendantStatusButtonFlag = value; }
        }
        public int ShowGoOutComeBackButtonFlag {
            get { return this._showGoOutComeBackButtonFlag; }
            set { this._showGoOutComeBackButtonFlag = value; }
        }
        /// <summary>
        /// The value is returned exactly as set, and the class never checks it against
        /// TimeZoneOffset.
        /// </summary>
        public string TimeZone {
            get { return this._timeZone; }
            set { this._timeZone = value; }
        }
        public string TimeZoneOffset {
            get { return this._timeZoneOffset; }
            set { this._timeZoneOffset = value; }
        }
        public int RecorderType {
            get { return this._recorderType; }
            set { this._recorderType = value; }
        }
        public Int64 SectionId {
            get { return this._sectionId; }
            set { this._sectionId = value; }
        }
        public string NtpHostName {
            get { return this._ntpHostName; }
            set { this._ntpHostName = value; }
        }
        public string AttendButtonAutoToggleTime {
            get { return this._attendButtonAutoToggleTime; }
            set { this._attendButtonAutoToggleTime = value; }
        }
        public string LeaveButtonAutoToggleTime {
            get { return this._leaveButtonAutoToggleTime; }
            set { this._leaveButtonAutoToggleTime = value; }
        }
        public int SameCodeReAuthenticationIntervalSeconds {
            get { return this._sameCodeReAuthenticationIntervalSeconds; }
            set { this._sameCodeReAuthenticationIntervalSeconds = value; }
        }
        public int RegistableOtherSectionEmployee {
            get { return this._registableOtherSectionEmployee; }
            set { this._registableOtherSectionEmployee = value; }
        }
        public int TimerecorderFilterSelectShowFlag {
            get { return this._timerecorderFilterSelectShowFlag; }
            set { this._timerecorderFilterSelectShowFlag = value; }
        }
        public string AttendanceCaption {
            get { return this._attendanceCaption; }
            set { this._attendanceCaption = value; }
        }
        public string LeaveWorkCaption {
            get { return this._leaveWorkCaption; }
            set { this._leaveWorkCaption = value; }
        }
        public string RestInCaption {
            get { return this._restInCaption; }
            set { this._restInCaption = value; }
        }
        public string RestOutCaption {
            get { return this._restOutCaption; }
            set { this._restOutCaption = value; }
        }
        public string GoOutCaption {
            get { return this._goOutCaption; }
            set { this._goOutCaption = value; }
        }
        public string ComeBackCaption {
            get { return this._comeBackCaption; }
            set { this._comeBackCaption = value; }
        }
        public int TimeZoneIdForServer {
            get { return this._timeZoneIdForServer; }
            set { this._timeZoneIdForServer = value; }
        }
        public string TimerecorderTimeZoneName {
            get { return this._timerecorderTimeZoneName; }
            set { this._timerecorderTimeZoneName = value; }
        }
        /// <summary>
        /// Filled from the use_timerecorder_select_record_working_flag key, whose wording differs
        /// from this property's name.
        /// </summary>
        public int UseSelectRecordWorkingDateFlag {
            get { return this._useSelectRecordWorkingDateFlag; }
            set { this._useSelectRecordWorkingDateFlag = value; }
        }
        public string NtpWebApiUrl {
            get { return this._ntpWebApiUrl; }
            set { this._ntpWebApiUrl = value; }
        }
        public int LocaleCodeId {
            get { return this._localeCodeId; }
            set { this._localeCodeId = value; }
        }
        public int TimerecorderPasswordAuthenticationEmployeeSpecifiedMode {
            get { return this._timerecorderPasswordAuthenticationEmployeeSpecifiedMode; }
            set { this._timerecorderPasswordAuthenticationEmployeeSpecifiedMode = value; }
        }
        public string PluginOptions {
            get { return this._pluginOptions; }
            set { this._pluginOptions = value; }
        }
        /// <summary>
        /// Casts the enum member to int and compares it with the stored RecorderType, so the result
        /// is true only when the two integers are equal. Any recorder type value outside the enum
        /// simply yields false.
        /// </summary>
        public bool RecorderTypeIsCompany() 
        {
            if (this.RecorderType == (int)Constants.TimeRecorderType.COMPANY) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// All three conditions must hold: the attendant/leave button is shown (1), attend toggling
        /// is on (1), and a toggle time is present. For example, flags 1 and 1 with a time of ""
        /// give false, and flags 1 and 2 with a time set also give false, because only 1 counts.
        /// </summary>
        public bool AttendButtonAutoTogglePossible() {
            if (this.ShowAttendantLeaveButtonFlag == 1 && this.ToggledAttendandFlag ==1 && !String.IsNullOrEmpty(this.AttendButtonAutoToggleTime) ) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors the attend check but uses the leave toggle flag and leave time. It shares
        /// ShowAttendantLeaveButtonFlag with the attend check, so setting that flag to anything but
        /// 1 makes both checks return false.
        /// </summary>
        public bool LeaveButtonAutoTogglePossible() {
            if (this.ShowAttendantLeaveButtonFlag == 1 && this.ToggledLeaveFlag  ==1 && !String.IsNullOrEmpty(this.LeaveButtonAutoToggleTime)) {
                return true;
            }
            return false;
        }
    }
}
