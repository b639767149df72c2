/*
 * Totals an invoice's positions per VAT rate and overall, builds the ZUGFeRD buyer party and trade
 * addresses from an invoice's company or person, debitor address and the shared
 * `Länder`/`Bundesländer` lookups, and validates, numbers and completes receipts.
 * `CalculatePositions` fills a caller-owned list of `SimpleVAT` entries and rebuilds the totals
 * from that list. `CreateBuyerTradeParty` routes through the `CreateTradeParty` overloads, which
 * layer name, reference numbers and address data onto one `Party`. `ProcessReceipt` checks
 * permission, loads the invoice and the client's bank account, then assigns a number from
 * `GetNextReceiptNo` before handing over to `CompleteInvoice`.
 */
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.connect;
using Priletra.connect.Interfaces;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Events;
using Priletra.life.Events.Args;
using Priletra.life.Events.CustomEvents;
using Priletra.life.Events.Global;
using Priletra.life.Identity;
using Priletra.life.Managers.Abstract;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Security;
using Priletra.life.Managers.Shared.Facttory;
using Priletra.life.Persistence.ActiveRecords;
using Priletra.Navigator;
using Priletra.Resources;
using Ql.Content.Buchhaltung;
using Priletra.life.Infrastructure;

namespace Priletra.life.Managers; 

public partial class InvoiceManager 
{

    #region CalculatePositions

    #region mit Liste

    /// <summary>
    /// Only undeleted `Produkt` and `Manuell` positions with a `SteuerartID` are counted. Each rate
    /// gets one `SimpleVAT` entry in the caller's list, and positions add their gross-minus-net to
    /// it. Entries already in the list keep their values and keep accumulating, so the list should
    /// normally start empty. Example in `Netto` mode: price 100 at rate 0.19 gives gross 119, net
    /// 100 and tax 19. In `Brutto` mode, price 119 gives net 119 / 1.19 = 100.
    /// </summary>
    public void CalculatePositions(Kalkulationsmodi calcMode, Rechnungspositionen[] positionen, List<SimpleVAT> Mehrwertsteuerbeträge, ref decimal GesamtBrutto, ref decimal GesamtNetto, ref decimal GesamtMwSt)
    {
        GesamtBrutto = 0;
        GesamtNetto = 0;
        GesamtMwSt = 0;

        foreach (var p in positionen.Where(s => (s.Art == (int)RechnungspositionArten.Produkt || s.Art == (int)RechnungspositionArten.Manuell) && !s.TechDaten.Geloescht))
        {
            if (p.SteuerartID != null)
            {
                // A missing `Steuerart` navigation is tolerated only when the list already has an
                // entry for this rate, because the rate and label then come from that entry. The
                // list must not be null here.
                if (p.Steuerart == null && !Mehrwertsteuerbeträge.Where(m => m.MwStArt == p.SteuerartID).Any())
                {
                    throw new InvalidOperationException($"Für die Steuerart-Id {p.SteuerartID} wurden die Daten nicht geladen. Dies deutet darauf hin, dass die Steuerart gelöscht wurde.");
                }
                var tax = Mehrwertsteuerbeträge?.Where(m => m.MwStArt == p.SteuerartID)?.FirstOrDefault();
                if (tax == null)
                {
                    // The label shows the rate as a percentage with one decimal. For example, 0.19
                    // becomes "MwSt. 19.0 %", with a culture-dependent separator. A zero rate
                    // shows the `Kuerzel` instead.
                    tax = new SimpleVAT()
                    {
                        MwStArt = p.SteuerartID,
                        Satz = p.Steuerart.Satz,
                        Kürzel = p.Steuerart.Kuerzel,
                        AnzeigeKürzel = (p.Steuerart.Satz != 0 ? $"MwSt. {p.Steuerart.Satz * 100:N1} %" : p.Steuerart.Kuerzel)
                    };
                    // The entry is added to the caller's list, so rates first seen here become
                    // visible to the caller.
                    Mehrwertsteuerbeträge.Add(tax);
                }

                // The price is taken as net in `Netto` mode and as gross otherwise. It is rounded
                // before the rate is applied and the result is rounded again. A missing price
                // counts as 0.
                decimal posBrutto = calcMode == Kalkulationsmodi.Netto
                    ? ((p.Preis ?? 0m).RoundFinancial() * (1 + (decimal)tax.Satz)).RoundFinancial()
                    : (p.Preis ?? 0m).RoundFinancial();

                decimal posNetto = calcMode == Kalkulationsmodi.Brutto
                    ? ((p.Preis ?? 0m).RoundFinancial() / (1 + (decimal)tax.Satz)).RoundFinancial()
                    : (p.Preis ?? 0m).RoundFinancial();

                // When a rate's net nets out to zero, for example +100 and -100 at the same rate,
                // its tax is forced to 0. This stops a rounding residue from surviving.
                tax.Summe += posBrutto - posNetto;
                tax.Netto += posNetto;
                if (tax.Netto == 0)
                    tax.Summe = 0;
                GesamtBrutto += posBrutto;
                GesamtNetto += posNetto;
                GesamtMwSt += (posBrutto - posNetto);
            }
        }

        if (Math.Abs(GesamtBrutto) == 0.01m)
            GesamtBrutto = 0;

        // §§ Prüfe MwStnetto * MwStSatz = MwStSumme
        foreach (SimpleVAT x in Mehrwertsteuerbeträge)
        {
            // Summed per-position taxes can differ by a cent or so from the rate applied to the
            // summed net. The recomputed value replaces the sum, and the difference is logged.
            // This runs for every entry in the list, including ones the caller passed in.
            decimal MwStcalc = (x.Netto * (decimal)x.Satz).RoundFinancial();

            if (MwStcalc != x.Summe)
            {
                string Info = $"InvoiceManager.CalculatePositions: MwSt-Summe differiert. Summe = {x.Summe}, rechnerisch: {MwStcalc}. Wert korrigiert.";
                Log.Info(Info);
                x.Summe = MwStcalc;
            }
        }

        // §§ Prüfe GesamtMwStatz = Summe Steuerartsummen ...
        GesamtMwSt = Mehrwertsteuerbeträge.Sum(x => x.Summe);

        // §§ Prüfe GesamtNetto = Summe Steuerartnetto
        GesamtNetto = Mehrwertsteuerbeträge.Sum(x => x.Netto);
        // All three `ref` totals are rebuilt from the list entries, so the values accumulated in
        // the loop do not reach the caller. Positions without a `SteuerartID` add nothing to the
        // totals.
        GesamtBrutto = GesamtMwSt + GesamtNetto;
    }

