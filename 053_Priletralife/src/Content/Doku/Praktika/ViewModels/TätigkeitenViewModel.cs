/*
 * Backs the practical activities page: it lazily builds and caches an action menu, and routes each
 * menu command by its string key to the TätigkeitenDataViewModel held in Data. LoadData creates
 * Data on the first load and otherwise switches its controller to the current registration. It
 * also drops the cached menu so the EMAW entries match that registration, and it ends the busy
 * state through a callback once loading is done. Printing runs either for the selected item alone
 * (SHARE) or for selected and filtered items through the ISupportPrinting members. Both paths fill
 * in company and contact addresses from a fresh data context first. Tags are read from and written
 * to Data.
 */
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Praktika.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.emawUi;
using Priletra.life.Reporting;
using Priletra.life.Managers;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Ql.XamlConverter.Interfaces;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenViewModel : NavigationAwareDataViewModelBase, ISupportPrinting, ISupportsActionMenu, ISupportsTagsList
{
    /// <summary>
    /// Report used by the printing interface; the single-item path in StartSinglePrint passes its
    /// own document to the print manager instead of this property.
    /// </summary>
    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnPraktika;
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    public TätigkeitenViewModel()
	{
		// One command serves every menu entry, and the string parameter chooses the action in both
		// the execute and the can-execute method.
		ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

	public TätigkeitenDataViewModel Data
	{
		get => GetValue<TätigkeitenDataViewModel>(nameof(Data));
		set => SetValue(value, nameof(Data));
    }

	/// <summary>
	/// GetPrintDataAsync reads only the TätigkeitViewModel entries of this sequence and skips
	/// elements of any other type.
	/// </summary>
	public System.Collections.IEnumerable FilteredItems
	{
		get { return GetValue<System.Collections.IEnumerable>(nameof(FilteredItems)); }
		set { SetValue(value, nameof(FilteredItems)); }
    }

	/// <summary>
	/// Cache for the built menu; null means the next access rebuilds it, which LoadData forces
	/// after switching registration.
	/// </summary>
	ActionItemBase[]? actionMenuItems;
	public ActionItemBase[] ActionMenuItems => GetActionMenu();

    public ActionItemBase[] ContextMenuItems => ContextMenu();

    /// <summary>
    /// Builds a new array with a default header in front of the action menu on each call, leaving
    /// the cached menu unchanged.
    /// </summary>
    private ActionItemBase[] ContextMenu() =>
         GetActionMenu().Prepend(ActionHeaderItem.CreateDefaultHeader()).ToArray();

    private ActionItemBase[] GetActionMenu()
    {
        if (actionMenuItems is not null) return actionMenuItems;

		actionMenuItems =
        [
            new ActionItem("Praktische Tätigkeit hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
            new ActionItem("Praktische Tätigkeit bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
            new ActionItem("Praktische Tätigkeit duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),
            new ActionSeparatorItem(),
            new ActionItem("Praktische Tätigkeit(en) löschen...", "trash-small", ActionCommand, "DELETE"),
            new ActionSeparatorItem(),
            new ActionItem("Ausgeben...", "share-small", ActionCommand, "SHARE"),
            new ActionHeaderItem("Übernahme Aktionen"),
            new ActionItem("Auswahl in andere Tn übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPY"),
            new ActionItem("In Verlaufs- und Erfolgskontrolle übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPYTOVE"),
            new ActionSeparatorItem(),
            new ActionItem("Tätigkeitsbezogenes Dokument erstellen...", "document-text-tools-small", ActionCommand, "CREATEDOC"),
            new ActionItem("Zur Wiedervorlage als Termin übernehmen...", "appointment-add-small", ActionCommand, "ADDTERMIN"),
        ];

        // The EMAW check runs only while building. Because the result is cached, a change of
        // registration shows in the menu only after LoadData resets the cache.
        var activeRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();

        if (activeRegistration.EmawAktiv)
		{
			ActionItemBase[] emawItems =
			[
				new ActionHeaderItem("EMAW Aktionen"),
				new ActionItem("Mitteilung zur Praktikumsvergütung senden...", "EmawLogo-small", ActionCommand, "EMAWVERGÜTUNG"),
				new ActionItem("Mitteilung zur praktischen Tätigkeit senden...", "EmawLogo-small", ActionCommand, "EMAWMESSAGE"),
				new ActionItem("Kooperationsbetrieb melden...", "EmawLogo-small", ActionCommand, "EMAWKOOPERATIONSBETRIEB"),
			];

			// Concat yields a new array, so the cache then holds the base entries followed by the
			// four EMAW entries.
			actionMenuItems = [.. actionMenuItems.Concat(emawItems)];
        }

        return actionMenuItems;
    }

    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        // Forwards to the navigation view model's updater; the direct cast throws
        // InvalidCastException if that object does not implement ISupportsActionMenu.
        get => ((ISupportsActionMenu)NavigationViewModel).UpdateActionMenuItems;
        set => throw new NotSupportedException("Setter isn't supported!");
    }

    public RelayCommand<string> ActionCommand { get; }

    private void ActionCommandExecuted(string actionName)
    {
        switch (actionName)
        {
            case "ADD":
                Data.StartAdd();
                break;
            // DCEDIT starts the same edit as EDIT, and both are enabled under the same rule.
            case "DCEDIT":
            case "EDIT":
                Data.StartEdit();
                break;
            case "DUPLICATE":
                Data.StartDuplicate();
                break;
            case "COPY":
                Data.StartCopyToTn();
                break;
            case "COPYTOVE":
                Data.StartCopyToDoku();
                break;
            case "DELETE":
                Data.StartDelete();
                break;
            case "ADDTERMIN":
                Data.StartAddTermin();
                break;
            case "CREATEDOC":
                Data.StartCreateDocument();
                break;
            case "EMAWVERGÜTUNG":
                Data.StartSendEmawMessage(EmawSendTypes.MitteilungPraktikumsverguetung);
                break;
            case "EMAWMESSAGE":
                Data.StartSendEmawMessage(EmawSendTypes.Mitteilung);
                break;
            case "EMAWKOOPERATIONSBETRIEB":
                break;
            case "SHARE":
                StartSinglePrint();
                break;
            // Any key not listed above raises an ArgumentException.
            default:
                throw new ArgumentException($"Parameter '{actionName}' not supported!");
        }
    }

    /// <summary>
    /// Prints the current SelectedItem on its own. It first fills in that item's addresses, then
    /// describes the related data to load, and then starts the print manager without awaiting it.
    /// </summary>
    private async void StartSinglePrint()
    {
        Log.Info("TätigkeitenViewModel::StartSinglePrint - START");

        var printData = new TätigkeitPrintModel(Data.SelectedItem);

        try
        {
            await EnsurePrintDataAsync(printData);
        }
        catch (Exception ex)
        {
            Msg.Show("Druckmanager",
                Priletra.life.Resources.Strings.TopDruckenNichtMöglich,
                $"{ex.GetLastInnerException()?.Message}<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.",
                MsgButtons.OK, MsgIcons.Error, MsgResult.OK,
                ex);
            return;
        }

        // The root name matches the single-item print model, and each address branch is followed
        // by the parts of that address the data provider should include.
        var navigationParameter = new EntityDataProvider.NavigationProperties("Tätigkeit");

        navigationParameter.Add("Zeitraum");
        navigationParameter.Add("Betriebadresse")
            .AddSibling("Firmenname").AddSibling("Name").AddSibling("Anschrift").AddSibling("Kommunikation").AddSibling("Gültigkeit");
        navigationParameter.Add("Ansprechpartneradresse")
            .AddSibling("Name").AddSibling("Anschrift").AddSibling("Kommunikation").AddSibling("Gültigkeit");

        // The design flag is taken from whether the report-designer shortcut is held at this
        // moment.
        var printManager = new PrintManager(
            /* dataSource: */ new EntityDataProvider(printData, navigationParameter),
            /* reportDocument: */ PrintDocument.TnPraktikum,
            /* variables: */ new Dictionary<string, object>(),
                              /* allowDesignMode: */ false,
                              /* design: */ KeyboardManager.HoldsShortcutForReportDesigner(),
                              /* isPrintPreview: */ false,
                              /* isExport: */ false,
                              /* standardSetPageSize: */ false,
                              /* standardSetPageMargins: */ false)
        { Owner = MainModule.AppMainWindow };

        var printTask = printManager.ExecuteAsync();

        // Runs only when the print task faults. GetBaseException unwraps the AggregateException so
        // that the message shown comes from the real error.
        _ = printTask.ContinueWith(t =>
                    {
                        var ex = t.Exception?.GetBaseException();
                        if (ex is not null)
                            Msg.Show("Druckmanager",
                                Priletra.life.Resources.Strings.TopDruckenNichtMöglich,
                                $"{ex.GetLastInnerException()?.Message}<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.",
                                MsgButtons.OK, MsgIcons.Error, MsgResult.OK,
                                ex);
                    },
                    TaskContinuationOptions.OnlyOnFaulted);

        Log.Info("TätigkeitenViewModel::StartSinglePrint - END");
    }

    /// <summary>
    /// Returns false for every key until LoadData has created Data. ADD is always enabled, DELETE
    /// needs at least one item in SelectedItems, and each other known key needs a SelectedItem.
    /// </summary>
    private bool ActionCommandCanExecute(string actionName)
    {
        if (Data is null) return false;

        return actionName switch
        {
            "ADD" => true,
            "DCEDIT" => Data.SelectedItem is not null,
            "EDIT" => Data.SelectedItem is not null,
            "COPY" => Data.SelectedItem is not null,
            "COPYTOVE" => Data.SelectedItem is not null,
            "DUPLICATE" => Data.SelectedItem is not null,
            "DELETE" => Data.SelectedItems.Any(),
            "ADDTERMIN" => Data.SelectedItem is not null,
            "CREATEDOC" => Data.SelectedItem is not null,
            "EMAWVERGÜTUNG" => Data.SelectedItem is not null,
            "EMAWMESSAGE" => Data.SelectedItem is not null,
            "EMAWKOOPERATIONSBETRIEB" => Data.SelectedItem is not null,
            "SHARE" => Data.SelectedItem is not null,
            _ => false
        };
    }

    public override void LoadData(LoadEventMessage data)
    {
        SetBusy("Ansicht wird vorbereitet...");

        var activeRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();

        // The first load builds Data with a controller for the registration and a factory that
        // supplies DialogService when needed; later loads reuse Data and only switch the
        // registration.
        if (Data is null) Data = new TätigkeitenDataViewModel(new TätigkeitenDataController(activeRegistration, () => DialogService));
        else Data.Controller.ActivateTn(activeRegistration);

        // Forces the menu to be rebuilt so that the EMAW entries reflect the registration now
        // active.
        actionMenuItems = null;

        SetBusy("Praktische Tätigkeiten werden abgerufen...");

		// The callback has to be set before Data.LoadData runs so that completion raises the tag
		// change and clears the busy state.
		data.Callback = LoadDataCompleted;

		Data.LoadData(data);
    }

    private void LoadDataCompleted()
    {
        // AvailableTags comes from Data, so the view is told to read it again once loading has
        // finished.
        Changed(nameof(AvailableTags));
        ClearBusy();
    }

    /// <summary>
    /// Load requests are always accepted.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Save requests are always accepted; the actual save happens in SaveData.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Relies on Data existing, which only happens after LoadData has run once.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        return Data.SaveData(data);
    }

    #region printing

    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }

    /// <summary>
    /// For printing several items, the root "Tätigkeiten" holds a collection of the same name, and
    /// each element gets the same period and address branches as the single-item print.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        var navigationParameter = new EntityDataProvider.NavigationProperties("Tätigkeiten");
        var tätigkeiten = navigationParameter.Add("Tätigkeiten");
        tätigkeiten.Add("Zeitraum");
        tätigkeiten.Add("Betriebadresse")
                .AddSibling("Firmenname").AddSibling("Name").AddSibling("Anschrift").AddSibling("Kommunikation").AddSibling("Gültigkeit");
        tätigkeiten.Add("Ansprechpartneradresse")
            .AddSibling("Name").AddSibling("Anschrift").AddSibling("Kommunikation").AddSibling("Gültigkeit");

        return navigationParameter;
    }

    public Dictionary<string, object?> GetPrintVariables() => [];

    public async Task<object?> GetPrintDataAsync()
    {
        // With a selection, only items that are both visible and selected are printed, in the
        // order of FilteredItems. For example, visible A, B, C with selection B, D prints only B.
        // Without a selection, every visible item is printed.
        var selectedItems = Data.SelectedItems.Any() ? FilteredItems.OfType<TätigkeitViewModel>().Intersect(Data.SelectedItems) : FilteredItems.OfType<TätigkeitViewModel>();

        var printModel = new TätigkeitenPrintModel(selectedItems.ToArray());

        // Addresses are loaded one item after another, and each item opens its own data context.
        foreach (var item in printModel.Tätigkeiten)
        {
            await EnsurePrintDataAsync(item);
        }

        return printModel;
    }

    /// <summary>
    /// Loads the company's main address and the contact person's correspondence address, each only
    /// when its id is set. Deleted companies, persons and addresses are excluded, and AsNoTracking
    /// keeps the read entities out of the context's change tracking.
    /// </summary>
    private async Task EnsurePrintDataAsync(TätigkeitPrintModel item)
    {
        var context = ConnectionManager.NewDataContext();
        Exception? exception = null;

        try
        {
            if (item.BetriebId is not null)
            {
                // SingleOrDefaultAsync passes null to the print model when no matching address
                // exists and throws InvalidOperationException when more than one matches.
                item.Betriebadresse = new Priletra.life.Content.SdKontakt.Models.Printing.FirmenAdressePrintModel(
                    await context.FirmenAdressen.AsNoTracking().SingleOrDefaultAsync(
                        x => x.FirmaId == item.BetriebId.Value
                            && x.Firma.TechDaten.Geloescht == false
                            && x.IstHauptanschrift == true
                            && x.TechDaten.Geloescht == false)
                        );
            }

            if (item.AnsprechpartnerId is not null)
            {
                item.Ansprechpartneradresse = new Priletra.life.Content.SdKontakt.Models.Printing.PersonenAdressePrintModel(
                    await context.PersonenAdressen.AsNoTracking().SingleOrDefaultAsync(
                        x => x.PersonID == item.AnsprechpartnerId.Value
                            && x.Person.TechDaten.Geloescht == false
                            && x.IstKorrespondenzanschrift == true
                            && x.TechDaten.Geloescht == false)
                            );
            }
        }
        catch (Exception ex)
        {
            exception = ex;
        }

        // The context is disposed whether the lookups succeeded or failed, and only after that is
        // any error raised again.
        if (context is not null) await context.DisposeAsync();

        // Rethrowing through ExceptionDispatchInfo keeps the original stack trace for the caller's
        // error dialog.
        if (exception is not null) ExceptionDispatchInfo.Capture(exception).Throw();
    }

    /// <summary>
    /// Hooks called by the print framework; this view needs no extra work before design or
    /// printing, or after printing.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object sender, Priletra.life.Printing.BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }
    
    public void PrintFinished(object sender, EventArgs e)
    {
    }

    #endregion printing

    #region tagging
    /// <summary>
    /// The getter yields null while Data is missing, whereas the setter needs Data to exist.
    /// </summary>
    public CategoryDisplayViewModel[] AvailableTags { get => Data?.AvailableTags; set => Data.AvailableTags = value; }

    #endregion
}
