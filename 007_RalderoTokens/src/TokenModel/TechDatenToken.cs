/*
 * Exposes a record's technical metadata as child tokens: the archived and deleted flags, the dates
 * of creation, last change, archiving and deletion, and the user abbreviations for each. Each
 * property builds a fresh token from the wrapped TechDatenType on every access, so with no data
 * each one wraps null. It is not a root token and cannot be loaded by key, so it only appears as a
 * child of other tokens, such as DsInfo.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Technische Infos", "DsInfos", "DsInfo")]
public class TechDatenToken : TokenBase
{
    /// <summary>
    /// verwaltet die Datenquelle des Typs
    /// </summary>
    private readonly TechDatenType Data;

    public TechDatenToken(Tokenizer Tokenizer) : base(Tokenizer)
    { }

    /// <summary>
    /// Chains to the tokenizer constructor so the base is set up before Data is assigned.
    /// </summary>
    public TechDatenToken(Tokenizer Tokenizer, TechDatenType TechDaten) : this(Tokenizer)
    {
        Data = TechDaten;
    }

    /// <summary>
    /// Unlike the other constructors, this one calls the parameterless base constructor and passes
    /// no tokenizer.
    /// </summary>
    public TechDatenToken(TechDatenType TechDaten)
    {
        Data = TechDaten;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "TechDaten";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool IsRootToken => false;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [Description("Gibt an, ob der Datensatz archiviert wurde.")]
    public BoolToken IstArchiviert => new(Data?.Archiviert);

    [Description("Gibt an, ob der Datensatz gelöscht wurde.")]
    public BoolToken IstGelöscht => new(Data?.Geloescht);

    /// <summary>
    /// The date tokens get the "d" format and the current Tokenizer.
    /// </summary>
    [Description("Gibt an, wann der Datensatz archiviert wurde.")]
    public DatumToken ArchiviertAm => new(Tokenizer, Data?.ArchiviertDatum, "d");

    [Description("Gibt an, wann der Datensatz erstellt wurde.")]
    public DatumToken ErstelltAm => new(Tokenizer, Data?.ErstelltDatum, "d");

    [Description("Gibt an, wann der Datensatz zuletzt geändert wurde.")]
    public DatumToken LetzteÄnderungAm => new(Tokenizer, Data?.GeaendertDatum, "d");

    [Description("Gibt an, wann der Datensatz gelöscht wurde.")]
    public DatumToken GelöschtAm => new(Tokenizer, Data?.GeloeschtDatum, "d");

    [Description("Gibt das Kürzel des Benutzers an, der den Datensatz archiviert hat.")]
    public TextToken ArchiviertVon => new(Data?.ArchiviertUser);

    [Description("Gibt das Kürzel des Benutzers an, der den Datensatz erstellt hat.")]
    public TextToken ErstelltVon => new(Data?.ErstelltUser);

    [Description("Gibt das Kürzel des Benutzers an, der den Datensatz zuletzt geändert hat.")]
    public TextToken LetzteÄnderungVon => new(Data?.GeaendertUser);

    [Description("Gibt das Kürzel des Benutzers an, der den Datensatz gelöscht hat.")]
    public TextToken GelöschtVon => new(Data?.GeloeschtUser);

    public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

    /// <summary>
    /// Text comes from TechDatenType's own ToString; it is null without data.
    /// </summary>
    public override string ToString() => Data?.ToString();
}
