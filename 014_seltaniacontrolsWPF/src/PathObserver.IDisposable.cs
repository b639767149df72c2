/*
 * Tears down a path observer once. Under LockObject the subclass releases its own state through
 * SubDispose and the member-path chain is disposed. When the observer has a source, it then leaves
 * that source's list under the ObserverSources lock, and the source's entry is dropped once the
 * list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace seltania.controlsWPF
{
    public abstract partial class PathObserver : IDisposable
    {
        #region IDisposable Support

        private bool disposedValue;

        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    using (LockObject.EnterScope()) {
                        SubDispose();
                        MemberPath.Dispose();
                    }

                    if (ObserverSource != null) {
                        lock (ObserverSources) {
                            ObserverSources[ObserverSource].Remove(this);
                            if (!ObserverSources[ObserverSource].Any())
                                ObserverSources.Remove(ObserverSource);
                        }
                    }
                }

                _LastValue = null;
                MemberPath = null;
                ObserverSource = null;
            }
            // Set after the check, so any later Dispose call skips all cleanup.
            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
