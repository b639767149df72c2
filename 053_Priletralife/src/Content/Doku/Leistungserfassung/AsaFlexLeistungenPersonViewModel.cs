/*
 * Drives the AsA flex service-recording page for one participant. A hamburger menu offers Ub or
 * SbB and SuF, plus "Weitere Leistungen", depending on IsAsaFlex2024, and each item passes this
 * instance to its target view. LoadDataAsync takes the load parameters, corrects product settings
 * and loads the order with its UE minutes. If both products are configured, it builds the period
 * filters and then selects a menu item or refreshes the current view. Changes to Unit and to
 * Period are passed on to the current view, and printing and action menus draw their data from the
 * SuF and SbB view models.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.WindowsUI.Navigation;
using DevExpress.XtraScheduler;
using Microsoft.EntityFrameworkCore;
using Priletra.connect.core;
using Priletra.life.Content.Auftrag.AsAflex;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Resources;
using Priletra.Main;
using Raldero.Components.ActionMenu;
using Raldero.Components.AppBehaviors;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Infrastructure.ActionMenu;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexLeistungenPersonViewModel : HamburgerMenuViewModelBase, ILeistungenViewModel, ISupportPrinting, ISupportsActionMenu
{
    /// <summary>
    /// True gives the Ub menu set; false gives the SbB and SuF set. EnsureOrderType can change it
    /// after construction and then rebuilds the menu.
    /// </summary>
    internal bool IsAsaFlex2024;   // set by ctor and again before LeistungEditBaseViewModel.Save()

    /// <summary>
    /// Used to create the SuF and SbB view models for printing and to push action menu updates in
    /// OnNavigated.
    /// </summary>
    internal readonly LeistungenPageViewModel Parent;

    // template: hamburgermenumodell: offering default values for menu items
    private readonly Thickness DefaultBorderThickness = new(1);
    private readonly CornerRadius DefaultCornerRadius = new(4);
    /// <summary>
    /// All menu items share these brushes. GlyphAlertBrush marks only the "Weitere Leistungen"
    /// item.
    /// </summary>
    private readonly Brush GlyphBackgroundBrush = App.GetBrush("QlBlueLight");
    private readonly Brush GlyphForegroundBrush = App.GetBrush("Black");
    private readonly Brush GlyphAlertBrush = App.GetBrush("QlRedLight");

    // implement ISupportPrinting
    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnLeistungenAsa;

    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    public AsaFlexLeistungenPersonViewModel(LeistungenPageViewModel parent, bool isAsaFlex2024)
    {
        IsAsaFlex2024 = isAsaFlex2024;
        // Stores the saved unit without the UnitChanged callback that the property setter passes,
        // so constructing does not write the setting back or notify a view.
        SetValue(App.Settings.AsaContingentUnit, nameof(Unit));
        Parent = parent;
        // Must run after IsAsaFlex2024 is assigned, because InitializeMenuItems reads it to choose
        // the item set.
        HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
    }

    public LeistungenLoadParameters Parameters { get; internal set; }

    public TimeInterval Period
    {
        get => GetValue<TimeInterval>();
        set
        {
            // The first assignment, from null, only stores the value. Every later assignment
            // reloads the current view.
            bool isInitial = Period == null;
            SetValue(value);
            // already set from ctor?
            if (!isInitial)
            {
                OnPeriodChanged();
            }
        }
    }

    /// <summary>
    /// Without a period the start is open, at DateTime.MinValue.
    /// </summary>
    public DateTime PeriodStart => Period?.Start ?? DateTime.MinValue;
    /// <summary>
    /// Makes the end inclusive to the last tick of its day, so an End at midnight becomes
    /// 23:59:59.9999999 of that day. If the end lies on the date of DateTime.MaxValue, AddDays(1)
    /// would overflow, so MaxValue is returned instead. A null Period also gives MaxValue.
    /// </summary>
    public DateTime PeriodEnd => Period?.End.Date >= DateTime.MaxValue.Date ? DateTime.MaxValue : Period?.End.Date.AddDays(1).AddTicks(-1) ?? DateTime.MaxValue;

    /// <summary>
    /// Read from the active registration on each access, so it is null when there is no active
    /// participant or registration.
    /// </summary>
    public ZeitraumType TnZeitraum => MainModule.TeilnehmerOperations.Active?.ActiveRegistration?.Zeitraum;
    public DateTime? TnZeitraumStart => TnZeitraum?.Von?.Date;
    /// <summary>
    /// Null when no end date is set; otherwise the end of that day.
    /// </summary>
    public DateTime? TnZeitraumEnd => TnZeitraum?.Bis is null ? null : TnZeitraum.Bis.Value.EndOfDay();

    private void OnPeriodChanged()
    {
        // Reloads the displayed product view without a load message.
        RefreshCurrentView(null);
    }

    // implement ILeistungenViewModel

    public AsaTimeUnit Unit
    {
        get => GetValue<AsaTimeUnit>();
        set => SetValue(value, UnitChanged);
    }

    private void UnitChanged()
    {
        // Persists the unit as the application default. If the current view is a product view
        // model, it is told to recalculate its contingent display.
        App.Settings.AsaContingentUnit = Unit;
        (NavigationService?.Current as AsaFlexProductBaseViewModel)?.Unit.ContingentUnitChanged();
    }

    /// <summary>
    /// Filled by ConfigurePeriodFiltersAsync with one entry per Maßnahmejahr of the loaded order.
    /// </summary>
    public List<CustomPeriodItem> CustomPeriods { get => GetValue<List<CustomPeriodItem>>(); private set => SetValue(value); }

    public AuftragViewModel Order
    {
        get => GetValue<AuftragViewModel>();
        set => SetValue(value);
    }

    public Teilnahmeverlauf Tnv
    {
        get => GetValue<Teilnahmeverlauf>();
        set => SetValue(value, OnTnvChanged);
    }

    private void OnTnvChanged()
    {
        // Follows the participation's EmawAktiv flag, and falls back to false when Tnv is null.
        IsEmaw = Tnv?.EmawAktiv ?? false;
    }

    public bool IsEmaw
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Maps an order ID to its UE minutes. LoadOrderAsync fills exactly one entry, for the loaded
    /// order.
    /// </summary>
    public Dictionary<int, int> OrderUeMinutes { get => GetValue<Dictionary<int, int>>(); set => SetValue(value); }

    internal void SaveCurrentView()
    {
        // Only pages that implement ISaveDataAware are saved. For any other page, or without
        // navigation, nothing happens.
        if (NavigationService is { Current: ISaveDataAware aware })
        {
            aware.SaveData(null);
        }
    }

    /// <summary>
    /// SingleOrDefault finds no duplicate here, because InitializeMenuItems adds each target type
    /// once. First() cannot meet an empty list, because "Weitere Leistungen" is always added.
    /// </summary>
    internal void EvaluateSelectedMenuItem()   // ignore LastSelectedMenuItem if not found in current HamburgerMenuItems, e.g. SbB to SuF when an SbB item was selected
    {
        // If the last selected target is not among the current items, for example after a switch
        // between the Ub and the SbB/SuF menu sets, the first item is selected instead.
        HamburgerMenuSelectedItem =
            (LastSelectedMenuitem is not null
                ? HamburgerMenuItems.OfType<NavigationItem>().SingleOrDefault(x => x.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget)
                : null) ?? HamburgerMenuItems.First();
    }

    /// <summary>
    /// Returns two items (Ub and Weitere) when IsAsaFlex2024 is true and three (SbB, SuF and
    /// Weitere) otherwise. Each item passes this instance as its navigation parameter.
    /// </summary>
    public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        List<IHamburgerMenuItem> items = new();

        if (IsAsaFlex2024)
        {
            items.Add(new NavigationItem("Unterstützungsbudget")
            {
                NavigationTarget = typeof(UbLeistungenView),
                NavigationTargetName = nameof(UbLeistungenView),
                NavigationTargetParameter = this,

                Glyph = "Ub",
                IsAutoGlyph = true,
                AutoGlyphType = AutoIconGeometryType.ToBottomLeftDiagonal,
                GlyphBackground = GlyphBackgroundBrush,
                GlyphForeground = GlyphForegroundBrush,
                GlyphBorderThickness = DefaultBorderThickness,
                GlyphCornerRadius = DefaultCornerRadius,
                ToolTipText = "Leistungen für die Unterstützungsbudget"
            });
        }
        else
        {
            items.Add(new NavigationItem("Stabilisierung betrieblicher Berufsausbildung")
            {
                NavigationTarget = typeof(SbbLeistungenView),
                NavigationTargetName = nameof(SbbLeistungenView),
                NavigationTargetParameter = this,

                Glyph = "SbB",
                IsAutoGlyph = true,
                AutoGlyphType = AutoIconGeometryType.ToBottomLeftDiagonal,
                GlyphBackground = GlyphBackgroundBrush,
                GlyphForeground = GlyphForegroundBrush,
                GlyphBorderThickness = DefaultBorderThickness,
                GlyphCornerRadius = DefaultCornerRadius,
                ToolTipText = "Leistungen für die Stabilisierung der betrieblichen Berufsausbildung (SbB)"
            });

            items.Add(new NavigationItem("Stütz- und Förderunterricht")
            {
                NavigationTarget = typeof(SufLeistungenView),
                NavigationTargetName = nameof(SufLeistungenView),
                NavigationTargetParameter = this,

                Glyph = "SuF",
                IsAutoGlyph = true,
                AutoGlyphType = AutoIconGeometryType.ToBottomLeftDiagonal,
                GlyphBackground = GlyphBackgroundBrush,
                GlyphForeground = GlyphForegroundBrush,
                GlyphBorderThickness = DefaultBorderThickness,
                GlyphCornerRadius = DefaultCornerRadius,
                ToolTipText = "Leistungen für den Stütz- und Förderunterricht (SuF)"
            });
        }

        // Added in both modes as the last item, so it is also the fallback selection of last
        // resort.
        items.Add(new NavigationItem("Weitere Leistungen")
        {
            NavigationTarget = typeof(OtherLeistungenView),
            NavigationTargetName = nameof(OtherLeistungenView),
            NavigationTargetParameter = this,

            Glyph = "???",
            IsAutoGlyph = true,
            AutoGlyphType = AutoIconGeometryType.ToBottomLeftDiagonal,
            GlyphBackground = GlyphAlertBrush,
            GlyphForeground = GlyphForegroundBrush,
            GlyphBorderThickness = DefaultBorderThickness,
            GlyphCornerRadius = DefaultCornerRadius,
            ToolTipText = "Weitere Leistungen, die keinem Produkt oder dem falschen Produkt zugeordnet sind"
        });

        return items;
    }

    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        // This page has no bottom bar items.
        return null;
    }

    public string PageTitle => "Leistungen (AsA flex)";

    public string HelpUrl => "AsaFlexLeistungen";

    /// <summary>
    /// Because this wrapper is async void, exceptions from LoadDataAsync, such as missing
    /// parameters, reach the synchronization context and not the caller.
    /// </summary>
    public async void LoadData(LoadEventMessage Data)
    {
        await LoadDataAsync(Data);
    }

    public async Task LoadDataAsync(LoadEventMessage data)
    {
        // Typed parameters in the message replace the stored ones. Otherwise the previous
        // parameters are kept, so the first load must supply them or the ArgumentNullException is
        // thrown.
        Parameters = (data as LoadEventMessage<LeistungenLoadParameters>)?.Parameters ?? Parameters ?? throw new ArgumentNullException(nameof(Parameters), "Die Parameter müssen mindestens einmal gesetzt werden.");

        SetBusy("Voraussetzungen werden geprüft...");

        // Captured so that CheckKontingentProducts can close the page when the user cancels the
        // missing-product dialog.
        var closePageAction = Parameters.ClosePageAction;
        Tnv = Parameters.Tn;

        // Throws NotSupportedException when the participation has no order. The product settings
        // are corrected before the order is read, so the loaded order reflects the correction.
        await EnsureLoadPrerequisitesAsync();

        // The context lives only for this method. LoadOrderAsync reads without tracking, so the
        // view model is not tied to it.
        await using var db = ConnectionManager.NewDataContext();
        var (order, ueMinutes) = await LoadOrderAsync(db, Tnv.AuftragID.Value);
        Order = order;
        OrderUeMinutes = ueMinutes;

        // When a product is missing, no view is loaded and the dialog decides between opening the
        // order and closing the page.
        if (CheckKontingentProducts(closePageAction))
        {
            ConfigurePeriodFiltersAsync(order);

            // On the first load no item is selected yet, and selecting one navigates and loads the
            // list. Later loads refresh the already displayed view with the same message.
            if (HamburgerMenuSelectedItem is null)
            {
                EvaluateSelectedMenuItem();  // also initially loads LeistungenListe !!!
            }
            else
            {
                RefreshCurrentView(data); // loads LeistungenListe after item (sbb or suf) change
            }
        }

        ClearBusy();
    }

    public bool CheckLoadPrerequisites()
    {
        // wird gar nicht gebraucht, LoadDataAsync sollte alle Voraussetzungen bestätigen
        return true;
    }

    /// <summary>
    /// The active registration's order type decides the mode: AsaFlexH clears the flag, AsaFlexSp
    /// sets it, and any other type leaves it unchanged.
    /// </summary>
    public void EnsureOrderType()
    {
        bool isAsaFlex2024 = IsAsaFlex2024;
        var orderType = AufträgeManager.GetAuftragstyp(MainModule.TeilnehmerOperations.GetActiveRegistration().Auftrag.Typ);
        if (orderType == Auftragstyp.AsaFlexH)
        {
            IsAsaFlex2024 = false;
        }
        else if (orderType == Auftragstyp.AsaFlexSp)
        {
            IsAsaFlex2024 = true;
        }

        // Rebuilding only on an actual change keeps the current menu items, and with them the
        // selection, when the mode stays the same.
        if (isAsaFlex2024 != IsAsaFlex2024)
        {
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        }
    }

    public LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object param)
    {
        // The item must be an AsaFlexLeistungPersonViewModel, or the cast throws
        // InvalidCastException. The param argument is not passed on.
        return new AsaFlexLeistungEditViewModel((AsaFlexLeistungPersonViewModel)item);
    }

    public LeistungBaseViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Leistungsart Type, LeistungParameters Parameter, Leistungen? OriginalItem = null)
    {
        if (OriginalItem is not null)
        {
            // The existing entity gets the requested service type before it is wrapped. With a
            // null OriginalItem the new view model receives null.
            OriginalItem.Art = (int)Type;
        }

        return new AsaFlexLeistungPersonViewModel(OriginalItem, Parameter);
    }

    public LeistungBaseViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
    {
        return new AsaFlexLeistungPersonViewModel(OriginalItem, Parameter);
    }

    public IEnumerable<LeistungBaseViewModel> GetItems()
    {
        // Returns the items of the product view model currently displayed.
        return GetCurrentViewModel<AsaFlexProductBaseViewModel>().Items;
    }

    public LeistungParameters GetLeistungVmParameters(PersonenBase[] persons, int? projectId, int? leistungserbringerId, int? tnPersonId)
    {
        LeistungParameters res;
        // Parameters is set once LoadDataAsync has run. projectId must then be null or the loaded
        // order's ID, since the dictionary holds only that key and any other key makes the indexer
        // throw.
        if (Parameters is not null)
        {
            res = new LeistungParameters(false, OrderUeMinutes[projectId ?? Order.ID], null, null, null, Order.OriginalItem);
        }
        else
        {
            // fallback, sollte so nicht vorkommen
            res = new LeistungParameters(App.ClientDbSettings.UEMinutes);
        }

        return res;
    }

    /// <summary>
    /// With all arguments null, this yields the loaded order's UE minutes.
    /// </summary>
    public LeistungParameters DefaultVmParameters => GetLeistungVmParameters(null, null, null, null);

    private bool CheckKontingentProducts(Action closePageAction)
    {
        // Picks the text by which products are missing. Both missing gives the combined sentence,
        // only SbB or only SuF gives the single-product sentence, and both present gives null, so
        // the method returns true.
        var msg = Order.Properties.AsaProductSbb is null && Order.Properties.AsaProductSuf is null
            ? "Die Produkte für Stütz- und Förderunterricht und Stabilisierung betrieblicher Berufsausbildung wurden"
            : Order.Properties.AsaProductSbb is null
                ? "Das Produkt für Stabilisierung betrieblicher Berufsausbildung wurden"
                : Order.Properties.AsaProductSuf is null
                    ? "Das Produkt für Stütz- und Förderunterricht wurde"
                    : null;

        if (msg is not null)
        {
            msg += " in dieser Maßnahme nicht konfiguriert.<br/><br/>Ohne diese Angaben können keine Leistungen erfasst werden.<br/><br/>Vervollständigen Sie die Angaben im Bereich AUFTRAG&rarr;Auftragsstammdaten&rarr;AsA-Abrechnung.";
            // Yes opens the order master data for editing, and No runs closePageAction. In both
            // cases the method returns false, so no list is loaded.
            var res = Msg.Show("Leistungen", "Voraussetzungen nicht erfüllt", msg, new MsgCustomButtons
            {
                MsgButtons = MsgButtons.YesNo, Button1Content = "Auftragsstammdaten öffnen", Button2Content = "Abbrechen"
            });
            if (res == MsgResult.Yes)
            {
                MainCommands.AuftragCommand.Execute("EDIT");
            }
            else
            {
                closePageAction?.Invoke();
            }

            return false;
        }

        return true;
    }

    private async Task EnsureLoadPrerequisitesAsync()
    {
        if (!Tnv.AuftragID.HasValue)
        {
            throw new NotSupportedException("Persons without order are not allowed!");
        }

        await KontingentManager.Instance.CorrectAsaProductSettingsAsync(Tnv.AuftragID.Value);
    }

    internal async Task<(AuftragViewModel, Dictionary<int, int>)> LoadOrderAsync(QlDataContext db, int orderId)
    {
        // do not keep a reference to any entitybase object!
        var auftragEntity = await db.Auftraege.AsNoTracking().SingleAsync(x => x.ID == orderId);
        // The order entity is wrapped at once and not kept. SingleAsync throws when no order with
        // this ID exists.
        var order = new AuftragViewModel(auftragEntity, null);
        var ueFaktor = await MerkmaleManager.GetUeFaktorAuftrag(orderId);
        Dictionary<int, int> orderUe = new();
        // A single entry keyed by the order ID, which GetLeistungVmParameters and
        // GetPrintVariables look up.
        orderUe.Add(orderId, ueFaktor);
        return (order, orderUe);
    }

    internal void ConfigurePeriodFiltersAsync(AuftragViewModel project)
    {
        // One period filter item is built per Maßnahmejahr of the order period, with its display
        // text and its date range.
        var years = AufträgeManager.GetMaßnahmejahre(project.Zeitraum);
        CustomPeriods = years.Select(x => new CustomPeriodItem { Name = x.DisplayText, StartDate = x.StartDate, EndDate = x.EndDate }).ToList();
    }

    // implement ISupportPrinting
    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }

    /// <summary>
    /// Declares a "Daten" root with SbB and SuF navigation entries for the report definition.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter() => new EntityDataProvider.NavigationProperties("Daten", "", null)
    {
        { "SbB", "SbB", "", false },
        { "SuF", "SuF", "", false }
    };

    /// <summary>
    /// Period and Order must be set, because Start, End and the order fields are read without null
    /// checks. UeMinuten becomes 0 when no entry matches the order ID.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables() => new()
    {
        ["Leistungszeitraum.Beginn"] = Period.Start,
        ["Leistungszeitraum.Ende"] = Period.End,
        ["Einheit"] = Unit,
        ["Auftrag.UeMinuten"] = OrderUeMinutes.SingleOrDefault(x => x.Key == Order.ID).Value,
        ["Auftrag.Anzeigename"] = Order.Anzeigename,
        ["Auftrag.GesetzlicheGrundlage"] = Order.GesetzlicheGrundlage,
        ["Auftrag.Leistungsbeschreibung"] = Order.Leistungsbeschreibung,
        ["Auftrag.Leistungstitel"] = Order.Leistungstitel,
        ["Auftrag.Typ"] = Order.TypeDisplayText,
        ["Auftrag.Beginn"] = Order.Zeitraum.Von,
        ["Auftrag.Ende"] = Order.Zeitraum.Bis
    };

    /// <summary>
    /// Creates and loads fresh SuF and SbB view models, one after the other, with this instance as
    /// navigation parameter, independent of the displayed view. Each view model's contingent groups
    /// are flattened to their Leistungen and returned as SbbItems and SufItems.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        var sufViewModel = new SufLeistungenViewModel(Parent) { NavigationParameter = this };
        await sufViewModel.LoadDataAsync(null);
        var sufElements = sufViewModel.Items.OfType<AsaFlexTnKontingentGroupViewModel>().SelectMany(x => x.Leistungen).ToArray();

        var sbbViewModel = new SbbLeistungenViewModel(Parent) { NavigationParameter = this };
        await sbbViewModel.LoadDataAsync(null);

        return new
        {
            SbbItems = sbbViewModel.Items.OfType<AsaFlexTnKontingentGroupViewModel>().SelectMany(x => x.Leistungen).ToArray(),
            SufItems = sufElements
        };
    }

    /// <summary>
    /// The print hooks below do nothing. BeforePrintExecute returns an already completed task.
    /// </summary>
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

    // implement ISupportsActionMenu

    public ActionItemBase[] ActionMenuItems => GetActionMenuItems();
    public ActionItemBase[] ContextMenuItems => GetActionMenuItems();

    /// <summary>
    /// The action menu and the context menu share this list. Any product view model gets add, edit,
    /// duplicate, copy and delete commands. The SbB and SuF views also get an "add contingent"
    /// entry, and without a current view model the array is empty.
    /// </summary>
    private ActionItemBase[] GetActionMenuItems()
    {
        List<ActionItemBase> actionItems = new();

        if (CurrentViewModel is AsaFlexProductBaseViewModel viewModel)
        {
            actionItems.Add(new ActionItem("Leistung erfassen", ActionIcons.Create) { Command = viewModel.ActionCommand, CommandParameter = "ADD" });
            actionItems.Add(new ActionSeparatorItem());
            actionItems.Add(new ActionItem("Auswahl bearbeiten", ActionIcons.Edit) { Command = viewModel.ActionCommand, CommandParameter = "EDIT" });
            actionItems.Add(new ActionItem("Auswahl duplizieren", ActionIcons.Duplicate) { Command = viewModel.ActionCommand, CommandParameter = "DUPLICATE" });
            actionItems.Add(new ActionItem("Auswahl in andere Dokumentation übergeben", ActionIcons.Duplicate) { Command = viewModel.ActionCommand, CommandParameter = "COPYTOTN" });
            actionItems.Add(new ActionSeparatorItem());
            actionItems.Add(new ActionItem("Auswahl löschen", ActionIcons.Delete) { Command = viewModel.ActionCommand, CommandParameter = "DEL" });
        }

        switch (CurrentViewModel)
        {
            case SbbLeistungenViewModel sbbViewModel:
                actionItems.Add(new ActionHeaderItem("Kontingente"));
                actionItems.Add(new ActionItem("SbB-Kontingent hinzufügen", ActionIcons.Create) { Command = sbbViewModel.ActionCommand, CommandParameter = "ADDGROUP" });
                break;

            case SufLeistungenViewModel sufViewModel:
                actionItems.Add(new ActionHeaderItem("Kontingente"));
                actionItems.Add(new ActionItem("SuF-Kontingent hinzufügen", ActionIcons.Create) { Command = sufViewModel.ActionCommand, CommandParameter = "ADDGROUP" });
                break;
        }

        return actionItems.ToArray();
    }

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    public override void OnNavigated(object sender, NavigationEventArgs e)
    {
        // Lets the parent rebuild the action menus for the newly displayed view before base
        // handling. Parent.UpdateActionMenuItems must be set, or Invoke throws.
        Parent.UpdateActionMenuItems.Invoke(this);
        base.OnNavigated(sender, e);
    }
}
