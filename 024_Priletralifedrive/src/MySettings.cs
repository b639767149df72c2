using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Raldero.Components.SettingsProvider;

namespace Priletra.life.drive
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal sealed class MySettings : ApplicationSettingsBase
    {
        private readonly RegistrySettingsProvider RegSettingsProvider;
        internal bool PreventSaveSettings = true;
        private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());
        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("https://api.vendor.example/Webservices/Priletra.Webservice/api/")]
        public string WebServiceAddress
        {
            get
            {
                return Conversions.ToString(this["WebServiceAddress"]);
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ActivationNo
        {
            get
            {
                return Conversions.ToString(this["ActivationNo"]);
            }
            set
            {
                this["ActivationNo"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ActivationSec
        {
            get
            {
                return Conversions.ToString(this["ActivationSec"]);
            }
            set
            {
                this["ActivationSec"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        [SettingsManageability(SettingsManageability.Roaming)]
        public string AutoLoginSec
        {
            get
            {
                return Conversions.ToString(this["AutoLoginSec"]);
            }
            set
            {
                this["AutoLoginSec"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyServerWebName
        {
            get
            {
                return Conversions.ToString(this["ProxyServerWebName"]);
            }
            set
            {
                this["ProxyServerWebName"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public string ProxyServerWebPort
        {
            get
            {
                return Conversions.ToString(this["ProxyServerWebPort"]);
            }
            set
            {
                this["ProxyServerWebPort"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyServerWebAuthentication
        {
            get
            {
                return Conversions.ToBoolean(this["ProxyServerWebAuthentication"]);
            }
            set
            {
                this["ProxyServerWebAuthentication"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyServerWebUser
        {
            get
            {
                return Conversions.ToString(this["ProxyServerWebUser"]);
            }
            set
            {
                this["ProxyServerWebUser"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyServerWebSec
        {
            get
            {
                return Conversions.ToString(this["ProxyServerWebSec"]);
            }
            set
            {
                this["ProxyServerWebSec"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ProxyServerWeb
        {
            get
            {
                return Conversions.ToBoolean(this["ProxyServerWeb"]);
            }
            set
            {
                this["ProxyServerWeb"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string DriveSettingsMandanten
        {
            get
            {
                return Conversions.ToString(this["DriveSettingsMandanten"]);
            }
            set
            {
                this["DriveSettingsMandanten"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("104857600")]
        public ulong DriveRAMCacheSize
        {
            get
            {
                return Conversions.ToULong(this["DriveRAMCacheSize"]);
            }
            set
            {
                this["DriveRAMCacheSize"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("524288000")]
        public ulong DriveHDDCacheSize
        {
            get
            {
                return Conversions.ToULong(this["DriveHDDCacheSize"]);
            }
            set
            {
                this["DriveHDDCacheSize"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("20000")]
        public int DriveFileSaveDelay
        {
            get
            {
                return Conversions.ToInteger(this["DriveFileSaveDelay"]);
            }
            set
            {
                this["DriveFileSaveDelay"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("40000")]
        public int DriveEmptyFileSaveDelay
        {
            get
            {
                return Conversions.ToInteger(this["DriveEmptyFileSaveDelay"]);
            }
            set
            {
                this["DriveEmptyFileSaveDelay"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string DriveCachePath
        {
            get
            {
                return Conversions.ToString(this["DriveCachePath"]);
            }
            set
            {
                this["DriveCachePath"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("10000")]
        public int DriveRenameFileDelay
        {
            get
            {
                return Conversions.ToInteger(this["DriveRenameFileDelay"]);
            }
            set
            {
                this["DriveRenameFileDelay"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("15000")]
        public int DriveMinVersionCheckTime
        {
            get
            {
                return Conversions.ToInteger(this["DriveMinVersionCheckTime"]);
            }
            set
            {
                this["DriveMinVersionCheckTime"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("300000")]
        public int DriveLibraryCheckTime
        {
            get
            {
                return Conversions.ToInteger(this["DriveLibraryCheckTime"]);
            }
            set
            {
                this["DriveLibraryCheckTime"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("600000")]
        public int DriveMandantenCheckTime
        {
            get
            {
                return Conversions.ToInteger(this["DriveMandantenCheckTime"]);
            }
            set
            {
                this["DriveMandantenCheckTime"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("*.jpg; *.jpeg; *.png; *.gif")]
        public string DriveOfflineSimulationsfilter
        {
            get
            {
                return Conversions.ToString(this["DriveOfflineSimulationsfilter"]);
            }
            set
            {
                this["DriveOfflineSimulationsfilter"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("3")]
        public int BackgroundLoadingMode
        {
            get
            {
                return Conversions.ToInteger(this["BackgroundLoadingMode"]);
            }
            set
            {
                this["BackgroundLoadingMode"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool CacheLogAktiv
        {
            get
            {
                return Conversions.ToBoolean(this["CacheLogAktiv"]);
            }
            set
            {
                this["CacheLogAktiv"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AllowAutoLogin
        {
            get
            {
                return Conversions.ToBoolean(this["AllowAutoLogin"]);
            }
            set
            {
                this["AllowAutoLogin"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("209715200")]
        public ulong DriveMinFreeSpace
        {
            get
            {
                return Conversions.ToULong(this["DriveMinFreeSpace"]);
            }
            set
            {
                this["DriveMinFreeSpace"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("6.0.0")]
        public string SoftwareVersion
        {
            get
            {
                return Conversions.ToString(this["SoftwareVersion"]);
            }
            set
            {
                this["SoftwareVersion"] = value;
            }
        }

        [UserScopedSetting]
        [SettingsProviderAttribute(typeof(RegistrySettingsProvider))]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseGroupSpecificSettings
        {
            get
            {
                return Conversions.ToBoolean(this["UseGroupSpecificSettings"]);
            }
            set
            {
                this["UseGroupSpecificSettings"] = value;
            }
        }

        public MySettings()
        {
            this.SettingChanging += MySettings_SettingChanging;
            this.PreventSaveSettings = true;
            AssemblyName assName = Assembly.GetExecutingAssembly().GetName();
            string str = string.Empty;
            string str1 = assName.Name.ToLower();
            if (Operators.CompareString(str1, "priletra.life", false) == 0
                || Operators.CompareString(str1, "priletra.drive", false) == 0
                || Operators.CompareString(str1, "priletra.text", false) == 0)
            {
                str = "Priletra.life";
            }
            this.RegSettingsProvider = new RegistrySettingsProvider(str);
            this.Providers.Clear();
            this.Providers.Add(this.RegSettingsProvider);
            foreach (SettingsProperty prop in this.Properties)
            {
                prop.Provider = this.RegSettingsProvider;
            }
        }

        public static MySettings App
        {
            get
            {
                return defaultInstance;
            }
        }

        protected override void OnSettingChanging(object sender, SettingChangingEventArgs e)
        {
            base.OnSettingChanging(RuntimeHelpers.GetObjectValue(sender), e);
            this.SaveProperty(this.Properties[e.SettingName], RuntimeHelpers.GetObjectValue(e.NewValue));
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void SaveProperty(SettingsProperty settingsProperty, object NewValue)
        {
            if (!this.PreventSaveSettings)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(settingsProperty);
                value.PropertyValue = RuntimeHelpers.GetObjectValue(NewValue);
                SettingsPropertyValueCollection collection = new SettingsPropertyValueCollection();
                collection.Add(value);
                this.RegSettingsProvider.SetPropertyValues(new SettingsContext(), collection);
            }
        }

        public override void Save()
        {
            base.Save();
        }

        private void MySettings_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            if (Operators.CompareString(e.SettingName, "UseGroupSpecificSettings", false) == 0 && !Conversions.ToBoolean(e.NewValue))
            {
                this.RegSettingsProvider.SetGroupSettingsAsDefault();
            }
        }
    }
}
