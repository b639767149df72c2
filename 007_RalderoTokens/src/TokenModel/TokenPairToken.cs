using Raldero.Infrastructure.Ninject;
using Raldero.Infrastructure.Routing;
using Raldero.Tokens.Dependencies;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Basis für ein Token, das ein Anzeige-Token mit einem Wert-Token verknüpft.
    /// </summary>
    public abstract class TokenPairToken : TokenBase, IStringParameter0, ISupportsListToken
    {
        protected TokenPairToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public override string PrimaryTokenname => "TokenPair";

        #region reporting

        public override ReferenceType PrimaryKeyType { get; set; }

        public override bool SupportsLoadData => false;

        public override bool IsRootToken => false;

        #endregion

        /// <summary>
        /// Aufgabe, Ergebnis and Status are plain settable fields that this class never reads
        /// itself.
        /// </summary>
        public string Aufgabe { get; set; }

        public string Ergebnis { get; set; }

        public int Status { get; set; }

        public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

        /// <summary>
        /// List rendering shows the display component, see ToString in the generic subclass.
        /// </summary>
        public string GetListItemDisplayText() => ToString();

        /// <summary>
        /// Returns the value component; subclasses decide which token that is.
        /// </summary>
        public abstract object GetValue();
    }

    /// <summary>
    /// Eine Implementierung von <see cref="TokenPairToken"/>, die ein Anzeige-Token mit einem Wert-Token verbindet.
    /// </summary>
    /// <typeparam name="TToken1">Der "Display-Componente" vom Typ <see cref="TokenBase"/>.</typeparam>
    /// <typeparam name="TToken2">Der "Wert-Componente" vom Typ <see cref="TokenBase"/>.</typeparam>
    public class TokenPairToken<TToken1, TToken2> : TokenPairToken 
        where TToken1 : TokenBase
        where TToken2 : TokenBase
    {
        /// <summary>
        /// Token1 supplies the display text and Token2 the value, so they must be passed in that
        /// order.
        /// </summary>
        private readonly TToken1 Token1;
        private readonly TToken2 Token2;

        #region public constructors

        public TokenPairToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public TokenPairToken(Tokenizer tokenizer, TToken1 token1, TToken2 token2) : base(tokenizer)
        {
            Token1 = token1;
            Token2 = token2;
        }

        #endregion

        /// <summary>
        /// Null when no display token was given.
        /// </summary>
        public override string ToString() => Token1?.ToString();

        /// <summary>
        /// Returns the token object itself, not its printed text.
        /// </summary>
        public override object GetValue() => Token2;
    }
}
