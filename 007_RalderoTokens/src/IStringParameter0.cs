/*
 * Parameterless base of the string-parameter contracts, returning an untyped object.
 */
namespace Raldero.Tokens
{
    public interface IStringParameter0
    {
        object GetValue();
    }

}
