/*
 * Wraps another token as a dynamic property, so any TokenBase can be exposed under one non-generic
 * base type that list tokens can display. The abstract base fixes the token metadata and rejects
 * loading. The generic subclass stores the wrapped token and returns it from GetValue, so the list
 * display text is the wrapped token's own ToString.
 */
using Raldero.Infrastructure;
using Raldero.Tokens.TokenModel.StringProcessing;
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    public abstract class DynamicPropertyToken : TokenBase, IStringParameter0, ISupportsListToken
    {
        [DontShowInReport]
        public string? TokenDescription, ToolReference, ToolFieldName;

        public abstract Object? GetValue();

        #region TToken-specific overrides and properties

        [DontShowInReport]
        public override string PrimaryTokenname => "DynToken";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override Task LoadData(object ID)
            => throw new NotSupportedException();

        #endregion

        #region IListToken implementation

        public string? GetListItemDisplayText()
            => GetValue()?.ToString();

        #endregion
    }

    [DataType("Dynamische Eigenschaft", typeof(string))]
    [Description(@"Enthält den Wert einer dynamischen Eigenschaft.")]
    public class DynamicPropertyToken<TToken> : DynamicPropertyToken
      where TToken : TokenBase
    {
        #region Properties

        public TToken Token { get; }

        #endregion

        #region constructors

        /// <summary>
        /// Leaves Token null, so GetValue returns null and ToString returns null.
        /// </summary>
        public DynamicPropertyToken()
          : base()
        { }

        public DynamicPropertyToken(TToken token)
            => Token = token;

        public DynamicPropertyToken(TToken token, string tokenDescription)
        {
            Token = token;
            TokenDescription = tokenDescription;
        }

        #endregion

        #region Object and Interface Methods

        /// <summary>
        /// For primitive tokens the raw property value is shown, which can differ from the token's
        /// own formatted ToString.
        /// </summary>
        public override string ToString()
            => Token is PrimitiveTokenBase ptoken ?
                ptoken.GetPropertyValue()?.ToString()
              : Token?.ToString();

        public override object? GetValue()
            => Token;

        #endregion
    }
}
