/*
 * Token classes expose database records as placeholders for the tokenizer. Each token is built
 * with the tokenizer and receives its key through LoadData. LoadData stores the key, opens a fresh
 * data context, queries without change tracking and caches the result in a private field. Every
 * property getter then builds a new child token from that cached field each time it is read, so a
 * record that was not loaded yields tokens with null values. EmawAuftragToken loads all
 * non-deleted EMAW number rows of an order. ProduktToken picks the product version that is valid
 * on the tokenizer's reference date.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Cash.fints;
using Raldero.tools.extensions.NullOrWhite;
using Raldero.tools.extensions.System.Linq.ArrayList;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel
{
    #region BA_Tokens

    /// <summary>
    /// ExportTokenDocs reads the DataType attribute for the pattern name and the Description
    /// attributes for its text lists.
    /// </summary>
    [DataType("EMAW-Daten (Auftrag)", "Auftrag-EMAW-Daten")]
    [Description("Zusatzangaben im Rahmen der elektronischen Maßnahmeabwicklung der BA.")]
    public class EmawAuftragToken : TokenBase
    {

        #region Constructors

        public EmawAuftragToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        public EmawAuftragToken(Tokenizer Tokenizer, Auftraege Auftrag) : this(Tokenizer)
        {
            this.Auftrag = Auftrag;
        }

        #endregion

        [DontShowInReport]
        public override string PrimaryTokenname => "EmawAuftrag";
        /// <summary>
        /// Auftrag is set only by the second constructor. Data stays null until LoadData has run.
        /// </summary>
        Auftraege Auftrag;
        AuftraegeEmawNummern[] Data;

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Before LoadData, Data is null, so the null-conditional Select passes null to ListToken.
        /// Otherwise each row becomes one MrfToken built from its Massnahmenummer and
        /// VerfahrenszweigNummer.
        /// </summary>
        [Description("Die Maßnahmereferenznummer(n).")]
        public ListToken<MrfToken> Mrf => new ListToken<MrfToken>(Tokenizer, Data?.Select(x => new MrfToken(Tokenizer, x.Massnahme.Massnahmenummer, x.VerfahrenszweigNummer)).ToArray());

        [Description("Die Trägerreferenznummer(n).")]
        public ListToken<TextToken> Trf => new ListToken<TextToken>(Tokenizer, Data?.Select(x => new TextToken($"{x.Traeger.Traegernummer}")).ToArray());

        /// <summary>
        /// When a row has no QuellProvider, a fixed default text is used instead.
        /// </summary>
        [Description("Der/Die Provider für diese Maßnahme.")]
        public ListToken<TextToken> Provider => new ListToken<TextToken>(Tokenizer, Data?.Select(x => new TextToken($"{x.QuellProvider ?? "seltania"}")).ToArray());
        

        /// <summary>
        /// The key is stored first because PrimaryKeyInt, used in the query filter, is derived from
        /// it. Rows flagged as deleted in TechDaten are excluded.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using var db = Tokenizer.NewDataContext();
            
            Data = await db.AuftraegeEmawNummern.AsNoTracking().Where(x => x.AuftragID == PrimaryKeyInt && x.TechDaten.Geloescht == false).ToArrayAsync();
        }

        /// <summary>
        /// The text form is the Mrf list's text, so it follows whatever ListToken produces for a
        /// null or empty list.
        /// </summary>
        public override string ToString() => Mrf?.ToString();

    }


    #endregion

    [DataType("Produkt", "Produkte")]
    [Description("Bietet Zugriff auf Produktdaten.")]
    public class ProduktToken : TokenBase, ISupportsListToken
    {
        #region Constructors

        public ProduktToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        /// <summary>
        /// This constructor only stores the key; Produkt stays null until LoadData is called.
        /// </summary>
        public ProduktToken(Tokenizer Tokenizer,  int ProduktId) : base(Tokenizer) {
            this.PrimaryKey = ProduktId;
        }

        #endregion

        [DontShowInReport]
        public override string PrimaryTokenname => "Produkt";
        Produkte Produkt;

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            // Falls back to today's date when there is no tokenizer.
            DateTime ReferenceDate = Tokenizer?.ReferenceDate ?? DateTime.Today;

            await using var db = Tokenizer.NewDataContext();

            // (int)PrimaryKey requires a boxed int; any other key type throws
            // InvalidCastException. The filtered Include loads only change records not flagged as
            // deleted. If no product matches, Produkt stays null.
            var produkt = await db.Produkte.AsNoTracking().WhereNotDeleted().Include(x => x.Produktgruppe).Include(x => x.ProduktÄnderungen.Where(p => p.TechDaten.Geloescht == false)).FirstOrDefaultAsync(a => a.ID == (int)PrimaryKey);
            
            if (produkt != null)
            {
                // Produktdaten ermitteln
                Produkte originalprodukt = null;

                // A product with OriginalProduktID takes its versions from that original record,
                // loaded with the same filters.
                if (produkt.OriginalProduktID != null)
                {
                    originalprodukt = await db.Produkte.AsNoTracking().WhereNotDeleted().Include(x => x.Produktgruppe).Include(x => x.ProduktÄnderungen.Where(p => p.TechDaten.Geloescht == false)).FirstOrDefaultAsync(a => a.ID == produkt.OriginalProduktID);
                }
                                
                // When there is no original ID, or the original is deleted or missing, the product
                // itself serves as the base.
                originalprodukt ??= produkt;

                // Produktänderungen
                var Versions = originalprodukt.ProduktÄnderungen.Prepend(originalprodukt).OrderBy(x => x.Gültigkeit).ToArray();
                // The versions are the base record followed by its changes, ordered by Gültigkeit.
                // The first range containing ReferenceDate wins. Example: with ranges A then B and
                // a date inside neither, nothing matches and the last one, B, is used. Prepend
                // guarantees at least one element, so Last cannot throw.
                Produkt = Versions.FirstOrDefault(x => x.Gültigkeit.Contains(ReferenceDate)) ?? Versions.Last(); 
            }
        }

        [Description("Die Bezeichnung des Produkts.")]
        public TextToken Bezeichnung => new TextToken(Produkt?.Bezeichnung);

        [Description("Die Kurzbezeichnung des Produkts.")]
        public TextToken Kurzbezeichnung => new TextToken(Produkt?.Kurzbezeichnung);

        [Description("Eine Beschreibung zum Produkt.")]
        public TextToken Beschreibung => new TextToken(Produkt?.Beschreibung);

        [Description("Die Produktgruppe, der das Produkt angehört.")]
        public TextToken Produktgruppe => new TextToken(Produkt?.Produktgruppe?.Bezeichnung);
        
        [Description("Die Produktnummer.")]
        public TextToken Nr => new TextToken(Produkt?.ProduktNr);

        [Description("Die Einheit, in der das Produkt geführt oder abgerechnet wird.")]
        public TextToken Einheit => new TextToken(Produkt?.Einheit);

        [Description("Der hinterlegte Preis des Produkts.")]
        public ZahlToken<decimal> Preis => new ZahlToken<decimal>(Produkt?.Preis, "c");

        [Description("Der Buchungsschlüssel des Produkts für die Finanzbuchhaltung.")]
        public ZahlToken<int> Buchungsschlüssel => new ZahlToken<int>(Produkt?.Buchungsschlüssel);

        [Description("Der Gültigkeitszeitraum des Produkts bzw. der Produktänderung.")]
        public ZeitraumToken Gültigkeit => new ZeitraumToken(Produkt?.Gültigkeit, "d");

        [Description("Gibt an, ob es sich um eine Produktänderung handelt.")]
        public BoolToken IstÄnderung => new BoolToken(Produkt?.IstÄnderung);

        [Description("Das Erlöskonto zur Verbuchung der Umsätze mit diesem Produkt.")]
        [LazyLoading]
        public BuchungskontoToken Erlöskonto => new BuchungskontoToken(this.Tokenizer, Produkt?.Erlöskonto);

        [Description("Das Kostenkonto zur Verbuchung der Kosten durch dieses Produkt.")]
        [LazyLoading]
        public BuchungskontoToken Kostenkonto => new BuchungskontoToken(this.Tokenizer, Produkt?.Kostenkonto);

        [Description("Die dem Produkt zugeordnete Kostenstelle.")]
        public TextToken Kostenstelle => new TextToken(Produkt?.Kostenstelle);

        [Description("Der dem Produkt zugeordnete Kostenträger.")]
        public TextToken Kostenträger => new TextToken(Produkt?.Kostentraeger);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false, new Type[0])]
        public TechDatenToken DsInfo => new TechDatenToken(Tokenizer, Produkt?.TechDaten);

        [Description("Die interne Identifikationsnummer des Produkts.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Produkt?.ID);

        /// <summary>
        /// The token alone has no text. It returns null only when the tokenizer suppresses
        /// exceptions; otherwise, including when there is no tokenizer, it throws and asks for a
        /// sub-placeholder such as .Bezeichnung.
        /// </summary>
        public override string ToString() => (Tokenizer?.SuppressExceptions??false)? null : throw new ArgumentException("Der Produkt-Platzhalter muss erweitert werden (z.B. mit .Bezeichnung).");

        // ISupportsListToken
        public string GetListItemDisplayText() => ToString();
    }

}
