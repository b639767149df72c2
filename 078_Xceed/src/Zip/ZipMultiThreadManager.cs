/*
 * Wraps a MultiThreadManager, started at construction, and counts update references under a lock.
 * BeginUpdate and EndUpdate add and release references, and releasing the last one calls
 * ProcessItems with wait set, draining queued items. A waiting ProcessItems call uses m_waiting so
 * that a concurrent waiting call returns at once instead of waiting a second time.
 */
using System;
using Xceed.FileSystem;
using Xceed.FileSystem.Threading;
using Xceed.Utils.Collections;
using Xceed.Utils.Threading;

namespace Xceed.Zip
{
  public class ZipMultiThreadManager : IMultiThreadManager, IDisposable
  {
    public const int MaxThreads = 64;
    public const int MinMemoryPerThread = 1048576;
    public const int DefaultMemoryPerThread = 33554432;
    public const int MaxMemoryPerThread = 1073741824;

    public ZipMultiThreadManager()
        : this( ZipMultiThreadManager.MaxThreads )
    {
    }

    public ZipMultiThreadManager( int numThreads )
        : this( numThreads, 0 )
    {
    }

    public ZipMultiThreadManager( int numThreads, int memoryPerThread )
    {
      m_lock = new object();
      m_multiThreadManager = new MultiThreadManager( numThreads, memoryPerThread );
      m_multiThreadManager.Start();
    }

    ~ZipMultiThreadManager()
    {
      Dispose( false );
    }

    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// Only an explicit Dispose disposes the inner manager; from the finalizer the reference is
    /// just dropped, since the inner object may already have been finalized.
    /// </summary>
    protected virtual void Dispose( bool explicitDispose )
    {
      if( explicitDispose == true )
      {
        if( m_multiThreadManager != null )
        {
          m_multiThreadManager.Dispose();
        }
      }

      m_multiThreadManager = null;
    }

    public int NumThreads
    {
      get
      {
        return m_multiThreadManager.NumThreads;
      }
    }

    public int MemoryPerThread
    {
      get
      {
        return m_multiThreadManager.MemoryPerThread;
      }
    }

    internal void BeginUpdate()
    {
      BeginUpdate( null, null );
    }

    internal void BeginUpdate( FileSystemEvents events, object userData )
    {
      AddReference();
    }

    internal void EndUpdate()
    {
      EndUpdate( null, null );
    }

    internal void EndUpdate( FileSystemEvents events, object userData )
    {
      ReleaseReference();
    }

    public void QueueItem( IMultiThreadItem item )
    {
      m_multiThreadManager.QueueItem( item );
    }

    public void ProcessItems( bool wait )
    {
      if( wait == true )
      {
        bool waiting;

        lock( m_lock )
        {
          waiting = m_waiting;
          m_waiting = true;
        }

        // Only the caller that found m_waiting false runs the blocking wait; a caller arriving
        // meanwhile returns without waiting, and the flag is cleared afterwards so later waits
        // proceed.
        if( waiting == false )
        {
          m_multiThreadManager.ProcessItems( true );
          lock( m_lock )
          {
            m_waiting = false;
          }
        }
      }
      else
        m_multiThreadManager.ProcessItems( false );
    }

    internal void AddReference()
    {
      lock( m_lock )
      {
        m_references++;
      }
    }

    internal void ReleaseReference()
    {
      bool isClosing = false;

      lock( m_lock )
      {
        // An extra release with no references is ignored and triggers nothing. Example: two
        // BeginUpdate calls then two EndUpdate calls go 2, 1, 0, and only the second release
        // drains the queue.
        if( m_references > 0 )
        {
          if( --m_references == 0 )
          {
            isClosing = true;
            m_references = 0;
          }
        }
      }

      // The drain runs outside the lock, so other threads can still add or release references
      // while it waits.
      if( isClosing == true )
        ProcessItems( true );
    }

    private Object m_lock;
    private MultiThreadManager m_multiThreadManager;
    private Int64 m_references;
    private bool m_waiting;
  }
}
