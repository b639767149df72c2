/*
 * Requires a token to supply the text shown for it in a list.
 */
namespace Raldero.Tokens
{
	public interface ISupportsListToken
	{
        string GetListItemDisplayText();
	}
}
