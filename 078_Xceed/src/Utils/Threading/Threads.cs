/*
 * Thin wrappers over .NET threading primitives that return uint status codes: 0 for success, and 1
 * (from GetError) when a created object is null or Set/Reset returns false. Create methods assign
 * through ref parameters, Construct methods set the variable to null, and Close methods close the
 * handle and null the variable, so the IsCreated/WasCreated checks follow that lifecycle. Critical
 * sections are plain objects locked with Monitor, so Enter and Leave must be paired on the same
 * thread.
 */
using System.Threading;

namespace Xceed.Utils.Threading
{
  internal static class Threads
  {
    static uint GetError()
    {
      return 1;
    }

    static uint HandleToWRes(object h)
    {
      if (h == null)
        return GetError();
      return 0; //ERROR_SUCCESS;
    }

    static uint BOOLToWRes(bool v)
    {
      if (!v)
        return GetError();
      return 0; //ERROR_SUCCESS;
    }

    /// <summary>
    /// Accepts a null reference and always leaves the caller's variable null, so closing twice is
    /// harmless.
    /// </summary>
    public static uint HandlePtr_Close<T>(ref T p) where T : WaitHandle
    {
      if (p != null)
        p.Close();
      p = null;
      return 0; //ERROR_SUCCESS;
    }

    public static uint Handle_WaitObject(WaitHandle h)
    {
      h.WaitOne();
      return 0; //ERROR_SUCCESS;
    }

    public static uint Thread_Create(ref Thread p, ParameterizedThreadStart func, object param)
    {
      p = new Thread(func);
      p.IsBackground = true;//otherwise a process not close until every thread has termiated
      p.Start(param);

      // A freshly constructed Thread is never null, so this returns 0.
      return HandleToWRes(p);
    }

    public static uint Event_Set(EventWaitHandle p)
    {
      return BOOLToWRes(p.Set());
    }

    public static uint Event_Reset(EventWaitHandle p)
    {
      return BOOLToWRes(p.Reset());
    }

    /// <summary>
    /// Any nonzero signaled value starts the event signaled; for example, 2 behaves like 1.
    /// </summary>
    public static uint ManualResetEvent_Create(ref ManualResetEvent p, int signaled)
    {
      p = new ManualResetEvent(signaled != 0);
      return HandleToWRes(p);
    }

    public static uint AutoResetEvent_Create(ref AutoResetEvent p, int signaled)
    {
      p = new AutoResetEvent(signaled != 0);
      return HandleToWRes(p);
    }

    public static uint ManualResetEvent_CreateNotSignaled(ref ManualResetEvent p)
    {
      p = new ManualResetEvent(false);
      return HandleToWRes(p);
    }

    public static uint AutoResetEvent_CreateNotSignaled(ref AutoResetEvent p)
    {
      p = new AutoResetEvent(false);
      return HandleToWRes(p);
    }

    /// <summary>
    /// Leaves an existing event untouched, including its signaled state, and creates one only when
    /// the variable is null.
    /// </summary>
    public static uint AutoResetEvent_CreateIfNotCreated(ref AutoResetEvent p)
    {
      if (p == null)
        p = new AutoResetEvent(false);
      return HandleToWRes(p);
    }

    public static uint ManualResetEvent_CreateIfNotCreated(ref ManualResetEvent p)
    {
      if (p == null)
        p = new ManualResetEvent(false);
      return HandleToWRes(p);
    }

    public static uint Semaphore_Create(ref Semaphore p, uint initCount, uint maxCount)
    {
      // The checked casts throw OverflowException for counts above int.MaxValue instead of
      // wrapping to negative numbers.
      p = new Semaphore(checked((int) initCount), checked((int) maxCount));
      return HandleToWRes(p);
    }

    static uint Semaphore_Release(Semaphore p, int releaseCount, out int previousCount)
    {
      previousCount = p.Release(releaseCount);
      return 0;
    }

    public static uint Semaphore_ReleaseN(Semaphore p, uint num)
    {
      // Receives the previous count, which this overload discards.
      int dummy;

      return Semaphore_Release(p, checked((int) num), out dummy);
    }

    public static uint Semaphore_Release1(Semaphore p)
    {
      return Semaphore_ReleaseN(p, 1);
    }

    /// <summary>
    /// Any new object works as a lock token for CriticalSection_Enter and CriticalSection_Leave.
    /// </summary>
    public static uint CriticalSection_Init(ref object p)
    {
      p = new object();
      return 0;// ERROR_SUCCESS;
    }


    public static void Thread_Construct(out Thread p)
    {
      p = null;
    }

    public static bool Thread_WasCreated(Thread p)
    {
      return p != null;
    }

    /// <summary>
    /// Only drops the reference; it neither joins nor stops the thread.
    /// </summary>
    public static void Thread_Close(ref Thread p)
    {
      p = null;
    }

    public static void Thread_Wait(Thread p)
    {
      p.Join();
    }

    public static void Event_Construct<T>(out T p) where T : System.Threading.EventWaitHandle
    {
      p = null;
    }

    public static bool Event_IsCreated(EventWaitHandle p)
    {
      return p != null;
    }

    public static void Event_Close<T>(ref T p) where T : EventWaitHandle
    {
      HandlePtr_Close(ref p);
    }

    public static void Event_Wait(EventWaitHandle p)
    {
      Handle_WaitObject(p);
    }


    public static void Semaphore_Construct(out Semaphore p)
    {
      p = null;
    }

    public static void Semaphore_Close(ref Semaphore p)
    {
      HandlePtr_Close(ref p);
    }

    public static void Semaphore_Wait(Semaphore p)
    {
      Handle_WaitObject(p);
    }


    /// <summary>
    /// Only clears the caller's reference; a thread that already holds the monitor still holds it.
    /// </summary>
    public static void CriticalSection_Delete(ref object p) { p = null; }
    public static void CriticalSection_Enter(object p)
    {
      System.Threading.Monitor.Enter(p);
    }
    public static void CriticalSection_Leave(object p)
    {
      System.Threading.Monitor.Exit(p);
    }
  }
}
