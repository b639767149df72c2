/*
 * Wraps one module record and its sections as report placeholders, and unlike the section token it
 * can load its own record by primary key. LoadData stores the key, opens a fresh data context,
 * reads the module without change tracking together with its non-deleted sections, and disposes
 * the context again. The properties then read from Entry, and Abschnitte turns the sections into
 * BausteinAbschnittToken instances sorted by Reihenfolge. Using the token itself as text is
 * treated as an error, so a template has to name a property.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Baustein/Abschnitt")]
[Description("Hiermit können Daten zu Bausteinen und Abschnitten abrufen.")]
public class BausteinToken : EntityTokenBase<BausteineTn>
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.BausteinTn;

		public BausteinToken() { }
    public BausteinToken(Tokenizer tokenizer) : base(tokenizer, null) { }
    public BausteinToken(Tokenizer tokenizer, BausteineTn Data) : base(tokenizer, Data) { }

    [DontShowInReport]
    public override string PrimaryTokenname => "BausteinTn";

    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Beinhaltet den Namen des Bausteins/Abschnitts.")]
    public ListToken<BausteinAbschnittToken> Abschnitte =>
        new(Tokenizer, Entry?.Abschnitte
            .Where(x => !x.TechDaten.Geloescht)
            .OrderBy(x => x.Reihenfolge)
            .Select(x => new BausteinAbschnittToken(Tokenizer, x)).ToArray());
    
    [Description("Beinhaltet den Namen des Bausteins/Abschnitts.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);
    
    [Description("Beinhaltet die Bemerkungen zum Baustein/Abschnitt.")]
    public TextToken Bemerkungen => new TextToken(Entry?.Bemerkungen);
    
    [Description("Gibt an, ob der Betrieb beteiligt ist oder nicht.")]
    public BoolToken BetBetrieb => new BoolToken(Entry?.BeteiligtBetrieb);

    [Description("Gibt an, ob die Schule beteiligt ist oder nicht.")]
    public BoolToken BetSchule => new BoolToken(Entry?.BeteiligtSchule);
    
    [Description("Gibt an, ob der Träger beteiligt ist oder nicht.")]
    public BoolToken BetTraeger => new BoolToken(Entry?.BeteiligtTraeger);

    [Description("Die Teilnahmenummer für das Zertifikat.")]
    public TextToken TnNr => new TextToken(Entry?.TnNr);

    [Description("Gibt den Zeitraum des Planungsschritts an.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");

    [Description("Gibt an, welche Art von Teilnahmebescheinigung ausgegeben wird.")]
    public ZahlToken<int> Wertung => new ZahlToken<int>(int.TryParse(Entry?.Wertung, out var w) ? w : null);

    [Description("Eine Nummer, die die Reihenfolge der Aufgaben bestimmt.")]
    public ZahlToken<int> Sort => new ZahlToken<int>(Entry?.Reihenfolge);
    
    [Description("Die interne Identifikationsnummer des Eintrags.")]
    [DirectoryVisibility(false, false)] 
    public override ZahlToken<int> Id => new ZahlToken<int>(Entry?.ID);
    
    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public override TechDatenToken DsInfo { get => new TechDatenToken(Entry?.TechDaten); }

    public override async Task LoadData(object PrimaryKey)
    {
        // PrimaryKey is stored before the query, so it stays set even when the lookup throws.
        this.PrimaryKey = PrimaryKey;

        QlDataContext db = Tokenizer.NewDataContext();
        // The finally block disposes the context on success and on failure alike.
        try
        {
            // SingleAsync throws when no row or more than one row matches. AsNoTracking leaves the
            // entity detached, so it can still be read after the context is disposed. The filtered
            // Include loads only sections not marked as deleted.
            Entry = await db.BausteineTn.AsNoTracking().Include(x => x.Abschnitte.Where(a => !a.TechDaten.Geloescht)).SingleAsync(x => x.ID == PrimaryKeyInt);
        }
        finally
        {
            if (db != null)
            {
                await db.DisposeAsync();
            }
        }
    }

    public override string ToString()
    {
        // A null Tokenizer makes this comparison false, which also leads to the exception below.
        if (Tokenizer?.SuppressExceptions == true)
        {
            return null;
        }

        // The module token has no text of its own, so using it without a property fails with a
        // hint such as .Bezeichnung.
        throw new ArgumentException("Der Baustein-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
    }
}
