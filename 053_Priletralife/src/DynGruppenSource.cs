/*
 * Keeps four client-scoped in-memory lists (participants, cases, staff and members) plus the list
 * of dynamic groups, and serves them from one shared instance. Each list getter reloads only when
 * asked to, at most every 15 seconds, or after the client changes. A reload runs synchronously
 * through BeginLoad, a per-list Begin method that does a full or incremental database read, and a
 * Finish method that clears the busy flags and raises change notifications. Incremental reads
 * merge deletions and changed rows since a per-list change marker into the cache, then check the
 * result against the server's row count.
 */
using Microsoft.EntityFrameworkCore;
using System.Windows.Threading;
using Priletra.life.data;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

#nullable enable
namespace Priletra.life
{
    public class DynGruppenSource : ViewModelBase
    {
        private static DynGruppenSource? _Singelton;
        /// <summary>
        /// Created on first access and kept for the life of the process, so every caller shares the
        /// same caches, change markers and busy flags.
        /// </summary>
        public static DynGruppenSource Singelton => _Singelton ??= new DynGruppenSource();
        /// <summary>
        /// Minimum age in milliseconds (15 seconds) before a list getter reloads on its own;
        /// UpdateDynamicGroups also uses it to move the change markers back.
        /// </summary>
        const int UpdateTime = 15000;
        private DynGruppenSource() : base() { }


        /// <summary>
        /// Each list's getter runs in turn, so with Update set this can trigger up to four
        /// sequential loads before the combined array is built.
        /// </summary>
        public IEnumerable<DynGruppenPersonBase> AllePersonenUndFälle(bool Update)
        {
            return [.. AlleTeilnehmer(Update).OfType<DynGruppenPersonBase>(), .. AlleFälle(Update), .. AlleMitarbeiter(Update), .. AlleMitglieder(Update)];
        }