    #endregion
    #region mit Rechnung

    /// <summary>
    /// Uses the invoice's stored calculation mode and all of its positions.
    /// </summary>
    public void CalculatePositions(Rechnungen R, List<SimpleVAT> Mehrwertsteuerbeträge, ref decimal GesamtBrutto, ref decimal GesamtNetto, ref decimal GesamtMwSt)
    {
        CalculatePositions((Kalkulationsmodi)R.Kalkulationsmodus, R.Positionen.ToArray(), Mehrwertsteuerbeträge, ref GesamtBrutto, ref GesamtNetto, ref GesamtMwSt);
    }
    #endregion

    #endregion

    #region CreateZugFeRD

    #region private Helfer...

    /// <summary>
    /// `Ueberweisung`, `Abbuchung` and any unlisted payment method all map to SEPA credit transfer.
    /// `Einmalzahler` maps to a plain credit transfer.
    /// </summary>
    private PaymentMeansTypeCodes GetPaymentCode(Zahlarten Zahlungsweise)
    {
        switch (Zahlungsweise)
        {
            case Zahlarten.Bar:
                return PaymentMeansTypeCodes.InCash;
            case Zahlarten.Ueberweisung:
                return PaymentMeansTypeCodes.SEPACreditTransfer;
            case Zahlarten.Abbuchung:
                return PaymentMeansTypeCodes.SEPACreditTransfer;
            case Zahlarten.Lastschrift:
                return PaymentMeansTypeCodes.SEPADirectDebit;
            case Zahlarten.Einmalzahler:
                return PaymentMeansTypeCodes.CreditTransfer;
            case Zahlarten.EC:
                return PaymentMeansTypeCodes.BankCard;
            default:
                return PaymentMeansTypeCodes.SEPACreditTransfer;
        };
    }

