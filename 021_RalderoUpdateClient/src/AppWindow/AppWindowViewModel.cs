/*
 * Backs the main update window: it holds the product lists, news, loading flags and proxy settings
 * that the views bind to, and raises change notices through the base class's GetValue, SetValue
 * and Changed. Loading runs in steps driven from outside: a Begin method sets a loading flag, then
 * the matching Apply method fills lists from the service's data and clears the flag. Core data
 * must be applied first, since it supplies the feed address that starts the news load on a
 * background task. The product lists must be built in the order installed, provided, available,
 * because each later list is made from the one before. Applying proxy settings saves them and
 * restarts the process.
 */
using Raldero.Update.Client.AppWindow.ViewModels;
using Raldero.Update.Client.Models;
using App = Raldero.Update.Client.Desktop.App;
using Raldero.Update.RelayCommand;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.ServiceModel.Syndication;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows;

namespace Raldero.Update.Client.AppWindow
{
    public class AppWindowViewModel : ViewModelBase
    {
        public AppSettingsViewModel Settings { get; } = new AppSettingsViewModel();

        public AppWindowViewModel()
        {
            // ApplySettingsCommand stays disabled while CanApplySettings returns false;
            // RelayCommand passes the command parameter, or default when there is none.
            OpenUrlCommand = new RelayCommand<string>(OpenUrlExtern);
            ApplySettingsCommand = new RelayCommand<string>(ApplySettings, CanApplySettings);
        }

        public string? WindowTitle => "Update des Priletra-Arbeitsplatzes";

        /// <summary>
        /// Builds the label from three parts: the mode's Display name, a GPO suffix when group
        /// policy forces the server's mode, then one rights suffix, with administrator rights
        /// taking precedence over the delegation service. Example: an admin user under a forced
        /// mode gets the name + " (GPO)" + " mit Adminrechten".
        /// </summary>
        public string? UpdateMode => GetDisplayAttributeName(Shell.App.Properties.UpdateMode) + (Shell.App.Settings.UpdateModusServer_GPC ? " (GPO)" : "") + ((Shell.App.IsUserAdministrator()) ? " mit Adminrechten" : (Shell.App.HasDelegationService() ? " mit Aktualisierungsdienst" : ""));

        /// <summary>
        /// Same structure as UpdateMode, but built from the Display description with longer
        /// suffixes; a user with neither admin rights nor the service gets an explicit " ohne
        /// Adminrechte" suffix here, where the name gets none.
        /// </summary>
        public string? UpdateModeDescription => GetDisplayAttributeDescription(Shell.App.Properties.UpdateMode) + (Shell.App.Settings.UpdateModusServer_GPC ? " (Updatemodus des Servers durch Gruppenrichtlinie erzwungen)" : "") + ((Shell.App.IsUserAdministrator()) ? " mit Adminrechten" : (Shell.App.HasDelegationService() ? " mit Aktualisierungsdienst" : " ohne Adminrechte"));

        /// <summary>
        /// Throws InvalidCastException if the running Application does not implement
        /// IUpdateApplication.
        /// </summary>
        public Version? AppVersion => ((Shell.Models.IUpdateApplication)Application.Current).AppVersion;

        public RelayCommand<string>? OpenUrlCommand { get; set; }

        public RelayCommand<string> ApplySettingsCommand { get; set; }


        public bool IsLoadingNews
        {
            get => GetValue(() => IsLoadingNews);
            // The progress visibility is computed from this flag rather than stored, so the setter
            // must announce it separately or the indicator would not update.
            set
            {
                SetValue(() => IsLoadingNews, value);
                Changed(nameof(IsLoadingNewsProgressVisibility));
            }
        }

        public bool IsLoadingAvailableProducts
        {
            get => GetValue(() => IsLoadingAvailableProducts);
            set
            {
                SetValue(() => IsLoadingAvailableProducts, value);
                Changed(nameof(IsLoadingAvailableProductsProgressVisibility));
            }
        }

