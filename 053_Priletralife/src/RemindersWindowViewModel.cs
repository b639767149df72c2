/*
 * Extends the scheduler's reminders window view model with localized title and description texts
 * and with its own snooze and dismiss commands. Each command first acts on the reminders through
 * the control's snooze or the base dismiss commands. It then collects the recurrence patterns of
 * the affected recurring appointments. These go to the shared scheduler data's AppointmentEdited
 * before a Title change is raised.
 */
using System.ComponentModel;
using Priletra.common;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Scheduler;
using DevExpress.Mvvm;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.VisualData;

namespace Priletra.life;

public class RemindersWindowViewModel : DevExpress.Xpf.Scheduling.VisualData.RemindersWindowViewModel
{
    #region Fields

    /// <summary>
    /// Kept for snoozing and for looking up recurrence patterns.
    /// </summary>
    readonly SchedulerControl Scheduler;

    #endregion

    public RemindersWindowViewModel(SchedulerControl Scheduler) : base(Scheduler)
    {
        SnoozeCommand = new DelegateCommand(SnoozeCommandExecuted);
        DismissAllCommand = new DelegateCommand(DismissAll);
        DismissCommand = new DelegateCommand(Dismiss);
        this.Scheduler = Scheduler;
        // Description is recomputed from the selection, so every SelectedReminders change also
        // raises Description for bindings to reread it.
        PropertyChanged += ReminderPropertyChanged;
    }

    void ReminderPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SelectedReminders))
            RaisePropertyChanged(nameof(Description));
    }

    /// <summary>
    /// The triggered count selects one of three texts through SelectCase: for none, one, and
    /// several reminders.
    /// </summary>
    public new string Title => TriggeredReminders.Count.SelectCase([ "Keine Erinnerung", "Erinnerung", "{} Erinnerungen" ]);

    public new string Description => GetDescription();

    string GetDescription()
    {
        // The base text is used only when the selection is not exactly one reminder and more than
        // one reminder triggered. Otherwise one reminder is described: the first selected one, or,
        // with an empty selection, the first triggered one. A null selection yields null.
        if (SelectedReminders == null || SelectedReminders.OfType<TriggeredReminder>().Count() != 1)
        {
            if (TriggeredReminders.Count > 1)
                return base.Description;
        }

        return GetReminderDescription(SelectedReminders?.OfType<TriggeredReminder>().DefaultIfEmpty(TriggeredReminders.FirstOrDefault()).FirstOrDefault());
    }

    string GetReminderDescription(TriggeredReminder ReminderItem)
    {
        AppointmentItem Appointment = ReminderItem?.Appointment;

        if (Appointment == null)
            return null;

        // An all-day end at midnight is exclusive, so for multi-day all-day ranges the shown end
        // date is pulled back one day; a timed end keeps its real date and time.
        bool showReminderTimeMode = Appointment.LongerThanADay && Appointment.Start != Appointment.End.AddDays(-1);
        DateTime start = Appointment.Start;
        DateTime end = Appointment.AllDay && Appointment.End.TimeOfDay == TimeSpan.Zero && showReminderTimeMode ? Appointment.End.AddDays(-1) : Appointment.End;

        // All-day ranges show both dates, with the start shortened to the day when months match or
        // to day and month when only years match. Timed ranges show date and time at both ends. A
        // timed single range shows one date with two times, and an all-day single one shows just
        // the date. A non-blank location is appended in parentheses.
        return string.Format(
        ((Appointment.AllDay & showReminderTimeMode) ? (start.Year != end.Year ? "{0:d} - {1:d}" : (start.Month == end.Month ? "{0:dd}.-{1:d}" : "{0:dd.MM}.-{1:d}")) : ((!Appointment.AllDay && showReminderTimeMode) ? "{0:d} {0:t} Uhr - {1:d} {1:t} Uhr" : ((!Appointment.AllDay && !showReminderTimeMode)) ? "{0:d} {0:t}-{1:t} Uhr" : "{0:d}")) + (string.IsNullOrWhiteSpace(Appointment.Location) ? string.Empty : " ({2})"),
        start, end, Appointment.Location
     );
    }

    public new DelegateCommand SnoozeCommand { get; set; }
    public new DelegateCommand DismissAllCommand { get; set; }
    public new DelegateCommand DismissCommand { get; set; }

    /// <summary>
    /// Hides the base method so the replacement SnoozeCommand runs the local Snooze.
    /// </summary>
    new void SnoozeCommandExecuted() => Snooze();

    void Snooze()
    {
        TriggeredReminder[] triggeredReminders = SelectedReminders.OfType<TriggeredReminder>().ToArray();

        foreach (var visibleReminder in triggeredReminders)
        {
            AppointmentItem appointment = visibleReminder.Appointment;
            var snoozeTime = SnoozeValue;
            // A snooze value of zero or less counts from the appointment start: a start 15 minutes
            // away with −5 minutes gives 10 minutes from now.
            if (SnoozeValue.TotalMinutes <= 0) 
                snoozeTime = appointment.Start - DateTime.Now + SnoozeValue;
            Scheduler.SnoozeReminder(visibleReminder.Reminder, snoozeTime);
            // The occurrence's alert time is read after snoozing and copied onto the series
            // pattern's reminder.
            if (appointment.IsRecurring)
                Scheduler.GetPattern(appointment).Reminder.AlertTime = visibleReminder.AlertTime;
        }
        UpdatePatternAppointments(triggeredReminders.Select(x => x.Appointment).ToArray());
    }

    void DismissAll()
    {
        // Appointments are captured before the base command runs, so the list reflects the
        // reminders at the moment of dismissing.
        var SelectedAppointments = TriggeredReminders.Select(x => x.Appointment).ToArray();
        base.DismissAllCommand.Execute(null);
        UpdatePatternAppointments(SelectedAppointments);
    }

    void Dismiss()
    {
        AppointmentItem[] SelectedAppointments = SelectedReminders.OfType<TriggeredReminder>().Select(x => x.Appointment).ToArray();
        base.DismissCommand.Execute(null);
        UpdatePatternAppointments(SelectedAppointments);
    }

    /// <summary>
    /// Non-recurring appointments are skipped, and each occurrence maps to its series pattern. Two
    /// occurrences of one series add the same pattern twice, and an empty result skips the edit
    /// notification.
    /// </summary>
    void UpdatePatternAppointments(AppointmentItem[] SelectedAppointments)
    {
        List<AppointmentItem> PatternAppointments = [];
        foreach (AppointmentItem item in SelectedAppointments.Where(x => x.IsRecurring))
        {
            AppointmentItem GetPattern = Scheduler.GetPattern(item);
            PatternAppointments.Add(GetPattern);
        }
        if (PatternAppointments.Any())
            TriggeredRemindersAppointmentEdited(PatternAppointments);
    }

    void TriggeredRemindersAppointmentEdited(IList<AppointmentItem> Appointments)
    {
        // Edited patterns go to the shared data first, then Title is raised so the count text
        // refreshes.
        SchedulerManager.Data.AppointmentEdited(Appointments);
        RaisePropertyChanged(nameof(Title));
    }

}
