/*
 * Builds one invoice per participant of a monthly AGH settlement from a template invoice. The
 * template and its group are loaded once, and that group sets the invoice kind, which in turn
 * selects the accounts and cost centres shared by every participant. For each participant, the
 * template positions are copied, filled with product-specific data, priced, and dropped if their
 * price is zero. The totals are then computed, and only invoices with a positive net total receive
 * customer data and are returned. The VAT list passed in is accumulated during totalling and reset
 * after each invoice.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Controls.BaseControls.WpfUtils;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;
using Priletra.life.Chart;
using Priletra.life.Content.AlleKontakte;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Organisationen;
using Priletra.life.Content.Tnv.Vertragserfassung;
using Priletra.life.Core.Kontaktarten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Tools.Berichtswerkzeug;
using Priletra.life.Features.Library;
using Priletra.life.Managers;
using Priletra.life.Managers.Writers;
using Priletra.life.Resources;
using Priletra.life.Reporting.Serienbrief;
using static Priletra.life.Settings;
using Priletra.life.Tools.Smtp;
using Raldero.Types;
using Priletra.life.Managers.Datenexport;
using Priletra.life.Reporting;
using Priletra.life.Tools.Events;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen> {
    /// <summary>
    /// Every participant is stamped as processed, even one whose invoice is discarded for a zero or
    /// negative net total, so the returned list can be shorter than ProcessableTn.
    /// </summary>
    [Obsolete("Funktionalität in 'CreateBatchesAsync' verlagert")]
    public async Task<List<InvoiceViewModel>> CreateIndividualInvoicesAsync(Auftraege Auftrag, AghAbrechnungen Abrechnung, IEnumerable<AghAbrechnungenTnViewModel> ProcessableTn, List<SimpleVAT> Mehrwertsteuerbeträge, Wirtschaftsjahre Wirtschaftsjahr, ExecuteTemplateDialogViewModel Settings) {
        // This check runs before any data context is opened, so a missing template fails without
        // touching the database.
        if (Auftrag.AghReVorlageTnID is null) {
            throw new ArgumentException("Die Vorlage für die Tn-Belege fehlt.");
        }

        // One context serves every lookup in the loop and is disposed on return or when an
        // exception is thrown.
        await using var context = ConnectionManager.NewDataContext("CreateIndividualInvoicesAsync");

        var erzeugteRechnungen = new List<InvoiceViewModel>();

        var template     = await InvoiceManager.Instance.GetInvoice(Auftrag.AghReVorlageTnID.Value);

        // SingleAsync throws if no matching group exists, and the .Value throws if the template
        // has no group ID.
        var templ      = await context.RechnungsvorlageGruppen.SingleAsync(x => x.ID == template.VorlageGruppeID.Value);
        var rechnungsArt = (RechnungArten)templ.Vorgangsart;
        var zbs          = await context.RechnungenZahlungsbedingungen.Where(x => x.TechDaten.Geloescht == false)
                                        .OrderBy(x => x.Bezeichnung).ToArrayAsync();

        // Vorgangsart 0 sets istGut, which picks which account and cost-centre variant each getter
        // below returns.
        var     istGut = templ.Vorgangsart == 0;
        // These values are resolved once per order and reused for all participants.
        var     maeAus = this.GetMaeKonto(Auftrag, istGut);
        var     mkpAus = this.GetMkpKonto(Auftrag, istGut);
        var     fakAus = this.GetFkKonto(Auftrag, istGut);
        var     verAus = this.GetVzKonto(Auftrag, istGut);
        var     maeKst = this.GetMaeKost(Auftrag, istGut);
        var     mkpKst = this.GetMkpKost(Auftrag, istGut);
        var     fakKst = this.GetFkKost(Auftrag, istGut);
        var     verKst = this.GetVzKost(Auftrag, istGut);

        foreach (var tnItem in ProcessableTn) {
            // QuelleId links the invoice back to the participation record it was produced from.
            var newInvoice = this.CreateNewInvoice(rechnungsArt, Abrechnung, template, Settings);
            newInvoice.Quelle   = (int)RechnungQuellen.AGHMonatsabrechnungTnv;
            newInvoice.QuelleId = tnItem.OriginalItem.TeilnahmeverlaufID;

            if (EvaluateZahlungsbedingung(rechnungsArt, zbs, tnItem) is { } zb) {
                newInvoice.ZahlungsbedingungID = zb.ID;
                // Only direct-debit terms need a bank account, so the participant's person ID is
                // looked up just for this case.
                if (zb.Zahlungsweise == (int)Zahlarten.Lastschrift) {
                    var tnID = await context.Teilnahmeverlauf
                                            .Where(x => x.ID == tnItem.OriginalItem.TeilnahmeverlaufID)
                                            .Select(x => x.TeilnehmerID!.Value)
                                            .SingleAsync();

                    // The account must belong to the participant, must not be deleted and must
                    // have bit 4 set in NutzungsartID. For example, 6 (4|2) matches and 3 does
                    // not. With no match, LsKonto stays unset. With several matches, no ordering
                    // decides which one is taken.
                    var konto = await context.Bankverbindungen
                                             .Where(
                                                 x => x.TechDaten.Geloescht == false &&
                                                      // neu: bei DD-Rechnungen Lastschrift nur an Teilnehmer selbst
                                                      x.PersonID.HasValue &&
                                                      x.PersonID.Value == tnID &&
                                                      // nur "LS"
                                                      x.NutzungsartID.HasValue &&
                                                      (x.NutzungsartID.Value & 4) > 0
                                             )
                                             .FirstOrDefaultAsync();
                    if (konto is { }) {
                        newInvoice.LsKonto = new BankkontoType(konto.Konto);
                    }
                }
            }

            // The positions are copied to an array so Array.IndexOf can name the failing position
            // in the error below.
            var rechnungsVorlagePositionen = template.Positionen.ToArray();
            var posNr                      = 1;
            // nextPosNr renumbers only template positions that carry a number, so skipped
            // zero-price positions leave no gaps. For example, with template positions 1, 2 and 3
            // where 2 costs 0, the kept ones become 1 and 2.
            var nextPosNr                  = 1;
            foreach (var tplPosition in rechnungsVorlagePositionen) {
                var position = this.CreateNewPosition(tplPosition, posNr);

                // The context kind decides which ID the position points to. Any other kind throws
                // and aborts the whole run, including invoices already built.
                if (position.KontextArt is not null) {
                    switch ((RechnungKontext)position.KontextArt.Value) {
                        case RechnungKontext.Teilnahmeverlauf:
                            position.KontextId = tnItem.OriginalItem.TeilnahmeverlaufID;
                            break;
                        case RechnungKontext.Abrechnung:
                            position.KontextId = Abrechnung.ID;
                            break;
                        case RechnungKontext.Auftrag:
                            position.KontextId = Abrechnung.AuftragID;
                            break;
                        default:
                            throw new NotSupportedException(
                                $"Die Rechnungsvorlage enthält in Position {position.PositionsNr ?? Array.IndexOf(rechnungsVorlagePositionen, tplPosition)}" +
                                $" die Kontextart '{(RechnungKontext)position.KontextArt.Value}'. Diese ist in AGH-Abrechnungen jedoch nicht zulässig."
                            );
                    }
                }

                // The first matching product wins. A position matching none of the four keeps its
                // template values.
                if (this.IsProductPosition(tplPosition, Auftrag.AghProduktMae)) {
                    this.ApplyMaeData(tnItem, position, maeAus, maeKst);
                }
                else if (this.IsProductPosition(tplPosition, Auftrag.AghProduktVz)) {
                    this.ApplyVzData(tnItem, position, verAus, verKst);
                }
                else if (this.IsProductPosition(tplPosition, Auftrag.AghProduktFk)) {
                    this.ApplyFkData(tnItem, position, fakAus, fakKst);
                }
                else if (this.IsProductPosition(tplPosition, Auftrag.AghProduktMkp)) {
                    this.ApplyMkpData(tnItem, position, mkpAus, mkpKst);
                }

                if (position.Anzahl is not null && position.Einzelpreis is not null) {
                    // The product is computed in double and converted back to decimal before
                    // rounding. For example, Anzahl 3 with Einzelpreis 12.50 gives 37.50.
                    position.Preis = Faktura.Extensions.RoundFinancial((decimal)(position.Anzahl.Value * (double)position.Einzelpreis.Value));
                }

                // Zero-price positions are left out. A position with a null price is still kept.
                if (position.Preis is not null && position.Preis.Value == 0m) {
                    continue;
                }

                if (tplPosition.PositionsNr is not null) {
                    position.PositionsNr = nextPosNr;
                    ++nextPosNr;
                }

                newInvoice.Positionen.Add(position);

                // posNr only advances for kept positions, so the next CreateNewPosition call
                // continues the sequence without gaps.
                ++posNr;
            }

            decimal brutto = 0m, netto = 0m, mwst = 0m;
            // CalculatePositions sums into the ref totals and also fills the shared VAT list.
            InvoiceManager.Instance.CalculatePositions(newInvoice, Mehrwertsteuerbeträge,
                                                       ref brutto, ref netto, ref mwst);
            // The VAT list is reset so one participant's amounts are not carried into the next
            // invoice.
            foreach (var item in Mehrwertsteuerbeträge) {
                item.ResetValues();
            }

            newInvoice.GesamtbetragBrutto = brutto;
            newInvoice.GesamtbetragNetto  = netto;
            // Invoices whose net total is zero or negative are discarded here.
            if (newInvoice.GesamtbetragNetto > 0) {
                var   viewModel = new InvoiceViewModel(newInvoice);

                var teilnahmeID = await context.Teilnahmeverlauf
                                               .Where(x => x.ID == tnItem.OriginalItem.TeilnahmeverlaufID)
                                               .Select(x => x.TeilnehmerID!.Value)
                                               .SingleAsync();

                // A non-deleted reference number of kind KreditorNr for the participant serves as
                // the debtor number. If there is none, the fiscal year's collective debtor account
                // is used instead.
                var debitorenNummer = await context.Referenznummern
                                                   .Where(r => r.PersonID.HasValue && r.PersonID.Value == teilnahmeID
                                                                                   && r.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KreditorNr
                                                                                   && r.TechDaten.Geloescht == false)
                                                   .Select(r => r.Wert)
                                                   .FirstOrDefaultAsync();
                if (string.IsNullOrEmpty(debitorenNummer)) {
                    debitorenNummer = Wirtschaftsjahr.SammelkontoDebitoren.ToString();
                }

                // SingleAsync requires exactly one correspondence address. If there is none, or
                // more than one, it throws.
                var kcID = await context.PersonenAdressen
                                        .Where(x => x.PersonID == teilnahmeID && x.IstKorrespondenzanschrift)
                                        .Select(x => x.ID)
                                        .SingleAsync();

                await InvoiceManager.Instance.ApplyCustomerDataAsync(viewModel, RessourcenTrägerarten.Teilnehmer, debitorenNummer, teilnahmeID, kcID);

                // The customer data set on the view model is copied back onto the invoice entity
                // before it is collected.
                viewModel.WriteValues(newInvoice);
                erzeugteRechnungen.Add(viewModel);
            }

            // The participant is stamped even when its invoice was discarded above.
            tnItem.OriginalItem.VerarbeitungZeit = DateTime.Now;
            tnItem.OriginalItem.VerarbeitungTyp  = (int)AghVerarbeitungstyp.InvoiceGenerated;
        }

        return erzeugteRechnungen;
    }
}
