/*
 * Keeps the filter panel's person list and the panel state that feeds it. The hooks at the top
 * hand the base class its database context, the current user's id and admin flags, the current
 * client and two client settings. CurrentSettings then turns the panel state into a
 * FilterSettings, and StartFilter runs the base's BuildQuery on a background task. The result
 * replaces Teilnehmer on the dispatcher thread, after which ListLoadedComplete is raised. Wait and
 * Resume hold filter runs back while the panel is busy. The setters of CurrentPersonType,
 * ShowZeitraum and Zeitraum, and the Apply/Clear methods, each start a new run. LoadFilterSettings
 * restores the stored XML filter without starting one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Panels.PersonFilterPanel.ViewModels;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// The person list of the filter panel (TeilnehmerFilter): the program's half of
    /// TnFilterListeBase (data access of Priletra.life.data) with the current user, client and
    /// settings, the selection and the events the pages listen to.
    /// </summary>
    public class TnFilterListe : TnFilterListeBase<TnFilterListe>
    {
        #region Hooks of the base
        /// <summary>
        /// Every call opens a new context: the background query and LoadFilterSettings each open
        /// their own and dispose of it when done.
        /// </summary>
        protected override QlDataContext NewDb() => new QlDataContext();
        /// <summary>
        /// Falls back to MainModule.ActUser when there is no rights manager or it has no user; with
        /// neither, UserId is 0 and both admin flags are false.
        /// </summary>
        private Raldero.connect.core.Identity.QlUser RightsUser => MainModule.GetRightsManager()?.User ?? MainModule.ActUser;
        protected override int UserId => RightsUser?.UserId ?? 0;
        protected override bool UserIsClientAdmin => RightsUser?.IsClientAdmin == true;
        protected override bool UserIsGlobalAdmin => RightsUser?.IsGlobalAdmin == true;
        protected override Mandanten GetActMandant => MainModule.ActMandant;
        protected override bool MandantDbSettingsEnableSecurity => MandantDbSettings.Default.EnableSecurity;
        protected override bool MandantDbSettingsUseGroupResponsibilities => MandantDbSettings.Default.UseGroupResponsibilities;
        #endregion

        #region Events
        public delegate void ListLoadedCompleteEventHandler(object sender, ListLoadedEventArgs e);
        /// <summary>
        /// Raised after each run of the filter; TeilnehmerChanged tells whether the list holds other persons than before.
        /// </summary>
        public event ListLoadedCompleteEventHandler ListLoadedComplete;

        /// <summary>
        /// Init-only, so a handler cannot change the flag that the other handlers see.
        /// </summary>
        public class ListLoadedEventArgs : EventArgs
        {
            public bool TeilnehmerChanged { get; init; }
        }

        /// <summary>
        /// Derives from CancelEventArgs: a handler vetoes the change by setting Cancel, and the
        /// SelectedItem setter checks that flag after all handlers have run.
        /// </summary>
        public class SelectItemChangingEventArgs : CancelEventArgs
        {
            public TnFilterListObject OldItem { get; init; }
            public TnFilterListObject NewItem { get; init; }
        }

        public class SelectItemChangedEventArgs : EventArgs
        {
            public TnFilterListObject OldItem { get; init; }
            public TnFilterListObject NewItem { get; init; }
        }

        public event EventHandler<SelectItemChangingEventArgs> SelectedItemChanging;
        public event EventHandler<SelectItemChangedEventArgs> SelectedItemChanged;
        #endregion

        #region List and selection
        /// <summary>
        /// The collection is never reassigned, only cleared and refilled, so bindings keep the same
        /// instance across filter runs.
        /// </summary>
        public ObservableCollection<TnFilterListObject> Teilnehmer { get; } = new();

        private TnFilterListObject _SelectedItem;
        /// <summary>
        /// A change can be cancelled by a SelectedItemChanging handler; then the old item stays selected.
        /// </summary>
        public TnFilterListObject SelectedItem
        {
            get => _SelectedItem;
            set
            {
                // Assigning the item that is already selected raises neither event.
                if (_SelectedItem == value) return;
                var changing = new SelectItemChangingEventArgs { OldItem = _SelectedItem, NewItem = value };
                SelectedItemChanging?.Invoke(this, changing);
                if (changing.Cancel)
                {
                    // Changed is raised even when the change is cancelled, so a bound control that
                    // already shows the new row reads the old item back.
                    Changed(nameof(SelectedItem));
                    return;
                }
                var old = _SelectedItem;
                _SelectedItem = value;
                Changed(nameof(SelectedItem));
                // The field is updated before this event, so handlers that read SelectedItem
                // already see the new item.
                SelectedItemChanged?.Invoke(this, new SelectItemChangedEventArgs { OldItem = old, NewItem = value });
            }
        }

        /// <summary>
        /// Returns null when the id is not in the current list, for example after a filter run
        /// dropped that person.
        /// </summary>
        public TnFilterListObject GetItem(int id) => Teilnehmer.FirstOrDefault(x => x.ID == id);

        /// <summary>
        /// Goes through the setter, so a SelectedItemChanging handler can refuse to clear the
        /// selection.
        /// </summary>
        public void ClearSelection() => SelectedItem = null;
        #endregion

        #region Filter values
        private PersonenFilterMode? _CurrentPersonType;
        public PersonenFilterMode? CurrentPersonType
        {
            get => _CurrentPersonType;
            set
            {
                // A filter run starts only on a real change; LoadFilterSettings writes the backing
                // field directly so that loading does not start one.
                if (_CurrentPersonType == value) return;
                _CurrentPersonType = value;
                Changed(nameof(CurrentPersonType));
                StartFilter();
            }
        }

        /// <summary>
        /// The filter kind of the current person type (the int of FilterModeTn/FilterModeMA/...;
        /// negative: a free filter field).
        /// </summary>
        public int Filter { get; set; }
        public Referenznummerarten RefNrArt { get; set; }
        /// <summary>
        /// Starts as an empty array, so FilterstatusInt yields an empty sequence rather than
        /// failing until statuses are set.
        /// </summary>
        public IEnumerable<Teilnahmestatus> Filterstatus { get; set; } = Array.Empty<Teilnahmestatus>();
        public IEnumerable<int> FilterstatusInt => Filterstatus.Select(x => (int)x);
        public int? Zuständigkeit { get; set; }
        public string Zuständigkeitbezeichnung { get; set; }
        public bool? RehaSet { get; set; }
        /// <summary>
        /// Only an explicit true counts; null and false both give false to CurrentSettings.
        /// </summary>
        public bool Reha => RehaSet == true;
        public bool Migration { get; set; }
        public string Rechtskreis { get; set; }
        public string Ausbildung { get; set; }
        public int? Stufe { get; set; }
        public string Stufenname { get; set; }
        public int? FilterFeldID { get; set; }
        public string Filtername { get; set; }
        public string FilterFeldEntry { get; set; }
        private bool _ShowZeitraum;
        private ZeitraumType _Zeitraum = new ZeitraumType();
        /// <summary>
        /// Shown and hidden with F12 in the filter panel; the list is filtered again with or without the period.
        /// </summary>
        public bool ShowZeitraum { get => _ShowZeitraum; set { _ShowZeitraum = value; Changed(nameof(ShowZeitraum)); StartFilter(); } }
        /// <summary>
        /// A new period only reruns the filter while it is shown, because StartFilter passes a null
        /// period otherwise.
        /// </summary>
        public ZeitraumType Zeitraum { get => _Zeitraum; set { _Zeitraum = value; Changed(nameof(Zeitraum)); if (ShowZeitraum) StartFilter(); } }
        public bool IsLoading { get; private set; }
        public bool ShowDynamicGroupWarning { get; private set; }

        public ObservableCollection<TnFilterGroupItemViewModel> Gruppen { get; } = new();
        public ObservableCollection<TnFilterStandortItemViewModel> Standorte { get; } = new();
        public ObservableCollection<TnFilterAuftragItemViewModel> Aufträge { get; } = new();

        /// <summary>
        /// Each access builds a new array from the current IsSelected flags, so the sequence does
        /// not follow later changes to the selection.
        /// </summary>
        public IEnumerable<TnFilterGroupItemViewModel> GruppenSet => Gruppen.Where(x => x.IsSelected).ToArray();
        public IEnumerable<int> GruppenIds => GruppenSet.Select(x => x.ID).ToArray();
        public IEnumerable<int> SelectedStandortIds => Standorte.Where(x => x.IsSelected).Select(x => x.Id).ToArray();
        public string StandortNames => string.Join(", ", Standorte.Where(x => x.IsSelected).Select(x => x.DisplayName));
        public IEnumerable<int> SelectedAuftragIds => Aufträge.Where(x => x.IsSelected).Select(x => x.Id).ToArray();
        /// <summary>
        /// Only the first selected order counts: with orders 4 and 9 selected in list order,
        /// Massnahme is 4. CurrentSettings treats groups and sites the same way.
        /// </summary>
        public int? Massnahme => SelectedAuftragIds.Any() ? SelectedAuftragIds.First() : null;

        /// <summary>
        /// Warns when a selected group is a dynamic one (its members come from conditions).
        /// </summary>
        public void EvaluateDynamicGroupWarning()
        {
            // Only sets the flag and raises Changed; the list is not filtered again.
            ShowDynamicGroupWarning = GruppenSet.Any(x => x.Dynamisch);
            Changed(nameof(ShowDynamicGroupWarning));
        }

        /// <summary>
        /// These three only change selection flags; the list stays as it is until the matching
        /// Apply…FilterChanges method runs the filter.
        /// </summary>
        public void SelectSingleGroupItem(TnFilterGroupItemViewModel item, bool alone) => SelectSingle(Gruppen, item, alone, x => x.IsSelected, (x, v) => x.IsSelected = v);
        public void SelectSingleStandortItem(TnFilterStandortItemViewModel item, bool alone) => SelectSingle(Standorte, item, alone, x => x.IsSelected, (x, v) => x.IsSelected = v);
        public void SelectSingleAuftragItem(TnFilterAuftragItemViewModel item, bool alone) => SelectSingle(Aufträge, item, alone, x => x.IsSelected, (x, v) => x.IsSelected = v);

        /// <summary>
        /// Alone: only this row is selected; otherwise the row is added to (or taken from) the selection.
        /// </summary>
        private static void SelectSingle<TItem>(IEnumerable<TItem> items, TItem item, bool alone, Func<TItem, bool> get, Action<TItem, bool> set)
        {
            if (alone)
            {
                // Every row is written, and only the row that is the very same object as item ends
                // up true; if item is not in the list, all rows end up unselected.
                foreach (var x in items) set(x, ReferenceEquals(x, item));
            }
            else set(item, !get(item));
        }

        /// <summary>
        /// Each Apply method raises Changed on the summary property the panel shows for that box,
        /// then starts a single filter run.
        /// </summary>
        public void ApplyGroupFilterChanges() { Changed(nameof(GruppenSet)); StartFilter(); }
        public void ApplyStandortFilterChanges() { Changed(nameof(StandortNames)); StartFilter(); }
        public void ApplyAuftragFilterChanges() { Changed(nameof(Massnahme)); StartFilter(); }

        /// <summary>
        /// All flags are cleared first and the filter runs once afterwards, not once per row.
        /// </summary>
        public void ClearGroupsFilter() { foreach (var x in Gruppen) x.IsSelected = false; ApplyGroupFilterChanges(); }
        public void ClearStandorteFilter() { foreach (var x in Standorte) x.IsSelected = false; ApplyStandortFilterChanges(); }
        public void ClearAufträgeFilter() { foreach (var x in Aufträge) x.IsSelected = false; ApplyAuftragFilterChanges(); }
        #endregion

        #region Settings
        /// <summary>
        /// Reads the stored filter (Settings.TnFilterSettings, XML) of the current person type and
        /// the group list of the client.
        /// </summary>
        public void LoadFilterSettings()
        {
            TnFilterSettings stored = null;
            var xml = Settings.Default.TnFilterSettings;
            // An empty setting skips deserialisation; unreadable XML makes XmlSerializer throw
            // InvalidOperationException, which is swallowed, and both cases fall back to
            // participant mode.
            if (!string.IsNullOrWhiteSpace(xml))
                try
                {
                    using var reader = new System.IO.StringReader(xml);
                    stored = (TnFilterSettings)new XmlSerializer(typeof(TnFilterSettings)).Deserialize(reader);
                }
                catch (InvalidOperationException) { }
            stored ??= new TnFilterSettings { CurrentMode = PersonenFilterMode.Teilnehmer };

            var s = stored.GetCurrentSettings();
            // Written to the field, not through the setter, so restoring the mode does not start a
            // filter run before the rest of the values are in place.
            _CurrentPersonType = stored.CurrentMode;
            Filter = s.Filter;
            Filterstatus = s.Status.Select(x => x.Value).ToArray();
            Zuständigkeit = s.Zuständigkeit;
            Stufe = s.Stufe;
            RehaSet = s.Reha;
            Migration = s.Migration;
            Rechtskreis = s.Rechtskreis;
            Ausbildung = s.Ausbildung;
            FilterFeldEntry = s.FilterFeldEntry;
            // If the stored id is no longer listed, the first kind marked IstPerson is taken; if
            // there is none, RefNrArt is null.
            RefNrArt = Listings.ReferenzNrArten.FirstOrDefault(x => x.ID == s.RefnrID) ?? Listings.ReferenzNrArten.FirstOrDefault(x => x.IstPerson);

            Gruppen.Clear();
            // Groups are read only with an active client: they must not be deleted and must either
            // have no client or the current one, ordered by Reihenfolge and then Bezeichnung.
            // Without a client the box stays empty.
            if (HasActMandant)
                using (var db = NewDb())
                    foreach (var g in db.Teilnehmerfilter.Where(x => x.TechDaten.Geloescht == false && (x.MandantID == null || x.MandantID == GetActMandant.ID))
                                 .OrderBy(x => x.Reihenfolge).ThenBy(x => x.Bezeichnung).ToArray())
                        Gruppen.Add(new TnFilterGroupItemViewModel
                        {
                            Parent = this,
                            ID = g.ID,
                            Anzeigename = g.Bezeichnung,
                            Dynamisch = g.IstDynamischerFilter,
                            DynamischeBedingung = g.Filterbedingungen,
                            Zuordnungen = Array.Empty<TnFilterGroupDetailItemViewModel>(),
                        });
            // Selects only the group whose id equals the stored one; if that group no longer
            // exists, none is selected. Sites and orders are left unchanged here.
            foreach (var g in Gruppen) g.IsSelected = g.ID == s.Gruppe;
            // Only notifies; no filter is run, so the caller has to call StartFilter after
            // loading.
            Changed(nameof(CurrentPersonType));
        }

        /// <summary>
        /// The settings the base builds its query from. A person type without an own filter kind
        /// runs as participants.
        /// </summary>
        private FilterSettings CurrentSettings()
        {
            // Takes the first selected group, site and order as single ids. The status array is
            // copied, so later changes to Filterstatus do not reach a run already started.
            var settings = new FilterSettings
            {
                TnGroupID = GruppenIds.Any() ? GruppenIds.First() : null,
                StandortID = SelectedStandortIds.Any() ? SelectedStandortIds.First() : null,
                MassnahmeID = Massnahme,
                StufeID = Stufe,
                Zuständigkeit = Zuständigkeit,
                Ausbildungsberuf = Ausbildung,
                RechtskreisFilter = Rechtskreis,
                MigrationFilter = Migration,
                RehaFilter = Reha,
                Filterstatus = FilterstatusInt.ToArray(),
                FilterFeldID = Filter < 0 ? FilterFeldID : null,
                FilterFeldEntry = FilterFeldEntry,
                FilterFeldHasEntry = Filter < 0 && string.IsNullOrEmpty(FilterFeldEntry),
            };
            // The same int is cast to the enum of the current mode and boxed, since the arms have
            // different enum types. A null mode, and every mode not listed, is read as
            // FilterModeTn.
            settings.FilterMode = CurrentPersonType switch
            {
                PersonenFilterMode.Mitarbeiter => (object)(FilterModeMA)Filter,
                PersonenFilterMode.Mitglied or PersonenFilterMode.Mitglieder => (FilterModeMG)Filter,
                PersonenFilterMode.Fall or PersonenFilterMode.Fälle => (FilterModeFl)Filter,
                _ => (FilterModeTn)Filter,
            };
            return settings;
        }

        /// <summary>
        /// The parameter Zeitraum hides the property, so the period passed in is used rather than
        /// the one shown in the panel.
        /// </summary>
        public int[] GetFilteredTvIDsOrderedByNameZeitraum(ZeitraumType Zeitraum, TnFilterStatusMode Mode, bool withArchiviert)
            => GetFilteredTvIDsOrderedByNameZeitraum(CurrentSettings(), Zeitraum, Mode, withArchiviert);
        #endregion

        #region Running the filter
        /// <summary>
        /// Belongs to the latest run only; each continuation checks its own captured source, so a
        /// result from a superseded run is dropped.
        /// </summary>
        private CancellationTokenSource _Run;
        /// <summary>
        /// Counts nested Wait calls; a run is deferred while it is above zero.
        /// </summary>
        private int _WaitCount;

        /// <summary>
        /// Runs the query in the background and replaces the list on the UI thread. While the filter
        /// waits (an open filter box) the run is kept for Resume.
        /// </summary>
        public void StartFilter(bool reload = false)
        {
            // While waiting, only the wish for a run is recorded; Resume starts one run for all
            // deferred calls.
            if (_WaitCount > 0)
            {
                mustresume = true;
                return;
            }
            if (reload) ReloadZuständigkeiten();
            // The earlier run is cancelled before the client check, so without a client the old
            // result can no longer arrive, but the list itself is left as it is.
            Cancel();
            if (!HasActMandant) return;

            // The settings and the period are captured here on the calling thread, so the
            // background task never reads panel state that may change meanwhile.
            var run = _Run = new CancellationTokenSource();
            var settings = CurrentSettings();
            var zeitraum = ShowZeitraum ? Zeitraum : null;
            // Is null outside a WPF application; the result is then applied directly on the
            // continuation's thread.
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            IsLoading = true;
            Changed(nameof(IsLoading));

            // The token only keeps the task from starting if cancellation comes first; a query
            // that is already running is not interrupted, and its result is discarded in Apply.
            Task.Run(() =>
            {
                using var db = NewDb();
                // ToArray runs the query in the database before the projection; sorting by Name
                // happens in memory, with null names first.
                var found = BuildQuery(settings, db, zeitraum).ToArray()
                    .Select(x => new TnFilterListObject
                    {
                        ID = x.ID,
                        Name = x.TnName?.ToString(),
                        Nr = x.Nr,
                        RegIDs = x.qRegIDs?.ToArray(),
                    })
                    .OrderBy(x => x.Name).ToArray();
                return found;
            }, run.Token).ContinueWith(t =>
            {
                void Apply()
                {
                    // A cancelled run returns before touching IsLoading, which now belongs to the
                    // newer run.
                    if (run.IsCancellationRequested || t.IsCanceled) return;
                    IsLoading = false;
                    Changed(nameof(IsLoading));
                    // A failed query is reported like any other error of the UI thread.
                    if (t.IsFaulted) throw t.Exception.InnerException ?? t.Exception;
                    // Compares the ids in order: the same persons in the same order give false,
                    // while a rename that moves a person in the name order gives true.
                    var changed = !Teilnehmer.Select(x => x.ID).SequenceEqual(t.Result.Select(x => x.ID));
                    // The rows are new objects, so SelectedItem keeps the old instance; GetItem
                    // with its id finds the new row.
                    Teilnehmer.Clear();
                    foreach (var x in t.Result) Teilnehmer.Add(x);
                    Changed(nameof(Teilnehmer));
                    ListLoadedComplete?.Invoke(this, new ListLoadedEventArgs { TeilnehmerChanged = changed });
                }
                // CheckAccess is true on the UI thread; from any other thread Apply is queued
                // asynchronously.
                if (dispatcher == null || dispatcher.CheckAccess()) Apply();
                else dispatcher.BeginInvoke((Action)Apply);
            });
        }

        /// <summary>
        /// Cancels a running query and empties the list (client closed, new client opened).
        /// </summary>
        public void StopFilter()
        {
            // Clearing mustresume keeps a deferred run from starting at the next Resume. Clearing
            // the selection goes through the setter, so a handler can refuse it, but the list is
            // emptied anyway.
            Cancel();
            mustresume = false;
            SelectedItem = null;
            Teilnehmer.Clear();
            IsLoading = false;
            Changed(nameof(IsLoading));
        }

        /// <summary>
        /// Cancels a running query; the list stays as it is.
        /// </summary>
        public void Cancel()
        {
            // Only signals the token; as long as a new run has not started, the result of the old
            // one is discarded when it arrives.
            _Run?.Cancel();
            _Run = null;
        }

        /// <summary>
        /// Each Wait needs a matching Resume, or every later StartFilter is only deferred.
        /// </summary>
        public void Wait() => _WaitCount++;

        public void Resume()
        {
            // Extra Resume calls never take the counter below zero, and a deferred run starts only
            // when the last Wait is released.
            if (_WaitCount > 0) _WaitCount--;
            if (_WaitCount == 0 && mustresume)
            {
                mustresume = false;
                StartFilter();
            }
        }
        #endregion
    }
}

namespace Priletra.life.Panels.PersonFilterPanel.ViewModels
{
    /// <summary>
    /// An order (Auftrag) row of the filter panel's order box, like TnFilterStandortItemViewModel.
    /// </summary>
    public class TnFilterAuftragItemViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Values are kept through the GetValue and SetValue of ViewModelBase; the filter reads Id
        /// and IsSelected through SelectedAuftragIds and Massnahme.
        /// </summary>
        public TnFilterAuftragItemViewModel(int id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        /// <summary>
        /// Changing this flag does not run the filter; ApplyAuftragFilterChanges does that.
        /// </summary>
        public bool IsSelected
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string DisplayName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
