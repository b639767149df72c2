/*
 * Runs delegates at a start time and can repeat them, using one one-shot System.Threading.Timer
 * per delegate and running each execution as a task on this scheduler. ActiveTimers maps each
 * queued delegate to its pending timer, and CurrentExecutingActions marks delegates whose timer
 * has fired and whose run is in progress. When a timer fires, its entry is removed and disposed,
 * the delegate is marked, run and waited for. A new timer is created for the next period only if
 * the mark is still there afterwards. RemoveAction and the suspend overrides clear that mark.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Raldero.Components.Threading
{
    public class TimerTaskScheduler : LimitedConcurrencyLevelTaskSchedulerBase
    {
        /// <summary>
        /// Keyed by the delegate instance itself, so RemoveAction must receive the same instance
        /// that was queued. For functions the key is the Func, not its callback.
        /// </summary>
        private ConcurrentDictionary<object, TimerInfo> ActiveTimers;
        /// <summary>
        /// A plain List, so every read and write here happens inside lock(SyncObject).
        /// </summary>
        private List<object> CurrentExecutingActions;

        public TimerTaskScheduler(int MaxDegreeOfParallelism)
            : base(MaxDegreeOfParallelism)
        {
            // A TaskFactory bound to this scheduler, so StartNew runs the timed work through this
            // scheduler instead of the default one.
            this.Factory = new TaskFactory(this);

            ActiveTimers = new ConcurrentDictionary<object, TimerInfo>();
            CurrentExecutingActions = new List<object>();

            Log.Debug($"TimerTaskScheduler created in Thread {Thread.CurrentThread.ManagedThreadId}");
        }

        public TaskFactory Factory { get; }

        protected internal override void SuspendTasks(params object[] Tasks)
        {
            base.SuspendTasks(Tasks);

            // Selects the pending timers whose delegate is among Tasks; delegates that are not
            // queued are simply ignored.
            var ActiveTimerTasks = ActiveTimers
                .Where(x => Tasks.Contains(x.Key))
                .ToArray();

            SuspendTimers(ActiveTimerTasks);
        }

        protected internal override void ResumeTasks(params object[] Tasks)
        {
            base.ResumeTasks(Tasks);

            var ActiveTimerTasks = ActiveTimers
                .Where(x => Tasks.Contains(x.Key))
                .ToArray();

            ResumeTimers(ActiveTimerTasks);
        }

        protected internal override void SuspendAllTasks()
        {
            base.SuspendAllTasks();

            SuspendTimers(ActiveTimers);
        }

        protected internal override void ResumeAllTasks()
        {
            base.ResumeAllTasks();

            ResumeTimers(ActiveTimers);
        }

        private void SuspendTimers(IEnumerable<KeyValuePair<object, TimerInfo>> Timers)
        {
            foreach (var Timer in Timers)
            {
                // An infinite due time stops the timer without disposing it, so the entry stays in
                // ActiveTimers for a later resume.
                Timer.Value.Timer.Change(Timeout.Infinite, 0);

                lock (this.SyncObject)
                {
                    // Clearing the mark lets a run already in progress finish without scheduling
                    // its next period. Its entry was removed when it fired, so a later resume does
                    // not restart it either.
                    if (CurrentExecutingActions.Contains(Timer.Key))
                    {
                        CurrentExecutingActions.Remove(Timer.Key);
                    }
                }
            }
        }

        private void ResumeTimers(IEnumerable<KeyValuePair<object, TimerInfo>> Timers)
        {
            foreach (var Timer in Timers)
            {
                // Restarts as one-shot with the stored Interval as due time, not the time left.
                // For example, a 10-minute start delay suspended after 8 minutes fires 10 minutes
                // after the resume.
                Timer.Value.Timer.Change(Timer.Value.Interval, TimeSpan.Zero);
            }
        }

        /// <summary>
        /// A zero Period, the default, means a single run. A positive Period schedules the next run
        /// that long after the previous run finishes.
        /// </summary>
        public void QueueAction(Action ExecuteAction, Func<bool> TaskExecuteCondition, DateTime StartTime, TimeSpan Period = new TimeSpan())
        {
            Log.Debug($"Timer callback created in Thread {Thread.CurrentThread.ManagedThreadId}");

            TimerCallback TimerCallbackDelegate = (o) => { this.TimerCallback((Action)o, TaskExecuteCondition, Period); };
            // A StartTime in the past clamps to zero, so the timer fires at once. A StartTime 10
            // minutes ahead gives a due time of about 10 minutes.
            var Dueue = StartTime - DateTime.Now;
            if (Dueue < TimeSpan.Zero)
            {
                Dueue = TimeSpan.Zero;
            }

            // The timer is created stopped and started only inside the lock after registration.
            // The callback also takes the lock first, so it cannot look up the entry before it
            // exists.
            var QueuedTimer = new System.Threading.Timer(TimerCallbackDelegate, ExecuteAction, Timeout.Infinite, Timeout.Infinite);
            lock (this.SyncObject)
            {
                // If this delegate is already in ActiveTimers, TryAdd keeps the existing entry and
                // this new timer is not stored.
                ActiveTimers.TryAdd(ExecuteAction, new TimerInfo(QueuedTimer, Dueue));
                QueuedTimer.Change(Dueue, TimeSpan.Zero);
            }

            Log.Debug($"Action {ExecuteAction.Method.ToString()} queued and will be startet in {Dueue.TotalMinutes} minutes.");
        }

        /// <summary>
        /// Schedules the same way as the Action overload, but the timer state pairs the function
        /// with the callback that receives its result.
        /// </summary>
        public void QueueAction<TResult>(Func<TResult> ExecuteFunction, Action<TResult> CallbackAction, Func<bool> RecurrenceCondition, DateTime StartTime, TimeSpan Period = new TimeSpan())
        {
            Log.Debug($"Timer callback created in Thread {Thread.CurrentThread.ManagedThreadId}");

            TimerCallback TimerCallbackDelegate = (o) => { this.TimerCallback((ActionCallbackPair<TResult>)o, RecurrenceCondition, Period); };
            var Dueue = StartTime - DateTime.Now;
            if (Dueue < TimeSpan.Zero)
            {
                Dueue = TimeSpan.Zero;
            }

            var QueuedTimer = new System.Threading.Timer(TimerCallbackDelegate, new ActionCallbackPair<TResult>(ExecuteFunction, CallbackAction), Timeout.Infinite, Timeout.Infinite);
            lock (this.SyncObject)
            {
                ActiveTimers.TryAdd(ExecuteFunction, new TimerInfo(QueuedTimer, Dueue));
                QueuedTimer.Change(Dueue, TimeSpan.Zero);
            }

            Log.Debug($"Function {ExecuteFunction.Method.ToString()} queued and will be startet in {Dueue.TotalMinutes} minutes.");
        }

        public void RemoveAction<TResult>(Func<TResult> Function)
        {
            this.RemoveActionObject(Function);
        }

        public void RemoveAction(Action Action)
        {
            this.RemoveActionObject(Action);
        }

        /// <summary>
        /// Disposes the pending timer, if any, and clears the executing mark so a run in progress
        /// does not reschedule itself. A run that has already started still completes.
        /// </summary>
        private void RemoveActionObject(object Action)
        {
            lock (this.SyncObject)
            {
                TryRemoveActiveTimerAction(Action);

                if (CurrentExecutingActions.Contains(Action))
                {
                    CurrentExecutingActions.Remove(Action);
                }
            }
        }

        private void TimerCallback(Action Action, Func<bool> RecurrenceCondition, TimeSpan Period)
        {
            lock (this.SyncObject)
            {
                // The firing timer is unregistered and disposed before the run; the mark added
                // next later decides rescheduling.
                TryRemoveActiveTimerAction(Action);

                CurrentExecutingActions.Add(Action);
            }

            // A null condition counts as true. A false condition skips this run, but the delegate
            // is still rescheduled below when Period is positive.
            if (RecurrenceCondition?.Invoke() ?? true)
            {
                try
                {
                    var Task = this.Factory.StartNew(Action);
                    // Wait blocks the timer thread until the task ends, so the next period is
                    // measured from the end of the run. A faulted task surfaces as an
                    // AggregateException, which is logged and swallowed.
                    Task.Wait();
                }
                catch (AggregateException e)
                {
                    e.Handle(x =>
                    {
                        Log.Warn(x, $"Task throws an {x.GetType()}: {e.Message}");
                        return true;
                    });
                }
                catch (Exception e)
                {
                    Log.Warn(e, $"Task throws an {e.GetType()}: {e.Message}");
                    throw;
                }
            }

            lock (this.SyncObject)
            {
                // A missing mark means RemoveAction or a suspend ran during execution, so no new
                // timer is created.
                if (CurrentExecutingActions.Contains(Action))
                {
                    CurrentExecutingActions.Remove(Action);

                    if (Period > TimeSpan.Zero)
                    {
                        TimerCallback TimerCallbackDelegate = (o) => { this.TimerCallback((Action)o, RecurrenceCondition, Period); };

                        // A fresh one-shot timer rather than a periodic one, so each run starts
                        // Period after the previous one completed.
                        ActiveTimers.TryAdd(Action, new TimerInfo(new System.Threading.Timer(TimerCallbackDelegate, Action, Period, TimeSpan.Zero), Period));
                    }
                }
            }
        }

        private void TimerCallback<TResult>(ActionCallbackPair<TResult> Actions, Func<bool> RecurrenceCondition, TimeSpan Period)
        {
            lock (this.SyncObject)
            {
                TryRemoveActiveTimerAction(Actions.Action);

                CurrentExecutingActions.Add(Actions.Action);
            }

            if (RecurrenceCondition?.Invoke() ?? true)
            {
                try
                {
                    var Task = this.Factory.StartNew(Actions.Action);
                    Task.Wait();

                    // Task.Result is read only after Wait, so the callback receives the finished
                    // value.
                    InvokeCallback(Actions.Callback, Task.Result);
                }
                catch (AggregateException e)
                {
                    e.Handle(x =>
                    {
                        Log.Warn(x, $"Task throws an {x.GetType()}: {e.Message}");

                        return true;
                    });

                    // On a faulted task the callback still runs and receives default(TResult), for
                    // example 0 for int or null for a reference type.
                    InvokeCallback(Actions.Callback, default(TResult));
                }
                catch (Exception e)
                {
                    Log.Warn(e, $"Task throws an {e.GetType()}: {e.Message}");
                    throw;
                }
            }

            lock (this.SyncObject)
            {
                if (CurrentExecutingActions.Contains(Actions.Action))
                {
                    CurrentExecutingActions.Remove(Actions.Action);

                    if (Period > TimeSpan.Zero)
                    {
                        TimerCallback TimerCallbackDelegate = (o) => { this.TimerCallback((ActionCallbackPair<TResult>)o, RecurrenceCondition, Period); };

                        // The pair is stored again as timer state so the next run also reaches the
                        // callback.
                        ActiveTimers.TryAdd(Actions.Action, new TimerInfo(new System.Threading.Timer(TimerCallbackDelegate, Actions, Period, TimeSpan.Zero), Period));
                    }
                }
            }
        }

        /// <summary>
        /// Callback exceptions are logged and swallowed, so they never reach the timer thread or
        /// stop rescheduling.
        /// </summary>
        private void InvokeCallback<TResult>(Action<TResult> Callback, TResult Result)
        {
            try
            {
                Callback(Result);
            }
            catch (Exception e)
            {
                Log.Warn(e, $"Callback throws an {e.GetType()}: {e.Message}");
            }
        }

        private void TryRemoveActiveTimerAction(object Action)
        {
            // Only a timer that is actually removed gets disposed; an absent key does nothing.
            if (ActiveTimers.TryRemove(Action, out var Timer))
            {
                Timer.Timer.Dispose();
            }
        }
    }
}
