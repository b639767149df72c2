/*
 * Exposes one Rechnungen record as a root report token addressed by its ID. LoadData has to run
 * before the properties are useful: it loads the record together with its payment condition,
 * reference numbers and non-deleted positions, then builds Nr from those reference numbers. Until
 * then every value property wraps null and Nr itself is null. Vertrag, Kunde and Lieferant build a
 * new child token and block on its LoadData at every read, so each access costs another database
 * query. The token cannot be printed directly, because ToString always throws.
 */
using Microsoft.EntityFrameworkCore;
using QL.Way.Client.Apps.LifeWay.ReportParser.Micro.Logic;
using Priletra.life.data.Persistence;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Vorgang (Finanzen)", "Finanzvorgänge", "Finanzvorgang"), Description("Bietet Zugriff einen Vorgang, wie z.B eine Rechnung, ein Angebot oder eine Gutschrift.")]
    public class FinanzvorgangToken : TokenBase
    {
        /// <summary>
        /// Null until LoadData succeeds; the value properties read it through ?. and so return
        /// tokens wrapping null instead of throwing.
        /// </summary>
        private Priletra.life.data.EntityClasses.Rechnungen Vorgang;
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Vorgang;

        public FinanzvorgangToken(Tokenizer tokenizer) : base(tokenizer)
        {

        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Vorgang";

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => true;


        [Description("Die Vorgangsnummer, die nach der Verarbeitung generiert wurde, z.B. die Rechnungsnummer.")]
        public ZahlToken<int> VorgangNr => new ZahlToken<int>(Vorgang?.ReNr);

        [Description("Gibt die gewünschte Referenznummer aus. Die Art der Nummer geben Sie in Klammern hinter dem Platzhalter an.", "Referenznummer")]
        public ReferenznummernToken<FinanzvorgangToken> Nr { get; private set; }

        [Description("Der Vertrag, dem der Vorgang zugrunde liegt."), DirectoryVisibility(false)]
        public VertragToken? Vertrag
        {
            get
            {
                // No contract number means no contract token; otherwise a new token is built and
                // loaded on every read.
                if (Vorgang?.VertragsNr == null)
                    return null;
                else
                {
                    VertragToken prop = new VertragToken(Tokenizer);
                    // Assumes VertragVersion is set whenever VertragsNr is, since .Value on a null
                    // version throws InvalidOperationException; Wait rethrows load failures
                    // wrapped in an AggregateException.
                    Task.Run(async () => 
                    await prop.LoadData(Vorgang.VertragsNr.Value, Vorgang.VertragVersion.Value))
                        .Wait();
                    return prop;
                }

            }
        }


        [Description("Die Nummer des zugrundeliegenden Vertrags.")]
        public TextToken VertragNr => new TextToken($"{Vorgang?.VertragsNr:D3}" + (Vorgang?.VertragVersion>1?$"-Ä{Vorgang?.VertragVersion-1}":""));

        [Description("Die Debitorennummer des Empfängers.")]
        public ZahlToken<int> DebitorNr => new ZahlToken<int>(Vorgang?.DebitorNr);


        [Description("Das Vorgangsdatum bzw. Rechnungsdatum.")]
        public DatumToken Datum => new DatumToken(Vorgang?.DatumRe, "d");


        [Description("Der Leistungszeitraum.")]
        public ZeitraumToken Leistungszeitraum => new ZeitraumToken(Vorgang?.Leistungszeitraum, "d");


        [Description("Der einleitende Text zum Vorgang, z.B. Rechnungstext.")]
        public TextToken Rechnungstext => new TextToken(Vorgang?.Rechnungstext);

        [Description("Der Fußtext des Vorgangs.")]
        public TextToken Fußtext => new TextToken(Vorgang?.Fußtext);

        [Description("Der Titel des Vorgangs.")]
        public TextToken Titel => new TextToken(Vorgang?.Titel);

        [Description("Der Firmenname des Empfängers.")]
        public FirmennameToken Firmenname => new FirmennameToken(Tokenizer, Vorgang?.Firmenname);

        [Description("Der Personname des Empfängers.")]
        public NameToken Name => new NameToken(Tokenizer, Vorgang?.Personname);

        [Description("Die Anschrift des Empfängers.")]
        public AnschriftToken Anschrift => new AnschriftToken(Tokenizer, Vorgang?.Anschrift);

        [Description("Der Steuernummer des Rechnungsempfängers.")]
        public TextToken SteuerNr => new TextToken(Vorgang?.SteuerNr);

        [Description("Die Umsatzsteueridentifikationsnummer des Rechnungsempfängers.")]
        public TextToken UStIdNr => new TextToken(Vorgang?.UStIdNr);

        [Description("Der Kunde bzw. Rechnungsempfänger. Je nachdem, ob es sich um einen Firmen- oder Privatkunden handelt, stehen unterschiedliche Eigenschaften zur Verfügung.")]
        [LazyLoading]
        public PersonenFirmenTokenBase? Kunde
        {
            get
            {
                // Null only when the record is missing or has neither a company nor a person
                // reference.
                if (Vorgang?.FirmaID == null && Vorgang?.PersonID == null)
                    return null;

                PersonenFirmenTokenBase prop;
                int Id;
                // A company reference wins: when FirmaID and PersonID are both set, the customer
                // is loaded as a KontaktToken by FirmaID.
                if (Vorgang.FirmaID!=null)
                {
                    prop = new KontaktToken(Tokenizer);
                    Id = Vorgang.FirmaID.Value;
                }
                else
                {
                    prop = new PersonenToken(Tokenizer);
                    Id = Vorgang.PersonID.Value;
                }

                // Blocks until the load finishes; each read of Kunde repeats this query.
                Task.Run(async () =>
                await prop.LoadData(Id))
                    .Wait();
                return prop;
            }
        }

        [Description("Die Adresse des Kreditors, also eine der Mandantenadressen. Weitere Daten stehen unter dem Platzhalter #Mandant zur Verfügung.")]
        [LazyLoading]
        public AdresseToken? Lieferant
        {
            get
            {
                // Only the record itself is checked; KreditorAdresseID is passed to
                // AdresseToken.LoadData as it is.
                if (Vorgang == null)
                    return null;
                else
                {
                    AdresseToken prop = new AdresseToken(Tokenizer);
                    Task.Run(async () =>
                    await prop.LoadData(Vorgang.KreditorAdresseID))
                        .Wait();
                    return prop;
                }
            }
        }

        [Description("Die Art des Vorgangs, z.B. Rechnung.")]
        public EnumToken<RechnungArten> Art => new EnumToken<RechnungArten>(Vorgang?.Art);

        [Description("Der Fußtext des Vorgangs.")]
        public DatumToken Fälligkeitsdatum => new DatumToken(Vorgang?.Fälligkeitsdatum, "d");

        [Description("Der Gesamtbetrag der Rechnung als Bruttowert.")]
        public ZahlToken<decimal> GesamtbetragBrutto => new ZahlToken<decimal>(Vorgang?.GesamtbetragBrutto);

        [Description("Der Gesamtbetrag der Rechnung als Nettowert.")]
        public ZahlToken<decimal> GesamtbetragNetto => new ZahlToken<decimal>(Vorgang?.GesamtbetragNetto);

        [Description("Der Berechnungsmodus (Brutto- oder Netto-Ausgangswerte).")]
        public EnumToken<Kalkulationsmodi> Kalkulationsmodus => new EnumToken<Kalkulationsmodi>(Vorgang?.Kalkulationsmodus);

        [Description("Das Konto für den Lastschrifteinzug.")]
        public BankkontoBaseToken LsKonto => new BankkontoBaseToken(Tokenizer, Vorgang?.LsKonto);

        [Description("Der Status des Vorgangs.")]
        public EnumToken<RechnungStatus> Status => new EnumToken<RechnungStatus>(Vorgang?.Status);

        [Description("Die Art, wie die Rechung versendet wird, z.B. Post.")]
        public EnumToken<RechnungVersandarten> Versandart => new EnumToken<RechnungVersandarten>(Vorgang?.Versandart);

        [Description("Datum und Uhrzeit des Drucks.")]
        public DatumToken Druckdatum => new DatumToken(Vorgang?.DatumDruck, "d");

        [Description("Der Status des Drucks.")]
        public EnumToken<RechnungDruckStatus> Druckstatus => new EnumToken<RechnungDruckStatus>(Vorgang?.DruckStatus);

        [Description("Gibt an, ob dieser Vorgang z.B. im Rahmen des DATEV-Exports bereits exportiert wurde.")]
        public BoolToken Exportiert => new BoolToken(Vorgang?.Export.HasValue);

        [Description("Gibt an, inwiefern die Rechung bezahlt wurde, z.B. bezahlt.")]
        public EnumToken<RechnungZahlStatus> ZahlStatus => new EnumToken<RechnungZahlStatus>(Vorgang?.ZahlStatus);

        [Description("Gibt an, wie die Rechung bezahlt wird, z.B. Lastschrift.")]
        public EnumToken<Zahlarten> Zahlungsweise => new EnumToken<Zahlarten>(Vorgang?.Zahlungsbedingung?.Zahlungsweise);

        [Description("Gibt an, welche Zahlungsbedingung vereinbart wurde, z.B. Überweisung 14 Tage.")]
        public TextToken Zahlungsbedingung => new TextToken(Vorgang?.Zahlungsbedingung?.Bezeichnung);


        [Description("Die interne Identifikationsnummer des Vorgangs.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Vorgang?.ID);


        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung."), DirectoryVisibility(false)]
        public TechDatenToken DsInfo => new TechDatenToken(Vorgang?.TechDaten);

        public override async Task LoadData(object PrimaryKey)
        {
            // Each load opens its own context, which is disposed when the method returns.
            await using var db = Tokenizer.NewDataContext();

            // SingleAsync throws when no record or several records have this ID, and the unboxing
            // cast (int)PrimaryKey throws InvalidCastException unless the key is a boxed int.
            Vorgang = await db.Rechnungen
                .OfType<Priletra.life.data.EntityClasses.Rechnungen>()
                .Include(x => x.Zahlungsbedingung)
                .Include(x => x.Referenznummern)
                .Include(x => x.Positionen.Where(p => !p.TechDaten.Geloescht))
                .AsNoTracking()
                .SingleAsync(x => x.ID == (int)PrimaryKey);

            // Built from the freshly loaded reference numbers, so Nr is replaced on each LoadData
            // call.
            Nr = new ReferenznummernToken<FinanzvorgangToken>(Tokenizer, Vorgang.Referenznummern);
        }

        public override string? ToString()
        {
            // Throws regardless of SuppressExceptions, so a template must always address one of
            // the properties.
            throw new NotSupportedException();
        }
    }
}
