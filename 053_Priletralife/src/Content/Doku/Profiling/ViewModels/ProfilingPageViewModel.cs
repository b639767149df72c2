/*
 * Drives a page for analyses and their forms. Its hamburger menu items navigate to views that all
 * receive this page view model as their parameter, and they are enabled by the form or analysis
 * selected here or in the current view model. Changing PersonData saves the current data view
 * model and then reloads it for the new person. Loading fetches the category markings first and
 * only then reloads the analysis, because the reload callback builds the new AnalysisViewModel
 * from Categories. Each reload keeps the previous analysis, points the selected form at its
 * counterpart by Id and carries over the expanded state of competencies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life;
using Priletra.life.Content.Doku.Profiling.Models;
using Priletra.life.Content.Doku.Profiling.Reporting;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Shared.Personen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Infrastructure.Utils;
using Priletra.life.Managers.Permissions;
using Priletra.life.Presenters;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Models;
using Raldero.Infrastructure.Security;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Utils;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class ProfilingPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu
{
    internal const string ViewPermissionId = "241E3278-20FE-40DA-A34D-25F190117135";

    /// <summary>
    /// Selection state shared with the child views. The can-execute checks and the reload logic
    /// read these fields, and SelectedAnalysisReloaded replaces SelectedForm and
    /// SelectedFullAnalysis.
    /// </summary>
    internal AnalysisFormViewModel? SelectedForm;
    internal OverviewAnalysisViewModel? SelectedAnalysis;
    internal AnalysisViewModel? SelectedFullAnalysis;
    public ObservableCollection<BaseCompetencyViewModel> Basecompetencies { get; set; } = [];
    public SsaPrintSettings PrintSettings { get; set; } = new();
    internal readonly List<AnalysisFormViewModel> SelectedForms = [];

    public ProfilingPageViewModel()
    {
        HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
        HamburgerMenuBottomBarItems = new System.Collections.ObjectModel.ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
    }

    /// <summary>
    /// Null until a LoadDataAsync overload has run; SelectedAnalysisReloaded passes it into each
    /// new AnalysisViewModel.
    /// </summary>
    public EntryCategories[] Categories { get; set; }

    public sealed override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var main = this;

        // Every navigation item passes this page view model as NavigationTargetParameter, so the
        // target views share its selection state. The commands have empty execute actions, so only
        // their can-execute predicates have an effect: they enable an item once a form or analysis
        // is selected, either here or in the view model currently shown.
        var menuItems = new List<IHamburgerMenuItem>
        {
            new NavigationItem("Übersicht")
            {
                Glyph = "star",
                ToolTipText =
                    $"Hier verwalten Sie die Analysen und die Formulare.",
                NavigationTarget = typeof(OverviewView),
                NavigationTargetParameter = main
            },

            new SeparatorItem(),

            new NavigationItem("Formularwerte")
            {
                Glyph = "control-option-button-filled",
                ToolTipText =
                    $"Formularwerte",
                Description =
                    $"Hier können Sie Formulare verwalten und ausfüllen.",
                NavigationTarget = typeof(FormsView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => SelectedForm != null ||
                         (CurrentViewModel is FormsViewModel cvm && cvm.SelectedForm != null))
            },

            new NavigationItem("Durchschnittswerte")
            {
                Glyph = "chart-line-2d-dots",
                ToolTipText =
                    $"Durchschnittswerte",
                Description =
                    $"Hier können Sie den Erfolg auswerten und visualisieren.",
                NavigationTarget = typeof(AverageView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => (SelectedFullAnalysis?.SelectedForms?.Any() ?? false) || SelectedForm != null)
            },

            new NavigationItem("Einschätzung")
            {
                Glyph = "comment-text",
                ToolTipText = $"Einschätzung",
                Description =
                    $"Hier können Sie die Einschätzung und den Förderbedarf für jedes Formular eingeben.",
                NavigationTarget = typeof(NotesView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => SelectedForm != null || (CurrentViewModel is NotesViewModel cvm && cvm.Form != null))
            },

            new NavigationItem("Gesamteinschätzung")
            {
                Glyph = "comment-sum",
                ToolTipText = $"Gesamteinschätzung",
                Description =
                    $"Hier können Sie die Einschätzung und den Förderbedarf für die gesamte Analyse eingeben.",
                NavigationTarget = typeof(NotesSumView),
                NavigationTargetParameter = main,
                Command = new RelayCommand(
                    _ => { },
                    _ => SelectedAnalysis != null || (CurrentViewModel is NotesSumViewModel cvm && cvm.Analysis != null))
            }
        };

        return menuItems;
    }

    /// <summary>
    /// The single bottom-bar item navigates through the shared NavigateLinkCommand and passes the
    /// profiles page type as the command parameter.
    /// </summary>
    public sealed override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        var bottomBarItems = new List<IHamburgerMenuBottomBarItem>
        {
            new BottomBarCommandItem
            {
                ToolTipText =
                    $"Profile konfigurieren{Environment.NewLine}Hier können sie die Stärken-/Schwächenanalyse-Profile verwalten.",
                Glyph = "gear",
                Command = MainCommands.NavigateLinkCommand,
                CommandParameter = typeof(ProfilingProfilesPage)
            }
        };

        return bottomBarItems;
    }

    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.UserControl;

    public override string ObjectPrefix => "StärkenSchwächenanalysePage";

    public AutoLoadPerson PersonData
    {
        get => GetValue<AutoLoadPerson>();
        set => SetValue(value, PersonChanged);
    }

    /// <summary>
    /// Runs from the PersonData setter; when there is no current data view model, nothing happens.
    /// </summary>
    private void PersonChanged()
    {
        var currentViewModel = GetCurrentViewModel<NavigationAwareDataViewModelBase>();

        if (currentViewModel == null)
            return;

        var saveMessage = new SaveEventMessage(this, SaveReasons.LeavingViewModel);
        // The reload only happens if the view model did not ask to save or its save succeeded.
        // Example: SaveDataRequested true and SaveData false gives false, so LoadData is skipped
        // and the view keeps showing the previous person's data.
        if (!currentViewModel.SaveDataRequested(saveMessage) || currentViewModel.SaveData(saveMessage))
        {
            var loadMessage = new LoadEventMessage(this, LoadReasons.ChangedControlData, PersonData);
            // LoadData gets a new message with the same reason and person, not the instance that
            // was passed to LoadDataRequested.
            if (currentViewModel.LoadDataRequested(loadMessage))
                currentViewModel.LoadData(new LoadEventMessage(this, LoadReasons.ChangedControlData, PersonData));
        }
    }

    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetProfilingPermissions();
    }

    /// <summary>
    /// async void runs unobserved, so exceptions from LoadDataAsync are caught and shown here and
    /// ClearBusy always runs. The callback runs before the busy indicator is cleared.
    /// </summary>
    public async void LoadData(bool ReloadAnalysis, Action? Callback)
    {
        SetBusy("Markierung und Handlungsbedarfe laden...");

        try
        {
            await LoadDataAsync(ReloadAnalysis);

            Callback?.Invoke();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// Uses its own data context, which the finally block disposes even when the query or the
    /// analysis reload throws.
    /// </summary>
    public async Task LoadDataAsync(bool ReloadAnalysis)
    {
        var db = ConnectionManager.NewDataContext();
        
        try
        {
            var categories = await MainModule.Queries.GetMarkierungenForSsa(db, IdentityManager.ClientId!).ToArrayAsync();

            Categories = categories;

            // The id is SelectedAnalysis.TnProfileId when an overview analysis is selected,
            // otherwise SelectedFullAnalysis.Id. Categories is already stored at this point, and
            // SelectedAnalysisReloaded depends on it.
            if (ReloadAnalysis)
                if (SelectedAnalysis != null || SelectedFullAnalysis != null)
                    await OverviewViewModel.LoadAnalysisCore(SelectedAnalysis?.TnProfileId ?? SelectedFullAnalysis.Id,
                        SelectedAnalysisReloaded);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }

    }

    /// <summary>
    /// Works like the other overload, but always reloads the analysis with the given id, whatever
    /// is currently selected.
    /// </summary>
    public async Task LoadDataAsync(long TnProfileId)
    {
        var db = ConnectionManager.NewDataContext();

        try
        {
            var categories = await MainModule.Queries.GetMarkierungenForSsa(db, IdentityManager.ClientId!).ToArrayAsync();

            Categories = categories;

            await OverviewViewModel.LoadAnalysisCore(TnProfileId, SelectedAnalysisReloaded);
        }
        finally
        {
            if (db != null)
                await db.DisposeAsync();
        }
    }



    /// <summary>
    /// Callback from LoadAnalysisCore that receives the freshly loaded entity.
    /// </summary>
    private void SelectedAnalysisReloaded(ProfilingTn obj)
    {
        // The old instance is kept so that its expanded states can be copied onto the rebuilt one
        // below.
        LastPreviousAnalyse = SelectedFullAnalysis;
        SelectedFullAnalysis = new AnalysisViewModel(obj, Categories);

        // SelectedForm is swapped for the new instance with the same Id, so it no longer points
        // into the discarded analysis. If that form is gone, the first form is chosen, or null
        // when there are none. A null SelectedForm stays null.
        if (SelectedForm != null)
        {
            if (SelectedFullAnalysis.Formulare.Any(x => x.Id == SelectedForm.Id))
                SelectedForm = SelectedFullAnalysis.Formulare.Single(x => x.Id == SelectedForm.Id);
            else
                SelectedForm = SelectedFullAnalysis.Formulare.FirstOrDefault();
        }

        if (LastPreviousAnalyse != null)
        {
            CopyExpandedStatus(LastPreviousAnalyse, SelectedFullAnalysis);
        }
    }

    public AnalysisViewModel? LastPreviousAnalyse { get; private set; }

    /// <summary>
    /// Returns true when no data view model is current, when it does not request a save, or when
    /// its save succeeds; only a requested save that fails returns false. Example: a null
    /// CurrentViewModel makes dataModel null, so the first operand is false and the second is true.
    /// </summary>
    public bool Save()
    {
        var reason = SaveReasons.ExplicitSave;

        var message = new SaveEventMessage(this, reason);
        var dataModel = CurrentViewModel as NavigationAwareDataViewModelBase;
        return dataModel != null && (!dataModel.SaveDataRequested(message) || dataModel.SaveData(message)) ||
               !(CurrentViewModel is NavigationAwareDataViewModelBase);
    }

    /// <summary>
    /// Forwards to the current view model, giving null when it does not support an action menu.
    /// </summary>
    public ActionItemBase[] ActionMenuItems =>
        GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems;

    public ActionItemBase[]? ContextMenuItems => null;
    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

    /// <summary>
    /// Parameters is set to this page view model so that the reloaded view can reach the shared
    /// selection.
    /// </summary>
    public void ReloadCurrentView()
    {
        var message = new LoadEventMessage(this, LoadReasons.Reload);
        message.Parameters = this;
        if (CurrentViewModel is NavigationAwareDataViewModelBase dataModel && dataModel.LoadDataRequested(message))
            dataModel.LoadData(message);
    }

    /// <summary>
    /// Matches base competencies across all forms of both analyses by Id and skips forms without
    /// Forms. The source is searched again for each target item and the first match wins; target
    /// items without a match keep their state. Child competencies are also matched by Id and become
    /// collapsed when they are missing in the source.
    /// </summary>
    internal static void CopyExpandedStatus(AnalysisViewModel source, AnalysisViewModel target)
    {
        if (source == null || target == null)
            return;

        foreach (var cbc in target.Formulare
                     .Where(f => f.Forms != null)
                     .SelectMany(f => f.Forms.BaseCompetencies))
        {
            var srcBc = source.Formulare
                .Where(f => f.Forms != null)
                .SelectMany(f => f.Forms.BaseCompetencies)
                .FirstOrDefault(x => x.Id == cbc.Id);

            if (srcBc != null)
            {
                cbc.IsExpanded = srcBc?.IsExpanded ?? false;
                // also copy child competencies’ expanded state:
                foreach (var ck in cbc.Kompetenzen)
                    ck.IsExpanded = srcBc.Kompetenzen
                                        .FirstOrDefault(x => x.Id == ck.Id)?.IsExpanded ?? false;
            }
        }
    }

    /// <summary>
    /// Uses the same Id matching as the analysis overload, but only within one form's base
    /// competencies.
    /// </summary>
    public static void CopyExpandedStatus(FormsViewModel source, FormsViewModel target)
    {
        if (source == null || target == null)
            return;

        foreach (var cbc in target.BaseCompetencies)
        {
            var srcBc = source.BaseCompetencies.FirstOrDefault(x => x.Id == cbc.Id);

            if (srcBc != null)
            {
                cbc.IsExpanded = srcBc?.IsExpanded ?? false;
                // also copy child competencies’ expanded state:
                foreach (var ck in cbc.Kompetenzen)
                    ck.IsExpanded = srcBc.Kompetenzen
                                        .FirstOrDefault(x => x.Id == ck.Id)?.IsExpanded ?? false;
            }
        }
    }

    /// <summary>
    /// The explicit cast throws if CurrentViewModel is neither null nor an ILoadDataAware.
    /// Afterwards the navigation service's cache is cleared, if a navigation service exists.
    /// </summary>
    public void ResetIsLoaded()
    {
        var aware = (ILoadDataAware)CurrentViewModel;
        if (aware != null)
            aware.IsLoaded = true;

        if (NavigationService != null) NavigationService.ClearCache();
    }
}
