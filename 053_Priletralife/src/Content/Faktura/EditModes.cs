/*
 * Add is 1 and Edit 2, so the default value 0 names neither mode.
 */
namespace Priletra.life.Content.Faktura
{
    public enum EditModes
    {
        Add = 1,
        Edit
    }
}
