using System.ComponentModel;
using Raldero.Tokens.Attributes;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Repräsentiert einen booleschen Wert als Token.
/// </summary>
[DataType("Ja/Nein-Wert", typeof(Boolean))]
[Description("""
             Ein boolescher Wert, der Ja, Nein oder Unbestimmt sein kann.
             Als Parameter können auszugebende Ausdrücke angegeben werden.
             Einsatz: .Eigenschaft("Ja-Wert"; "Nein-Wert"; "Unbestimmt-Wert")
             z.B. #Tn.EmawAktiv("EMAW"; "kein EMAW"; "fraglich")
             """)]
public class BoolToken : PrimitiveTokenBase, IStringParameter3<string>, IStringParameter0, ISupportsListToken
{
    /// <inheritdoc />
    [DontShowInReport]
    public override string PrimaryTokenname => "Bool";

    /// <inheritdoc />
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    /// <inheritdoc />
    [DontShowInReport]
    public override bool SupportsLoadData => false;

    /// <inheritdoc />
    [DontShowInReport]
    public override Type PropertyType => typeof(bool?);

    /// <inheritdoc />
    public override object? GetPropertyValue() => Value;

    /// <summary>
    /// Der Wert als boolescher Wert.
    /// </summary>
    /// <value></value>
    private bool? Value { get; }

    /// <inheritdoc />
    public override Task LoadData(object ID)
    {
        // The value is fixed at construction, so a bool token can never be loaded by ID.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Gets the string representation of the boolean value,
    /// optionally using provided formatting strings.
    /// </summary>
    /// <param name="Param1">String to use if value is true.</param>
    /// <param name="Param2">String to use if value is false.</param>
    /// <param name="Param3">String to use if value is null (optional).</param>
    public string GetValue(string? Param1, string? Param2, string? Param3)
    {
        // With no parameters the token uses its default wording from ToString.
        if (Param1 == null)
            return ToString()!;

        // A single parameter is read as "yes|no|unknown". E.g. "EMAW|kein EMAW" gives "kein EMAW"
        // for both false and null. Just "EMAW" gives an empty string for false and null.
        bool isAuto = Param2 == null;
        var split = isAuto ? Param1.Split('|') : null;
        string valueTrue = isAuto ? split![0] : Param1;
        string valueFalse = isAuto ? (split!.Length > 1 ? split[1] : string.Empty) : Param2!;
        // With separate parameters, a missing third one makes null print the same as false.
        string valueNull = isAuto ? (split!.Length > 2 ? split[2] : valueFalse) : Param3 ?? Param2!;

        return Value.HasValue ? (Value.Value ? valueTrue : valueFalse) : valueNull;
    }

    /// <inheritdoc />
    [DontShowInReport]
    private readonly string[] DefaultFormat = ["ja", "nein", "keine Angabe"];

    /// <summary>
    /// Creates a new instance of the BoolToken class.
    /// </summary>
    public BoolToken()
    {
    }

    /// <summary>
    /// Creates a new instance of the BoolToken class with the specified boolean value and default format settings.
    /// </summary>
    /// <param name="value">The boolean value to be represented by the token. Can be <see langword="true"/>, <see langword="false"/>, or <see langword="null"/>.</param>
    /// <param name="defaultFormat">An array of strings that defines the default formatting for the token's boolean value. If not specified, a default
    /// format is applied.</param>
    public BoolToken(bool? value, string[]? defaultFormat = null)
    {
        // A custom format replaces the defaults entry by entry; any positions it lacks fall back
        // to "ja", "nein" and "keine Angabe" in ToString.
        Value = value;
        if (defaultFormat != null)
            DefaultFormat = defaultFormat;
    }

    /// <summary>
    /// Returns a string representation of the current value using default format arguments.
    /// </summary>
    /// <returns>A string that represents the current value as a boolean, formatted using optional default arguments such as
    /// "ja", "nein", and "keine Angabe".</returns>
    public override string ToString()
    {
        // Always passes three non-null strings, so the explicit-parameter path is used and no '|'
        // splitting happens here.
        return GetValue(
            TryGetDefaultParameter(0) ?? "ja",
            TryGetDefaultParameter(1) ?? "nein",
            TryGetDefaultParameter(2) ?? "keine Angabe");
    }

    private string? TryGetDefaultParameter(int index)
    {
        // An out-of-range index returns null so that the caller can supply its fixed fallback.
        if (index < 0 || index >= DefaultFormat.Length)
            return null;

        return DefaultFormat[index];
    }

    /// <inheritdoc />
    public string GetListItemDisplayText()
    {
        return ToString();
    }
}
