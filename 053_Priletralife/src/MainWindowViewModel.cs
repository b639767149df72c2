/*
 * Drives the application's main window: it keeps the displayed server clock, the ribbon and its
 * quick-access toolbar, the theme and zoom settings, the connection counter, the print-definition
 * dialogs and a set of properties about the current user, Auftrag and runtime. The constructor
 * builds the commands, starts the clock timers, fills the window header items and subscribes to
 * InfoMessage and ConnectionMessage on the default messenger. Ribbon setup runs in two stages.
 * InitializeStartupRibbon creates the configuration manager and a single start category.
 * InitializeRibbonProfiles later builds the default profile, loads the stored profiles and selects
 * one, which rebuilds the root categories and then applies presentation conditions and gallery
 * data. App.Settings is the shared store for the theme, zoom factors, toolbar layout, last ribbon
 * profile and taskbar link list.
 */
using UiElementToDrawingImageConverter = seltania.controlsWPF.ValueConverter.UiElementToDrawingImageConverter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Raldero.connect.core.Identity;
using Raldero.Components.Collections;
using Raldero.Components.Commands;
using Raldero.Components.Converters;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Imaging;
using Raldero.Components.Ribbon.Customization;
using Raldero.Components.Threading;
using Priletra.life.Managers.Tasks;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Network.Time;
using Raldero.Types.Enums;
using Priletra.life.Aw;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.BackgroundProgress;
using Priletra.life.Managers.Info;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Session;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Ribbon.Customization;
using Priletra.life.Scheduler;
using Priletra.Navigator;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using seltania.controlsWPF;
using static Priletra.common.MainClass;

namespace Priletra.life;

/// <summary>
/// Many properties here read through to App.Settings, MainModule, AuftragContainer or
/// IdentityManager on every access. A binding therefore sees a new value only after a change
/// notification is raised under that property's exact name.
/// </summary>
public class MainWindowViewModel : Raldero.Components.UI.ViewModelBase
{
    internal const string ViewPermissionId = "06765933-5135-430C-876D-D9F338B9FC65";
    internal const string TnImportPermissionId = "4EF30EBA-AB3B-4D9D-9BDE-7AAA10195F2F";
    internal const string MaImportPermissionId = "5E8B4BC0-20D4-4531-B30A-2603D6D39DA5";
    internal const string MgImportPermissionId = "73600522-4BCA-428D-B620-966BCAFC5BC5";
    internal const string AdressImportPermissionId = "B7D77853-B0C7-4F97-B296-A84C08E8C99F";

    /// <summary>
    /// The order matters. Commands exist before any binding reads them. InitializeClockTimer and
    /// InitializeHeaderitems need Application.Current and a main window that can be cast to
    /// ThemedWindow, so this view model must be created after the main window exists.
    /// </summary>
    public MainWindowViewModel()
    {
        // The account command can run only while a user is set whose Type differs from its default
        // value. A null user falls back to that default through the null-coalescing operator and
        // disables the command.
        MyAccountCommand = new RelayCommand<string>(MyAccountCommandExecuted, () => (MainModule.ActUser?.Type ?? default) != default);
        AuftragChooseCommand = new RelayCommand(_ => AuftragContainer.ChooseAuftrag());
        ResetToolbarCommand = new RelayCommand<object>(ResetToolbarItems);
        ChangeZoomCommand = new RelayCommand(ChangeZoomCommandExecuted, ChangeZoomCommandCanExecute);
        InitializeClockTimer();
        InitializeHeaderitems();
        // Both subscriptions go to DevExpress' default messenger. InfoMessage can arrive on any
        // thread, so its handler marshals to the UI dispatcher. ConnectionMessage is handled on
        // the sending thread.
        Messenger.Register<InfoMessage>(this, InfoManagerMessageReceived);
        Messenger.Register<ConnectionMessage>(this, ConnectionMessageReceived);
        // Resolved by concrete type from the host's service provider. If no such service is
        // registered, GetService returns null and the property stays null.
        ProgressService = (BackgroundProgressService)App.Host.Services.GetService(typeof(BackgroundProgressService));
    }

    /// <summary>
    /// Returns a fixed waiting text. WPF shows this text when it displays the view model without a
    /// data template.
    /// </summary>
    public override string ToString()
    {
        return "Bitte warten...";
    }

    /// <summary>
    /// Records the current page's link in App.Settings.TaskBarList, keyed by database number and
    /// client id joined with a backslash. The stored value has four '@'-separated parts: link, open
    /// counter, Mandant display name and user name. Any exception, including a failed cast or
    /// parse, is swallowed and nothing is saved.
    /// </summary>
    internal void UpdateTaskbarTaskList()
    {
        try
        {
            var id = MainModule.DbNummer + "\\" + IdentityManager.ClientId;
            // The current page must be a BasePage. Any other type makes the cast throw, and the
            // catch below ends the method silently.
            var link = ((BasePage)MainWindow.PageManager.CurrentFrame.CurrentPage).CreateLink;
            if (link == null)
            {
                return;
            }
            // Appends the user parameter with the right separator. For example, "page?id=3"
            // becomes "page?id=3&user=…" and "page" becomes "page?user=…".
            link += (link.Contains("?") ? "&" : "?") + "user=" +
                    HttpUtility.UrlEncode(MainModule.ActUser.UserName);
            if (App.Settings.TaskBarList == null)
            {
                App.Settings.TaskBarList = new Priletra.common.SerializableStringDictionary();
            }
            // Updating an existing entry rewrites parts 0, 2 and 3 in place. This requires at
            // least four '@'-separated parts, otherwise the indexer throws into the silent catch.
            if (App.Settings.TaskBarList.ContainsKey(id))
            {
                var s = App.Settings.TaskBarList[id].Split('@');
                s[0] = link;
                // Increments the counter without overflow. "4" becomes "5", and a stored
                // int.MaxValue is first clamped to int.MaxValue - 1, so it stays at int.MaxValue.
                s[1] = (Math.Min(int.Parse(s[1]), int.MaxValue - 1) + 1).ToString();
                s[2] = HttpUtility.UrlEncode(MainModule.ActMandant.Anzeigename);
                s[3] = HttpUtility.UrlEncode(MainModule.ActUser.UserName);
                App.Settings.TaskBarList[id] = string.Join("@", s);
            }
            else
            {
                // A new entry starts with counter 1 and has the same four-part layout that the
                // update branch splits.
                App.Settings.TaskBarList[id] = link + "@1@" + MainModule.ActMandant.Anzeigename + "@" +
                                                                  MainModule.ActUser.UserName;
            }
            App.Settings.Save();
        }
        catch (Exception)
        {
            // Bei Komplikationen so still sein, wie man kann
        }
    }

    #region "DI and Services"

    /// <summary>
    /// Our preferred message system encourages a very loose coupling between View models.
    /// It's like Twitter: any content creator has followers. They publish a message
    /// without knowing who is following and any number of followers can subscribe
    /// to published messages. This way it's easy to push messages between
    /// Message / Service providers and Message / Service consumers.
    /// </summary>
    private IMessenger Messenger { get; set; } = DevExpress.Mvvm.Messenger.Default;

    /// <summary>
    /// Tolerance in minutes, compared against TotalMinutes in
    /// ActualServerDateTimeWarningVisibility.
    /// </summary>
    private const int ClockDifferenceTolerance = 5;
    private readonly TimeSpan ClockTimerInterval = TimeSpan.FromMinutes(5);
    private DispatcherTimer ClockTimer;
    /// <summary>
    /// The anchor for the displayed clock. It starts at local time, so until the first server query
    /// the clock simply runs from the moment of construction.
    /// </summary>
    private DateTime LastCheckedServerTime = DateTime.Now;
    /// <summary>
    /// Seconds added on top of LastCheckedServerTime. Each UI timer tick adds to it, and each
    /// server refresh resets it to zero.
    /// </summary>
    private double SecondsFromLastCheck;

    /// <summary>
    /// Only Increase and Decrease change the counter. Any other reason is ignored.
    /// </summary>
    private void ConnectionMessageReceived(ConnectionMessage Message)
    {
        switch (Message.Reason)
        {
            case ConnectionMessageReason.Increase:
                ActiveConnectionsIncrease();
                break;

            case ConnectionMessageReason.Decrease:
                ActiveConnectionsDecrease();
                break;
        }
    }

    /// <summary>
    /// Runs the handler inline on the UI thread. From any other thread it queues the handler with
    /// BeginInvoke, so the sender does not wait for the UI update.
    /// </summary>
    private void InfoManagerMessageReceived(InfoMessage Message)
    {
        if (Application.Current.Dispatcher.CheckAccess())
        {
            HandleInfoManagerMessage(Message);
            return;
        }
        Application.Current.Dispatcher.BeginInvoke(new Action(() => HandleInfoManagerMessage(Message)));
    }

    private void HandleInfoManagerMessage(InfoMessage Message)
    {
        UpdateMessagesInfos();
    }

    /// <summary>
    /// An unread-mail count above zero takes precedence over the CRM overlay. With no new mails and
    /// no CRM database, the overlay icon is cleared to null.
    /// </summary>
    private void UpdateMessagesInfos()
    {
        if (MessageInfo.NewMailsCount > 0)
        {
            TaskbarOverlayIcon = NewMailOverlayTemplate;
            return;
        }
        TaskbarOverlayIcon = IdentityManager.IsSeltaniaCrmDB ? CrmOverlayTemplate : null;
    }

    #endregion

    #region "Server Time"

