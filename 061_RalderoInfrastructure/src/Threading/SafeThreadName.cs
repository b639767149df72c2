using System;
using System.Threading;

// Instanziiert mit dem anschließend nach IDisposable.Dispose der Threadname auf den des Instanziierungszeitpunktes zurückgesetzt wird.
// Wird verwendet um in absehbaren Zeiten Threadnamen zu wechseln, harte Excepts werden dennoch umfangen.
namespace Raldero.Infrastructure.Threading
{
    public class SafeThreadName : IDisposable
    {
        private string Name;
        public SafeThreadName()
        {
            Name = Thread.CurrentThread.Name;
        }

        public void Dispose()
        {
            // A null name means the thread had no name or Dispose has already run; in both cases
            // nothing is reset, so repeated Dispose calls do nothing.
            if (Name != null)
            {
                Thread T = Thread.CurrentThread;
                if (T.Name != Name)
                {
                    // Setting Thread.Name can throw, on older frameworks whenever a name has
                    // already been set, so the failure is ignored and the current name stays.
                    try
                    {
                        T.Name = Name;
                    }
                    catch (Exception) { }
                }

                Name = null;
            }
        }
    }
}
