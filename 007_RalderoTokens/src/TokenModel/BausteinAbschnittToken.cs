/*
 * Exposes one section record of a module as report placeholders. Each public property wraps one
 * field of Entry in a new token on every access, and because every access goes through Entry?., a
 * token without a record yields tokens built from null instead of throwing. The token cannot fetch
 * its own record: BausteinToken.Abschnitte creates these tokens with the record already passed in,
 * and LoadData only throws or does nothing, depending on the tokenizer's SuppressExceptions
 * setting.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel;

[DataType("Abschnitt eines Bausteins")]
[Description("Hiermit können Daten zu Abschnitten einzelner Bausteine abgerufen werden.")]
public class BausteinAbschnittToken : EntityTokenBase<BausteineTnAbschnitte>
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.BausteinTn;
    public BausteinAbschnittToken() { }
    /// <summary>
    /// Passes null as data, and since LoadData never loads a record, every property of such an
    /// instance wraps null.
    /// </summary>
    public BausteinAbschnittToken(Tokenizer tokenizer) : base(tokenizer, null) { }
    public BausteinAbschnittToken(Tokenizer tokenizer, BausteineTnAbschnitte Data) : base(tokenizer, Data) { }

    [DontShowInReport]
    public override string PrimaryTokenname => "BausteineTnA";

    /// <summary>
    /// False here matches LoadData below, which never assigns Entry.
    /// </summary>
    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Beinhaltet die Gliederungsnummer des Abschnitts.")]
    public TextToken Nr => new TextToken(Entry?.Abschnitt);

    [Description("Beinhaltet die Beschriftung des Abschnitts.")]
    public TextToken Name => new TextToken(Entry?.Abschnittsname);
    
    [Description("Der Beginn des Abschnitts, wenn der relative Zeitraum verwendet wird.")]
    public DatumToken Beginn => new DatumToken(Tokenizer, Entry?.Beginn, "d");

    [Description("Beinhaltet den Durchführungszeitraum des Abschnitts.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");

    [Description("Beinhaltet den relativen Durchführungszeitraum des Abschnitts, bezogen auf den Beginn.")]
    public RelativerZeitraumToken RelZeitraum => new RelativerZeitraumToken(Entry?.RelativerZeitraum, "N2");

    [Description("Eine Nummer, die die Reihenfolge der Aufgaben bestimmt.")]
    public ZahlToken<int> Sort => new ZahlToken<int>(Entry?.Reihenfolge);

    [Description("Gibt den Status des Abschnitts aus.")]
    public EnumToken<LehrplanAbschnittStatus> Status => new EnumToken<LehrplanAbschnittStatus>(Entry?.Status);

    [Description("Enthält eine Bewertung bzw. Einschätzung.")]
    public TextToken Bewertung => new TextToken(Entry?.Bewertung);
    
    [Description("Enthält den Bezug zum Ausbildungsrahmenplan.")]
    public TextToken BezugARP => new TextToken(Entry?.BezugARP);
    
    [Description("Enthält den Bezug zum Rahmenlehrplan.")]
    public TextToken BezugRLP => new TextToken(Entry?.BezugRLP);
    
    [Description("Gibt die Kategorie aus.")]
    public TextToken Kategorie => new TextToken(Entry?.Kategorie);
    
    [Description("Enthält die angewendeten Methoden.")]
    public TextToken Methoden => new TextToken(Entry?.Methode);
    
    [Description("Enthält das Thema bzw. die Lerninhalte im Abschnitt.")]
    public TextToken Thema => new TextToken(Entry?.Thema);
    
    
    [Description("Die interne Identifikationsnummer des Eintrags.")]
    [DirectoryVisibility(false, false)] 
    public override ZahlToken<int> Id => new ZahlToken<int>(Entry?.ID);
    
    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public override TechDatenToken DsInfo { get => new TechDatenToken(Entry?.TechDaten); }

    /// <summary>
    /// With SuppressExceptions set, this returns an already completed task and leaves Entry and
    /// PrimaryKey unchanged; otherwise NotSupportedException is thrown directly, before any task is
    /// returned, because the method is not async.
    /// </summary>
    public override Task LoadData(object PrimaryKey)
    {
        if (!Tokenizer.SuppressExceptions)
        {
            throw new NotSupportedException();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Yields the section's label, or null when no record is set, so the token on its own stands
    /// for its Abschnittsname.
    /// </summary>
    public override string ToString()
    {
        return Entry?.Abschnittsname;
    }

}
