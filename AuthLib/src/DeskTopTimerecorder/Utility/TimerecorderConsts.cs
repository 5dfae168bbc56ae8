/*
 * Collects the time recorder screen's constants in one class: device type codes, authentication
 * device codes, recording type codes, flag and mode values for settings, server error codes,
 * locale IDs and the allowed age in seconds for the click recorder update check. Every member is a
 * C# const, so its value is copied into each assembly that uses it at compile time, and changing a
 * value requires rebuilding those callers. Some numbers mean different things in different groups,
 * so a value must be matched against the group it came from.
 */
namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// 打刻画面の定数
    /// </summary>
    public class TimerecorderConsts
    {
        #region パラメータ値等
        // 端末タイプ
        // 指紋タイプ：UareU4000
        public const int DEVICE_TYPE_ACTIVEX_UAREU4000 = 1;
        // ソフトウェアパスワード入力
        public const int DEVICE_TYPE_ACTIVEX_PASSWORD = 2;
        // ソフトウェアタイムレコーダー(パスワードなし)
        public const int DEVICE_TYPE_ACTIVEX_CLICK_RECORDER_NOPASSWORD = 3;
        // ソフトウェアタイムレコーダー(パスワードあり)
        public const int DEVICE_TYPE_ACTIVEX_CLICK_RECORDER_PASSWORD = 4;

        /// <summary>
        /// Device type codes and authentication device codes are separate numberings: FeliCa IDm is
        /// 10 here but 22 among the authentication device codes, so a value from one group must not
        /// be looked up in the other.
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_FELICA_IDM = 10;
        /// <summary>
        /// 11 is this vein device's type code, while among the authentication device codes 11 is
        /// the face code, so the same number names different devices in the two groups.
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_VEIN_FUJITSU = 11;
        /// <summary>
        /// RFID
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_RFID_PRIBELOR = 12;
        /// <summary>
        /// Declared out of numeric order, so 17 and 18 sit between 12 and 13; URWI201 is 17 as a
        /// device type but 70 as an authentication device code.
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_URWI201 = 17;
        /// <summary>
        /// Some values do coincide across the two groups: Hitachi vein 18, NEC hybrid 23, chameleon
        /// 25, Android FeliCa 26, MIFARE 27, click recorder 92 and OTW-UareU4000 100 are equal in
        /// both.
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_VEIN_HITACHI = 18;
        /// <summary>
        /// WB1SR：ICタグ(IDm)
        /// </summary>
        public const int DEVICE_TYPE_WB1SR_ICTAG = 13;
        /// <summary>
        /// WB1SR：社員番号
        /// </summary>
        public const int DEVICE_TYPE_WB1SR_EMPLOYEECODE = 14;
        /// <summary>
        /// インテリジェントリーダー又はインテリジェントリーダー(BT)：ICタグ
        /// </summary>
        public const int DEVICE_TYPE_INTELLIGENTREADER_ICTAG = 15;
        /// <summary>
        /// インテリジェントリーダー又はインテリジェントリーダー(BT)：FeliCa
        /// </summary>
        public const int DEVICE_TYPE_INTELLIGENTREADER_FELICA = 16;

        /// <summary>
        /// PiTouch-Biz（FeliCa)
        /// </summary>
        public const int DEVICE_TYPE_PITTOUCHBIZ_FELICA = 19;

        /// <summary>
        /// NEC静脈認証
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_HYBRID_NEC = 23;

        /// <summary>
        /// カメレオンアプリケーション端末
        /// </summary>
        public const int DEVICE_TYPE_CHAMELEON_APLICATION = 25;

        /// <summary>
        /// Android FeliCa
        /// </summary>
        public const int DEVICE_TYPE_ANDROID_FELICA_APP = 26;

        /// <summary>
        /// MIFARE
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_MIFARE = 27;

        /// <summary>
        /// デジタル入り口　MIFARE
        /// </summary>
        public const int DEVICE_TYPE_DIGI_MIFARE = 31;
        /// <summary>
        /// デジタル入り口　FeliCa
        /// </summary>
        public const int DEVICE_TYPE_DIGI_FELICA = 32;
        /// <summary>
        /// デジタル入り口　指紋
        /// </summary>
        public const int DEVICE_TYPE_DIGI_FINGERPRINT = 33;
        /// <summary>
        /// デジタル入り口　ソフトウェアパスワード
        /// </summary>
        public const int DEVICE_TYPE_DIGI_PASSWORD = 34;
        
        /// <summary>
        /// NEC静脈認証３
        /// </summary>
        public const int DEVICE_TYPE_ACTIVEX_HYBRID_NEC_V3= 65;

        /// <summary>
        /// クリックレコーダー：トリプル
        /// </summary>
        public const int DEVICE_TYPE_CLICK_RECORDER = 92;
        /// <summary>
        /// OTW-UareU4000
        /// </summary>
        public const int DEVICE_TYPE_OTW_UARU4000 = 100;

        // 認証種別
        // //指紋認証
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_UAREU4000 = 1;
        // //顔認証
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_FACE = 11;
        // //静脈認証 日立
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_VEIN_HITACHI = 18;
        // /FeliCa
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_FELICA_IDM = 22;
        // /静脈認証NEC
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_HYBRID_NEC = 23;
        // カメレオンアプリケーション端末
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_CHAMELEON_APLICATION = 25;
        /// <summary>
        /// AndoroidFeliCaアプリ
        /// </summary>
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_ANDROID_FELICA_APP = 26;

        /// <summary>
        /// Miflare
        /// </summary>
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_MIFIRE = 27;

        /// <summary>
        /// 入退温度監視端末
        /// </summary>
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_DIGI_TOT = 31;
        //RFID
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_RFID_PRIBELOR = 40;
        //URWI201
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_URWI201 = 70;
        //クリックレコーダー
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_CLICK_WEB = 90;
        //クリックレコーダー（GAE）
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_GAE_CLOUD = 91;
        //クリックレコーダー
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_EXE_PASSWORD_RECORDER = 92;
        // OTW-UareU4000
        public const int TIMERECORDER_AUTHENTICATION_DEVICE_CODE_OTW_UARU4000 = 100;

        // 打刻種別
        // 出勤
        public const int RECORDING_TYPE_CODE_ATTENDANT = 1;
        // 退勤
        public const int RECORDING_TYPE_CODE_LEAVE = 2;
        // 休憩入
        public const int RECORDING_TYPE_CODE_RESTIN = 3;
        // 休憩戻
        public const int RECORDING_TYPE_CODE_RESTOUT = 4;
        // 外出
        public const int RECORDING_TYPE_CODE_GOOUT = 7;
        // 戻り
        public const int RECORDING_TYPE_CODE_COMEBACK = 8;
        // カスタム（100,100+1,・・・,100+998）
        public const int RECORDING_TYPE_CODE_CUSTOM = 100;
        // カウンター（1000,1000+1,・・・,1000+998）
        public const int RECORDING_TYPE_CODE_COUNT = 1000;

        // 打刻パターン
        // 企業ごと
        public const int DESKTOP_RECORDER_TYPE_COMPANY = 1;
        // 部署ごと
        public const int DESKTOP_RECORDER_TYPE_SECTION = 2;



        // 出勤退勤のトグル機能の有効フラグ
        // トグル機能
        public const int TIMERECORDER_ATTEND_LEAVE_TOGGLE_FLAG_MODE = 1;
        // 指紋、静脈の2重認証防止インターバル時間
        public const int SAME_CODE_REAUTHENTICATION_INTERVAL_SECONDS_DEFAULT = 3;
        // 他部署社員打刻許可フラグ
        // 可能
        public const int TIMERECORDER_REGISTABLE_OTHER_SECTION_EMPLOYEE_POSSIBLE = 1;
        // 不可
        public const int TIMERECORDER_REGISTABLE_OTHER_SECTION_EMPLOYEE_IMPOSSIBLE = 2;
        // 社員指定モードの絞り込み選択の種類
        // 氏名
        public const int TIMERECORDER_FILTER_SELECT_BY_NAME_SELECT = 0;
        // 氏名＋パスワード
        public const int TIMERECORDER_FILTER_SELECT_BY_NAME_SELECT_AND_PASSWORD = 1;
        // 個人識別コード＋パスワード
        public const int TIMERECORDER_FILTER_SELECT_BY_ACCOUNT_OR_EMPLOYEE_CODE_AND_PASSWORD = 2;
        // パスワード認証社員指定モード
        // 選択＋パスワード：0
        public const int TIMERECORDER_PASSWORD_AUTHENTICATION_EMPLOYEE_SPECIFIED_MODE_BY_SELECT_EMPLOYEE_AND_PASSWORD = 0;
        // 個人識別コード＋パスワード：1
        public const int TIMERECORDER_PASSWORD_AUTHENTICATION_EMPLOYEE_SPECIFIED_MODE_BY_ACCOUNT_OR_EMPLOYEE_CODE_AND_PASSWOR = 1;
        // 画面ボタン選択時の打刻時刻フラグ
        // 可能
        public const int TIMERECORDER_SELECT_RECORD_WORKING_DATE_FLAG_POSSIBLE = 1;
        // 不可：2
        public const int TIMERECORDER_SELECT_RECORD_WORKING_DATE_FLAG_IMPOSSIBLE = 2;
        // 打刻実行時アラートフラグ
        // アラートを表示
        public const int ALERT_ON_STAMP_FLAG_SHOW_ALERT = 0;
        // アラートを非表示
        public const int ALERT_ON_STAMP_FLAG_NO_ALERT = 1;

        // 組み込みボタン上限(インフォボタン以外の6つ)
        public const int DEFAULT_TIMERECORDER_BUTTON_COUNT = 6;
        // 打刻ボタン：非表示
        public const int TIMERECORDER_BUTTON_HIDE = 0;
        // 打刻ボタン：表示
        public const int TIMERECORDER_BUTTON_SHOW = 1;




        // 打刻時刻に「サーバ時刻」を使用する
        public const int RECORD_FLAG_SERVER_TIME = 0;
        // 打刻時刻に「端末時刻」を使用する
        public const int RECORD_FLAG_LOCAL_TIME = 1;

        /// <summary>
        /// Server error codes are three-digit strings and must be compared as text: "001" does not
        /// match the string "1" or the integer 1.
        /// </summary>
        public const string SERVER_ERROR_STRING_PARAMETER_INSUFFICIENCY = "001";
        /// <summary>
        /// The 1xx codes run 102 to 105 and then 110 to 116, so a code of 106 to 109 matches no
        /// constant here.
        /// </summary>
        public const string SERVER_ERROR_STRING_NOT_EXIST_EMPLOYEECODE = "102";
        public const string SERVER_ERROR_STRING_NOT_ALLOW_FREE_BREAK = "103";
        public const string SERVER_ERROR_STRING_TIMERECORDER_ID_INACCURACY = "104";
        public const string SERVER_ERROR_STRING_COMPANY_CODE_INACCURACY = "105";
        public const string SERVER_ERROR_STRING_RECORD_BEFORE_JOINDATE = "110";
        public const string SERVER_ERROR_STRING_RECORD_AFTER_LEAVEDATE = "111";
        public const string SERVER_ERROR_STRING_PASSWORD_INEQUALITY = "112";
        /// <summary>
        /// Codes 113 and 114 both concern custom recording types, which use the range starting at
        /// RECORDING_TYPE_CODE_CUSTOM.
        /// </summary>
        public const string SERVER_ERROR_STRING_NOT_EXIST_CUSTOM_RECORDING_TYPE = "113";
        public const string SERVER_ERROR_STRING_CUSTOM_RECORDING_TYPE_PARAMETER = "114";
        /// <summary>
        /// Codes 115 and 116 concern counter recording types, which use the range starting at
        /// RECORDING_TYPE_CODE_COUNT.
        /// </summary>
        public const string SERVER_ERROR_STRING_COUNTER_ID_INACCURACY = "115";
        public const string SERVER_ERROR_STRING_COUNTER_AMOUNT_ERROR = "116";
        /// <summary>
        /// The catch-all code 999 is distinct from every specific code above, so a comparison
        /// against it matches only that literal string.
        /// </summary>
        public const string SERVER_ERROR_STRING_OTHER_ERROR = "999";

        /// <summary>
        /// This pair uses 0 to disallow and 1 to allow, whereas the other-section and working-date
        /// flags in this class use 1 and 2, so a 0 means something different from one flag to the
        /// next.
        /// </summary>
        public const int ALLOW_PASSWORD_CERTIFICATION_FLAG_DISALLOW = 0;
        public const int ALLOW_PASSWORD_CERTIFICATION_FLAG_ALLOW = 1;

        /// <summary>
        /// Locale IDs run from 1 to 4 with no gaps, so 0 is not a valid locale among these
        /// constants.
        /// </summary>
        public const int LOCALE_CODE_ID_JP = 1;
        public const int LOCALE_CODE_ID_EN = 2;
        public const int LOCALE_CODE_ID_TH = 3;
        public const int LOCALE_CODE_ID_ID = 4;

        #endregion

        #region 更新確認用

        /// <summary>
        /// クリックレコーダー更新確認用の許容秒数
        /// </summary>
        public const double RESENT_SECONDS = 60;

        #endregion
    }
}
