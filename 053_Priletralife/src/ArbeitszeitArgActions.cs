/*
 * Names two actions for an Arbeitszeit argument, with Save fixed at 0 and RejectChanges at 1.
 */
namespace Priletra.life
{
    public enum ArbeitszeitArgActions
    {
        Save = 0,
        RejectChanges = 1
    }
}
