/*
 * Holds the state the main window binds to and the calls modules use to shape it. The effective
 * size is a stack of overwrite handles over StdWidth and StdHeight, and the newest handle wins.
 * Overlays form a second stack topped by CurrentOverlay; the first ChangeLoadText pushes the
 * loading overlay and LoadedComplete drops it. Ribbon pages and bar items collect in observable
 * collections, and docking panels go straight into the DockManager the view sets. Closing and
 * exception events reach module handlers in turn, and each handler can cancel or handle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using BelveNor.Enumerations;
using BelveNor.Mvvm;
using BelveNor.Services.EventArgs;
using BelveNor.Services.RibbonManager;
using BelveNor.ViewModels;
using Prism.Ioc;

namespace BelveNor.Services;

/// <summary>
/// The shell's manager: holds the window settings the modules set, the ribbon, status bar, dock
/// manager and overlays of the main window, and raises the loading and shutdown events.
/// </summary>
public class MainWindowManager : ViewModelBase, IMainWindowManager
{
	private sealed class RibbonRoot() : RibbonContainerBase<RibbonCategory>("Ribbon");

	/// <summary>
	/// Opaque token from OverwriteSize; removal goes by reference, so two handles with equal sizes
	/// are still removed independently, and IsSet turns false once its own handle is gone.
	/// </summary>
	private sealed class OverwriteSizeHandle(MainWindowManager Manager) : IMainWindowManager.IOverwriteSizeHandle
	{
		public double Width, Height;
		public bool IsSet() => Manager.OverwriteSizes.Contains(this);
	}

	private readonly Window Window;
	/// <summary>
	/// Size overwrites in push order, where the last one wins. For example, handles A (1000 x 700)
	/// then B (800 x 600) give Width 800; removing B goes back to 1000, and removing A as well
	/// falls back to StdWidth.
	/// </summary>
	private readonly List<OverwriteSizeHandle> OverwriteSizes = new();
	/// <summary>
	/// Overlays in push order; the newest is the one CurrentOverlay returns.
	/// </summary>
	private readonly List<OverlayViewModelBase> Overlays = new();
	/// <summary>
	/// Set to null once removed, so a repeated RemoveInitOverwriteSize removes nothing.
	/// </summary>
	private IMainWindowManager.IOverwriteSizeHandle InitOverwriteSize;

	/// <summary>
	/// The initial overwrite copies StdWidth and StdHeight as they are at this moment, before any
	/// module sets them, so later changes to the standard size take effect only after it is
	/// removed.
	/// </summary>
	public MainWindowManager(Window window)
	{
		Window = window;
		Ribbon = new RibbonRoot();
		ApplicationMenuItems = new ObservableCollection<BackstageItemBase>();
		// the program's name until a module names it (ModuleBase, highest priority); the login takes it as user agent
		ApplicationName = ApplicationTitle = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
		// the window keeps its size while the modules are initialized; App removes this afterwards
		InitOverwriteSize = OverwriteSize(StdWidth, StdHeight);
	}

	public ILogService Log { get; private set; }
	public bool LogInitialized => Log != null;

	/// <summary>
	/// Takes the log service a module registered (NLog module).
	/// </summary>
	public void InitializeLog()
	{
		// Checked first so that Log simply stays null when no ILogService is registered; the
		// change is announced either way.
		if (ContainerLocator.Container.IsRegistered<ILogService>())
			Log = ContainerLocator.Container.Resolve<ILogService>();
		RaisePropertyChanged(nameof(Log));
	}

	public RibbonContainerBase<RibbonCategory> Ribbon { get => GetValue<RibbonContainerBase<RibbonCategory>>(); set => SetValue(value); }

	// parts of the main window view
	public RibbonControl RibbonControl { get; set; }
	public RibbonStatusBarControl StatusBar { get; set; }
	public DockLayoutManager DockManager { get; set; }
	public Action CenterWindowAction { get; set; }
	public Func<bool> IsWindowCenteredAction { get; set; }

	public event DispatcherUnhandledExceptionEventHandler ExceptionHandlers;
	public event CancelEventHandler PageClosing;
	public event CancelEventHandler ShuttingDown;
	public event EventHandler DarkModeChanged;
	public event EventHandler IsShuttingDown;
	public event LoadedEventHandler Loaded;
	public event AutoHiddenPanelEventHandler ShowHiddenPanel;
	public event AutoHiddenPanelEventHandler HideHiddenPanel;

	public string ApplicationTitle { get => GetValue<string>(); set => SetValue(value); }
	public string ApplicationName { get => GetValue<string>(); set => SetValue(value); }
	public string ApplicationButtonText { get => GetValue<string>(); set => SetValue(value); }
	public ImageSource ApplicationButtonLargeIcon { get => GetValue<ImageSource>(); set => SetValue(value); }
	public ImageSource ApplicationButtonSmallIcon { get => GetValue<ImageSource>(); set => SetValue(value); }
	public DataTemplate ApplicationButtonOffice2007 { get => GetValue<DataTemplate>(); set => SetValue(value); }
	public string ApplicationButtonOffice2007ToolTip { get => GetValue<string>(); set => SetValue(value); }
	public bool UseLastSize { get => GetValue<bool>(); set => SetValue(value); }
	public double StdWidth { get => GetValue<double>(); set => SetValue(value); }
	public double StdHeight { get => GetValue<double>(); set => SetValue(value); }
	public double MinWidth { get => GetValue<double>(); set => SetValue(value); }
	public double MaxWidth { get => GetValue<double>(); set => SetValue(value); }
	public double MinHeight { get => GetValue<double>(); set => SetValue(value); }
	public double MaxHeight { get => GetValue<double>(); set => SetValue(value); }
	public double ActualWidth => Window?.ActualWidth ?? 0;
	public double ActualHeight => Window?.ActualHeight ?? 0;

	/// <summary>
	/// Size of the window: the last overwrite while one is set, otherwise the standard size.
	/// </summary>
	public double Width => OverwriteSizes.Count > 0 ? OverwriteWidth : StdWidth;
	public double Height => OverwriteSizes.Count > 0 ? OverwriteHeight : StdHeight;
	/// <summary>
	/// These are 0 when no overwrite is set; Width and Height read them only while the list has
	/// entries.
	/// </summary>
	public double OverwriteWidth => OverwriteSizes.LastOrDefault()?.Width ?? 0;
	public double OverwriteHeight => OverwriteSizes.LastOrDefault()?.Height ?? 0;

	/// <summary>
	/// All four size properties are announced because the new handle may change the effective size.
	/// Keep the returned handle, since it is the only way to remove this overwrite.
	/// </summary>
	public IMainWindowManager.IOverwriteSizeHandle OverwriteSize(double Width, double Height)
	{
		var handle = new OverwriteSizeHandle(this) { Width = Width, Height = Height };
		OverwriteSizes.Add(handle);
		RaisePropertiesChanged(nameof(this.Width), nameof(this.Height), nameof(OverwriteWidth), nameof(OverwriteHeight));
		return handle;
	}

	public void RemoveOverwriteSize(IMainWindowManager.IOverwriteSizeHandle OverwriteSizeIndex)
	{
		// Null, foreign and already-removed handles are ignored without notification; removing a
		// handle below the top leaves the top one in effect.
		if (OverwriteSizeIndex is OverwriteSizeHandle handle && OverwriteSizes.Remove(handle))
			RaisePropertiesChanged(nameof(Width), nameof(Height), nameof(OverwriteWidth), nameof(OverwriteHeight));
	}

	public void RemoveInitOverwriteSize()
	{
		RemoveOverwriteSize(InitOverwriteSize);
		InitOverwriteSize = null;
	}

	public void CenterWindow() => CenterWindowAction?.Invoke();

	public bool AllowCustomization { get => GetValue<bool>(); set => SetValue(value); }
	public bool AllowSimplifiedRibbon { get => GetValue<bool>(); set => SetValue(value); }
	public bool AllowMinimizeRibbon { get => GetValue<bool>(); set => SetValue(value); }
	/// <summary>
	/// Calculated mode is on only when App reports dark mode possible and the mode is active, so an
	/// active flag alone on an unsupported system still yields false.
	/// </summary>
	public bool IsDarkModePossible => App.CheckIfDarkModePossible();
	public bool IsDarkModeCalculated => IsDarkModePossible && IsDarkModeActive;
	public bool IsDarkModeActive
	{
		get => GetValue<bool>();
		set => SetValue(value, () => { RaisePropertyChanged(nameof(IsDarkModeCalculated)); DarkModeChanged?.Invoke(this, System.EventArgs.Empty); });
	}
	public bool IsLightModeActive { get => GetValue<bool>(); set => SetValue(value); }
	public bool IsSimplified { get => GetValue<bool>(); set => SetValue(value); }
	public bool IsMinimized { get => GetValue<bool>(); set => SetValue(value); }
	public int MainModulePriority { get => GetValue<int>(); set => SetValue(value); }
	public RibbonStyle RibbonStyle { get => GetValue<RibbonStyle>(); set => SetValue(value); }
	public string Theme { get => GetValue<string>(); set => SetValue(value); }
	public DocumentGroup ActiveDocumentGroup { get => GetValue<DocumentGroup>(); set => SetValue(value); }
	public bool ApplicationMenuOpen { get => GetValue<bool>(); set => SetValue(value); }
	public ObservableCollection<BackstageItemBase> ApplicationMenuItems { get => GetValue<ObservableCollection<BackstageItemBase>>(); set => SetValue(value); }

	public string LoadText { get => GetValue<string>(); private set => SetValue(value); }

	/// <summary>
	/// The loading overlay (LoadingModulesControl) shows the text from the first change until all is loaded.
	/// </summary>
	private LoadingControlViewModel Loading;

	/// <summary>
	/// The first call creates the full-size loading overlay and pushes it; later calls only update
	/// its text, and after LoadedComplete the next call starts a fresh overlay.
	/// </summary>
	public void ChangeLoadText(string LoadText)
	{
		this.LoadText = LoadText;
		if (Loading == null)
			Overlay(Loading = new LoadingControlViewModel(OverlayViewModelBase.OverlayStyle.FullSize));
		Loading.LoadingText = LoadText;
	}

	/// <summary>
	/// Raises Loaded; the tasks the modules add are awaited by the App.
	/// </summary>
	public List<Task> OnLoaded()
	{
		// All Loaded handlers share this one args object, so tasks added by any module end up in a
		// single list.
		var e = new LoadedEventArgs();
		Loaded?.Invoke(this, e);
		return e.AsyncLoadingTasks;
	}

	public void LoadedComplete()
	{
		LoadText = null;
		// Removes just the loading overlay, wherever it sits, and leaves any overlays pushed
		// meanwhile; when no loading overlay was ever created, Remove returns false and nothing is
		// announced.
		if (Overlays.Remove(Loading))
			RaisePropertyChanged(nameof(CurrentOverlay));
		Loading = null;
	}

	public void Overlay(OverlayViewModelBase vm)
	{
		Overlays.Add(vm);
		RaisePropertyChanged(nameof(CurrentOverlay));
	}

	public OverlayViewModelBase CurrentOverlay() => Overlays.LastOrDefault();

	public void ClearOverlay(OverlayViewModelBase.OverlayStyle style)
	{
		// Removes every overlay of that style at once, whatever its position; the change is
		// announced even when none matched.
		Overlays.RemoveAll(o => o.Style == style);
		RaisePropertyChanged(nameof(CurrentOverlay));
	}

	public void AttachPanel(IMVVMDockingProperties vm)
	{
		// Nothing happens without a DockManager, or when TargetName doesn't name a LayoutGroup.
		if (DockManager?.FindName(vm.TargetName) is LayoutGroup group)
		{
			// the panel shows its view model through the view model's template, under its caption
			var panel = new LayoutPanel { Content = vm, DataContext = vm };
			if (vm is IDockViewModel dock)
			{
				panel.Caption = dock.Caption;
				panel.ContentTemplate = dock.ContentTemplate;
				dock.DockElement = panel;
			}
			group.Add(panel);
		}
	}

	public void DetachPanel(IMVVMDockingProperties vm)
	{
		// The panel is found by its DataContext, which AttachPanel set to the view model, so only
		// the first panel of that view model in the group is removed.
		if (DockManager?.FindName(vm.TargetName) is LayoutGroup group && group.Items.FirstOrDefault(i => i.DataContext == vm) is BaseLayoutItem item)
		{
			if (vm is IDockViewModel dock)
				dock.DockElement = null;
			group.Remove(item);
		}
	}

	public void DockItemVisible(AutoHideGroup group, IPanelViewModel vm)
	{
		// The view model is told first; the event follows only for view models deriving from
		// ViewModelBase.
		vm.ShowHiddenPanel();
		if (vm is ViewModelBase panel) ShowHiddenPanel?.Invoke(this, new AutoHiddenPanelEventArgs(panel));
	}

	public void DockItemHidden(AutoHideGroup group, IPanelViewModel vm)
	{
		vm.HideHiddenPanel();
		if (vm is ViewModelBase panel) HideHiddenPanel?.Invoke(this, new AutoHiddenPanelEventArgs(panel));
	}

	public void AddRibbonItemsFromDefinition(Uri XamlUri, object DataContext)
		=> AddRibbonItemsFromDefinition((ResourceDictionary)Application.LoadComponent(XamlUri), DataContext);

	public void AddRibbonItemsFromDefinition(ResourceDictionary Definitions, object DataContext)
	{
		// Only RibbonManager.RibbonPage values are taken, and all of them go into the default
		// category; other resources in the dictionary are skipped.
		foreach (var page in Definitions.Values.OfType<RibbonManager.RibbonPage>())
			AddRibbonPage(page, DataContext, RibbonCategory.DefaultCategory);
	}

	public void AddRibbonPage(RibbonManager.RibbonPage Page, object DataContext, string Category)
		=> AddRibbonPage(Page, DataContext, Ribbon[Category] ?? new RibbonCategory(Category));

	public void AddRibbonPage(RibbonManager.RibbonPage Page, object DataContext, RibbonCategory Category)
	{
		// The context is wrapped in a Binding with it as Source; a null context leaves the page's
		// DataContext as it was.
		if (DataContext != null) Page.DataContext = new System.Windows.Data.Binding { Source = DataContext };
		if (!Ribbon.ItemList.Contains(Category)) Ribbon.ItemList.Add(Category);
		Category.ItemList.Add(Page);
	}

	public ObservableCollection<IBarItem> QuickAccessItems { get; } = new();
	public ObservableCollection<IBarItem> StatusBarLeftItems { get; } = new();
	public ObservableCollection<IBarItem> StatusBarRightItems { get; } = new();

	public void AddQuickAccessItem(IBarItem Item, object DataContext)
	{
		// Only BarItem instances get the context, and only a non-null one; other IBarItem kinds
		// are added unchanged.
		if (Item is BarItem bar && DataContext != null) bar.DataContext = DataContext;
		QuickAccessItems.Add(Item);
	}

	public void AddStatusBarItem(IBarItem Item, StatusBarPosition Position, object DataContext)
	{
		if (Item is BarItem bar && DataContext != null) bar.DataContext = DataContext;
		(Position == StatusBarPosition.LeftSide ? StatusBarLeftItems : StatusBarRightItems).Add(Item);
	}

	public BarItem RegisterBarItem(BarItem Item, object DataContext)
	{
		if (DataContext != null) Item.DataContext = DataContext;
		return Item;
	}

	/// <summary>
	/// Lets the exception handlers of the modules look at an unhandled exception first.
	/// </summary>
	public void CheckExceptionHandlers(object sender, DispatcherUnhandledExceptionEventArgs e)
	{
		if (ExceptionHandlers == null) return;
		// Handlers are called one at a time instead of raising the event, so the first one that
		// sets Handled stops the rest; with no handler, e is left untouched.
		foreach (DispatcherUnhandledExceptionEventHandler handler in ExceptionHandlers.GetInvocationList())
		{
			handler(sender, e);
			if (e.Handled) return;
		}
	}

	/// <summary>
	/// A page is closing: false when a PageClosing handler cancels.
	/// </summary>
	public bool ClosingPage(object DataContext)
	{
		var e = new CancelEventArgs();
		// The sender is the closing page's data context, so handlers can tell which page it is;
		// any of them can cancel.
		PageClosing?.Invoke(DataContext, e);
		return !e.Cancel;
	}

	/// <summary>
	/// The window is closing (cancelable) or closed.
	/// </summary>
	public void OnShuttingDown(CancelEventArgs e)
	{
		// The page-closing handlers are asked first, with the manager as sender; ShuttingDown runs
		// only if none cancelled, and its handlers may still cancel through the same args.
		PageClosing?.Invoke(this, e);
		if (!e.Cancel) ShuttingDown?.Invoke(this, e);
	}

	public void OnShuttingDown(System.EventArgs e) => IsShuttingDown?.Invoke(this, e);
}
