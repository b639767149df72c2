/*
 * Adds a typed GetValue taking three strings to the parameterless contract.
 */
namespace Raldero.Tokens
{
    public interface IStringParameter3<out TResult> : IStringParameter0
	{
        TResult GetValue( string Param1, string Param2, string Param3);
    }
}
