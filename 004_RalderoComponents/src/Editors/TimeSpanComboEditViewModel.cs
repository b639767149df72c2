/*
 * Backs the popup of a TimeSpanComboEdit. It holds the list of predefined period entries and an
 * exact begin/end pair the user can enter. The AddDateListEntry overloads all lead to one that
 * builds an item tied to the same editor, and then to a duplicate-checked add.
 * ApplyExactPeriodCommand is enabled only when both dates are set and the end is not before the
 * begin. When run, it clears the editor's EditValue, schedules a new Period on the dispatcher and
 * closes the popup.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Popups;
using DevExpress.XtraScheduler;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Components.Commands;


namespace Raldero.Components.Editors;

public class TimeSpanComboEditViewModel : ViewModelBase
{
    private readonly TimeSpanComboEdit InternalEditor;

    public ObservableCollection<TimeSpanComboEditItemViewModel> DateList { get; set; } = new ObservableCollection<TimeSpanComboEditItemViewModel>();


    public TimeSpanComboEditViewModel(TimeSpanComboEdit editor)
    {
        InternalEditor = editor;
        ApplyExactPeriodCommand = new RelayCommand(ApplyExactPeriodCommandExecuted, ApplyExactPeriodCommandCanExecute);
    }


    internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate)
    {
        // Defaults to a visible timespan and no group.
        AddDateListEntry(Type, Name, Startdate, Enddate, true);
    }

    internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, bool IsTimespanVisible)
    {
        AddDateListEntry(Type, Name, Startdate, Enddate, IsTimespanVisible, null);
    }

    internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, string groupName)
    {
        AddDateListEntry(Type, Name, Startdate, Enddate, true, groupName);
    }

    public void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, bool IsTimespanVisible, string GroupName)
    {
        AddDateListEntry(new TimeSpanComboEditItemViewModel(InternalEditor) { Type = Type, Name = Name, Startdate = Startdate, Enddate = Enddate, IsTimespanVisible = IsTimespanVisible, GroupName = GroupName });
    }

    internal void AddDateListEntry(TimeSpanComboEditItemViewModel Entry)
    {
        // An entry that is already in the list is not added a second time.
        if (!DateList.Contains(Entry))
        {
            DateList.Add(Entry);
        }
    }

    internal void RemoveDateListEntry(TimeSpanComboEditItemViewModel Entry)
    {
        if (DateList.Contains(Entry))
        {
            DateList.Remove(Entry);
        }
    }

    public DateTime? ExactPeriodBegin
    {
        // Stored through the base class's GetValue/SetProperty pair, which raises the change
        // notification the command state depends on.
        get => GetValue<DateTime?>(nameof(ExactPeriodBegin));
        set => SetProperty(() => ExactPeriodBegin, value);
    }

    public DateTime? ExactPeriodEnd
    {
        get => GetValue<DateTime?>(nameof(ExactPeriodEnd));
        set => SetProperty(() => ExactPeriodEnd, value);
    }

    private void PeriodChanged()
    {
        // An unset begin or end becomes DateTime.MinValue or MaxValue. Through the command, both
        // are always set.
        var StartDate = ExactPeriodBegin ?? DateTime.MinValue;
        var EndDate = ExactPeriodEnd ?? DateTime.MaxValue;
        // If the editor has no Period, both comparisons against null are true, so a new Period is
        // always applied.
        if (StartDate != InternalEditor.Period?.Start || EndDate != InternalEditor.Period?.End)
        {
            // EditValue is cleared at once so no list entry stays selected. The new Period is set
            // later on the dispatcher, so code running right after this still sees the old Period.
            InternalEditor.EditValue = null;
            InternalEditor.Dispatcher.BeginInvoke(() =>
            {
                InternalEditor.Period = new TimeInterval(StartDate, EndDate);
            });
        }
    }

    public RelayCommand ApplyExactPeriodCommand { get; set; }

    private bool ApplyExactPeriodCommandCanExecute(object obj)
    {
        if (ExactPeriodBegin.HasValue && ExactPeriodEnd.HasValue)
        {
            // Equal begin and end dates are allowed, giving a one-day period.
            return ExactPeriodEnd.Value >= ExactPeriodBegin.Value;
        }
        return false;
    }

    private void ApplyExactPeriodCommandExecuted(object obj)
    {
        PeriodChanged();
        ClosePopup();
    }

    private void ClosePopup()
    {
         InternalEditor.ClosePopup();
    }

    internal void SetExactPeriod(DateTime? Start, DateTime? End)
    {
        this.ExactPeriodBegin = Start;
        this.ExactPeriodEnd = End;
    }

    public void RemoveCustomEntries()
    {
        // The matches are copied with ToArray first, so removing them does not change the
        // collection while it is being enumerated.
        foreach (var Entry in DateList.Where(x => x.Type == PeriodType.Custom && true).ToArray())
        {
            DateList.Remove(Entry);
        }
    }

    public void RemoveDefaultEntries()
    {
        // Keeps the Custom, All and NoChoice entries and removes every other type.
        foreach (var Entry in DateList.Where(x => x.Type != PeriodType.Custom && x.Type != PeriodType.All && x.Type != PeriodType.NoChoice).ToArray())
        {
            DateList.Remove(Entry);
        }
    }


}
