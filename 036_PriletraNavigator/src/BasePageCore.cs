/*
 * Base class for pages shown in a navigator frame. It loads each page's data on a
 * BackgroundWorker, saves through an abstract hook, builds the page's action menu, and applies the
 * rights manager's view, save and command permissions. A load runs LoadPage, then
 * LoadDataAsyncBegin on the dispatcher, LoadDataAsync on the worker,
 * LoadDataAsyncBw_WorkCompleted, LoadDataAsyncCompleteDelayed and finally LoadDataAsyncComplete. A
 * one-slot semaphore and the loadObject token are shared by the load, save, print and progress
 * code, so results of a superseded load are dropped. Tab items carrying a LoadContextId load
 * lazily, one context at a time, after the main load, and printing first loads every context still
 * unloaded. Closing or disposing runs Closed once, which detaches the worker and the menu, so
 * later loads and saves do nothing.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
namespace Priletra.Navigator;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using seltania.controlsWPF;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Images.Theming;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using ql = Raldero.Infrastructure;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ql2 = Raldero.Components;

public abstract class BasePageCore : ContentControl, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Parameters of the last navigation, stored by _ChangeParameter after NavigatedTo has run.
    /// Once set it is never null, because a null parameter list is replaced by an empty array.
    /// </summary>
    public object[] LastParameter;
    /// <summary>
    /// Holds the argument of a load that was requested while another load was busy or loading was
    /// not allowed. The running load is cancelled, and the completion path starts LoadPage with
    /// element 0 and then clears this field.
    /// </summary>
    private object[] DataLoadingReloadData;
    /// <summary>
    /// Set when a running load is cancelled and cleared when a new run starts. It is passed to
    /// LoadDataAsyncComplete as its Canceled flag and decides whether IsLoadedComplete becomes true
    /// after completion.
    /// </summary>
    internal bool _DataLoadingCanceled;
    /// <summary>
    /// Null in design mode, for pages built with the bool constructor, and after Closed. In that
    /// state RefreshData, SavePage and the posted part of LoadPage start nothing.
    /// </summary>
    private BackgroundWorker LoadDataAsyncBw;
    public PageManager Navigator;
    public PageFrame Frame;
    public DocumentPanel Tab;
    /// <summary>
    /// True once a full load has finished without cancellation, and set at once for a partial load
    /// of one tab context. Saving, printing and lazy tab loading on selection all wait for it.
    /// </summary>
    public bool IsLoadedComplete;
    private bool _IsLoading;
    /// <summary>
    /// One-slot gate around the load and save state: canSave, canLoad, BWStarted and the worker
    /// start. The completion path releases it around callbacks that may re-enter SavePage or
    /// LoadPage and takes it back afterwards, so each holder still owns it when its finally
    /// releases.
    /// </summary>
    private SemaphoreSlim LoadDataAsyncSmaphore = new SemaphoreSlim(1, 1);
    /// <summary>
    /// Decides in LoadPage what a load declined by LoadDataAsyncBegin leaves behind. True keeps
    /// IsLoadedComplete false; false marks the page complete. RefreshData sets it back to true when
    /// a forced refresh is skipped.
    /// </summary>
    public bool Init = true;

    /// <summary>
    /// While nonzero, saving, refreshing and closing are blocked (CanSavePage, RefreshData,
    /// ClosePage, canClose). Closed resets it to 0.
    /// </summary>
    protected int LockPageLoad;
    /// <summary>
    /// Counts LoadPage attempts since the last clean completion. The known reader exception is
    /// retried while the count is at most 5, so a load is tried up to six times before that
    /// exception reaches LoadDataAsyncComplete.
    /// </summary>
    private int KnownExceptionTryCount;
    /// <summary>
    /// Frame in which a postponed completion waits until the last running progress handler returns.
    /// </summary>
    private DispatcherFrame CompleteFrame;
    /// <summary>
    /// Number of ProgressChanged handlers that have not returned yet; changed only through
    /// Interlocked.
    /// </summary>
    private int ProgressChanging;

    public System.Collections.ObjectModel.ObservableCollection<object> ActionMenu { get; set; } = [];

    /// <summary>
    /// Bindings that currently have CantExecute attached. Keeping them here means the handler is
    /// added at most once, and it can be removed when the rights allow the command again or the
    /// page closes.
    /// </summary>
    private List<CommandBinding> CanceledBindings = [];
    /// <summary>
    /// Runs a RoutedEventHandler that is passed as the command parameter, logging its method name
    /// first. AddMenuItem uses it for items built from click handlers.
    /// </summary>
    public ICommand ClickCommand;
    private bool isModal;
    /// <summary>
    /// Set by LoadPage before LoadDataAsyncBegin is called. It is cleared when DoWork begins or
    /// when the load is declined, and while it is set LoadPage starts no other run.
    /// </summary>
    private bool BWStarted;
    /// <summary>
    /// Guards CompleteFrame and every decision based on ProgressChanging that the completion and
    /// progress handlers make against each other.
    /// </summary>
    private readonly Lock SyncCompleteFrame = new Lock();
    /// <summary>
    /// Retries a closing save that found no savable state yet. Each run calls SavePage as a closing
    /// save with the tuple's cancel flag, start time and attempt count.
    /// </summary>
    private DelayedProcess<Tuple<bool, DateTime?, int>> SaveLater;
    private bool _AllreadyClosed;
    public bool SuppressForceClosePageMessageWindow;
    protected bool _canClose = true;

    #region "Dependency Property Titel"
    //Events, die Ein DependencyProperty verwalten
    public static readonly DependencyProperty TitleProperty =
    DependencyProperty.Register("Title", typeof(string), typeof(BasePageCore), new FrameworkPropertyMetadata() { Inherits = true, DefaultValue = "Pagetitle" });

    public static readonly DependencyProperty AutoReloadProperty =
           DependencyProperty.Register("AutoReload", typeof(bool), typeof(BasePageCore), new PropertyMetadata(true));
    #endregion

    #region "Dependency Property HelpUrl"

    public static readonly DependencyProperty HelpUrlProperty =
               DependencyProperty.Register("HelpUrl", typeof(string), typeof(BasePageCore),
               new PropertyMetadata((PropertyChangedCallback)null));

    #endregion

    #region ViewModelKontext

    private ContentTab _InnerContentTab;
    /// <summary>
    /// Cleared by SavePage while it writes and by Closed. While it is false, LoadPage queues and
    /// cancels instead of starting a run.
    /// </summary>
    internal bool canLoad = true;
    /// <summary>
    /// Tab items grouped by LoadContextId, with one loading state per group. InnerContentTab fills
    /// it; completion, printing and ContentLoading read and update it.
    /// </summary>
    protected Dictionary<string, ContentTabItems> LoadableContentTabItems = [];

    #endregion ViewModelKontext

    private int _GroupID;

    /// <summary>
    /// Static delegate for Dispatcher.Invoke, so the completion work runs on the page's dispatcher
    /// with the page and its load token passed in as arguments.
    /// </summary>
    private static readonly LoadDataAsyncCompleteDel LoadDataAsyncCompleteD = LoadDataAsyncCompleteDelayed;
    /// <summary>
    /// Load token. LoadPage replaces it at every start and PartialdataLoaded sends it with progress
    /// data. Completion and progress handlers compare against it to drop results of a superseded
    /// run, and it also serves as the lock object during completion.
    /// </summary>
    private object loadObject = new object();
    /// <summary>
    /// Shared by all pages. Closed starts it, so GC.Collect runs through this delayed process after
    /// a page has been torn down.
    /// </summary>
    private static DelayedSubProcess StartGCLater = new DelayedSubProcess(ProcessExecutionMode.Overlapping,
        () => GC.Collect(),
        2000, 10000, false, DispatcherPriority.Normal);
    public bool disposedValue;
    // Routed Command
    protected readonly RoutedCommand ChangeRightsCommand = new RoutedCommand("#RightsWizard", typeof(BasePageCore));

    /// <summary>
    /// Sets up the click command, the delayed save retry and the Loaded/Unloaded hooks. The worker,
    /// and the page acting as its own DataContext, are created only outside the designer.
    /// </summary>
    protected BasePageCore()
    {
        PersmissionInfo = new PagePersmissionInfoViewModel(this);
        // The parameter is cast to RoutedEventHandler, so only items built from click handlers may
        // route through this command.
        ClickCommand = new ConditionCommand(Parameter =>
        {
            RoutedEventHandler clickedEventHandler = (RoutedEventHandler)Parameter;
            logClick(clickedEventHandler.Method.Name);
            clickedEventHandler(this, new RoutedEventArgs());
        }, null);
        SaveLater = new DelayedProcess<Tuple<bool, DateTime?, int>>(ProcessExecutionMode.Sequential, Daten =>
        {
            SavePage(Daten.Item1, true, Daten.Item2, Daten.Item3);
        }, 500, int.MaxValue, false, DispatcherPriority.SystemIdle);
        Loaded += BasePage_Loaded;
        Unloaded += BasePage_Unloaded;
        if (!DesignerProperties.GetIsInDesignMode(this))
        {
            // The page is its own DataContext, so bindings in its markup reach its properties
            // directly. InitializeActionMenu, IsModal and BasePage_Loaded test DataContext against
            // view-model interfaces.
            DataContext = this;
            // Both flags are required here: CancelAsync and ReportProgress throw on a worker that
            // does not support them.
            LoadDataAsyncBw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            LoadDataAsyncBw.DoWork += LoadDataAsyncBw_DoWork;
            LoadDataAsyncBw.ProgressChanged += LoadDataAsyncBw_ProgressChanged;
            LoadDataAsyncBw.RunWorkerCompleted += LoadDataAsyncBw_WorkCompleted;
        }
    }

    /// <summary>
    /// Creates no worker, commands, permission info or Loaded handlers, so loading and saving stay
    /// inert for a page built this way.
    /// </summary>
    protected BasePageCore(bool NeverCallInitializeComponent)
    {
    }

    public bool IsLoading
    {
        get { return _IsLoading; }
        // The setter may run on the worker thread or on the dispatcher. The change notification is
        // always posted to the dispatcher, so listeners see it only after the current dispatcher
        // work item finishes.
        set
        {
            _IsLoading = value;
            base.Dispatcher.BeginInvoke(new Action(() =>
    {
        PropChanged("IsLoading");
    }));
        }
    }

    /// <summary>
    /// Attaches CantExecute to every named routed command that the rights manager refuses. It does
    /// the same for every named command on a read-only page that has neither entry rights nor
    /// read-only commands. Commands that are allowed again lose the handler. Nothing happens
    /// without a rights manager.
    /// </summary>
    public virtual void CheckCommandRights(bool CommandbindingsAdded)
    {
        if (PageFrame.Manager.RightManager != null)
        {
            // InitializeActionMenu makes the same check, so whichever runs first binds the rights
            // command, and the page holds only one such binding. The command has a name, so the
            // loop below subjects it to the same rights test as any other command.
            if (!CommandBindings.OfType<CommandBinding>().Any(c => c.Command == ChangeRightsCommand))
            {
                CommandBindings.Add(new CommandBinding(ChangeRightsCommand, PageFrame.Manager.RightManager.ChangeRights, AllwaysExecute));
            }

            lock (CanceledBindings)
            {
                foreach (CommandBinding binding in CommandBindings.OfType<CommandBinding>().ToArray())
                {
                    // Commands with a blank name are never disabled. Example: on a read-only page
                    // with HasEntryRights and HasReadonlyCommands both false, every named command
                    // is disabled even when AllowCommand returns true.
                    if (binding.Command is RoutedCommand com && !string.IsNullOrWhiteSpace(com.Name) && ((_ReadOnly && !HasEntryRights && !HasReadonlyCommands) || !PageFrame.Manager.RightManager.AllowCommand(this, com)))
                    {
                        // The list check keeps CantExecute attached at most once per binding
                        // across repeated calls.
                        if (CanceledBindings.Contains(binding))
                            continue;
                        binding.CanExecute += CantExecute;
                        CanceledBindings.Add(binding);
                    }
                    else
                    {
                        if (CanceledBindings.Contains(binding))
                        {
                            CanceledBindings.Remove(binding);
                            binding.CanExecute -= CantExecute;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attached to the CanExecute of bindings that the rights or modal mode forbid; it reports
    /// false unconditionally.
    /// </summary>
    protected virtual void CantExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = false;
    }

    protected void AllwaysExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    public bool AutoReload
    {
        get { return (bool)GetValue(AutoReloadProperty); }
        set { SetValue(AutoReloadProperty, value); }
    }
    public string HelpUrl
    {
        get { return GetValue(HelpUrlProperty)?.ToString(); }
        set { SetValue(HelpUrlProperty, value); }
    }

    public abstract bool ActionMenuEnabled { get; }
    protected abstract void ActivateActionMenu();
    public abstract bool MustClose { get; }
    public abstract PageRightZuständigkeitart Zuständigkeitart { get; }
    /// <summary>
    /// Rebuilds the action menu from scratch while holding the ActionMenu lock: first the page's
    /// own or the model's items, then, when a rights manager exists, the rights binding and the
    /// administrative items. Calling it again replaces the whole menu.
    /// </summary>
    protected void InitializeActionMenu(ISupportsActionMenu actionMenuModel = null)
    {
        lock (ActionMenu)
        {
            ActionMenu.Clear();
            if (actionMenuModel != null)
            {
                ActivateActionMenu(actionMenuModel);
            }
            else
            {
                // Without a model, the subclass's ActivateActionMenu adds its items after the
                // default header. With a model, the private overload adds a close item and the
                // model's items instead.
                ActionMenu.Add(ActionHeaderItem.CreateDefaultHeader());
                ActivateActionMenu();
            }

            if (PageFrame.Manager.RightManager != null)
            {
                if (!CommandBindings.OfType<CommandBinding>().Any(c => c.Command == ChangeRightsCommand))
                {
                    CommandBindings.Add(new CommandBinding(ChangeRightsCommand, PageFrame.Manager.RightManager.ChangeRights, AllwaysExecute));
                }

                ISupportViewPermission page = DataContext as ISupportViewPermission;

                // A view permission whose Zuständigkeitsart is None is checked with its parent's
                // Zuständigkeitsart. hasSubrights is false when DataContext does not implement
                // ISupportViewPermission or lists no permissions.
                bool hasSubrights = page?.ViewPermissions != null && page.ViewPermissions.Any(x => PageFrame.Manager.RightManager.AllowChangeRights(x.IdNormalized, x.Zuständigkeitsart == PageRightZuständigkeitart.None ? x.Parent.Zuständigkeitsart : x.Zuständigkeitsart));
                ViewPermission permission = PageFrame.Manager.RightManager.GetViewPermission(GetType(), null);
                // Without a registered view permission for this page type, the check falls back to
                // the page itself. Setting IsAdmin to true also recomputes PersmissionInfo.
                IsAdmin = permission == null ? PageFrame.Manager.RightManager.AllowChangeRights(this) : PageFrame.Manager.RightManager.AllowChangeRights(permission);
                if (IsAdmin)
                {
                    ActionMenu.Add(new ActionHeaderItem("Administrative Aktionen"));
                    string name = GetType().Name;
                    // Pages named in PagesWithoutPagePermissions get no page-rights item, but can
                    // still get the sub-page item further down.
                    if (!PagesWithoutPagePermissions.Contains(name))
                    {
                        // The rights command receives the registered view permission as its
                        // parameter when there is one, otherwise the page itself.
                        AddMenuItem(ChangeRightsCommand, permission ?? (object)this, hasSubrights ? "Seiten-Berechtigungen" : "Berechtigungen...", Icons.Shield, false, IconColors.QlRedDark, IconColors.Transparent, true);
                    }

                    // These page type names get one more item, whose parameter selects a non-page
                    // rights mode instead of this page.
                    if (name == "KontaktePage" || name == "FilterConfigPage")
                    {
                        AddMenuItem(ChangeRightsCommand, IPageRightsManager.NonePageModus.Adressen, "Adressbücher-Berechtigungen", Icons.Shield, false, IconColors.QlYellowDark, IconColors.Transparent, true);
                    }
                    else if (name == "KontomanagerPage" || name == "OnlineBankingPage")
                    {
                        AddMenuItem(ChangeRightsCommand, IPageRightsManager.NonePageModus.Konten, "Konten-Berechtigungen", Icons.Shield, false, IconColors.QlYellowDark, IconColors.Transparent, true);
                    }
                }

                // Added without the admin check: any user allowed to change rights on at least one
                // sub-permission gets it. The parameter is a tuple of the page and its permission
                // source.
                if (hasSubrights)
                {
                    AddMenuItem(ChangeRightsCommand, (this, page), "Unterseiten-Berechtigungen", Icons.Shield, false, IconColors.QlRedDark, IconColors.Transparent, true);
                }
            }
        }
    }

    /// <summary>
    /// Builds the menu for a view model in this order: default header, a close item that saves, a
    /// separator, then the model's items. The close item is built from a click handler, so
    /// AddMenuItem adds it only when Navigator is set.
    /// </summary>
    private void ActivateActionMenu(ISupportsActionMenu actionMenuModel)
    {
        ActionMenu.Add(ActionHeaderItem.CreateDefaultHeader());
        this.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), @"Schließen", BasePageCore.Icons.CheckIcon, false, BasePageCore.IconColors.QlGreenDark, BasePageCore.IconColors.Transparent, false);
        ActionMenu.Add(ActionSeparatorItem.Create());

        if (actionMenuModel.ActionMenuItems == null)
            return;

        foreach (ActionItemBase actionItem in actionMenuModel.ActionMenuItems)
            ActionMenu.Add(actionItem);
    }

    /// <summary>
    /// Reads the handler that AddMenuItem stores in the item's Tag, logs its method name through
    /// logClick and invokes it with the original sender. Closed detaches this method from items
    /// that have no command.
    /// </summary>
    private void clickAction(object sender, RoutedEventArgs e)
    {
        RoutedEventHandler clickedEventHandler = (RoutedEventHandler)((FrameworkElement)sender).Tag;
        this.logClick(clickedEventHandler.Method.Name);
        clickedEventHandler(sender, e);
    }

    protected virtual void logClick(string Name)
    {
    }

    /// <summary>
    /// ClosePage(false) delegates to the Navigator when there is one; otherwise it runs a closing
    /// SavePage that saves.
    /// </summary>
    public virtual void CloseAndSaveActionMenu(object sender, RoutedEventArgs e)
    {
        ClosePage(false);
    }
    /// <summary>
    /// Same route as CloseAndSaveActionMenu, but the close is a cancelling one.
    /// </summary>
    public virtual void CancelActionMenu(object sender, RoutedEventArgs e)
    {
        ClosePage(true);
    }

    /// <summary>
    /// The enum overloads convert the icon to a resource key through GetIconResourceKey and each
    /// colour to the name of its first declared member. The string overloads pass keys through
    /// unchanged, and all of them forward to the ref overload. Example: Icons.Fertig with
    /// IconColors.Gruen gives the key "symbol-ok-small" (through CheckIcon) and the colour name
    /// "QlGreenDark".
    /// </summary>
    public ActionMenuItem AddMenuItem(RoutedEventHandler ClickEventHandler, string Header, BasePageCore.Icons Icon, bool BeginGroup = false, BasePageCore.IconColors Foreground = BasePageCore.IconColors.QlGreenDark, BasePageCore.IconColors Background = BasePageCore.IconColors.Transparent, bool ForceLoadInModal = false)
    {
        ICommand nullORcmd = null;
        object nullORobject = null;
        return this.AddMenuItem(ClickEventHandler, ref nullORcmd, ref nullORobject, Header, this.GetIconResourceKey(Icon), BeginGroup, FirstField(Foreground).Name, FirstField(Background).Name, ForceLoadInModal);
    }

    /// <summary>
    /// The string-icon overloads pass no colour names. With an icon, the foreground therefore
    /// becomes null and the background transparent.
    /// </summary>
    public ActionMenuItem AddMenuItem(RoutedEventHandler ClickEventHandler, string Header, string Icon = null, bool BeginGroup = false)
    {
        ICommand nullORcmd = null;
        object nullORobject = null;
        return this.AddMenuItem(ClickEventHandler, ref nullORcmd, ref nullORobject, Header, Icon, BeginGroup, null, null);
    }

    public ActionMenuItem AddMenuItem(ICommand Command, string Header, string Icon = null, bool BeginGroup = false)
    {
        RoutedEventHandler NULL = null;
        object nullORobject = null;
        return this.AddMenuItem(NULL, ref Command, ref nullORobject, Header, Icon, BeginGroup, null, null);
    }

    public ActionMenuItem AddMenuItem(ICommand Command, string Header, BasePageCore.Icons Icon, bool BeginGroup = false, BasePageCore.IconColors Foreground = IconColors.QlGreenDark, BasePageCore.IconColors Background = IconColors.Transparent, bool ForceLoadInModal = false)
    {
        RoutedEventHandler nullORatt = null;
        object nullORobject = null;
        return this.AddMenuItem(nullORatt, ref Command, ref nullORobject, Header, this.GetIconResourceKey(Icon), BeginGroup, FirstField(Foreground).Name, FirstField(Background).Name, ForceLoadInModal);
    }

    public ActionMenuItem AddMenuItem(ICommand Command, object CommandParameter, string Header, string Icon, bool BeginGroup = false, bool ForceLoadInModal = false)
    {
        RoutedEventHandler objNull = null;
        return this.AddMenuItem(objNull, ref Command, ref CommandParameter, Header, Icon, BeginGroup, null, null, ForceLoadInModal);
    }

    public ActionMenuItem AddMenuItem(ICommand Command, object CommandParameter, string Header, string Icon, string ForegroundResourcename, string BackgroundResourcename, bool BeginGroup = false, bool ForceLoadInModal = false)
    {
        RoutedEventHandler obj = null;
        return this.AddMenuItem(obj, ref Command, ref CommandParameter, Header, Icon, BeginGroup, ForegroundResourcename, BackgroundResourcename, ForceLoadInModal);
    }

    /// <summary>
    /// A command item in one colour (053's eM@w mailbox); a split button, a main item whose variants
    /// follow it, starts its own group in the menu.
    /// </summary>
    public ActionMenuItem AddMenuItem(ICommand Command, object CommandParameter, string Header, string Icon, string ForegroundResourcename, bool isSplitButton = false)
        => AddMenuItem(Command, CommandParameter, Header, Icon, ForegroundResourcename, null, isSplitButton);

    public ActionMenuItem AddMenuItem(ICommand Command, object CommandParameter, string Header, BasePageCore.Icons Icon, bool BeginGroup = false, BasePageCore.IconColors Foreground = IconColors.QlGreenDark, BasePageCore.IconColors Background = IconColors.Transparent, bool ForceLoadInModal = false)
    {
        RoutedEventHandler objNull = null;
        return this.AddMenuItem(objNull, ref Command, ref CommandParameter, Header, this.GetIconResourceKey(Icon), BeginGroup, FirstField(Foreground).Name, FirstField(Background).Name, ForceLoadInModal);
    }

    /// <summary>
    /// Builds one menu item; BeginGroup puts a separator in front of it. Command items get the
    /// command, the parameter and this page as target. Handler items route through ClickCommand,
    /// with the handler as both parameter and Tag. Handler items join ActionMenu only when
    /// Navigator is set, command items always do, and the item is returned either way.
    /// </summary>
    public ActionMenuItem AddMenuItem(RoutedEventHandler ClickEventHandler, ref ICommand Command, ref object CommandParameter, string Header, string Icon, bool BeginGroup, string Foreground, string Background, bool ForceLoadInModal = false)
    {
        if (BeginGroup)
        {
            this.ActionMenu.Add(Raldero.Components.ActionMenu.ActionSeparatorItem.Create());
        }

        ActionMenuItem am = new ActionMenuItem()
        {
            BeginGroup = BeginGroup,
            Header = Header,
            ForceLoadInModal = ForceLoadInModal
        };


        // Icon and colours are resolved only when an icon key is given. FindResource throws for a
        // missing key, so every key must exist in the page's resources or in a resource scope
        // above it.
        if (!string.IsNullOrWhiteSpace(Icon))
        {
            object IconRes = FindResource(Icon);
            am.Icon = IconRes;
            // Colours are looked up through LWKeyExtension keys. A null background name maps to a
            // transparent brush; a null foreground name leaves the item's foreground null.
            object Fgr = Foreground != null ? FindResource(new LWKeyExtension(Foreground)) : null;
            object Bgr = Background != null ? FindResource(new LWKeyExtension(Background)) : Brushes.Transparent;

            if (Fgr != null)
            {
                am.Foreground = (Brush)Fgr;
            }
            else
            {
                am.Foreground = null;
            }
            am.Background = (Brush)Bgr;
        }

        if (Command != null)
        {
            // In a modal page a command item is disabled unless LoadActionMenuInModal or
            // ForceLoadInModal is set: CantExecute is attached to the first binding for that
            // command. That binding is not entered in CanceledBindings, so CheckCommandRights does
            // not lift it.
            if (this.IsModal && !(this.LoadActionMenuInModal || ForceLoadInModal))
            {
                foreach (CommandBinding cb in this.CommandBindings)
                {
                    if (cb.Command == Command)
                    {
                        cb.CanExecute += this.CantExecute;
                        break;
                    }
                }
            }

            am.CommandTarget = this;
            am.CommandParameter = CommandParameter;
            am.Command = Command;
        }
        else
        {
            am.CommandParameter = ClickEventHandler;
            am.CommandTarget = this;
            am.Command = this.ClickCommand;
            am.Tag = ClickEventHandler;
        }

        if (this.Navigator != null || ClickEventHandler == null)
        {
            this.ActionMenu.Add(am);
        }

        return am;
    }

    /// <summary>
    /// Dependency property reads must happen on the owning thread. Off that thread the getter
    /// blocks in Dispatcher.Invoke until the dispatcher has read the value.
    /// </summary>
    public virtual string Title
    {
        get
        {
            string _Title = null;
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => { return _Title = GetValue(TitleProperty)?.ToString(); });
            }
            else
            {
                _Title = GetValue(TitleProperty)?.ToString();
            }
            return _Title;
        }
        set
        {
            SetValue(TitleProperty, value);
        }
    }

    public virtual string Programbereich
    {
        get
        {
            return Title;
        }
    }

    public event DataLoadingCanceledEventHandler DataLoadingCanceled;

    public delegate void DataLoadingCanceledEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Acts only while the worker is busy: it raises DataLoadingCanceled, flags the load as
    /// cancelled and asks the worker to stop. LoadDataAsync notices the request only if it checks
    /// CancellationPending.
    /// </summary>
    public virtual void OnDataLoadingCanceled()
    {
        if (LoadDataAsyncBw.IsBusy)
        {
            DataLoadingCanceled?.Invoke(this, EventArgs.Empty);
            _DataLoadingCanceled = true;
            LoadDataAsyncBw.CancelAsync();
        }
    }

    /// <summary>
    /// Runs on the worker thread. Every path leaves a three-element array in e.Result: the
    /// argument, a success flag, and the loaded data or the caught exception. Example: a load that
    /// throws yields { argument, false, exception }, and completion hands that exception to
    /// LoadDataAsyncComplete unless it is the retried reader exception.
    /// </summary>
    private void LoadDataAsyncBw_DoWork(object sender, DoWorkEventArgs e)
    {
        object localLoadDataAsync()
        {
            // The ref flag lets LoadDataAsync stop the run. When it comes back true, e.Cancel
            // makes the worker report Cancelled; completion then substitutes an empty result and
            // closes the page if MustClose is true.
            bool Cancel = e.Cancel;
            object result = LoadDataAsync(LoadDataAsyncBw, e.Argument, ref Cancel);
            e.Cancel = Cancel;
            return result;
        }
        try
        {
            System.Threading.Thread.CurrentThread.Name = "Priletra.life.LoadDataThread";

            if (LoadDataAsyncBw == null)
            {
                canSave = false;
                BWStarted = false;
                e.Result = new object[] { e.Argument, true, null };
                return;
            }

            try
            {
                // BWStarted goes back to false once the work has begun, because from here on
                // IsBusy keeps LoadPage from starting a second run. canSave stays false until
                // completion sets it again.
                LoadDataAsyncSmaphore.Wait();
                canSave = false;
                BWStarted = false;
            }
            finally
            {
                LoadDataAsyncSmaphore.Release();
            }

            // A cancellation requested before the load callback starts ends the work with a
            // success flag and no data.
            if (LoadDataAsyncBw == null || LoadDataAsyncBw.CancellationPending)
            {
                e.Result = new object[] { e.Argument, true, null };
                return;
            }

            e.Result = new object[] { e.Argument, true, localLoadDataAsync() };
        }
        catch (Exception ex)
        {
            e.Result = new object[] { e.Argument, false, ex };
        }
    }

    /// <summary>
    /// Runs on the dispatcher when the worker finishes. It takes the load gate, passes the result
    /// to LoadDataAsyncCompleteDelayed, and then updates the tab contexts or starts the selected
    /// tab's load.
    /// </summary>
    private void LoadDataAsyncBw_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        using (SyncCompleteFrame.EnterScope())
        {
            // The count can be above zero here only while a progress handler has not returned, for
            // example one that pumps the dispatcher and lets this completion run inside it. The
            // completion is then postponed: a pool thread waits in CompleteFrame until the last
            // progress handler ends the frame, then posts this handler back to the dispatcher,
            // where the check repeats.
            if (ProgressChanging > 0)
            {
                Task.Run(() =>
                {
                    try
                    {
                        using (SyncCompleteFrame.EnterScope())
                        {
                            if (ProgressChanging > 0)
                            {
                                CompleteFrame = new DispatcherFrame();
                            }
                        }
                        if (CompleteFrame != null)
                        {
                            // Checked again before waiting, so the wait is skipped when the last
                            // handler returned after the frame was created.
                            if (ProgressChanging > 0)
                            {
                                Dispatcher.PushFrame(CompleteFrame);
                            }
                            CompleteFrame = null;
                        }
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            LoadDataAsyncBw_WorkCompleted(sender, e); 
                        }));
                    }
                    catch (TaskCanceledException)
                    {
                    }
                });
                return;
            }
        }
        // From here on the completion holds the load gate. The finally releases it only when it is
        // still taken, because LoadDataAsyncCompleteDelayed releases and retakes it around its
        // callbacks.
        LoadDataAsyncSmaphore.Wait();
        try
        {
            lock (loadObject)
            {
                try
                {
                    // On cancellation the page becomes savable again at once. When MustClose
                    // reports true, the page closes without saving before the completion callback
                    // runs.
                    if (e.Cancelled)
                    {
                        IsLoading = false;
                        canSave = true;
                        if (MustClose)
                        {
                            ClosePage(true);
                        }
                    }

                    // Reading e.Result of a cancelled run throws, so a cancelled run is passed on
                    // as { null, false, null }: no argument, no data and no exception.
                    Dispatcher.Invoke(LoadDataAsyncCompleteD, LoadDataAsyncBw, e.Cancelled, e.Cancelled ? new object[3] { null, false, null } : e.Result, this, loadObject);
                }
                catch (TargetInvocationException)
                {
                    IsLoading = false;
                    canSave = true;
                    Mouse.OverrideCursor = null;
                    if (DataLoadingReloadData != null)
                    {
                        object[] reloadData = DataLoadingReloadData;
                        DataLoadingReloadData = null;
                        KnownExceptionTryCount = 0;
                        LoadPage(reloadData[0]);
                    }
                }
                // A cancelled run carries no argument, so it always takes the full-load branch
                // below.
                var param = e.Cancelled ? null : ((object[])e.Result)[0];
                // A partial load updates only its own context: Loaded after success, NotLoaded
                // after cancellation. In both cases its tab items stop showing busy.
                if (param is LoadDataContextParamters lp)
                {
                    LoadableContentTabItems[lp.ContextId].LoadingState = e.Cancelled ? ContentLoadingState.NotLoaded : ContentLoadingState.Loaded;
                    LoadableContentTabItems[lp.ContextId].SetIsBusy(false);
                }
                else
                {
                    // After a full load, every context is marked NotLoaded again and loses its
                    // busy state, except the context of the selected tab, which ContentLoading
                    // then starts. When the selected tab has no context id, no busy state is
                    // cleared here. Example: with contexts "a" and "b" and the tab of "b"
                    // selected, "a" becomes idle and unloaded, while "b" stays busy and reloads
                    // with LoadDataContextParamters("b").
                    foreach (var item in LoadableContentTabItems.Keys.ToArray())
                    {
                        LoadableContentTabItems[item].LoadingState = ContentLoadingState.NotLoaded;
                        var lpi = InnerContentTab?.SelectedItem as ContentTabItem;
                        if (lpi != null && !string.IsNullOrWhiteSpace(lpi.LoadContextId))
                        {
                            if (item != (lpi.LoadContextId ?? ""))
                            {
                                LoadableContentTabItems[item].SetIsBusy(false);
                            }
                        }
                    }
                    var cti = InnerContentTab?.SelectedItem as ContentTabItem;
                    if (cti != null)
                    {
                        ContentLoading(cti.LoadContextId);
                    }
                }
            }
        }
        finally
        {
            if (LoadDataAsyncSmaphore.CurrentCount == 0)
            {
                LoadDataAsyncSmaphore.Release();
            }
        }
    }

    private delegate void LoadDataAsyncCompleteDel(BackgroundWorker LoadDataAsyncBw, bool Cancelled, object[] Result, BasePageCore page, object loadObject);

    /// <summary>
    /// Runs on the dispatcher with the load gate held. Order of work: classify the exception, call
    /// LoadDataAsyncComplete, reset IsLoading, pick up a queued reload, refresh the read-only
    /// state, continue printing or reset the cursor, restart a load if needed, requery commands,
    /// and allow saving again.
    /// </summary>
    private static void LoadDataAsyncCompleteDelayed(BackgroundWorker LoadDataAsyncBw, bool Cancelled, object[] Result, BasePageCore page, object loadObject)
    {
        lock (loadObject)
        {
            // A token that no longer equals the page's current loadObject belongs to a superseded
            // run, whose result is ignored entirely.
            if (page?.LoadDataAsyncSmaphore != null && loadObject == page.loadObject)
            {
                object[] loadpagecheck = null;
                var Ex = (bool)Result[1] ? null : (Exception)Result[2];
                // Retried instead of reported while KnownExceptionTryCount is at most 5: an
                // exception whose type is named EntityCommandExecutionException, thrown in
                // HandleReaderException and wrapping an InvalidOperationException from
                // TryReadInternal with no further inner exception. The same pattern is also
                // recognised when it arrives inside a TargetInvocationException.
                if (Ex != null && page.KnownExceptionTryCount <= 5)
                {
                    if (Ex.GetType().Name == "EntityCommandExecutionException" && Ex.InnerException != null && Ex.TargetSite.Name == "HandleReaderException" && Ex.InnerException is InvalidOperationException && Ex.InnerException.TargetSite.Name == "TryReadInternal" && Ex.InnerException.InnerException == null || Ex is TargetInvocationException && Ex.InnerException?.InnerException != null && Ex.InnerException.GetType().Name == "EntityCommandExecutionException" && Ex.InnerException.TargetSite.Name == "HandleReaderException" && Ex.InnerException.InnerException is InvalidOperationException && Ex.InnerException.InnerException.TargetSite.Name == "TryReadInternal" && Ex.InnerException.InnerException.InnerException == null)
                    {
                        loadpagecheck = Result;
                    }
                }
                // The gate is released while LoadDataAsyncComplete runs, so the callback can save
                // or reload. It is taken back before the shared state is touched again.
                page.LoadDataAsyncSmaphore.Release();
                if (loadpagecheck == null)
                {
                    // A false return from LoadDataAsyncComplete asks for the same argument to be
                    // loaded again. A true return marks the page complete unless the load was
                    // cancelled.
                    if (!page.LoadDataAsyncComplete(LoadDataAsyncBw, Result[0], (bool)Result[1] ? Result[2] : null, Ex, page._DataLoadingCanceled))
                    {
                        loadpagecheck = Result;
                    }
                    else
                    {
                        page.IsLoadedComplete = !page._DataLoadingCanceled;
                    }
                }
                else
                {
                    // A run that is about to be retried still gets its callback, with no exception
                    // and the Canceled flag set.
                    page.LoadDataAsyncComplete(LoadDataAsyncBw, Result[0], (bool)Result[1] ? Result[2] : null, null, true);
                }
                page.LoadDataAsyncSmaphore.Wait();
                page.IsLoading = false;
                // A load requested while this one ran takes precedence over any retry and restarts
                // the retry count.
                if (page.DataLoadingReloadData != null)
                {
                    loadpagecheck = page.DataLoadingReloadData;
                    page.DataLoadingReloadData = null;
                    page.KnownExceptionTryCount = 0;
                }
                page.IsReadOnlyHasChanged();

                // While printing, PrintPage loads the next unloaded context or, once none remain,
                // prints, and the wait cursor is kept. Otherwise the cursor is reset here.
                if (page.IsPrintLoading)
                {
                    page.LoadDataAsyncSmaphore.Release();
                    page.PrintPage();
                    page.LoadDataAsyncSmaphore.Wait();
                }
                else
                {
                    Mouse.OverrideCursor = null;
                }
                // A clean completion resets the retry counter; a retried or reloaded one keeps
                // counting.
                if (loadpagecheck == null)
                {
                    page.KnownExceptionTryCount = 0;
                }
                // LoadPage only posts the restart to the dispatcher, so the new run begins after
                // this completion has finished.
                if (loadpagecheck != null)
                {
                    page.LoadDataAsyncSmaphore.Release();
                    page.LoadPage(loadpagecheck[0]);
                    page.LoadDataAsyncSmaphore.Wait();
                }
                // Forces command states to be re-evaluated, since canSave, IsLoading and the
                // read-only state have just changed.
                CommandManager.InvalidateRequerySuggested();
                page.canSave = true;
            }
        }
    }
    /// <summary>
    /// Shows a message and stops while a print is already pending, or while data is loading or
    /// incomplete, unless OverrideLoadingState is set. Otherwise it stores the preview and design
    /// flags and hands over to the private PrintPage, which loads missing contexts before printing.
    /// </summary>
    public void PrintPage(bool Preview, bool Design, bool OverrideLoadingState = false)
    {
        lock (this)
        {
            if (this.IsPrintLoading)
            {
                Msg.Show("Drucken", "Drucken nicht möglich", "Es wurde bereits ein Druck gestartet. Bitte warten Sie, bis die zum Druck benötigten Daten nachgeladen worden sind.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, null);
                return;
            }

            if (!OverrideLoadingState && (this.IsLoading || !this.IsLoadedComplete))
            {
                Msg.Show("Drucken", "Drucken noch nicht möglich", "Es sind noch keine bzw. nicht alle Daten geladen worden. Bitte warten Sie mit dem Druck, bis der Ladevorgang abgeschlossen ist und versuchen Sie es noch einmal.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, null);
                return;
            }

            this.IsPrintLoading = true;
            Mouse.OverrideCursor = Cursors.Wait;
            // Load steps set Mouse.OverrideCursor to null. This idle-priority call sets the wait
            // cursor again if the print is still pending by then.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsPrintLoading)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }
            }), DispatcherPriority.SystemIdle);
            this.IsPrintingPreview = Preview;
            this.IsPrintingDesign = Design;
            this.PrintPage();
        }
    }
    private bool IsPrintLoading;
    private bool IsPrintingPreview;
    private bool IsPrintingDesign;
    public virtual void Print(bool Preview, bool Design)
    {
    }

    /// <summary>
    /// Loads a context still marked NotLoaded and returns; that load's completion calls this method
    /// again, so contexts load one at a time until none remains, and then Print runs with the
    /// stored flags. Example: with "a" loaded and "b", "c" not loaded, the first call loads "b",
    /// its completion loads "c", and the completion after that prints.
    /// </summary>
    private void PrintPage()
    {
        string loadPage = LoadableContentTabItems.Where(x => x.Value.LoadingState == ContentLoadingState.NotLoaded).Select(x => x.Key).FirstOrDefault();
        if (loadPage != null)
        {
            ContentLoading(loadPage);
            return;
        }

        this.IsPrintLoading = false;
        Mouse.OverrideCursor = null;

        Print(IsPrintingPreview, IsPrintingDesign);
    }
    /// <summary>
    /// Stops the current load and discards any queued reload. It calls CancelAsync on the worker,
    /// so the worker must still exist, which Dispose checks before calling.
    /// </summary>
    public void CancelLoad()
    {
        Mouse.OverrideCursor = null;
        DataLoadingReloadData = null;
        _DataLoadingCanceled = true;
        LoadDataAsyncBw.CancelAsync();
    }

    /// <summary>
    /// Also sets ReturnDialogResult on a view model that implements ISupportDialogResult.
    /// AddMenuItem reads IsModal when an item is built, so the modal rule reaches only items added
    /// after it is set.
    /// </summary>
    public bool IsModal
    {
        get
        {
            return this.isModal;
        }
        set
        {
            this.isModal = value;
            if (this.DataContext is ISupportDialogResult vm)
            {
                vm.ReturnDialogResult = value;
            }
        }
    }

    public bool LoadActionMenuInModal { get; set; }

    /// <summary>
    /// Cleared while a load starts or runs, and set again on completion, on cancellation or when a
    /// load is declined. SavePage writes page data only while it is true, unless
    /// OverridesCanSaveCheck is given.
    /// </summary>
    private bool canSave = false;
    /// <summary>
    /// Checks view rights (modal pages skip the check), sets IsLoading and posts the actual start
    /// to the dispatcher at Render priority. That path always returns true, so the result does not
    /// tell whether a run started. A page the user may not view is closed instead.
    /// </summary>
    private bool LoadPage(object Argument = null)
    {
        try
        {
            if (IsModal || PageFrame.Manager.RightManager == null || PageFrame.Manager.RightManager.AllowViewPage(this))
            {
                IsLoading = true;

                // If the gate is taken when the posted action runs, LoadPage is called again from
                // a pool thread and posts a fresh attempt. This repeats until the gate is free.
                base.Dispatcher.BeginInvoke(new Action<object>(_ =>
                {
                    if (LoadDataAsyncSmaphore.CurrentCount == 0)
                    {
                        Task.Run(() => LoadPage(Argument));
                        return;
                    }
                    try
                    {
                        LoadDataAsyncSmaphore.Wait();
                        if (LoadDataAsyncBw != null)
                        {
                            // Counted on every attempt, including attempts that end up cancelling
                            // a running load.
                            KnownExceptionTryCount++;
                            // A new run starts only when loading is allowed, the worker is idle
                            // and no other start is in progress. Otherwise the running load is
                            // cancelled and this argument is queued in DataLoadingReloadData for
                            // the completion path.
                            if (canLoad && !LoadDataAsyncBw.IsBusy && !BWStarted)
                            {
                                BWStarted = true;
                                canSave = false;
                                lock (loadObject)
                                {
                                    // A fresh token makes late progress reports and completions of
                                    // earlier runs unmatchable.
                                    loadObject = new object();
                                }
                                if (LoadDataAsyncBegin(Argument))
                                {
                                    DataLoadingReloadData = null;
                                    _DataLoadingCanceled = false;
                                    // A partial load for one context leaves the page counted as
                                    // complete. A full load clears that flag and marks every
                                    // context's tab items busy until completion.
                                    IsLoadedComplete = Argument is LoadDataContextParamters;
                                    if (!IsLoadedComplete)
                                    {
                                        foreach (var tabitems in LoadableContentTabItems.Keys.ToArray())
                                        {
                                            LoadableContentTabItems[tabitems].SetIsBusy(true);
                                        }
                                    }
                                    LoadDataAsyncBw.RunWorkerAsync(Argument);
                                }
                                else
                                {
                                    // A load declined by LoadDataAsyncBegin ends immediately, and
                                    // Init decides whether the page then counts as complete.
                                    if (Init)
                                    {
                                        Mouse.OverrideCursor = null;
                                        IsLoadedComplete = false;
                                        IsLoading = false;
                                        BWStarted = false;
                                        canSave = true;
                                    }
                                    else
                                    {
                                        Mouse.OverrideCursor = null;
                                        IsLoadedComplete = true;
                                        IsLoading = false;
                                        BWStarted = false;
                                        canSave = true;
                                    }
                                }
                            }
                            else
                            {
                                Mouse.OverrideCursor = null;
                                IsLoading = false;
                                DataLoadingReloadData = new object[] { Argument };
                                _DataLoadingCanceled = true;
                                LoadDataAsyncBw.CancelAsync();
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = null;
                            IsLoading = false;
                        }
                    }
                    finally
                    {
                        LoadDataAsyncSmaphore.Release();
                    }
                }), DispatcherPriority.Render, new object[] { Argument });
                return true;
            }
            else
            {
                // ClosePage returns false when LockPageLoad is nonzero or when a Navigator handles
                // the close. In either case the cancelling close is tried as well.
                if (!ClosePage(false))
                    ClosePage(true);
                return true;
            }
        }
        catch (TargetInvocationException)
        {
            return false;
        }
    }

    public virtual bool CanSavePage() => LockPageLoad == 0;
    /// <summary>
    /// Saves only when all of these hold: the worker exists, the page is complete and unlocked (or
    /// OverridesCanSaveCheck is set), the page is not read-only, and the rights manager allows
    /// saving. Otherwise it returns true without doing anything. The result is false only when
    /// SavePageData reports false.
    /// </summary>
    public bool SavePage(bool Cancel = false, bool Closing = false, DateTime? Canceltime = null, int Canceliter = 0, bool OverridesCanSaveCheck = false, bool forceRefresh = false, bool suppressResetDataContext = false)
    {
        bool result = true;
        if (LoadDataAsyncBw != null && (IsLoadedComplete && LockPageLoad == 0 || OverridesCanSaveCheck) && !IsReadOnly && (this.Navigator?.RightManager?.AllowSavePage(this) ?? true))
        {
            // On the UI thread with the semaphore taken, waiting would deadlock, so the save is
            // re-posted at SystemIdle through SaveOnClosing. That retry always runs as a closing save.
            if (Application.Current?.Dispatcher?.CheckAccess() == true && (LoadDataAsyncSmaphore?.CurrentCount ?? 0) == 0)
            {
                this.Dispatcher?.BeginInvoke((Func<bool, bool>)SaveOnClosing, DispatcherPriority.SystemIdle, Cancel);
            }
            else
            {
                // Off the UI thread, or when the gate is free, the save waits for the gate and
                // blocks until a running load's holder releases it.
                LoadDataAsyncSmaphore?.Wait();
                try
                {
                    bool ldpd = canLoad;
                    if (canSave || OverridesCanSaveCheck)
                    {
                        // canLoad is cleared while saving, so LoadPage queues and cancels instead
                        // of starting a run. Afterwards it is restored to its previous value.
                        canLoad = false;
                        if (!(this.Navigator?.RightManager?.AllowViewPage(this) ?? true))
                        {
                            // A page that may no longer be viewed is closed without saving. During
                            // a closing save nothing more happens here.
                            if (!Closing)
                            {
                                LoadDataAsyncSmaphore?.Release();
                                ClosePage(true);
                                LoadDataAsyncSmaphore?.Wait();
                            }
                        }
                        else
                        {
                            result = SavePageData(Cancel, Closing, OverridesCanSaveCheck);
                        }
                        canLoad = ldpd;
                        // A non-closing save reloads the data afterwards (unless suppressResetDataContext
                        // keeps the data an open editor is bound to). _canClose is false
                        // during the refresh so the page is not closed while it reloads.
                        if (!Closing && !suppressResetDataContext)
                        {
                            this._canClose = false;
                            LoadDataAsyncSmaphore?.Release();
                            this.RefreshData(ForceRefresh: forceRefresh);
                            LoadDataAsyncSmaphore?.Wait();
                            this._canClose = true;
                        }
                    }
                    else if (Closing)
                    {
                        // A closing save that found no savable state is retried through SaveLater
                        // only when a start time is given; ClosePage never passes one.
                        if (Canceltime != null)
                        {
                            // Retries continue while fewer than 10 attempts were made or less than
                            // 30 seconds have passed. Example: attempt 12 after 20 s still
                            // retries; attempt 12 after 40 s stops.
                            if (Canceliter < 10 || (DateTime.Now - Canceltime.Value).TotalSeconds < 30)
                            {
                                this.SaveLater.StartWith(Tuple.Create(Cancel, Canceltime, Canceliter + 1));
                            }
                        }
                    }
                }
                finally
                {
                    LoadDataAsyncSmaphore?.Release();
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Adapter matching Func&lt;bool, bool&gt; for the posted deferred save. It always runs a
    /// closing save with no retry data.
    /// </summary>
    private bool SaveOnClosing(bool ToCancel) => SavePage(ToCancel, true, null, 0);
    /// <summary>
    /// Writes the page's data. It is called with the gate held and canLoad cleared, and its result
    /// becomes SavePage's result.
    /// </summary>
    protected abstract bool SavePageData(bool Cancel, bool Closing = false, bool OverridesCanSaveCheck = false);

    /// <summary>
    /// Tears the page down at most once, through Dispose or DisposeSync. Afterwards the page has no
    /// worker, no menu, no tab hook and no command bindings.
    /// </summary>
    private void Closed()
    {
        if (_AllreadyClosed)
        {
            return;
        }
        _AllreadyClosed = true;

        // With the handlers detached and the field null, late worker events reach no page code,
        // and RefreshData, SavePage and LoadPage find no worker.
        if (LoadDataAsyncBw != null)
        {
            if (LoadDataAsyncBw != null)
            {
                LoadDataAsyncBw.DoWork -= LoadDataAsyncBw_DoWork;
                LoadDataAsyncBw.ProgressChanged -= LoadDataAsyncBw_ProgressChanged;
                LoadDataAsyncBw.RunWorkerCompleted -= LoadDataAsyncBw_WorkCompleted;
                LoadDataAsyncBw.CancelAsync();
                LoadDataAsyncBw = null;
            }
            canLoad = false;
            canSave = false;
        }
        // Removes the CantExecute handlers that CheckCommandRights attached.
        foreach (var command in this.CanceledBindings.ToList())
        {
            this.CanceledBindings.Remove(command);
            command.CanExecute -= CantExecute;
        }

        // Menu and tab teardown touch UI objects, so they run synchronously on the page's
        // dispatcher: handler items lose clickAction, command items lose their command, then the
        // menu is emptied and the tab selection hook removed.
        base.Dispatcher.Invoke(new Action(() =>
        {
            foreach (var item in ActionMenu.OfType<ActionMenuItem>())
            {
                if (item.Command == null)
                {
                    item.Click -= clickAction;
                }
                else
                {
                    item.Command = null;
                }
            }
            ActionMenu.Clear();
            RemoveContentLoading();
        }));
        LockPageLoad = 0;
        try
        {
            base.Dispatcher.Invoke(new Action(() =>
            {
                Clear();
            }));
        }
        catch (Exception)
        {
            //Dispatcher was underlaying shutdown
        }
        finally
        {
            base.Dispatcher.Invoke(new Action(() =>
            {
                base.CommandBindings.Clear();
            }));
        }
        // Collection is scheduled through the shared delayed process, not run inline.
        StartGCLater.Start();
    }
    protected virtual void Clear()
    {

    }

    /// <summary>
    /// Does nothing and returns false while LockPageLoad is nonzero. With a Navigator the close is
    /// delegated and false is returned. Without one, the result is that of a closing SavePage,
    /// which is true unless SavePageData fails.
    /// </summary>
    public bool ClosePage(bool Cancel)
    {
        if (LockPageLoad == 0)
        {
            if (this.Navigator != null)
            {
                this.Navigator.ClosePage(this, Cancel);
            }
            else
            {
                return SavePage(Cancel, true);
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the EnumIcon key of the first declared member with this value, or that member's name
    /// when it has no attribute. Attributes on later aliases are never read: Icons.Zurück resolves
    /// to LinkFromIcon and uses its key. Example: Icons.Look has the value of eye, which has no
    /// attribute, so the key is "eye".
    /// </summary>
    private string GetIconResourceKey(Icons Icon)
    {
        var field = FirstField(Icon);
        return field.GetCustomAttribute<EnumIconAttribute>()?.TemplateRessourceKey ?? field.Name;
    }

    // Icons and IconColors have several names for one value: the first declared one is the key.
    private static FieldInfo FirstField(Enum value)
        => value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.GetValue(null).Equals(value));

    #region "Neue Seiten erzeugen"
    /// <summary>
    /// The members up to History have distinct values, and every later member is an alias of one of
    /// them. Members without EnumIcon use their own name as resource key, so FindResource in
    /// AddMenuItem needs a resource of that name.
    /// </summary>
    public enum Icons
    {
        [EnumIcon("symbol-refresh-small")]
        UpdateIcon,
        [EnumIcon("symbol-ok-small")]
        CheckIcon,
        TAccountIcon,
        [EnumIcon("symbol-cancel-small")]
        CloseIcon,
        [EnumIcon("symbol-add-small")]
        AddIcon,
        [EnumIcon("tool-pencil-filled-small")]
        EditIcon,
        [EnumIcon("document-color-blue-edit-small")]
        EditMainIcon,
        [EnumIcon("printer-small")]
        PrintIcon,
        [EnumIcon("symbol-refresh-small")]
        RefreshIcon,
        eye,
        [EnumIcon("trash-small")]
        DeleteIcon,
        [EnumIcon("link-arrow-left-2-small")]
        LinkFromIcon,
        [EnumIcon("link-arrow-right-2-small")]
        LinkToIcon,
        [EnumIcon("gear-small")]
        SettingsIcon,
        [EnumIcon("clipboard-copy-add-filled-small")]
        CopyIcon,
        [EnumIcon("button-help-small")]
        HelpIcon,
        [EnumIcon("magic-wand-small")]
        WizardIcon,
        [EnumIcon("mail-small")]
        MailSend,
        [EnumIcon("mail-forward-small")]
        MailForward,
        [EnumIcon("mail-reply-small")]
        MailReply,
        [EnumIcon("mail-reply-all-small")]
        MailReplyAll,
        [EnumIcon("mail-small")]
        MailNew,
        MailSent,
        FolderView,
        ScopeIcon,
        Adressbuch,
        [EnumIcon("save-small")]
        SaveIcon,
        [EnumIcon("clipboard-cut-small")]
        Cut,
        [EnumIcon("folder-filled-small")]
        Folder,
        [EnumIcon("folder-filled-add-small")]
        FolderAdd,
        [EnumIcon("folder-open-filled-small")]
        FolderOpened,
        [EnumIcon("trash-small")]
        FolderDelete,
        [EnumIcon("rename-small")]
        FolderRename,
        [EnumIcon("document-add-small")]
        FileAdd,
        [EnumIcon("clipboard-copy-small")]
        FileCopy,
        [EnumIcon("clipboard-cut-small")]
        FileCutout,
        [EnumIcon("trash-small")]
        FileDel,
        [EnumIcon("document-edit-small")]
        FileEdit,
        [EnumIcon("clipboard-paste-small")]
        FileInto,
        [EnumIcon("rename-small")]
        FileRename,
        DocAdd,
        DocVorlageAdd,
        [EnumIcon("security-settings-small")]
        Shield,
        [EnumIcon("EmawLogo-small")]
        MailEmaw,
        [EnumIcon("tool-pencil-small")]
        Pen,
        [EnumIcon("calc-small")]
        CalcIcon,
        SyncIcon,
        [EnumIcon("padlock-filled-small")]
        LockIcon,
        [EnumIcon("padlock-open-filled-small")]
        UnlockedIcon,
        [EnumIcon("button-remove-small")]
        IgnoreIcon,
        CalendarDownloadIcon,
        CalendarUploadIcon,
        OutlookIcon,
        OutlookDarkIcon,
        PersonIcon,
        History,
        // Names used by the 053 pages for the icons above (same values, same icon keys).
        [EnumIcon("symbol-cancel-small")]
        Close = CloseIcon,
        [EnumIcon("symbol-cancel-small")]
        Cancel = CloseIcon,
        [EnumIcon("symbol-cancel-small")]
        Discard = CloseIcon,
        [EnumIcon("link-arrow-left-2-small")]
        Zurück = LinkFromIcon,
        [EnumIcon("button-remove-small")]
        Block = IgnoreIcon,
        [EnumIcon("tool-pencil-filled-small")]
        Edit = EditIcon,
        [EnumIcon("symbol-add-small")]
        Add = AddIcon,
        [EnumIcon("symbol-add-small")]
        New = AddIcon,
        [EnumIcon("symbol-add-small")]
        Plus = AddIcon,
        [EnumIcon("trash-small")]
        Delete = DeleteIcon,
        [EnumIcon("save-small")]
        Save = SaveIcon,
        [EnumIcon("save-small")]
        Speichern = SaveIcon,
        [EnumIcon("clipboard-copy-add-filled-small")]
        Copy = CopyIcon,
        [EnumIcon("clipboard-copy-add-filled-small")]
        Duplicate = CopyIcon,
        // further icon names 053's pages use, each shown as the nearest icon above
        Fertig = CheckIcon,
        Minus = IgnoreIcon,
        ADD = AddIcon,
        AayAdd = AddIcon,
        AayAddLarge = AddIcon,
        AayEditSmall = EditIcon,
        Abbrechen = CloseIcon,
        About = HelpIcon,
        ActionMenuCancel = CloseIcon,
        ActionMenuSave = SaveIcon,
        AddFileToCategory = AddIcon,
        AddItem = AddIcon,
        AddNew = AddIcon,
        AddNew_Small = AddIcon,
        AddProspect = AddIcon,
        Aktivierung = CheckIcon,
        AnalysisPage = eye,
        Andere_16x = EditMainIcon,
        Anlage = AddIcon,
        Anlegen = AddIcon,
        Annotation = FileEdit,
        Anzeigen = eye,
        ArrowBack = LinkFromIcon,
        ArrowLeft = LinkFromIcon,
        ArrowRight = LinkToIcon,
        Auge = eye,
        AyaEditsmall = EditIcon,
        B16_add_user = AddIcon,
        B16_person_add = AddIcon,
        B16_users = PersonIcon,
        Back = LinkFromIcon,
        BackArchive = Folder,
        Bearbeiten = EditIcon,
        BecSave = SaveIcon,
        Beenden = CloseIcon,
        BlueEdit = EditIcon,
        BtnClose = CloseIcon,
        CLOSE = CloseIcon,
        Calendar = History,
        Cancel1 = CloseIcon,
        CancelDisk = CloseIcon,
        CancelOutline = CloseIcon,
        Cancel_Small = CloseIcon,
        Check = CheckIcon,
        CheckFormatIX16 = CheckIcon,
        ClearGray = CloseIcon,
        CleverReach = EditMainIcon,
        Clock = History,
        Cog = SettingsIcon,
        CommunicationText = MailSend,
        Configuration = SettingsIcon,
        Connection_25x25 = EditMainIcon,
        CopyToOtherCategory = CopyIcon,
        CreateIcon = AddIcon,
        Cross = CloseIcon,
        Cross2 = CloseIcon,
        Dashboard = eye,
        Data = FileEdit,
        Datei = FileEdit,
        Del = DeleteIcon,
        Delete1 = DeleteIcon,
        DeleteDataSource = DeleteIcon,
        DeleteEntry = DeleteIcon,
        DeleteItem = DeleteIcon,
        DeleteObject = DeleteIcon,
        Delete_25x25 = DeleteIcon,
        DirectoryNew = AddIcon,
        Doc_signed = FileEdit,
        Document = FileEdit,
        Dollar = CalcIcon,
        Dollar1 = CalcIcon,
        DownloadGreen = LinkToIcon,
        DuplicateData = CopyIcon,
        DuplicateInDifferentCategory = CopyIcon,
        EDIT = EditIcon,
        Edit1 = EditIcon,
        EditEntry = EditIcon,
        Email = MailSend,
        EmawArbeitsagenturMitarbeiter = PersonIcon,
        Entry = FileEdit,
        Excel = CalcIcon,
        Exclamation = HelpIcon,
        ExecFontIColorXIX16 = EditMainIcon,
        Exit = CloseIcon,
        Exit_25x25 = CloseIcon,
        FaktuDelivery = MailSend,
        FaktuSendMail = MailSend,
        File_Close_Complete = CloseIcon,
        Files = FileEdit,
        Filter1 = FileEdit,
        Flow_25x25 = EditMainIcon,
        GreenPrint = PrintIcon,
        GroupAdd = AddIcon,
        HeaderBackArrow = LinkFromIcon,
        HeaderLeft = LinkFromIcon,
        HeaderRight = LinkToIcon,
        Hinzufügen2 = AddIcon,
        Home = EditMainIcon,
        Icon15_1 = FileEdit,
        Icon15_24 = FileEdit,
        IconAdd = AddIcon,
        IconClose = CloseIcon,
        IconDelete = DeleteIcon,
        IconEdit = EditIcon,
        IconFormular = FileEdit,
        IconGrid = CalcIcon,
        IconNew = AddIcon,
        IconOpen = eye,
        IconPrint = PrintIcon,
        IconSave = SaveIcon,
        IconTnGruppeZuordnung = AddIcon,
        Image1 = FileEdit,
        Import_Export_Backup_Restore = LinkFromIcon,
        InformationBalloon = HelpIcon,
        ItemEdit = EditIcon,
        ItemNew = AddIcon,
        Klose_Weiss = CloseIcon,
        Leave = CloseIcon,
        LifeClose = CloseIcon,
        LifeCopy = CopyIcon,
        LifeEdit = EditIcon,
        LifePlus = AddIcon,
        LifeTrash = DeleteIcon,
        Link = LinkToIcon,
        Loeschen = DeleteIcon,
        Log = History,
        LogOutIcon = CloseIcon,
        Look = eye,
        Mail_Write = EditIcon,
        Mail_new = AddIcon,
        Merge = CopyIcon,
        Modus8Ok = CheckIcon,
        NavArrowDown = LinkToIcon,
        NewEntry = AddIcon,
        Ok = CheckIcon,
        Ok_Small = CheckIcon,
        Tick = CheckIcon,
        Open = eye,
        OrangeIcon = FileEdit,
        Ordner199 = Folder,
        Ordner202 = Folder,
        Ordner207 = Folder,
        Package1 = Folder,
        Paste = CopyIcon,
        Payment_25x25 = CalcIcon,
        Pencil = EditIcon,
        PlusCircled = AddIcon,
        PopupClose = CloseIcon,
        PositionShowAll = eye,
        Printer = PrintIcon,
        Quit = CloseIcon,
        QuitWin = CloseIcon,
        RedTrash = DeleteIcon,
        Refresh2 = RefreshIcon,
        Remove = DeleteIcon,
        Rename = EditIcon,
        SaveAndClose = SaveIcon,
        SaveClose = SaveIcon,
        SaveFeather = SaveIcon,
        SaveSaveasDup = SaveIcon,
        Schliessen = CloseIcon,
        SchliessenOK = CloseIcon,
        SchliessenX = CloseIcon,
        SchreibtischObj = EditMainIcon,
        Send = MailSend,
        SepaNewSepa = AddIcon,
        SepaRelodeSepa = EditMainIcon,
        Settings = SettingsIcon,
        Settings2 = SettingsIcon,
        Share_General_Synchronize = RefreshIcon,
        ShieldCancel = CloseIcon,
        SignOut = CloseIcon,
        Speichern_gross = SaveIcon,
        Stop = CloseIcon,
        SwitchOff = CloseIcon,
        Synchronize = RefreshIcon,
        Table = CalcIcon,
        TagIcon = FileEdit,
        TransactionIcon = CalcIcon,
        Trash = DeleteIcon,
        Undo = CloseIcon,
        Unlock = UnlockedIcon,
        Unterlagen498 = FileEdit,
        Unterlagen511 = FileEdit,
        Unterlagen514 = FileEdit,
        Unterlagen521 = FileEdit,
        Upload = LinkToIcon,
        UploadAll = LinkToIcon,
        UserAdd = AddIcon,
        View = eye,
        Warten = History,
        WhiteX = CloseIcon,
        White_32x32_Close = CloseIcon,
        White_32x32_Create = AddIcon,
        White_32x32_Delete = DeleteIcon,
        White_32x32_Edit = EditIcon,
        WriteTemplateIX16 = EditIcon,
        X = EditMainIcon,
        Xmark = CloseIcon,
        _delete = DeleteIcon,
        _new = AddIcon,
        accept = CheckIcon,
        add = AddIcon,
        addToList = AddIcon,
        arrow_circle_left = LinkFromIcon,
        cancel = CloseIcon,
        close = CloseIcon,
        configure = SettingsIcon,
        copy = CopyIcon,
        cross = CloseIcon,
        delete = DeleteIcon,
        document_file = FileEdit,
        document_folder = Folder,
        edit = EditIcon,
        group_add = AddIcon,
        ic_support_agent = LinkToIcon,
        ic_transform = RefreshIcon,
        iconSave = SaveIcon,
        icon_save = SaveIcon,
        list_alt = EditMainIcon,
        lock_open = UnlockedIcon,
        @lock = LockIcon,
        newobject = AddIcon,
        puzzle = eye,
        puzzle_file = FileEdit,
        mail = MailSend,
        new_document = AddIcon,
        open = eye,
        pencil = EditIcon,
        plus = AddIcon,
        print = PrintIcon,
        rotate = RefreshIcon,
        save = SaveIcon,
        save02 = SaveIcon,
        save_close = SaveIcon,
        schedule = History,
        security_device = EditMainIcon,
        setting = SettingsIcon,
        trash_alt = DeleteIcon,
        umhuellung = EditMainIcon,
        user_add = AddIcon,
        user_delete = DeleteIcon,
        user_edit = EditIcon,
        view = eye,
        Checked_1_16x24 = CheckIcon,
        Checked_4_16x24 = CheckIcon,
        Close_1_16x24 = CloseIcon,
        Close_2_16x24 = CloseIcon,
        Copy_16x24 = CopyIcon,
        GenAsistent_16x24 = WizardIcon,
        Download = LinkToIcon,
        Toggle = RefreshIcon,
        Code = FileEdit,
        Core_SaveAndReturn = SaveIcon,
        Core_Add = AddIcon,
        Mail = MailSend, Hide = IgnoreIcon, DocumentEdit = FileEdit, DocumentDelete = FileDel, DataBaseExport = LinkToIcon, DataBaseDelete = DeleteIcon, BulkDatabaseConnection = EditMainIcon, DataBaseSearch = eye, DatabaseText = FileEdit,
    }
    /// <summary>
    /// Colour names become resource names through FirstField, so an alias such as Rot or Danger is
    /// looked up as "QlRedDark". Only the first eight members have distinct values.
    /// </summary>
    public enum IconColors
    {
        QlGreenDark,
        QlRedDark,
        QlYellowDark,
        QlBlueDark,
        QlGrayMedium,
        White,
        Black,
        Transparent,
        // further colour names 053's pages use, each shown as the nearest colour above
        Accent = QlYellowDark,
        ActionMenuCancelColor = QlRedDark,
        ActionMenuSaveColor = QlGreenDark,
        Additional1 = QlGrayMedium,
        Additional2 = QlGrayMedium,
        Akzent_1 = QlYellowDark,
        Akzent_3 = QlYellowDark,
        AssetDevelopment = QlGreenDark,
        Azure = QlBlueDark,
        BaseMenu = QlGrayMedium,
        BlackSecondAction = Black,
        Blau = QlBlueDark,
        BlauMittel = QlBlueDark,
        Blue = QlBlueDark,
        Bordeaux = QlRedDark,
        Color1 = QlGrayMedium,
        Color2 = QlGrayMedium,
        Color3 = QlGrayMedium,
        Color7 = QlGrayMedium,
        Custom = QlGrayMedium,
        DNAIconColor = QlGreenDark,
        Danger = QlRedDark,
        Dark = Black,
        DarkBlue = QlBlueDark,
        DarkGreen = QlGreenDark,
        DarkLila = QlBlueDark,
        DarkRed = QlRedDark,
        DarkblueDark = QlBlueDark,
        Default = QlGrayMedium,
        DeleteRed = QlRedDark,
        DeprecatedBlueClassic = QlBlueDark,
        DeprecatedGreenClassic = QlGreenDark,
        DeprecatedRedClassic = QlRedDark,
        Dunkelblau = QlBlueDark,
        Error = QlRedDark,
        Failure = QlRedDark,
        Information = QlBlueDark,
        SchließenEbene = QlRedDark,
        Warning = QlYellowDark,
        Gelb = QlYellowDark,
        GelbLogo = QlYellowDark,
        Generic = QlGrayMedium,
        Global = QlGrayMedium,
        Gold = QlYellowDark,
        Grau = QlGrayMedium,
        Gray = QlGrayMedium,
        Green = QlGreenDark,
        Grey = QlGrayMedium,
        GreyDark = Black,
        Grey_4 = QlGrayMedium,
        Grey_7 = QlGrayMedium,
        Grün = QlGreenDark,
        Important2 = QlYellowDark,
        Inherited = Transparent,
        KEIN_ZUSATZ = Transparent,
        LightBlue = QlBlueDark,
        LightGray = QlGrayMedium,
        LightGreen = QlGreenDark,
        LighterGray = QlGrayMedium,
        LigthBlue = QlBlueDark,
        LinearGradient = QlGrayMedium,
        MenuEntry = QlGreenDark,
        MenuIcons = QlGreenDark,
        NavBarBackgroundColor = QlGrayMedium,
        Navigation_Blue = QlBlueDark,
        Neutral = QlGrayMedium,
        NoChange = Transparent,
        None = Transparent,
        Normal = QlGrayMedium,
        Orange = QlYellowDark,
        Red = QlRedDark,
        RedDark = QlRedDark,
        Regular = QlGrayMedium,
        ReadOnly = QlGrayMedium,
        Rot = QlRedDark,
        STANDARD_ORANGE = QlYellowDark,
        Schwarz = Black,
        Service_Orange = QlYellowDark,
        Silver = QlGrayMedium,
        Software_Hauptmenu = QlGrayMedium,
        StandAlone = QlGrayMedium,
        Standard = QlGrayMedium,
        Success = QlGreenDark,
        TextBlack = Black,
        ThemeDelete = QlRedDark,
        ThemeEdit = QlBlueDark,
        ThemeOK = QlGreenDark,
        Turquise = QlBlueDark,
        Turquoise = QlBlueDark,
        Weiß = White,
        WhiteSmoke = White,
        Yellow = QlYellowDark,
        appIconsEdit = QlBlueDark,
        aqua = QlBlueDark,
        blue = QlBlueDark,
        caseSocial = QlBlueDark,
        darkgreen = QlGreenDark,
        delete = QlRedDark,
        edit = QlBlueDark,
        gray = QlGrayMedium,
        green = QlGreenDark,
        iconInformationCircle = QlBlueDark,
        iconNone = Transparent,
        maingreen = QlGreenDark,
        orange = QlYellowDark,
        red = QlRedDark,
        waring = QlYellowDark,
        white = White,
        yellow = QlYellowDark,
        Core = QlGrayMedium,
        UiIcons = QlGrayMedium,
        Gruen = QlGreenDark,
    }

    /// <summary>
    /// _ChangeParameter calls NavigatedTo before it replaces LastParameter, so during NavigatedTo
    /// LastParameter still holds the previous navigation's parameters. A null list arrives there as
    /// an empty array.
    /// </summary>
    internal void ChangeParameter(object[] Params)
    {
        this._ChangeParameter(Params);
    }

    protected virtual void _ChangeParameter(object[] Params)
    {
        if (Params == null)
        {
            Params = Array.Empty<object>();
        }
        this.NavigatedTo(Params);
        this.LastParameter = Params;
        this.PropChanged("CreateLink");
    }

    /// <summary>
    /// These internal entry points forward to protected virtual hooks that do nothing by default,
    /// so navigation is logged only where a page overrides them.
    /// </summary>
    internal void LogNavigationFrom()
    {
        this._LogNavigationFrom();
    }

    protected virtual void _LogNavigationFrom()
    {
    }

    internal void LogNavigationTryOpen()
    {
        this._LogNavigationTryOpen();
    }

    protected virtual void _LogNavigationTryOpen()
    {
    }

    internal void LogNavigationFinish()
    {
        this._LogNavigationFinish();
    }

    protected virtual void _LogNavigationFinish()
    {
    }

    internal void LogNavigationCanceled(string Reason)
    {
        this._LogNavigationCanceled(Reason);
    }

    protected virtual void _LogNavigationCanceled(string Reason)
    {
    }

    internal void LogNavigationCanceled(string Type, string Titel, System.Collections.IEnumerable Parameter, string Reason)
    {
        this._LogNavigationCanceled(Type, Titel, Parameter, Reason);
    }

    protected virtual void _LogNavigationCanceled(string Type, string Titel, System.Collections.IEnumerable Parameter, string Reason)
    {
    }

    internal void LogNavigationNewTab(string Type, string Titel, System.Collections.IEnumerable Parameter)
    {
        this._LogNavigationNewTab(Type, Titel, Parameter);
    }

    protected virtual void _LogNavigationNewTab(string Type, string Titel, System.Collections.IEnumerable Parameter)
    {
    }

    public virtual void NavigatedTo(params object[] Params)
    {
    }

    public virtual bool NavigatingFrom(NavigateEventArgs e)
    {
        return true;
    }
    public virtual void NavigatingInFrameTo(NavigateEventArgs e)
    {
    }
    public virtual void NavigatingInFrameFrom(NavigateEventArgs e)
    {
    }
    #endregion

    /// <summary>
    /// Returns true on every path except a LoadPage that fails with TargetInvocationException.
    /// Without a worker, or while the page is locked, it only resets the cursor.
    /// </summary>
    public virtual bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {
        if (LoadDataAsyncBw == null)
        {
            Mouse.OverrideCursor = null;
            return true;
        }

        if (LockPageLoad == 0)
        {
            // While printing, only the partial loads issued by the print sequence get through. A
            // full refresh is dropped; if it was forced, Init is set, so a later declined load
            // leaves the page incomplete.
            if (IsPrintLoading && !(Argument is LoadDataContextParamters))
            {
                if (ForceRefresh)
                {
                    Init = true;
                }
                Mouse.OverrideCursor = null;
                return true;
            }

            // A forced refresh cancels the running load first. LoadPage then finds the worker
            // still busy and queues its argument, and the completion path starts it once the
            // cancelled run has ended.
            if (ForceRefresh)
            {
                OnDataLoadingCanceled();
            }

            return LoadPage(Argument);
        }

        // A locked page drops the request, but a forced one still resets Init.
        if (ForceRefresh)
        {
            Init = true;
        }
        Mouse.OverrideCursor = null;
        return true;
    }

    public virtual void ExplicitRefreshData()
    {

    }

    /// <summary>
    /// Runs on the dispatcher inside the load gate before the worker starts. Returning false skips
    /// the worker, and Init then decides IsLoadedComplete.
    /// </summary>
    protected abstract bool LoadDataAsyncBegin(object Argument);

    /// <summary>
    /// Runs on the worker thread without the gate. It may report intermediate data through
    /// PartialdataLoaded, and setting Close to true cancels the run.
    /// </summary>
    protected abstract object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close);

    /// <summary>
    /// Runs on the dispatcher with the gate released. LoadedData is null when the load failed, and
    /// returning false loads the same argument again.
    /// </summary>
    protected abstract bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled);

    /// <summary>
    /// Finds the first ContentTab among the page's visual children and groups its items by
    /// LoadContextId. Items sharing an id share one ContentTabItems; items without an id never load
    /// lazily. The tab is cached once found, and every access searches again while none is found.
    /// </summary>
    public ContentTab InnerContentTab
    {
        get
        {
            if (_InnerContentTab == null)
            {
                _InnerContentTab = LayoutTreeHelper.GetVisualChildren(this).OfType<ContentTab>().FirstOrDefault();
                if (_InnerContentTab != null && _InnerContentTab.HasItems)
                {
                    foreach (ContentTabItem cti in _InnerContentTab.Items.OfType<ContentTabItem>())
                    {
                        if (cti.LoadContextId != null)
                        {
                            if (!LoadableContentTabItems.ContainsKey(cti.LoadContextId))
                            {
                                LoadableContentTabItems.Add(cti.LoadContextId, new ContentTabItems());
                            }

                            LoadableContentTabItems[cti.LoadContextId].ContentTabItemList.Add(cti);
                        }
                    }
                }
            }

            return _InnerContentTab;
        }
    }

    private void IntializeContentLoading()
    {
        if (InnerContentTab != null)
        {
            if (InnerContentTab.HasItems)
            {
                InnerContentTab.SelectionChanged += ContentTabSelectionChanged;
            }
        }
    }

    /// <summary>
    /// Selection is posted at Background priority. A blank name picks the first item, otherwise the
    /// first item whose NavigationTabName matches. A disabled or hidden match is ignored.
    /// </summary>
    public void OpenTab(string Tab)
    {
        if (InnerContentTab != null)
        {
            if (InnerContentTab.HasItems)
            {
                base.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var ctitem = string.IsNullOrWhiteSpace(Tab)
                        ? InnerContentTab.Items.OfType<ContentTabItem>().FirstOrDefault()
                        : InnerContentTab.Items.OfType<ContentTabItem>().FirstOrDefault(x =>
                            (x.NavigationTabName ?? "") == Tab);
                    if (ctitem != null && ctitem.IsEnabled && ctitem.IsVisible)
                    {
                        InnerContentTab.SelectedItem = ctitem;
                    }
                }), DispatcherPriority.Background);
            }
        }
    }

    private void RemoveContentLoading()
    {
        if (InnerContentTab != null)
        {
            if (InnerContentTab.HasItems)
            {
                InnerContentTab.SelectionChanged -= ContentTabSelectionChanged;
            }
        }
    }

    /// <summary>
    /// Selection starts a load of the selected tab's context only after the main load has
    /// completed; before that, the completion path starts the selected context itself.
    /// </summary>
    private void ContentTabSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        ContentTab ct = (ContentTab)sender;
        if (IsLoadedComplete && ct.SelectedItem is ContentTabItem cti)
        {
            ContentLoading(cti.LoadContextId);
        }
        PropChanged("CreateLink");
        PropChanged("CreateRelLink");
    }

    /// <summary>
    /// Only context ids registered in LoadableContentTabItems and still NotLoaded start a load.
    /// Marking them Loading first keeps repeated selections and PrintPage from starting them twice.
    /// The refresh is forced, so a load already running is cancelled and this one is queued behind
    /// it.
    /// </summary>
    protected void ContentLoading(string LoadContextId)
    {
        if (LoadContextId != null && LoadableContentTabItems.ContainsKey(LoadContextId))
        {
            ContentTabItems cti = LoadableContentTabItems[LoadContextId];

            if (cti.LoadingState == ContentLoadingState.NotLoaded)
            {
                LoadableContentTabItems[LoadContextId].LoadingState = ContentLoadingState.Loading;
                LoadableContentTabItems[LoadContextId].SetIsBusy(true);
                RefreshData(new LoadDataContextParamters(LoadContextId), true);
            }
        }
    }
    #region "Parameterübergabe"
    protected virtual void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {

    }

    /// <summary>
    /// Called from LoadDataAsync on the worker thread. The data travels with the current token, and
    /// ProgressChanged hands it to LoadDataAsyncPartial on the dispatcher that started the worker.
    /// </summary>
    protected void PartialdataLoaded(object PartialLoadedData, int PercentageLoaded = 0)
    {
        LoadDataAsyncBw.ReportProgress(PercentageLoaded, new object[] { PartialLoadedData, loadObject });
    }
    #endregion
    /// <summary>
    /// Reports tagged with the current token are unwrapped to their data; any other user state is
    /// passed on unchanged. Nothing is forwarded once cancellation is pending or the worker is
    /// gone. When the count of running handlers drops to zero, a waiting CompleteFrame is ended, so
    /// the postponed completion can go on.
    /// </summary>
    private void LoadDataAsyncBw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        Interlocked.Increment(ref ProgressChanging);
        try
        {
            if (e != null)
            {
                if (e.UserState is object[] && ((object[])e.UserState).Count() == 2 && ((object[])e.UserState)[1] == loadObject)
                {
                    if (LoadDataAsyncBw != null && !LoadDataAsyncBw.CancellationPending)
                    {
                        LoadDataAsyncPartial(LoadDataAsyncBw, ((object[])e.UserState)[0], e.ProgressPercentage);
                    }
                }
                else if (LoadDataAsyncBw != null && !LoadDataAsyncBw.CancellationPending)
                {
                    LoadDataAsyncPartial(LoadDataAsyncBw, e.UserState, e.ProgressPercentage);
                }
            }
        }
        finally
        {
            if (Interlocked.Decrement(ref ProgressChanging) == 0)
            {
                using (SyncCompleteFrame.EnterScope())
                {
                    if (CompleteFrame != null)
                    {
                        CompleteFrame.Continue = false;
                    }
                }
            }
        }
    }

    // Page Group
    public int GroupID
    {
        // Reading synchronises with the frame: when the frame's group differs,
        // GroupMightHaveChanged runs before the value is returned, and it may save the page.
        get
        {
            if (Frame != null && _GroupID != Frame.GroupID)
            {
                GroupMightHaveChanged(Frame.GroupID);
            }
            return _GroupID;
        }
        set
        {
            _GroupID = value;
            PropChanged("GroupID");
        }
    }
    public virtual object GroupContent
    {
        get
        {
            return null;
        }
    }
    public void GroupContentChanged()
    {
        PropChanged("GroupContent");
    }
    protected virtual void _LogGroupContentChanged(int OldGroupID, int NewGroupID)
    {

    }
    /// <summary>
    /// Example: with _GroupID 3, frame group 5 and the tab alone in its group, copyGroup(3, 5)
    /// runs, GroupID becomes 5, the page is saved, the change from 3 to 5 is logged, and
    /// GroupContextChanged(5) follows. When no earlier group exists (0), nothing is copied, saved
    /// or logged. GroupContextChanged runs on every call.
    /// </summary>
    public void GroupMightHaveChanged(int GroupID)
    {
        if (Frame != null)
        {
            if (_GroupID > 0 && _GroupID != GroupID)
            {
                // Copying happens only when the tab is alone in its DocumentGroup or has no such
                // parent. The target passed to copyGroup is the frame's current group, not the
                // GroupID argument.
                if (Frame.Tab?.Parent == null || !(Frame.Tab.Parent is DocumentGroup) || ((DocumentGroup)Frame.Tab.Parent).GetChildrenCount() == 1)
                {
                    this.copyGroup(_GroupID, Frame.GroupID);
                }
            }

            if (GroupID != _GroupID)
            {
                int lastGroupID = _GroupID;
                this.GroupID = GroupID;
                if (lastGroupID > 0)
                {
                    this.SavePage();
                    this._LogGroupContentChanged(lastGroupID, GroupID);
                }
            }
            GroupContextChanged(GroupID);
        }
        else
        {
            this.GroupID = GroupID;
            GroupContextChanged(GroupID);
        }
    }
    public virtual void copyGroup(int GroupID, int nextGroupID)
    {

    }

    protected virtual void GroupContextChanged(int GroupID)
    {

    }



    protected void PropChanged(string Propname)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propname));
    }
    public static void MustReload(Type type, string Bereich = null)
    {
        PageFrame.Manager.ReInit(type, Bereich);
    }

    public virtual void UpdateEntrys(BasePageCore sender, IEnumerable<object> entrys)
    {
    }

    /// <summary>
    /// On load outside the designer, the method hooks lazy tab loading, builds the menu once and
    /// applies the rights manager's verdict.
    /// </summary>
    private void BasePage_Loaded(object sender, RoutedEventArgs e)
    {
        if (!DesignerProperties.GetIsInDesignMode(this))
        {
            IntializeContentLoading();
            // A disposed page gets no menu or rights processing, but IntializeContentLoading above
            // has already run.
            if (disposedValue || ActionMenu == null)
            {
                return;
            }

            // The menu is built only while it is empty, so a page that is loaded again keeps its
            // existing items.
            if (ActionMenu.Count == 0)
            {
                InitializeActionMenu(DataContext as ISupportsActionMenu);
            }

            if (PageFrame.Manager?.RightManager != null)
            {
                // A non-modal page without view rights closes without saving. Otherwise read-only
                // follows the save right, listeners are notified, and command rights are
                // rechecked.
                if (!IsModal && !PageFrame.Manager.RightManager.AllowViewPage(this))
                {
                    ClosePage(true);
                    return;
                }

                if (PageFrame.Manager.RightManager.AllowSavePage(this))
                {
                    _ReadOnly = false;
                }
                else
                {
                    _ReadOnly = true;
                }
                IsReadOnlyHasChanged();
                CheckCommandRights(false);
            }
        }
    }

    private void BasePage_Unloaded(object sender, RoutedEventArgs e)
    {
        RemoveContentLoading();
    }


    public event PropertyChangedEventHandler PropertyChanged;

    #region "IDisposable Support"

    /// <summary>
    /// Only the first call does anything. A managed dispose cancels a busy load and then tears the
    /// page down; Dispose(false) only sets the flag.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            disposedValue = true;
            if (disposing)
            {
                if (LoadDataAsyncBw?.IsBusy ?? false)
                {
                    CancelLoad();
                }
                Closed();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Same teardown as Dispose, but without CancelLoad. Closed still cancels the worker, while the
    /// cursor, the queued reload and the cancelled flag stay as they are.
    /// </summary>
    public void DisposeSync()
    {
        if (!disposedValue)
        {
            disposedValue = true;
            Closed();
        }
    }

    #endregion
    public PagePersmissionInfoViewModel PersmissionInfo { get; set; }

    public virtual string RightsTitle { get; set; }

    public virtual string RightsDescription { get; set; }
    public bool HasEntryRights { get; set; } = false;

    public virtual bool CanReadAllEntries => false;

    public virtual bool CanWriteOwnEntries => false;

    public virtual bool CanWriteAllEntries => false;

    /// <summary>
    /// Setting it to true recomputes PersmissionInfo; InitializeActionMenu sets it from the rights
    /// manager.
    /// </summary>
    public bool IsAdmin
    {
        get => _IsAdmin;
        set
        {
            _IsAdmin = value;
            PropChanged(nameof(IsAdmin));
            if (value)
            {
                PersmissionInfo.DeterminePermissionInfo();
            }
        }
    }

    protected bool _ReadOnly = false;
    protected bool _IsAdmin = false;

    #region is_readonly

    public virtual bool IsReadOnly => _ReadOnly;

    public virtual string ReadOnlyReason
    {
        get
        {
            return @"Keine ausreichenden Berechtigungen!";
        }
    }
    /// <summary>
    /// Called after the rights check on Loaded and after each completed load. It re-raises
    /// IsReadOnly and ReadOnlyReason and recomputes the permission info.
    /// </summary>
    public void IsReadOnlyHasChanged()
    {
        this.PropChanged("IsReadOnly");
        this.PropChanged("ReadOnlyReason");
        PersmissionInfo.DeterminePermissionInfo();
    }

    #endregion

    public virtual bool HasReadonlyCommands { get; set; }

    #region Drucken
    /// <summary>
    /// Type names of pages that never get the page-rights menu item in InitializeActionMenu.
    /// </summary>
    private static readonly string[] PagesWithoutPagePermissions = ["StartseitePage", "ChooseListPage"];

    #endregion

    /// <summary>
    /// Allows closing only while LockPageLoad is 0, the same rule that ClosePage applies.
    /// </summary>
    public virtual bool canClose(bool silent)
    {
        return LockPageLoad == 0;
    }
}