    /// <summary>
    /// The company takes precedence over the person. When the debitor address has the matching
    /// address type, the party gets its name, reference numbers, country and region from the entity
    /// and that address. Street, postcode, extra line and city are then overwritten from the
    /// invoice's `Anschrift`. Without a matching address, no reference numbers are added. With
    /// neither company nor person, the party holds only the invoice's `Anschrift`. Any other
    /// implementation of the interface throws.
    /// </summary>
    private Party CreateBuyerTradeParty(Rechnungen Re)
    {
        Party party;
        switch ((ISupportReferenceNumbers)Re.Firma ?? Re.Person)
        {
            case FirmenBase f:
                if (Re.DebitorAdresse is FirmenAdressen fa)
                {
                    party = CreateTradeParty(f, fa);
                    AddAddressData(party, Re.Anschrift);
                }
                else
                {
                    party = CreateTradeParty(f, Re.Anschrift);
                }
                break;

            case PersonenBase p:
                if (Re.DebitorAdresse is PersonenAdressen pa)
                {
                    party = CreateTradeParty(p, pa);
                    AddAddressData(party, Re.Anschrift);
                }
                else
                {
                    party = CreateTradeParty(p, Re.Anschrift);
                }
                break;

            case null:
                party = new Party();
                AddAddressData(party, Re.Anschrift);
                break;

            default:
                throw new ArgumentException();

        }
        // The names stored on the invoice override every name set above. `Firmenname` is tried
        // first, then `Personname`. `Personname` is used only if its `Vorname`-format rendering is
        // not blank, although its default rendering is what gets stored.
        if (!string.IsNullOrWhiteSpace(Re.Firmenname.ToString()))
            party.Name = Re.Firmenname.ToString();
        else if (!string.IsNullOrWhiteSpace(Re.Personname.ToString(NameType.NameFormat.Vorname)))
            party.Name = Re.Personname.ToString();

        return party;
    }

    private Party CreateTradeParty(FirmenBase firma, AdressenType anschrift)
    {
        var tp = CreateTradeParty(firma);
        AddAddressData(tp, anschrift);
        return tp;
    }

    private Party CreateTradeParty(PersonenBase Person, AdressenType anschrift)
    {
        var tp = CreateTradeParty(Person);
        AddAddressData(tp, anschrift);
        return tp;
    }


    /// <summary>
    /// The name is set only when the `Vorname`-format rendering is non-blank. Otherwise `Name`
    /// stays unset.
    /// </summary>
    private Party CreateTradeParty(PersonenBase Person)
    {
        Party p = new Party();
        if (!string.IsNullOrWhiteSpace(Person.Name.ToString(NameType.NameFormat.Vorname)))
            p.Name = Person.Name.ToString();
        return p;
    }

    /// <summary>
    /// A company's own `Firmenname` is preferred, and the company's person name is the fallback.
    /// </summary>
    private Party CreateTradeParty(FirmenBase Firma)
    {
        Party p = new Party();
        if (!string.IsNullOrWhiteSpace(Firma.Firmenname.ToString()))
            p.Name = Firma.Firmenname.ToString();
        else if (!string.IsNullOrWhiteSpace(Firma.Name.ToString(NameType.NameFormat.Vorname)))
            p.Name = Firma.Name.ToString();
        return p;
    }

    /// <summary>
    /// A non-blank name on the address overrides the entity's name. Reference numbers come from the
    /// person entity, and address data, including country and region, come from the address.
    /// </summary>
    private Party CreateTradeParty(PersonenBase Person, PersonenAdressen PersonenAdresse)
    {
        Party p = CreateTradeParty(Person);
        if (!string.IsNullOrWhiteSpace(PersonenAdresse?.Name.ToString(NameType.NameFormat.Vorname)))
            p.Name = PersonenAdresse.Name.ToString();
        AddReferenceNumbers(p, Person);
        AddAddressData(p, PersonenAdresse);
        return p;
    }

    private Party CreateTradeParty(FirmenBase Firma, FirmenAdressen FirmenAdresse)
    {
        Party p = CreateTradeParty(Firma);
        if (!string.IsNullOrWhiteSpace(FirmenAdresse?.Firmenname.ToString()))
            p.Name = FirmenAdresse.Firmenname.ToString();
        else if (!string.IsNullOrWhiteSpace(FirmenAdresse?.Name.ToString(NameType.NameFormat.Vorname)))
            p.Name = FirmenAdresse.Name.ToString();
        AddReferenceNumbers(p, Firma);
        AddAddressData(p, FirmenAdresse);
        return p;
    }

