/*
 * Builds the monthly billing for an order's placements. AddTns adds placements to a billing in
 * memory and clamps each one's participation period to the billing period. ReadTnWerte reads each
 * placement's days and hours for one calendar month from its attendance list and clamps periods to
 * that month. GetEmawPDFStream loads the order with its debtors and reference numbers, fills the
 * report keys from them and runs the billing report export synchronously. The methods share no
 * state beyond the database context passed in.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Managers;
using Priletra.life.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;

namespace Priletra.life.Content.Auftrag.Agh
{
    /// <summary>
    /// Holds only static helpers and keeps no state between calls.
    /// </summary>
    public class AghAbrechnungHelper
    {
        /// <summary>
        /// Loads the order with debtors, reference numbers and measure numbers, fills the report
        /// keys and exports without showing a window.
        /// </summary>
        /// <summary>
        /// Adds a billing entry for each selected placement the billing doesn't hold yet; TvIDs
        /// keeps only the placements added, with their participation period within Zeitraum.
        /// </summary>
        internal static void AddTns(QlDataContext db, AghAbrechnungen Abrechnung, ZeitraumType Zeitraum, ref List<int> TvIDs)
        {
            // Only entries that are not flagged deleted count as present, so a placement whose
            // earlier entry was deleted can be added again.
            var vorhanden = Abrechnung.Teilnehmer.Where(t => !t.TechDaten.Geloescht).Select(t => t.TeilnahmeverlaufID).ToArray();
            // An ID of 0 is dropped, as is any placement already on the billing.
            var neu = TvIDs.Where(id => id != 0 && !vorhanden.Contains(id)).ToList();
            // Numbering continues from the count of all entries, deleted ones included. With three
            // entries, one of them deleted, the next LfdNr is 3.
            var lfdNr = Abrechnung.Teilnehmer.Count;
            foreach (var tv in db.Teilnahmeverlauf.Where(x => neu.Contains(x.ID)).ToArray())
            {
                // The start is the later of the placement's start and the billing start, and the
                // billing start when the placement has none. For a placement from 10 March and a
                // billing period of 1–31 March, the result is 10 March.
                var von = tv.Zeitraum?.Von is DateTime v && v > Zeitraum.Von ? v : Zeitraum.Von;
                // The end is the earlier of the placement's end and the billing end, and the
                // billing end when the placement has no end.
                var bis = tv.Zeitraum?.Bis is DateTime b && b < Zeitraum.Bis ? b : Zeitraum.Bis;
                Abrechnung.Teilnehmer.Add(new AghAbrechnungenTn { LfdNr = lfdNr++, Programm = "0", TeilnahmeverlaufID = tv.ID, Status = 1, Teilnahmezeitraum = new ZeitraumType(von, bis) });
            }
            // The caller's list is replaced by the filtered list. IDs that were skipped no longer
            // appear in it.
            TvIDs = neu;
        }

        /// <summary>
        /// A placement's values for a billing month: its period within the month (with its
        /// calendar days), the attendance, holiday and absence days and the hours attended of its
        /// attendance list there, and the weekly hours, MaE rate and monthly travel costs of its
        /// measure data.
        /// </summary>
        internal record TnWerte(ZeitraumType Teilnahmezeitraum, int Kalendertage, int Anwesenheitstage, int Urlaubstage, int FehltageEntschuldigt, int FehltageUnentschuldigt, double TnStundenMonatlich, double? TnStundenWöchentlich, decimal? MaE, decimal? Fahrkosten)
        {
            /// <summary>
            /// Sums the four day counts, so 15 attended, 2 holiday, 1 excused and 1 unexcused give
            /// 19.
            /// </summary>
            public int Teilnahmetage => Anwesenheitstage + Urlaubstage + FehltageEntschuldigt + FehltageUnentschuldigt;
        }

        /// <summary>
        /// Reads each placement's values for the month. A day of its attendance list within the
        /// period counts by its key: a holiday key as holiday, an unexcused key as unexcused, the
        /// other absence keys as excused, any other key or recorded minutes as attended; an
        /// attended day adds its minutes, or a fifth of the weekly hours where none are recorded.
        /// </summary>
        internal static Dictionary<int, TnWerte> ReadTnWerte(QlDataContext db, int[] TvIds, int Jahr, int Monat)
        {
            // Sets the month's first and last day. For February 2024 these are 1 and 29 February.
            DateTime first = new(Jahr, Monat, 1), last = first.AddMonths(1).AddDays(-1);
            var tvs = db.Teilnahmeverlauf.Where(x => TvIds.Contains(x.ID)).Select(x => new { x.ID, x.Zeitraum, x.Maßnahmedaten.AghBetragMAE, x.Maßnahmedaten.AghWochenstunden, x.Maßnahmedaten.AghFahrkosten }).ToArray();
            // The upper bound is midnight after the last day, so entries with a time on the last
            // day still count. Rows with neither a key nor minutes are never loaded.
            var tage = db.AnwesenheitTn.Where(x => TvIds.Contains(x.TeilnahmeverlaufID) && x.Datum >= first && x.Datum < last.AddDays(1) && (x.AnwesenheitsschluesselID != null || x.AwMinuten > 0))
                .Select(x => new { x.TeilnahmeverlaufID, x.Datum, x.AwMinuten, x.Anwesenheitsschluessel }).ToArray();
            return tvs.ToDictionary(t => t.ID, t =>
            {
                // Without a placement start the period stays empty. Otherwise it runs from the
                // later of the start and the 1st to the earlier of the end and the month's last
                // day, and a missing end gives the last day.
                var zeitraum = t.Zeitraum?.Von is null ? new ZeitraumType() : new ZeitraumType(t.Zeitraum.Von > first ? t.Zeitraum.Von : first, t.Zeitraum.Bis is DateTime b && b < last ? b : last);
                // An empty or inverted period, such as a placement that ended before the month,
                // gives zero days and hours but keeps the measure data.
                if (zeitraum.Von is not DateTime von || zeitraum.Bis is not DateTime bis || bis < von)
                    return new TnWerte(zeitraum, 0, 0, 0, 0, 0, 0, t.AghWochenstunden, t.AghBetragMAE, t.AghFahrkosten);
                // Grouping by date makes several rows on one day count as a single day, with their
                // keys collected and their minutes summed.
                var tageImZeitraum = tage.Where(a => a.TeilnahmeverlaufID == t.ID && a.Datum.Date >= von.Date && a.Datum.Date <= bis.Date)
                    .GroupBy(a => a.Datum.Date).Select(g => (Schlüssel: g.Select(a => a.Anwesenheitsschluessel).ToArray(), Minuten: g.Sum(a => a.AwMinuten ?? 0))).ToArray();
                // The categories take precedence in this order: holiday, then unexcused, then
                // excused. A day with both a holiday key and a sick key counts only as holiday.
                var urlaub = tageImZeitraum.Where(d => d.Schlüssel.Any(k => k?.IstFkUrlaub == true)).ToArray();
                var unentschuldigt = tageImZeitraum.Except(urlaub).Where(d => d.Schlüssel.Any(k => k?.IstFkUnentschuldigt == true)).ToArray();
                var entschuldigt = tageImZeitraum.Except(urlaub).Except(unentschuldigt).Where(d => d.Schlüssel.Any(k => k != null && (k.IstFkEntschuldigt || k.IstFkKrank || k.IstFkSonstige))).ToArray();
                // Whatever remains counts as attended, including days with minutes only or with
                // keys of no absence kind.
                var anwesend = tageImZeitraum.Except(urlaub).Except(unentschuldigt).Except(entschuldigt).ToArray();
                // A day with 450 minutes gives 7.5 hours. A day without minutes, at 20 weekly
                // hours, gives 20 / 5 = 4 hours, and 0 hours when no weekly hours are set.
                var stunden = anwesend.Sum(d => d.Minuten > 0 ? d.Minuten / 60d : (t.AghWochenstunden ?? 0) / 5);
                // Calendar days count both ends, so 10–31 March gives 22. Hours are rounded to two
                // decimals.
                return new TnWerte(zeitraum, (int)(bis.Date - von.Date).TotalDays + 1, anwesend.Length, urlaub.Length, entschuldigt.Length, unentschuldigt.Length, Math.Round(stunden, 2), t.AghWochenstunden, t.AghBetragMAE, t.AghFahrkosten);
            });
        }

        /// <summary>
        /// Returns the stream from ExportSync, which may be null.
        /// </summary>
        internal static System.IO.MemoryStream? GetEmawPDFStream(QlDataContext db, AghAbrechnungen Abrechnung)
        {
            ArgumentNullException.ThrowIfNull(Abrechnung, "Abrechnung");

            // The data provider's navigation root is the billing under the name "Abrechnung", with
            // "Auftrag" added as a navigation from it.
            var navis = new EntityDataProvider.NavigationProperties("Abrechnung", "", "")
            {
                "Auftrag"
            };

            var auftrag = AufträgeManager.LoadAuftragData(Abrechnung.AuftragID, o =>
            {
                o.IncludeAghSettings = true;
                o.IncludeDebitoren = true;
                o.IncludeDebitorDetails = true;
                o.IncludeReferenznummern = true;
                o.IncludeEmawNr = true;
            });

            // Takes the measure number of the first measure entry not flagged deleted, or null
            // when there is none.
            var emawNr = auftrag.EmawNummern.FirstOrDefault(x => !x.TechDaten.Geloescht)?.Massnahme.Massnahmenummer;

            // The reference numbers are looked up by kind on the loaded order.
            var keys = new Dictionary<string, object>
            {
                {"Auftrag.Bezeichnung", auftrag.Leistungstitel},
                {"Auftrag.Anzeigename", auftrag.Anzeigename},
                {"Abrechnung.Monat", Abrechnung.Monat},
                {"Abrechnung.Jahr", Abrechnung.Jahr},
                {"Auftrag.MaßnahmeNr", emawNr},
                {"Auftrag.Aktenzeichen", MainModule.GetReferenzNr<Auftraege>(RefNrArten.Aktenzeichen, auftrag)},
                {"Auftrag.DebitorNr", MainModule.GetReferenzNr<Auftraege>(RefNrArten.DebitorenNr, auftrag)},
                {"Auftrag.KreditorNr", MainModule.GetReferenzNr<Auftraege>(RefNrArten.KreditorenNr, auftrag)},
            };

            // Only the first debtor and its first address are checked. A missing debtor or an
            // empty address list ends in the exception below.
            var debitor = auftrag.Debitoren.FirstOrDefault()?.Debitor.Adressen?.FirstOrDefault();
            if (debitor != null)
            {
                var kont = auftrag.Debitoren.First().Debitor;
                var adr = kont.Adressen.First();

                // A company name is used first, with its lines joined by line breaks, then a
                // person's name with the surname first, then the display name.
                if(kont.Firmenname != null)
                    keys.Add("Auftrag.gE.Name", kont.Firmenname.ToString(Environment.NewLine));
                else if (kont.Name != null)
                    keys.Add("Auftrag.gE.Name", kont.Name.ToString(NameType.NameFormat.NachnameVorname));
                else
                    keys.Add("Auftrag.gE.Name", kont.Anzeigename);

                // The three address keys are always added, as empty strings when there is no
                // postal address, so the report finds them either way.
                if (adr != null && adr.Anschrift != null)
                {
                    keys.Add("Auftrag.gE.Ort", adr.Anschrift.Ort);
                    keys.Add("Auftrag.gE.Straße", adr.Anschrift.Strasse);
                    keys.Add("Auftrag.gE.PLZ", adr.Anschrift.Plz);
                }
                else
                {
                    keys.Add("Auftrag.gE.Ort", "");
                    keys.Add("Auftrag.gE.Straße", "");
                    keys.Add("Auftrag.gE.PLZ", "");
                }
            }
            else
                throw new Exception("Es ist kein Debitor zum Auftrag angegeben. Als Debitor Der Vorgang wird abgebrochen.");

            bool reportDesigner = false;
            var showParameterDlg = true;

            // Holding the report designer shortcut opens the designer and skips the parameter
            // dialog.
            if (KeyboardManager.HoldsShortcutForReportDesigner())
            {
                reportDesigner = true;
                showParameterDlg = false;
            }

            var pM = new PrintManager(new EntityDataProvider(Abrechnung, navis), PrintDocument.AghAbrechnung, 1, keys, showParameterDlg, reportDesigner, true, false, false, true, true);
            pM.Owner = MainModule.AppMainWindow;
            // The export runs synchronously, and OnPrintEnded is called once it returns.
            var data = pM.ExportSync();
            pM.OnPrintEnded();
            return data;
        }
    }
}
