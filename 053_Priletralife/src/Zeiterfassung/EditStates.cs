/*
 * Lists edit states; None is 0 and so the default.
 */
namespace Priletra.life.Zeiterfassung;

public enum EditStates
{
    None,
    New,
    Added,
    Edited,
    Error
}
