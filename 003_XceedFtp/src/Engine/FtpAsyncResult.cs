/*
 * Implements IAsyncResult around a ManualResetEvent and records either an error or a return value.
 * Complete is first-wins: it stores the outcome and sets the event, then calls the callback after
 * releasing the lock, so the callback never runs while the lock is held. After Dispose the event
 * is released, Complete does nothing and AsyncWaitHandle throws ObjectDisposedException.
 */
using System;
using System.Threading;

namespace Xceed.Ftp.Engine
{
  internal class FtpAsyncResult : IAsyncResult, IDisposable
  {
    /// <summary>
    /// userState names the owner, kept apart from the caller's AsyncState; FtpCommandAsyncResult
    /// stores its command here.
    /// </summary>
    public FtpAsyncResult( object userState, AsyncCallback callback, object state )
    {
      m_userState = userState;
      m_callback = callback;
      m_state = state;
    }

    public FtpAsyncResult( AsyncCallback callback, object state )
      : this( null, callback, state )
    {
    }

    public object AsyncState
    {
      get
      {
        return m_state;
      }
    }

    WaitHandle IAsyncResult.AsyncWaitHandle
    {
      get
      {
        CheckIfDisposed();

        return m_waitEvent;
      }
    }

    public WaitHandle AsyncWaitHandle
    {
      get
      {
        CheckIfDisposed();

        return m_waitEvent;
      }
    }

    public bool CompletedSynchronously
    {
      get
      {
        return m_completedSynchronously; 
      }
    }

    public bool IsCompleted
    {
      get
      {
        return m_completed;
      }
    }

    /// <summary>
    /// The event is closed only on the disposing path. In both paths the callback is dropped, and
    /// m_disposed makes any later Complete return without effect.
    /// </summary>
    private void Dispose( bool disposing )
    {
      lock( m_lock )
      {
        if( !m_disposed )
        {
          if( disposing )
            m_waitEvent.Close();

          m_callback = null;
          m_waitEvent = null;

          m_disposed = true;
        }
      }
    }

    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }

    ~FtpAsyncResult()
    {
      Dispose( false );
    }

    private void CheckIfDisposed()
    {
      lock( m_lock )
      {
        if( m_disposed )
          throw new ObjectDisposedException( "FtpAsyncResult" );
      }
    }

    public object UserState
    {
      get
      {
        return m_userState;
      }
    }

    public Exception Error
    {
      get
      {
        return m_error;
      }
    }

    public object ReturnValue
    {
      get
      {
        return m_returnValue;
      }
    }

    public void Complete( Exception error, object returnValue )
    {
      this.Complete( error, returnValue, false );
    }

    /// <summary>
    /// Returns silently when the result is already completed or disposed, so racing completions
    /// (worker finish, timeout callback, synchronous reply) keep the first outcome. Example: if a
    /// timeout completes first, a later successful reply is not recorded.
    /// </summary>
    public void Complete( Exception error, object returnValue, bool completedSynchronously )
    {
      AsyncCallback callback = null;
      lock( m_lock )
      {
        if( m_completed )
          return;

        if( m_disposed )
          return;

        m_error = error;
        m_returnValue = returnValue;
        m_completed = true;
        m_completedSynchronously = completedSynchronously;
        m_waitEvent.Set();

        callback = m_callback;
      }

      if( callback != null )
        callback( this );
    }

    private bool m_disposed = false;

    private object m_userState;

    private AsyncCallback m_callback;
    private object m_state;

    private Exception m_error;
    private object m_returnValue;

    private bool m_completed;
    private bool m_completedSynchronously;
    private ManualResetEvent m_waitEvent = new ManualResetEvent( false );

    private object m_lock = new object();
  }
}
