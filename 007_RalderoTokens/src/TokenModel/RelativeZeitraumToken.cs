/*
 * Represents a relative period, meaning a number with a unit, and renders it as a formatted number
 * followed by the unit's short name. It can be built from an existing period value or from a
 * separate value and unit. It keeps a default numeric format, which is N2 unless another is given.
 * Templates can pass a format string as a parameter through IParameterized, or read Wert and
 * Einheit as separate tokens.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Hiermit kann ein relativer Zeitraum, also nur eine Zahl mit einer Einheit, abgerufen werden.
/// </summary>
[TokenDatatype("Zeitraum")]
[TokenDescription("Ein Angabe, die aus ein Von- und einem Bis-Datum besteht. Es stehen als Parameter alle Formatierungsoptionen des Typs \"Datums-/Uhrzeitangabe\" zur Verfügung.")]
public class RelativeZeitraumToken : TokenBase, IParameterized<string, string>
{
    private RelativerZeitraumType Zeitraum;
    /// <summary>
    /// A standard .NET numeric format string; N2 gives two decimals with group separators.
    /// </summary>
    private string DefaultFormat = "N2";

    public RelativeZeitraumToken() { }

    public RelativeZeitraumToken(Tokenizer Tokenizer) : base(Tokenizer)
    { }

    public RelativeZeitraumToken(RelativerZeitraumType Zeitraum, string DefaultFormat = "N2") : this()
    {
        this.Zeitraum = Zeitraum;
        this.DefaultFormat = DefaultFormat;
    }

    public RelativeZeitraumToken(Tokenizer Tokenizer, RelativerZeitraumType Zeitraum, string DefaultFormat = "N2") : this(Tokenizer)
    {
        this.Zeitraum = Zeitraum;
        this.DefaultFormat = DefaultFormat;
    }

    public RelativeZeitraumToken(Tokenizer Tokenizer, double? Value, ZeitraumEinheiten2? Unit, string DefaultFormat = "N2") : this(Tokenizer)
    {
        // The unit is stored as its int value, and a null unit stays null.
        Zeitraum = new RelativerZeitraumType
        {
            Wert = Value,
            Einheit = Unit.HasValue ? (int)Unit : null
        };
        this.DefaultFormat = DefaultFormat;
    }

    #region Tokendefinitionen
    [DontShowInReport]
    public override string PrimaryTokenname => "RelZeitraum";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType => ReferenceType.None;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    public override Task LoadData(int ID)
        => throw new System.NotSupportedException();

    /// <summary>
    /// Untyped access renders with the default format.
    /// </summary>
    object IParameterized.GetValue() => GetValue(null);

    /// <summary>
    /// A blank or whitespace format falls back to DefaultFormat. For example, Wert 1.5 with N2
    /// gives "1.50" in an English culture, followed by a space and the unit's short name. A null
    /// Wert still yields the space and the unit, and a null Einheit is treated as enum value 0.
    /// </summary>
    public string GetValue(string Format)
    {
        if (Zeitraum == null) return string.Empty;
        if (string.IsNullOrWhiteSpace(Format)) Format = null;
        return Zeitraum.Wert?.ToString(Format ?? DefaultFormat) + " " + Raldero.Infrastructure.EnumHelper<ZeitraumEinheiten2>.GetShortName((ZeitraumEinheiten2)Zeitraum.Einheit.GetValueOrDefault());
    }

    [TokenDescription("Der Wert des relativen Zeitraums.")]
    public ZahlToken<double> Wert => new ZahlToken<double>(Zeitraum?.Wert, DefaultFormat);

    [TokenDescription("Die Einheit, in der der Wert dargestellt ist.")]
    public EnumToken<ZeitraumEinheiten2> Einheit => new EnumToken<ZeitraumEinheiten2>(Zeitraum?.Einheit);
    #endregion

    /// <summary>
    /// Uses the period type's own text rather than GetValue, so DefaultFormat has no effect here.
    /// </summary>
    public override string ToString() => Zeitraum?.ToString();
}
