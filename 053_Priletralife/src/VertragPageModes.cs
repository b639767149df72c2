/*
 * Vertrag page state: adding, locked or editing, numbered 0 to 2.
 */
namespace Priletra.life
{
    public enum VertragPageModes
    {
        AddMode,
        LockedMode,
        EditMode
    }
}