        /// <summary>
        /// Same as AllePersonenUndFälle but without cases, and keeps only participants that are
        /// DynGruppenPerson instances.
        /// </summary>
        public IEnumerable<DynGruppenPerson> AllePersonen(bool Update)
        {
            return [.. AlleTeilnehmer(Update).OfType<DynGruppenPerson>(), .. AlleMitarbeiter(Update), .. AlleMitglieder(Update)];
        }
        #region Teilnehmer
        /// <summary>
        /// Serialises loads of the participant list across threads; the other lists each have their
        /// own lock, so different lists can load at the same time.
        /// </summary>
        private readonly Lock AlleTeilnehmerSync = new();
        /// <summary>
        /// Shared by all four lists: a switch detected by any one loader updates it and drops all
        /// four caches, so every list does a full load for the new client.
        /// </summary>
        private int _LastTnMandantID;
        /// <summary>
        /// Set for the whole synchronous load and cleared in FinishLoadTeilnehmer, so a call that
        /// arrives during a load returns the current cache instead of starting a second load.
        /// </summary>
        private bool _LoadingTeilnehmer;
        /// <summary>
        /// Local time of the last finished load; together with UpdateTime it sets when the next
        /// automatic reload is due.
        /// </summary>
        public DateTime LastTeilnehmerUpdate;
        /// <summary>
        /// Server-side change time that incremental loads ask for changes since; it starts at
        /// construction time but only matters once the cache has been filled by a full load.
        /// </summary>
        private DateTime _LastTeilnehmerChange = DateTime.Now;
        private IEnumerable<DynGruppenTn>? _AlleTeilnehmer;
        public IEnumerable<DynGruppenTn> AlleTeilnehmer(bool Update)
        {
            // Cheap unlocked pre-check: a load is considered only when Update is set, a client is
            // active, no load is running, and the cache is missing, belongs to another client, or
            // is older than 15 seconds.
            if (Update && MainModule.ActMandant != null && !_LoadingTeilnehmer && (_AlleTeilnehmer == null || _LastTnMandantID != IdentityManager.ClientId || (LastTeilnehmerUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
            {
                using (AlleTeilnehmerSync.EnterScope())
                {
                    // Rechecked inside the lock because another thread may have finished a load
                    // while this one waited; the Update and client checks are not repeated.
                    if (!_LoadingTeilnehmer && (_AlleTeilnehmer == null || _LastTnMandantID != IdentityManager.ClientId || (LastTeilnehmerUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
                        LoadTeilnehmer();
                }
            }
            // Never returns null: before the first load, or when no client is active, callers get
            // an empty sequence.
            return _AlleTeilnehmer ?? [];
        }

        private void LoadTeilnehmer()
        {
            _LoadingTeilnehmer = true;
            // The begin/finish pair runs synchronously. Finish always clears the busy and loading
            // flags; an exception from Begin is passed to it and shown.
            FinishLoadTeilnehmer(BeginLoad(BeginLoadTeilnehmer));
        }

        /// <summary>
        /// After a client switch the caches of all lists are dropped, so each loader does a full
        /// load instead of merging rows from another client. An exception from Begin is returned
        /// for Finish to show.
        /// </summary>
        private object BeginLoad(Func<object?, object> Begin)
        {
            // Compared with the stored client ID; on a mismatch the stored ID is replaced and all
            // four caches are cleared, so the Begin method sees a null cache and does a full load.
            var customerID = IdentityManager.ClientId;
            if (customerID != _LastTnMandantID)
            {
                _LastTnMandantID = customerID;
                _AlleTeilnehmer = null;
                _AlleFälle = null;
                _AlleMitarbeiter = null;
                _AlleMitglieder = null;
            }

            // Cleared again by the matching Finish method, which runs whether Begin returned
            // normally or threw.
            IsBusy = true;
            try
            {
                return Begin(null);
            }
            catch (Exception ex)
            {
                // The exception is handed back as the result rather than thrown, so the Finish
                // method always runs and decides between showing an error and raising
                // notifications.
                return ex;
            }
        }

        /// <summary>
        /// Returns a boxed bool that says whether the list content changed; the retry loop and all
        /// database work happen inside, and the cache and change marker are updated after the loop.
        /// </summary>
        private object BeginLoadTeilnehmer(object? obj)
        {
            bool Changed = false;
            var CurrentDate = DateTime.Now;
            DateTime ServerTime = default;
            IEnumerable<DynGruppenTn> NewTeilnehmer = Array.Empty<DynGruppenTn>();
            // A DbUpdateException with the closed-reader message is retried; after the third such
            // failure the loop ends and the value NewTeilnehmer held at that moment is stored.
            int LoadInterationCount = 3; //Maxiale Ladevorgänge auf Grund von Nichterfolg der vorherigen
            while (true)
            {
                try
                {
                    Changed = false;
                    // Suspends dispatcher message processing on this thread for the duration of
                    // the database work, so no queued UI work can run and re-enter these getters
                    // while the load is in progress.
                    using (Dispatcher.CurrentDispatcher.DisableProcessing())
                    using (QlDataContext Db = ConnectionManager.NewDataContext(nameof(BeginLoadTeilnehmer)))
                    {   //*C Client Datenbank, daher darf nur die Client-ID als Filter benutzt werden*
                        // Read before loading so the new change marker can be limited to the
                        // server's clock after the loop.
                        ServerTime = Db.ServerTime;
                        // A null cache means first use or a client switch from BeginLoad; only
                        // this path reads the whole table, and it always counts as a change.
                        if (_AlleTeilnehmer == null)
                        {
                            NewTeilnehmer = DynGruppenTn.LoadSafe(Db, _LastTnMandantID);
                            Changed = true;
                        }
                        else
                        {
                            // Deleted records since the participant change marker; each one names
                            // a TnID and an optional TvId.
                            var DelTnIds = DynGruppenTn.LoadDeletedDynGruppenTn.LoadSafe(_LastTnMandantID, _LastTeilnehmerChange, Db);
                            var NewChanges = DynGruppenTn.LoadChangesSafe(Db, _LastTnMandantID, _LastTeilnehmerChange);
                            // Old and changed rows are merged, rows matching a deletion are
                            // removed (a null TvId matches only a null TvId), and each (Id, TvId)
                            // pair keeps its newest row. Example: cached (5, null) changed at t1
                            // plus a change row (5, null) at t2 later than t1 gives only the t2
                            // row; a deletion (7, 3) removes (7, 3) but not (7, null).
                            NewTeilnehmer = [.. _AlleTeilnehmer
                                            .Concat(NewChanges)
                                            .Where(tn => !DelTnIds.Any(x => x.TnID == tn.Id && (!x.TvId.HasValue && !tn.TvId.HasValue || x.TvId.HasValue && tn.TvId.HasValue && x.TvId.Value == tn.TvId.Value)))
                                            .GroupBy(tn => new { tn.Id, tn.TvId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                            // Server-side row count for the client, used to detect rows that the
                            // change and deletion queries did not show.
                            var Count = DynGruppenTn.LoadCountSafe(Db, _LastTnMandantID);
                            // Computed before the count reconciliation below, so a mismatch fixed
                            // by that loop still reports a change.
                            Changed = DelTnIds.Any() || NewChanges.Any() || NewTeilnehmer.Count() != Count; //Wenn Anzahl nicht stimmmt ist auch was passiert.
                            // Repeats until the local count matches the server. A full reload sets
                            // Count to its own length, so that branch always ends the loop.
                            while (NewTeilnehmer.Count() != Count)
                                if (NewTeilnehmer.Count() > Count || Count - NewTeilnehmer.Count() > Math.Min(NewTeilnehmer.Count(), 1000))
                                {//Wenn mehr geladen sind oder es mehr als 1000 Einträge Unterschied sind wird alles neu geladen.    
                                    // Example of this branch: 50 local against 200 on the server
                                    // gives a gap of 150, which is more than min(50, 1000) = 50;
                                    // 5000 against 6200 gives 1200, which is more than 1000. Both
                                    // do a full reload, as does any case with more rows locally.
                                    NewTeilnehmer = DynGruppenTn.LoadSafe(Db, _LastTnMandantID);
                                    Count = NewTeilnehmer.Count();
                                }
                                else
                                {//Gezielt Teilnehmer laden, die nicht mehr vorhanden sind.
                                    // Example of the targeted branch: 500 local against 600 on the
                                    // server gives a gap of 100, within min(500, 1000) = 500. Rows
                                    // without a TvId are passed by Id and rows with one by TvId,
                                    // so the server can return only records not held yet.
                                    var LoadedIds = NewTeilnehmer.Where(x => !x.TvId.HasValue).Select(x => x.Id).Distinct().ToArray();
                                    var LoadedTvIds = NewTeilnehmer.Where(x => x.TvId.HasValue).Select(x => x.TvId!.Value).Distinct().ToArray();
                                    var NewLoadedTn = DynGruppenTn.LoadWithoutIDsSafe(Db, _LastTnMandantID, LoadedIds, LoadedTvIds);
                                    if (NewLoadedTn.Any())
                                    {
                                        Count = DynGruppenTn.LoadCountSafe(Db, _LastTnMandantID);
                                        // On success the count is read again, and the returned
                                        // rows are merged with the cached list under the same
                                        // keep-newest rule before the loop compares counts again.
                                        NewTeilnehmer = _AlleTeilnehmer
                                            .Concat(NewLoadedTn)
                                            .GroupBy(tn => new { tn.Id, tn.TvId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())
                                            .ToArray();
                                    }
                                    else
                                        NewTeilnehmer = [];
                                }
                        }
                    }
                }
                catch (DbUpdateException ex)
                {
                    // Any other DbUpdateException is rethrown to BeginLoad, which passes it to
                    // Finish to be shown; other exception types also reach BeginLoad unhandled.
                    if (ex.Message.Contains("when the data reader is closed is not a valid operation"))
                    {
                        LoadInterationCount--;
                        if (LoadInterationCount > 0)
                            continue;
                    }
                    else
                        throw;
                }
                // Reached after a successful pass or after the third closed-reader failure, when
                // the counter is no longer positive.
                break;
            }
            // The cache is stored sorted by surname and then first name, and as a materialised
            // array, so repeated enumeration does not re-run the merge queries.
            _AlleTeilnehmer = [.. NewTeilnehmer
                .OrderBy(x => x.NameType.Nachname)
                .ThenBy(x => x.NameType.Vorname)];
            // The marker moves to the newest change time among the loaded rows. If the list is
            // empty the old marker is kept, but it is still limited by the two checks below.
            if (NewTeilnehmer.Any())
                _LastTeilnehmerChange = NewTeilnehmer.Select(x => x.LastChangeDatum()).Max();
            // Capping at the server time stops the next incremental query from asking from a point
            // the server has not reached yet.
            if (ServerTime < _LastTeilnehmerChange)
                _LastTeilnehmerChange = ServerTime;
            if (CurrentDate < _LastTeilnehmerChange) //Falls der Server auf einem anderen Computer liegt und eine falsche Zeit hat.
                _LastTeilnehmerChange = CurrentDate;

            // Stamped after the load, so the 15-second wait counts from the end of this load.
            LastTeilnehmerUpdate = DateTime.Now;
            return Changed;
        }


        /// <summary>
        /// obj is either the exception returned by BeginLoad or the boxed Changed flag from
        /// BeginLoadTeilnehmer; the flags are cleared before anything else so a later getter call
        /// can load again.
        /// </summary>
        private void FinishLoadTeilnehmer(object? obj)
        {
            _LoadingTeilnehmer = false;
            IsBusy = false;
            if (obj is Exception ex)
                Msg.Show("Dynamische Gruppen", "Fehler: Dynamische Gruppen", "Es ist ein Fehler beim Laden der Teilnehmer für die dynamischen Gruppen aufgetreten. Genaueres entnehmen Sie den Fehlerdetails", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
            else if ((bool)obj!)
            {
                // Listeners are told only when the load reported a change; a load with no changes
                // raises nothing.
                Changed("Teilnehmer");
                // The filter is refreshed only when it is in participant mode and one of its group
                // IDs belongs to a dynamic group returned by DynGruppen.Gruppen().
                if (TeilnehmerFilter.IsTeilnehmer() && TeilnehmerFilter.TnFilterListe.GruppenIds.Any())
                    if (DynGruppen.Gruppen().Any(x => TeilnehmerFilter.TnFilterListe.GruppenIds.Contains(x.ID)))
                        TeilnehmerFilter.Refresh();
            }
        }
        #endregion
        #region Fälle
        private readonly Lock AlleFälleSync = new();
        private bool _LoadingFälle;
        public DateTime LastFälleUpdate;
        private DateTime _LastFälleChange = DateTime.Now;
        private IEnumerable<DynGruppenFl>? _AlleFälle;
        /// <summary>
        /// Same gate as AlleTeilnehmer, using the case list's own lock, flag and timestamp; the
        /// client ID it compares against is the shared _LastTnMandantID.
        /// </summary>
        public IEnumerable<DynGruppenFl> AlleFälle(bool Update)
        {
            if (Update && MainModule.ActMandant != null && !_LoadingFälle && (_AlleFälle == null || _LastTnMandantID != IdentityManager.ClientId || (LastFälleUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
            {
                using (AlleFälleSync.EnterScope())
                {
                    if (!_LoadingFälle && (_AlleFälle == null || _LastTnMandantID != IdentityManager.ClientId || (LastFälleUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
                        LoadFälle();
                }
            }
            return _AlleFälle ?? [];
        }

        private void LoadFälle()
        {
            _LoadingFälle = true;
            FinishLoadFälle(BeginLoad(BeginLoadFälle));
        }

        private object BeginLoadFälle(object? obj)
        {
            bool Changed = false;
            var CurrentDate = DateTime.Now;
            DateTime ServerTime = default;
            IEnumerable<DynGruppenFl> NewFälle = Array.Empty<DynGruppenFl>();
            int LoadInterationCount = 3; //Maxiale Ladevorgänge auf Grund von Nichterfolg der vorherigen
            while (true)
            {
                try
                {
                    Changed = false;
                    using (Dispatcher.CurrentDispatcher.DisableProcessing())
                    using (QlDataContext Db = ConnectionManager.NewDataContext(nameof(BeginLoadFälle)))
                    {   //*C Client Datenbank, daher darf nur die Client-ID als Filter benutzt werden*
                        ServerTime = Db.ServerTime;
                        if (_AlleFälle == null)
                        {
                            NewFälle = DynGruppenFl.LoadSafe(Db, _LastTnMandantID);
                            Changed = true;
                        }
                        else
                        {
                            // Deletions are asked for since _LastTeilnehmerChange, while the
                            // change query below uses _LastFälleChange.
                            var DelTnIds = DynGruppenFl.LoadDeletedDynGruppenFl.LoadSafe(_LastTnMandantID, _LastTeilnehmerChange, Db);
                            var NewChanges = DynGruppenFl.LoadChangesSafe(Db, _LastTnMandantID, _LastFälleChange);
                            // Cases are merged by the same rule as participants: key (Id, TvId),
                            // deletions removed by TnID and a matching or both-null TvId, newest
                            // row kept.
                            NewFälle = [.. _AlleFälle
                                            .Concat(NewChanges)
                                            .Where(tn => !DelTnIds.Any(x => x.TnID == tn.Id && (!x.TvId.HasValue && !tn.TvId.HasValue || x.TvId.HasValue && tn.TvId.HasValue && x.TvId.Value == tn.TvId.Value)))
                                            .GroupBy(tn => new { tn.Id, tn.TvId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                            var Count = DynGruppenFl.LoadCountSafe(Db, _LastTnMandantID);
                            Changed = DelTnIds.Any() || NewChanges.Any() || NewFälle.Count() != Count; //Wenn Anzahl nicht stimmmt ist auch was passiert.
                            while (NewFälle.Count() != Count)
                                if (NewFälle.Count() > Count || Count - NewFälle.Count() > Math.Min(NewFälle.Count(), 1000))
                                {//Wenn mehr geladen sind oder es mehr als 1000 Einträge Unterschied sind wird alles neu geladen.    
                                    NewFälle = DynGruppenFl.LoadSafe(Db, _LastTnMandantID);
                                    Count = NewFälle.Count();
                                }
                                else
                                {//Gezielt Teilnehmer laden, die nicht mehr vorhanden sind.
                                    // Unlike the participant path, every row's Id is passed here,
                                    // including rows that also have a TvId.
                                    var LoadedIds = NewFälle.Select(x => x.Id).Distinct().ToArray();
                                    var LoadedTvIds = NewFälle.Where(x => x.TvId.HasValue).Select(x => x.TvId!.Value).Distinct().ToArray();
                                    var NewLoadedFl = DynGruppenFl.LoadWithoutIDsSafe(Db, _LastTnMandantID, LoadedIds, LoadedTvIds);
                                    if (NewLoadedFl.Any())
                                    {
                                        Count = DynGruppenFl.LoadCountSafe(Db, _LastTnMandantID);
                                        NewFälle = _AlleFälle
                                            .Concat(NewLoadedFl)
                                            .GroupBy(tn => new { tn.Id, tn.TvId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())
                                            .ToArray();
                                    }
                                    else
                                        NewFälle = [];
                                }
                        }
                    }
                }
                catch (DbUpdateException ex)
                {
                    if (ex.Message.Contains("when the data reader is closed is not a valid operation"))
                    {
                        LoadInterationCount--;
                        if (LoadInterationCount > 0)
                            continue;
                    }
                    else
                        throw;
                }
                break;
            }
            // Cases are kept sorted by Fallbezeichnung instead of by name.
            _AlleFälle = [.. NewFälle
                .OrderBy(x => x.Fallbezeichnung)];
            if (NewFälle.Any())
                _LastFälleChange = NewFälle.Select(x => x.LastChangeDatum()).Max();
            if (ServerTime < _LastFälleChange)
                _LastFälleChange = ServerTime;
            if (CurrentDate < _LastFälleChange) //Falls der Server auf einem anderen Computer liegt und eine falsche Zeit hat.
                _LastFälleChange = CurrentDate;

            LastFälleUpdate = DateTime.Now;
            return Changed;
        }



        private void FinishLoadFälle(object? obj)
        {
            _LoadingFälle = false;
            IsBusy = false;
            if (obj is Exception ex)
                Msg.Show("Dynamische Gruppen", "Fehler: Dynamische Gruppen", "Es ist ein Fehler beim Laden der Fälle für die dynamischen Gruppen aufgetreten. Genaueres entnehmen Sie den Fehlerdetails", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
            else if ((bool)obj!)
            {
                Changed("Fälle");
                if (TeilnehmerFilter.IsFälle() && TeilnehmerFilter.TnFilterListe.GruppenIds.Any())
                    if (DynGruppen.Gruppen().Any(x => TeilnehmerFilter.TnFilterListe.GruppenIds.Contains(x.ID)))
                        TeilnehmerFilter.Refresh();

            }
        }
        #endregion
        #region Mitarbeiter
        private readonly Lock AlleMitarbeiterSync = new();
        private bool _LoadingMitarbeiter;
        public DateTime LastMitarbeiterUpdate;
        private DateTime _LastMitarbeiterChange = DateTime.Now;
        private IEnumerable<DynGruppenMa>? _AlleMitarbeiter;

        /// <summary>
        /// Same gate as the other list getters, with the staff list's own lock, flag and timestamp.
        /// </summary>
        public IEnumerable<DynGruppenMa> AlleMitarbeiter(bool Update)
        {
            if (Update && MainModule.ActMandant != null && !_LoadingMitarbeiter && (_AlleMitarbeiter == null || _LastTnMandantID != IdentityManager.ClientId || (LastMitarbeiterUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
            {
                using (AlleMitarbeiterSync.EnterScope())
                {
                    if (!_LoadingMitarbeiter && (_AlleMitarbeiter == null || _LastTnMandantID != IdentityManager.ClientId || (LastMitarbeiterUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
                        LoadMitarbeiter();
                }
            }
            return _AlleMitarbeiter ?? [];
        }

        private void LoadMitarbeiter()
        {
            _LoadingMitarbeiter = true;
            FinishLoadMitarbeiter(BeginLoad(BeginLoadMitarbeiter));
        }

        private object BeginLoadMitarbeiter(object? obj)
        {
            bool Changed = false;
            var CurrentDate = DateTime.Now;
            DateTime ServerTime = default;
            IEnumerable<DynGruppenMa> NewMitarbeiter = Array.Empty<DynGruppenMa>();
            int LoadInterationCount = 3; //Maxiale Ladevorgänge auf Grund von Nichterfolg der vorherigen
            while (true)
            {
                try
                {
                    Changed = false;
                    using (Dispatcher.CurrentDispatcher.DisableProcessing())
                    using (QlDataContext Db = ConnectionManager.NewDataContext(nameof(BeginLoadMitarbeiter)))
                    {   //*C Client Datenbank, daher darf nur die Client-ID als Filter benutzt werden*
                        ServerTime = Db.ServerTime;
                        if (_AlleMitarbeiter == null)
                        {
                            NewMitarbeiter = DynGruppenMa.LoadSafe(Db, _LastTnMandantID);
                            Changed = true;
                        }
                        else
                        {
                            // Staff deletions are reduced to their TnIDs, because staff rows are
                            // keyed by Id alone; this query also uses _LastTeilnehmerChange as its
                            // starting point.
                            var DelTnIds = DynGruppenMa.LoadDeletedDynGruppenMa.LoadSafe(_LastTnMandantID, _LastTeilnehmerChange, Db).Select(X => X.TnID).ToArray();
                            var NewChanges = DynGruppenMa.LoadChangesSafe(Db, _LastTnMandantID, _LastMitarbeiterChange);
                            // Merge keyed by Id only: any deleted Id removes the row, and of
                            // several rows with one Id the newest is kept.
                            NewMitarbeiter = [.. _AlleMitarbeiter
                                            .Concat(NewChanges)
                                            .Where(tn => !DelTnIds.Contains(tn.Id))
                                            .GroupBy(tn => tn.Id)
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                            var Count = DynGruppenMa.LoadCountSafe(Db, _LastTnMandantID);
                            Changed = DelTnIds.Any() || NewChanges.Any() || NewMitarbeiter.Count() != Count; //Wenn Anzahl nicht stimmmt ist auch was passiert.
                            while (NewMitarbeiter.Count() != Count)
                                if (NewMitarbeiter.Count() > Count || Count - NewMitarbeiter.Count() > Math.Min(NewMitarbeiter.Count(), 1000))
                                {//Wenn mehr geladen sind oder es mehr als 1000 Einträge Unterschied sind wird alles neu geladen.    
                                    NewMitarbeiter = DynGruppenMa.LoadSafe(Db, _LastTnMandantID);
                                    Count = NewMitarbeiter.Count();
                                }
                                else
                                {//Gezielt Teilnehmer laden, die nicht mehr vorhanden sind.
                                    // Only Ids are passed to the targeted load, since staff rows
                                    // have no second key.
                                    var LoadedIds = NewMitarbeiter.Select(x => x.Id).ToArray();
                                    var NewLoadedTn = DynGruppenMa.LoadWithoutIDsSafe(Db, _LastTnMandantID, LoadedIds);
                                    if (NewLoadedTn.Any())
                                    {
                                        Count = DynGruppenMa.LoadCountSafe(Db, _LastTnMandantID);
                                        NewMitarbeiter = [.. _AlleMitarbeiter
                                            .Concat(NewLoadedTn)
                                            .GroupBy(tn => tn.Id)
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                                    }
                                    else
                                        NewMitarbeiter = [];
                                }
                        }
                    }
                }
                catch (DbUpdateException ex)
                {
                    if (ex.Message.Contains("when the data reader is closed is not a valid operation"))
                    {
                        LoadInterationCount--;
                        if (LoadInterationCount > 0)
                            continue;
                    }
                    else
                        throw;
                }
                break;
            }
            // Staff are sorted by surname and first name and stored as an array, like
            // participants.
            _AlleMitarbeiter = NewMitarbeiter.OrderBy(x => x.NameType.Nachname).ThenBy(x => x.NameType.Vorname).ToArray();
            if (NewMitarbeiter.Any())
                _LastMitarbeiterChange = NewMitarbeiter.Select(x => x.LastChangeDatum()).Max();
            if (ServerTime < _LastMitarbeiterChange)
                _LastMitarbeiterChange = ServerTime;
            if (CurrentDate < _LastMitarbeiterChange) //Falls der Server auf einem anderen Computer liegt und eine falsche Zeit hat.
                _LastMitarbeiterChange = CurrentDate;

            LastMitarbeiterUpdate = DateTime.Now;
            return Changed;
        }

        private void FinishLoadMitarbeiter(object? obj)
        {
            _LoadingMitarbeiter = false;
            IsBusy = false;
            if (obj is Exception ex)
                Msg.Show("Dynamische Gruppen", "Fehler: Dynamische Gruppen", "Es ist ein Fehler beim Laden der Mitarbeiter für die dynamischen Gruppen aufgetreten. Genaueres entnehmen Sie den Fehlerdetails", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
            else if ((bool)obj!)
            {
                Changed("Mitarbeiter");
                // For staff changes the filter is refreshed for every user who is not a client
                // admin, whatever the filter mode is.
                if (!MainModule.GetRightsManager().User.IsClientAdmin)
                    TeilnehmerFilter.Refresh();
            }
        }
        #endregion
        #region Mitglieder
        private readonly Lock AlleMitgliederSync = new();
        private bool _LoadingMitglieder;
        public DateTime LastMitgliederUpdate;
        private DateTime _LastMitgliederChange = DateTime.Now;
        private IEnumerable<DynGruppenMg>? _AlleMitglieder;
        /// <summary>
        /// Same gate as the other list getters, with the members list's own lock, flag and
        /// timestamp.
        /// </summary>
        public IEnumerable<DynGruppenMg> AlleMitglieder(bool Update)
        {
            if (Update && MainModule.ActMandant != null && !_LoadingMitglieder && (_AlleMitglieder == null || _LastTnMandantID != IdentityManager.ClientId || (LastMitgliederUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
            {
                using (AlleMitgliederSync.EnterScope())
                {
                    if (!_LoadingMitglieder && (_AlleMitglieder == null || _LastTnMandantID != IdentityManager.ClientId || (LastMitgliederUpdate.AddMilliseconds(UpdateTime)) < DateTime.Now))
                        LoadMitglieder();
                }
            }
            return _AlleMitglieder ?? [];
        }

        private void LoadMitglieder()
        {
            _LoadingMitglieder = true;
            FinishLoadMitglieder(BeginLoad(BeginLoadMitglieder));
        }

        private object BeginLoadMitglieder(object? obj)
        {
            bool Changed = false;
            var CurrentDate = DateTime.Now;
            DateTime ServerTime = default;
            IEnumerable<DynGruppenMg> NewMitglieder = Array.Empty<DynGruppenMg>();
            int LoadInterationCount = 3; //Maxiale Ladevorgänge auf Grund von Nichterfolg der vorherigen
            while (true)
            {
                try
                {
                    Changed = false;
                    using (Dispatcher.CurrentDispatcher.DisableProcessing())
                    using (QlDataContext Db = ConnectionManager.NewDataContext(nameof(BeginLoadMitglieder)))
                    {   //*C Client Datenbank, daher darf nur die Client-ID als Filter benutzt werden*
                        ServerTime = Db.ServerTime;
                        if (_AlleMitglieder == null)
                        {
                            NewMitglieder = DynGruppenMg.LoadSafe(Db, _LastTnMandantID);
                            Changed = true;
                        }
                        else
                        {
                            var DelTnIds = DynGruppenMg.LoadDeletedDynGruppenMg.LoadSafe(_LastTnMandantID, _LastTeilnehmerChange, Db);
                            var NewChanges = DynGruppenMg.LoadChangesSafe(Db, _LastTnMandantID, _LastMitgliederChange);
                            // Members are keyed by (Id, MgId): a deletion removes a row when TnID
                            // equals Id and MgId matches or both are null; the newest row per key
                            // is kept.
                            NewMitglieder = [.. _AlleMitglieder
                                            .Concat(NewChanges)
                                            .Where(tn => !DelTnIds.Any(x => x.TnID == tn.Id && (!x.MgId.HasValue && !tn.MgId.HasValue || x.MgId.HasValue && tn.MgId.HasValue && x.MgId.Value == tn.MgId.Value)))
                                            .GroupBy(tn => new { tn.Id, tn.MgId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                            var Count = DynGruppenMg.LoadCountSafe(Db, _LastTnMandantID);
                            Changed = DelTnIds.Any() || NewChanges.Any() || NewMitglieder.Count() != Count; //Wenn Anzahl nicht stimmmt ist auch was passiert.
                            while (NewMitglieder.Count() != Count)
                                if (NewMitglieder.Count() > Count || Count - NewMitglieder.Count() > Math.Min(NewMitglieder.Count(), 1000))
                                {//Wenn mehr geladen sind oder es mehr als 1000 Einträge Unterschied sind wird alles neu geladen.    
                                    NewMitglieder = DynGruppenMg.LoadSafe(Db, _LastTnMandantID);
                                    Count = NewMitglieder.Count();
                                }
                                else
                                {//Gezielt Teilnehmer laden, die nicht mehr vorhanden sind.
                                    var LoadedIds = NewMitglieder.Select(x => x.Id).Distinct().ToArray();
                                    // LoadedTvIds here holds the MgId values of the loaded rows
                                    // and is passed as the second ID list of the targeted load.
                                    var LoadedTvIds = NewMitglieder.Where(x => x.MgId.HasValue).Select(x => x.MgId!.Value).Distinct().ToArray();
                                    var NewLoadedTn = DynGruppenMg.LoadWithoutIDsSafe(Db, _LastTnMandantID, LoadedIds, LoadedTvIds);
                                    if (NewLoadedTn.Any())
                                    {
                                        Count = DynGruppenMg.LoadCountSafe(Db, _LastTnMandantID);
                                        NewMitglieder = [.. _AlleMitglieder
                                            .Concat(NewLoadedTn)
                                            .GroupBy(tn => new { tn.Id, tn.MgId })
                                            .Select(Group => Group.OrderByDescending(x => x.LastChangeDatum()).First())];
                                    }
                                    else
                                        NewMitglieder = [];
                                }
                        }
                    }
                }
                catch (DbUpdateException ex)
                {
                    if (ex.Message.Contains("when the data reader is closed is not a valid operation"))
                    {
                        LoadInterationCount--;
                        if (LoadInterationCount > 0)
                            continue;
                    }
                    else
                        throw;
                }
                break;
            }
            _AlleMitglieder = [.. NewMitglieder
                .OrderBy(x => x.NameType.Nachname)
                .ThenBy(x => x.NameType.Vorname)];
            if (NewMitglieder.Any())
                _LastMitgliederChange = NewMitglieder.Select(x => x.LastChangeDatum()).Max();
            if (ServerTime < _LastMitgliederChange)
                _LastMitgliederChange = ServerTime;
            if (CurrentDate < _LastMitgliederChange) //Falls der Server auf einem anderen Computer liegt und eine falsche Zeit hat.
                _LastMitgliederChange = CurrentDate;

            LastMitgliederUpdate = DateTime.Now;
            return Changed;
        }

        private void FinishLoadMitglieder(object? obj)
        {
            _LoadingMitglieder = false;
            IsBusy = false;
            if (obj is Exception ex)
                Msg.Show("Dynamische Gruppen", "Fehler: Dynamische Gruppen", "Es ist ein Fehler beim Laden der Mitglieder für die dynamischen Gruppen aufgetreten. Genaueres entnehmen Sie den Fehlerdetails", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
            else if ((bool)obj!)
            {
                Changed("Mitglieder");
                if (TeilnehmerFilter.IsMitglieder() && TeilnehmerFilter.TnFilterListe.GruppenIds.Any())
                    if (DynGruppen.Gruppen().Any(x => TeilnehmerFilter.TnFilterListe.GruppenIds.Contains(x.ID)))
                        TeilnehmerFilter.Refresh();
            }
        }
        #endregion

        private int _LastGruppenMandantID;
        private DateTime _LastGruppenUpdate;
        private IEnumerable<DynGruppen>? _Gruppen;
        /// <summary>
        /// Group list for the active client, cached for 5 seconds and guarded by a monitor on this
        /// instance, the same one UpdateDynamicGroups uses.
        /// </summary>
        public IEnumerable<DynGruppen> Gruppen()
        {
            lock(this)
            {
                // A missing client maps to -1, so changing from a client to none also counts as a
                // client change and triggers a reload.
                if (_Gruppen == null || _LastGruppenUpdate.AddMilliseconds(5000) < DateTime.Now || _LastGruppenMandantID != (MainModule.ActMandant?.ID ?? -1))
                {
                    // With dynamic groups disabled the cache and its timestamp stay as they are,
                    // so every call repeats this check and returns the previous list or an empty
                    // one.
                    if (App.ClientDbSettings.DynamicGroupsEnabled)
                    {
                        _LastGruppenMandantID = MainModule.ActMandant?.ID ?? -1;
                        // With no active client the list becomes empty without touching the
                        // database, and the timestamp is still set.
                        if (_LastGruppenMandantID == -1)
                            _Gruppen = [];
                        else
                            _Gruppen = DynGruppen.Load(_LastGruppenMandantID);

                        _LastGruppenUpdate = DateTime.Now;
                    }
                }
                return _Gruppen ?? [];
            }
        }
        /// <summary>
        /// Clears the group cache so the next Gruppen() call reloads, and sets all four change
        /// markers to now minus 15001 ms; the next incremental load of each list then asks for
        /// changes from that point on.
        /// </summary>
        public void UpdateDynamicGroups()
        {
            lock(this)
            {
                _Gruppen = null;
                // The list timestamps are left alone, so the next list load still waits for the
                // usual 15 seconds unless a cache is empty or the client changed.
                _LastTeilnehmerChange = DateTime.Now.AddMilliseconds(-(UpdateTime+1));
                _LastFälleChange = DateTime.Now.AddMilliseconds(-(UpdateTime+1));
                _LastMitarbeiterChange = DateTime.Now.AddMilliseconds(-(UpdateTime+1));
                _LastMitgliederChange = DateTime.Now.AddMilliseconds(-(UpdateTime+1));
            }
        }


        /// <summary>
        /// Each lookup goes through Gruppen(), so it may reload the group list; it returns null
        /// when no group has the given ID.
        /// </summary>
        public string? GetCurrentFilterbedingung(int ID) => Gruppen().FirstOrDefault(x => x.ID == ID)?.Filterbedingungen;
        public IEnumerable<int>? GetCurrentFilterAufträge(int ID) => Gruppen().FirstOrDefault(x => x.ID == ID)?.Aufträege;
        public IEnumerable<int>? GetCurrentFilterStandorte(int ID) => Gruppen().FirstOrDefault(x => x.ID == ID)?.Standorte;

        protected override bool ChangeTrackingEnabled => false;
    }
}
