/*
 * Loads and evaluates AsA contingents for the selected product, or for the active order alone when
 * no product is chosen, and offers one command for the monthly evaluation, the yearly
 * compensation, the exports and the sending of Begleitungsstunden. Loading runs in a fixed order:
 * orders first, then the reference order and its checks, the billings with their EMAW infos, the
 * evaluation years and periods, and last the project with its debitors and contingents. The
 * monthly evaluation and the yearly compensation exclude each other: starting one resets the
 * other. Product, year and month stay editable only while neither is active.
 */
using DevExpress.Xpf.Scheduling.Printing;
using ExcelUtils;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.GridDataLogic;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.Types.ExportClasses;
using Priletra.life.Types.ImportClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Priletra.life.Content.Auftrag.AsA.Kontingente.Views;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, ILoadDataAware, ISupportsActionMenu
{
    /// <summary>
    /// The two IDs are passed together to PermissionManager.ProtectCommand before a resend, and the
    /// resend stops when that check fails.
    /// </summary>
    internal const string ViewPermissionId = "7A0E2402-7565-4E7B-A212-CF0762D44EFD";
    internal const string EmawSendPermissionId = "5914AACD-9D25-4984-A7B6-10D27B0D6532";

    #region Members

    private Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>> EvaluatedContingents;
    private IEnumerable<NavigationItem> TimesheetMenuEntries;

    #endregion

    #region ActionCommand

    /// <summary>
    /// The buttons share this one command. Its parameter is either a string key or an
    /// EmawInfoViewModel, and both the CanExecute and Execute methods switch on it the same way.
    /// </summary>
    public RelayCommand<object> ActionCommand { get; private set; }

    /// <summary>
    /// The string keys are matched first. An EmawInfoViewModel falls to the default branch because
    /// "parameter as string" is null for it. Any other parameter makes the command unavailable.
    /// </summary>
    private bool ActionCommandCanExecute(object parameter)
    {
        switch (parameter as string)
        {
            case "STARTEVALUATION":
                return ReferenceOrder != null;
            case "STARTYEARLYCOMPENSATION":
                return ReferenceOrder != null;
            case "EXPORTMONTH":
                return IsEvaluated;
            case "EXPORTYEAR":
                return IsCompensationEvaluated;
            case "EXPORTLEISTUNGENMONTH":
                return true;
            case "RESENDEMAW":
                // A resend needs an active evaluation and a selected contingent that has a billing
                // (Abrechnung).
                if (IsEvaluated && SelectedContingent?.Abrechnung != null)
                {
                    // A resend is blocked while any EMAW info for the same billing still has
                    // incomplete requests; those are sent through the EmawInfoViewModel path
                    // instead.
                    return !EmawInfos.Any(x => x.HasIncompleteRequests && x.Abrechnung == SelectedContingent.Abrechnung);
                }
                return false;
            default:
                // Sending for an info is allowed only while evaluated and while it has incomplete
                // requests. At least one loaded contingent must also share its billing and carry
                // that billing's month and year.
                if (parameter is EmawInfoViewModel info)
                {
                    if (IsEvaluated && info.HasIncompleteRequests)
                    {
                        var contingents = Contingents;
                        // Contingents can be null, for example before any evaluation has filled
                        // it, and then nothing can be sent.
                        if (contingents == null) return false;
                        return contingents.Any(x => x.Abrechnung == info.Abrechnung && x.Month == info.Abrechnung.Month && x.Year == info.Abrechnung.Year);
                    }
                    return false;
                }
                return false;
        }
    }

    private void ActionCommandExecuted(object parameter)
    {
        switch (parameter as string)
        {
            // The button toggles. While an evaluation is active, pressing it only resets, which
            // matches the "Neue Auswertung" text. Otherwise a new evaluation starts.
            case "STARTEVALUATION":
                if (IsEvaluated)
                {
                    ResetEvaluation();
                }
                else
                {
                    // **Ausgleichs-Auswertung** zurücksetzen
                    if (IsCompensationEvaluated)
                    {
                        ResetEvaluation();
                    }

                    // The flag is set before the work starts, so OnIsEvaluatedChanged locks the
                    // selection and switches the button text first.
                    IsEvaluated = true;
                    // Timesheet menu entries are added only for the monthly evaluation, not for
                    // the compensation.
                    AddTimesheetMenuEntries();
                    StartCreateNewEvaluationAsync();
                }
                return;
            case "STARTYEARLYCOMPENSATION":
                // Same toggle as STARTEVALUATION, with the roles of the two flags swapped. An
                // active monthly evaluation is reset first, so the two flags are never true
                // together.
                if (IsCompensationEvaluated)
                {
                    ResetEvaluation();
                }
                else
                {
                    // **AsA-Übersicht** zurücksetzen
                    if (IsEvaluated)
                    {
                        ResetEvaluation();
                    }

                    IsCompensationEvaluated = true;
                    StartCreateNewCompensationAsync();
                }
                return;
            case "EXPORTMONTH":
                StartExportMonth();
                return;
            case "EXPORTYEAR":
                StartExportYear();
                return;
            case "EXPORTLEISTUNGENMONTH":
                // The export data comes from whichever AuftragLeistungenViewModel is current, and
                // the spread copies it into the collection that StartExportLeistungenMonth takes.
                var export = GetCurrentViewModel<AuftragLeistungenViewModel>().GetExportData();
                StartExportLeistungenMonth([.. export]);
                return;
            case "RESENDEMAW":
                // The permission check comes before the warning dialog, so a user without the send
                // permission never sees the question. Sending happens only on an explicit Yes.
                if (!PermissionManager.ProtectCommand(ViewPermissionId, EmawSendPermissionId)) return;
                if (Msg.Show(
                        "AsA-Übersicht",
                        "Begleitungsstunden erneut senden",
                        "Das Senden von Begleitungsstunden, die bereits übermittelt wurden, sollte nur in Ausnahmefällen durchgeführt werden.<br/><br/>Es ist generell nur empfehlenswert, wenn keine weitere Aufforderung kam, aber gefordert wird, die Begleitungsstunden erneut zu übermitteln.<br/><br/>Weiterhin gilt generell, dass dies nur erfolgen darf, wenn solange der Zeitraum noch nicht durch die Ausgleichszahlung festgeschrieben wurde.<br/><br/>Wollen Sie dennoch fortfahren?", MsgButtons.YesNo,
                        MsgIcons.Hand) == MsgResult.Yes)
                    StartSendBegleitungsstunden(SelectedContingent.Abrechnung, true);
                return;
            default:
                // For an EmawInfoViewModel the billing is sent with false as the second argument,
                // where the manual resend passes true. Afterwards the info re-evaluates its own
                // state.
                if (parameter is EmawInfoViewModel info)
                {
                    StartSendBegleitungsstunden(info.Abrechnung, false);

                    info.EvaluateState();
                    // The visibility properties are computed, so they must be raised by hand to
                    // update the indicators after the state change.
                    RaisePropertiesChanged(nameof(HasIncompleteRequestsVisibility), nameof(HasNoIncompleteRequestsVisibility));
                    return;
                }
                // CanExecute returns false for every other parameter, so this throw is reached
                // only when Execute is called directly with an unsupported value.
                throw new ArgumentException("AsaContingentPageViewModel::ActionCommandExecuted - Parameter is not supported!");
        }
    }

    #endregion

    #region HamburgerMenu

    /// <summary>
    /// The date arguments of consecutive entries meet without a gap. Version 1 has no start and
    /// ends at the end of 31 Jul 2022. Version 2 runs from 1 Aug 2022 to the end of 8 Apr 2023.
    /// Version 3 starts on 9 Apr 2023 with no end given.
    /// </summary>
    private readonly TemplateVersion[] TemplateVersions =
    [
        new(1, "211123_Vordruck_Übersicht_Gesamtstundenkontigent",  null, DateTimeHelper.EndOfDay(new DateTime(2022, 7, 31)), true),
        new(2, "220816_Gesamtstundenkontigent",         new DateTime(2022, 8, 1), DateTimeHelper.EndOfDay(new DateTime(2023, 4, 8))),
        new(3, "230227_Vordruck_AsA_Gesamtstundenkontigent", new DateTime(2023, 4, 9)),
    ];

    /// <summary>
    /// The single entry here has both date arguments null.
    /// </summary>
    private readonly TemplateVersion[] TemplateVersions2024 =
    [
        new(1, "231009_AsA_Übersicht_Gesamtstundenkontigent", null, null),
    ];

    private List<string> SheetsToIgnore = [];

    #endregion

    #region Font-formatting

    private readonly Thickness DefaultBorderThickness = new Thickness(1.0);
    private readonly CornerRadius DefaultCornerRadius = new CornerRadius(4.0);
    /// <summary>
    /// The brushes are looked up in the application resources once, when the view model is
    /// constructed.
    /// </summary>
    private readonly Brush GlyphBackgroundBrush = App.GetBrush("QlBlueLight");
    private readonly Brush GlyphForegroundBrush = App.GetBrush("Black");

    #endregion

    #region Konstruktor

    /// <summary>
    /// The constructor wires the command and builds the menu but loads no data. Data arrives only
    /// when LoadData runs.
    /// </summary>
    public AsaContingentPageViewModel()
    {
        ActionCommand = new RelayCommand<object>(ActionCommandExecuted, ActionCommandCanExecute);

        HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        // The initial menu item is chosen with no item given and false as the second argument, the
        // same call LoadData makes after each load.
        EvaluateSelectedMenuItem(null, false);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set on every load from the order types. False means the product is evaluated in the legacy
    /// mode, which IsAsaFlexLegacy reports.
    /// </summary>
    public bool IsAsaFlex2024
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    public bool IsAsaFlexLegacy => !IsAsaFlex2024;

    public TemplateVersion CurrentTemplateVersion
    {
        get { return GetValue<TemplateVersion>(); }
        set { SetValue(value); }
    }

    public Auftraege ReferenceOrder
    {
        get { return GetValue<Auftraege>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Every change reloads all data with the reason SelectionChanged. Null means only the active
    /// order is queried, not a product's orders.
    /// </summary>
    public int? SelectedProductId
    {
        get { return GetValue<int?>(); }
        set { SetValue(value, OnSelectedProductIdChanged); }
    }

    private void OnSelectedProductIdChanged()
    {
        LoadData(new LoadEventMessage(this, LoadReasons.SelectionChanged));
    }

    public string ProductSelectionNullText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Period-Selection

    public ObservableCollection<EvaluationYearModel> EvaluationYears
    {
        get { return GetValue<ObservableCollection<EvaluationYearModel>>(); }
        set { SetValue(value); }
    }

    public EvaluationYearModel SelectedEvaluationYear
    {
        get { return GetValue<EvaluationYearModel>(); }
        set { SetValue(value, OnSelectedEvaluationYearChanged); }
    }

    /// <summary>
    /// The month falls back to the first month of the new year. First() throws if that year has no
    /// months, so each year needs at least one.
    /// </summary>
    private void OnSelectedEvaluationYearChanged()
    {
        // Falls Jahr geändert wird, muss ein Monat für das aktuelle Jahr ausgewählt sein.
        SelectedEvaluationMonth = SelectedEvaluationYear.Months.First();

        // The compensation period is tied to the year, so it is recalculated whenever the year
        // changes.
        CalculateCompensationPeriod();
    }

    public EvaluationMonthModel SelectedEvaluationMonth
    {
        get { return GetValue<EvaluationMonthModel>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// The text switches between starting an evaluation and starting a new one, following
    /// IsEvaluated.
    /// </summary>
    public string StartEvaluationButtonText
    {
        get
        {
            if (!IsEvaluated) return "Auswertung" + Environment.NewLine + "beginnen";

            return "Neue" + Environment.NewLine + "Auswertung";
        }
    }

    public string StartEvaluationButtonTooltipText
    {
        get
        {
            if (!IsEvaluated) return "Klicken, um die Kontingentübersicht zu erstellen." + Environment.NewLine +
                                     "Stellen Sie zuvor das korrekte Produkt, Jahr und den gewünschten Monat ein.";

            return "Klicken, um die aktuelle Übersicht zu beenden und eine neue zu beginnen." + Environment.NewLine +
                   "Sie können dann Produkt, Jahr und Monat ändern.";
        }
    }

    public bool IsEvaluated
    {
        get { return GetValue<bool>(); }
        set { SetValue(value, OnIsEvaluatedChanged); }
    }

    /// <summary>
    /// The raised properties are all computed from the two evaluation flags and store nothing, so
    /// they are raised here on every change. OnIsCompensationEvaluatedChanged does the same for the
    /// other flag.
    /// </summary>
    private void OnIsEvaluatedChanged()
    {
        RaisePropertiesChanged(nameof(IsEvaluatedVisibility),
            nameof(IsSelectionEnabled),
            nameof(IsSelectionReadOnly),
            nameof(StartEvaluationButtonText),
            nameof(StartEvaluationButtonTooltipText));
    }

    public Visibility IsEvaluatedVisibility => IsEvaluated.ToVisibility();

    /// <summary>
    /// Mirrors StartEvaluationButtonText, driven by IsCompensationEvaluated instead.
    /// </summary>
    public string StartCompensationButtonText
    {
        get
        {
            if (!IsCompensationEvaluated) return "Auswertung" + Environment.NewLine + "beginnen";

            return "Neue" + Environment.NewLine + "Auswertung";
        }
    }

    public string StartCompensationButtonTooltipText
    {
        get
        {
            if (!IsCompensationEvaluated) return "Klicken, um die Ausgleichszahlung zu erstellen." + Environment.NewLine +
                                                 "Stellen Sie zuvor das korrekte Produkt, das gewünschte Jahr ein.";

            return "Klicken, um die aktuelle Übersicht zu beenden und eine neue zu beginnen." + Environment.NewLine +
                   "Sie können dann Produkt und Jahr ändern.";
        }
    }

    public bool IsCompensationEvaluated
    {
        get { return GetValue<bool>(); }
        set { SetValue(value, OnIsCompensationEvaluatedChanged); }
    }

    private void OnIsCompensationEvaluatedChanged()
    {
        RaisePropertiesChanged(nameof(IsCompensationEvaluatedVisibility),
            nameof(IsSelectionEnabled),
            nameof(IsSelectionReadOnly),
            nameof(StartCompensationButtonText),
            nameof(StartCompensationButtonTooltipText));
    }

    public Visibility IsCompensationEvaluatedVisibility => IsCompensationEvaluated.ToVisibility();

    private void CalculateCompensationPeriod()
    {
        CompensationPeriod = SelectedEvaluationYear.GetPeriod();
    }

    public ZeitraumType CompensationPeriod
    {
        get { return GetValue<ZeitraumType>(); }
        // The display name is computed from this value, so it is raised with each change.
        set { SetValue(value, () => RaisePropertyChanged(nameof(CompensationPeriodDisplayName))); }
    }

    public string CompensationPeriodDisplayName => CompensationPeriod.ToString();

    #endregion

    /// <summary>
    /// True only while neither evaluation is active. After STARTEVALUATION or
    /// STARTYEARLYCOMPENSATION it turns false, until the evaluation is reset.
    /// </summary>
    public bool IsSelectionEnabled => !IsEvaluated && !IsCompensationEvaluated;

    public bool IsSelectionReadOnly => !IsSelectionEnabled;

    /// <summary>
    /// Each change is written to App.Settings, and LoadData reads the value back from there, so the
    /// choice carries across loads.
    /// </summary>
    public bool ShowBothDebitorValues
    {
        get { return GetValue<bool>(); }
        set { SetValue(value, OnShowBothDebitorValuesChanged); }
    }

    private void OnShowBothDebitorValuesChanged()
    {
        App.Settings.AsaContingentShowBothDebitorValues = ShowBothDebitorValues;
    }

    /// <summary>
    /// Counts the orders of the project and treats a null project or order list as 0. Example: one
    /// order gives false, two orders give true.
    /// </summary>
    public bool HasMultipleDebitors => (Project?.Orders?.Count() ?? 0) > 1;

    public string ShowBothDebitorValuesDescription
    {
        get
        {
            // Chosen by HasMultipleDebitors. The Project setter raises this property because the
            // answer changes with the loaded project.
            if (!HasMultipleDebitors) return "Tabellenblatt für verschiedene Bedarfsträger berücksichtigen";

            return "Tabellenblatt für einen Bedarfsträger berücksichtigen";
        }
    }

    /// <summary>
    /// Reads and writes App.Settings directly, with no stored value and no change notification.
    /// </summary>
    public bool ExportExternalTn
    {
        get { return App.Settings.AsaContingentExportExternalTn; }
        set { App.Settings.AsaContingentExportExternalTn = value; }
    }

    public ProjectViewModel Project
    {
        get { return GetValue<ProjectViewModel>(); }
        set { SetValue(value, () => RaisePropertyChanged(nameof(ShowBothDebitorValuesDescription))); }
    }

    public ISupportsYearlyCompensation Compensation
    {
        get { return GetValue<ISupportsYearlyCompensation>(); }
        set { SetValue(value); }
    }

    public ISupportsMonthlyContingent[] Contingents
    {
        get { return GetValue<ISupportsMonthlyContingent[]>(); }
        set { SetValue(value); }
    }

    public ISupportsMonthlyContingent SelectedContingent
    {
        get { return GetValue<ISupportsMonthlyContingent>(); }
        set { SetValue(value, OnSelectedContingentChanged); }
    }

    /// <summary>
    /// Only a current UbTnViewModel is refreshed; when another view is current, the
    /// null-conditional call does nothing.
    /// </summary>
    private void OnSelectedContingentChanged()
    {
        GetCurrentViewModel<UbTnViewModel>()?.UpdateTnProperty();
    }

    /// <summary>
    /// Filled by LoadDataAsync and read by LoadAsaAbrechnungenAsync and LoadProjectAsync, so both
    /// must run after the order query.
    /// </summary>
    private Auftraege[] Orders;

    #region Loading

    public bool IsLoaded { get; set; } = false;

    /// <summary>
    /// The old evaluation is reset before loading, so results for the previous selection do not
    /// stay visible. Early returns inside LoadDataAsync still come back here, so ClearBusy runs
    /// after the warnings too.
    /// </summary>
    public async void LoadData(LoadEventMessage data)
    {
        SetBusy("Auswertung wird vorbereitet...");

        // Load Data
        ResetEvaluation();
        ShowBothDebitorValues = App.Settings.AsaContingentShowBothDebitorValues;
        await LoadDataAsync(data);

        EvaluateSelectedMenuItem(null, false);

        ClearBusy();
    }

    private async Task LoadDataAsync(LoadEventMessage data)
    {
        // The product is ensured only when the page itself asked for the load, not for other
        // publishers such as a selection change.
        if (data.Publisher is AsaContingentPage)
        {
            EnsureSelectedProduct();
        }

        int ActiveOrderId = AuftragContainer.AktivAuftragID;
        // The product settings of the active order are corrected before the query, so the query
        // sees the corrected data.
        await KontingentManager.Instance.CorrectAsaProductSettingsAsync(ActiveOrderId);

        await using var db = ConnectionManager.NewDataContext();
        // With a product ID, all non-deleted orders of that product are loaded. Without one, only
        // the active order is. Example: SelectedProductId 5 loads every order with ProdukteID 5,
        // and null loads the order whose ID is ActiveOrderId.
        Orders = await db.Auftraege
            .AsNoTracking()
            .Include(x => x.Typ)
            .Include(x => x.Konfig)
            .Include(x => x.EmawNummern)
            .Where(x => (SelectedProductId.HasValue ? x.ProdukteID.HasValue && x.ProdukteID.Value == SelectedProductId.Value : x.ID == ActiveOrderId) && !x.TechDaten.Geloescht)
            .ToArrayAsync();
        
        if (Orders.Any())
        {
            // The first order returned becomes the reference. Its period is checked here and later
            // becomes the period of the project model.
            ReferenceOrder = Orders.First();

            // Prüfen, ob Durchführungszeitraum des Referenz-Auftrags vollständig ausgefüllt ist
            if (ReferenceOrder.Zeitraum.Von == null || ReferenceOrder.Zeitraum.Bis == null)
            {
                // The load stops after this warning. The billings, years and project are then not
                // loaded for this order set.
                Msg.Show(
                    "AsA-Übersicht",
                    "Durchführungszeitraum unvollständig",
                    $"Die Maßnahme \"{ReferenceOrder.Anzeigename}\" hat keinen oder keinen vollständigen Durchführungszeitraum hinterlegt.<br/><br/>Für die Auswertung ist ein vollständiger Durchführungszeitraum erforderlich.<br/><br/>Vervollständigen Sie den Durchführungszeitraum und wiederholen Sie den Vorgang.", MsgButtons.Ok, MsgIcons.Warning);

                return;
            }

            // Wenn mindestens ein Auftrag im Produkt den **Auftragstyp** [AsA-Reha] hat, dürfen keine Aufträge
            // vom Typ [AsA] enthalten sein, da der Auftragstyp bestimmt, welches Formular verwendet wird.
            IsAsaFlex2024 = false;
            // Example: types [AsaReha, AsaReha] give IsAsaFlex2024 true. [AsaReha, AsA] show the
            // warning and return with the flag false. [AsA] alone stays false.
            if (Orders.Any(x => AufträgeManager.GetAuftragstyp(x.Typ) == Auftragstyp.AsaReha))
            {
                var legacyAuftragsdaten = Orders.Where(x => AufträgeManager.GetAuftragstyp(x.Typ) == Auftragstyp.AsA).ToArray();

                if (legacyAuftragsdaten.Any())
                {
                    // Prüfen, ob ggf. widersprüchliche Auftragsdaten vorliegen.
                    string[] auftragsnamen = legacyAuftragsdaten.Select(x => x.Anzeigename).ToArray();
                    // Picks singular or plural German wording. Example: one name gives "Maßnahme …
                    // hat", two give "Maßnahmen … haben".
                    string einzahl_mehrzahl = auftragsnamen.Length == 1 ? "Maßnahme" : "Maßnahmen";
                    string einzahl_mehrzahl2 = auftragsnamen.Length == 1 ? "hat" : "haben";
                    
                    Msg.Show(
                        "AsA-Übersicht",
                        "Widersprüchliche Auftragsdaten",
                        $"Die {einzahl_mehrzahl} {string.Join(", ", auftragsnamen)} {einzahl_mehrzahl2} ein Auftragsdatum vor dem 01.08.2024, obwohl mindestens eine Maßnahme ein Auftragsdatum ab dem 01.08.2024 hat.<br/><br/>" +
                        $"Für die Auswertung müssen alle Maßnahmen ein Auftragsdatum ab dem 01.08.2024 haben.<br/><br/>Bitte aktualisieren Sie das Auftragsdatum der betroffenen Maßnahmen und wiederholen Sie den Vorgang.", MsgButtons.Ok, MsgIcons.Warning);

                    return;
                }

                // Each load sets IsAsaFlex2024 anew, so a product without AsA-Reha orders is
                // evaluated in the legacy mode.
                IsAsaFlex2024 = true;
            }

            // **ASA-Abrechnungsdaten laden**, um später festzustellen, welche Tn bereits ausgewertet wurden.
            AsaAbrechnungen = await LoadAsaAbrechnungenAsync(db);
            // EmawInfos are built from the billings just loaded, so this line must follow the
            // assignment above it.
            EmawInfos = EvaluateEmawInfos();

            // **Abrechnungszeiträume vorbereiten.**
            await InitializeEvaluationYearsAsync();
            // The period is evaluated only after the years exist, because it picks from them.
            EvaluateSelectedPeriod();

            // Produkt-Auswahl
            // Nachdem (Produkt, Zeitraum und AsaAbrechnungen geladen wurden), muss jetzt noch das **Produkt** zugewiesen werden.
            EvaluateProductSelectionNullText();

            // **HamburgerMenu** (Eigene Leistungen) ggf. ergänzen
            InitializeTimeesheetMenuEntries();

            // Leistungen-View sicherstellen
            EnsureLeistungenView();

            // Project Details laden (Bedarfsträger)
            await LoadProjectAsync();
        }
        else
        {
            Msg.Show("Auswertung erstellen", "Keine Maßnahmen vorhanden",
                "Das gewählte Produkt wurde bei keiner Maßnahme hinterlegt, daher stehen keine Maßnahmen für die Auswertung zur Verfügung.<br/><br/>Wählen Sie ein anderes Produkt oder ordnen Sie Maßnahmen diesem Produkt zu und wiederholen Sie den Vorgang.", MsgButtons.Ok, MsgIcons.Warning);
        }
    }

    /// <summary>
    /// Builds the project of the loaded orders: vergabe, lot and running number come from the
    /// orders' reference numbers, and each order gets its debitor (Bedarfsträger), its numbers and
    /// its AsA flex contingents for every evaluation year.
    /// </summary>
    private async Task LoadProjectAsync()
    {
        // A fresh context of its own is opened here rather than the one from LoadDataAsync.
        await using var db = ConnectionManager.NewDataContext("LoadProjectAsync");
        var orderIds = Orders.Select(x => x.ID).ToArray();
        // The reference numbers of all orders are read in one query and matched to each order in
        // memory inside the loop.
        var numbers = await db.Referenznummern.AsNoTracking().Where(x => x.AuftragID.HasValue && orderIds.Contains(x.AuftragID.Value) && !x.TechDaten.Geloescht).ToArrayAsync();
        // The primary debitor of an order is preferred; an order without one gets none.
        var debitors = await db.AuftraegeDebitoren.AsNoTracking().Include(x => x.Debitor).Where(x => orderIds.Contains(x.AuftragID) && !x.TechDaten.Geloescht).ToArrayAsync();
        // Contingents for all orders are fetched once and split by AuftragId at ApplyContingents.
        var contingents = await KontingentManager.GetAsaContingentsByOrderIdsAsync(orderIds);

        // Vergabe, lot and running lot numbers are taken from the combined numbers of all orders.
        // ?.Wert yields null when a kind is missing.
        var projectModel = new ProjectModel(GetReferenceNumber(numbers, RefNrArten.VergabeNr)?.Wert, GetReferenceNumber(numbers, RefNrArten.LosNr)?.Wert, GetReferenceNumber(numbers, RefNrArten.LfdLosNr)?.Wert, ReferenceOrder.Zeitraum);
        // EvaluationYears must already be initialized, since both its count and its items are used
        // here and in ApplyContingents.
        var project = new ProjectViewModel(projectModel, EvaluationYears.Count);
        var orders = new List<OrderViewModel>();
        foreach (var order in Orders)
        {
            var debitor = debitors.Where(x => x.AuftragID == order.ID).OrderByDescending(x => x.IstPrimaer).FirstOrDefault();
            // Without a debitor, the order gets DebitorID 0 and a null name. The Kontingentnummer
            // is fetched or created one order at a time, awaiting each call.
            var orderModel = new OrderModel(projectModel, order, GetMassnahmeReferenceNumber(numbers, order), await GetOrCreateKontingentnummerAsync(order), debitor?.DebitorID ?? 0, debitor?.Debitor?.Anzeigename);
            var orderVm = new OrderViewModel(orderModel, project, order.EmawNummern.ToArray());
            orderVm.ApplyContingents(contingents.Where(x => x.AuftragId == order.ID).ToArray(), EvaluationYears.ToArray());
            orders.Add(orderVm);
        }
        // Both order lists are assigned after the loop and share the loop's order. Project is
        // assigned last, which raises the description change.
        projectModel.Orders = orders.Select(x => x.OriginalItem).ToArray();
        project.Orders = orders.ToArray();
        Project = project;
    }

    /// <summary>
    /// Only billings with EMAW active and a participant (Tn) get an info. Others show no send
    /// state.
    /// </summary>
    private EmawInfoViewModel[] EvaluateEmawInfos()
    {
        return AsaAbrechnungen
            .Where(abrechnung => abrechnung.IsEmawAktiv && abrechnung.Tn is not null)
            .Select(abrechnung => new EmawInfoViewModel(abrechnung, this))
            .ToArray();
    }

    private async Task<AsaAbrechnungViewModel[]> LoadAsaAbrechnungenAsync(QlDataContext db)
    {
        // The billings of the orders of the selected product, with their participants.
        var orderIds = Orders.Select(x => x.ID).ToArray();
        // Deleted billings are left out. The query is limited to the orders loaded for the current
        // product or active order.
        var abrechnungen = await db.AsaAbrechnungen
            .AsNoTracking()
            .Where(x => orderIds.Contains(x.AuftragId) && x.TechDaten.Geloescht == false)
            .ToArrayAsync();

        var abrechnungIds = abrechnungen.Select(x => x.Id).ToArray();
        // Participants are queried by the IDs of the billings above, so those from deleted
        // billings are never read.
        var abrechnungTn = await db.AsaAbrechnungenTn
            .AsNoTracking()
            .Where(x => abrechnungIds.Contains(x.AbrechnungId) && x.TechDaten.Geloescht == false)
            .ToArrayAsync();

        return CreateAsaAbrechnungViewModels(abrechnungen.ToArray(), abrechnungTn);
    }

    private AsaAbrechnungViewModel[] CreateAsaAbrechnungViewModels(AsaAbrechnungen[] abrechnungen, AsaAbrechnungenTn[] abrechnungenTn)
    {
        // Participants are grouped under their billing by AbrechnungId. A billing without
        // participants gets an empty array, not null.
        return abrechnungen
            .Select(abrechnung => new { abrechnung, tn = abrechnungenTn.Where(x => x.AbrechnungId == abrechnung.Id).Select(x => new AsaAbrechnungTnViewModel(x)).ToArray() })
            .Select(a => new AsaAbrechnungViewModel(a.abrechnung, a.tn))
            .ToArray();
    }

    #endregion
}
