/*
 * Builds a dependency-injection host for the WPF desktop client, configures the UI libraries,
 * localization, security and AI hooks, and then runs startup as a fixed sequence of splash-screen
 * steps that ends in login and the main window. The static constructor runs first: it shows the
 * splash screen, may offer the test environment and sets the DevExpress compatibility flags. The
 * instance constructor then builds the host and publishes its provider, and OnStartup registers
 * the system handlers and forces de-DE formatting. Application_Startup starts the host and calls
 * ApplicationDesktopStart. Global handlers turn dispatcher, unobserved-task, power, network,
 * session-ending and assembly-resolve events into logging, user dialogs or a forced shutdown. An
 * update check runs an external shell process, parses its one-line reply and may launch the
 * updater and close the app.
 */
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using seltania.controlsWPF;
using Raldero.ai.core.Managers;
using Raldero.ai.Desktop.Behaviors;
using Raldero.ai.Desktop.Services;
using Raldero.bamf.inge;
using Raldero.Components.Browser;
using Raldero.Components.Dialogs;
using Raldero.Components.Miscellaneous;
using Raldero.Components.SettingsProvider;
using Raldero.Components.SystemUtils;
using Raldero.Components.Threading;
using Priletra.life.Managers.Tasks;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.Images.Theming;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Core;
using Raldero.Infrastructure.Exceptions;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.CustomerMessages;
using Priletra.life.Managers.HttpManager;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Session;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Resources;
using static Priletra.Navigator.Navigator;
using Priletra.Security;
using Priletra.Setup.Helper.Update.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;
using Strings = Priletra.life.Resources.Strings;
using Version = System.Version;
using TechDatenType = Priletra.life.data.ValueTypeClasses.TechDatenType;
using Verbleibsgruende = Priletra.life.data.EntityClasses.Verbleibsgruende;
using Beendigungsgruende = Priletra.life.data.EntityClasses.Beendigungsgruende;
using ServiceHelper = Priletra.life.data.ServiceHelper;
using LWKeyExtension = Raldero.Components.Miscellaneous.LWKeyExtension;

namespace Priletra.life
{
    public partial class App : Application
    {
        #region Fields (7) 

        /// <summary>
        /// Startup object whose four configure callbacks feed the HostBuilder; in this class only
        /// the constructor uses it.
        /// </summary>
        private readonly Startup _startup;

        /// <summary>
        /// Set after the user quits from the generic error dialog or closes it without choosing.
        /// While it is true, the log line at the top of HandleApplicationExceptions is skipped, and
        /// exceptions that reach the generic fallback or the inner catch are marked handled without
        /// a dialog. Choosing "Fehler ignorieren" resets it to false.
        /// </summary>
        private bool HideFollowExceptions;
        /// <summary>
        /// Target stamped into DbSettings.Version by UpgradeDbSettings. Example: a stored 100 runs
        /// the tokenizer copy (below 101) and UpgradeDb102 (below 102), and then 102 is saved.
        /// </summary>
        private const int InternalVersion = 102;
        /// <summary>
        /// Last value reported by NetworkChange. PowerModeChanged reads it to skip waking the
        /// session on a resume while offline, and NetworkAvailabilityChanged does that wake-up once
        /// the network returns.
        /// </summary>
        private bool IsNetworkAvailable = true;
        /// <summary>
        /// Guards the one-time capture of the running runtime's directory in AssemblyResolve. After
        /// that capture, NetRuntimeFolder changes only through the patch-version fallback.
        /// </summary>
        private bool ResolvingInitialized = false;

        /// <summary>
        /// Shared framework folder of the running runtime. AssemblyResolve replaces it with the
        /// highest installed patch of the same major.minor version once the original folder has
        /// disappeared.
        /// </summary>
        private DirectoryInfo NetRuntimeFolder;

        /// <summary>
        /// Desktop framework folder with the same version name as the replacement runtime folder.
        /// It stays null until that fallback runs, or when no such folder exists.
        /// </summary>
        private DirectoryInfo NetDesktopRuntimeFolder;

        /// <summary>
        /// Re-entrancy flag for StartAutoUpdateAsync and the condition the scheduler checks before
        /// each run. It is set to true before the first check, and no code in this class clears it.
        /// </summary>
        private static bool AutoUpdateRunning;

        /// <summary>
        /// Product identifier passed to the update shell. Replies naming another product are
        /// ignored. It also serves as a folder name for the default document workspace.
        /// </summary>
        public const string ProduktName = "Priletra.life";
        internal const string UpdateServiceAddress = "https://updates.example/Webservices/Priletra.Webservice/installation/GetUpdateEntries/";

        /// <summary>
        /// Built in the constructor and published as the global service provider. Application_Exit
        /// stops it, disposes it and sets it to null, so the static service helpers below cannot be
        /// used after exit.
        /// </summary>
        internal static IHost Host;

        /// <summary>
        /// True only while ShutdownApplication is closing windows on the UI thread, and reset once
        /// the Close calls return. Code running inside those Close calls therefore sees true.
        /// </summary>
        public static bool IsShuttingDown;
        /// <summary>
        /// Set just before a forced shutdown kills the process; nothing here resets it.
        /// </summary>
        public static bool ShutDownForced;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Order matters here. The host must exist and its provider must be published before
        /// InitializeAi resolves DesktopAiService through GetRequiredService. The static
        /// constructor has already shown the splash screen by the time this runs.
        /// </summary>
        public App()
        {
            _startup = new Startup();
            Host = new HostBuilder()
                .ConfigureHostConfiguration(_startup.ConfigureHostConfiguration)
                .ConfigureAppConfiguration(_startup.ConfigureAppConfiguration)
                .ConfigureServices(_startup.ConfigureServices)
                .ConfigureLogging(_startup.ConfigureLogging)
                .Build();

            // The chained assignment stores the same provider in ServiceHelper.Provider and
            // AppServices.Provider, so both entry points resolve from this host's container.
            Raldero.Infrastructure.Core.AppServices.Provider = ServiceHelper.Provider = Host.Services;
            // Identity-client logging uses the host's logger factory; GetService yields null if no
            // factory is registered.
            QlIdentityClient.LoggerFactory = Host.Services.GetService<ILoggerFactory>();

            ConfigureLocalization();
            AddEventHandlers();
            ServiceComManager.Initialize();
            ConfigureSecurity();
            InitializeAi();
        }

        #endregion Constructors 

        #region Methods (153) 

        // Public Methods (65) 

         public static T GetService<T>()
            {
                // Returns default(T), which is null for reference types, when T is not registered.
                // GetRequiredService throws InvalidOperationException instead.
                return Host.Services.GetService<T>();
            }
        public static IEnumerable<T> GetServices<T>()
        {
            // Yields every registration of T in registration order, and an empty sequence when
            // there is none.
            return Host.Services.GetServices<T>();
        }
        public static T GetRequiredService<T>()
        {
            return Host.Services.GetRequiredService<T>();
        }
        public static IServiceScope CreateScope()
        {
            // Scoped services resolved from the returned scope are disposed together with it, so
            // callers own the scope and must dispose it.
            return Host.Services.CreateScope();
        }
        public static object FindDataTemplate(string KeyName)
        {
            // Falls back to the "button-help-small" resource when KeyName is not found, so callers
            // get a visible placeholder. Null is returned only when that key is missing as well.
            return Current.TryFindResource(KeyName) ?? Current.TryFindResource("button-help-small");
        }
        public static object FindResource(object Key)
        {
            // TryFindResource searches the application's resources and returns null for an unknown
            // key instead of throwing.
            return Current.TryFindResource(Key);
        }
        public static Brush GetBrush(string KeyName, bool Freeze = true)
        {
            // The key is wrapped in LWKeyExtension before the lookup, unlike in GetStaticBrush. A
            // missing or non-brush resource yields Brushes.Red, so the gap shows on screen instead
            // of causing a null reference.
            Brush Tmp = Current.TryFindResource(new LWKeyExtension(KeyName)) as Brush ?? Brushes.Red;
            // Freezing makes the brush immutable and usable from other threads. It acts on the
            // instance the lookup returned, which for a shared resource is the dictionary's own
            // object, so later attempts to change that brush throw.
            if (Freeze && Tmp.CanFreeze) Tmp.Freeze();
            return Tmp;
        }
        public static Brush GetStaticBrush(string KeyName, bool Freeze = true)
        {
            // Same contract as GetBrush, but the plain string key is used directly, without
            // LWKeyExtension.
            Brush Tmp = Current.TryFindResource(KeyName) as Brush ?? Brushes.Red;
            if (Freeze && Tmp.CanFreeze) Tmp.Freeze();
            return Tmp;
        }
        public void ConfigureLocalization()
        {
            // The DevExpress localizer reads its user strings from DXLocalization's resource
            // manager, and QueryLocalizedString is attached to its per-string query event.
            XtraLocalizer.UserResourceManager = DXLocalization.ResourceManager;
            XtraLocalizer.QueryLocalizedString += QueryLocalizedString;
        }

        private void QueryLocalizedString(object sender, XtraLocalizer.QueryLocalizedStringEventArgs e)
        {
            _ = e.ResourceStringID == "XtraSpreadsheetStringId.Msg_CircularReference";
        }

