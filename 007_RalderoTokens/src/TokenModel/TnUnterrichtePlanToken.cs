/*
 * Holds a list of planned lesson tokens and returns it in a requested order. New instances either
 * come from the public constructors or wrap an already built list through CreateInstance. Date-
 * and period-based orders are rejected with NotSupportedException.
 */
using System.Linq.Expressions;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der durchgeführten Unterrichte")]
public class TnUnterrichtePlanToken : EntryListToken<TnUnterrichtPlanToken, Unterrichtsplanung>
{
    public TnUnterrichtePlanToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public TnUnterrichtePlanToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// Wraps an existing list and key directly without loading; it is reached only through
    /// CreateInstance.
    /// </summary>
    private TnUnterrichtePlanToken(Tokenizer tokenizer, IList<TnUnterrichtPlanToken> data, object primaryKey) : base(
        tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport] public override string PrimaryTokenname => "TnUnterrichtePlan";

    /// <summary>
    /// Standard returns the stored list in its stored order. Auf and Ab order by EintragId.Number;
    /// for example, numbers 3, 1, 2 come out as 1, 2, 3 or as 3, 2, 1. All four date and period
    /// options throw as soon as they are selected, before any enumeration happens. Any value
    /// outside the enum throws ArgumentOutOfRangeException.
    /// </summary>
    public override IEnumerable<TnUnterrichtPlanToken> SortedList(Enums.DokuEinträgeSortierung SortOrder)
    {
        return SortOrder switch
        {
            Enums.DokuEinträgeSortierung.Standard => internalList,
            Enums.DokuEinträgeSortierung.Auf => internalList.OrderBy(x => x.EintragId.Number),
            Enums.DokuEinträgeSortierung.Ab => internalList.OrderByDescending(x => x.EintragId.Number),
            Enums.DokuEinträgeSortierung.DatumAuf =>
                throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
            Enums.DokuEinträgeSortierung.DatumAb =>
                throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
            Enums.DokuEinträgeSortierung.ZeitraumAuf =>
                throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
            Enums.DokuEinträgeSortierung.ZeitraumAb =>
                throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
            _ => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null)
        };
    }

    public override ITokenList<TnUnterrichtPlanToken> CreateInstance(Tokenizer tokenizer,
        IList<TnUnterrichtPlanToken> data, object primaryKey = null) =>
        new TnUnterrichtePlanToken(tokenizer, data, primaryKey);
}
