/*
 * Lists, creates and validates the order-level service entries for one order within the month
 * selected in the parent view. The constructor derives the chargeable product ids from the order's
 * four ASA product fields. LoadDataAsync queries the entries, products, employees and frozen
 * entries in one data context and builds the item view models from them. Menu commands pass
 * through a product check and a permission check before any add, edit, duplicate or delete reaches
 * the base class. After a save, the parent's evaluation year and month are moved to the saved
 * entry's start date so it stays visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Workstation.Core;
using LeistungParameter = Priletra.life.Content.Auftrag.AsAflex.Kontingent.LeistungParameter;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class LeistungenDataViewModel : LeistungenBaseViewModel<LeistungBaseViewModel, LeistungEditBaseViewModel<LeistungBaseViewModel, AsaFlexLeistungGroupViewModel>, AsaFlexLeistungGroupViewModel>, ISupportsActionMenu
{
    /// <summary>
    /// Supplies the selected month, the write right and the edit dialog service; its own Parent
    /// holds the evaluation years that AfterSuccessfulUpdate switches between.
    /// </summary>
    private AuftragLeistungenViewModel Parent;
    public OrderViewModel Order { get => GetValue<OrderViewModel>(); private set => SetValue(value); }
    public Int32[] ChargeableProductIds { get => GetValue<Int32[]>(); private set => SetValue(value); }
    public ProduktViewModel[] ChargeableProducts { get => GetValue<ProduktViewModel[]>(); private set => SetValue(value); }
    public Object SelectedGroupRowValue { get => GetValue<Object>(); set => SetValue(value); }

    /// <summary>
    /// Set only by the ADDGLOBAL command and reset by the next CreateNewLeistungViewModel call, so
    /// it affects just one new entry.
    /// </summary>
    private Boolean wasGlobalAdd;

    /// <summary>
    /// Shared between loading, which builds it from the order's capacity factor, and
    /// CreateNewLeistungViewModel, which overwrites it with the parameters the base class passes
    /// in.
    /// </summary>
    private LeistungParameters Parameters;

    public LeistungenDataViewModel(AuftragLeistungenViewModel parent, OrderViewModel order)
    {
        Parent = parent;
        Order  = order;

        // Must run after Order is assigned, because the product ids are read from the order.
        InitChargeableProductIds();

        this.SpecificDialogService = Parent.GetDialogService("EditDialog");
    }

    internal override void ActionCommandExecuted(String parameter)
    {
        // Contains matches ADD, ADDGLOBAL and ADDSAMPLES, so all three are refused with this
        // message when the order has no chargeable products, before any permission check.
        if (parameter.Contains("ADD") && !this.ChargeableProductIds.Any())
        {
            Raldero.Components.Dialogs.Msg.Show("Leistungen", "Vorgehensweise nicht möglich",
                "Es wurden keine Produkte für die maßnahmebezogenen Leistungen im Auftrag hinterlegt.<br/><br/>" +
                "Hinterlegen Sie die entsprechenden Produkte in den Auftragsstammdaten→AsA-Abrechnung und wiederholen Sie den Vorgang.",
                Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Exclamation);

            return;
        }

        // Unknown commands make HasPermission return false, so they end here and never reach the
        // base class.
        if (!HasPermission(parameter))
            return;
        
        if (parameter == "ADDGLOBAL")
        {
            // für StartAdd() wird beim ersten Pflege-Aufruf immer das ausgewählte Produkt
            // aus dem Aufruf-Kontext verwendet.

            // Werden globale Leistungsbuchungen angelegt, kann jedoch immer ein
            // globaler Aufruf (Hauptmenü; weegen rechter Maustaste für ein Produkt)
            // erfolgen. Also muss von hier gesetzt werden, dass dann kein gleiches
            // Produkt aus dem Kontext übernommen wird.
            wasGlobalAdd = true;
            // StartAdd gets no source item; the product is then left empty because wasGlobalAdd is
            // true when the new entry is created.
            StartAdd(null, Raldero.Types.Enums.Leistungsart.Auftrag);
        }
        else
        {
            base.ActionCommandExecuted(parameter);
        }
    }

    /// <summary>
    /// Write commands throw PermissionException when the parent cannot write data and otherwise
    /// defer to the permission manager's command check; ADDSAMPLES always passes and any other name
    /// returns false.
    /// </summary>
    private Boolean HasPermission(String actionName)
    {
        switch (actionName)
        {
            case "ADD":
            case "ADDGLOBAL":
            case "DUPLICATE":
            case "EDIT":
                if (!Parent.CanWriteData)
                    throw new PermissionException();
                return PermissionManager.ProtectCommand("23789023-F8D2-4CD7-805B-238374F047AB", "E4D3A3AA-A5DA-4BDF-A5EE-BFD2F09E91A5");

            case "DEL":
                if (!Parent.CanWriteData)
                    throw new PermissionException();
                return PermissionManager.ProtectCommand("23789023-F8D2-4CD7-805B-238374F047AB", "FE812EB7-85E2-4D98-B61A-C62C4B3123A1");

            case "ADDSAMPLES":
                return true;

            default:
            {
                return false;
            }
        }
    }

    internal override Boolean ActionCommandCanExecute(String parameter)
    {
        // These two commands are always enabled; all others follow the base rules, which may
        // depend on the current selection.
        if (parameter == "ADDSAMPLES" || parameter == "ADDGLOBAL")
            return true;

        return base.ActionCommandCanExecute(parameter);
    }

    /// <summary>
    /// Async void: an exception in LoadDataAsync is shown to the user and ClearBusy always runs.
    /// </summary>
    public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        SetBusy("Leistungen werden abgerufen...");

        try
        {
            await LoadDataAsync(data);
        }
        catch (Exception ex)
        {
            Raldero.Components.Dialogs.Msg.Show("Leistungen", "Laden nicht möglich", ex.Message,
                Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Exclamation);
        }
        finally
        {
            ClearBusy();
        }
    }

    public override async Task LoadDataAsync(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        // The month bounds are read once, so the query and the later checks use the month that was
        // selected when loading began.
        var           startDate       = Parent.SelectedMonth.StartDate;
        DateTime      endDate         = Parent.SelectedMonth.EndDate;
        await using var ctx           = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        // Entries with no start date are loaded whatever month is selected; entries that have
        // OriginalLeistungId set are excluded, and sorting is by start, end, then ID.
        Leistungen[]  leistungen      = await ctx.Leistungen.AsNoTracking().Where(x =>
            x.Art == (Int32)Raldero.Types.Enums.Leistungsart.Auftrag &&
            x.AuftragID.HasValue       && x.AuftragID.Value == Order.Id &&
            x.TechDaten.Geloescht == false &&
            x.OriginalLeistungId == null &&
            (!x.Zeitraum.Von.HasValue || (x.Zeitraum.Von.Value >= startDate && x.Zeitraum.Von.Value <= endDate))
        ).OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis).ThenBy(x => x.ID).ToArrayAsync();
        // Chargeable ids are added so their products load even if no entry uses them; for example,
        // entries with products 5 and 7 and chargeable ids 7 and 9 give 5, 7, 9.
        int[]         productIds      = leistungen.Where(x => x.ProduktId.HasValue).Select(x => x.ProduktId.Value).Concat(ChargeableProductIds).Distinct().ToArray();
        // Deleted products are filtered out, so an entry pointing to one later gets a null
        // product.
        Produkte[]    products        = await ctx.Produkte.AsNoTracking().Where(x => productIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArrayAsync();
        int[]         personIds       = leistungen.Where(x => x.PersonID.HasValue).Select(x => x.PersonID.Value).Distinct().ToArray();
        Mitarbeiter[] employees       = await ctx.Mitarbeiter.AsNoTracking().Where(x => personIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArrayAsync();
        // Frozen entries are determined from the loaded set and only mark items; they are not
        // removed.
        Leistungen[]  frozen          = await LeistungenManager.Instance.GetFrozenProjectEntriesAsync(leistungen);

        // Holds only chargeable products that still exist, so it can be shorter than
        // ChargeableProductIds; it feeds the edit dialog.
        ChargeableProducts = products.Where(x => ChargeableProductIds.Contains(x.ID)).Select(x => new ProduktViewModel(x)).ToArray();
        int capacity = await MerkmaleManager.GetUeFaktorAuftrag(Order.Id);
        // The capacity factor of the order supplies the minutes value that each loaded item
        // receives through LeistungParameter.
        Parameters = new LeistungParameters(capacity);
        DisplayLoadedData(leistungen,frozen,products, employees);
    }
    
    private void DisplayLoadedData(Priletra.life.data.EntityClasses.Leistungen[] leistungen, Priletra.life.data.EntityClasses.Leistungen[] frozen, Priletra.life.data.EntityClasses.Produkte[] products, Priletra.life.data.EntityClasses.Mitarbeiter[] employees)
    {
        var viewItems = new List<AuftragLeistungViewModel>();
        foreach (var item in leistungen)
        {
            // A missing or deleted product or employee yields null here rather than an error.
            var product = item.ProduktId.HasValue ? products.SingleOrDefault(x => x.ID == item.ProduktId.Value) : null;
            var employee = item.PersonID.HasValue ? employees.SingleOrDefault(x => x.ID == item.PersonID.Value) : null;
            var p = new LeistungParameter(false, Parameters.UeMinutes, product, employee);
            viewItems.Add(new AuftragLeistungViewModel(item, p)
            {
                IsFrozen = frozen.Contains(item),
                Order = Order
            });
        }
        
        foreach (var item in viewItems)
        {
            // Done after all items exist; each item decides against the same id list.
            item.SetIsChargeable(ChargeableProductIds);
        }
        // The collection is replaced as a whole, so anything bound to the previous instance stops
        // receiving updates.
        Items = new System.Collections.ObjectModel.ObservableCollection<LeistungBaseViewModel>(viewItems);
        AfterChangeItemsProcess(null);
    }
    
    public override void AfterChangeItemsProcess(PersonenBase[] Persons)
    {
    }
    
    private PersonenBase[] GetRelatedPersons(IEnumerable<LeistungBaseViewModel> items)
    {
        var personIds  = items.Where(x => x.OriginalItem?.PersonID != null).Select(x => x.OriginalItem.PersonID.Value).Distinct();
        var partnerIds = items.Where(x => x.AdditionalLeistungserbringer != null).SelectMany(x => x.AdditionalLeistungserbringer).Where(x => x.Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Mitarbeiter).Select(x => x.QuelleId);
        var PersonIds  = personIds.Concat(partnerIds);
        
        using (var ctx = ConnectionManager.NewDataContext(nameof(GetRelatedPersons)))
        {
            return ctx.PersonenBase.Where(x => PersonIds.Contains(x.ID)).ToArray();
        }
    }
    
    public override Boolean LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
    {
        return true;
    }

    public override Boolean SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        // No data to save here. Everythings is done over the child view models
        return true;
    }

    public override Boolean SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
    {
        // No data to save here. Everythings is done over the child view models
        return true;
    }

    public override String PageTitle => throw new NotSupportedException();

    /// <summary>
    /// Only Teilnehmer and Auftrag are handled; any other type throws.
    /// </summary>
    public override LeistungBaseViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Raldero.Types.Enums.Leistungsart Type, LeistungParameters Parameter, Leistungen OriginalItem = null)
    {
        Parameters = Parameter;
        var item = LeistungenManager.Instance.CreateLeistung(Type, OriginalItem);
        switch (Type)
        {
            case Raldero.Types.Enums.Leistungsart.Teilnehmer:
            case Raldero.Types.Enums.Leistungsart.Auftrag:
                Int32? productId =  null;
                if (!wasGlobalAdd)
                {
                    // When a group header row is selected, its value is a product name; the
                    // product of the first item in that group is used. Otherwise the selected
                    // item's product is taken, and with neither the product stays null.
                    if (SelectedGroupRowValue is String str && Items.Any(x => x.Produkt?.Bezeichnung == str))
                    {
                        productId = Items.First(x => x.Produkt?.Bezeichnung == str).ProduktId;
                    }
                    else if(SelectedItem != null)
                    {
                        productId = this.SelectedItem.ProduktId;
                    }
                    
                }

                wasGlobalAdd = false;
                // The new entry starts dated today, booked to the current user and tied to this
                // order.
                return new AuftragLeistungViewModel(item, Parameter)
                {
                    Art        = Type,
                    PersonId   = IdentityManager.User.UserId,
                    FixedDate  = DateTime.Now.Date,
                    AuftragId  = this.Order.Id,
                    ProduktId  = productId,
                    Order      = this.Order,
                };
        }
        throw new NotSupportedException($"AuftragLeistungenViewModel::NewEntryViewModel - type {Type} is not supported!");
    }

    public override LeistungBaseViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
    {
        return new(OriginalItem, Parameter);
    }

    public override LeistungEditBaseViewModel<LeistungBaseViewModel, AsaFlexLeistungGroupViewModel> CreateNewEditViewModel(LeistungBaseViewModel item, object parameter)
    {
        // Passes ChargeableProducts, which is filled only by LoadDataAsync, as the products
        // offered in the editor.
        return new LeistungEditViewModel(item, this.ChargeableProducts);
    }

    /// <summary>
    /// Checks run in order and the first failing one returns, so later checks and the base
    /// validation are reached only when all earlier ones pass. Results passing false block the
    /// save; those passing true carry a warning message, such as a missing or non-chargeable
    /// product or a date outside the selected month.
    /// </summary>
    internal override async Task<ValidationResult> ValidateUpdatePrerequisitesAsync(LeistungBaseViewModel item)
    {
        if (item.Zeitraum.Von == null || item.Zeitraum.Bis == null)
        {
            return new(false, "Es wurde kein Datum bzw. Leistungszeitraum angegeben.");
        }

        if ((item.Zeitraum.Von.Value < Order.Project.Period.Von) || (item.Zeitraum.Bis.Value > Order.Project.Period.Bis))
        {
            return new(false, "Der angegebene Leistungszeitraum liegt außerhalb des Durchführungszeitraums der Maßnahme.");
        }

        // The limit is checked on the total duration in hours, so exactly 24 is still accepted.
        if (item.GesamtDauerStunden > 24)
        {
            return new(false, "Die Gesamtdauer der Leistung übersteigt 24 Stunden. Dies ist nicht zulässig.");
        }

        if (item.GesamtDauerStunden == 0)
        {
            return new(false, "Die Gesamtdauer der Leistung ergibt 0. Dies ist nicht zulässig.");
        }

        if (item.ProduktId == null)
        {
            return new(true, "Es wurde kein Produkt für diese Leistung angegeben. Die Leistung kann daher nicht abgerechnet werden.");
        }

        // Only the order's four ASA product fields count as chargeable; a product shown in the
        // editor but not in that list lands here.
        if (!this.ChargeableProductIds.Contains(item.ProduktId.Value))
        {
            return new(true, "Das angegebene Produkt wurde nicht in den als abrechenbares Produkt in der Maßnahme hinterlegt. Die Leistung kann daher nicht abgerechnet werden.");
        }

        if ((item.Zeitraum.Von.Value < Parent.SelectedMonth.StartDate) || (item.Zeitraum.Von.Value > Parent.SelectedMonth.EndDate))
        {
            return new(true, "Der angegebene Leistungszeitraum liegt außerhalb des ausgewählten Abrechnungsmonats.<br/><br/>" +
                             "Wenn Sie fortfahren, dann wird der Abrechnungsmonat umgeschaltet.");
        }

        return await base.ValidateUpdatePrerequisitesAsync(item);
    }

    internal override Task AfterSuccessfulUpdate(LeistungEditBaseViewModel<LeistungBaseViewModel,AsaFlexLeistungGroupViewModel> item, Boolean isAdding)
    {
        // The cast relies on every item in this view being created as AuftragLeistungViewModel.
        var dataItem = (AuftragLeistungViewModel)item.Leistung;
        var evaluationYear = Parent.Parent.SelectedEvaluationYear;

        // Sind dafür sorgen, dass die letztes Leistungserfassung ausgewählt ist
        if (!evaluationYear.Months.Any(x => dataItem.Zeitraum.Von.Value >= x.StartDate && dataItem.Zeitraum.Von.Value <= x.EndDate) )
        {
            Parent.Parent.SelectedEvaluationYear = Parent.Parent.EvaluationYears.SingleOrDefault(x =>
                x.Months.Any(d => dataItem.Zeitraum.Von.Value >= d.StartDate && dataItem.Zeitraum.Von.Value <= d.EndDate));
        }

        if (dataItem.Zeitraum.Von.Value < Parent.SelectedMonth.StartDate || dataItem.Zeitraum.Von.Value > Parent.SelectedMonth.EndDate)
        {
            Parent.SelectedMonth = Parent.Parent.SelectedEvaluationYear.Months.SingleOrDefault(x => dataItem.Zeitraum.Von.Value >= x.StartDate && dataItem.Zeitraum.Von.Value <= x.EndDate);
        }
        
        // Recomputed here since the product may have changed during editing.
        dataItem.SetIsChargeable(ChargeableProductIds);
        RaisePropertiesChanged(nameof(Items));
        return base.AfterSuccessfulUpdate(item, isAdding);
    }
    
    private void InitChargeableProductIds()
    {
        Int32?[] productIds =
        [
            this.Order.AsaProductAkquiseId, this.Order.AsaProductBekanntheitsgradId,
            this.Order.AsaProductNetzwerkarbeitId, this.Order.AsaProductSprechstundenangeboteId
        ];

        // Nulls and zeros are dropped and duplicates are kept; for example, 12, null, 0, 12 gives
        // 12, 12.
        this.ChargeableProductIds = productIds.Where(x => x != null && x.Value != 0).Select(x => x.Value).ToArray();
    }

    /// <summary>
    /// The toolbar and context menus send the same command strings through ActionCommand to
    /// ActionCommandExecuted; ADDGLOBAL and ADDSAMPLES do not appear in either menu.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => [
            new ActionItem("Leistung erfassen...",             "symbol-add-small",     ActionCommand, "ADD"),
            new ActionItem("Leistung bearbeiten...",           "tool-pencil-small",    ActionCommand, "EDIT"),
            new ActionItem("Ausgewählte Leistung duplizieren...", "clipboard-copy-add-filled-small", ActionCommand, "DUPLICATE"),
            ActionSeparatorItem.Create(),
            new ActionItem("Ausgewählte Leistung(en) löschen...",      "trash-small",         ActionCommand, "DEL"),
        ];

    public ActionItemBase[] ContextMenuItems => [
        new ActionItem("Leistung erfassen...",             "symbol-add-small",     ActionCommand, "ADD"),
        new ActionItem("Diese Leistung bearbeiten...",           "tool-pencil-small",    ActionCommand, "EDIT"),
        new ActionItem("Diese Leistung duplizieren...", "clipboard-copy-add-filled-small", ActionCommand, "DUPLICATE"),
        ActionSeparatorItem.Create(),
        new ActionItem("Auswahl löschen...",      "trash-small",         ActionCommand, "DEL"),
    ];

    /// <summary>
    /// Reads and writes go straight to the parent, so this view shares the parent's menu update
    /// callback.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get => Parent.UpdateActionMenuItems; set => Parent.UpdateActionMenuItems = value; }
}
