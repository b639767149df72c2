/*
 * Hosts the simulator module: it resolves shared services into static fields, runs a login loop
 * against the login service and reacts to every login change that service reports. OnInitialized
 * pins the main window to its current size; OnModulesLoadedAsync then wires services and events,
 * starts loading professions in the background and awaits StartLogin. LoginChanged publishes the
 * user and token, closes all pages when the database or client differs from the last login, stores
 * the credentials encrypted in global settings, lifts the size override and loads the measures
 * panel. A change without a user either closes the main window, when Shutdown has set DoShutdown,
 * or starts the login loop again. LoadEmawVersions preselects a schema version based on
 * VersionByDate.
 */
global using MsgResult = BelveNor.Services.MsgService.MsgResult;
global using MsgButtons = BelveNor.Services.MsgService.MsgButtons;
global using MsgIcon = BelveNor.Services.MsgService.MsgIcon;
global using CreateEmawWizardHelper = BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;
global using MsgService = BelveNor.Services.MsgService;
global using Microsoft.EntityFrameworkCore;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using Prism.Ioc;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Wizards;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.PageNavigatorModule.Enumerations;
using BelveNor.Services.PageNavigatorModule.EventArgs;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Results;
using Raldero.emaw.dyn.EditViewModels;
using BelveNor.Services.NorsaZaSimpleDataService;

using Raldero.connect.core.Identity;
using Priletra.Security;
using System.Windows.Threading;
using System.Reflection;

namespace BelveNor.EmawSim;

public partial class EmawSimModule
{
    #region Felder

    /// <summary>
    /// Start page for every tab; AllTabsClosed hands it back so an empty tab bar always reopens it.
    /// </summary>
    private const string DefaultHomeUrl = "https://help.example/mobilehelp/#cshid=EMAWSIM";

    /// <summary>
    /// Handle from OverwriteSize in OnInitialized; LoginChanged removes it once a login succeeds
    /// while IsSet still reports it.
    /// </summary>
    private IMainWindowManager.IOverwriteSizeHandle LastOverwrite;
    /// <summary>
    /// Database and client of the last applied login. They start as null and 0, so the first login
    /// normally also takes the close-all-pages branch in LoginChanged.
    /// </summary>
    private string LastDatabase;
    /// <summary>
    /// Until this is set by a successful login, a failed login in StartLogin shuts the application
    /// down without offering a retry.
    /// </summary>
    private bool FirstLoginDone;
    /// <summary>
    /// Set only by Shutdown; tells LoginChanged that a missing user means closing the main window
    /// rather than logging in again.
    /// </summary>
    private bool DoShutdown;
    private int LastClient;

    /// <summary>
    /// Static so other classes reach the current login; StartLogin clears it and LoginChanged sets
    /// it.
    /// </summary>
    public static QlUser LoginUser;
    public static string LoginToken;
    /// <summary>
    /// These services are assigned in OnModulesLoadedAsync and stay null before that.
    /// </summary>
    public static INorsaZaSimpleDataService NorsaZa;
    public static IQlDbLoginService LoginService;
    public static ILogService LogService;
    public static IMsgService Msg;

    #endregion Felder

    #region Properties

    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed module.
    /// </summary>
    public static EmawSimModule Instance { get; set; }

    public static List<TrägerViewModel> SimulatedTräger = new();

    /// <summary>
    /// The selection is stored as the wizard's schema, so getter and setter share no field of their
    /// own. Null is ignored; any other value replaces the schema by its key.
    /// </summary>
    public string SelectedEmawVersion
    {
        get => CreateEmawWizard.Schema?.EmawVersion;
        set
        {
            if (value is not null)
            {
                CreateEmawWizard.Schema = EmawViewModel.Schemas[value];
                // Only the page shown in the active tab is told to refresh its possible events.
                if (NavigationService?.ActiveTab.ActivePage is MassnahmePageViewModel mpvm)
                {
                    mpvm.RaisePossibleEreignisseChange();
                }
                Changed();
            }
        }
    }

