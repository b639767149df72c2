/*
 * Chooses the evaluation year and month, builds month-by-month hour contingents for each order of
 * the project, and can chain yearly compensations from them; it also supplies the page's action
 * menu, permissions and eM@w send wizard. StartCreateNewEvaluationAsync and
 * StartCreateNewCompensationAsync are the entry points. They set a busy state and call
 * CreateNewEvaluationAsync, which runs either the 2024 core or the legacy core. The legacy core
 * loads participants and services per order and month through LoadEvaluationDataAsync and stores
 * the resulting contingents in EvaluatedContingents, keyed by month. FinalizeEvaluationMonth then
 * carries balances over from the previous month. On any failure, ResetEvaluation clears this
 * shared state so no partial results remain.
 */
using System;
using System.Collections.Generic;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Messages;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using seltania.controlsWPF.ExcelEditor;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;
using Priletra.ai.Attributes;
using Priletra.ai.Queries.Search;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.Components.Forms;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Images;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Projects.Documents;
using Priletra.life.Resources;
using Priletra.life.Services;
using Layout = Raldero.Components.Layout;
using Priletra.life.emawUi;
using Priletra.life.Content.Auftrag.AsA.Kontingente.Views;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Managers.BackgroundProgress;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, Raldero.Infrastructure.Interfaces.ILoadDataAware, ISupportsActionMenu
{
    /// <summary>
    /// Targets the month before today. Example: today 2024-03-15 gives 2024-02-15. If no evaluation
    /// year contains that date, the first year is used when it starts in the same or a later
    /// calendar year, and otherwise the last. EvaluationYears must not be empty, and at most one
    /// year may contain the date, or SingleOrDefault throws.
    /// </summary>
    private void EvaluateSelectedPeriod()
    {
        var today = DateTime.Now.Date;
        var evaluateMonthDate = today.AddMonths(-1);
        var evaluatedYear = EvaluationYears.SingleOrDefault(x => x.StartDate <= evaluateMonthDate && x.EndDate >= evaluateMonthDate);
        if (evaluatedYear == null)
        {
            evaluatedYear = EvaluationYears.First();
            if (evaluatedYear.StartDate.Year < evaluateMonthDate.Year)
            {
                evaluatedYear = EvaluationYears.Last();
            }
        }
        // A month matches on month and year. Without a match, the first month is kept when its
        // month number is greater than the target's. Example: first month September against target
        // February keeps September, but against target October, 9 <= 10 picks the last month
        // instead.
        var evaluatedMonth = evaluatedYear.Months.SingleOrDefault(x => x.StartDate.Month == evaluateMonthDate.Month && x.StartDate.Year == evaluateMonthDate.Year);
        if (evaluatedMonth == null)
        {
            evaluatedMonth = evaluatedYear.Months.First();
            if (evaluatedMonth.StartDate.Month <= evaluateMonthDate.Month)
            {
                evaluatedMonth = evaluatedYear.Months.Last();
            }
        }
        // Both values are stored before CalculateCompensationPeriod runs, so the period is
        // computed from the new year and month pair.
        SetValue(evaluatedYear, nameof(SelectedEvaluationYear));
        SetValue(evaluatedMonth, nameof(SelectedEvaluationMonth));
        CalculateCompensationPeriod();
    }

    /// <summary>
    /// With no product chosen, the null text shows the display name of the only order. Single
    /// throws unless Orders has exactly one entry.
    /// </summary>
    private void EvaluateProductSelectionNullText()
    {
        if (!SelectedProductId.HasValue)
        {
            ProductSelectionNullText = Orders.Single().Anzeigename;
        }
        else
        {
            ProductSelectionNullText = null;
        }
    }

    /// <summary>
    /// Fills an empty product selection from the active order's product. If a product is already
    /// set, or there is no active order or product, the selection is left unchanged.
    /// </summary>
    private void EnsureSelectedProduct()
    {
        if (!SelectedProductId.HasValue)
        {
            if (AuftragContainer.HasAuftrag && AuftragContainer.AktivAuftrag.ProdukteID.HasValue)
            {
                var productId = AuftragContainer.AktivAuftrag.ProdukteID.Value;
                SetValue<int?>(productId, nameof(SelectedProductId));
            }
        }
    }

    /// <summary>
    /// Maps the enum value to its listing ID, which throws unless exactly one listing entry
    /// matches. It then returns the first number of that type that has a value, limited to the
    /// given order when OrderId is set, or null if none matches.
    /// </summary>
    private Referenznummern GetReferenceNumber(IEnumerable<Referenznummern> Numbers, RefNrArten Type, int? OrderId = null)
    {
        var TypeId = Enumerations.Listings.ReferenzNrArten.Single(x => x.EnumID == (int)Type).ID;
        return Numbers.FirstOrDefault(x => x.ArtID == TypeId && x.Wert != null && (OrderId == null || (x.AuftragID.HasValue && x.AuftragID == OrderId)));
    }

    /// <summary>
    /// Prefers an undeleted eM@w number with branch "10", formatted as measure number and branch,
    /// for example "&lt;Massnahmenummer&gt;/10". Otherwise it falls back to the order's
    /// MassnahmeNrVerfahren reference number, which may be null.
    /// </summary>
    private string GetMassnahmeReferenceNumber(IEnumerable<Referenznummern> ReferenceNumbers, Auftraege Order)
    {
        var maßnahmeNummer = Order.EmawNummern.FirstOrDefault(x => (x.TechDaten.Geloescht == false) && (x.VerfahrenszweigNummer == "10"));
        return maßnahmeNummer != null ? $"{maßnahmeNummer.Massnahme.Massnahmenummer}/{maßnahmeNummer.VerfahrenszweigNummer}" : GetReferenceNumber(ReferenceNumbers, RefNrArten.MassnahmeNrVerfahren, Order.ID)?.Wert;
    }

    #region ActionMenu

    /// <summary>
    /// A current child view model that supports an action menu supplies its own items. Otherwise
    /// two items are offered, and ActionCommand tells them apart by the parameters "EXPORTMONTH"
    /// and "RESENDEMAW".
    /// </summary>
    public ActionItemBase[] ActionMenuItems =>
        GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems ??
        new ActionItemBase[]
        {
            new ActionItem("Vordruck Gesamtstundenkontingent ausfüllen...", "FileTyp_Excel", ActionCommand, "EXPORTMONTH"),
            new ActionItem("Begleitungsstunden erneut senden...", "EmawLogo-small", ActionCommand, "RESENDEMAW")
        };

    /// <summary>
    /// No context menu is offered.
    /// </summary>
    public ActionItemBase[] ContextMenuItems => null;

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion

    #region PermissionHamburgerMenuViewModelBase

    /// <summary>
    /// The page's rights apply to data not assigned to a responsibility.
    /// </summary>
    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.NichtZugeordneteDaten;

    /// <summary>
    /// Permission object names are prefixed with the page type name.
    /// </summary>
    public override string ObjectPrefix => nameof(AsaContingentPage);

    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetAsaContingentViewPermissions();
    }
    #endregion

    #region Emaw Properties
    /// <summary>
    /// Setting the array also raises the three visibility properties derived from it, so their
    /// bindings refresh together.
    /// </summary>
    public EmawInfoViewModel[] EmawInfos
    {
        get { return GetValue<EmawInfoViewModel[]>(); }
        set
        {
            SetValue(value, () =>
            {
                RaisePropertiesChanged(
                    nameof(EmawInfosVisibility),
                    nameof(HasIncompleteRequestsVisibility),
                    nameof(HasNoIncompleteRequestsVisibility));
            });
        }
    }

    /// <summary>
    /// A null or empty array yields false.
    /// </summary>
    public Visibility EmawInfosVisibility => (EmawInfos?.Any() ?? false).ToVisibility();

    public Visibility HasIncompleteRequestsVisibility => (EmawInfos?.Any(x => x.HasIncompleteRequests) ?? false).ToVisibility();

    /// <summary>
    /// A null array yields false, but an empty array yields true, because All over no items is
    /// true.
    /// </summary>
    public Visibility HasNoIncompleteRequestsVisibility => (EmawInfos?.All(x => x.HasIncompleteRequests == false) ?? false).ToVisibility();

    public AsaAbrechnungViewModel[] AsaAbrechnungen
    {
        get { return GetValue<AsaAbrechnungViewModel[]>(); }
        // ShowEmawRelevantData depends on this array, so it is raised along with it.
        set { SetValue(value, () => RaisePropertyChanged(nameof(ShowEmawRelevantData))); }
    }

    /// <summary>
    /// True only when the array exists and at least one billing has eM@w active.
    /// </summary>
    public bool ShowEmawRelevantData => AsaAbrechnungen?.Any(x => x.IsEmawAktiv) == true;

    /// <summary>
    /// Sends the billing's companion hours (Begleitungsstunden) through the eM@w wizard; a first
    /// send answers the participants' open request, a resend goes without one.
    /// </summary>
    private bool StartSendBegleitungsstunden(AsaAbrechnungViewModel abrechnung, bool IsResend)
    {
        // A resend sends no request ID. A first send uses the first participant that has a request
        // event but no answer event, or null if there is none or Tn is null.
        var aufforderungId = IsResend ? null : abrechnung.Tn?.FirstOrDefault(x => x.AufforderungEreignisId.HasValue && !x.AntwortEreignisId.HasValue)?.AufforderungEreignisId;
        return StartEmawWizard(abrechnung.AuftragId, emawUi.EmawSendTypes.AsABegleitungsstunden, aufforderungId);
    }

    /// <summary>
    /// The page has no bottom bar items.
    /// </summary>
    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;

    /// <summary>
    /// Every load request is accepted.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data) => true;

    /// <summary>
    /// Resolved from the host's service provider on each access.
    /// </summary>
    private BackgroundProgressService ProgressService => App.Host.Services.GetService<BackgroundProgressService>();

    /// <summary>
    /// Shows the wizard modally. Only a result of true shows the success message and returns true;
    /// false or null returns false without a message.
    /// </summary>
    private bool StartEmawWizard(int orderId, emawUi.EmawSendTypes sendType, Guid? aufforderungId)
    {
        var dialog = new emawUi.EmawWizardWindow(orderId, sendType, aufforderungId);
        var result = dialog.ShowDialog(false);
        if (result != true) return false;
        Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Info);
        return true;
    }

    #endregion

    private async Task InitializeEvaluationYearsAsync()
    {
        // Builds the years from the reference order's period and replaces the whole collection, so
        // bindings see a new instance.
        var evaluationYears = AufträgeManager.GetMaßnahmejahre(ReferenceOrder.Zeitraum);
        EvaluationYears = new ObservableCollection<EvaluationYearModel>(evaluationYears);
    }

    /// <summary>
    /// Clears both result sets, the timesheet menu entries and both evaluated flags, so the page
    /// returns to its unevaluated state after a failed run.
    /// </summary>
    internal void ResetEvaluation()
    {
        EvaluatedContingents = null;
        Contingents = null;
        RemoveTimesheetMenuEntries();
        IsEvaluated = false;
        IsCompensationEvaluated = false;
    }

    /// <summary>
    /// Steps back one year in the collection. At the first year, nothing changes.
    /// </summary>
    internal void SelectPreviousYear()
    {
        var currentYearIndex = EvaluationYears.IndexOf(SelectedEvaluationYear);
        if (currentYearIndex != 0)
        {
            SelectedEvaluationYear = EvaluationYears[currentYearIndex - 1];
        }
    }

    /// <summary>
    /// Being async void, this catches every exception itself and clears the busy state in finally,
    /// whatever the outcome.
    /// </summary>
    private async void StartCreateNewEvaluationAsync()
    {
        SetBusy("Auswertung wird erstellt...");
        var orderEP = AufträgeManager.GetEnhancedProperties(ReferenceOrder);
        // The template version is fixed for the whole run, and the legacy core uses it for every
        // order and month.
        CurrentTemplateVersion = GetTemplateVersion(orderEP.AsaTemplateVersionMode, SelectedEvaluationMonth);
        try
        {
            // Evaluates from the start of the selected year to the end of the selected month.
            // Example: a year starting in September with February selected covers September
            // through February.
            await CreateNewEvaluationAsync(SelectedEvaluationYear.StartDate, SelectedEvaluationMonth.EndDate);
            // Billings are refreshed only when at least one contingent is tied to a billing.
            if (Contingents.Any(x => x.Abrechnung != null))
            {
                await UpdateAsaAbrechnungenAsync();
            }
            ActionCommand.RaiseCanExecuteChanged();
        }
        catch (ValidationException ex)
        {
            Msg.Show("Auswertung erstellen", "Auswertung konnte nicht erstellt werden", ex.Message, MsgButtons.OK, MsgIcons.Stop);
            ResetEvaluation();
        }
        catch (Exception ex)
        {
            Msg.Show("Auswertung erstellen", "Fehler beim Erstellen der Auswertung",
                "Es trat ein Fehler beim Erstellen der Auswertung auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Andernfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support."
                , MsgButtons.OK, MsgIcons.Fatal, MsgResult.OK, ex);
            ResetEvaluation();
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// Walks the years from the first one, evaluating each full year in compensation mode and
    /// passing the previous year's compensation into the next. It stops at the selected year and
    /// publishes that result. If the selected year is never reached, Compensation keeps its old
    /// value.
    /// </summary>
    private async void StartCreateNewCompensationAsync()
    {
        SetBusy("Auswertung wird erstellt...");
        try
        {
            ISupportsYearlyCompensation currentCompensation = null;
            foreach (var evalYear in EvaluationYears)
            {
                // The period bounds are read with .Value, so both must be set.
                var period = evalYear.GetPeriod();
                await CreateNewEvaluationAsync(period.Von.Value, period.Bis.Value, true);
                if (IsAsaFlex2024)
                {
                    // On the first year, currentCompensation is still null; the cast passes null
                    // through, so the first year has no predecessor.
                    currentCompensation = await CreateCompensationViewModelAsync(evalYear, EvaluatedContingents, (YearlyCompensationViewModelV2)currentCompensation);
                }
                else
                {
                    currentCompensation = await CreateCompensationViewModelLegacyAsync(evalYear, EvaluatedContingents, (YearlyCompensationViewModel)currentCompensation);
                }
                if (evalYear == SelectedEvaluationYear)
                {
                    Compensation = currentCompensation;
                    break;
                }
            }
            ActionCommand.RaiseCanExecuteChanged();
        }
        catch (ValidationException ex)
        {
            Msg.Show("Auswertung erstellen", "Auswertung konnte nicht erstellt werden", ex.Message, MsgButtons.OK, MsgIcons.Stop);
            ResetEvaluation();
        }
        catch (Exception ex)
        {
            Msg.Show("Auswertung erstellen", "Fehler beim Erstellen der Auswertung",
                "Es trat ein Fehler beim Erstellen der Auswertung auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Andernfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support."
                , MsgButtons.OK, MsgIcons.Fatal, MsgResult.OK, ex);
            ResetEvaluation();
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// Builds the 2024 model with its predecessor and runs Calculate on the thread pool over all
    /// months evaluated so far.
    /// </summary>
    private async Task<YearlyCompensationViewModelV2> CreateCompensationViewModelAsync(EvaluationYearModel year, Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>> evaluatedContingents, YearlyCompensationViewModelV2 previousCompensation)
    {
        var newItem = new YearlyCompensationViewModelV2(new YearlyCompensationModel(year), year, Project, previousCompensation);
        await Task.Run(() => newItem.Calculate(evaluatedContingents));
        return newItem;
    }

    /// <summary>
    /// Same as the 2024 variant, but with the legacy compensation view model.
    /// </summary>
    private async Task<YearlyCompensationViewModel> CreateCompensationViewModelLegacyAsync(EvaluationYearModel year, Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>> evaluatedContingents, YearlyCompensationViewModel previousCompensation)
    {
        var newItem = new YearlyCompensationViewModel(new YearlyCompensationModel(year), year, Project, previousCompensation);
        await Task.Run(() => newItem.Calculate(evaluatedContingents));
        return newItem;
    }

    /// <summary>
    /// Chooses the 2024 or the legacy evaluation core; both take the same arguments.
    /// </summary>
    private async Task CreateNewEvaluationAsync(DateTime StartDate, DateTime EndDate, bool IsYearlyCompensation = false)
    {
        if (IsAsaFlex2024)
            await CreateNewEvaluationCoreAsync(StartDate, EndDate, IsYearlyCompensation);
        else
            await CreateNewEvaluationCoreLegacyAsync(StartDate, EndDate, IsYearlyCompensation);
    }

    /// <summary>
    /// Each contingent of the month takes its carried-over balance from the same order's contingent
    /// in the previous month. Single throws unless exactly one entry matches by order ID.
    /// </summary>
    private void FinalizeEvaluationMonth(EvaluationMonthModel PreviousMonth, EvaluationMonthModel MonthItem)
    {
        // Transfer restsaldo for all contingents in month regarding the previous month
        if (PreviousMonth != null)
        {
            var ContingentsPreviousMonth = EvaluatedContingents[PreviousMonth];
            foreach (var Item in EvaluatedContingents[MonthItem])
            {
                var PreviousItem = ContingentsPreviousMonth.Single(x => x.Order.Id == Item.Order.Id);
                Item.CalculateTransferBalance(PreviousItem);
            }
        }
        else
        {
            // Without a previous month, the dictionary must hold exactly this one month, so every
            // contingent starts with no carried-over balance.
            EvaluatedContingents.Single().Value.ForEach(x => x.CalculateTransferBalance(null));
        }
        // Visible participants are refreshed for all evaluated months, not only this one.
        foreach (var item in EvaluatedContingents.SelectMany(x => x.Value))
        {
            item.UpdateVisibleTn();
        }
    }

    /// <summary>
    /// New asa flex calendar year evaluation
    /// </summary>
    /// <param name="StartDate">The begin of the evaluation</param>
    /// <param name="EndDate">The end of the evaluation</param>
    /// <param name="IsYearlyCompensation">Specify if the evaluation is for the compensation</param>
    private async Task CreateNewEvaluationCoreLegacyAsync(DateTime StartDate, DateTime EndDate, bool IsYearlyCompensation = false)
    {
        // A busy, uncompleted progress record for the page, tied to the reference order.
        var progressRecord = new ProgressRecord(nameof(AsaContingentPage))
        {
            ObjectId = ReferenceOrder.ID,
            DisplayName = ReferenceOrder.Anzeigename,
            RelatedObject = ReferenceOrder,
            Text = "Stundenkontingente",
            IsBusy = true,
            IsCompleted = false
        };
        // The indicator is shown before the record is set, and hidden again at the end of this
        // method.
        await ProgressService.ShowProgressRecordIndicator(progressRecord);

        var EvaluationMonthItems = new List<EvaluationMonthModel>();
        // Only months that lie fully inside the bounds are taken, across all years in collection
        // order, so a month cut by StartDate or EndDate is left out.
        var EvaluationPeriod = EvaluationYears.SelectMany(x => x.Months).Where(x => x.StartDate >= StartDate && x.EndDate <= EndDate);
        foreach (var item in EvaluationPeriod)
        {
            EvaluationMonthItems.Add(item);
        }

        await ProgressService.SetProgressRecord(progressRecord);
        // The month loop runs on the thread pool; only the finalizing step of each month goes
        // through AsyncHelper.InvokeAsync.
        await Task.Run(async () =>
        {
            // Start timer
            var pprocMan = System.Diagnostics.Stopwatch.StartNew();

            // Prepare data
            progressRecord.Text = $"Aufträge laden...";
            // The orders of the project, with their contingents, were built when the page loaded.
            var Orders = Project.Orders;
            // Clears each order's AsaAbrechnungUsedOnce flag so earlier runs do not carry over.
            ResetOrderVm(Orders);

            // With one order, each month advances exactly five steps: four for the order and one
            // when finalizing. Example: three months give a total of 15.
            progressRecord.TotalSteps = EvaluationMonthItems.Count * 5;
            foreach (var MonthItem in EvaluationMonthItems)
            {
                var AsaContingents = new List<MonthlyTotalHoursContingentViewModel>();
                foreach (var Order in Orders)
                {
                    // In yearly compensation mode an order without a contingent in this year is left
                    // out.
                    if (IsYearlyCompensation && Order.ContingentDetailYears[MonthItem.Parent].Contingent == 0)
                    {
                        ++progressRecord.Steps;
                        continue;
                    }

                    // Contingent
                    progressRecord.Text = $"Stundenkontingente laden {MonthItem.DisplayMonth} - {Order.DisplayName}...";
                    ++progressRecord.Steps;
                    // Null when the order has no billing for this month, year and measure year.
                    var abrechnung = GetAsaAbrechnung(Order.Id, MonthItem.StartDate.Month, MonthItem.StartDate.Year, MonthItem.Parent.EmawMaßnahmejahr);
                    var (tn, leistungen) = await LoadEvaluationDataAsync(Order, MonthItem, abrechnung);

                    progressRecord.Text = $"Stundenkontingente zuweisen {MonthItem.DisplayMonth} - {Order.DisplayName}...";
                    ++progressRecord.Steps;
                    // The month's SbB and SuF participants with the hours of their services; a
                    // compensation run, which chose no template, takes the month's one.
                    var version = CurrentTemplateVersion ?? GetTemplateVersion(Order.TemplateVersionMode, MonthItem);
                    // The last flag is true only for the final month of its evaluation year.
                    var contingent = new MonthlyTotalHoursContingentModel(version, MonthItem.StartDate.Month, MonthItem.StartDate.Year, MonthItem == MonthItem.Parent.Months.Last())
                    {
                        SbB = new SbbModel(GetSbbTnList(Order, version, tn, leistungen)),
                        SuF = Orders.Length > 1 ? new SufMultipleDebitorModel(GetSufTnList(Order, tn, leistungen)) : new SufSingleDebitorModel(GetSufTnList(Order, tn, leistungen))
                    };
                    var AsaContingentLegacy = new MonthlyTotalHoursContingentViewModel(contingent, Order, MonthItem.Parent, abrechnung);
                    AsaContingents.Add(AsaContingentLegacy);

                    progressRecord.Text = $"Stundenkontingente vorbereiten {MonthItem.DisplayMonth} - {Order.DisplayName}...";
                    ++progressRecord.Steps;
                    // The warning is evaluated as true when there is no billing or the billing has
                    // no participants.
                    Order.EvaluateEmawWarning(abrechnung?.Tn == null);

                    progressRecord.Text = $"Stundenkontingente anwenden {MonthItem.DisplayMonth} - {Order.DisplayName}...";
                    ++progressRecord.Steps;
                }
                // Overwritten every month, so after the loop it holds the last evaluated month.
                Contingents = AsaContingents.ToArray();

                // Finalize
                await AsyncHelper.InvokeAsync(() =>
                {
                    progressRecord.Text = $"Auswertung abschließen {MonthItem.DisplayMonth}...";
                    progressRecord.Steps++;
                    System.Diagnostics.Debug.Indent();

                    if (EvaluatedContingents == null)
                    {
                        EvaluatedContingents = new Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>>();
                    }

                    // The first month of the period has no predecessor; any later month uses the
                    // list entry before it. Example: for the third month, index 2 - 1 gives the
                    // second month.
                    var PreviousMonth = MonthItem.StartDate == EvaluationMonthItems.First().StartDate ? null : EvaluationMonthItems[EvaluationMonthItems.IndexOf(MonthItem) - 1];
                    // Add throws if the month is already a key, so each run needs a cleared or new
                    // dictionary.
                    EvaluatedContingents.Add(MonthItem, AsaContingents.Cast<ISupportsMonthlyContingent>().ToList());
                    FinalizeEvaluationMonth(PreviousMonth, MonthItem);
                });
            }

            // Stop timer
            pprocMan.Stop();
            // Elapsed time goes only to debug output.
            System.Diagnostics.Debug.WriteLine($"{ReferenceOrder.Anzeigename} - Auswertung erstellt in {pprocMan.Elapsed}");
        });
        await ProgressService.HideProgressRecordIndicator(progressRecord);
    }

    /// <summary>
    /// Marks every order's billing as not yet used for the coming run.
    /// </summary>
    private void ResetOrderVm(OrderViewModel[] orders)
    {
        foreach (var order in orders)
        {
            order.AsaAbrechnungUsedOnce = false;
        }
    }

    /// <summary>
    /// A billing participant with no matching participation of the order is never counted as active
    /// in the period.
    /// </summary>
    private EvaluationTnModelBase CreateEvaluationTnModel(AsaAbrechnungTnViewModel tn, Guid[] abrechnungTnIds)
    {
        return new EvaluationTnModelBase(tn.AbrechnungId, abrechnungTnIds, tn.Name, tn.Vorname, tn.Geburtsdatum, tn.Kundennummer)
        {
            IsActiveOnceInPeriod = false
        };
    }

    /// <summary>
    /// The BA number is matched through the participant's person ID; more than one matching number
    /// throws.
    /// </summary>
    private EvaluationTnModelBase CreateEvaluationTnModel(Guid? AbrechnungId, Referenznummern[] tnBaNumbers, Teilnahmeverlauf Tn, TeilnahmeverlaufsStufen[] tnSections, EvaluationMonthModel evaluationMonthItem, Guid[] abrechnungTnIds = null)
    {
        var baNumber = tnBaNumbers.SingleOrDefault(x => x.PersonID.HasValue && Tn.TeilnehmerID.HasValue && x.PersonID.Value == Tn.TeilnehmerID.Value)?.Wert;
        var tnModel = new EvaluationTnModelBase(AbrechnungId, Tn.ID, Tn.Teilnehmer.Name, Tn.Zeitraum, Tn.Teilnehmer.Geburtsdatum, baNumber, abrechnungTnIds);
        // Any linked billing participant entry marks the participation as active, without checking
        // status or sections.
        if (abrechnungTnIds != null && abrechnungTnIds.Any())
        {
            tnModel.IsActiveOnceInPeriod = true;
            return tnModel;
        }
        if (Tn.Status == 4)
        {
            tnModel.IsActiveOnceInPeriod = false;
        }
        else
        {
            // A section overlaps the month when it neither starts after the month's end nor ends
            // before its start. Real dates win over planned ones, and a missing bound counts as
            // open. Example: a section from January 20 with no end overlaps February.
            var sectionsInMonth = tnSections.Where(y =>
                y.TeilnahmeverlaufID == Tn.ID &&
                !((y.RealerZeitraum.Von ?? y.GeplanterZeitraum.Von) > evaluationMonthItem.EndDate) &&
                !((y.RealerZeitraum.Bis ?? y.GeplanterZeitraum.Bis) < evaluationMonthItem.StartDate)).ToArray();
            // Active only if some overlapping section has status 0.
            tnModel.IsActiveOnceInPeriod = sectionsInMonth.Any(x => x.Status == 0);
        }
        return tnModel;
    }

    /// <summary>
    /// The participants of the order in the month and their services there: every participation
    /// of the order that overlaps the month, with the billing's participant entries of the same
    /// participation; billing entries without a participation of the order are added on their own.
    /// </summary>
    private async Task<(EvaluationTnModelBase[] Tn, LeistungBaseViewModel[] Leistungen)> LoadEvaluationDataAsync(OrderViewModel order, EvaluationMonthModel month, AsaAbrechnungViewModel abrechnung)
    {
        // Uses its own data context, which is disposed when the method returns.
        await using var db = ConnectionManager.NewDataContext(nameof(LoadEvaluationDataAsync));
        // Undeleted participations of the order whose period overlaps the month; a null start or
        // end counts as open.
        var tnList = await db.Teilnahmeverlauf.AsNoTracking().Include(x => x.Teilnehmer)
            .Where(x => x.AuftragID == order.Id && !x.TechDaten.Geloescht && (x.Zeitraum.Von == null || x.Zeitraum.Von <= month.EndDate) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= month.StartDate))
            .ToArrayAsync();
        var tnIds = tnList.Select(x => x.ID).ToArray();
        var personIds = tnList.Where(x => x.TeilnehmerID.HasValue).Select(x => x.TeilnehmerID.Value).ToArray();
        var tnSections = await db.TeilnahmeverlaufsStufen.AsNoTracking().Where(x => tnIds.Contains(x.TeilnahmeverlaufID)).ToArrayAsync();
        var baNumberTypeId = Enumerations.Listings.ReferenzNrArten.Single(x => x.EnumID == (int)RefNrArten.BAKundenNr).ID;
        // Only undeleted BA customer numbers of these participants' persons are loaded.
        var tnBaNumbers = await db.Referenznummern.AsNoTracking().Where(x => x.PersonID.HasValue && personIds.Contains(x.PersonID.Value) && x.ArtID == baNumberTypeId && !x.TechDaten.Geloescht).ToArrayAsync();
        // Without a billing, the participant list stays empty, so only database participations
        // appear.
        var abrechnungTn = abrechnung?.Tn ?? [];

        // Each participation carries the IDs of billing entries pointing to it. Billing entries
        // with no participation, or one outside this set, become separate models carrying only
        // their own ID.
        var tn = tnList.Select(x => CreateEvaluationTnModel(abrechnung?.Id, tnBaNumbers, x, tnSections, month, abrechnungTn.Where(y => y.TnvId == x.ID).Select(y => y.Id).ToArray()))
            .Concat(abrechnungTn.Where(x => x.TnvId == null || !tnIds.Contains(x.TnvId.Value)).Select(x => CreateEvaluationTnModel(x, [x.Id])))
            .ToArray();

        // Only original, undeleted services of these participations that start within the month.
        var leistungen = await db.Leistungen.AsNoTracking().Include(x => x.Teilnahmeverlauf)
            .Where(x => x.TeilnahmeverlaufID.HasValue && tnIds.Contains(x.TeilnahmeverlaufID.Value) && !x.TechDaten.Geloescht && x.OriginalLeistungId == null && x.Zeitraum.Von >= month.StartDate && x.Zeitraum.Von <= month.EndDate)
            .ToArrayAsync();
        // Service parameters use the order's conversion factor from MerkmaleManager.
        var parameters = new LeistungParameters(await MerkmaleManager.GetUeFaktorAuftrag(order.Id));
        return (tn, leistungen.Select(x => new LeistungBaseViewModel(x, parameters)).ToArray());
    }

    private AsaAbrechnungViewModel GetAsaAbrechnung(int orderId, int month, int year, string maßnahmejahr)
    {
        // Returns null when nothing matches; more than one match throws.
        return AsaAbrechnungen.SingleOrDefault(x => x.AuftragId == orderId && x.Month == month && x.Year == year && x.Maßnahmejahr == maßnahmejahr);
    }
}
