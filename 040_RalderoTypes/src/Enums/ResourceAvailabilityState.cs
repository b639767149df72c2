/*
 * Edit states of a resource availability entry, with None as the 0 default.
 */
namespace Raldero.Types.Enums
{
    public enum ResourceAvailabilityState
    {
        None = 0,
        Added = 1,
        Edited = 2,
        Deleted = 3,
        Modified = 4,
        NotApproved = 5
    }
}
