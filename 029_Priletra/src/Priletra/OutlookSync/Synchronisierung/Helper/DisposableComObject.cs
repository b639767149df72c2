using System.Runtime.InteropServices;

namespace Priletra.OutlookSync.Synchronisierung.Helper
{
    /// <summary>
    /// Wraps one COM reference so a using block releases it; Dispose sets Data to null, so a second
    /// call does nothing.
    /// </summary>
    internal class DisposableComObject<T> : IDisposable where T : class
    {
        public T? Data;

        public DisposableComObject() { }
        ~DisposableComObject() { Dispose(); }
        public DisposableComObject(T Data) { this.Data = Data; }

        public void Dispose()
        {
            if (Data != null)
            {
                // Only a COM object has a reference to release (the Outlook stand-in hands out plain objects).
                if (Marshal.IsComObject(Data)) Marshal.FinalReleaseComObject(Data);
                Data = null;
            }
        }
    }
}
