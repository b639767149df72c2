/*
 * Adapts one AssignmentViewModel into a time range for the vacancy control. ReadValues copies the
 * id, text, start and end, and state brush into bindable properties. The constructor calls it
 * once, and it can be called again to refresh from the same assignment. Building Timespan also
 * refreshes TimespanDisplayText through the setter callback.
 */
using System;
using System.Windows.Media;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.VacancyControl.Interfaces;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public class VacancyAssignmentViewModel : ViewModelBase, IVacancyTimeRange
{
    public AssignmentViewModel Assignment { get; }

    public VacancyAssignmentViewModel(AssignmentViewModel assignment)
    {
        Assignment = assignment;

        ReadValues();
    }

    internal void ReadValues()
    {
        Id = Assignment.Id;
        DisplayText = Assignment.DisplayText;
        // The actual timespan wins over the planned one. If the actual start is null but a planned
        // start is set, the planned start is used. If both are null, the start falls back to
        // DateTime.MinValue and the end to DateTime.MaxValue, so the range runs open to that side.
        StartDate = (Assignment.Timespan.Von ?? Assignment.TimespanPlanned.Von).GetValueOrDefault(DateTime.MinValue);
        EndDate = (Assignment.Timespan.Bis ?? Assignment.TimespanPlanned.Bis).GetValueOrDefault(DateTime.MaxValue);
        // Built from the already resolved dates, so its callback formats the same range that
        // StartDate and EndDate hold.
        Timespan = new ZeitraumType(StartDate, EndDate);
        Brush = Assignment.StateBrush;
    }

    public int Id
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    public string DisplayText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public ZeitraumType Timespan
    {
        get { return GetValue<ZeitraumType>(); }
        set { SetValue(value, OnTimespanChanged); }
    }

    private void OnTimespanChanged()
    {
        // Formats the range with times included, not just the dates.
        TimespanDisplayText = Timespan.ToString(withTime: true);
    }

    public string TimespanDisplayText
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public DateTime StartDate
    {
        get { return GetValue<DateTime>(); }
        set { SetValue(value); }
    }

    public DateTime EndDate
    {
        get { return GetValue<DateTime>(); }
        set { SetValue(value); }
    }

    public Brush Brush
    {
        get { return GetValue<Brush>(); }
        set { SetValue(value); }
    }

    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
