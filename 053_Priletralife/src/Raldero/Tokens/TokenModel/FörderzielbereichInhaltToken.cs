/*
 * Wraps one FörderzielbereichViewModel entry as a token and fills its relevance, area, content,
 * completion flag and period in the constructor. It derives from the area token but gets its
 * values only from that constructor. It never loads data and prints as its content text.
 */
#nullable enable

using System;
using System.Threading.Tasks;
using Raldero.Types.Attributes;
using Priletra.life.Ziele;

namespace Raldero.Tokens.TokenModel;

[DataType("Förderzielbereich-Inhalt", "Förderzielbereich-Inhalte")]
[Description("Hiermit kann der Inhalt eines Förderzielbereichs abgerufen werden.")]
public class FörderzielbereichInhaltToken : FörderzielbereichToken
{
    public FörderzielbereichInhaltToken(Tokenizer tokenizer)
        : base(tokenizer)
    {
    }

    /// <summary>
    /// Chains to the tokenizer-only constructor, which sets none of these properties, and then
    /// fills them from the view model. Bereich is the inherited property; the others are declared
    /// again in this class.
    /// </summary>
    public FörderzielbereichInhaltToken(Tokenizer tokenizer, FörderzielbereichViewModel item)
        : this(tokenizer)
    {
        IstRelevant = new BoolToken(item.IsSelected);
        Bereich = new TextToken(item.Bereich);
        Inhalt = new TextToken(item.Inhalt);
        IstAbgeschlossen = new BoolToken(item.IsCompleted);
        Zeitraum = new ZeitraumToken(item.Zeitraum, "d");
    }

    [Description("Gibt an, ob der Inhalt des Förderzielbereichs relevant ist.")]
    public BoolToken? IstRelevant { get; set; }

    [Description("Beinhaltet den Inhalt des Förderzielbereichs.")]
    public TextToken? Inhalt { get; set; }

    [Description("Gibt an, ob der Inhalt des Förderzielbereichs abgeschlossen ist.")]
    public BoolToken? IstAbgeschlossen { get; set; }

    [Description("Beinhaltet den Zeitraum des Förderzielbereichs.")]
    public ZeitraumToken? Zeitraum { get; set; }

    [DontShowInReport]
    public override string PrimaryTokenname => "ZvFörderzielbereichInhalt";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    public override Task LoadData(object? PrimaryKey) { throw new NotSupportedException(); }

    /// <summary>
    /// Prints the content text instead of the area name that the base class prints. Returns null
    /// when Inhalt is unset.
    /// </summary>
    public override string? ToString() => Inhalt?.ToString();

    public string? GetListItemDisplayText() => ToString();
}
