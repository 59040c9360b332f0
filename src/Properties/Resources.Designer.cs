namespace JalraLix.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalraLix.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        ///   ローカライズされた &quot;Smart View Setting&quot; に類似した文字列を検索します。
        /// </summary>
        public static string App_Name {
            get {
                return ResourceManager.GetString("App_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;Smart View Setting&quot; に類似した文字列を検索します。
        /// </summary>
        public static string App_ShortName {
            get {
                return ResourceManager.GetString("App_ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;適用(_A)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_Apply {
            get {
                return ResourceManager.GetString("Button_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;キャンセル(_C)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;規定にリセット(_D)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_Default {
            get {
                return ResourceManager.GetString("Button_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;今はリスタートしない(_L)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_LogoffLater {
            get {
                return ResourceManager.GetString("Button_LogoffLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;ログオフして設定する(_L)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_LogoffLaterWin7 {
            get {
                return ResourceManager.GetString("Button_LogoffLaterWin7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;リスタートする(_R)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_LogoffNow {
            get {
                return ResourceManager.GetString("Button_LogoffNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;ログオフする(_R)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_LogoffNowWin7 {
            get {
                return ResourceManager.GetString("Button_LogoffNowWin7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;OK&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_OK {
            get {
                return ResourceManager.GetString("Button_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;画面の解像度(_S)...&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_OpenScreenResolution {
            get {
                return ResourceManager.GetString("Button_OpenScreenResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;Microsoft 標準の詳細なカラー設定(_O)...&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_OtherSettings {
            get {
                return ResourceManager.GetString("Button_OtherSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;今はリスタートしない(_L)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_RestartLater {
            get {
                return ResourceManager.GetString("Button_RestartLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;リスタートする(_R)&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Button_RestartNow {
            get {
                return ResourceManager.GetString("Button_RestartNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;画面の解像度及び DPI の設定変更を反映するにはログオフする必要があります。
        ///
        ///※ ログオフ後は設定を保存しなかったファイルは消えてしまうためご注意ください。&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Warn_Logoff {
            get {
                return ResourceManager.GetString("Warn_Logoff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;オプションのカラースケジュール設定及び画面の解像度及び DPI の設定変更を反映するにはログオフする必要があります。
        ///
        ///※ ログオフ後は設定を保存しなかったファイルは消えてしまうためご注意ください。&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Warn_LogoffWin7 {
            get {
                return ResourceManager.GetString("Warn_LogoffWin7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた &quot;オプションのカラースケジュール設定およびオプションのダブルスキャン倍率設定を有効にするには
        ///Windows アプリケーションを再起動する必要があります。
        ///
        ///※再起動を行わなかった場合、カラースケジュール設定およびダブルスキャン倍率の設定は
        ///次回 Windows アプリケーションを再起動した際に反映されます。&quot; に類似した文字列を検索します。
        /// </summary>
        public static string Warn_Restart {
            get {
                return ResourceManager.GetString("Warn_Restart", resourceCulture);
            }
        }
    }
}
