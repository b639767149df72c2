using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Taskmanager class for executing scheduled and queued tasks.
    /// Scheduled tasks will be executed in isolated or no threads.
    /// Queued tasks will be executed in up to two threads.
    /// A single task can be only queued or scheduled, not both. But a single task can be multiple times queued or scheduled, which will result in multi-threading.
    /// </summary>
    public class TaskManager
    {
        #region Fields

        /// <summary>
        /// Shared limit. At most two queued jobs run at once, and the timer scheduler is built with
        /// the same value.
        /// </summary>
        const Int32 MaxDegreeOfParallelism = 2;

        private static TaskManager _Instance;

        /// <summary>
        /// Field initializers run before the constructor body, so both schedulers already exist
        /// when CreateFactoryInstance wraps them in factories.
        /// </summary>
        private LimitedConcurrencyLevelTaskScheduler ConcurrencyScheduler = new LimitedConcurrencyLevelTaskScheduler(MaxDegreeOfParallelism);
        private TimerTaskScheduler TimerScheduler = new TimerTaskScheduler(MaxDegreeOfParallelism);
        private TaskFactory ConcurrencyTaskFactory;
        private TaskFactory TimerTaskFactory;
        #endregion
        #region Constructor
        /// <summary>
        /// Throws once _Instance has been set, so other code should go through Instance rather than
        /// calling this.
        /// </summary>
        public TaskManager()
        {
            if (_Instance != null)
            {
                throw new InvalidOperationException("This is a singleton class.");
            }

            CreateFactoryInstance();
        }
#endregion
#region Static Properties
        private static void CreateInstance()
        {
            _Instance = new TaskManager();
        }

        private void CreateFactoryInstance()
        {
            // Tasks started through this factory run on the scheduler limited to
            // MaxDegreeOfParallelism, which is what lets AddQueued wait for a free slot.
            this.ConcurrencyTaskFactory = new TaskFactory(this.ConcurrencyScheduler);
            this.TimerTaskFactory = new TaskFactory(this.TimerScheduler);
        }

        /// <summary>
        /// Created on first access.
        /// </summary>
        public static TaskManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    CreateInstance();
                }

                return _Instance;
            }
        }
        #endregion
        #region Internal Static Properties
        private static NLog.Logger _Logger;

        internal static NLog.Logger Log
        {
            get
            {
                if (_Logger == null)
                {
                    _Logger = NLog.LogManager.GetLogger("TaskManager");
                }

                return _Logger;
            }
        }
