/*
 * Makes person master data available as a root placeholder named Sd, with all data handling
 * inherited from PersonenTokenBase. It is either created empty for a later LoadData, as
 * MitgliedToken.Person does, or wraps a given person.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Personenstammdaten")]
    [Description("Bietet Zugriff auf Personen-Stammdaten")]
    public class PersonenToken : PersonenTokenBase
    {
        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Sd"; }
        }

        [DontShowInReport]
        public override bool IsRootToken => true;

        public PersonenToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public PersonenToken(Tokenizer tokenizer, PersonenBase Person) : base(tokenizer, Person)
        {
        }
    }
}
