/*
 * Adds a typed GetValue taking two strings to the parameterless contract.
 */
namespace Raldero.Tokens
{
    public interface IStringParameter2<out TResult> : IStringParameter0
	{
        TResult GetValue(string Param1, string Param2);
    }
}
