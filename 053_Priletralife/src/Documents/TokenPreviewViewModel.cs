/*
 * Wraps a token and, optionally, one match of it as a preview row. Wert is the match's value and
 * Bezeichnung its inner Match value; both are null without a match. IsFormletterToken is true only
 * for an AdresseToken.
 */
using Raldero.Tokens;
using Raldero.Tokens.DataModel;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Documents
{
	public class TokenPreviewViewModel
	{
		internal TokenBase Token;
		private TokenMatch? SpecificMatch;
		private readonly string? _Recipient;

		public bool IsFormletterToken => Token is AdresseToken;

		public string? Wert => SpecificMatch?.Value;
		public string? Bezeichnung => SpecificMatch?.Match?.Value;

		public string? Recipient => _Recipient;

		public TokenPreviewViewModel(TokenBase Token, string? Recipient)
		{
			this._Recipient = Recipient;
			this.Token = Token;
		}

		public TokenPreviewViewModel(TokenBase Token, string Recipient, TokenMatch? SpecificMatch)
			:this(Token, Recipient)
		{
			this.SpecificMatch = SpecificMatch;
		}

	}
}