    public IEnumerable<string> EmawVersions { get; set; }

    public MassnahmenPanelViewModel MrfPanel { get; set; }

    /// <inheritdoc />
    public override string Bezeichnung => "EMAW-Simulator";

    public IPageNavigationService NavigationService { get; private set; }

    /// <inheritdoc />
    public string VersionText => $"{GetElement<IMainWindowManager>().ApplicationName} (Version {Assembly.GetEntryAssembly()?.GetName().Version})";
    
    #endregion Properties

    #region Commands

    /// <summary>
    /// Gets the AddMassnahmeCommand
    /// </summary>
    public ICommand AddMassnahmeCommand { get; }

    /// <summary>
    /// Gets the ShutdownCommand
    /// </summary>
    public ICommand ShutdownCommand { get; }

    /// <summary>
    /// Gets the LogoutCommand
    /// </summary>
    public ICommand LogoutCommand { get; }

    #endregion Commands

    #region Eventbehandlung der Klasse

    /// <summary>
    /// Raised from the LoginChanged background task on every login change, before the user is
    /// checked, with whatever token the change carried.
    /// </summary>
    public static event AccessTokenChangedEventHandler LoginTokenChanged;

    public delegate void AccessTokenChangedEventHandler(object sender, AccessTokenChangedEventArgs e);

    public class AccessTokenChangedEventArgs : EventArgs
    {
        public string AccessToken { get; }

        public AccessTokenChangedEventArgs(string AccessToken)
        {
            this.AccessToken = AccessToken;
        }
    }

    /// <summary>
    /// Each version becomes the default from its date on. LoadEmawVersions takes the highest
    /// version whose date is today or earlier; if no date has been reached yet, Max throws and the
    /// retry prompt appears.
    /// </summary>
    private static (Version Version, DateTime Date)[] VersionByDate = new[]
        {
            ( new Version(2, 10), new DateTime(2016, 7, 25)),
            (new Version(2, 11), new DateTime(2017, 7, 24)),
            (new Version(2, 12), new DateTime(2022, 7, 18)),
            (new Version(2, 14), new DateTime(2023, 7, 17))
        };
    #endregion Eventbehandlung der Klasse

    #region Konstruktor

    /// <summary>
    /// Erstellt ein EmawSimModule-Objekt
    /// </summary>
    public EmawSimModule()
    {
        Instance = this;
        InitializeComponent();
        // Each command wraps an async handler defined further down.
        AddMassnahmeCommand = new SimpleCommand(AddMassnahme);
        ShutdownCommand = new SimpleCommand(Shutdown);
        LogoutCommand = new SimpleCommand(Logout);
    }

    #endregion Konstruktor

    #region Methoden

    /// <inheritdoc />
    public override void OnInitialized(IContainerProvider containerProvider)
    {
        var mainWindowManager = containerProvider.Resolve<IMainWindowManager>();
        // Fixes the window at its current size during startup; LoginChanged removes this override
        // after a successful login.
        LastOverwrite = mainWindowManager.OverwriteSize(mainWindowManager.ActualWidth, mainWindowManager.ActualHeight);

        base.OnInitialized(containerProvider);

        MrfPanel = MassnahmenPanelViewModel.Instance;
        // MrfPanel is assigned directly, so the change is raised by hand for bindings.
        Changed(nameof(MrfPanel));
    }

