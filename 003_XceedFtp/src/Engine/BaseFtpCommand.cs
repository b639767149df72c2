/*
 * Provides the shared plumbing of FTP commands: binding to a command channel, a lazily created
 * FtpCommandAsyncResult that carries the outcome, an abort flag, idle tracking and disposal.
 * Derived classes supply Execute and EndExecute. BeginExecute runs Execute on a background worker
 * and, when it finishes, completes the same async result that a synchronous caller would read.
 * State shared between threads (channel, async result, worker, last idle time) is guarded by one
 * private lock, while the abort flag is volatile.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;

namespace Xceed.Ftp.Engine
{
  internal abstract class BaseFtpCommand : IDisposable
  {
    /// <summary>
    /// Largest span whose whole millisecond count still fits an int, so GlobalWaitOne's cast of
    /// TotalMilliseconds stays in range when this value is passed.
    /// </summary>
    public static TimeSpan MaxTimeout
    {
      [DebuggerStepThrough]
      get
      {
        return mg_maxTimeout;
      }
    }

    public FtpCommandChannel CommandChannel
    {
      [DebuggerStepThrough]
      get
      {
        return m_commandChannel;
      }
    }

    /// <summary>
    /// BeginExecute sets this from the channel. Timeout reads DefaultTimeout from it and falls back
    /// to 30 seconds while it is null.
    /// </summary>
    public FtpEngine Engine
    {
      get
      {
        return m_ftpEngine;
      }
      set
      {
        m_ftpEngine = value;
      }
    }

    public abstract FtpReply Execute( FtpCommandChannel commandChannel );

    /// <summary>
    /// The async result is created before the worker starts, so the caller gets a handle even if
    /// Execute finishes at once. The worker calls Execute with the channel as its argument, and
    /// RunWorkerCompleted later completes this same object. If a result already exists, the
    /// callback and state passed here are ignored, because CreateAsyncResult returns the existing
    /// one.
    /// </summary>
    public virtual IAsyncResult BeginExecute( 
      FtpCommandChannel commandChannel, AsyncCallback callback, object state )
    {
      m_ftpEngine = commandChannel.Engine;

      FtpCommandAsyncResult ar = CreateAsyncResult( callback, state );

      try
      {
        lock( m_lock )
        {
          m_asyncExecuteBackgroundWorker = new BackgroundWorkerWrapper();

          m_asyncExecuteBackgroundWorker.DoWork +=
            new EventHandler<DoWorkEventArgs>( this.BackgroundWorker_DoWork );
          m_asyncExecuteBackgroundWorker.RunWorkerCompleted += 
            new EventHandler<RunWorkerCompletedEventArgs>( this.BackgroundWorker_RunWorkerCompleted );

          m_asyncExecuteBackgroundWorker.RunWorkerAsync( commandChannel );
        }
      }
      catch( Exception e )
      {
        // The caller never receives the returned IAsyncResult on this path, so it is completed
        // with the error first to release anyone already waiting on its handle.
        if( ar != null )
          ar.Complete( e, null );

        throw new FtpException( "An exception occurred while processing a command, see inner exception for more information.", e );
      }

      return ar;
    }

    /// <summary>
    /// Runs on the worker thread. An exception thrown here, including the null-channel check,
    /// reaches RunWorkerCompleted through e.Error rather than the caller of BeginExecute.
    /// </summary>
    private void BackgroundWorker_DoWork( object sender, DoWorkEventArgs e )
    {
      FtpCommandChannel commandChannel = e.Argument as FtpCommandChannel;

      if( commandChannel == null )
        throw new FtpInternalException( "FtpCommandChannel can't be null while executing a command" );

      e.Result = this.Execute( commandChannel );
    }

    /// <summary>
    /// e.Result is read only when e.Error is null. Complete ignores every call after the first, so
    /// the catch only has an effect if the first Complete threw before marking the result done.
    /// Clearing the worker in finally lets a later BeginExecute create a new one.
    /// </summary>
    private void BackgroundWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
    {
      FtpCommandAsyncResult ar = this.AsyncResult;
      try
      {
        Exception error = e.Error;
        FtpReply finalReply = null;
        if( error == null  )
          finalReply = e.Result as FtpReply;

        if( ar != null )
          ar.Complete( error, finalReply );
      }
      catch( Exception exception )
      {
        if( ar != null )
          ar.Complete( exception, null );
      }
      finally
      {
        m_asyncExecuteBackgroundWorker = null;
      }
    }

    public abstract FtpReply EndExecute( IAsyncResult asyncResult );

    /// <summary>
    /// Only sets a flag. FtpCommand checks it after waiting and throws FtpAbortException in place
    /// of the normal outcome.
    /// </summary>
    public virtual void Abort()
    {
      m_aborted = true;
    }

    public abstract BaseFtpCommand GetCopy();

    public event EventHandler IdleUpdated;

    protected bool Aborted
    {
      get
      {
        return m_aborted;
      }
    }

    /// <summary>
    /// Lazily creates a result with no callback, so synchronous Execute has something to wait on.
    /// After Dispose it returns null instead of creating a new one, which is why callers test it
    /// for null.
    /// </summary>
    protected FtpCommandAsyncResult AsyncResult
    {
      get
      {
        if( m_asyncResult == null )
        {
          if( m_disposed )
            return null;

          this.CreateAsyncResult( null, null );
        }

        return m_asyncResult;
      }
    }

    protected virtual TimeSpan Timeout
    {
      get
      {
        if( m_ftpEngine == null )
          return new TimeSpan( 0, 0, 30 );

        return m_ftpEngine.DefaultTimeout;
      }
    }

    /// <summary>
    /// The first call fixes the callback and state under the lock, and later calls return the same
    /// instance.
    /// </summary>
    protected virtual FtpCommandAsyncResult CreateAsyncResult( AsyncCallback callback, object state )
    {
      lock( m_lock )
      {
        if( m_asyncResult != null )
          return m_asyncResult;

        m_asyncResult = new FtpCommandAsyncResult( this, callback, state );

        return m_asyncResult;
      }
    }

    /// <summary>
    /// Throws while m_commandChannel is set, and only Dispose clears that field. An instance
    /// therefore binds to a channel once, and GetCopy supplies fresh instances for replays.
    /// </summary>
    protected virtual void Attach( FtpCommandChannel commandChannel )
    {
      lock( m_lock )
      {
        this.CheckIfDisposed();

        if( m_commandChannel != null )
          throw new FtpInvalidStateException( "FTP command is already is progress." );

        m_commandChannel = commandChannel;

        m_commandChannel.AttachFtpCommand( this );
      }
    }

    protected virtual void Attach( FtpCommandChannel commandChannel, AsyncCallback callback, object state )
    {
      this.Attach( commandChannel );
      this.CreateAsyncResult( callback, state );
    }

    protected virtual void Detach()
    {
      lock( m_lock )
      {
        FtpCommandChannel commandChannel = m_commandChannel;
        if( commandChannel != null )
        {
          commandChannel.DetachFtpCommand( this );
        }
      }
    }

    /// <summary>
    /// Rate-limited: m_lastIdle moves and the handler runs at most once per IdleResolution (one
    /// second), with the lock held. WaitOneIdle reads m_lastIdle, so calling this during progress
    /// keeps an idle wait alive.
    /// </summary>
    protected void UpdateIdle()
    {
      DateTime now = DateTime.Now;
      if( now.Subtract( m_lastIdle ) >= IdleResolution )
      {
        lock( m_lock )
        {
          m_lastIdle = now;

          EventHandler eh = this.IdleUpdated;
          if( eh != null )
            eh( this, EventArgs.Empty );
        }
      }
    }

    internal static bool GlobalWaitOne( WaitHandle waitHandle, TimeSpan timeout )
    {
      return GlobalWaitOne( waitHandle, (int)timeout.TotalMilliseconds );
    }

    /// <summary>
    /// A handle whose SafeWaitHandle is already closed counts as signaled, so waiters on a disposed
    /// result return true at once.
    /// </summary>
    internal static bool GlobalWaitOne( WaitHandle waitHandle, int timeout )
    {
      if( waitHandle.SafeWaitHandle.IsClosed )
        return true;

      return waitHandle.WaitOne( timeout, false );
    }

    protected virtual bool WaitOne( WaitHandle waitHandle, TimeSpan timeout )
    {
      return GlobalWaitOne( waitHandle, timeout );
    }

    /// <summary>
    /// Polls the handle in one-second slices and gives up only when the time since the last
    /// UpdateIdle reaches timeout, so the limit measures inactivity rather than total time.
    /// Example: with a 30 s timeout and UpdateIdle called every 5 s, the wait keeps going; with no
    /// updates, it returns false about 30 s after the last one.
    /// </summary>
    protected bool WaitOneIdle( WaitHandle waitHandle, TimeSpan timeout )
    {
      bool waitAgain = true;
      TimeSpan resolution = new TimeSpan( 0, 0, 0, 0, 1000 );

      do
      {
        if( GlobalWaitOne( waitHandle, resolution ) )
          return true;

        lock( m_lock )
        {
          DateTime now = DateTime.Now;
          waitAgain = ( now.Subtract( m_lastIdle ) < timeout );
        }
      }
      while( waitAgain );

      return false;
    }

    /// <summary>
    /// Only the disposing path disposes the async result; the finalizer path just drops references.
    /// m_disposed makes repeat calls do nothing.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      lock( m_lock )
      {
        if( !m_disposed )
        {
          if( disposing && m_asyncResult != null )
            m_asyncResult.Dispose();

          m_asyncExecuteBackgroundWorker = null;
          m_commandChannel = null;
          m_asyncResult = null;

          m_disposed = true;
        }
      }
    }

    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }

    ~BaseFtpCommand()
    {
      Dispose( false );
    }

    protected void CheckIfDisposed()
    {
      lock( m_lock )
      {
        if( m_disposed )
          throw new ObjectDisposedException( "BaseFtpCommand" );
      }
    }

    /// <summary>
    /// Minimum gap between two IdleUpdated raises.
    /// </summary>
    private static readonly TimeSpan IdleResolution = new TimeSpan( 0, 0, 1 );
    private static TimeSpan mg_maxTimeout = new TimeSpan( 0, 0, 0, 0, Int32.MaxValue );

    private bool m_disposed = false;

    private BackgroundWorkerWrapper m_asyncExecuteBackgroundWorker = null;
    private FtpEngine m_ftpEngine = null;
    private FtpCommandChannel m_commandChannel = null;
    private FtpCommandAsyncResult m_asyncResult = null;
    private volatile bool m_aborted = false;

    private object m_lock = new object();
    /// <summary>
    /// Set at construction, so WaitOneIdle counts inactivity from creation until the first
    /// UpdateIdle.
    /// </summary>
    private DateTime m_lastIdle = DateTime.Now;
  }
}
