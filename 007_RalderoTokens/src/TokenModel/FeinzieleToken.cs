/*
 * Holds a list of FeinzielToken elements and returns them in the order a report asks for. A
 * private constructor adopts an element list and key that were already built, and CreateInstance
 * exposes that constructor through the ITokenList interface.
 */
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;
using Raldero.Types.Helpers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der Feinziele", "Feinziele", "Feinziel")]
public class FeinzieleToken : EntryListToken<FeinzielToken, Feinziele>
{
    public FeinzieleToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public FeinzieleToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// This passes only the tokenizer to the base and then assigns the list and key directly, so
    /// the given elements are used as they are rather than going through the TnId constructor.
    /// </summary>
    private FeinzieleToken(Tokenizer tokenizer, IList<FeinzielToken> data, object? primaryKey) : base(tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Feinziele";

    /// <summary>
    /// Standard returns the list as stored. The Datum orders compare the nullable Von of the raw
    /// period, and a null sorts before any date ascending and after any date descending. The
    /// Zeitraum orders compare the date part of the period token's Von. Any undefined enum value
    /// throws.
    /// </summary>
    public override IEnumerable<FeinzielToken> SortedList(DokuEinträgeSortierung SortOrder)
        => SortOrder switch
        {
            DokuEinträgeSortierung.Standard => internalList,
            DokuEinträgeSortierung.Auf => internalList.OrderBy(x => x.EintragId.Number),
            DokuEinträgeSortierung.Ab => internalList.OrderByDescending(x => x.EintragId.Number),
            DokuEinträgeSortierung.DatumAuf => internalList.OrderBy(x => x.Zeitraum.OriginValue?.Von),
            DokuEinträgeSortierung.DatumAb => internalList.OrderByDescending(x => x.Zeitraum.OriginValue?.Von),
            DokuEinträgeSortierung.ZeitraumAuf => internalList.OrderBy(x => x.Zeitraum.Von.Date).AsEnumerable(),
            DokuEinträgeSortierung.ZeitraumAb => internalList.OrderByDescending(x => x.Zeitraum.Von.Date)
                .AsEnumerable(),
            _ => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null),
        };

    public override ITokenList<FeinzielToken> CreateInstance(Tokenizer tokenizer, IList<FeinzielToken> data,
        object? primaryKey = null)
        => new FeinzieleToken(tokenizer, data, primaryKey);
}
