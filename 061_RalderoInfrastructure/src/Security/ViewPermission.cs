namespace Raldero.Infrastructure.Security;

/// <summary>
/// Permission of a view, as offered by ISupportViewPermission.
/// </summary>
public class ViewPermission
{
}
