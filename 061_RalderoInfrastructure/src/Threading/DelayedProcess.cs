using System.Windows.Threading;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Runs an action once after a delay. A new start replaces a run that is still waiting, so
    /// only the last start within the delay runs; Cancel drops the waiting run.
    /// </summary>
    public class DelayedProcess<T> : ProcessBase
    {
        private readonly int Delay;
        private Taskobject Pending;

        public DelayedProcess(ProcessExecutionMode mode, Action<T> action, int delay = 0, DispatcherPriority priority = DispatcherPriority.Normal)
            : base(mode, x => action((T)x), priority)
        {
            Delay = delay;
        }

        public void StartWith(T startParameter)
        {
            StartWith(startParameter, Delay);
        }

        public void StartWith(T startParameter, int delay)
        {
            var Item = new Taskobject
            {
                Parent = this,
                Parameter = startParameter,
                ActionRunTime = DateTime.Now.AddMilliseconds(delay)
            };
            Interlocked.Exchange(ref Pending, Item)?.Cancel();
            AddToHeap(Item);
        }

        public void Cancel()
        {
            Interlocked.Exchange(ref Pending, null)?.Cancel();
        }
    }
}
