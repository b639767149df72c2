/*
 * Exposes one content section of a lesson plan (UnterrichteInhalte) to reports. Field values,
 * including its Kompetenz, are wrapped in fresh tokens on every access. LoadData fetches the row
 * and its Kompetenz by integer ID in its own short-lived data context. The token cannot be printed
 * directly and must be expanded to a member.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Unterrichtsinhalt", "Unterrichtsinhalte")]
[Description("Hiermit können Daten zu Unterrichtsinhalt abgerufen werden.")]
public class UnterrichteInhaltToken : EntityTokenBase<UnterrichteInhalte>
{
    public UnterrichteInhaltToken()
    {
    }

    public UnterrichteInhaltToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public UnterrichteInhaltToken(Tokenizer tokenizer, UnterrichteInhalte DbEntry) : base(tokenizer, DbEntry)
    {
    }

    [DontShowInReport] public override string PrimaryTokenname => "UInhalt";

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport] public override bool SupportsLoadData => false;

    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Gibt den aktuellen Status des Inhaltselements an.")]
    public EnumToken<Raldero.Types.Enums.LehrplanAbschnittStatus> Status =>
        new(Entry?.Status);

    [Description("Beinhaltet den Abschnitt.")]
    public TextToken Abschnitt => new(Entry?.Abschnitt);

    [Description("Gibt einen Namen für den Abschnitt aus.")]
    public TextToken Abschnittsname => new(Entry?.Abschnittsname);

    /// <summary>
    /// Depends on Kompetenz having been loaded with the entry; LoadData includes it for that
    /// reason.
    /// </summary>
    [Description("Beinhaltet die Basiskompetenz bzw. Qualifizierungssequenz.")]
    public KompetenzToken Kompetenz => new(Tokenizer, Entry?.Kompetenz);

    [Description("Der Bezug zum Ausbildungsrahmenplan.")]
    public TextToken BezugARP => new(Entry?.BezugARP);

    [Description("Der Bezug zum Rahmenlehrplan.")]
    public TextToken BezugRLP => new(Entry?.BezugRLP);

    [Description("Die übergeordnete Kategorie dieses Inhaltselements.")]
    public TextToken Kategorie => new(Entry?.Kategorie);

    [Description("Das Thema des Inhaltselements.")]
    public TextToken Thema => new(Entry?.Thema);

    [Description("Die Unterrichtsmethode.")]
    public TextToken Methode => new(Entry?.Methode);

    [Description("Der Zeitrahmen.")]
    public RelativerZeitraumToken Zeitraum => new(Entry?.Zeitraum);

    /// <summary>
    /// Wraps the stored ordering number; Id wraps the row's own ID instead.
    /// </summary>
    [Description("Eine Nummer zur Sortierung der Inhalte.")]
    public ZahlToken<int> Reihenfolge => new(Entry?.Reihenfolge);

    [Description("Die interne Id für diesen Datensatz.")]
    public override ZahlToken<int> Id => new(Entry?.ID);

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public override TechDatenToken DsInfo =>
        new(Entry?.TechDaten);

    /// <summary>
    /// PrimaryKey must be a boxed int, because unboxing any other numeric type throws
    /// InvalidCastException. The key is stored before the query runs, so a failed query leaves the
    /// new key next to the previous Entry. SingleAsync throws when no row or more than one row
    /// matches. Kompetenz is included because the context is disposed when the method returns, so
    /// the related data must already be loaded at that point.
    /// </summary>
    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;
        await using var db = Tokenizer.NewDataContext();
        var result = await db.UnterrichteInhalte.OfType<UnterrichteInhalte>()
            .Include(x => x.Kompetenz)
            .SingleAsync(x => x.ID == (int)PrimaryKey);
        Entry = result;
    }

    /// <summary>
    /// Null when exceptions are suppressed; otherwise throws, requiring expansion such as .Status.
    /// </summary>
    public override string ToString()
    {
        if (Tokenizer?.SuppressExceptions ?? false) return null;
        throw new ArgumentException("Der Inhalt-Platzhalter muss erweitert werden, z.B. mit .Status.");
    }
}
