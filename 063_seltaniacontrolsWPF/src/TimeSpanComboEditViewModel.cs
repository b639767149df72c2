/*
 * Holds the entries for the combo and an exact start and end the user can enter and apply. The
 * AddDateListEntry overloads all end in one method that builds an entry bound to the editor and
 * appends it unless it is already present. There are two directions of flow between editor and
 * view model. SetExactPeriod carries the editor's selection into ExactPeriodBegin and
 * ExactPeriodEnd without touching Period. ApplyExactPeriodCommand goes the other way: it clears
 * the selection, schedules the assignment of Period on the dispatcher and closes the popup.
 */
using Raldero.Infrastructure.Core;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.XtraScheduler;

namespace seltania.controlsWPF
{

    public class TimeSpanComboEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Insertion order is the order in which entries reach the combo's ItemsSource.
        /// </summary>
        public ObservableCollection<TimeSpanComboEditItemViewModel> DateList { get; set; } = new ObservableCollection<TimeSpanComboEditItemViewModel>();

        #region Member
        private readonly TimeSpanComboEdit InternalEditor;
        #endregion //Member

        #region Constructors
        public TimeSpanComboEditViewModel(TimeSpanComboEdit editor)
        {
            this.InternalEditor = editor;
            // CanExecute requires both ends to be set, with the end not before the start.
            this.ApplyExactPeriodCommand = new RelayCommand(this.ApplyExactPeriodCommandExecuted, this.ApplyExactPeriodCommandCanExecute);
        }
        #endregion Constructors

        #region Method
        /// <summary>
        /// This overload shows the date range and sets no group.
        /// </summary>
        internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate)
        { this.AddDateListEntry(Type, Name, Startdate, Enddate, true); }

        internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, bool IsTimespanVisible)
        { this.AddDateListEntry(Type, Name, Startdate, Enddate, IsTimespanVisible, null); }

        internal void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, string GroupName)
        { this.AddDateListEntry(Type, Name, Startdate, Enddate, true, GroupName); }

        /// <summary>
        /// Creates a new entry on each call, so repeated calls with the same values add separate
        /// entries.
        /// </summary>
        public void AddDateListEntry(PeriodType Type, string Name, DateTime Startdate, DateTime Enddate, bool IsTimespanVisible, string GroupName)
        {
            this.AddDateListEntry(new TimeSpanComboEditItemViewModel(InternalEditor)
            {
                Type = Type,
                Name = Name,
                Startdate = Startdate,
                Enddate = Enddate,
                IsTimespanVisible = IsTimespanVisible,
                GroupName = GroupName
            });
        }

        internal void AddDateListEntry(TimeSpanComboEditItemViewModel Entry)
        {
            // The check that stops the shared Tnv and Infinity entries from being listed twice
            // when the Supports callbacks and Loaded both add them.
            if (!this.DateList.Contains(Entry))
            {
                this.DateList.Add(Entry);
            }
        }

        internal void RemoveDateListEntry(TimeSpanComboEditItemViewModel Entry)
        {
            // Removing an entry that is not in the list does nothing.
            if (this.DateList.Contains(Entry))
            {
                this.DateList.Remove(Entry);
            }
        }
        #endregion Method

        #region ExactPeriod
        public DateTime? ExactPeriodBegin
        {
            // Stored and change-notified through the DevExpress.Mvvm ViewModelBase property store.
            get { return this.GetValue<DateTime?>(); }
            set 
            { 
                this.SetProperty(() => this.ExactPeriodBegin, value);
            }
        }

        public DateTime? ExactPeriodEnd
        {
            get { return this.GetValue<DateTime?>(); }
            set 
            { 
                this.SetProperty(() => this.ExactPeriodEnd, value);
                
            }
        }

        #region Command/Event Handler
        private void PeriodChanged()
        {
            // HACK: Die wechselseitige Abhängigkeit zwischen Editor.Period und ViewModel.ExactPeriod soll nicht
            // direkt implementiert werden. Deshalb holen wir uns im Command den Wert aus ViewModel.ExactPeriod
            // und setzen Editor.Period; dann klappt's.
            DateTime StartDate = ExactPeriodBegin ?? DateTime.MinValue;
            // An empty end means no restriction. Begin null and End null give (MinValue,
            // MaxValue), which PeriodText shows as "Keine Zeitraumeinschränkung".
            DateTime EndDate = ExactPeriodEnd ?? DateTime.MaxValue;
            // HACK: Wenn der Editor bereits diese Period verwendet, dann soll er sie nicht erneut verwenden.
            if (this.InternalEditor.Period?.Start != StartDate || this.InternalEditor.Period?.End != EndDate)
            {
                // um die Darstellung sauber zu halten, muss die Formel für Typestart-Typeende (LetztesQuartal)
                // gelöscht werden
                this.InternalEditor.EditValue = null;
                // The assignment runs later on the UI dispatcher, after ClosePopup has run.
                // OnPeriodChanged then finds no selection and only recomputes PeriodText. When the
                // editor already has this exact period, nothing changes and the selection stays.
                InternalEditor.Dispatcher.BeginInvoke(new Action(() => {
                    this.InternalEditor.Period = new DevExpress.XtraScheduler.TimeInterval(StartDate, EndDate);
                }));
            }
        }  
        #endregion Command/Event Handler

        public RelayCommand ApplyExactPeriodCommand { get; set; }

        private bool ApplyExactPeriodCommandCanExecute(object obj)
        {
            // Equal begin and end are allowed, and PeriodText then shows that single day as "am
            // …".
            return (ExactPeriodBegin.HasValue && ExactPeriodEnd.HasValue && ExactPeriodEnd.Value >= ExactPeriodBegin.Value);
        }

        private void ApplyExactPeriodCommandExecuted(object obj)
        {
            this.PeriodChanged();
            // The popup is closed right away, before the deferred Period assignment runs.
            this.ClosePopup();
        }

        private void ClosePopup()
        {
            this.InternalEditor.ClosePopup();
        }

        internal void SetExactPeriod(DateTime? Start, DateTime? End)
        {
            // HACK: Die wechselseitige Abhängigkeit zwischen Editor.Period und ViewModel.ExactPeriod soll nicht
            // direkt implementiert werden. Daher stellen wir hier nur die ViewModel-Eigenschaften ein und rufen
            // nicht die auf, die dominant für den Editor sind.
            this.ExactPeriodBegin = Start;
            // Only sets the two properties and does not run PeriodChanged, so selecting an entry
            // does not feed back into Period a second time.
            this.ExactPeriodEnd = End;
        }
        #endregion ExactPeriod

        public void RemoveCustomEntries()              
        {
            // ToArray takes a snapshot first, because removing from the collection while the Where
            // query enumerates it would throw.
            foreach (var item in this.DateList.Where(x => x.Type == PeriodType.Custom).ToArray())
            {
                this.DateList.Remove(item);
            }
        }
    }
}
