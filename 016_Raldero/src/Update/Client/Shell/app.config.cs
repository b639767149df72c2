/*
 * Declares the user-scoped settings that App reads at start: working directory, core-endpoint
 * address, service address, update mode and web proxy values. ApplicationSettingsBase stores each
 * value under the property's name and converts the DefaultSettingValue string to the property type
 * when the user configuration holds no value.
 */
using Priletra.Setup.Helper.Update.Enums;
using System.Configuration;

namespace Raldero.Update.Client.Shell
{

    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// An empty value makes GetWorkingDirectory fall back to the temp path. Environment
        /// variables in the value are expanded.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string QucWorkingDirectory
        {
            get { return (string)(this[nameof(QucWorkingDirectory)]); }
            set { this[nameof(QucWorkingDirectory)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DownloadDirectory
        {
            get { return (string)(this[nameof(DownloadDirectory)]); }
            set { this[nameof(DownloadDirectory)] = value; }
        }

        /// <summary>
        /// LoadCoreDataCore fetches its JSON here. The document must hold UpdateService,
        /// AllowedWorkstationPropsUrl and ValidThumbPrints.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("https://core.seltania.net/endpoints/")]
        public string CoreEndpointsAddress
        {
            get { return (string)(this[nameof(CoreEndpointsAddress)]); }
            set { this[nameof(CoreEndpointsAddress)] = value; }
        }

        /// <summary>
        /// An empty value sets Properties.UseQus to false in LoadSettings.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UpdateServiceAddress
        {
            get { return (string)(this[nameof(UpdateServiceAddress)]); }
            set { this[nameof(UpdateServiceAddress)] = value; }
        }

        /// <summary>
        /// The default "Slow" is converted to the enum member, and it is the fallback whenever the
        /// service-provided mode is not used.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Slow")]
        public AutoUpdateMode UpdateModus
        {
            get { return (AutoUpdateMode)(this[nameof(UpdateModus)]); }
            set { this[nameof(UpdateModus)] = value; }
        }

        /// <summary>
        /// Read only when UpdateModusServer_GPC is true, and used only if it parses as an
        /// AutoUpdateMode ignoring case.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Enabled")]
        public string UpdateModusServer
        {
            get { return (string)(this[nameof(UpdateModusServer)]); }
            set { this[nameof(UpdateModusServer)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool UpdateModusServer_GPC
        {
            get { return (bool)(this[nameof(UpdateModusServer_GPC)]); }
            set { this[nameof(UpdateModusServer_GPC)] = value; }
        }
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ProxyServerWeb
        {
            get { return (bool)(this[nameof(ProxyServerWeb)]); }
            set { this[nameof(ProxyServerWeb)] = value; }
        }
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ProxyServerWebAuthentication
        {
            get { return (bool)(this[nameof(ProxyServerWebAuthentication)]); }
            set { this[nameof(ProxyServerWebAuthentication)] = value; }
        }
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerWebName
        {
            get { return (string)(this[nameof(ProxyServerWebName)]); }
            set { this[nameof(ProxyServerWebName)] = value; }
        }
        /// <summary>
        /// LoadSettings passes this value on as a string, so the default becomes "0".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ProxyServerWebPort
        {
            get { return (int)(this[nameof(ProxyServerWebPort)]); }
            set { this[nameof(ProxyServerWebPort)] = value; }
        }
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerWebUser
        {
            get { return (string)(this[nameof(ProxyServerWebUser)]); }
            set { this[nameof(ProxyServerWebUser)] = value; }
        }
        /// <summary>
        /// Kept as a plain string. LoadSettings copies it into a SecureString when it is not blank.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string ProxyServerWebSec
        {
            get { return (string)(this[nameof(ProxyServerWebSec)]); }
            set { this[nameof(ProxyServerWebSec)] = value; }
        }
    }
}
