/*
 * One row of the vacancy control: a resource's display text plus the time ranges of its
 * assignments. Ranges always starts as an array, empty or given. AddAssignment and
 * RemoveAssignment each assign a newly built array instead of changing the existing one.
 */
using Raldero.Components.UI;
using System.Linq;
using Raldero.Components.VacancyControl.Interfaces;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public class VacancyEntryViewModel : ViewModelBase, IVacancyTimeRanges
{
    internal readonly ResourceViewModel Resource;

    public VacancyEntryViewModel(ResourceViewModel resource)
    {
        Resource = resource;
        DisplayText = Resource.DisplayText;
        // Starting with an empty array lets AddAssignment and RemoveAssignment work without a null
        // check.
        Ranges = new IVacancyTimeRange[0];
    }

    public VacancyEntryViewModel(ResourceViewModel resource, VacancyAssignmentViewModel[] assignments) : this(resource)
    {
        // The chained constructor has already set DisplayText; only the ranges are replaced here.
        Ranges = assignments;
    }

    public string DisplayText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public IVacancyTimeRange[] Ranges
    {
        get { return GetValue<IVacancyTimeRange[]>(); }
        set { SetValue(value); }
    }

    #region Methode

    internal void AddAssignment(VacancyAssignmentViewModel assignment)
    {
        // No duplicate check: adding the same assignment twice lists it twice.
        Ranges = Ranges.Append(assignment).ToArray();
    }


    internal void RemoveAssignment(VacancyAssignmentViewModel assignment)
    {
        // Except is set-based, so besides removing the given assignment it also collapses any
        // duplicate entries left in Ranges.
        Ranges = Ranges.Except(new[] { assignment }).ToArray();
    }

    #endregion

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
