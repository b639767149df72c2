/*
 * Records the current thread's name when created and restores it on Dispose if it changed; a null
 * name is never restored.
 */
using System;
using System.Threading;

namespace Raldero.Components.Threading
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
            if (Name != null) {
                // Uses the thread running Dispose, which may not be the one that created this
                // object.
                var Thread = System.Threading.Thread.CurrentThread;
                if (Thread.Name != Name) {
                    try {
                        Thread.Name = Name;
                    } catch (Exception) { }
                }
                Name = null;
            }
        }
    }
}
