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
        Dispatcher,
        // Written from their callers: Normal (063: focus, collection-changed events) and
        // Sequential (036: saving a page) touch the UI, so they run on the dispatcher, one after
        // another; Overlapping (036: a delayed GC) needs no UI and runs as a pool task.
        Normal = Dispatcher,
        Sequential = Dispatcher,
        Overlapping = Task
    }
}
