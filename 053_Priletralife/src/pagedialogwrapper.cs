/*
 * Shows a BasePage as dialog content, creating pages by reflection and keeping them in the
 * process-wide MemoryCache.Default under a key built from page type, title and parameters, with a
 * sliding expiry. A cached page has its connection, client and user data refreshed and is
 * navigated again when AutoReload is set or its parameters differ from the last ones. When the
 * page first loads, the wrapper builds the dialog's action menu from a refresh entry and the
 * page's own entries and publishes it as LegacyActionItem objects through ActionMenuCommand. When
 * the page sets a modal return value, the wrapper confirms the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Caching;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Mvvm.Native;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Identity;
using Priletra.Navigator;
using UserControl = System.Windows.Controls.UserControl;

namespace Priletra.life;

public class PageDialogWrapperControl : ContentControl
{
    /// <summary>
    /// Minutes: the policies use new TimeSpan(0, 30, 0), so a page not accessed for 30 minutes is
    /// evicted.
    /// </summary>
    public const int SlidingCacheTime = 30;
    /// <summary>
    /// MemoryCache.Default is one instance per process, so cached pages are shared by every
    /// wrapper, and ClearCache empties all of it, entries not added here included.
    /// </summary>
    private static readonly MemoryCache PageCache = MemoryCache.Default;
    /// <summary>
    /// Set only by the constructor with DisableCache; when true, GetPage neither reads nor adds
    /// cache entries and always builds a new page.
    /// </summary>
    private readonly bool CachingDisabled;
    private readonly CacheItemPolicy PageCacheItemPolicy;

    private readonly PageDialogWrapperViewModel ViewModel;

    private readonly bool LoadActionMenu;
    private ActionMenuUiCommand actionMenuCommand;

    public PageDialogWrapperControl(BasePage PageInstance, bool LoadActionMenu)
    {
        // Each wrapper has its own policy, so an entry this wrapper adds calls back into this
        // wrapper's OnAutoRemoveItem when it expires or is removed.
        PageCacheItemPolicy = new CacheItemPolicy { SlidingExpiration = new TimeSpan(0, SlidingCacheTime, 0), RemovedCallback = OnAutoRemoveItem };
        ViewModel = new PageDialogWrapperViewModel();
        DataContext = ViewModel;

        this.LoadActionMenu = LoadActionMenu;
        BringPageIntoView(PageInstance);
    }

    public PageDialogWrapperControl(Type PageType, object[] Parameter, string Title, bool LoadActionMenu)
    {
        PageCacheItemPolicy = new CacheItemPolicy { SlidingExpiration = new TimeSpan(0, SlidingCacheTime, 0), RemovedCallback = OnAutoRemoveItem };
        ViewModel = new PageDialogWrapperViewModel();
        DataContext = ViewModel;
        this.LoadActionMenu = LoadActionMenu;
        BringPageIntoView(GetPage(PageType, Parameter, Title, LoadActionMenu));
    }

    public PageDialogWrapperControl(Type PageType, object[] Parameter, string Title, bool LoadActionMenu, bool DisableCache)
    {
        PageCacheItemPolicy = new CacheItemPolicy { SlidingExpiration = new TimeSpan(0, SlidingCacheTime, 0), RemovedCallback = OnAutoRemoveItem };
        ViewModel = new PageDialogWrapperViewModel();
        DataContext = ViewModel;
        this.LoadActionMenu = LoadActionMenu;
        CachingDisabled = DisableCache;
        BringPageIntoView(GetPage(PageType, Parameter, Title, LoadActionMenu));
    }

    public ActionMenuUiCommand ActionMenuCommand => actionMenuCommand ??= ActionMenuUiCommand.Create([]);

    public static void ClearCache()
    {
        // The entries are copied with ToArray first so the cache is not changed while it is being
        // enumerated.
        foreach (var item in ((IEnumerable<KeyValuePair<string, object>>)PageCache).ToArray()) PageCache.Remove(item.Key);
    }

    private void BringPageIntoView(BasePage Page)
    {
        if (Page == null) return;

        Content = Page;
        Page.ModalReturnValueSetted += ReturnValueSetted;
        // A cached page outlives this wrapper: the handler is detached while the dialog is closed,
        // so a later wrapper of the same page is the only one its return value confirms.
        Unloaded += (_, _) => Page.ModalReturnValueSetted -= ReturnValueSetted;
        // Remove-then-add keeps at most one subscription from this wrapper even if Loaded fires
        // more than once.
        Loaded += (_, _) =>
        {
            Page.ModalReturnValueSetted -= ReturnValueSetted;
            Page.ModalReturnValueSetted += ReturnValueSetted;
        };
        Page.Loaded += PageLoaded;
    }

    /// <summary>
    /// Rebuilds the view model's menu from scratch; the refresh entry is left out only when the
    /// page's exact type is ChooseListPage or ChooseListGridPage, subclasses not included.
    /// </summary>
    private void PageLoaded(object sender, RoutedEventArgs e)
    {
        var Page = (BasePage)Content;
        ViewModel.ActionMenu.Clear();
        var arrowImage = FindResource("symbol-refresh-small");
        var symbolBrush = App.GetBrush("QlGreenDark", true);
        if (!new[] { typeof(ChooseListPage), typeof(ChooseListGridPage) }.Contains(Page.GetType()))
        {
            // The refresh entry runs the page's ClickCommand with RefreshCurrentPage as parameter
            // and the page as target.
            var Refresh = new ActionMenuItem
            {
                Icon = arrowImage,
                Foreground = symbolBrush,
                Background = Brushes.Transparent,
                Header = "Aktualisieren",
                ToolTip = "Daten der aktuellen Seite neu laden",
                Command = Page.ClickCommand,
                CommandTarget = Page,
                CommandParameter = new RoutedEventHandler(RefreshCurrentPage)
            };
            ViewModel.ActionMenu.Add(Refresh);
        }

        // With LoadActionMenu every page entry is taken; otherwise only entries flagged
        // ForceLoadInModal, preceded by a Separator when there is at least one. In both cases an
        // entry whose Tag equals the page's CloseAndSaveActionMenu handler is skipped; delegate
        // equality compares target and method, so a freshly created delegate matches.
        if (LoadActionMenu)
            foreach (var Item in Page.ActionMenu)
                if (Item is ActionMenuItem MenuItem && object.Equals(MenuItem.Tag, new RoutedEventHandler(Page.CloseAndSaveActionMenu)) &&
                    !object.Equals(MenuItem.Tag, new RoutedEventHandler(Page.CancelActionMenu)))
                    continue;
                else
                    ViewModel.ActionMenu.Add(Item);
        else
        {
            var ForceLoadItems = Page.ActionMenu.Where(x => x is ActionMenuItem && ((ActionMenuItem)x).ForceLoadInModal).OfType<ActionMenuItem>().ToArray();
            if (ForceLoadItems.Length > 0) ViewModel.ActionMenu.Add(new Separator());
            foreach (var Item in ForceLoadItems)
                if (object.Equals(Item.Tag, new RoutedEventHandler(Page.CloseAndSaveActionMenu)) && !object.Equals(Item.Tag, new RoutedEventHandler(Page.CancelActionMenu)))
                    continue;
                else
                    ViewModel.ActionMenu.Add(Item);
        }

        ViewModel.UpdateActionMenuVisibility();
        ActionMenuCommand.IsVisible = ViewModel.ActionMenu.Any();
        // ActionMenuItem entries become LegacyActionItem objects targeting the page; other entries
        // pass only if they are ActionItemBase, so the rest stay in ViewModel.ActionMenu but not
        // in MenuItemsSource.
        ActionMenuCommand.MenuItemsSource = ViewModel.ActionMenu.Select(x => x is not ActionMenuItem menuItem
            ? x
            : new LegacyActionItem(
                menuItem.Header.ToString(),
                menuItem.Icon,
                menuItem.Foreground,
                menuItem.Command,
                menuItem.CommandParameter,
                Page)).OfType<ActionItemBase>().ToArray();
        // PageLoaded unsubscribes itself, so the menu is built once per BringPageIntoView.
        Page.Loaded -= PageLoaded;
    }

    /// <summary>
    /// Confirms the dialog once per subscription: the handler removes itself, and the Loaded
    /// handler set up in BringPageIntoView adds it again.
    /// </summary>
    private void ReturnValueSetted(object sender, object ModalReturnValue)
    {
        var Page = (BasePage)Content;
        Log.Info("ShowChooseDialog - ConfirmDialog (ModalReturn)");
        Dialog.ConfirmDialog();
        Page.ModalReturnValueSetted -= ReturnValueSetted;
    }

    public object ReturnValue
    {
        get
        {
            var Page = (BasePage)Content;
            if (Page == null) return null;
            return Page.ModalReturnValue;
        }
    }

    private void RefreshCurrentPage(object sender, EventArgs e)
    {
        var Page = (BasePage)Content;
        Page.RefreshData(null, true);
    }

    /// <summary>
    /// Refreshes each cached page whose exact type is PageType; subclasses and pages that were
    /// never cached are not reached.
    /// </summary>
    public static void MustReloadPage(Type PageType)
    {
        ((IEnumerable<KeyValuePair<string, object>>)PageCache).Select(x => x.Value).OfType<BasePage>().Where(x => x.GetType() == PageType).ToArray().ForEach(x =>
        {
            x.RefreshData(null, true);
        });
    }

    /// <summary>
    /// Runs on expiry and on any removal, including ClearCache and the disposed-page eviction in
    /// GetPage; it detaches this wrapper's handlers so the dropped page no longer calls into it.
    /// </summary>
    private void OnAutoRemoveItem(CacheEntryRemovedArguments Arguments)
    {
        var removedPage = (BasePage)Arguments.CacheItem.Value;
        removedPage.ModalReturnValueSetted -= ReturnValueSetted;
        removedPage.Loaded -= PageLoaded;
    }

    public BasePage GetPage(Type PageType, object[] Parameter, string Title, bool LoadActionMenu)
    {
        // A null parameter array is treated as empty, so null and [] share one cache key.
        Parameter ??= [];
        var key = BuildCacheKey(PageType, Parameter, Title);
        // A cached page that has been disposed is dropped first, so the lookup below creates a new
        // one.
        if (!CachingDisabled && PageCache.Contains(key) && ((BasePage)PageCache[key]).disposedValue)
            PageCache.Remove(key);
        BasePage Page;
        if (!CachingDisabled && PageCache.Contains(key))
        {
            Page = (BasePage)PageCache[key];
            if (MainModule.ActiveGroupId.HasValue)
                Page.GroupMightHaveChanged(MainModule.ActiveGroupId.Value);
            var GenerateData = false;

            // Client and user are refreshed by the first matching case: logged in with the page's
            // own connection string; else a client that differs or was never set; else a user that
            // differs or was never set. GenerateData only reaches the page, through Init, when it
            // is navigated again below.
            if (IdentityManager.IsLoggedIn &&
                MainModule.DbConnectionString.StringEquals(Page._WFP_DbConnectionString))
            {
                if (MainModule.ActMandant != null)
                    Page._WFP_MandantID = IdentityManager.ClientId;
                if (MainModule.ActUser != null) Page._WFP_UserID = MainModule.ActUser.UserId;
                GenerateData = true;
            }
            else if (MainModule.ActMandant != null && (!Page._WFP_MandantID.HasValue || Page._WFP_MandantID != IdentityManager.ClientId))
            {
                Page._WFP_MandantID = IdentityManager.ClientId;
                if (MainModule.ActUser != null) Page._WFP_UserID = MainModule.ActUser.UserId;
                GenerateData = true;
            }
            else if (MainModule.ActUser != null && (!Page._WFP_UserID.HasValue || Page._WFP_UserID != MainModule.ActUser.UserId))
            {
                Page._WFP_UserID = MainModule.ActUser.UserId;
                GenerateData = true;
            }

            // A reused page is navigated again only when AutoReload is set or ParamsChanged finds
            // a difference from LastParameter; storing the new parameters makes them the base of
            // the next comparison.
            var mustReFreshData = Page.AutoReload;
            Page.ResetModalValue();
            if (mustReFreshData || ParamsChanged((object[])Page.LastParameter, Parameter))
            {
                Page.Init = GenerateData;
                Page.NavigatedTo(Parameter);
                Page.LastParameter = Parameter;
            }

            Page.LoadActionMenuInModal = LoadActionMenu;
            if (Page.Init)
                Page.ActionMenu.Clear();
        } //Page nicht im Cache
        else
        {
            Page = ActivateNewPage(PageType, Parameter, Title, LoadActionMenu);
            if (!CachingDisabled) PageCache.Add(key, Page, PageCacheItemPolicy);
        }

        // Any BibliothekPage, new or cached, is returned with no current item and no selection,
        // and SaveFileName listeners are notified.
        if (Page is BibliothekPage Bibliothek)
        {
            Bibliothek.ViewModel?.Changed("SaveFileName");
            Bibliothek.ViewModel?.CurrentItem = null;
            Bibliothek.ViewModel?.SelectedItems?.Clear();
        }

        return Page;
    }

    /// <summary>
    /// Example: title T and parameters {5, null} give "&lt;page type AQN&gt;|T|&lt;Int32
    /// AQN&gt;:5|&lt;null&gt;". Parameters of the same type with the same ToString text share a
    /// key.
    /// </summary>
    private static string BuildCacheKey(Type pageType, object[] parameter, string title)
    {
        var parameterKey = string.Join(
            "|",
            parameter.Select(GetParameterCacheKey));

        return $"{pageType?.AssemblyQualifiedName}|{title}|{parameterKey}";
    }

    private static string GetParameterCacheKey(object parameter)
    {
        if (parameter == null) return "<null>";

        // Nested arrays are bracketed and comma-joined: {"a", null} gives "[<String
        // AQN>:a,<null>]".
        if (parameter is object[] nestedParameters)
            return "[" + string.Join(",", nestedParameters.Select(GetParameterCacheKey)) + "]";

        return $"{parameter.GetType().AssemblyQualifiedName}:{parameter}";
    }

    private bool ParamsChanged(object[] OrgParams, object[] NewParams)
    {
        // Two null arrays count as unchanged, exactly one null array as changed.
        if (OrgParams == null || NewParams == null) return OrgParams != null || NewParams != null;

        if (OrgParams.Length != NewParams.Length) return true;

        for (var i = 0; i <= OrgParams.Length - 1; i++)
        {
            // A null element on either side counts as a change, so {null} against {null} is
            // changed and such a page is navigated on every reuse.
            if (OrgParams[i] == null || NewParams[i] == null) return true;


            if (OrgParams[i].GetType() != NewParams[i].GetType())
                return true;

            if (OrgParams[i] is object[])
            {
                // Nested arrays are compared recursively; all other elements, once their types
                // match, by Equals.
                if (ParamsChanged((object[])OrgParams[i], (object[])NewParams[i])) return true;
            }
            else if (!Equals(OrgParams[i], NewParams[i]))
            {
                return true;
            }
        }

        return false;
    }

    [DebuggerStepThrough]
    private BasePage ActivateNewPage(Type PageType, object[] Parameter, string Title, bool LoadActionMenu)
    {
        // CreateInstance passes the parameters as constructor arguments, so PageType needs a
        // constructor matching them; an empty array selects the parameterless one.
        var Page = (BasePage)Activator.CreateInstance(PageType, Parameter);
        // Connection, client and user are recorded so GetPage can compare them when the page is
        // reused from the cache.
        Page._WFP_DbConnectionString = MainModule.DbConnectionString;
        if (MainModule.ActMandant != null)
            Page._WFP_MandantID = IdentityManager.ClientId;
        if (MainModule.ActUser != null) Page._WFP_UserID = MainModule.ActUser.UserId;

        Page.Title = Title;
        Page.IsModal = true;
        Page.LoadActionMenuInModal = LoadActionMenu;
        Page.LastParameter = Parameter;

        if (MainModule.ActiveGroupId.HasValue)
            Page.GroupMightHaveChanged(MainModule.ActiveGroupId.Value);

        return Page;
    }
}

/// <summary>
/// Holds the dialog's menu entries; ActionMenuVisibility is derived from them and is announced only
/// when UpdateActionMenuVisibility runs.
/// </summary>
public class PageDialogWrapperViewModel : ViewModelBase
{
    public ObservableCollection<object> ActionMenu { get; set; } = new();
    public Visibility ActionMenuVisibility => ActionMenu.Any().ToVisibility();

    internal void UpdateActionMenuVisibility()
    {
        Changed("ActionMenuVisibility");

        // IsMainMenu is pulsed: set true once the dispatcher reaches Background-priority work,
        // then set false by a Normal-priority callback queued at that moment, each step raising
        // Changed.
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
        {
            IsMainMenu = true;
            Changed("IsMainMenu");
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                IsMainMenu = false;
                Changed("IsMainMenu");
            }));
        }));
    }

    public bool IsMainMenu { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}

/// <summary>
/// An old-style action menu entry of a page (ActionMenuItem) in the dialog's action menu: its
/// caption, icon, colour and command; a routed command runs against the page as its target.
/// </summary>
public class LegacyActionItem : ActionItem
{
    /// <summary>
    /// Caption, command and parameter go to the base ActionItem with null as its second argument;
    /// icon, brush and target are kept on this object.
    /// </summary>
    public LegacyActionItem(string Caption, object Icon, Brush Foreground, System.Windows.Input.ICommand Command, object CommandParameter, IInputElement CommandTarget)
        : base(Caption, (string)null, Command, CommandParameter)
    {
        this.Icon = Icon;
        this.Foreground = Foreground;
        this.CommandTarget = CommandTarget;
    }

    public object Icon { get; }
    public Brush Foreground { get; }
    public IInputElement CommandTarget { get; }
}
