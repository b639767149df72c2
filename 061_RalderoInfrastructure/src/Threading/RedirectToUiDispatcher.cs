using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Raldero.Infrastructure.Threading
{
    public class RedirectToUiDispatcher
    {
        /// <summary>
        /// Startet einen Prozess-Abschnitt im Methoden-Pool anschließend wird der Code im Dispatcher der UI-App ausgeführt.
        /// Gut geeignet um Zugriffe auf Netzwerke oder Datenbankserver abzukapseln oder andere in Millisekunden Zeitlich langlaufender Operationen.
        /// </summary>
        public static void Start(Func<object, object> AsyncDo, Action<object> DispatcherDo, object Parameter, DispatcherPriority Priority = DispatcherPriority.Normal)
        {
            // Exceptions from AsyncDo are caught and passed to DispatcherDo as the result, so
            // DispatcherDo must check whether its argument is an Exception.
            _ = Task.Run(() =>
            {
                try
                {
                    object Result = null;
                    try
                    {
                        Result = AsyncDo.Invoke(Parameter);
                    }
                    catch (Exception ex)
                    {
                        Result = ex;
                    }
                    // Application.Current is not null-checked here, unlike in ProcessBase, so this
                    // throws once the application has shut down.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherDo, Priority, Result);
                }
                catch (TaskCanceledException) { }
            });
        }
    }
}
