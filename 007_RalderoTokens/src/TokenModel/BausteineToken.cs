/*
 * Represents a list of module tokens. The public constructors hand the tokenizer, and optionally
 * TnId, to the base list, while CreateInstance builds a further list around given BausteinToken
 * items and a key.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Liste der Bausteine und Abschnitte")]
public class BausteineToken : EntityListToken<BausteinToken, BausteineTn>
{

    public BausteineToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    public BausteineToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId) { }

    /// <summary>
    /// Sets internalList and PrimaryKey directly, so the new list holds exactly the items it is
    /// given.
    /// </summary>
    private BausteineToken(Tokenizer tokenizer, IList<BausteinToken> data, object primaryKey) : base(tokenizer)
    {
        internalList = data;
        this.PrimaryKey = primaryKey;
    }
    
    [DontShowInReport]
    public override string PrimaryTokenname => "Bausteine";

    public override ITokenList<BausteinToken> CreateInstance(Tokenizer tokenizer, IList<BausteinToken> data, object primaryKey = null)
    {
        return new BausteineToken(tokenizer, data, primaryKey);
    }
}