    /// <summary>
    /// `Party` holds a single `GlobalID`, so only the first non-empty number is used. The priority
    /// is GLN, then EZR, then the `Steuer_FA` number. Empty or null lookups are skipped.
    /// </summary>
    private void AddReferenceNumbers(Party party, ISupportReferenceNumbers entity)
    {
        string GLN = MainModule.GetReferenzNr(RefNrArten.GLN, entity);
        string EZR = MainModule.GetReferenzNr(RefNrArten.EZR, entity);
        string Steuer = MainModule.GetReferenzNr(RefNrArten.Steuer_FA, entity);

        List<GlobalID> IDs = new List<GlobalID>();
        if (!string.IsNullOrEmpty(GLN))
            IDs.Add(new GlobalID(GlobalIDSchemeIdentifiers.GLN, GLN));
        if (!string.IsNullOrEmpty(EZR))
            IDs.Add(new GlobalID(GlobalIDSchemeIdentifiers.Swift, EZR));
        if (!string.IsNullOrEmpty(Steuer))
            IDs.Add(new GlobalID(GlobalIDSchemeIdentifiers.GLN, Steuer));

        party.GlobalID = IDs.FirstOrDefault();
    }



    /// <summary>
    /// After the street lines are copied, the country is resolved via `LandID`. It is set only if
    /// its `Code2` parses as a `CountryCodes` member name. A region name is looked up only for
    /// countries flagged `HatBundesland` that have a `BundeslandID`, and a region not found under
    /// that country leaves the name null.
    /// </summary>
    private void AddAddressData(Party party, AdressenBase address)
    {
        AddAddressData(party, address.Anschrift);
        var country = Länder.FirstOrDefault(x => x.ID == address.LandID);
        if (country != null)
        {
            if (Enum.TryParse<CountryCodes>(country.Code2, out CountryCodes countryCode))
                party.Country = countryCode;
            if (country.HatBundesland && address.BundeslandID != null)
            {
                int bid = (int)address.BundeslandID;
                party.CountrySubdivisionName = Bundesländer.FirstOrDefault(x => x.LandID == country.ID && x.ID == bid)?.Name;
            }
        }
    }

    /// <summary>
    /// Copies only street, postcode, extra line (into `AddressLine3`) and city. The name, country
    /// and region already on the party are left untouched.
    /// </summary>
    private void AddAddressData(Party party, AdressenType Anschrift)
    {
        party.Street = Anschrift.Strasse;
        party.Postcode = Anschrift.Plz;
        party.AddressLine3 = Anschrift.Zustellzusatz;
        party.City = Anschrift.Ort;
    }

    /// <summary>
    /// The extra line is omitted when blank. The country is always `DE` here. `Single` throws
    /// unless exactly one `Länder` entry has that code, and `Enum.Parse` throws if a code is not a
    /// member name of the content type.
    /// </summary>
    private Raldero.zugferd2.EN16931.TradeAddressType GetTradeAddress(AdressenType Address)
    {
        return new()
        {
            LineOne = Raldero.zugferd2.EN16931.Helpers.GetText(Address.Strasse),
            LineTwo = string.IsNullOrWhiteSpace(Address.Zustellzusatz) ? null : Raldero.zugferd2.EN16931.Helpers.GetText(Address.Zustellzusatz),
            CityName = Raldero.zugferd2.EN16931.Helpers.GetText(Address.Ort),
            PostcodeCode = Raldero.zugferd2.EN16931.Helpers.GetCode(Address.Plz),
            CountryID = new Raldero.zugferd2.EN16931.CountryIDType()
            {
                Value = (Raldero.zugferd2.EN16931.CountryIDContentType)Enum.Parse(typeof(Raldero.zugferd2.EN16931.CountryIDContentType), Länder.Single(x => x.Code2 == "DE").Code2)
            }
        };
    }

