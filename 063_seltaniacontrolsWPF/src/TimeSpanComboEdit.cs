/*
 * Shows a dropdown of preset and custom date periods and keeps the Period, PeriodText and
 * PeriodType dependency properties in step with the selected entry. On the first Loaded event it
 * fills the view model's DateList. Custom entries from CustomPeriods come first, then the optional
 * Infinity and Tnv entries, then year, month and quarter entries computed from DateTime.Now.
 * Picking an entry raises EditValueChanged, which passes its dates through the view model's exact
 * period into Period and sets PeriodType. Setting Period from outside clears a selection whose
 * dates no longer match. The SupportsTnv, SupportsInfinity and CustomPeriods callbacks add or
 * remove entries in that same DateList, which is the ItemsSource.
 */
using DevExpress.Xpf.Editors;
using DevExpress.XtraScheduler;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Feste und Dynamische Zeiträume in einem dynamischen,lokalisierten DropDown
    /// </summary>
    public class TimeSpanComboEdit : ComboBoxEdit
    {
        /// <summary>
        /// Created only outside design mode, so it stays null in the designer. It owns DateList and
        /// the exact-period values that PeriodChanged reads back.
        /// </summary>
        TimeSpanComboEditViewModel ViewModel;
        #region PeriodInfo Dependency Properties
        /// <summary>
        /// Defaults to TimeInterval.Empty, which EvaluatePeriodText treats as no restriction.
        /// OnPeriodChanged runs on every change, including the ones PeriodChanged makes itself.
        /// </summary>
        public static readonly DependencyProperty PeriodProperty = DependencyProperty.Register("Period", typeof(TimeInterval), typeof(TimeSpanComboEdit), new PropertyMetadata(TimeInterval.Empty, OnPeriodChanged));
        public static readonly DependencyProperty PeriodTextProperty = DependencyProperty.Register("PeriodText", typeof(string), typeof(TimeSpanComboEdit), new PropertyMetadata(null));
        /// <summary>
        /// Loaded preselects the entry whose Type equals this value. With the ActualYear default
        /// and no EditValue, "Aktuelles Kalenderjahr" is selected, and a null value falls back to
        /// ActualMonth.
        /// </summary>
        public static readonly DependencyProperty PeriodTypeProperty = DependencyProperty.Register("PeriodType", typeof(PeriodType?), typeof(TimeSpanComboEdit), new PropertyMetadata(seltania.controlsWPF.PeriodType.ActualYear));
        #endregion

        #region ControlData Dependency Properties
        public static readonly DependencyProperty ControlDataProperty = DependencyProperty.Register("ControlData", typeof(TimeSpanComboEditViewModel), typeof(TimeSpanComboEdit), new PropertyMetadata(null));
        #endregion

        #region Tnv Dependency Properties
        public static readonly DependencyProperty SupportsTnvProperty = DependencyProperty.Register("SupportsTnv", typeof(bool), typeof(TimeSpanComboEdit), new PropertyMetadata(false, SupportsTnvChanged));
        #endregion

        #region Infinity Dependency Properties
        public static readonly DependencyProperty SupportsInfinityProperty = DependencyProperty.Register("SupportsInfinity", typeof(bool), typeof(TimeSpanComboEdit), new PropertyMetadata(false, SupportsInfinityChanged));
        #endregion

        #region CustomPeriods Dependency Properties
        /// <summary>
        /// Has no default value; the constructor gives each instance its own empty list instead.
        /// </summary>
        public static readonly DependencyProperty CustomPeriodsProperty = DependencyProperty.Register("CustomPeriods", typeof(List<CustomPeriodItem>), typeof(TimeSpanComboEdit), new FrameworkPropertyMetadata(CustomPeriodsChanged));
        #endregion

        /// <summary>
        /// TnvListEntry
        /// </summary>
        private readonly TimeSpanComboEditItemViewModel TnvListEntry;

        /// <summary>
        /// InfinityListEntry
        /// </summary>
        private readonly TimeSpanComboEditItemViewModel InfinityListEntry;

        /// <summary>
        /// Makes Loaded fill the list only once, because WPF can raise Loaded again when the
        /// control re-enters the visual tree.
        /// </summary>
        bool DatesLoaded = false;
        public TimeSpanComboEdit()
        {
            // This fires CustomPeriodsChanged while ViewModel is still null, and the
            // null-conditional calls there turn it into a no-op.
            SetValue(CustomPeriodsProperty, new List<CustomPeriodItem>());

            EditValueChanged += TimeSpanComboEdit_EditValueChanged;
            Loaded += TimeSpanComboEdit_Loaded;
            // In design mode no list is built, and TnvListEntry and InfinityListEntry stay null.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // View Materialisieren
                ViewModel = new TimeSpanComboEditViewModel(this);

                // Eingabe is zu vermeiden
                IsTextEditable = false;

                // TRICK, Die ListEntries an dieser Stelle erstellen weil wir Lokalisierte Strings benötigen
                // Kontextabhängiger Zeitraum
                TnvListEntry = new TimeSpanComboEditItemViewModel(this)
                {
                    Name = "Teilnahmezeitraum",
                    IsTnvIndepending = true,
                    IsTimespanVisible = false,
                    Type = seltania.controlsWPF.PeriodType.Tnv,
                    Startdate = DateTime.MinValue,
                    Enddate = DateTime.MaxValue,
                    GroupName = "Kontextabhängig",
                };

                // Unbegrenzt
                InfinityListEntry = new TimeSpanComboEditItemViewModel(this)
                {
                    Name = "Keine Zeitraumeinschränkung",
                    IsTnvIndepending = false,
                    IsTimespanVisible = false,
                    Type = seltania.controlsWPF.PeriodType.Infinity,
                    Startdate = DateTime.MinValue,
                    Enddate = DateTime.MaxValue,
                    GroupName = "Unbegrenzt"
                };

                // Both the item template and the group style must be reachable from this control's
                // resources when it is constructed, otherwise FindResource throws.
                ItemTemplate = (DataTemplate)this.FindResource("TimeSpanComboEditItemTemplate");
                DisplayMember = "Name";
                // Bound to the live ObservableCollection, so later Add and Remove calls in the
                // view model show up in the dropdown without reassigning ItemsSource.
                ItemsSource = ViewModel.DateList;
                ControlData = ViewModel;
                GroupStyle.Add((System.Windows.Controls.GroupStyle)this.FindResource("TimeSpanGroupStyle"));

            }
        }

        /// <summary>
        /// Adds one entry of type Custom per CustomPeriods item, in list order. A null or empty
        /// list adds nothing.
        /// </summary>
        private void CreateCustomDataListEntries()
        {
            if ((this.CustomPeriods != null) && (this.CustomPeriods.Any()))
            {
                foreach (CustomPeriodItem item in this.CustomPeriods)
                {
                    this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.Custom, item.Name, item.StartDate, item.EndDate, item.IsTimeSpanVisible, item.GroupName);
                }
            }
        }

        /// <summary>
        /// Erstellen der vorgefertigten ListEntries für das Popup
        /// </summary>
        private void CreateDefaultDataListEntries()
        {
            // The Infinity and Tnv entries are added ahead of the presets. If a Supports callback
            // has already put one in the list, AddDateListEntry skips the duplicate.
            if (this.SupportsInfinity)
                this.ViewModel.AddDateListEntry(InfinityListEntry);

            if (this.SupportsTnv)
                this.ViewModel.AddDateListEntry(TnvListEntry);

            // Jahr
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualYear, "Aktuelles Kalenderjahr", new DateTime(DateTime.Now.Year, 1, 1), new DateTime(DateTime.Now.Year, 12, 31), false, "Jahre");
            // With current year Y this entry spans 1 Jan to 31 Dec of Y-1, and its label carries
            // Y-1.
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualYearMinus1, $"Letztes Kalenderjahr ({DateTime.Now.Year - 1})", new DateTime(DateTime.Now.Year - 1, 1, 1), new DateTime(DateTime.Now.Year - 1, 12, 31), false, "Jahre");
            // Unlike the other year entries, this one runs from 1 Jan of Y-2 up to DateTime.Now
            // (including the time of day), not to year end.
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.LastThreeYears, $"Letzten 3 Kalenderjahre ({DateTime.Now.Year - 2}-{DateTime.Now.Year})", new DateTime(DateTime.Now.Year - 2, 1, 1), DateTime.Now, false, "Jahre");
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualYearMinus2, $"Kalenderjahr {DateTime.Now.Year - 2}", new DateTime(DateTime.Now.Year - 2, 1, 1), new DateTime(DateTime.Now.Year - 2, 12, 31), false, "Jahre");
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualYearMinus3, $"Kalenderjahr {DateTime.Now.Year - 3}", new DateTime(DateTime.Now.Year - 3, 1, 1), new DateTime(DateTime.Now.Year - 3, 12, 31), false, "Jahre");
            
            // Monat
            DateTime CurrentMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The end is the first of the next month minus one day, which gives the true last day.
            // For February that is 1 March - 1 day = 28 or 29 February.
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualMonth, $"Aktueller Monat", CurrentMonth, CurrentMonth.AddMonths(1).AddDays(-1), false, "Monate");
            CurrentMonth = CurrentMonth.AddMonths(-1);
            // CurrentMonth steps back one month before each entry, and the label is the month name
            // and year in the current culture.
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualMonthMinus1, CurrentMonth.ToString("MMMM yyyy"), CurrentMonth, CurrentMonth.AddMonths(1).AddDays(-1), false, "Monate");
            CurrentMonth = CurrentMonth.AddMonths(-1);
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualMonthMinus2, CurrentMonth.ToString("MMMM yyyy"), CurrentMonth, CurrentMonth.AddMonths(1).AddDays(-1), false, "Monate");
            CurrentMonth = CurrentMonth.AddMonths(-1);
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualMonthMinus3, CurrentMonth.ToString("MMMM yyyy"), CurrentMonth, CurrentMonth.AddMonths(1).AddDays(-1), false, "Monate");

            // Quartal
            Raldero.Infrastructure.Calendar.Quarter StartQuarter = DateTime.Now.Date.Quarter();
            // Both quarter entries are grouped under "Monate", together with the month entries.
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualQuarter, "Aktuelles Quartal", StartQuarter.StartDate, StartQuarter.EndDate, false, "Monate");

            // The previous quarter is obtained by subtracting 1 from the current quarter.
            Raldero.Infrastructure.Calendar.Quarter EndQuarter = StartQuarter - 1;
            this.ViewModel.AddDateListEntry(seltania.controlsWPF.PeriodType.ActualQuarterMinus1, "Letztes Quartal", EndQuarter.StartDate, EndQuarter.EndDate, false, "Monate");
        }

        #region Events
        /// <summary>
        /// A null NewValue comes from a cleared selection (OnPeriodChanged, ApplyPeriod, the
        /// exact-period command). It leaves Period and PeriodType as they are but still recomputes
        /// PeriodText.
        /// </summary>
        private void TimeSpanComboEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            var NewValue = (TimeSpanComboEditItemViewModel)e.NewValue;
            if (NewValue != null)
            {
                this.PeriodChanged(NewValue);
            }
            this.EvaluatePeriodText();
        }

        /// <summary>
        /// The cases are checked in order, and the selected entry's Tnv flag wins first. The Tnv
        /// entry, whose dates are MinValue and MaxValue, reads "Teilnahmezeitraum" rather than
        /// "Keine Zeitraumeinschränkung". Only MinValue as start gives "bis zum …", only MaxValue
        /// as end gives "ab dem …", and equal start and end gives "am …".
        /// </summary>
        private void EvaluatePeriodText()
        {
            if ((this.EditValue as TimeSpanComboEditItemViewModel)?.IsTnvIndepending ?? false)
            {
                this.PeriodText = "Teilnahmezeitraum";
            }
            else if ((this.Period == null) || (this.Period == TimeInterval.Empty) || ((this.Period.Start == DateTime.MinValue) && (this.Period.End == DateTime.MaxValue)))
            {
                this.PeriodText = "Keine Zeitraumeinschränkung";
            }
            else if (this.Period.Start == DateTime.MinValue)
            {
                this.PeriodText = "bis zum " + this.Period.End.ToShortDateString();
            }
            else if (this.Period.End == DateTime.MaxValue)
            {
                this.PeriodText = "ab dem " + this.Period.Start.ToShortDateString();
            }
            else if (this.Period.End == this.Period.Start)
            {
                this.PeriodText = "am " + this.Period.Start.ToShortDateString();
            }
            else
            {
                this.PeriodText = Period.Start.ToShortDateString() + " - " + Period.End.ToShortDateString();
            }
        }

        private void TimeSpanComboEdit_Loaded(object sender, RoutedEventArgs e)
        {
            if (!DatesLoaded)
            {
                // Custom entries may already be in the list from CustomPeriodsChanged. They are
                // removed first so that CreateCustomDataListEntries does not add them twice.
                this.ViewModel.RemoveCustomEntries();
                this.CreateCustomDataListEntries();
                this.CreateDefaultDataListEntries();
            }
            DatesLoaded = true;

            // Wenn noch kein Wert ausgewählt ist
            if (!DesignerProperties.GetIsInDesignMode(this) && (this.EditValue == null))
            {
                // If no entry has the requested type (for example Tnv while SupportsTnv is false),
                // the ActualMonth entry is used. It always exists because the default entries
                // always include it.
                var DefaultMonth = this.ViewModel.DateList.FirstOrDefault(x => x.Type == PeriodType.GetValueOrDefault(seltania.controlsWPF.PeriodType.ActualMonth));

                this.EditValue = (DefaultMonth == null) ? this.ViewModel.DateList.First(x => x.Type == seltania.controlsWPF.PeriodType.ActualMonth) : DefaultMonth;

                //Wenn der Default Month nicht importiert wurde wird das erste AktuelleMonat x genommen

            }
        }

        private void PeriodChanged(TimeSpanComboEditItemViewModel NewValue)
        {
            // The unbounded ends MinValue and MaxValue become null in the view model, so the
            // exact-period fields stay empty for them. They are then mapped back when Period is
            // built. For the Infinity entry both ends become null and Period becomes (MinValue,
            // MaxValue).
            ViewModel.SetExactPeriod((NewValue.Startdate > DateTime.MinValue) ? NewValue.Startdate : (DateTime?)null, (NewValue.Enddate < DateTime.MaxValue) ? NewValue.Enddate : (DateTime?)null);
            DateTime PeriodStart = ViewModel.ExactPeriodBegin ?? DateTime.MinValue;
            DateTime PeriodEnd = ViewModel.ExactPeriodEnd ?? DateTime.MaxValue;

            // Period is only replaced when start or end actually differ. This avoids an extra
            // OnPeriodChanged pass; when one does run, it finds the selected entry matching and
            // only refreshes PeriodText.
            if (this.Period == null || PeriodStart != this.Period.Start || PeriodEnd != this.Period.End)
            {
                this.SetValue(PeriodProperty, new TimeInterval(PeriodStart, PeriodEnd));
            }
            // PeriodType is set after Period, so it changes even when Period itself was left
            // unchanged.
            this.PeriodType = NewValue.Type;
        }


        /// <summary>
        /// Set the Period for this Control.
        /// <para>Note: To actually set a value. Pass either TimeInterval.Empty, or a new instance of TimeInterval (i.e. new TimeInterval(Start, End))</para>
        /// </summary>
        public TimeInterval Period
        {
            get { return (TimeInterval)GetValue(PeriodProperty); }
            set { SetValue(PeriodProperty, value); }
        }

        private static void OnPeriodChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs both for Period values set from outside and for those written by PeriodChanged.
            TimeInterval NewPeriod = (TimeInterval)e.NewValue;
            TimeSpanComboEdit Editor = (TimeSpanComboEdit)d;
            var items = Editor.ViewModel.DateList;
            var SelectedEntry = (TimeSpanComboEditItemViewModel)Editor.EditValue;
            // A new Period that differs from the selected entry's dates clears the selection. That
            // fires EditValueChanged with null, which recomputes PeriodText from the new Period,
            // so this method returns without doing it again.
            if ((SelectedEntry != null) && ((SelectedEntry.Startdate != NewPeriod.Start) || (SelectedEntry.Enddate != NewPeriod.End)))
            {
                Editor.EditValue = null;
                return;
            }
            Editor.EvaluatePeriodText();
        }

        /// <summary>
        /// A string representation of the currently selected period
        /// </summary>
        public string PeriodText
        {
            // Written only by EvaluatePeriodText; any value set from outside is overwritten on the
            // next selection or Period change.
            get { return (string)GetValue(PeriodTextProperty); }
            set { SetValue(PeriodTextProperty, value); }
        }

        /// <summary>
        /// The PeriodType of the currently selected Period
        /// </summary>
        public PeriodType? PeriodType
        {
            get { return (PeriodType?)GetValue(PeriodTypeProperty); }
            set { SetValue(PeriodTypeProperty, value); }
        }

        /// <summary>
        /// ControlData (ViewModel) verwendet im XAML für elegantes Databinding und Tooltipp-definitionen
        /// </summary>
        public TimeSpanComboEditViewModel ControlData
        {
            get { return (TimeSpanComboEditViewModel)GetValue(ControlDataProperty); }
            set { SetValue(ControlDataProperty, value); }
        }

        /// <summary>
        /// Unterstützung eines Teilnahmezeitraums
        /// </summary>
        public bool SupportsTnv
        {
            get { return (bool)GetValue(SupportsTnvProperty); }
            set { SetValue(SupportsTnvProperty, value); }
        }

        private static void SupportsTnvChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateTnvEntry();
        }

        /// <summary>
        /// Unterstützung einer uneingeschränkten Zeitspanne
        /// </summary>
        public bool SupportsInfinity
        {
            get { return (bool)GetValue(SupportsInfinityProperty); }
            set { SetValue(SupportsInfinityProperty, value); }
        }

        private static void SupportsInfinityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateInfinityEntry();
        }

        private void UpdateInfinityEntry()
        {
            // The same entry instance is added or removed each time. When toggled after Loaded it
            // is appended at the end of the list rather than at its initial top position.
            if (this.SupportsInfinity)
                ViewModel.AddDateListEntry(InfinityListEntry);
            else
                ViewModel.RemoveDateListEntry(InfinityListEntry);
        }

        private void UpdateTnvEntry()
        {
            if (this.SupportsTnv)
                ViewModel.AddDateListEntry(TnvListEntry);
            else
                ViewModel.RemoveDateListEntry(TnvListEntry);
        }

        /// <summary>
        /// Verwendung von zusätzlichen Zeiträumen im ComboEdit
        /// </summary>
        public List<CustomPeriodItem> CustomPeriods
        {
            get { return (List<CustomPeriodItem>)GetValue(CustomPeriodsProperty); }
            set { SetValue(CustomPeriodsProperty, value); }
        }

        /// <summary>
        /// Replaces all Custom entries whenever a new list is assigned. Adding items to the
        /// existing List later raises no change, so the dropdown only updates when a new list is
        /// assigned.
        /// </summary>
        private static void CustomPeriodsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeSpanComboEdit CustomTimeSpanComboEdit = (TimeSpanComboEdit)d;

            // With a null list, the existing Custom entries are left in place.
            var CustomPeriods = e.NewValue as IList<CustomPeriodItem>;
            //Abfrage ob es NULL ist wichtig (der Other als binding ist noch nicht geladen!! ist null)
            if (CustomPeriods != null)
            {
                CustomTimeSpanComboEdit?.ViewModel?.RemoveCustomEntries();
                foreach (CustomPeriodItem LinqItem in CustomPeriods)
                {
                    CustomTimeSpanComboEdit?.ViewModel?.AddDateListEntry(seltania.controlsWPF.PeriodType.Custom, LinqItem.Name, LinqItem.StartDate, LinqItem.EndDate, LinqItem.IsTimeSpanVisible, LinqItem.GroupName);
                }
            }
        }
        #endregion Events
    }
}
