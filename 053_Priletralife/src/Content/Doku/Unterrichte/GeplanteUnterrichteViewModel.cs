/*
 * Page-level view model for the planned lessons of the active participant registration. On each
 * load it creates the data view model, or re-targets the existing one, and resets the cached
 * action menu. Menu commands are routed to the data view model, and it supplies print data. Action
 * names are plain strings shared by the menu items, ActionCommandExecuted and
 * ActionCommandCanExecute, so a new action needs a case in both switches. Printing reads
 * FilteredItems, narrowed to the selection when there is one.
 */
using System.Collections;
using Microsoft.EntityFrameworkCore;
using Ql;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Services;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Trace;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Clipboard;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Managers.Transmission;
using Priletra.life.Printing;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Unterrichte;

public class GeplanteUnterrichteViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting, ISupportsTagsList
{
    /// <summary>
    /// Fixed identifier strings for the view, edit, delete and copy-to-participant permissions.
    /// </summary>
    public const string ViewPermissionId = "941FC4B6-46F9-4086-BD24-80FC9EF69460";
    public const string EditPermissionId = "56925765-5122-464D-BD68-3CA5B0548967";
    public const string DeletePermissionId = "D237C957-F73F-4A52-ADB0-CC6F25FE1E82";
    public const string CopyToTnPermissionId = "626B43C5-6568-4DD8-8F77-3E125AF77279";
    
    /// <summary>
    /// The cast requires the navigation view model to be a TnUnterrichtePageViewModel; any other
    /// type throws InvalidCastException.
    /// </summary>
    internal TnUnterrichtePageViewModel Parent => (TnUnterrichtePageViewModel)NavigationViewModel;
    public GeplanteUnterrichteDataViewModel Data { get => GetValue<GeplanteUnterrichteDataViewModel>(); set => SetValue(value); }
    /// <summary>
    /// GetPrintDataAsync enumerates this, so it must hold the visible list before printing.
    /// </summary>
    public IEnumerable FilteredItems { get => GetValue<IEnumerable>(); set => SetValue(value); }
    
    // Druck
    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnGeplanteUnterrichte;
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    /// <summary>
    /// Cache for GetActionMenu. LoadData resets it to null so that the next request rebuilds the
    /// items.
    /// </summary>
    ActionItemBase[] actionMenuItems;