        private void InitializeAi()
        {
            // Installs the DesktopAiService singleton from the container as the global AiManager
            // instance. This needs the host built earlier in the constructor.
            AiManager.Instance = GetRequiredService<DesktopAiService>();
            // The predicate is evaluated each time it is invoked, so it always reflects the
            // current state. All of these must hold: a user is logged in, the AI module is
            // licensed, AI is enabled in the database settings, and AI is enabled either for all
            // clients or for the current client.
            AiBehaviorSettings.CanAttach = () =>
                IdentityManager.IsLoggedIn
                && Licensing.IsLicensed(Licensing.Modules.ai)
                && DbSettings.AiEnabled
                && (DbSettings.AiEnabledForAllClients || ClientDbSettings.AiEnabledForClient);
        }

        public static void LoadDbSettings()
        {


            // The data-context factory is assigned before the DbSettings.Default reads that
            // follow. Each call opens a new context tagged "LoadDbSettings".
            data.DbSettingsProvider.NewDataContextFunction = () => ConnectionManager.NewDataContext("LoadDbSettings", (string)null);

            Msg.PriletraInfoDataUrl = Priletra.life.DbSettings.Default.PriletraInfoDataUrl;
            Msg.PriletraInfoLinkSchema = Priletra.life.DbSettings.Default.PriletraInfoLinkSchema;
            Msg.PriletraInfoUrl = Priletra.life.DbSettings.Default.PriletraInfoUrl;
            Tokenizer.AppVersion = Info.Version;
            // The replace timeout is passed through in stored milliseconds, while the match
            // timeout is converted from seconds. Example: TokenizerMatchTimeOutSec 5 becomes a
            // TimeSpan of 00:00:05.
            Tokenizer.TokenReplaceTimeOut = Priletra.life.DbSettings.Default.TokenizerReplaceTimeOutMsec;
            Tokenizer.TokenMatchTimeout = TimeSpan.FromSeconds(Priletra.life.DbSettings.Default.TokenizerMatchTimeOutSec);
            Msg.WebServiceAddress = DbSettings.WebServiceAddress;

            // The NTP options of QlDataContext come from the same database settings, so they take
            // effect only after this method has run.
            QlDataContext.NtpActive = Priletra.life.DbSettings.Default.NtpActive;
            QlDataContext.NtpReceiveTimeout = Priletra.life.DbSettings.Default.NtpReceiveTimeout;
            QlDataContext.NtpSendTimeout = Priletra.life.DbSettings.Default.NtpSendTimeout;
        }
        public static void ShutdownApplication(bool Force = false, bool Restart = false)
        {
            // On the UI thread the work is done directly. From any other thread the else branch
            // re-dispatches the whole call synchronously, because closing windows and
            // Application.Shutdown need UI-thread access.
            if (Dispatcher.CheckAccess())
            {
                IsShuttingDown = true;

                // The new process starts before this one closes, so both run side by side for a
                // moment. With Restart and no Force, the new process starts even if a window later
                // cancels its close.
                if (Restart)
                    Process.Start(Assembly.GetExecutingAssembly().Location);

                // There's potential that Closing might be cancelled or may take long
                // so we simply force process kill
                if (Force)
                {
                    // Switching to OnExplicitShutdown stops window-closing rules from deciding
                    // when the app ends. Any exception from Shutdown is swallowed, because the
                    // finally block kills the process regardless.
                    try
                    {
                        ShutDownForced = true;
                        Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                        Current.Shutdown();
                    }
                    catch (Exception)
                    {
    // ignored  
                    }
                    finally
                    {
                        // Killing the current process ends it without further managed cleanup, so
                        // Exit handlers such as Application_Exit may not run or finish.
                        Process.GetCurrentProcess().Kill();
                        Environment.Exit(0);
                    }
                }

                // The non-forced path relies on ordinary window closing, which a window can
                // cancel. OnMainWindowClose closes the main window, and OnLastWindowClose closes
                // each open window. Under OnExplicitShutdown, the mode set in OnStartup until the
                // main window is shown, no window is closed.
                if (Current.ShutdownMode == ShutdownMode.OnMainWindowClose)
                    Current.MainWindow?.Close();
                else if (Current.ShutdownMode == ShutdownMode.OnLastWindowClose)
                    foreach (Window window in Current.Windows)
                        window.Close();

                IsShuttingDown = false;
            }
            else
                Dispatcher.Invoke(() => ShutdownApplication(Force, Restart));
        }

        private static async void StartAutoUpdateAsync()
        {
            // Also prevents overlapping runs when the scheduler fires again while a check is still
            // in progress.
            if (AutoUpdateRunning)
                return;

            AutoUpdateRunning = true;

            // The check runs only when the effective mode (server override or local setting) is
            // not NoUpdate. The running flag is set in either case.
            if (GetUpdateModus() != AutoUpdateMode.NoUpdate)
                await CheckForUpdateAsync(false);
        }

