/*
 * Contract for a token that returns its value as an untyped object.
 */
namespace Raldero.Tokens
{
    public interface IReferenceDateToken
	{
        object GetValue();
    }
}
