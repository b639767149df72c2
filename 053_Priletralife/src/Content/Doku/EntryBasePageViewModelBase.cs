using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Priletra.life.Managers.Permissions;
using Priletra.life.Controls;
using Priletra.life.Resources;
using Priletra.life.Content.Doku;
using Priletra.life.Printing;
using Raldero.Components.ActionMenu;
using Raldero.Components.HamburgerMenu;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure.BaseClasses;
using Priletra.life.Infrastructure;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku;

/// <summary>
/// Basis-Klasse für alle Teilnehmer-zugeordneten Dokumentations-Pages
/// </summary>
public abstract class EntryBasePageViewModelBase
  : PermissionHamburgerMenuViewModelBase, ISupportPrinting, ISupportsActionMenu
{
  /// <summary>
  /// Set only by InitializeView; null until the page has loaded its data.
  /// </summary>
  internal Teilnahmeverlauf ActiveRegistration { get; private set;}

  public EntryViewMode? ViewMode
  {
    get => GetValue<EntryViewMode?>();
    set => SetValue(value);
  }

  /// <summary>
  /// Forwards to the currently shown view model; null when that view does not support an action
  /// menu.
  /// </summary>
  public virtual ActionItemBase[] ActionMenuItems => GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems;

  public ActionItemBase[] ContextMenuItems => null;

  public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

  public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;

  /// <summary>
  /// Stores the registration first, then evaluates the menu selection so the chosen view sees the
  /// new registration.
  /// </summary>
  internal void InitializeView(Teilnahmeverlauf teilnahme)
  {
    SetBusy("Ansicht wird vorbereitet...");

    ActiveRegistration = teilnahme;

    // Null re-evaluates the current menu state without a specific item.
    EvaluateSelectedMenuItem(null);

    ClearBusy();
  }

  public override void ViewChanged()
  {
    base.ViewChanged();
    // Navigation happens here only in ReadWrite mode, which EvaluateViewMode sets when there is at
    // most one menu item.
    if (ViewMode == EntryViewMode.ReadWrite)
    {
      if (HamburgerMenuSelectedItem as NavigationItem is NavigationItem item)
      {
        if (CanReadViewData(item.NavigationTarget))
        {
          this.GetService<INavigationService>().Navigate(item.NavigationTarget.ToString(), item.NavigationTargetParameter, this);
        }
        else
        {
          // Without read permission for the target the whole page is closed instead of showing an
          // empty view.
          MainWindow.PageManager.CurrentFrame.ClosePage(false);
        }
      }
    }
  }

  internal void SaveCurrentView() => GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.SaveData(null);
  #region print

  /// <summary>
  /// Aktuelles Printdokument
  /// </summary>
  public PrintDocument PrintDocument
  {
    // No null check here, unlike the members below: the current view must support printing or this
    // throws.
    get => GetCurrentViewModel<ISupportPrinting>().PrintDocument;
    // Print settings come from the active view only; setting them on the page is rejected.
    set => throw new NotSupportedException("Setter isn't supported!");
  }
  /// <summary>
  /// Subformular-id innerhalb eines Druckdokumentes
  /// </summary>
  public int? PrintSubId
  {
    // Same rule as PrintDocument: throws when the current view does not support printing.
    get => GetCurrentViewModel<ISupportPrinting>().PrintSubId;
    set => throw new NotSupportedException("Setter isn't supported!");
  }
  /// <summary>
  /// Druck einmalig an den Standarddrucker schicken ohne dialog
  /// </summary>
  public bool OneTimeDefinitionRequest
  {
    // Falls back to false when the current view does not support printing.
    get => GetCurrentViewModel<ISupportPrinting>()?.OneTimeDefinitionRequest ?? false;
    set => throw new NotSupportedException("Setter isn't supported!");
  }

  /// <summary>
  /// Export aus einem Druck heraus ausführen
  /// </summary>
  public bool IsExport
  {
    get => GetCurrentViewModel<ISupportPrinting>()?.IsExport ?? false;
    set => throw new NotSupportedException("Setter isn't supported!");
  }
  /// <summary>
  /// An den Druck zu übergebende Navigations-Parameter
  /// </summary>
  /// <returns></returns>
  public EntityDataProvider.NavigationProperties GetPrintNavigationParameter() => GetCurrentViewModel<ISupportPrinting>()?.GetPrintNavigationParameter();

  /// <summary>
  /// An den Druck zu übergebende Variablen
  /// </summary>
  /// <returns></returns>
  public Dictionary<string, object> GetPrintVariables() => GetCurrentViewModel<ISupportPrinting>()?.GetPrintVariables();
	
  /// <summary>
  /// Daten-Delegate für den LL-ReportEngine
  /// </summary>
  public Task<object> GetPrintDataAsync() => GetCurrentViewModel<ISupportPrinting>()?.GetPrintDataAsync();
  /// <summary>
  /// Event vor der Erstellung der ReportEngineDesigners
  /// </summary>
  public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) => GetCurrentViewModel<ISupportPrinting>()?.BeforeDesignExecute(sender, e);
  /// <summary>
  /// Event vor der Druck-Ausführung. Sollte eine Fehlermeldung nötig sein wird der Text in die ErrorParameter übergeben
  /// </summary>
  public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => GetCurrentViewModel<ISupportPrinting>()?.BeforePrintExecute(sender, e);
  /// <summary>
  /// EventHandler für den Zeitpunkt nach der Drucktätigkeit
  /// </summary>
  public void AfterPrintExecute(object sender, AfterPrintEventArgs e) => GetCurrentViewModel<ISupportPrinting>()?.AfterPrintExecute(sender, e);
  /// <summary>
  /// EventHandler für wirklich abgeschlossenem Druck inkl. einer intern gestarteten Seitenvorschau
  /// </summary>
  public void PrintFinished(object sender, EventArgs e) => GetCurrentViewModel<ISupportPrinting>()?.PrintFinished(sender, e);

  #endregion
  /// <summary>
  /// The view mode is evaluated before the collection is assigned, so handlers reacting to the new
  /// menu items already see the mode.
  /// </summary>
  public void Initialize()
  {
    var menuItems = InitializeMenuItems();
    EvaluateViewMode(menuItems);
    HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(menuItems);
  }
  /// <summary>
  /// Methode wertet den Vorhandenes der Viewmodes aus
  /// </summary>
  internal void EvaluateViewMode(IList<IHamburgerMenuItem> menuItems)
  {
    // More than one menu item gives OnlyOwnerWriteable; one item or none gives ReadWrite.
    ViewMode = menuItems.Count > 1 ? EntryViewMode.OnlyOwnerWriteable : EntryViewMode.ReadWrite;
  }

  public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;
}
