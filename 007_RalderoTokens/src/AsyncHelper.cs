namespace Raldero.Tokens
{
    /// <summary>
    /// Runs an async token load to its end from a synchronous property getter. The work runs on the
    /// thread pool, so a UI synchronisation context cannot deadlock it.
    /// </summary>
    internal static class AsyncHelper
    {
        public static void RunSync(Func<Task> func) => Task.Run(func).GetAwaiter().GetResult();

        public static T RunSync<T>(Func<Task<T>> func) => Task.Run(func).GetAwaiter().GetResult();
    }
}
