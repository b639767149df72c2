/*
 * Drives the service-entry page. It works out which TnAbrechnungModus applies to the participants
 * of the current page mode, picks or reuses the matching child view model, and forwards loading,
 * printing and menu calls to that child. Setting PageMode through its property runs
 * ResolveTnAbrechnungModus, which fills a fresh LoadParameters and sets CurrentTnAbrechnungModus.
 * That setter's handler runs ResolveCurrentViewModel and then StartLoadData, which queues LoadData
 * on the UI dispatcher. LoadParameters and TnAbrData are state shared by these steps, so
 * resolution must run before ResolveCurrentViewModel reads LoadParameters.IsMultiTn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Microsoft.EntityFrameworkCore;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.HelperClasses;
using Priletra.life.Managers;
using DevExpress.Mvvm.Native;
using Priletra.life.Printing;
using Raldero.Components.UI;
using Priletra.life.Content.Auftrag;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku.Leistungserfassung;
public partial class LeistungenPageViewModel : ViewModelBase, ISupportPrinting, ISupportsActionMenu {
    /// <summary>
    /// Invoked when resolution after a page-mode change fails, and copied onto LoadParameters
    /// before each load.
    /// </summary>
    Action ClosePageAction;
    /// <summary>
    /// Set only by the first constructor; the first StartLoadData(false) call clears it and returns
    /// without loading.
    /// </summary>
    bool IsLoading;
    /// <summary>
    /// Wenn dies gesetzt ist, werden alle LoadParameters durch diese Parameter ermittelt.
    /// Es werden nur die als gesetzten ermittelt.
    /// Dies dient im Moment nur dazu, versteckte Tn für AZAV zu ermöglichen aber trotzdem ein Doku-Modul zu haben.
    /// </summary>
    internal LeistungenLoadParameters LoadParameters;

    /// <summary>
    /// Wurde TnAbrechnungsmodus[], ob das Feld bearbeitbar ist und das Dictionary mit den Tn-Abrechnungsmodus - TnIds Tupel
    /// Kann nach den LoadParameters ermittelt werden
    /// </summary>
    (TnAbrechnungModus, bool, Dictionary<TnAbrechnungModus, List<(int TnId, int? AuftragId)>>) TnAbrData;

    /// <summary>
    /// Fallback print document, returned only when the current child view model does not supply
    /// one.
    /// </summary>
    PrintDocument printDocument;

    /// <summary>
    /// IsLoading is set before PageMode, so the first StartLoadData(false), reached when the mode
    /// assignment resolves the billing mode, returns without loading.
    /// </summary>
    public LeistungenPageViewModel(LeistungenPageMode pageMode, Action closePageAction) {
        this.IsLoading = true;
        this.PageMode = pageMode;
        this.ClosePageAction = closePageAction;
    }
    /// <summary>
    /// Stores the mode through SetValue without a change callback, so no resolution or load starts
    /// here and IsLoading stays false; a caller must resolve, for example through
    /// StartLoadData(true).
    /// </summary>
    public LeistungenPageViewModel(LeistungenPageMode initalPageMode) {
        this.SetValue(initalPageMode, nameof(this.PageMode));
    }

    /// <summary>
    /// Child view model for CurrentTnAbrechnungModus, set by ResolveCurrentViewModel and null for
    /// NotSet.
    /// </summary>
    public ILeistungenViewModel CurrentViewModel {
        get { return this.GetValue<ILeistungenViewModel>(nameof(this.CurrentViewModel)); }
        set { this.SetValue(value, nameof(this.CurrentViewModel)); }
    }


    internal LeistungenPageMode PageMode {
        get { return this.GetValue<LeistungenPageMode>(nameof(this.PageMode)); }
        set { this.SetValue(value, this.OnPageModeChanged, nameof(this.PageMode)); }
    }
    /// <summary>
    /// Because this handler is async void, exceptions from resolution (such as a missing active
    /// participant or order) are logged here and the close action runs if one is set.
    /// </summary>
    async void OnPageModeChanged() {
        try {
            await this.ResolveTnAbrechnungModus();
        } catch (Exception ex) {
            Log.Error(ex); this.ClosePageAction?.Invoke();
        }
    }

    public TnAbrechnungModus CurrentTnAbrechnungModus {
        get { return this.GetValue<TnAbrechnungModus>(nameof(this.CurrentTnAbrechnungModus)); }
        set { this.SetValue(value, this.OnCurrentTnAbrechnungModusChanged, nameof(this.CurrentTnAbrechnungModus)); }
    }
    /// <summary>
    /// The child view model is swapped first so that the load below targets the view model for the
    /// new mode.
    /// </summary>
    async void OnCurrentTnAbrechnungModusChanged() {
        this.ResolveCurrentViewModel();
        this.Changed(nameof(this.IsTnAbrechnungModusEnabled));

        await this.StartLoadData(false);
    }
    /// <summary>
    /// True only in FilteredTn mode when the filtered participants fall into more than one billing
    /// mode, which lets a different group be selected.
    /// </summary>
    public bool IsTnAbrechnungModusEnabled {
        get { return this.GetValue<bool>(nameof(this.IsTnAbrechnungModusEnabled)); }
        set { this.SetValue(value, nameof(this.IsTnAbrechnungModusEnabled)); }
    }


    /// <summary>
    /// Ermittelt die CurrentTnAbrechnungsmodus-Eigenschaft des Models und die IsTnAbrechnungModusEnabled-Eigenschaft
    /// In Tests bevorzugt Tn oder TnIds setzen. Die TnIds können mittels <see cref="ResolveFilteredTnsAbrechnungsmodus(int[])"/> gefilter werden.
    /// </summary>
    internal async Task ResolveTnAbrechnungModus(Teilnahmeverlauf Tn = null, int[] TnIds = null) {
        // Each call creates a fresh object, so ids from a previous mode never carry over. Each
        // branch fills LoadParameters before setting CurrentTnAbrechnungModus because that
        // setter's handler reads it.
        LoadParameters = new LeistungenLoadParameters();

        switch (this.PageMode) {
            case LeistungenPageMode.SingleTn:
                // Falls back to the active registration when no participant is passed in.
                Tn = Tn ?? MainModule.TeilnehmerOperations.GetActiveRegistration();
                if (Tn?.Auftrag == null) throw new NotSupportedException("Es muss eine aktive Tn inkl. Auftrag und Auftragstyp vorhanden sein, um diese Funktion auszuführen.");
                LoadParameters.Tn = Tn;
                LoadParameters.TnIds = new int[] { Tn.ID };
                LoadParameters.IsMultiTn = false;
                // A null order id becomes 0.
                LoadParameters.AuftragIds = new[] { Tn.AuftragID ?? 0 };

                var auftragstyp = AufträgeManager.GetAuftragstyp(Tn.Auftrag.Typ);
                // Order types Gru/Bea and K5_0 map to fixed ASA modes; other types go through the
                // participant and project precedence.
                CurrentTnAbrechnungModus = auftragstyp switch {
                    Auftragstyp.Gru or Auftragstyp.Bea => TnAbrechnungModus.Asa2024Heam2025,
                    Auftragstyp.K5_0 => TnAbrechnungModus.Asa2024GrundBildung2025,
                    _ => ResolveTnAbrechnungsmodus(Tn),
                };
                // A single participant has one fixed mode, so mode selection is disabled.
                IsTnAbrechnungModusEnabled = false;
                break;
            case LeistungenPageMode.Project:
                var Auftrag = AuftragContainer.AktivAuftrag;
                if (Auftrag == null) throw new NotSupportedException("Es muss ein aktiver Auftrag vorhanden sein, um diese Funktion auszuführen.");
                // Passed TnIds replace the order's participant list.
                this.LoadParameters.TnIds = TnIds ?? (await AufträgeManager.GetTnIds(Auftrag)).ToArray();
                this.LoadParameters.AuftragIds = new[] { Auftrag.ID };
                this.LoadParameters.IsMultiTn = true;

                auftragstyp = AufträgeManager.GetAuftragstyp(Auftrag.Typ);
                CurrentTnAbrechnungModus = this.ResolveProjectTnAbrechnungsmodus(Auftrag);
                IsTnAbrechnungModusEnabled = false;
                break;
            case LeistungenPageMode.FilteredTn:
                // Example: if TnIds 1 and 2 resolve to Std and TnId 3 to Gs, the mode is Std,
                // TnIds becomes [1, 2], and selection is enabled because two modes exist.
                this.TnAbrData = await this.ResolveFilteredTnsAbrechnungsmodus(TnIds);
                this.LoadParameters.TnIds = TnAbrData.Item3[TnAbrData.Item1].Select(x => x.TnId).ToArray();
                // Participations without an order are dropped, so the ?? 0 never applies; an order
                // shared by several participants appears once per participant.
                this.LoadParameters.AuftragIds = TnAbrData.Item3[TnAbrData.Item1].Where(x => x.AuftragId != null).Select(x => x.AuftragId ?? 0).ToArray();
                this.LoadParameters.IsMultiTn = true;
                // Set before the mode, so the mode's change handler already knows whether loading
                // must be narrowed to one group.
                this.IsTnAbrechnungModusEnabled = !TnAbrData.Item2;

                this.CurrentTnAbrechnungModus = TnAbrData.Item1;
                break;
            default:
                throw new NotImplementedException("Dieser Modus ist momentan nicht implementiert.");
        }
    }


    /// <summary>Sucht das ViewModel zum <see cref="TnAbrechnungModus"/> heraus.<br/>
    /// Es werden anschließend die Eigenschaften LoadParameter, IsMultiTn und Period DIREKT an das genutze Model übertragen.
    /// </summary>
    internal void ResolveCurrentViewModel() {
        // Reads LoadParameters, so ResolveTnAbrechnungModus must have run first; the old child's
        // Period is captured before any swap so it can be carried over.
        var isMultipleTnMode = this.LoadParameters.IsMultiTn;
        var currentPeriod = this.CurrentViewModel?.Period;
        switch (this.CurrentTnAbrechnungModus) {
            case TnAbrechnungModus.NotSet:
                this.CurrentViewModel = null;
                break;
            case TnAbrechnungModus.Gs:
                // The existing child is reused only if it is a GS view model with IsAvgs and the
                // same single/multi mode; otherwise a new one replaces it. Either way,
                // LoadParameters is reassigned, since resolution creates a new object each time.
                if (this.CurrentViewModel is not GsLeistungenPersonViewModel { IsMultipleTnMode: var isMultiAvgsModeVM, IsAvgs: true } || isMultiAvgsModeVM != isMultipleTnMode) {
                    this.CurrentViewModel = new GsLeistungenPersonViewModel(this) { IsAvgs = true, IsMultipleTnMode = isMultipleTnMode };
                }
                ((GsLeistungenPersonViewModel)this.CurrentViewModel).LoadParameters = this.LoadParameters;
                break;
            case TnAbrechnungModus.Kml:
                // Same GS view model type as for Gs, distinguished by IsBgs instead of IsAvgs.
                if (this.CurrentViewModel is not GsLeistungenPersonViewModel { IsMultipleTnMode: var isMultiBgsModeVM, IsBgs: true } || isMultiBgsModeVM != isMultipleTnMode) {
                    this.CurrentViewModel = new GsLeistungenPersonViewModel(this) { IsBgs = true, IsMultipleTnMode = isMultipleTnMode };
                }
                ((GsLeistungenPersonViewModel)this.CurrentViewModel).LoadParameters = this.LoadParameters;
                break;
            case TnAbrechnungModus.StandardLbr:
                if (this.CurrentViewModel is not LbrLeistungenPersonViewModel { IsMultipleTnMode: var isMultiLbrModeVM } || isMultiLbrModeVM != isMultipleTnMode) {
                    this.CurrentViewModel = new LbrLeistungenPersonViewModel(this) { IsMultipleTnMode = isMultipleTnMode };
                }
                ((LbrLeistungenPersonViewModel)this.CurrentViewModel).LoadParameters = this.LoadParameters;
                break;
            // The when guards send single-participant ASA modes to the flex view model; since they
            // come before the combined case, multi-participant ASA modes reach
            // AsaLeistungenPersonViewModel.
            case TnAbrechnungModus.Asa2024Heam2025 when !isMultipleTnMode:
                // An existing flex child is kept only when its IsAsaFlex2024 matches this case; a
                // new one gets an Order built from the active order, and no LoadParameters are
                // assigned here.
                if (this.CurrentViewModel is not AsaFlexLeistungenPersonViewModel { IsAsaFlex2024: false }) {
                    this.CurrentViewModel = new AsaFlexLeistungenPersonViewModel(this, true) {
                        Order = new(AuftragContainer.AktivAuftrag, null)
                    };
                }
                break;
            case TnAbrechnungModus.Asa2024GrundBildung2025 when !isMultipleTnMode:
                if (this.CurrentViewModel is not AsaFlexLeistungenPersonViewModel { IsAsaFlex2024: true }) {
                    this.CurrentViewModel = new AsaFlexLeistungenPersonViewModel(this, true) {
                        Order = new(AuftragContainer.AktivAuftrag, null)
                    };
                }
                break;
            case TnAbrechnungModus.Asa2024Heam2025 or TnAbrechnungModus.Asa2024GrundBildung2025:
                // Any child already of this type is reused; only a newly created one takes
                // isMultipleTnMode.
                if (this.CurrentViewModel is not AsaLeistungenPersonViewModel) {
                    this.CurrentViewModel = new AsaLeistungenPersonViewModel(this) { IsMultipleTnMode = isMultipleTnMode };
                }
                ((AsaLeistungenPersonViewModel)this.CurrentViewModel).LoadParameters = this.LoadParameters;
                break;
            case TnAbrechnungModus.Std:
                if (this.CurrentViewModel is not StdLeistungenPersonViewModel { IsMultipleTnMode: var isMultiA24ModeVM }
                    || isMultiA24ModeVM != isMultipleTnMode) {
                    this.CurrentViewModel = new StdLeistungenPersonViewModel(this) { IsMultipleTnMode = isMultipleTnMode };
                }
                ((StdLeistungenPersonViewModel)this.CurrentViewModel).LoadParameters = this.LoadParameters;
                break;
            default:
                throw new NotImplementedException("Dieser Modus ist momentan nicht implementiert.");
        }
        // Copies the previous child's period onto a new child; for NotSet there is no child, so
        // the period is not kept.
        if (CurrentViewModel != null && CurrentViewModel.Period != currentPeriod) {
            this.CurrentViewModel.Period = currentPeriod;
        }
        (this.CurrentViewModel as ViewModelBase)?.Changed("Tn");
        // Lets the host rebuild its menu, since ActionMenuItems now come from the new child.
        this.UpdateActionMenuItems?.Invoke(this);
    }

    /// <summary>
    /// Order of precedence: order type, then LBR, then Gs from participant or project, then Kml,
    /// then the participant's own mode, then the project default, and Std when neither is set.
    /// </summary>
    /// <summary>
    /// Groups the participations TnIds (by default those of the person filter) by their billing
    /// mode. The mode with the most participations is chosen; it is fixed when all share it.
    /// </summary>
    internal async Task<(TnAbrechnungModus, bool, Dictionary<TnAbrechnungModus, List<(int TnId, int? AuftragId)>>)> ResolveFilteredTnsAbrechnungsmodus(int[] TnIds) {
        // Without explicit ids, the filtered participations ordered by name are used.
        TnIds ??= TeilnehmerFilter.GetFilteredTvIDsOrderedByName();
        await using var db = ConnectionManager.NewDataContext(nameof(ResolveFilteredTnsAbrechnungsmodus));
        // Contains becomes an IN filter in the query, so ids without a matching row drop out;
        // Include loads the order that ResolveTnAbrechnungsmodus reads.
        var tns = await db.Teilnahmeverlauf.Include(x => x.Auftrag).Where(x => TnIds.Contains(x.ID)).ToArrayAsync();
        // Participations without an order count as Std, since ResolveTnAbrechnungsmodus
        // dereferences tn.Auftrag.
        var groups = tns.GroupBy(x => x.Auftrag == null ? TnAbrechnungModus.Std : ResolveTnAbrechnungsmodus(x))
                        .ToDictionary(g => g.Key, g => g.Select(x => (x.ID, x.AuftragID)).ToList());
        // On a tie, MaxBy keeps the first largest group it enumerates; empty input yields Std.
        var mode = groups.Count == 0 ? TnAbrechnungModus.Std : groups.MaxBy(g => g.Value.Count).Key;
        // Ensures the chosen mode is a key. For empty input this adds Std with an empty list,
        // returning (Std, true, {Std: []}); otherwise the key already exists and nothing changes.
        groups.TryAdd(mode, []);
        return (mode, groups.Count == 1, groups);
    }

    /// <summary>
    /// Requires tn.Auftrag to be loaded. Example: participant Kml with project default Gs yields
    /// Gs, because Gs is tested on both levels before Kml.
    /// </summary>
    internal static TnAbrechnungModus ResolveTnAbrechnungsmodus(Teilnahmeverlauf tn) {
        switch (AufträgeManager.GetAuftragstyp(tn.Auftrag.Typ)) {
            case Auftragstyp.Gru or Auftragstyp.Bea: return TnAbrechnungModus.Asa2024Heam2025;
            case Auftragstyp.K5_0: return TnAbrechnungModus.Asa2024GrundBildung2025;
        }

        // LBR activation on the order overrides any configured mode; a missing order id is checked
        // as 0.
        if (AufträgeManager.GetIsLbrActive(tn.AuftragID ?? 0)) {
            return TnAbrechnungModus.StandardLbr;
        }

        var prEnh = AufträgeManager.GetEnhancedProperties(tn.Auftrag);
        var tnEnh = TeilnahmeManager.GetEnhancedProperties(tn);

        if (tnEnh.Abrechnungsmodus is TnAbrechnungModus.Gs || prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.Gs) return TnAbrechnungModus.Gs;
        if (tnEnh.Abrechnungsmodus is TnAbrechnungModus.Kml || prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.Kml) return TnAbrechnungModus.Kml;

        // Example: participant NotSet with project default NotSet yields Std; participant NotSet
        // with a project default yields that default; any other participant mode wins.
        if (tnEnh.Abrechnungsmodus is TnAbrechnungModus.NotSet) {
            if (prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.NotSet)
                return TnAbrechnungModus.Std;
            return prEnh.StandardAbrechnungsmodus;
        }
        return tnEnh.Abrechnungsmodus;
    }
    /// <summary>
    /// Order-level counterpart of ResolveTnAbrechnungsmodus: it runs the same type and LBR checks,
    /// then uses only the order's default mode, with NotSet mapped to Std.
    /// </summary>
    private TnAbrechnungModus ResolveProjectTnAbrechnungsmodus(Auftraege auftrag) {
        switch (AufträgeManager.GetAuftragstyp(auftrag.Typ)) {
            case Auftragstyp.Gru or Auftragstyp.Bea: return TnAbrechnungModus.Asa2024Heam2025;
            case Auftragstyp.K5_0: return TnAbrechnungModus.Asa2024GrundBildung2025;
        }
        if (AufträgeManager.GetIsLbrActive(auftrag.ID)) {
            return TnAbrechnungModus.StandardLbr;
        }
        var prEnh = AufträgeManager.GetEnhancedProperties(auftrag);
        if (prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.Gs) return TnAbrechnungModus.Gs;
        if (prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.Kml) return TnAbrechnungModus.Kml;
        if (prEnh.StandardAbrechnungsmodus is TnAbrechnungModus.NotSet) {
            return TnAbrechnungModus.Std;
        }
        return prEnh.StandardAbrechnungsmodus;
    }

    /// <summary>
    /// Resolve true re-runs mode resolution and child selection first; false uses the current
    /// state, as after a mode change.
    /// </summary>
    internal async Task StartLoadData(bool Resolve) {
        if (this.IsLoading && !Resolve) { this.IsLoading = false; return; }
        if (Resolve) {
            await this.ResolveTnAbrechnungModus();
            this.ResolveCurrentViewModel();
        }
        if (CurrentViewModel == null) return;
        CurrentViewModel.EnsureOrderType();
        // When a mode can be selected, loading is narrowed to that mode's group; in the earlier
        // example, selecting Gs gives TnIds [3].
        if (IsTnAbrechnungModusEnabled) {
            this.LoadParameters.TnIds = TnAbrData.Item3[CurrentTnAbrechnungModus].Select(x => x.TnId).ToArray();
            this.LoadParameters.AuftragIds = TnAbrData.Item3[CurrentTnAbrechnungModus].Where(x => x.AuftragId != null).Select(x => x.AuftragId ?? 0).ToArray();
        }
        // Queues LoadData at Background priority on the UI dispatcher and awaits the queued
        // operation.
        await App.Dispatcher.BeginInvoke(this.LoadData, DispatcherPriority.Background);
    }

    internal void LoadData() {
        // Hands the page's close action to the child together with the load parameters.
        if (this.LoadParameters is { } vm) {
            vm.ClosePageAction = this.ClosePageAction;
        }
        // Every load from the page is issued with LoadReasons.Search and the page's current
        // LoadParameters.
        this.CurrentViewModel.LoadData(new(this, LoadReasons.Search, this.LoadParameters));
    }
    internal async Task LoadDataAsync() {
        // With no child view model there is nothing to load.
        if (CurrentViewModel == null) {
            await Task.CompletedTask; return;
        }
        await this.CurrentViewModel.LoadDataAsync(new(this, LoadReasons.Search, this.LoadParameters));
    }

    public virtual bool CheckLoadPrerequisites() {
        // With no child view model, the prerequisites count as met.
        return this.CurrentViewModel?.CheckLoadPrerequisites() ?? true;
    }

    #region Printing
    /// <summary>
    /// The child's document takes precedence; the setter only changes the fallback.
    /// </summary>
    public PrintDocument PrintDocument { 
        get => (CurrentViewModel as ISupportPrinting)?.PrintDocument ?? this.printDocument; 
        set { this.printDocument = value; } 
    }

    /// <summary>
    /// This and the following print properties are pass-throughs whose setters throw
    /// NotSupportedException; without a printing child, this one reports None.
    /// </summary>
    public PrintDataTypes PrintDataType { 
        get => (CurrentViewModel as ISupportPrinting)?.PrintDataType ?? PrintDataTypes.None;
        set => throw new NotSupportedException(); 
    }

    /// <summary>
    /// Null when the child does not support printing.
    /// </summary>
    public int? PrintSubId  { 
        get => (CurrentViewModel as ISupportPrinting)?.PrintSubId;
        set => throw new NotSupportedException(); 
    }

    /// <summary>
    /// This and IsExport report false without a printing child.
    /// </summary>
    public bool OneTimeDefinitionRequest { 
        get => (CurrentViewModel as ISupportPrinting)?.OneTimeDefinitionRequest ?? false;
        set => throw new NotSupportedException();
    }

    public bool IsExport {
        get => (CurrentViewModel as ISupportPrinting)?.IsExport ?? false;
        set => throw new NotSupportedException();  
    }

    public Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties GetPrintNavigationParameter() {
        // Without a printing child, a navigation parameter constructed with "Daten" is returned.
        return (CurrentViewModel as ISupportPrinting)?.GetPrintNavigationParameter() ?? new("Daten");
    }

    public Dictionary<string, object> GetPrintVariables() {
        // Returns an empty dictionary when no printing child exists.
        return (CurrentViewModel as ISupportPrinting)?.GetPrintVariables() ?? new();
    }

    public Task<object> GetPrintDataAsync() {
        // Without a printing child, the result is a completed task holding a plain object.
        return (CurrentViewModel as ISupportPrinting)?.GetPrintDataAsync() ?? Task.FromResult<object>(new());
    }

    /// <summary>
    /// Design and print hooks are forwarded to the child and do nothing without one.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) {
        (CurrentViewModel as ISupportPrinting)?.BeforeDesignExecute(sender, e);
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) {
        // Returns a completed task when no printing child exists, so callers can always await.
        return (CurrentViewModel as ISupportPrinting)?.BeforePrintExecute(sender, e) ?? Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e) {
        (CurrentViewModel as ISupportPrinting)?.AfterPrintExecute(sender, e);
    }

    public void PrintFinished(object sender, EventArgs e) {
        (CurrentViewModel as ISupportPrinting)?.PrintFinished(sender, e);
    }
    #endregion Printing

    protected override bool ChangeTrackingEnabled => false;

    #region ActionMenu
    /// <summary>
    /// The page adds no items of its own: it returns the child's context items, or an empty array
    /// when the child offers no menu or returns null.
    /// </summary>
    private ActionItemBase[] GetActionMenu() {
        var selfItems = Array.Empty<ActionItemBase>();
        var itemsInner = (this.CurrentViewModel as ISupportsActionMenu)?.ContextMenuItems;
        return itemsInner?.Concat(selfItems).ToArray() ?? selfItems;
    }
    public ActionItemBase[] ActionMenuItems { get => GetActionMenu(); }
    /// <summary>
    /// Unlike ActionMenuItems, this is null without a menu-capable child.
    /// </summary>
    public ActionItemBase[] ContextMenuItems => (CurrentViewModel as ISupportsActionMenu)?.ContextMenuItems;
    /// <summary>
    /// Callback set by the host; ResolveCurrentViewModel invokes it after each child selection.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems {
        get => this.GetValue<Action<ISupportsActionMenu>>();
        set => this.SetValue(value);
    }
    #endregion
}
