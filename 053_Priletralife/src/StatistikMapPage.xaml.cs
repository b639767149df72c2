/*
 * Builds an origin statistic of participants. A background load fetches each person of the
 * filtered participations in the chosen period once, with the country of their nationality, and
 * the single progress report hands these rows to the view model. There the rows are grouped per
 * country into counts with an EU, non-EU or other area, plus two summary rows; PublishData writes
 * the per-country person count into each map shape. Changing the period, the time span mode or the
 * participant filter calls RefreshData, and selecting a country row lists that country's persons.
 */
using Microsoft.EntityFrameworkCore;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Map;
using DevExpress.XtraScheduler;
using Microsoft.Win32;
using NLog;
using Priletra.connect.core;
using Priletra.connect.core.Entities;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Infrastructure;
using Priletra.life.Logistic;
using Priletra.life.Navigation;
using Priletra.life.Reporting.Language;
using Priletra.life.Reporting.Output;
using Priletra.life.Reporting.Vorgaben.Katalog.Download;
using Priletra.life.Services.Berechtigungen;
using Priletra.life.UserControls;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.DXControls;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Ql.Niko;
using Ql.Niko.NikoDataObjects.DataObjects;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Controls;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life
{
    public partial class StatistikMapPage : BasePage
    {
        public static RoutedCommand CancelLoadCommand = new RoutedCommand();
        public StatistikMapPage.Statistiken Modus;
        private readonly StatistikMapPageViewModel ViewModel;

        private StatistikMapPage()
        {
            InitializeComponent();
            // The view model comes from the XAML resource and gets its Parent here; the Period and
            // TimeSpanMode setters call back into Parent, so it is needed before either is
            // changed.
            this.ViewModel = (StatistikMapPageViewModel)base.FindResource((object)"ViewModel");
            this.ViewModel.Parent = this;
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += (TnFilterListe.ListLoadedCompleteEventHandler)Filterchanged;
        }

        /// <summary>
        /// Both overloads return Tn whatever their arguments.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Tn;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Tn;
        }

        protected override void Clear()
        {
            // Detaches the handler added in the constructor, so a cleared page no longer reloads
            // when the participant list finishes loading.
            if (TeilnehmerFilter.TnFilterListe != null)
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= (TnFilterListe.ListLoadedCompleteEventHandler)Filterchanged;

            base.Clear();
        }

        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            // List loads that leave the participants unchanged trigger no reload.
            if (e.TeilnehmerChanged)
                RefreshData(null, true);
        }

        private void CancelLoadCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CancelLoad();
        }

        private void CancelLoadCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cancelling is always allowed, even when no load is running.
            e.CanExecute = true;
        }

        public override string RightsTitle
        {
            // The title is derived from Modus; the setters of this property and of
            // RightsDescription discard the value.
            get { return Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(Modus, true); }
            set { }
        }

        public override string RightsDescription
        {
            get
            {
                // Herkunftsstatistik takes the article "der"; any other mode would take "des",
                // with a genitive s appended to the title.
                if (Modus == StatistikMapPage.Statistiken.Herkunftsstatistik)
                    return "Dieser Programmbereich zeigt die statistische Auswertung der " + RightsTitle;
                else
                    return "Dieser Programmbereich zeigt die statistische Auswertung des " + RightsTitle + "s";
            }
            set { }
        }

        public StatistikMapPage(StatistikMapPage.Statistiken Modus)
          : this()
        {
            this.Modus = Modus;
            // The help page key is the enum name, e.g. Herkunftsstatistik.
            this.HelpUrl = Modus.ToString();
        }

        public override void NavigatedTo(object[] Params)
        {
            // Params[0] must be a Statistiken value; it overrides the mode given to the
            // constructor before the data is refreshed.
            this.Modus = (StatistikMapPage.Statistiken)Params[0];
            RefreshData(null, false);
        }

        public static string getTitle(params object[] Params)
        {
            // Example: Params[0] = Statistiken.Herkunftsstatistik gives the title
            // "Herkunftsstatistik".
            return ((StatistikMapPage.Statistiken)Params[0]).ToString();
        }

        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Icons.Save);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.ViewModel.SetBusy("Die Statistik wird berechnet...");

            // The view is reset to None before the period check, so a load without a period also
            // ends at None.
            this.ViewModel.ActualView = StatistikMapPageViewModel.Views.None;

            // ReferenceEquals matches only the TimeInterval.Empty instance itself, which is the
            // initial Period of the view model; without a chosen period the busy state is cleared
            // again and false is returned.
            if (ReferenceEquals(this.ViewModel.Period, TimeInterval.Empty))
            {
                this.ViewModel.ClearBusy();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports the filtered participants of the period with the country of their nationality
        /// as one list (0); the result is the number of participants.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The query runs on the worker thread against the page context, which is renewed
            // first, and under dbLock so the context is not used by other access at the same time.
            RenewContext(worker);
            var TvIDs = TeilnehmerFilter.GetFilteredTvIDs();
            (int PersonID, int TvID, data.ValueTypeClasses.NameType Name, data.EntityClasses.Laender Land)[] Herkunft;
            using (dbLock.EnterScope())
                Herkunft = StatistikMapManager.LoadHerkunft(db, TvIDs, ViewModel.Period.Start, ViewModel.Period.End);
            // A cancel during the query returns before anything is reported, so SourceData keeps
            // its previous value.
            if (worker.CancellationPending) return null;
            // Persons without nationality get LandID 0, a null Iso3, IsOther true and the Staat
            // "(ohne Angabe)"; otherwise Staat is the corrected short name, or the full name when
            // no short name exists.
            worker.ReportProgress(0, Herkunft.Select(x => new StatistikMapPersonenViewModel
            {
                ID = x.PersonID,
                TvID = x.TvID,
                Name = x.Name,
                LandID = x.Land?.ID ?? 0,
                Iso3 = x.Land?.Code3,
                Staat = x.Land == null ? "(ohne Angabe)" : Land.KorrekturLänderkurznamen(x.Land.Kurzname ?? x.Land.Name),
                IsEuLand = new Land { Code3 = x.Land?.Code3 }.IsFromEU(),
                IsOther = x.Land == null
            }).ToArray());
            return Herkunft.Length;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Only the report with percentage 0, the single one sent by LoadDataAsync, is handled.
            if (PercentageLoaded == 0)
            {
                this.ViewModel.SourceData = (IEnumerable<StatistikMapPersonenViewModel>)PartialLoadedData;
                // Grid updates are batched between BeginDataUpdate and EndDataUpdate while Data is
                // replaced.
                DataGrid.BeginDataUpdate();

                // Rows are grouped by the full key of Iso3, Staat, IsEuLand and IsOther, so one
                // code with two Staat spellings yields two rows. Area is Other for persons without
                // a country, else EU or NoneEU, and the brackets are trimmed so "(ohne Angabe)"
                // shows as "ohne Angabe".
                var z2 = this.ViewModel.SourceData.GroupBy(d => new { d.Iso3, d.Staat, d.IsEuLand, d.IsOther })
                    .Select(Group => new
                    {
                        Group,
                        f = Group.Key
                    })
                    .Select(a => new StatistikMapCountryViewModel
                    {
                        ISO3 = a.f.Iso3,
                        Area = a.f.IsOther ? "Other" : (a.f.IsEuLand ? "EU" : "NoneEU"),
                        Count = a.Group.Count(),
                        Country = a.f.Staat.TrimStart('(').TrimEnd(')'),
                        IsEuLand = a.f.IsEuLand
                    })
                    .ToArray();

                // Two summary rows with Area SumEU are appended: !EU sums the counts of rows
                // flagged EU, and !NEU sums all other rows, including Other rows unless they are
                // flagged EU. Example: rows of 3 (EU), 2 (not EU) and 1 without country give !EU 3
                // and !NEU 3 if the last row is not flagged EU.
                this.ViewModel.Data = z2.Union(new StatistikMapCountryViewModel[]
                {
                    new StatistikMapCountryViewModel
                    {
                         ISO3 = "!EU",
                         Area = "SumEU",
                         Count = z2.Where(x=>x.IsEuLand).Sum(x=>x.Count),
                         Country = "Europäische Union"
                    },
                    new StatistikMapCountryViewModel
                    {
                         ISO3 = "!NEU",
                         Area = "SumEU",
                         Count = z2.Where(x=>!x.IsEuLand).Sum(x=>x.Count),
                         Country = "Nicht EU"
                    }
                })
                .ToArray();

                DataGrid.EndDataUpdate();

            }

        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Ignore clears the busy state and Abbrechen returns false; Wiederholen leaves the
                // busy state on and falls through to return true.
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.Ignore | MsgButtons.Wiederholen | MsgButtons.Abbrechen, MsgIcons.Error, MsgResult.Ignore, Exception))
                {
                    case MsgResult.Ignore:
                        this.ViewModel.ClearBusy();
                        break;
                    case MsgResult.Abbrechen:
                        return false;
                }
            }
            else if (Canceled)
            {
                // A cancelled load only clears the busy state; the view stays None.
                this.ViewModel.ClearBusy();
            }
            else
            {
                this.ViewModel.ClearBusy();
                // A successful load opens with the pie chart.
                this.ViewModel.ActualView = StatistikMapPageViewModel.Views.PieChart;
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The try body only sets and clears the busy message and returns true; if an exception
            // is caught, Ignore returns true, Cancel returns false and Retry runs the loop again.
            while (true)
            {
                this.ViewModel.SetBusy(Priletra.life.Resources.Strings.BusySaveData);

                try
                {
                    this.ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    this.ViewModel.ClearBusy();

                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Retry | MsgButtons.Cancel | MsgButtons.Ignore, MsgIcons.Error, MsgResult.Ignore, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Printing does nothing for this page.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            
        }

        internal void FilterEditor_ValueChanged()
        {
            // Both filter setters of the view model reload through here.
            RefreshData(null, true);
        }

        public enum Statistiken
        {
            [Description("Herkunftsstatistik")]
            Herkunftsstatistik = 1
        }
    }

    public class StatistikMapPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Back-reference set by the page constructor and used by the Period and TimeSpanMode
        /// setters.
        /// </summary>
        public StatistikMapPage Parent;
        private StatistikMapPageViewModel.Views _ActualView;
        private IEnumerable<StatistikMapCountryViewModel> _Data;
        private IEnumerable<StatistikMapPersonenViewModel> _SourceData;
        private List<StatistikMapPersonenViewModel> _VisibleSourceData;
        private StatistikMapCountryViewModel _SelectedDataEntry;
        private StatistikMapPersonenViewModel _SelectedSourceDataEntry;
        private System.Windows.Visibility _SourceDataGridVisibility = System.Windows.Visibility.Collapsed;
        private TimeSpanComboEditItemViewModel _TimeSpanMode;
        private TimeInterval _Period;

        public StatistikMapPageViewModel()
        {
            this.PublishDataCommand = new Raldero.Components.Commands.RelayCommand<DevExpress.Xpf.Map.ShapesLoadedEventArgs>(new Action<ShapesLoadedEventArgs>(this.PublishData));

            // Period starts as the TimeInterval.Empty instance that LoadDataAsyncBegin tests for.
            _Period = TimeInterval.Empty;
        }

        public StatistikMapPageViewModel.Views ActualView
        {
            get { return _ActualView; }
            set
            {
                _ActualView = value;
                // Invoke waits until the splash has been shown at idle priority, then the change
                // is announced. Hiding is queued with BeginInvoke at the same idle priority, so it
                // runs after the higher-priority work that the new view causes.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke((Action)(() => MainModule.ActivateSplashScreen("Ansicht wird geladen...", true, true, SplashScreenPosition.CenterPage)), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                Changed(nameof(ActualView));
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() => MainModule.DeactivateSplashScreen()), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        public Raldero.Components.Commands.RelayCommand<DevExpress.Xpf.Map.ShapesLoadedEventArgs> PublishDataCommand { get; set; }

        private void PublishData(DevExpress.Xpf.Map.ShapesLoadedEventArgs e)
        {
            foreach (DevExpress.Xpf.Map.MapItem Shape in e.Shapes)
            {
                // The shape's ISO3 attribute is matched against Code3 in Länder to replace NAME
                // with the corrected short name; unknown codes are logged and get an empty name.
                var ISO3 = Shape.Attributes["ISO3"].Value.ToString();

                var Land = Länder.FirstOrDefault(x => x.Code3 == ISO3);
                if (Land != null)
                    Shape.Attributes["NAME"].Value = Land.KurznameKorrigiert();
                else
                {
                    Log.Debug($"ISO {ISO3} ({Shape.Attributes["NAME"].Value}) nicht gefunden.");
                    Shape.Attributes["NAME"].Value = "";
                }

                // Rows sharing an ISO3, which can happen when one code has several Staat
                // spellings, are summed. Data must already be loaded, since a null Data
                // throws here. Countries without participants get 0.
                Shape.Attributes.Add(new MapItemAttribute { Name = "PersonCount", Type = typeof(Int32), Value = this.Data.Where(x => x.ISO3 == ISO3).Sum(x => x.Count) });
            }
        }

        public IEnumerable<StatistikMapCountryViewModel> Data
        {
            get { return _Data; }
            set
            {
                this._Data = value;
                this.Changed(nameof(Data));
                // GridData is derived from Data, so both are announced.
                this.Changed(nameof(GridData));
            }
        }

        /// <summary>
        /// The grid leaves out the two summary rows, which stay in Data.
        /// </summary>
        public IEnumerable<StatistikMapCountryViewModel> GridData => Data?.Where(x => x.Area != "SumEU");
        public IEnumerable<StatistikMapPersonenViewModel> SourceData
        {
            get { return _SourceData; }
            set
            {
                _SourceData = value;
                Changed(nameof(SourceData));
            }
        }
        public List<StatistikMapPersonenViewModel> VisibleSourceData
        {
            get { return _VisibleSourceData; }
            set
            {
                _VisibleSourceData = value;
                Changed(nameof(VisibleSourceData));
            }
        }

        public StatistikMapCountryViewModel SelectedDataEntry
        {
            get { return _SelectedDataEntry; }
            set
            {
                _SelectedDataEntry = value;
                Changed(nameof(SelectedDataEntry));

                // Each selection change rebuilds the person list.
                UpdateVisibleSourceData();
            }
        }

        private void UpdateVisibleSourceData()
        {
            // With no selection, the person grid is hidden and its list is dropped.
            if (SelectedDataEntry == null)
            {
                SourceDataGridVisibility = System.Windows.Visibility.Collapsed;
                VisibleSourceData = null;
                return;
            }

            // SourceData must be loaded here. Matching is by ISO3 only, so selecting the row
            // without a country (ISO3 null) lists every person with a null Iso3.
            VisibleSourceData = SourceData.Where(x => x.Iso3 == SelectedDataEntry.ISO3).OrderBy(o => o.Name).ToList();

            SourceDataGridVisibility = System.Windows.Visibility.Visible;
        }

        public StatistikMapPersonenViewModel SelectedSourceDataEntry
        {
            get { return _SelectedSourceDataEntry; }
            set
            {
                _SelectedSourceDataEntry = value;
                Changed(nameof(SelectedSourceDataEntry));
            }
        }
        public System.Windows.Visibility SourceDataGridVisibility
        {
            get { return _SourceDataGridVisibility; }
            set
            {
                _SourceDataGridVisibility = value;
                Changed(nameof(SourceDataGridVisibility));
            }
        }
        public StatistikMapCountryViewModel[] EuWorldData { get; set; }

        public TimeSpanComboEditItemViewModel TimeSpanMode
        {
            get { return _TimeSpanMode; }
            set
            {
                // Setting the same item again triggers no reload; Period has no such check and
                // reloads on every assignment.
                if (_TimeSpanMode == value)
                    return;
                _TimeSpanMode = value;
                Changed(nameof(TimeSpanMode));

                Parent.FilterEditor_ValueChanged();
            }
        }
        public TimeInterval Period
        {
            get { return _Period; }
            set
            {
                _Period = value;
                Changed(nameof(Period));

                Parent.FilterEditor_ValueChanged();
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        public enum Views
        {
            /// <summary>
            /// None is set while a load runs and stays after a cancelled or failed load.
            /// </summary>
            [EnumExclude]
            None,

            [Display(Name = "Weltkarte")]
            [EnumIcon("globe")]
            Map,

            [Display(Name = "Kreisdiagramm")]
            [EnumIcon("charts-pie-color")]
            PieChart,

            [Display(Name = "Balkendiagramm")]
            [EnumIcon("charts-color")]
            BarChart
        }
    }

    /// <summary>
    /// One person of the statistic; Iso3 links the person to the country rows of Data.
    /// </summary>
    public class StatistikMapPersonenViewModel : ViewModelBase
    {
        private int _ID;
        private int? _TvID;
        private NameType _Name;
        private string _Staat;
        private string _Iso3;
        public int ID { get => _ID; set => _ID = value; }
        public int? TvID { get => _TvID; set => _TvID = value; }
        public NameType Name { get => _Name; set => _Name = value; }
        public string Staat { get => _Staat; set => _Staat = value; }
        public string Iso3 { get => _Iso3; set => _Iso3 = value; }
        public int LandID { get; set; }
        public bool IsEuLand { get; set; }
        public bool IsOther { get; set; }


        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// The origin statistic's load; without WPF types, so it runs where the view models cannot.
    /// </summary>
    internal static class StatistikMapManager
    {
        /// <summary>
        /// Each person of the participations (not deleted) running in the period, once, with the
        /// country of the nationality valid in the period (null without one).
        /// </summary>
        internal static (int PersonID, int TvID, NameType Name, data.EntityClasses.Laender Land)[] LoadHerkunft(data.QlDataContext db, IEnumerable<int> TvIDs, DateTime Von, DateTime Bis)
        {
            // A participation counts if it overlaps the period: Von strictly before Bis and Bis on
            // or after Von, with open ends counting. A participation ending exactly at Von counts,
            // and one starting exactly at Bis does not. After ordering by ID, the first
            // participation per person is kept in memory, so a person with TvIDs 12 and 30 is
            // reported with 12.
            var Teilnahmen = db.Teilnahmeverlauf.AsNoTracking().Where(x => TvIDs.Contains(x.ID) && !x.TechDaten.Geloescht && x.TeilnehmerID != null
                    && (x.Zeitraum.Von == null || x.Zeitraum.Von < Bis) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Von))
                .OrderBy(x => x.ID).Select(x => new { x.ID, PersonID = x.TeilnehmerID.Value, x.Teilnehmer.Name }).ToArray()
                .GroupBy(x => x.PersonID).Select(x => x.First()).ToArray();
            var PersonIDs = Teilnahmen.Select(x => x.PersonID).ToArray();
            // Nationalities use the same overlap test, and per person the one with the lowest ID
            // wins. Persons without one are missing from the dictionary, so GetValueOrDefault
            // yields null for them.
            var Länder = db.Staatsangehörigkeiten.AsNoTracking().Where(x => PersonIDs.Contains(x.PersonID) && !x.TechDaten.Geloescht
                    && (x.Zeitraum.Von == null || x.Zeitraum.Von < Bis) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Von))
                .OrderBy(x => x.ID).Select(x => new { x.PersonID, x.Land }).ToArray()
                .GroupBy(x => x.PersonID).ToDictionary(x => x.Key, x => x.First().Land);
            return Teilnahmen.Select(x => (x.PersonID, x.ID, x.Name, Länder.GetValueOrDefault(x.PersonID))).ToArray();
        }
    }
}
