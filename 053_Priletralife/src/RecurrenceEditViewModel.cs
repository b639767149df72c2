/*
 * Drives a dialog that edits an appointment's recurrence. The work is shared with the base
 * RecurrenceWindowViewModel, which wraps an AppointmentWindowViewModel. Each available recurrence
 * type gets a RecurrenceIntervalItemViewModel, and all of them share the same RecurrenceInfo
 * instance. Property setters push values into RecurrenceInfo or the base class and then raise
 * change notifications, so bindings re-read ResultPatternText. ResultPatternText is rebuilt as a
 * German sentence on every read. The OK button goes through WindowSaving, which may ask the user
 * before discarding pattern exceptions and then delegates to the base SaveCommand.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.VisualData;
using DevExpress.XtraScheduler;
using Priletra.life.Dxramik.UI;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows;
using Priletra.life.Dxramik.Serientermine;

using Raldero.Infrastructure.Extensions;


namespace Priletra.life;

public class RecurrenceEditViewModel : RecurrenceWindowViewModel
{
    AppointmentWindowViewModel Parent;

    RelayCommand<CancelEventArgs> OkCommand, CloseCommand;
    UICommand OkDialogCommand, CancelDialogCommand, DeleteDialogCommand;

    /// <summary>
    /// Builds the all-day appointment of type Pattern that the parameterless constructor wraps, so
    /// the dialog can open without an existing appointment.
    /// </summary>
    private static AppointmentItem CreateAppointmentItem()
    {
        var appointment = new AppointmentItem();
        appointment.AllDay = true;
        appointment.Type = DevExpress.XtraScheduler.AppointmentType.Pattern;
        return appointment;
    }
    public RecurrenceEditViewModel()
        : this(new AppointmentWindowViewModel(CreateAppointmentItem()))
    {

    }
    /// <summary>
    /// Only this constructor subscribes to RecurrenceInfo changes; with the overload taking
    /// availableRecurrenceTypes, the summary does not refresh on its own.
    /// </summary>
    public RecurrenceEditViewModel(AppointmentWindowViewModel appointmentWindowViewModel) : base(appointmentWindowViewModel)
    {
        OkCommand = new RelayCommand<CancelEventArgs>(WindowSaving);


        OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "Ok", IsCancel = false, IsDefault = true, Command = OkCommand };

        CloseCommand = new RelayCommand<CancelEventArgs>(WindowClosing);

        CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbrechen", IsCancel = true, IsDefault = false, Command = CloseCommand };

        // Has no Id, unlike OK and Cancel, and runs the base DeleteCommand directly rather than
        // going through a local handler.
        DeleteDialogCommand = new UICommand() { Caption = "Serie löschen", Tag = new DxDialogCommandViewModel("QlRedDark", "trash-small"), IsCancel = false, IsDefault = false, Command = DeleteCommand };


        Parent = appointmentWindowViewModel;
        // Every item receives the same RecurrenceInfo instance, so a change made through any item
        // is visible to this view model and to the other items at once.
        IntervalItems = new List<RecurrenceIntervalItemViewModel>(AvailableRecurrenceTypes.Select(d =>
        {
            return new RecurrenceIntervalItemViewModel(d, RecurrenceInfo);
        }));

        ((INotifyPropertyChanged)RecurrenceInfo).PropertyChanged += RecurrenceInfoChanged;
    }
    public RecurrenceEditViewModel(AppointmentWindowViewModel appointmentWindowViewModel, RecurrenceType[] availableRecurrenceTypes) : base(appointmentWindowViewModel, availableRecurrenceTypes)
    {
        OkCommand = new RelayCommand<CancelEventArgs>(WindowSaving);


        OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "Ok", IsCancel = false, IsDefault = true, Command = OkCommand };

        CloseCommand = new RelayCommand<CancelEventArgs>(WindowClosing);

        CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbrechen", IsCancel = true, IsDefault = false, Command = CloseCommand };

        DeleteDialogCommand = new UICommand() { Caption = "Serie löschen", Tag = new DxDialogCommandViewModel("QlRedDark", "trash-small"), IsCancel = false, IsDefault = false, Command = DeleteCommand };
        Parent = appointmentWindowViewModel;
        // Runs after the base constructor, so AvailableRecurrenceTypes already reflects the array
        // passed to it.
        IntervalItems = new List<RecurrenceIntervalItemViewModel>(AvailableRecurrenceTypes.Select(d =>
        {
            return new RecurrenceIntervalItemViewModel(d, RecurrenceInfo);
        }));

    }

    /// <summary>
    /// All three raised properties are computed from RecurrenceInfo on each read and cache nothing,
    /// so re-raising them is enough to refresh the summary, the selected interval and the range
    /// selector.
    /// </summary>
    private void RecurrenceInfoChanged(object sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(ResultPatternText));
        RaisePropertyChanged(nameof(SelectedRecurrenceInterval));
        RaisePropertyChanged(nameof(SelectedRangeIndex));
    }

    /// <summary>
    /// Buttons appear in the order Delete, Cancel, OK, and a new array is built on every read.
    /// </summary>
    public IEnumerable<UICommand> ReccurenceCommands => new UICommand[] { DeleteDialogCommand, CancelDialogCommand, OkDialogCommand, };

    /// <summary>
    /// When the pattern has exceptions, the user must confirm, because saving calls
    /// DeleteExceptions before SaveCommand. Answering No sets obj.Cancel to true and skips the
    /// save, which signals the dialog not to close.
    /// </summary>
    private void WindowSaving(CancelEventArgs obj)
    {
        if (Pattern.HasExceptions)
        {
            var result = Msg.Show("Serie bearbeiten", "Änderungen übernehmen",
                "Die Ausnahmen dieser Terminserie gehen verloren. Wollen Sie die fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No);
            // Assigns Cancel and tests the assigned value in one step: only a Yes answer leaves
            // Cancel false and reaches the delete-and-save branch.
            if ((obj.Cancel = (result == MsgResult.No)) is false)
            {
                Pattern.DeleteExceptions();
                SaveCommand.Execute(obj);
            }
        }
        else
            SaveCommand.Execute(obj);
    }

    private void WindowClosing(CancelEventArgs e)
    {

    }

    /// <summary>
    /// The getter returns the item whose Type equals RecurrenceInfo.Type, or null when no item
    /// matches (for example, a type missing from the available list). SingleOrDefault throws if two
    /// items share a type.
    /// </summary>
    public RecurrenceIntervalItemViewModel SelectedRecurrenceInterval
    {
        get
        {
            return IntervalItems.Where(d => d.Type == RecurrenceInfo.Type).SingleOrDefault();
        }
        set
        {
            // A null selection, as sent when a selector clears, is ignored, so RecurrenceInfo.Type
            // keeps its last value.
            if (value == null)
                return;
            RecurrenceInfo.Type = value.Type;
            RaisePropertyChanged(nameof(SelectedRecurrenceInterval));
            RaisePropertyChanged(nameof(ResultPatternText));
        }

    }


    /// <summary>
    /// Casts between RecurrenceRange and an int, so the bound selector's item order must follow the
    /// enum's numeric values.
    /// </summary>
    public int SelectedRangeIndex
    {
        get { return (int)RecurrenceInfo.Range; }
        set
        {
            RecurrenceInfo.Range = (RecurrenceRange)value;
            RaisePropertyChanged(nameof(SelectedRangeIndex));
            RaisePropertyChanged(nameof(ResultPatternText));
        }
    }
    public Visibility TimeVisibility => (Mode == RecurrenceControlModes.Normal).ToVisibility();

    public string NoEndRangeText
    {
        get => _NoEndRangeText; set
        {
            _NoEndRangeText = value;
            RaisePropertyChanged(nameof(NoEndRangeText));
        }
    }
    private string _NoEndRangeText = "Kein Enddatum";

    public List<RecurrenceIntervalItemViewModel> IntervalItems
    {
        get { return _IntervalItems; }
        set
        {
            _IntervalItems = value;
            RaisePropertyChanged(nameof(IntervalItems));
        }
    }
    private List<RecurrenceIntervalItemViewModel> _IntervalItems;



    public string ResultPatternText => GetResultPatternText();

    public RecurrenceControlModes Mode
    {
        get => _Mode; set
        {
            _Mode = value;
            RaisePropertyChanged(nameof(Mode));
            RaisePropertyChanged(nameof(TimeVisibility));
        }
    }
    private RecurrenceControlModes _Mode;

    /// <summary>
    /// Hides the base property so that writes through this view model also refresh
    /// ResultPatternText. A write made through the base type raises none of these notifications.
    /// </summary>
    public new DateTime Start
    {
        get => base.Start; set
        {
            base.Start = value;
            RaisePropertyChanged(nameof(Start));
            RaisePropertyChanged(nameof(ResultPatternText));
        }
    }

    public new DateTime End
    {
        get => base.End; set
        {
            base.End = value;
            RaisePropertyChanged(nameof(End));
            RaisePropertyChanged(nameof(ResultPatternText));
        }
    }

    public new TimeSpan Duration
    {
        get => base.Duration; set
        {
            base.Duration = value;
            RaisePropertyChanged(nameof(Duration));
            RaisePropertyChanged(nameof(ResultPatternText));
        }
    }
    /// <summary>
    /// Returns German ordinal words for 1 to 12 and digits with a suffix otherwise. For example, 3
    /// gives "dritten" and 15 gives "15.".
    /// </summary>
    private string NumberToTextDerivateAkkusativ(int Number, string PostNumberChar = ".")
    {
        switch (Number)
        {
            case 1: return "ersten";
            case 2: return "zweiten";
            case 3: return "dritten";
            case 4: return "vierten";
            case 5: return "fünften";
            case 6: return "sechsten";
            case 7: return "siebten";
            case 8: return "achten";
            case 9: return "neunten";
            case 10: return "zehnten";
            case 11: return "elften";
            case 12: return "zwölften";
            default: return $"{Number}{PostNumberChar}";
        }
    }

    private string NumberToTextDerivateNominativ(int Number, string PostNumberChar = ".")
    {
        switch (Number)
        {
            case 1: return "erste";
            case 2: return "zweite";
            case 3: return "dritte";
            case 4: return "vierte";
            case 5: return "fünfte";
            case 6: return "sechste";
            case 7: return "siebte";
            case 8: return "achte";
            case 9: return "neunte";
            case 10: return "zehnte";
            case 11: return "elfte";
            case 12: return "zwölfte";
            default: return $"{Number}{PostNumberChar}";
        }
    }
    /// <summary>
    /// Returns cardinal words for 1 to 12 and plain digits otherwise: 5 gives "fünf" and 20 gives
    /// "20".
    /// </summary>
    private string NumberToText(int Number)
    {
        switch (Number)
        {
            case 1: return "einem";
            case 2: return "zwei";
            case 3: return "drei";
            case 4: return "vier";
            case 5: return "fünf";
            case 6: return "sechs";
            case 7: return "sieben";
            case 8: return "acht";
            case 9: return "neun";
            case 10: return "zehn";
            case 11: return "elf";
            case 12: return "zwölf";
            default: return $"{Number}";
        }
    }

    /// <summary>
    /// Values without a German word, such as None, fall back to the enum name.
    /// </summary>
    private string WeekOfMonthToText(WeekOfMonth Value)
    {
        switch (Value)
        {
            case WeekOfMonth.First: return "ersten";
            case WeekOfMonth.Second: return "zweiten";
            case WeekOfMonth.Third: return "dritten";
            case WeekOfMonth.Fourth: return "vierten";
            case WeekOfMonth.Last: return "letzten";
            default: return Value.ToString();
        }
    }
    /// <summary>
    /// A month outside 1 to 12 yields an empty string, leaving a gap in the sentence rather than
    /// failing.
    /// </summary>
    private string MonthToText(int Number)
    {
        switch (Number)
        {
            case 1: return "Januar";
            case 2: return "Februar";
            case 3: return "März";
            case 4: return "April";
            case 5: return "Mai";
            case 6: return "Juni";
            case 7: return "Juli";
            case 8: return "August";
            case 9: return "September";
            case 10: return "Oktober";
            case 11: return "November";
            case 12: return "Dezember";
            default: return string.Empty;
        }
    }


    /// <summary>
    /// The sentence is built in two parts, an interval clause picked by the selected type and a
    /// range clause picked by RecurrenceInfo.Range. For example, Daily with every day set,
    /// Periodicity 3 and NoEndDate gives "Dieser Termin steht jeden dritten Tag an, beginnend am
    /// …". An unknown type clears the prefix, so only the range clause remains.
    /// </summary>
    private string GetResultPatternText()
    {
        if (SelectedRecurrenceInterval is not null)
        {
            string Result = "Dieser Termin steht ";
            switch (SelectedRecurrenceInterval.Type)
            {
                case RecurrenceType.Daily:
                    // HasFlag(EveryDay) is true only when all seven day bits are set. Any smaller
                    // set, including workdays alone, is phrased as "werktäglich".
                    if (RecurrenceInfo.WeekDays.HasFlag(WeekDays.EveryDay))
                        Result += $"jeden{(RecurrenceInfo.Periodicity == 1 ? "" : $" {NumberToTextDerivateAkkusativ(RecurrenceInfo.Periodicity)}")} Tag";
                    else
                        Result += "werktäglich";
                    Result += " an, ";
                    break;
                case RecurrenceType.Weekly:
                    // Names follow the Workdays list order, Monday to Sunday, not the order of
                    // selection. The last separator is then swapped, so "Montag, Mittwoch,
                    // Freitag" becomes "Montag, Mittwoch und Freitag".
                    string WeekdayString = SelectedRecurrenceInterval.Workdays.Where(x => SelectedRecurrenceInterval.SelectedWeekDays.OfType<WeekDays>().Contains(x.Value)).Select(d => d.DisplayText).ConcatString(", ");
                    if (WeekdayString.Contains(", "))
                        WeekdayString = WeekdayString.Substring(0, WeekdayString.LastIndexOf(", ")) + " und " + WeekdayString.Substring(WeekdayString.LastIndexOf(", ") + 2);
                    Result += $"jede{(RecurrenceInfo.Periodicity == 1 ? "" : $" {NumberToTextDerivateNominativ(RecurrenceInfo.Periodicity)}")} Woche am {WeekdayString} an, ";
                    break;
                case RecurrenceType.Monthly:
                    // A day number of 1 is left out. DayNumber 15 with Periodicity 1 gives "jeden
                    // 15. Tag im Monat an, ".
                    if (RecurrenceInfo.WeekOfMonth == WeekOfMonth.None)
                        Result += $"jeden{(RecurrenceInfo.DayNumber == 1 ? "" : $" {NumberToTextDerivateAkkusativ(RecurrenceInfo.DayNumber)}")} Tag ";
                    else
                        Result += $"jeden {WeekOfMonthToText(RecurrenceInfo.WeekOfMonth)} {GetWorkdaysText(RecurrenceInfo.WeekDays)} ";
                    if (RecurrenceInfo.Periodicity == 1)
                        Result += $"im Monat an, ";
                    else
                        Result += $"jedes {NumberToTextDerivateAkkusativ(RecurrenceInfo.Periodicity)} Monats an, ";
                    break;
                case RecurrenceType.Yearly:
                    if (RecurrenceInfo.Periodicity == 1)
                        Result += $"im Jahr ";
                    else
                        Result += $"jedes {NumberToTextDerivateAkkusativ(RecurrenceInfo.Periodicity)} Jahres ";
                    if (RecurrenceInfo.WeekOfMonth == WeekOfMonth.None)
                        Result += $"am {NumberToTextDerivateAkkusativ(RecurrenceInfo.DayNumber)} {MonthToText(RecurrenceInfo.Month)}";
                    else
                        Result += $"am {WeekOfMonthToText(RecurrenceInfo.WeekOfMonth)} {GetWorkdaysText(RecurrenceInfo.WeekDays)} im {MonthToText(RecurrenceInfo.Month)}";
                    Result += " an, ";
                    break;
                default:
                    Result = string.Empty;
                    break;
            }
            // The dates come from RecurrenceInfo.Start and End, but the times come from this view
            // model's Start and End.
            if (RecurrenceInfo.Range == RecurrenceRange.NoEndDate)
                Result += $"beginnend am {RecurrenceInfo.Start.ToShortDateString()} {GetTimespanText(Start, End)}.";
            else if (RecurrenceInfo.Range == RecurrenceRange.EndByDate)
                Result += $"im Zeitraum vom {RecurrenceInfo.Start.ToShortDateString()} bis {RecurrenceInfo.End.ToShortDateString()}, {GetTimespanText(Start, End)}.";
            else if (RecurrenceInfo.Range == RecurrenceRange.OccurrenceCount)
                Result += $"beginnend am {RecurrenceInfo.Start.ToShortDateString()} {GetTimespanText(Start, End)} und endet nach {NumberToText(RecurrenceInfo.OccurrenceCount)} Terminen.";

            return Result;
        }
        return string.Empty;
    }

    private string GetTimespanText(DateTime Start, DateTime End)
    {
        // "ganztags" is chosen only when both times are exactly midnight. Any other time prints a
        // from–to range.
        if (Start.TimeOfDay == TimeSpan.Zero && End.TimeOfDay == TimeSpan.Zero)
            return "ganztags";
        return $"von {Start.ToShortTimeString()} bis {End.ToShortTimeString()} Uhr";
    }
    /// <summary>
    /// Exact combined flags map to collective words. Any other value falls to the first matching
    /// day in Monday-to-Sunday order, so for Tuesday plus Thursday only "Dienstag" is named.
    /// </summary>
    private string GetWorkdaysText(WeekDays Days)
    {
        switch (Days)
        {
            case WeekDays.WeekendDays: return "Wochenendtag";
            case WeekDays.WorkDays: return "Werktag";
            case WeekDays.EveryDay: return "Tag";
            default: return SelectedRecurrenceInterval.Workdays.Where(x => Days.HasFlag(x.Value)).First().DisplayText;
        }
    }

    /// <summary>
    /// Detaches the handler attached by the single-argument constructor. The null check covers an
    /// instance whose RecurrenceInfo was never set.
    /// </summary>
    ~RecurrenceEditViewModel()
    {
        if (RecurrenceInfo is not null)
            ((INotifyPropertyChanged)RecurrenceInfo).PropertyChanged -= RecurrenceInfoChanged;
    }
}
