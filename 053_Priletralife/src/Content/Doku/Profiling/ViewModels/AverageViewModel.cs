/*
 * Drives a read-only averages page for the analysis currently selected on the profiling page.
 * LoadData picks the forms to compare from the navigation parameter. Assigning SelectedForms
 * raises a change for DisplayRows, which is rebuilt on every read from the analysis template's
 * competencies. Load requests are always accepted, save requests are always declined, and SaveData
 * reports success without storing anything.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Attributes;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Doku.Profiling.ViewModels;

public class AverageViewModel : NavigationAwareDataViewModelBase
{
    internal const string ViewPermissionId = "CFCBDFB0-F353-46B8-8A15-651B993E104B";

    [DontShowInReport]
    public AnalysisFormViewModel[] SelectedForms
    {
        get => GetValue<AnalysisFormViewModel[]>();
        set => SetValue(value, SelectedFormChanged);
    }

    /// <summary>
    /// Rebuilt on each read, so every binding refresh gets new row objects.
    /// </summary>
    public AverageCompetencyViewModel[] DisplayRows => CreateDisplayRows();
    /// <summary>
    /// Groups consecutive competencies that share a KompetenzId. Each group gets a header row with
    /// no competency, then one row per competency, then a summary row. For example, KompetenzIds A,
    /// A, B give header A, A1, A2, summary A, header B, B1, summary B. A KompetenzId that comes
    /// back later in the list, not next to its first run, starts a new group.
    /// </summary>
    private AverageCompetencyViewModel[] CreateDisplayRows()
    {
        List<AverageCompetencyViewModel> displayRows = new List<AverageCompetencyViewModel>(Competencies.Count + Competencies.GroupBy(x => x.KompetenzId).Count());
        ProfileCompetencyViewModel? previous = null;
        foreach (ProfileCompetencyViewModel competency in Competencies)
        {
            if (competency.KompetenzId != previous?.KompetenzId)
            {
                if (previous is not null)
                {
                    // The summary row is built from the last competency of the group and gets no
                    // analysis.
                    displayRows.Add(new AverageCompetencyViewModel(previous, SelectedForms, null, isSummary: true) { BaseCompetency = previous.Basiskompetenz });
                }
                displayRows.Add(new AverageCompetencyViewModel(null, SelectedForms, null, isSummary: false) { BaseCompetency = competency.Basiskompetenz });
                previous = competency;
            }
            displayRows.Add(new AverageCompetencyViewModel(competency, SelectedForms, MainData.SelectedFullAnalysis, isSummary: false));
        }
        if (previous is not null)
        {
            displayRows.Add(new AverageCompetencyViewModel(previous, SelectedForms, null, isSummary: true) { BaseCompetency = previous.Basiskompetenz });
        }
        return displayRows.ToArray();
    }
    private ObservableCollection<ProfileCompetencyViewModel> Competencies => MainData.SelectedFullAnalysis.Profilvorlage.Kompetenzen;
    public AnalysisViewModel Analysis => MainData.SelectedFullAnalysis;
    public string AnalysisBezeichnung
    {
        get
        {
            if (SelectedForms.Length == 1)
            {
                return $"{Analysis.Profilvorlage.Bezeichnung} - {SelectedForms.First().Bezeichnung}";
            }
            return $"{Analysis.Profilvorlage.Bezeichnung} - Formularvergleich";
        }
    }

    private void SelectedFormChanged()
    {
        RaisePropertyChanged(() => DisplayRows);
    }

    /// <summary>
    /// The cast throws if the navigation view model is not a ProfilingPageViewModel.
    /// </summary>
    private ProfilingPageViewModel MainData => (ProfilingPageViewModel)NavigationViewModel;

    /// <summary>
    /// Patterns are checked from top to bottom. For a ProfilingPageViewModel, the analysis's
    /// selected forms are used when there are any; otherwise a one-element array holds the page's
    /// single selected form. Any other parameter assigns the current value back.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
        SelectedForms = data.Parameters switch
        {
            List<AnalysisFormViewModel> forms => forms.ToArray(),
            AnalysisFormViewModel form => [form],
            AnalysisViewModel analysis => analysis.SelectedForms.ToArray(),
            ProfilingPageViewModel main => (main.SelectedFullAnalysis?.SelectedForms?.Any() ?? false) ? main.SelectedFullAnalysis?.SelectedForms?.ToArray() : [main.SelectedForm],
            _ => SelectedForms
        };
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }
}
