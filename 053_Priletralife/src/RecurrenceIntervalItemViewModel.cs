/*
 * Represents one recurrence type offered by the edit dialog. Each instance keeps its type and the
 * IRecurrenceInfo shared with the edit view model, and turns UI selections (a detail radio index,
 * a list of chosen weekdays) into WeekDays and WeekOfMonth values on that shared object. It also
 * supplies the German caption, a sample description and an icon key for its type.
 * RecurrenceWeekdayViewModel pairs a German weekday name with its WeekDays flag. Seven of them are
 * built in Monday-to-Sunday order, and the edit view model relies on that order when it composes
 * its text.
 */
using DevExpress.XtraScheduler;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using System.Runtime.CompilerServices;

namespace Priletra.life;

public class RecurrenceIntervalItemViewModel : ViewModelBase
{
    readonly RecurrenceType IntervalType;
    public IRecurrenceInfo RecurrenceInfo { get; set; }
    /// <summary>
    /// Enum.GetValues returns every named value, including combined ones such as WorkDays,
    /// WeekendDays and EveryDay, not just the single days.
    /// </summary>
    readonly Array FullWeekDayList = Enum.GetValues(typeof(WeekDays));


    readonly List<RecurrenceWeekdayViewModel> _Workdays = [];

    public RecurrenceIntervalItemViewModel(RecurrenceType IntervalType, IRecurrenceInfo RecurrenceInfo)
    {
        this.RecurrenceInfo = RecurrenceInfo;
        this.IntervalType = IntervalType;
        InitWorkdays();
    }

    private void InitWorkdays()
    {
        Workdays.Clear();
        Workdays.Add(new RecurrenceWeekdayViewModel("Montag", WeekDays.Monday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Dienstag", WeekDays.Tuesday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Mittwoch", WeekDays.Wednesday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Donnerstag", WeekDays.Thursday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Freitag", WeekDays.Friday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Samstag", WeekDays.Saturday));
        Workdays.Add(new RecurrenceWeekdayViewModel("Sonntag", WeekDays.Sunday));
    }
    /// <summary>
    /// For Daily, 0 means every day and 1 means workdays. For Monthly and Yearly, 0 means a fixed
    /// day number and 1 means a weekday of the month, starting at First. Other types always read 0
    /// and reset WeekOfMonth when set.
    /// </summary>
    public int SelectedDetailIndex
    {
        get
        {
            switch (IntervalType)
            {
                case RecurrenceType.Daily:
                    return ((RecurrenceInfo.WeekDays == WeekDays.WorkDays) ? 1 : 0);
                case RecurrenceType.Monthly:
                case RecurrenceType.Yearly:
                    return ((RecurrenceInfo.WeekOfMonth == WeekOfMonth.None) ? 0 : 1);
                default:
                    return 0;
            }
        }
        set
        {
            switch (IntervalType)
            {
                case RecurrenceType.Daily:
                    if (value == 0)
                        RecurrenceInfo.WeekDays = WeekDays.EveryDay;
                    else
                        RecurrenceInfo.WeekDays = WeekDays.WorkDays;
                    break;
                case RecurrenceType.Monthly:
                case RecurrenceType.Yearly:
                    if (value == 0)
                        RecurrenceInfo.WeekOfMonth = WeekOfMonth.None;
                    else
                        RecurrenceInfo.WeekOfMonth = WeekOfMonth.First;
                    break;
                default:
                    RecurrenceInfo.WeekOfMonth = WeekOfMonth.None;
                    break;
            }
            Changed(nameof(SelectedDetailIndex));
        }
    }

    public List<object> SelectedWeekDays
    {
        get
        {
            // Combined values appear when all of their bits are set. For example, Monday to Friday
            // yields the five days plus WorkDays, so the list can hold more entries than selected
            // days.
            return FullWeekDayList.OfType<WeekDays>().Where(x => RecurrenceInfo.WeekDays.HasFlag(x)).OfType<object>().ToList();
        }
        set
        {
            // Assignments are ignored when the list is null or when the type is not Weekly, so
            // RecurrenceInfo is left unchanged.
            if (value is null)
                return;
            if (Type == RecurrenceType.Weekly)
            {
                WeekDays WeekDays = 0;
                foreach (var item in value.OfType<WeekDays>())
                {
                    // The chosen flags are ORed together. Combined entries, as returned by the
                    // getter, add no new bits, and an empty list produces 0.
                    WeekDays |= item;
                }
                if (WeekDays == WeekDays.WorkDays)
                    WeekDays = WeekDays.WorkDays;
                if (WeekDays == WeekDays.WeekendDays)
                    WeekDays = WeekDays.WeekendDays;
                if (WeekDays == WeekDays.EveryDay)
                    WeekDays = WeekDays.EveryDay;
                RecurrenceInfo.WeekDays = WeekDays;
                Changed(nameof(SelectedWeekDays));
            }
        }
    }
    public List<RecurrenceWeekdayViewModel> Workdays => _Workdays;

    public string DisplayText => GetDisplayText();
    public string Description => GetDescriptionText();
    public RecurrenceType Type => IntervalType;
    public string IconKey => GetIconKey();
    private string GetIconKey()
    {
        switch (IntervalType)
        {
            case RecurrenceType.Daily:
                return "calendar-dayview";
            case RecurrenceType.Weekly:
                return "calendar-weekview";
            case RecurrenceType.Monthly:
                return "calendar-monthview";
            case RecurrenceType.Yearly:
                return "calendar-year-dynamic";
            default:
                return IntervalType.ToString();
        }
    }
    private string GetDisplayText()
    {
        switch (IntervalType)
        {
            case RecurrenceType.Daily:
                return "Täglich";
            case RecurrenceType.Weekly:
                return "Wöchentlich";
            case RecurrenceType.Monthly:
                return "Monatlich";
            case RecurrenceType.Yearly:
                return "Jährlich";
            default:
                return IntervalType.ToString();
        }
    }
    private string GetDescriptionText()
    {
        switch (IntervalType)
        {
            case RecurrenceType.Daily:
                return "Jeden 2. Tag in der Woche.";
            case RecurrenceType.Weekly:
                return "Jede 3. Woche am Montag und Dienstag.";
            case RecurrenceType.Monthly:
                return "Am 16. Tag jedes 3. Monats.";
            case RecurrenceType.Yearly:
                return "Jedes 4. Jahr am dritten Donnerstag im Oktober.";
            default:
                return IntervalType.ToString();
        }
    }
    protected override bool ChangeTrackingEnabled => false;


}

/// <summary>
/// Pairs a German weekday label with its single-day flag. Its setters raise no change notification,
/// so changes made after construction are not pushed to bindings.
/// </summary>
public class RecurrenceWeekdayViewModel : ViewModelBase
{
    public RecurrenceWeekdayViewModel(string DisplayText, WeekDays Value)
    {
        this.DisplayText = DisplayText;
        this.Value = Value;
    }
    public string DisplayText
    {
        get => _DisplayText; set
        {
            _DisplayText = value;
        }
    }
    private string _DisplayText;


    public WeekDays Value
    {
        get => _Value; set
        {
            _Value = value;
        }
    }
    private WeekDays _Value;

    protected override bool ChangeTrackingEnabled => false;

}
