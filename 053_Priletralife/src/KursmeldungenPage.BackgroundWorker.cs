/*
 * Loads, on a background worker, everything the course notification page shows for one order, in a
 * fixed sequence of database reads. Each read runs inside a dbLock scope, so the shared db context
 * is used by one thread at a time. Results reach the page only through worker.ReportProgress, with
 * the progress number and the payload type telling the receiver which part arrived.
 * CancellationPending is checked between steps, so a cancelled load stops early and skips the
 * remaining reports.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using Priletra.life.Reporting;

#endregion

namespace Priletra.life
{
    partial class KursmeldungenPage
    {
        /// <summary>
        /// Always returns null. The page gets its data only from the progress reports: 0 for bank
        /// accounts and the order, 2 for participant rows, 3 for teaching materials, 4 for the InGe
        /// record and 5 for course-site identifiers.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            List<int> StandortIds;
            int AuftragID;
            List<int> TnIDs;
            List<int> MaIDs;
            using (dbLock.EnterScope())
            {
                var bankverbindungen = db.Bankverbindungen.Where(x => x.FirmaID == IdentityManager.ClientId && !x.TechDaten.Geloescht).ToArray();
                worker.ReportProgress(0, bankverbindungen);

                var auftrag = db.Auftraege.AsSplitQuery()
                    .Include(x => x.Typ)
                    .Include(x => x.Durchführungsorte.Where(k => k.TechDaten.Geloescht == false))
                    .Include(x => x.Unterbrechungen.Where(k => k.TechDaten.Geloescht == false))
                    .Include(x => x.Kosten.Where(k => k.TechDaten.Geloescht == false))
                    .Single(a => a.ID == ViewModel.AuftragID);
                // The order's own StandortID is added as -1 when it is null. For example, sites 5
                // and 7 with no own site give [5, 7, -1].
                StandortIds = auftrag.Durchführungsorte.Select(x => x.StandortID).Concat([auftrag.StandortID ?? -1]).Distinct().ToList();

                // This reuses progress 0, so the receiver tells the order apart from the bank
                // accounts by its type.
                worker.ReportProgress(0, auftrag);
                AuftragID = auftrag.ID;
            }
            if (worker.CancellationPending) return null;
            using (dbLock.EnterScope())
                db.AuftraegeStufen.Where(x => x.AuftraegeID == ViewModel.AuftragID && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.ID).ToArray();
            if (worker.CancellationPending) return null;
            using (dbLock.EnterScope())
            {
                var _tnIDs = db.Teilnahmeverlauf.Include(x => x.Teilnehmer).Include(x => x.Maßnahmedaten)
                    .WhereNotDeleted().Where(x => x.Teilnehmer.TechDaten.Geloescht == false && x.AuftragID == ViewModel.AuftragID && x.Status != (int)Teilnahmestatus.Storniert)
                    .OrderBy(x => x.Teilnehmer.Name.Nachname).ThenBy(x => x.Teilnehmer.Name.Vorname).ToArray();

                // A history without a participant adds 0. These are person IDs, while tnIds below
                // are participation-history IDs.
                TnIDs = _tnIDs.Select(x => x.TeilnehmerID.GetValueOrDefault()).ToList();
                var tnIds = _tnIDs.Select(x => x.ID).ToList();

                var _tnvStufen = db.TeilnahmeverlaufsStufen.WhereNotDeleted().Where(x => tnIds.Contains(x.TeilnahmeverlaufID)).ToArray();
                var _tn_ausland_sos = db.Referenznummern.Where(x => x.AuftragID == AuftragID
                    || (x.PersonID != null && TnIDs.Contains(x.PersonID.Value) && x.ArtID == 3 && x.TechDaten.Geloescht == false)).ToArray();
                var _tSchuldaten = db.Schuldaten.Where(x => TnIDs.Contains(x.TeilnehmerID) && x.TechDaten.Geloescht == false).ToArray();
                var _tStaatsangehörigkeiten = db.Staatsangehörigkeiten.OfType<Staatsangehörigkeiten>().Where(x => TnIDs.Contains(x.PersonID) && x.TechDaten.Geloescht == false).ToArray();

                // The stage selection below compares against this database server time, not the
                // local clock.
                DateTime Stichtag = db.ServerTime;

                var TempEntries = new List<BamfTransaktionenTnViewModel>();
                _tnIDs.ForEach(x =>
                {
                    var entryVM = new BamfTransaktionenTnViewModel
                    {
                        TnV = x,
                        TnStatus = (Teilnahmestatus)x.Status
                    };
                    // A participant counts as registered when a debtor is assigned.
                    entryVM.Anmelden = x.DebitorID != null;
                    entryVM.Aktenzeichen = x.Teilnehmer.Referenznummern.Any() ? x.Teilnehmer.Referenznummern.First().Wert : "";
                    entryVM.Geburtsdatum = x.Teilnehmer.Geburtsdatum;
                    // If Schuldaten is null, null == false is false, so the date stays null. A
                    // date is only taken when the test is marked as not external.
                    entryVM.DatumEinstufungstest = x.Teilnehmer.Schuldaten?.BamfTestExtern == false ? x.Teilnehmer.Schuldaten?.BamfTestdatum : null;
                    entryVM.DatumAbschlusstestOrientierungskurs = x.Teilnehmer.Schuldaten?.BamfTestdatumOkursIstExtern == false ? x.Teilnehmer.Schuldaten?.BamfTestdatumOkurs : null;
                    entryVM.DatumAbschlusstestSprache = x.Teilnehmer.Schuldaten?.BamfTestdatumSprachkursIstExtern == false ? x.Teilnehmer.Schuldaten?.BamfTestdatumSprachkurs : null;
                    entryVM.AktenzeichenHerkunft = "BAMF";
                    entryVM.Zulassungsstatus = (BamfZulassungsstatus?)x.Teilnehmer.Schuldaten?.BamfZulassungsstatus;

                    // The current stage is chosen from stages that have already started, meaning
                    // their real start is missing or not after Stichtag. Stages still running come
                    // first, then the latest real start, earliest real end, latest planned start
                    // and earliest planned end. If none has started, the stage with the earliest
                    // real start is used as a fallback. The result is null when there are no
                    // stages. Example: with A from Jan to Mar, B from Apr and open-ended, and
                    // Stichtag in May, B is chosen.
                    entryVM.Abschnitt = _tnvStufen.Where(d => d.TeilnahmeverlaufID == x.ID && !d.TechDaten.Geloescht && (d.RealerZeitraum.Von == null || d.RealerZeitraum.Von <= Stichtag)).OrderByDescending(d => d.RealerZeitraum.Bis == null || d.RealerZeitraum.Bis >= Stichtag).ThenByDescending(d => d.RealerZeitraum.Von).ThenBy(d => d.RealerZeitraum.Bis).ThenByDescending(d => d.GeplanterZeitraum.Von).ThenBy(d => d.GeplanterZeitraum.Bis).Take(1)
                    .Concat(_tnvStufen.Where(d => d.TeilnahmeverlaufID == x.ID && !d.TechDaten.Geloescht).OrderBy(d => d.RealerZeitraum.Von).Take(1)).FirstOrDefault();

                    TempEntries.Add(entryVM);
                });
                worker.ReportProgress(2, TempEntries);
            }
            if (worker.CancellationPending) return null;
            IEnumerable<AuftraegeLehrmittel> lehrmittel;
            using (dbLock.EnterScope())
            {
                lehrmittel = db.AuftraegeLehrmittel.Include(x => x.Lehrmittel).Where(x => x.AuftragID == ViewModel.AuftragID).ToArray();
            }
            worker.ReportProgress(3, lehrmittel);
            if (worker.CancellationPending) return null;
            AuftraegeInGeDaten ingeDaten;
            using (dbLock.EnterScope())
            {
                ingeDaten = db.AuftraegeInGeDaten.Include(x => x.Unterrichtszeiten).SingleOrDefault(IngeDaten => IngeDaten.Auftrag.ID == ViewModel.AuftragID);

                // Returning inside the using scope still disposes the scope, which releases
                // dbLock.
                if (worker.CancellationPending) return null;
                // The window covers all of today. An assignment counts when it starts before
                // tomorrow and ends today or later, and a default Von or Bis is treated as open.
                // For example, an assignment starting today at 14:00 is included.
                var time = db.ServerTime.Date;
                var tomorrow = time.AddDays(1);

                MaIDs = db.AuftraegeZustaendigkeiten.Include(x => x.Zustaendigkeit)
                    .Where(x => x.AuftragID == ViewModel.AuftragID
                        && !x.TechDaten.Geloescht
                        && ((x.Zeitraum.Von == default || x.Zeitraum.Von < tomorrow) && (x.Zeitraum.Bis == default || x.Zeitraum.Bis >= time)))
                    .ToArray()
                    .Select(x => x.MitarbeiterID ?? 0).Distinct().ToList();
                if (worker.CancellationPending) return null;
                var _mitarbeiterBasis = db.Mitarbeiter.Where(x => MaIDs.Contains(x.ID)).ToArray();
                if (worker.CancellationPending) return null;
                var _zusatzReferenznummern = db.Referenznummern.Where(x => x.AuftragID == ViewModel.AuftragID || (x.PersonID.HasValue && MaIDs.Contains(x.PersonID.Value))).ToArray();
                if (worker.CancellationPending) return null;
                var refnummerIDs = db.Referenznummerarten.Where(x => x.MandantID == null || x.MandantID == IdentityManager.ClientId).ToArray();
            }

            // No InGe record exists for the order yet. A new one is only added to the context
            // here, and nothing in this method saves it.
            if (ingeDaten == null)
            {
                if (worker.CancellationPending) return null;
                var ingeDatenNeu = new AuftraegeInGeDaten { AuftragID = ViewModel.AuftragID };
                using (dbLock.EnterScope())
                    db.AuftraegeInGeDaten.Add(ingeDatenNeu);
                ingeDaten = ingeDatenNeu;
            }
            worker.ReportProgress(4, ingeDaten);

            using (dbLock.EnterScope())
            {
                // Participant IDs and staff IDs are combined, so one person may appear twice. This
                // does not affect the Contains filter.
                var AddressPersonIds = TnIDs.Concat(MaIDs).ToList();

                var postAdresses = db.PersonenAdressen.Where(x => AddressPersonIds.Contains(x.PersonID)
                        && (x.IstHauptanschrift || x.IstKorrespondenzanschrift) && x.TechDaten.Geloescht == false).ToArray();

                var MerkmalId = db.Filterfelder.Where(x => (x.MandantID == null || x.MandantID == IdentityManager.ClientId)
                    && x.Feldname == "BamfKursortkennung" && !x.TechDaten.Geloescht && x.IstFirmenAdressfilter == true).Select(x => x.ID).FirstOrDefault();
                var MerkmalIds = db.Filterfelder.Where(x => (x.MandantID == null || x.MandantID == IdentityManager.ClientId)
                    && (x.Feldname == "BamfLidStoLieferung" || x.Feldname == "BamfLidStoRechnung")
                    && !x.TechDaten.Geloescht && x.IstAuftragsfilter == true).Select(x => x.ID).ToList();
                // The int parsing runs in memory after ToArray. Only entries that parse as
                // integers are kept as site IDs, so "12" becomes 12 and "abc" is dropped.
                var standortIDs = db.FilterfelderAufträge.Where(x => x.AuftragID == AuftragID && MerkmalIds.Contains(x.FilterfeldID) && x.Eintrag != null).Select(x => x.Eintrag).ToArray().Where(x => int.TryParse(x, out _)).Select(int.Parse).ToArray();
                StandortIds = StandortIds.Concat(standortIDs).ToList();
                var kursortAddresses = db.FirmenAdressen.Where(x => StandortIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArray();

                var Kursorte = new Dictionary<int, string>();
                // Dictionary.Add throws if two filter entries share the same AdresseID.
                db.FilterfelderAdressen.Where(x => x.FilterfeldID == MerkmalId && StandortIds.Contains(x.AdresseID)).ToArray().ForEach(x => Kursorte.Add(x.AdresseID, x.Eintrag));
                worker.ReportProgress(5, Kursorte);
            }

            return null;
        }
    }
}
