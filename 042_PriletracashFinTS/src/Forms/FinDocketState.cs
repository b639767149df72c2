/*
 * A [Flags] enum whose Visible value combines the Running, Cancelled and Finished bits.
 */
namespace Priletra.cash.FinTS.Forms
{
    [Flags]
    public enum FinDocketState
    {
        Null = 0,
        Ready = 1,
        Running = 2,
        Cancelled = 4,
        Finished = 8,
        Closed = 4096,
        Visible = (Running | Cancelled | Finished)
    }
}
