namespace Priletra.life {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "18.6.0" +
        ".0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private readonly global::Raldero.Components.SettingsProvider.RegistrySettingsProvider RegSettingsProvider;
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastCustomer {
            get {
                return ((int)(this["LastCustomer"]));
            }
            set {
                this["LastCustomer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AnimationsEnabled {
            get {
                return ((bool)(this["AnimationsEnabled"]));
            }
            set {
                this["AnimationsEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NOTSET")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DocManagerWorkspace {
            get {
                return ((string)(this["DocManagerWorkspace"]));
            }
            set {
                this["DocManagerWorkspace"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://feeds.example/rss/news")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string RSSFeedURL {
            get {
                return ((string)(this["RSSFeedURL"]));
            }
            set {
                this["RSSFeedURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool TouchscreenStyle {
            get {
                return ((bool)(this["TouchscreenStyle"]));
            }
            set {
                this["TouchscreenStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyServerWeb {
            get {
                return ((bool)(this["ProxyServerWeb"]));
            }
            set {
                this["ProxyServerWeb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool OverrideDBConnection {
            get {
                return ((bool)(this["OverrideDBConnection"]));
            }
            set {
                this["OverrideDBConnection"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyServerWebName {
            get {
                return ((string)(this["ProxyServerWebName"]));
            }
            set {
                this["ProxyServerWebName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string ProxyServerWebPort {
            get {
                return ((string)(this["ProxyServerWebPort"]));
            }
            set {
                this["ProxyServerWebPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyServerWebAuthentication {
            get {
                return ((bool)(this["ProxyServerWebAuthentication"]));
            }
            set {
                this["ProxyServerWebAuthentication"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyServerWebUser {
            get {
                return ((string)(this["ProxyServerWebUser"]));
            }
            set {
                this["ProxyServerWebUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyServerWebSec {
            get {
                return ((string)(this["ProxyServerWebSec"]));
            }
            set {
                this["ProxyServerWebSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string OverrideDBConnectionName {
            get {
                return ((string)(this["OverrideDBConnectionName"]));
            }
            set {
                this["OverrideDBConnectionName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string OverrideDBConnectionPort {
            get {
                return ((string)(this["OverrideDBConnectionPort"]));
            }
            set {
                this["OverrideDBConnectionPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string OverrideDBConnectionTimeout {
            get {
                return ((string)(this["OverrideDBConnectionTimeout"]));
            }
            set {
                this["OverrideDBConnectionTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::System.Windows.WindowState PrintWindowState {
            get {
                return ((global::System.Windows.WindowState)(this["PrintWindowState"]));
            }
            set {
                this["PrintWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::System.Windows.WindowState MainWindowState {
            get {
                return ((global::System.Windows.WindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0,0,0,0")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::System.Windows.Rect MainWindowPosition {
            get {
                return ((global::System.Windows.Rect)(this["MainWindowPosition"]));
            }
            set {
                this["MainWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool SpellcheckingEnabled {
            get {
                return ((bool)(this["SpellcheckingEnabled"]));
            }
            set {
                this["SpellcheckingEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActivationNo {
            get {
                return ((string)(this["ActivationNo"]));
            }
            set {
                this["ActivationNo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActivationSec {
            get {
                return ((string)(this["ActivationSec"]));
            }
            set {
                this["ActivationSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsFirstStartup {
            get {
                return ((bool)(this["IsFirstStartup"]));
            }
            set {
                this["IsFirstStartup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool IsRibbonMinimized {
            get {
                return ((bool)(this["IsRibbonMinimized"]));
            }
            set {
                this["IsRibbonMinimized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool DisableConnectionPooling {
            get {
                return ((bool)(this["DisableConnectionPooling"]));
            }
            set {
                this["DisableConnectionPooling"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int OwnConnectionTimeout {
            get {
                return ((int)(this["OwnConnectionTimeout"]));
            }
            set {
                this["OwnConnectionTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool OverrideConnectionTimeout {
            get {
                return ((bool)(this["OverrideConnectionTimeout"]));
            }
            set {
                this["OverrideConnectionTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string TnFilterSettings {
            get {
                return ((string)(this["TnFilterSettings"]));
            }
            set {
                this["TnFilterSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public double ZoomFaktor {
            get {
                return ((double)(this["ZoomFaktor"]));
            }
            set {
                this["ZoomFaktor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintDebuggingEnabled {
            get {
                return ((bool)(this["PrintDebuggingEnabled"]));
            }
            set {
                this["PrintDebuggingEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UseAllUserSettingsProxyserver {
            get {
                return ((bool)(this["UseAllUserSettingsProxyserver"]));
            }
            set {
                this["UseAllUserSettingsProxyserver"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UseAllUserSettingsActivation {
            get {
                return ((bool)(this["UseAllUserSettingsActivation"]));
            }
            set {
                this["UseAllUserSettingsActivation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UseAllUserSettingsInstAccount {
            get {
                return ((bool)(this["UseAllUserSettingsInstAccount"]));
            }
            set {
                this["UseAllUserSettingsInstAccount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string LastOpenFolderPath {
            get {
                return ((string)(this["LastOpenFolderPath"]));
            }
            set {
                this["LastOpenFolderPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string LastOpenFilePath {
            get {
                return ((string)(this["LastOpenFilePath"]));
            }
            set {
                this["LastOpenFilePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool SearchDefaultPrinter {
            get {
                return ((bool)(this["SearchDefaultPrinter"]));
            }
            set {
                this["SearchDefaultPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool CashUseAutoDecimal {
            get {
                return ((bool)(this["CashUseAutoDecimal"]));
            }
            set {
                this["CashUseAutoDecimal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string AutoLoginUser {
            get {
                return ((string)(this["AutoLoginUser"]));
            }
            set {
                this["AutoLoginUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string AutoLoginSec {
            get {
                return ((string)(this["AutoLoginSec"]));
            }
            set {
                this["AutoLoginSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedDatabase {
            get {
                return ((string)(this["LastUsedDatabase"]));
            }
            set {
                this["LastUsedDatabase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DocPathTn {
            get {
                return ((string)(this["DocPathTn"]));
            }
            set {
                this["DocPathTn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DocPathTemplates {
            get {
                return ((string)(this["DocPathTemplates"]));
            }
            set {
                this["DocPathTemplates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DocPathOther {
            get {
                return ((string)(this["DocPathOther"]));
            }
            set {
                this["DocPathOther"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6.0.0")]
        public string SoftwareVersion {
            get {
                return ((string)(this["SoftwareVersion"]));
            }
            set {
                this["SoftwareVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string LastCertificateFolder {
            get {
                return ((string)(this["LastCertificateFolder"]));
            }
            set {
                this["LastCertificateFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public double PageZoomFaktor {
            get {
                return ((double)(this["PageZoomFaktor"]));
            }
            set {
                this["PageZoomFaktor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool PageZoomMode {
            get {
                return ((bool)(this["PageZoomMode"]));
            }
            set {
                this["PageZoomMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool CalendarActive {
            get {
                return ((bool)(this["CalendarActive"]));
            }
            set {
                this["CalendarActive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WeekView")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::DevExpress.Xpf.Scheduling.ViewType CalendarViewMode {
            get {
                return ((global::DevExpress.Xpf.Scheduling.ViewType)(this["CalendarViewMode"]));
            }
            set {
                this["CalendarViewMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Resource")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::DevExpress.XtraScheduler.SchedulerGroupType CalendarGroupMode {
            get {
                return ((global::DevExpress.XtraScheduler.SchedulerGroupType)(this["CalendarGroupMode"]));
            }
            set {
                this["CalendarGroupMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("seltania.controlsWPF.FileSettingsProvider")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string MainDockLayout {
            get {
                return ((string)(this["MainDockLayout"]));
            }
            set {
                this["MainDockLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool TaskPaneVisible {
            get {
                return ((bool)(this["TaskPaneVisible"]));
            }
            set {
                this["TaskPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool FilterPaneVisible {
            get {
                return ((bool)(this["FilterPaneVisible"]));
            }
            set {
                this["FilterPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool TeamPaneVisible {
            get {
                return ((bool)(this["TeamPaneVisible"]));
            }
            set {
                this["TeamPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ResetLayoutNextStart {
            get {
                return ((bool)(this["ResetLayoutNextStart"]));
            }
            set {
                this["ResetLayoutNextStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("31457280")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public long CacheSizeRAM {
            get {
                return ((long)(this["CacheSizeRAM"]));
            }
            set {
                this["CacheSizeRAM"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("104857600")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public long CacheSizeHDD {
            get {
                return ((long)(this["CacheSizeHDD"]));
            }
            set {
                this["CacheSizeHDD"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool DocPaneVisible {
            get {
                return ((bool)(this["DocPaneVisible"]));
            }
            set {
                this["DocPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PekFYTbjidJvEBHqYdqhPQ==")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string SqlAdminUser {
            get {
                return ((string)(this["SqlAdminUser"]));
            }
            set {
                this["SqlAdminUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DaSTyh76ZjTxyp68QGf2WjdbRksdCsP+")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string SqlAdminPass {
            get {
                return ((string)(this["SqlAdminPass"]));
            }
            set {
                this["SqlAdminPass"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\Seltania GmbH\\Priletra.life")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string QL5ReleaseStartPath {
            get {
                return ((string)(this["QL5ReleaseStartPath"]));
            }
            set {
                this["QL5ReleaseStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string QL5DebugStartPath {
            get {
                return ((string)(this["QL5DebugStartPath"]));
            }
            set {
                this["QL5DebugStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\Seltania GmbH\\Priletra.life 14")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string QL6ReleaseStartPath {
            get {
                return ((string)(this["QL6ReleaseStartPath"]));
            }
            set {
                this["QL6ReleaseStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string QL6DebugStartPath {
            get {
                return ((string)(this["QL6DebugStartPath"]));
            }
            set {
                this["QL6DebugStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool CalPaneVisible {
            get {
                return ((bool)(this["CalPaneVisible"]));
            }
            set {
                this["CalPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files (x86)\\Seltania GmbH\\Priletra.life 14")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string PriletraReleaseStartPath {
            get {
                return ((string)(this["PriletraReleaseStartPath"]));
            }
            set {
                this["PriletraReleaseStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string PriletraDebugStartPath {
            get {
                return ((string)(this["PriletraDebugStartPath"]));
            }
            set {
                this["PriletraDebugStartPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AutoDeterminatePostalCodes {
            get {
                return ((bool)(this["AutoDeterminatePostalCodes"]));
            }
            set {
                this["AutoDeterminatePostalCodes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AutoDeterminateBankCodes {
            get {
                return ((bool)(this["AutoDeterminateBankCodes"]));
            }
            set {
                this["AutoDeterminateBankCodes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string TOPLinkList {
            get {
                return ((string)(this["TOPLinkList"]));
            }
            set {
                this["TOPLinkList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckDotNet {
            get {
                return ((bool)(this["CheckDotNet"]));
            }
            set {
                this["CheckDotNet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://feeds.example/rss/help")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string RSSHelpFeedURL {
            get {
                return ((string)(this["RSSHelpFeedURL"]));
            }
            set {
                this["RSSHelpFeedURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AWDezimalEnabled {
            get {
                return ((bool)(this["AWDezimalEnabled"]));
            }
            set {
                this["AWDezimalEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AutoDeterminateIbanNo {
            get {
                return ((bool)(this["AutoDeterminateIbanNo"]));
            }
            set {
                this["AutoDeterminateIbanNo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string SepaExportDirectory {
            get {
                return ((string)(this["SepaExportDirectory"]));
            }
            set {
                this["SepaExportDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UseTimeGuardSafeScan {
            get {
                return ((bool)(this["UseTimeGuardSafeScan"]));
            }
            set {
                this["UseTimeGuardSafeScan"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string TimeGuardSafeScanDb {
            get {
                return ((string)(this["TimeGuardSafeScanDb"]));
            }
            set {
                this["TimeGuardSafeScanDb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int DefaultKommunikationsart {
            get {
                return ((int)(this["DefaultKommunikationsart"]));
            }
            set {
                this["DefaultKommunikationsart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DatevImportDirectory {
            get {
                return ((string)(this["DatevImportDirectory"]));
            }
            set {
                this["DatevImportDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string DatevExportDirectory {
            get {
                return ((string)(this["DatevExportDirectory"]));
            }
            set {
                this["DatevExportDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintPrinterSettingsUseTempFolder {
            get {
                return ((bool)(this["PrintPrinterSettingsUseTempFolder"]));
            }
            set {
                this["PrintPrinterSettingsUseTempFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrintPrinterSettingsSpecialFolder {
            get {
                return ((string)(this["PrintPrinterSettingsSpecialFolder"]));
            }
            set {
                this["PrintPrinterSettingsSpecialFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintPrinterSettingsUseSpecialFolder {
            get {
                return ((bool)(this["PrintPrinterSettingsUseSpecialFolder"]));
            }
            set {
                this["PrintPrinterSettingsUseSpecialFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseGroupSpecificSettings {
            get {
                return ((bool)(this["UseGroupSpecificSettings"]));
            }
            set {
                this["UseGroupSpecificSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool ZVShowKÜAufgaben {
            get {
                return ((bool)(this["ZVShowKÜAufgaben"]));
            }
            set {
                this["ZVShowKÜAufgaben"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FilterAsyncModeEnabled {
            get {
                return ((bool)(this["FilterAsyncModeEnabled"]));
            }
            set {
                this["FilterAsyncModeEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool DokuPaneVisible {
            get {
                return ((bool)(this["DokuPaneVisible"]));
            }
            set {
                this["DokuPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UpgradedLayoutTo_7_0 {
            get {
                return ((bool)(this["UpgradedLayoutTo_7_0"]));
            }
            set {
                this["UpgradedLayoutTo_7_0"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string RibbonQatState {
            get {
                return ((string)(this["RibbonQatState"]));
            }
            set {
                this["RibbonQatState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool SmallContentTab {
            get {
                return ((bool)(this["SmallContentTab"]));
            }
            set {
                this["SmallContentTab"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool TimeGuardSyncWithAwList {
            get {
                return ((bool)(this["TimeGuardSyncWithAwList"]));
            }
            set {
                this["TimeGuardSyncWithAwList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool HelpPaneVisible {
            get {
                return ((bool)(this["HelpPaneVisible"]));
            }
            set {
                this["HelpPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SyncActivAuftragWithFilter {
            get {
                return ((bool)(this["SyncActivAuftragWithFilter"]));
            }
            set {
                this["SyncActivAuftragWithFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SyncActivAuftragWithActivTn {
            get {
                return ((bool)(this["SyncActivAuftragWithActivTn"]));
            }
            set {
                this["SyncActivAuftragWithActivTn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseFutureQueries {
            get {
                return ((bool)(this["UseFutureQueries"]));
            }
            set {
                this["UseFutureQueries"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AWKorrekturfunktion {
            get {
                return ((bool)(this["AWKorrekturfunktion"]));
            }
            set {
                this["AWKorrekturfunktion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool BamfShowNoteDatenaktualität {
            get {
                return ((bool)(this["BamfShowNoteDatenaktualität"]));
            }
            set {
                this["BamfShowNoteDatenaktualität"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool BamfShowNoteDatenqualität {
            get {
                return ((bool)(this["BamfShowNoteDatenqualität"]));
            }
            set {
                this["BamfShowNoteDatenqualität"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AWRowSelecting {
            get {
                return ((bool)(this["AWRowSelecting"]));
            }
            set {
                this["AWRowSelecting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AWColumnSelecting {
            get {
                return ((bool)(this["AWColumnSelecting"]));
            }
            set {
                this["AWColumnSelecting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PrintPrinterSettingsDelayTableHeader {
            get {
                return ((bool)(this["PrintPrinterSettingsDelayTableHeader"]));
            }
            set {
                this["PrintPrinterSettingsDelayTableHeader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AWKeyboardFastSave {
            get {
                return ((bool)(this["AWKeyboardFastSave"]));
            }
            set {
                this["AWKeyboardFastSave"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool RibbonAutoHideMode {
            get {
                return ((bool)(this["RibbonAutoHideMode"]));
            }
            set {
                this["RibbonAutoHideMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string WorkspaceRibbon {
            get {
                return ((string)(this["WorkspaceRibbon"]));
            }
            set {
                this["WorkspaceRibbon"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string WorkspaceDocking {
            get {
                return ((string)(this["WorkspaceDocking"]));
            }
            set {
                this["WorkspaceDocking"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string TnFilterSettings2 {
            get {
                return ((string)(this["TnFilterSettings2"]));
            }
            set {
                this["TnFilterSettings2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.updates.example")]
        public string UpdateServiceAddress {
            get {
                return ((string)(this["UpdateServiceAddress"]));
            }
            set {
                this["UpdateServiceAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotKeys {
            get {
                return ((string)(this["HotKeys"]));
            }
            set {
                this["HotKeys"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Priletra.common.SerializableStringDictionary GridSettings {
            get {
                return ((global::Priletra.common.SerializableStringDictionary)(this["GridSettings"]));
            }
            set {
                this["GridSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Priletra.common.SerializableStringDictionary GridSettingsGlobal {
            get {
                return ((global::Priletra.common.SerializableStringDictionary)(this["GridSettingsGlobal"]));
            }
            set {
                this["GridSettingsGlobal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool LinkPaneVisible {
            get {
                return ((bool)(this["LinkPaneVisible"]));
            }
            set {
                this["LinkPaneVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool SpellcheckingAsYouType {
            get {
                return ((bool)(this["SpellcheckingAsYouType"]));
            }
            set {
                this["SpellcheckingAsYouType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SpellcheckingOptions {
            get {
                return ((string)(this["SpellcheckingOptions"]));
            }
            set {
                this["SpellcheckingOptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NONE")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string LastVisibleCalendars {
            get {
                return ((string)(this["LastVisibleCalendars"]));
            }
            set {
                this["LastVisibleCalendars"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool CheckDoubleReferenzNr {
            get {
                return ((bool)(this["CheckDoubleReferenzNr"]));
            }
            set {
                this["CheckDoubleReferenzNr"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TouchOverlap")]
        public global::DevExpress.Xpf.Core.ScrollBarMode ScrollBarMode {
            get {
                return ((global::DevExpress.Xpf.Core.ScrollBarMode)(this["ScrollBarMode"]));
            }
            set {
                this["ScrollBarMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool LeistungenStandardOpen {
            get {
                return ((bool)(this["LeistungenStandardOpen"]));
            }
            set {
                this["LeistungenStandardOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool LeistungenAbrechnungOpen {
            get {
                return ((bool)(this["LeistungenAbrechnungOpen"]));
            }
            set {
                this["LeistungenAbrechnungOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool LeistungenLBRDataOpen {
            get {
                return ((bool)(this["LeistungenLBRDataOpen"]));
            }
            set {
                this["LeistungenLBRDataOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableAsyncExecution {
            get {
                return ((bool)(this["EnableAsyncExecution"]));
            }
            set {
                this["EnableAsyncExecution"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowParallelExecuten {
            get {
                return ((bool)(this["AllowParallelExecuten"]));
            }
            set {
                this["AllowParallelExecuten"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int MaxExecutionAttempts {
            get {
                return ((int)(this["MaxExecutionAttempts"]));
            }
            set {
                this["MaxExecutionAttempts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ShowAbove")]
        public global::DevExpress.Xpf.Ribbon.RibbonQuickAccessToolbarShowMode RibbonToolbarShowMode {
            get {
                return ((global::DevExpress.Xpf.Ribbon.RibbonQuickAccessToolbarShowMode)(this["RibbonToolbarShowMode"]));
            }
            set {
                this["RibbonToolbarShowMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradeCommonToRegistry {
            get {
                return ((bool)(this["UpgradeCommonToRegistry"]));
            }
            set {
                this["UpgradeCommonToRegistry"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UpgradeRoamingToRegistry {
            get {
                return ((bool)(this["UpgradeRoamingToRegistry"]));
            }
            set {
                this["UpgradeRoamingToRegistry"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableAsyncExecution2 {
            get {
                return ((bool)(this["EnableAsyncExecution2"]));
            }
            set {
                this["EnableAsyncExecution2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AllowParallelExecution2 {
            get {
                return ((bool)(this["AllowParallelExecution2"]));
            }
            set {
                this["AllowParallelExecution2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AWFastTextRender {
            get {
                return ((bool)(this["AWFastTextRender"]));
            }
            set {
                this["AWFastTextRender"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Priletra.common.SerializableStringDictionary TaskBarList {
            get {
                return ((global::Priletra.common.SerializableStringDictionary)(this["TaskBarList"]));
            }
            set {
                this["TaskBarList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int TaskBarListMaxItems {
            get {
                return ((int)(this["TaskBarListMaxItems"]));
            }
            set {
                this["TaskBarListMaxItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GetTfsStatusOnOpen {
            get {
                return ((bool)(this["GetTfsStatusOnOpen"]));
            }
            set {
                this["GetTfsStatusOnOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fehler- und Problembehebung")]
        public string TFSBugParentWorkItemTitle {
            get {
                return ((string)(this["TFSBugParentWorkItemTitle"]));
            }
            set {
                this["TFSBugParentWorkItemTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://tfs.example:8080/tfs/priletra")]
        public string TFSserver {
            get {
                return ((string)(this["TFSserver"]));
            }
            set {
                this["TFSserver"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Priletra.life")]
        public string TFSProjectName {
            get {
                return ((string)(this["TFSProjectName"]));
            }
            set {
                this["TFSProjectName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("User Stories")]
        public string TFSTaskParentWorkItemTitle {
            get {
                return ((string)(this["TFSTaskParentWorkItemTitle"]));
            }
            set {
                this["TFSTaskParentWorkItemTitle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int MaxCategoryCount {
            get {
                return ((int)(this["MaxCategoryCount"]));
            }
            set {
                this["MaxCategoryCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowInstantCategoryDialog {
            get {
                return ((bool)(this["ShowInstantCategoryDialog"]));
            }
            set {
                this["ShowInstantCategoryDialog"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public double AwZoomFaktor {
            get {
                return ((double)(this["AwZoomFaktor"]));
            }
            set {
                this["AwZoomFaktor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableHtmlCompression {
            get {
                return ((bool)(this["EnableHtmlCompression"]));
            }
            set {
                this["EnableHtmlCompression"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SgaStartRegistredApp {
            get {
                return ((bool)(this["SgaStartRegistredApp"]));
            }
            set {
                this["SgaStartRegistredApp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SgaWizSkipStartPage {
            get {
                return ((bool)(this["SgaWizSkipStartPage"]));
            }
            set {
                this["SgaWizSkipStartPage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string CardPrinterSettings {
            get {
                return ((string)(this["CardPrinterSettings"]));
            }
            set {
                this["CardPrinterSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int SettingsVersionCommon {
            get {
                return ((int)(this["SettingsVersionCommon"]));
            }
            set {
                this["SettingsVersionCommon"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int SettingsVersionRoaming {
            get {
                return ((int)(this["SettingsVersionRoaming"]));
            }
            set {
                this["SettingsVersionRoaming"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SgaEditDoc {
            get {
                return ((bool)(this["SgaEditDoc"]));
            }
            set {
                this["SgaEditDoc"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SwitchAllowFileAccessFromFiles {
            get {
                return ((bool)(this["SwitchAllowFileAccessFromFiles"]));
            }
            set {
                this["SwitchAllowFileAccessFromFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SwitchDisableWebSecurity {
            get {
                return ((bool)(this["SwitchDisableWebSecurity"]));
            }
            set {
                this["SwitchDisableWebSecurity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int DefaultVisibleZV {
            get {
                return ((int)(this["DefaultVisibleZV"]));
            }
            set {
                this["DefaultVisibleZV"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Slow")]
        public global::Priletra.Setup.Helper.Update.Enums.AutoUpdateMode UpdateModus {
            get {
                return ((global::Priletra.Setup.Helper.Update.Enums.AutoUpdateMode)(this["UpdateModus"]));
            }
            set {
                this["UpdateModus"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SgaPrintIndividualDocuments {
            get {
                return ((bool)(this["SgaPrintIndividualDocuments"]));
            }
            set {
                this["SgaPrintIndividualDocuments"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BrowserDebug {
            get {
                return ((bool)(this["BrowserDebug"]));
            }
            set {
                this["BrowserDebug"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::System.Collections.Specialized.StringDictionary GridAppeareancesLocal {
            get {
                return ((global::System.Collections.Specialized.StringDictionary)(this["GridAppeareancesLocal"]));
            }
            set {
                this["GridAppeareancesLocal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringDictionary GridAppeareancesGlobal {
            get {
                return ((global::System.Collections.Specialized.StringDictionary)(this["GridAppeareancesGlobal"]));
            }
            set {
                this["GridAppeareancesGlobal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string CalendarViewIndex {
            get {
                return ((string)(this["CalendarViewIndex"]));
            }
            set {
                this["CalendarViewIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string SchedulerDockSettings {
            get {
                return ((string)(this["SchedulerDockSettings"]));
            }
            set {
                this["SchedulerDockSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office2019Colorful")]
        public string AppTheme {
            get {
                return ((string)(this["AppTheme"]));
            }
            set {
                this["AppTheme"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateModusFixed {
            get {
                return ((bool)(this["UpdateModusFixed"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateModus_GPC {
            get {
                return ((bool)(this["UpdateModus_GPC"]));
            }
            set {
                this["UpdateModus_GPC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateServiceAddress_GPC {
            get {
                return ((bool)(this["UpdateServiceAddress_GPC"]));
            }
            set {
                this["UpdateServiceAddress_GPC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyServerWeb_GPC {
            get {
                return ((bool)(this["ProxyServerWeb_GPC"]));
            }
            set {
                this["ProxyServerWeb_GPC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdateModusServer {
            get {
                return ((string)(this["UpdateModusServer"]));
            }
            set {
                this["UpdateModusServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateModusServer_GPC {
            get {
                return ((bool)(this["UpdateModusServer_GPC"]));
            }
            set {
                this["UpdateModusServer_GPC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://feeds.example/rss/intern")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string RssInfoFeedUrl {
            get {
                return ((string)(this["RssInfoFeedUrl"]));
            }
            set {
                this["RssInfoFeedUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool SchedulerAlwaysLoadAllAppointments {
            get {
                return ((bool)(this["SchedulerAlwaysLoadAllAppointments"]));
            }
            set {
                this["SchedulerAlwaysLoadAllAppointments"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int SchedulerLoadAppointmentsFromPastMonth {
            get {
                return ((int)(this["SchedulerLoadAppointmentsFromPastMonth"]));
            }
            set {
                this["SchedulerLoadAppointmentsFromPastMonth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int SchedulerLoadAppointmentsInFutureMonth {
            get {
                return ((int)(this["SchedulerLoadAppointmentsInFutureMonth"]));
            }
            set {
                this["SchedulerLoadAppointmentsInFutureMonth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualMonth")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodTypeFaktura {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodTypeFaktura"]));
            }
            set {
                this["LastPeriodTypeFaktura"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualYearMinus1")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodTypeStatistikMap {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodTypeStatistikMap"]));
            }
            set {
                this["LastPeriodTypeStatistikMap"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Tnv")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodLeistungenTn {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodLeistungenTn"]));
            }
            set {
                this["LastPeriodLeistungenTn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualMonth")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodLeistungen {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodLeistungen"]));
            }
            set {
                this["LastPeriodLeistungen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AdressBuchView {
            get {
                return ((string)(this["AdressBuchView"]));
            }
            set {
                this["AdressBuchView"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualMonth")]
        public global::Raldero.Components.Editors.PeriodType LastPeriodBeiträge {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodBeiträge"]));
            }
            set {
                this["LastPeriodBeiträge"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool EnableQtTokenizer {
            get {
                return ((bool)(this["EnableQtTokenizer"]));
            }
            set {
                this["EnableQtTokenizer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int CommonCacheTime {
            get {
                return ((int)(this["CommonCacheTime"]));
            }
            set {
                this["CommonCacheTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualMonth")]
        public global::Raldero.Components.Editors.PeriodType LastPeriodTypeStatistik {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodTypeStatistik"]));
            }
            set {
                this["LastPeriodTypeStatistik"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LastShowEmptyEntriesStatistik {
            get {
                return ((bool)(this["LastShowEmptyEntriesStatistik"]));
            }
            set {
                this["LastShowEmptyEntriesStatistik"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LastShowNullEntriesStatistik {
            get {
                return ((bool)(this["LastShowNullEntriesStatistik"]));
            }
            set {
                this["LastShowNullEntriesStatistik"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CreateNewTaskItemOnNewLine {
            get {
                return ((bool)(this["CreateNewTaskItemOnNewLine"]));
            }
            set {
                this["CreateNewTaskItemOnNewLine"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableUiAutomations {
            get {
                return ((bool)(this["EnableUiAutomations"]));
            }
            set {
                this["EnableUiAutomations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Infrastructure.Collections.NestedStringDictionary OutlookSyncCalendars {
            get {
                return ((global::Raldero.Infrastructure.Collections.NestedStringDictionary)(this["OutlookSyncCalendars"]));
            }
            set {
                this["OutlookSyncCalendars"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int OutlookSyncDelay {
            get {
                return ((int)(this["OutlookSyncDelay"]));
            }
            set {
                this["OutlookSyncDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string SchedulerStorageFile {
            get {
                return ((string)(this["SchedulerStorageFile"]));
            }
            set {
                this["SchedulerStorageFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LastPraticalAwSyncSetting {
            get {
                return ((bool)(this["LastPraticalAwSyncSetting"]));
            }
            set {
                this["LastPraticalAwSyncSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LastAuBescheinigungAwSyncSetting {
            get {
                return ((bool)(this["LastAuBescheinigungAwSyncSetting"]));
            }
            set {
                this["LastAuBescheinigungAwSyncSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LastCourseAwSyncSetting {
            get {
                return ((bool)(this["LastCourseAwSyncSetting"]));
            }
            set {
                this["LastCourseAwSyncSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSelectedKursnetAccount {
            get {
                return ((string)(this["LastSelectedKursnetAccount"]));
            }
            set {
                this["LastSelectedKursnetAccount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastSelectedRibbonProfile {
            get {
                return ((int)(this["LastSelectedRibbonProfile"]));
            }
            set {
                this["LastSelectedRibbonProfile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://feeds.example/rss/video")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string VideoFeedURL {
            get {
                return ((string)(this["VideoFeedURL"]));
            }
            set {
                this["VideoFeedURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool GridDefaultAutoWrapping {
            get {
                return ((bool)(this["GridDefaultAutoWrapping"]));
            }
            set {
                this["GridDefaultAutoWrapping"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int UiFrameRate {
            get {
                return ((int)(this["UiFrameRate"]));
            }
            set {
                this["UiFrameRate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public string XmlRechnungExportDirectory {
            get {
                return ((string)(this["XmlRechnungExportDirectory"]));
            }
            set {
                this["XmlRechnungExportDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool ComboBoxAllowSpinOnMouseWheel {
            get {
                return ((bool)(this["ComboBoxAllowSpinOnMouseWheel"]));
            }
            set {
                this["ComboBoxAllowSpinOnMouseWheel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool PrintUseLegacyPDFExporter {
            get {
                return ((bool)(this["PrintUseLegacyPDFExporter"]));
            }
            set {
                this["PrintUseLegacyPDFExporter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WYSIWYG")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::DevExpress.Export.ExportType GridDefaultExportType {
            get {
                return ((global::DevExpress.Export.ExportType)(this["GridDefaultExportType"]));
            }
            set {
                this["GridDefaultExportType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Standard")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::DevExpress.Export.LayoutMode GridDefaultLayoutMode {
            get {
                return ((global::DevExpress.Export.LayoutMode)(this["GridDefaultLayoutMode"]));
            }
            set {
                this["GridDefaultLayoutMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool GridExportTechData {
            get {
                return ((bool)(this["GridExportTechData"]));
            }
            set {
                this["GridExportTechData"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool GridExportRowNo {
            get {
                return ((bool)(this["GridExportRowNo"]));
            }
            set {
                this["GridExportRowNo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int TokenValidationClockSkew {
            get {
                return ((int)(this["TokenValidationClockSkew"]));
            }
            set {
                this["TokenValidationClockSkew"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VerlaufsErfolgskontrolle")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Types.Enums.Eintragstypen DokuLetzteEintragsart {
            get {
                return ((global::Raldero.Types.Enums.Eintragstypen)(this["DokuLetzteEintragsart"]));
            }
            set {
                this["DokuLetzteEintragsart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceMatchCase {
            get {
                return ((bool)(this["WordReplaceMatchCase"]));
            }
            set {
                this["WordReplaceMatchCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceFindWholeWordsOnly {
            get {
                return ((bool)(this["WordReplaceFindWholeWordsOnly"]));
            }
            set {
                this["WordReplaceFindWholeWordsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceLegacyMode {
            get {
                return ((bool)(this["WordReplaceLegacyMode"]));
            }
            set {
                this["WordReplaceLegacyMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceIgnoreDeleted {
            get {
                return ((bool)(this["WordReplaceIgnoreDeleted"]));
            }
            set {
                this["WordReplaceIgnoreDeleted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceIgnoreFields {
            get {
                return ((bool)(this["WordReplaceIgnoreFields"]));
            }
            set {
                this["WordReplaceIgnoreFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceIgnoreInserted {
            get {
                return ((bool)(this["WordReplaceIgnoreInserted"]));
            }
            set {
                this["WordReplaceIgnoreInserted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceSmartParagraphBreakReplacement {
            get {
                return ((bool)(this["WordReplaceSmartParagraphBreakReplacement"]));
            }
            set {
                this["WordReplaceSmartParagraphBreakReplacement"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceUseLegacyOrder {
            get {
                return ((bool)(this["WordReplaceUseLegacyOrder"]));
            }
            set {
                this["WordReplaceUseLegacyOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordReplaceUseSubstitutions {
            get {
                return ((bool)(this["WordReplaceUseSubstitutions"]));
            }
            set {
                this["WordReplaceUseSubstitutions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindLegacyMode {
            get {
                return ((bool)(this["WordFindLegacyMode"]));
            }
            set {
                this["WordFindLegacyMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindMatchCase {
            get {
                return ((bool)(this["WordFindMatchCase"]));
            }
            set {
                this["WordFindMatchCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindWholeWordsOnly {
            get {
                return ((bool)(this["WordFindWholeWordsOnly"]));
            }
            set {
                this["WordFindWholeWordsOnly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindIgnoreDeleted {
            get {
                return ((bool)(this["WordFindIgnoreDeleted"]));
            }
            set {
                this["WordFindIgnoreDeleted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindIgnoreFields {
            get {
                return ((bool)(this["WordFindIgnoreFields"]));
            }
            set {
                this["WordFindIgnoreFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindIgnoreInserted {
            get {
                return ((bool)(this["WordFindIgnoreInserted"]));
            }
            set {
                this["WordFindIgnoreInserted"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindSmartParagraphBreakReplacement {
            get {
                return ((bool)(this["WordFindSmartParagraphBreakReplacement"]));
            }
            set {
                this["WordFindSmartParagraphBreakReplacement"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindUseLegacyOrder {
            get {
                return ((bool)(this["WordFindUseLegacyOrder"]));
            }
            set {
                this["WordFindUseLegacyOrder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool WordFindUseSubstitutions {
            get {
                return ((bool)(this["WordFindUseSubstitutions"]));
            }
            set {
                this["WordFindUseSubstitutions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool OfficeUnlinkFields {
            get {
                return ((bool)(this["OfficeUnlinkFields"]));
            }
            set {
                this["OfficeUnlinkFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool OfficeUpdateFields {
            get {
                return ((bool)(this["OfficeUpdateFields"]));
            }
            set {
                this["OfficeUpdateFields"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public int LastViewIndexFaktura {
            get {
                return ((int)(this["LastViewIndexFaktura"]));
            }
            set {
                this["LastViewIndexFaktura"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public double CalendarAppointmentWindowWidth {
            get {
                return ((double)(this["CalendarAppointmentWindowWidth"]));
            }
            set {
                this["CalendarAppointmentWindowWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double CalendarAppointmentWindowHeight {
            get {
                return ((double)(this["CalendarAppointmentWindowHeight"]));
            }
            set {
                this["CalendarAppointmentWindowHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public global::System.Windows.GridLength EmawPageGridWidth {
            get {
                return ((global::System.Windows.GridLength)(this["EmawPageGridWidth"]));
            }
            set {
                this["EmawPageGridWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PreloadResourcesOnStart {
            get {
                return ((bool)(this["PreloadResourcesOnStart"]));
            }
            set {
                this["PreloadResourcesOnStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("15")]
        public int SchedulerRefreshIntervalMinutes {
            get {
                return ((int)(this["SchedulerRefreshIntervalMinutes"]));
            }
            set {
                this["SchedulerRefreshIntervalMinutes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AsaOverviewGlossarIsExpanded {
            get {
                return ((bool)(this["AsaOverviewGlossarIsExpanded"]));
            }
            set {
                this["AsaOverviewGlossarIsExpanded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AsaContingentShowBothDebitorValues {
            get {
                return ((bool)(this["AsaContingentShowBothDebitorValues"]));
            }
            set {
                this["AsaContingentShowBothDebitorValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Auto")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Priletra.life.Content.Auftrag.Asa.AsaTimeUnit AsaContingentUnit {
            get {
                return ((global::Priletra.life.Content.Auftrag.Asa.AsaTimeUnit)(this["AsaContingentUnit"]));
            }
            set {
                this["AsaContingentUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LastThreeYears")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodTypeResourceVacancy {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodTypeResourceVacancy"]));
            }
            set {
                this["LastPeriodTypeResourceVacancy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Configuration.SettingsDescriptionAttribute("Diese Option ist wichtig, um die Platzierung von Texten in Umgebungen ohne Druckertre" +
            "iber (siehe LL_OPTION_PRINTERLESS) zu optimieren. Eine zu kleine Vergrößerung kann" +
            " zu \"schlechter\" Plazierungsgenauigkeit von Ausgaben füh-ren, eine zu große (Optio" +
            "nswert zwischen 72 und 2400) zu nicht ausgegebenen Objekten oder Teilen davon. Si" +
            "e sollten die Ergebnisse auf jeden Fall in der Zielumgebung prüfen. Werte: 0, 1, " +
            "2, 72-2400")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PrintVirtualScaling {
            get {
                return ((int)(this["PrintVirtualScaling"]));
            }
            set {
                this["PrintVirtualScaling"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool IsResourceOccupancyCalcActivated {
            get {
                return ((bool)(this["IsResourceOccupancyCalcActivated"]));
            }
            set {
                this["IsResourceOccupancyCalcActivated"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool ResourceOccupancyCountReservedAsBooked {
            get {
                return ((bool)(this["ResourceOccupancyCountReservedAsBooked"]));
            }
            set {
                this["ResourceOccupancyCountReservedAsBooked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool AsaContingentExportExternalTn {
            get {
                return ((bool)(this["AsaContingentExportExternalTn"]));
            }
            set {
                this["AsaContingentExportExternalTn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WorkspaceTokenOverview {
            get {
                return ((string)(this["WorkspaceTokenOverview"]));
            }
            set {
                this["WorkspaceTokenOverview"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ActualQuarter")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public global::Raldero.Components.Editors.PeriodType LastPeriodTypeTätigkeiten {
            get {
                return ((global::Raldero.Components.Editors.PeriodType)(this["LastPeriodTypeTätigkeiten"]));
            }
            set {
                this["LastPeriodTypeTätigkeiten"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool ToolTipsEnabled {
            get {
                return ((bool)(this["ToolTipsEnabled"]));
            }
            set {
                this["ToolTipsEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool RibbonToolTipsEnabled {
            get {
                return ((bool)(this["RibbonToolTipsEnabled"]));
            }
            set {
                this["RibbonToolTipsEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowEnhancedTokenList {
            get {
                return ((bool)(this["ShowEnhancedTokenList"]));
            }
            set {
                this["ShowEnhancedTokenList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool TemplateManagerShowFolderTree {
            get {
                return ((bool)(this["TemplateManagerShowFolderTree"]));
            }
            set {
                this["TemplateManagerShowFolderTree"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TemplateManagerLastSelectedFolderPath {
            get {
                return ((string)(this["TemplateManagerLastSelectedFolderPath"]));
            }
            set {
                this["TemplateManagerLastSelectedFolderPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        public bool ShowUnobservedTaskExceptions {
            get {
                return ((bool)(this["ShowUnobservedTaskExceptions"]));
            }
            set {
                this["ShowUnobservedTaskExceptions"] = value;
            }
        }
        
        internal bool PreventSaveSettings = true;
        
        /// <summary>
        /// Initializes the settings instance and sets up the registry provider.
        /// </summary>
        public Settings() {
            this.SettingChanging += MySettings_SettingChanging;

            var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            
            var groupBy = string.Empty;
            switch (executingAssembly.Name.ToLower()) {
                case "priletra.life": groupBy = "Priletra.life"; break;
                case "priletra.drive": groupBy = "Priletra.life"; break;
                case "priletra.text": groupBy = "Priletra.life"; break;
                default: break;
            }

            RegSettingsProvider = new Raldero.Components.SettingsProvider.RegistrySettingsProvider(groupBy);

            // Set registry provider as the default settings provider.
            this.Providers.Clear();
            this.Providers.Add(RegSettingsProvider);

            foreach (System.Configuration.SettingsProperty prop in this.Properties) {
                prop.Provider = RegSettingsProvider;
            }
        }

        internal void EnsureDatabaseSpecificSettings() {
            bool reload = false;
            var currentUserDb = Priletra.life.Identity.IdentityManager.User.DbName;
            var groupOverrideIsActive = !string.IsNullOrEmpty(RegSettingsProvider.Group);
            var switchToGroupSpecificSettings = UseGroupSpecificSettings && string.CompareOrdinal(RegSettingsProvider.Group, currentUserDb) != 0;
            var switchToStandardSettings = !this.UseGroupSpecificSettings && groupOverrideIsActive;

            if (switchToGroupSpecificSettings) {
                RegSettingsProvider.Group = currentUserDb;
                reload = true;
            } else if (switchToStandardSettings) { 
                RegSettingsProvider.Group = string.Empty;
                reload = true;
            }
            
            if (reload) {
                App.Settings.Reload();
            }
            
            ReloadGridSettings();
        }

        private static void ReloadGridSettings() {
            global::Raldero.Components.GridControl.GridControl.SettingsCollectionLocal = App.Settings.GridAppeareancesLocal ?? new();
            global::Raldero.Components.GridControl.GridControl.SettingsCollectionGlobal = App.Settings.GridAppeareancesGlobal ?? new();
        }

        /// <summary>Handles the SettingChanging event of the settings class.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Argument.</param>
        protected override void OnSettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
            base.OnSettingChanging(sender, e);
            SaveProperty(this.Properties[e.SettingName], e.NewValue);
        }

        /// <summary>
        /// Saves the changed property only to the registry provider.
        /// </summary>
        /// <param name="settingsProperty">The settings property to save.</param>
        /// <param name="NewValue">The new value of the settings property.</param>
        private void SaveProperty(System.Configuration.SettingsProperty settingsProperty, object NewValue) {
            if (!this.PreventSaveSettings) {
                var propVal = new System.Configuration.SettingsPropertyValue(settingsProperty) { PropertyValue = NewValue };

                var propValcol = new System.Configuration.SettingsPropertyValueCollection {
                    propVal
                };

                this.RegSettingsProvider.SetPropertyValues(new System.Configuration.SettingsContext(), propValcol);
            }
        }
        
        private void MySettings_SettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
            if (e.SettingName == nameof(UseGroupSpecificSettings) && !(bool)e.NewValue) {
                RegSettingsProvider.SetGroupSettingsAsDefault();
            }
        }
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
    }
}
