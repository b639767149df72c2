/*
 * Page view model for a participant's carried-out lessons that owns the list data view model,
 * routes action-menu command strings to it and provides print data. On the first LoadData it
 * creates the data view model with a controller bound to the active registration. On later loads
 * it rebinds that controller to the current registration. Before delegating the load, it sets the
 * load callback, so the busy text is cleared and the tag list is refreshed once the items arrive.
 * The action menu is built lazily and cached until the next load. Printing takes the filtered
 * items, narrowed to the selection when there is one.
 */
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.Reporting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku.Unterrichte
{
  public class DurchgeführteUnterrichteViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting, ISupportsTagsList
  {
    public const string ViewPermissionId = "80C5E760-B966-4FD7-ADC3-2880AEDE76C5";

    public const string EditPermissionId = "C3C7C2C7-4621-4340-85FD-B8FE80527D21";

    public const string DeletePermissionId = "3D1CD92E-16DD-44A0-8B41-544A16912DAD";

    public const string CopyToTnPermissionId = "4322151F-747F-4E5C-A298-5768527BBE02";

    private ActionItemBase[] actionMenuItems;
    
    /// <summary>
    /// NavigationViewModel must be a TnUnterrichtePageViewModel, or accessing Parent throws
    /// InvalidCastException.
    /// </summary>
    internal TnUnterrichtePageViewModel Parent => (TnUnterrichtePageViewModel)NavigationViewModel;
    public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = Raldero.Types.Enums.PrintDocument.UnterrichteTn;
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    public DurchgeführteUnterrichteViewModel()
    {
      // The parameter string picks the action; the names must match those in both switch methods
      // and in GetActionMenu.
      ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    public DurchgeführteUnterrichteDataViewModel Data
    {
      get => GetValue<DurchgeführteUnterrichteDataViewModel>();

      set => SetValue(value);
    }

    public IEnumerable FilteredItems
    {
      get => GetValue<IEnumerable>();

      set => SetValue(value);
    }

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// A name without a case throws NotImplementedException; ActionCommandCanExecute returns false
    /// for such names.
    /// </summary>
    private void ActionCommandExecuted(string actionName)
    {
      switch (actionName)
      {
        case "ADD":
          Data.StartAdd();
          break;

        case "EDIT":
          Data.StartEdit();
          break;

        case "DUPLICATE":
          Data.StartDuplicate();
          break;

        case "DELETE":
          Data.StartDelete();
          break;

        case "COPY":
          Data.StartCopyToTn();
          break;

        case "SHOWAWSYNCERRORS":
          ShowAwSyncErrors();
          break;

        default:
          throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Data must already be set by LoadData before EDIT, DUPLICATE, DELETE or COPY is evaluated.
    /// DELETE needs any selected item, while the others check only SelectedItem.
    /// </summary>
    private bool ActionCommandCanExecute(string actionName)
    {
      return actionName switch
      {
        "ADD" => true,
        "EDIT" => Data.SelectedItem is not null,
        "DUPLICATE" => Data.SelectedItem is not null,
        "DELETE" => Data.SelectedItems.Any(),
        "COPY" => Data.SelectedItem is not null,
        "SHOWAWSYNCERRORS" => true,
        _ => false,
      };
    }

    private void ShowAwSyncErrors()
    {
      // Shows the text stored by the last synchronisation, which is null when it reported no
      // errors.
      Msg.Show("Unterrichte", "Synchronisierungsfehler", this.Data.AwSyncErrorDetails);
    }

   

    public override void LoadData(LoadEventMessage data)
    {
      this.SetBusy("Ansicht wird vorbereitet...");

      // Read on every load, so moving to another participant rebinds the existing controller
      // instead of building a new one.
      Teilnahmeverlauf activeRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();

      if (Data is null)
      {
        // DialogService is passed as a lambda, so it is read when the controller calls it, not
        // when the controller is built.
        Data = new DurchgeführteUnterrichteDataViewModel(new DurchgeführteUnterrichteDataController(
          activeRegistration,
          () => DialogService));
      }
      else
      {
        Data.Controller.ActivateTn(activeRegistration);
      }
      // Clearing the cache makes GetActionMenu rebuild the menu on its next access.
      actionMenuItems = null;

      this.SetBusy("Durchgeführte Unterrichte werden abgerufen...");
      // The callback has to be set before Data.LoadData, because the data view model invokes it
      // once its items are in place.
      data.Callback = LoadDataCompleted;
      Data.LoadData(data);
    }

    void LoadDataCompleted()
    {
      // AvailableTags reads through Data to the controller, so the binding is notified only after
      // loading has finished.
      Changed(nameof(AvailableTags));

      
      this.ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
      return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
      return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
      // Delegates to Data, whose SaveData returns true.
      return Data.SaveData(data);
    }

    public ActionItemBase[] ActionMenuItems => GetActionMenu();

    /// <summary>
    /// Returns the same cached array until LoadData resets it. SHOWAWSYNCERRORS has no entry here.
    /// </summary>
    private ActionItemBase[] GetActionMenu()
    {
      if (this.actionMenuItems is not null)
      {
        return this.actionMenuItems;
      }

      this.actionMenuItems =
      [
        new ActionItem("Unterricht hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
        new ActionItem("Unterricht bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
        new ActionItem("Unterricht duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),
        new ActionSeparatorItem(),
        new ActionItem("Unterricht(e) löschen...", "trash-small", ActionCommand, "DELETE"),
        new ActionHeaderItem("Übernahme Aktionen"),
        new ActionItem("Auswahl in andere Tn übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPY"),
      ];

      return this.actionMenuItems;
    }

    public ActionItemBase[] ContextMenuItems => GetContextMenu();

    private ActionItemBase[] GetContextMenu()
    {
      // Builds a new array on each call, with the default header first and then the action menu
      // entries.
      return GetActionMenu()
        .Prepend(ActionHeaderItem.CreateDefaultHeader())
        .ToArray();
    }

    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
      // Forwards to the parent page; assigning to it throws.
      get => Parent.UpdateActionMenuItems;

      set => throw new NotSupportedException($"Setter isn't supported!");
    }

    // <ISupportPrinting>
    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
      // Builds the navigation tree for the print data: root Unterrichte with the paths
      // Lehrkraft.Name and Ue.Zeitraum.
      EntityDataProvider.NavigationProperties printEntities = new("Unterrichte");

      EntityDataProvider.NavigationProperties item = printEntities.Add("Lehrkraft");

      item.Add("Name");

      item = printEntities.Add("Ue");
      item.Add("Zeitraum");

      return printEntities;
    }

    public Dictionary<string, object> GetPrintVariables()
    {
      return new Dictionary<string, object>();
    }

    public Task<object> GetPrintDataAsync()
    {
      IEnumerable<DurchgeführterUnterrichtViewModel> items =
        this.FilteredItems.OfType<DurchgeführterUnterrichtViewModel>().ToArray();

      // Example: filtered A, B, C and selected B, D prints only B, because a selection outside the
      // filter is dropped. With nothing selected, A, B and C are printed. Intersect keeps the
      // filtered order.
      DurchgeführterUnterrichtViewModel[] itemsToPrint = this.Data.SelectedItems.Any()
        ? items.Intersect(this.Data.SelectedItems).ToArray()
        : items.ToArray();

      return Task.FromResult<object>(itemsToPrint.Select(x => new UnterrichtPrintModel(x)).ToArray());
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
      return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }
    // </ISupportPrinting>

    public CategoryDisplayViewModel[] AvailableTags
    {
      // Returns null before the first load; the setter needs Data to be set.
      get => Data?.AvailableTags;
      set => Data.AvailableTags = value;
    }
  }
}
