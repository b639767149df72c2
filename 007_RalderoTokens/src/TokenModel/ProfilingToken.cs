/*
 * Declares the token for a list of strengths/weaknesses analyses by reusing the generic entry-list
 * base, with ProfilingTnToken as the element token. The second constructor passes a participant id
 * on to that base.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Repräsentiert eine Liste von SSAs.
/// </summary>
[TokenDatatype("Liste der Stärken-/Schwächenanalysen", "Stärken-/Schwächenanalysen", "Stärken-/Schwächenanalyse")]
public class ProfilingToken : EntryListToken<ProfilingTnToken, ProfilingTn>
{
    public ProfilingToken(Tokenizer Tokenizer) : base(Tokenizer)
    { }

    public ProfilingToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
    { }

    #region Tokendefinitionen
    [DontShowInReport]
    public override string PrimaryTokenname => "Profiling";
    #endregion
}
