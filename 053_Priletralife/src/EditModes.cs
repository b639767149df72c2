/*
 * Distinguishes adding from editing, with Add fixed at 0 and Edit at 1.
 */
namespace Priletra.life
{
    public enum EditModes
    {
        Add = 0,
        Edit = 1
    }
}