    /// <summary>
    /// The `DE` default from the other overload is replaced when `LandID` is set. `Single` throws
    /// if that ID matches no country or several countries. The region is looked up by ID alone,
    /// without checking that it belongs to the chosen country.
    /// </summary>
    private Raldero.zugferd2.EN16931.TradeAddressType GetTradeAddress(AdressenBase Address)
    {
        Raldero.zugferd2.EN16931.TradeAddressType ta = GetTradeAddress(Address.Anschrift);
        if (Address.LandID.HasValue)
        {
            ta.CountryID = new Raldero.zugferd2.EN16931.CountryIDType()
            {
                Value = (Raldero.zugferd2.EN16931.CountryIDContentType)Enum.Parse(typeof(Raldero.zugferd2.EN16931.CountryIDContentType), Länder.Single(x => x.ID == Address.LandID.Value).Code2)
            };
        }
        else
        {
            ta.CountryID = new Raldero.zugferd2.EN16931.CountryIDType()
            {
                Value = (Raldero.zugferd2.EN16931.CountryIDContentType)Enum.Parse(typeof(Raldero.zugferd2.EN16931.CountryIDContentType), Länder.Single(x => x.Code2 == "DE").Code2)
            };
        }
        if (Address.BundeslandID.HasValue)
        {
            ta.CountrySubDivisionName = Raldero.zugferd2.EN16931.Helpers.GetText(Bundesländer.Single(x => x.ID == Address.BundeslandID.Value).Name);
        }
        return ta;
    }

    #endregion

    #endregion

    #region EnterCustomerData

    /// <summary>
    /// Returns the invoice's existing reference number of this kind. `SingleOrDefault` throws if
    /// there are two. Otherwise a new view model linked to the invoice is built, with its kind ID
    /// resolved via `Single`, and returned without being added to `Invoice.Referenznummern`.
    /// </summary>
    public ReferenznummerViewModel GetReferenceNumber(InvoiceViewModel Invoice, RefNrArten Type)
    {
        ReferenznummerViewModel result = Invoice.Referenznummern.SingleOrDefault(x => x.Kind.Kind == Type);

        if (result == null)
        {
            result = new ReferenznummerViewModel(new Referenznummern()
            {
                Rechnung = Invoice.OriginalItem,
                ArtID = ReferenzNrArten.Where(x => x.EnumID == (int)Type).Select(x => x.ID).Single()
            }, RefNumOwnerType.Invoice);
        }

        return result;
    }

    #endregion

    #region DeleteReceipts

    /// <summary>
    /// Routes a single ID through the batch delete.
    /// </summary>
    public async Task Delete(int ReceiptId)
    {
        await DeleteReceipts(new int[] { ReceiptId });
    }

    #endregion

    #region CheckReceiptForProcessing

    /// <summary>
    /// Throws `ArgumentException` at the first failed check, in this order: status, IBAN, mandate,
    /// dates, template type. Messages carry `&lt;br /&gt;` markup and a five-digit ID, so ID 42
    /// shows as 00042.
    /// </summary>
    public void CheckReceiptForProcessing(InvoiceViewModel Item)
    {
        // Prüfungen
        if (Item.Status == RechnungStatus.Festgeschrieben || Item.Status == RechnungStatus.Storniert)
        {
            throw new ArgumentException($"Beleg Id {Item.ID:D5}: Falscher Status<br />Die Rechnung befindet sich in einem Status ({Item.Status}), in dem sie nicht weiter verarbeitet werden kann.", nameof(Item.Status));
        }
        // For direct debit, `LsKonto` must be set. Both an IBAN and a SEPA mandate are required.
        if (Item.Zahlart == Zahlarten.Lastschrift && string.IsNullOrEmpty(Item.LsKonto.IBAN))
        {
            throw new ArgumentException($"Beleg Id {Item.ID:D5}: Bankverbindung nicht angegeben<br /><br />Wenn Sie eine Zahlungsbedingung auswählen, die als Zahlungsweise \"Lastschrift verwendet\", müssen Sie die Bankdaten (die IBAN) eingeben.", nameof(Item.Zahlart));
        }
        if (Item.Zahlart == Zahlarten.Lastschrift && !Item.LsKonto.SepaLastschriftmandat)
        {
            throw new ArgumentException($"Beleg Id {Item.ID:D5}: Kein SEPA-Lastschriftmandat<br /><br />Wenn Sie eine Zahlungsbedingung auswählen, die als Zahlungsweise \"Lastschrift\" verwendet, muss ein SEPA-Lastschriftmandat vorliegen.", nameof(Item.Zahlart));
        }

        // An invoice date plus either end of the service period satisfies this check.
        if (!(Item.DatumRe.HasValue && (Item.Leistungszeitraum.Bis.HasValue || Item.Leistungszeitraum.Von.HasValue)))
        {
            throw new ArgumentException($"Beleg Id {Item.ID:D5}: Pflichtfelder nicht gefüllt<br /><br />Bitte vergewissern Sie sich das ein Datum und ein Leistungszeitraum (bis) angegeben sind.", nameof(Item.DatumRe));
        }

        if (Item.Art == RechnungArten.Vorlage)
        {
            throw new ArgumentException($"Beleg Id {Item.ID:D5}: Der Belegtyp ist \"Vorlage\".<br /><br />Vorlagen können nicht verarbeitet werden.", nameof(Item.Art));
        }
    }
    #endregion
    #region ProcessReceipt

