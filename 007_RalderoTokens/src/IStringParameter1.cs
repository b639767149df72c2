/*
 * Adds a typed GetValue taking one string to the parameterless contract.
 */
namespace Raldero.Tokens
{
    public interface IStringParameter1<out TResult> : IStringParameter0
	{
        TResult GetValue(string Param1);
    }
}
