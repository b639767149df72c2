/*
 * Pairs a regex Match, fixed at construction, with a settable Value and Exception.
 */
using System.Text.RegularExpressions;

namespace Raldero.Tokens;

public class TokenMatch
{
	public TokenMatch(Match match)
	{
		Match = match;
	}

	public Match Match { get; }
	public string Value { get; set; }
	public Exception Exception { get; set; }
}
