/*
 * Abstract base for loadable tokens of person or company master data, which show in lists by their
 * own ToString text.
 */
using Raldero.Tokens.Attributes;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

[DataType("Stammdaten")]
[Description("Bietet Zugriff je nach Kontext und Datenlage auf Personen- oder Firmenstammdaten.")]
public abstract class PersonenFirmenTokenBase : TokenBase, ISupportsListToken
{
   public PersonenFirmenTokenBase(Tokenizer Tokenizer) : base(Tokenizer) { }

   [DontShowInReport]
   public override bool SupportsLoadData => true;

   public string GetListItemDisplayText()
   {
      return ToString();
   }
}
