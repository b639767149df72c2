/*
 * Tests the queued and scheduled work of the static TaskManager: suspending and resuming
 * everything, result callbacks, a limit of two queued items running at once, suspending a single
 * scheduled job, and a run condition that skips scheduled runs while it is false. TaskManager is
 * static and shared, so every test that suspends or schedules undoes that in a finally block.
 * Where possible, results are awaited by polling with WaitFor rather than with fixed sleeps.
 */
using Raldero.Infrastructure.Threading;

namespace BackEnd.Tests.Part061;

public class TaskManagerTests
{
    /// <summary>
    /// Spins until the condition holds or the timeout passes. It returns false on timeout, so a
    /// failing assert reports instead of hanging.
    /// </summary>
    private static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        return SpinWait.SpinUntil(condition, milliseconds);
    }

    [Fact]
    public void QueuedWork_WaitsWhileSuspended_AndRunsAfterResume()
    {
        using var done = new ManualResetEventSlim();
        TaskManager.SuspendAllTasks();
        try
        {
            TaskManager.AddQueued(() => done.Set());
            // 300 ms without the signal is taken to mean the work did not run while suspended.
            Assert.False(done.Wait(300));
        }
        finally
        {
            TaskManager.ResumeAllTasks();
        }
        Assert.True(done.Wait(5000));
    }

    [Fact]
    public void QueuedFunction_HandsItsResultToTheCallback()
    {
        int result = 0;
        TaskManager.AddQueued(() => 6 * 7, r => result = r);
        Assert.True(WaitFor(() => result == 42));
    }

    [Fact]
    public void QueuedWork_RunsAtMostTwoAtOnce()
    {
        int running = 0, maxRunning = 0, finished = 0;
        for (int i = 0; i < 6; i++)
            TaskManager.AddQueued(() =>
            {
                var now = Interlocked.Increment(ref running);
                // Locking on the test instance serializes updates to the peak count, because
                // Interlocked has no atomic maximum.
                lock (this) maxRunning = Math.Max(maxRunning, now);
                Thread.Sleep(100);
                Interlocked.Decrement(ref running);
                Interlocked.Increment(ref finished);
            });
        Assert.True(WaitFor(() => Volatile.Read(ref finished) == 6));
        // With six items of 100 ms each, a peak above two would mean the limit was exceeded.
        Assert.InRange(maxRunning, 1, 2);
    }

    [Fact]
    public void ScheduledWork_WaitsWhileSuspended_AndRecursAfterResume()
    {
        int runs = 0;
        Action job = () => Interlocked.Increment(ref runs);
        // Suspended while its timer is pending, well before the first run.
        TaskManager.AddScheduled(job, null, DateTime.Now.AddMilliseconds(500), TimeSpan.FromMilliseconds(200));
        try
        {
            TaskManager.SuspendTasks(job);
            Thread.Sleep(1000);
            Assert.Equal(0, Volatile.Read(ref runs));

            TaskManager.ResumeTasks(job);
            Assert.True(WaitFor(() => Volatile.Read(ref runs) >= 2));
        }
        finally
        {
            TaskManager.RemoveScheduled(job);
        }
    }

    [Fact]
    public void ScheduledFunction_SkipsRunsWhileItsConditionIsFalse()
    {
        int runs = 0, callbacks = 0;
        bool allowed = false;
        Func<int> job = () => Interlocked.Increment(ref runs);
        TaskManager.AddScheduled(job, _ => Interlocked.Increment(ref callbacks), () => allowed, DateTime.Now, TimeSpan.FromMilliseconds(50));
        try
        {
            Thread.Sleep(300);
            Assert.Equal(0, Volatile.Read(ref runs));

            allowed = true;
            Assert.True(WaitFor(() => Volatile.Read(ref callbacks) >= 2));
        }
        finally
        {
            TaskManager.RemoveScheduled(job);
        }
    }
}