    /// <summary>
    /// The permission check and the bank-account check both run before any number is assigned. A
    /// missing account therefore leaves the number and status unchanged. `DbContext` is used here
    /// only to load the invoice.
    /// </summary>
    public async Task<Rechnungen> ProcessReceipt(global::Priletra.life.data.QlDataContext DbContext, int ReceiptId, bool OnlyRegenerate = false)
    {

        #region Rechte prüfen
        if (!CanProcessReceipt)
        {
            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Verarbeiten eines Belegs.");
        }
        #endregion

        #region Invoice Lesen und Konto ermitteln
        Rechnungen Receipt = await GetInvoice(DbContext, ReceiptId);

        var Konto = await ClientManager.GetBankverbindung(BankverbindungNutzungsart.primärGutschrift);
        if (Konto == null)
        {
            throw new ArgumentException("Beim Mandanten sind keine verwendbare Bankverbindungen hinterlegt. Das Erstellen der Rechnungen erfordert mindestens eine Bankverbindung für die Zahlungen. Verwendet werden Bankverbindungen für Gutschriften oder die primäre Bankverbindung.");
        }
        #endregion

        #region beim ersten Mal Nummer vergeben und Status tauschen
        // On a first run, the receipt gets the next number for its type and the `Festgeschrieben`
        // status. With `OnlyRegenerate`, the existing number and status are kept and only the
        // completion step runs again.
        if (!OnlyRegenerate)
        {
            Receipt.ReNr = await GetNextReceiptNo((RechnungArten)Receipt.Art);
            Receipt.Status = (int)RechnungStatus.Festgeschrieben;
        }
        #endregion
        return await CompleteInvoice(Receipt, Konto, false, null);
    }

    /// <summary>
    /// The start value comes from the client's configuration entry of kind 0 for this invoice type.
    /// A missing or blank value means 1, and a non-numeric value throws. Because a separate data
    /// context is used, only numbers already saved are seen.
    /// </summary>
    public async Task<int> GetNextReceiptNo(RechnungArten Type)
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();
        var div = await db.Rechnungskonfig.AsNoTracking().Where(k => k.MandantID == IdentityManager.ClientId && k.KonfigArt == 0 && k.Rechnungsart == (int)Type && k.TechDaten.Geloescht == false).Select(k => k.Wert).FirstOrDefaultAsync();

        int StartNo = 1;

        // `TryParse` runs only for non-blank values, so the default of 1 survives when the value
        // is blank.
        if (!string.IsNullOrWhiteSpace(div) && !int.TryParse(div, out StartNo))
        {
            throw new ArgumentException("Der in den Standardvorgangsdaten vorgegebene Startwert für den Nummernkreislauf ist ungültig. Zulässig sind ausschließlich Zahlen.");
        }
        int MaxNoOfReceipt;
        try
        {
            // Numbering is per invoice type and counts only undeleted invoices with a number.
            // MaxAsync throws on an empty set, so the catch covers the case where no numbered
            // invoice of this type exists: the first invoice gets the start itself.
            MaxNoOfReceipt = await db.Rechnungen.AsNoTracking().Where(x => x.ReNr.HasValue && x.TechDaten.Geloescht == false && x.Art == (int)Type).MaxAsync(x => x.ReNr.Value) + 1;
        }
        catch (global::System.Exception)
        {
            MaxNoOfReceipt = StartNo;
        }

        // A configured start above the current highest number moves the sequence up. A start of
        // 1000 gives 1000 both with a highest number of 41 and with no numbered invoice.
        return Math.Max(StartNo, MaxNoOfReceipt);
    }
    #endregion
}
