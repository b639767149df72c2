/*
 * Exposes a participant's contact person at the BA, taken from a TeilnehmerEmawDaten record, as
 * report tokens for name, salutation, e-mail and phone. The record can only arrive through the
 * second constructor. The token cannot load it itself, so SupportsLoadData is false and LoadData
 * throws. Each property wraps its field in a new TextToken on every access. The reads are
 * null-conditional, so a token built without data yields empty text tokens instead of failing.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ansprechpartner des Teilnehmers bei der BA (EMAW)
    /// </summary>
    [DataType("Ansprechpartner BA (EMAW)", "Ap-BA-EMAW")]
    public class TnApBaToken : TokenBase
    {
        #region member variables

        /// <summary>
        /// Null when the single-argument constructor was used, which every property and ToString
        /// tolerate.
        /// </summary>
        TeilnehmerEmawDaten EmawDaten;

        #endregion

        #region public constructors

        public TnApBaToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public TnApBaToken(Tokenizer Tokenizer, TeilnehmerEmawDaten EmawDaten) : this(Tokenizer)
        {
            this.EmawDaten = EmawDaten;
        }
        #endregion

        #region public overrides

        #region reporting

        [DontShowInReport]
        public override string PrimaryTokenname => "AnsprechpartnerBA";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        #endregion

        #endregion

        #region public properties

        [Description("Der Name des Ansprechpartners bei der BA.")]
        public TextToken Name
            => new(EmawDaten?.ApName);

        [Description("Die Anrede des Ansprechpartners bei der BA.")]
        public TextToken Anrede
            => new(EmawDaten?.ApAnrede);

        [Description("Die E-Mail-Adresse des Ansprechpartners bei der BA.", "E-Mail")]
        public TextToken Email
            => new(EmawDaten?.ApEMail);

        [Description("Die Telefonnummer des Ansprechpartners bei der BA.")]
        public TextToken Telefon
            => new(EmawDaten?.ApTelefon);

        #endregion

        /// <summary>
        /// Always throws, so callers must supply the EMAW data through the constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();



        public override string ToString()
        {
            // Returns null rather than an empty string when no EMAW data is set.
            return EmawDaten?.ApName;
        }
    }
}
