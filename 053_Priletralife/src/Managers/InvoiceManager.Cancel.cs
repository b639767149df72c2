/*
 * Cancels an invoice by creating a reversal receipt that mirrors the original with negated
 * amounts, then marking the original as cancelled. The reversal's title, body text and footer come
 * from the client's invoice configuration rows, with built-in defaults when none exist. The
 * reversal and its positions are saved before the original's status changes, over two separate
 * saves on one data context.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.AppCenter;
using Priletra.life.Content.Faktura;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Models;
using Priletra.life.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Managers
{
    public partial class InvoiceManager
    {
        /// <summary>
        /// Returns a view model of the newly created reversal receipt, not of the cancelled one.
        /// </summary>
        public async Task<InvoiceViewModel> Cancel(int Id)
        {
            // Both the create and the write right are required, because the method adds one
            // receipt and changes another.
            if (CanCreateReceipt == false || CanWriteReceipts == false)
                throw new PermissionException("Sie besitzen nicht die erforderlichen Berechtigungen zum Stornieren eines Belegs. Benötigt werden die Rechte zum Erstellen eines neuen Belegs und zum Bearbeiten eines vorhandenen.");

            // The context is disposed when the method returns, so both saves below run on this one
            // instance and its change tracking.
            await using var context = ConnectionManager.NewDataContext("InvoiceManager::Cancel", null);

            // SingleAsync throws if no receipt, or more than one, has this ID.
            var receipt = await context.Rechnungen.SingleAsync(x => x.ID == Id);
            // Status 2 is the value set further down, so a receipt already cancelled by this
            // method is rejected here.
            if (receipt.Status == 2)
                throw new InvalidOperationException("Dieser Beleg ist bereits storniert und kann nicht erneut storniert werden.");
            // Only an alias to the same tracked entity, so the status change below is picked up by
            // the second save.
            var cancelledReceipt = receipt;

            // The projection keeps just the kind and value of each non-deleted configuration row
            // for the current client with invoice kind 4.
            var configuration = await context.Rechnungskonfig.AsNoTracking().Where(k => k.MandantID == IdentityManager.ClientId && k.Rechnungsart == 4 && k.TechDaten.Geloescht == false).Select(k => new { k.KonfigArt, k.Wert }).ToArrayAsync();

            // Kind 1 gives the title, 2 the body text and 3 the footer; where several rows share a
            // kind, the first one wins, and without any the default string is used.
            var titel = configuration.Where(st => st.KonfigArt == 1).Select(st => st.Wert).DefaultIfEmpty("Storno-Rechnung ##VorgangNr").FirstOrDefault();
            var rechnungstext = configuration.Where(st => st.KonfigArt == 2).Select(st => st.Wert).DefaultIfEmpty($"Sehr geehrte Damen und Herren,{Environment.NewLine}{Environment.NewLine}hiermit stornieren wir die Rechnung #{cancelledReceipt.ReNr}:").FirstOrDefault();
            var fußtext = configuration.Where(st => st.KonfigArt == 3).Select(st => st.Wert).DefaultIfEmpty($"Der Rechnungsbetrag wird Ihnen gutgeschrieben.").FirstOrDefault();

            // The address, period, bank account and name values are built new from the original's
            // values, so the two receipts do not share those instances. VorgängerReID links back
            // to the original, and both totals are negated, e.g. gross 119 becomes -119.
            var StornoReceipt = new Rechnungen
            {
                Anschrift = new AdressenType(cancelledReceipt.Anschrift),
                DebitorAdresseID = cancelledReceipt.DebitorAdresseID,
                MandantID = cancelledReceipt.MandantID,
                Art = 4,
                Kalkulationsmodus = cancelledReceipt.Kalkulationsmodus,
                Leistungszeitraum = new ZeitraumType(cancelledReceipt.Leistungszeitraum),
                DatumRe = DateTime.Now.Date,
                LsKonto = new BankkontoType(cancelledReceipt.LsKonto),
                DebitorNr = cancelledReceipt.DebitorNr,
                PersonID = cancelledReceipt.PersonID,
                FirmaID = cancelledReceipt.FirmaID,
                Firmenname = new FirmennameType(cancelledReceipt.Firmenname),
                KreditorAdresseID = cancelledReceipt.KreditorAdresseID,
                Personname = new NameType(cancelledReceipt.Personname),
                Rechnungstext = rechnungstext,
                Status = 0,
                Titel = titel,
                VorgängerReID = cancelledReceipt.ID,
                ZahlungsbedingungID = cancelledReceipt.ZahlungsbedingungID,
                Fälligkeitsdatum = cancelledReceipt.Fälligkeitsdatum,
                Fußtext = fußtext,
                Versandart = cancelledReceipt.Versandart,
                SteuerNr = cancelledReceipt.SteuerNr,
                UStIdNr = cancelledReceipt.UStIdNr,
                Empfängeradresse = cancelledReceipt.Empfängeradresse,
                KontextArt = cancelledReceipt.KontextArt,
                KontextId = cancelledReceipt.KontextId,
                Quelle = cancelledReceipt.Quelle,
                QuelleBezeichnung = cancelledReceipt.QuelleBezeichnung,
                QuelleId = cancelledReceipt.QuelleId,
                SchnittstellenArt = cancelledReceipt.SchnittstellenArt,
                SchnittstellenVersion = cancelledReceipt.SchnittstellenVersion,
                Eigenschaften = cancelledReceipt.Eigenschaften,
                GesamtbetragBrutto = -1 * cancelledReceipt.GesamtbetragBrutto,
                GesamtbetragNetto = -1 * cancelledReceipt.GesamtbetragNetto
            };

            // Deleted positions of the original are skipped, so they are not reversed.
            foreach (var position in await context.Rechnungspositionen.Where(p => p.RechnungID == cancelledReceipt.ID && p.TechDaten.Geloescht == false).ToArrayAsync())
            {
                // Quantity and price are negated while the unit price is kept, e.g. quantity 3,
                // unit price 10, price 30 becomes -3, 10, -30.
                var newPosition = new Rechnungspositionen
                {
                    Anzahl = -1 * position.Anzahl,
                    Art = position.Art,
                    Bezeichnung = position.Bezeichnung,
                    Einheit = position.Einheit,
                    Einzelpreis = position.Einzelpreis,
                    Konto = position.Konto,
                    Buchungsschlüssel = position.Buchungsschlüssel,
                    Kostenstelle = position.Kostenstelle,
                    MwSt = position.MwSt,
                    Reihenfolge = position.Reihenfolge,
                    PositionsNr = position.PositionsNr,
                    SteuerartID = position.SteuerartID,
                    Positionstext = position.Positionstext,
                    Preis = -1 * position.Preis,
                    ProduktID = position.ProduktID,
                    Rabatt = position.Rabatt,
                    KontextId = position.KontextId,
                    KontextArt = position.KontextArt
                };

                // Positions reach the database through this collection once the receipt is added
                // to the context.
                StornoReceipt.Positionen.Add(newPosition);
            }

            // Adding the receipt also queues the positions collected in its collection.
            context.Rechnungen.Add(StornoReceipt);

            // The reversal is saved first, and the log below reads its ID after this save.
            await context.SaveChangesAsync();
            Log.Info($"Storno: Stornobeleg mit der ID {StornoReceipt.ID} generiert.");

            // The status and change stamp are set on the tracked original only after the reversal
            // has been stored.
            cancelledReceipt.Status = 2;
            cancelledReceipt.TechDaten.GeaendertDatum = DateTime.Now;
            cancelledReceipt.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

            // This second save persists the status and change-stamp updates.
            await context.SaveChangesAsync();

            Log.Info($"Storno: Status des Belegs mit der ID {cancelledReceipt.ID} auf {cancelledReceipt.Status} gesetzt (storniert).");

            return new InvoiceViewModel(StornoReceipt);
        }
    }
}
