// Gap: AsyncHelper, written from its callers in 053 (RunSync from property getters and synchronous
// loads, Invoke/InvokeAsync to set bound properties on the UI thread). RunSync runs the work on the
// thread pool like 007's internal helper of the same name, so a UI synchronisation context cannot
// deadlock it.
using System.Windows;

namespace Priletra.life
{
    public static class AsyncHelper
    {
        public static void RunSync(Func<Task> func) => Task.Run(func).GetAwaiter().GetResult();

        public static T RunSync<T>(Func<Task<T>> func) => Task.Run(func).GetAwaiter().GetResult();

        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        public static Task InvokeAsync(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return Task.CompletedTask;
            }
            return dispatcher.InvokeAsync(action).Task;
        }
    }
}
