namespace Priletra.life {
    using Priletra.life.data;
    using System;
    using System.Linq;
    using Raldero.Types.Enums;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "18.9.0.0")]
    internal sealed class DbSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DbSettings defaultInstance = ((DbSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DbSettings())));
        
        public static DbSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Version {
            get {
                return ((int)(this["Version"]));
            }
            set {
                this["Version"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int MinimalPasswordLenght {
            get {
                return ((int)(this["MinimalPasswordLenght"]));
            }
            set {
                this["MinimalPasswordLenght"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int PingTime {
            get {
                return ((int)(this["PingTime"]));
            }
            set {
                this["PingTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MessageCheckFaktor {
            get {
                return ((int)(this["MessageCheckFaktor"]));
            }
            set {
                this["MessageCheckFaktor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SignUseTimestamp {
            get {
                return ((bool)(this["SignUseTimestamp"]));
            }
            set {
                this["SignUseTimestamp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SignTimestampServerURL {
            get {
                return ((string)(this["SignTimestampServerURL"]));
            }
            set {
                this["SignTimestampServerURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SignTimestampServerUsername {
            get {
                return ((string)(this["SignTimestampServerUsername"]));
            }
            set {
                this["SignTimestampServerUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SignTimestampServerUsersec {
            get {
                return ((string)(this["SignTimestampServerUsersec"]));
            }
            set {
                this["SignTimestampServerUsersec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TimeLessNachbetreuung {
            get {
                return ((bool)(this["TimeLessNachbetreuung"]));
            }
            set {
                this["TimeLessNachbetreuung"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int EmawMessageCheckFaktor {
            get {
                return ((int)(this["EmawMessageCheckFaktor"]));
            }
            set {
                this["EmawMessageCheckFaktor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int NachbetreuungMonth {
            get {
                return ((int)(this["NachbetreuungMonth"]));
            }
            set {
                this["NachbetreuungMonth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int NachbetreuungDays {
            get {
                return ((int)(this["NachbetreuungDays"]));
            }
            set {
                this["NachbetreuungDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SchedulerUsesOwnDialogs {
            get {
                return ((bool)(this["SchedulerUsesOwnDialogs"]));
            }
            set {
                this["SchedulerUsesOwnDialogs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WartetLikeAktiv {
            get {
                return ((bool)(this["WartetLikeAktiv"]));
            }
            set {
                this["WartetLikeAktiv"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SQL_Asynchron {
            get {
                return ((bool)(this["SQL_Asynchron"]));
            }
            set {
                this["SQL_Asynchron"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SQL_Sequentiell {
            get {
                return ((bool)(this["SQL_Sequentiell"]));
            }
            set {
                this["SQL_Sequentiell"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public uint SQL_RetryCount {
            get {
                return ((uint)(this["SQL_RetryCount"]));
            }
            set {
                this["SQL_RetryCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://login.eservice-drv.de/SPoC/ExtraService")]
        public string LbrProductiveServerAddress {
            get {
                return ((string)(this["LbrProductiveServerAddress"]));
            }
            set {
                this["LbrProductiveServerAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://login.eservicet-drv.de/SPoC/ExtraService")]
        public string LbrTestServerAddress {
            get {
                return ((string)(this["LbrTestServerAddress"]));
            }
            set {
                this["LbrTestServerAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office365_2019")]
        public PasswordGenerationStrategies PasswordGenerationStrategy {
            get {
                return ((PasswordGenerationStrategies)(this["PasswordGenerationStrategy"]));
            }
            set {
                this["PasswordGenerationStrategy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Q;O;o;0;l;I")]
        public string PasswordForbiddenPhrases {
            get {
                return ((string)(this["PasswordForbiddenPhrases"]));
            }
            set {
                this["PasswordForbiddenPhrases"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int PasswordLength {
            get {
                return ((int)(this["PasswordLength"]));
            }
            set {
                this["PasswordLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PasswordCheckCompromising {
            get {
                return ((bool)(this["PasswordCheckCompromising"]));
            }
            set {
                this["PasswordCheckCompromising"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://info.example")]
        public string PriletraInfoUrl {
            get {
                return ((string)(this["PriletraInfoUrl"]));
            }
            set {
                this["PriletraInfoUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://info.example/Data/Alias.xml")]
        public string PriletraInfoDataUrl {
            get {
                return ((string)(this["PriletraInfoDataUrl"]));
            }
            set {
                this["PriletraInfoDataUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://info.example/#{0}")]
        public string PriletraInfoLinkSchema {
            get {
                return ((string)(this["PriletraInfoLinkSchema"]));
            }
            set {
                this["PriletraInfoLinkSchema"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<BING_RELEASE_API_KEY>")]
        public string BingReleaseApiKey {
            get {
                return ((string)(this["BingReleaseApiKey"]));
            }
            set {
                this["BingReleaseApiKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<BING_DEBUG_API_KEY>")]
        public string BingDebugApiKey {
            get {
                return ((string)(this["BingDebugApiKey"]));
            }
            set {
                this["BingDebugApiKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BingMapsDeactivated {
            get {
                return ((bool)(this["BingMapsDeactivated"]));
            }
            set {
                this["BingMapsDeactivated"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BingMapsUseDebugKey {
            get {
                return ((bool)(this["BingMapsUseDebugKey"]));
            }
            set {
                this["BingMapsUseDebugKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:15:00")]
        public global::System.TimeSpan EmawInfoCheckInterval {
            get {
                return ((global::System.TimeSpan)(this["EmawInfoCheckInterval"]));
            }
            set {
                this["EmawInfoCheckInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int EmawInfoInitialDelay {
            get {
                return ((int)(this["EmawInfoInitialDelay"]));
            }
            set {
                this["EmawInfoInitialDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int MessagesInfoInitialDelay {
            get {
                return ((int)(this["MessagesInfoInitialDelay"]));
            }
            set {
                this["MessagesInfoInitialDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int ResourceRefreshDelay {
            get {
                return ((int)(this["ResourceRefreshDelay"]));
            }
            set {
                this["ResourceRefreshDelay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan MessagesInfoCheckInterval {
            get {
                return ((global::System.TimeSpan)(this["MessagesInfoCheckInterval"]));
            }
            set {
                this["MessagesInfoCheckInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisposeObjectsOnClosePage {
            get {
                return ((bool)(this["DisposeObjectsOnClosePage"]));
            }
            set {
                this["DisposeObjectsOnClosePage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseWorktimeInDeliverables {
            get {
                return ((bool)(this["UseWorktimeInDeliverables"]));
            }
            set {
                this["UseWorktimeInDeliverables"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\#(?<Platzhalter>[\\w-]+)(?:\\(\\s*(?<PlatzhalterParameter>(?:[^\"„“; ()]*|[\"" +
            "„“][^\"„“]*[\"„“])(?:\\s*;\\s*(?:[^\"„“;()]*|[\"„“][^\"„“]*[\"„“]))*" +
            ")\\s*\\))?(\\.(?<Eigenschaft>[\\w-]+(?:\\(\\s*(?:[^\"„“;()]*|[\"„“][^\"" +
            "„“]*[\"„“])(?:\\s*;\\s*(?:[^\"„“;()]*|[\"„“][^\"„“]*[\"„“])" +
            ")*\\s*\\))?))*(?:\\(\\s*(?<FormatParameter>(?:[^\"„“" +
            ";()]*|[\"„“][^\"„“]*[\"„“])(?:\\s*;\\s*(?:[^\"„“;()]*|" +
            "[\"„“][^\"„“]*[\"„“]))*)\\s*\\))*")]
        public string TokenizerDetermineExpression {
            get {
                return ((string)(this["TokenizerDetermineExpression"]));
            }
            set {
                this["TokenizerDetermineExpression"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(?<=\\.|^|\\))[\\w-]*(\\((?:[^\"„“)]*|[\"„“][^\"„“]*[\"„“])(?:\\s*;\\s" +
            "*(?:[^\"„“)]*|[\"„“][^\"„“]*[\"„“]))*\\))?(?=\\.|$|(?<=\\))\\()")]
        public string TokenizerSplitExpression {
            get {
                return ((string)(this["TokenizerSplitExpression"]));
            }
            set {
                this["TokenizerSplitExpression"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int TokenizerReplaceTimeOutMsec {
            get {
                return ((int)(this["TokenizerReplaceTimeOutMsec"]));
            }
            set {
                this["TokenizerReplaceTimeOutMsec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int TokenizerMatchTimeOutSec {
            get {
                return ((int)(this["TokenizerMatchTimeOutSec"]));
            }
            set {
                this["TokenizerMatchTimeOutSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webservice.example/api/")]
        public string WebServiceAddress {
            get {
                return ((string)(this["WebServiceAddress"]));
            }
            set {
                this["WebServiceAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webservice.example/Aka/")]
        public string AkaAddress {
            get {
                return ((string)(this["AkaAddress"]));
            }
            set {
                this["AkaAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NtpActive {
            get {
                return ((bool)(this["NtpActive"]));
            }
            set {
                this["NtpActive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int NtpSendTimeout {
            get {
                return ((int)(this["NtpSendTimeout"]));
            }
            set {
                this["NtpSendTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int NtpReceiveTimeout {
            get {
                return ((int)(this["NtpReceiveTimeout"]));
            }
            set {
                this["NtpReceiveTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LibrarySkipCheckingMemoryUsage {
            get {
                return ((bool)(this["LibrarySkipCheckingMemoryUsage"]));
            }
            set {
                this["LibrarySkipCheckingMemoryUsage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EmawSignatureEnabled {
            get {
                return ((bool)(this["EmawSignatureEnabled"]));
            }
            set {
                this["EmawSignatureEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmawSendVersion {
            get {
                return ((string)(this["EmawSendVersion"]));
            }
            set {
                this["EmawSendVersion"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AiEnabled {
            get {
                return ((bool)(this["AiEnabled"]));
            }
            set {
                this["AiEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AiEnabledForAllClients {
            get {
                return ((bool)(this["AiEnabledForAllClients"]));
            }
            set {
                this["AiEnabledForAllClients"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AiSpecificResourceId {
            get {
                return ((string)(this["AiSpecificResourceId"]));
            }
            set {
                this["AiSpecificResourceId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Priletra.life.data.DbSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AiSpecificDeploymentName {
            get {
                return ((string)(this["AiSpecificDeploymentName"]));
            }
            set {
                this["AiSpecificDeploymentName"] = value;
            }
        }
        
        public bool HasSettingsLoaded() {
            return this.PropertyValues.OfType<global::System.Configuration.SettingsPropertyValue>().Any();
        }
    }
}
