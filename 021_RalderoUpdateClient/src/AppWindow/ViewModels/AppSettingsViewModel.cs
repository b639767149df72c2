using System.ComponentModel;

namespace Raldero.Update.Client.AppWindow.ViewModels
{
    /// <summary>
    /// Proxy and local update server (QUS) fields of the settings view. The indexer gives the
    /// validation error of a field, or an empty string when the field is valid.
    /// </summary>
    public class AppSettingsViewModel : ViewModelBase, IDataErrorInfo
    {
        public bool UseProxyServer { get => GetValue<bool>(); set => SetValue(value); }
        public bool UseSecureProxyServer { get => GetValue<bool>(); set => SetValue(value); }
        public string ProxyServerAddress { get => GetValue<string>() ?? string.Empty; set => SetValue(value); }
        public string ProxyUser { get => GetValue<string>() ?? string.Empty; set => SetValue(value); }
        public string? WebProxyPassword { get => GetValue<string?>(); set => SetValue(value); }
        public string? QusServerAddress { get => GetValue<string?>(); set => SetValue(value); }
        public bool UseQus { get => GetValue<bool>(); set => SetValue(value); }
        public string? NewsFeedUrl { get => GetValue<string?>(); set => SetValue(value); }
        public string? UpdateServiceUrl { get => GetValue<string?>(); set => SetValue(value); }

        public string this[string columnName] => columnName switch
        {
            // ApplySettings splits the address at its last colon into host and port.
            nameof(ProxyServerAddress) when ProxyServerAddress.LastIndexOf(':') is var i && (i < 1 || !ushort.TryParse(ProxyServerAddress[(i + 1)..], out _))
                => "Adresse im Format Server:Port angeben",
            nameof(ProxyUser) when string.IsNullOrWhiteSpace(ProxyUser) => "Benutzer angeben",
            _ => string.Empty,
        };

        public string Error => string.Empty;
    }
}
