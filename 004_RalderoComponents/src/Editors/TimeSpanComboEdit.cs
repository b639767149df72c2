/*
 * Provides a combo box for choosing a date period, with its entries held in the view model's
 * DateList. That list is filled on the first Loaded from CustomPeriods, InfinityListEntry,
 * TnvListEntry and a fixed set of year, month and quarter entries, and the Supports* flags add or
 * remove groups later. Selecting an entry runs through EditValueChanged into PeriodChanged, which
 * passes the entry's dates to the view model's exact period and mirrors them into Period and
 * PeriodType. Setting Period from outside runs the reverse check and clears the selection when it
 * no longer matches. DateTime.MinValue and DateTime.MaxValue serve as open-ended bounds
 * throughout.
 */
using DevExpress.Xpf.Editors;
using DevExpress.XtraScheduler;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// Describes one caller-supplied period. TimeSpanComboEdit turns each item into a
    /// PeriodType.Custom entry, copying all five values.
    /// </summary>
    public class CustomPeriodItem : DependencyObject
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register(nameof(Name), typeof(string), typeof(CustomPeriodItem));
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public static readonly DependencyProperty GroupNameProperty = 
            DependencyProperty.Register(nameof(GroupName), typeof(string), typeof(CustomPeriodItem));
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register(nameof(StartDate), typeof(DateTime), typeof(CustomPeriodItem));
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register(nameof(EndDate), typeof(DateTime), typeof(CustomPeriodItem));
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        public static readonly DependencyProperty IsTimeSpanVisibleProperty =
            DependencyProperty.Register(nameof(IsTimeSpanVisible), typeof(bool), typeof(CustomPeriodItem), new PropertyMetadata(false));
        public bool IsTimeSpanVisible
        {
            get { return (bool)GetValue(IsTimeSpanVisibleProperty); }
            set { SetValue(IsTimeSpanVisibleProperty, value); }
        }
    }


    public class TimeSpanComboEdit : ComboBoxEdit
    {
        /// <summary>
        /// Stays null in design mode, which is why every update path checks it before use.
        /// </summary>
        private readonly TimeSpanComboEditViewModel ViewModel;
        /// <summary>
        /// The same instance is added and removed on each toggle, so removal can find the entry
        /// that was added. Its dates are overwritten whenever TnBegin or TnEnd changes.
        /// </summary>
        private readonly TimeSpanComboEditItemViewModel TnvListEntry;
        private readonly TimeSpanComboEditItemViewModel InfinityListEntry;
        /// <summary>
        /// Set on the first Loaded so that later Loaded events do not add the built-in and custom
        /// entries again.
        /// </summary>
        private bool DatesLoaded;


        /// <summary>
        /// The default TimeInterval.Empty is treated by EvaluatePeriodText the same as an unbounded
        /// interval.
        /// </summary>
        public static readonly DependencyProperty PeriodProperty =
            DependencyProperty.Register(nameof(Period), typeof(TimeInterval), typeof(TimeSpanComboEdit), new PropertyMetadata(TimeInterval.Empty, OnPeriodChanged));

        public static readonly DependencyProperty PeriodTextProperty =
            DependencyProperty.Register(nameof(PeriodText), typeof(string), typeof(TimeSpanComboEdit));

        /// <summary>
        /// Defaults to ActualYear, so an editor without an explicit PeriodType preselects the
        /// current-year entry on Loaded, if that entry exists.
        /// </summary>
        public static readonly DependencyProperty PeriodTypeProperty =
            DependencyProperty.Register(nameof(PeriodType), typeof(PeriodType?), typeof(TimeSpanComboEdit), new PropertyMetadata(Editors.PeriodType.ActualYear));

        public static readonly DependencyProperty ControlDataProperty =
            DependencyProperty.Register(nameof(ControlData), typeof(TimeSpanComboEditViewModel), typeof(TimeSpanComboEdit));

        public static readonly DependencyProperty SupportsTnvProperty =
            DependencyProperty.Register(nameof(SupportsTnv), typeof(bool), typeof(TimeSpanComboEdit), new PropertyMetadata(false, SupportsTnvChanged));

        public static readonly DependencyProperty SupportsDefaultProperty =
            DependencyProperty.Register(nameof(SupportsDefault), typeof(bool), typeof(TimeSpanComboEdit), new PropertyMetadata(true, SupportsDefaultChanged));

        /// <summary>
        /// The defaults MinValue and MaxValue make the TnvListEntry unbounded until real dates are
        /// bound.
        /// </summary>
        public static readonly DependencyProperty TnBeginProperty =
            DependencyProperty.Register(nameof(TnBegin), typeof(DateTime), typeof(TimeSpanComboEdit), new PropertyMetadata(DateTime.MinValue, OnTnBeginChanged));

        public static readonly DependencyProperty TnEndProperty =
            DependencyProperty.Register(nameof(TnEnd), typeof(DateTime), typeof(TimeSpanComboEdit), new PropertyMetadata(DateTime.MaxValue, OnTnEndChanged));

        public static readonly DependencyProperty SupportsInfinityProperty =
            DependencyProperty.Register(nameof(SupportsInfinity), typeof(bool), typeof(TimeSpanComboEdit), new PropertyMetadata(false, SupportsInfinityChanged));

        /// <summary>
        /// The metadata has no default list. The constructor gives each instance its own list
        /// instead, because a default reference object would be shared by all instances.
        /// </summary>
        public static readonly DependencyProperty CustomPeriodsProperty = 
            DependencyProperty.Register(nameof(CustomPeriods), typeof(List<CustomPeriodItem>), typeof(TimeSpanComboEdit), new FrameworkPropertyMetadata(CustomPeriodsChanged));


        static TimeSpanComboEdit()
        {
            // The popup's exact period (ControlData) is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeSpanComboEdit), new FrameworkPropertyMetadata(typeof(TimeSpanComboEdit)));
        }

        public TimeSpanComboEdit()
        {
            // This fires CustomPeriodsChanged while ViewModel is still null. The callback's
            // null-conditional calls make it a no-op here.
            SetValue(CustomPeriodsProperty, new List<CustomPeriodItem>());
            // Handlers are attached before the design-mode return, so Loaded still runs in the
            // designer. It guards itself against the missing view model.
            EditValueChanged += TimeSpanComboEdit_EditValueChanged;
            Loaded += TimeSpanComboEdit_Loaded;
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            ViewModel = new TimeSpanComboEditViewModel(this);
            IsTextEditable = false;
            // TnBegin and TnEnd still hold their defaults here. UpdateTnvEntry copies the real
            // values in once they are set.
            TnvListEntry = new TimeSpanComboEditItemViewModel(this)
            {
                Name = "Teilnahmezeitraum",
                IsTnvIndepending = true,
                IsTimespanVisible = false,
                Type = Editors.PeriodType.Tnv,
                Startdate = TnBegin,
                Enddate = TnEnd,
                GroupName = "Kontextabhängig"
            };
            InfinityListEntry = new TimeSpanComboEditItemViewModel(this)
            {
                Name = "Keine Zeitraumeinschränkung",
                IsTnvIndepending = false,
                IsTimespanVisible = false,
                Type = Editors.PeriodType.Infinity,
                Startdate = DateTime.MinValue,
                Enddate = DateTime.MaxValue,
                GroupName = "Unbegrenzt"
            };
            // FindResource throws if the key cannot be resolved from this element, so the theme
            // resources must be reachable when the control is constructed.
            ItemTemplate = (DataTemplate)FindResource("TimeSpanComboEditItemTemplate");
            DisplayMember = "Name";
            // Binds the base ItemsSource to the view model's list. The list itself is filled
            // later, on Loaded or by the property-changed callbacks.
            ItemsSource = ViewModel.DateList;
            ControlData = ViewModel;
            GroupStyle.Add((GroupStyle)FindResource("TimeSpanGroupStyle"));
        }

        private void CreateCustomDataListEntries()
        {
            // Skips any item whose Name is already in DateList, so entries already added by
            // CustomPeriodsChanged are not duplicated. Two custom periods with the same name yield
            // only the first.
            if (CustomPeriods != null && CustomPeriods.Any())
            {
                foreach (var item in CustomPeriods)
                {
                    if (!ViewModel.DateList.Any(x => x.Name == item.Name))
                        ViewModel.AddDateListEntry(Editors.PeriodType.Custom, item.Name, item.StartDate, item.EndDate, item.IsTimeSpanVisible, item.GroupName);
                }
            }
        }

        /// <summary>
        /// Only the entries whose Supports* flag is true are added.
        /// </summary>
        private void CreateDefaultDataListEntries()
        {
            if (SupportsInfinity)
            {
                ViewModel.AddDateListEntry(InfinityListEntry);
            }

            if (SupportsTnv)
            {
                ViewModel.AddDateListEntry(TnvListEntry);
            }

            if (SupportsDefault)
            {
                AddDefaultEntries();
            }
        }

        /// <summary>
        /// All dates are computed from DateTime.Now at call time, so entries reflect the moment
        /// they were added. Re-enabling SupportsDefault recomputes them.
        /// </summary>
        private void AddDefaultEntries()
        {
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualYear, "Aktuelles Kalenderjahr",
                new DateTime(DateTime.Now.Year, 1, 1),
                new DateTime(DateTime.Now.Year, 12, 31),
                groupName: "Jahre");

            ViewModel.AddDateListEntry(Editors.PeriodType.ActualYearMinus1, $"Letztes Kalenderjahr ({DateTime.Now.Year - 1})",
                new DateTime(DateTime.Now.Year - 1, 1, 1),
                new DateTime(DateTime.Now.Year - 1, 12, 31),
                groupName: "Jahre");

            // With current year Y, this runs from 1 Jan of Y-2 to the current moment, including
            // the time of day, not to the end of Y.
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualYearMinus2, $"Letzten 3 Kalenderjahre ({DateTime.Now.Year - 2}-{DateTime.Now.Year})",
                new DateTime(DateTime.Now.Year - 2, 1, 1),
                DateTime.Now,
                groupName: "Jahre");

            // The enum suffix and the year offset differ here: ActualYearMinus3 covers Y-2 and
            // ActualYearMinus4 covers Y-3. Do not derive the year from the enum name.
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualYearMinus3, $"Kalenderjahr {DateTime.Now.Year - 2}",
                new DateTime(DateTime.Now.Year - 2, 1, 1),
                new DateTime(DateTime.Now.Year - 2, 12, 31),
                groupName: "Jahre");

            ViewModel.AddDateListEntry(Editors.PeriodType.ActualYearMinus4, $"Kalenderjahr {DateTime.Now.Year - 3}",
                new DateTime(DateTime.Now.Year - 3, 1, 1),
                new DateTime(DateTime.Now.Year - 3, 12, 31),
                groupName: "Jahre");

            // Anchors on the first of the current month. The last day is the next month's first
            // day minus one, so for February in a leap year 1 Mar - 1 day gives 29 Feb.
            var date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualMonth, "Aktueller Monat",
                date,
                date.AddMonths(1).AddDays(-1),
                groupName: "Monate");

            date = date.AddMonths(-1);
            // The label is formatted with the current culture's month name.
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualMonthMinus1, date.ToString("MMMM yyyy"),
                date,
                date.AddMonths(1).AddDays(-1),
                groupName: "Monate");

            date = date.AddMonths(-1);
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualMonthMinus2, date.ToString("MMMM yyyy"),
                date,
                date.AddMonths(1).AddDays(-1),
                groupName: "Monate");

            date = date.AddMonths(-1);
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualMonthMinus3, date.ToString("MMMM yyyy"),
                date,
                date.AddMonths(1).AddDays(-1),
                groupName: "Monate");


            // The Quarter extension yields a value exposing StartDate and EndDate, and its + and -
            // operators with 1 give the neighbouring quarters. All three quarter entries are
            // grouped under the months heading.
            var startDate = DateTime.Now.Date.Quarter();
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualQuarter, "Aktuelles Quartal",
                startDate.StartDate,
                startDate.EndDate,
                groupName: "Monate");

            var nextDate = startDate + 1;
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualQuarterPlus1, "Nächstes Quartal",
                nextDate.StartDate,
                nextDate.EndDate,
                groupName: "Monate");

            var prevDate = startDate - 1;
            ViewModel.AddDateListEntry(Editors.PeriodType.ActualQuarterMinus1, "Letztes Quartal",
                prevDate.StartDate,
                prevDate.EndDate,
                groupName: "Monate");
        }

        private void TimeSpanComboEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // A cleared selection skips PeriodChanged, leaving Period as it was, but the text is
            // still recomputed. Any non-null value must be a TimeSpanComboEditItemViewModel or the
            // cast throws.
            if (e.NewValue != null)
            {
                PeriodChanged((TimeSpanComboEditItemViewModel)e.NewValue);
            }
            EvaluatePeriodText();
        }

        /// <summary>
        /// The checks go in order of precedence. A selected TnvListEntry wins regardless of Period,
        /// then an empty or fully open interval, then a single open end, then a one-day interval,
        /// then a full range. For example, Start MinValue with End 31.12 gives "bis zum 31.12…" in
        /// the current culture's short date format.
        /// </summary>
        private void EvaluatePeriodText()
        {
            var selectedpendingdatelistentry = EditValue as TimeSpanComboEditItemViewModel;
            if (selectedpendingdatelistentry?.IsTnvIndepending == true)
            {
                PeriodText = "Teilnahmezeitraum";
                return;
            }
            if (Period == null || Period == TimeInterval.Empty || (Period.Start == DateTime.MinValue && Period.End == DateTime.MaxValue))
            {
                PeriodText = "Keine Zeitraumeinschränkung";
                return;
            }
            if (Period.Start == DateTime.MinValue)
            {
                PeriodText = "bis zum " + Period.End.ToShortDateString();
            }
            else if (Period.End == DateTime.MaxValue)
            {
                PeriodText = "ab dem " + Period.Start.ToShortDateString();
            }
            else if (Period.End == Period.Start)
            {
                PeriodText = "am " + Period.Start.ToShortDateString();
            }
            else
            {
                PeriodText = Period.Start.ToShortDateString() + " - " + Period.End.ToShortDateString();
            }
        }

        private void TimeSpanComboEdit_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag is set even when ViewModel is null, so design mode never tries to build the
            // list.
            if (!DatesLoaded && ViewModel != null)
            {
                CreateCustomDataListEntries();
                CreateDefaultDataListEntries();
            }
            DatesLoaded = true;

            if (!DesignerProperties.GetIsInDesignMode(this) && EditValue == null)
            {
                // The fallback chain is: the entry matching PeriodType (or ActualMonth if
                // PeriodType is null), then any ActualMonth entry, then the first entry. First
                // throws if DateList is empty, for example with every Supports flag false and no
                // custom periods.
                var selectedItem = ViewModel.DateList.FirstOrDefault(x => x.Type == (PeriodType ?? Editors.PeriodType.ActualMonth))
                    ?? ViewModel.DateList.FirstOrDefault(x => x.Type == Editors.PeriodType.ActualMonth)
                    ?? ViewModel.DateList.First();
                // Assigning EditValue raises EditValueChanged, which sets Period and PeriodType
                // from the chosen entry.
                EditValue = selectedItem;
            }
        }

        private void PeriodChanged(TimeSpanComboEditItemViewModel NewValue)
        {
            // Sentinel bounds become null for the view model's exact period. The values read back
            // below are what the view model now holds, converted back to MinValue and MaxValue.
            ViewModel.SetExactPeriod(NewValue.Startdate == DateTime.MinValue ? null : NewValue.Startdate, NewValue.Enddate == DateTime.MaxValue ? null : NewValue.Enddate);
            var start = ViewModel.ExactPeriodBegin ?? DateTime.MinValue;
            var end = ViewModel.ExactPeriodEnd ?? DateTime.MaxValue;
            // Period is only replaced when a bound actually differs. Every replacement runs
            // OnPeriodChanged, which compares it with the selected entry.
            if (Period == null || start != Period.Start || end != Period.End)
            {
                SetValue(PeriodProperty, new TimeInterval(start, end));
            }
            // PeriodType is updated last, after Period, so that it always names the entry that
            // produced the current Period.
            PeriodType = NewValue.Type;
        }

        public TimeInterval Period
        {
            get { return (TimeInterval)GetValue(PeriodProperty); }
            set { SetValue(PeriodProperty, value); }
        }

        private static void OnPeriodChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null Period is ignored here, leaving the selection and text untouched.
            if (e.NewValue is not TimeInterval NewValue) return;
            TimeSpanComboEdit timespancomboedit = (TimeSpanComboEdit)d;
            // A Period that no longer equals the selected entry's exact dates, typically one set
            // from outside, clears the selection. Clearing raises EditValueChanged, which
            // recomputes the text, so this path returns early.
            if (timespancomboedit.EditValue is TimeSpanComboEditItemViewModel selectedpendingdatelistentry && (selectedpendingdatelistentry.Startdate != NewValue.Start || selectedpendingdatelistentry.Enddate != NewValue.End))
            {
                timespancomboedit.EditValue = null;
                return;
            }
            timespancomboedit.EvaluatePeriodText();
        }

        public string PeriodText
        {
            get { return (string)GetValue(PeriodTextProperty); }
            set { SetValue(PeriodTextProperty, value); }
        }

        public PeriodType? PeriodType
        {
            get { return (PeriodType?)GetValue(PeriodTypeProperty); }
            set { SetValue(PeriodTypeProperty, value); }
        }

        public TimeSpanComboEditViewModel ControlData
        {
            get { return (TimeSpanComboEditViewModel)GetValue(ControlDataProperty); }
            set { SetValue(ControlDataProperty, value); }
        }

        public bool SupportsTnv
        {
            get { return (bool)GetValue(SupportsTnvProperty); }
            set { SetValue(SupportsTnvProperty, value); }
        }

        private static void SupportsTnvChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateTnvEntry();
        }

        public bool SupportsDefault
        {
            get { return (bool)GetValue(SupportsDefaultProperty); }
            set { SetValue(SupportsDefaultProperty, value); }
        }

        private static void SupportsDefaultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateDefaultEntries();
        }

        /// <summary>
        /// Enabling adds a freshly computed default set. Disabling delegates removal of all default
        /// entries to the view model.
        /// </summary>
        private void UpdateDefaultEntries()
        {
            if (ViewModel == null) return;
            if (SupportsDefault)
            {
                AddDefaultEntries();
            }
            else
            {
                ViewModel.RemoveDefaultEntries();
            }
        }

        public DateTime TnBegin
        {
            get { return (DateTime)GetValue(TnBeginProperty); }
            set { SetValue(TnBeginProperty, value); }
        }

        private static void OnTnBeginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateTnvEntry();
        }

        public DateTime TnEnd
        {
            get { return (DateTime)GetValue(TnEndProperty); }
            set { SetValue(TnEndProperty, value); }
        }

        private static void OnTnEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanComboEdit)d).UpdateTnvEntry();
        }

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
            if (ViewModel == null) return;
            if (SupportsInfinity)
            {
                ViewModel.AddDateListEntry(InfinityListEntry);
            }
            else
            {
                ViewModel.RemoveDateListEntry(InfinityListEntry);
            }
        }

        private void UpdateTnvEntry()
        {
            if (ViewModel == null) return;
            if (SupportsTnv)
            {
                // When TnBegin is later than TnEnd, nothing happens: the entry keeps its previous
                // dates and is neither added nor removed. This commonly occurs while one bound has
                // been bound and the other has not.
                if (TnBegin <= TnEnd)
                {
                    TnvListEntry.Startdate = TnBegin;
                    TnvListEntry.Enddate = TnEnd;
                    ViewModel.AddDateListEntry(TnvListEntry);
                    // While the participation period is selected, Period is set anew from the
                    // updated entry.
                    if ((EditValue as TimeSpanComboEditItemViewModel)?.IsTnvIndepending ?? false)
                    {
                        PeriodChanged(TnvListEntry);
                    }
                }
            }
            else
            {
                ViewModel.RemoveDateListEntry(TnvListEntry);
            }
        }

        public List<CustomPeriodItem> CustomPeriods
        {
            get { return (List<CustomPeriodItem>)GetValue(CustomPeriodsProperty); }
            set { SetValue(CustomPeriodsProperty, value); }
        }

        private static void CustomPeriodsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var timeSpanComboEdit = (TimeSpanComboEdit)d;

            // Only reassigning the property reaches this point. Adding to the existing list in
            // place raises no callback and is picked up only by the name check on the first
            // Loaded. A null value leaves the existing custom entries in place.
            if (e.NewValue is IList<CustomPeriodItem> newValue)
            {
                // Replaces all custom entries: the old ones are removed before each item of the
                // new list is added, with no name de-duplication on this path.
                timeSpanComboEdit.ViewModel?.RemoveCustomEntries();

                foreach (var item in newValue)
                {
                    timeSpanComboEdit.ViewModel?.AddDateListEntry(Editors.PeriodType.Custom, item.Name, item.StartDate, item.EndDate, item.IsTimeSpanVisible, item.GroupName);
                }
            }
        }
    }
}
