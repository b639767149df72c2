/*
 * Check result levels; Unchecked is 0 and therefore the default value.
 */
namespace Raldero.Types.Enums
{
    public enum RessourcenCheckStates
    {
        Unchecked = 0,
        Warning = 1,
        Error = 2,
        OK = 3
    }
}