    /// <inheritdoc />
    public override async Task OnModulesLoadedAsync()
    {
        using ITracer Tracer = MainWindowManager.Log.Tracer();
        MainWindowManager.ChangeLoadText("EMAW-Simulator wird gestartet...");

        LogService = MainWindowManager.Log;
        // Resolves the login service registered under the name "SingleLogin".
        LoginService = GetElement<IQlDbLoginService>("SingleLogin");
        // Subscribed before StartLogin so that the first login result already reaches
        // LoginChanged.
        LoginService.LoginChanged += LoginChanged;

        NorsaZa = GetElement<INorsaZaSimpleDataService>();

        NavigationService = GetElement<IPageNavigationService>();
        NavigationService.TabStartPage = new UriParameter("Startseite", DefaultHomeUrl);
        NavigationService.AllTabsClosed += AllTabsClosed;

        Changed(nameof(NavigationService));
        Msg = GetElement<IMsgService>();

        PersonenPanelViewModel.Instance.RegisterEvents();

        MainWindowManager.ChangeLoadText("Tätigkeiten werden abgerufen...");
        CancellationTokenSource cs = new();
        // The professions load is not awaited, so startup moves on to the login while it runs.
        _ = Task.Run(async () => await DkzHelper.LoadBerufeAsync(cs.Token), cs.Token);
        
        MainWindowManager.ChangeLoadText("Anmeldung wird gestartet...");

        await StartLogin();
    }
    /// <summary>
    /// Loops until the schemas load, the user chooses Ignore, or the user chooses Cancel; Retry,
    /// the default branch, runs the body again. Example: with loaded keys "2.11", "2.12" and "2.14"
    /// and a date-based version of 2.12, the filter keeps 2.11 and 2.12 and "2.12" is selected. A
    /// key that is not a version string makes new Version throw and also ends in the prompt.
    /// </summary>
    internal void LoadEmawVersions()
    {
        bool LoadSchemas = true;
        while (LoadSchemas)
        {
            try
            {
                EmawVersions = EmawViewModel.Schemas.Keys;

                var LastVersionByDate = VersionByDate.Where(d => d.Date <= DateTime.Today).Select(v => v.Version).Max();

                // The newest loaded schema not above the date-based version is chosen, so a
                // newer schema is never preselected before its date. Last throws when no
                // schema qualifies, which the catch below turns into the retry prompt.
                var SelectedVersion = EmawVersions.Select(s => new { Version = new Version(s), Schemaname = s })
                                                  .Where(s => s.Version <= LastVersionByDate)
                                                  .OrderBy(s => s.Version)
                                                  .Select(s => s.Schemaname)
                                                  .Last();

                // BeginInvoke queues the notification and the selection on the dispatcher, so the
                // loop can finish without waiting for them.
                Dispatcher.BeginInvoke(() =>
                {
                    Changed(nameof(EmawVersions));

                    SelectedEmawVersion = SelectedVersion;
                });
                LoadSchemas = false;
            }
            catch (Exception ex)
            {
                switch (Msg.Show("Fehlermeldung", "Fehler beim Laden der EMAW-Schemas",
                                 ex.Message, MsgButtons.RetryIgnoreCancel,
                                 MsgIcon.ErrorMsg, MsgResult.Cancel, ex))
                {
                    case MsgResult.Ignore:
                        // Die leeren Schemas ignorieren
                        EmawViewModel.IgnoreEmptySchemas();
                        LoadSchemas = false;
                        break;
                    case MsgResult.Cancel:
                        // Beenden
                        LoadSchemas = false;
                        // Shutdown is marshalled through the dispatcher; the loop flag is cleared
                        // first so the loop ends.
                        Dispatcher.Invoke(Application.Current.Shutdown);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    #region Job-Aufrufe

    /// <summary>
    /// Reads the last activation data, database and client from global settings, decrypts the
    /// activation values and repeats StartQlLogIn until it returns true. A failure before the first
    /// successful login ends the application; after that, the user chooses between logging in again
    /// and quitting.
    /// </summary>
    private async Task StartLogin()
    {
        using var Tracer = this.Log.Tracer();
        #region Anmelden

        bool result;
        // Cleared so that nothing reads the previous user while the new login is pending.
        LoginUser = default;

        MainWindowManager.ChangeLoadText("Letzte Anmeldung wird ermittelt...");

        var ActivationNo = GetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\ActivationNo");
        var ActivationSec = GetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\ActivationSec");
        var DbName = GetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\LastUsedDatabase");
        var ClientId = GetGlobalSetting<int>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\LastCustomer");

        do
        {
            result = await LoginService.StartQlLogIn(null,
                                                     Crypto.Decrypt(ActivationNo),
                                                     Crypto.Decrypt(ActivationSec),
                                                     DbName, ClientId);
            if (!result)
            {
                // Short-circuit: the retry prompt is shown only after a first login has succeeded.
                if (FirstLoginDone is false ||

                    Msg.Show("Anmeldung", "Das Anmeldefenster wurde geschlossen",
                        "Für die Benutzung wird eine Priletra.life Anmeldung benötigt.",
                        new MsgButtons("neu Anmelden", MsgResult.Retry, "Programm Beenden", MsgResult.Cancel), MsgIcon.SecurityOk) ==
                    MsgResult.Cancel)
                {
                    Dispatcher.Invoke(Application.Current.Shutdown);
                    // Leaves the loop so that no further login is started after shutdown was
                    // requested.
                    break;
                }
            }
        } while (!result);
        #endregion Anmelden
    }




    #endregion Job-Aufrufe

    #endregion Methoden

    #region Eventbehandlung vom LoginService

    /// <summary>
    /// Asks every page whether it can close. Pages that refuse are turned into lines of the form
    /// "title": reason. If there are any, logout continues only when the user picks Ignore.
    /// Otherwise the login service logs out and the event data cache is emptied.
    /// </summary>
    private async Task Logout(object? Parameter)
    {
        using var _ = Log.Tracer(Parameter);

        var Results = (await NavigationService.CanCloseAllPages(Reason: CloseReason.ShutdownOrLogOut))
            .Where(x => !x)
            .Select(x =>
            {
                x.IsFalse(out var reason);

                return $"\"{x.Page.Title}\": {reason}";
            })
            .ToArray();

        if (Results.Any() &&
            Msg.Show("Abmelden", "Es gibt noch Programmbereiche die nicht geschlossen werden sollten", string.Join(Environment.NewLine, Results),
                     MsgButtons.IgnoreCancel, MsgIcon.Warning) != MsgResult.Ignore)
        {
            return;
        }

        await LoginService.StartLogout();
        // The cache is cleared only after the logout call has returned.
        await EreignisDatenCache.RemoveAllAsync();
    }

    #endregion Eventbehandlung von PageNavigator

    #region Commandbehandlung

    /// <summary>
    /// Opens the new measure in a new tab after the first wizard is confirmed, then runs the
    /// participant wizard on that page. Possible events are refreshed only when the second wizard
    /// is confirmed as well. If the page opened is not a measure page, the cast yields null and the
    /// second wizard is skipped.
    /// </summary>
    private async Task AddMassnahme(object? Parameter)
    {
        using var Tracer = this.Log.Tracer(Parameter);
        using var wiz = new CreateMassnahmeWizard();
        if (wiz.ShowDialog())
        {
            var pvm = (await NavigationService.NavigateTo(new MassnahmeParameter(wiz.NeueMassnahme),
                NavigationKind.AddNewTab)).PageViewModel as MassnahmePageViewModel;
            if (pvm is not null)
            {
                using CreateTnWizard wiz2 = new CreateTnWizard(pvm);
                if (wiz2.ShowDialog()) pvm.RaisePossibleEreignisseChange();
            }
        }
    }

    private async Task Shutdown(object? CommandParameter)
    {
        using var Tracer = Log?.Tracer(CommandParameter);
       
        // Set before the logout so that LoginChanged closes the window instead of starting a new
        // login.
        DoShutdown = true;
        // Cancels the cache's background cleanup before the logout.
        EreignisDatenCache.CleanTaskCancel.Cancel();

        await LoginService.StartLogout();
    }

    #endregion Commandbehandlung

    #region Eventbehandlung vom LoginService

    /// <summary>
    /// Reopens the tab start page whenever the last tab closes.
    /// </summary>
    private void AllTabsClosed(object Sender, AllTabsClosedEventArgs Args) => Args.OpenPageInNewTab = NavigationService.TabStartPage;
    /// <summary>
    /// Processes each login change on a thread-pool task, so the handler itself returns at once. On
    /// an error, a Retry answer repeats the whole block, including raising LoginTokenChanged again.
    /// Ignore, or a failure while showing the message, ends the loop.
    /// </summary>
    private void LoginChanged(
        object Sender, BelveNor.Services.QlDbLoginService.EventArgs.LoginChangedEventArgs LoginChangedArgs)
    {
        using ITracer tracer = Log.Tracer(Sender, LoginChangedArgs);

        _ = Task.Run(async () =>
        {
            bool run = true;
            while (run)
            {
                try
                {
                    LoginUser = LoginChangedArgs.User;
                    LoginToken = LoginChangedArgs.AccessToken;
                    LoginTokenChanged?.Invoke(this, new AccessTokenChangedEventArgs(LoginToken));

                    if (LoginUser is null)
                    {
                        if (DoShutdown)
                        {
                            await Application.Current.Dispatcher.BeginInvoke(() =>
                                Application.Current.MainWindow?.Close());
                        }
                        else
                        {
                            // Awaited inside the background task, so a repeated login keeps this
                            // task alive until it succeeds or shuts down.
                            await StartLogin();
                        }
                    }
                    else
                    {
                        // Prüfen ob Datenbank oder Mandant geändert wurde:
                        if (LoginUser.DbName != LastDatabase || LoginUser.ClientId != LastClient)
                        {
                            // A different database or client invalidates open pages, so they are
                            // all closed before the new values are remembered.
                            await NavigationService.CloseAllPages(Reason: CloseReason.ShutdownOrLogOut);
                            LastDatabase = LoginUser.DbName;
                            LastClient = LoginUser.ClientId;
                        }

                        FirstLoginDone = true;

                        // Aktuelle Anmeldedaten speichern:
                        SetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\ActivationNo", Crypto.Encrypt(LoginUser.ActivationNumber));
                        SetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\ActivationSec", Crypto.Encrypt(LoginUser.ActivationPassword));
                        SetGlobalSetting<string>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\LastUsedDatabase", LoginUser.DbName);
                        SetGlobalSetting<int>(@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\LastCustomer", LoginUser.ClientId);

                        // The window is hidden, the size override is removed, and the window is
                        // shown again at background priority so that it reappears after the size
                        // change has been processed.
                        if (LastOverwrite.IsSet())//Das Fenster wurde geöffnet also Anzeigegröße zurücksetzen.
                        {
                            Application.Current.Dispatcher.Invoke(()=> Application.Current.MainWindow.Hide());
                            MainWindowManager.RemoveOverwriteSize(LastOverwrite);
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,() => Application.Current.MainWindow.Show());
                        }
                        // The measures panel loads only after a successful login and a completed
                        // client switch.
                        await MassnahmenPanelViewModel.Instance.LoadAsync();
                    }
                    run = false;
                }
                catch (Exception ex)
                {
                    await Log.ErrorAsync("Fehler beim Öffnen des Mandanten", ex);
                    try
                    {
                        if (Msg.Show("Fehlermeldung", "Fehler beim Öffnen des Mandanten",
                                     ex.Message, MsgButtons.RetryIgnore,
                                     MsgIcon.ErrorMsg, MsgResult.Cancel, ex) == MsgResult.Ignore)
                        {
                            run = false;
                        }
                    }
                    catch (Exception ex2)
                    {
                        await Log.FatalErrorAsync("Fehler beim Anzeigen der Fehlermeldung", ex2);
                        run = false;
                    }
                }
            }
        });
    }

    #endregion Eventbehandlung vom LoginService
}
