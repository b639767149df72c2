/*
 * Turns one stored invoice into an electronic invoice descriptor. It first requires a client bank
 * account for payments, then loads the invoice and flattens it into a print model. From that model
 * it maps seller and buyer parties, reference numbers, notes, payment terms and means, per-rate
 * tax summaries, totals and line items onto the descriptor. ReceiptPrintModel is a flat model
 * whose fields match what this mapping reads, and SimpleVAT holds one tax rate's sums. The method
 * throws when no bank account is found or when the document kind is not an invoice, credit note or
 * cancellation.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Invoicing;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Managers;

public partial class InvoiceManager
{
    public async Task<InvoiceModel> CreateInvoiceFromXmlDocument(int InvoiceId)
    {
        // The account is checked before the invoice is loaded, so a client without one fails at
        // once. It is used later only for the creditor account in the non-direct-debit branch.
        var zahlung = await ClientManager.GetBankverbindung(BankverbindungNutzungsart.LastschriftKreditor);

        if (zahlung == null)
        {
            throw new Exception("Beim Mandanten sind keine verwendbare Bankverbindungen hinterlegt. " +
                                "Das Erstellen der Rechnungen erfordert mindestens eine Bankverbindung für die Zahlungen. " +
                                "Verwendet werden Bankverbindungen für Gutschriften oder die primäre Bankverbindung.");
        }

        var Invoice = await GetInvoice(InvoiceId);

        var rechnung = GeneratePrintModel(Invoice, zahlung);

        var rechnungsType = GetInterfaceType(rechnung.Re);

        var vertrag = rechnung.Vertrag;

        var senderParty = CreateTradeParty(MainModule.ActMandant, rechnung.KreditorAdresse);
        var sellerContact = CreateSellerContact(rechnung.Re);
        var emptyTelNumber = "+49 0000000000";

        // The phone number falls back in order: current user, then the client's Telefon1, then
        // Telefon2, then the placeholder above, so the seller contact never ends up blank.
        sellerContact.PhoneNo = IdentityManager.User.PhoneNumber;
        if (string.IsNullOrWhiteSpace(sellerContact.PhoneNo))
            sellerContact.PhoneNo = MainModule.ActMandant.KA.Kommunikation.Telefon1;
        if (string.IsNullOrWhiteSpace(sellerContact.PhoneNo))
            sellerContact.PhoneNo = MainModule.ActMandant.KA.Kommunikation.Telefon2;
        if (string.IsNullOrWhiteSpace(sellerContact.PhoneNo))
            sellerContact.PhoneNo = emptyTelNumber;

        var creditorTaxRegistrationStr = MainModule.GetReferenzNr(RefNrArten.SteuerNr, MainModule.ActMandant);

        var creditorRegisterStr = MainModule.GetReferenzNr(RefNrArten.Handelsregister, MainModule.ActMandant);

        // The address is set even when the tax number string is blank; the seller tax registration
        // further down is added only when it is not blank.
        var sellerElectronicAddress = new ElectronicAddress
        {
            ElectronicAddressSchemeID = ElectronicAddressSchemeIdentifiers.GermanyVatNumber,
            Address = creditorTaxRegistrationStr
        };

        var debitorStr = MainModule.GetReferenzNr(RefNrArten.SteuerNr, rechnung.Re);

        Party recipientParty = CreateBuyerTradeParty(rechnung.Re);
        ElectronicAddress buyerElectronicAddress = new ElectronicAddress
        { ElectronicAddressSchemeID = ElectronicAddressSchemeIdentifiers.GermanyVatNumber, Address = debitorStr };

        // Four debtor reference numbers feed different fields. Kontaktliste becomes the order
        // number and Personalliste the buyer order reference. AuftragNr becomes the project, and
        // VertragsNrK the contract reference and direct debit mandate.
        var debitorOrderRef = MainModule.GetReferenzNr(RefNrArten.Kontaktliste, rechnung.Re);

        var debitorOrderRefType = MainModule.GetReferenzNr(RefNrArten.Personalliste, rechnung.Re);

        var debitorOrderRefProject = MainModule.GetReferenzNr(RefNrArten.AuftragNr, rechnung.Re);

        var debitorOrderRefVertragRef = MainModule.GetReferenzNr(RefNrArten.VertragsNrK, rechnung.Re);

        // A contract counts as present if either the contract model or the debtor's contract
        // reference string exists.
        var hasVertrag = vertrag != null || !string.IsNullOrWhiteSpace(debitorOrderRefVertragRef);

        // Unnumbered drafts get a placeholder number from the record ID; ID 42 with no ReNr gives
        // "ENTWURF-42". A missing invoice date falls back to today.
        var invoice = InvoiceDescriptor.CreateInvoice(rechnung.ReNr?.ToString() ?? $"ENTWURF-{rechnung.ID}", rechnung.DatumRe ?? DateTime.Now.Date, CurrencyCodes.EUR);

        // The PEPPOL business process is set only for XRechnung plus PEPPOL without ZUGFeRD.
        // XRechnung|PEPPOL sets it, but XRechnung|ZUGFeRD|PEPPOL does not.
        if (!(rechnungsType.HasFlag(RechnungenSchnittstellenArt.XRechnung) && rechnungsType.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD)))
        {
            if (rechnungsType.HasFlag(RechnungenSchnittstellenArt.XRechnung) && rechnungsType.HasFlag(RechnungenSchnittstellenArt.PEPPOL))
            {
                invoice.BusinessProcess = "urn:fdc:peppol.eu:2017:poacc:billing:01:1.0";
            }
        }

        // Only Rechnung, Gutschrift and Stornorechnung map to a type; any other Art value throws
        // before anything else is assigned from the type.
        RechnungArten invoiceCodeType = (RechnungArten)rechnung.Re.Art;

        invoice.Type = invoiceCodeType switch
        {
            RechnungArten.Rechnung => InvoiceType.Invoice,
            RechnungArten.Gutschrift => InvoiceType.CreditNote,
            RechnungArten.Stornorechnung => InvoiceType.Cancellation,
            _ => throw new ArgumentOutOfRangeException("Dieser Belegtyp ist nicht für eine elektronische Rechnung geeignet.")
        };

        invoice.Name = rechnung.Titel;
        invoice.ReferenceOrderNo = debitorOrderRef;
        invoice.Buyer = recipientParty;
        invoice.BuyerElectronicAddress = buyerElectronicAddress;
        invoice.Seller = senderParty;
        invoice.SellerContact = sellerContact;
        invoice.SellerElectronicAddress = sellerElectronicAddress;

        // Buyer and seller tax registrations both use scheme FC and are added only for non-blank
        // strings.
        if (!string.IsNullOrWhiteSpace(debitorStr))
        {
            invoice.AddBuyerTaxRegistration(debitorStr, TaxRegistrationSchemeID.FC);
        }

        if (!string.IsNullOrWhiteSpace(creditorTaxRegistrationStr))
        {
            invoice.AddSellerTaxRegistration(creditorTaxRegistrationStr, TaxRegistrationSchemeID.FC);
        }

        //Rechnung title / invoice note
        foreach (var note in new[] { rechnung.Titel, rechnung.Rechnungstext, rechnung.Fußtext }.Where(x => !string.IsNullOrWhiteSpace(x)))
            invoice.AddNote(note, SubjectCodes.AAI, ContentCodes.Unknown);

        // The trade register entry becomes a REG note. It comes after the AAI notes, which are
        // built from title, invoice text and footer, each added only when non-blank.
        if (!string.IsNullOrWhiteSpace(creditorRegisterStr))
        {
            invoice.AddNote(creditorRegisterStr, SubjectCodes.REG, ContentCodes.Unknown);
        }

        if (hasVertrag)
        {
            // The contract model's VertragsNrV is preferred. If the model is missing or its number
            // is null, the debtor's VertragsNrK reference is used.
            invoice.SetContractReferencedDocument(vertrag?.VertragsNrV ?? debitorOrderRefVertragRef);
        }

        if (!string.IsNullOrWhiteSpace(debitorOrderRefType))
        {
            invoice.SetBuyerOrderReferenceDocument(debitorOrderRefType);
        }

        if (!string.IsNullOrWhiteSpace(debitorOrderRefProject))
        {
            invoice.SetSpecifiedProcuringProject(debitorOrderRefProject, "Projekt");
        }

        // Additional documents are looked up with the print model's Art, not Re.Art as used for
        // the invoice type.
        var additionalDocs = GetAdditionalDocuments(InvoiceId, (RechnungArten)rechnung.Art);

        if (additionalDocs.Any())
        {
            invoice.AdditionalReferencedDocuments.AddRange(additionalDocs);
        }

        // Both numbers are zero-padded to five digits, and missing ones become zeros. ReNr 123 and
        // DebitorNr 45 give "RE 00123 KD 00045".
        invoice.PaymentReference = $"RE {rechnung.ReNr ?? 0:00000} KD {rechnung.DebitorNr ?? 0:00000}";

        // Payment terms are added only with a payment condition. A missing due date becomes today
        // plus seven days.
        if (rechnung.Zahlungsbedingung != null)
            invoice.AddTradePaymentTerms(rechnung.Zahlungsbedingung.Bezeichnung, rechnung.Fälligkeitsdatum ?? DateTime.Now.Date.AddDays(7));

        // Without a payment condition, no payment means are set and only the creditor account is
        // added.
        if (rechnung.Zahlungsbedingung?.Zahlungsweise == 2)
        {
            // Zahlungsweise 2 is the direct debit branch. The creditor ID comes from LsKonto, and
            // the mandate reference is the contract reference or, when that is null, the debtor
            // number. The debtor's IBAN is added instead of the creditor account.
            invoice.SetPaymentMeansSepaDirectDebit(rechnung.LsKonto.GläubigerID, debitorOrderRefVertragRef ?? rechnung.Re.DebitorNr?.ToString(), rechnung.Zahlungsbedingung.Bezeichnung);
            invoice.AddDebitorFinancialAccount(rechnung.LsKonto.IBAN, null, null, null, rechnung.LsKonto.Institut);
        }
        else
        {
            // Payment means are set only when a payment condition exists, with a code derived from
            // its Zahlungsweise. The creditor account from the bank lookup is added in every case
            // of this branch.
            if (rechnung.Zahlungsbedingung != null)
                invoice.SetPaymentMeans(GetPaymentCode((Zahlarten)rechnung.Zahlungsbedingung.Zahlungsweise),
                    rechnung.Zahlungsbedingung.Bezeichnung);

            invoice.AddCreditorFinancialAccount(zahlung.Konto.IBAN, null, null, null, zahlung.Konto.Institut, null);
        }

        // There is one tax entry per VAT summary row. Satz is a fraction: 0.19 becomes Percent 19
        // with category S, and 0 becomes category Z.
        Tax[] taxes = rechnung.Mehrwertsteuern.Select(s => new Tax
        {
            TypeCode = TaxTypes.VAT,
            BasisAmount = s.Netto,
            CategoryCode = s.Satz == 0.00d ? TaxCategoryCodes.Z : TaxCategoryCodes.S,
            Percent = (decimal)(s.Satz * 100),
            AllowanceChargeBasisAmount = 0,
        }).ToArray();

        if (taxes.Any())
        {
            invoice.Taxes.AddRange(taxes);
        }

        invoice.BillingPeriodStart = rechnung.Leistungszeitraum.Von;

        invoice.BillingPeriodEnd = rechnung.Leistungszeitraum.Bis;

        // The delivery date is the start of the service period, or the invoice date when the
        // period has no start.
        invoice.ActualDeliveryDate = rechnung.Leistungszeitraum.Von ?? rechnung.DatumRe;

        // The tax basis equals the net line total, and the amount due equals the gross total, so
        // no prepayment is deducted.
        invoice.SetTotals(
            lineTotalAmount: rechnung.GesamtNetto,
            taxBasisAmount: rechnung.GesamtNetto,
            taxTotalAmount: rechnung.GesamtMwSt,
            grandTotalAmount: rechnung.GesamtBrutto,
            duePayableAmount: rechnung.GesamtBrutto);

        var mergedTaxesByRate = new Dictionary<double, Tax>();

        // Rechnungspositionstexte
        var istNetto = rechnung.IstNetto;

        // Only positions with Art 0 or 1 become line items; other kinds are skipped.
        foreach (var position in rechnung.Positionen.Where(x => x.Art == 1 || x.Art == 0))
        {
            // Gross prices are converted to net by dividing by one plus the rate and rounding away
            // from zero to cents. 119.00 at 0.19 gives 100.00. Net prices and null prices (as 0)
            // are taken unchanged.
            var einzelpreisBerechnet = istNetto ? (position.Einzelpreis ?? 0.00M) : Math.Round((position.Einzelpreis ?? 0.00M) / (decimal)(1.0 + (position.MwSt ?? 0.00d)), 2, MidpointRounding.AwayFromZero);

            // Rabatt is a fraction, rounded to cents and subtracted. 0.10 on 100.00 gives 90.00,
            // while a negative Rabatt raises the price.
            var einzelpreis = einzelpreisBerechnet - Math.Round(einzelpreisBerechnet * (decimal)(position.Rabatt ?? 0), 2, MidpointRounding.AwayFromZero);

            // A null or zero Rabatt matches neither pattern, so no line note is written.
            var positionsText = position.Rabatt switch
            {
                > 0d => $"Der Preis beinhaltet einen Rabatt in Höhe von {position.Rabatt:P2} Prozent.",
                < 0d => $"Der Preis beinhaltet einen Zuschlag in Höhe von {position.Rabatt:P2} Prozent.",
                _ => null
            };

            // The unit price passed as gross and the net price below are the same discounted net
            // value.
            var positionBruttoRounded = einzelpreis;

            // Es wird bei MwSt nur ein Steuersatz angegeben da der Artikel respektive die Leistung nur einen Satz haben können.
            if (position.MwSt != null)
            {
                if (!mergedTaxesByRate.ContainsKey(position.MwSt.Value))
                {
                    mergedTaxesByRate.Add(position.MwSt.Value, new Tax
                    {
                        TypeCode = TaxTypes.VAT,
                        CategoryCode = TaxCategoryCodes.S,
                        ExemptionReason = null,
                        BasisAmount = 0.00M,
                        Percent = (decimal)((position.MwSt ?? 0.00d) * 100)
                    });
                }

                mergedTaxesByRate[position.MwSt ?? 0.00d].BasisAmount += positionBruttoRounded * (decimal)(position.Anzahl ?? 0);
            }

            // A missing position number becomes "0". The quantity uses code C62 with base quantity
            // 1, and the line total is price times count, so 90.00 × 3 gives 270.00. A zero or
            // missing rate gives category Z.
            invoice.AddTradeLineItem(
                (position.PositionsNr ?? 0).ToString(),
                !string.IsNullOrWhiteSpace(position.Bezeichnung) ? position.Bezeichnung : "No name product",
                position.Positionstext,
                QuantityCodes.C62,
                1,
                positionBruttoRounded,
                einzelpreis,
                (decimal)(position.Anzahl ?? 0),
                einzelpreis * ((decimal)(position.Anzahl ?? 0)),
                TaxTypes.VAT,
                (position.MwSt ?? 0.00) == 0.00 ? TaxCategoryCodes.Z : TaxCategoryCodes.S,
                100 * (decimal)(position.MwSt ?? 0.00),
                positionsText,
                globalId: null,
                sfenveRixssignedID: position.Produkt?.ProduktNr);
        }

        // The interface type is returned with the descriptor so the caller can tell which formats
        // the flags requested.
        return new InvoiceModel(invoice, rechnungsType);
    }
}

/// <summary>
/// Flat print model of one invoice, carrying the address, amounts, positions, payment data and the
/// source Rechnungen record together.
/// </summary>
public class ReceiptPrintModel
{
    public AdressenType Anschrift { get; set; }

    /// <summary>
    /// Art holds the raw document kind, and ArtText the same information as an enum.
    /// </summary>
    public int Art { get; set; }

    public RechnungArten ArtText { get; set; }

    public DateTime? DatumDruck { get; set; }

    public ZeitraumType Leistungszeitraum { get; set; }

    public DateTime? DatumRe { get; set; }

    public int? DebitorNr { get; set; }

    public int Druckstatus { get; set; }

    public DateTime? Fälligkeitsdatum { get; set; }

    public FirmennameType Firmenname { get; set; }

    public string Fußtext { get; set; }

    public int ID { get; set; }

    public FirmenAdressen KreditorAdresse { get; set; }

    public BankkontoType LsKonto { get; set; }

    public NameType Personname { get; set; }

    public IEnumerable<Rechnungspositionen> Positionen { get; set; }

    public string Rechnungstext { get; set; }

    public int? ReNr { get; set; }

    public int Status { get; set; }

    public string Titel { get; set; }

    public int Versandart { get; set; }

    public int? VorgängerReID { get; set; }

    public RechnungsvorlageGruppen VorlageGruppe { get; set; }

    public RechnungenZahlungsbedingungen Zahlungsbedingung { get; set; }

    /// <summary>
    /// Mehrwertsteuern holds one entry per VAT rate and is turned directly into the descriptor's
    /// tax list.
    /// </summary>
    public List<SimpleVAT> Mehrwertsteuern { get; set; }

    public string SteuerNr { get; set; }

    public string UStIdNr { get; set; }

    public BankkontoType KreditorBankverbindung { get; set; }

    /// <summary>
    /// IstBrutto and IstNetto are separate flags. The XML mapping reads only IstNetto to decide
    /// whether position prices need gross-to-net conversion.
    /// </summary>
    public bool IstBrutto { get; set; }

    public bool IstNetto { get; set; }

    public decimal Brutto { get; set; }

    public decimal GesamtNetto { get; set; }

    public decimal GesamtMwSt { get; set; }

    public decimal GesamtBrutto { get; set; }

    public VertragViewModel Vertrag { get; set; }

    public Rechnungen Re { get; set; }

    public Mandanten Mandant { get; set; }

    public ExpandoObject Referenz { get; set; }
}

/// <summary>
/// Per-rate VAT summary, with Satz stored as a fraction such as 0.19.
/// </summary>
public class SimpleVAT 
{
    public int? MwStArt { get; set; }

    public string Kürzel { get; set; }

    public string AnzeigeKürzel{ get; set; }

    public decimal Netto { get; set; }

    public decimal Summe { get; set; }

    public double Satz { get; set; } 

    /// <summary>
    /// Zeroes only the amounts, keeping the rate and labels so the row can be filled again.
    /// </summary>
    public void ResetValues()
    {
        Netto = decimal.Zero;
        Summe = decimal.Zero;
    }
}
