/*
 * Holds a list of held lesson tokens and returns it sorted by ID or by the start of each lesson's
 * time period. CreateInstance builds a new list token around given data and a key through the
 * private constructor, without loading anything.
 */
using System.Linq.Expressions;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der durchgeführten Unterrichte", "durchgeführte Unterrichte", "durchgeführter Unterricht")]
public class TnUnterrichteToken : EntryListToken<TnUnterrichtToken, Unterrichtsdurchführung>
{
    public TnUnterrichteToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public TnUnterrichteToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    private TnUnterrichteToken(Tokenizer tokenizer, IList<TnUnterrichtToken> data, object primaryKey) : base(
        tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport] public override string PrimaryTokenname => "TnUnterrichte";

    /// <summary>
    /// Auf and Ab sort by Id.Number. The Datum and Zeitraum options both sort by the Von value of
    /// Zeit.Zeitraum, so DatumAuf and ZeitraumAuf give identical results, and likewise for the
    /// descending pair. With the default comparer, entries without a Von value come first in
    /// ascending order and last in descending order. Evaluation is deferred until the result is
    /// enumerated.
    /// </summary>
    public override IEnumerable<TnUnterrichtToken> SortedList(Enums.DokuEinträgeSortierung SortOrder)
    {
        return SortOrder switch
        {
            Enums.DokuEinträgeSortierung.Standard => internalList,
            Enums.DokuEinträgeSortierung.Auf => internalList.OrderBy(x => x.Id.Number),
            Enums.DokuEinträgeSortierung.Ab => internalList.OrderByDescending(x => x.Id.Number),
            Enums.DokuEinträgeSortierung.DatumAuf => internalList.OrderBy(x => x.Zeit.Zeitraum.OriginValue?.Von),
            Enums.DokuEinträgeSortierung.DatumAb => internalList.OrderByDescending(
                x => x.Zeit.Zeitraum.OriginValue?.Von),
            Enums.DokuEinträgeSortierung.ZeitraumAuf => internalList.OrderBy(x => x.Zeit.Zeitraum.OriginValue?.Von),
            Enums.DokuEinträgeSortierung.ZeitraumAb => internalList.OrderByDescending(
                x => x.Zeit.Zeitraum.OriginValue?.Von),
            _ => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null)
        };
    }

    public override ITokenList<TnUnterrichtToken> CreateInstance(Tokenizer tokenizer, IList<TnUnterrichtToken> data,
        object primaryKey = null) =>
        new TnUnterrichteToken(tokenizer, data, primaryKey);
}
