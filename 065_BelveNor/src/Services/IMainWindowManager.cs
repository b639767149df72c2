using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;
using BelveNor.Enumerations;
using BelveNor.Mvvm;
using BelveNor.Services.RibbonManager;

namespace BelveNor.Services;

/// <summary>
/// Contract for the main window: sizing, ribbon, theme, docking, overlays and shutdown events.
/// </summary>
public interface IMainWindowManager
{
	/// <summary>
	///	Anwendung speziell für das Logging
	/// </summary>
	ILogService Log { get; }

	RibbonContainerBase<RibbonCategory> Ribbon { get; set; }

	// Handlers
	event DispatcherUnhandledExceptionEventHandler ExceptionHandlers;

	// Sizing
	string ApplicationTitle { get; set; }
	string ApplicationName { get; set; }
	string ApplicationButtonText { get; set; }
	ImageSource ApplicationButtonLargeIcon { get; set; }
	ImageSource ApplicationButtonSmallIcon { get; set; }
	DataTemplate ApplicationButtonOffice2007 { get; set; }
	string ApplicationButtonOffice2007ToolTip { get; set; }
	/// <summary>
	/// Letzte gültige Größe des Fenster (für WindowState
	/// Normal), wird automatisch bei erneuten Start geladen
	/// </summary>
	bool UseLastSize { get; set; }

	double StdWidth { get; set; }
	double MinWidth { get; set; }
	double MaxWidth { get; set; }
	double StdHeight { get; set; }
	double ActualWidth { get;}
	double ActualHeight { get;}
	/// <summary>
	/// Returns a handle that RemoveOverwriteSize later takes to release this overwrite.
	/// </summary>
	IOverwriteSizeHandle OverwriteSize(double Width, double Height);
	void RemoveOverwriteSize(IOverwriteSizeHandle OverwriteSizeIndex);
	double MinHeight { get; set; }
	double MaxHeight { get; set; }
	/// <summary>
	/// Size currently forced by OverwriteSize, read only; the sizing setters above do not change
	/// it.
	/// </summary>
	double OverwriteHeight { get; }
	double OverwriteWidth { get; }
	void CenterWindow();
	//Customization
	bool AllowCustomization { get; set; }
	//Ribbon
	bool AllowSimplifiedRibbon { get; set; }
	bool AllowMinimizeRibbon { get; set; }
	/// <summary>
	/// Dark mode state in three parts: whether it is possible at all, a computed value, and an
	/// active flag that can be set.
	/// </summary>
	bool IsDarkModePossible { get; }
	bool IsDarkModeCalculated { get; }
	bool IsDarkModeActive { get; set; }
	/// <summary>
	/// Light mode and dark mode have separate settable flags.
	/// </summary>
	bool IsLightModeActive { get; set; }
	bool IsSimplified { get; set; }
	bool IsMinimized { get; set; }
	int MainModulePriority { get; set; }
	RibbonStyle RibbonStyle { get; set; }
	string Theme { get; set; }
	DocumentGroup ActiveDocumentGroup { get; set; }
	bool ApplicationMenuOpen { get; set; }
	ObservableCollection<BackstageItemBase> ApplicationMenuItems { get; set; }
	/// <summary>
	/// Wird ausgelöst beim Schiessen einer Page und beim Schliessen des Programms
	/// </summary>
	event CancelEventHandler PageClosing;
	/// <summary>
	/// ShuttingDown is cancelable, while IsShuttingDown carries plain EventArgs and cannot cancel.
	/// </summary>
	event CancelEventHandler ShuttingDown;
	event EventHandler DarkModeChanged;
	event EventHandler IsShuttingDown;
	event EventArgs.LoadedEventHandler Loaded;
	/// <summary>
	/// Raised when an auto-hidden panel is shown or hidden.
	/// </summary>
	event EventArgs.AutoHiddenPanelEventHandler ShowHiddenPanel;
	event EventArgs.AutoHiddenPanelEventHandler HideHiddenPanel;
	/// <summary>
	/// Shows vm as the overlay; CurrentOverlay returns the overlay currently shown.
	/// </summary>
	void Overlay(OverlayViewModelBase vm);
	OverlayViewModelBase CurrentOverlay();
	/// <summary>
	/// Removes an overlay, selected by its OverlayStyle.
	/// </summary>
	void ClearOverlay(OverlayViewModelBase.OverlayStyle style);
	void AttachPanel(IMVVMDockingProperties vm);
	void DetachPanel(IMVVMDockingProperties vm);
	/// <summary>
	/// Ribbon items are read from a XAML definition given as a Uri or as a loaded
	/// ResourceDictionary, each with its DataContext.
	/// </summary>
	void AddRibbonItemsFromDefinition(Uri XamlUri, object DataContext);
	void AddRibbonItemsFromDefinition(ResourceDictionary Definitions, object DataContext);
	/// <summary>
	/// Fügt eine Ribbon Seite hinzu. Diese sind dann automatisch in der Sichtbarkeit gesteuert (wenn DataContext gesetzt)
	/// </summary>
	/// <param name="Page"></param>
	/// <param name="DataContext">Wenn nicht gesetzt, ist die Page immer sichtbar</param>
	/// <param name="Category"></param>
	void AddRibbonPage(RibbonManager.RibbonPage Page, object DataContext, string Category);
	/// <summary>
	/// Fügt eine Ribbon Seite hinzu. Diese sind dann automatisch in der Sichtbarkeit gesteuert (wenn DataContext gesetzt)
	/// </summary>
	/// <param name="Page"></param>
	/// <param name="DataContext">Wenn nicht gesetzt, ist die Page immer sichtbar</param>
	/// <param name="Category"></param>
	void AddRibbonPage(RibbonManager.RibbonPage Page, object DataContext, RibbonCategory Category);


	/// <summary>
	/// DataContext plays the same role as for ribbon pages and status bar items.
	/// </summary>
	void AddQuickAccessItem(IBarItem Item, object DataContext);
	/// <summary>
	/// Fügt einen Item zum StatusBar hinzu
	/// </summary>
	/// <param name="Item">Element</param>
	/// <param name="Position">LeftSide oder RightSide</param>
	/// <param name="DataContext">Wird als DataContext des StatusBars gesetzt, die Leiste ist immer sichtbar, wenn nicht gesetzt</param>
	void AddStatusBarItem(IBarItem Item, StatusBarPosition Position, object DataContext);
	/// <summary>
	/// Registriert Item für WhenVisible, WhenEnabled, handlet automatisch gesuchte Properties
	/// </summary>
	/// <param name="Item"></param>
	/// <param name="DataContext"></param>
	/// <returns></returns>
	BarItem RegisterBarItem(BarItem Item, object DataContext);
	/// <summary>
	/// LogInitialized reports whether this has run.
	/// </summary>
	void InitializeLog();
	bool LogInitialized { get; }
	void ChangeLoadText(string LoadText);
	// Nested Types
	public interface IOverwriteSizeHandle
	{
		/// <summary>
		/// Tells whether the overwrite from this handle is still applied.
		/// </summary>
		bool IsSet();
	}
}
