/*
 * Runs a parameterless function as a task-mode delayed process, then queues its result and any
 * thrown exception onto the application dispatcher for the given callback.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    public class DelayedDispatcherSubTask<T> : DelayedSubProcess
    {
        public DelayedDispatcherSubTask(Func<T> action, Action<T, Exception> DispatcherAction,
            int StdDelay = 0, int StdMaxDelay = int.MaxValue, DispatcherPriority Priorität = DispatcherPriority.Normal, bool FireAndForget = false) :
            base(ProcessExecutionMode.Task, () =>
            {
                var x = default(T);
                Exception ex = null;
                try
                {
                    x = action();
                }
                catch (Exception e)
                {
                    // A failing action still reaches the callback, with x left as default(T)
                    // beside the exception.
                    ex = e;
                }
                // Priorität sets only this callback's priority; the base process always receives
                // DispatcherPriority.Normal.
                Application.Current.Dispatcher.BeginInvoke(DispatcherAction, Priorität, x, ex);
            }, StdDelay, StdMaxDelay, FireAndForget, DispatcherPriority.Normal)
        { }
    }
}
