using System.Runtime.Caching;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Chooses where work runs: a pool task, a dedicated thread, or the UI dispatcher.
    /// </summary>
    public enum ProcessExecutionMode
    {
        Task,
        Thread,
        Dispatcher
    }
}
