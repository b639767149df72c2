/*
 * A token list is an IList of TokenBase-derived tokens that also exposes untyped GetValue and
 * builds new lists through CreateInstance.
 */
using System.Collections.Generic;
using Raldero.Tokens.TokenModel;

namespace Raldero.Tokens
{
    public interface ITokenList : IStringParameter0 { }

    public interface ITokenList<TToken> : ITokenList, IList<TToken> where TToken: TokenBase
    {
        ITokenList<TToken> CreateInstance(Tokenizer tokenizer, IList<TToken> data, object primaryKey = null);
    }
}
