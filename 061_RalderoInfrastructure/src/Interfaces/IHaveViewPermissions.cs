/*
 * Exposes a settable ISupportViewPermission object on the implementing type.
 */
namespace Raldero.Infrastructure.Interfaces;

public interface IHaveViewPermissions
{
    ISupportViewPermission Permissions { get; set; }
}
