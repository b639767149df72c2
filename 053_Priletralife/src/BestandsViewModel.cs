/*
 * Loads jobs from every database the user has checked and exposes them as one numbered list for a
 * WPF view, with progress and busy text while loading. AddDb registers DbClass entries, which
 * Search filters into Datenbanken. Load asks for confirmation above 100 databases, then runs
 * LoadData on a pool thread. LoadData takes the databases one at a time and calls DbClass.Load,
 * which queries one database, appends MnClass rows and raises the shared Count. The Count setter
 * drives UpdateBusyState through BusyDispatcher, and the Massnahmen getter flattens the rows of
 * checked databases and numbers them.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life
{
    public class BestandsViewModel : ViewModelBase
    {
        /// <summary>
        /// One source database: its connection entry, a check state bound by the UI, and the rows
        /// loaded from it. Load appends to the rows already held.
        /// </summary>
        public class DbClass : INotifyPropertyChanged
        {
            /// <summary>
            /// Must be set before Load runs, because Load increments Bestand.Count.
            /// </summary>
            public BestandsViewModel Bestand;
            internal PriletraVerträgeDatenbanken db;
            private readonly List<MnClass> _Massnahmen = new List<MnClass>();
            public string Name { get; set; }
            private bool _IsChecked;
            public bool IsChecked
            {
                get => _IsChecked;
                set
                {
                    _IsChecked = value;
                    Changed("IsChecked");
                }
            }

            /// <summary>
            /// With a null ReferenceDate, every job that is neither deleted nor archived is
            /// returned. Otherwise a job is returned only if its Zeitraum covers the date, and a
            /// missing end counts as open. Example: Von 1 Mar with no Bis, checked against 15 Mar,
            /// is included; Von 1 Mar with Bis 10 Mar is excluded.
            /// </summary>
            public void Load(DateTime? ReferenceDate)
            {
                IEnumerable<MnClass> List = null;
                // The context is disposed at the end of the block, so the rows are materialised
                // inside it.
                using (QlDataContext dc = ConnectionManager.NewDataContext($"LoadBestand:{this.db.DbName}", DatenbankenPage.GetConnectionString(this.db)))
                {
                    // Captured as a flag so the query can skip the date test entirely when no
                    // reference date is given.
                    var GetAllJobs = !ReferenceDate.HasValue;
                    // GroupJoin with Teilnahmeverlauf counts all progress entries per job and
                    // those with Status 0; these become TnGesamt and TnAktiv. The first ToList
                    // ends the database query, so the projection below runs in memory on the
                    // included navigations, with their deleted Debitoren and EmawNummern filtered
                    // out.
                    var q5 = dc.Auftraege
                        .AsNoTracking()
                        .Include(x => x.Mandant)
                        .Include(x => x.Standort)
                        .Include(x => x.Typ)
                        .Include(x => x.Debitoren.Where(y => !y.TechDaten.Geloescht))
                        .Include(x => x.EmawDaten)
                        .Include(x => x.EmawNummern.Where(y => !y.TechDaten.Geloescht))
                        .Include(x => x.Konfig)
                        .GroupJoin(dc.Teilnahmeverlauf, Auftrag => Auftrag.ID, tv => tv.AuftragID, (a, vl) => new { Auftrag = a, Debitoren = a.Debitoren, EmawDaten = a.EmawDaten, Konfig = a.Konfig, EmawNummern = a.EmawNummern, TNActive = vl.Count(x => x.Status == 0), TNs = vl.Count() })
                        .Where(a => !a.Auftrag.TechDaten.Geloescht && !a.Auftrag.TechDaten.Archiviert && (GetAllJobs || ((!a.Auftrag.Zeitraum.Von.HasValue || a.Auftrag.Zeitraum.Von.Value <= ReferenceDate.Value) && (!a.Auftrag.Zeitraum.Bis.HasValue || a.Auftrag.Zeitraum.Bis.Value >= ReferenceDate.Value))))
                        .ToList()
                        .Select(x => new MnClass
                        {
                            DbName = this.Name,
                            QL6 = true,
                            Beginn = x.Auftrag.Zeitraum.Von ?? x.Auftrag.TechDaten.ErstelltDatum,
                            Ende = x.Auftrag.Zeitraum.Bis ?? x.Auftrag.TechDaten.ErstelltDatum,
                            ID = x.Auftrag.ID,
                            Name = x.Auftrag.Anzeigename,
                            Anschrift = x.Auftrag.Mandant.Adressen.FirstOrDefault(a => a.IstHauptanschrift)?.Anschrift,
                            Maßnahmeanschrift = x.Auftrag.Standort?.Anschrift,
                            Maßnahmename = x.Auftrag.Anzeigename,
                            LosNummer = x.EmawNummern.FirstOrDefault()?.Massnahme?.LosNr,
                            Vergabenummer = x.EmawNummern.FirstOrDefault()?.Massnahme?.VergabeNr,
                            MRF = x.EmawNummern.FirstOrDefault()?.Massnahme?.Massnahmenummer,
                            VZ = x.EmawDaten?.Verfahrenszweig,
                            eMaw = x.Konfig?.IsEmawActive == true || x.Konfig?.IsEmawActive.HasValue == false && x.EmawDaten?.EmawAktiv == true,
                            Typ = x.Auftrag.Typ?.Kurzname,
                            TypKürzel = x.Auftrag.Typ?.Kuerzel,
                            IsInGeActive = x.Konfig?.IsInGeActive ?? false,
                            IsLbrActive = x.Konfig?.IsLbrActive == true,
                            IsKursNetActive = x.Konfig?.IsKursNetActive == true,
                            TnGesamt = x.TNs,
                            TnAktiv = x.TNActive,
                            DebitorName = x.Debitoren.FirstOrDefault(y => y.IstPrimaer)?.Debitor?.Firmenname,
                            DebitorAnzeigename = x.Debitoren.FirstOrDefault(y => y.IstPrimaer)?.Debitor?.Anzeigename,
                            TechDaten = x.Auftrag.TechDaten
                        });

                    // Select is deferred, so the projection runs here. Beginn and Ende fall back
                    // to the creation date. eMaw is true when Konfig.IsEmawActive is true.
                    // EmawDaten.EmawAktiv is consulted only when Konfig exists but IsEmawActive
                    // has no value. A null Konfig yields false.
                    var l5 = q5.ToList();

                    List = l5;
                }

                if (List != null)
                    _Massnahmen.AddRange(List);

                // Counts the database as done even when it returned no rows. This runs on the
                // loading thread and feeds the progress display.
                Bestand.Count++;
            }

            public IEnumerable<MnClass> Massnahmen
            {
                get { return _Massnahmen; }
            }

            public void Changed(string propertyname)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Three DelayedSubProcess instances in Dispatcher mode. Property notifications triggered
        /// from the loading thread reach the UI through them rather than through direct Changed
        /// calls.
        /// </summary>
        public BestandsViewModel()
        {
            DatenbankenDispatcher = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, () =>
            {
                Changed("Datenbanken");
                Changed("SelectAll");
            }, 0, int.MaxValue, false, DispatcherPriority.Normal);
            BusyDispatcher = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, UpdateBusyState, 200, int.MaxValue, true, DispatcherPriority.Normal);
            MassnahmenDispatcher = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, () =>
            {
                Changed("Massnahmen");
            }, 50, int.MaxValue, false, DispatcherPriority.Normal);
        }

        private string _Search;
        /// <summary>
        /// Setting the search re-raises Datenbanken and SelectAll through DatenbankenDispatcher,
        /// which refreshes the filtered list.
        /// </summary>
        public string Search
        {
            get => _Search;
            set
            {
                _Search = value;
                Changed("Search");
                DatenbankenDispatcher.Start(500);
            }
        }

        public DelayedSubProcess DatenbankenDispatcher;
        /// <summary>
        /// Reads true when every visible database is checked, and also when none is visible. The
        /// setter only touches databases that pass the current search, so hidden ones keep their
        /// state.
        /// </summary>
        public bool SelectAll
        {
            get => !Datenbanken.Any(DataItem => !DataItem.IsChecked);
            set
            {
                foreach (var db in Datenbanken)
                    db.IsChecked = value;
            }
        }

        private readonly List<DbClass> _Datenbanken = new List<DbClass>();
        /// <summary>
        /// Case-insensitive substring match on the trimmed search text, returning a new list on
        /// each read. Example: " Nord " matches "Nordwest". An empty search matches all.
        /// </summary>
        public IEnumerable<DbClass> Datenbanken
        {
            get =>
                _Search != null
                    ? _Datenbanken.Where(x => x.Name.ToLower().Contains(Search.Trim().ToLower())).ToList()
                    : _Datenbanken.ToList();
        }

        /// <summary>
        /// Uses the unfiltered list, so checked databases hidden by the search are still loaded. A
        /// fresh list is returned, which LoadData then empties.
        /// </summary>
        public List<DbClass> CheckedDatenbanken => _Datenbanken.Where(x => x.IsChecked).ToList();
        public void AddDb(DbClass db)
        {
            _Datenbanken.Add(db);
            Log.Debug($"DB {db.Name} added. Default CheckState: {db.IsChecked}");
            DatenbankenDispatcher.Start(100);
        }

        public DelayedSubProcess BusyDispatcher;
        private int _Count;
        /// <summary>
        /// Defaults to today at midnight.
        /// </summary>
        private DateTime? _ReferenceDate = DateTime.Now.Date;
        public DateTime? ReferenceDate
        {
            get { return _ReferenceDate; }
            set
            {
                _ReferenceDate = value;
                Changed("ReferenceDate");
            }
        }

        public DelayedSubProcess MassnahmenDispatcher;
        /// <summary>
        /// Snapshot of the last result produced by the Massnahmen getter.
        /// </summary>
        public List<MnClass> LastMassnahmen;
        private List<MnClass> _Massnahmen = new List<MnClass>();
        /// <summary>
        /// Removes all databases, together with the rows each of them holds.
        /// </summary>
        public void Clear()
        {
            ClearContent();
            _Datenbanken.Clear();
        }

        public void ClearContent()
        {
            _Massnahmen.Clear();
        }

        public int MaxCount { get; set; }
        /// <summary>
        /// Every assignment, including the one from the loading thread, triggers BusyDispatcher.
        /// </summary>
        public int Count
        {
            get => _Count;
            set
            {
                _Count = value;
                BusyDispatcher.Start();
            }
        }

        public string ActDbName { get; set; }

        public IEnumerable<MnClass> SelectedItems { get; set; } = new List<MnClass>();
        /// <summary>
        /// MaxCount is fixed before the queue is handed over, because LoadData consumes the list.
        /// Example: with 3 checked databases, the busy text starts as "0/3 (first name)".
        /// </summary>
        public void Load()
        {
            var db = CheckedDatenbanken;
            if (db.Count <= 100 || Msg.Show("Bestandsliste", "Abruf großer Datenmenge", $"Sie haben {db.Count} Datenbanken ausgewählt.<br/>Dieser Vorgang kann ein paar Minuten dauern und viel Speicherplatz benötigen.", MsgButtons.yesno, MsgIcons.question) == MsgResult.yes)
            {
                MaxCount = db.Count;
                Count = 0;
                ActDbName = db.FirstOrDefault()?.Name;
                SetBusy($"{Count}/{MaxCount} ({ActDbName})");
                Task.Run(() =>
                {
                    LoadData(db, ReferenceDate);
                });
            }
        }

        /// <summary>
        /// Works through dbs as a queue and takes items under a lock. On an error the user chooses
        /// abort, retry or ignore, with ignore as the default. Abort empties the queue, which ends
        /// the loop. Retry puts the same database back at the front. Ignore skips it without
        /// incrementing Count. TaskCanceledException skips the database silently.
        /// </summary>
        public void LoadData(List<DbClass> dbs, DateTime? ReferenceDate)
        {
            DbClass dc = null;
            while (true)
            {
                try
                {
                    lock (dbs)
                    {
                        if (dbs.Any())
                        {
                            dc = dbs.First();
                            dbs.RemoveAt(0);
                        }
                        else
                            break;
                    }

                    // Set before Load so that both the busy text and any error message name the
                    // database in progress.
                    ActDbName = dc.Name;
                    BusyDispatcher.Start(0);
                    dc.Load(ReferenceDate);
                }
                catch (TaskCanceledException)
                {
                }
                catch (Exception e)
                {
                    switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden,
                       "Es ist ein Fehler beim Abrufen der Daten vom Datenbestand " + ActDbName + " aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.abortretryignore, MsgIcons.error, MsgResult.ignore, e))
                    {
                        case MsgResult.abort:
                            lock (dbs)
                            {
                                dbs.Clear();
                            }
                            break;
                        case MsgResult.retry:
                            lock (dbs)
                            {
                                dbs.Insert(0, dc);
                            }
                            break;
                        case MsgResult.ignore:
                        default:
                            break;
                    }
                }
            }

            // Runs on the UI thread once the queue is empty. It raises Massnahmen and clears the
            // busy state even if Count never reached MaxCount, for example after abort or ignore.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Changed("Massnahmen");
                ClearBusy();
            });
        }
        /// <summary>
        /// Only databases that are both checked and visible under the current search contribute.
        /// Index is rewritten on the shared MnClass objects on every read, numbered from 1 across
        /// databases. Example: two rows from A and three from B get 1 to 5.
        /// </summary>
        public IEnumerable<MnClass> Massnahmen
        {
            get
            {
                var index = 1;
                LastMassnahmen = Datenbanken.Where(DataItem => DataItem.IsChecked).SelectMany(x => x.Massnahmen).Select(x =>
                    {
                        x.Index = index;
                        index++;
                        return x;
                    }).ToList();
                return LastMassnahmen;
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// When Count equals MaxCount, the Massnahmen refresh starts and the busy state is cleared.
        /// Otherwise the busy text shows progress, for example "2/5 (B)".
        /// </summary>
        private void UpdateBusyState()
        {
            if (Count == MaxCount)
            {
                MassnahmenDispatcher.Start();
                ClearBusy();
                return;
            }

            SetBusy($"{Count}/{MaxCount} ({ActDbName})");
        }

        /// <summary>
        /// One job row as shown in the list. Rows built by DbClass.Load always have QL6 set to
        /// true.
        /// </summary>
        public class MnClass
        {
            public bool QL6;
            public int Index { get; set; }
            public int ID { get; set; }
            public string Name { get; set; }
            public AdressenType Anschrift { get; set; }
            public string DisplayAnschrift => Anschrift == null ? string.Empty : Anschrift.ToString();
            public string Vergabenummer { get; set; }
            public int? LosNummer;
            private string _LosNummerStr;
            /// <summary>
            /// A numeric LosNummer takes priority. The stored string is returned only when it is
            /// null.
            /// </summary>
            public string LosNummerStr
            {
                get
                {
                    if (LosNummer == null)
                        return _LosNummerStr;

                    return LosNummer.ToString();
                }
                set => _LosNummerStr = value;
            }
            public string VZ { get; set; }
            public bool eMaw { get; set; }
            public string Typ { get; set; }
            public string TypKürzel { get; set; }
            public MRF MRF;
            private string _MRFStr;
            /// <summary>
            /// A set MRF takes priority and is rendered with ToStringExtended. Otherwise the stored
            /// string is returned.
            /// </summary>
            public string MRFStr
            {
                get
                {
                    if (MRF == null)
                        return _MRFStr;

                    return MRF.ToStringExtended();
                }
                set
                {
                    _MRFStr = value;
                }
            }
            public DateTime? Beginn { get; set; }
            public DateTime? Ende { get; set; }
            public string Maßnahmename { get; set; }
            public TechDatenType TechDaten { get; set; }
            /// <summary>
            /// When Beginn is null, TechDaten must be non-null.
            /// </summary>
            public DateTime? DisplayBeginn => Beginn ?? TechDaten.ErstelltDatum;
            public int TnAktiv { get; set; }
            public int TnGesamt { get; set; }
            private AdressenType _Maßnahmeanschrift;
            /// <summary>
            /// Falls back to Anschrift, the client's main address, when no location address is set.
            /// </summary>
            public AdressenType Maßnahmeanschrift { get => _Maßnahmeanschrift != null ? _Maßnahmeanschrift : Anschrift; set => _Maßnahmeanschrift = value; }
            /// <summary>
            /// If the chosen address renders as empty text, DisplayAnschrift is used instead. The
            /// result is empty only when both addresses are null.
            /// </summary>
            public string DisplayMaßnahmeanschrift
            {
                get
                {
                    if (Maßnahmeanschrift != null)
                    {
                        var text = Maßnahmeanschrift.ToString();
                        return string.IsNullOrEmpty(text) ? DisplayAnschrift : text;
                    }

                    return string.Empty;
                }
            }
            /// <summary>
            /// Example: "Kurs A - Hauptstraße 1".
            /// </summary>
            public string MandantMaßnahmeanschrift => Name + " - " + DisplayMaßnahmeanschrift;
            public bool HasActiveTn => TnAktiv > 0;
            public bool IsInGeActive { get; set; }
            public bool IsLbrActive { get; set; }
            public bool IsKursNetActive { get; set; }
            public FirmennameType DebitorName { get; set; }
            public string DebitorAnzeigename { get; set; }
            public string DbName { get; set; }
        }
    }

}
