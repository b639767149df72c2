using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    /// <summary>
    /// Runs work on the thread pool and passes the result, or the thrown exception, to the UI
    /// dispatcher.
    /// </summary>
    public class RedirectToUiDispatcher
    {
        /// <summary>
        /// Redirects to UI dispatcher.
        /// </summary>
        /// <param name="AsyncDo">The do when multithreading.</param>
        /// <param name="DispatcherDo">The do on the dispatcher.</param>
        /// <param name="Priority">The priority.</param>
        /// <param name="Parameter">The parameter.</param>
        public static void Start(Func<Object, Object> AsyncDo, Action<Object> DispatcherDo, Object Parameter, DispatcherPriority Priority = DispatcherPriority.Normal)
        {
            Task.Run(() => {
                try {
                    Object Return = null;
                    try {
                        Return = AsyncDo(Parameter);
                    } catch (Exception e) {
                        // The exception is passed as the result, so DispatcherDo has to check the
                        // type of its argument.
                        Return = e;
                    }
                    // Application.Current must exist when the work finishes, or the exception ends
                    // this task.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherDo, Priority, Return);
                } catch (TaskCanceledException) {
                };
            });
        }
    }
}
