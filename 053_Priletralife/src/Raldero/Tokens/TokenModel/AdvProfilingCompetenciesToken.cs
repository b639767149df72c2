/*
 * Resolves one competency area from an analysis view model that is handed in through the
 * constructor, because LoadData does nothing. GetValue(string) looks the area up in
 * Data.Profilvorlage.Kompetenzen, either by numeric Id or by name. It wraps the match in an
 * AdvProfilingCompetencyToken that shares this token's tokenizer and data. The parameterless
 * GetValue returns only the usage hint.
 */
using Raldero.Tokens;
using Raldero.Types.Attributes;
using Raldero.Tokens.Infrastructure;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel;

[DataType("Kompetenzbereich", "Kompetenzbereiche")]
[Description("Hiermit können Zusammenfassungen zu Kompetenzbereichen abgerufen werden. Wird im Kontext Eigener Seiten verwendet.")]
public class AdvProfilingCompetenciesToken : TokenBase, IStringParameter1<AdvProfilingCompetencyToken>
{
    /// <summary>
    /// Set only by the two-argument constructor; the other constructors leave it null, so
    /// GetValue(string) throws until data is supplied.
    /// </summary>
    private AnalysisViewModel? Data;

    [DontShowInReport]
    public override string PrimaryTokenname => "ProfilingTnCompsAdv";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    public AdvProfilingCompetenciesToken()
    {
    }

    public AdvProfilingCompetenciesToken(Tokenizer? tokenizer) : this(tokenizer, null!)
    {
    }

    public AdvProfilingCompetenciesToken(Tokenizer? tokenizer, AnalysisViewModel? data) : base(tokenizer)
    {
        Data = data;
    }

    public override async Task LoadData(object? UnusedPrimaryKey)
    {
    }

    /// <summary>
    /// Any parameter that parses as a long is treated as an Id, so "12" matches Id 12 even if an
    /// area is named "12". Anything else, such as " Sprache", is trimmed and compared ordinally
    /// (case-sensitive) with each trimmed Bezeichnung. A miss throws ArgumentException.
    /// </summary>
    public AdvProfilingCompetencyToken GetValue(string? Param1)
    {
        if (Data == null)
            throw new ArgumentException("Token must initialized first.");
        if (Param1 == null)
        {
            throw new ArgumentException("Null is not allowed in Param1.");
        }
        if(long.TryParse(Param1, out var Id))
        {
            var item = Data.Profilvorlage.Kompetenzen.FirstOrDefault(k => k.Id == Id) ?? throw new ArgumentException($"Kompetenzbereich-Id {Param1} nicht gefunden");
            return new AdvProfilingCompetencyToken(Tokenizer, Data, item);
        } else
        {
            var item = Data.Profilvorlage.Kompetenzen.FirstOrDefault(k => string.CompareOrdinal(k.Bezeichnung.Trim(), Param1.Trim()) == 0) ?? throw new ArgumentException($"Kompetenzbereich \"{Param1}\" nicht gefunden");
            return new AdvProfilingCompetencyToken(Tokenizer, Data!, item);
        }
    }

    public override string ToString()
    {
        return "Der Platzhalter für die Kompetenzbereiche benötigt als Parameter die interne Kompetenzbereich-Id oder den Namen der Kompetenz.";
    }

    /// <summary>
    /// Returns the hint text from ToString rather than a competency.
    /// </summary>
    public object? GetValue() => ToString();
}
