using System.Threading;
using System.Threading.Tasks;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Task scheduler that runs at most MaxDegreeOfParallelism queued tasks at once on pool
    /// threads, in the order they were queued. While suspended, queued tasks wait and running
    /// ones finish.
    /// </summary>
    public abstract class LimitedConcurrencyLevelTaskSchedulerBase : TaskScheduler
    {
        protected static readonly NLog.Logger Log = NLog.LogManager.GetLogger("TaskScheduler");

        /// <summary>
        /// Guards the queue and the worker count; derived schedulers lock it for their own state.
        /// </summary>
        protected readonly object SyncObject = new object();

        [ThreadStatic]
        private static bool CurrentThreadIsProcessingItems;

        private readonly LinkedList<Task> QueuedTasks = new LinkedList<Task>();
        private readonly int MaxDegreeOfParallelism;
        private int WorkersRunning;
        private bool Suspended;

        protected LimitedConcurrencyLevelTaskSchedulerBase(int MaxDegreeOfParallelism)
        {
            if (MaxDegreeOfParallelism < 1)
                throw new ArgumentOutOfRangeException(nameof(MaxDegreeOfParallelism));
            this.MaxDegreeOfParallelism = MaxDegreeOfParallelism;
        }

        public sealed override int MaximumConcurrencyLevel => MaxDegreeOfParallelism;

        protected sealed override void QueueTask(Task task)
        {
            lock (SyncObject)
            {
                QueuedTasks.AddLast(task);
                StartWorkerIfFree();
            }
        }

        /// <summary>
        /// Call under SyncObject.
        /// </summary>
        private void StartWorkerIfFree()
        {
            if (!Suspended && WorkersRunning < MaxDegreeOfParallelism && QueuedTasks.Count > WorkersRunning)
            {
                WorkersRunning++;
                ThreadPool.UnsafeQueueUserWorkItem(_ => ProcessQueuedTasks(), null);
            }
        }

        private void ProcessQueuedTasks()
        {
            CurrentThreadIsProcessingItems = true;
            try
            {
                while (true)
                {
                    Task Item;
                    lock (SyncObject)
                    {
                        if (Suspended || QueuedTasks.Count == 0)
                        {
                            WorkersRunning--;
                            break;
                        }
                        Item = QueuedTasks.First.Value;
                        QueuedTasks.RemoveFirst();
                    }
                    TryExecuteTask(Item);
                }
            }
            finally
            {
                CurrentThreadIsProcessingItems = false;
            }
        }

        protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only a thread of this scheduler may run a task inline, so the limit holds.
            if (!CurrentThreadIsProcessingItems)
                return false;
            if (taskWasPreviouslyQueued && !TryDequeue(task))
                return false;
            return TryExecuteTask(task);
        }

        protected sealed override bool TryDequeue(Task task)
        {
            lock (SyncObject)
                return QueuedTasks.Remove(task);
        }

        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            lock (SyncObject)
                return QueuedTasks.ToArray();
        }

        internal protected virtual void SuspendAllTasks()
        {
            lock (SyncObject)
                Suspended = true;
        }

        internal protected virtual void ResumeAllTasks()
        {
            lock (SyncObject)
            {
                Suspended = false;
                while (WorkersRunning < MaxDegreeOfParallelism && QueuedTasks.Count > WorkersRunning)
                    StartWorkerIfFree();
            }
        }

        /// <summary>
        /// Queued tasks carry no key here, so only derived schedulers that keep their jobs by key
        /// suspend single ones.
        /// </summary>
        internal protected virtual void SuspendTasks(params object[] Tasks)
        {
        }

        internal protected virtual void ResumeTasks(params object[] Tasks)
        {
        }
    }

    /// <summary>
    /// Runs queued tasks with at most the given number at once.
    /// </summary>
    public class LimitedConcurrencyLevelTaskScheduler : LimitedConcurrencyLevelTaskSchedulerBase
    {
        public LimitedConcurrencyLevelTaskScheduler(int MaxDegreeOfParallelism) : base(MaxDegreeOfParallelism)
        {
        }
    }
}
