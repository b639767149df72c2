/*
 * Loads the planned and conducted lessons of a participant's active registrations into the page's
 * view model, then brings the conducted lessons in line with Klassenbuch attendance records.
 * LoadDataAsync runs on a BackgroundWorker and reads the shared context db in locked steps. It
 * hands every row, lookup list and category to the UI through ReportProgress, using a numeric code
 * and a payload. LoadDataAsyncComplete then starts SynchronizeUnterrichteAsync on a fresh context.
 * Its worker, SynchronizeUnterrichteAsyncDo, creates or updates conducted lessons, their
 * Leistungen and attendance entries, and a dispatcher callback adds any new rows to the grids. The
 * static CancelSynchronizePending flag is cleared when a sync starts, set by the
 * DataLoadingCanceled handler, and polled by the worker between steps.
 */
#region Using Directives

using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Collections;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking;
using seltania.controlsWPF;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Einstellungen;
using Priletra.life.Identity;
using Priletra.life.Controls;
using Priletra.life.Resources;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Datensuche;
using Priletra.life.Printing;
using Priletra.life.Behaviors;
using Priletra.life.Aw;
using Priletra.life.Content.TeilnahmeverlaufBereich.FinanzenUndVerguetung;
using Priletra.life.Content.Qualifizierung;
using Raldero.Enums;
using Raldero.Types.Enums;
using Ql.Tables;
using Raldero.Components.Dialogs;
using Raldero.Components.Controls;
using Raldero.Components.ValueSelectDialog;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types;
using Raldero.Types.Paths;
using Raldero.Components.Threading;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.Infrastructure;

#endregion


namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TnUnterrichtePage.xaml
    /// </summary>
    public partial class TnUnterrichtePage : BasePage
    {
        #region Constants

        /// <summary>
        /// routed command for the Ok button
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();

        /// <summary>
        /// routed command for the Cancel button
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand();

        /// <summary>
        /// Routed-Command "put tv unterricht einheiten back to default values"
        /// </summary>
        public static RoutedCommand BerechneUECommand = new RoutedCommand();
        
        /// <summary>
        /// Routed-Command "add durchgeführte Unterrichte to data"
        /// </summary>
        public static RoutedCommand DUnterrichtAddCommand = new RoutedCommand("DUnterricht_ADD|Durchgeführten Unterricht hinzufügen|Ermöglicht das Hinzufügen von durchgeführten Unterrichten.",typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "duplicate durchgeführte Unterrichte to data"
        /// </summary>
        public static RoutedCommand DUnterrichtDuplicateCommand = new RoutedCommand("DUnterricht_DUPE|Durchgeführten Unterricht duplizieren|Ermöglicht das Duplizieren von durchgeführten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "edit durchgeführte Unterrichte to data"
        /// </summary>
        public static RoutedCommand DUnterrichtEditCommand = new RoutedCommand("DUnterricht_EDIT|Durchgeführten Unterricht bearbeiten|Ermöglicht das Bearbeiten von durchgeführten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "delete durchgeführte Unterrichte to data"
        /// </summary>
        public static RoutedCommand DUnterrichtDelCommand = new RoutedCommand("DUnterricht_DEL|Durchgeführten Unterricht löschen|Ermöglicht das Löschen von durchgeführten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "add geplante Unterrichte to data"
        /// </summary>
        public static RoutedCommand GUnterrichtAddCommand = new RoutedCommand("GUnterricht_ADD|Geplanten Unterricht hinzufügen|Ermöglicht das Hinzufügen von geplanten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "copy geplante Unterrichte to data"
        /// </summary>
        public static RoutedCommand GUnterrichtDuplicateCommand = new RoutedCommand("GUnterricht_DUPE|Geplanten Unterricht duplizieren|Ermöglicht das Duplizieren von geplanten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "edit geplante Unterrichte to data"
        /// </summary>
        public static RoutedCommand GUnterrichtEditCommand = new RoutedCommand("GUnterricht_EDIT|Geplanten Unterricht bearbeiten|Ermöglicht das Bearbeiten von geplanten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "delete geplante Unterrichte to data"
        /// </summary>
        public static RoutedCommand GUnterrichtDelCommand = new RoutedCommand("GUnterricht_DEL|Geplanten Unterricht löschen|Ermöglicht das Löschen von geplanten Unterrichten.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "copy durchgeführter Unterricht to data"
        /// </summary>
        public static RoutedCommand CopyEntryCommand = new RoutedCommand("Entry_COPY|Durchgeführte Unterrichte kopieren|Übernimmt die gewählten Unterrichte in andere Dokumentationen.", typeof(TnUnterrichtePage));

        /// <summary>
        /// Routed-Command "copy geplanter Unterrichte to data"
        /// </summary>
        public static RoutedCommand CopyGeplantEntryCommand = new RoutedCommand("GeplantEntry_COPY|Geplante Unterrichte kopieren|Übernimmt die gewählten Unterrichte in die Dokumentation anderer Tn.", typeof(TnUnterrichtePage));
        #endregion

        #region Methods

        /// <summary>
        /// Every exit returns null, because all loaded data goes to the UI as ReportProgress calls
        /// instead. Codes 1 and 2 carry the results of the two lookup queries. Code 4 carries
        /// planned-lesson tuples and code 3 carries conducted-lesson tuples. Code 5 carries
        /// category view models, codes 6 to 10 carry the lookup steps, and code 999 carries a
        /// status text. The method stops early when cancellation is pending or when there is no
        /// active registration.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // Cancellation is checked here and again before each locked query block, so a
            // cancelled load stops without reporting more rows.
            if (worker.CancellationPending)
                return null;

            // TnVID is the active registration. It drives the single-valued settings below:
            // IstLBRAktiv and the "Geplante Unterrichte" category. Lessons, by contrast, are
            // loaded for all IDs in TnVIDs.
            int TnVID;

            if (TnData?.ActiveRegistration != null)
            {
                TnVID = TnData.ActiveRegistration.ID;
            }
            else
            {
                return null;
            }

            int[] TnVIDs = TnData.GetActiveRegistrationIDs();

            if (TnVIDs == null || !TnVIDs.Any())
            {
                return null;
            }

            // The per-registration containers are rebuilt from scratch on every load. Clearing
            // first keeps Add from failing on keys left over from a previous load.
            ViewModel.Arbeitszeiten.Clear();

            foreach (var tvID in TnVIDs)
            {
                ViewModel.Arbeitszeiten.Add(tvID, new ArbeitszeitenContainer(tvID));
            }

            // _ÜbernahmeUE is refilled below with one integer per registration. It is cleared
            // first for the same reason, and the ContainsKey check inside the loop also skips a
            // registration ID that appears twice in TnVIDs.
            ViewModel._ÜbernahmeUE.Clear();

            lock (db)
            {
                if (worker.CancellationPending)
                    return null;

                // The fallback value is the Standardwert of the first non-deleted order filter
                // field whose name, trimmed and lower-cased, is "uefaktor" and whose default is
                // not blank. It is used for every registration whose order has no entry of its
                // own.
                string defaultValue = db.Filterfelder.AsNoTracking().OfType<Filterfelder>().Where(e => e.IstAuftragsfilter && e.TechDaten.Geloescht == false && e.Feldname.Trim().ToLower() == "uefaktor" && e.Standardwert != null && !string.IsNullOrEmpty(e.Standardwert.Trim())).Select(e => e.Standardwert).FirstOrDefault();

                // These are the per-order entries of the same field, joined to the registrations
                // through AuftragID. The query is filtered to the loaded registrations and to
                // non-blank entries.
                var values = db.FilterfelderAufträge.OfType<FilterfelderAufträge>().Join(db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>(), e => e.AuftragID, tv => tv.AuftragID, (e, tv) => new { e, tv }).Where(h => TnVIDs.Contains(h.tv.ID) && h.e.Filterfeld.TechDaten.Geloescht == false && h.e.Filterfeld.Feldname.Trim().ToLower() == "uefaktor" && h.e.Eintrag != null && !string.IsNullOrEmpty(h.e.Eintrag.Trim())).Select(h3 => new { ID = h3.tv.ID, Eintrag = h3.e.Eintrag }).ToArray();

                foreach (int tVID in TnVIDs)
                {
                    if (!ViewModel._ÜbernahmeUE.ContainsKey(tVID))
                    {
                        // If registration 7 has the entry "45", val is "45". If registration 8 has
                        // no entry, DefaultIfEmpty yields the fallback. When several entries
                        // exist, the first one wins.
                        string val = values.Where(x => x.ID == tVID).Select(x => x.Eintrag).DefaultIfEmpty(defaultValue).FirstOrDefault();

                        // A value that is not an integer, such as "1,5", or a missing fallback
                        // leaves the registration out of _ÜbernahmeUE entirely. Readers of the
                        // dictionary must therefore handle a missing key.
                        if (!string.IsNullOrWhiteSpace(val) && int.TryParse(val, out int outval))
                        {
                            ViewModel._ÜbernahmeUE.Add(tVID, outval);
                        }
                    }
                }
            }

            // This flag is false when the active registration has no Auftrag or the Auftrag has no
            // Konfig. Only the active registration is consulted.
            ViewModel.IstLBRAktiv = db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().AsNoTracking().Where(x => x.ID == TnVID).Select(x => x.Auftrag == null || x.Auftrag.Konfig == null ? false : x.Auftrag.Konfig.IsLbrActive).FirstOrDefaultSafe();

            // Each query is called with the context and the client ID. Its items are reported with
            // the loop index as progress code, so the first query reports code 1 and the second
            // reports code 2.
            var Queries = new Func<QlDataContext, int, System.Collections.Generic.IEnumerable<object>>[]
            {
                MainModule.Queries.QueryMarkierungenForTnUnterrichtePage,
                MainModule.Queries.QueryZuständigkeitenSmall,
            };

            for (int i = 1; i <= Queries.Length; i++)
            {
                IEnumerable<object> entryIDs;

                lock (db)
                {
                    if (worker.CancellationPending || MainModule.ActMandant == null)
                        return null;

                    // The result is materialized while the lock is held, so db is not enumerated
                    // outside the lock.
                    entryIDs = Queries[i - 1].Invoke(this.db, IdentityManager.ClientId).AsQueryable().ToArraySafe();
                }

                foreach (var item in entryIDs)
                {
                    if (worker.CancellationPending)
                        return null;

                    worker.ReportProgress(i, item);
                }
            }

            // Paging works as follows: take is doubled before each page until it reaches at least
            // 1000, giving pages of 200, 400, 800 and then 1600 from there on. skip grows by each
            // page's count, and the loop ends on the first page that returns fewer rows than take.
            int take = 100;

            int count;

            int skip = 0;

            // LehrkraftIDs collects unique teacher IDs from both planned and conducted lessons for
            // the teacher load further down. KursIDs is filled only from conducted lessons.
            List<int> LehrkraftIDs = new List<int>();

            List<int> KursIDs = new List<int>();

            do
            {
                if (take < 1000)
                    take *= 2;

                //Get the Unterrichtsplanungen, excluding the Unterrichtsdurchführungen.
                Unterrichtsplanung[] fetchedDataArray;
                lock (db)
                {
                    if (worker.CancellationPending)
                        return null;

                    // Sorting by start time and then by descending ID gives a fixed order, which
                    // Skip/Take needs so that rows are neither skipped nor repeated between pages.
                    // Categories are included so that rows arrive with them attached.
                    fetchedDataArray = db.EntryBase.OfType<Unterrichtsplanung>().Include(nameof(Unterrichtsplanung.Categories))
                        .Where(u => TnVIDs.Contains(u.TeilnahmeverlaufID) && u.TechDaten.Geloescht == false)
                        .OrderBy(u => u.Zeitraum.Von)
                        .ThenByDescending(u => u.ID)
                        .Skip(skip)
                        .Take(take).ToArraySafe();
                }

                // The map runs from registration ID to a second map from entry ID to parent link
                // texts. It is filled only while the target-assignment column is visible;
                // otherwise every row gets an empty string.
                Dictionary<int, Dictionary<long, string>> zuordnungen = new Dictionary<int, Dictionary<long, string>>();

                if (ViewModel.GeplantZielZuordnungColumnIsVisible)
                {
                    foreach (var item in fetchedDataArray.GroupBy(entry => entry.TeilnahmeverlaufID, entry => entry.ID).Select(Group => new { ID = Group.Key, entryIDs = Group }).ToArray())
                    {
                        // Parent links are fetched once per registration for the entry IDs on this
                        // page. Links with the same child are joined by newlines, so entry 12 with
                        // parents "A" and "B" maps to "A" + newline + "B".
                        zuordnungen.Add(item.ID, DokuHierarchieBoxViewModel.GetParentLinksForIDs(item.ID, item.entryIDs, default(EntryType)).GroupBy(link => link.ChildEntryId, link => link.DisplayText).Select(Group => new { ID = Group.Key, Parents = string.Join(Environment.NewLine, Group) }).ToDictionary(x => x.ID, x => x.Parents));
                    }
                }

                foreach (var entry in fetchedDataArray)
                {
                    if (worker.CancellationPending)
                        return null;

                    if (entry.LehrkraftID.HasValue)
                        if (!LehrkraftIDs.Contains(entry.LehrkraftID.Value))
                            LehrkraftIDs.Add(entry.LehrkraftID.Value);

                    // Code 4 carries the planned entry together with its parent text, or an empty
                    // string when the map has no entry for it.
                    worker.ReportProgress(4, new Tuple<Unterrichtsplanung, string>(entry, zuordnungen.ContainsKey(entry.TeilnahmeverlaufID) && zuordnungen[entry.TeilnahmeverlaufID].ContainsKey(entry.ID) ? zuordnungen[entry.TeilnahmeverlaufID][entry.ID] : string.Empty)); // Provide item
                }

                // Only a full page can be followed by more rows, so a short or empty page ends the
                // loop.
                count = fetchedDataArray.Count();

                skip = skip + count;
            } while (count == take);

            // This flag is set only after every page has been reported, so it marks the parent
            // texts as complete.
            if (ViewModel.GeplantZielZuordnungColumnIsVisible)
            {
                ViewModel.GeplantZielZuordnungenLoaded = true;
            }

            // Conducted lessons are paged the same way, starting from 300. That gives pages of 600
            // and then 1200 from there on.
            take = 300;

            skip = 0;

            List<int> UnterrichtsInhalteIDs = new List<int>();

            do
            {
                if (take < 1000)
                    take *= 2;

                //Get the Unterrichtsdurchführungen.
                Unterrichtsdurchführung[] fetchedDataArray;
                lock (db)
                {
                    if (worker.CancellationPending)
                        return null;

                    // Conducted lessons are read newest first by lesson start, with ties broken by
                    // descending ID.
                    fetchedDataArray = db.EntryBase.OfType<Unterrichtsdurchführung>().Include(nameof(Unterrichtsdurchführung.Categories))
                        .Where(u => TnVIDs.Contains(u.TeilnahmeverlaufID) && u.TechDaten.Geloescht == false)
                        .OrderByDescending(u => u.UE.Zeitraum.Von)
                        .ThenByDescending(u => u.ID)
                        .Skip(skip)
                        .Take(take).ToArraySafe();
                }

                Dictionary<int, Dictionary<long, string>> zuordnungen = new Dictionary<int, Dictionary<long, string>>();

                if (ViewModel.DurchgeführtZielZuordnungColumnIsVisible)
                {
                    foreach (var item in fetchedDataArray.GroupBy(entry => entry.TeilnahmeverlaufID, entry => entry.ID).Select(Group => new { ID = Group.Key, entryIDs = Group }).ToArray())
                    {
                        zuordnungen.Add(item.ID, DokuHierarchieBoxViewModel.GetParentLinksForIDs(item.ID, item.entryIDs, default(EntryType)).GroupBy(link => link.ChildEntryId, link => link.DisplayText).Select(Group => new { ID = Group.Key, Parents = string.Join(Environment.NewLine, Group) }).ToDictionary(x => x.ID, x => x.Parents));
                    }
                }

                foreach (var entry in fetchedDataArray)
                {
                    if (worker.CancellationPending)
                        return null;

                    if (entry.UnterrichteInhaltID.HasValue)
                        if (!UnterrichtsInhalteIDs.Contains(entry.UnterrichteInhaltID.Value))
                            UnterrichtsInhalteIDs.Add(entry.UnterrichteInhaltID.Value);

                    if (entry.LehrkraftID.HasValue)
                        if (!LehrkraftIDs.Contains(entry.LehrkraftID.Value))
                            LehrkraftIDs.Add(entry.LehrkraftID.Value);

                    // Course IDs feed the course load further down.
                    if (entry.UnterrichtID.HasValue)
                        KursIDs.Add(entry.UnterrichtID.Value);

                    // Code 3 carries the conducted entry together with its parent text.
                    worker.ReportProgress(3, new Tuple<Unterrichtsdurchführung, string>(entry, zuordnungen.ContainsKey(entry.TeilnahmeverlaufID) && zuordnungen[entry.TeilnahmeverlaufID].ContainsKey(entry.ID) ? zuordnungen[entry.TeilnahmeverlaufID][entry.ID] : string.Empty)); // Provide item
                }

                count = fetchedDataArray.Count();

                skip = skip + count;
            } while (count == take);

            // Display names are built as Abschnitt, a space and Abschnittsname, or as the name
            // alone when Abschnitt is null. For example, "2.1" and "Grundlagen" give "2.1
            // Grundlagen". The ID/name pairs are sent as code 10.
            if (UnterrichtsInhalteIDs.Any())
            {
                var unterrichtsabschnitte = db.UnterrichteInhalte.Where(d => UnterrichtsInhalteIDs.Contains(d.ID) && d.TechDaten.Geloescht == false).Select(d => new
                {
                    ID = d.ID,
                    Anzeigename = (d.Abschnitt != null ? d.Abschnitt + " " : string.Empty) + d.Abschnittsname,
                }).ToArray();

                worker.ReportProgress(10, unterrichtsabschnitte.Select(x => new Tuple<int, string>(x.ID, x.Anzeigename)));
            }

            if (ViewModel.DurchgeführtZielZuordnungColumnIsVisible)
            {
                ViewModel.DurchgeführtZielZuordnungenLoaded = true;
            }

            worker.ReportProgress(999, "Lehrkräfte werden abgerufen...");

            lock (db)
            {
                if (worker.CancellationPending)
                    return null;

                // The result is discarded. Loading the teachers into the same tracking context
                // fills the teacher references of the lessons already tracked by db. Code 6 then
                // reports that this step is finished.
                db.PersonenBase.Where(x => LehrkraftIDs.Contains(x.ID)).ToArraySafe();

                worker.ReportProgress(6);
            }

            worker.ReportProgress(999, "Standorte werden abgerufen...");

            lock (db)
            {
                if (worker.CancellationPending || MainModule.ActMandant == null)
                    return null;

                // Only non-deleted company addresses of the current client are listed, as
                // ID/display-name pairs reported with code 7.
                var adressen = db.AdressenBase.OfType<FirmenAdressen>().Where(x => x.FirmaId == IdentityManager.ClientId && x.TechDaten.Geloescht == false).Select(x => new { x.ID, Bezeichnung = x.Anzeigename }).ToArraySafe();

                worker.ReportProgress(7, adressen);
            }

            worker.ReportProgress(999, "Fächer werden abgerufen...");

            lock (db)
            {
                if (worker.CancellationPending)
                    return null;

                // Subject names are made distinct in the database, and blank names are dropped
                // after loading. The plain string array is sent with code 8.
                var faecher = db.ZeugnisseFaecher.OfType<ZeugnisseFaecher>().Where(x => x.TechDaten.Geloescht == false).Select(x => x.Bezeichnung).Distinct().ToArraySafe().Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();

                worker.ReportProgress(8, faecher);
            }

            worker.ReportProgress(999, "Kurse und Unterrichte werden abgerufen...");

            IEnumerable<UnterrichteKategorien> kategorien;

            lock (db)
            {
                if (worker.CancellationPending || MainModule.ActMandant == null)
                    return null;

                // Categories are read now but reported only at the end, sorted by Bezeichnung.
                kategorien = db.UnterrichteKategorien.OfType<UnterrichteKategorien>().Where(u => u.MandantID == IdentityManager.ClientId && u.TechDaten.Geloescht == false).OrderBy(u => u.Bezeichnung).ToArraySafe();
            }

            worker.ReportProgress(999, "Kurse werden abgerufen...");

            lock (db)
            {
                if (worker.CancellationPending)
                    return null;

                // As with the teachers, this query loads the courses into db so that tracked
                // lessons resolve their course. Code 9 reports that the step is finished.
                var kurse = db.Unterrichte.OfType<Unterrichte>().Where(x => KursIDs.Contains(x.ID)).ToArraySafe();

                worker.ReportProgress(9);
            }

            // The fixed "Geplante Unterrichte" entry, bound to the active registration, is always
            // reported first. It is followed by one entry per category, identified by KatID.
            worker.ReportProgress(5, new TnUnterrichtePageKategorieViewModel(this.ViewModel) { Bezeichnung = "Geplante Unterrichte", TnvID = TnVID });

            foreach (var kategorie in kategorien)
            {
                if (worker.CancellationPending)
                    return null;

                worker.ReportProgress(5, new TnUnterrichtePageKategorieViewModel(this.ViewModel) { Bezeichnung = kategorie.Bezeichnung, KatID = kategorie.ID });
            }

            return null;
        }

        /// <summary>
        /// This runs after the load worker ends. On an error, a dialog offers Retry (returns false)
        /// or Cancel (clears the busy state). After a successful load it starts the Klassenbuch
        /// sync. It also returns false when no active registration remains, and true in all other
        /// cases.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Any answer other than Retry or Cancel falls through to return true with the busy
                // indicator left as it is.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        this.BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Retry:
                        return false;
                    default:
                        break;
                }
            }
            else if (Canceled)
            {
                this.BusyIndicator.IsBusy = false;
            }
            else
            {
                // The busy text stays up until the sync callback clears it.
                this.BusyIndicator.SetBusy("Unterrichte werden mit Kursbüchern synchronisiert...", true);
                
                // The sync gets its own context, syncdb, which the callback disposes when the
                // worker finishes.
                var syncdb = ConnectionManager.NewDataContext(nameof(LoadDataAsyncComplete));
                
                if (TnData is null || TnData.ActiveRegistration is null)
                    return false;

                int AuftragsID = TnData.ActiveRegistration.AuftragID ?? 0; // further down the line the processing functions are checking if this ID is > 0; therefore making sure that this is the case.
                // TvID is captured so the callback can detect a change of registration while the
                // sync was running.
                int TvID = TnData.ActiveRegistration.ID;

                // Edit mode is held for the whole sync and released first thing in the callback.
                PageIsInEditMode = true;
                // The already loaded entities are passed in so the worker does not reload
                // conducted lessons. Null for TnName, KursID and IgnoreAllFrozenDates means all
                // courses are synced and frozen dates are handled with plain Yes/No dialogs.
                SynchronizeUnterrichteAsync(TvID, null, AuftragsID, syncdb, ViewModel.DurchgeführteUnterrichte.Select(x => x.DbEntry).ToList(), ViewModel.GeplanteUnterrichte.Select(x => x.DbEntry).ToList(), null, null, (Result) =>
                {
                    PageIsInEditMode = false;
                    syncdb.Dispose();

                    if (BusyIndicator != null)
                        BusyIndicator.IsBusy = false;

                    // An exception is shown to the user. An AnwesenheitenError or false means the
                    // user stopped at an attendance dialog or the sync was cancelled, and nothing
                    // more happens in either case.
                    if (Result is System.Exception ex)
                    {
                        Msg.Show("Unterrichtssynchronisierung", "Fehler bei der Synchronisierung", "Bei der Synchronisierung der Unterrichte mit den Kursbücher ist ein Fehler aufgetreten. Weitere Details entnehmen Sie der Fehleranalyse.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
                        return;
                    }
                    else if (Result is AnwesenheitenError)
                        return;
                    else if (Result is bool b && b == false)
                        return;
                    
                    if (BusyIndicator is null)
                        return;

                    // If another registration was opened in the meantime, the results belong to a
                    // different participant and are dropped.
                    if (TvID != TnData.ActiveRegistration.ID)
                        return;

                    BusyIndicator.IsBusy = false;

                    // On success the worker returns an object[] holding the conducted list, the
                    // planned list it was given, and the ignore flag.
                    var values = (object[])Result;
                    var updatedData = (List<Unterrichtsdurchführung>)values[0];
                    var updatedPlanungen = (List<Unterrichtsplanung>)values[1];

                    int addedCountV = 0;
                    int addedCountP = 0;

                    // Entities that no existing row references become new rows. Lessons newly
                    // created by the sync get an empty parent text, and their attendance column is
                    // hidden when the registration has no AuftragID.
                    foreach (var item in updatedData.Where(x => !this.ViewModel.DurchgeführteUnterrichte.Select(y => y.DbEntry).Contains(x)).ToArray())
                    {
                        var newItem = new TnDurchgeführterUnterrichtViewModel(this.ViewModel) { DbEntry = item, ParentZiele = string.Empty, AwAbgleichVisible = AuftragsID == 0 ? Visibility.Collapsed : Visibility.Visible };
                        this.ViewModel.DurchgeführteUnterrichte.Add(newItem);

                        addedCountV++;
                    }

                    foreach (var item in updatedPlanungen.Where(x => !this.ViewModel.GeplanteUnterrichte.Select(y => y.DbEntry).Contains(x)).ToArray())
                    {
                        this.ViewModel.GeplanteUnterrichte.Add(new TnGeplanterUnterrichtViewModel(this.ViewModel) { DbEntry = item });

                        addedCountP++;
                    }

                    // The summary is shown only when at least one row was added.
                    if (addedCountV > 0 || addedCountP > 0)
                    {
                        Msg.Show("Unterrichtssynchronisierung", "Synchronisierung abgeschlossen", $"Die Synchronisierung der Unterrichte mit den Kursbüchern wurde abgeschlossen. Dabei wurden {addedCountV.SelectCase("keine Unterrichte", "ein Unterricht", "{} Unterrichte")} und {addedCountP.SelectCase("keine geplanten Unterrichte", "ein geplanterUnterricht", "{} geplante Unterrichte")} hinzugefügt.");
                    }
                });

                ((DevExpress.Xpf.Grid.DataControlBase)this.DurchgeführteUnterrichtGrid).AllowLiveDataShaping = true;
                ((DevExpress.Xpf.Grid.DataControlBase)this.GeplanteUnterrichtGrid).AllowLiveDataShaping = true;
            }

            return true;
        }

        /// <summary>
        /// This runs on a background thread. The parameter array must keep the order set in
        /// SynchronizeUnterrichteAsync. It returns false on cancellation, an AnwesenheitenError
        /// when the user stops at an attendance dialog, and object[] { data, originalDataP,
        /// ignoreAllFrozenDates } on success.
        /// </summary>
        private static object SynchronizeUnterrichteAsyncDo(object Parameter)
        {
            object[] parms = (object[])Parameter;
            int TnVID = Convert.ToInt32(parms[0]);
            string TnName = parms[1]?.ToString();
            int MaßnahmeID = Convert.ToInt32(parms[2]);
            QlDataContext db = (QlDataContext)parms[3];
            List<Unterrichtsdurchführung> originalData = (List<Unterrichtsdurchführung>)parms[4];
            List<Unterrichtsplanung> originalDataP = (List<Unterrichtsplanung>)parms[5];

            // ue is the participant's per-unit minute factor. It becomes UeBasis whenever a
            // Klassenbuch lacks a start time, an end time or a UE count.
            int ue = MerkmaleManager.GetUeFaktorTnv(TnVID);

            // A null KursId syncs every course; a value restricts the sync to that course's
            // Klassenbuch records.
            int? KursId = (int?)parms[6];

            // When the flag is null, frozen dates bring up a Yes/No dialog. When false, they bring
            // up a three-button dialog. When true, frozen dates are passed over without asking.
            bool? ignoreAllFrozenDates = (bool?)parms[7];
            
            List<int> LehrkraftIDs = new List<int>();

            // data is the caller's list itself, so lessons created below are added to that same
            // list too.
            List<Unterrichtsdurchführung> data = originalData;

            int take = 100;

            int count;

            int skip = 0;

            IEnumerable<UnterrichteKlassenbuchAnwesenheiten> klassenbuchAnwesenheiten;
            lock (db)
            {
                // These are the attendances of this registration whose course is not deleted and
                // whose registration entry has ÜbernahmeDoku set. Deleted attendances and deleted
                // Klassenbuch records are kept so that deletions can be carried over to the
                // lessons.
                klassenbuchAnwesenheiten = db.UnterrichteKlassenbuchAnwesenheiten.AsNoTracking().Include(x => x.Klassenbuch).Where(x => x.TnReg.TeilnahmeverlaufID == TnVID && x.Klassenbuch.Unterricht.TechDaten.Geloescht == false && x.TnReg.ÜbernahmeDoku == true && (KursId == null || (KursId.Value == x.Klassenbuch.UnterrichtID))).ToArraySafe();
            }

            // Despite the name, these are Klassenbuch IDs. They are matched against the QuelleID
            // of Leistungen whose source is Kursbuch.
            var kursIds = klassenbuchAnwesenheiten.Select(x => x.KlassenbuchID).Distinct();

            IEnumerable<Leistungen> kursbuchLeistungen;
            lock (db)
            {
                kursbuchLeistungen = db.Leistungen.AsNoTracking().Include(x => x.Gruppe).Where(x => x.Quelle.HasValue && x.QuelleID.HasValue && x.Quelle.Value == (int)LeistungserfassungQuellen.Kursbuch && kursIds.Contains(x.QuelleID.Value)).ToArraySafe();
            }

            var affectedLeistungen = new List<Tuple<Unterrichtsdurchführung, Leistungen>>();

            var NewLeistungGroups = new List<Leistungen>();

            // Every processed attendance is mapped to its lesson here, whether new or updated. The
            // attendance step later walks this map.
            Dictionary<UnterrichteKlassenbuchAnwesenheiten, Unterrichtsdurchführung> createdEntries = new Dictionary<UnterrichteKlassenbuchAnwesenheiten, Unterrichtsdurchführung>();

            // Late minutes are summed per calendar day of lesson start. Two late arrivals on the
            // same day of 10 and 15 minutes give 25, and that total is passed for every lesson of
            // that day.
            Dictionary<DateTime, int> verspätungszeiten = new Dictionary<DateTime, int>();

            // Without a preloaded list, only lessons that carry a KursbuchID are loaded. Deleted
            // ones are included so that a deleted synced lesson is found again rather than created
            // twice. Paging works as in LoadDataAsync.
            if (data == null)
            {
                data = new List<Unterrichtsdurchführung>();

                do
                {
                    if (take < 1000)
                        take *= 2;

                    IEnumerable<Unterrichtsdurchführung> fetchedData;
                    lock (db)
                    {
                        fetchedData = db.EntryBase.OfType<Unterrichtsdurchführung>().Include(nameof(Unterrichtsdurchführung.Categories)).Where(u => u.TeilnahmeverlaufID == TnVID && u.KursbuchID.HasValue)
                        .OrderBy(u => u.UE.Zeitraum.Von)
                        .ThenByDescending(u => u.ID)
                        .Skip(skip)
                        .Take(take).ToArraySafe();
                    }

                    data.AddRange(fetchedData);

                    if (CancelSynchronizePending)
                        return false;

                    count = fetchedData.Count();

                    skip = skip + count;                    
                } while (count == take);
            }

            IEnumerable<Leistungen> durchgeführteUnterrichtLeistungen;
            lock (db)
            {
                var ids = data.Select(x => x.ID);

                // These are the tracked Leistungen of the known lessons whose source is
                // UnterrichtsdokuSchule, so changes made to them are saved.
                durchgeführteUnterrichtLeistungen = db.Leistungen.Where(x => x.Quelle.HasValue && x.QuelleID.HasValue && x.Quelle.Value == (int)LeistungserfassungQuellen.UnterrichtsdokuSchule && ids.Contains(x.QuelleID.Value)).ToArraySafe();
            }

            foreach (var klassenbuchAnwesenheit in klassenbuchAnwesenheiten)
            {
                if (CancelSynchronizePending)
                    return false;

                var klassenbuch = klassenbuchAnwesenheit.Klassenbuch;

                var hits = data.Where(x => x.TeilnahmeverlaufID == TnVID && x.KursbuchID.HasValue && x.KursbuchID.Value == klassenbuch.ID).ToArray();

                Unterrichtsdurchführung newEntry;

                // A single hit is used as it is. Among several hits, the only live one is chosen;
                // if there is none or more than one, the first hit is taken. With no hits at all,
                // a new lesson is created. For example, three hits of which one is live yield the
                // live one.
                if (hits.Count() == 1)
                {

                    newEntry = hits.Single();

                }
                else if (hits.Count(x => x.TechDaten.Geloescht == false) == 1) // data can occur more than once in case that a sync happened multiple times for the same entries... should also be removed in the later process
                {
                    newEntry = hits.Single(x => x.TechDaten.Geloescht == false);
                }
                else if (hits.Any())
                {
                    newEntry = hits.First();
                }
                else
                {
                    newEntry = null;
                }

                // At most one Kursbuch Leistung per Klassenbuch is expected, since SingleOrDefault
                // throws if there are two.
                var existingLeistung = kursbuchLeistungen.SingleOrDefault(x => x.QuelleID.Value == klassenbuch.ID);

                if (newEntry == null)
                {
                    // Deleted attendances or deleted Klassenbuch records never create new lessons.
                    if (klassenbuchAnwesenheit.TechDaten.Geloescht || klassenbuch.TechDaten.Geloescht)
                        continue;

                    // UeBasis is the minutes per unit. For 08:00 to 09:30 with UE 2 it is 90 / 2 =
                    // 45. Only TimeOfDay is used, and missing times or a UE of zero or null fall
                    // back to ue.
                    newEntry = new Unterrichtsdurchführung()
                    {
                        TeilnahmeverlaufID = TnVID,
                        Thema = klassenbuch.Thema,
                        LehrkraftID = klassenbuch.LehrkraftID,
                        Lerninhalte = klassenbuch.Eintrag,
                        UE = new UnterrichtszeitType { Zeitraum = klassenbuch.Zeitraum, UE = klassenbuch.UE, UeBasis = klassenbuch.Zeitraum.Von == null || klassenbuch.Zeitraum.Bis == null || klassenbuch.UE == null || klassenbuch.UE == 0 ? ue : (double)((klassenbuch.Zeitraum.Bis.Value.TimeOfDay - klassenbuch.Zeitraum.Von.Value.TimeOfDay).TotalMinutes / (double)klassenbuch.UE.Value), IstBerechnet = false },
                        KursbuchID = klassenbuch.ID,
                        Bemerkung = klassenbuchAnwesenheit.Bemerkungen?.TrimString(500),
                        UnterrichtID = klassenbuch.UnterrichtID,
                        UnterrichteInhaltID = klassenbuch.InhalteBezugID,
                    };

                    // The Leistung is only queued here. It is inserted after the first save, once
                    // the new lesson has an ID that can serve as QuelleID.
                    if (existingLeistung != null)
                    {
                        CreateTnUnterrichtLeistung(db, TnVID, affectedLeistungen, newEntry, existingLeistung, NewLeistungGroups, klassenbuchAnwesenheit);
                    }

                    lock (db)
                    {
                        db.EntryBase.AddObject(newEntry);
                    }

                    // Adding the lesson to data lets a later attendance for the same Klassenbuch
                    // find it as a hit.
                    data.Add(newEntry);
                }
                else
                {
                    // For existing lessons, each field is written only when it differs from the
                    // Klassenbuch value.
                    if (newEntry.Thema != klassenbuch.Thema)
                        newEntry.Thema = klassenbuch.Thema;

                    if (newEntry.Lerninhalte != klassenbuch.Eintrag)
                        newEntry.Lerninhalte = klassenbuch.Eintrag;

                    var newMinutes = (klassenbuch.Zeitraum.Von == null || klassenbuch.Zeitraum.Bis == null || klassenbuch.UE == null || klassenbuch.UE == 0 ? ue : (double)((klassenbuch.Zeitraum.Bis.Value.TimeOfDay - klassenbuch.Zeitraum.Von.Value.TimeOfDay).TotalMinutes / (double)klassenbuch.UE.Value));

                    // The whole UnterrichtszeitType is replaced as soon as any part differs, and
                    // IstBerechnet is always set to false.
                    if (newEntry.UE.Zeitraum.Von != klassenbuch.Zeitraum.Von
                        || newEntry.UE.Zeitraum.Bis != klassenbuch.Zeitraum.Bis
                        || newEntry.UE.UE != klassenbuch.UE
                        || newEntry.UE.UeBasis != newMinutes
                        || newEntry.UE.IstBerechnet != false)
                    {
                        newEntry.UE = new UnterrichtszeitType { Zeitraum = klassenbuch.Zeitraum, UE = klassenbuch.UE, UeBasis = newMinutes, IstBerechnet = false };
                    }

                    // The comparison uses the untrimmed remark, but the value stored is cut to 500
                    // characters by TrimString.
                    if (newEntry.Bemerkung != klassenbuchAnwesenheit.Bemerkungen)
                        newEntry.Bemerkung = klassenbuchAnwesenheit.Bemerkungen?.TrimString(500);

                    if (newEntry.LehrkraftID != klassenbuch.LehrkraftID)
                        newEntry.LehrkraftID = klassenbuch.LehrkraftID;

                    if (newEntry.UnterrichtID != klassenbuch.UnterrichtID)
                        newEntry.UnterrichtID = klassenbuch.UnterrichtID;

                    if (newEntry.UnterrichteInhaltID != klassenbuch.InhalteBezugID)
                        newEntry.UnterrichteInhaltID = klassenbuch.InhalteBezugID;

                    // Deletion is mirrored in both directions: the lesson is deleted when either
                    // source is deleted and restored when both are live. The date and user are
                    // updated on every change.
                    bool geloescht = klassenbuchAnwesenheit.TechDaten.Geloescht || klassenbuch.TechDaten.Geloescht;

                    if (newEntry.TechDaten.Geloescht != geloescht)
                    {
                        newEntry.TechDaten.Geloescht = geloescht;
                        newEntry.TechDaten.GeloeschtDatum = DateTime.Now;
                        newEntry.TechDaten.GeloeschtUser = klassenbuch.TechDaten.GeloeschtUser ?? klassenbuchAnwesenheit.TechDaten.GeloeschtUser;
                    }

                    // A deleted own Leistung counts as absent here, so a new one is created next
                    // to it.
                    var existingAffectedLeistung = durchgeführteUnterrichtLeistungen.SingleOrDefault(x => x.QuelleID.Value == newEntry.ID && !x.TechDaten.Geloescht);

                    // If there is a Kursbuch Leistung but no live own Leistung, one is created,
                    // unless the lesson is deleted. If both exist, the own Leistung is updated.
                    // Without a Kursbuch Leistung, nothing happens.
                    if (existingAffectedLeistung == null && existingLeistung != null)
                    {
                        if (!newEntry.TechDaten.Geloescht) // if it's deleted no leistung needs to be created.
                        {
                            CreateTnUnterrichtLeistung(db, TnVID, affectedLeistungen, newEntry, existingLeistung, NewLeistungGroups, klassenbuchAnwesenheit);
                        }
                    }
                    else if (existingLeistung != null && existingAffectedLeistung != null)
                    {
                        UpdateTnUnterrichtLeistung(db, existingLeistung, existingAffectedLeistung, klassenbuch.TechDaten, NewLeistungGroups, klassenbuchAnwesenheit);
                    }
                }

                if (klassenbuch.LehrkraftID.HasValue)
                    if (!LehrkraftIDs.Contains(klassenbuch.LehrkraftID.Value))
                        LehrkraftIDs.Add(klassenbuch.LehrkraftID.Value);

                // Late minutes are counted only for the verspätet status with a recorded time,
                // keyed by the date of the lesson start.
                if (klassenbuchAnwesenheit.Status != (int)UnterrichtAnwesenheitenStatus.abwesend)
                {
                    if (klassenbuchAnwesenheit.Status == (int)UnterrichtAnwesenheitenStatus.verspätet)
                    {
                        if (klassenbuchAnwesenheit.Verspätungszeit != null)
                        {
                            if (!verspätungszeiten.ContainsKey(newEntry.UE.Zeitraum.Von.Value.Date))
                                verspätungszeiten.Add(newEntry.UE.Zeitraum.Von.Value.Date, 0);

                            verspätungszeiten[newEntry.UE.Zeitraum.Von.Value.Date] += klassenbuchAnwesenheit.Verspätungszeit.Value;
                        }
                        
                    }
                }
                
                createdEntries.Add(klassenbuchAnwesenheit, newEntry);

                // An absence replaces Lerninhalte with a note followed by the planned contents and
                // sets UE to 0. For updated lessons, Lerninhalte was reset to the Klassenbuch
                // entry above, so the note does not pile up over repeated syncs.
                if (klassenbuchAnwesenheit.Status == (int)UnterrichtAnwesenheitenStatus.abwesend)
                {
                    var bemerkung = $"War bei diesem Unterricht abwesend.{(string.IsNullOrEmpty(newEntry.Lerninhalte) ? "" : $" Vorgesehene Lerninhalte:{System.Environment.NewLine}{newEntry.Lerninhalte}")}";

                    if (newEntry.Lerninhalte != bemerkung)
                        newEntry.Lerninhalte = bemerkung;

                    if (newEntry.UE.UE != 0)
                        newEntry.UE.UE = 0;
                }
                else if (klassenbuchAnwesenheit.Status == (int)UnterrichtAnwesenheitenStatus.verspätet)
                {
                    // For a late arrival, the note is written in front of the remark. The remark
                    // was reset to the attendance remark above, so the note is not stacked on
                    // repeated syncs.
                    {
                        // A late arrival of 10 minutes with the remark "x" yields "Kam verspätet
                        // zu diesem Unterricht (10 Min.)", a newline, and then "x".
                        var bemerkung = $"Kam verspätet zu diesem Unterricht{(klassenbuchAnwesenheit.Verspätungszeit == null ? "." : $" ({klassenbuchAnwesenheit.Verspätungszeit} Min.)")}{(string.IsNullOrEmpty(newEntry.Bemerkung) ? "" : $"{System.Environment.NewLine}{newEntry.Bemerkung}")}";

                        if (newEntry.Bemerkung != bemerkung)
                            newEntry.Bemerkung = bemerkung;
                    }
                }
            }

            if (CancelSynchronizePending)
                return false;

            // The first save assigns IDs to the new lessons. Each queued Leistung then takes its
            // lesson's ID as QuelleID and is inserted with the second save.
            lock (db)
            {
                db.SaveData();

                foreach (var item in affectedLeistungen)
                {
                    item.Item2.QuelleID = (int)item.Item1.ID;
                    db.Leistungen.AddObject(item.Item2);
                }

                db.SaveData();
            }

            // Attendance is synced only when attendances were processed and the registration has
            // an order, since the caller passes 0 when there is no AuftragID.
            if (createdEntries.Any() && MaßnahmeID > 0)
            {
                Priletra.life.data.EntityClasses.AnwesenheitsschluesselMassnahmen AwKey;
                lock (db)
                {
                    // The first attendance key of the order marked as the lesson key is used.
                    // Without such a key, attendance is left as it is.
                    AwKey = db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().Where(x => x.AuftragID == MaßnahmeID && x.IstUnterrichtSchlüssel).FirstOrDefaultSafe();
                }

                if (CancelSynchronizePending)
                    return false;

                if (AwKey != null)
                {
                    // Each pass starts a fresh AnwesenheitenError that collects the frozen dates.
                    // A Retry answer repeats the whole pass, and break ends the loop after a
                    // single pass.
                    while (true)
                    {
                        AnwesenheitenError exc = new AnwesenheitenError();

                        foreach (var createdEntry in createdEntries)
                        {
                            if (CancelSynchronizePending)
                                return false;

                            // Live lessons not marked absent set attendance for the day of their
                            // start, with the summed late minutes of that day or null. Deleted or
                            // absent lessons take the other branch and remove it.
                            if (!createdEntry.Value.TechDaten.Geloescht && createdEntry.Key.Status != (int)UnterrichtAnwesenheitenStatus.abwesend)
                            {
                                var currentExc = Priletra.life.Aw.Anwesenheiten.SetAnwesenheit(db, TnVID, createdEntry.Value.UE.Zeitraum.Von.Value.Date, createdEntry.Value.UE.Zeitraum.Von.Value.Date, Priletra.life.Aw.AwHerkunft.Unterrichte, createdEntry.Value.ID, new AwData { AWKey = AwKey, FzMinuten = verspätungszeiten.ContainsKey(createdEntry.Value.UE.Zeitraum.Von.Value.Date) ? verspätungszeiten[createdEntry.Value.UE.Zeitraum.Von.Value.Date] : (int?)null }, false, false, MaßnahmeID, true);

                                exc.FrozenSetDates.AddRange(currentExc.FrozenSetDates);
                                exc.FrozenRemoveDates.AddRange(currentExc.FrozenRemoveDates);

                                if (currentExc.Exception != null)
                                {
                                    exc.Exception = currentExc.Exception;
                                    // The first failure stops this pass; lessons after it are not
                                    // processed.
                                    break;
                                }
                            }
                            else if (createdEntry.Value.TechDaten.Geloescht || createdEntry.Key.Status == (int)UnterrichtAnwesenheitenStatus.abwesend)
                            {
                                var currentExc = Priletra.life.Aw.Anwesenheiten.RemoveAnwesenheit(db, TnVID, MaßnahmeID, 2, createdEntry.Value.ID, createdEntry.Value.UE.Zeitraum.Von.Value.Date);
                                exc.FrozenRemoveDates.AddRange(currentExc.FrozenRemoveDates);

                                if (currentExc.Exception != null)
                                {
                                    exc.Exception = currentExc.Exception;
                                    break;
                                }
                            }
                        
                            if (CancelSynchronizePending)
                                return false;

                            // Changes are saved after each lesson, so earlier lessons keep their
                            // attendance even if a later one fails.
                            lock (db)
                            {
                                db.SaveData();
                            }
                        }

                        // Cancel returns the error, and the caller then stops without a message.
                        // Retry repeats the pass. Any other answer goes on to the frozen-date
                        // checks.
                        if (exc.Exception != null)
                        {
                            var result = Msg.ShowThreadWait("Anwesenheiten", "Fehler beim Abgleich mit der Anwesenheitsliste.", AnwesenheitenError.MsgExceptionDetails(TnName), MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, exc.Exception);

                            switch (result)
                            {
                                case MsgResult.Cancel:
                                    return exc;
                                case MsgResult.Retry:
                                    continue;
                                default:
                                    break;
                            }
                        }

                        // Once "ignore all" is set, frozen dates no longer lead to prompts.
                        if (ignoreAllFrozenDates == true)
                        {
                            break;
                        }
                        else if (exc.FrozenSetDates.Any())
                        {
                            // The dialog form depends on the flag: null gives plain Yes/No, false
                            // gives three custom buttons. Yes sets the flag to true, No returns
                            // the error, and Retry repeats the pass.
                            MsgResult result;

                            if (ignoreAllFrozenDates is null)
                                result = Msg.ShowThreadWait("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", exc.MsgFrozenSetDetails(TnName), MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No);
                            else
                                result = Msg.ShowThreadWait("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", exc.MsgFrozenSetDetails(TnName), new MsgCustomButtons { MsgButtons = MsgButtons.CustomYesNoCancel, Button1Content = "Tn ignorieren", Button2Content = "Alle ignorieren", Button3Content = "Abbrechen" }, MsgIcons.Warning, MsgResult.No);

                            switch (result)
                            {
                                case MsgResult.Yes:
                                    ignoreAllFrozenDates = true;
                                    break;
                                case MsgResult.No:
                                    return exc;
                                case MsgResult.Retry:
                                    continue;
                                default:
                                    break;
                            }
                        }
                        else if (exc.FrozenRemoveDates.Any())
                        {
                            var result = MsgResult.None;

                            if (ignoreAllFrozenDates is null)
                                result = Msg.ShowThreadWait("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.", exc.MsgFrozenRemoveDetails(TnName), MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No);
                            else
                                result = Msg.ShowThreadWait("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.", exc.MsgFrozenRemoveDetails(TnName), new MsgCustomButtons { MsgButtons = MsgButtons.CustomYesNoCancel, Button1Content = "Tn ignorieren", Button2Content = "Alle ignorieren", Button3Content = "Abbrechen" }, MsgIcons.Warning, MsgResult.No);

                            switch (result)
                            {
                                case MsgResult.No:
                                    return exc;
                                case MsgResult.Yes:
                                    ignoreAllFrozenDates = true;
                                    break;
                                case MsgResult.Retry:
                                    continue;
                                default:
                                    break;
                            }
                        }

                        break;
                    }
                }
            }

            if (CancelSynchronizePending)
                return false;

            // Teachers are loaded into the context only for a full sync, so that the tracked
            // lessons get their teacher references.
            if (!KursId.HasValue && LehrkraftIDs.Any())
            {
                lock (db)
                {
                    db.PersonenBase.Where(x => LehrkraftIDs.Contains(x.ID)).ToArraySafe();
                }
            }

            // The third element carries the ignore flag as it stands after the dialogs.
            return new object[] { data, originalDataP, ignoreAllFrozenDates };
        }

        /// <summary>
        /// Copies values from the Kursbuch Leistung into the lesson's own Leistung. If the Kursbuch
        /// leaves IsNotProvided null, it is derived from the attendance: absent means true, and the
        /// attendance remark becomes the reason. Otherwise both are copied from the Kursbuch. The
        /// enhanced properties are written back only when something changed.
        /// </summary>
        private static void UpdateTnUnterrichtLeistung(QlDataContext db, Leistungen KursbuchLeistung, Leistungen UnterrichtLeistung, TechDatenType KursbuchTechDaten, List<Leistungen> NewLeistungGroups, UnterrichteKlassenbuchAnwesenheiten Aw)
        {
            LeistungenManager.Instance.SynchronizeValues(UnterrichtLeistung, KursbuchLeistung);

            var unterrichtsEnhancedProperties = LeistungenManager.GetEnhancedProperties(UnterrichtLeistung);

            var kursbuchEnhancedProperties = LeistungenManager.GetEnhancedProperties(KursbuchLeistung);

            bool changedProperties = false;

            if (kursbuchEnhancedProperties.IsNotProvided == null)
            {
                if (unterrichtsEnhancedProperties.IsNotProvided != (Aw.Status == (int)UnterrichtAnwesenheitenStatus.abwesend))
                {
                    unterrichtsEnhancedProperties.IsNotProvided = Aw.Status == (int)UnterrichtAnwesenheitenStatus.abwesend;
                    changedProperties = true;
                }

                if (unterrichtsEnhancedProperties.IsNotProvidedReason != Aw.Bemerkungen)
                {
                    unterrichtsEnhancedProperties.IsNotProvidedReason = Aw.Bemerkungen;
                    changedProperties = true;
                }
            }
            else
            {
                if (unterrichtsEnhancedProperties.IsNotProvided != kursbuchEnhancedProperties.IsNotProvided)
                {
                    unterrichtsEnhancedProperties.IsNotProvided = kursbuchEnhancedProperties.IsNotProvided;
                    changedProperties = true;
                }

                if (unterrichtsEnhancedProperties.IsNotProvidedReason != kursbuchEnhancedProperties.IsNotProvidedReason)
                {
                    unterrichtsEnhancedProperties.IsNotProvidedReason = kursbuchEnhancedProperties.IsNotProvidedReason;
                    changedProperties = true;
                }
            }

            if (changedProperties)
            {
                LeistungenManager.SetEnhancedProperties(UnterrichtLeistung, unterrichtsEnhancedProperties);
            }

            // Minus signs are removed from LbrAnzahl, so "-3" becomes "3".
            if (!string.IsNullOrEmpty(UnterrichtLeistung.LbrAnzahl))
                UnterrichtLeistung.LbrAnzahl = UnterrichtLeistung.LbrAnzahl.Replace("-", string.Empty);

            // As with lessons, the Leistung is deleted when the attendance or the Klassenbuch is
            // deleted and restored when both are live.
            var geloescht = Aw.TechDaten.Geloescht || KursbuchTechDaten.Geloescht;

            if (UnterrichtLeistung.TechDaten.Geloescht != geloescht)
            {
                UnterrichtLeistung.TechDaten.Geloescht = geloescht;
                UnterrichtLeistung.TechDaten.GeloeschtDatum = DateTime.Now;
                UnterrichtLeistung.TechDaten.GeloeschtUser = KursbuchTechDaten.GeloeschtUser ?? Aw.TechDaten.GeloeschtUser;
            }
        }

        /// <summary>
        /// Duplicates the Kursbuch Leistung for this registration with source UnterrichtsdokuSchule
        /// and strips minus signs from LbrAnzahl. It then applies the Kursbuch group using the
        /// lesson's start date. The Kursbuch's IsNotProvided and reason take precedence, with
        /// absence and the attendance remark as fallbacks. Nothing is saved here; the pair is
        /// queued in DbLeistungenToAdd.
        /// </summary>
        private static void CreateTnUnterrichtLeistung(QlDataContext db, int TnVID, List<Tuple<Unterrichtsdurchführung, Leistungen>> DbLeistungenToAdd, Unterrichtsdurchführung Unterricht, Leistungen KursbuchLeistung, List<Leistungen> NewLeistungGroups, UnterrichteKlassenbuchAnwesenheiten Aw)
        {
            var newEntry = LeistungenManager.Instance.Duplicate(KursbuchLeistung);

            if (!string.IsNullOrEmpty(newEntry.LbrAnzahl))
                newEntry.LbrAnzahl = newEntry.LbrAnzahl.Replace("-", string.Empty);

            newEntry.TeilnahmeverlaufID = TnVID;
            newEntry.Quelle = (int)LeistungserfassungQuellen.UnterrichtsdokuSchule;

            if (KursbuchLeistung.Gruppe != null)
            {
                // ApplyLeistungsgruppe can return a different object, so newEntry is reassigned.
                // The same NewLeistungGroups list is passed for every call within one sync.
                newEntry = LeistungenManager.Instance.ApplyLeistungsgruppe(db, TnVID, KursbuchLeistung.Gruppe, newEntry, NewLeistungGroups, Unterricht.UE.Zeitraum.Von);
            }

            var unterrichtsEnhancedProperties = LeistungenManager.GetEnhancedProperties(newEntry);

            var kursbuchEnhancedProperties = LeistungenManager.GetEnhancedProperties(KursbuchLeistung);

            unterrichtsEnhancedProperties.IsNotProvided = kursbuchEnhancedProperties.IsNotProvided ?? Aw.Status == (int)UnterrichtAnwesenheitenStatus.abwesend;

            unterrichtsEnhancedProperties.IsNotProvidedReason = kursbuchEnhancedProperties.IsNotProvidedReason ?? Aw.Bemerkungen;

            LeistungenManager.SetEnhancedProperties(newEntry, unterrichtsEnhancedProperties);

            DbLeistungenToAdd.Add(new Tuple<Unterrichtsdurchführung, Leistungen>(Unterricht, newEntry));
        }

        /// <summary>
        /// Clears the cancel flag, packs the arguments in the exact order
        /// SynchronizeUnterrichteAsyncDo reads them, and runs that method on a background thread.
        /// ExecutedAction then receives its result through the dispatcher.
        /// </summary>
        public static void SynchronizeUnterrichteAsync(int TnVID, string TnName, int MaßnahmeID, QlDataContext db, IEnumerable<Unterrichtsdurchführung> PreloadedDurchgeführteUnterrichte, IEnumerable<Unterrichtsplanung> PreloadedGeplanteUnterrichte, int? KursID, bool? IgnoreAllFrozenDates, Action<object> ExecutedAction)
        {
            CancelSynchronizePending = false;

            object[] arguments = { TnVID, TnName, MaßnahmeID, db, PreloadedDurchgeführteUnterrichte, PreloadedGeplanteUnterrichte, KursID, IgnoreAllFrozenDates };

            ThreadHelper.BeginAsyncThenDispatcher(SynchronizeUnterrichteAsyncDo, (Result) => { ExecutedAction(Result); }, arguments);
        }

        /// <summary>
        /// Loops until the save succeeds or the user answers Abort or Ignore. Retry repeats the
        /// save. With Cancel set, nothing is written and true is returned.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                this.BusyIndicator.BusyContent = Strings.BusySaveData;
                this.BusyIndicator.IsBusy = true;

                try
                {
                    if (!Cancel)
                    {
                        lock (db)
                        {
                            // Change detection runs first so the two fix-up steps and the save see
                            // every pending edit.
                            this.db.DetectChanges();

                            db.FixRemovedEntryBaseCategoryLinks();

                            db.FixHandlungsbedarfe();

                            this.db.SaveData();
                        }
                    }

                    this.BusyIndicator.IsBusy = false;
                    
                    return true;
                }
                catch (Exception ex)
                {
                    this.BusyIndicator.IsBusy = false;

                    // This message means the database commit succeeded but the context did not.
                    // The page is marked for reload, and the save counts as successful.
                    if (ex is System.InvalidOperationException && ex.Message.Contains("The changes to the database were committed successfully, but an error occurred while updating the object context. The ObjectContext might be in an inconsistent state."))
                    {
                        BasePage.MustReload(this.GetType(), Programbereich);
                        return true;
                    }
                    else if (ex is System.Data.SqlClient.SqlException && ex.Message.Contains("\"PK_"))
                    {
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, "doppelte Anwesenheiten", "Überprüfen Sie die mit der Anwesenheitsliste abzugleichenden Unterrichte auf Überschneidungen. Es kann pro Tag in der Anwesenheitsliste immer nur ein Unterricht geben der die Anwesenheit setzt.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ex))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Abort:
                                return false;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ex))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Abort:
                                return false;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        /// Prints only the rows that pass the grid filter of the active mode. The conducted-lessons
        /// mode is checked first and returns, so at most one document is printed. Both modes add
        /// Lehrkraft as a navigation property of "Unterrichte".
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            var navigationProperties = new EntityDataProvider.NavigationProperties("Unterrichte", "", null);
            navigationProperties.Add("Lehrkraft");

            if (ViewModel.IsDurchgeführteUnterrichteMode)
            {
                var unterrichte = new List<Unterrichtsdurchführung>();

                foreach (var item in DurchgeführteUnterrichtGrid.GetFilteredRows<TnDurchgeführterUnterrichtViewModel>())
                {
                    unterrichte.Add(item.DbEntry);
                }

                var parameters = new Dictionary<string, object>();

                base.Print(PrintDocument.TnUnterrichtsdurchführungen, unterrichte, navigationProperties, parameters, Preview, Design, false, false, false, null);
                return;
            }

            if (ViewModel.IsGeplanteUnterrichteMode)
            {
                var planungen = new List<Unterrichtsplanung>();

                foreach (var item in GeplanteUnterrichtGrid.GetFilteredRows<TnGeplanterUnterrichtViewModel>())
                {
                    planungen.Add(item.DbEntry);
                }

                var parameters = new Dictionary<string, object>();

                base.Print(PrintDocument.TnUnterrichtsplanungen, planungen, navigationProperties, parameters, Preview, Design, false, false, false, null);
            }
        }

        #endregion

        /// <summary>
        /// Setting the flag makes the sync worker return false at its next check.
        /// </summary>
        private void TnUnterrichtePage_DataLoadingCanceled(object sender, EventArgs e)
        {
            CancelSynchronizePending = true;
        }
    }
}