    /// <summary>
    /// Two timers cooperate. A scheduled task, first due now and repeated every ClockTimerInterval
    /// (five minutes), re-reads the server time. A one-second DispatcherTimer on the UI dispatcher
    /// advances the extrapolated clock between those reads.
    /// </summary>
    private void InitializeClockTimer()
    {
        TaskManager.AddScheduled(UpdateServerTimeAsync, () => true, DateTime.Now, ClockTimerInterval);
        ClockTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Normal, ClockTimerElapsed, Application.Current.Dispatcher);
        ClockTimer.Start();
    }

    [DebuggerStepThrough]
    private void ClockTimerElapsed(object sender, EventArgs e)
    {
        // Adds the timer's configured interval, not the measured elapsed time. The clock moves one
        // second per tick that actually fires, and the next server refresh re-anchors it.
        SecondsFromLastCheck += ((DispatcherTimer)sender).Interval.TotalSeconds;
        Changed(nameof(ActualServerDateTime));
        Changed(nameof(ActualServerDateTimeWarningVisibility));
    }

    /// <summary>
    /// Does nothing while sleep mode is active. Otherwise it replaces the anchor: if the server
    /// reports 10:00:00, then after 90 ticks ActualServerDateTime reads 10:01:30. When no time
    /// could be obtained, the anchor becomes the local time.
    /// </summary>
    internal void UpdateServerTimeAsync()
    {
        if (SessionManager.SleepModeActive)
        {
            return;
        }
        var serverTime = GetServerTime();
        if (!serverTime.HasValue)
        {
            Log.Warn("Couldn't update server time. Set to local device time.");
        }
        // The counter and the anchor are reset together, so the extrapolation restarts from the
        // fresh value and not from the old offset.
        SecondsFromLastCheck = 0;
        LastCheckedServerTime = serverTime.GetValueOrDefault(DateTime.Now);
    }

    public DateTime ActualServerDateTime
    {
        get
        {
            // Extrapolated server time: the last known server time plus the seconds counted since
            // then.
            return LastCheckedServerTime.AddSeconds(SecondsFromLastCheck);
        }
    }

    /// <summary>
    /// Takes one of two sources. Before login it runs the network time query, but only while
    /// QlDataContext.NtpActive is set. After login it asks a new data context for ServerTime.
    /// </summary>
    [DebuggerStepThrough]
    public DateTime? GetServerTime()
    {
        if (!IdentityManager.IsLoggedIn)
        {
            // Any failure of the pre-login query clears QlDataContext.NtpActive. Later pre-login
            // calls then return null at once instead of waiting for the send and receive timeouts
            // again.
            try
            {
                if (!QlDataContext.NtpActive)
                {
                    return null;
                }
                return DateTimeMethods.GetServerTime(QlDataContext.NtpSendTimeout, QlDataContext.NtpReceiveTimeout);
            }
            catch
            {
                QlDataContext.NtpActive = false;
                return null;
            }
        }
        // On a database failure this returns the cached extrapolated time, not null.
        // UpdateServerTimeAsync then keeps the clock running from its own value instead of
        // switching to local time.
        try
        {
            using (QlDataContext context = ConnectionManager.NewDataContext("GetServerTime"))
            {
                return context.ServerTime;
            }
        }
        catch (Exception ex)
        {
            Log.Warn(ex, "Die Serverzeit konnte nicht abgerufen werden. Es wird die gecachte Zeit zurückgegeben.");
            return ActualServerDateTime;
        }
    }

    public Visibility ActualServerDateTimeWarningVisibility
    {
        get
        {
            // Compares the two times in both directions. Local 10:07 against server 10:01 gives 6
            // minutes, which is over 5, so the warning shows. A difference of exactly 5 minutes
            // does not show it.
            return (Math.Abs((DateTime.Now - ActualServerDateTime).TotalMinutes) > ClockDifferenceTolerance).ToVisibility();
        }
    }

    #endregion


    #region "Properties, Dependencies, ..."

    private string _WindowTitle;

    #region "WindowTitle"

    public string WindowTitle
    {
        get
        {
            return _WindowTitle;
        }
        set
        {
            _WindowTitle = value;
            Changed(nameof(WindowTitle));
        }
    }

    #endregion

    #region "debug"

    /// <summary>
    /// Fixed to false, so IsRelease is true and neither visibility changes at run time.
    /// </summary>
    public bool IsDebug
    {
        get
        {
            return false;
        }
    }
    public bool IsRelease
    {
        get
        {
            return !IsDebug;
        }
    }
    public Visibility DebugVisibility
    {
        get
        {
            return IsDebug.ToVisibility();
        }
    }
    public Visibility ReleaseVisibility
    {
        get
        {
            return IsRelease.ToVisibility();
        }
    }
    #endregion

    #region "Employee Representation"

    private bool _IsInEmployeeRepresentation;


    /// <summary>
    /// Sets the flag and raises notifications for both dependent properties by string name.
    /// Renaming either property requires updating these strings.
    /// </summary>
    internal void UpdateEmployeeRepresentation(bool value)
    {
        _IsInEmployeeRepresentation = value;
        RaisePropertyChanged("IsInEmployeeRepresentation");
        RaisePropertyChanged("SubstitutionUsername");
        Log.Debug($"IsInEmployeeRepresentation: {IsInEmployeeRepresentation}");
        Log.Debug($"SubstitutionUsername: {SubstitutionUsername}");
    }

    public bool IsInEmployeeRepresentation
    {
        get
        {
            return _IsInEmployeeRepresentation;
        }
    }

    public string SubstitutionUsername
    {
        get
        {
            // The null-conditional covers both a missing rights manager and a manager without a
            // user. GetRightsManager is called again for the result.
            if(MainModule.GetRightsManager()?.User == null)
            {
                return null;
            }
            return MainModule.GetRightsManager().User.UserName;
        }
    }
    #endregion

    #region "Taskbar"

    /// <summary>
    /// Set by UpdateMessagesInfos to the mail overlay, the CRM overlay or null.
    /// </summary>
    private ImageSource _TaskbarOverlayIcon;
    public ImageSource TaskbarOverlayIcon
    {
        get
        {
            return _TaskbarOverlayIcon;
        }
        set
        {
            _TaskbarOverlayIcon = value;
            Changed(nameof(TaskbarOverlayIcon));
        }
    }

    private ImageSource _NewMailOverlayTemplate;
    public ImageSource NewMailOverlayTemplate
    {
        get
        {
            // Converts the window's "taskbar-mail-overlay" DataTemplate into an image on first
            // read and caches the result. WPF's FindResource throws if the key cannot be found.
            return _NewMailOverlayTemplate ?? (_NewMailOverlayTemplate = UiElementToDrawingImageConverter.Instance.Convert((DataTemplate)((FrameworkElement)MainModule.GetMainWindow()).FindResource("taskbar-mail-overlay")));
        }
    }

    private ImageSource _CrmOverlayTemplate;
    public ImageSource CrmOverlayTemplate
    {
        get
        {
            // Same lazy conversion and caching as NewMailOverlayTemplate, using the
            // "taskbar-crm-overlay" resource.
            if(_CrmOverlayTemplate == null)
            {
                _CrmOverlayTemplate = UiElementToDrawingImageConverter.Instance.Convert((DataTemplate)((FrameworkElement)MainModule.GetMainWindow()).FindResource("taskbar-crm-overlay"));
            }
            return _CrmOverlayTemplate;
        }
    }

    private bool _IsOutlookConnected = false;

    /// <summary>
    /// Set true when synchronization starts and false when it ends, both from the scheduler
    /// handlers on the UI dispatcher.
    /// </summary>
    public bool IsOutlookConnected
    {
        get
        {
            return _IsOutlookConnected;
        }
        set
        {
            _IsOutlookConnected = value;
            Changed("IsOutlookConnected");
        }
    }

    /// <summary>
    /// Shown until the first synchronization start or end event replaces it.
    /// </summary>
    private string _OutlookSyncText = "Die Synchronisierung wird vorbereitet...";

    public string OutlookSyncText
    {
        get
        {
            return _OutlookSyncText;
        }
        set
        {
            _OutlookSyncText = value;
            Changed("OutlookSyncText");
        }
    }
    #endregion

    #region "Theming"

    private Visibility _ClosedPanelsVisibility = Visibility.Collapsed;
    /// <summary>
    /// A two-slot array of nulls. A null first slot is the signal for AvailableThemes to build the
    /// real list.
    /// </summary>
    private QlTheme[] _AvailableThemes = new QlTheme[2];

    public Visibility ClosedPanelsVisibility
    {
        get
        {
            return _ClosedPanelsVisibility;
        }
        set
        {
            _ClosedPanelsVisibility = value;
            Changed(nameof(ClosedPanelsVisibility));
        }
    }

    /// <summary>
    /// The first read builds the theme list and, through InitializeThemes, also selects a theme
    /// before returning.
    /// </summary>
    public IEnumerable<QlTheme> AvailableThemes
    {
        get
        {
            if(_AvailableThemes[0] == null)
            {
                InitializeThemes();
            }
            return _AvailableThemes;
        }
    }

    public QlTheme SelectedTheme
    {
        get
        {
            return GetValue<QlTheme>();
        }
        set
        {
            // The change callback applies the chosen theme. SelectedThemeChanged dereferences
            // SelectedTheme, so assigning null here throws when the callback runs.
            SetValue(value, SelectedThemeChanged);
        }
    }

    private void SelectedThemeChanged()
    {
        ApplyTheme(SelectedTheme.DxThemeName);
    }

    /// <summary>
    /// The splash screen appears only when the main window is already loaded. The block at Render
    /// priority clears the cached icons before switching, so icons reload in the new theme. It also
    /// stores and saves the theme name in App.Settings and then switches DevExpress' application
    /// theme. Invoke blocks the caller until that block has run.
    /// </summary>
    internal void ApplyTheme(string ThemeName)
    {
        var visible = ((FrameworkElement)MainModule.GetMainWindow()).IsLoaded;
        if(visible)
        {
            MainModule.ActivateSplashScreen("Das Design wird geändert.", true, true, SplashScreenPosition.CenterMainWindow);
        }
        // Icon.IsThemeSwitching is raised before the dispatched block and lowered as its last
        // step, so it covers the cache clear and the switch itself.
        Raldero.Components.Miscellaneous.Icon.IsThemeSwitching = true;
        Application.Current.Dispatcher.Invoke(() =>
        {
            Enumerations.Listings.ClearCache(CachedListToClear.Icons);
            App.Settings.AppTheme = ThemeName;
            App.Settings.Save();
            ApplicationThemeHelper.ApplicationThemeName = ThemeName;
            Raldero.Components.Miscellaneous.Icon.IsThemeSwitching = false;
        }, DispatcherPriority.Render);
        if(visible == false)
        {
            return;
        }
        // Input priority is lower than Render, so the splash is removed only after render-priority
        // work queued by the theme change.
        Application.Current.Dispatcher.Invoke(() => { MainModule.DeactivateSplashScreen(); }, DispatcherPriority.Input);
    }

    /// <summary>
    /// Builds the light and dark entries. The first entry is the fallback in EvaluateSelectedTheme.
    /// Both entries carry different DxThemeName values, which lets Single below find exactly one
    /// match.
    /// </summary>
    private void InitializeThemes()
    {
        _AvailableThemes =
            new QlTheme[]
                {
                    new QlTheme
                        {
                            Name = "Hell",
                            QlName = "Priletra.life 16",
                            Description = "Das Design ist an das des Microsoft Office (farbig) angelehnt.",
                            DxThemeName =
                                LightweightTheme.Office2019Colorful.Name,
                            Image = "/Priletra.life;component/Images/Themes/Modern.png",
                            TextForegroundBrush = Brushes.Black,
                            TextBackgroundBrush = Brushes.White,
                            IsDark = false
                        },
                    new QlTheme
                        {
                            Name = "Dunkel",
                            QlName = "Priletra.life 16",
                            Description = "Das Design ist an das des Microsoft Office (dunkel) angelehnt.",
                            DxThemeName =
                                LightweightTheme.Office2019Black.Name,
                            Image = "/Priletra.life;component/Images/Themes/Dark.png",
                            TextForegroundBrush = Brushes.White,
                            TextBackgroundBrush = Brushes.Black,
                            IsDark = true
                        }
                };
        // Setze das vorher ausgewählte Theme
        Application.Current.Dispatcher.Invoke(EvaluateSelectedTheme, DispatcherPriority.Input);
    }

    /// <summary>
    /// Picks the theme whose DxThemeName equals the current application theme. If the dark theme's
    /// name is active, the dark entry is selected. An empty or unknown name falls back to the first
    /// entry. Either assignment runs ApplyTheme again through the SelectedTheme callback.
    /// </summary>
    private void EvaluateSelectedTheme()
    {
        if (!string.IsNullOrEmpty(ApplicationThemeHelper.ApplicationThemeName)
            && _AvailableThemes.Any(x => x.DxThemeName == ApplicationThemeHelper.ApplicationThemeName))
        {
            SelectedTheme = _AvailableThemes.Single(x => x.DxThemeName == ApplicationThemeHelper.ApplicationThemeName);
            return;
        }
        SelectedTheme = _AvailableThemes.First();
    }
    #endregion

    #region "Commands"

    public RelayCommand<string> MyAccountCommand { get; set; }
    /// <summary>
    /// Only the "BASEDATA" parameter does anything. It opens the person page for the current user's
    /// id, titled with the user's full name, and closes the application menu. Any other parameter
    /// is ignored.
    /// </summary>
    private void MyAccountCommandExecuted(string Parameter)
    {
        if(Parameter == "BASEDATA")
        {
            MainWindow.PageManager.OpenPage(typeof(SdPersonPage), new object[]
                    {
                        MainModule.ActUser.UserId
                    },
                    SdPersonPage.GetTitel([MainModule.ActUser.FullName]));
            MainWindow.CloseApplicationMenu();
        }
    }

    public Visibility MyAccountVisibility
    {
        get
        {
            return IdentityManager.IsLoggedIn.ToVisibility();
        }
    }

    /// <summary>
    /// Raises notifications by string name. These must match the names of the ActiveUser,
    /// ActUserPhoto and MyAccountVisibility properties.
    /// </summary>
    internal void UpdateActUserData()
    {
        Changed("ActiveUser");
        Changed("ActUserPhoto");
        Changed("MyAccountVisibility");
    }

    /// <summary>
    /// Passes the command parameter's string form, or null when there is none, to
    /// NavigationProvider.NavigateLink with false as its second argument.
    /// </summary>
    public ConditionCommand NavigateToLinkCommand { get; private set; } = new ConditionCommand(x => NavigationProvider.NavigateLink(x?.ToString(), false), null);
    #endregion


    #region "Ribbon"


    /// <summary>
    /// The quick-access toolbar's items, filled from App.Settings.RibbonQatState or from
    /// DefaultRibbonToolbarItems.
    /// </summary>
    public ObservableCollection<RibbonCommandBase> RibbonToolbarItemLinks { get; private set; } = new ObservableCollection<RibbonCommandBase>();


    /// <summary>
    /// Six default toolbar commands. InitializeDefaultToolbarItems looks each one up by its integer
    /// enum value written as text.
    /// </summary>
    public RibbonCommandIdentifier[] DefaultRibbonToolbarItemIDs { get; private set; } = new[] { RibbonCommandIdentifier.Print, RibbonCommandIdentifier.Save, RibbonCommandIdentifier.Logoff, RibbonCommandIdentifier.ChangeMandant, RibbonCommandIdentifier.ReloadActualPerson, RibbonCommandIdentifier.StartPage };


    public ObservableCollection<RibbonCommandBase> DefaultRibbonToolbarItems { get; private set; } = new ObservableCollection<RibbonCommandBase>();

    private RibbonConfigurationManager RibbonConfigManager;

    public ObservableCollection<RibbonProfileViewModel> AvailableRibbonProfiles { get; private set; } = new ObservableCollection<RibbonProfileViewModel>();

    public ObservableCollection<BaseHeaderItemModel> HeaderItems { get; private set; } = new ObservableCollection<BaseHeaderItemModel>();

    /// <summary>
    /// The default ribbon categories. RebuildCustomPageCategoriesAsync casts this to
    /// List&lt;RibbonCategory&gt;, so BuildDefaultRibbonAsync must return that concrete type.
    /// </summary>
    private IEnumerable<RibbonCategory> DefaultRibbonItems;
    private RibbonProfileViewModel DefaultProfile;
    private RibbonCategoryStartupManager StartupManager;

    private const string DefaultGroupName = "Priletra.life-Vorgaben";
    private const string UserGroupName = "Individuelle Vorgaben";
    private const string DefaultProfileName = "Allgemein";


    /// <summary>
    /// On the first call, and again after ClearRibbon(true) has nulled DefaultProfile, this builds
    /// the default categories, the default profile and the toolbar. On later calls it only rebuilds
    /// the custom-page categories. RibbonConfigManager must already exist, which
    /// InitializeStartupRibbon ensures.
    /// </summary>
    private async Task InitializeDefaultProfile()
    {
        if(DefaultProfile == null)
        {
            DefaultRibbonItems = await RibbonConfigManager.BuildDefaultRibbonAsync();
            DefaultProfile = new RibbonProfileViewModel
                                 {
                                     Name = DefaultProfileName,
                                     Color = Raldero.Components.Media.ColorHelper.ColorFromHex("#FF92CBEE"),
                                     GroupName = DefaultGroupName
                                 };
            InitializeToolbarItems();
            return;
        }
        await RebuildCustomPageCategoriesAsync();
    }

    /// <summary>
    /// Works in place on the same list object that DefaultRibbonItems refers to. It first removes
    /// the custom-page categories, using an array snapshot so the list is not changed while it is
    /// enumerated. It then passes that list to BuildDefaultCustomRibbonAsync.
    /// </summary>
    private Task RebuildCustomPageCategoriesAsync()
    {
        var temp = (List<RibbonCategory>)DefaultRibbonItems;

        foreach (var item in DefaultRibbonItems.OfType<CustomPageRibbonCategory>().ToArray())
        {
            temp.Remove(item);
        }

        return RibbonConfigManager.BuildDefaultCustomRibbonAsync(temp);
    }

    private bool IsRebuildingCustomPageRibbon;
    /// <summary>
    /// The flag keeps rebuilds from overlapping; a call made while one is running returns at once.
    /// The method is async void, so callers cannot await it. The flag is cleared on both normal
    /// exits.
    /// </summary>
    internal async void StartRebuildCustomPageRibbon()
    {
        if (IsRebuildingCustomPageRibbon)
        {
            return;
        }

        IsRebuildingCustomPageRibbon = true;

        // Remembers the selected custom-page tab by caption, because the rebuild replaces the
        // category objects.
        var lastSelected = DefaultRibbonItems.OfType<CustomPageRibbonCategory>().FirstOrDefault(x =>x.IsSelected);

        await RebuildCustomPageCategoriesAsync();

        // SingleOrDefault expects at most one custom-page root. BringRibbonIntoView creates at
        // most one per rebuild.
        var customPageRoot = RibbonRootCategories.OfType<RibbonCustomPageRootCategory>().SingleOrDefault();
        if (customPageRoot == null)
        {
            IsRebuildingCustomPageRibbon = false;
            return;
        }

        customPageRoot.Categories = new ObservableCollection<RibbonCategory>(DefaultRibbonItems.OfType<CustomPageRibbonCategory>());

        // A tab with the remembered caption is reselected only if it still exists after the
        // rebuild. If it does not, no custom-page tab is selected.
        if (lastSelected != null
            && DefaultRibbonItems.OfType<CustomPageRibbonCategory>().Any(x => x.Caption == lastSelected.Caption))
        {
            var reselect = DefaultRibbonItems.OfType<CustomPageRibbonCategory>().FirstOrDefault(x => x.Caption == lastSelected.Caption);
            if (reselect != null)
            {
                reselect.IsSelected = true;
            }
        }
        IsRebuildingCustomPageRibbon = false;
    }

    internal bool StartupRibbonIsActive = false;

    /// <summary>
    /// Sets StartupRibbonIsActive so SaveToolbarItems leaves the stored toolbar untouched.
    /// ClearRibbon(true) nulls StartupManager, so the check below is true here and the startup
    /// categories are rebuilt on every call. The result is a single "STARTMENÜ" root with one
    /// category.
    /// </summary>
    internal void InitializeStartupRibbon()
    {
        StartupRibbonIsActive = true;
        ClearRibbonProfiles();
        ClearRibbon(true);
        // Created once and then reused by InitializeDefaultProfile, the toolbar methods and the
        // profile loading, which all dereference it.
        if (RibbonConfigManager == null)
        {
            RibbonConfigManager = new RibbonConfigurationManager();
        }
        if (StartupManager == null)
        {
            StartupManager = new RibbonCategoryStartupManager(RibbonConfigManager);
            StartupManager.BuildRibbonItems();
        }

        InitializeToolbarItems();
        RibbonRootCategories = new ObservableCollection<RibbonRootCategory>
                                   {
                                       new RibbonDefaultRootCategory("STARTMENÜ",
                                                                     new RibbonCategory[] { StartupManager.CreateDefaultRibbonCategory() })
                                   };
    }

    /// <summary>
    /// The order is required. The profile list is emptied, DefaultProfile is built or refreshed,
    /// the stored profiles are appended after it, and then a selection is made, which triggers the
    /// ribbon rebuild.
    /// </summary>
    internal async Task InitializeRibbonProfiles()
    {
        StartupRibbonIsActive = false;
        ClearRibbonProfiles();
        await InitializeDefaultProfile();
        await InitializeAvailableRibbonProfiles();
        EvaluateSelectedRibbonProfile();
    }

    /// <summary>
    /// DefaultProfile is added first. The profiles loaded for the current client are placed under
    /// the user group name. IdentityManager.User must be set, or reading ClientId throws.
    /// </summary>
    private async Task InitializeAvailableRibbonProfiles()
    {
        AvailableRibbonProfiles.Add(DefaultProfile);
        var clientId = IdentityManager.User.ClientId;
        Log.Info($"MainWindowViewModel::InitializeAvailableRibbonProfiles() for Mandant: {clientId}");

        var profiles = await RibbonConfigManager.LoadAvailableProfilesAsync(clientId);
        foreach (var profile in profiles)
        {
            profile.GroupName = UserGroupName;
            AvailableRibbonProfiles.Add(profile);
        }

        OnAvailableRibbonProfilesChanged();
    }

    /// <summary>
    /// Restores the toolbar from settings. "QATITEMS:" is 9 characters, so Substring(9) leaves the
    /// '|'-separated command names. For example, "QATITEMS:12|99" where only "12" is a known
    /// command yields one item. If no stored name survives, the defaults are used.
    /// </summary>
    internal void InitializeToolbarItems()
    {
        RibbonToolbarItemLinks.Clear();
        InitializeDefaultToolbarItems();
        if (!string.IsNullOrEmpty(App.Settings.RibbonQatState) && App.Settings.RibbonQatState.StartsWith("QATITEMS:"))
        {
            var names = App.Settings.RibbonQatState.Substring(9).Split('|').ToList();
            foreach (var name in names)
            {
                var item = RibbonConfigManager.AvailableRibbonCommands.ContainsKey(name) ? RibbonConfigManager.AvailableRibbonCommands[name] : null;
                if (item != null)
                {
                    RibbonToolbarItemLinks.Add((RibbonCommandBase)item);
                }
            }
        }
        if (!RibbonToolbarItemLinks.Any())
        {
            foreach (RibbonCommandBase item in DefaultRibbonToolbarItems)
            {
                RibbonToolbarItemLinks.Add(item);
            }
        }
    }

    /// <summary>
    /// Fills the defaults once. After that the list is kept, including across ClearRibbon(true),
    /// which empties the command dictionary but not this list.
    /// </summary>
    private void InitializeDefaultToolbarItems()
    {
        if (DefaultRibbonToolbarItems.Any())
        {
            return;
        }
        foreach (var item in DefaultRibbonToolbarItemIDs)
        {
            var c = RibbonConfigManager.AvailableRibbonCommands[((int)item).ToString()];
            if (c != null)
            {
                DefaultRibbonToolbarItems.Add((RibbonCommandBase)c);
            }
        }
    }

    /// <summary>
    /// Replaces the toolbar with the defaults and ignores stored settings. The new layout reaches
    /// App.Settings only when SaveToolbarItems runs.
    /// </summary>
    private void ResetToolbarItems()
    {
        RibbonToolbarItemLinks.Clear();
        InitializeDefaultToolbarItems();
        foreach (RibbonCommandBase item in DefaultRibbonToolbarItems)
        {
            RibbonToolbarItemLinks.Add(item);
        }
    }

    public RelayCommand<object> ResetToolbarCommand { get; private set; }

    /// <summary>
    /// Reads the live toolbar: it takes the BarItemName of each visible link and of each
    /// user-customized link, then empties the customized items. Every link's item DataContext must
    /// be a RibbonCommandBase, or the cast throws. The names are written in the format
    /// InitializeToolbarItems parses, for example "QATITEMS:12|7". An empty toolbar stores null.
    /// App.Settings.Save is not called here.
    /// </summary>
    internal void SaveToolbarItems()
    {
        if (StartupRibbonIsActive)
        {
            return;
        }
        var links = new List<string>();
        var toolbar = MainWindow.Instance.Ribbon.Toolbar;
        ILinksHolder iLinksHolder = toolbar;
        links.AddRange(toolbar.ItemLinks.OfType<BarItemLink>().Where(x => x.IsVisible).Select(x => ((RibbonCommandBase)x.Item.DataContext).BarItemName));

        if (iLinksHolder.CustomizedItems.Any())
        {
            links.AddRange(iLinksHolder.CustomizedItems.OfType<BarItemLink>().Select(x => ((RibbonCommandBase)((System.Windows.FrameworkContentElement)x.Item).DataContext).BarItemName));
            iLinksHolder.CustomizedItems.Clear();
        }

        if (links.Any())
        {
            App.Settings.RibbonQatState = "QATITEMS:" + string.Join("|", links);
        }
        else
        {
            App.Settings.RibbonQatState = null;
        }
    }

    internal void ClearRibbonProfiles()
    {
        AvailableRibbonProfiles.Clear();
        OnAvailableRibbonProfilesChanged();
    }

    /// <summary>
    /// Passing true also empties the available-command dictionary and drops StartupManager and
    /// DefaultProfile, so both are rebuilt on the next initialization. The root categories are set
    /// to null in both cases.
    /// </summary>
    internal void ClearRibbon(bool ClearDefaultRibbon = false)
    {
        if (ClearDefaultRibbon)
        {
            RibbonConfigManager?.AvailableRibbonCommands?.Clear();
            StartupManager = null;
            DefaultProfile = null;
        }
        RibbonRootCategories = null;
        // This assignment goes through CheckNewSelectedRibbonProfile, which ignores null.
        SelectedRibbonProfile = null;
    }


    public DevExpress.Xpf.Ribbon.RibbonStyle RibbonStyle
    {
        get
        {
            return RibbonStyle.Office2007;
        }
    }

    public ObservableCollection<RibbonRootCategory> RibbonRootCategories
    {
        get
        {
            return GetValue<ObservableCollection<RibbonRootCategory>>();
        }
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// The getter always returns Default. The setter stores Default whatever value is bound, so a
    /// write from the UI has no effect.
    /// </summary>
    public RibbonQuickAccessToolbarShowMode ToolbarShowMode
    {
        get
        {
            return RibbonQuickAccessToolbarShowMode.Default;
        }
        set
        {
            SetValue(RibbonQuickAccessToolbarShowMode.Default);
        }
    }

    public bool HasRibbonProfiles
    {
        get
        {
            return AvailableRibbonProfiles.Any();
        }
    }

    public Visibility HasRibbonProfilesVisibility
    {
        get
        {
            return HasRibbonProfiles.ToVisibility();
        }
    }

    /// <summary>
    /// Adding to or clearing AvailableRibbonProfiles does not raise these two names by itself, so
    /// callers invoke this after changing the list.
    /// </summary>
    private void OnAvailableRibbonProfilesChanged()
    {
        Changed("HasRibbonProfiles");
        Changed("HasRibbonProfilesVisibility");
    }

    private RibbonProfileViewModel _SelectedRibbonProfile;
    public RibbonProfileViewModel SelectedRibbonProfile
    {
        get
        {
            return _SelectedRibbonProfile;
        }
        set
        {
            CheckNewSelectedRibbonProfile(value);
        }
    }

    /// <summary>
    /// Null is ignored: neither the field nor any notification changes. A locked profile shows a
    /// message and is not selected either, so a bound selector reads back the previous value.
    /// </summary>
    private void CheckNewSelectedRibbonProfile(RibbonProfileViewModel value)
    {
        if (value != null)
        {
            if (value.State == RibbonProfileState.Locked)
            {
                Msg.Show("Profilauswahl", "Profil gesperrt", $"Die Auswahl des Profils \"{value.Name}\" ist derzeit nicht möglich, da dieses Profil gesperrt wurde.<br/><br/>Entperren Sie das Profil und wiederholen Sie den Vorgang.");
                return;
            }
            ChangeSelectedRibbonProfile(value);
        }
    }

    /// <summary>
    /// Stores the profile, notifies, and then starts the ribbon rebuild for it.
    /// </summary>
    private void ChangeSelectedRibbonProfile(RibbonProfileViewModel value)
    {
        _SelectedRibbonProfile = value;
        Changed("SelectedRibbonProfile");
        OnSelectedRibbonProfileChanged();
    }

    private async void OnSelectedRibbonProfileChanged()
    {
        // The wait cursor is reset in CompleteRibbonSelection; a profile without description
        // falls back to the default ribbon items.
        Mouse.OverrideCursor = Cursors.Wait;
        // Sets RibbonRootCategories to null before the new categories are built, so the ribbon is
        // empty while a stored profile is deserialized.
        ClearRibbon();
        if (SelectedRibbonProfile == DefaultProfile)
        {
            ApplyDefaultRibbonItems(CompleteRibbonSelection);
        }
        else
        {
            await StartDeserializeSelectedProfile(CompleteRibbonSelection);
        }
    }

    /// <summary>
    /// Runs once the new root categories are in place. It applies presentation conditions with the
    /// first tab forced, fills the galleries, remembers the profile id in App.Settings and restores
    /// the cursor.
    /// </summary>
    private void CompleteRibbonSelection()
    {
        EvaluateRibbonPresentationConditions(true);
        ApplyGalleryData();
        App.Settings.LastSelectedRibbonProfile = SelectedRibbonProfile.ID;
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Prefers the last used profile if it exists and is not locked. Otherwise it takes the first
    /// unlocked profile. If every profile is locked, null is assigned, which is ignored, so the
    /// selection stays as it was.
    /// </summary>
    public void EvaluateSelectedRibbonProfile()
    {
        if (AvailableRibbonProfiles.Any(x => x.State != RibbonProfileState.Locked && x.ID == App.Settings.LastSelectedRibbonProfile))
        {
            SelectedRibbonProfile = AvailableRibbonProfiles.Where(x => x.State != RibbonProfileState.Locked && x.ID == App.Settings.LastSelectedRibbonProfile).SingleOrDefault();
            return;
        }
        SelectedRibbonProfile = AvailableRibbonProfiles.Where(x => x.State != RibbonProfileState.Locked).FirstOrDefault();
    }

    /// <summary>
    /// Only tabs under default roots are considered; custom-page tabs are left alone. Unless
    /// selection is forced, a tab that is both selected and visible is kept. Otherwise every
    /// selected tab is deselected and the first visible one is selected. RibbonRootCategories must
    /// not be null.
    /// </summary>
    public void EvaluateSelectedRibbonCategory(bool ForceSelectFirstTab)
    {
        var categories = RibbonRootCategories.OfType<RibbonDefaultRootCategory>().SelectMany(x => x.Categories).ToArray();

        if (!ForceSelectFirstTab && categories.Any(x => x.IsSelected && x.IsVisible))
        {
            // NOP
        }
        else
        {

            var selected = categories.FirstOrDefault(x => x.IsVisible);
            var toDeselect = categories.Where(x => x.IsSelected).ToArray();
            for(var i = 0; i < toDeselect.Length; i++)
            {
                toDeselect[i].IsSelected = false;
            }
            if(selected != null)
            {
                selected.IsSelected = true;
            }
        }
    }

    /// <summary>
    /// A profile with a stored description is deserialized and applied. A profile without one gets
    /// the default categories.
    /// </summary>
    private async Task StartDeserializeSelectedProfile(System.Action completedCallback)
    {
        if (!string.IsNullOrEmpty(SelectedRibbonProfile.ProfileDescription))
        {
            Log.Info($"MainWindowViewModel::StartDeserializeSelectedProfile() with ID: {SelectedRibbonProfile.ID}");
            var profile = await RibbonConfigurationManager.DeserializeProfileAsync(SelectedRibbonProfile.Name, SelectedRibbonProfile.ProfileDescription);

            ApplyProfileDescription(profile, completedCallback);
        }
        else
        {
            ApplyDefaultRibbonItems(completedCallback);
        }
    }
    /// <summary>
    /// Copies the profile's own categories and replaces each group's commands with the result of
    /// ApplyCommandDetails. It then appends each default category named in
    /// DefaultCategoryVisibilities. A default category matches only when both its caption and its
    /// current IsVisible equal the stored entry. Matching custom-page categories go to their own
    /// list.
    /// </summary>
    private void ApplyProfileDescription(ProfileDescription ProfileDescription, System.Action completedCallback)
    {
        Log.Info("MainWindowViewModel::ApplyProfileDescription()");
        var newRibbonCategories = new List<RibbonCategory>(ProfileDescription.Categories);
        var newCustomPageRibbonCategories = new List<RibbonCategory>();
        
        foreach(var category in newRibbonCategories)
        {
            foreach (var group in category.Groups)
            {
                group.Commands = RibbonConfigManager.ApplyCommandDetails(group.Commands);
            }
        }

        foreach (var item in ProfileDescription.DefaultCategoryVisibilities)
        {
            // SingleOrDefault throws if two default categories share both caption and visibility.
            var defaultCategory = DefaultRibbonItems.SingleOrDefault(x => x.Caption == item.Caption && x.IsVisible == item.IsVisible);
            if (defaultCategory != null)
            {
                ApplyInitialVisibility(defaultCategory);
                if (defaultCategory is CustomPageRibbonCategory)
                {
                    newCustomPageRibbonCategories.Add(defaultCategory);
                    continue;
                }
                newRibbonCategories.Add(defaultCategory);
            }
        }
        BringRibbonIntoView(newCustomPageRibbonCategories, newRibbonCategories, completedCallback);
    }

    /// <summary>
    /// Uses every default category in its existing order. ApplyInitialVisibility resets each one,
    /// and the custom-page categories are split off into a separate root.
    /// </summary>
    private void ApplyDefaultRibbonItems(System.Action completedCallback)
    {
        var newRibbonCategories = new List<RibbonCategory>();
        var newCustomPageRibbonCategories = new List<RibbonCategory>();

        foreach (var defaultCategory in DefaultRibbonItems)
        {
            ApplyInitialVisibility(defaultCategory);
            if (defaultCategory is CustomPageRibbonCategory)
            {
                newCustomPageRibbonCategories.Add(defaultCategory);
                continue;
            }
            newRibbonCategories.Add(defaultCategory);
        }
        BringRibbonIntoView(newCustomPageRibbonCategories, newRibbonCategories, completedCallback);
    }

    /// <summary>
    /// Always builds the "HAUPTMENÜ" root. The "EIGENE SEITEN" root is added only when there is at
    /// least one custom-page category. The callback runs synchronously once RibbonRootCategories is
    /// set.
    /// </summary>
    private void BringRibbonIntoView(List<RibbonCategory> NewCustomPageRibbonCategories, List<RibbonCategory> NewRibbonCategories, System.Action completedCallback)
    {
        RibbonDefaultRootCategory defaultCategories = new RibbonDefaultRootCategory("HAUPTMENÜ", NewRibbonCategories.ToArray());
        if (NewCustomPageRibbonCategories.Any())
        {
            RibbonRootCategories = new ObservableCollection<RibbonRootCategory>
            {
                defaultCategories,
                new RibbonCustomPageRootCategory("EIGENE SEITEN", NewCustomPageRibbonCategories.ToArray())
            };
        }
        else
        {
            RibbonRootCategories = new ObservableCollection<RibbonRootCategory>
            {
                defaultCategories
            };
        }
        completedCallback();
    }


    private void ApplyInitialVisibility(RibbonCategory Category)
    {
        Category.SetInitialVisibility();
    }

    /// <summary>
    /// Does nothing until both the configuration manager and the root categories exist. It
    /// evaluates the conditions across the categories of all roots together with the profile list,
    /// then selects a tab in the callback.
    /// </summary>
    internal void EvaluateRibbonPresentationConditions(bool SelectFirstTab = false)
    {
        if (RibbonConfigManager == null || RibbonRootCategories == null)
        {
            return;
        }
        RibbonConfigManager.EvaluatePresentationConditions(RibbonRootCategories.SelectMany(x => x.Categories), AvailableRibbonProfiles, () =>
        {
            EvaluateSelectedRibbonCategory(SelectFirstTab);
        });
    }

    /// <summary>
    /// Only galleries under default roots are filled, and each receives its own array copy of
    /// ActiveSession.Libraries. ActiveSession must be set before this runs.
    /// </summary>
    internal void ApplyGalleryData()
    {
        if (RibbonRootCategories == null)
        {
            return;
        }
        IEnumerable<LibraryViewModel> viewModels = ActiveSession.Libraries;

        foreach (RibbonGallery g in RibbonRootCategories
            .OfType<RibbonDefaultRootCategory>()
            .SelectMany(x => x.Categories)
            .SelectMany(x => x.Groups)
            .SelectMany(x => x.Commands)
            .OfType<RibbonGallery>())
        {
            g.Items = viewModels.ToArray();
        }
    }

    #endregion

    #region "Other Header Items"

    /// <summary>
    /// Adds the profile selector, hidden-panels and theme header items in that order. It then hands
    /// the collection to the main window, which must be a ThemedWindow.
    /// </summary>
    private void InitializeHeaderitems()
    {
        HeaderItems.Add(new RibbonSelectProfileItemViewModel(this));
        HeaderItems.Add(new HiddenPanelsItemViewModel());
        HeaderItems.Add(new ThemeSwitchItemViewModel(this));
        ((Raldero.Components.Windows.ThemedWindow)MainModule.GetMainWindow()).HeaderItemsSource = HeaderItems;
    }

    #endregion

    #region "Zoom"

    /// <summary>
    /// A factor, where 1.0 means 100 %. Unlike AppZoomValuePercent, this setter does not refresh
    /// DynamicProperties or the presence grid.
    /// </summary>
    public double AppZoomValue
    {
        get { return App.Settings.ZoomFaktor; }
        set
        {
            App.Settings.ZoomFaktor = value;
            Changed(nameof(AppZoomValue));
            Changed(nameof(AppZoomValuePercent));
            Changed(nameof(AllZoomValue));
        }
    }

    public double AppZoomValuePercent
    {
        // Percent view of the same setting. Setting 125 stores 1.25, raises the three dependent
        // notifications and refreshes the dependent layout.
        get { return App.Settings.ZoomFaktor * 100; }
        set
        {
            App.Settings.ZoomFaktor = value / 100.0;
            Changed(nameof(AppZoomValue));
            Changed(nameof(AppZoomValuePercent));
            Changed(nameof(AllZoomValue));
            MainModule.DynamicProperties.Refresh();
            AnwesenheitsGrid.ZoomChanged();
        }
    }

    public double PageZoomValue
    {
        get { return App.Settings.PageZoomFaktor; }
        set
        {
            App.Settings.PageZoomFaktor = value;
            Changed(nameof(PageZoomValuePercent));
            Changed(nameof(PageZoomValue));
            Changed(nameof(PageZoomInverseValue));
            Changed(nameof(AllZoomValue));
        }
    }

    /// <summary>
    /// The combined factor; app 1.25 times page 0.8 gives 1.0. Both setters raise this name.
    /// </summary>
    public double AllZoomValue
    {
        get { return AppZoomValue * PageZoomValue; }
    }

    public double PageZoomInverseValue
    {
        // A page factor of 0.8 gives 1.25. The setters do not clamp, so a page factor of 0 makes
        // this return positive infinity.
        get { return 1.0 / PageZoomValue; }
    }

    public double PageZoomValuePercent
    {
        get { return App.Settings.PageZoomFaktor * 100; }
        set
        {
            App.Settings.PageZoomFaktor = value / 100.0;
            Changed(nameof(PageZoomValuePercent));
            Changed(nameof(PageZoomValue));
            Changed(nameof(PageZoomInverseValue));
            Changed(nameof(AllZoomValue));
            MainModule.DynamicProperties.Refresh();
            AnwesenheitsGrid.ZoomChanged();
        }
    }

    /// <summary>
    /// Reads and writes the page factor when App.Settings.PageZoomMode is set, otherwise the app
    /// factor.
    /// </summary>
    public double ModeDependentZoomValue
    {
        get
        {
            return App.Settings.PageZoomMode ? PageZoomValue : AppZoomValue;
        }
        set
        {
            if (App.Settings.PageZoomMode)
            {
                PageZoomValue = value;
            }
            else
            {
                AppZoomValue = value;
            }
        }
    }

    /// <summary>
    /// Zoom commands move in 5 % steps and clamp to the range 10 % to 200 %.
    /// </summary>
    private const double SmallZoomStep = 0.05;
    private const double MinZoomValue = 0.1;
    private const double MaxZoomValue = 2.0;

    public RelayCommand ChangeZoomCommand { get; set; }
    /// <summary>
    /// Increments are clamped: app zoom at 1.98 with "AINC" becomes 2.0, after which CanExecute
    /// reports false. Both reset parameters set both factors to 1.0 and refresh the layout. An
    /// unknown parameter does nothing, and a null parameter throws here, which CanExecute prevents
    /// for bound invocations.
    /// </summary>
    private void ChangeZoomCommandExecuted(object Parameter)
    {
        var param = Parameter.ToString();

        switch(param)
        {
            case "ADEC":
                AppZoomValue = Math.Max(AppZoomValue - SmallZoomStep, MinZoomValue);
                break;

            case "AINC":
                AppZoomValue = Math.Min(AppZoomValue + SmallZoomStep, MaxZoomValue);
                break;

            case "PDEC":
                PageZoomValue = Math.Max(PageZoomValue - SmallZoomStep, MinZoomValue);
                break;

            case "PINC":
                PageZoomValue = Math.Min(PageZoomValue + SmallZoomStep, MaxZoomValue);
                break;

            case "PRESET":
            case "ARESET":
                AppZoomValue = 1.0;
                PageZoomValue = 1.0;
                MainModule.DynamicProperties.Refresh();
                AnwesenheitsGrid.ZoomChanged();
                break;
        }
    }

    /// <summary>
    /// Disables a step once its limit is reached. Because of floating-point steps a factor can land
    /// just above 0.1, so one more "ADEC" is allowed and clamps to exactly 0.1. Null is disabled,
    /// and any other text is enabled.
    /// </summary>
    private bool ChangeZoomCommandCanExecute(object Parameter)
    {
        var param = Parameter?.ToString();

        switch (param)
        {
            case "ADEC":
                return AppZoomValue > MinZoomValue;

            case "AINC":
                return AppZoomValue < MaxZoomValue;

            case "PDEC":
                return PageZoomValue > MinZoomValue;

            case "PINC":
                return PageZoomValue < MaxZoomValue;

            case null:
                return false;

            default:
                return true;
        }
    }

    #endregion

    #region "Message Service"

    /// <summary>
    /// Shared instances. EditPrintDefinition and ShowPrintDefinitionsEditDialog compare the dialog
    /// result to OkDialogCommand by reference.
    /// </summary>
    internal readonly DevExpress.Mvvm.UICommand OkDialogCommand = new DevExpress.Mvvm.UICommand() { Id = MessageResult.OK, Caption = "_Bestätigen", IsCancel = false, IsDefault = true };

    internal readonly DevExpress.Mvvm.UICommand CancelDialogCommand = new DevExpress.Mvvm.UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };

    /// <summary>
    /// The colors are chosen from the theme active when this view model is created. A later theme
    /// switch does not recolor these buttons.
    /// </summary>
    readonly GlyphUiCommand PrintPreviewDialogCommand = new GlyphUiCommand(App.IsInDarkTheme() ? "QlBlueLight" : "QlBlueDark", "printer-unicolor")
    {
        Caption = "Druckvorschau anzeigen",
        IsCancel = false,
        IsDefault = false,
        ForegroundColor = !App.IsInDarkTheme() ? App.GetBrush("White", true) : App.GetBrush("Black", true)
    };

    readonly GlyphUiCommand EditPrintDialogCommand = new GlyphUiCommand(App.IsInDarkTheme() ? "QlYellowLight" : "QlYellowDark", "gear-unicolor-small")
    {
        Caption = "Auswertung bearbeiten",
        IsCancel = false,
        IsDefault = false,
        ForegroundColor = !App.IsInDarkTheme() ? App.GetBrush("White", true) : App.GetBrush("Black", true)
    };

    readonly GlyphUiCommand SavePrintCommand = new GlyphUiCommand(App.IsInDarkTheme() ? "QlPurpleLight" : "QlPurpleDark", "save-unicolor-small")
    {
        Caption = "Auswertung ablegen",
        IsCancel = false,
        IsDefault = false,
        ForegroundColor = !App.IsInDarkTheme() ? App.GetBrush("White", true) : App.GetBrush("Black", true)
    };

    /// <summary>
    /// The shared save button is rebound to this view model's command on every call. Confirmation
    /// is checked by the result's Id, so a closed dialog with a null result counts as not
    /// confirmed. On confirmation the selected item's stream is ensured before returning true.
    /// </summary>
    internal bool ShowPrintDialog(PrintDefinitionsViewModel ViewModel)
    {
        var dialogService = this.GetService<IDialogService>("PrintDefinitionsDialog");
        SavePrintCommand.Command = ViewModel.SavePrintCommand;
        if (dialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand, SavePrintCommand }, "Auswertung wählen", ViewModel)?.Id is MessageResult.OK)
        {
            ViewModel.SelectedItem.EnsureStream();
            return true;
        }
        return false;
    }

    internal bool ShowPrintDefinitionsEditDialog(PrintDefinitionsViewModel ViewModel)
    {
        var dialogService = this.GetService<IDialogService>("PrintDefinitionsDialog");
        EditPrintDialogCommand.Command = ViewModel.EditPrintCommand;
        PrintPreviewDialogCommand.Command = ViewModel.PrintPreviewCommand;
        // Returns true only for the confirm button. The preview and edit buttons run their bound
        // commands and do not count as confirmation.
        return dialogService.ShowDialog(new[] { OkDialogCommand, PrintPreviewDialogCommand, EditPrintDialogCommand }, "Auswertungsdefinition bearbeiten", ViewModel) == OkDialogCommand;
    }

    public bool StartAddPrintDefinition(PrintDefinitionEditViewModel editViewModel)
    {
        return EditPrintDefinition("Auswertungsdefinition hinzufügen", editViewModel);
    }

    public bool StartEditPrintDefinition(PrintDefinitionEditViewModel editViewModel)
    {
        return EditPrintDefinition("Auswertungsdefinition bearbeiten", editViewModel);
    }

    /// <summary>
    /// Shows the "PrintDefinitionEditDialog" service with confirm and cancel buttons under the
    /// given title. It returns true only when the shared OkDialogCommand instance comes back.
    /// </summary>
    public bool EditPrintDefinition(string title, PrintDefinitionEditViewModel editViewModel)
    {
        var dialogService = this.GetService<IDialogService>("PrintDefinitionEditDialog");
        return dialogService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, title, editViewModel) == OkDialogCommand;
    }
    #endregion

    #region "Background Progress Service"

    public BackgroundProgressService ProgressService
    {
        get;
    }
    #endregion

    #region "Connections Tracking Info"

    public bool IsConnected
    {
        get
        {
            return ActiveConnections != 0;
        }
    }
    private int _ActiveConnections;

    /// <summary>
    /// Negative values are clamped to 0, so a decrease at 0 stays at 0. The setter raises
    /// notifications for the count, the text and IsConnected.
    /// </summary>
    public int ActiveConnections
    {
        get
        {
            return _ActiveConnections;
        }
        set
        {
            _ActiveConnections = Math.Max(value, 0);
            Changed(nameof(ActiveConnections));
            Changed(nameof(ActiveConnectionString));
            Changed(nameof(IsConnected));
        }
    }

    public string ActiveConnectionString
    {
        get
        {
            // Passes the count with German texts for none, one and several connections and appends
            // a common suffix.
            return ActiveConnections.SelectCase("Keine aktive Verbindung", "Eine aktive Verbindung", "{} aktive Verbindungen") + " zum Rechenzentrum";
        }
    }

    internal void ActiveConnectionsDecrease()
    {
        // Read-modify-write through the clamping setter, which raises all three notifications on
        // every change.
        ActiveConnections -= 1;
    }

    internal void ActiveConnectionsIncrease()
    {
        ActiveConnections += 1;
    }
    #endregion

    #region "DataContexts and Aggregated Data"

    public MainWindowSessionViewModel ActiveSession
    {
        get { return _ActiveSession; }
        set
        {
            _ActiveSession = value;
            Changed(nameof(ActiveSession));
        }
    }
    private MainWindowSessionViewModel _ActiveSession;

    /// <summary>
    /// Casts the application's main window on every access. It throws if the main window is of
    /// another type.
    /// </summary>
    private MainWindow MainWindow
    {
        get
        {
            return (MainWindow)Application.Current.MainWindow;
        }
    }

    public bool HasActiveAuftrag
    {
        get { return AuftragContainer.HasAuftrag; }
    }

    public Auftraege ActiveAuftrag
    {
        get
        {
            return AuftragContainer.AktivAuftrag;
        }
    }

    /// <summary>
    /// True only while an Auftrag is active and its type abbreviation is "DTZ" or "IntK".
    /// </summary>
    public bool ActiveAuftragIsBamf
    {
        get
        {
            if(HasActiveAuftrag)
            {
                switch(AuftragContainer.AktivAuftragTypKürzel)
                {
                    case "DTZ":
                    case "IntK":
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
    }

    public bool ActiveAuftragIsAgh
    {
        get
        {
            if(HasActiveAuftrag)
            {
                switch(AuftragContainer.AktivAuftragTypKürzel)
                {
                    case "AGH":
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Filled in the background by CheckActiveAuftragHasEmaw. The getter also requires an active
    /// Auftrag, so a value left over from an earlier Auftrag is hidden while none is active.
    /// </summary>
    private bool _ActiveAuftragIsEmaw;
    public bool ActiveAuftragIsEmaw
    {
        get
        {
            return HasActiveAuftrag && _ActiveAuftragIsEmaw;
        }
    }

    private bool _ActiveAuftragIsKursnet;
    public bool ActiveAuftragIsKursnet
    {
        get
        {
            return HasActiveAuftrag && _ActiveAuftragIsKursnet;
        }
    }

    public bool ActiveAuftragHasInterfaces
    {
        get
        {
            return HasActiveAuftrag && (ActiveAuftragIsKursnet || ActiveAuftragIsEmaw);
        }
    }

    public string Auftragsbezeichnung
    {
        get { return AuftragContainer.Auftragsbezeichnung; }
    }

    public RelayCommand AuftragChooseCommand { get; private set; }

    /// <summary>
    /// Starts both background checks and evaluates the presentation conditions right away. The
    /// conditions therefore see the previous flags until the checks finish and raise their own
    /// notifications.
    /// </summary>
    internal void CheckActiveAuftragResponsibilities()
    {
        CheckActiveAuftragHasEmaw();
        CheckActiveAuftragHasKursnet();

        EvaluateRibbonPresentationConditions();
    }

    /// <summary>
    /// Sends the active Auftrag id through ThreadHelper.BeginAsyncThenDispatcher to
    /// CheckAuftragHasEmaw and applies a boolean result in the callback. Without an active Auftrag
    /// nothing starts and the old flag stays stored.
    /// </summary>
    internal void CheckActiveAuftragHasEmaw()
    {
        if(HasActiveAuftrag)
        {
            ThreadHelper.BeginAsyncThenDispatcher(CheckAuftragHasEmaw, result =>
            {
                if (result != null && result is bool)
                {
                    _ActiveAuftragIsEmaw = (bool)result;
                    Changed("ActiveAuftragIsEmaw");
                    Changed("ActiveAuftragHasInterfaces");
                }
            }, AuftragContainer.AktivAuftragID);
        }
    }

    /// <summary>
    /// Returns false for a parameter that is not an int, for a missing configuration row and for a
    /// null IsEmawActive value.
    /// </summary>
    private object CheckAuftragHasEmaw(object Parameter)
    {
        bool hasEmaw = false;
        if(Parameter != null && Parameter is int)
        {
            int AuftragID = (int)Parameter;
            using (QlDataContext context = ConnectionManager.NewDataContext("CheckAuftragHasEmaw"))
            {
                AuftraegeKonfig config = context.AuftraegeKonfig.Where(x => x.AuftragID == AuftragID).FirstOrDefault();
                if(config != null)
                {
                    hasEmaw = config.IsEmawActive.GetValueOrDefault(false);
                }
            }
        }
        return hasEmaw;
    }

    internal void CheckActiveAuftragHasKursnet()
    {
        if(HasActiveAuftrag)
        {
            ThreadHelper.BeginAsyncThenDispatcher(CheckAuftragHasKursnet, result =>
            {
                if (result is bool assignment)
                {
                    _ActiveAuftragIsKursnet = assignment;
                    Changed("ActiveAuftragIsKursnet");
                    Changed("ActiveAuftragHasInterfaces");
                }
            }, AuftragContainer.AktivAuftragID);
        }
    }

    /// <summary>
    /// Returns false without a database query when the parameter is not an int. A missing row or a
    /// null IsKursNetActive value also gives false.
    /// </summary>
    private object CheckAuftragHasKursnet(object Parameter)
    {
        int AuftragId;
        if (Parameter is int)
        {
            AuftragId = (int)Parameter;
        }
        else
        {
            return false;
        }

        using (QlDataContext context = ConnectionManager.NewDataContext("CheckAuftragHasKursnet"))
        {
            var result = context.AuftraegeKonfig.Where(x => x.AuftragID == AuftragId).FirstOrDefault()?.IsKursNetActive;
            return result.GetValueOrDefault();
        }
    }

    public string ActiveDB
    {
        get
        {
            return IdentityManager.User?.DbNo;
        }
    }

    public static string IsRdClient
    {
        get
        {
            // Returns "Ja" inside a remote-desktop session and "Nein" otherwise.
            if(System.Windows.Forms.SystemInformation.TerminalServerSession == false)
            {
                return "Nein";
            }
            return "Ja";
        }
    }

    public static string RuntimeWebViewVersion
    {
        get
        {
            return Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString();
        }
    }

    /// <summary>
    /// Looks for a Windows service with exactly this name. Any failure to list the services reads
    /// as false.
    /// </summary>
    public bool HasActiveUpdateService
    {
        get
        {
            try
            {
                return ServiceController.GetServices().Any(x => x.ServiceName == "Priletra.service");
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public Mandanten ActiveMandant
    {
        get
        {
            return MainModule.ActMandant;
        }
    }

    public QlUser ActiveUser
    {
        get
        {
            return MainModule.ActUser;
        }
    }

    private TeilnehmerFotos _ActUserPhoto;
    public TeilnehmerFotos ActUserPhoto
    {
        get
        {
            // Loaded lazily for the current user and cached. When no photo row exists the field
            // stays null, so the query runs again on every read.
            if (_ActUserPhoto == null && MainModule.ActUser != null)
            {
                using (QlDataContext context = ConnectionManager.NewDataContext("ActUserPhoto"))
                {
                    _ActUserPhoto = context.TeilnehmerFotos.Where(d => d.TeilnehmerID == MainModule.ActUser.UserId).FirstOrDefault();
                }
            }
            return _ActUserPhoto;
        }
    }

    public Geschlecht? Geschlecht
    {
        get
        {
            // Casts the user's integer gender to the enum. A null user or null gender gives null.
            if (MainModule.ActUser?.Gender is int geschlecht)
            {
                return (Geschlecht)geschlecht;
            }
            return null;
        }
    }

    public EmptyImageSign EmptyFotoSign
    {
        get
        {
            // Null and any unlisted value fall back to Other, the same sign as Divers.
            switch(Geschlecht)
            {
                case Raldero.Types.Enums.Geschlecht.Männlich:
                    return EmptyImageSign.Male;

                case Raldero.Types.Enums.Geschlecht.Weiblich:
                    return EmptyImageSign.Female;

                case Raldero.Types.Enums.Geschlecht.Divers:
                    return EmptyImageSign.Other;

                default:
                    return EmptyImageSign.Other;
            }
        }
    }

    public bool IsCorrectNetFxVersion
    {
        get
        {
            // The check applies only when Mandant database settings exist and request it. Then any
            // runtime whose major version is not 10 reports false; a runtime 8.0.x, for example,
            // gives false.
            if(MandantDbSettingsProvider.db != null && App.ClientDbSettings.CheckForCorrectNetFxVersion)
            {
                if(Environment.Version.Major != 10)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public Visibility DeactivatedRectangleVisibility
    {
        get
        {
            if(IsInDesignMode)
            {
                return Visibility.Collapsed;
            }
            try
            {
                // Collapsed while no main window exists, so the check below only runs when
                // there is one.
                if(Application.Current?.MainWindow == null)
                {
                    return Visibility.Collapsed;
                }
                // Shows the overlay when the main window is inactive and one of the listed dialogs
                // is open. Any exception reads as Collapsed.
                bool value = MainWindow.IsActive == false
                    && (Application.Current?.Windows
                        .OfType<Window>()
                        .Any(w => AffectedWindows.Contains(w.GetType().Name)) ?? false);
                return value.ToVisibility();
            }
            catch (Exception)
            {
                return Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Matched against Type.Name, so the namespace is ignored and any window class with one of
    /// these names counts.
    /// </summary>
    private static readonly string[] AffectedWindows = new[]
    {
        "Msg",
        "PrintDefinitionsWindow",
        "MandantsWindow",
        "DbSelectWindow"
    };

    public MessagesInfo MessageInfo
    {
        get { return InfoManager.Instance.MessagesInfo; }
    }

    public EmawInfo EmawInfo
    {
        get { return InfoManager.Instance.EmawInfo; }
    }


    #region "COFiles"
    bool _CheckGetCOFiles = false;
    IEnumerable<OnlineDokumentCache.FileCache> _GetCOFiles = Array.Empty<OnlineDokumentCache.FileCache>();
    /// <summary>
    /// Every read while no refresh is running starts a background load and returns the current
    /// cached list, which is empty at first. The flag is cleared only after the two notifications.
    /// Reads caused synchronously by those notifications therefore do not start another load.
    /// </summary>
    public IEnumerable<OnlineDokumentCache.FileCache> COFiles
    {
        get
        {
            if (_CheckGetCOFiles == false)
            {
                _CheckGetCOFiles = true;
                ThreadHelper.BeginAsyncThenDispatcher(_ =>
                {
                    _GetCOFiles = OnlineDokumentCache.GetCOFiles;
                    return true;
                }, _ =>
                {
                    Changed(nameof(COFiles));
                    Changed(nameof(HasCOFiles));
                    _CheckGetCOFiles = false;
                }, null);
            }
            return _GetCOFiles;
        }
    }
    #endregion


    /// <summary>
    /// Null when the page manager's rights manager is not a RightsGuard.
    /// </summary>
    public RightsGuard RightsGuard => PageFrame.Manager.RightManager as RightsGuard;
    /// <summary>
    /// Falls back from the rights guard's user to the logged-in user and then to an empty string,
    /// so this never returns null.
    /// </summary>
    public string OriginUserName => (PageFrame.Manager.RightManager as RightsGuard)?.User?.UserName ?? IdentityManager.User?.UserName ?? string.Empty;

    /// <summary>
    /// Besides notifying, it refreshes the can-execute state of the commands in the
    /// PermissionSimulation group.
    /// </summary>
    public void OriginUserNameChanged()
    {
        Changed(nameof(OriginUserName));
        MainCommands.CommandsCanExecuteChanged(CommandGroups.PermissionSimulation);
    }

    /// <summary>
    /// Reads COFiles, so evaluating this can also start a background refresh.
    /// </summary>
    public bool HasCOFiles
    {
        get
        {
            return COFiles.Any();
        }
    }

    private bool _IsTnOpened = false;
    public bool IsTnOpened
    {
        get
        {
            return _IsTnOpened;
        }
        set
        {
            _IsTnOpened = value;
            Changed("IsTnOpened");
        }
    }

    private bool _IsMaOpened = false;
    public bool IsMaOpened
    {
        get
        {
            return _IsMaOpened;
        }
        set
        {
            _IsMaOpened = value;
            Changed("IsMaOpened");
        }
    }

    private bool _IsFallOpened;
    public bool IsFallOpened
    {
        get
        {
            return _IsFallOpened;
        }
        set
        {
            _IsFallOpened = value;
            Changed("IsFallOpened");
        }
    }

    private bool _IsMglOpened;
    public bool IsMglOpened
    {
        get
        {
            return _IsMglOpened;
        }
        set
        {
            _IsMglOpened = value;
            Changed("IsMglOpened");
        }
    }

    public string RuntimeNetVersion
    {
        get
        {
            // Produces text such as ".NET 8.0.1" from the runtime's Environment.Version.
            return $".NET {Environment.Version}";
        }
    }

    #endregion

    #endregion

    #region "Scheduler"

    /// <summary>
    /// Static and created on first access. On creation it subscribes once to DataLoaded and to the
    /// synchronization receive event, so those subscriptions are shared by every
    /// MainWindowViewModel.
    /// </summary>
    public static SchedulerManager Scheduler => InternalScheduler();

    private static SchedulerManager _Scheduler;

    private static SchedulerManager InternalScheduler()
    {
        if (_Scheduler == null)
        {
            _Scheduler = new SchedulerManager();
            _Scheduler.DataLoaded += SchedulerDataLoaded;
            Priletra.life.Scheduler.OutlookSync.RecievedSync += _Scheduler.SyncEventHandler;
        }
        return _Scheduler;
    }

    /// <summary>
    /// Calendar pane content is created only before the first initialization, while resources load
    /// on every call. The synchronization handlers are attached only on the first initialization,
    /// so repeated calls do not subscribe twice. IsInitialized is set even when the try block logs
    /// an exception.
    /// </summary>
    public void InitializeScheduler(Action resourcesLoadedAction = null)
    {
        if (SchedulerManager.IsInitialized == false)
        {
            MainWindow.CalendarPane.Content = new CalendarPaneContent();
        }
        SchedulerManager.LoadResources(resourcesLoadedAction);

        MainModule.DynamicProperties.CalendarInitializedVisibility = Visibility.Visible;

        try
        {
            if (SchedulerSettings.SyncActivated)
            {
                if(SchedulerManager.IsInitialized == false)
                {
                    Scheduler.SynchronizationStarted += OutlookSynchronizationStarted;
                    Scheduler.SynchronizationEnded += OutlookSynchronizationEnded;
                    Scheduler.InitSynchronisation();
                }
            }
            else
            {
                // Without synchronization, automatic refresh is initialized on every call.
                Scheduler.InitializeAutomaticRefresh();
            }
        }
        catch (Exception ex)
        {
            Log.Error($"Fehler bei InitializeScheduler: {ex}");
        }
        SchedulerManager.IsInitialized = true;
    }

    /// <summary>
    /// The scheduler raises this event off the UI thread. Invoke updates the bound properties on
    /// the dispatcher and blocks the raising thread until that is done.
    /// </summary>
    private void OutlookSynchronizationEnded(object sender, SynchronizationProgressEventArgs e)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            IsOutlookConnected = false;
            OutlookSyncText = "Letzte Synchronisation " + SchedulerSettings.LastSyncTime.ToShortDateString() + " " + SchedulerSettings.LastSyncTime.ToShortTimeString() + ".";
        });
    }

    private void OutlookSynchronizationStarted(object sender, SynchronizationProgressEventArgs e)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            IsOutlookConnected = true;
            OutlookSyncText = "Synchronisation wird ausgeführt...";
        });
    }

    /// <summary>
    /// Static because it is attached once in InternalScheduler, which has no instance.
    /// </summary>
    private static void SchedulerDataLoaded(object sender, EventArgs e)
    {
        MainModule.DynamicProperties.CalendarInitializedVisibility = Visibility.Visible;
    }
    #endregion

    internal void UpdateTnDisplayData()
    {
        CurrentPersonInfoPane.ViewModel.UpdateTnDisplayData();
    }

    protected override bool ChangeTrackingEnabled
    {
        get
        {
            return false;
        }
    }

    #region "Named content presenter's support"

    /// <summary>
    /// Stored under the explicit key "CurrentPage", so renaming the property does not change the
    /// key.
    /// </summary>
    public BasePage CurrentPage
    {
        get { return GetValue<BasePage>("CurrentPage"); }
        set { SetValue<BasePage>(value, "CurrentPage"); }
    }


    #endregion
}
