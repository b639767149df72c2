/*
 * Lists the strengths/weaknesses analyses as ProfilingTnToken items. It supplies the orderings and
 * the factory that the list base class calls. Only the stored order and ordering by entry number
 * are supported; date and period orderings throw.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der Stärken-/Schwächenanalysen", "Stärken-/Schwächenanalysen", "Stärken-/Schwächenanalyse")]
[Description("Hiermit können die Stärken-Schwächen-Analysen abrufen.")]
public class ProfilingToken : EntryListToken<ProfilingTnToken, ProfilingTn>, IExternalProfilingToken
{
    public ProfilingToken(Tokenizer Tokenizer)
        : base(Tokenizer)
    {
    }

    public ProfilingToken(Tokenizer Tokenizer, int TnId)
        : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// Used by CreateInstance to set the item list and key directly, instead of taking a
    /// participant ID.
    /// </summary>
    private ProfilingToken(Tokenizer tokenizer, IList<ProfilingTnToken> data, object? primaryKey)
        : base(tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Profiling";

    /// <summary>
    /// Standard returns internalList as stored, and Auf and Ab order by EintragId.Number ascending
    /// or descending. The date and period variants raise NotSupportedException, and any value
    /// outside the enum raises ArgumentOutOfRangeException.
    /// </summary>
    public override IEnumerable<ProfilingTnToken> SortedList(DokuEinträgeSortierung SortOrder)
    {
        return SortOrder switch
        {
            DokuEinträgeSortierung.Standard => internalList,
            DokuEinträgeSortierung.Auf => internalList.OrderBy(x => x.EintragId.Number),
            DokuEinträgeSortierung.Ab => internalList.OrderByDescending(x => x.EintragId.Number),
            DokuEinträgeSortierung.DatumAuf => throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
            DokuEinträgeSortierung.DatumAb => throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
            DokuEinträgeSortierung.ZeitraumAuf => throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
            DokuEinträgeSortierung.ZeitraumAb => throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
            _ => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null),
        };
    }

    public override ITokenList<ProfilingTnToken> CreateInstance(Tokenizer tokenizer, IList<ProfilingTnToken> data, object? primaryKey = null) =>
        new ProfilingToken(tokenizer, data, primaryKey);

    /// <summary>
    /// Explicit implementation, so code holding the token as IExternalToken reads the same
    /// PrimaryKey as the class exposes.
    /// </summary>
    object? IExternalToken.PrimaryKey => this.PrimaryKey;
}
