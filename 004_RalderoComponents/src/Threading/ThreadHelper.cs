/*
 * Runs a primary function on a thread-pool task, then posts its outcome to the application's WPF
 * dispatcher for a continuation. In both overloads, an exception from the primary function is
 * passed to the continuation in place of a result, so the continuation must check its argument's
 * type.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Raldero.Components.Threading
{
    public static class ThreadHelper
    {
        /// <summary>
        /// Beginns the asynchronous then dispatcher.
        /// </summary>
        /// <param name="PrimaryAction">The primary action.</param>
        /// <param name="ContinueAction">The continue action.</param>
        /// <param name="PrimaryActionParameter">The primary action parameter.</param>
        public static void BeginAsyncThenDispatcher(Func<Object, Task<Object>> PrimaryAction, Action<Object> ContinueAction, Object PrimaryActionParameter = null)
        {
            Task.Run(async () => {
                try {
                    Object Result = null;
                    try {
                        // Exceptions thrown while starting PrimaryAction or while awaiting its
                        // task both reach the catch below.
                        var TaskResult = PrimaryAction(PrimaryActionParameter);
                        // A null task is not awaited, and the continuation then receives null.
                        if (TaskResult != null) {
                            Object Value = await TaskResult;
                            Result = Value;
                        }
                    } catch (Exception e) {
                        Result = e;
                    }
                    // BeginInvoke only queues the continuation, so this pool task ends right after
                    // posting.
                    Application.Current.Dispatcher.BeginInvoke(ContinueAction, Result);
                } catch (TaskCanceledException) {
                };
            });
        }
        /// <summary>
        /// Beginns the asynchronous then dispatcher.
        /// </summary>
        /// <param name="PrimaryAction">The primary action.</param>
        /// <param name="ContinueAction">The continue action.</param>
        /// <param name="PrimaryActionParameter">The primary action parameter.</param>
        public static void BeginAsyncThenDispatcher(Func<Object, Object> PrimaryAction, Action<Object> ContinueAction, Object PrimaryActionParameter = null)
        {
            Task.Run(() => {
                try {
                    Object Result;
                    try {
                        // The continuation receives whatever this returns, including null.
                        Result = PrimaryAction(PrimaryActionParameter);
                    } catch (Exception e) {
                        Result = e;
                    }
                    Application.Current.Dispatcher.BeginInvoke(ContinueAction, Result);
                } catch (TaskCanceledException) {
                };
            });
        }
    }
}
