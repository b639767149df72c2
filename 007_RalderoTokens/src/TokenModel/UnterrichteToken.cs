/*
 * Holds a list of lesson tokens keyed by a Tn ID passed through to the base list type.
 * CreateInstance builds a new list token around given data and a key without loading anything.
 */
using System.Linq.Expressions;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste von Unterrichten")]
public class UnterrichteToken : EntityListToken<UnterrichtToken, Unterrichte>
{
    public UnterrichteToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public UnterrichteToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    {
    }

    /// <summary>
    /// Wraps supplied tokens and key directly; it is used only by CreateInstance.
    /// </summary>
    private UnterrichteToken(Tokenizer tokenizer, IList<UnterrichtToken> data, object primaryKey) : base(
        tokenizer)
    {
        internalList = data;
        PrimaryKey = primaryKey;
    }

    [DontShowInReport] public override string PrimaryTokenname => "Unterricht";
  
    /// <summary>
    /// Produces a new list over the given data and key, for example a filtered or reordered
    /// selection.
    /// </summary>
    public override ITokenList<UnterrichtToken> CreateInstance(Tokenizer tokenizer, IList<UnterrichtToken> data,
        object primaryKey = null) =>
        new UnterrichteToken(Tokenizer, data, primaryKey);
}
