using NLog;
using BelveNor.Services;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Intrinsics.X86;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace BelveNor
{
    /// <summary>
    /// Static helpers shared across the shell; the GetAwaiter extension below is what lets the
    /// DoOrCancel overloads write "await Token".
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>Text made safe to put into HTML (null stays null).</summary>
        public static string HtmlEncode(string text) => System.Net.WebUtility.HtmlEncode(text);

        /// <summary>
        /// Ruft eine Async Methode in einem Synchronen Kontext auf, dabei wird weiterhin der Nachrichtenverabeitungsthread verwendet
        /// </summary>
        /// <param name="async"></param>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        public static void RunAsyncAsSync(Func<Task> async)
        {
            // Captured by the lambda and read after the nested frame ends, so a failure inside the
            // async work surfaces on the calling thread instead of being lost.
            Exception? lastException = null;
            // The frame belongs to the dispatcher of the calling thread. PushFrame below keeps
            // pumping its messages, so continuations posted back to this thread can run while the
            // caller blocks.
            var DispatcherFrame = new DispatcherFrame();
            // Invoke on the dispatcher's own thread runs the lambda inline up to its first
            // incomplete await; the rest continues as queued dispatcher work.
            DispatcherFrame.Dispatcher.Invoke(async () =>
            {
                try
                {
                    await async.Invoke();
                }
                catch (Exception ex)
                {
                    lastException = ex;
                }
                finally
                {
                    // Ends the nested message loop on every path, success or failure; without it
                    // PushFrame would never return. If the work finished synchronously, Continue
                    // is already false when the frame is pushed.
                    DispatcherFrame.Continue = false;
                }
            });
            Dispatcher.PushFrame(DispatcherFrame);

            // Cancellation is rethrown as OperationCanceledException carrying the original token,
            // so callers can still tell it apart. Every other failure is wrapped in a plain
            // Exception with the original as inner exception.
            if (lastException is OperationCanceledException oce)
            {
                throw new OperationCanceledException("Fehler in Synchron ausgeführter Asynchroner Funktion!", oce, oce.CancellationToken);
            }
            if (lastException != null)
            {
                throw new Exception("Fehler in Synchron ausgeführter Asynchroner Funktion!", lastException);
            }
        }

        #region DoOrCancel

        /// <summary>
        /// Führt <paramref name="action"/> als Task aus und Wartet <b>nicht</b> auf dessen Ende!!<br/>
        /// Dabei kann  <paramref name="Token"/> zum Abbruch genutzt werden, und nach dem Abbruch erfolgt eine Exception vom
        /// Typ <see cref=" OperationCanceledException"/> oder <see cref="Exception"/> bei einem anderen Exceptiontyp.<br/>
        /// Der Rohe Task auf den Gewartet wird ist <b>nicht</b> jedoch gecanceled! und er läuft auch im Hintergrund bis er fertig ist oder terminiert wird.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="Token"></param>
        /// <remarks>
        /// Die Interne Task ruft action.Invoke die ggf auch asynchron ist, auch auf.<br/>
        /// Diese innere Task wird jedoch nicht Gecanceled es wird nur auf Ihre beendigung nicht gewartet.<br/>
        /// Ist doppelt gemoppelt, ist aber notwendig um auch bie Zeitlich aufwändigen Tasks die Möglichkeit zu geben später wenigstens abzubrechen<br/>
        /// oder das Ergebnis des abbruchs anderweitig einzusetzen, z.B. um Aufräumarbeiten zu tätigen etc.
        /// </remarks>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async Task DoOrCancel(Action action, CancellationToken Token)
        {
            Exception? LastException = null;

            // Task.Run with an already cancelled token never starts the action.
            // OperationCanceledException from the action is swallowed; any other exception is kept
            // for rethrow after the wait.
            Task DoAction = Task.Run(() => { try { action.Invoke(); } catch (OperationCanceledException) { } catch (Exception ex) { LastException = ex; } }, Token);
            {
                // The second task completes only once the token is cancelled; with a token that
                // can never be cancelled it never finishes, so the wait then ends only with the
                // action. Task.WhenAny does not rethrow the outcome of whichever task finished
                // first.
                await Task.WhenAny(DoAction, Task.Run(async () => { await Token; }, Token));
            }
            // Only an exception recorded before the wait ended is reported; the action keeps
            // running after cancellation, and anything it throws later is not seen here.
            if (LastException != null)
            {
                throw new Exception("Fehler in DoOrCancel-Action", LastException);
            }
        }

        /// <summary>
        /// Führt <paramref name="DoAction"/> aus und Wartet <b>nicht</b> auf dessen Ende!!<br/>
        /// Dabei kann  <paramref name="Token"/> zum Abbruch genutzt werden, und nach dem Abbruch erfolgt eine Exception vom
        /// Typ <see cref=" OperationCanceledException"/> oder <see cref="Exception"/> bei einem anderen Exceptiontyp.<br/>
        /// </summary>
        /// <param name="DoAction"></param>
        /// <param name="Token"></param>
        /// <remarks>Wenn <paramref name="DoAction"/> nicht (frühzeitig Token.ThrowIfCancellationRequested aufruft), so endet dieser Task nicht bzw. erst spät.</remarks>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async Task DoOrCancel(Task DoAction, CancellationToken Token)
        {
            // Only waits; the result or exception of DoAction stays on that task, and DoAction
            // itself is not cancelled.
            await Task.WhenAny(DoAction, Task.Run(async () => { await Token; }, Token));
        }

        /// <summary>
        /// Führt <paramref name="action"/> als Task aus und Wartet <b>nicht</b> auf dessen Ende!!<br/>
        /// Dabei kann  <paramref name="Token"/> zum Abbruch genutzt werden, und nach dem Abbruch erfolgt eine Exception vom
        /// Typ <see cref=" OperationCanceledException"/> oder <see cref="Exception"/> bei einem anderen Exceptiontyp.<br/>
        /// Der Rohe Task auf den Gewartet wird ist <b>nicht</b> jedoch gecanceled! und er läuft auch im Hintergrund bis er fertig ist oder terminiert wird.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="Token"></param>
        /// <param name="FallBackValue">Default Value im falle einer Exception</param>
        /// <remarks>
        /// Die Interne Task ruft action.Invoke die ggf auch asynchron ist, auch auf.<br/>
        /// Diese innere Task wird jedoch nicht Gecanceled es wird nur auf Ihre beendigung nicht gewartet.<br/>
        /// Ist doppelt gemoppelt, ist aber notwendig um auch bie Zeitlich aufwändigen Tasks die Möglichkeit zu geben später wenigstens abzubrechen<br/>
        /// oder das Ergebnis des abbruchs anderweitig einzusetzen, z.B. um Aufräumarbeiten zu tätigen etc.
        /// </remarks>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async Task<T> DoOrCancel<T>(Func<T> action, CancellationToken Token, T FallBackValue = default(T))
        {
            Exception? LastException = null;

            // The parameter is captured, so the action's result overwrites it. Example: with
            // FallBackValue -1, an action returning 5 yields 5, while cancellation before it
            // finishes or an OperationCanceledException from it yields -1.
            Task DoAction = Task.Run(() => { try { FallBackValue = action.Invoke(); } catch (OperationCanceledException) { } catch (Exception ex) { LastException = ex; } }, Token);
            {
                await Task.WhenAny(DoAction, Task.Run(async () => { await Token; }, Token));
            }
            if (LastException != null)
            {
                throw new Exception("Fehler in DoOrCancel-Action", LastException);
            }
            // Read once the wait ends; a result the action produces after cancellation does not
            // reach this caller.
            return FallBackValue;
        }

        /// <summary>
        /// Führt <paramref name="action"/> als Task aus und Wartet <b>nicht</b> auf dessen Ende!!<br/>
        /// Dabei kann  <paramref name="Token"/> zum Abbruch genutzt werden, und nach dem Abbruch erfolgt eine Exception vom
        /// Typ <see cref=" OperationCanceledException"/> oder <see cref="Exception"/> bei einem anderen Exceptiontyp.<br/>
        /// </summary>
        /// <param name="action"></param>
        /// <param name="Token"></param>
        /// <param name="FallBackValue">Default Value im falle einer Exception</param>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async Task<T> DoOrCancel<T>(Func<Task<T>> action, CancellationToken Token, T FallBackValue = default(T))
        {
            Exception? LastException = null;

            // As in the synchronous overload, but the awaited result of the returned task is what
            // replaces FallBackValue.
            Task DoAction = Task.Run(async() => { try { FallBackValue = await action.Invoke(); } catch (OperationCanceledException) { } catch (Exception ex) { LastException = ex; } }, Token);
            {
                await Task.WhenAny(DoAction, Task.Run(async () => { await Token; }, Token));
            }
            if (LastException != null)
            {
                throw new Exception("Fehler in DoOrCancel-Action", LastException);
            }
            return FallBackValue;
        }

        /// <summary>
        /// Führt <paramref name="action"/> als Task aus und Wartet <b>nicht</b> auf dessen Ende!!<br/>
        /// Dabei kann  <paramref name="Token"/> zum Abbruch genutzt werden, und nach dem Abbruch erfolgt eine Exception vom
        /// Typ <see cref=" OperationCanceledException"/> oder <see cref="Exception"/> bei einem anderen Exceptiontyp.<br/>
        /// Der Rohe Task auf den Gewartet wird ist <b>nicht</b> jedoch gecanceled! und er läuft auch im Hintergrund bis er fertig ist oder terminiert wird.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="Token"></param>
        /// <remarks>
        /// Die Interne Task ruft action.Invoke die ggf auch asynchron ist, auch auf.<br/>
        /// Diese innere Task wird jedoch nicht Gecanceled es wird nur auf Ihre beendigung nicht gewartet.<br/>
        /// Ist doppelt gemoppelt, ist aber notwendig um auch bie Zeitlich aufwändigen Tasks die Möglichkeit zu geben später wenigstens abzubrechen<br/>
        /// oder das Ergebnis des abbruchs anderweitig einzusetzen, z.B. um Aufräumarbeiten zu tätigen etc.
        /// </remarks>
        /// <exception cref="OperationCanceledException"></exception>
        /// <exception cref="Exception"></exception>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async Task DoOrCancel(Func<Task> action, CancellationToken Token)
        {
            Exception? LastException = null;

            // Task.Run unwraps the async lambda, so DoAction finishes only after the action's
            // awaited task has completed, not at its first await.
            Task DoAction = Task.Run(async () => { try { await action.Invoke(); } catch (OperationCanceledException) { } catch (Exception ex) { LastException = ex; } }, Token);
            {
                await Task.WhenAny(DoAction, Task.Run(async () => { await Token; }, Token));
            }

            if (LastException != null)
            {
                throw new Exception("Fehler in DoOrCancel-Action", LastException);
            }
        }


        #endregion


        /// <summary>
        /// CancellationTokens await-fähig machen ohne eine neue Exception zu werfen.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public struct CancellationTokenAwaiter : ICriticalNotifyCompletion
        {
            internal CancellationToken CancellationToken;

            public CancellationTokenAwaiter(CancellationToken cancellationToken)
            {
                CancellationToken = cancellationToken;
            }

            public object GetResult()
            {
                // Awaiting a token therefore ends by throwing OperationCanceledException once it
                // is cancelled. The InvalidOperationException branch is reached only if GetResult
                // is called before cancellation, which await does not do because it waits for
                // IsCompleted or the registered continuation.
                if (this.IsCompleted)
                {
                    throw new OperationCanceledException();
                }
                else
                {
                    throw new InvalidOperationException("The cancellation token has not yet been cancelled.");
                }
            }

            public bool IsCompleted => CancellationToken.IsCancellationRequested;

            public void OnCompleted(Action continuation)
            {
                // Register runs the continuation once the token is cancelled, immediately if it
                // already is; for a token that can never be cancelled the continuation never runs.
                CancellationToken.Register(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                CancellationToken.Register(continuation);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static CancellationTokenAwaiter GetAwaiter(this CancellationToken ct)
        {
            // Extension method that makes "await token" compile for any CancellationToken.
            return new CancellationTokenAwaiter() { CancellationToken = ct };
        }



        /// <summary>
        /// Starts at midnight of the current day, so the first call qualifies once more than
        /// minSecondsSinceLastGC have passed since midnight; at 08:00 that is 28800 seconds.
        /// </summary>
        private static DateTime CheckGCTime = DateTime.Today; 
        private static Task? CheckGCTask = null;

        public static void CheckGC(double minSecondsSinceLastGC = 20)
        {
            // The log service is optional; without a registration Log stays null and all logging
            // below is skipped.
            var Log = Prism.Ioc.ContainerLocator.Container.IsRegistered<ILogService>() ? Prism.Ioc.ContainerLocator.Container.Resolve<ILogService>() : null;
            using (Log?.Tracer(minSecondsSinceLastGC))
            {
                // A collection starts only when the interval has passed and none is pending. With
                // the default 20, a collection that ends at 10:00:05 allows the next one after
                // 10:00:25.
                if ((DateTime.Now - CheckGCTime).TotalSeconds > minSecondsSinceLastGC &&
                    CheckGCTask == null)
                {
                    // Stamped before the task starts, so callers arriving in the meantime fail the
                    // time check instead of queuing more tasks.
                    CheckGCTime = DateTime.Now;
                    bool doTask = true;
                    // Starts at zero, so the task blocks until doTask has been decided below; the
                    // task must not read doTask before the CompareExchange.
                    System.Threading.SemaphoreSlim s = new System.Threading.SemaphoreSlim(0, 1);
                    var t = Task.Run(async () =>
                    {
                        await s.WaitAsync();
                        if (doTask)
                        {
                            Log?.Debug("GarbageCollection... (start)");
                            GC.Collect();
                            // The first Collect queues finalizers, this wait lets them run, and
                            // the second Collect reclaims the objects they released.
                            GC.WaitForPendingFinalizers();
                            GC.Collect();
                            Log?.Debug("GarbageCollection... (done)");
                            // Restamped after the collection so the interval counts from its end.
                            CheckGCTime = DateTime.Now;
                            // Clearing the slot lets the next throttled call start a new
                            // collection.
                            System.Threading.Interlocked.Exchange(ref CheckGCTask, null);
                        }
                    });
                    // Only the caller whose task is stored in CheckGCTask lets it collect; a task
                    // that loses the race is released with doTask false and exits without
                    // collecting.
                    if (System.Threading.Interlocked.CompareExchange(ref CheckGCTask, t, null) != null)
                    {
                        doTask = false;
                    }
                    s.Release();
                }
            }
        }


    }
}
