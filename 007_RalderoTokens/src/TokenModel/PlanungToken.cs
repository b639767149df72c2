/*
 * Holds a list of PlanungTnToken elements, one per plan, and returns them in the order a report
 * asks for. A private constructor adopts an element list and key that were already built, and
 * CreateInstance exposes that constructor through the ITokenList interface.
 */
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;
using Raldero.Types.Helpers;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der methodisch-didaktischen Planungsschritte", "Planungsschritte", "Planungsschritt")]
public class PlanungToken : EntryListToken<PlanungTnToken, MassnahmeplanungTn>
{
    public PlanungToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public PlanungToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// This passes only the tokenizer to the base and assigns the list and key afterwards, so the
    /// given elements are used as they are rather than going through the TnId constructor.
    /// </summary>
    private PlanungToken(Tokenizer tokenizer, IList<PlanungTnToken> data, object? primaryKey) : base(tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Planung";

    /// <summary>
    /// Auf and Ab sort by entry number, Standard keeps the stored order, and the Datum orders put
    /// null start dates first when ascending. An undefined enum value raises
    /// ArgumentOutOfRangeException with that value attached.
    /// </summary>
    public override IEnumerable<PlanungTnToken> SortedList(DokuEinträgeSortierung SortOrder)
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

    public override ITokenList<PlanungTnToken> CreateInstance(Tokenizer tokenizer, IList<PlanungTnToken> data,
        object? primaryKey = null)
        => new PlanungToken(tokenizer, data, primaryKey);
}
