/*
 * Provides the base for tokens whose data is a typed EnhancedPropertiesBase object, which can be
 * parsed from a JSON string through PropertyManager.GetEnhancedProperties. The JSON constructor
 * chains into the object constructor, which stores the result in Data for derived tokens to read.
 * The non-generic EnhancedPropsToken below is the common TokenBase subclass for all of them.
 */
using Raldero.Tokens;
using Priletra.life.data.EnhancedProperties;
using System;
using System.Threading.Tasks;
using Raldero.Types.Attributes;
using Raldero.Infrastructure.Helpers;
using System.Windows;
using Raldero.Infrastructure.TypeExtender;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Basis für Platzhalter mit weiteren Eigenschaften.
    /// </summary>
    [DataType("Weitere Eigenschaften")]
    public abstract class EnhancedPropsToken<T> : EnhancedPropsToken where T : EnhancedPropertiesBase, new()
    {
        #region Constructors

        protected EnhancedPropsToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Data holds whatever the caller passes, including null.
        /// </summary>
        protected EnhancedPropsToken(T Properties, Tokenizer Tokenizer) : this(Tokenizer)
        {
            this.Data = Properties;
        }

        protected EnhancedPropsToken(string JsonPropertyString, Tokenizer Tokenizer) : this(PropertyManager.GetEnhancedProperties<T>(JsonPropertyString), Tokenizer)
        {
        }
        #endregion

        #region Properties

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;

        [DontShowInReport]
        public override bool SupportsLoadData => false;
        /// <summary>
        /// Gets a value indicating whether this token is the root of a token tree.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        internal T Data { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Data arrives only through a constructor, so loading by id is not supported.
        /// </summary>
        public override Task LoadData(object ID)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // The bare token has no text of its own; a template has to go on to one of its
            // properties, so rendering the token itself always throws.
            throw new Exception("Der Platzhalter muss mit einer Eigenschaft erweitert werden.");            
        }

        #endregion
    }

    public abstract class EnhancedPropsToken : TokenBase
    {
        #region Constructors

        protected EnhancedPropsToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }
        #endregion
    }
}