        internal static async Task CheckForUpdateAsync(bool isExplicitUpdateRequest)
        {
            // Every failure is logged. For an explicit user request the exception is rethrown so
            // the caller's UI sees it; for background checks it is swallowed.
            try
            {
                // The update shell is expected next to the entry assembly. A missing entry
                // assembly or directory raises InvalidOperationException, which the catch below
                // logs.
                string entryAssemblyLocation = Assembly.GetEntryAssembly()?.Location
                    ?? throw new InvalidOperationException("EntryAssembly not found.");

                var quShellPath = Path.Combine(
                    Path.GetDirectoryName(entryAssemblyLocation) ?? throw new InvalidOperationException("Kein Verzeichnis für EntryAssembly."),
                    "Priletra.update.client.shell.exe");

                // Check arguments have the form "/check:" followed by the product name, "|" and
                // the running version from ApplicationInfo.
                var args = $"/check:{ProduktName}|{Info.Version}";
                string overrideUpdateModeArgs = "/mode:Auto"; // fallback: a mode the update shell does not know, so it keeps its own
                // Explicit requests append the mode override unless the effective mode is
                // Suppressed. Background checks never append it.
                if (isExplicitUpdateRequest && GetUpdateModus()!=AutoUpdateMode.Suppressed)
                {
                    // Manual or suppressed request
                    // -> no silent update, qShell will send info about new update - no matter who
                    args += " " + overrideUpdateModeArgs;
                }

                // Standard output and standard error are redirected so the shell's one-line answer
                // can be read. CreateNoWindow with UseShellExecute=false keeps the check
                // invisible. The same ProcessStartInfo is reused later to launch the updater UI.
                var psi = new ProcessStartInfo
                {
                    FileName = quShellPath,
                    Arguments = args,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                var process = Process.Start(psi);
                if (process == null)
                    throw new InvalidOperationException("QUC-Shell could not start!");

                // Both streams are read to the end before waiting for exit, so the reply is
                // complete when the exit code is inspected.
                var output = await process.StandardOutput.ReadToEndAsync();
                var error = await process.StandardError.ReadToEndAsync();

                await process.WaitForExitAsync();

                // A non-zero exit code is only logged together with the error stream text. Nothing
                // is shown to the user, not even for an explicit request.
                if (process.ExitCode == 0)
                {
                    // Removes CRLF pairs so a reply that ends in a line break still splits into
                    // clean parts. An empty reply is treated as "already up to date".
                    var trimmedOutput = output.Replace("\r\n", "");
                    if (!string.IsNullOrEmpty(trimmedOutput))
                    {
                        // The reply must be exactly product|version|mode; any other number of
                        // parts returns silently. Example: the product name, a version and
                        // "Forced" joined by '|' give three parts and take the forced path.
                        var parts = trimmedOutput.Split('|');

                        if (parts.Length != 3)
                            return;
                        //Result: product|version|serverUpdateMode

                        var product = parts[0];
                        var version = parts[1];
                        // This Enum.Parse overload is case-sensitive and throws for an unknown
                        // mode name. That exception lands in the outer catch.
                        var serverUpdateMode = (AutoUpdateMode)Enum.Parse(typeof(AutoUpdateMode), parts[2]);

                        if (product != ProduktName)
                            return;

                        // Forced updates show an OK/Cancel dialog and other modes a Yes/No/Cancel
                        // dialog. Each returns true only for its affirmative button.
                        bool isForcedUpdate = serverUpdateMode == AutoUpdateMode.Forced;

                        // Abort current action, computer needs restart, force restart or start updater
                        bool useUpdater = isForcedUpdate
                            ? ShowForcedUpdateMessage(version)
                            : ShowUpdateMessage(serverUpdateMode, version);

                        if (useUpdater)
                        {
                            // Explicit requests pass the mode override on to the UI update as
                            // well. The redirects are turned off because nothing reads this second
                            // process's streams.
                            var quShellOverrideModeArgs = isExplicitUpdateRequest ? overrideUpdateModeArgs : String.Empty;
                            psi.RedirectStandardError = false;
                            psi.RedirectStandardOutput = false;
                            psi.Arguments = $"/ui /update:" + product + " " + quShellOverrideModeArgs;
                            Process.Start(psi);
                        }
                        

                        // A forced update closes the app even when the user cancels the dialog,
                        // which matches the dialog's statement that the update is mandatory. A
                        // declined optional update falls through and the app keeps running.
                        if (useUpdater || isForcedUpdate)
                        {
                            // Non-forced shutdown, so open windows can still cancel their close.
                            ShutdownApplication(false);
                            return;
                        }
                    }
                    else if (isExplicitUpdateRequest)
                    {

                        // Only explicit requests report "already current". The hint about enabling
                        // automatic checks is added only when the effective mode is NoUpdate.
                        Msg.Show(
                            "Updateprüfung",
                            "Softwareaktualisierung",
                            "Sie verwenden bereits die aktuelle Version von Priletra.life." + (GetUpdateModus()==AutoUpdateMode.NoUpdate ? "<br/><br/>In den lokalen Einstellungen können Sie die automatische Updateprüfung einschalten. Dann müssen Sie keine manuelle Prüfung vornehmen." : ""),
                            buttons: MsgButtons.OK,
                            icon: MsgIcons.Info,
                            defaultButton: MsgResult.Ok
                        );

                        return;
                    }
                }
                else
                {
                    Log.Error($"Update-Check fehlgeschlagen (ExitCode {process.ExitCode}): {error}");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Update-Check fehlgeschlagen");
                if (isExplicitUpdateRequest) throw;
            }
        }


        // Returns true if update should be performed
        private static bool ShowUpdateMessage(AutoUpdateMode mode,string version)
        {
            // No and Cancel both count as declining. The mode's display text comes from its enum
            // description.
            return Msg.Show(
                "Updateprüfung",
                "Softwareaktualisierung",
                $"Es wurde eine neue Version von Priletra.life im Modus \"{EnumHelper<AutoUpdateMode>.GetDescription(mode)}\" gefunden.<br/><br/>Möchten Sie die Aktualisierung auf die Version {version} jetzt durchführen?",
                buttons: MsgButtons.YesNoCancel,
                icon: MsgIcons.Question,
                defaultButton: MsgResult.Yes
            ) == MsgResult.Yes;
        }
        // Returns true if update should be performed
        private static bool ShowForcedUpdateMessage(string version)
        {
            // Cancel or closing the dialog returns false. That skips launching the updater, but
            // CheckForUpdateAsync still shuts the app down for a forced update.
            return Msg.Show(
                "Updateprüfung",
                "Softwareaktualisierung",
                $"Es wurde eine neue Version von Priletra.life gefunden.<br/><br/>Die Aktualisierung auf die Version {version} ist obligatorisch.<br/><br/>Das Update muss durchgeführt werden, bevor Priletra.life benutzt werden kann.",
                buttons: MsgButtons.OKCancel,
                icon: MsgIcons.Warning,
                defaultButton: MsgResult.Ok
            ) == MsgResult.Ok;
        }

        private static AutoUpdateMode GetUpdateModus()
        {
            // The server mode is used only when the server-override flag is set and its string
            // parses case-insensitively; for example, "forced" becomes Forced. An empty or unknown
            // string falls back to the local UpdateModus.
            var modusServer = Settings.UpdateModusServer_GPC;
            if (modusServer && Enum.TryParse<AutoUpdateMode>(Settings.UpdateModusServer, true, out var updateModusServer))
            {
                return updateModusServer;
            }
            return Settings.UpdateModus;
        }
        #endregion Methods 

        #region Properties (10) 

        /// <summary>
        /// These return null instead of throwing when Application.Current is null.
        /// </summary>
        public static Dispatcher Dispatcher => Current?.Dispatcher;
        /// <summary>
        /// Creates a new ApplicationInfo on every access.
        /// </summary>
        public static ApplicationInfo Info => new ApplicationInfo();
        /// <summary>
        /// Null while the current main window is not a MainWindow, for example before
        /// ApplicationDesktopStart assigns the real one.
        /// </summary>
        public static MainWindow MainWindow => Current?.MainWindow as MainWindow;
        public static WindowCollection Windows => Current?.Windows;

        /// <summary>
        /// Shortcuts to the default settings instances used throughout this class.
        /// </summary>
        internal static Settings Settings => Settings.Default;
        internal static MandantDbSettings ClientDbSettings => MandantDbSettings.Default;
        internal static DbSettings DbSettings => DbSettings.Default;

        #endregion Properties 

        private string[] GetBrowserSwitches()
        {
            // Each enabled setting adds one browser switch, so the array holds zero to three
            // entries, in the order web security, file access, logging.
            var switches = new List<string>();

            if(Settings.SwitchDisableWebSecurity)
                switches.Add("--disable-web-security");
            if(Settings.SwitchAllowFileAccessFromFiles)
                switches.Add("--allow-file-access-from-files");
            if(Settings.BrowserDebug)
                switches.Add("--enable-logging");

            return switches.ToArray();
        }

        #region Eventhandling
        private void AddEventHandlers()
        {
            // DispatcherUnhandledException covers only exceptions on the UI thread. Faults of
            // tasks nobody awaits arrive through UnobservedTaskException when such a task is
            // finalized.
            DispatcherUnhandledException += Application_DispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += HandleUnobservedTaskExpception;
            Exit += Application_Exit;
            Navigated += Application_Navigated;
            SessionEnding +=Application_SessionEnding;
        }

        private void HandleUnobservedTaskExpception(object? sender, UnobservedTaskExceptionEventArgs e)
        {
            // Every unobserved task exception is logged. The dialog appears only when
            // ShowUnobservedTaskExceptions is set. Quitting forces a shutdown; any other choice,
            // and the silent path, mark the exception observed.
            Log.Error("Error - UnobservedTaskExpception: " + e.Exception?.ToString());

            if (Settings.ShowUnobservedTaskExceptions)
            {
                // GetBaseException unwraps the AggregateException to its root cause, which the
                // dialog then uses for its message and details.
                var tmp = e.Exception.GetBaseException();

                var result = Msg.Show(Strings.TopError, "Eine Ausnahme ist aufgetreten", tmp.GetLastInnerException()?.Message + "<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.", new MsgCustomButtons
                    {
                        Button1Content = "Programm beenden",
                        Button2Content = "Fehler ignorieren",
                        MsgButtons = MsgButtons.YesNo
                    }, MsgIcons.Error, detail: tmp);

                if (result == MsgResult.Yes)
                {
                    ShutdownApplication(true);
                }
                else
                {
                    e.SetObserved();
                }
            }
            else
            {
                e.SetObserved();
            }

        }

        private void AddStartUpEventHandlers()
        {
            // These handlers are registered in OnStartup, not in the constructor. AssemblyResolve
            // is raised only when the runtime cannot load an assembly by itself.
            SystemEvents.PowerModeChanged += PowerModeChanged;
            NetworkChange.NetworkAvailabilityChanged += NetworkAvailabilityChanged;
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
            AppDomain.CurrentDomain.AssemblyLoad += CurrentDomainAssemblyLoad;
        }

        private Assembly AssemblyResolve(object sender, ResolveEventArgs e)
        {
            // The runtime directory is captured on the first resolve request, from the runtime
            // that is currently loaded.
            if (!ResolvingInitialized)
            {
                NetRuntimeFolder = new DirectoryInfo(RuntimeEnvironment.GetRuntimeDirectory());
                ResolvingInitialized = true;
            }

            // Check if original runtime exists
            if (!Directory.Exists(NetRuntimeFolder.FullName))
            {
                // Returns null, so the load fails normally, unless the captured runtime folder has
                // vanished, as happens when the installed patch of the runtime is replaced while
                // the app is running.
                Log.Warn("Dotnet runtime folder no longer existis: " + NetRuntimeFolder.FullName);

                // Try to find next higher version
                var oldVers = new Version(NetRuntimeFolder.Name); // Only the patch is different
                                                                  // Find the highest installed patch of the same major.minor version
                var newVers = NetRuntimeFolder.Parent
                  .EnumerateDirectories($"{oldVers.Major}.{oldVers.Minor}.*")
                  .Select(x => new Version(x.Name)).Max();

                //Find appropriate shared folders
                NetRuntimeFolder = NetRuntimeFolder.Parent.EnumerateDirectories($"{newVers.Major}.{newVers.Minor}.{newVers.Build}").FirstOrDefault();
                // Example: the captured folder "8.0.5" is gone, so the parent is searched for
                // "8.0.*". Versions compare numerically, so 8.0.11 beats 8.0.6, and the folder
                // "8.0.11" becomes the new runtime folder. The desktop folder is then looked up
                // two levels up, under Microsoft.WindowsDesktop.App, with the same version name.
                NetDesktopRuntimeFolder = NetRuntimeFolder.Parent.Parent.EnumerateDirectories("Microsoft.WindowsDesktop.App").FirstOrDefault()?.EnumerateDirectories(NetRuntimeFolder.Name).FirstOrDefault();

                // Turns a full assembly name into a file name. For example, "System.Text.Json,
                // Version=..., Culture=neutral" becomes "System.Text.Json.dll".
                var assemblydllName = new AssemblyName(e.Name).Name + ".dll";

                Log.Info($"Detected change dotnet version from {oldVers} to {NetRuntimeFolder.Name}. Looking for assembly {assemblydllName}");

                // The base runtime folder is searched first and the desktop folder second, in each
                // case only its top level.
                var dll = NetRuntimeFolder.EnumerateFiles(assemblydllName, SearchOption.TopDirectoryOnly).FirstOrDefault()
                    ?? NetDesktopRuntimeFolder?.EnumerateFiles(assemblydllName, SearchOption.TopDirectoryOnly).FirstOrDefault();

                if (dll != null)
                {
                    Log.Debug("Assembly found in dotnet runtime: " + NetRuntimeFolder.Name + @"\" + dll.Name);
                    return LoadAssembly(dll.FullName);
                }
            }
            return null;
        }

        private Assembly LoadAssembly(string AssemblyPath)
        {
            // LoadFrom loads the assembly by path from the replacement runtime folder.
            return Assembly.LoadFrom(AssemblyPath);
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleApplicationExceptions(e);
        }

        private void HandleApplicationExceptions(DispatcherUnhandledExceptionEventArgs e)
        {
            // Works in two phases. The first switch silently handles known framework noise and
            // returns, and it restarts the login on an invalid identity. Everything else falls
            // through to the dialog phase in the try block.
            if (!HideFollowExceptions) Log.Error("Error: " + e.Exception?.ToString());
            switch (e.Exception)
            {
                case IdentityInvalidException _:
                    e.Handled = true;
                    // An invalid identity is not shown as an error; the login is started again
                    // instead.
                    IdentityManager.StartLogin();
                    return;
                // A failed browser start is recognised by a specific COM error code together with
                // WebView2 or DispatcherQueue frames in the stack trace. The user can continue,
                // which marks the exception handled, or quit through a forced shutdown.
                case COMException when e.Exception is COMException exception && exception.ErrorCode == -2147221164 && exception.StackTrace is not null && (exception.StackTrace.Contains("WebView2CompositionControl") || exception.StackTrace.Contains("DispatcherQueue.GetForCurrentThread")):
                    {
                        var result = Msg.Show(Strings.TopError, "Browser konnte nicht gestartet werden", "Der integrierte Browser konnte nicht initialisiert werden.<br/><br/>Möglicherweise wird dieses Betriebssystem nicht unterstützt oder es fehlen erforderliche Windows Updates.<br/><br/>Prüfen Sie die Systemvoraussetzungen und installieren Sie ggf. alle verfügbaren Windows Updates.", new MsgCustomButtons
                        {
                            Button1Content = "Trotzdem fortfahren",
                            Button2Content = "Programm beenden",
                            MsgButtons = MsgButtons.YesNo
                        }, MsgIcons.Error, detail: exception);

                        switch (result)
                        {
                            case MsgResult.No:
                                {
                                    e.Handled = false;
                                    ShutdownApplication(true);
                                    break;
                                }
                            //Continue
                            case MsgResult.Yes:
                                e.Handled = true;
                                break;

                        }
                        return;
                    }
                case COMException when e.Exception is COMException exception && exception.ErrorCode == -2147221040:
                    // Fehler wurde bereits behandlet, nur noch aus COM5-Sicht
                    e.Handled = true;
                    return;
                // A NullReferenceException is swallowed only at four known framework spots,
                // identified by source, target method or top stack frame. Any other
                // NullReferenceException breaks out to the dialog phase.
                case NullReferenceException _:
                    if (e.Exception.Source == "Microsoft.Web.WebView2.Wpf" && e.Exception.TargetSite?.Name == "RequestRender")
                    {
                        e.Handled = true;
                        return;
                    }

                    if (e.Exception.TargetSite?.Name == "CloseToolTip")
                    {
                        e.Handled = true;
                        return;
                    }

                    // Splits the stack trace on CR and LF and tests only the first line, which is
                    // the innermost frame.
                    if (e.Exception.StackTrace?.Split(Environment.NewLine.ToCharArray())[0].EndsWith("DevExpress.Xpf.Core.Native.WindowChromeWorker.HitTestNca(Rect windowPosition, Point mousePosition, Rect sizeGripPosition)") == true)
                    {
                        e.Handled = true;
                        return;
                    }

                    if (e.Exception.TargetSite?.Name == "GetValueFromTemplatedParent")
                    {
                        e.Handled = true;
                        return;
                    }

                    break;
                // Both case labels share the body below. They match exceptions raised inside
                // specific DevExpress rich-edit and spreadsheet internals, identified by target
                // method, source and stack-trace text.
                case ArgumentOutOfRangeException when e.Exception.TargetSite?.Name == "ThrowArgumentOutOfRangeException" && (e.Exception.StackTrace?.Contains("DevExpress.XtraRichEdit.Model.Paragraph.get_MergedParagraphFormatting") ?? false):
                case ArgumentException when e.Exception.Source == "WindowsBase" && (e.Exception.StackTrace?.Contains("DevExpress.Xpf.Spreadsheet.Internal.HotZonePainter.DrawDataValidationBorder") ?? false):
                    e.Handled = true;
                    return;
            }

            // Closes the splash screen before any dialog of the second phase, so message boxes are
            // not hidden behind it.
            MainModule.DeactivateSplashScreen(); // better safe...

            // If a dialog here throws itself, the catch below takes over with a plain WPF
            // MessageBox.
            try
            {
                switch (e.Exception)
                {
                    case RequirementsNotFulfilledException requirementsException:
                        {
                            // Runtime requirements get a single OK button. Its result is neither
                            // Yes nor No, so Handled stays false and the process exits. Other
                            // requirements offer Yes, which exits, or No, which ignores the
                            // exception.
                            var result = Msg.Show(Strings.TopError, "Systemvoraussetzungen nicht erfüllt",
                                $"{requirementsException.Message}<br/><br/>Etwaige weitere Angaben finden Sie  in den Fehlerdetails." +
                                (requirementsException.IsRuntimeRequirement ? " Die Anwendung wird jetzt beendet." : ""),
                                requirementsException.IsRuntimeRequirement ? new MsgCustomButtons { MsgButtons = MsgButtons.OK, Button1Content = "Programm beenden" } : new MsgCustomButtons { Button1Content = "Programm beenden", Button2Content = "Fehler ignorieren", MsgButtons = MsgButtons.YesNo }, MsgIcons.Error, detail: requirementsException);
                            switch (result)
                            {
                                case MsgResult.No:
                                    e.Handled = !requirementsException.IsRuntimeRequirement;
                                    break;
                                case MsgResult.Yes:
                                    e.Handled = false;
                                    Environment.Exit(0);
                                    break;
                            }

                            // Any result that left Handled false also exits, for example closing
                            // the dialog of a non-runtime requirement.
                            if (!e.Handled)
                            {
                                Environment.Exit(0);
                            }

                            break;
                        }
                    // Matches only a BamfConnectionException whose inner exception is a
                    // communication or web error; that case is shown once and handled. Any other
                    // BamfConnectionException goes through the default branch.
                    case BamfConnectionException _ when e.Exception.InnerException is CommunicationException || e.Exception.InnerException is WebException:
                        // Internal server error and connection problems
                        e.Handled = true;

                        Msg.Show("BAMF-Schnittstelle", "Fehler bei der Datenübertragung zum BAMF", e.Exception.Message + "<br/><br/>Detaillierte Angaben finden Sie in den Fehlerdetails.", detail: e.Exception.InnerException);
                        break;
                    default:
                        if (e.Exception.GetLastInnerException() is IOException)
                        {
                            // The innermost exception's HResult is masked to its low 16 bits, the
                            // Win32 error code. Example: 0x80070020 & 0xFFFF = 0x20, which selects
                            // the "in use by another program" text.
                            var ex = (IOException)e.Exception.GetLastInnerException();
                            //https://docs.microsoft.com/de-de/windows/desktop/debug/system-error-codes--0-499-
                            var errorCode = (ex.HResult & 0xFFFF);
                            // The path is the first span between single or double quotes in the
                            // message. For example, a message containing 'C:\Data\a.txt' yields
                            // C:\Data\a.txt; a message without quotes yields an empty name.
                            var name = Regex.Match(ex.Message, @"['""](?<FILE>[^'""]+)['""]").Groups["FILE"].Value;
                            // An existing file gets file wording. Anything else, whether a
                            // directory, a missing path or an empty name, gets directory wording.
                            var isFile = File.Exists(name);
                            string detailText;
                            // A code without a tailored text leaves detailText null, and the
                            // generic file-error text with the raw message is shown instead.
                            switch (errorCode)
                            {
                                case 5:
                                    detailText = $"Der Zugriff auf {(isFile ? "die Datei" : "das Verzeichnis")}<br/><b>{name}</b><br/>wurde verweigert.<br /Wenden Sie sich ggfs. an Ihren Administrator.";
                                    break;
                                case 0x050 :
                                case 0x0B7:
                                    detailText = (isFile ? "Die Datei" : "Das Verzeichnis") + $"<br /><b>{name}</b><br />existiert bereits und kann deshalb nicht erstellt werden.<br /Verwenden Sie ggfs. einen anderen Namen.";
                                    break;
                                case 0x091:
                                    detailText = "Das Verzeichnis<br /><b>" +
                                                 name + "</b><br /> ist nicht leer.";
                                    break;
                                case 0x070:
                                    detailText = "Der Datenträger <b>" + name +
                                                 "</b> ist voll.<br /Verwenden Sie ein anderes Laufwerk oder geben Sie Speicherplatz frei.";
                                    break;
                                case 0x06C:
                                    detailText = "Das Laufwerk <b>" + name +
                                                 "</b> ist gesperrt.<br /Verwenden Sie ein anderes Laufwerk";
                                    break;
                                case 0x0FF :
                                case 0x0114:
                                    detailText = "Die Datei<br /><b>" + name +
                                                 "</b><br /> ist beschädigt.<br /Wenden Sie sich ggfs. an Ihren Administrator.";
                                    break;
                                case 0x002:
                                    detailText = "Die Datei<br /><b>" + name +
                                                 "</b><br /> wurde nicht (mehr) gefunden. Evtl. wurde sie zwischenzeitlich gelöscht.<br /Wenden Sie sich ggfs. an Ihren Administrator.";
                                    break;
                                case 0x0DF:
                                    detailText = "Die Datei<br /><b>" + name +
                                                 "</b><br /> ist zu groß für das verwendete Dateisystem.<br /Wenden Sie sich ggfs. an Ihren Administrator.";
                                    break;
                                case 0x09A:
                                    detailText = "Der Datei- oder Pfadname <br /><b>" +
                                                 name + "</b><br /> ist zu lang für das verwendete Datei-/Betriebssystem.<br /Wenden Sie sich ggfs. an Ihren Administrator.";
                                    break;
                                case 0x003:
                                    detailText = "Das Verzeichnis <br /><b>" + name +
                                                 "</b><br /> konnte nicht gefunden werden.";
                                    break;
                                case 0x020:
                                case 0x021:
                                    detailText = $"Auf {(isFile ? "die Datei" : "das Verzeichnis")}<br /><b>{name}</b><br />konnte nicht zugegriffen werden. {(isFile ? "Sie" : "Es")} wird durch ein anderes Programm verwendet.<br />Beenden Sie das betroffene Programm und starten Sie den Vorgang erneut.";
                                    break;
                                default:
                                    detailText = null;
                                    break;
                            }
                            if (string.IsNullOrEmpty(detailText))
                            {
                                Msg.Show(Strings.TopError, "Dateioperationsfehler", "Es ist folgender Dateioperationsfehler aufgetreten: " + e.Exception.GetLastInnerException()?.Message + Environment.NewLine + Environment.NewLine + "Kontaktieren Sie ggfs. Ihren Administrator oder den Support.", detail: ex);
                            }
                            else
                            {
                                Msg.Show(Strings.TopError, "Dateioperationsfehler", detailText, detail: ex);
                            }
                            // Every IOException that reaches this point is marked handled after
                            // its dialog, so file errors do not close the app.
                            e.Handled = true;
                        }
                        else if (e.Exception is System.Drawing.Printing.InvalidPrinterException && e.Exception.Message == "No printers are installed")
                        {
                            // Printing is used for creating PDF-Documents and showing a print preview too
                            Msg.Show(Strings.TopError, "Kein Drucker installiert", "Priletra.life konnte keinen Drucker finden.<br />Hinweis: Auch zum Erstellen von PDF-Dateien oder der Anzeige der Druckvorschau in Priletra.life wird min. ein installierter Drucker benötigt.",
                                icon: MsgIcons.Error, defaultButton: MsgResult.Ok, detail: e.Exception.InnerException);
                            // Marked handled after the dialog, so a missing printer does not close
                            // the app.
                            e.Handled = true;
                        }
                        else if (e.Exception is MsgException msgEx)
                        {
                            // Critical exceptions offer quit or ignore. The break leaves the
                            // switch at once, so the generic fallback below never runs for them,
                            // even when Handled stays false.
                            if (msgEx.CriticalError)
                            {
                                var result = Msg.Show(msgEx.WindowTitle, msgEx.Caption, msgEx.DetailText, new MsgCustomButtons
                                {
                                    Button1Content = "Programm beenden",
                                    Button2Content = "Fehler ignorieren",
                                    MsgButtons = MsgButtons.YesNo
                                }, msgEx.Icon, detail: msgEx);

                                switch (result)
                                {
                                    case MsgResult.No:
                                        e.Handled = true;
                                        break;
                                    case MsgResult.Yes:
                                        e.Handled = false;
                                        ShutdownApplication(true);
                                        break;
                                }
                                break;
                            }
                            else
                            {
                                // Non-critical exceptions are shown with their own title, caption,
                                // text and icon, with the inner exception as detail, and are then
                                // marked handled.
                                Msg.Show(msgEx.WindowTitle, msgEx.Caption, msgEx.DetailText,
                                    icon: msgEx.Icon, defaultButton: MsgResult.Ok, detail: msgEx.InnerException);

                                e.Handled = true;
                            }
                        }
                        else if (e.Exception is DbUpdateException && e.Exception.InnerException != null // ConcurrencyException
                            && e.Exception.TargetSite.Name == "HandleReaderException"
                            && e.Exception.InnerException is InvalidOperationException
                            && e.Exception.InnerException.TargetSite.Name == "TryReadInternal"
                            && e.Exception.InnerException.InnerException == null 
                            || e.Exception is TargetInvocationException && e.Exception.InnerException?.InnerException != null
                                                                        && e.Exception.InnerException is DbUpdateException
                                                                        && e.Exception.InnerException.TargetSite.Name == "HandleReaderException"
                                                                        && e.Exception.InnerException.InnerException is InvalidOperationException
                                                                        && e.Exception.InnerException.InnerException.TargetSite.Name == "TryReadInternal"
                                                                        && e.Exception.InnerException.InnerException.InnerException == null)
                        {
                            // Because && binds tighter than ||, the condition above accepts two
                            // shapes. One is a DbUpdateException from HandleReaderException whose
                            // inner InvalidOperationException comes from TryReadInternal and has
                            // no further inner exception. The other is that same pair wrapped in a
                            // TargetInvocationException. Both are swallowed without a dialog.
                            e.Handled = true;
                        }
                        // Datareaderfehler nach Lock während RollBack
                        else if (e.Exception.GetLastInnerException() is InvalidOperationException readerException
                            && (readerException.Message == "Ungültiger Versuch, Read aufzurufen, da der Datenleser bereits geschlossen wurde."
                                || readerException.Message == "Invalid attempt to Read when reader is closed."
                                || readerException.Message.StartsWith("Visibility kann nicht auf")))
                        {
                            // Closed-reader and visibility errors are recognised only by their
                            // exact German or English message text, or by the German visibility
                            // prefix.
                            e.Handled = true;
                        }
                        else if (e.Exception.GetLastInnerException() is IndexOutOfRangeException)
                        {
                            // An IndexOutOfRangeException returned by GetLastInnerException is
                            // swallowed without a dialog.
                            e.Handled = true;
                        }
                        else if (e.Exception.GetLastInnerException() is InvalidOperationException treeWalkException
                            && (treeWalkException.Message == "Die logischen untergeordneten Elemente dieses Knotens können im Moment nicht geändert werden, da gerade ein Tree Walk durchgeführt wird."
                                || treeWalkException.Message == "Cannot modify the logical children for this node at this time because a tree walk is in progress."))
                        {
                            // Tree-walk errors are matched by their exact German or English
                            // message text and are swallowed.
                            e.Handled = true;
                        }
                        else if ((e.Exception.GetLastInnerException() is NullReferenceException) && e.Exception.GetLastInnerException().StackTrace != null && e.Exception.GetLastInnerException().StackTrace.Contains("SetRootVisualToPopupRoot"))
                        {
                            // A NullReferenceException whose stack contains
                            // SetRootVisualToPopupRoot is swallowed.
                            e.Handled = true;
                        }
                        else if (e.Exception.GetLastInnerException() is OutOfMemoryException)
                        {
                            Msg.Show("Unbehandelte Ausnahme", "Nicht genügend Arbeitsspeicher",
                                "Es ist ein Fehler aufgetreten, weil für Priletra.life nicht genügend verwalteter Speicher zur Verfügung steht.<br />Das Programm kann nicht weiter ausgeführt werden. Es wird nun beendet. Starten Sie Priletra.life neu, um Ihre Arbeit fortzusetzen.<br /><br />Sollte dieser Fehler häufiger auftreten, wenden Sie sich an den Support.", customButtons: new MsgCustomButtons
                                {
                                    Button1Content = "Programm beenden",
                                    MsgButtons = MsgButtons.OK
                                }, icon: MsgIcons.Error, detail: e.Exception);
                            // Out of memory always ends the process through Environment.Exit once
                            // the single-button dialog closes.
                            e.Handled = false;
                            Environment.Exit(0);
                        }
                        else if (e.Exception.GetLastInnerException() is PermissionException permissionException)
                        {
                            // Permission failures are passed to PermissionManager for evaluation
                            // and are then marked handled without a further dialog.
                            PermissionManager.EvaluatePermissionException(permissionException);
                            e.Handled = true;
                        }
                        // Generic fallback for every exception in the default branch that nothing
                        // above has handled.
                        if (!e.Handled)
                        {
                            // After an earlier quit or a dismissed dialog, later exceptions are
                            // marked handled silently.
                            if (HideFollowExceptions)
                                e.Handled = true;
                            else
                            {
                                var result = Msg.Show("Unbehandelte Ausnahme", "Eine Ausnahme ist aufgetreten", e.Exception.GetLastInnerException()?.Message + "<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.", new MsgCustomButtons
                                {
                                    Button1Content = "Programm beenden",
                                    Button2Content = "Fehler ignorieren",
                                    MsgButtons = MsgButtons.YesNo
                                }, MsgIcons.Error, detail: e.Exception);

                                // Yes quits through a forced shutdown and suppresses follow-up
                                // dialogs. No ignores the exception and re-enables dialogs.
                                // Closing the dialog any other way leaves Handled false and
                                // suppresses further dialogs.
                                switch (result)
                                {
                                    case MsgResult.No:
                                        e.Handled = true;
                                        HideFollowExceptions = false;
                                        break;
                                    case MsgResult.Yes:
                                        e.Handled = false;
                                        HideFollowExceptions = true;
                                        ShutdownApplication(true);
                                        break;
                                    default:
                                        HideFollowExceptions = true;
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
            // Unhandled Exceptions innerhalb von HandleApplicationExceptions abfangen-
            catch (Exception)
            {
                // Reached when handling itself throws. The follow-up flag is set before the
                // question is asked and is reset only by answering No.
                if (HideFollowExceptions)
                    e.Handled = true;
                else
                {
                    HideFollowExceptions = true;

                    if (MessageBox.Show("Es ist ein unerwarteter Fehler aufgetreten: " + e.Exception.GetLastInnerException()?.Message + Environment.NewLine + Environment.NewLine + "Soll das Programm beendet werden?", "Eine Ausnahme ist aufgetreten", MessageBoxButton.YesNo, MessageBoxImage.Stop, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        e.Handled = false;
                        ShutdownApplication(true);
                    }
                    else
                    {
                        e.Handled = true;
                        HideFollowExceptions = false;
                    }
                }
            }
        }
        #endregion Eventhandling

        #region DB-Operations
        public static void UpgradeDbSettings()
        {
            // Upgrade steps run in ascending order of the stored version, and the new version is
            // saved once at the end. A database already at InternalVersion or higher returns
            // without saving anything.
            if (DbSettings.Version >= InternalVersion)
            {
                return;
            }
            //Upgrade von 1.17.x auf 1.18.1
            
            if (DbSettings.Version < 101)
            {
                // Copies the tokenizer's current expressions into the database settings for stores
                // below version 101.
                DbSettings.TokenizerDetermineExpression = Tokenizer.DetermineExpression;
                DbSettings.TokenizerSplitExpression = Tokenizer.SplitExpression;
            }

            // This step is keyed to InternalVersion, not to a fixed number, so it runs for any
            // stored version below the current target.
            if (DbSettings.Version < InternalVersion)
            {
                //upgrade to version 18.1.1.1028
                UpgradeDb102();
            }
            DbSettings.Version = InternalVersion;
            DbSettings.Save();
        }

        private static void UpgradeDb102()
        {
            // Adds seven Verbleibsgruende and two Beendigungsgruende, marked as created by "SYS",
            // in one context, and writes all nine with a single SaveChanges. Running it twice
            // inserts duplicates; it is reached only through the version check in
            // UpgradeDbSettings.
            using (var context = ConnectionManager.NewDataContext("UpgradeDb102"))
            {
                //update new v20 types
                foreach (var verbleibsgrund in new VerbleibsgrundModel[]
                         {
                             new (VerbleibTypUserFriendly.Ausreise), 
                             new (VerbleibTypUserFriendly.Beendet0), 
                             new (VerbleibTypUserFriendly.Beendet), 
                             new (VerbleibTypUserFriendly.Rbaus),
                             new (VerbleibTypUserFriendly.Entwziels), 
                             new (VerbleibTypUserFriendly.Re_Darl),
                             new (VerbleibTypUserFriendly.Re_Rig)
                         }
                             .Select(x => new Verbleibsgruende
                         {
                             Bezeichnung = x.Bezeichnung,
                             Beschreibung = "EMAW-relevant seit dem 17.07.2023",
                             Kuerzel = x.Kürzel,
                             TypEmaw = x.TypeText,
                             TechDaten = new TechDatenType
                             {
                                 ErstelltUser = "SYS",
                                 ErstelltDatum = DateTime.Now
                             }
                         }))
                {
                    // Each row takes Bezeichnung, Kürzel and TypeText from its enum-based model;
                    // the description text is the same for every row.
                    context.Verbleibsgruende.Add(verbleibsgrund);
                }
                foreach (var verbleibsgrund in new BeendigungsgrundModel[]
                         {
                             new (BeendigungTypUserFriendly.k_A),
                             new (BeendigungTypUserFriendly.SozialAbg)
                         }
                             .Select(x => new Beendigungsgruende
                         {
                             Bezeichnung = x.Bezeichnung,
                             Beschreibung = "EMAW-relevant seit dem 17.07.2023",
                             Kuerzel = x.Kürzel,
                             TypEmaw = x.TypeText,
                             TechDaten = new TechDatenType
                             {
                                 ErstelltUser = "SYS",
                                 ErstelltDatum = DateTime.Now
                             }
                         }))
                {
                    context.Beendigungsgruende.Add(verbleibsgrund);
                }
                context.SaveChanges();
            }
        }

        #endregion DB-Operations
        internal static void UpgradeCommonSettings()
        {
            // Below common-settings version 3, the old global grid settings are copied into a
            // StringDictionary, with values turned into strings and null kept as null.
            // StringDictionary stores its keys lowercased.
            if (Settings.SettingsVersionCommon < 3 && Settings.GridSettingsGlobal != null)
            {
                var setting = new StringDictionary();
                foreach (DictionaryEntry kV in Settings.GridSettingsGlobal)
                {
                    setting.Add(kV.Key.ToString(), kV.Value?.ToString());
                }
                Settings.GridAppeareancesGlobal = setting;
            }


            // Stamps version 3; this method does not save the settings.
            if (Settings.SettingsVersionCommon != 3)
            {
                Settings.SettingsVersionCommon = 3;
            }
        }

        #region Configuration
        private void ConfigureDefaultSettings()
        {
            // Routes Msg's error-report action to CustomerMessageManager.Instance. The instance is
            // read when this runs during OnStartup.
            Msg.SendErrorReportDelegate = CustomerMessageManager.Instance.SendErrorReport;
        }

        static App()
        {
            // The static constructor runs before the instance constructor, so the optional
            // test-environment prompt and the first splash screen appear before the host is built.
            ConfigureDefaultStaticSettings();
            MainModule.ActivateSplashScreen("Startvorgang...", false, true, SplashScreenPosition.CenterPage);
            Raldero.Components.StaticProperties.InitDefaultKeys();
        }

        private static void ConfigureDefaultStaticSettings()
        {
            // Check if the configured dev url should be activated:
            if (KeyboardManager.HoldsShortcutForDevEnvironment() && MessageBox.Show("Sie haben beim Start dieser App die ⇧+STRG-Tasten gehalten.\nWollen Sie Priletra.life in der Test-Umgebung starten?", "Startvorgang", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Only a Yes answer switches the service URLs to the development set, and only for
                // this process start.
                ServiceUrlManager.UseDevUrls = true;
            }

            // The DevExpress compatibility switches are set here, in the static constructor,
            // before the instance constructor runs and before any window is created.
            CompatibilitySettings.UseLightweightThemes = true;
            CompatibilitySettings.CompatibilityMode = CompatibilityMode.Default;
            CompatibilitySettings.AllowThemePreload = false;
            CompatibilitySettings.UseLightweightBarItems = true;
            CompatibilitySettings.UseLegacySchedulerCellDecoration = false;
            CompatibilitySettings.UseLightweightTemplatesInStandardButtons = true;
            CompatibilitySettings.UseLegacyFilterEditor = false;
            CompatibilitySettings.UseLegacyFilterPanel = false;
            CompatibilitySettings.AllowRecyclingRibbonItems = true;
            CompatibilitySettings.UseThemedMessageBoxInServices = true;
            CompatibilitySettings.UseThemedWaitIndicatorInSplashScreen = true;
            CompatibilitySettings.UseThemedWindowInServices = true;
        }


        private void ConfigureSecurity()
        {
            // The crypto key is set before TLS setup, and before PreFlightChecks decrypts the
            // stored activation number.
            Crypto.Key = "CRYPTO_KEY_PLACEHOLDER";
            TlsSecurityHelper.InitiateTlsSecurity();
        }
        #endregion Configuration

        #region Startup
        protected override void OnStartup(StartupEventArgs e)
        {
            // Runs before the Startup event. It registers the system handlers and switches to
            // OnExplicitShutdown, so closing a splash or login window cannot end the app.
            AddStartUpEventHandlers();
            ConfigureDefaultSettings();
            // Changed to OnMainWindowClose at the end of ApplicationDesktopStart, once the main
            // window is shown.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            DXSplashScreen.UIThreadDelay = -1;

            
            // Set ui language
            var language = new CultureInfo("de-DE", false);
            Thread.CurrentThread.CurrentUICulture = language;
            Thread.CurrentThread.CurrentCulture = language;
            // WPF elements default their Language to en-US. Overriding the metadata default makes
            // bindings and string formatting in the registered element types use de-DE.
            var xmlLanguageCulture = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            // FrameworkContentElement.LanguageProperty and FrameworkElement.LanguageProperty name
            // the same property. OverrideMetadata throws an ArgumentException if that type already
            // has metadata for the property, so the helper is called before re-overriding a type.
            DependencyPropertyHelper2.UnOverrideMetadata(FrameworkContentElement.LanguageProperty, typeof(FrameworkContentElement));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(FrameworkContentElement), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(DefinitionBase), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(FixedDocument), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(FixedDocumentSequence), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(FlowDocument), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(TableColumn), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(ViewBase), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(BarItem), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(BarItemLinkBase), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(xmlLanguageCulture));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(xmlLanguageCulture));
            // BaseEdit already received metadata through the same shared property a few lines
            // above, so the helper runs before it is overridden a second time.
            DependencyPropertyHelper2.UnOverrideMetadata(FrameworkElement.LanguageProperty, typeof(BaseEdit));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(xmlLanguageCulture));
            // base.OnStartup raises the Startup event.
            base.OnStartup(e);
        }
        internal async void Application_Startup(object sender, StartupEventArgs e)
        {
            // The host start is awaited first. The remaining startup then continues on the UI
            // thread, and exceptions thrown after the await reach DispatcherUnhandledException.
            await Host.StartAsync();
            Log.Info("Host is started. Welcome to Priletra.life. Log output language is denglisch.");

            ApplicationDesktopStart(e.Args);
        }

        internal void ApplicationDesktopStart(string[] cmdLineArgs)
        {
            // Command-line values are applied first because SafeMode sets flags on the settings
            // providers before MainModule.LoadSettings runs.
            if (cmdLineArgs != null)
                ApplyCommandlineParameters(cmdLineArgs);

            MainModule.ActivateSplashScreen("Einstellungen laden...", false, true, SplashScreenPosition.CenterPage);
            MainModule.LoadSettings();

            MainModule.LoadComponentLicenses();

            MainModule.ActivateSplashScreen("UI wird vorbereitet...", false, true, SplashScreenPosition.CenterPage);

            // A recognised OverrideTheme property wins over the stored theme. The dark-theme flags
            // below are computed from the theme actually applied.
            ApplicationThemeHelper.ApplicationThemeName =
                 OverrideThemeName() ??  Settings.AppTheme;

            // Three component libraries each keep their own dark-theme flag, all taken from the
            // same theme check.
            seltania.controlsWPF.StaticProperties.IsDarkTheme = IsInDarkTheme();
            Raldero.Components.StaticProperties.IsDarkTheme = IsInDarkTheme();
            Raldero.Images.StaticProperties.IsDarkTheme = IsInDarkTheme();

            IconHelper.Icons = Listings.Icons;

            // Not awaited, so the browser environment is prepared while startup continues.
            BrowserProvider.InitializeEnvironmentAsync(GetBrowserSwitches());

            MainModule.ActivateSplashScreen("Reportingsystem wird initialisiert...", false, true, SplashScreenPosition.CenterPage);
            PrintManager.Initialize();

            MainModule.ActivateSplashScreen("Systemvoraussetzungen werden geprüft...", false, true, SplashScreenPosition.CenterPage);
            // A failed preflight, such as choosing "Beenden" for a missing workspace, forces the
            // process to end.
            if (!PreFlightChecks())
            {
                ShutdownApplication(true);
                return;
            }

            // A /Link: argument stored by ApplyCommandlineParameters is navigated before login and
            // before the main window is shown.
            if (Application.Current.Properties["StartupLink"]?.ToString() is string startupLink)
            {
                MainModule.ActivateSplashScreen("Link-Navigation wird durchgeführt...", false, true, SplashScreenPosition.CenterPage);
                NavigationProvider.NavigateLink(startupLink, false);
            }

            // Every Msg dialog is logged with its title, icon, caption, text, buttons, result, and
            // start and end times in HH:mm:ss.fff. An attached exception is logged first.
            Msg.LogMsg = (string WindowTitle, string Caption, string DetailText, string Buttons, string Icon, string Result, DateTime starttime, DateTime endtime, Exception ex) =>
            {
                if (ex != null) Log.Info("ERROR: "+ex);
                Log.Info(WindowTitle +Environment.NewLine+ "[" + Icon + "] " + Caption + Environment.NewLine + DetailText +
                              Environment.NewLine + Buttons + " -> " + Result + " (" + starttime.ToString("HH:mm:ss.fff") +
                              " - " + endtime.ToString("HH:mm:ss.fff") + ")");
            };

            MainModule.ActivateSplashScreen("Dokumenten-Cache wird geladen...", false, true, SplashScreenPosition.CenterPage);
            OnlineDokumentCache.Load(Settings.DocManagerWorkspace);

            Thread.CurrentThread.Name = "Priletra.life.MainThread";

            MainModule.ActivateSplashScreen("Anwendungsfenster wird initialisiert...", false, true, SplashScreenPosition.CenterPage);
            // The MainWindow comes from the DI container. The login starts before its
            // MainInitialization runs.
            var tmp = Host.Services.GetService<MainWindow>();

            IdentityManager.StartLogin();

            tmp.MainInitialization();
            Application.Current.MainWindow.Show();
            MainModule.DeactivateSplashScreen();
            Application.Current.MainWindow = tmp;
            // From here on, closing the main window ends the application; until now only an
            // explicit shutdown could.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;


            // Next(1,2) always returns 1 because the upper bound is exclusive, and Next(20,30)
            // returns 20 to 29, so the TimeSpan lies between 1:20 and 1:29. The seed is the
            // current millisecond, 0 to 999.
            Random random= new Random(DateTime.Now.Millisecond);
            // The first run is scheduled for now, and each run is gated by !AutoUpdateRunning.
            TaskManager.AddScheduled(
               StartAutoUpdateAsync, () => !AutoUpdateRunning, DateTime.Now, new TimeSpan(random.Next(1,2), random.Next(20, 30), 0));
        }

        private string OverrideThemeName()
        {
            // Maps "light", "dark" and "system", matched exactly and case-sensitively, to
            // Office2019 lightweight themes. Any other string, or no property at all, returns null
            // so the stored theme applies.
            if (Properties["OverrideTheme"] is string theme)
            {
                var themeName = theme switch
                {
                    "light" => LightweightTheme.Office2019Colorful.Name,
                    "dark" => LightweightTheme.Office2019Black.Name,
                    "system" => LightweightTheme.Office2019System.Name,
                    _ => null
                };

                return themeName;
            }

            return null;
        }

        private void CurrentDomainAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Any assembly whose full name starts with "ManagedInjector" triggers a logged forced
            // shutdown as soon as it loads into the domain.
            if (args.LoadedAssembly.FullName?.StartsWith("ManagedInjector") ?? false)
            {
                Log.Warn("User tries to SNOOP!! Application exiting");
                ShutdownApplication(true);
            }
        }

        private void ApplyCommandlineParameters(string[] Args)
        {
            // This method overwrites non-dynamic settings persisted in the application settings
            foreach (string Parameter in Args)
            {
                // /SafeMode and /FirstStart have the same effect: a flag in Properties that
                // PreFlightChecks reads, and suppressed loading for every registry-backed settings
                // provider.
                if (Parameter.Equals("/SafeMode", StringComparison.OrdinalIgnoreCase) || Parameter.Equals("/FirstStart", StringComparison.OrdinalIgnoreCase))
                {
                    // Overrides any start settings from app.config

                    Application.Current.Properties["SafeMode"] = true;
                    foreach (var provider in Settings.Providers.OfType<RegistrySettingsProvider>())
                    {
                        provider.SuppressLoadingSettings = true;
                    }


                }
                // Datenbankverbindung des letzten Aufrufs bearbeiten
                else if (Parameter.StartsWith("/cn:", StringComparison.OrdinalIgnoreCase))
                {
                    // Trim('"') strips only surrounding quotes. For example,
                    // /cn:"Server=x;Database=y" stores Server=x;Database=y.
                    Application.Current.Properties["PredefiniedConnectionString"] = Parameter.Substring(4).Trim('"');
                }
                // Als Arbeitsdatenbank eingestellte Datenbank öffnen über Aktivierungsnum
                else if (Parameter.StartsWith("/ActivationNo:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["PredefiniedActivationNo"] = Parameter.Substring("/ActivationNo:".Length).Trim('"');
                }
                else if (Parameter.StartsWith("/ActivationPwd:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["PredefiniedActivationPwd"] = Parameter.Substring(15).Trim('"');
                }
                else if (Parameter.StartsWith("/Username:", StringComparison.OrdinalIgnoreCase))
                {
                    // /Username: and /User: write the same key, as do /Password: and /Pwd:, so
                    // whichever appears last wins.
                    Application.Current.Properties["PredefiniedUsername"] = Parameter.Substring(10).Trim('"');
                }
                else if (Parameter.StartsWith("/Password:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["PredefiniedPassword"] = Parameter.Substring(10).Trim('"');
                }
                else if (Parameter.StartsWith("/User:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["PredefiniedUsername"] = Parameter.Substring(6).Trim('"');
                }
                else if (Parameter.StartsWith("/Pwd:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["PredefiniedPassword"] = Parameter.Substring(5).Trim('"');
                }
                else if (Parameter.StartsWith("/Case:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["SupportCase"] = Parameter.Substring(6).Trim('"');
                }
                else if (Parameter.StartsWith("/Link:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["StartupLink"] = Parameter.Substring(6).Trim('"');
                }
                else if (Parameter.StartsWith("/QlIdToken:", StringComparison.OrdinalIgnoreCase))
                {
                    // Token and ID values are trimmed of whitespace, not of quotes.
                    Application.Current.Properties["QlIdToken"] = Parameter.Substring("/QlIdToken:".Length).Trim();
                }
                else if (Parameter.StartsWith("/DbId:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["DbId"] = Parameter.Substring("/DbId:".Length).Trim();
                }
                else if (Parameter.StartsWith("/UserId:", StringComparison.OrdinalIgnoreCase))
                {
                    Application.Current.Properties["UserId"] = Parameter.Substring("/UserId:".Length).Trim();
                }
            }
        }

        private async  void Application_Exit(object sender, ExitEventArgs e)
        {
            Log.Debug("Application exit code 0");
            
            // Windows shows this reason while a system shutdown waits, which covers the log flush.
            ActivateShutdownBlock("Letzte Log-Einträge werden gespeichert...");
            Log.FlushLog();
            DeactivateShutdownBlock();

            // From the .CHM:

            // Normal Terminations: Specifies that the process finished normally. The process terminated normally 
            // when there was no input to be collected and there were no exceptions that required the process
            // to terminate. Internally, the runtime’s host returns null or 0.

            // Fatal Errors: Specifies that the host has shut down due to an unrecoverable error. 
            // The process probably ended while running managed code.

            e.ApplicationExitCode = 0;

            // Then the host is stopped and disposed, and the process ends with
            // Environment.Exit(0).
            ThreadPool.SetMinThreads(0, 0);
            ThreadPool.SetMaxThreads(0, 0);

            // Once Host is null, the static service helpers of this class can no longer be used.
            await Host.StopAsync();
            Host.Dispose();
            Host = null;

            Environment.Exit(0);
        }

        [DebuggerStepThrough]
        private void ActivateShutdownBlock(string Reason)
        {
            // ShutdownBlockReasonCreate attaches the text to the main window's handle. It is
            // skipped while that window has no handle yet.
            var mwHandle = MainWindow.InteropHelper.Handle;
            if (mwHandle != IntPtr.Zero) MainWindow.ShutdownBlockReasonCreate(mwHandle, Reason);
        }
        [DebuggerStepThrough]
        private void DeactivateShutdownBlock()
        {
            var mwHandle = MainWindow.InteropHelper.Handle;
            if (mwHandle != IntPtr.Zero) MainWindow.ShutdownBlockReasonDestroy(mwHandle);
        }

        private void Application_Navigated(object sender, NavigationEventArgs e)
        {
            // Resets the cursor after every navigation, for example clearing a wait cursor left by
            // a page load.
            Mouse.SetCursor(Cursors.Arrow);
        }

        public static uint GetSessionId()
        {
            return (uint)(Process.GetCurrentProcess().SessionId & 0xFFFFFFFF);
        }


        private void PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            Log.Info("Power Mode changed to " + e.Mode);
            // Suspend puts the session into sleep mode, and Resume wakes it only while the network
            // is available. StatusChange is ignored, and any other mode throws
            // ArgumentOutOfRangeException.
            switch (e.Mode)
            {
                case PowerModes.Suspend:
                    SessionManager.ChangeSleepMode(true);
                    break;
                // A resume while offline is deferred; NetworkAvailabilityChanged wakes the session
                // once the network returns.
                case PowerModes.Resume when !IsNetworkAvailable:
                case PowerModes.StatusChange:
                    break;
                case PowerModes.Resume:
                    SessionManager.ChangeSleepMode(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        private void NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // NetworkChange raises this event on a thread-pool thread, so the wake-up is
            // marshalled to the UI dispatcher when needed. Losing the network only records the
            // flag.
            IsNetworkAvailable = e.IsAvailable;
            if (IsNetworkAvailable)
            {
                void PerformTask()
                {
                    SessionManager.ChangeSleepMode(false);
                }
                if (Dispatcher.CheckAccess()) PerformTask(); else Dispatcher.Invoke(() => PerformTask());
            }
        }
        #endregion Startup

        #region Settings&PreflightChecks
        private void SetStandardWorkspace()
        {
            // Create standard workspace directory in user profile
            var newWorkspace = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Seltania GmbH", ProduktName, "Workspace");
            // The workspace path is the roaming AppData folder, a vendor folder, the product name
            // and "Workspace". A creation failure is reported, but the path is still stored in the
            // setting below.
            if (!Directory.Exists(newWorkspace))
            {
                try
                {
                    Directory.CreateDirectory(newWorkspace);
                }
                catch (Exception exception)
                {
                    Msg.Show(Strings.Application_SetStandardWorkspace_Arbeitsbereich, Strings.Application_SetStandardWorkspace_Fehler_beim_Erstellen_des_Arbeitsbereiches,
                        Strings.Application_SetStandardWorkspace_Text_Arbeitsbereich_konnte_nicht_erstellt_werden + newWorkspace + "<br /><br />Ohne Arbeitsbereich kann die Dokumentenbibliothek nicht verwendet werden.", detail: exception);
                }

            }

            // Update System-Setting
            Settings.DocManagerWorkspace = newWorkspace;
        }

        private bool MeetsSystemRequirements()
        {
            return true;
        }

        private bool PreFlightChecks()
        {
            // Returns false only when the user chooses "Beenden" on the missing-workspace dialog,
            // or when CheckDotNet is set and the requirement check fails.
            bool SafeModeRequest = false;

            if (!Settings.IsFirstStartup)
            {
                // Check if demo mode is activated
                try
                {
                    // Decryption errors, for example an empty or corrupt activation number, are
                    // swallowed and leave the demo prompt off. On a first start the check is
                    // skipped entirely.
                    var crypt = Crypto.Decrypt(Settings.ActivationNo);
                    // The decrypted activation number is compared with a fixed value; a match
                    // shows the demo dialog.
                    SafeModeRequest = crypt == "DEMO6";
                }
                catch (Exception)
                {
                }
            }

            if (SafeModeRequest)
            {
                MainModule.DeactivateSplashScreen();
                // The second button, "Software aktivieren", returns Cancel, which clears the
                // stored activation number and secret.
                if (Msg.Show("Demoversion", "Software aktivieren?", @"Sie verwenden derzeit eine Demoversion von Priletra.life.<br/><br/>Möchten Sie mit der Demo weiterarbeiten oder die Software aktivieren?", new MsgCustomButtons { Button1Content = "Weiter testen", Button2Content = "Software aktivieren", MsgButtons = MsgButtons.OKCancel }) == MsgResult.Cancel)
                {
                    Settings.ActivationNo = null;
                    Settings.ActivationSec = null;
                }
                MainModule.ReactivateSplashScreen();
            }
            // ApplyCommandlineParameters only ever stores true here; the cast assumes a bool.
            bool SafeModeActivated = Application.Current.Properties.Contains("SafeMode") && ((bool)Application.Current.Properties["SafeMode"] == true);
            // On a first start or in safe mode, the registry upgrades are flagged and the
            // first-start marker is cleared.
            if (Settings.IsFirstStartup || SafeModeActivated)
            {
                Settings.UpgradeCommonToRegistry = true;
                Settings.UpgradeRoamingToRegistry = true;
                Settings.IsFirstStartup = false;
            }

            MainModule.ActivateSplashScreen("Überprüfung der Systemumgebung", false, true, SplashScreenPosition.CenterPage);
            if (Settings.CheckDotNet) if (!MeetsSystemRequirements()) return false;

            MainModule.ActivateSplashScreen("Initialisierung des Browsers", false, true, SplashScreenPosition.CenterPage);
            MainModule.InitializeExternalApplications();

            MainModule.ActivateSplashScreen("Bestandsspezifische Einstellungen werden geladen", false, true, SplashScreenPosition.CenterPage);

            #region Nachteilige Settings zurücksetzen

            // Zoom factors outside 0.1 to 2 are reset to 1. For example, 2.5 and 0.05 both become
            // 1, while 2 and 0.1 are kept.
            if (Settings.ZoomFaktor > 2 || Settings.ZoomFaktor < 0.1) Settings.ZoomFaktor = 1;
            if (Settings.PageZoomFaktor > 2 || Settings.PageZoomFaktor < 0.1) Settings.PageZoomFaktor = 1;
            if (Settings.AwZoomFaktor > 2 || Settings.AwZoomFaktor < 0.1) Settings.AwZoomFaktor = 1;

            #endregion Nachteilige Settings zurücksetzen

            ContentTabItem.AppAccentColor = StaticProperties.AppAccentColor;
            ContentTabItem.AppAccentContrastColor = StaticProperties.AppAccentContrastColor;

            // "NOTSET" marks a workspace that was never configured; it gets the default path
            // without asking.
            if (Settings.DocManagerWorkspace == "NOTSET")
                SetStandardWorkspace();
            else
            {
                // For a configured but missing folder, Custom2 ("Standard") resets to the default
                // and Custom3 ("Beenden", also the default result) aborts startup. "Trotzdem
                // starten" or any other result continues.
                if (!Directory.Exists(Settings.DocManagerWorkspace))
                    switch (Msg.Show("Startprüfung", "Startprüfung fehlgeschlagen", "Beim Start wurde geprüft, ob der Arbeitsbereich für die Dokumentenverwaltung existiert. Dies scheint nicht der Fall zu sein. Sie können das Programm starten und entsprechend konfigurieren, die Einstellung auf Standard setzen lassen oder das Programm beenden. Wie möchten Sie vorgehen?", new MsgCustomButtons
                    {
                        Button1Content = "Trotzdem starten",
                        Button2Content = "Standard",
                        Button3Content = "Beenden",
                        MsgButtons = MsgButtons.Custom
                    }, MsgIcons.Warning, MsgResult.Custom3))
                    {
                        case MsgResult.Custom2:
                            SetStandardWorkspace();
                            return true;
                        case MsgResult.Custom3:
                            return false;
                        default:
                            return true;
                    }
            }

            return true;

        }
        #endregion Settings&PreflightChecks

        #region OtherMethods

        #region Methoden

        public static bool IsInDarkTheme()
        {
            //We check only based on naming contentions, because otherwise the loading of lightweight themes fails...
            var tmp = LightweightThemeManager.ActualApplicationThemeName;
            return tmp.Contains("dark", StringComparison.OrdinalIgnoreCase) ||
                   tmp.Contains("black", StringComparison.OrdinalIgnoreCase);
        }

        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // Logoff and shutdown are only logged; other reasons are not.
            switch (e.ReasonSessionEnding)
            {
                case ReasonSessionEnding.Logoff:
                    Log.Info("Der Benutzer meldet sich ab.");

                    break;
                case ReasonSessionEnding.Shutdown:
                    Log.Info("Das System wird heruntergefahren.");
                    break;
            }

            // A null result from CanAllPagesSave lets the session end and removes any earlier
            // block reason. Any other result cancels the session end and shows the unsaved-changes
            // reason.
            if (PageManager.CanAllPagesSave(false) == null)
            {
                DeactivateShutdownBlock();
                return;
            }



            e.Cancel=true;
            ActivateShutdownBlock("Es gibt ungespeicherte Änderungen!");
        }
        #endregion Methoden

        #endregion OtherMethods

    }
}
