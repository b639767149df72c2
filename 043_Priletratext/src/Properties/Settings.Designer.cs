namespace Priletra.text.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        private readonly Raldero.Components.SettingsProvider.RegistrySettingsProvider RegSettingsProvider;
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WebServiceAddress {
            get {
                return ((string)(this["WebServiceAddress"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string AutoLoginSec {
            get {
                return ((string)(this["AutoLoginSec"]));
            }
            set {
                this["AutoLoginSec"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string AutoLoginUser {
            get {
                return ((string)(this["AutoLoginUser"]));
            }
            set {
                this["AutoLoginUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyServerWebPort {
            get {
                return ((string)(this["ProxyServerWebPort"]));
            }
            set {
                this["ProxyServerWebPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ProxyServerWebAuthentication {
            get {
                return ((bool)(this["ProxyServerWebAuthentication"]));
            }
            set {
                this["ProxyServerWebAuthentication"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ProxyServerWeb {
            get {
                return ((bool)(this["ProxyServerWeb"]));
            }
            set {
                this["ProxyServerWeb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QTisDocked {
            get {
                return ((bool)(this["QTisDocked"]));
            }
            set {
                this["QTisDocked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool QTisTopmost {
            get {
                return ((bool)(this["QTisTopmost"]));
            }
            set {
                this["QTisTopmost"] = value;
            }
        }
        
        internal bool PreventSaveSettings = true;

        public Settings() {
            System.Reflection.AssemblyName ExecutingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            string RegistrySettingsSubDir = string.Empty;
            if (ExecutingAssemblyName.Name.ToLower() == "priletra.life") {
                RegistrySettingsSubDir = "Priletra.life";
            } else if (ExecutingAssemblyName.Name.ToLower() == "priletra.drive") {
                RegistrySettingsSubDir = "Priletra.life";
            } else if (ExecutingAssemblyName.Name.ToLower() == "priletra.text") {
                RegistrySettingsSubDir = "Priletra.life";
            }
            this.RegSettingsProvider = new Raldero.Components.SettingsProvider.RegistrySettingsProvider(RegistrySettingsSubDir);

            this.Providers.Clear();
            this.Providers.Add(this.RegSettingsProvider);

            foreach(System.Configuration.SettingsProperty sp in this.Properties) {
                sp.Provider = this.RegSettingsProvider;
            }

            this.SettingChanging += this.MySettings_SettingChanging;
        }

        public static Settings App {
            get {
                return defaultInstance;
            }
        }

        protected override void OnSettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
            base.OnSettingChanging(sender, e);
            this.SaveProperty(this.Properties[e.SettingName], e.NewValue);
        }

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            base.OnPropertyChanged(sender, e);
            
        }

        private void SaveProperty(System.Configuration.SettingsProperty settingsProperty, object NewValue) {
            if (!this.PreventSaveSettings) {
                System.Configuration.SettingsPropertyValue propertyValue = new System.Configuration.SettingsPropertyValue(settingsProperty);
                propertyValue.PropertyValue = NewValue;
                System.Configuration.SettingsPropertyValueCollection myVal = new System.Configuration.SettingsPropertyValueCollection();
                myVal.Add(propertyValue);
                this.RegSettingsProvider.SetPropertyValues(new System.Configuration.SettingsContext(), myVal);
            }
        }

        public override void Save() {
            base.Save();
        }

        private void MySettings_SettingChanging(object sender, System.Configuration.SettingChangingEventArgs e) {
            if ((e.SettingName == "UseGroupSpecificSettings") && (!(System.Convert.ToBoolean(e.NewValue)))) {
                this.RegSettingsProvider.SetGroupSettingsAsDefault();
            }
        }
    }
}
