using System;
using System.Threading.Tasks;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Runs an asynchronous call to its end for the synchronous wrappers. The call runs on the
    /// thread pool, so a caller's synchronization context (UI thread) cannot deadlock it.
    /// </summary>
    public static class SyncAsync
    {
        public static T RunSync<T>(Func<Task<T>> func)
            => Task.Run(func).GetAwaiter().GetResult();

        public static void RunSync(Func<Task> func)
            => Task.Run(func).GetAwaiter().GetResult();
    }
}
