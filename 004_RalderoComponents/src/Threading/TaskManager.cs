using NLog;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    public class TaskManager
    {
        /// <summary>
        /// Both schedulers allow at most two jobs at a time.
        /// </summary>
        private const int MaxDegreeOfParallelism = 2;

        private static TaskManager _Instance;

        private LimitedConcurrencyLevelTaskScheduler ConcurrencyScheduler = new LimitedConcurrencyLevelTaskScheduler(MaxDegreeOfParallelism);
        private TimerTaskScheduler TimerScheduler = new TimerTaskScheduler(MaxDegreeOfParallelism);
        private TaskFactory ConcurrencyTaskFactory;
        private TaskFactory TimerTaskFactory;

        public TaskManager()
        {
            // The constructor is public but fails once an instance exists; use Instance.
            if (_Instance != null)
                throw new InvalidOperationException("This is a singleton class.");
            CreateFactoryInstance();
        }

        private static void CreateInstance()
        {
            _Instance = new TaskManager();
        }

        private void CreateFactoryInstance()
        {
            ConcurrencyTaskFactory = new TaskFactory(ConcurrencyScheduler);
            TimerTaskFactory = new TaskFactory(TimerScheduler);
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static TaskManager Instance
        {
            get {
                // Lazy creation is not locked, so two threads reaching this first can both
                // construct and one throws.
                if (_Instance == null) {
                    CreateInstance();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        internal static Logger Log => _Logger ?? (_Logger = LogManager.GetLogger("TaskManager"));
        private static Logger _Logger;

        /// <summary>
        /// Adds the queued task for concurrency handling.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        public static void AddQueued(Action ExecuteAction)
        {
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction);
        }
        /// <summary>
        /// Adds the queued task for concurrency handling.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="Parameter">The parameter.</param>
        public static void AddQueued(Action<object> ExecuteAction, object Parameter)
        {
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction, Parameter);
        }
        /// <summary>
        /// Adds the queued task for concurrency handling.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="GetParameter"></param>
        public static void AddQueued(Action<object> ExecuteAction, Func<object> GetParameter)
        {
            // The parameter is computed on the calling thread at queue time, not when the job
            // runs.
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction, GetParameter.Invoke());
        }
        /// <summary>
        /// Adds the queued task for concurrency handling.
        /// </summary>
        /// <typeparam name="TResult">The type of the t result.</typeparam>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="CallbackAction">The callback action.</param>
        public static void AddQueued<TResult>(Func<TResult> ExecuteAction, Action<TResult> CallbackAction)
        {
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction).ContinueWith(ResultTask =>
            {
                // If the job faulted, the error is logged and the callback is not called.
                if (ResultTask.IsFaulted)
                {
                    Log.Error($"Queued task failed: {ResultTask.Exception}");
                    return;
                }
                CallbackAction(ResultTask.Result);
            });
        }
        /// <summary>
        /// Adds the queued task for concurrency handling.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="CallbackAction">The callback action.</param>
        /// <param name="CallbackDispatcher">The callback dispatcher.</param>
        public static void AddQueued<TResult>(Func<TResult> ExecuteAction, Action<TResult> CallbackAction, Dispatcher CallbackDispatcher)
        {
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction).ContinueWith(ResultTask =>
            {
                // The continuation blocks its thread until the dispatcher has run the callback.
                if (ResultTask.IsFaulted)
                {
                    Log.Error($"Queued task failed: {ResultTask.Exception}");
                    return null;
                }
                return CallbackDispatcher.Invoke(CallbackAction, ResultTask.Result);
            });
        }




        /// <summary>
        /// Adds the scheduled task for priority handling.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="TaskExecuteCondition">The task execute condition.</param>
        /// <param name="StartTime">The start time.</param>
        /// <param name="Period">The period.</param>
        public static void AddScheduled(Action ExecuteAction, Func<bool> TaskExecuteCondition, DateTime StartTime, TimeSpan Period = default(TimeSpan))
        {
            Instance.TimerScheduler.QueueAction(ExecuteAction, TaskExecuteCondition, StartTime, Period);
        }
        /// <summary>
        /// Adds the scheduled task for priority handling.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        /// <param name="StartTime">The start time.</param>
        /// <param name="Period">The period.</param>
        public static void AddScheduled(Action ExecuteAction, DateTime StartTime, TimeSpan Period = default(TimeSpan))
        {
            // Without a condition, the job always runs when due.
            Instance.TimerScheduler.QueueAction(ExecuteAction, () => true, StartTime, Period);
        }
        /// <summary>
        /// Adds the scheduled task for priority handling.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="ExecuteFunction">The execute function.</param>
        /// <param name="CallbackAction">The callback action.</param>
        /// <param name="RecurrenceCondition">The recurrence condition.</param>
        /// <param name="StartTime">The start time.</param>
        /// <param name="Period">The period.</param>
        public static void AddScheduled<TResult>(Func<TResult> ExecuteFunction, Action<TResult> CallbackAction, Func<bool> RecurrenceCondition, DateTime StartTime, TimeSpan Period = default(TimeSpan))
        {
            Instance.TimerScheduler.QueueAction(ExecuteFunction, CallbackAction, RecurrenceCondition, StartTime, Period);
        }

        /// <summary>
        /// Removes the scheduled task.
        /// </summary>
        /// <param name="ExecuteAction">The execute action.</param>
        public static void RemoveScheduled(Action ExecuteAction)
        {
            Instance.TimerScheduler.RemoveAction(ExecuteAction);
        }

        /// <summary>
        /// Removes the scheduled task.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="Function">The execute function.</param>
        public static void RemoveScheduled<TResult>(Func<TResult> Function)
        {
            Instance.TimerScheduler.RemoveAction(Function);
        }

        /// <summary>
        /// Suspends all currently pending tasks.
        /// </summary>
        public static void SuspendAllTasks()
        {
            Instance.ConcurrencyScheduler.SuspendAllTasks();
            Instance.TimerScheduler.SuspendAllTasks();
            Log.Debug("All tasks suspended.");
        }
        /// <summary>
        /// Resumes all previously suspended tasks.
        /// </summary>
        public static void ResumeAllTasks()
        {
            Instance.ConcurrencyScheduler.ResumeAllTasks();
            Instance.TimerScheduler.ResumeAllTasks();
            Log.Debug("All tasks resumed.");
        }

        /// <summary>
        /// Suspends the tasks.
        /// </summary>
        /// <param name="TaskActions">The task actions.</param>
        public static void SuspendTasks(params object[] TaskActions)
        {
            Instance.TimerScheduler.SuspendTasks(TaskActions);
            // The count is of the arguments passed, not of tasks actually found.
            Log.Debug($"{TaskActions.Length} tasks suspended.");
        }

        /// <summary>
        /// Resumes the tasks.
        /// </summary>
        /// <param name="TaskActions">The task actions.</param>
        public static void ResumeTasks(params object[] TaskActions)
        {
            Instance.TimerScheduler.ResumeTasks(TaskActions);
            Log.Debug($"{TaskActions.Length} tasks resumed.");
        }

    }
}
