/*
 * Wraps a single rating value from an analysis and exposes its points label and points
 * abbreviation as text tokens. Plain text output gives the abbreviation.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Repräsentiert die Bewertung in einer SSA
/// </summary>
[TokenDatatype("SSA-Wert", "SSA-Werte")]
[TokenDescription("Hiermit können die Bewertungseinträge innerhalb der SSA abgerufen werden.")]
public class ProfilingWertToken : TokenBase
{
    private readonly ProfilingTnWerte Entry;
    private readonly ProfilingTnFormulare Form;

    public ProfilingWertToken() { }

    public ProfilingWertToken(Tokenizer tokenizer)
    { }

    public ProfilingWertToken(Tokenizer tokenizer, ProfilingTnWerte wert) : this(tokenizer)
    {
        Entry = wert;
    }

	#region Tokendefinitionen
	[DontShowInReport]
	public override string PrimaryTokenname => "ProfilingWert";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType => ReferenceType.None;

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    [TokenDescription("Beinhaltet den Textausdruck für den Punktewert.")]
    public TextToken Bewertung => new TextToken(Entry?.Punkte?.Bezeichnung);

    [TokenDescription("Beinhaltet das Akronym für den Punktewert.")]
    public TextToken Kürzel => new TextToken(Entry?.Punkte?.Kuerzel);

    /// <summary>
    /// There is nothing to load, so this completes at once, which matches SupportsLoadData being
    /// false.
    /// </summary>
    public override Task LoadData(int PrimaryKey) => Task.CompletedTask;
	#endregion
    /// <summary>
    /// When the tokenizer suppresses exceptions, this returns null instead of the abbreviation.
    /// Otherwise it returns Kuerzel, or null when the value or its points are missing.
    /// </summary>
    public override string ToString()
        => Tokenizer?.SuppressExceptions ?? false ? null : Entry?.Punkte?.Kuerzel;
}
