/*
 * Wraps one scored value of an analysis and exposes the text and short code of its points level.
 * The entity is given to the constructor, and LoadData does nothing but return a completed task.
 */
#nullable enable

using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("SSA-Wert", "SSA-Werte")]
[Description("Hiermit können die Bewertungseinträge innerhalb der SSA abgerufen werden.")]
public class ProfilingWertToken : TokenBase
{
    private readonly ProfilingTnWerte? Entry;

    public ProfilingWertToken()
    {
    }

    public ProfilingWertToken(Tokenizer tokenizer)
    {
    }

    public ProfilingWertToken(Tokenizer tokenizer, ProfilingTnWerte wert)
        : this(tokenizer)
    {
        Entry = wert;
    }

    [DontShowInReport]
    public override string? PrimaryTokenname => "ProfilingWert";

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => false;

    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Both text tokens receive null when there is no entry or the entry has no points level.
    /// </summary>
    [Description("Beinhaltet den Textausdruck für den Punktewert.")]
    public TextToken Bewertung => new TextToken(Entry?.Punkte?.Bezeichnung);

    [Description("Beinhaltet das Akronym für den Punktewert.")]
    public TextToken Kürzel => new TextToken(Entry?.Punkte?.Kuerzel);

    public override Task LoadData(object? PrimaryKey)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Prints the short code. When the tokenizer suppresses exceptions it prints nothing, even if a
    /// code exists.
    /// </summary>
    public override string? ToString()
    {
        if (Tokenizer?.SuppressExceptions ?? false)
            return null;

        return Entry?.Punkte?.Kuerzel;
    }
}
