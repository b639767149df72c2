/*
 * Wraps a list of PraktikumToken entries built from Praktika entities and returns them in one of
 * seven orders chosen by DokuEinträgeSortierung. The public constructors hand the tokenizer (and a
 * TnId) to the base list token. CreateInstance goes through the private constructor, which puts an
 * existing list and key straight into internalList and PrimaryKey with no loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der praktischen Tätigkeiten", "Praktische Tätigkeiten", "Praktische Tätigkeit")]
public class PraktikaToken : EntryListToken<PraktikumToken, Praktika>
{
    public PraktikaToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public PraktikaToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// Sets internalList and PrimaryKey directly, so the new instance holds exactly the passed list
    /// and key.
    /// </summary>
    private PraktikaToken(Tokenizer tokenizer, IList<PraktikumToken> data, object primaryKey) : base(tokenizer)
    {
        this.internalList = data;
        this.PrimaryKey = primaryKey;
    }

    /// <inheritdoc />
    [DontShowInReport]
    public override string PrimaryTokenname => "Praktika";

    /// <summary>
    /// Standard returns internalList as stored; Auf/Ab order by EintragId.Number; DatumAuf/DatumAb
    /// by Zeitraum.OriginValue?.Von; ZeitraumAuf/ZeitraumAb by the date part of Zeitraum.Von.
    /// </summary>
    public override IEnumerable<PraktikumToken> SortedList(DokuEinträgeSortierung SortOrder)
    {
        switch (SortOrder)
        {
            case DokuEinträgeSortierung.Standard:
                return internalList;
            case DokuEinträgeSortierung.Auf:
                return internalList.OrderBy(x => x.EintragId.Number);
            case DokuEinträgeSortierung.Ab:
                return internalList.OrderByDescending(x => x.EintragId.Number);
            case DokuEinträgeSortierung.DatumAuf:
                // A missing OriginValue gives a null key, which the default nullable comparer
                // sorts before every date here and after every date in the descending case.
                return internalList.OrderBy(x => x.Zeitraum.OriginValue?.Von);
            case DokuEinträgeSortierung.DatumAb:
                return internalList.OrderByDescending(x => x.Zeitraum.OriginValue?.Von);
            case DokuEinträgeSortierung.ZeitraumAuf:
                return internalList.OrderBy(x => x.Zeitraum.Von.Date).AsEnumerable();
            case DokuEinträgeSortierung.ZeitraumAb:
                return internalList.OrderByDescending(x => x.Zeitraum.Von.Date).AsEnumerable();
        }

        // Any enum value without a case above ends here and throws.
        throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null);
    }

    public override ITokenList<PraktikumToken> CreateInstance(Tokenizer tokenizer, IList<PraktikumToken> data, object primaryKey = null)
    {
        return new PraktikaToken(tokenizer, data, primaryKey);
    }
}
