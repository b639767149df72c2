/*
 * Builds one consolidated invoice for an AGH settlement from the order's invoice template and
 * returns it as an InvoiceViewModel. The template's positions are walked in order: each run of
 * consecutive person-related entries is repeated for every participant, and every other entry is
 * copied once with an order or settlement context. Positions with a zero price are dropped, and
 * sequence and position numbers are assigned only to those kept. Totals come from InvoiceManager,
 * and customer data comes from the order's primary debtor. The method either returns the model or
 * throws; it never returns null.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Personen.Agh;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using AghAbrechnungen = Priletra.life.data.EntityClasses.AghAbrechnungen;
using Referenznummern = Priletra.life.data.EntityClasses.Referenznummern;
using Rechnungspositionen = Priletra.life.data.EntityClasses.Rechnungspositionen;
using FirmenAdressen = Priletra.life.data.EntityClasses.FirmenAdressen;
using Auftraege = Priletra.life.data.EntityClasses.Auftraege;
using Wirtschaftsjahre = Priletra.life.data.EntityClasses.Wirtschaftsjahre;

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : 
    SingleDbDataItemViewModel<AghAbrechnungen>
{
    private async Task<InvoiceViewModel?> CreateConsolidatedInvoiceAsync(Auftraege Auftrag, AghAbrechnungen Abrechnung, AghAbrechnungenTnViewModel[] Tn, List<SimpleVAT> Mehrwertsteuerbeträge, Wirtschaftsjahre Wirtschaftsjahr, ExecuteTemplateDialogViewModel Settings)
    {
        var auftrag = Auftrag;

        // The context is disposed when the method ends, so every query below must finish before
        // the return.
        await using var dataContext = ConnectionManager.NewDataContext();
        
        // An order without a template ID fails here, before any data is read.
        var vorlagenId = auftrag.AghReVorlageID
                         ?? throw new ArgumentException("Die Vorlage für die Belege fehlt.");
        var template = await InvoiceManager.Instance.GetInvoice(vorlagenId);
        
        // SingleAsync throws if the template's group is missing, and .Value throws if the template
        // has no group ID.
        var vorlageGruppe = 
            await dataContext.RechnungsvorlageGruppen.SingleAsync(x => x.ID == template.VorlageGruppeID.Value);

        var vorgangsart = (Raldero.Types.Enums.RechnungArten)vorlageGruppe.Vorgangsart ;
        // Whether the invoice is a credit note decides which accounts and cost centers are used
        // for the four AGH products.
        var istGutschrift = vorgangsart == Raldero.Types.Enums.RechnungArten.Gutschrift;
        
        var invoice = CreateNewInvoice(
            vorgangsart, Abrechnung, template, Settings);

        var vorlagenPositionen = 
            template.Positionen.OrderBy(x => x.Reihenfolge).ToArray();

        // reihenfolge counts every kept position, while positionsnummer counts only kept positions
        // whose template entry carries a position number.
        int reihenfolge = 1;
        int positionsnummer = 1;
        // Holds the index just past the last person-related entry already handled as part of a
        // block, or -1 while there is none.
        var lastUsedVorlagenIndex = -1;

        var maeKonto = GetMaeKonto(auftrag, istGutschrift);
        var mkpKonto = GetMkpKonto(auftrag, istGutschrift);
        var fkKonto = GetFkKonto(auftrag, istGutschrift);
        var vzKonto = GetVzKonto(auftrag, istGutschrift);
        
        var maeKost = GetMaeKost(auftrag, istGutschrift);
        var mkpKost = GetMkpKost(auftrag, istGutschrift);
        var fkKost = GetFkKost(auftrag, istGutschrift);
        var vzKost = GetVzKost(auftrag, istGutschrift);

        foreach (var vorlage in vorlagenPositionen)
        {
            // Skips entries that an earlier block has already consumed. For a block at indexes 2
            // to 4, the marker becomes 5, so entries 3 and 4 are skipped here and entry 5 is
            // processed.
            if ((lastUsedVorlagenIndex > -1) && (Array.IndexOf(vorlagenPositionen, vorlage) < lastUsedVorlagenIndex))
                continue;

            if (vorlage.KontextArt == (int)RechnungKontext.AghAbrechnungPersonenBezogen) 
            {
                var indexOfPosition = Array.IndexOf(vorlagenPositionen, vorlage);

                var positionenBlock = new List<Rechnungspositionen>([vorlage]);
                    
                // Gathers the following entries up to the first one that is not person-related. A
                // block of one entry leaves the marker unchanged.
                for (var i = indexOfPosition + 1; i <= (vorlagenPositionen.Length - 1); ++i)
                {
                    if (vorlagenPositionen[i].KontextArt != (int)RechnungKontext.AghAbrechnungPersonenBezogen)
                        break;

                    positionenBlock.Add(vorlagenPositionen[i]);
                    lastUsedVorlagenIndex = (i + 1);
                }

                // The output is grouped by participant. With three participants and a block of A
                // and B, the invoice gets A, B, A, B, A, B.
                foreach (var teilnehmer in Tn)
                {
                    foreach (var vorlagenPosition in positionenBlock)
                    {
                        var position = CreateNewPosition(vorlagenPosition, reihenfolge);
                        position.KontextArt = (int)RechnungKontext.AghAbrechnungPersonenBezogen;
                        position.KontextId = teilnehmer.OriginalItem.TeilnahmeverlaufID;

                        // Only the first product the entry matches is applied.
                        if (IsProductPosition(vorlagenPosition, auftrag.AghProduktMae))
                            ApplyMaeData(teilnehmer, position, maeKonto, maeKost);
                        else if (IsProductPosition(vorlagenPosition, auftrag.AghProduktMkp))
                            ApplyMkpData(teilnehmer, position, mkpKonto, mkpKost);
                        else if (IsProductPosition(vorlagenPosition, auftrag.AghProduktFk))
                            ApplyFkData(teilnehmer, position, fkKonto, fkKost);
                        else if (IsProductPosition(vorlagenPosition, auftrag.AghProduktVz))
                            ApplyVzData(teilnehmer, position, vzKonto, vzKost);
                        
                        // Anzahl is multiplied as a double and converted back to decimal before
                        // rounding; for example, 2.5 times 10.00 gives 25.00.
                        if (position.Anzahl is not null && position.Einzelpreis is not null)
                            position.Preis = ((decimal)(position.Anzahl.Value * (double)position.Einzelpreis.Value)).RoundFinancial();

                        // A zero price drops the position without using up a sequence or position
                        // number. A null price keeps it.
                        if ((position.Preis is not null) && (position.Preis.Value == 0)) continue;
                        
                        // Kept positions are renumbered consecutively, so entries dropped for a
                        // zero price leave no gaps.
                        if (vorlagenPosition.PositionsNr.HasValue)
                        {
                            position.PositionsNr = positionsnummer;
                            ++positionsnummer;
                        }

                        invoice.Positionen.Add(position);

                        ++reihenfolge;
                    }
                }
            }
            else
            {
                var position = CreateNewPosition(vorlage, reihenfolge);

                // Only three cases are accepted: no context, the order, or the settlement. Any
                // other context aborts the whole invoice with a message that names the position
                // number, or the template index when there is none.
                switch (position.KontextArt)
                {
                    case null:
                        break;
                    case (int)RechnungKontext.Auftrag:
                        position.KontextId = Abrechnung.AuftragID;
                        break;
                    case (int)RechnungKontext.AghAbrechnung:
                        position.KontextId = Abrechnung.ID;
                        break;
                    default:
                        throw new NotSupportedException(
                            @$"Die Rechnungsvorlage enthält in Position {position.PositionsNr ?? Array.IndexOf(vorlagenPositionen, vorlage)}" +
                            @$" die Kontextart '{(RechnungKontext)position.KontextArt.Value}'." +
                            @$" Diese ist in AGH-Abrechnungen jedoch nicht zulässig.");
                }
                
                if (position.Anzahl is not null && position.Einzelpreis is not null)
                    position.Preis = ((decimal)(position.Anzahl.Value * (double)position.Einzelpreis.Value)).RoundFinancial();

                if ((position.Preis is not null) && (position.Preis.Value == 0)) continue;
                
                if (vorlage.PositionsNr.HasValue)
                {
                    position.PositionsNr = positionsnummer;
                    ++positionsnummer;
                }
                
                invoice.Positionen.Add(position);
                
                ++reihenfolge;
            }
        }

        decimal gesamtBrutto = 0;
        decimal gesamtNetto = 0;
        decimal gesamtMwSt = 0;
        // The three totals are filled through ref parameters from the invoice positions and the
        // VAT list passed in.
        InvoiceManager.Instance.CalculatePositions(
            invoice, Mehrwertsteuerbeträge, ref gesamtBrutto, ref gesamtNetto, ref gesamtMwSt);

        // The VAT entries are reset once CalculatePositions has used them.
        foreach (var mehrwertsteuer in Mehrwertsteuerbeträge)
            mehrwertsteuer.ResetValues();

        invoice.GesamtbetragBrutto = gesamtBrutto;
        invoice.GesamtbetragNetto = gesamtNetto;

        var model = new InvoiceViewModel(invoice);

        // Exactly one primary, non-deleted debtor must exist for the order, otherwise SingleAsync
        // throws.
        var auftragDebitor = await dataContext.AuftraegeDebitoren.SingleAsync(x =>
                (x.AuftragID == auftrag.ID) && x.IstPrimaer && !x.TechDaten.Geloescht);

        // Takes the first non-deleted collective-account reference number of the debtor's company,
        // or null when there is none.
        var sammelkonto = 
            await dataContext.Referenznummern.OfType<Referenznummern>()
                .Where(r =>
                    r.FirmaID.HasValue    
                    && r.FirmaID == auftragDebitor.DebitorID
                    && r.Art.EnumID == (int)RefNrArten.SammelkontoInDebitorenbuchhaltung 
                    && !r.TechDaten.Geloescht)
                .Select(r => r.Wert).FirstOrDefaultAsync();

        // A reference number wins when it is present. Otherwise the business year's account is
        // used if it is non-zero, and the client setting is used as the last fallback.
        var wirtschaftsjahrSammelkonto  = string.IsNullOrEmpty(sammelkonto)
            ? Wirtschaftsjahr.SammelkontoDebitoren != 0
                ? Wirtschaftsjahr.SammelkontoDebitoren.ToString()
                : App.ClientDbSettings.CashRechnungSammelkontoDebitoren.ToString()
            : sammelkonto;

        // The debtor company must have exactly one correspondence address, because the SingleAsync
        // below throws otherwise.
        var adresse = dataContext.AdressenBase.OfType<FirmenAdressen>()
            .Where(x
                => (x.FirmaId == auftragDebitor.DebitorID) && x.IstKorrespondenzanschrift);

        var firmenAdresse =
            await adresse.Select(x => x.ID).SingleAsync();

        await InvoiceManager.Instance.ApplyCustomerDataAsync(
                model,
                RessourcenTrägerarten.Firma, wirtschaftsjahrSammelkonto,
                auftragDebitor.DebitorID, firmenAdresse);
        
        // This call comes after ApplyCustomerDataAsync so the invoice is written from the model
        // once the customer data is in place.
        model.WriteValues(invoice);

        return model;
    }
}
