/*
 * Abstract base for name tokens; it only marks them as non-root and forwards the tokenizer.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Extensions;

namespace Raldero.Tokens.TokenModel;

[DataType("Name", "Namen")]
public abstract class NameTokenBase : TokenBase
{
   public override bool IsRootToken => false;

   protected NameTokenBase(Tokenizer Tokenizer) : base(Tokenizer)
   { }
}
