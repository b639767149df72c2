/*
 * A control reports its validity through a read-only flag and carries a settable
 * AlwaysNotifyIsValid switch.
 */
namespace Raldero.Components.Interfaces
{
    public interface ISupportsValidation
    {
        bool IsControlValid { get; }

        bool AlwaysNotifyIsValid { get; set; }
    }
}