        public bool IsLoadingInstalledProducts
        {
            get => GetValue(() => IsLoadingInstalledProducts);
            set
            {
                SetValue(() => IsLoadingInstalledProducts, value);
                Changed(nameof(IsLoadingInstalledProductsProgressVisibility));
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the indicator's layout space, so the surrounding
        /// content does not shift when loading ends.
        /// </summary>
        public Visibility IsLoadingNewsProgressVisibility => IsLoadingNews ? Visibility.Visible : Visibility.Hidden;
        public Visibility IsLoadingInstalledProductsProgressVisibility => IsLoadingInstalledProducts ? Visibility.Visible : Visibility.Hidden;
        public Visibility IsLoadingAvailableProductsProgressVisibility => IsLoadingAvailableProducts ? Visibility.Visible : Visibility.Hidden;


        /// <summary>
        /// The lists are replaced as whole collections rather than changed in place, so each
        /// assignment raises a single change notice for the bound views.
        /// </summary>
        public IEnumerable<ProductItemViewModel>? InstalledList { get => GetValue<IEnumerable<ProductItemViewModel>?>(); set => SetValue(value); }
        public IEnumerable<ProductItemViewModel>? ProvidedList { get => GetValue<IEnumerable<ProductItemViewModel>?>(); set => SetValue(value); }
        public IEnumerable<ProductItemViewModel>? InstallationList { get => GetValue<IEnumerable<ProductItemViewModel>?>(); set => SetValue(value); }
        /// <summary>
        /// HasAvailableProductsVisibility depends on this list, so the setter passes a callback
        /// that announces it as well.
        /// </summary>
        public IEnumerable<ProductItemViewModel>? AvailableList { get => GetValue<IEnumerable<ProductItemViewModel>?>(); set => SetValue(value, () => Changed(nameof(HasAvailableProductsVisibility))); }
        /// <summary>
        /// Parsed as (AvailableList?.Any() ?? false) ? Visible : Collapsed, so a null list hides
        /// the section just as an empty one does.
        /// </summary>
        public Visibility HasAvailableProductsVisibility => AvailableList?.Any() ?? false ? Visibility.Visible : Visibility.Collapsed;
        public IEnumerable<NewsItemViewModel>? NewsList { get => GetValue<IEnumerable<NewsItemViewModel>?>(); set => SetValue(value); }


        internal void BeginLoadCoreData()
        {
            IsLoadingNews = true;
        }

        /// <summary>
        /// A missing key makes the indexer yield null and the following call throw, so the news
        /// load never starts. The feed URL must be set before BeginLoadNews runs, because the load
        /// reads it.
        /// </summary>
        internal void ApplyCoreData(JsonNode data)
        {
            Settings.NewsFeedUrl = data["RssFeeds"]["UpdateNews"].GetValue<string>();
            Settings.UpdateServiceUrl = data["UpdateService"].GetValue<string>();
            BeginLoadNews();
        }

        internal void BeginLoadInstalledProducts()
        {
            IsLoadingInstalledProducts = true;
        }

        internal void ApplyInstalledProducts(IEnumerable<Priletra.Setup.Helper.Update.UpdateEntryModel> products)
        {
            // Drops the updater's own two packages and puts updatable rows first. ToArray creates
            // each row object only once; a lazy query would build fresh view models on every
            // enumeration and lose their state.
            InstalledList = products.Select(u => new ProductItemViewModel(this, u)).Where(u => u.Product != "Priletra.Update.Client" && u.Product != "Priletra.Update.Client.Desktop").OrderByDescending(x => x.CanUpdate).ToArray();
        }

        /// <summary>
        /// Each product the update service provides, once: the installed list's row where it holds the
        /// product (016 has put the newest entry's version, ID and package into it), else a row of the
        /// product's newest entry. These rows are the products an update can queue, prerequisites included.
        /// </summary>
        private void ApplyProvidedProducts(Priletra.Setup.Helper.Update.UpdateEntryModel[]? e)
        {
            // Reusing the installed row places the same object in both lists, so anything queued
            // or shown on that row appears in both. A null update array makes ProvidedList null.
            ProvidedList = e?.GroupBy(u => u.Product)
                .Select(g => InstalledList?.FirstOrDefault(i => i.Product == g.Key) ?? new ProductItemViewModel(this, g.MaxBy(u => u.Version)!))
                .ToArray();
        }

        internal void BeginLoadAvailableProducts()
        {
            IsLoadingAvailableProducts = true;
        }

        internal void ApplyAvailableProducts(IEnumerable<Priletra.Setup.Helper.Update.UpdateEntryModel> products, Priletra.Setup.Helper.Update.UpdateEntryModel[]? updates)
        {
            // Order matters: provided rows look up InstalledList, and available rows are read from
            // ProvidedList.
            ApplyInstalledProducts(products);
            ApplyProvidedProducts(updates);
            ApplyAvailableProducts(updates);

            // Both flags are cleared here because this single call fills both the installed and
            // the available lists.
            IsLoadingAvailableProducts = false;
            IsLoadingInstalledProducts = false;
            // InstallationList and ProvidedList are announced once more when all lists are applied.
            Changed(nameof(InstallationList), nameof(ProvidedList));
        }

        /// <summary>
        /// The "Verfügbar" tab: the rows ApplyProvidedProducts made of these updates but the updater's
        /// own packages (016 brings the desktop client up to date before starting it), updatable first.
        /// </summary>
        internal void ApplyAvailableProducts(Priletra.Setup.Helper.Update.UpdateEntryModel[]? updates)
        {
            // Reads ProvidedList, not the argument, so it stays null until ApplyProvidedProducts
            // has run. OrderByDescending on a bool puts true, meaning the updatable rows, first.
            AvailableList = ProvidedList?.Where(u => u.Product != "Priletra.Update.Client" && u.Product != "Priletra.Update.Client.Desktop").OrderByDescending(x => x.CanUpdate).ToArray();
        }

        /// <summary>
        /// Queues the products named at start (/update:product, as Priletra.life passes it), once the
        /// lists are loaded.
        /// </summary>
        internal async Task StartUpdatesAsync(IEnumerable<string> products)
        {
            // Products are queued one at a time in the given order, each awaited before the next.
            // A name that is not in ProvidedList, or any call made while that list is still null,
            // queues nothing.
            foreach (var product in products)
            {
                var item = ProvidedList?.FirstOrDefault(x => x.Product == product);
                if (item != null)
                    await item.QueueUpdateAsync();
            }
        }

        /// <summary>
        /// The window's status line, e.g. why nothing could be loaded.
        /// </summary>
        public string? StatusText { get => GetValue<string?>(); set => SetValue(value); }

        /// <summary>
        /// The core endpoints could not be loaded (016 tried three times): no list or news will come,
        /// so loading ends with the reason in the status line.
        /// </summary>
        internal void ApplyLoadFailure()
        {
            // Clearing the flags through their setters also hides all three progress indicators.
            IsLoadingNews = false;
            IsLoadingInstalledProducts = false;
            IsLoadingAvailableProducts = false;
            StatusText = "Der Update-Server ist nicht erreichbar. Bitte prüfen Sie die Internetverbindung und die Proxy-Einstellungen.";
        }

        /// <summary>
        /// Settings can be applied without a proxy, or when the proxy address has the form
        /// Server:Port that ApplySettings splits and, with authentication, a user is filled in.
        /// </summary>
        private bool CanApplySettings(string arg) => !Settings.UseProxyServer || object.Equals(Settings["ProxyServerAddress"], string.Empty) && (!Settings.UseSecureProxyServer || object.Equals(Settings["ProxyUser"], string.Empty));

        /// <summary>
        /// Starts a new instance of the same executable with the current arguments plus any extra
        /// ones, then kills this process. With getUacElevation, the runas verb asks Windows for
        /// elevation; a verb only applies because UseShellExecute is true.
        /// </summary>
        internal void SelfRestart(bool getUacElevation = false, string[]? additionalArgs = null)
        {
            Process currentProcess = Process.GetCurrentProcess();
            string executablePath = currentProcess.MainModule?.FileName;
            if (string.IsNullOrEmpty(executablePath))
            {
                throw new InvalidOperationException("Der Pfad zur ausführbaren Datei konnte nicht ermittelt werden.");
            }
            // Skip(1) drops the executable path, which GetCommandLineArgs puts first.
            var args = Environment.GetCommandLineArgs().Skip(1);
            if (additionalArgs != null)
                args = args.Concat(additionalArgs).ToArray();
            var startInfo = new ProcessStartInfo
            {
                FileName = executablePath,
                Arguments = string.Join(" ", args),
                UseShellExecute = true
            };
            if (getUacElevation)
                startInfo.Verb = "runas";

            try
            {
                // Kill follows Start, so this instance ends only after the new one has launched;
                // if Start throws, Kill is skipped and this instance keeps running.
                Process.Start(startInfo);
                currentProcess.Kill();
            }
            catch (Exception e)
            {
            }
        }

        internal void ApplySettings(string arg)
        {
            if (Settings.UseProxyServer)
            {
                // Splits at every colon and rejoins all parts but the last, so only the final
                // colon separates the port: "proxy.local:8080" gives host "proxy.local" and port
                // 8080, while "[::1]:3128" gives "[::1]" and 3128. A non-numeric port, or one
                // above 65535, makes ushort.Parse throw.
                var proxyServerAdress = Settings.ProxyServerAddress.Split(":");
                App.Settings.ProxyServerWebName = string.Join(":", proxyServerAdress[..^1]);
                App.Settings.ProxyServerWebPort = ushort.Parse(proxyServerAdress[^1]);
            }
            // These values are written even when no proxy is used, while host and port are then
            // left alone, so turning the proxy off keeps the last saved address.
            App.Settings.ProxyServerWeb = Settings.UseProxyServer;
            App.Settings.ProxyServerWebAuthentication = Settings.UseSecureProxyServer;
            App.Settings.ProxyServerWebUser = Settings.ProxyUser;
            // An empty password box leaves the stored password unchanged instead of clearing it.
            if (Settings.WebProxyPassword?.Length > 0)
            {
                App.Settings.ProxyServerWebSec = Settings.WebProxyPassword;
            }
            // Saving must come before SelfRestart, which kills this process right after starting
            // the new one.
            App.Settings.Save();
            SelfRestart();
        }

        internal void ReadSettings()
        {
            // Joins host and port in the same Server:Port form that ApplySettings later splits
            // apart.
            Settings.ProxyServerAddress = $"{App.Settings.ProxyServerWebName}:{App.Settings.ProxyServerWebPort}";
            Settings.UseProxyServer = App.Settings.ProxyServerWeb;
            Settings.UseSecureProxyServer = App.Settings.ProxyServerWebAuthentication;
            Settings.ProxyUser = App.Settings.ProxyServerWebUser;
            Settings.QusServerAddress = Shell.App.Properties.QusUrl;
            Settings.UseQus = Shell.App.Properties.UseQus;

            // Sets the process-wide default proxy for HttpClient instances that are not given
            // their own; its settings are then written to the WebProxy class's static members.
            HttpClient.DefaultProxy = new Infrastructure.WebProxy.WebProxy();
            if (App.Settings.ProxyServerWebAuthentication)
            {
                if (!string.IsNullOrWhiteSpace(Settings.WebProxyPassword))
                {
                    // The password is copied one character at a time because the static Password
                    // member takes input only through AppendChar.
                    foreach (var item in Settings.WebProxyPassword.ToCharArray())
                    {
                        Infrastructure.WebProxy.WebProxy.Password.AppendChar(item);
                    }
                }

                Infrastructure.WebProxy.WebProxy.Username = App.Settings.ProxyServerWebUser;
            }

            Infrastructure.WebProxy.WebProxy.ServerAddress = App.Settings.ProxyServerWebName;
            Infrastructure.WebProxy.WebProxy.ServerPort = App.Settings.ProxyServerWebPort.ToString();
            Infrastructure.WebProxy.WebProxy.UseAuthentication = App.Settings.ProxyServerWebAuthentication;
        }

        internal void OpenUrlExtern(string url) => OpenUrlExtern(url, true);

        /// <summary>
        /// The URL is also treated as a file path, and its directory becomes the working directory.
        /// Any failure is written to the console and then rethrown to the caller.
        /// </summary>
        internal static void OpenUrlExtern(string url, bool UseShellExecute)
        {
            try
            {
                string wd = new FileInfo(url).DirectoryName;
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = UseShellExecute, WorkingDirectory = wd });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Looks up the enum member by its ToString name. A value with no named member, such as an
        /// undefined number or a combination of flags like "A, B", finds no member and yields null.
        /// </summary>
        public static T? GetAttribute<T>(Enum enumValue) where T : Attribute
            => enumValue.GetType().GetMember(enumValue.ToString())
                        .FirstOrDefault()?
                        .GetCustomAttribute<T>();

        /// <summary>
        /// Throws when the member has no DisplayAttribute or its Name is null;
        /// GetDisplayAttributeDescription below does the same for Description.
        /// </summary>
        public static string? GetDisplayAttributeName(Enum enumValue)
            => GetAttribute<DisplayAttribute>(enumValue)?.Name ?? throw new Exception();

        public static string? GetDisplayAttributeDescription(Enum enumValue)
            => GetAttribute<DisplayAttribute>(enumValue)?.Description ?? throw new Exception();

        #region RSS News
        private void BeginLoadNews()
        {
            IsLoadingNews = true;
            // LoadNewsAsync is not awaited, so this method returns at once and LoadedNews runs
            // once the feed arrives.
            LoadNewsAsync(LoadedNews);
        }

        /// <summary>
        /// The URL check runs on the calling thread before any background work. After the await,
        /// the callback runs on the captured synchronization context, so a call from the UI thread
        /// has LoadedNews update bound properties on that thread.
        /// </summary>
        private async Task LoadNewsAsync(Action<IEnumerable<SyndicationItem>?>? LoadedCallback)
        {
            if (string.IsNullOrWhiteSpace(Settings.NewsFeedUrl))
            {
                throw new Exception("No feed URL provided.");
            }
            var result = await new TaskFactory().StartNew(LoadNewsCore);
            LoadedCallback?.Invoke(result);
        }

        private IEnumerable<SyndicationItem>? LoadNewsCore()
        {
            IEnumerable<SyndicationItem>? items;
            // Retries every five seconds until the feed loads, blocking its pool thread during
            // each wait. While the feed stays unreachable the method never returns, and
            // IsLoadingNews stays true.
            while (true)
            {
                try
                {
                    items = new RssReader().GetRssFeed(Settings.NewsFeedUrl);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    Task.Delay(5000).Wait();
                    continue;
                }
                break;
            }
            return items;
        }

        private void LoadedNews(IEnumerable<SyndicationItem>? items)
        {
            // One HtmlDocument is reused for every item. The lazy Select runs only when the List
            // copies it, on this same thread, one item at a time, so summaries never overlap. Each
            // summary is reduced to its text without tags. A null feed leaves NewsList as it was,
            // but loading still ends.
            var doc = new HtmlAgilityPack.HtmlDocument();
            var list = items?.Select(x =>
            {
                string rawString = string.Empty;
                if (x.Summary is not null)
                {
                    doc.LoadHtml(x.Summary.Text);
                    rawString = doc.DocumentNode.InnerText;
                }

                var y = new NewsItemViewModel
                {
                    Titel = x.Title?.Text,
                    TeaserText = rawString,
                    Url = GetNewsLink(x),
                };
                return y;
            });
            if (list is not null)
                NewsList = new List<NewsItemViewModel>(list);
            IsLoadingNews = false;
        }

        private static string? GetNewsLink(SyndicationItem item)
        {
            // Only the item's first link counts, and only absolute http or https addresses pass. A
            // relative link, or one such as mailto:x, yields null, so no other scheme becomes a
            // news item's Url.
            Uri? uri = item.Links.FirstOrDefault()?.Uri;
            if (uri is null || !uri.IsAbsoluteUri)
                return null;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return null;
            return uri.ToString();
        }
        #endregion
    }
}
