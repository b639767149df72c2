/*
 * Applies a function from T to T2 inside a task-mode delayed process, passing it the argument the
 * base supplies, then queues the result and any exception to a callback on the application
 * dispatcher.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    public class DelayedDispatcherTask<T, T2> : DelayedProcess<T>
    {
        public DelayedDispatcherTask(Func<T, T2> action, Action<T2, Exception> DispatcherAction,
            int StdDelay = 0, int StdMaxDelay = int.MaxValue, DispatcherPriority Priorität = DispatcherPriority.Normal, bool FireAndForget = false) :
            base(ProcessExecutionMode.Task, (x) =>
            {
                var y = default(T2);
                Exception ex = null;
                try
                {
                    y = action(x);
                }
                catch (Exception e)
                {
                    // An exception leaves y at default(T2) and goes to the callback instead of
                    // escaping.
                    ex = e;
                }
                Application.Current.Dispatcher.BeginInvoke(DispatcherAction, Priorität, y, ex);
            }, StdDelay, StdMaxDelay, FireAndForget, DispatcherPriority.Normal)
        { }
    }
}
