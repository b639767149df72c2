/*
 * Calculates booking entries for one order on a background thread, compares them with a saved
 * list, and saves the chosen entries. Run resets the shared Results list and starts CalculateDo.
 * CalculateDo sends the interval and then each entry through ReportProgress. CalculateShowOne adds
 * them to Results on the thread that started the worker, and CalculateReady refreshes Results and
 * clears IsBusyReal. A Run call made while a calculation is busy cancels it and parks the request
 * in tryopen, which LateRun replays once IsBusyReal is false. Save runs SaveDo on a second worker
 * that writes the selected entries of Results for Liste, so a non-preview Run must come first;
 * SaveReady then closes the dialog or asks what to do on error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using seltania.controlsWPF;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.DynamicResources;
using Priletra.life.FormelEnvironment;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Liquid;
using Priletra.life.Types.Enums;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Priletra.life.data.Extensions;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public partial class BuchungslistenFactory : BackgroundWorker
    {
        /// <summary>
        /// Signature of IntervallChanged, which CalculateShowOne raises with null sender and null
        /// args after it updates the interval of Results.
        /// </summary>
        public delegate void IntervallChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The one list that every Run call returns and CalculateShowOne fills. Run clears its
        /// entries instead of replacing it, so a caller keeps a valid reference across
        /// recalculations.
        /// </summary>
        private readonly Buchungsliste Results = new Buchungsliste();
        /// <summary>
        /// Worker used only by Save; IsSaving reports its busy state.
        /// </summary>
        private readonly BackgroundWorker SaveBW = new BackgroundWorker();
        /// <summary>
        /// Cancellation is enabled because Run stops a running calculation with CancelAsync.
        /// Progress is enabled because every calculated entry reaches Results through
        /// ReportProgress.
        /// </summary>
        public BuchungslistenFactory(QlDataContext db, int AuftragID)
        {
            this.db = db;
            this.AuftragID = AuftragID;
            WorkerSupportsCancellation = true;
            WorkerReportsProgress = true;
            DoWork += CalculateDo;
            ProgressChanged += CalculateShowOne;
            RunWorkerCompleted += CalculateReady;
            SaveBW.DoWork += SaveDo;
            SaveBW.RunWorkerCompleted += SaveReady;
        }


        /// <summary>
        /// Saved list that CalculateDo compares against and SaveDo writes to. Run sets it to null
        /// for a preview.
        /// </summary>
        Buchungsliste Liste;
        /// <summary>
        /// Passed to Liste.GetCalculatedPosten in CheckPosten.
        /// </summary>
        bool BerechneKorrekturen;

        internal QlDataContext db;

        internal int AuftragID;
        /// <summary>
        /// True when Run received no list. CalculateDo then ignores the list's service kinds,
        /// cut-off and saved entries, and CalculateShowOne takes the interval start as well.
        /// </summary>
        private bool IsPreview = false;
        /// <summary>
        /// Set by Run just before RunWorkerAsync and cleared only in CalculateReady. Run and
        /// LateRun test this flag rather than the worker's IsBusy, so a queued rerun waits until
        /// the completion handler has finished.
        /// </summary>
        bool IsBusyReal = false;
        /// <summary>
        /// Kept for SaveReady, because on error e.Result cannot be read: it rethrows the error.
        /// </summary>
        EditDialogWindow SaveWindow;
        public bool IsSaving => SaveBW.IsBusy;
        public BusyIndicator BusyIndicator;
        public event IntervallChangedEventHandler IntervallChanged;
        /// <summary>
        /// Lock for tryopen, which holds the latest Run request (list, correction flag) made while
        /// a calculation was still busy. Only the last request is kept.
        /// </summary>
        public object tryopensync = new object();
        public Tuple<Buchungsliste, bool> tryopen = null;
        private delegate void LateRundel();
        /// <summary>
        /// Runs from the dispatcher at ContextIdle. While the calculation is still busy it posts
        /// itself again, so it keeps retrying at idle time until CalculateReady clears IsBusyReal.
        /// It then replays the parked request and empties tryopen.
        /// </summary>
        private void LateRun()
        {
            lock (tryopensync)
            {
                if (IsBusyReal)
                {
                    Application.Current.Dispatcher.BeginInvoke(new LateRundel(LateRun), DispatcherPriority.ContextIdle);
                    return;
                }
                Run(tryopen.Item1, tryopen.Item2);
                tryopen = null;
            }
        }
        /// <summary>
        /// Returns Results at once; its entries arrive later through CalculateShowOne. A call
        /// during a busy calculation cancels that calculation and queues itself instead of
        /// starting. For example, three calls during one calculation post a single LateRun, which
        /// runs with the third call's arguments.
        /// </summary>
        public Buchungsliste Run(Buchungsliste Liste, bool BerechneteKorrekturen = true)
        {
            if (IsBusyReal)
            {
                CancelAsync();
                System.Threading.Thread.Sleep(100);
                lock (tryopensync)
                {
                    // Only the first parked request posts LateRun; later ones just overwrite the
                    // tuple that the pending LateRun will read.
                    if (tryopen == null)
                    {
                        tryopen = new Tuple<Buchungsliste, bool>(Liste, BerechneteKorrekturen);
                        Application.Current.Dispatcher.BeginInvoke(new LateRundel(LateRun), DispatcherPriority.ContextIdle);
                    }
                    else
                    {
                        tryopen = new Tuple<Buchungsliste, bool>(Liste, BerechneteKorrekturen);
                    }
                }
                return Results;
            }
            else
            {
                this.Liste = Liste;
                // A null list means preview: nothing is compared or cancelled.
                IsPreview = Liste == null;
                Results.IsPreview = IsPreview;
                // Entries of the previous calculation are removed before the worker starts
                // reporting new ones.
                Results.ClearPosten();

                if (BusyIndicator != null)
                {
                    BusyIndicator.BusyContent = "Berechne Buchungsposten";
                    BusyIndicator.IsBusy = true;
                }
                BerechneKorrekturen = BerechneteKorrekturen;
                IsBusyReal = true;
                RunWorkerAsync();
                return Results;
            }
        }
        /// <summary>
        /// Handles the two kinds of progress state CalculateDo sends: single entries and the
        /// interval tuple, which is sent once before any entry.
        /// </summary>
        void CalculateShowOne(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is BuchungslistPosten)
            {
                if (BusyIndicator != null)
                {
                    BusyIndicator.ProgressValue = e.ProgressPercentage;
                }
                if (e.UserState != null)
                {
                    var b = (BuchungslistPosten)e.UserState;
                    b.liste = Results;

                    Results.AddPosten(b);
                }
            }
            else if (e.UserState is Tuple<DateTime, DateTime>)
            {
                var buchungsintervall = (Tuple<DateTime, DateTime>)e.UserState;
                if (IsPreview)
                {
                    // Outside preview the start of the interval is left unchanged; only a preview
                    // takes the order's start.
                    Results.IntervallZeitraum.Von = buchungsintervall.Item1;
                }

                // Outside preview, a cut-off of today or later is shown as the day before today;
                // otherwise the calculated end is kept.
                Results.IntervallZeitraum.Bis = !IsPreview && buchungsintervall.Item2 >= DateTime.Now.Date ? DateTime.Now.Date.AddDays(-1) : buchungsintervall.Item2;
                IntervallChanged?.Invoke(null, null);
            }
        }
        /// <summary>
        /// A false result means CalculateDo stopped on cancellation, so Refresh is skipped and the
        /// busy indicator stays on.
        /// </summary>
        void CalculateReady(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusyReal = false;
            if ((bool)e.Result)
            {
                Results.Refresh();

                if (BusyIndicator != null)
                {
                    BusyIndicator.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Calculates the entries of the order's service factors from the order's start to the
        /// cut-off (in preview to the order's end): per interval of the factor, for the order or
        /// for the participants registered in it, with the factor's formulas over the order's and
        /// participants' data. Participants with the same due date, amount and text count into one
        /// entry, as the saved list matches entries by factor and date. Outside preview each entry
        /// is compared with the saved list; saved entries no longer calculated are cancelled.
        /// </summary>
        void CalculateDo(object sender, DoWorkEventArgs e)
        {
            // Single throws if no order has this ID. The includes supply product, product group
            // and location to AuftragEnv.
            var Auftrag = db.Auftraege.Include(y => y.Produkt).ThenInclude(y => y.Produktgruppe).Include(y => y.Standort).Single(y => y.ID == AuftragID);
            // Start is the order's start, or today if it has none. End is the order's end (or
            // today) in preview; otherwise it is the list's Until, which must have a value outside
            // preview.
            DateTime Von = Auftrag.Zeitraum?.Von ?? DateTime.Now.Date;
            DateTime Bis = IsPreview ? Auftrag.Zeitraum?.Bis ?? DateTime.Now.Date : Liste.Until.Value;
            // The interval goes out before any entry so that Results.IntervallZeitraum is set
            // first.
            ReportProgress(0, Tuple.Create(Von, Bis));
            // Service kinds by ID, for each factor's debit/credit sign and name. A factor whose
            // kind is missing here throws KeyNotFoundException in the projection below.
            var Arten = db.Leistungsarten.ToDictionary(y => y.ID);
            // Non-deleted factors of the order in their set order. Outside preview they are
            // limited to the list's service kinds, unless that set is null. The query is
            // materialised first so the filter and projection into Leistungsfaktor run in memory.
            var Faktoren = db.AufträgeLeistungsfaktoren.Where(y => y.AuftragID == AuftragID && !y.TechDaten.Geloescht).OrderBy(y => y.Reihenfolge).ToArray()
                .Where(y => IsPreview || Liste.LeistungsartenIDs == null || Liste.LeistungsartenIDs.Contains(y.LeistungsartID))
                .Select(y => new Leistungsfaktor { ID = y.ID, BetragFormel = y.BetragFormel, AnzahlFormel = y.AnzahlFormel, FaelligkeitsFormel = y.FaelligkeitsFormel, BuchungstextFormel = y.BuchungstextFormel, Buchungsart = y.Buchungsart, Berechnungsart = y.Berechnungsart, Intervall = y.Intervall, LeistungsartID = y.LeistungsartID, DebitorID = y.DebitorID, Zeitraum = y.Zeitraum, SH = Arten[y.LeistungsartID].SH, Leistungsart = Arten[y.LeistungsartID].Bezeichnung }).ToArray();
            var Teilnahmen = db.Teilnahmeverlauf.Include(y => y.Teilnehmer).ThenInclude(y => y.Adressen).Include(y => y.Maßnahmedaten).Where(y => y.AuftragID == AuftragID && !y.TechDaten.Geloescht).ToArray();
            var TnIDs = Teilnahmen.Select(y => y.ID).ToArray();
            // Participations without a person are dropped here by OfType<int>.
            var PersonIDs = Teilnahmen.Select(y => y.TeilnehmerID).OfType<int>().ToArray();
            // Reference numbers of the order and of its participants' persons; both environments
            // expose them as string variables.
            var Referenzen = db.Referenznummern.Include(y => y.Art).Where(y => !y.TechDaten.Geloescht && (y.AuftragID == AuftragID || (y.PersonID != null && PersonIDs.Contains(y.PersonID.Value)))).ToArray();
            // Only attendance rows with a key are loaded. Missing minutes become 0. A
            // participation with no rows gets an empty sequence from the lookup.
            var Anwesenheit = db.AnwesenheitTn.Where(y => TnIDs.Contains(y.TeilnahmeverlaufID) && y.AnwesenheitsschluesselID != null)
                .Select(y => new { y.TeilnahmeverlaufID, y.Anwesenheitsschluessel.Symbol, y.Datum, y.AwMinuten, y.FehlMinuten, y.PlanAwMinuten }).ToArray()
                .ToLookup(y => y.TeilnahmeverlaufID, y => new FormelAnwesenheit { Symbol = y.Symbol, Datum = y.Datum, AwMinuten = y.AwMinuten ?? 0, FehlMinuten = y.FehlMinuten ?? 0, PlanMinuten = y.PlanAwMinuten ?? 0 });
            // Starts as every saved entry that is not a cancellation. CheckPosten takes out those
            // the calculation matches; whatever remains is cancelled after the loop.
            var ToDelete = IsPreview ? new List<BuchungslistPosten>() : Liste.FlatListe.Where(y => !y.IstRemove).ToList();
            // A null bound is ignored, since any comparison with null is false: Max(a, null) and
            // Min(a, null) both return a.
            static DateTime Max(DateTime a, DateTime? b) => b > a ? b.Value : a;
            static DateTime Min(DateTime a, DateTime? b) => b < a ? b.Value : a;
            // A blank formula returns the default without building its environment, because the
            // environment comes from a delegate that is only called here.
            static object F(string Formel, Func<EnvironmentBase> Env, object Default) => string.IsNullOrWhiteSpace(Formel) ? Default : FormelClass.Evaluate(Formel, Env());
            // a status the participation took within the interval
            static bool Im(Teilnahmeverlauf Tn, TeilnahmestatusBase Status, EnvironmentIntervallFestType Iv) => Tn.Status == (int)Status && Tn.StatusSeit.Date >= Iv.ErsterTag && Tn.StatusSeit.Date <= Iv.LetzterTag;
            // Counts as active in the interval if the status is active, or if the status changed
            // only after the interval's first day. A participant who ended in the middle of an
            // interval is therefore still active in it.
            static bool Aktiv(Teilnahmeverlauf Tn, EnvironmentIntervallFestType Iv) => Tn.Status == (int)TeilnahmestatusBase.Aktiv || Tn.StatusSeit.Date > Iv.ErsterTag;
            // Each factor is calculated independently over its own intervals. The factor index i
            // drives the progress percentage.
            for (int i = 0; i < Faktoren.Length; i++)
            {
                var kf = Faktoren[i];
                // Months per interval. Any other interval kind gives 0, which means one interval
                // from Von to Bis; the loop breaks after it at the end.
                int Monate = kf.Intervall switch { (int)Intervall.Monat => 1, (int)Intervall.Quartal => 3, (int)Intervall.Halbjahr => 6, (int)Intervall.Jahr => 12, _ => 0 };
                // The first interval starts at the first day of the calendar period that contains
                // Von. For a quarter with Von in month 5: (5 − 1) / 3 * 3 + 1 = 4, so the start is
                // month 4. For a half-year with Von in month 9, the start is month 7.
                for (var Start = Monate == 0 ? Von : new DateTime(Von.Year, (Von.Month - 1) / Monate * Monate + 1, 1); Start <= Bis; Start = Start.AddMonths(Monate))
                {
                    // The period is clipped to Von, Bis and the factor's own period. With a
                    // quarter starting in month 4 and Von on day 10 of month 5, the first day is
                    // that day 10, and the last day is the end of month 6 or Bis, whichever is
                    // earlier.
                    var Iv = new EnvironmentIntervallTNType { ErsterTag = Max(Max(Start, Von), kf.Zeitraum?.Von), LetzterTag = Min(Min(Monate == 0 ? Bis : Start.AddMonths(Monate).AddDays(-1), Bis), kf.Zeitraum?.Bis) };
                    // Participations whose period overlaps the interval; a missing start or end
                    // counts as open.
                    var Registriert = Teilnahmen.Where(y => (y.Zeitraum?.Von ?? Iv.ErsterTag) <= Iv.LetzterTag && (y.Zeitraum?.Bis ?? Iv.LetzterTag) >= Iv.ErsterTag).ToArray();
                    // Per-participant factors make one pass per registered participation. Other
                    // factors make one pass with null, which stands for the order itself.
                    var Tns = kf.Berechnungsart == (int)Berechnungsart.Tn ? Registriert : [null];
                    // Rebuilt for every pass because the counts depend on this interval's
                    // Registriert and Iv. Each order reference number is added as a string
                    // variable named after its kind.
                    EnvironmentAuftragType AuftragEnv()
                    {
                        var Env = new EnvironmentAuftragType
                        {
                            Name = Auftrag.Anzeigename,
                            Anzeigename = Auftrag.Anzeigename,
                            Durchführungszeitraum = new EnvironmentZeitraumType { Von = Auftrag.Zeitraum?.Von, Bis = Auftrag.Zeitraum?.Bis },
                            Durchführungsort = new EnvironmentAdresseType { Strasse = Auftrag.Standort?.Anschrift?.Strasse, Hausnummer = Auftrag.Standort?.Anschrift?.HausNr, PLZ = Auftrag.Standort?.Anschrift?.Plz, Ort = Auftrag.Standort?.Anschrift?.Ort },
                            Produkt = new EnvironmentAuftragProduktType { Name = Auftrag.Produkt?.Bezeichnung, Produktgruppe = Auftrag.Produkt?.Produktgruppe?.Bezeichnung, Kostenstelle = Auftrag.Produkt?.Kostenstelle },
                            Teilnehmer = new EnvironmentAuftragTeilnehmerType
                            {
                                Anzahl = Registriert.Length,
                                AnzahlAktiv = Registriert.Count(y => Aktiv(y, Iv)),
                                AnzahlBeendet = Registriert.Count(y => Im(y, TeilnahmestatusBase.Beendet, Iv)),
                                AnzahlAbgebrochen = Registriert.Count(y => Im(y, TeilnahmestatusBase.Abgebrochen, Iv)),
                                MaximalErlaubt = Auftrag.AnzahlTnMax,
                                MinimalErlaubt = Auftrag.AnzahlTnMin,
                            },
                        };
                        foreach (var r in Referenzen.Where(y => y.AuftragID == AuftragID))
                            Env.addField(r.Art.Bezeichnung.AsVariableName(), typeof(string), r.Wert);
                        return Env;
                    }
                    // Builds the participant's variables for this interval: the main address is
                    // preferred (true sorts first when ordering by IstHauptanschrift descending),
                    // plus status flags, attendance, and the person's reference numbers as extra
                    // string variables.
                    EnvironmentTeilnehmerType TnEnv(Teilnahmeverlauf Tn)
                    {
                        var Person = Tn.Teilnehmer;
                        var Adresse = Person?.Adressen?.Where(y => !y.TechDaten.Geloescht).OrderByDescending(y => y.IstHauptanschrift).FirstOrDefault()?.Anschrift;
                        var Refs = Referenzen.Where(y => Person != null && y.PersonID == Person.ID).ToArray();
                        var Env = new EnvironmentTeilnehmerType
                        {
                            Name = new EnvironmentTeilnehmerNameType { Anrede = Person?.Name?.Anrede, Vorname = Person?.Name?.Vorname, Nachname = Person?.Name?.Nachname },
                            Adresse = new EnvironmentAdresseType { Strasse = Adresse?.Strasse, Hausnummer = Adresse?.HausNr, PLZ = Adresse?.Plz, Ort = Adresse?.Ort },
                            Männlich = Person?.Geschlecht == (int)Geschlecht.Männlich,
                            Weiblich = Person?.Geschlecht == (int)Geschlecht.Weiblich,
                            Geburtsdatum = Person?.Geburtsdatum,
                            Anwesenheitsdaten = Anwesenheit[Tn.ID].ToArray(),
                            Fahrtkostenvorleistung = Tn.Maßnahmedaten?.AghFahrkosten,
                            Auftrag = new EnvironmentTeilnehmerAuftragType
                            {
                                Teilnahmezeitraum = new EnvironmentZeitraumType { Von = Tn.Zeitraum?.Von, Bis = Tn.Zeitraum?.Bis },
                                Förderzeitraum = new EnvironmentZeitraumType { Von = Tn.FoerderZeitraum?.Von, Bis = Tn.FoerderZeitraum?.Bis },
                                Status = new EnvironmentTeilnehmerAuftragsStatusType
                                {
                                    AktivImIntervall = Aktiv(Tn, Iv),
                                    InAktivImIntervall = Im(Tn, TeilnahmestatusBase.Inaktiv, Iv),
                                    WartendImIntervall = Im(Tn, TeilnahmestatusBase.Wartet, Iv),
                                    AbgebrochenImIntervall = Im(Tn, TeilnahmestatusBase.Abgebrochen, Iv),
                                    BeendetImIntervall = Im(Tn, TeilnahmestatusBase.Beendet, Iv),
                                },
                                DebitorNr = Refs.FirstOrDefault(y => y.Art.EnumID == (int)RefNrArten.DebitorNr)?.Wert,
                                KreditorNr = Refs.FirstOrDefault(y => y.Art.EnumID == (int)RefNrArten.KreditorNr)?.Wert,
                            },
                        };
                        foreach (var r in Refs)
                            Env.addField(r.Art.Bezeichnung.AsVariableName(), typeof(string), r.Wert);
                        return Env;
                    }
                    var Posten = new List<BuchungslistPosten>();
                    // An interval emptied by clipping, where the first day is after the last,
                    // yields no entries.
                    foreach (var Tn in Iv.ErsterTag <= Iv.LetzterTag ? Tns : [])
                    {
                        // Days of the interval the participant is registered for, counting both
                        // ends: an interval of days 1 to 30 and a participation from day 11 give
                        // 20. Iv is shared and overwritten per pass, which is safe because the
                        // formulas below are evaluated at once. For the order pass (null) this is
                        // the whole interval.
                        Iv.TageRegistriert = (Min(Iv.LetzterTag, Tn?.Zeitraum?.Bis) - Max(Iv.ErsterTag, Tn?.Zeitraum?.Von)).Days + 1;
                        var Env = AuftragEnv();
                        var TnDaten = Tn == null ? null : TnEnv(Tn);
                        // Due date defaults to the interval's last day, amount to 0 and text to
                        // the service kind's name. All formulas see Iv as it is for this
                        // participant.
                        Sammeln(Posten, new BuchungslistPosten
                        {
                            liste = Liste,
                            kfID = kf.ID,
                            LeistungsartID = kf.LeistungsartID,
                            Leistungsart = kf.Leistungsart,
                            SH = kf.SH,
                            Buchungsart = (Buchungsart)kf.Buchungsart,
                            Debitor = kf.DebitorID ?? 0,
                            IntervallDate = Iv.ErsterTag,
                            Datum = Convert.ToDateTime(F(kf.FaelligkeitsFormel, () => Tn == null ? new FälligkeitsdatumEnvironmentFest { Auftrag = Env, Intervall = Iv } : new FälligkeitsdatumEnvironmentTN { Auftrag = Env, Intervall = Iv, Teilnehmer = TnDaten }, Iv.LetzterTag)),
                            // a participant counts once; the count formula is the order's
                            Anzahl = Tn != null ? 1 : Convert.ToDecimal(F(kf.AnzahlFormel, () => new AnzahlEnvironmentFest { Auftrag = Env, Intervall = Iv }, 1m)),
                            Betrag = Convert.ToDecimal(F(kf.BetragFormel, () => Tn == null ? new BetragEnvironmentFest { Auftrag = Env, Intervall = Iv } : new BetragEnvironmentTN { Auftrag = Env, Intervall = Iv, Teilnehmer = TnDaten }, 0m)),
                            Bezeichnung = Convert.ToString(F(kf.BuchungstextFormel, () => Tn == null ? new BuchungstextEnvironmentFest { Auftrag = Env, Intervall = Iv } : new BuchungstextEnvironmentTN { Auftrag = Env, Intervall = Iv, Teilnehmer = TnDaten }, kf.Leistungsart)),
                        });
                        // Cancellation is checked after each participant. Returning with result
                        // false reports nothing more, including no cancellations from ToDelete.
                        if (CancellationPending)
                        {
                            e.Result = false;
                            return;
                        }
                    }
                    // Entries are reported only after all participants of the interval are merged.
                    // Outside preview CheckPosten may turn one merged entry into none, one or two.
                    // The percentage counts finished factors: while on the second of four factors
                    // (i = 1), 100 * 1 / 4 = 25.
                    foreach (var Gesammelt in Posten)
                        foreach (var p in IsPreview ? [Gesammelt] : CheckPosten(Gesammelt, ToDelete))
                            ReportProgress(100 * i / Faktoren.Length, p);
                    // A factor without months has a single interval.
                    if (Monate == 0) break;
                }
            }
            // Saved entries that the calculation no longer yields are cancelled.
            foreach (var alt in ToDelete)
            {
                // The cancellation keeps the saved ID so SaveDo marks that row as cancelled. It
                // refers back to the saved running number and carries the negated amount.
                ReportProgress(100, new BuchungslistPosten { liste = Liste, ID = alt.ID, LfNr = alt.LfNr, BezugNr = alt.LfNr, IstRemove = true, kfID = alt.kfID, LeistungsartID = alt.LeistungsartID, Leistungsart = alt.Leistungsart, Bezeichnung = alt.Bezeichnung, Debitor = alt.Debitor, SH = alt.SH, Buchungsart = alt.Buchungsart, Datum = alt.Datum, Anzahl = alt.Anzahl, Betrag = -alt.Betrag });
            }
            // Without this, CalculateReady would find no result to read.
            e.Result = true;
        }

        /// <summary>
        /// Counts an entry into an equal one of the interval (same due date, amount, text and
        /// debtor) or adds it.
        /// </summary>
        internal static void Sammeln(List<BuchungslistPosten> Posten, BuchungslistPosten Neu)
        {
            // kfID and service kind are not compared, because each Posten list belongs to one
            // factor and one interval. A match is counted up with AddOne instead of being added
            // again.
            var Gleich = Posten.FirstOrDefault(y => y.Datum == Neu.Datum && y.Betrag == Neu.Betrag && y.Bezeichnung == Neu.Bezeichnung && y.Debitor == Neu.Debitor);
            if (Gleich == null)
                Posten.Add(Neu);
            else
                Gleich.AddOne();
        }

        /// <summary>
        /// Compares one calculated entry with the saved list and returns what to report. An entry
        /// unknown to the list is returned as new. If the list yields no comparable saved entry,
        /// nothing is returned. An unchanged entry also returns nothing; in every case its saved
        /// entries are kept out of cancellation.
        /// </summary>
        private IEnumerable<BuchungslistPosten> CheckPosten(BuchungslistPosten Posten, List<BuchungslistPosten> ToDelete, BuchungslistPosten orgPosten = null)
        {
            var neuePosten = new LinkedList<BuchungslistPosten>();
            if (!Liste.ContainsPosten(Posten))
            {
                return new[] { Posten };
            }

            var berechnet = Liste.GetCalculatedPosten(Posten, BerechneKorrekturen);
            if (berechnet == null)
            {
                ToDelete.Remove(orgPosten);
                return neuePosten;
            }

            // Every saved entry tied to the match leaves ToDelete, so the final loop in
            // CalculateDo does not cancel it.
            foreach (var vorhanden in Liste.GetAllPosten(berechnet))
            {
                if (ToDelete.Contains(vorhanden))
                {
                    ToDelete.Remove(vorhanden);
                }
            }

            // A read-only saved entry is never changed in place. A difference instead yields a
            // fixed counter entry and a fresh entry. For example, saved amount 100 and calculated
            // 120 give −100 referring to the saved number, plus a new 120.
            if (berechnet.IsReadOnly)
            {
                bool datenGeaendert = berechnet.Debitor != Posten.Debitor || berechnet.LeistungsartID != Posten.LeistungsartID || berechnet.Datum != Posten.Datum || berechnet.Bezeichnung != Posten.Bezeichnung;
                bool werteGeaendert = berechnet.Anzahl != Posten.Anzahl || berechnet.Betrag != Posten.Betrag || berechnet.SH != Posten.SH;
                if (datenGeaendert || werteGeaendert)
                {
                    neuePosten.AddLast(new BuchungslistPosten
                    {
                        liste = Liste,
                        BezugNr = berechnet.LfNr,
                        SH = berechnet.SH,
                        Buchungsart = berechnet.Buchungsart,
                        IstKorrekturFest = true,
                        Anzahl = berechnet.Anzahl,
                        Datum = Posten.Datum,
                        kfID = Posten.kfID,
                        Betrag = -berechnet.Betrag,
                        Bezeichnung = berechnet.Bezeichnung,
                        Debitor = berechnet.Debitor,
                        Leistungsart = berechnet.Leistungsart,
                        LeistungsartID = berechnet.LeistungsartID,
                    });
                    neuePosten.AddLast(new BuchungslistPosten
                    {
                        liste = Liste,
                        BezugNr = null,
                        SH = Posten.SH,
                        Buchungsart = Posten.Buchungsart,
                        Anzahl = Posten.Anzahl,
                        Datum = Posten.Datum,
                        kfID = Posten.kfID,
                        Betrag = Posten.Betrag,
                        Bezeichnung = Posten.Bezeichnung,
                        Debitor = Posten.Debitor,
                        Leistungsart = Posten.Leistungsart,
                        LeistungsartID = Posten.LeistungsartID,
                    });
                }
            }
            else if (berechnet.Bezeichnung != Posten.Bezeichnung || berechnet.Datum != Posten.Datum || berechnet.Debitor != Posten.Debitor || berechnet.LeistungsartID != Posten.LeistungsartID || berechnet.SH != Posten.SH || Posten.Anzahl != berechnet.Anzahl || Posten.Betrag != berechnet.Betrag)
            {
                // A calculated entry with count or amount 0 turns into the cancellation of the
                // editable saved entry, with the saved count and negated amount.
                if (Posten.Anzahl == 0 || Posten.Betrag == 0)
                {
                    Posten.Anzahl = berechnet.Anzahl;
                    Posten.Betrag = -berechnet.Betrag;
                    Posten.BezugNr = berechnet.LfNr;
                    Posten.IstRemove = true;
                }
                else
                {
                    // Otherwise the entry becomes a correction whose text lists each field that
                    // differs.
                    Posten.KorrekturText = "Korrektur:";
                    if (berechnet.Bezeichnung != Posten.Bezeichnung)
                    {
                        Posten.KorrekturText += "\nBezeichnung geändert";
                    }
                    if (berechnet.Datum != Posten.Datum)
                    {
                        Posten.KorrekturText += "\nDatum geändert";
                    }
                    if (berechnet.Debitor != Posten.Debitor)
                    {
                        Posten.KorrekturText += "\nDebitor/Kreditor Nummer geändert";
                    }
                    if (berechnet.LeistungsartID != Posten.LeistungsartID)
                    {
                        Posten.KorrekturText += "\nLeistungsart geändert";
                    }
                    if (berechnet.SH != Posten.SH)
                    {
                        Posten.KorrekturText += "\nBuchungsrichtung geändert";
                    }
                    if (Posten.Anzahl != berechnet.Anzahl)
                    {
                        Posten.KorrekturText += "\nAnzahl geändert";
                    }
                    if (berechnet.Betrag != Posten.Betrag)
                    {
                        Posten.KorrekturText += "\nBetrag geändert";
                    }
                    Posten.IstKorrektur = true;
                }
                // The saved ID and running number let SaveDo update or cancel the existing row
                // instead of adding one.
                Posten.ID = berechnet.ID;
                Posten.LfNr = berechnet.LfNr;
                return new[] { Posten };
            }
            return neuePosten;
        }

        /// <summary>
        /// The order's lists that are not deleted, each with its saved entries as Run compares them
        /// (BuchungslistenPage). A list restricted to no service kinds takes all of them.
        /// </summary>
        internal static Tuple<Buchungslisten, BuchungslistPosten[]>[] Laden(QlDataContext db, int AuftragID)
        {
            // Loaded untracked. Amounts and counts are stored as double and converted to decimal
            // here. Entries are ordered by running number.
            return db.Buchungslisten.AsNoTracking().Include(y => y.Leistungsarten).Include(y => y.Buchungen).ThenInclude(y => y.Leistungsart)
                .Where(y => y.AuftragID == AuftragID && !y.TechDaten.Geloescht).OrderBy(y => y.Bezeichnung).ToArray()
                .Select(y => Tuple.Create(y, y.Buchungen.Where(b => !b.TechDaten.Geloescht).OrderBy(b => b.LfdNr).Select(b => new BuchungslistPosten
                {
                    ID = b.ID,
                    LfNr = b.LfdNr,
                    BezugNr = b.BezugLfdNr,
                    kfID = b.LeistungsfaktorID,
                    LeistungsartID = b.LeistungsartID,
                    Leistungsart = b.Leistungsart?.Bezeichnung,
                    Debitor = b.Gegenkonto,
                    SH = b.SH,
                    Datum = b.Datum,
                    Anzahl = (decimal)b.Anzahl,
                    Betrag = (decimal)b.Betrag,
                    Bezeichnung = b.Buchungstext,
                    Status = (Buchungsstatus)b.Status,
                }).ToArray())).ToArray();
        }

        /// <summary>
        /// The window goes to the worker as its argument and comes back as its result, so SaveReady
        /// can close it. RunWorkerAsync throws if a save is already running.
        /// </summary>
        public void Save(EditDialogWindow BuchungenWindow)
        {
            if (BusyIndicator != null)
            {
                BusyIndicator.IsBusy = true;
                BusyIndicator.BusyContent = "Speichere Buchungsposten...";
            }
            SaveWindow = BuchungenWindow;
            SaveBW.RunWorkerAsync(BuchungenWindow);
        }
        void SaveDo(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;

            // Highest running number of the list's non-deleted rows, or 0 if there are none. New
            // rows continue from it: with 7 saved, the next two new entries get 8 and 9.
            int? laufendeNummer = db.BuchungslistenBuchungen.OfType<BuchungslistenBuchungen>().Where(l => l.BuchungslisteID == Liste.ID && !l.TechDaten.Geloescht).Select(l => l.LfdNr).OrderByDescending(g => g).FirstOrDefaultSafe();
            laufendeNummer ??= 0;
            // Only the selected entries of Results are saved. They are sorted so that new rows are
            // numbered in a stable order.
            foreach (var Posten in Results.SelectedBuchungen().OrderBy(Posten => Posten.Bezeichnung).ThenBy(Posten => Posten.Anzahl).ThenBy(Posten => Posten.Betrag).ThenBy(Posten => Posten.Datum).ToList())
            {
                var ID = Posten.ID;
                BuchungslistenBuchungen dbb = null;
                // A correction whose row exists is updated in place with status Korrigiert,
                // without a new running number, and mirrored into the matching entry of Liste. If
                // no such row is found, it falls through and is inserted as a new row with status
                // Korrigiert.
                if (Posten.IstKorrektur)
                {
                    //Korrigiert?
                    dbb = db.BuchungslistenBuchungen.OfType<BuchungslistenBuchungen>().Where(Posten => Posten.ID == ID).SingleOrDefaultSafe();
                    if (dbb != null)
                    {
                        dbb.Status = (int)Buchungsstatus.Korrigiert;
                        dbb.BuchungslisteID = Liste.ID;
                        dbb.Gegenkonto = Posten.Debitor;
                        dbb.LeistungsartID = Posten.LeistungsartID;
                        dbb.LeistungsfaktorID = Posten.kfID;
                        dbb.TechDaten.GeaendertDatum = DateTime.Now;
                        dbb.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        dbb.Anzahl = (double)Posten.Anzahl;
                        dbb.Betrag = (double)Posten.Betrag;
                        dbb.SH = Posten.SH;
                        dbb.Buchungstext = Posten.Bezeichnung;
                        dbb.Datum = Posten.Datum;

                        // Every row is saved on its own and then detached, so the context does not
                        // keep tracking it.
                        db.SaveData();
                        // Single throws unless exactly one selected entry of Liste has this ID.
                        var org = Liste.SelectedBuchungen().Where(Posten => Posten.ID == ID).Single();
                        org.Status = Buchungsstatus.Korrigiert;
                        org.Debitor = Posten.Debitor;
                        org.LeistungsartID = Posten.LeistungsartID;
                        org.kfID = Posten.kfID;
                        org.Anzahl = Posten.Anzahl;
                        org.Betrag = Posten.Betrag;
                        org.SH = Posten.SH;
                        org.Bezeichnung = Posten.Bezeichnung;
                        org.Datum = Posten.Datum;
                        db.Detach(dbb);
                        continue;
                    }
                }
                else if (Posten.IstRemove)
                {
                    // A cancellation only sets the saved row's status to cancelled; the negative
                    // entry itself is not stored as a row.
                    dbb = db.BuchungslistenBuchungen.OfType<BuchungslistenBuchungen>().Where(Posten => Posten.ID == ID).SingleOrDefaultSafe();
                    dbb.Status = (int)Buchungsstatus.Storniert;
                    db.SaveData();
                    db.Detach(dbb);
                    continue;
                }
                // Consecutive number taken from the counter read before the loop.
                Posten.LfNr = ++laufendeNummer;
                // Status is Korrekturfest for counter entries of read-only rows, Korrigiert for
                // corrections whose row was not found, and Neu otherwise.
                dbb = new BuchungslistenBuchungen
                {
                    BuchungslisteID = Liste.ID,
                    BezugLfdNr = Posten.BezugNr,
                    Status = (int)(Posten.IstKorrekturFest ? Buchungsstatus.Korrekturfest : Posten.IstKorrektur ? Buchungsstatus.Korrigiert : Buchungsstatus.Neu),
                    SH = Posten.SH,
                    Gegenkonto = Posten.Debitor,
                    LeistungsartID = Posten.LeistungsartID,
                    LeistungsfaktorID = Posten.kfID,
                    TechDaten = new TechDatenType(),
                    Anzahl = (double)Posten.Anzahl,
                    Betrag = (double)Posten.Betrag,
                    Buchungstext = Posten.Bezeichnung,
                    Datum = Posten.Datum,
                    LfdNr = Posten.LfNr.Value,
                };
                db.BuchungslistenBuchungen.Add(dbb);
                db.SaveData();
                // The ID is known only after SaveData. The entry is then added to Liste with it.
                Posten.ID = dbb.ID;
                db.Detach(dbb);
                Liste.AddPosten(Posten);
            }

        }

        void SaveReady(object sender, RunWorkerCompletedEventArgs e)
        {
            // Liste is refreshed whether or not the save failed, so it shows the rows that were
            // already written.
            Liste.Refresh();
            if (e.Error != null)
            {
                var erg = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.CriticalError, MsgResult.Cancel, e.Error);
                // On any choice other than Cancel the dialog stays open. Retry starts the save
                // again; Ignore leaves it open without saving again.
                if (erg == MsgResult.Retry)
                {
                    Save(SaveWindow);
                    return;
                }
                if (erg != MsgResult.Cancel)
                {
                    if (BusyIndicator != null)
                    {
                        BusyIndicator.IsBusy = false;
                    }
                    return;
                }
                // Cancel closes the window kept by Save, since e.Result cannot be read after an
                // error.
                SaveWindow?.Close();
            }
            else
            {
                ((EditDialogWindow)e.Result).Close();
            }
        }

        /// <summary>
        /// In-memory copy of a factor row, plus the debit/credit sign and name of its service kind,
        /// filled by the projection in CalculateDo.
        /// </summary>
        private class Leistungsfaktor
        {
            public string BetragFormel { get; set; }
            public string FaelligkeitsFormel { get; set; }
            public string BuchungstextFormel { get; set; }
            public double Satz { get; set; }
            public int Buchungsart { get; set; }
            public int LeistungsartID { get; set; }
            public string DebitorenNr { get; set; }
            public int? DebitorID { get; set; }
            public string AnzahlFormel { get; set; }
            internal string SH;
            public int ID { get; set; }
            public int Intervall { get; set; }
            public int Berechnungsart { get; set; }
            public ZeitraumType Zeitraum { get; set; }
            public string Leistungsart { get; set; }
        }
    }
}
