/*
 * Runs actions and functions once at a start time, and optionally again after a period, using one
 * System.Threading.Timer per delegate. QueueAction registers a stopped timer in ActiveTimers under
 * the delegate and then arms it. When it fires, TimerCallback drops that timer, marks the delegate
 * as executing, runs it as a task on this scheduler and waits for it. It then creates a fresh
 * one-shot timer if Period is positive and the delegate is still marked. Removal and suspension
 * work on the same two collections under SyncObject, so clearing the mark stops a run from
 * rescheduling itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Raldero.Components.Threading;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Pairs a timer with the delay it was last armed with, so ResumeTimers can re-arm it after a
    /// suspend; that delay restarts in full rather than continuing from where it stopped.
    /// </summary>
    public class TimerInfo
    {
        public TimerInfo(Timer Timer, TimeSpan StartTimespan)
        {
            this.Timer = Timer;
            this.Interval = StartTimespan;
        }

        public Timer Timer { get; set; }
        public TimeSpan Interval { get; set; }
    }

    public class TimerTaskScheduler : LimitedConcurrencyLevelTaskSchedulerBase
    {
        #region Fields
        /// <summary>
        /// Holds the delegates whose callback is running, and a callback reschedules only if its
        /// delegate is still listed when the run ends. It is guarded by SyncObject because List is
        /// not thread-safe.
        /// </summary>
        private List<Object> CurrentExecutingActions;
        /// <summary>
        /// Holds armed timers keyed by the caller's delegate, so RemoveAction and SuspendTasks find
        /// them when given an equal delegate; an entry leaves when its timer fires.
        /// </summary>
        private ConcurrentDictionary<Object, TimerInfo> ActiveTimers;
        #endregion
        #region Ctor
        public TimerTaskScheduler(Int32 MaxDegreeOfParallelism) : base(MaxDegreeOfParallelism)
        {
            // Tasks started through Factory are queued to this scheduler, so they fall under the
            // base class's concurrency limit.
            this.Factory = new TaskFactory(this);
            this.ActiveTimers = new ConcurrentDictionary<object, TimerInfo>();
            this.CurrentExecutingActions = new List<object>();
            Log.Debug(string.Format("TimerTaskScheduler created in Thread {0}", Thread.CurrentThread.ManagedThreadId));
        }
        #endregion
        #region Properties
        public TaskFactory Factory { get; private set; }
        #endregion
        #region Internal Methods
        internal protected override void SuspendTasks(params Object[] Tasks)
        {
            base.SuspendTasks(Tasks);
            var Executing = ActiveTimers.Where(x => Tasks.Contains(x.Key)).ToArray();
            SuspendTimers(Executing);
        }

        internal protected override void ResumeTasks(params Object[] Tasks)
        {
            base.ResumeTasks(Tasks);
            var Executing = ActiveTimers.Where(x => Tasks.Contains(x.Key)).ToArray();
            ResumeTimers(Executing);
        }

        internal protected override void SuspendAllTasks()
        {
            base.SuspendAllTasks();
            SuspendTimers(ActiveTimers);
        }

        internal protected override void ResumeAllTasks()
        {
            base.ResumeAllTasks();
            ResumeTimers(ActiveTimers);
        }
        #endregion
        #region Private Methods
        private void SuspendTimers(IEnumerable<KeyValuePair<Object, TimerInfo>> Timers)
        {
            foreach (var Timer in Timers)
            {
                // Timeout.Infinite as the due time stops the timer without disposing it, so the
                // entry stays and can be resumed.
                Timer.Value.Timer.Change(Timeout.Infinite, 0);
                lock (SyncObject)
                {
                    // Clearing the executing mark means a run of this delegate that finishes later
                    // will not create its next timer.
                    if (CurrentExecutingActions.Contains(Timer.Key))
                    {
                        CurrentExecutingActions.Remove(Timer.Key);
                    }
                }
            }
        }

        private void ResumeTimers(IEnumerable<KeyValuePair<Object, TimerInfo>> Timers)
        {
            foreach (var Timer in Timers)
            {
                // Re-arms the timer as a one-shot, due after the stored Interval with period zero,
                // because recurrence is done by new timers in TimerCallback.
                Timer.Value.Timer.Change(Timer.Value.Interval, TimeSpan.Zero);
            }
        }
        #endregion
        #region Public Methods
        public void QueueAction(Action ExecuteAction, Func<bool> TaskExecuteCondition, DateTime StartTime, TimeSpan Period = default(TimeSpan))
        {
            Log.Debug(string.Format("Timer callback created in Thread {0}", Thread.CurrentThread.ManagedThreadId));
            // The state object given to the Timer is the action itself, cast back here; Period and
            // the condition are captured by the lambda.
            TimerCallback TimerCallback = new TimerCallback((object o) => this.TimerCallback((Action)o, TaskExecuteCondition, Period));

            // Example: a StartTime 10 minutes ahead gives a 10-minute due time, while a StartTime
            // in the past is clamped to zero so the timer fires at once.
            TimeSpan WaitTime = (StartTime - DateTime.Now);
            if(WaitTime < TimeSpan.Zero)
            {
                WaitTime = TimeSpan.Zero;
            }

            // The timer is created stopped and armed only inside the lock after its dictionary
            // entry exists, so an immediate fire blocks in TimerCallback until that entry is there
            // to remove.
            Timer QueuedTimer = new Timer(TimerCallback, ExecuteAction, Timeout.Infinite, Timeout.Infinite);
            lock (SyncObject)
            {
                ActiveTimers.TryAdd(ExecuteAction, new TimerInfo(QueuedTimer, WaitTime));
                QueuedTimer.Change(WaitTime, TimeSpan.Zero);
            }
            Log.Debug(string.Format("Action {0} queued and will be startet in {1} minutes.", ExecuteAction.Method.ToString(), WaitTime.TotalMinutes));
        }

        public void QueueAction<TResult>(Func<TResult> ExecuteFunction, Action<TResult> CallbackAction, Func<bool> RecurrenceCondition, DateTime StartTime, TimeSpan Period = default(TimeSpan))
        {
            Log.Debug(string.Format("Timer callback created in Thread {0}", Thread.CurrentThread.ManagedThreadId));
            TimerCallback TimerCallback = new TimerCallback((object o) => this.TimerCallback((ActionCallbackPair<TResult>)o, RecurrenceCondition, Period));

            TimeSpan WaitTime = (StartTime - DateTime.Now);
            if(WaitTime < TimeSpan.Zero)
            {
                WaitTime = TimeSpan.Zero;
            }

            Timer QueuedTimer = new Timer(TimerCallback, new ActionCallbackPair<TResult>(ExecuteFunction, CallbackAction), Timeout.Infinite, Timeout.Infinite);
            lock (SyncObject)
            {
                // Keyed by the function, not the pair, so RemoveAction(Func) and SuspendTasks
                // given the same function find it.
                ActiveTimers.TryAdd(ExecuteFunction, new TimerInfo(QueuedTimer, WaitTime));
                QueuedTimer.Change(WaitTime, TimeSpan.Zero);
            }
            Log.Debug(string.Format("Function {0} queued and will be startet in {1} minutes.", ExecuteFunction.Method.ToString(), WaitTime.TotalMinutes));
        }

        public void RemoveAction<TResult>(Func<TResult> Function)
        {
            RemoveActionObject(Function);
        }

        public void RemoveAction(Action Action)
        {
            RemoveActionObject(Action);
        }

        /// <summary>
        /// Disposes any pending timer and clears the executing mark; a run already in progress
        /// still finishes but is not rescheduled.
        /// </summary>
        private void RemoveActionObject(Object Action)
        {
            lock (SyncObject)
            {
                TryRemoveActiveTimerAction(Action);
                if(CurrentExecutingActions.Contains(Action))
                {
                    CurrentExecutingActions.Remove(Action);
                }
            }
        }
#endregion
#region Private Methods
        private void TimerCallback(Action Action, Func<bool> RecurrenceCondition, TimeSpan Period)
        {
            // The firing timer is one-shot, so it is removed and disposed here; until the run
            // ends, the delegate is tracked only in CurrentExecutingActions.
            lock (SyncObject)
            {
                TryRemoveActiveTimerAction(Action);
                CurrentExecutingActions.Add(Action);
            }

            // A null condition counts as true. The condition gates only this run; the rescheduling
            // below happens whether or not the action ran.
            if (RecurrenceCondition?.Invoke() ?? true)
            {
                var Task = Factory.StartNew(Action);
                try
                {
                    // Waiting keeps the timer thread busy until the task ends, so the next period
                    // is measured from the end of the run. With a 5-minute Period and a 1-minute
                    // action, runs start at 0, 6 and 12 minutes.
                    Task.Wait();
                }
                catch (AggregateException e)
                {
                    // Task.Wait wraps task exceptions in AggregateException. Marking every inner
                    // exception handled logs it and lets the reschedule step run.
                    e.Handle((x) => 
                    {
                        Log.Warn(x, string.Format("Task throws an {0}: {1}", x.GetType(), e.Message));
                        return true;
                    });
                }
                catch(Exception ex)
                {
                    Log.Warn(ex, string.Format("Task throws an {0}: {1}", ex.GetType(), ex.Message));
                    throw;
                }
            }

            lock (SyncObject)
            {
                if(CurrentExecutingActions.Contains(Action))
                {
                    CurrentExecutingActions.Remove(Action);
                    // A positive Period schedules one new one-shot timer; zero or a negative value
                    // ends the recurrence.
                    if (Period > TimeSpan.Zero)
                    {
                        TimerCallback TimerCallback = new TimerCallback((object o) => this.TimerCallback((Action)o, RecurrenceCondition, Period));
                        ActiveTimers.TryAdd(Action, new TimerInfo(new Timer(TimerCallback, Action, Period, TimeSpan.Zero), Period));
                    }
                }
            }
        }

        private void TimerCallback<TResult>(ActionCallbackPair<TResult> Actions, Func<bool> RecurrenceCondition, TimeSpan Period)
        {
            lock (SyncObject)
            {
                TryRemoveActiveTimerAction(Actions.Action);
                CurrentExecutingActions.Add(Actions.Action);
            }

            if (RecurrenceCondition?.Invoke() ?? true)
            {
                var Task = Factory.StartNew(Actions.Action);
                try
                {
                    Task.Wait();
                }
                catch (AggregateException e)
                {
                    e.Handle((x) =>
                    {
                        Log.Warn(x, string.Format("Task throws an {0}: {1}", x.GetType(), e.Message));
                        return true;
                    });
                }
                catch (Exception ex)
                {
                    Log.Warn(ex, string.Format("Task throws an {0}: {1}", ex.GetType(), ex.Message));
                    throw;
                }
                // The result is read only after a successful run; a faulted task was already
                // logged above and skips the callback.
                if (Task.Status == TaskStatus.RanToCompletion)
                {
                    try
                    {
                        // The callback runs on the timer's thread. Its exceptions are logged and
                        // swallowed so the reschedule step still runs.
                        Actions.Callback(Task.Result);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(ex, string.Format("Callback throws an {0}: {1}", ex.GetType(), ex.Message));
                    }
                }
            }

            
            lock (SyncObject)
            {
                if (CurrentExecutingActions.Contains(Actions.Action))
                {
                    CurrentExecutingActions.Remove(Actions.Action);
                    if (Period > TimeSpan.Zero)
                    {
                        TimerCallback TimerCallback = new TimerCallback((object o) => this.TimerCallback((ActionCallbackPair<TResult>)o, RecurrenceCondition, Period));
                        ActiveTimers.TryAdd(Actions.Action, new TimerInfo(new Timer(TimerCallback, Actions, Period, TimeSpan.Zero), Period));
                    }
                }
            }
        }

        private void TryRemoveActiveTimerAction(Object Action)
        {
            TimerInfo TimerInfo;
            if(ActiveTimers.TryRemove(Action, out TimerInfo))
            {
                TimerInfo.Timer.Dispose();
            }
        }
#endregion
    }
}
