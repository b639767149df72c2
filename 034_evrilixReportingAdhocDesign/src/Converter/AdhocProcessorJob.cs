using System;
using System.Threading;

namespace evrilix.Reporting.AdhocDesign.Converter;

// base class for our jobs
abstract class AdhocProcessorJob : IDisposable
{
    public AdhocProcessorJob()
    {
        // Starts unsignalled; nothing in this class ever sets it, and Dispose releases it.
        this.WaitHandle = new ManualResetEvent(false);
    }

    public ManualResetEvent WaitHandle { get; }

    public Exception? Error { get; internal set; }

    #region execution methods for pool usage

    public abstract void Execute(ListLabel ll);

    /// <summary>
    /// Override to stop a running Execute from another thread; by default a started job simply runs
    /// to its end.
    /// </summary>
    public virtual void TryCancel()
    {
        // does nothin by default
    }

    #endregion
    #region Disposable support

    private bool disposedValue;

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                // Only the wait handle is owned here; the ListLabel handed to Execute is never
                // disposed by the job.
                this.WaitHandle.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
    }

    #endregion
}