    public GeplanteUnterrichteViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// Unknown names throw NotImplementedException. ActionCommandCanExecute returns false for the
    /// same names.
    /// </summary>
    void ActionCommandExecuted(string actionName)
    {
        switch (actionName)
        {
            case "ADD": Data.StartAdd(); break;
            case "EDIT": Data.StartEdit(); break;
            case "DUPLICATE": Data.StartDuplicate(); break;
            case "DELETE": Data.StartDelete(); break;
            case "COPYASU": Data.StartCopyAsUnterricht(); break;
            case "COPY": Data.StartCopyToTn(); break;
            default: throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Single-item actions need SelectedItem, while DELETE and COPY work on SelectedItems and need
    /// at least one entry. Data is read without a null check, so these cases rely on LoadData
    /// having created it.
    /// </summary>
    bool ActionCommandCanExecute(string actionName)
    {
        switch (actionName)
        {
            case "ADD": return true;
            case "EDIT": return Data.SelectedItem != null;
            case "DUPLICATE": return Data.SelectedItem != null;
            case "DELETE": return Data.SelectedItems.Any();
            case "COPYASU": return Data.SelectedItem != null;
            case "COPY": return Data.SelectedItems.Any();
            default: return false;
        }
    }

    public override void LoadData(LoadEventMessage data)
    {
        SetBusy("Ansicht wird vorbereitet...");

        // tnv goes into a new controller on the first load and through ActivateTn on later loads,
        // so a reused Data switches to the current registration.
        var tnv = MainModule.TeilnehmerOperations.GetActiveRegistration();

        if (Data == null)
        {
            Data = new GeplanteUnterrichteDataViewModel(new GeplanteUnterrichteDataController(tnv, () => DialogService));
        }
        else
        {
            Data.Controller.ActivateTn(tnv);
        }

        actionMenuItems = null;

        SetBusy("Geplante Unterrichte werden abgerufen...");
        
        // Data.LoadData is async void and returns before loading ends. The busy state is therefore
        // cleared in LoadDataCompleted, which the data view model calls after Items is filled.
        data.Callback = LoadDataCompleted;
        Data.LoadData(data);
    }

    void LoadDataCompleted()
    {
        // AvailableTags reads through Data to the controller, so bindings are refreshed once
        // loading has finished.
        Changed(nameof(AvailableTags));
        ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override bool SaveDataRequested(SaveEventMessage data) => true;

    /// <summary>
    /// Delegates to Data, which returns true without saving anything.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        return Data.SaveData(data);
    }

    public ActionItemBase[] ActionMenuItems => GetActionMenu();

    private ActionItemBase[] GetActionMenu()
    {
        // The menu is built once per load and reused until LoadData clears the cache.
        if (actionMenuItems != null) return actionMenuItems;

        actionMenuItems =
        [
            new ActionItem("Planung hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
            new ActionItem("Planung bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
            new ActionItem("Planung duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),
            
            new ActionSeparatorItem(),
            
            new ActionItem("Planung(en) löschen...", "trash-small", ActionCommand, "DELETE"),
            
            new ActionHeaderItem("Übernahme Aktionen"),
            new ActionItem("Planung als Unterricht übernehmen...", "symbol-add-small", ActionCommand, "COPYASU"),
            new ActionItem("Auswahl auf andere Tn übernehmen", "clipboard-copy-add-filled-small", ActionCommand, "COPY"),
        ];

        return actionMenuItems;
    }

    public ActionItemBase[] ContextMenuItems => GetContextMenu();

    private ActionItemBase[] GetContextMenu()
    {
        // Puts the default header in front of the same cached items, and creates a new array on
        // each call.
        return [ActionHeaderItem.CreateDefaultHeader(), .. GetActionMenu()];
    }

    /// <summary>
    /// Reads the page's callback through Parent. Setting it throws NotSupportedException.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        get => Parent.UpdateActionMenuItems;
        set => throw new NotSupportedException("Setter isn't supported!");
    }

    public int? PrintSubId { get; set; } = null;
    public bool OneTimeDefinitionRequest { get; set; } = false;
    public bool IsExport { get; set; }
    /// <summary>
    /// Builds the navigation properties rooted at Unterrichte for the print data provider. They
    /// cover Lehrkraft with Name, each weekday from Mo to So with its Zeitraum, and the plan's own
    /// Zeitraum.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        var props = new EntityDataProvider.NavigationProperties("Unterrichte");
        props.Add(nameof(Unterrichtsplanung.Lehrkraft)).Add(nameof(PersonenBase.Name));
        props.Add(nameof(Unterrichtsplanung.Mo)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Di)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Mi)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Do)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Fr)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Sa)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.So)).Add(nameof(UnterrichtszeitType.Zeitraum));
        props.Add(nameof(Unterrichtsplanung.Zeitraum));
        return props;
    }

    public Dictionary<string, object> GetPrintVariables()
    {
        // There are no extra print variables; the result is an empty dictionary, never null.
        return new Dictionary<string, object>();
    }

    /// <summary>
    /// With a selection, only selected entries that are also in FilteredItems are printed;
    /// Intersect keeps FilteredItems order and drops duplicates. Example: 5 filtered entries and 2
    /// selected, one of which is filtered out, give 1 print model. With no selection, every
    /// filtered entry is printed. Nothing is awaited, so Task.FromResult wraps the array.
    /// </summary>
    public Task<object> GetPrintDataAsync()
    {
        return Task.FromResult<object>(
            (Data.SelectedItems.Any() ? FilteredItems.OfType<GeplanterUnterrichtViewModel>().Intersect(Data.SelectedItems) : FilteredItems.OfType<GeplanterUnterrichtViewModel>())
                    .Select(x => new PlanungPrintModel(x)).ToArray());
    }

    /// <summary>
    /// The design and print hooks below do nothing beyond meeting the printing interface.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => Task.CompletedTask;
    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }
    
    public CategoryDisplayViewModel[] AvailableTags
    {
        // Before the first load Data is null and the getter returns null; the setter has no such
        // guard.
        get => Data?.AvailableTags;
        set => Data.AvailableTags = value;
    }
}
