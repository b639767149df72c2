/*
 * Abstract base for list tokens. It names itself "Liste" and marks itself as neither a root token
 * nor loadable by key, with LoadData throwing NotSupportedException. PrimaryKeyType is left as a
 * plain settable property.
 */
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Auflistung", "Auflistungen")]
    public abstract class ListToken : TokenBase
    {
        protected ListToken() { }
        protected ListToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Liste";

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
    }
}
