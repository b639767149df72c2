/*
 * Memberless error type; a result treats any non-null instance as a common sync error.
 */
using Priletra.life.Components;

namespace Priletra.life.Managers
{
    public class UnterrichtSyncError
    {
        public UnterrichtSyncError() { }
    }
}
