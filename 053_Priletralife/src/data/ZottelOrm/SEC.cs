/*
 * Names four entries, from AccessRights as 0 to User as 3.
 */
namespace Priletra.life.data.ZottelOrm;

public enum SEC
{
    AccessRights,
    MandantAccess,
    Objects,
    User
}
