/*
 * Shows one of four participation statistics on a page. StatistikPage loads in a background worker
 * a status summary of the participations picked by the participant filter and the view model's
 * period. It then reports one StatisticDataObject for each value that the current mode counts, and
 * each one carries the summary and a predicate that matches participations to that value.
 * StatistikPageViewModel keeps every reported entry in a private list and only the visible ones in
 * Items, so switching empty or unassigned rows on or off rebuilds Items without a new load. A load
 * runs in order through Begin (busy, clear), the worker body, one partial callback per entry and
 * Complete, which stores the summary as BasicData and so rebuilds the six participant categories.
 * Changing the period or the time-span mode, or a participant change in the filter list, calls
 * back into the page and reloads it.
 */
using Microsoft.EntityFrameworkCore;
using Ql;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Priletra.life.Enumerations;
using Priletra.life.Highlighting;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.life.SearchAndReplace;
using Priletra.life.ViewObjects;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Priletra.life.Options;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Specialized;
using Priletra.life.data.EntityClasses;
using DevExpress.XtraScheduler;
using DevExpress.Data.Entity;
using DevExpress.Data.Mvvm.Native;
using System.Dynamic;
using System.ComponentModel.Design;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für StatistikPage.xaml
    /// </summary>
    public partial class StatistikPage : BasePage
    {
        /// <summary>
        /// Taken from the XAML resources in the constructor rather than created here, so the page
        /// and its bindings work on the same instance.
        /// </summary>
        internal StatistikPageViewModel ViewModel;

        /// <summary>
        /// The value chosen decides in LoadDataAsync which field of a participation is counted, and
        /// in the view model which grid layout keys and reason columns apply.
        /// </summary>
        public enum Statistiken
        {
            Vermittlungserfolg = 1,
            Beendigungsbilanz = 2,
            Verbleibsbilanz = 3,
            Maßnahmeerfolg = 4
        }

        /// <summary>
        /// Returns NichtRelevant for every page name and flag, the same answer the instance
        /// override gives.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.NichtRelevant;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.NichtRelevant;
        }
        /// <summary>
        /// Detaches the handler attached in the private constructor, so the filter list no longer
        /// triggers reloads of this page after it is cleared; the null check skips this when there
        /// is no list.
        /// </summary>
        protected override void Clear()
        {
            if (TeilnehmerFilter.TnFilterListe != null)
            {
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;

            }
            base.Clear();
        }
        /// <summary>
        /// Reloads only when the finished filter load changed the set of participants; other
        /// completed loads are ignored.
        /// </summary>
        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            if (e.TeilnehmerChanged)
            {
                this.RefreshData(null, true);

            }
        }
        /// <summary>
        /// Uses the description of the current mode; the setter throws any value away.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                return Enumerations.EnumFunctions.GetEnumDescription(ViewModel.Modus, true);
            }
            set { }
        }
        /// <summary>
        /// Picks the German article by mode: Beendigungsbilanz and Verbleibsbilanz get "der" plus
        /// the title, the other modes get "des" plus the title with "s" appended, so a title X
        /// becomes "des Xs".
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                if ((ViewModel.Modus == Statistiken.Beendigungsbilanz) || (ViewModel.Modus == Statistiken.Verbleibsbilanz))
                    return "Dieser Programmbereich zeigt die statistische Auswertung der " + RightsTitle;
                else
                    return "Dieser Programmbereich zeigt die statistische Auswertung des " + RightsTitle + "s";
            }
            set { }
        }

        /// <summary>
        /// Set-up shared by both entry points; Parent has to be set here because the view model's
        /// Period and TimeSpanMode setters call back into the page through it.
        /// </summary>
        private StatistikPage() : base()
        {
            InitializeComponent();

            ViewModel = (StatistikPageViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;

            // Paired with the unsubscribe in Clear.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
        }
        /// <summary>
        /// HelpUrl is the enum member name of the mode; Parent's change is raised again after Modus
        /// is set, so anything bound to Parent is notified once the mode is in place.
        /// </summary>
        public StatistikPage(Statistiken Modus) : this()
        {
            HelpUrl = Modus.ToString();
            ViewModel.Modus = Modus;
            ViewModel.Changed(nameof(ViewModel.Parent));
        }
        /// <summary>
        /// Expects the mode as the first parameter, so an empty array or a first entry that is not
        /// a Statistiken throws; the mode is set before RefreshData so the load uses it.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            ViewModel.Modus = ((Statistiken)Params[0]);
            RefreshData(null);
        }
        /// <summary>
        /// The title is the enum member name of the first parameter, such as Verbleibsbilanz, not
        /// its description.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            return ((Statistiken)Params[0]).ToString();
        }
        /// <summary>
        /// Only a close-and-save item is offered; SaveData writes nothing.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.ButtonSchließen, BasePageCore.Icons.SaveAndClose, false, BasePageCore.IconColors.Standard, BasePageCore.IconColors.Transparent, false);
        }
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Shows the busy text and empties both item lists, so entries reported by this load
            // are not appended to those of an earlier one.
            ViewModel.SetBusy("Die Statistik wird berechnet...");
            ViewModel.Clear();

            return true;
        }
        /// <summary>
        /// Each partially loaded entry is added as it arrives, passing true so it is also recorded
        /// in OriginalItems for later re-filtering.
        /// </summary>
        /// <summary>
        /// Reports one entry per value the statistic of the page's mode counts (termination or
        /// destination reasons, placement kinds, goal reached), with ID 0 for participations
        /// without one, and returns the status summary of the filtered participations of the period.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Period = ViewModel.Period;
            StatisticTnStatusSummaryViewModel Summary;
            using (dbLock.EnterScope())
                Summary = StatistikPageViewModel.LoadSummary(db, TeilnehmerFilter.GetFilteredTvIDs(), Period.Start, Period.End, DateTime.Today);

            // Wert maps a participation to the key of its row; Werte lists the rows of the mode
            // with ID and label and, in the two reason modes, the reason object itself. A row
            // counts the participations whose key equals its ID.
            Func<StatistikResultViewModel, int> Wert;
            (int ID, string Bezeichnung, BeendigungsgrundDisplayViewModel Beendigungsgrund, VerbleibsgrundDisplayViewModel Verbleibsgrund)[] Werte;
            switch (ViewModel.Modus)
            {
                case Statistiken.Beendigungsbilanz:
                    Wert = x => x.BeendigungsgrundID ?? 0;
                    Werte = Listings.Beendigungsgründe.Select(x => (x.ID, x.Grund.ToString(), x, (VerbleibsgrundDisplayViewModel)null)).ToArray();
                    break;
                case Statistiken.Verbleibsbilanz:
                    Wert = x => x.VerbleibID ?? 0;
                    Werte = Listings.Verbleibsgründe.Select(x => (x.ID, x.Grund.ToString(), (BeendigungsgrundDisplayViewModel)null, x)).ToArray();
                    break;
                case Statistiken.Vermittlungserfolg:
                    // Kinds are counted one higher, so that 0 stays for participations without a result.
                    Wert = x => x.VermittlungsArt is int Art ? Art + 1 : 0;
                    // Only kinds below 100 get a row, so a participation with a kind of 100 or
                    // more gets key kind+1, which matches no row, including row 0. Example: kind 0
                    // gives key 1 and row ID 1, and no kind gives key 0.
                    Werte = Enum.GetValues<Raldero.Types.Enums.Vermittlungsarten>().Where(x => (int)x < 100)
                        .Select(x => ((int)x + 1, EnumFunctions.GetEnumDescription(x, true), (BeendigungsgrundDisplayViewModel)null, (VerbleibsgrundDisplayViewModel)null)).ToArray();
                    break;
                // Also reached for Maßnahmeerfolg, the only mode without its own case: reached
                // counts as 1, not reached as 2 and unknown as 0.
                default:
                    Wert = x => x.MassnahmzielErreicht switch { true => 1, false => 2, null => 0 };
                    Werte = [(1, "Maßnahmeziel erreicht", null, null), (2, "Maßnahmeziel nicht erreicht", null, null)];
                    break;
            }

            // The row with ID 0 and the label ohne Angabe is reported first and collects every
            // participation whose key is 0.
            foreach (var (ID, Bezeichnung, Beendigungsgrund, Verbleibsgrund) in Werte.Prepend((0, "ohne Angabe", null, null)))
            {
                // Cancellation is checked between rows, so the rows after that point are never
                // reported and no summary is returned.
                if (worker.CancellationPending) return null;
                // Each row carries the whole summary and a predicate that compares Wert with the
                // ID it is given; ReportProgress hands the object to LoadDataAsyncPartial, with
                // progress always 0.
                worker.ReportProgress(0, new StatisticDataObject { ID = ID, Bezeichnung = Bezeichnung, BasicData = Summary, BaseTnCountFilter = (x, Id) => Wert(x) == Id, Beendigungsgrund = Beendigungsgrund, Verbleibsgrund = Verbleibsgrund });
            }
            // The summary becomes the worker's result and reaches LoadDataAsyncComplete as
            // LoadedData.
            return Summary;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            ViewModel.AddItem((StatisticDataObject)PartialLoadedData, true);
        }
        /// <summary>
        /// On an error the user is asked; Yes clears the busy state, No clears it and returns false. On
        /// cancellation BasicData keeps its previous value; only a completed load replaces it,
        /// which also rebuilds TnArten.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Any answer other than Yes or No falls through to return true without clearing
                // the busy state.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.YesNo, MsgIcons.Error, MsgResult.Yes, Exception))
                {
                    case MsgResult.Yes:
                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.No:
                        ViewModel.ClearBusy();
                        return false;
                }
            }
            else
            {
                if (Canceled)
                {
                    ViewModel.ClearBusy();
                }
                else
                {
                    ViewModel.BasicData = ((StatisticTnStatusSummaryViewModel)LoadedData);
                    ViewModel.ClearBusy();
                }
            }
            return true;
        }

        /// <summary>
        /// Reports success without writing anything.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            return true;
        }
        /// <summary>
        /// Called by the view model's Period and TimeSpanMode setters; it reloads only when Items
        /// exists.
        /// </summary>
        internal void FilterEditor_ValueChanged()
        {
            if (ViewModel.Items != null)
            {
                RefreshData(null, true);

            }
        }
    }

    /// <summary>
    /// Holds the mode, period, summary, selection and both row lists of one StatistikPage. Setters
    /// raise change notifications, and those for period, time-span mode and the two display toggles
    /// start a reload or a rebuild of Items.
    /// </summary>
    public class StatistikPageViewModel : ViewModelBase
    {
        /// <summary>
        /// The status summary of the participations (not deleted) among TvIDs running in the
        /// period (all when the period is empty): each with its order, latest result and current
        /// section; a participation has taken part once it began by the given day.
        /// </summary>
        internal static StatisticTnStatusSummaryViewModel LoadSummary(data.QlDataContext db, int[] TvIDs, DateTime Von, DateTime Bis, DateTime Heute)
        {
            // A period whose end is not after its start turns off the date filter. Otherwise a
            // participation counts when it starts before Bis and ends on or after Von, and open
            // ends count as unbounded; for days 10 to 20, one starting on day 20 is left out and
            // one ending on day 10 is kept.
            var MitZeitraum = Bis > Von;
            var Teilnahmen = db.Teilnahmeverlauf.AsNoTracking().Where(x => TvIDs.Contains(x.ID) && !x.TechDaten.Geloescht
                    && (!MitZeitraum || ((x.Zeitraum.Von == null || x.Zeitraum.Von < Bis) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Von))))
                .Select(x => new
                {
                    x.ID, x.TeilnehmerID, x.Teilnehmer.Name, x.Status, x.Zeitraum.Von, x.AuftragID, Auftrag = x.Auftrag.Anzeigename, x.Auftrag.TypID, AuftragTyp = x.Auftrag.Typ.Bezeichnung,
                    Ergebnis = db.Massnahmeergebnisse.Where(e => e.TeilnahmeverlaufID == x.ID && !e.TechDaten.Geloescht).OrderByDescending(e => e.ID).FirstOrDefault(),
                    AktAbschnitt = x.Qualifizierungsstufen.Where(s => s.IstAktuell && !s.TechDaten.Geloescht).FirstOrDefault()
                }).ToArray();
            // A missing order or type ID becomes 0, and the rows are sorted by last name, then
            // first name, with null names first.
            var Gesamt = Teilnahmen.Select(x => new StatistikResultViewModel
            {
                ID = x.ID, PersonID = x.TeilnehmerID, Name = x.Name, Status = x.Status, WarAktiv = x.Von != null && x.Von <= Heute,
                AuftragID = x.AuftragID ?? 0, Auftrag = x.Auftrag, AuftragTypID = x.TypID ?? 0, AuftragTyp = x.AuftragTyp,
                Ergebnis = x.Ergebnis, AktAbschnitt = x.AktAbschnitt
            }).OrderBy(x => x.Name?.Nachname).ThenBy(x => x.Name?.Vorname).ToArray();

            // Each subset is a filtered copy of Gesamt that holds the same result objects. A
            // participation not yet begun whose status is neither Beendet nor Abgebrochen falls
            // into none of the Pre sets, so the categories need not add up to the total.
            StatistikResultViewModel[] Mit(Func<StatistikResultViewModel, bool> Filter) => Gesamt.Where(Filter).ToArray();
            var PreBeendet = Mit(x => !x.WarAktiv && x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Beendet);
            var PreAbgebrochen = Mit(x => !x.WarAktiv && x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen);
            var Aktiv = Mit(x => x.WarAktiv);
            var Beendet = Mit(x => x.WarAktiv && x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Beendet);
            var Abgebrochen = Mit(x => x.WarAktiv && x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen);
            return new StatisticTnStatusSummaryViewModel
            {
                Gesamt = Gesamt, GesamtAnzahl = Gesamt.Length,
                PreBeendet = PreBeendet, PreBeendetAnzahl = PreBeendet.Length,
                PreAbgebrochen = PreAbgebrochen, PreAbgebrochenAnzahl = PreAbgebrochen.Length,
                Aktiv = Aktiv, AktivAnzahl = Aktiv.Length,
                Beendet = Beendet, BeendetAnzahl = Beendet.Length,
                Abgebrochen = Abgebrochen, AbgebrochenAnzahl = Abgebrochen.Length
            };
        }

        private StatistikPage _Parent;
        private TnArt _SelectedTnArt;
        private StatisticDataObject _SelectedStatisticData;
        private StatistikPage.Statistiken _Modus;
        private StatistikPageViewTypes _ViewMode;
        /// <summary>
        /// Every entry of the last load, kept so that the display toggles can rebuild Items without
        /// querying again.
        /// </summary>
        private readonly List<StatisticDataObject> OriginalItems = new List<StatisticDataObject>();
        private TimeSpanComboEditItemViewModel _TimeSpanMode;
        private StatisticTnStatusSummaryViewModel _BasicData;

        public ObservableCollection<StatisticDataObject> Items { get; private set; } = new ObservableCollection<StatisticDataObject>();
        public ObservableCollection<TnArt> TnArten { get; private set; } = new ObservableCollection<TnArt>();
        private readonly ObservableCollection<StatisticDataObject> _SelectedStatisticDatasets = new ObservableCollection<StatisticDataObject>();
        /// <summary>
        /// Both toggles start from the values last saved in the application settings.
        /// </summary>
        private bool _ShowEmptyEntries = App.Settings.LastShowEmptyEntriesStatistik;
        private bool _ShowNullEntries = App.Settings.LastShowNullEntriesStatistik;

        /// <summary>
        /// Until a period is set, the empty interval makes LoadSummary skip the date filter.
        /// </summary>
        private TimeInterval _Period = TimeInterval.Empty;

        #region "Construction/Destruction"

        public StatistikPageViewModel()
        {
            // Keeps SelectedTnCombined notified whenever rows are added to or removed from the
            // selection.
            this.SelectedStatisticDatasets.CollectionChanged += SelectedItemsChanged;
        }

        #endregion

        public StatistikPage Parent
        {
            get { return _Parent; }
            set
            {
                _Parent = value;
                Changed(nameof(Parent));
            }
        }

        /// <summary>
        /// Row 0 is shown only with ShowNullEntries; a row whose Anzahl, P1 and P2 are all 0 only
        /// with ShowEmptyEntries; any other row always. Row 0 follows its own toggle even when it
        /// is empty. IsLoadingData is true only for new entries, so rebuilding never duplicates
        /// OriginalItems.
        /// </summary>
        internal void AddItem(StatisticDataObject Entry, bool IsLoadingData)
        {
            if (IsLoadingData)
                this.OriginalItems.Add(Entry);

            if (Entry.ID == 0)
            {
                if (this.ShowNullEntries)
                {
                    this.Items.Add(Entry);
                }
            }
            else if ((Entry.Anzahl == 0) && (Entry.P1 == 0) && (Entry.P2 == 0))
            {
                if (this.ShowEmptyEntries)
                {
                    this.Items.Add(Entry);
                }
            }
            else
            {
                this.Items.Add(Entry);
            }
        }

        /// <summary>
        /// Rebuilds the visible rows from the kept entries under the current toggles, keeping their
        /// load order.
        /// </summary>
        private void ReinitItems()
        {
            Items.Clear();
            foreach (StatisticDataObject Entry in OriginalItems)
                AddItem(Entry, false);
        }

        internal void Clear()
        {
            this.OriginalItems.Clear();
            this.Items.Clear();
        }
        /// <summary>
        /// Only the reason column of the current mode is shown; both are false for the other two
        /// modes.
        /// </summary>
        public bool ShowBeendigungsgrund { get { return Modus == StatistikPage.Statistiken.Beendigungsbilanz; } }
        public bool ShowVerbleibsgrund { get { return Modus == StatistikPage.Statistiken.Verbleibsbilanz; } }

        public TnArt SelectedTnArt
        {
            get { return _SelectedTnArt; }
            set
            {
                _SelectedTnArt = value;
                Changed(nameof(SelectedTnArt));
            }
        }

        public StatisticDataObject SelectedStatisticData
        {
            get { return _SelectedStatisticData; }
            set
            {
                _SelectedStatisticData = value;
                Changed(nameof(SelectedStatisticData));
            }
        }
        public ObservableCollection<StatisticDataObject> SelectedStatisticDatasets
        {
            get { return _SelectedStatisticDatasets; }
        }

        private void SelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed(nameof(SelectedTnCombined));
        }

        /// <summary>
        /// Builds a new array on each read, joining the participations of all selected rows in
        /// selection order.
        /// </summary>
        public IEnumerable<StatistikResultViewModel> SelectedTnCombined
        {
            get
            {
                return SelectedStatisticDatasets.SelectMany(x => x.Tn).ToArray();
            }
        }

        public StatistikPage.Statistiken Modus
        {
            get { return _Modus; }
            set
            {
                // The grid layout keys and the two reason flags are derived from the mode, so
                // their changes are raised here as well.
                _Modus = value;
                Changed(nameof(Modus));
                Changed(nameof(GridSettingsNameData));
                Changed(nameof(GridSettingsNameArten));
                Changed(nameof(ShowBeendigungsgrund));
                Changed(nameof(ShowVerbleibsgrund));
            }
        }

        public StatistikPageViewTypes ViewMode
        {
            get { return _ViewMode; }
            set
            {
                _ViewMode = value;
                Changed(nameof(ViewMode));
            }
        }

        /// <summary>
        /// Read from the settings on each get; a later change of the setting raises no
        /// notification.
        /// </summary>
        public DevExpress.Xpf.Charts.ChartAnimationMode AnimationMode
        {
            get
            {
                if (App.Settings.AnimationsEnabled)
                    return DevExpress.Xpf.Charts.ChartAnimationMode.OnDataChanged;
                else
                    return DevExpress.Xpf.Charts.ChartAnimationMode.None;
            }
        }

        /// <summary>
        /// Every set, even with the same value, saves the setting and rebuilds Items.
        /// </summary>
        public bool ShowEmptyEntries
        {
            get { return _ShowEmptyEntries; }
            set
            {
                _ShowEmptyEntries = value;
                Changed(nameof(ShowEmptyEntries));
                App.Settings.LastShowEmptyEntriesStatistik = value;
                ReinitItems();
            }
        }
        public bool ShowNullEntries
        {
            get { return _ShowNullEntries; }
            set
            {
                _ShowNullEntries = value;
                Changed(nameof(ShowNullEntries));
                App.Settings.LastShowNullEntriesStatistik = value;
                ReinitItems();
            }
        }

        /// <summary>
        /// Returns one layout key per mode and null for a value outside the four.
        /// </summary>
        public string GridSettingsNameArten
        {
            get
            {
                switch (this.Modus)
                {
                    case StatistikPage.Statistiken.Vermittlungserfolg:
                        return "VermittlungserfolgStatistikArten";
                    case StatistikPage.Statistiken.Beendigungsbilanz:
                        return "BeendigungsbilanzStatistikArten";
                    case StatistikPage.Statistiken.Verbleibsbilanz:
                        return "VerbleibsbilanzStatistikArten";
                    case StatistikPage.Statistiken.Maßnahmeerfolg:
                        return "MaßnahmeerfolgStatistikArten";
                    default:
                        return null;
                }
            }
        }
        public string GridSettingsNameData
        {
            get
            {
                switch (this.Modus)
                {
                    case StatistikPage.Statistiken.Vermittlungserfolg:
                        return "VermittlungserfolgStatistikDaten";
                    case StatistikPage.Statistiken.Beendigungsbilanz:
                        return "BeendigungsbilanzStatistikDaten";
                    case StatistikPage.Statistiken.Verbleibsbilanz:
                        return "VerbleibsbilanzStatistikDaten";
                    case StatistikPage.Statistiken.Maßnahmeerfolg:
                        return "MaßnahmeerfolgStatistikDaten";
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Only a real change reaches the page and reloads; Parent has to be set first.
        /// </summary>
        public TimeSpanComboEditItemViewModel TimeSpanMode
        {
            get
            {
                return _TimeSpanMode;
            }
            set
            {
                if (_TimeSpanMode != value)
                {
                    _TimeSpanMode = value;
                    Changed(nameof(TimeSpanMode));
                    Parent.FilterEditor_ValueChanged();
                }
            }
        }

        /// <summary>
        /// There is no equality check, so every assignment reloads through the page; Parent has to
        /// be set first.
        /// </summary>
        public DevExpress.XtraScheduler.TimeInterval Period
        {
            get
            {
                return _Period;
            }
            set
            {
                _Period = value;
                Changed(nameof(Period));
                Parent.FilterEditor_ValueChanged();
            }
        }

        /// <summary>
        /// Each new summary also rebuilds TnArten, so the category rows always point at the current
        /// summary.
        /// </summary>
        public StatisticTnStatusSummaryViewModel BasicData
        {
            get { return _BasicData; }
            set
            {
                _BasicData = value;
                Changed(nameof(BasicData));
                InitTnArten();
            }
        }

        /// <summary>
        /// Six categories with IDs 0 to 5. Each Key is the name of a summary property, so renaming
        /// one of those properties changes its key too; the rows after the total are subsets of it,
        /// as labelled by "davon".
        /// </summary>
        private void InitTnArten()
        {
            TnArten.Clear();
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 0, Key = nameof(BasicData.Gesamt), Bezeichnung = "Gesamte Teilnehmerzahl" });
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 1, Key = nameof(BasicData.PreBeendet), Bezeichnung = "davon planmäßig beendet (ohne Teilnahme)" });
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 2, Key = nameof(BasicData.PreAbgebrochen), Bezeichnung = "davon vorzeitig abgebrochen (ohne Teilnahme)" });
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 3, Key = nameof(BasicData.Aktiv), Bezeichnung = "davon haben bisher teilgenommen" });
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 4, Key = nameof(BasicData.Beendet), Bezeichnung = "davon planmäßig beendet (nach Teilnahme)" });
            TnArten.Add(new TnArt { DataContext = BasicData, ID = 5, Key = nameof(BasicData.Abgebrochen), Bezeichnung = "davon vorzeitig abgebrochen (nach Teilnahme)" });

        }
        /// <summary>
        /// The base class gets false in every case.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

}
