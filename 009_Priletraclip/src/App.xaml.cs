/*
 * Runs startup and shutdown for a single-instance WPF application and manages the user's login
 * through IdentityManager. The static constructor sets DevExpress compatibility flags, registry
 * settings providers, the user agent and the culture before any window exists. OnStartup uses a
 * named mutex to find an already running instance. If one exists, the file paths from the command
 * line are sent over a named pipe to that instance and this process exits. Otherwise it starts the
 * pipe listener, shows the splash screen, loads licenses, restores the previous session and opens
 * the paths. GetLogin shares one pending TaskCompletionSource that the IdentityManager event
 * handlers complete.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Security;
using System.Windows.Input;
using Raldero.Components;
using Raldero.Components.Browser;
using Raldero.Components.Dialogs;
using Raldero.connect.QlIdClient.Desktop.Managers;
using Raldero.connect.core;
using Priletra.clip.Controller;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Localization.de;
using Priletra.clip.Properties;
using Priletra.clip.Common;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System.Configuration;
using System.Windows.Controls;
using System.Globalization;
using Aspose.Words;
using Raldero.Infrastructure.WebProxy;
using Priletra.clip.ViewModels.Pages;
using Priletra.clip.Views;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking;
using Microsoft.Web.WebView2.Wpf;
using Aspose.Cells;
using Aspose.Pdf;
using Aspose.Zip;
using System.Net.Http;
using Priletra.Security;

namespace Priletra.clip;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
    public const int MaxHistory = 20;

    private const string PipeServerName = @"Priletra.clip.pipe";
    /// <summary>
    /// SendPaths joins the paths with these characters concatenated, and PipeThreadLoop splits the
    /// received text on them, so sender and receiver must use this same array.
    /// </summary>
    private static readonly char[] PathsSepparator = ['|', '|'];
    /// <summary>
    /// UTF-16 encoder used to write the paths in SendPaths and to read them back in PipeThreadLoop,
    /// so both ends decode the bytes the same way.
    /// </summary>
    private static readonly UnicodeEncoding streamEncoding = new();
    /// <summary>
    /// Cancelled by StopPipe so that a pending WaitForConnectionAsync in PipeThreadLoop ends and
    /// the loop exits.
    /// </summary>
    private readonly CancellationTokenSource _pipeTokenSource = new();

    internal static Properties.Settings Config = Settings.Default;
    internal static Mutex Mutex { get; private set; }
    /// <summary>
    /// Set in the constructor when Shift is held at launch, which makes OnStartup skip forwarding
    /// to a running instance.
    /// </summary>
    private readonly bool NewInstance;

    private const string MutexName = @"QlclipMutex";

    private ThemeController ThemeController;
    public new static App Current => Application.Current as App;
    private NamedPipeServerStream PipeServer;
    /// <summary>
    /// Non-null only while a login window is open, so callers of GetLogin made during that time all
    /// await the same task.
    /// </summary>
    private TaskCompletionSource<QlIdentityClientResult> LoginTaskSource;
    private bool IgnoreOldSession;

    static App()
    {
        // The key is assigned here so it is in place before OnLoginResultChanged calls
        // Crypto.Encrypt.
        Crypto.Key = "<crypto-key>";
        // The static constructor runs before the first App instance and before any window is
        // created, so these DevExpress flags take effect for every control.
        CompatibilitySettings.UseLightweightThemes = true;
        CompatibilitySettings.CompatibilityMode = CompatibilityMode.LegacyEditors;
        CompatibilitySettings.AllowThemePreload = false;
        CompatibilitySettings.UseLightweightBarItems = true;
        CompatibilitySettings.UseLegacySchedulerCellDecoration = false;
        CompatibilitySettings.UseLightweightTemplatesInStandardButtons = true;
        CompatibilitySettings.UseLegacyFilterEditor = false;
        CompatibilitySettings.UseLegacyFilterPanel = false;
        CompatibilitySettings.AllowRecyclingRibbonItems = true;
        LightweightThemeManager.AllowStandardControlsTheming = true;
        ElementRegistrator.GlobalSkipUniquenessCheck = true;

        // Einrichten der Registry Settings
        Config.Providers.OfType<Raldero.Components.SettingsProvider.RegistrySettingsProvider>().ForEach(p =>
        {
            p.AppName = "Priletra.clip";
            p.Group = "";
        });

        QlSettings.Default.Providers.OfType<Raldero.Components.SettingsProvider.RegistrySettingsProvider>().ForEach(p =>
        {
            p.AppName = "Priletra.life";
            p.Group = "";
        });

        // Registered once for every DockLayoutManager, so layout serialization in all docking
        // views goes through LayoutPanel_AllowProperty.
        EventManager.RegisterClassHandler(typeof(DockLayoutManager), DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(LayoutPanel_AllowProperty));

        Version version = Assembly.GetExecutingAssembly()?.GetName()?.Version ?? new Version();
        WebProxyHandler.UserAgent = $"Priletra.clip/{version.Major}.{version.Minor}.{version.Build}";

        CultureInfo Culture = CultureInfo.CurrentCulture;
        // A language stored in the settings overrides the system culture. The Default* properties
        // cover threads started later, and the current thread is set directly.
        if (!string.IsNullOrEmpty(Config.Language))
        {
            Culture = CultureInfo.GetCultureInfo(Config.Language);
        }

        CultureInfo.DefaultThreadCurrentCulture = Culture;
        CultureInfo.DefaultThreadCurrentUICulture = Culture;
        Thread.CurrentThread.CurrentCulture = Culture;

        StaticProperties.InitDefaultKeys();
    }

    public App()
    {
        // Holding Shift while the program starts forces a separate instance instead of handing the
        // files to a running one.
        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
        {
            NewInstance = true;
        }

        DispatcherUnhandledException += Application_DispatcherUnhandledException;
        IdentityManager.Instance.OnLoginResultChanged += OnLoginResultChanged;
        IdentityManager.Instance.OnLoginCancelled += Instance_OnLoginCancelled;
        IdentityManager.Instance.OnExternalLogout += OnExternalLogout;
    }

    public QlIdentityClientResult Identity { get; private set; }

    public Task<QlIdentityClientResult> GetLogin()
    {
        // Only a successful cached login is reused. A null or error result leads to a new login.
        if (Identity != null && Identity.IsError == false)
        {
            return Task<QlIdentityClientResult>.FromResult(Identity);
        }

        if (LoginTaskSource != null)
        {
            return LoginTaskSource.Task;
        }

        LoginTaskSource = new TaskCompletionSource<QlIdentityClientResult>();

        // The window is shown asynchronously at Background priority, so the caller receives the
        // task before the login UI appears.
        Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(StartLogin));

        return LoginTaskSource.Task;
    }

    private static void StartLogin()
    {
        IdentityManager.Instance.LoginWindow.Show();
        IdentityManager.Instance.LoginWindow.Activate();
    }

    private void OnExternalLogout(object userdata)
    {
        Identity = null;
    }

    /// <summary>
    /// Raised by IdentityManager for each login attempt. It completes the pending GetLogin task
    /// with the identity, or with null on error.
    /// </summary>
    private void OnLoginResultChanged(QlIdentityClientResult result)
    {
        if (result.IsError == false)
        {
            Identity = result;

            // Activation number, activation secret and last database are written only when still
            // unset, so only the first successful login fills them. The two activation values are
            // stored encrypted.
            if (QlSettings.Default.ActivationNo == null)
            {
                QlSettings.Default.ActivationNo = Crypto.Encrypt(Identity.User.ActivationNumber);
            }

            if (QlSettings.Default.ActivationSec == null)
            {
                QlSettings.Default.ActivationSec = Crypto.Encrypt(Identity.User.ActivationPassword);
            }

            if (QlSettings.Default.LastUsedDatabase == null)
            {
                QlSettings.Default.LastUsedDatabase = Identity.User.DbName;
            }
        }
        else
        {
            Identity = null;
        }

        if (LoginTaskSource != null)
        {
            TaskCompletionSource<QlIdentityClientResult> obj = LoginTaskSource;
            // The field is cleared before SetResult so that any continuation that runs inline and
            // calls GetLogin again starts a new login and does not get this finished task.
            LoginTaskSource = null;
            obj.SetResult(Identity);
        }
    }

    private void Instance_OnLoginCancelled(object UserData)
    {
        if (LoginTaskSource != null)
        {
            TaskCompletionSource<QlIdentityClientResult> obj = LoginTaskSource;
            LoginTaskSource = null;
            // A cancelled login completes waiting callers with null, the same as a failed one.
            obj.SetResult(null);
        }
    }

    private static void SetupIdentityManager()
    {
        // Settings are reloaded first so the proxy and activation values reflect what is currently
        // stored.
        QlSettings.Default.Reload();
        
        // Proxyserver einrichten
        WebProxy.UseWebProxy = QlSettings.Default.ProxyServerWeb;
        WebProxy.UseAuthentication = QlSettings.Default.ProxyServerWebAuthentication;
        WebProxy.ServerAddress = QlSettings.Default.ProxyServerWebName;
        WebProxy.ServerPort = QlSettings.Default.ProxyServerWebPort;
        WebProxy.Username = QlSettings.Default.ProxyServerWebUser;
        WebProxy.Password = new SecureString();

        if (!string.IsNullOrWhiteSpace(QlSettings.Default.ProxyServerWebSec))
        {
            // The stored proxy secret is copied character by character into a new SecureString. An
            // empty or whitespace value leaves the password empty.
            foreach (var pwdChar in QlSettings.Default.ProxyServerWebSec.ToCharArray())
            {
                WebProxy.Password.AppendChar(Convert.ToChar(pwdChar));
            }
        }

        // The proxy object is created only after the static proxy properties above are filled in.
        HttpClient.DefaultProxy = new WebProxy();

        IdentityManager.Instance.Initialize(
            "Priletra.clip",
            Assembly.GetExecutingAssembly().GetName().Version?.ToString(),
            Process.GetCurrentProcess().Id,
            QlSettings.Default.ActivationNo,
            QlSettings.Default.ActivationSec,
            QlSettings.Default.LastUsedDatabase,
            "Anmeldung an Priletra.clip"
        );
    }


    public void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        // Exceptions thrown from a method declared on WebView2CompositionControl are marked
        // handled without any message.
        if (e?.Exception?.TargetSite?.DeclaringType == typeof(WebView2CompositionControl))
        {
            e.Handled = true;
            return;
        }

        var result = default(MsgResult);

        string localText = LocalizationController.Instance.GetString(x => nameof(x.MsgUnexpectedException));
        // The exception message is followed by two line breaks and inserted into the localized
        // template.
        string text = string.Format(localText, e?.Exception?.Message + Environment.NewLine + Environment.NewLine);
        string caption = LocalizationController.Instance.GetString(x => nameof(x.MsgUnexpectedExceptionTitle));
        try
        {
            if (DXSplashScreen.IsActive)
            {
                DXSplashScreen.Close();
            }

            // The dialog defaults to No. The Exception is passed along with the text, caption and
            // buttons.
            result = Msg.Show(
                            caption,
                            caption,
                            text,
                            MsgButtons.YesNo,
                            MsgIcons.Error,
                            MsgResult.No,
                            e.Exception);
        }
        catch (Exception)
        {
            // Used when the themed dialog itself fails. Only an explicit Yes is carried over, and
            // anything else leaves result at its default.
            var resulUI = MessageBox.Show(text, caption, MessageBoxButton.YesNo, MessageBoxImage.Error, MessageBoxResult.No);

            if (resulUI == MessageBoxResult.Yes)
            {
                result = MsgResult.Yes;
            }
        }

        if (e != null)
        {
            // No keeps the application running by marking the exception handled. Yes leaves it
            // unhandled, so WPF's default handling of an unhandled exception applies.
            e.Handled = !(result == MsgResult.Yes);
        }
    }

    private void LoadComponentLicenses()
    {
        try
        {
            // A single embedded license resource is applied to the Words, Cells, PDF and Zip
            // components.
            MemoryStream AsposeTotalStream = new(Priletra.clip.Properties.Resources.Aspose_Total);
            var AsposeWordsLicense = new Aspose.Words.License();
            var AsposeCellsLicense = new Aspose.Cells.License();
            var AsposePdfLicense = new Aspose.Pdf.License();
            var AsposeZipLicense = new Aspose.Zip.License();

            AsposeWordsLicense.SetLicense(AsposeTotalStream);

            // The stream is rewound before each SetLicense call so that every component reads the
            // license from the start.
            AsposeTotalStream.Position = 0;
            AsposeCellsLicense.SetLicense(AsposeTotalStream);

            AsposeTotalStream.Position = 0;
            AsposePdfLicense.SetLicense(AsposeTotalStream);

            AsposeTotalStream.Position = 0;
            AsposeZipLicense.SetLicense(AsposeTotalStream);
        }
        catch (Exception ex)
        {
            string errorGeneric = LocalizationController.Instance.GetString(x => nameof(x.LicenseError));
            string internalError = LocalizationController.Instance.GetString(x => nameof(x.InternalError));
            MessageBox.Show(errorGeneric + ": " + ex.StackTrace, internalError);
            // Any failure while applying a license shows the stack trace and ends the application
            // with exit code -100.
            Shutdown(-100);
        }
    }

    private void MainWindowActivate()
    {
        // A minimized window is restored first, because Activate alone does not bring it back to
        // normal size.
        if (MainWindow != null && MainWindow.WindowState == WindowState.Minimized)
        {
            MainWindow.WindowState = WindowState.Normal;
        }

        MainWindow?.Activate();
    }

    private static void LayoutPanel_AllowProperty(object sender, AllowPropertyEventArgs e)
    {
        // Only the Visibility property is excluded from docking layout serialization. Every other
        // property keeps the default decision.
        if (e.DependencyProperty != UIElement.VisibilityProperty)
        {
            return;
        }

        e.Handled = true;
        e.Allow = false;
    }

    protected override void OnExit(ExitEventArgs e)
    {
        // The mutex is released so that a later launch sees no running instance. The settings are
        // saved, and the pipe listener is stopped before the process is ended.
        Mutex?.Dispose();
        Config.Save();
        StopPipe();
        Dispatcher.CurrentDispatcher.InvokeShutdown();
        base.Shutdown();
        // Environment.Exit ends the process with code 0 even if background threads are still
        // running.
        Environment.Exit(0);
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        // The mutex is requested with initial ownership. newMutexInstance is false when another
        // process already created it.
        Mutex = new Mutex(true, MutexName, out bool newMutexInstance);
        var x = MainController.Instance.ValidFilePaths(e.Args);

        // Forwarding happens only when another instance holds the mutex, the "/I" argument is
        // absent and Shift was not held. Paths are sent only when at least one valid path exists.
        if (!e.Args.Contains("/I") && !NewInstance && newMutexInstance == false)
        {
            var validPaths = x?.ToArray();
            if (validPaths != null && validPaths.Length >= 1)
                SendPaths(validPaths);

            Shutdown();
            return;
        }

        try
        {
            // If creating the pipe server throws an IOException, the paths are sent to the other
            // process's server and this instance exits.
            StartPipeServer();
        }
        catch (System.IO.IOException)
        {
            SendPaths(x.ToArray());
            Shutdown();
            return;
        }

        // The theme is applied before the splash screen window is created.
        RestoreTheme();

        Func<Window> createWindowAction;
        createWindowAction = () =>
        {
            return new StartSplashScreenWindow();
        };
        var options = new DXSplashScreenViewModel() { Status = "SplashStartStatus" };
        var spmgr = SplashScreenManager.Create(createWindowAction, options);
        spmgr.ShowOnStartup(true);



        // Enviroment WebRowser initialisieren
        BrowserProvider.InitializeEnvironmentAsync(null);
        
        // temporären Ordner direkt anlegen
        _ = MainController.Instance.GetTempFolder();
        // Runs after the splash screen is shown. On a license failure it calls Shutdown, but
        // startup continues past this call.
        LoadComponentLicenses();

        RestoreSession();

        // Command-line paths are opened after the restored session, so they are added after the
        // restored pages.
        MainController.Instance.OpenPaths(x);

        base.OnStartup(e);
    }

    private void StartPipeServer()
    {
        // The server only receives data. -1 asks for the maximum allowed number of server
        // instances for this pipe name.
        PipeServer = new NamedPipeServerStream(PipeServerName, PipeDirection.In, -1);
        // The listener runs on a thread-pool thread and receives the server stream as its state.
        ThreadPool.QueueUserWorkItem(PipeThreadLoop, PipeServer);
    }

    public void StopPipe()
    {
        if (PipeServer == null)
        {
            return;
        }

        // Cancelling first makes a pending wait end with OperationCanceledException. Closing and
        // disposing the stream also ends the loop through ObjectDisposedException.
        _pipeTokenSource.Cancel();
        PipeServer.Close();
        PipeServer.Dispose();
    }

    private async void PipeThreadLoop(object state)
    {
        while (true)
        {
            NamedPipeServerStream pipeServer = state as NamedPipeServerStream;
            if (pipeServer == null)
                break;

            try
            {
                // One server stream handles one client at a time. A client's payload is read until
                // the client closes its end.
                await pipeServer.WaitForConnectionAsync(_pipeTokenSource.Token);

                if (_pipeTokenSource.Token.IsCancellationRequested)
                    continue;

                string payload = await new StreamReader(pipeServer, streamEncoding).ReadToEndAsync();
                // Disconnect frees the stream so the next loop pass can wait for another client.
                pipeServer.Disconnect();
                string[] paths = payload.Split(PathsSepparator);

                MainController.Instance.OpenPaths(paths);
                // Activating the window must happen on the UI thread, so it is marshalled through
                // the dispatcher.
                Current.Dispatcher.Invoke(MainWindowActivate);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (System.IO.IOException)
            {
            }
            catch (ObjectDisposedException)
            {
                break;
            }
        }
    }

    private static bool SendPaths(string[] paths)
    {
        using NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", PipeServerName, PipeDirection.Out);
        try
        {
            if (!pipeClient.CanWrite)
                return false;

            // The client waits at most 100 ms for the server. On a timeout, false is returned and
            // nothing is sent.
            pipeClient.Connect(100);
        }
        catch (TimeoutException)
        {
            return false;
        }
        // For example, two paths a and b are sent as "a||b", encoded as UTF-16 bytes.
        byte[] bytes = streamEncoding.GetBytes(string.Join(string.Join("", PathsSepparator), paths));
        pipeClient.Write(bytes, 0, bytes.Count());
        pipeClient.Flush();
        pipeClient.Close();

        return true;
    }

    private void RestoreTheme()
    {
        // Only the Office2019Colorful and Office2019Black names are taken from the settings. An
        // empty or any other name falls back to Office2019System.
        if (string.IsNullOrEmpty(Config.ThemeName) || (!Config.ThemeName.Equals(LightweightTheme.Office2019Colorful.Name) && !Config.ThemeName.Equals(LightweightTheme.Office2019Black.Name)))
        {
            ApplicationThemeHelper.ApplicationThemeName = LightweightTheme.Office2019System.Name;
        }
        else
        {
            ApplicationThemeHelper.ApplicationThemeName = Config.ThemeName;
        }

        ThemeController = ThemeController.Instance;
    }

    /// <summary>
    /// Reopens the documents of the session's temp folder (a folder per document with its restore file); the newest
    /// becomes active.
    /// </summary>
    private void RestoreSession()
    {
        // The temp folder is the one already created in OnStartup. Without it, no session is
        // restored.
        string tempFolder = MainController.Instance.GetTempFolder();

        if (!Directory.Exists(tempFolder))
        {
            return;
        }

        FilePageViewModel lastPage = null;

        // Each restore file becomes its own page, added without activation. For example, three
        // files give three pages, and only the third is then activated.
        foreach (string restoreFile in RestoreModel.SessionDocuments(tempFolder, IgnoreOldSession, MainController.Instance.Delete))
        {
            var doc = new RestoredDocument(restoreFile);
            lastPage = new FilePageViewModel(doc);

            NavigationController.Instance.AddOrActivatePage(lastPage, false);
        }

        if (lastPage != null)
        {
            NavigationController.Instance.ActivatePage(lastPage);
        }
    }
}
