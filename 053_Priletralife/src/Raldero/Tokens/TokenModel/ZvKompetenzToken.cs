/*
 * Turns one ZvDoubleRow into a token. The header becomes the competence name, and the left and
 * right text sides are sorted into assessment and support need by their Art. The tasks become a
 * list of task tokens, and two flags report whether the two texts are non-blank. Data arrives only
 * through the second constructor, because LoadData is not supported.
 */
using Priletra.life.Ziele;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Stedt eine Kompetenz inkl. Einschätzungen, Aufgabengruppen und Aufgaben
/// </summary>
[DataType("Kompetenz", "Kompetenzen")]
[Category("Dokumentation")]
[Description("Hiermit können Kompetenzen zu Zielvereinbarungen aus Ziele und Kompetenzen abgerufen werden.")]
public class ZvKompetenzToken : TokenBase, ISupportsListToken
{
    /// <summary>
    /// Leaves every token property null, so ToString then returns null.
    /// </summary>
    public ZvKompetenzToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }
    public ZvKompetenzToken(Tokenizer tokenizer, ZvDoubleRow? data) : base(tokenizer)
    {
        Kompetenz = new TextToken(data?.Header);
        // The left side wins if it is an assessment or a heading. Otherwise the right side is used
        // if it is an assessment. Otherwise the left side is used whatever its Art, or null when
        // it is missing. Example: with a support-need left side and a plain right side, the left
        // text fills Einschätzung and also Förderbedarf.
        if (data?.LeftSide is { Art: Types.Enums.LuvTextTypen.Einschätzung or Types.Enums.LuvTextTypen.Überschrift })
        {
            Einschätzung = data.LeftSide.CreateToken(tokenizer).Token;
        }
        else if (data?.RightSide is { Art: Types.Enums.LuvTextTypen.Einschätzung })
        {
            Einschätzung = data.RightSide.CreateToken(tokenizer).Token;
        }
        else
        {
            Einschätzung = data?.LeftSide?.CreateToken(tokenizer).Token;
        }

        // Mirrors the assessment choice, but the fallback takes the right side.
        if (data?.LeftSide is { Art: Types.Enums.LuvTextTypen.Förderbedarf })
        {
            Förderbedarf = data.LeftSide.CreateToken(tokenizer).Token;
        }
        else if (data?.RightSide is { Art: Types.Enums.LuvTextTypen.Förderbedarf })
        {
            Förderbedarf = data.RightSide.CreateToken(tokenizer).Token;
        }
        else
        {
            Förderbedarf = data?.RightSide?.CreateToken(tokenizer).Token;
        }

        // Each task token is cast to ZvAufgabeZustToken. Missing Aufgaben pass a null array to the
        // list.
        Aufgabengruppen = new ListToken<ZvAufgabeZustToken>(Tokenizer, data?.Aufgaben?.Select(x => (ZvAufgabeZustToken)x.CreateToken(tokenizer).Token).ToArray());

        // The flags are false when the token or its value is null, or when the text is whitespace
        // only.
        HatEinschätzung = new BoolToken(!string.IsNullOrWhiteSpace(Einschätzung?.GetPropertyValue()?.ToString()));
        HatFörderbedarf = new BoolToken(!string.IsNullOrWhiteSpace(Förderbedarf?.GetPropertyValue()?.ToString()));
    }
    public override string PrimaryTokenname => "ZvKompetenz";

    public override ReferenceType PrimaryKeyType { get; set; }

    public override bool SupportsLoadData => false;
    public override bool IsRootToken => false;
    public override Task LoadData(object PrimaryKey)
    {
        throw new NotSupportedException();
    }

    [Description("Beinhaltet die Bezeichnung der Kompetenz.")]
    public TextToken Kompetenz { get; set; }

    [Description("Beinhaltet die Einschätzung der Kompetenz.")]
    public TextToken Einschätzung { get; set; }

    [Description("Beinhaltet den Förderbedarf der Kompetenz.")]
    public TextToken Förderbedarf { get; set; }

    [Description("Beinhaltet die Aufgabengruppen (Beteiligte) und die Aufgaben zur Kompetenz.")]
    public ListToken<ZvAufgabeZustToken> Aufgabengruppen { get; set; }

    [Description("Gibt an, ob eine Einschätzung vorhanden ist.")]
    public BoolToken HatEinschätzung { get; set; }
    [Description("Gibt an, ob ein Förderbedarf vorhanden ist.")]
    public BoolToken HatFörderbedarf { get; set; }
    public override string ToString()
    {
        return Kompetenz?.ToString();
    }
    /// <summary>
    /// List entries show the competence name.
    /// </summary>
    public string GetListItemDisplayText()
    {
        return ToString();
    }
}
