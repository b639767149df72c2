/*
 * Holds the updater's per-user settings on ApplicationSettingsBase. Each property reads and writes
 * the base indexer under its own name and casts the result to its declared type. The attributes
 * mark each setting as user-scoped, send its storage to RegistrySettingsProvider and give the
 * value used when nothing has been stored.
 */
namespace Raldero.Update.Properties {
    using Ql.UpdateServer;

    /// <summary>
    /// The updater's user settings, kept in the registry by RegistrySettingsProvider.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// serialized; every caller shares this one object through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The default text "Slow" is converted to the AutoUpdateMode member of that name whenever
        /// no value has been stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
        [global::System.Configuration.DefaultSettingValueAttribute("Slow")]
        public AutoUpdateMode UpdateModus {
            get {
                // The key string must equal the property name, since the settings base finds the
                // setting by that name; renaming only one of them makes the indexer throw at
                // runtime.
                return ((AutoUpdateMode)(this["UpdateModus"]));
            }
            set {
                this["UpdateModus"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProvider(typeof(Raldero.Components.SettingsProvider.RegistrySettingsProvider))]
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
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateModusServer_GPC {
            get {
                return ((bool)(this["UpdateModusServer_GPC"]));
            }
            set {
                this["UpdateModusServer_GPC"] = value;
            }
        }
    }
}
