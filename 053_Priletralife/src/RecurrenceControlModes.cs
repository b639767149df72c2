/*
 * Recurrence control mode: Normal (0) or AwBlock (1).
 */
namespace Priletra.life
{
    public enum RecurrenceControlModes
    {
        Normal = 0,
        AwBlock
    }
}
