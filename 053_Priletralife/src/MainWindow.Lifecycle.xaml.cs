/*
 * Runs the main window's life cycle: it enforces a single instance, reacts to login and logout,
 * opens a client (Mandant), keeps dock panes and layout in the settings, and tears everything down
 * on close. A successful login runs OnLoggedIn, which checks the database, builds the session,
 * rights, tokenizer and licence state, and then calls OpenMandant; that queues OpenClientAsync,
 * and OpenClientCompleted applies its result on the window's dispatcher. MainInitialization must
 * run after construction to hook the person-operation and global events that MainWindow_Closed
 * later removes. Static state (ConnectionList, LinkList, CurrentPage, CurrentNavigation) is shared
 * by every caller, and LinkList and the page timer are guarded by locks. It also counts busy
 * database connections, ranks recently visited pages, and pastes text received from outside into
 * whatever editor has focus.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.RichEdit.Controls.Internal;
using DevExpress.XtraRichEdit;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Ribbon.Customization;
using Raldero.Components.RichEdit;
using Raldero.Components.Threading;
using Priletra.life.Managers.Tasks;
using Raldero.Components.Windows;
using Raldero.connect.QlIdClient.Desktop.Views;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Priletra.life.Configurator;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Au.Manager;
using Priletra.life.Content.Finanzen;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Registry;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Managers.Session;
using Priletra.life.Managers.UserManager;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Scheduler;
using Priletra.Navigator;
using Priletra.common;
using PageManager = Priletra.Navigator.PageManager;
using Priletra.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ThemedWindow = Raldero.Components.Windows.ThemedWindow;
using RibbonCategory = Raldero.Components.Ribbon.Customization.RibbonCategory;
using RibbonGroup = Raldero.Components.Ribbon.Customization.RibbonGroup;
using LockReason = Priletra.life.Managers.Session.LockReason;
using Priletra.life.Controls.Browser.Views;
using Priletra.life.Components.Passwordview;

namespace Priletra.life;

public partial class MainWindow : ThemedWindow
{
  /// <summary>
  /// Set once by InitializeConnectionEvents. OnLoggedIn runs on every login, so this flag keeps the
  /// ConnectionManager handlers from being attached more than once.
  /// </summary>
  private bool _ConnectionEventsInitialized;
  /// <summary>
  /// Backing field of Instance, set by the constructor. Its being non-null is the test that makes a
  /// second construction throw.
  /// </summary>
  private static MainWindow instance;
  private MainWindowViewModel _ViewModel;
  /// <summary>
  /// Created and given a native handle in MainWindow_Loaded, so code that needs the window's hWnd
  /// can reach it after the window has loaded; it is null before then.
  /// </summary>
  internal static WindowInteropHelper InteropHelper;
  /// <summary>
  /// Cached by OnDockItemClosing on the first pane close. If the lookup fails it stays null and the
  /// lookup is repeated on the next close.
  /// </summary>
  private DependencyObject HeaderItemsPanel;
  /// <summary>
  /// Button on the header panel whose DataContext is a HiddenPanelsItemViewModel. It is found once
  /// and then reused as the target of the closed-panels tip.
  /// </summary>
  private FrameworkElement ClosedPanelsButton;
  /// <summary>
  /// Last theme name ThemeChanged acted on. Repeated notifications for the same theme are ignored
  /// by comparing against it.
  /// </summary>
  private string _lastHandledThemeName;
  /// <summary>
  /// Set by InitializeEvents. MainWindow_Closed reads it to decide whether there are
  /// person-operation, global and dock handlers to remove.
  /// </summary>
  private bool _EventsInitialized;
  /// <summary>
  /// One-shot request read by TnOpened: when set, the next person opened starts the participation
  /// wizard and the flag is cleared.
  /// </summary>
  public bool TeilnahmeWizardAfterTnLoading;
  /// <summary>
  /// One-shot marker read by TnOpened. It fires the important-data-changed global event once after
  /// a newly created person opens, then resets.
  /// </summary>
  public bool NeuerTeilnehmerAngelegt;
  /// <summary>
  /// True after InitializeNavigator has run. OnBeforeLogin only asks the navigator to check its tab
  /// once this is set, because before that the navigator has not been prepared.
  /// </summary>
  private bool NavigatorIsInitialized;
  /// <summary>
  /// Last BasePage reported by PageNavigated. ApplyTransferedText uses it as a fallback paste
  /// target.
  /// </summary>
  public static BasePage CurrentPage;
  /// <summary>
  /// Stays true until MainInitialization has restored panes and started spell checking. It is
  /// cleared just before the navigator opens the start page.
  /// </summary>
  public bool Initializing = true;

  /// <summary>
  /// Connections currently in a busy state, one entry per connection. Its Count is the value
  /// finally written to ViewModel.ActiveConnections.
  /// </summary>
  public static List<DbConnection> ConnectionList = new();
  /// <summary>
  /// Gets a timestamp each time a tracked connection leaves the busy states in
  /// DoConnectionStateChange.
  /// </summary>
  public static List<DateTime> ConnectionUses = new();
  /// <summary>
  /// Shared identity service. Login, logout and the before-events are all subscribed on it in
  /// AddIdentityManagerHandler.
  /// </summary>
  public static IdentityManager IdentityManager = IdentityManager.Instance;
  /// <summary>
  /// True until the first client has been opened. Every later client open increments
  /// OnlineDokumentenBibliothek.ContextVersion.
  /// </summary>
  private static bool IsFirstClient = true;
  /// <summary>
  /// Maps a page's relative link to a score (Item1) and the page title (Item2). UpdateRecentLinks
  /// changes the scores, SaveLinkList and LoadLinkList carry them through App.Settings.TOPLinkList,
  /// and every access locks this dictionary.
  /// </summary>
  private static readonly Dictionary<string, WritableTuple<double, string>> LinkList = new Dictionary<string, WritableTuple<double, string>>();
  /// <summary>
  /// Lock that makes reading and replacing LastPageTime one step, so two navigations cannot both
  /// measure against the same earlier time.
  /// </summary>
  private static readonly Lock TimeSyncObject = new Lock();
  /// <summary>
  /// Time of the previous tracked navigation. The elapsed seconds since it are added to the score
  /// of the page just visited.
  /// </summary>
  private static DateTime LastPageTime = DateTime.Now;
  /// <summary>
  /// Delayed runner around SaveLinkList. UpdateRecentLinks calls Start on it, so the settings
  /// string is written through this runner rather than synchronously on every navigation.
  /// </summary>
  private static readonly DelayedSubProcess SaveLinkListLater = new DelayedSubProcess(default, SaveLinkList, 3000, int.MaxValue, true, DispatcherPriority.Normal);
  /// <summary>
  /// Serializes SaveLinkList, so two runs cannot build and store the settings string at the same
  /// time.
  /// </summary>
  private static readonly Lock SaveListSync = new Lock();
  /// <summary>
  /// Pending navigation taken from NavigationProvider at type initialisation. OpenClientCompleted
  /// navigates to it if it is still set, and OpenPage sets it to null once a navigation has
  /// finished.
  /// </summary>
  private static CurrentNavigationSettings CurrentNavigation = NavigationProvider.CurrentNavigation;

  /// <summary>
  /// Win32 call that registers a text Windows shows while this window blocks system shutdown. It
  /// needs the native handle that InteropHelper provides.
  /// </summary>
  [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
  public static extern bool ShutdownBlockReasonCreate(
    [In] IntPtr hWnd,
    [In][MarshalAs(UnmanagedType.LPWStr)]
    string pwszReason);

  /// <summary>
  /// Win32 counterpart that removes the shutdown-block reason registered for the same window
  /// handle.
  /// </summary>
  [DllImport("user32.dll", SetLastError = true)]
  public static extern bool ShutdownBlockReasonDestroy([In] IntPtr hWnd);

  /// <summary>
  /// Signature used to send a connection state change through Dispatcher.BeginInvoke with its two
  /// arguments.
  /// </summary>
  public delegate void DoConnectionStateChangeDelegate(
    object sender,
    StateChangeEventArgs e);

  /// <summary>
  /// Raised when ConnectionManager swaps its entity connection. The new connection gets both
  /// handlers, a null connection is ignored, and the earlier connection detaches itself through
  /// ConnectionDisposed when it is disposed.
  /// </summary>
  private void EntityConnectionChanged(string ConnectionName, DbConnection Connection)
  {
    if (Connection == null)
      return;
    Connection.StateChange += ConnectionStateChange;
    Connection.Disposed += ConnectionDisposed;
  }

  /// <summary>
  /// Removes both handlers from a connection that has been disposed, so a disposed connection no
  /// longer calls into this window.
  /// </summary>
  private void ConnectionDisposed(object sender, EventArgs e)
  {
    ((DbConnection)sender).StateChange -= ConnectionStateChange;
    ((DbConnection)sender).Disposed -= ConnectionDisposed;
  }

  /// <summary>
  /// StateChange can be raised on any thread, but DoConnectionStateChange changes the view model
  /// and the static list, so calls from other threads are queued to the dispatcher at Render
  /// priority and calls already on the UI thread run at once.
  /// </summary>
  [DebuggerStepThrough]
  private void ConnectionStateChange(object sender, StateChangeEventArgs e)
  {
    if (Dispatcher.CheckAccess())
      DoConnectionStateChange(sender, e);
    else
      Dispatcher.BeginInvoke((Delegate)new DoConnectionStateChangeDelegate(this.DoConnectionStateChange), DispatcherPriority.Render, sender, (object)e);
  }

  /// <summary>
  /// Keeps ConnectionList equal to the set of connections that are currently busy, and keeps the
  /// view model's counter equal to its size.
  /// </summary>
  private void DoConnectionStateChange(object sender, StateChangeEventArgs e)
  {
    bool flag = false;
    // Connecting, Open, Fetching and Executing count as busy. Closed and Broken fall through with
    // the flag false and are treated as a connection leaving.
    switch (e.CurrentState)
    {
      case ConnectionState.Connecting:
      case ConnectionState.Open:
      case ConnectionState.Fetching:
      case ConnectionState.Executing:
        flag = true;
        break;
    }
    if (flag)
    {
      // The Contains check makes repeated busy notifications from one connection (for example Open
      // followed by Executing) count that connection only once.
      if (!ConnectionList.Contains((DbConnection)sender))
      {
        ConnectionList.Add((DbConnection)sender);
        ViewModel.ActiveConnections = ViewModel.ActiveConnections + 1;
      }
    }
    else if (ConnectionList.Contains((DbConnection)sender))
    {
      ConnectionList.Remove((DbConnection)sender);
      MainWindowViewModel viewModel = ViewModel;
      int num = viewModel.ActiveConnections - 1;
      viewModel.ActiveConnections = num;
      ConnectionUses.Add(DateTime.Now);
    }
    // Whatever the adjustments above produced, the counter ends equal to the list size. For
    // example, with two busy connections, one closing leaves one entry, and ActiveConnections is
    // set to 1.
    ViewModel.ActiveConnections = ConnectionList.Count;
  }

  /// <summary>
  /// Subscribes to connection swaps and, if a connection already exists, to that connection's
  /// events. The flag makes repeated logins a no-op after the first call.
  /// </summary>
  private void InitializeConnectionEvents()
  {
    if (_ConnectionEventsInitialized)
      return;
    _ConnectionEventsInitialized = true;
    ConnectionManager.EntityConnection_Changed += EntityConnectionChanged;
    if (ConnectionManager.EntityConnection == null)
      return;
    ConnectionManager.EntityConnection.StateChange += ConnectionStateChange;
    ConnectionManager.EntityConnection.Disposed += ConnectionDisposed;
  }

  /// <summary>
  /// Async void login handler that sets up the session in order: database reachable, session and
  /// rights, icon, connection tracking, user data, data-source version check, then opening the
  /// user's client. It returns early only when the connection check sets e.Cancel.
  /// </summary>
  private async void OnLoggedIn(object sender, LoginEventArgs e)
  {
    // Loops until the database answers or the user chooses Cancel in the retry dialog. In the
    // Cancel case e.Cancel is set and the rest of the login setup is skipped.
    await this.CheckDatabaseConnectionAsync(e);
    if (e.Cancel)
      return;
    IdentityBrowserView.Instance.UpdateInfoText("Sitzung wird vorbereitet...");
    // Started without being awaited, so person info loads while the remaining steps continue.
    PersonInfoManager.Instance.InitializeManagerAsync();
    this.UpdateActivationData();
    await this.InitializeAfterLogin();
    this.UpdateAppIcon();
    this.InitializeConnectionEvents();
    Log.Info($"User {IdentityManager.User.UserName} ist angemeldet. Theme: {ApplicationThemeHelper.ApplicationThemeName}");
    if (!IdentityManager.HasActivation)
      Log.Error("MainWindow::UpdateActivationData - No activation data!");
    ViewModel.UpdateActUserData();
    try
    {
      // A settings version of 0 marks a data source this build cannot read. Reading the settings
      // can itself throw, and that case is handled below.
      if (App.DbSettings.Version == 0)
      {
        Msg.Show("Programmstart", "Nicht unterstützte Datenquelle", "Die aktuell gewählte Datenquelle wird von dieser Priletra.life-Version nicht unterstützt. Ggfs. muss sie erst konvertiert werden. Wenden Sie sich bei Bedarf an den Support. Das Programm wird beendet.", MsgButtons.OK, MsgIcons.Warning);
        App.ShutdownApplication(true);
      }
    }
    catch (Exception ex)
    {
      // An inner exception whose message mentions the configuration table is reported as an
      // unsupported data source. Any other exception is reported as a connection failure. Both
      // paths shut the application down.
      if (ex.InnerException != null && ex.InnerException.Message.Contains("Common.Config"))
      {
        Msg.Show("Programmstart", "Nicht unterstützte Datenquelle", "Die aktuell gewählte Datenquelle wird von dieser Priletra.life-Version nicht unterstützt. Ggfs. muss sie erst konvertiert werden. Wenden Sie sich bei Bedarf an den Support. Das Programm wird beendet.", MsgButtons.OK, MsgIcons.Warning, exception: ex);
      }
      else
      {
        Msg.Show("Verbindungsproblem", "Keine Datenbankverbindung", "Die Verbindung zu Ihrer Datenbank konnte nicht hergestellt werden. Dies kann vorkommen, wenn die Datenbank nicht für diese Version von Priletra.life geeignet ist oder ein technisches Problem vorliegt. Wenden Sie sich ggfs. an den Support.", exception: ex, icon: MsgIcons.Error);
      }
      App.ShutdownApplication(true);
    }
    // After the commands tied to the logged-in state are re-evaluated, the user's ClientId is
    // opened through the client-opening queue.
    MainCommands.CommandsCanExecuteChanged(CommandGroups.IsLoggedIn);
    IdentityBrowserView.Instance.UpdateInfoText("Mandant wird geöffnet...");
    this.OpenMandant(IdentityManager.User.ClientId);
  }

  /// <summary>
  /// Retries ConnectionManager.CheckDatabaseConnectionAsync for as long as the user answers Retry.
  /// Success returns without touching loginArgs.
  /// </summary>
  private async Task CheckDatabaseConnectionAsync(LoginEventArgs loginArgs)
  {
    while (true)
    {
      IdentityBrowserView.Instance.UpdateInfoText("Verbindung zum Datenbestand wird aufgebaut...");
      (bool flag, Exception exception) = await ConnectionManager.CheckDatabaseConnectionAsync((Action)(() => this.DisplayDbConnectionDelayed()));
      if (flag)
        return;
      if (Msg.Show("Verbindungsmanager", "Verbindung zum Datenbestand nicht möglich", "Die Verbindung zum Datenbestand konnte nicht hergestellt werden.<br/><br/>Dies kann vorkommen, wenn der Dienst zeitweise z.B. zu Wartungszwecken, deaktiviert wurde oder wenn ein lokales Verbindungsproblem vorliegt.<br/><br/>Überprüfen Sie Ihre Netzwerkverbindung und stellen Sie sicher, dass alle Netzwerkanforderungen gewährleistet sind. Kontaktieren Sie ggf. Ihren Administrator.<br/><br/>Sie können den Verbindungsversuch wiederholen oder den Vorgang abbrechen.", MsgButtons.RetryCancel, MsgIcons.Error, exception: exception) != MsgResult.Retry)
        break;
    }
    // Reached only when the dialog returns something other than Retry. OnLoggedIn reads Cancel to
    // stop the login setup.
    loginArgs.Cancel = true;
  }

  private void DisplayDbConnectionDelayed()
  {
    // Dispatcher.Invoke is used because this callback can arrive off the UI thread while the
    // connection check runs, and the login view must be changed on its own thread.
    this.Dispatcher.Invoke((Action)(() => IdentityBrowserView.Instance.UpdateInfoText("Es scheint eine Verzögerung beim Zugriff auf den Datenbestand zu geben.\nBitte warten Sie einen Augenblick.", true)));
  }

  /// <summary>
  /// Runs after logout: it refreshes the icon, clears user-specific statics, updates the user
  /// bindings, and clears the IsLoggingOut flag that OnBeforeLogout set.
  /// </summary>
  private void OnLoggedOut(object sender, LogoutEventArgs e)
  {
    Log.Info("Abgemeldet.");
    this.UpdateAppIcon();
    this.FinalizeAfterLogout();
    MainModule.GetMainWindow()?.ViewModel.Changed("ActiveUser");
    MainModule.GetMainWindow()?.ViewModel.Changed("MyAccountVisibility");
    MainModule.DeactivateSplashScreen();
    IdentityManager.IsLoggingOut = false;
    // With AutoStartLogin (for example when switching user) a new login is started at once. The
    // call is not awaited.
    if (!e.AutoStartLogin)
      return;
    IdentityManager.LoginAsync(e.FullActivation);
  }

  private void OnBeforeLogin(object sender, LoginEventArgs e)
  {
    if (!this.NavigatorIsInitialized)
      return;
    // Lets the navigator check its current tab before a new login begins, but only once the
    // navigator has been initialized.
    MainWindow.GetNavigator().CheckTab();
  }

  /// <summary>
  /// Gatekeeper and teardown before logout. IsLoggingOut is raised first; open checked-out files or
  /// a page that cannot save cancel the logout and lower the flag again. Otherwise the session is
  /// locked and closed and every per-user cache is emptied, so the next user starts clean.
  /// </summary>
  private void OnBeforeLogout(object sender, LogoutEventArgs e)
  {
    IdentityManager.IsLoggingOut = true;
    // Force skips the unsaved-files prompt. GetHasUnsavedFiles returns true when the user cancels
    // or a check-in fails.
    if (!e.Force && MainWindow.GetHasUnsavedFiles("Abmelden"))
    {
      e.Cancel = true;
      IdentityManager.IsLoggingOut = false;
      return;
    }
    // SavePage(false, false) returning false means the current page refused to save, which blocks
    // the logout just like the file prompt does.
    if (PageManager.CurrentFrame?.CurrentPage is BasePage currentPage && !currentPage.SavePage(false, false))
    {
      e.Cancel = true;
      IdentityManager.IsLoggingOut = false;
      return;
    }
    // The session is locked before rights are switched and the session is closed, so nothing can
    // use it while the teardown runs.
    SessionManager.LockCurrentSession("Logout");
    if (MainModule.ActUser != null)
      UserManager.Instance.SwitchUserRights(MainModule.ActUser, false, true);
    SessionManager.CloseSession();
    // Pages, the person filter, open persons, the current order, bookings, files, logs, scheduler
    // resources and permission and responsibility caches are cleared in turn, so none of the
    // previous user's data survives.
    MainWindow.GetNavigator().CloseAllPages(false);
    MainModule.GetMainWindow().TnFilter.ClearTeilnehmer();
    MainModule.TeilnehmerOperations.CloseAll();
    CurrentPersonInfoPane.ViewModel.UpdateTnDisplayData();
    AuftragContainer.CloseAuftrag();
    BookingManager.Clear();
    AuFileManager.Clear();
    Log.ResetDataLog();
    MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
    SchedulerManager.Data.Resources.Clear();
    PermissionServiceBase.ClearCache();
    UserManager.ClearZuständigkeitenCache();
    EinträgePageViewModel.ClearTitleCache();
    // For an automatic re-login the toolbar is saved and the startup ribbon is rebuilt at
    // Background priority, after the current teardown work, while the login view shows its
    // contacting text.
    if (e.AutoStartLogin)
    {
      this.ViewModel.SaveToolbarItems();
      this.Dispatcher.BeginInvoke(new Action(() => this.ViewModel.InitializeStartupRibbon()), DispatcherPriority.Background);
      IdentityBrowserView.Instance.Hide("Authentifizierungsserver wird kontaktiert...");
    }
  }

  /// <summary>
  /// Undoes what UpdateUserDependedProperties set at login. IsFirstStartUp returns to true so the
  /// next login again looks like a first start.
  /// </summary>
  private void FinalizeAfterLogout()
  {
    Msg.DbName = null;
    DbSettingsProvider.NewDataContextFunction = null;
    CommonValueTypeBase.UserAcronym = null;
    CommonValueTypeBase.IsFirstStartUp = true;
  }

  /// <summary>
  /// Without a running session, the database settings are loaded, upgraded and a session is
  /// created; with one, only the licence is refreshed. Rights, user statics and the tokenizer
  /// follow. Client settings, fiscal years and ribbon profiles load only when at least one licensed
  /// module exists; otherwise the application shuts down.
  /// </summary>
  private async Task InitializeAfterLogin()
  {
    if (!SessionManager.IsSessionRunning)
    {
      App.LoadDbSettings();
      App.UpgradeDbSettings();
      await SessionManager.CreateSession(false);
    }
    else
      await Licensing.GetLicense();
    MainWindow.InitializeRightsManager();
    this.UpdateUserDependedProperties();
    this.InitializeTokenizer();
    if (Licensing.LicensedModules.Any<LicenseInfoModuleExtended>())
    {
      this.LoadMandantDbSettings(IdentityManager.User.ClientId);
      await BookingManager.GetInstance().InitializeFiscalYearsAsync();
      await this.ViewModel.InitializeRibbonProfiles();
    }
    else
    {
      Log.Warn("User has no licenses. Application shutdown.");
      App.ShutdownApplication(true);
    }
  }

  private void TnBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
  {
    // Refreshes commands in the person-change group as soon as opening starts, so commands that
    // depend on the open person are re-evaluated during the load.
    MainCommands.CommandsCanExecuteChanged(CommandGroups.TnChange);
  }

  /// <summary>
  /// Ignores opened persons that do not belong to the active group, so a person loaded for another
  /// frame does not change the main window's state.
  /// </summary>
  private void TnOpened(object sender, PersonOperations.OpenedEventArgs e)
  {
    int? activeGroupId = MainModule.ActiveGroupId;
    if (!activeGroupId.HasValue)
      return;
    if (!e.GroupIDs.Contains(activeGroupId.Value))
      return;
    // Example: previously nothing was open and a participant opens, so noPersonTypeOpened is true
    // and the ribbon is not fully re-evaluated. If an employee was open and a participant opens,
    // personTypeChanged is true and the full re-evaluation runs.
    bool noPersonTypeOpened = !this.ViewModel.IsTnOpened && !this.ViewModel.IsMaOpened && !this.ViewModel.IsMglOpened && !this.ViewModel.IsFallOpened;
    bool personTypeChanged = this.ViewModel.IsTnOpened != e.Tn.IsTeilnehmer || this.ViewModel.IsMaOpened != e.Tn.IsMitarbeiter || this.ViewModel.IsMglOpened != e.Tn.IsMitglied || this.ViewModel.IsFallOpened != e.Tn.IsFall;
    this.ViewModel.IsTnOpened = e.Tn.IsTeilnehmer;
    this.ViewModel.IsMaOpened = e.Tn.IsMitarbeiter;
    this.ViewModel.IsMglOpened = e.Tn.IsMitglied;
    this.ViewModel.IsFallOpened = e.Tn.IsFall;
    this.ViewModel.UpdateTnDisplayData();
    // The flag is cleared before the global event fires, so handlers that open persons again
    // cannot trigger the event a second time.
    if (this.NeuerTeilnehmerAngelegt)
    {
      this.NeuerTeilnehmerAngelegt = false;
      MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert, null);
    }
    // The wizard is started for the person just opened, and the request is used only once.
    if (this.TeilnahmeWizardAfterTnLoading)
    {
      this.TeilnahmeWizardAfterTnLoading = false;
      this.StartMaßnahmeAssi(e.Tn);
    }
    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged, null);
    // A full ribbon re-evaluation is requested only when a person was already open and the person
    // type changed; other opens pass false.
    this.ViewModel.EvaluateRibbonPresentationConditions(!noPersonTypeOpened && personTypeChanged);
    MainCommands.CommandsCanExecuteChanged(CommandGroups.TnChange);
    this.ViewModel.ClearBusy();
  }

  private void TnPartOpened(object sender, PersonOperations.PartialOpenedEventArgs e)
  {
    this.ViewModel.UpdateTnDisplayData();
  }

  private void TnBeginClosing(object sender, PersonOperations.BeginClosingEventArgs e)
  {
    // Fires the global Save event before a person closes, so open pages can store their edits
    // while the person's data is still loaded.
    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Save, null);
  }

  private void TnClosed(object sender, PersonOperations.ClosedEventArgs e)
  {
    // The display refresh is deferred to Background priority, so it runs after the close has
    // finished its own dispatcher work.
    this.Dispatcher.BeginInvoke(new Action(() =>
    {
      this.ViewModel.UpdateTnDisplayData();
      this.ViewModel.WindowTitle = "Priletra.life";
      MainCommands.CommandsCanExecuteChanged(CommandGroups.TnChange);
      this.ViewModel.ClearBusy();
    }), DispatcherPriority.Background);
  }

  /// <summary>
  /// Makes the frame's group the active group and tells listeners that the current person may have
  /// changed. Nothing happens when the group is unchanged.
  /// </summary>
  private void TnGroupChanged(int GroupID)
  {
    int? activeGroupId = MainModule.ActiveGroupId;
    int num = GroupID;
    // Non-short-circuit test for equality with a nullable value. With active 5 and new 5 it
    // returns early; with active null and new 0, HasValue is false, so processing continues even
    // though GetValueOrDefault returns 0.
    if (activeGroupId.GetValueOrDefault() == num & activeGroupId.HasValue)
      return;
    MainModule.ActiveGroupId = new int?(GroupID);
    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged, null);
    MainModule.TeilnehmerOperations.UpdateActiveRegistration();
    // The filter can still be null if a frame changes before the filter pane is set up, so the
    // selection sync is skipped in that case.
    if (this.TnFilter == null)
      return;
    this.TnFilter.SelectActTeilnehmer();
  }

  private void TnOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
  {
    this.ViewModel.ClearBusy();
  }

  /// <summary>
  /// After the user confirms, a logged-in session announces the request in a Config row keyed by
  /// user name and polls that row for up to 30 seconds. An accepted row carries the download
  /// address of the support client; either way the row is deleted again. Errors anywhere are shown
  /// in one message.
  /// </summary>
  internal async void StartRemoteClient(object sender, RoutedEventArgs e)
  {
    try
    {
      if (Msg.Show("Seltania Fernbetreuung", "Fernbetreuung starten", "Die Fernbetreuung bietet dem Support-Mitarbeiter der Seltania&nbsp;GmbH die Möglichkeit Ihren Bildschirm zu sehen und Ihren PC zu steuern.<br/><br/>Klicken Sie <span style=\"color: red;\">erst nach Aufforderung</span> durch den Supportmitarbeiter auf \"Fernbetreuung anfordern\", um den Vorgang zu starten.", new MsgCustomButtons()
      {
        Button1Content = "Fernbetreuung anfordern",
        Button2Content = "Abbrechen",
        MsgButtons = MsgButtons.OKCancel
      }, MsgIcons.Question) == MsgResult.OK)
      {
        // Without a login there is no database to exchange the request through, so the support
        // client is downloaded from the fixed address at once.
        if (IdentityManager.IsLoggedIn)
        {
          await using (QlDataContext ctx = ConnectionManager.NewDataContext("StartRemoteClient"))
          {
            // The row key is the prefix plus the user name. An existing row from an earlier
            // request is reused rather than duplicated.
            Config user = await ctx.Config.Where(x => x.Name == "FernbetreuungFvw|" + MainModule.ActUser.UserName).FirstOrDefaultAsync();
            if (user == null)
            {
              user = new Config();
              ctx.Config.Add(user);
            }
            user.Name = "FernbetreuungFvw|" + MainModule.ActUser.UserName;
            user.Value = "INITIALIZED BY USER";
            user.ChangeDate = new DateTime?(DateTime.Now);
            user.ChangeUser = MainModule.ActUser.Acronym;
            await ctx.SaveChangesAsync();
            MainModule.ActivateSplashScreen("Warte auf Antwort vom Support...", true);
            DateTime startTime = DateTime.Now;
            // Polling loop. Each pass updates the splash progress, waits, reloads the row from the
            // database, and stops on acceptance or when 30 seconds have passed since startTime.
            while (true)
            {
              // Example: 15 seconds elapsed gives 100 * 15 / 30 = 50 percent on the first active
              // splash screen.
              SplashScreenManager.ActiveSplashScreens.First<SplashScreenManager>().ViewModel.Progress = 100.0 * (DateTime.Now - startTime).Seconds / 30.0;
              Thread.Sleep(2000);
              // ReloadAsync discards the tracked values and reads the row again, so a change to
              // Value made elsewhere becomes visible here.
              await ctx.Entry(user).ReloadAsync(CancellationToken.None);
              if (user.Value.StartsWith("ACCEPTED|") || !(startTime.AddSeconds(30.0) >= DateTime.Now))
                break;
            }
            if (user.Value.StartsWith("ACCEPTED|"))
            {
              ctx.Config.Remove(user);
              await ctx.SaveChangesAsync();
              // The accepted value is split on the pipe character and the third field is the URL.
              // For example "ACCEPTED|x|u" yields "u".
              string DownloadUrl = user.Value.Split('|')[2];
              this.DownloadSupportFile(DownloadUrl);
            }
            else
            {
              // On timeout the row is also removed, so a late answer cannot find a pending
              // request.
              ctx.Config.Remove(user);
              await ctx.SaveChangesAsync();
              MainModule.DeactivateSplashScreen();
              Msg.Show(Strings.TopError, "Seltania Fernbetreuung", "Ihre Anforderung wurde vom Support-Mitarbeiter nicht innerhalb von 30 Sekunden beantwortet. Der Vorgang wurde abgebrochen.", icon: MsgIcons.Warning);
            }
          }
        }
        else
          this.DownloadSupportFile("https://remote.vendor.example/client/Priletra.support.client.exe");
      }
    }
    catch (Exception ex)
    {
      Msg.Show(Strings.TopError, "Seltania Fernbetreuung", ("Es trat ein Fehler beim Starten des Priletra.support.client auf.<br/><br/><u>Fehler:</u><br/>" + ex.Message), MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
    }
  }

  /// <summary>
  /// Downloads to the user's temp folder under the last URL segment. For example, an address ending
  /// in "/client/tool.exe" becomes TEMP\tool.exe. That path is passed as UserState so
  /// DownloadFileCompleted knows what to start.
  /// </summary>
  private void DownloadSupportFile(string DownloadUrl)
  {
    WebClient client = new WebClient();
    string tempPath = Path.GetTempPath();
    client.DownloadFileCompleted += this.DownloadFileCompleted;
    client.DownloadProgressChanged += this.DownloadProgressChanged;
    string path2 = Path.Combine(tempPath, DownloadUrl.Split('/').Last<string>());
    MainModule.ActivateSplashScreen("Download läuft...", true);
    client.DownloadFileAsync(new Uri(DownloadUrl), path2, (object)path2);
  }

  private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
  {
    // Shows the download percentage on the first active splash screen; there must be one, as
    // DownloadSupportFile activates it before starting.
    SplashScreenManager.ActiveSplashScreens.First<SplashScreenManager>().ViewModel.Progress = (double)e.ProgressPercentage;
  }

  private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
  {
    // Resets the process-wide ServicePointManager certificate validation callback to null before
    // the result is checked.
    ServicePointManager.ServerCertificateValidationCallback = null;
    if (e.Error != null)
    {
      MainModule.DeactivateSplashScreen();
      Msg.Show("Fernbetreuung", "Fernbetreuung nicht möglich", $"Die Fernbetreuung konnte nicht gestartet werden, weil die erforderliche Software nicht heruntergeladen werden konnte.<br/><br/>Folgender Fehler wurde gemeldet:<br/>{e.Error.Message}<br/><br/>Weitere Angaben finden Sie ggfs. in der Fehleranalyse. Wenden Sie sich an Ihren Administrator oder den Support.", icon: MsgIcons.Warning, exception: e.Error);
    }
    else
    {
      // Starts the downloaded file through the shell, using the path carried in UserState, and
      // hides the splash once Process.Start has returned.
      MainModule.ActivateSplashScreen("Priletra.support.client wird gestartet...", true, true, SplashScreenPosition.CenterPage);
      Process process = new Process()
      {
        StartInfo = {
          FileName = e.UserState.ToString(),
          UseShellExecute = true
        }
      };
      process.Start();
      MainModule.DeactivateSplashScreen();
    }
  }

  private void GenerateErrorMsg(object sender, RoutedEventArgs e)
  {
    this.GenerateError();
  }

  /// <summary>
  /// Throws a chain of four nested exceptions on purpose, so the error dialog and its
  /// inner-exception details can be checked by hand.
  /// </summary>
  private void GenerateError()
  {
    try
    {
      throw new Exception("Absichtlich generierter Fehler zum Testen der Fehleranzeige und Problemberichtserstattung. Der Fehler hat weitere 3 innere Ausnahmen.", (Exception) new NotImplementedException("Diese Funktion ist nicht implementiert", (Exception) new NotSupportedException("Diese Angabe wird nicht unterstützt.", (Exception) new ArgumentNullException("Testwert", "Der Wert darf nicht NULL sein."))));
    }
    catch (Exception ex)
    {
      Msg.Show("Fehlertest", "Ein Fehler wurde generiert.", "Es wurde ein Fehler zu Test- bzw. Demonstrationszwecken generiert. Weitere Infos entnehmen Sie den Fehlerdetails. Sollten Sie diesen Fehler an den Support senden, erfolgt keine Reaktion hierauf.", MsgButtons.OK, MsgIcons.Error, exception: ex);
    }
  }

  /// <summary>
  /// Finds the install folder of the separate simulator through the registry manager. If the folder
  /// or executable is missing it explains this; otherwise it starts the executable with the current
  /// access token and keeps the splash up until the process is idle.
  /// </summary>
  private void EmawSimulator(object sender, RoutedEventArgs e)
  {
    string path = "Priletra.life.emaw.desktop.exe";
    string appPath = RegistryManager.Instance.GetAppPath("Priletra.life.emaw");
    if (string.IsNullOrEmpty(appPath) || !File.Exists(System.IO.Path.Combine(appPath, path)))
    {
      Msg.Show("EMAW-Simulator", "Anwendung nicht installiert", "Der EMAW-Simulator ist eine eigenständige Anwendung und ist auf dem System nicht installiert.<br/><br/>Installieren Sie den EMAW Simulator und wiederholen Sie den Vorgang.", icon: MsgIcons.None);
    }
    else
    {
      MainModule.ActivateSplashScreen("Der EMAW-Simulator wird gestartet...", true, true, SplashScreenPosition.CenterPage);
      try
      {
        // The access token is passed quoted in a /qid: argument, so the started process can use
        // the same identity without a separate login.
        string arguments = $"/qid:\"{IdentityManager.GetAccessToken()}\"";
        ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(appPath, path), arguments);
        startInfo.WorkingDirectory = appPath;
        // WaitForInputIdle blocks until the new process's window accepts input; the
        // null-conditional handles Process.Start returning no process. The finally block hides the
        // splash on every path.
        Process.Start(startInfo)?.WaitForInputIdle();
      }
      catch (Exception ex)
      {
        Msg.Show("EMAW-Simulator", "Fehler beim Starten", "Es gab einen Fehler beim Starten des EMAW-Simulators.<br/><br/>Die genaue Fehlermeldung können Sie den Details entnehmen.", icon: MsgIcons.Error, exception: ex);
      }
      finally
      {
        MainModule.DeactivateSplashScreen();
      }
    }
  }

  /// <summary>
  /// Looks in the Support folder next to the entry assembly, preferring the newer debug executable
  /// and falling back to the older one. Each launch needs the user to confirm; if neither file
  /// exists a FileNotFoundException is raised and shown by the catch below.
  /// </summary>
  private void StartLlDebugger(object sender, RoutedEventArgs e)
  {
    try
    {
      string directoryName = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
      if (File.Exists(directoryName + "\\Support\\debwin4.exe"))
      {
        if (Msg.Show("Debug-Modus", "Debug-Anwendung starten", "Die Anwendung DEBWIN dient der Problembehandlung im Auswertungssystem. Bei aktiviertem Debug-Modus kann die Performance von Auswertungen erheblich schlechter werden.", MsgButtons.OKCancel, MsgIcons.None) != MsgResult.OK)
          return;
        Process.Start(directoryName + "\\Support\\debwin4.exe");
      }
      else if (File.Exists(directoryName + "\\Support\\debwin3.exe"))
      {
        if (Msg.Show("Debug-Modus", "Debug-Anwendung starten", "Die Anwendung DEBWIN dient der Problembehandlung im Auswertungssystem. Beachten Sie, dass Sie in DEBWIN über den Menüpunkt FILE->FORCE DEBUG MODE das Debuggen erst aktivieren müssen, sofern dieser in den Priletra.life-Einstellungen nicht aktiviert wurde. Bei aktiviertem Debug-Modus kann die Performance von Auswertungen erheblich schlechter werden.", MsgButtons.OKCancel, MsgIcons.None) != MsgResult.OK)
          return;
        Process.Start(directoryName + "\\Support\\debwin3.exe");
      }
      else
      {
        throw new FileNotFoundException("Das Debug-Programm DEBWIN wurde nicht gefunden. Es muss sich im Verzeichnis " + directoryName + "\\Support befinden. Installieren Sie Priletra.life neu oder wenden Sie sich an den Support.", "debwin3.exe");
      }
    }
    catch (Exception ex)
    {
      Msg.Show(Strings.TopError, "Auswertungssystem", "Es trat ein Fehler beim Starten des Debug-Programm DEBWIN auf.<br/><br/><u>Fehler:</u><br/>" + ex.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
    }
  }

  /// <summary>
  /// Starts template export from the menu with an empty id list marked as person ids, which leads
  /// to the same template selection flow as a list export.
  /// </summary>
  public void StartVorlagenManager()
  {
    // Opened from the menu: no order and no participants chosen.
    this.ExcelTemplateExport(null, null, (Array.Empty<int>(), false));
  }

  /// <summary>
  /// Loads templates usable for person lists. With none, it explains that; otherwise the user picks
  /// one, the preview is filled from the export model, the result is saved to a temp spreadsheet
  /// file and opened through the external link command. The tuple carries ids (Item1) and whether
  /// they are registration ids (Item2).
  /// </summary>
  public async void ExcelTemplateExport(Auftraege Auftrag, int? AbschnittID, (int[], bool) ViewModel)
  {
    TemplateManagerPageViewModel TemplateManager = new TemplateManagerPageViewModel(true, TemplateUsageType.Personenfilter);
    ((Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase) TemplateManager).LoadData(null);
    if (TemplateManager.Items.Count == 0)
    {
      Msg.Show("Vorlagenmanager", "Vorlagen nicht verfügbar", "Es liegen im Moment keine Vorlagen vor, die für die Personenliste verwendet werden können.<br/><br/>Vorlagen müssen mit Hilfe des Vorlagenmanagers konfiguriert werden, bevor Sie hier einsetzbar sind.<br/>Informieren Sie ggfs. Ihren Administrator hierüber.", MsgButtons.OK, MsgIcons.None);
    }
    else if (this.OpenTemplate(TemplateManager, true))
    {
      await TemplateManager.UpdateDataPreview(new TemplateDataSettings()
      {
        TnListeSettings = this.CreateExportModel(Auftrag, AbschnittID, ViewModel),
        SheetSelectionDialogService = this.GetDialogService("SheetSelectionDialog")
      });
      // The name is the template title made file-safe, a dash, a day-month-year and
      // hour-minute-second stamp, and the template's own Excel extension, in a spreadsheet
      // subfolder of temp that CleanTemporaryFiles deletes at shutdown.
      string fileName = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet"), $"{TemplateManager.SelectedItem.Bezeichnung.AsFilenameName()}-{DateTime.Now:ddMMyyyy-HHmmss}{TemplateManager.SelectedItem.GetSaveExcelFileExtension()}");
      TemplateManager.SaveDocument(fileName);
      MainModule.NavigateExternLinkCommand.Execute(fileName);
    }
  }

  /// <summary>
  /// Builds a non-incremental export dated today. The tuple flag decides which slot of each row
  /// model gets the id and which reference type the tokenizer gets.
  /// </summary>
  private TnListeExportModel CreateExportModel(Auftraege Auftrag, int? AbschnittID, (int[], bool) TnListe)
  {
    TnListeExportModel exportModel = new TnListeExportModel()
    {
      IsIncremental = false,
      Auftrag = Auftrag,
      Referenzdatum = new DateTime?(DateTime.Now.Date)
    };
    // With the flag false the ids are person ids, put in the row model's first argument; with true
    // they are registration (Teilnahme) ids in its second. Example: ids {4, 9}, flag false gives
    // rows (4, null) and (9, null) with reference type Person.
    if (!TnListe.Item2)
    {
      exportModel.Liste = TnListe.Item1.Select(t => new TnListeExportRowModel(t, null)).ToArray();
      exportModel.TokenizerIDs = TnListe.Item1.Select(t => t).ToArray();
      exportModel.TokenizerReferenceType = ReferenceType.Person;
    }
    else
    {
      exportModel.Liste = TnListe.Item1.Select(t => new TnListeExportRowModel(null, t)).ToArray();
      exportModel.TokenizerIDs = TnListe.Item1.Select(t => t).ToArray();
      exportModel.TokenizerReferenceType = ReferenceType.Teilnahme;
    }
    return exportModel;
  }

  /// <summary>
  /// Shows the open-template dialog and stores the choice in SelectedItem. It returns false when
  /// the dialog yields no template, which ends ExcelTemplateExport without saving anything.
  /// </summary>
  internal bool OpenTemplate(TemplateManagerPageViewModel TemplateManager, bool LoadDocument)
  {
    TemplateManager.SelectedItem = TemplateManager.OpenTemplateByDialog(this.GetDialogService("OpenTemplateDialog"));
    return TemplateManager.SelectedItem != null;
  }

  private IDialogService GetDialogService(string Name)
  {
    return this.ViewModel.GetDialogService(Name);
  }

  /// <summary>
  /// Subfolders of the system temp path that CleanTemporaryFiles deletes recursively on shutdown.
  /// </summary>
  private readonly string[] TempFolders = new string[8]
  {
    "Priletra.life.temp",
    "Priletra.life.PageConfigurator",
    "Priletra.life.Spreadsheet",
    "Priletra.life.xml",
    "Priletra.life.InGe",
    "Priletra.life.Reporting",
    "Priletra.life.BrowserCache",
    "QL_Attachments"
  };

  public static MainWindow Instance => MainWindow.instance;

  /// <summary>
  /// The singleton check comes first, so a second window throws before any static handler is
  /// attached. The frame-rate metadata override applies to every Timeline in the process and can
  /// only be made once per type, which the singleton also ensures. InitializeComponent must run
  /// before the rest, because those steps use named elements and XAML resources.
  /// </summary>
  public MainWindow()
  {
    if (MainWindow.instance == null)
    {
      MainWindow.instance = this;
    }
    else
    {
      string str = "Es darf nur ein MainWindow erstellt werden.";
      throw new InvalidOperationException(str);
    }
    Log.Info("Main window is initializing...");
    PageManager.TabCanNotBeClosedMSGBox = new Func<string, bool>(this.TabCannotCloseMessage);
    Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof (Timeline), (PropertyMetadata) new FrameworkPropertyMetadata()
    {
      DefaultValue = (object) App.Settings.UiFrameRate
    });
    this.InitializeComponent();
    this.RestoreLastWindowState();
    this.AddEventHandler();
    this.AddIdentityManagerHandler();
    // The session view model comes from the XAML resource "Session" and is attached before
    // DataContext is set, so bindings see it on their first evaluation.
    this.ViewModel.ActiveSession = (MainWindowSessionViewModel) this.FindResource((object) "Session");
    this.DataContext = (object) this.ViewModel;
    this.AddHandlers();
    this.RegisterMessages();
    this.ViewModel.InitializeStartupRibbon();
  }

  /// <summary>
  /// Wires window, dock, navigator, filter and root-grid events. DockItemClosing also gets
  /// OnDockItemClosing in AddHandlers, so both handlers run for each close.
  /// </summary>
  private void AddEventHandler()
  {
    this.Loaded += new RoutedEventHandler(this.MainWindow_Loaded);
    this.PreviewMouseWheel += new MouseWheelEventHandler(this.MainWindow_PreviewMouseWheel);
    this.PreviewMouseUp += new MouseButtonEventHandler(this.MainWindow_PreviewMouseUp);
    this.Closed += new EventHandler(this.MainWindow_Closed);
    this.Closing += new CancelEventHandler(this.MainWindow_Closing);
    this.MainDockManager.DockItemClosing += new DockItemCancelEventHandler(this.MainDockManagerDockItemClosing);
    this.Navigator.CantOpenPage += new Priletra.Navigator.Navigator.CantOpenPageEventHandler(this.OpenPageImpossible);
    this.TnFilter.FilterModeChanged += new TeilnehmerFilter.FilterModeChangedEventHandler(this.TnFilter_FilterModeChanged);
    this.RootGrid.Loaded += new RoutedEventHandler(this.RootLoaded);
  }

  /// <summary>
  /// Example: a 1920x1080 primary screen gives 1632x918; a 2560x1440 screen is capped at 1680x1050.
  /// The minimum size is 800x600 either way.
  /// </summary>
  private void ConfigureDefaultWindowSize()
  {
    this.Width = Math.Min(SystemParameters.PrimaryScreenWidth * 0.85, 1680.0);
    this.Height = Math.Min(SystemParameters.PrimaryScreenHeight * 0.85, 1050.0);
    this.MinWidth = 800.0;
    this.MinHeight = 600.0;
  }

  /// <summary>
  /// The saved rectangle is used only if it has a positive size and lies entirely inside the
  /// virtual screen, and the default-window shortcut is not held at start. Example: a rectangle at
  /// Left 2000 after a second monitor is removed (virtual width 1920) fails the check, so the
  /// window is centered at the default size.
  /// </summary>
  private void RestoreLastWindowState()
  {
    double virtualScreenWidth = SystemParameters.VirtualScreenWidth;
    double virtualScreenHeight = SystemParameters.VirtualScreenHeight;
    double virtualScreenLeft = SystemParameters.VirtualScreenLeft;
    double virtualScreenTop = SystemParameters.VirtualScreenTop;
    Rect mainWindowPosition = App.Settings.MainWindowPosition;
    if (!KeyboardManager.HoldsShortcutForDefaultWindowStatAtStart() && mainWindowPosition.Width > 0.0 && mainWindowPosition.Height > 0.0 && mainWindowPosition.Left >= virtualScreenLeft && mainWindowPosition.Top >= virtualScreenTop && mainWindowPosition.Left + mainWindowPosition.Width <= virtualScreenLeft + virtualScreenWidth && mainWindowPosition.Top + mainWindowPosition.Height <= virtualScreenTop + virtualScreenHeight)
    {
      this.Left = mainWindowPosition.Left;
      this.Top = mainWindowPosition.Top;
      this.Width = mainWindowPosition.Width;
      this.Height = mainWindowPosition.Height;
      this.MinWidth = 800.0;
      this.MinHeight = 600.0;
      this.WindowStartupLocation = WindowStartupLocation.Manual;
    }
    else
    {
      this.ConfigureDefaultWindowSize();
      this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
    }
    // A saved Minimized state is never restored, so the window always opens visible; Normal or
    // Maximized are applied.
    if (App.Settings.MainWindowState == WindowState.Minimized)
      return;
    this.WindowState = App.Settings.MainWindowState;
  }

  /// <summary>
  /// Shows the window, un-minimizes it and activates it. Topmost is switched on and straight off to
  /// push it in front of other applications without leaving it pinned.
  /// </summary>
  internal void EnsureVisibleAndActivated()
  {
    this.Show();
    if (this.WindowState == WindowState.Minimized)
      this.WindowState = WindowState.Normal;
    this.Activate();
    this.Topmost = true;
    this.Topmost = false;
    this.Focus();
  }

  /// <summary>
  /// Returns true when the user presses the second button ("force close"), which the navigator
  /// takes as leave to close the tab despite unsaved state.
  /// </summary>
  private bool TabCannotCloseMessage(string SenderPageName)
  {
    return Msg.Show("Navigation", "Schließen der Registerkarte nicht möglich", "Die Seite \"<b>" + SenderPageName + "</b>\" gibt an, dass sie nicht geschlossen werden kann.<br/>Entweder gibt es ungespeicherte Änderungen, die nicht automatisch gespeichert werden können, oder die Seite befindet sich im Bearbeiten-Modus.<br/><br/>Speichern Sie die Änderungen oder klicken Sie auf \"Schließen erzwingen\", um etwaige Änderungen <u>nicht</u> zu speichern.", new MsgCustomButtons()
    {
      MsgButtons = MsgButtons.OKCancel,
      Button1Content = "_Ok",
      Button2Content = "S_chließen erzwingen"
    }, MsgIcons.Warning) == MsgResult.Cancel;
  }

  /// <summary>
  /// Registers this window with the default messenger for generic messages, error-solution messages
  /// and backstage navigation.
  /// </summary>
  private void RegisterMessages()
  {
    Messenger.Default.Register<GenericMessage>((object) this, new Action<GenericMessage>(this.OnRecieveGenericMessage));
    Messenger.Default.Register<GenericMessage<ErrorSolutionModel>>((object) this, new Action<GenericMessage<ErrorSolutionModel>>(this.OnRecieveErrorSolution));
    Messenger.Default.Register<BackstageNavigationMessage>((object) this, new Action<BackstageNavigationMessage>(this.OnBackstageNavigationMessage));
  }

  /// <summary>
  /// The page manager and rich-edit hyperlink events are static, so PageNavigated and
  /// XamRichTextEditor_HyperLink are static too. The theme event is a weak event.
  /// </summary>
  private void AddHandlers()
  {
    PageManager.PreCurrentFrameChanged += new PageManager.PreCurrentFrameChangedEventHandler(this.FrameChanged);
    PageManager.CurrentPageChanged += new PageManager.CurrentPageChangedEventHandler(MainWindow.PageNavigated);
    AdvancedRichEditControl.GlobalHyperlinkEvent += new AdvancedRichEditControl.GlobalHyperlinkEventEventHandler(MainWindow.XamRichTextEditor_HyperLink);
    CommonThemeHelper.ApplicationThemeChangedWeakEvent += new EventHandler(this.ThemeChanged);
    this.MainDockManager.ShowingDockHints += new ShowingDockHintsEventHandler(this.OnShowingDockHints);
    this.MainDockManager.DockOperationCompleted += new DockOperationCompletedEventHandler(this.OnDockOperationCompleted);
    this.MainDockManager.DockItemClosing += new DockItemCancelEventHandler(this.OnDockItemClosing);
    this.MainDockManager.DockItemClosed += new DockItemClosedEventHandler(this.OnDockItemClosed);
    this.MainDockManager.DockItemRestored += new DockItemEventHandler(this.OnDockItemRestored);
  }

  /// <summary>
  /// Connects the four login and logout phases to their handlers; the Before handlers can cancel by
  /// setting e.Cancel.
  /// </summary>
  private void AddIdentityManagerHandler()
  {
    IdentityManager.LoggedIn += new IdentityManager.LoggedInEventHandler(this.OnLoggedIn);
    IdentityManager.LoggedOut += new IdentityManager.LoggedOutEventHandler(this.OnLoggedOut);
    IdentityManager.BeforeLogout += new IdentityManager.BeforeLogoutEventHandler(this.OnBeforeLogout);
    IdentityManager.BeforeLogin += new IdentityManager.BeforeLoginEventHandler(this.OnBeforeLogin);
  }

  public static bool IsLoggedIn => IdentityManager.IsLoggedIn;

  internal void UpdateEmployeeRepresentation(bool Value)
  {
    this.ViewModel.UpdateEmployeeRepresentation(Value);
  }

  /// <summary>
  /// Looked up once from the window resource "ViewModel" and cached. The lookup needs the XAML
  /// resources, so it only works after InitializeComponent.
  /// </summary>
  public MainWindowViewModel ViewModel
  {
    get
    {
      return this._ViewModel ?? (this._ViewModel = (MainWindowViewModel) this.FindResource((object) "ViewModel"));
    }
  }

  public static ICommand LinkCommand => MainCommands.NavigateLinkCommand;

  public static ICommand LinkTabCommand => MainCommands.NavigateLinkTabCommand;

  /// <summary>
  /// Rebuilds the ribbon on the main window's dispatcher at ContextIdle priority. It does nothing
  /// when there is no main window or the startup ribbon is still active, because profiles are
  /// loaded during login anyway.
  /// </summary>
  internal static void ReinitializeRibbon(bool RebuildAvailableCommands = false)
  {
    MainWindowViewModel viewModel = ((MainWindow) MainModule.AppMainWindow)?.ViewModel;
    if (viewModel == null || viewModel.StartupRibbonIsActive)
      return;
    MainModule.GetMainWindow().Dispatcher.BeginInvoke(new Action(() =>
    {
      viewModel.ClearRibbon(RebuildAvailableCommands);
      viewModel.InitializeRibbonProfiles();
    }), DispatcherPriority.ContextIdle);
  }

  private void MainWindow_Loaded(object sender, RoutedEventArgs e)
  {
    TipsController.CloseTip();
    this.EvaluateClosedPanelVisibility();
    MainWindow.InteropHelper = new WindowInteropHelper((Window) this);
    // EnsureHandle creates the native window handle now, so interop code can use
    // InteropHelper.Handle straight away.
    MainWindow.InteropHelper.EnsureHandle();
  }

  private void OnBackstageNavigationMessage(BackstageNavigationMessage Message)
  {
    // Finds the backstage tab whose Name equals the message's TabItemName. An unknown name leaves
    // the backstage as it is.
    DevExpress.Xpf.Ribbon.BackstageTabItem backstageTabItem = ((IEnumerable<DevExpress.Xpf.Ribbon.BackstageItemBase>) this.BackstageView.Items).ToArray<DevExpress.Xpf.Ribbon.BackstageItemBase>().OfType<DevExpress.Xpf.Ribbon.BackstageTabItem>().Where<DevExpress.Xpf.Ribbon.BackstageTabItem>(x => x.Name == Message.TabItemName).FirstOrDefault<DevExpress.Xpf.Ribbon.BackstageTabItem>();
    if (backstageTabItem == null)
      return;
    this.BackstageView.IsOpen = true;
    this.BackstageView.SelectedTab = backstageTabItem;
  }

  /// <summary>
  /// Async void messenger handler. CheckPassword reports whether the password looks compromised;
  /// GeneratePassword sends the generated text back through the message's callback. Other message
  /// types are ignored.
  /// </summary>
  private async void OnRecieveGenericMessage(GenericMessage<object> Message)
  {
    switch (Message.Type)
    {
      case GenericMessageTypes.CheckPassword:
        PasswordCheckResult passwordCheckResult = await PasswordController.CheckAsync(Message.Content?.ToString());
        if (passwordCheckResult.IsValid)
        {
          Msg.Show("Kennwort prüfen", "Erfolgreich", "Das Kennwort scheint nicht kompromittiert zu sein. Sie können dieses Kennwort verwenden.", icon: MsgIcons.Checked);
          break;
        }
        Msg.Show("Kennwort prüfen", "Kennwort kompromittiert", passwordCheckResult.Description, icon: MsgIcons.Alert);
        break;
      case GenericMessageTypes.GeneratePassword:
        string passwordText = await PasswordController.GenerateAsync(null, null, Message.Content?.ToString());
        Message.CallbackAction((object) passwordText);
        break;
    }
  }

  private void OnRecieveErrorSolution(GenericMessage<ErrorSolutionModel> Message)
  {
    this.ShowSolutionMessage(Message.Content);
  }

  private void OnDockOperationCompleted(object sender, DockOperationCompletedEventArgs e)
  {
    // Only a dock operation on the tasks pane matters. IsMainMenu is set true and put back to
    // false at Background priority, so it ends false once the queued work has run.
    if (!object.Equals((object) e.Item, (object) this.TasksPane))
      return;
    this.TasksPaneBar.IsMainMenu = true;
    this.Dispatcher.BeginInvoke(new Action(() => this.TasksPaneBar.IsMainMenu = false), DispatcherPriority.Background);
  }

  private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
  {
    // While the tasks pane is dragged, the top and bottom dock guides are hidden and only the
    // remaining guides are offered.
    if (!object.Equals(e.DraggingSource, (object) this.TasksPane))
      return;
    e.Hide(DockGuide.Top);
    e.Hide(DockGuide.Bottom);
  }

  /// <summary>
  /// Handles only items whose name ends in "Pane"; a null name returns through the ?? true. It
  /// never cancels the close and, once the header panel and its hidden-panels button are found,
  /// shows a tip pointing at that button.
  /// </summary>
  private void OnDockItemClosing(object sender, ItemCancelEventArgs e)
  {
    if (!e.Item.Name?.EndsWith("Pane") ?? true)
      return;
    e.Cancel = false;
    if ((object) this.HeaderItemsPanel == null)
    {
      // The toolbar panel part is searched first, with the header items panel as the fallback part
      // name.
      this.HeaderItemsPanel = LayoutHelper.FindElementByName((FrameworkElement) this, "PART_ToolbarPanel");
      if ((object) this.HeaderItemsPanel == null)
        this.HeaderItemsPanel = LayoutHelper.FindElementByName((FrameworkElement) this, "PART_HeaderItemsPanel");
    }
    if ((object) this.HeaderItemsPanel != null && (object) this.ClosedPanelsButton == null)
      this.ClosedPanelsButton = ((Panel) (StackPanel) this.HeaderItemsPanel).Children.OfType<FrameworkElement>().Where<FrameworkElement>(x => x.DataContext is HiddenPanelsItemViewModel).FirstOrDefault<FrameworkElement>();
    if ((object) this.ClosedPanelsButton == null)
      return;
    TipsController.ShowTip(Tips.NewClosedPanelsButton, this.ClosedPanelsButton);
  }

  /// <summary>
  /// Undoes HideFloatingPanels. Only collapsed groups whose Tag holds a saved Visibility are
  /// restored, and the Tag is cleared, so a group collapsed for another reason stays collapsed.
  /// </summary>
  public void RestoreFloatingPanels()
  {
    foreach (FloatGroup floatGroup in this.MainDockManager.FloatGroups)
    {
      if (floatGroup.Visibility == Visibility.Collapsed)
      {
        object tag = floatGroup.Tag;
        if (tag is Visibility)
        {
          Visibility visibility = (Visibility) tag;
          floatGroup.Visibility = visibility;
          floatGroup.Tag = (object) null;
        }
      }
    }
  }

  /// <summary>
  /// Stores each visible float group's current Visibility in its Tag before collapsing it;
  /// RestoreFloatingPanels reads that Tag back.
  /// </summary>
  public void HideFloatingPanels()
  {
    foreach (FloatGroup floatGroup in this.MainDockManager.FloatGroups)
    {
      if (floatGroup.Visibility != Visibility.Collapsed)
      {
        floatGroup.Tag = (object) floatGroup.Visibility;
        floatGroup.Visibility = Visibility.Collapsed;
      }
    }
  }

  /// <summary>
  /// Records the pane as hidden in the settings and refreshes whether the closed-panels button is
  /// shown.
  /// </summary>
  private void OnDockItemClosed(object sender, DockItemClosedEventArgs e)
  {
    this.SavePaneState(e.Item, false);
    this.EvaluateClosedPanelVisibility();
  }

  private void OnDockItemRestored(object sender, ItemEventArgs e)
  {
    this.SavePaneState(e.Item, true);
    this.EvaluateClosedPanelVisibility();
  }

  /// <summary>
  /// The closed-panels button is visible only while at least one panel is closed.
  /// </summary>
  private void EvaluateClosedPanelVisibility()
  {
    this.ViewModel.ClosedPanelsVisibility = (this.MainDockManager.ClosedPanels.Count > 0).ToVisibility();
  }

  /// <summary>
  /// Copies the new visibility of a known pane into its matching setting. Each setting is written
  /// only when it differs, and items that are not one of the six panes change nothing.
  /// </summary>
  private void SavePaneState(BaseLayoutItem Item, bool NewState)
  {
    if (object.Equals((object) Item, (object) this.TnFilterPane) && App.Settings.FilterPaneVisible != NewState)
      App.Settings.FilterPaneVisible = NewState;
    if (object.Equals((object) Item, (object) this.CalendarPane) && App.Settings.CalPaneVisible != NewState)
      App.Settings.CalPaneVisible = NewState;
    if (object.Equals((object) Item, (object) this.FilePane) && App.Settings.DocPaneVisible != NewState)
      App.Settings.DocPaneVisible = NewState;
    if (object.Equals((object) Item, (object) this.DokuPane) && App.Settings.DokuPaneVisible != NewState)
      App.Settings.DokuPaneVisible = NewState;
    if (object.Equals((object) Item, (object) this.HelpPane) && App.Settings.HelpPaneVisible != NewState)
      App.Settings.HelpPaneVisible = NewState;
    if (!object.Equals((object) Item, (object) this.TasksPane) || App.Settings.TaskPaneVisible == NewState)
      return;
    App.Settings.TaskPaneVisible = NewState;
  }

  /// <summary>
  /// Works only when the actual theme name differs from the last one handled. A second notification
  /// for the same theme returns early; the first call, with no name stored yet, always passes.
  /// </summary>
  private void ThemeChanged(object sender, EventArgs e)
  {
    if (this._lastHandledThemeName != null && !(this._lastHandledThemeName != CommonThemeHelper.ActualApplicationThemeName))
      return;
    this._lastHandledThemeName = CommonThemeHelper.ActualApplicationThemeName;
    this.ViewModel.Changed("EmawInfo");
    this.ViewModel.Changed("MessageInfo");
    // The dark-theme flag is pushed into three component libraries' static properties, so their
    // images and controls pick the right variant.
    Raldero.Images.StaticProperties.IsDarkTheme = new bool?(App.IsInDarkTheme());
    Raldero.Components.StaticProperties.IsDarkTheme = new bool?(App.IsInDarkTheme());
    seltania.controlsWPF.StaticProperties.IsDarkTheme = new bool?(App.IsInDarkTheme());
    MainWindowViewModel.Scheduler.ThemeChanged();
  }

  private static void XamRichTextEditor_HyperLink(
    object sender,
    DevExpress.XtraRichEdit.HyperlinkClickEventArgs e)
  {
    // Hyperlinks clicked in any rich-edit control go through the navigation provider and open in
    // the current tab (newTab false).
    NavigationProvider.NavigateLink(e.Hyperlink.NavigateUri, new bool?(false));
  }

  private void PopupControlContainer_Opening(object sender, CancelEventArgs e)
  {
    ((PopupControlContainer) sender).Placement = PlacementMode.Top;
  }

  private void MainDockManagerDockItemClosing(object sender, ItemCancelEventArgs e)
  {
    // Cancels closing a docked document when it is the only non-floating document panel and the
    // current frame has no back history. Example: one docked tab with no history cannot be closed;
    // with two docked tabs, or after navigating back-able pages, it can.
    e.Cancel = !e.Item.IsFloating && this.MainDockManager.GetItems().OfType<DocumentPanel>().Count<DocumentPanel>(x => !x.IsFloating) == 1 && !PageManager.CurrentFrame.History.HasBackHistory;
  }

  /// <summary>
  /// Ctrl+Shift+wheel zooms the whole application (AINC/ADEC) and turns page zoom mode off;
  /// Ctrl+wheel zooms the page (PINC/PDEC) and turns it on. Without Ctrl the wheel event is left
  /// alone, and a zero delta is ignored.
  /// </summary>
  private void MainWindow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
  {
    if (e.Delta == 0)
      return;
    if (Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Control) && Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Shift))
    {
      App.Settings.PageZoomMode = false;
      this.ViewModel.ChangeZoomCommand.Execute((object) (e.Delta > 0 ? "AINC" : "ADEC"));
    }
    else
    {
      if (!Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Control))
        return;
      App.Settings.PageZoomMode = true;
      this.ViewModel.ChangeZoomCommand.Execute((object) (e.Delta > 0 ? "PINC" : "PDEC"));
    }
  }

  /// <summary>
  /// Middle click with Ctrl+Shift resets application zoom, with Ctrl alone resets page zoom; other
  /// buttons or no Ctrl do nothing.
  /// </summary>
  private void MainWindow_PreviewMouseUp(object sender, MouseButtonEventArgs e)
  {
    if (e.ChangedButton != MouseButton.Middle)
      return;
    if (Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Control) && Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Shift))
    {
      App.Settings.PageZoomMode = false;
      this.ViewModel.ChangeZoomCommand.Execute((object) "ARESET");
    }
    else
    {
      if (!Keyboard.Modifiers.HasFlag((Enum) ModifierKeys.Control))
        return;
      App.Settings.PageZoomMode = true;
      this.ViewModel.ChangeZoomCommand.Execute((object) "PRESET");
    }
  }

  /// <summary>
  /// Closes the backstage menu and saves the current page (if any) before navigating. Save failures
  /// are not checked, so navigation always goes ahead.
  /// </summary>
  [System.Obsolete("Stattdessen NavigationProvider.NavigateLink verwenden.")]
  public static void NavigateLink(string Uri, bool newTab = false)
  {
    if (Application.Current.MainWindow is MainWindow)
    {
      MainWindow.CloseApplicationMenu();
      PageManager pageManager = MainWindow.PageManager;
      if ((pageManager != null ? (pageManager.CurrentFrame != null ? 1 : 0) : 0) != 0 && MainWindow.PageManager.CurrentFrame.CurrentPage != null)
        MainWindow.PageManager.CurrentFrame.CurrentPage.SavePage(false, false);
    }
    NavigationProvider.NavigateLink(Uri, new bool?(newTab));
  }

  /// <summary>
  /// Returns true when the caller must stop. With no checked-out files it returns false at once.
  /// Cancel returns true; Yes checks in every file and returns true at the first failed check-in;
  /// No (Ignore) returns false and leaves the files local.
  /// </summary>
  public static bool GetHasUnsavedFiles(string Titel)
  {
    int cofilesCount = OnlineDokumentCache.COFilesCount;
    if (cofilesCount > 0)
    {
      MsgResult msgResult = Msg.Show(Titel, "Dateien in Bearbeitung", "Es befinden sich noch " + cofilesCount.ToString() + " Dateien in Bearbeitung. Sollen diese nun abgeschlossen und in der Bibliothek gespeichert werden?<br /><br />Wenn Sie die Bearbeitung nicht abschließen, werden Ihre Änderungen nur lokal auf diesem PC gespeichert und andere Benutzer können nicht darauf zugreifen.", new MsgCustomButtons()
      {
        MsgButtons = MsgButtons.YesNoCancel,
        Button1Content = "Bearbeitung abschließen",
        Button2Content = "Ignorieren",
        Button3Content = "Abbrechen"
      }, MsgIcons.Question);
      switch (msgResult)
      {
        case MsgResult.Cancel:
          return true;
        case MsgResult.Yes:
          foreach (OnlineDokumentCache.FileCache getCoFile in OnlineDokumentCache.GetCOFiles)
          {
            if (!getCoFile.CheckIn())
              return true;
          }
          break;
      }
    }
    return false;
  }

  /// <summary>
  /// A refusal without a reason is retried by forcing a new tab. A refusal with a reason is shown
  /// to the user, naming the page title when there is one.
  /// </summary>
  private void OpenPageImpossible(object sender, Priletra.Navigator.Navigator.CantOpenPageEventArgs e)
  {
    if (string.IsNullOrWhiteSpace(e.Reason))
      e.OpenInNewTab = PageManager.NewTabOption.OpenAlways;
    else if (!string.IsNullOrWhiteSpace(e.PageTitel))
      Msg.Show(Strings.TopNavigation, Strings.TopNavigationAbbruch, "Die Navigation zur Seite \"" + e.PageTitel + "\" konnte nicht durchgeführt werden.<br/><br/>" + e.Reason, icon: MsgIcons.Warning, exception: e.Exception);
    else
      Msg.Show(Strings.TopNavigation, Strings.TopNavigationAbbruch, "Die Navigation konnte nicht durchgeführt werden.<br/><br/>" + e.Reason, icon: MsgIcons.Warning, exception: e.Exception);
  }

  private void MainWindow_Closed(object sender, EventArgs e)
  {
    // Only handlers attached by InitializeEvents, InitializeConnectionEvents and AddHandlers are
    // removed, and only when MainInitialization has run. The splash screen is hidden in all cases.
    if (this._EventsInitialized)
    {
      MainModule.TeilnehmerOperations.BeginOpening -= new PersonOperations.BeginOpeningEventHandler(this.TnBeginOpening);
      MainModule.TeilnehmerOperations.Opened -= new PersonOperations.OpenedEventHandler(this.TnOpened);
      MainModule.TeilnehmerOperations.OpenCanceled -= new PersonOperations.OpenCanceledEventHandler(this.TnOpenCanceled);
      MainModule.TeilnehmerOperations.BeginClosing -= new PersonOperations.BeginClosingEventHandler(this.TnBeginClosing);
      MainModule.TeilnehmerOperations.Closed -= new PersonOperations.ClosedEventHandler(this.TnClosed);
      MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= new PersonOperations.ActiveRegistrationChangedEventHandler(this.ActiveRegistrationChanged);
      ConnectionManager.EntityConnection_Changed -= new ConnectionManager.EntityConnection_ChangedEventHandler(this.EntityConnectionChanged);
      this.MainDockManager.ShowingDockHints -= new ShowingDockHintsEventHandler(this.OnShowingDockHints);
      this.MainDockManager.DockItemClosing -= new DockItemCancelEventHandler(this.OnDockItemClosing);
      this.MainDockManager.DockItemClosed -= new DockItemClosedEventHandler(this.OnDockItemClosed);
      this.MainDockManager.DockItemRestored -= new DockItemEventHandler(this.OnDockItemRestored);
      if (ConnectionManager.EntityConnection != null)
      {
        ConnectionManager.EntityConnection.StateChange -= new StateChangeEventHandler(this.ConnectionStateChange);
        ConnectionManager.EntityConnection.Disposed -= new EventHandler(this.ConnectionDisposed);
      }
      MainModule.GlobalEvent -= this.GlobalEvent_Fired;
    }
    MainModule.DeactivateSplashScreen();
  }

  /// <summary>
  /// Async void Closing handler. WPF reads e.Cancel when the handler first returns, so every cancel
  /// decision is taken before the first await; after it, the shutdown work continues while the
  /// window closes. ShutDownForced skips both prompts.
  /// </summary>
  private async void MainWindow_Closing(object sender, CancelEventArgs e)
  {
    string str = PageFrame.Manager.CanAllPagesSave(true);
    // CanAllPagesSave returns the title of a page that cannot be saved, or null. OK keeps the
    // application running; "force exit" continues and loses the changes.
    if (!App.ShutDownForced && str != null && Msg.Show("Priletra.life", "Programm beenden", "Das Programm sollte noch nicht beendet werden.<br />Die Seite \"" + str + "\" gibt an, dass es ungespeicherte Änderungen gibt oder der Bearbeiten-Modus aktiv ist.<br />Speichern die Änderungen und beenden Sie danach Priletra.life.<br />Wenn Sie \"Beenden erzwingen\" auswählen, gehen etwaige ungespeicherte Änderungen verloren.", new MsgCustomButtons()
    {
      MsgButtons = MsgButtons.OKCancel,
      Button1Content = "Ok",
      Button2Content = "Beenden erzwingen"
    }, MsgIcons.Warning) == MsgResult.OK)
    {
      e.Cancel = true;
    }
    else
    {
      if (!App.ShutDownForced && MainWindow.GetHasUnsavedFiles("App beenden"))
      {
        e.Cancel = true;
      }
      else
      {
        // Shutdown order: save event to pages, close the scheduler, close all pages, store dock,
        // toolbar and window settings, log out, clean up printing and processes, then delete temp
        // folders. Errors anywhere end the sequence without blocking the close.
        try
        {
          MainModule.ActivateSplashScreen("Priletra.life wird heruntergefahren...", true, true, SplashScreenPosition.CenterMainWindow);
          MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Save, null);
          MainWindowViewModel.Scheduler.Close();
          if (this.Navigator != null)
          {
            this.Navigator.CloseAllPages(true);
            MainModule.NavigationToEvent -= this.OpenPage;
          }
          this.DockingSaveSettings(this.MainDockManager);
          this.QatSaveSettings();
          App.Settings.MainWindowState = this.WindowState;
          // The bounds stored here are the ones RestoreLastWindowState checks against the virtual
          // screen at the next start.
          App.Settings.MainWindowPosition = new Rect(this.Left, this.Top, this.Width, this.Height);
          App.Settings.IsRibbonMinimized = this.Ribbon.IsMinimized;
          App.Settings.RibbonToolbarShowMode = this.Ribbon.ToolbarShowMode;
          if (IdentityManager.IsLoggedIn)
          {
            MainModule.ActivateSplashScreen("Priletra.life wird heruntergefahren, Benutzer wird abgemeldet...", true, true, SplashScreenPosition.CenterMainWindow);
            // Logging out here runs OnBeforeLogout and OnLoggedOut, so session locking and cache
            // clearing also take place at shutdown.
            IdentityManager.Logout(LockReason.Shutdown);
          }
          PrintManager.CleanLL();
          await ProcessBase.Close(false);
          MainModule.ActivateSplashScreen("Priletra.life wird heruntergefahren, temporäre Dateien werden gelöscht...", true, true, SplashScreenPosition.CenterMainWindow);
          this.CleanTemporaryFiles();
          MainModule.ActivateSplashScreen("Priletra.life wird heruntergefahren, einen Moment bitte...", true, true, SplashScreenPosition.CenterMainWindow);
        }
        catch (Exception)
        {
        }
      }
    }
  }

  /// <summary>
  /// Each folder is deleted independently. A failure is logged and the loop continues with the next
  /// folder.
  /// </summary>
  private void CleanTemporaryFiles()
  {
    foreach (string tempFolder in this.TempFolders)
    {
      try
      {
        DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Path.GetTempPath(), tempFolder));
        if (directoryInfo.Exists)
          directoryInfo.Delete(true);
      }
      catch (Exception ex)
      {
        Log.Warn("Fehler beim Löschen des temporären Verzeichnisses " + tempFolder + ": " + ex.Message);
      }
    }
  }

  private void UpdateAppIcon()
  {
    try
    {
      // The taskbar overlay and the dynamic CRM-mode flag both follow whether the connected
      // database is the CRM database; a failure to set them is swallowed.
      this.ViewModel.TaskbarOverlayIcon = IdentityManager.IsSeltaniaCrmDB ? this.ViewModel.CrmOverlayTemplate : null;
      MainModule.DynamicProperties.IsCrmMode = IdentityManager.IsSeltaniaCrmDB;
    }
    catch (Exception)
    {
    }
  }

  /// <summary>
  /// The person filter is stopped before the new client is queued, so it does not keep running
  /// against the client being replaced.
  /// </summary>
  public void OpenMandant(int ID)
  {
    TeilnehmerFilter.TnFilterListe.StopFilter();
    this.OpenMandant_Event(ID);
  }

  public void OpenMandant_Event(int ClientId)
  {
    // ClientId 0 means no client and is ignored. Otherwise OpenClientAsync is queued in the task
    // manager, and OpenClientCompleted receives the returned Mandanten with this window's
    // dispatcher passed along.
    if (ClientId != 0)
      TaskManager.AddQueued<Mandanten>((Func<Mandanten>) (() => this.OpenClientAsync(ClientId)), new Action<Mandanten>(this.OpenClientCompleted), this.Dispatcher);
  }

  /// <summary>
  /// Despite its name this is synchronous: it restores the recent-page ranking and loads the client
  /// record, upgrading it as needed.
  /// </summary>
  private Mandanten OpenClientAsync(int ClientId)
  {
    Log.Debug("OpenClientAsync started");
    MainWindow.ConvertMandantSettings();
    Log.Debug("LoadLinkList");
    MainWindow.LoadLinkList();
    Log.Debug("Load client data");
    Mandanten ActMandant = ClientManager.LoadAndUpgradeClient(ClientId);
    Log.Debug($"OpenClientAsync ended. ActMandant is '{ActMandant.Name}'.");
    return ActMandant;
  }

  /// <summary>
  /// Applies an opened client. It stores the client and its settings, announces it globally,
  /// refreshes user settings, mailboxes, the title and licences, starts the scheduler when enabled
  /// and licensed, refreshes libraries and rights, follows any pending navigation, and finally
  /// closes the login view and the splash.
  /// </summary>
  private void OpenClientCompleted(Mandanten Mandant)
  {
    IdentityBrowserView.Instance.UpdateInfoText("Hauptfenster wird vorbereitet...");
    MainModule.ActMandant = Mandant;
    App.Settings.LastCustomer = IdentityManager.ClientId;
    App.Settings.EnsureDatabaseSpecificSettings();
    Log.Debug("Starting OpenClientCompleted");
    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Mandant_opened, null);
    MainModule.LoadMandantAndUserSettings();
    PostfachBenutzerCollection.Instance.Refresh();
    this.UpdateMainWindowTitle();
    Log.Info("AfterMandantInitialization: CheckLicense");
    LicensingCheckupType.CheckLicense();
    if (App.Settings.CalendarActive && Licensing.IsLicensed(Licensing.Modules.@base))
    {
      Log.Info("AfterMandantInitialization: InitializeScheduler");
      this.ViewModel.InitializeScheduler(null);
    }
    this.ViewModel.Changed("ActiveMandant");
    this.ViewModel.Changed("IsCorrectNetFxVersion");
    if (!this.ViewModel.IsCorrectNetFxVersion)
    {
      this.BackstageView.IsOpen = true;
      Msg.Show("Installationsfehler", "Microsoft.Net-Framework", "Auf diesem Gerät wird eine nicht unterstützte Version des Microsoft.Net-Frameworks verwendet.<br /><br />Beachten Sie die rote Infobox auf dem Bildschirm.", icon: MsgIcons.Warning);
    }
    MainWindow.HideBusy();
    PrintManager.ApplyClientSettings();
    // The modulo keeps the counter from overflowing. Example: at int.MaxValue - 1, adding 1 gives
    // int.MaxValue, and the modulo turns that into 0.
    if (!MainWindow.IsFirstClient)
      OnlineDokumentenBibliothek.ContextVersion = (OnlineDokumentenBibliothek.ContextVersion + 1) % int.MaxValue;
    PrintManager.InitializeBibliotheken();
    MainCommands.CommandsCanExecuteChanged(CommandGroups.MandantChanged);
    this.ConfigureLibraries();
    OnlineDokumentCache.COFilesChanged();
    MainWindow.IsFirstClient = false;
    this.ViewModel.UpdateTaskbarTaskList();
    // A navigation request still pending from start-up is carried out once the client is ready.
    if (MainWindow.CurrentNavigation != null)
      NavigationProvider.NavigateArt();
    this.InitializeVertretung();
    Messenger.Default.Send<GenericMessage>(new GenericMessage(null, GenericMessageTypes.RecheckRights));
    IdentityBrowserView.Instance.Close();
    MainModule.DeactivateSplashScreen();
  }

  private static void ConvertMandantSettings()
  {
  }

  private void InitializeVertretung()
  {
    // RightsGuard listeners are refreshed before substitution users load, and the load is not
    // awaited.
    this.ViewModel.Changed("RightsGuard");
    MainWindow.GetRightsGuard().LoadSubstitutionUsersAsync(true);
  }

  /// <summary>
  /// Handles three global events: client closed, current order changed and current person changed.
  /// Others are ignored, and ContinueNavigate is never changed.
  /// </summary>
  private void GlobalEvent_Fired(
    MainModule.PossibleGlobalEvents EventType,
    ref bool ContinueNavigate,
    object Parameter)
  {
    switch (EventType)
    {
      case MainModule.PossibleGlobalEvents.Mandant_closed:
        this.MandantClosed();
        break;
      case MainModule.PossibleGlobalEvents.CurrentAuftragChanged:
        this.UpdateAuftrag();
        break;
      case MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged:
        this.ViewModel.UpdateTnDisplayData();
        break;
    }
  }

  /// <summary>
  /// Refreshes every order-related binding. Responsibilities are checked only while an order is
  /// open; order-dependent commands are re-evaluated in any case.
  /// </summary>
  public void UpdateAuftrag()
  {
    this.ViewModel.Changed("HasActiveAuftrag");
    this.ViewModel.Changed("ActiveAuftrag");
    this.ViewModel.Changed("Auftragsbezeichnung");
    this.ViewModel.Changed("ActiveAuftragIsBamf");
    this.ViewModel.Changed("ActiveAuftragIsAgh");
    this.ViewModel.Changed("ActiveAuftragIsEmaw");
    if (AuftragContainer.HasAuftrag)
      this.ViewModel.CheckActiveAuftragResponsibilities();
    MainCommands.CommandsCanExecuteChanged(CommandGroups.AuftragChange);
  }

  private void UpdateMainWindowTitle()
  {
    // The CRM database gets its own title; any other database hides the phone pane. Both titles
    // include the client's display name.
    if (IdentityManager.IsSeltaniaCrmDB)
    {
      this.ViewModel.WindowTitle = $"Priletra.crm [{MainModule.ActMandant.Anzeigename}]";
    }
    else
    {
      this.PhonePane.Visibility = Visibility.Collapsed;
      this.ViewModel.WindowTitle = $"Priletra.life [{MainModule.ActMandant.Anzeigename}]";
    }
  }

  /// <summary>
  /// Help pane content is created on first use and kept afterwards, since later calls return while
  /// it is already dynamic help content.
  /// </summary>
  internal void InitializeDynamicHelp()
  {
    if (this.HelpPane.Content is DynamicHelpPaneContent)
      return;
    this.HelpPane.Content = (object) new DynamicHelpPaneContent();
  }

  /// <summary>
  /// Builds the library gallery. The local library always comes first, then database categories for
  /// this client or for all clients that are not deleted, are shown in the ribbon and are permitted
  /// for the user, in Reihenfolge order. Support users also get internal library entries. When
  /// GetBibliothekIDs returns null, nothing is passed to the view model.
  /// </summary>
  internal void ConfigureLibraries()
  {
    List<LibraryViewModel> LibList = new List<LibraryViewModel>();
    LibraryViewModel libraryViewModel1 = new LibraryViewModel();
    libraryViewModel1.IconTemplate = (DataTemplate) this.FindResource((object) "library-local");
    libraryViewModel1.Caption = "Lokale Dokumente";
    libraryViewModel1.ToolTip = "Dokumente, die sich in einem lokalen Ordner auf Ihrem PC oder auf einem Server in Ihrem Netzwerk gespeichert werden.";
    libraryViewModel1.Command = MainCommands.LocalBibliothekCommand;
    libraryViewModel1.CommandParameter = (object) false;
    libraryViewModel1.Id = "LocalLibButton";
    LibraryViewModel libraryViewModel2 = libraryViewModel1;
    libraryViewModel2.IsLocalLibrary = true;
    LibList.Add(libraryViewModel2);
    IEnumerable<int> bibliothekIds = MainWindow.GetRightsGuard().GetBibliothekIDs();
    if (bibliothekIds == null)
    {
      Log.Info("GetRightsGuard().GetBibliothekIDs() returns null");
    }
    else
    {
      DataTemplate resource1 = (DataTemplate) this.FindResource((object) "library-db");
      using (QlDataContext ctx = ConnectionManager.NewDataContext(nameof (ConfigureLibraries)))
      {
        // MandantenId null marks a category shared by all clients. Example: categories with IDs
        // {3, 7} where only 7 is permitted yield one entry with Id "RtLib7Button".
        foreach (Dokumentkategorien dokumentkategorien in ctx.Dokumentkategorien.Where<Dokumentkategorien>(k => (k.MandantenId == null || k.MandantenId == IdentityManager.ClientId) && !k.TechDaten.Geloescht && k.RibbonAnzeige && bibliothekIds.Contains<int>(k.ID)).OrderBy<Dokumentkategorien, int>(k => k.Reihenfolge).ToArray<Dokumentkategorien>())
        {
          LibraryViewModel libraryViewModel3 = new LibraryViewModel();
          libraryViewModel3.IconTemplate = resource1;
          libraryViewModel3.Caption = dokumentkategorien.Bezeichnung;
          libraryViewModel3.ToolTip = dokumentkategorien.Beschreibung;
          libraryViewModel3.Command = MainCommands.BibliothekCommand;
          libraryViewModel3.CommandParameter = (object) dokumentkategorien;
          libraryViewModel3.Id = $"RtLib{dokumentkategorien.ID.ToString()}Button";
          libraryViewModel3.IsOnlineLibrary = true;
          LibraryViewModel libraryViewModel4 = libraryViewModel3;
          LibList.Add(libraryViewModel4);
          // Each category is detached after being copied, so the context stops tracking it and the
          // object can outlive the disposed context as a command parameter.
          ctx.Detach((object) dokumentkategorien);
        }
      }
      if (MainModule.ActUser.IsSeltaniaSupport)
      {
        DataTemplate resource2 = (DataTemplate) this.FindResource((object) "library-intern");
        foreach (EnumMemberInfo enumMemberInfo in EnumHelper.GetEnumSource(typeof (InterneBibliotheksarten), false))
        {
          // Only enum members with a description become internal libraries, and the description
          // doubles as the tooltip. Example: a member with id 2 gets Id "LibIntern2Button".
          if (!string.IsNullOrEmpty(enumMemberInfo.Description))
          {
            libraryViewModel1 = new LibraryViewModel();
            libraryViewModel1.IconTemplate = resource2;
            libraryViewModel1.Caption = enumMemberInfo.Name;
            libraryViewModel1.ToolTip = enumMemberInfo.Description;
            libraryViewModel1.Command = MainCommands.BibliothekCommand;
            libraryViewModel1.CommandParameter = (object) enumMemberInfo;
            LibraryViewModel libraryViewModel5 = libraryViewModel1;
            int num = Convert.ToInt32(enumMemberInfo.Id);
            libraryViewModel5.Id = $"LibIntern{num.ToString()}Button";
            libraryViewModel1.IsOnlineLibrary = true;
            LibraryViewModel libraryViewModel6 = libraryViewModel1;
            LibList.Add(libraryViewModel6);
          }
        }
      }
      // The gallery is assigned through the application dispatcher's Invoke, so it is applied on
      // the UI thread even when this method runs elsewhere.
      Application.Current.Dispatcher.Invoke((Action) (() =>
      {
        this.ViewModel.ActiveSession.Libraries = LibList;
        Log.Info($"ConfigureLibraries::ApplyGalleryData() - LibCount={LibList.Count.ToString()} MandantId={IdentityManager.ClientId.ToString()}");
        this.ViewModel.ApplyGalleryData();
      }));
    }
  }

  internal static void CloseApplicationMenu()
  {
    // Queued rather than run directly, so callers on any thread can close the backstage menu.
    Application.Current.Dispatcher.BeginInvoke(new Action(() => MainModule.GetMainWindow().BackstageView.IsOpen = false));
  }

  /// <summary>
  /// Empties person, order, responsibility, filter, booking and file state and switches user rights
  /// back. Title reset and command requery are deferred to ApplicationIdle, after the rest of the
  /// client teardown.
  /// </summary>
  private void MandantClosed()
  {
    MainModule.TeilnehmerOperations.CloseAll();
    CurrentPersonInfoPane.ViewModel.UpdateTnDisplayData();
    AuftragContainer.CloseAuftrag();
    ZuständigkeitenManager.Instance.ClearExcludedResponsibilityTypes();
    TeilnehmerFilter.TnFilterListe.ClearSelection();
    BookingManager.Clear();
    AuFileManager.Clear();
    if (MainModule.ActUser != null)
      UserManager.Instance.SwitchUserRights(MainModule.ActUser);
    MainModule.ActMandant = (Mandanten) null;
    this.Dispatcher.BeginInvoke(new Action(() =>
    {
      this.ViewModel.WindowTitle = "Priletra.life";
      CommandManager.InvalidateRequerySuggested();
    }), DispatcherPriority.ApplicationIdle);
  }

  private void FrameChanged(object sender, EventArgs e)
  {
    // Every frame switch makes the frame's group active through TnGroupChanged, which does nothing
    // if the group is unchanged.
    this.TnGroupChanged(PageFrame.Manager.CurrentFrame.GroupID);
  }

  /// <summary>
  /// Second-stage set-up after construction. It hooks events, decides pane visibility, restores the
  /// saved dock layout, applies pane states, prepares spell checking and finally opens the
  /// navigator, with a busy text shown for each stage.
  /// </summary>
  internal void MainInitialization()
  {
    this.ViewModel.SetBusy("Priletra.life wird initialisiert...");
    this.InitializeEvents();
    this.ViewModel.SetBusy("Paneele werden initialisiert...");
    // A pending layout reset forces five panes visible again; the tasks pane keeps its current
    // setting.
    if (App.Settings.ResetLayoutNextStart)
    {
      App.Settings.FilterPaneVisible = true;
      App.Settings.DokuPaneVisible = true;
      App.Settings.CalPaneVisible = true;
      App.Settings.DocPaneVisible = true;
      App.Settings.HelpPaneVisible = true;
    }
    // One record per pane: the dock panel, its stored visibility, and an action that turns the
    // setting off when the panel is not in the loaded layout.
    var paneHandlingArray = new[]
    {
      new { Panel = this.TasksPane, Visible = App.Settings.TaskPaneVisible, Hide = new Action(() => App.Settings.TaskPaneVisible = false) },
      new { Panel = this.FilePane, Visible = App.Settings.DocPaneVisible, Hide = new Action(() => App.Settings.DocPaneVisible = false) },
      new { Panel = this.TnFilterPane, Visible = App.Settings.FilterPaneVisible, Hide = new Action(() => App.Settings.FilterPaneVisible = false) },
      new { Panel = this.CalendarPane, Visible = App.Settings.CalPaneVisible, Hide = new Action(() => App.Settings.CalPaneVisible = false) },
      new { Panel = this.DokuPane, Visible = App.Settings.DokuPaneVisible, Hide = new Action(() => App.Settings.DokuPaneVisible = false) },
      new { Panel = this.HelpPane, Visible = App.Settings.HelpPaneVisible, Hide = new Action(() => App.Settings.HelpPaneVisible = false) }
    };
    this.BarManager.AllowUIAutomationSupport = App.Settings.EnableUiAutomations;
    this.ViewModel.SetBusy("Layout wird geladen...");
    if (!string.IsNullOrEmpty(App.Settings.MainDockLayout) && !App.Settings.ResetLayoutNextStart)
    {
      try
      {
        // The saved layout is loaded unless this is a 7.0.0 build whose layout has not been marked
        // upgraded. In that case the load is skipped once and the flag is set, so the next start
        // loads normally.
        if (App.Settings.UpgradedLayoutTo_7_0 || !App.Info.Version.ToString().StartsWith("7.0.0"))
          this.DockingLoadSettings(this.MainDockManager, true);
        else if (!App.Settings.UpgradedLayoutTo_7_0)
          App.Settings.UpgradedLayoutTo_7_0 = true;
      }
      catch (Exception)
      {
      }
    }
    // The reset flag is cleared in every case, so a reset applies to one start only.
    App.Settings.ResetLayoutNextStart = false;
    foreach (var pane in paneHandlingArray)
    {
      try
      {
        if (pane.Visible)
        {
          // A pane that should be visible but has no parent after the layout load is not part of
          // the layout, so its setting is turned off; closed panes that do belong are restored.
          if (pane.Panel.Parent == null)
          {
            pane.Hide();
          }
          else
          {
            if (pane.Panel.IsClosed)
              this.MainDockManager.DockController.Restore((BaseLayoutItem) pane.Panel);
          }
          if (pane.Panel.Visibility != Visibility.Visible)
            pane.Panel.Visibility = Visibility.Visible;
        }
        else
        {
          if (!pane.Panel.IsClosed)
            this.MainDockManager.DockController.Close((BaseLayoutItem) pane.Panel);
        }
      }
      catch (Exception)
      {
      }
    }
    // Floating groups start collapsed with their previous visibility kept in Tag for
    // RestoreFloatingPanels.
    this.HideFloatingPanels();
    Msg.OwnerWindow = (Window) this;
    ThemedWindow.ScrollBarMode = App.Settings.ScrollBarMode;
    this.ViewModel.SetBusy("Rechtschreibprüfung wird initialisiert...");
    MainModule.InitializeSpellChecking();
    this.Initializing = false;
    this.ViewModel.SetBusy("Startseite wird initialisiert...");
    this.InitializeNavigator();
    MainWindow.HideBusy();
  }

  /// <summary>
  /// Hooks person-operation, global and navigation events once per window; MainWindow_Closed and
  /// MainWindow_Closing remove them.
  /// </summary>
  private void InitializeEvents()
  {
    if (this._EventsInitialized)
      return;
    this._EventsInitialized = true;
    MainModule.TeilnehmerOperations.BeginOpening += new PersonOperations.BeginOpeningEventHandler(this.TnBeginOpening);
    MainModule.TeilnehmerOperations.Opened += new PersonOperations.OpenedEventHandler(this.TnOpened);
    MainModule.TeilnehmerOperations.PartialOpened += new PersonOperations.PartialOpenedEventHandler(this.TnPartOpened);
    MainModule.TeilnehmerOperations.OpenCanceled += new PersonOperations.OpenCanceledEventHandler(this.TnOpenCanceled);
    MainModule.TeilnehmerOperations.BeginClosing += new PersonOperations.BeginClosingEventHandler(this.TnBeginClosing);
    MainModule.TeilnehmerOperations.Closed += new PersonOperations.ClosedEventHandler(this.TnClosed);
    MainModule.TeilnehmerOperations.ActiveRegistrationChanged += new PersonOperations.ActiveRegistrationChangedEventHandler(this.ActiveRegistrationChanged);
    MainModule.GlobalEvent += new MainModule.GlobalEventEventHandler(this.GlobalEvent_Fired);
    MainModule.NavigationToEvent += new MainModule.NavigationToEventEventHandler(this.OpenPage);
  }

  /// <summary>
  /// Opens a page through the navigator. Busy state is cleared and the pending navigation dropped
  /// when the page loaded fully, when an empty frame was closed, or when an exception propagates;
  /// only a page still loading inside a frame that has a current page keeps both.
  /// </summary>
  private void OpenPage(
    Type NewPageType,
    object[] Params,
    string Bereich,
    string PageTitle,
    bool InNewTab)
  {
    bool flag = true;
    try
    {
      BasePageCore o = MainWindow.GetNavigator().OpenPage(NewPageType, Params, Bereich, PageTitle, InNewTab, null);
      // For a fully loaded page, the tab named in the pending navigation (if any) is selected on
      // the new page.
      if (o != null && o.IsLoadedComplete)
      {
        ((BasePage) o).OpenTab(MainWindow.CurrentNavigation?.Tab);
        return;
      }
      // A frame left without a page after a failed open is closed, so no empty tab remains.
      if (PageManager.CurrentFrame.CurrentPage == null)
      {
        PageManager.CloseFrame(PageManager.CurrentFrame, true);
        return;
      }
      flag = false;
    }
    finally
    {
      if (flag)
      {
        this.ViewModel.ClearBusy();
        MainWindow.CurrentNavigation = (CurrentNavigationSettings) null;
      }
    }
  }

  private void ActiveRegistrationChanged(
    object sender,
    PersonOperations.ActiveRegistrationChangedEventArgs e)
  {
    // Changing the person's active registration refreshes the display and the commands that depend
    // on the registration.
    this.ViewModel.UpdateTnDisplayData();
    MainCommands.CommandsCanExecuteChanged(CommandGroups.TnvChange);
  }

  protected override void OnActivated(EventArgs e)
  {
    base.OnActivated(e);
    // Activation and deactivation both notify DeactivatedRectangleVisibility, so its binding
    // re-reads the window's activation state.
    this.ViewModel.Changed("DeactivatedRectangleVisibility");
  }

  protected override void OnDeactivated(EventArgs e)
  {
    base.OnDeactivated(e);
    this.ViewModel.Changed("DeactivatedRectangleVisibility");
  }

  public void StartMaßnahmeAssi(
    AutoLoadPerson Tn,
    TnOrderWizardStartModes? StartMode = null,
    bool SendCorrection = false)
  {
    // The wait cursor is set before the wizard starts; this method does not reset it.
    Mouse.OverrideCursor = Cursors.Wait;
    TeilnahmeManager.StartTnWizard(Tn.ID, Tn.ActiveRegistration?.ID, true, StartMode, SendCorrection);
  }

  public static void HideBusy() => MainModule.GetMainWindow().ViewModel.ClearBusy();

  public static void SetBusy(string IndicatorText)
  {
    MainModule.GetMainWindow().ViewModel.SetBusy(IndicatorText, true);
  }

  public static Priletra.Navigator.Navigator GetNavigator()
  {
    // Returns null while the application has no main window, for example very early at start.
    return Application.Current.MainWindow == null ? (Priletra.Navigator.Navigator) null : MainModule.GetMainWindow().Navigator;
  }

  /// <summary>
  /// Null when no rights manager is set or it is of another type; InitializeRightsManager installs
  /// a RightsGuard at login.
  /// </summary>
  public static RightsGuard GetRightsGuard() => PageManager.RightManager as RightsGuard;

  /// <summary>
  /// Points the client settings provider at the client, renews its data context under the name
  /// "MandantDbSettings", and reloads the client settings from it.
  /// </summary>
  private void LoadMandantDbSettings(int ClientId)
  {
    MandantDbSettingsProvider.MandantID = new int?(ClientId);
    ConnectionManager.RenewDataContext(ref MandantDbSettingsProvider.db, "MandantDbSettings", null);
    Log.Debug("Reload client settings");
    App.ClientDbSettings.Reload();
  }

  /// <summary>
  /// Stores the activation number and secret encrypted in the settings and saves them; nothing is
  /// written without activation data.
  /// </summary>
  private void UpdateActivationData()
  {
    if (!IdentityManager.HasActivation)
      return;
    App.Settings.ActivationNo = Crypto.Encrypt(IdentityManager.User.ActivationNumber);
    App.Settings.ActivationSec = Crypto.Encrypt(IdentityManager.User.ActivationPassword);
    App.Settings.Save();
  }

  /// <summary>
  /// Checks the navigator's tab once and marks it initialized, which also allows OnBeforeLogin to
  /// check tabs.
  /// </summary>
  private void InitializeNavigator()
  {
    if (this.NavigatorIsInitialized)
      return;
    MainWindow.GetNavigator().CheckTab();
    this.NavigatorIsInitialized = true;
  }

  /// <summary>
  /// Resets the token cache first so no data from an earlier user remains, then points the static
  /// tokenizer at new contexts, the current client and user, and the token manager's data
  /// callbacks.
  /// </summary>
  private void InitializeTokenizer()
  {
    TokenManager.Reset();
    Raldero.Tokens.Tokenizer.NewDataContext = () => ConnectionManager.NewDataContext("InitializeTokenizer");
    Raldero.Tokens.Tokenizer.ClientId = IdentityManager.ClientId;
    Raldero.Tokens.Tokenizer.UserId = IdentityManager.User.UserId;
    Raldero.Tokens.Tokenizer.RequestTokenData = TokenManager.TokenDataRequested;
    Raldero.Tokens.Tokenizer.RequestTokenDataByType = TokenManager.TokenDataByTypeRequested;
    Raldero.Tokens.Tokenizer.RequestTokenUpgradeDictionary = TokenManager.TokenUpgradeDictionaryRequested;
  }

  /// <summary>
  /// Counterpart of FinalizeAfterLogout. It publishes the user's database, acronym and client to
  /// the static consumers and remembers them as last used.
  /// </summary>
  private void UpdateUserDependedProperties()
  {
    Msg.ActivationNo = App.Settings.ActivationNo;
    Msg.DbName = IdentityManager.User.DbName;
    CommonValueTypeBase.UserAcronym = IdentityManager.User.Acronym;
    CommonValueTypeBase.IsFirstStartUp = false;
    App.Settings.LastCustomer = IdentityManager.User.ClientId;
    App.Settings.LastUsedDatabase = IdentityManager.User.DbName;
  }

  private static void InitializeRightsManager()
  {
    // A new RightsGuard is built for each login, so rights always belong to the current user.
    PageManager.RightManager = (IPageRightsManager) new RightsGuard(IdentityManager.User);
  }

  public static PageManager PageManager => PageFrame.Manager;

  /// <summary>
  /// Non-BasePage pages are ignored. Otherwise the page becomes current for the window and view
  /// model and counts in the recent-page ranking.
  /// </summary>
  internal static void PageNavigated(object sender, PageManager.PageChangedEventArgs e)
  {
    if (!(e.Page is BasePage page))
      return;
    MainWindow.CurrentPage = page;
    App.MainWindow.ViewModel.CurrentPage = page;
    MainWindow.UpdateRecentLinks(MainWindow.CurrentPage);
  }

  /// <summary>
  /// Ranks visited pages. Each navigation multiplies every score by 0.99, then adds 300 plus the
  /// seconds since the previous tracked navigation to this page. Example: A at 1000, visiting B 20
  /// s later leaves A at 990 and gives B 320. Pages without a relative link and the start page are
  /// skipped.
  /// </summary>
  private static void UpdateRecentLinks(BasePage page)
  {
    string createRelLink = page.CreateRelLink;
    if (string.IsNullOrWhiteSpace(createRelLink) || page is StartPage)
      return;
    double num;
    using (MainWindow.TimeSyncObject.EnterScope())
    {
      DateTime now = DateTime.Now;
      num = (now - MainWindow.LastPageTime).TotalSeconds;
      MainWindow.LastPageTime = now;
    }
    lock (MainWindow.LinkList)
    {
      // The dictionary is iterated over a copy, because entries may be removed inside the loop.
      foreach (KeyValuePair<string, WritableTuple<double, string>> keyValuePair in MainWindow.LinkList.ToList<KeyValuePair<string, WritableTuple<double, string>>>())
      {
        keyValuePair.Value.Item1 *= 0.99;
        if (keyValuePair.Value.Item1 < 0.0)
          MainWindow.LinkList.Remove(keyValuePair.Key);
      }
      if (!MainWindow.LinkList.ContainsKey(createRelLink))
        MainWindow.LinkList.Add(createRelLink, new WritableTuple<double, string>(0.0, page.Title));
      MainWindow.LinkList[createRelLink].Item1 += 300.0 + num;
      // When a score passes 1e9, all scores are shifted down by the smallest score minus 1, so the
      // smallest becomes 1 and the differences stay the same. Example: scores 5 and 1e9+10 become
      // 1 and 1e9+6.
      if (MainWindow.LinkList[createRelLink].Item1 > 1000000000.0)
      {
        double num1 = MainWindow.LinkList.Select<KeyValuePair<string, WritableTuple<double, string>>, double>(m => m.Value.Item1).OrderBy<double, double>(First => First).FirstOrDefault<double>() - 1.0;
        foreach (KeyValuePair<string, WritableTuple<double, string>> keyValuePair in MainWindow.LinkList.ToList<KeyValuePair<string, WritableTuple<double, string>>>())
        {
          keyValuePair.Value.Item1 -= num1;
          if (keyValuePair.Value.Item1 < 0.0)
            MainWindow.LinkList.Remove(keyValuePair.Key);
        }
      }
    }
    // Saving is handed to the delayed runner after the lock is released, so the settings write
    // happens outside the navigation.
    MainWindow.SaveLinkListLater.Start();
  }

  /// <summary>
  /// Parses TOPLinkList: records separated by U+001F, fields by U+001E, in the order link, title,
  /// rounded score, exact score. A record with four fields uses the exact score; one with three
  /// uses the rounded one. An empty setting leaves the current list untouched.
  /// </summary>
  public static void LoadLinkList()
  {
    string topLinkList = App.Settings.TOPLinkList;
    if (string.IsNullOrWhiteSpace(topLinkList))
      return;
    lock (MainWindow.LinkList)
    {
      MainWindow.LinkList.Clear();
      foreach (string str in topLinkList.Split('\u001F'))
      {
        string[] strArray = str.Split('\u001E');
        MainWindow.LinkList.Add(strArray[0], new WritableTuple<double, string>(strArray.Length > 3 ? strArray[3].ToDouble() : strArray[2].ToDouble(), strArray[1]));
      }
    }
  }

  /// <summary>
  /// Takes a snapshot of the ranking under the dictionary lock and builds the string outside it.
  /// Each record is prefixed with the record separator and the first character is cut off, so an
  /// empty list leaves the stored setting unchanged.
  /// </summary>
  public static void SaveLinkList()
  {
    using (MainWindow.SaveListSync.EnterScope())
    {
      List<seltania.controlsWPF.Triple<string, string, double>> list;
      lock (MainWindow.LinkList)
        list = MainWindow.LinkList.Select<KeyValuePair<string, WritableTuple<double, string>>, seltania.controlsWPF.Triple<string, string, double>>(l => new seltania.controlsWPF.Triple<string, string, double>(l.Key, l.Value.Item2, l.Value.Item1)).ToList<seltania.controlsWPF.Triple<string, string, double>>();
      StringBuilder stringBuilder = new StringBuilder();
      foreach (seltania.controlsWPF.Triple<string, string, double> triple in list)
      {
        stringBuilder.Append('\u001F');
        stringBuilder.Append(triple.First);
        stringBuilder.Append('\u001E');
        stringBuilder.Append(triple.Second);
        stringBuilder.Append('\u001E');
        // Both the rounded and the exact score are written, matching LoadLinkList, which reads the
        // fourth field when present and falls back to the third.
        stringBuilder.Append(Math.Round(triple.Third));
        stringBuilder.Append('\u001E');
        stringBuilder.Append(triple.Third);
      }
      if (stringBuilder.ToString().Length <= 1)
        return;
      App.Settings.TOPLinkList = stringBuilder.ToString().Substring(1);
    }
  }

  /// <summary>
  /// Queues a ribbon update for the new filter mode. When no person is open, the person-type flags
  /// follow the filter mode; the check is repeated inside the queued action because a person may
  /// have opened in between.
  /// </summary>
  private void TnFilter_FilterModeChanged(
    object sender,
    TeilnehmerFilter.FilterModeChangedEventArgs e)
  {
    this.Dispatcher.BeginInvoke(new Action(this.UpdateRibbonAfterFilterModeChange));
    if (MainModule.TeilnehmerOperations.HasActive)
      return;
    this.Dispatcher.BeginInvoke(new Action(() =>
    {
      if (MainModule.TeilnehmerOperations.HasActive)
        return;
      this.ViewModel.IsTnOpened = TeilnehmerFilter.TnFilterListe.CurrentPersonType.HasValue && TeilnehmerFilter.TnFilterListe.CurrentPersonType.Value == PersonenFilterMode.Teilnehmer;
      this.ViewModel.IsFallOpened = TeilnehmerFilter.TnFilterListe.CurrentPersonType.HasValue && TeilnehmerFilter.TnFilterListe.CurrentPersonType.Value == PersonenFilterMode.Fall;
      this.ViewModel.IsMglOpened = TeilnehmerFilter.TnFilterListe.CurrentPersonType.HasValue && TeilnehmerFilter.TnFilterListe.CurrentPersonType.Value == PersonenFilterMode.Mitglied;
      this.ViewModel.IsMaOpened = TeilnehmerFilter.TnFilterListe.CurrentPersonType.HasValue && TeilnehmerFilter.TnFilterListe.CurrentPersonType.Value == PersonenFilterMode.Mitarbeiter;
    }));
  }

  internal void QatSaveSettings() => this.ViewModel.SaveToolbarItems();

  /// <summary>
  /// Loads the stored dock layout through a memory stream into the DevExpress workspace manager. On
  /// the first load the current layout is captured as "Standard" before the saved one is applied.
  /// Pane captions are then set again, and document groups without control-box content are removed.
  /// Failures leave the current layout in place.
  /// </summary>
  private void DockingLoadSettings(DockLayoutManager DockLayoutManager, bool IsInitialLoading)
  {
    if (string.IsNullOrEmpty(App.Settings.WorkspaceDocking))
      return;
    try
    {
      StringReader stringReader = new StringReader(App.Settings.WorkspaceDocking);
      string str = stringReader.ReadToEnd();
      using (MemoryStream memoryStream = new MemoryStream())
      {
        // The writer is flushed and the stream rewound before the workspace manager reads it;
        // without the rewind it would read from the end.
        StreamWriter streamWriter = new StreamWriter((Stream) memoryStream);
        streamWriter.Write(str);
        streamWriter.Flush();
        memoryStream.Position = 0L;
        IWorkspaceManager workspaceManager = DevExpress.Xpf.Core.WorkspaceManager.GetWorkspaceManager((FrameworkElement) DockLayoutManager);
        if (IsInitialLoading)
          workspaceManager.CaptureWorkspace("Standard");
        workspaceManager.LoadWorkspace("LastSavedState", (object) memoryStream);
        workspaceManager.ApplyWorkspace("LastSavedState");
        this.FilePane.TabCaption = (object) "Dokumente";
        this.FilePane.Caption = (object) "Dokumente in Bearbeitung";
        this.TasksPane.TabCaption = (object) "Aktionen";
        this.HelpPane.TabCaption = (object) "Hilfe";
        foreach (DocumentGroup documentGroup in DockLayoutManager.GetItems().OfType<DocumentGroup>())
        {
          if (documentGroup.ControlBoxContent == null)
            documentGroup.Parent.Remove((BaseLayoutItem) documentGroup);
        }
        memoryStream.Close();
      }
      stringReader.Close();
    }
    catch (Exception)
    {
    }
  }

  /// <summary>
  /// Captures the current dock layout, serializes it into a memory stream and stores the text in
  /// WorkspaceDocking for DockingLoadSettings. Any failure leaves the previous setting as it was.
  /// </summary>
  private void DockingSaveSettings(DockLayoutManager DockLayoutManager)
  {
    try
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        IWorkspaceManager workspaceManager = DevExpress.Xpf.Core.WorkspaceManager.GetWorkspaceManager((FrameworkElement) DockLayoutManager);
        workspaceManager.CaptureWorkspace("LastSavedState");
        workspaceManager.SaveWorkspace("LastSavedState", (object) memoryStream);
        memoryStream.Position = 0L;
        StreamReader streamReader = new StreamReader((Stream) memoryStream);
        App.Settings.WorkspaceDocking = streamReader.ReadToEnd();
      }
    }
    catch (Exception)
    {
    }
  }

  /// <summary>
  /// Gives the page edit windows their host grid and starting zoom, and makes this window the owner
  /// of dialogs; it runs once the root grid has loaded.
  /// </summary>
  private void RootLoaded()
  {
    EditWindowsForPages.ParentGrid = this.RootGrid;
    EditWindowsForPages.ZoomValue = App.Settings.ZoomFaktor;
    Raldero.Components.Dialogs.Dialog.SetOwner((Window) this);
  }

  private void MainDockManagerDockItemActivated(
    object sender,
    DockItemActivatedEventArgs ea)
  {
    // Only activating the help pane creates its dynamic help content; other items are ignored.
    if (ea.Item?.Name != "HelpPane")
      return;
    this.InitializeDynamicHelp();
  }

  private void RootLoaded(object sender, RoutedEventArgs e)
  {
    this.RootLoaded();
  }

  private void ShowSolutionMessage(ErrorSolutionModel solutionModelData)
  {
    // Opens a non-modal themed window owned by the main window, hosting a browser page on the
    // solution link, with the document number and error code in the title.
    new ThemedWindow($"Dokument #{solutionModelData.DocumentNo} - Info zur Fehlermeldung {solutionModelData.ErrorCode}", (object) new PageDialogWrapperControl(typeof (BrowserPage), new object[] { solutionModelData.SolutionLink, false, true }, "Info zur Fehlermeldung", false, true), (BaseHeaderItemModel[]) null)
    {
      Owner = ((Window) MainModule.GetMainWindow()),
      Width = 900.0
    }.Show();
  }

  public void UpdateProperty(string PropertyName)
  {
    // Raises a change notification for any view model property by name; it does nothing while the
    // view model is null.
    this.ViewModel?.Changed(PropertyName);
  }

  /// <summary>
  /// Pastes text from outside. The focused element is tried first; then the focused element of the
  /// themed window with the largest Top; finally, if focus was on the main window itself, the
  /// focused element of the current CustomPage.
  /// </summary>
  public static void ApplyTransferedText(string text, string formatted)
  {
    if (MainWindow.Instance == null)
      return;
    MainWindow.Instance.EnsureVisibleAndActivated();
    IInputElement initialFocusedElement = Keyboard.FocusedElement;
    if (!MainWindow.TryInsertText(initialFocusedElement, text, formatted))
    {
      ThemedWindow[] windows = Application.Current.Windows.OfType<ThemedWindow>().ToArray<ThemedWindow>();
      ThemedWindow themedWindow = windows.Length > 1 ? windows.MaxBy<ThemedWindow, double>(w => w.Top) : windows.SingleOrDefault<ThemedWindow>();
      if (themedWindow != null)
      {
        IInputElement focusedElement = FocusManager.GetFocusedElement((DependencyObject) themedWindow);
        Keyboard.Focus(focusedElement);
        if (MainWindow.TryInsertText(focusedElement, text, formatted))
          return;
      }
    }
    if (!(initialFocusedElement is MainWindow) || !(MainWindow.CurrentPage is CustomPage currentPage))
      return;
    MainWindow.TryInsertText(FocusManager.GetFocusedElement((DependencyObject) currentPage), text, formatted);
  }

  /// <summary>
  /// Inserts into known editor types and returns false for any other element. Plain text is used
  /// when only plain text exists; otherwise the formatted HTML is used, converted through
  /// RichEditDocumentServer where the target cannot take HTML.
  /// </summary>
  private static bool TryInsertText(IInputElement element, string text, string formatted)
  {
    switch (element)
    {
      case KeyCodeConverter keyCodeConverter:
        // The rich-edit control behind a key-code converter is read through a non-public property
        // by reflection. When it is not found, the converter is used as a TextBox.
        DevExpress.Xpf.RichEdit.RichEditControl richEditControl = keyCodeConverter.GetType().GetProperty("RichEditControl", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue((object) keyCodeConverter) as DevExpress.Xpf.RichEdit.RichEditControl;
        if (richEditControl == null)
        {
          if (string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(formatted))
            text = new RichEditDocumentServer()
            {
              HtmlText = formatted
            }.Text;
          ((TextBox) keyCodeConverter).SelectedText = text;
        }
        else if (string.IsNullOrWhiteSpace(formatted) && !string.IsNullOrWhiteSpace(text))
        {
          // The selection is cleared first, so insertion at its start replaces the selected text.
          richEditControl.Document.Replace(richEditControl.Document.Selection, "");
          richEditControl.Document.InsertText(richEditControl.Document.Selection.Start, text);
        }
        else
        {
          richEditControl.Document.Replace(richEditControl.Document.Selection, "");
          richEditControl.Document.InsertHtmlText(richEditControl.Document.Selection.Start, formatted);
        }
        return true;
      case TextBox textBox:
        // Example: empty text with HTML "<b>Hi</b>" becomes "Hi" through the document server, and
        // that replaces the selection.
        if (string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(formatted))
          text = new RichEditDocumentServer()
          {
            HtmlText = formatted
          }.Text;
        textBox.SelectedText = text;
        return true;
      case RichTextBox richTextBox:
        try
        {
          if (string.IsNullOrWhiteSpace(formatted) && !string.IsNullOrWhiteSpace(text))
          {
            richTextBox.Selection.Text = text;
          }
          else
          {
            // The HTML is turned into RTF and loaded into the selection range as RTF, so
            // formatting carries over into a WPF RichTextBox.
            using (MemoryStream rtfStream = new MemoryStream(Encoding.UTF8.GetBytes(new RichEditDocumentServer()
            {
              HtmlText = formatted
            }.RtfText)))
              new TextRange(richTextBox.Selection.Start, richTextBox.Selection.End).Load((Stream) rtfStream, DataFormats.Rtf);
          }
          return true;
        }
        catch (Exception ex)
        {
          // Any failure is rethrown as InvalidDataException, with the formatted input as the inner
          // exception's message for diagnosis.
          throw new InvalidDataException("Fehler bei der Übertragung von Priletra.text.", (Exception) new InvalidDataException(formatted, ex));
        }
      default:
        return false;
    }
  }

  /// <summary>
  /// Collects every ribbon category, renames all commands whose Identifier is 70 to the current
  /// person list title, and re-evaluates ribbon conditions only while no person is open.
  /// </summary>
  private void UpdateRibbonAfterFilterModeChange()
  {
    MainWindowViewModel viewModel = this.ViewModel;
    RibbonCategory[] array = viewModel != null ? ((IEnumerable<RibbonRootCategory>) viewModel.RibbonRootCategories).SelectMany<RibbonRootCategory, RibbonCategory>(x => (IEnumerable<RibbonCategory>) x.Categories).ToArray<RibbonCategory>() : (RibbonCategory[]) null;
    if (array != null && ((IEnumerable<RibbonCategory>) array).Any<RibbonCategory>())
    {
      foreach (RibbonCommandBase ribbonCommandBase in ((IEnumerable<RibbonCategory>) array).SelectMany<RibbonCategory, RibbonGroup>(x => (IEnumerable<RibbonGroup>) x.Groups).SelectMany<RibbonGroup, RibbonItemBase>(x => (IEnumerable<RibbonItemBase>) x.Commands).OfType<RibbonCommandBase>().Where<RibbonCommandBase>(x => x.Identifier == 70).ToArray<RibbonCommandBase>())
        ribbonCommandBase.Caption = TeilnehmerListen.GetTitel(null);
    }
    if (MainModule.TeilnehmerOperations.HasActive)
      return;
    this.ViewModel?.EvaluateRibbonPresentationConditions(true);
  }
}
