/*
 * Link states numbered None 0, Progress 1, Success 2 and Failed 3.
 */
namespace Raldero.Enums
{
    public enum EntryLinkStatus
    {
        None = 0,
        Progress,
        Success,
        Failed
    }
}
