/*
 * Base class for tokens that wrap a CommonValueTypeBase-derived value handed in by the creating
 * token. The value comes from outside, so loading is switched off: SupportsLoadData is false and
 * LoadData throws. Derived tokens only add properties that read from Value.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.Model;
using System;
using System.Threading.Tasks;
using Priletra.life.data.VirtualBo;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Basis für eine Tokenwert, der auf einer Klasse vom Typ <see cref="CommonValueTypeBase"/> zugreift.
    /// </summary>
    [DataType("Basis für einen Wert im Datenbestand")]
    public abstract class ValueTypeTokenBase<TValueType> : TokenBase
        where TValueType : CommonValueTypeBase
    {
        #region public constructors

        protected ValueTypeTokenBase(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        protected ValueTypeTokenBase(Tokenizer Tokenizer, TValueType Value) : base(Tokenizer)
        {
            // Stores the wrapped value; the protected constructors are the only place it is set in
            // this class.
            this.Value = Value;
        }
        #endregion

        #region public overrides

        #region reporting

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        #endregion

        /// <summary>
        /// Stays null when the tokenizer-only constructor is used, so derived properties read it
        /// with ?. .
        /// </summary>
        internal TValueType Value { get; set; }

        /// <summary>
        /// Always throws, because the value must be supplied through the constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();
        #endregion
    }
}
