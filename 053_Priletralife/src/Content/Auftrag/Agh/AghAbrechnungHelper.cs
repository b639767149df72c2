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
    /// Builds the monthly billing PDF for a subsidised work assignment.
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
            var vorhanden = Abrechnung.Teilnehmer.Where(t => !t.TechDaten.Geloescht).Select(t => t.TeilnahmeverlaufID).ToArray();
            var neu = TvIDs.Where(id => id != 0 && !vorhanden.Contains(id)).ToList();
            var lfdNr = Abrechnung.Teilnehmer.Count;
            foreach (var tv in db.Teilnahmeverlauf.Where(x => neu.Contains(x.ID)).ToArray())
            {
                var von = tv.Zeitraum?.Von is DateTime v && v > Zeitraum.Von ? v : Zeitraum.Von;
                var bis = tv.Zeitraum?.Bis is DateTime b && b < Zeitraum.Bis ? b : Zeitraum.Bis;
                Abrechnung.Teilnehmer.Add(new AghAbrechnungenTn { LfdNr = lfdNr++, Programm = "0", TeilnahmeverlaufID = tv.ID, Status = 1, Teilnahmezeitraum = new ZeitraumType(von, bis) });
            }
            TvIDs = neu;
        }

        internal static System.IO.MemoryStream? GetEmawPDFStream(QlDataContext db, AghAbrechnungen Abrechnung)
        {
            ArgumentNullException.ThrowIfNull(Abrechnung, "Abrechnung");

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

            // The first non-deleted entry supplies the measure number; with none, the key is set
            // to null.
            var emawNr = auftrag.EmawNummern.FirstOrDefault(x => !x.TechDaten.Geloescht)?.Massnahme.Massnahmenummer;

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

            // Only the first debtor and its first address are used; a debtor without addresses is
            // treated like no debtor and aborts the export.
            var debitor = auftrag.Debitoren.FirstOrDefault()?.Debitor.Adressen?.FirstOrDefault();
            if (debitor != null)
            {
                var kont = auftrag.Debitoren.First().Debitor;
                var adr = kont.Adressen.First();

                // Name falls back from company name, to formal personal name, to display name.
                if(kont.Firmenname != null)
                    keys.Add("Auftrag.gE.Name", kont.Firmenname.ToString(Environment.NewLine));
                else if (kont.Name != null)
                    keys.Add("Auftrag.gE.Name", kont.Name.ToString(NameType.NameFormat.NachnameVorname));
                else
                    keys.Add("Auftrag.gE.Name", kont.Anzeigename);

                if (adr != null && adr.Anschrift != null)
                {
                    keys.Add("Auftrag.gE.Ort", adr.Anschrift.Ort);
                    keys.Add("Auftrag.gE.Straße", adr.Anschrift.Strasse);
                    keys.Add("Auftrag.gE.PLZ", adr.Anschrift.Plz);
                }
                else
                {
                    // Empty strings keep the address keys present, so the report finds them even
                    // without an address.
                    keys.Add("Auftrag.gE.Ort", "");
                    keys.Add("Auftrag.gE.Straße", "");
                    keys.Add("Auftrag.gE.PLZ", "");
                }
            }
            else
                throw new Exception("Es ist kein Debitor zum Auftrag angegeben. Als Debitor Der Vorgang wird abgebrochen.");

            bool reportDesigner = false;
            var showParameterDlg = true;

            // Holding the designer shortcut opens the report designer instead and skips the
            // parameter dialog.
            if (KeyboardManager.HoldsShortcutForReportDesigner())
            {
                reportDesigner = true;
                showParameterDlg = false;
            }

            var pM = new PrintManager(new EntityDataProvider(Abrechnung, navis), PrintDocument.AghAbrechnung, 1, keys, showParameterDlg, reportDesigner, true, false, false, true, true);
            pM.Owner = MainModule.AppMainWindow;
            var data = pM.ExportSync();
            // Called after the synchronous export has returned, so the finishing step runs only
            // once the data exists.
            pM.OnPrintEnded();
            return data;
        }
    }
}