#endregion
#region Static Methods
        /// <summary>
        /// Adds an action to the queue, where it will be invoked if there is a free slot. If there is no slot available. the action will be invoked as soon as one slot is free.
        /// </summary>
        /// <param name="ExecuteAction">The Action to invoke.</param>
        public static void AddQueued(Action ExecuteAction)
        {
            // The task is not returned, so the caller never sees an exception thrown by
            // ExecuteAction.
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction);
        }

        /// <summary>
        /// Adds an function to the queue, where it will be invoked if there is a free slot. If there is no slot available. the function will be invoked as soon as one slot is free.
        /// The passed action will be invoked when the function is finished.
        /// </summary>
        /// <param name="ExecuteAction">The Action to invoke.</param>
        /// <param name="CallbackAction">The Action that will be invoked after function is invoked.</param>
        public static void AddQueued<TResult>(Func<TResult> ExecuteAction, Action<TResult> CallbackAction)
        {
            // ContinueWith without options also runs when ExecuteAction faulted or was canceled.
            // A fault is logged instead, so CallbackAction is only
            // reached after a successful run. The callback does not run on the UI thread; use the
            // Dispatcher overload for that.
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction).ContinueWith((ResultTask) => { if (ResultTask.IsFaulted) Log.Error(ResultTask.Exception.ToString()); else CallbackAction.Invoke(ResultTask.Result); });
        }

        /// <summary>
        /// Adds an function to the wueue, where it will be invoked if there is a free slot. If there is no slot available. the function will be invoked as soon as one slot is free.
        /// The passed action will be invoked when the function is finished. The action will be invoked on the passed dispatcher.
        /// </summary>
        /// <param name="ExecuteAction">The function to invoke (TResult is the return type of the Function).</param>
        /// <param name="CallbackAction">The action that will be invoked after the function is invoked. This Action will get the result of the invoked function as a parameter.</param>
        /// <param name="CallbackDispatcher">Specifies the dispatcher where the action will be invoked.</param>
        public static void AddQueued<TResult>(Func<TResult> ExecuteAction, Action<TResult> CallbackAction, Dispatcher CallbackDispatcher)
        {
            // Dispatcher.Invoke blocks the continuation until the dispatcher's thread has run
            // CallbackAction, so that thread must be pumping messages. As above, a failed
            // ExecuteAction never reaches the callback.
            Instance.ConcurrencyTaskFactory.StartNew(ExecuteAction).ContinueWith((ResultTask) => { if (ResultTask.IsFaulted) Log.Error(ResultTask.Exception.ToString()); else CallbackDispatcher.Invoke(CallbackAction, ResultTask.Result); });
        }
        #region Scheduled
        /// <summary>
        /// Adds an action which will be invoked if the start time is reached. It will also check if the task should be recurred
        /// </summary>
        /// <param name="ExecuteAction">The action to invoke.</param>
        /// <param name="TaskExecuteCondition">A function which determines if the task should be recurred. Can also be null to recure every time.</param>
        /// <param name="StartTime">The start time to invoke the task.</param>
        /// <param name="Period">The period between each recurrence. If no period is passed or period is zero, the task will be invoked only one time., If no stop condtion is passed the task scheduled task will be invoked period time after the current execution is finished.</param>
        public static void AddScheduled(Action ExecuteAction, Func<bool> TaskExecuteCondition, DateTime StartTime, TimeSpan Period=default(TimeSpan))
        {
            // ExecuteAction is the key for RemoveScheduled, SuspendTasks and ResumeTasks. Pass the
            // same delegate, or one equal to it with the same target and method.
            Instance.TimerScheduler.QueueAction(ExecuteAction, TaskExecuteCondition, StartTime, Period);
        }

        /// <summary>
        /// Adds an function to the executing queue which will be invoked if the start time is reached. It will also check if the task should be recurred.
        /// When the function is completed, the passed action will be executed with the result of the function.
        /// </summary>
        /// <typeparam name="TResult">The result type of the function.</typeparam>
        /// <param name="ExecuteFunction">The function to invoke.</param>
        /// <param name="CallbackAction">This action will be invoked after function is completed.</param>
        /// <param name="RecurrenceCondition">A function which determines if the task should be recurred. Can also be null to recure every time.</param>
        /// <param name="StartTime">The start time to invoke the task.</param>
        /// <param name="Period">The period between each recurrence. If no period is passed or period is <see cref="TimeSpan.Zero"/>, the task will be invoked only one time., If no stop condtion is passed the task scheduled task will be invoked period time after the current execution is finished.</param>
        public static void AddScheduled<TResult>(Func<TResult> ExecuteFunction, Action<TResult> CallbackAction, Func<bool> RecurrenceCondition, DateTime StartTime, TimeSpan Period=default(TimeSpan))
        {
            // The key is ExecuteFunction, not CallbackAction, so RemoveScheduled and SuspendTasks
            // need the function.
            Instance.TimerScheduler.QueueAction(ExecuteFunction, CallbackAction, RecurrenceCondition, StartTime, Period);
        }

        /// <summary>
        /// Removes the Task from Queue.
        /// </summary>
        /// <param name="ExecuteAction">The <see cref="Action"/> (Summary, Method) which is used as reference.</param>
        public static void RemoveScheduled(Action ExecuteAction)
        {
            // Stops a pending timer and clears the running mark. A run already in progress
            // finishes but schedules no next period.
            Instance.TimerScheduler.RemoveAction(ExecuteAction);
        }

        /// <summary>
        /// Removes the Task from Queue.
        /// </summary>
        /// <typeparam name="TResult">The return type of the task</typeparam>
        /// <param name="Function">The <see cref="Func{TResult}"/> which is used as reference.</param>
        public static void RemoveScheduled<TResult>(Func<TResult> Function)
        {
            Instance.TimerScheduler.RemoveAction(Function);
        }
#endregion
        /// <summary>
        /// Suspends all tasks. This means the currently executing tasks will be completed but no new task will be started until <see cref="TaskManager.ResumeAllTasks"/> is called.
        /// </summary>
        public static void SuspendAllTasks()
        {
            Instance.ConcurrencyScheduler.SuspendAllTasks();
            // Pending timers are stopped, not discarded, so ResumeAllTasks can restart them.
            Instance.TimerScheduler.SuspendAllTasks();
            Log.Debug("All tasks suspended.");
        }

        /// <summary>
        /// Resume all previously suspended tasks.
        /// </summary>
        public static void ResumeAllTasks()
        {
            Instance.ConcurrencyScheduler.ResumeAllTasks();
            // Timers restart with their full stored interval, not the time left. Example: a job
            // due in 10 minutes, suspended after 6, runs 10 minutes after resuming.
            Instance.TimerScheduler.ResumeAllTasks();
            Log.Debug("All tasks resumed.");
        }

        /// <summary>
        /// Suspends one or more <see cref="Action"/>.
        /// </summary>
        /// <param name="TaskActions">At least one <see cref="Action"/> which respresents a Task to suspend.</param>
        public static void SuspendTasks(params object[] TaskActions)
        {
            // Only the timer scheduler is told, so this affects jobs added with AddScheduled.
            Instance.TimerScheduler.SuspendTasks(TaskActions);
            // Counts the arguments passed, not how many matched a scheduled job.
            Log.Debug(string.Format("{0} tasks suspended.", TaskActions.Length));
        }

        /// <summary>
        /// Resume one or more <see cref="Action"/>.
        /// </summary>
        /// <param name="TaskActions">At least one <see cref="Action"/> which respresents a Task to resume.</param>
        public static void ResumeTasks(params object[] TaskActions)
        {
            Instance.TimerScheduler.ResumeTasks(TaskActions);
            Log.Debug(string.Format("{0} tasks resumed.", TaskActions.Length));
        }
        #endregion
    }
}
