namespace AuthLib.Properties {
    using System;
    
    
    /// <summary>
    ///   指定された型のローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AuthLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての Resource.resx リソース エントリに対する現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Admin_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Admin_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Admin_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Admin_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Admin_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Admin_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Attendant_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Attendant_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Attendant_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Attendant_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Attendant_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Attendant_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmNo_click {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmNo_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmNo_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmNo_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmNo_over {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmNo_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmYes_click {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmYes_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmYes_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmYes_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_ConfirmYes_over {
            get {
                object obj = ResourceManager.GetObject("Cool_ConfirmYes_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Date_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Date_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Date_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Date_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Date_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Date_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Device_card {
            get {
                object obj = ResourceManager.GetObject("Cool_Device_card", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Device_finger {
            get {
                object obj = ResourceManager.GetObject("Cool_Device_finger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeHeader_click {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeHeader_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeHeader_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeHeader_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeHeader_over {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeHeader_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeRecord_click {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeRecord_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeRecord_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeRecord_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_HomeRecord_over {
            get {
                object obj = ResourceManager.GetObject("Cool_HomeRecord_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Leave_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Leave_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Leave_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Leave_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Leave_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Leave_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Record_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Record_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Record_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Record_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Record_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Record_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Register_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Register_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Register_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Register_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Register_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Register_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SaveCSV_click {
            get {
                object obj = ResourceManager.GetObject("Cool_SaveCSV_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SaveCSV_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_SaveCSV_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SaveCSV_over {
            get {
                object obj = ResourceManager.GetObject("Cool_SaveCSV_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SelectedDate_click {
            get {
                object obj = ResourceManager.GetObject("Cool_SelectedDate_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SelectedDate_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_SelectedDate_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SelectedDate_over {
            get {
                object obj = ResourceManager.GetObject("Cool_SelectedDate_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Small_click {
            get {
                object obj = ResourceManager.GetObject("Cool_Small_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Small_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_Small_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_Small_over {
            get {
                object obj = ResourceManager.GetObject("Cool_Small_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SmallAuth_click {
            get {
                object obj = ResourceManager.GetObject("Cool_SmallAuth_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SmallAuth_normal {
            get {
                object obj = ResourceManager.GetObject("Cool_SmallAuth_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Cool_SmallAuth_over {
            get {
                object obj = ResourceManager.GetObject("Cool_SmallAuth_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon form_icon {
            get {
                object obj = ResourceManager.GetObject("form_icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        public static byte[] InitialStrings {
            get {
                object obj = ResourceManager.GetObject("InitialStrings", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   「2020/06/08 追」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG003 {
            get {
                return ResourceManager.GetString("MSG003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「2020/09/01 編集」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG004 {
            get {
                return ResourceManager.GetString("MSG004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Admin_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Admin_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Admin_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Admin_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Admin_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Admin_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Attendant_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Attendant_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Attendant_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Attendant_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Attendant_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Attendant_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmNo_click {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmNo_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmNo_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmNo_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmNo_over {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmNo_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmYes_click {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmYes_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmYes_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmYes_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_ConfirmYes_over {
            get {
                object obj = ResourceManager.GetObject("Natural_ConfirmYes_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Date_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Date_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Date_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Date_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Date_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Date_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Device_card {
            get {
                object obj = ResourceManager.GetObject("Natural_Device_card", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Device_finger {
            get {
                object obj = ResourceManager.GetObject("Natural_Device_finger", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeHeader_click {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeHeader_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeHeader_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeHeader_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeHeader_over {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeHeader_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeRecord_click {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeRecord_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeRecord_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeRecord_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_HomeRecord_over {
            get {
                object obj = ResourceManager.GetObject("Natural_HomeRecord_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Leave_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Leave_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Leave_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Leave_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Leave_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Leave_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Record_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Record_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Record_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Record_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Record_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Record_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Register_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Register_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Register_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Register_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Register_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Register_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SaveCSV_click {
            get {
                object obj = ResourceManager.GetObject("Natural_SaveCSV_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SaveCSV_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_SaveCSV_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SaveCSV_over {
            get {
                object obj = ResourceManager.GetObject("Natural_SaveCSV_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SelectedDate_click {
            get {
                object obj = ResourceManager.GetObject("Natural_SelectedDate_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SelectedDate_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_SelectedDate_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SelectedDate_over {
            get {
                object obj = ResourceManager.GetObject("Natural_SelectedDate_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Small_click {
            get {
                object obj = ResourceManager.GetObject("Natural_Small_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Small_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_Small_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_Small_over {
            get {
                object obj = ResourceManager.GetObject("Natural_Small_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SmallAuth_click {
            get {
                object obj = ResourceManager.GetObject("Natural_SmallAuth_click", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SmallAuth_normal {
            get {
                object obj = ResourceManager.GetObject("Natural_SmallAuth_normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Natural_SmallAuth_over {
            get {
                object obj = ResourceManager.GetObject("Natural_SmallAuth_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   「は繰り返しこれらの操作です。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_0 {
            get {
                return ResourceManager.GetString("RES_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「[出勤] を押した後、 のサイクルを繰り返す場合、こちらのファイルを使用してください。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1 {
            get {
                return ResourceManager.GetString("RES_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。
        ///出勤_退勤
        ///出勤_退勤_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00001 {
            get {
                return ResourceManager.GetString("RES_1_00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。
        ///出勤_退勤
        ///出勤_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00001_OLD {
            get {
                return ResourceManager.GetString("RES_1_00001_OLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみを指定する記述でも出勤_退勤を繰り返すことができます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00002 {
            get {
                return ResourceManager.GetString("RES_1_00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみ繰り返しパターン。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00003 {
            get {
                return ResourceManager.GetString("RES_1_00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00004 {
            get {
                return ResourceManager.GetString("RES_1_00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00005 {
            get {
                return ResourceManager.GetString("RES_1_00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_1_00006 {
            get {
                return ResourceManager.GetString("RES_1_00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻りのみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンの下に外出ボタンが
        ///# システムの起動時に表示されます。
        ///# ( 休憩ボタンは表示されません)
        ///# 休憩時間を取る場合、[外出]→[戻り]としてください。
        ///出勤_外出_戻り_退勤
        ///# 出勤_退勤_外出_戻り_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00001 {
            get {
                return ResourceManager.GetString("RES_2_00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻りのみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンの下に外出ボタンが
        ///# システムの起動時に表示されます。
        ///出勤_外出_戻り_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00001_OLD {
            get {
                return ResourceManager.GetString("RES_2_00001_OLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# このパターンの場合、出勤ボタンの下に外出ボタンが
        ///# システムの起動時に表示されます。
        ///# ( 休憩ボタンは表示されません)
        ///# 休憩時間を取る場合、[外出]→[戻り]としてください。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00002 {
            get {
                return ResourceManager.GetString("RES_2_00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_外出_戻り」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00003 {
            get {
                return ResourceManager.GetString("RES_2_00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻りのみ繰り返しパターン。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00004 {
            get {
                return ResourceManager.GetString("RES_2_00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_外出_戻り_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00005 {
            get {
                return ResourceManager.GetString("RES_2_00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# このパターンの場合、出勤ボタンの下に外出ボタンが
        ///# システムの起動時に表示されます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_2_00006 {
            get {
                return ResourceManager.GetString("RES_2_00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻り
        ///# 出勤_退勤_休憩
        ///# 
        ///# 同一PCにて
        ///# 上記２パターンを併用することができます。
        ///# 交互に２つの中からそれぞれ行いたい打刻パターンの
        ///# ファイルを繰り返し入れ替えて使いたい場合は、
        ///# その間、サイトデフォルトである
        ///# RES0の内容のファイルは置かずに運用してください。
        ///# 
        ///出勤_外出_戻り_退勤
        ///出勤_退勤
        ///出勤_外出_戻り_退勤_copy
        ///出勤_退勤_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00001 {
            get {
                return ResourceManager.GetString("RES_3_00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻り
        ///# 出勤_退勤_休憩
        ///出勤_外出_戻り_退勤
        ///出勤_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00002 {
            get {
                return ResourceManager.GetString("RES_3_00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_外出_戻り」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00003 {
            get {
                return ResourceManager.GetString("RES_3_00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00004 {
            get {
                return ResourceManager.GetString("RES_3_00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_外出_戻り_退勤_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00005 {
            get {
                return ResourceManager.GetString("RES_3_00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_copy」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_3_00006 {
            get {
                return ResourceManager.GetString("RES_3_00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。
        ///出勤_退勤_休憩中の
        ///出勤_退勤_休憩増やし」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00001 {
            get {
                return ResourceManager.GetString("RES_4_00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみ繰り返しパターン。
        ///# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。
        ///出勤_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00001_OLD {
            get {
                return ResourceManager.GetString("RES_4_00001_OLD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩中のみを指定する記述でも出勤_退勤を繰り返すことができます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00002 {
            get {
                return ResourceManager.GetString("RES_4_00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_休憩中の」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00003 {
            get {
                return ResourceManager.GetString("RES_4_00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# このパターンの場合、出勤ボタンが
        ///# システムの起動時に表示されます。」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00004 {
            get {
                return ResourceManager.GetString("RES_4_00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_休憩増やし」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00005 {
            get {
                return ResourceManager.GetString("RES_4_00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_4_00006 {
            get {
                return ResourceManager.GetString("RES_4_00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「## メッセージです
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 
        ///# VPN経由での上記の「上下2行の繰り返し」は
        ///# 不可能なため、
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 
        ///# の1ファイルの記述で実装する
        ///# 
        ///# 」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00001 {
            get {
                return ResourceManager.GetString("RES_5_00001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_休憩_退勤_休憩_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00002 {
            get {
                return ResourceManager.GetString("RES_5_00002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 
        ///# VPN経由での上記の「上下2行の繰り返し」は
        ///# 不可能なため、
        ///# 出勤_退勤_休憩_休憩戻り_退勤
        ///# 出勤_退勤_休憩_退勤_休憩_退勤
        ///# 
        ///# の1ファイルの記述で実装する
        ///# 
        ///# 」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00003 {
            get {
                return ResourceManager.GetString("RES_5_00003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_休憩_休憩戻り_退勤」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00004 {
            get {
                return ResourceManager.GetString("RES_5_00004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「## メッセージです」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00005 {
            get {
                return ResourceManager.GetString("RES_5_00005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出勤_退勤_休憩」と類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string RES_5_00006 {
            get {
                return ResourceManager.GetString("RES_5_00006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream sound01 {
            get {
                return ResourceManager.GetStream("sound01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream sound02 {
            get {
                return ResourceManager.GetStream("sound02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream sound03 {
            get {
                return ResourceManager.GetStream("sound03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream voiceAttendant {
            get {
                return ResourceManager.GetStream("voiceAttendant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream voiceComeBack {
            get {
                return ResourceManager.GetStream("voiceComeBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream voiceGoOut {
            get {
                return ResourceManager.GetStream("voiceGoOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.IO.UnmanagedMemoryStream 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.IO.UnmanagedMemoryStream voiceLeave {
            get {
                return ResourceManager.GetStream("voiceLeave", resourceCulture);
            }
        }
    }
}
