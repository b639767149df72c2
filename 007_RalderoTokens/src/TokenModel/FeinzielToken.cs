/*
 * Exposes one Feinziele record to the placeholder system, with each property wrapping one field of
 * the current Entry in a text, enum, period, competence or list token. Every property reads Entry
 * through the null-conditional operator, so a token without a record yields wrappers built from
 * null. SupportsLoadData is false and the token is not a root token, so its data comes only from
 * the constructor that takes a record.
 */
using Raldero.Tokens.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helpers;

namespace Raldero.Tokens.TokenModel;

[DataType("Feinziel")]
[Description("Hiermit können Daten zu Feinzielen abgerufen werden.")]
public class FeinzielToken : EntryTokenBase<Feinziele>
{
    public FeinzielToken()
    {
    }

    public FeinzielToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public FeinzielToken(Tokenizer tokenizer, Feinziele? Feinziel) : base(tokenizer, Feinziel)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Feinziel";

    /// <summary>
    /// The key reported for an entry is its TeilnahmeverlaufID, not the record's own ID, so all
    /// targets of one Teilnahmeverlauf report the same key.
    /// </summary>
    public override long RequestPrimaryKey(Feinziele Entry)
        => Entry.TeilnahmeverlaufID;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;


    [Description("Die Bezeichnung bzw. der Name des Feinziels.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Name);


    [Description("Gibt den aktuellen Status des Eintrags des Feinziels an.")]
    public EnumToken<FeinzielStatus> Status => new EnumToken<FeinzielStatus>(Entry?.Status);


    [Description("Beinhaltet das Ergebnis der Zielerreichung.")]
    public TextToken Ergebnis => new TextToken(Entry?.Ergebnis);


    [Description("Gibt den Zeitraum für das Ziel an.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");


    [Description("Beinhaltet die Basiskompetenz bzw. Qualifizierungssequenz.")]
    public KompetenzToken Kompetenz => new KompetenzToken(Tokenizer, Entry?.Kompetenz);

    [Description("Die Art der Kontrolle.")]
    public TextToken Kontrolle => new TextToken(Entry?.Kontrolle);

    [Description("Eine genauere Beschreibung des zu erreichenden Ziels.")]
    public TextToken Beschreibung => new TextToken(Entry?.Ziel);


    [Description("Die internen Bemerkungen zum Ziel.")]
    public TextToken Bemerkungen => new TextToken(Entry?.Bemerkungen);


    [Description("Die zur Erreichung des Ziels notwendigen Aufgaben aller Beteiligten.")]
    public ListToken<FeinzielAufgabeToken> Aufgaben
        => new ListToken<FeinzielAufgabeToken>(Tokenizer,
            Entry?.Aufgaben.Select(x => new FeinzielAufgabeToken(Tokenizer, x)).ToArray());

    /// <summary>
    /// Using this token directly as text is treated as an error, because a member such as .Ziel
    /// must follow it. When SuppressExceptions is set it renders null; otherwise it throws, and a
    /// null Tokenizer also throws.
    /// </summary>
    public override string ToString()
        => Tokenizer?.SuppressExceptions == true
            ? null
            : throw new ArgumentException("Der " + "Feinziel" + "-Platzhalter muss erweitert werden, z.B. mit .Ziel.");
}
