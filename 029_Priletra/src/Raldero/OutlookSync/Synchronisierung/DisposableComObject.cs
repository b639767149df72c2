/*
 * Holds one value and, when disposed or finalized, fully releases it if it is a COM object, then
 * clears it. The disposedValue flag lets only the first call act, so an explicit Dispose followed
 * by the finalizer never releases twice.
 */
using System;
using System.Runtime.InteropServices;

namespace Raldero.OutlookSync.Synchronisierung
{
    public class DisposableComObject<T> : IDisposable
    {
        private bool disposedValue;
        public T? Data;

        public DisposableComObject(T Data)
        {
            this.Data = Data;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (Data != null)
                {
                    // Only a COM object has a reference to release (the Outlook stand-in hands out plain objects).
                    if (Marshal.IsComObject(Data)) Marshal.FinalReleaseComObject(Data);
                    Data = default(T);
                }

                disposedValue = true;
            }
        }

        ~DisposableComObject()
        {
            Dispose(disposing: false);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
