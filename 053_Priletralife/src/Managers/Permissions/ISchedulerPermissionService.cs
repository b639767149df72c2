/*
 * Returns pairs of an int and an AccessLevelSchedulerResources value.
 */
namespace Priletra.life.Managers.Permissions;

public interface ISchedulerPermissionService
{
    IEnumerable<Tuple<int, AccessLevelSchedulerResources>> GetAccessibleResources();
}
