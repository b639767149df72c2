/*
 * Signals a locked transaction; LockEntry stays null when the parameterless constructor is used.
 */
namespace Priletra.life.Managers.Data;

public class TransactionLockedException : Exception
{
    public TransactionLock? LockEntry { get; private set; }

    public TransactionLockedException()
    {
    }

    public TransactionLockedException(TransactionLock lockEntry)
    {
        LockEntry = lockEntry;
    }
}
