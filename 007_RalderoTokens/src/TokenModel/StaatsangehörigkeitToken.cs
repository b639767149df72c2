/*
 * Wraps one nationality record as a non-root token that yields its country, validity period and
 * record info, and displays itself as the country adjective; it cannot be loaded by key.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;
[DataType("Staatsangehörigkeit", "Staat")]
public class StaatsangehörigkeitToken : TokenBase, ISupportsListToken
{
    /// <summary>
    /// verwaltet die Datenquelle des Typs
    /// </summary>
    private readonly Staatsangehörigkeiten Staat;

    public StaatsangehörigkeitToken(Tokenizer Tokenizer) : base(Tokenizer)
    { }

    /// <summary>
    /// Only this constructor sets Staat; with the other one every property wraps null.
    /// </summary>
    public StaatsangehörigkeitToken(Tokenizer Tokenizer, Staatsangehörigkeiten DbEntry) : base(Tokenizer) => Staat = DbEntry;

    [DontShowInReport]
    public override string PrimaryTokenname => "Staat";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [Description("Das Land, bei dem die Person staatsangehörig ist.")]
    public LandToken Land => new(Tokenizer, Staat?.LandID);

    [Description("Der Zeitraum, in dem die Staatsangehörigkeit gilt. (zurzeit nicht verwendet)")]
    public ZeitraumToken Zeitraum => new(Staat?.Zeitraum, "d");

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new(Staat?.TechDaten);

    /// <summary>
    /// Loading by key is not supported; SupportsLoadData reports false.
    /// </summary>
    public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

    /// <summary>
    /// Gibt die Staatsangehörigkeit als Zeichenfolge zurück.
    /// </summary>
    /// <returns>Die Staatsangehörigkeit.</returns>
    public override string ToString() => Staat?.Land?.Adjektiv ?? Land?.Adjektiv?.ToString();
    /// <summary>
    /// List entries show the same text as ToString.
    /// </summary>
    public string GetListItemDisplayText() => ToString();
}
