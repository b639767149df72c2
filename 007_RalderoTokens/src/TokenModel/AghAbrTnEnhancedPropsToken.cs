/*
 * Report token for the extended properties of a participant-level AGH billing. It only fixes the
 * property type, the display name and the data-type attributes, and forwards every constructor to
 * EnhancedPropsToken.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.EnhancedProperties;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Weitere Eigenschaften für eine AGH-Tn-Abrechnung", "AghTnAbrEigenschaften")]
    public class AghAbrTnEnhancedPropsToken : EnhancedPropsToken<AghAbrechnungTnEnhancedProperties>

    {

        [DontShowInReport]
        public override string PrimaryTokenname => "AGH-Abr.-Tn-Eigenschaften";

        public AghAbrTnEnhancedPropsToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public AghAbrTnEnhancedPropsToken(AghAbrechnungTnEnhancedProperties Properties, Tokenizer Tokenizer) : base(Properties, Tokenizer)
        {
        }

        /// <summary>
        /// Takes the tokenizer first and the JSON string second, then swaps them back into the
        /// order the base constructor expects.
        /// </summary>
        public AghAbrTnEnhancedPropsToken(Tokenizer Tokenizer, string JsonPropertyString) : base(JsonPropertyString, Tokenizer)
        {
        }
    }
}
