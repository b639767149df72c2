/*
 * Lists the four SEC names: access rights, MandantAccess, objects and users.
 */
namespace Priletra.life.data
{
    public enum SEC
    {
        AccessRights,
        MandantAccess,
        Objects,
        User,
    }
}
