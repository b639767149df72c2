/*
 * Schedules delayed actions for all subclasses through one static heap, where each Taskobject's
 * Priority holds either its due time as DateTime binary or one of two markers: PriorityDone for
 * cancelled or finished, PriorityWorking for taken by the loop. Subclasses push items with
 * AddToHeap, and the first constructor starts the single background loop Run. Run takes the next
 * item, waits on WaitSemaphore until it is due, and hands it to RunAction for the UI dispatcher, a
 * pool task or a new thread. AddToHeap and Close wake that wait early through the semaphore; Close
 * also stops the loop with a sentinel item.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using Raldero.Infrastructure.Collections;

namespace Raldero.Infrastructure.Threading
{
    // Abstrakte Klasse des Systemelements für Aktionen hinter Benutzereingaben
    // 
    // Threadsicher. Alle Prozesse werden in der Reihenfolge ihrer Fälligkeit ausgeführt.
    public abstract class ProcessBase : IDisposable
    {
        /// <summary>
        /// Per-instance settings that Run passes to RunAction once an item of this instance is due.
        /// </summary>
        protected ProcessExecutionMode Mode;
        protected DispatcherPriority Priority = DispatcherPriority.Normal;
        protected Action<object> action;

        // In Millisekunden
        public const int MinWaitTime = 5;
        /// <summary>
        /// Caps one semaphore wait at 600000 ms; after waking, Run recomputes the remaining time
        /// and waits again.
        /// </summary>
        public const int MaxWaitTime = 600000;
        private static ReaderBlockHeapEnumeration<long> _Heap = new ReaderBlockHeapEnumeration<long>();
        private static Task _HeapTask;
        private static int _HeapInitialized;
        /// <summary>
        /// Binary due time of the item Run is waiting on; at DateTime.MinValue no new item compares
        /// earlier, so AddToHeap never wakes Run before its first wait.
        /// </summary>
        private static long _Waiting = DateTime.MinValue.ToBinary();
        /// <summary>
        /// Sentinel item whose arrival in Run ends the loop.
        /// </summary>
        private static Taskobject Closing = new Taskobject();
        private static bool IsClosing;
        /// <summary>
        /// PriorityDone is DateTime.MinValue and PriorityWorking DateTime.MaxValue in binary form;
        /// each constructor writes them again.
        /// </summary>
        protected static long PriorityDone;
        protected static long PriorityWorking;
        /// <summary>
        /// Its count stays at most one before a wait, because Run drains any surplus left by
        /// several releases.
        /// </summary>
        private static SemaphoreSlim WaitSemaphore = new SemaphoreSlim(1, int.MaxValue);
        /// <summary>
        /// Set to 1 only while Run sits in Wait(ms); releasers swap it 1→0, so one wait gets at
        /// most one release from them.
        /// </summary>
        private static int IsWaiting;

        // thread-safe
        protected void AddToHeap(Taskobject item)
        {
            _Heap.Add(item);
            // Wakes Run only if the new item comes out next and is due before the current one,
            // e.g. waiting until 10 s, new item at 2 s; Run then re-adds the current item and
            // takes the new one.
            if ((object)_Heap.PeekNext() == (object)item &&
                Waiting > item.ActionRunTime && Interlocked.CompareExchange(ref IsWaiting, 0, 1) == 1)
            {
                try
                {
                    // A release past the maximum count throws, and that is ignored.
                    WaitSemaphore.Release();
                }
                catch (Exception) { }
            }
        }

        // Das Dispatcher.BeginInvoke ist Threadsicher muss nicht zusätzlich die Threadprioritäten verändert werden
        protected static void RunAction(ProcessExecutionMode Mode, Action<object> Action, DispatcherPriority Priority, object Parameter)
        {
            try
            {
                // Dispatcher mode does nothing when Application.Current is null; the outer catch
                // covers only the scheduling, not the action itself.
                switch (Mode)
                {
                    case ProcessExecutionMode.Dispatcher:
                        System.Windows.Application.Current?.Dispatcher.BeginInvoke(Action, Priority, Parameter);
                        break;
                    case ProcessExecutionMode.Task:
                        _ = Task.Run(() =>
                         {
                             try
                             {
                                 // Naming can throw on a pool thread that already has a name, so
                                 // the error is ignored.
                                 System.Threading.Thread.CurrentThread.Name = "Priletra.life.BeginLaterRunTaskThread";
                             }
                             catch (Exception) { }

                             try
                             {
                                 Action.Invoke(Parameter);
                             }
                             catch (TaskCanceledException) { }
                         });
                        break;
                    case ProcessExecutionMode.Thread:
                        Thread Thread = new Thread(x =>
                        {
                            try
                            {
                                System.Threading.Thread.CurrentThread.Name = "Priletra.life.BeginLaterRunThread";
                            }
                            catch (Exception) { }

                            // Exceptions from the action are not caught on this thread.
                            Action.Invoke(x);
                        });
                        Thread.Start(Parameter);
                        break;
                }
            }
            catch (Exception) { }
        }

        protected ProcessBase(ProcessExecutionMode Mode, Action<object> Action, DispatcherPriority Priorität = DispatcherPriority.Normal) : base()
        {
            PriorityDone = DateTime.MinValue.ToBinary();
            PriorityWorking = DateTime.MaxValue.ToBinary();
            // _HeapInitialized goes 0→1→2; only the constructor that wins 0→1 starts Run, and the
            // others spin until it reaches 2.
            if (Interlocked.CompareExchange(ref _HeapInitialized, 1, 0) == 0)
            {
                _HeapTask = Task.Run(() =>
                 {
                     try
                     {
                         Run();
                     }
                     catch (TaskCanceledException) { }
                 });
                Interlocked.Exchange(ref _HeapInitialized, 2);
            }
            else
                while (_HeapInitialized == 1)
                    Thread.Yield();
            this.Mode = Mode;
            action = Action;
            Priority = Priorität;
        }

        protected static DateTime Waiting { get { return DateTime.FromBinary(_Waiting); } }

        /// <summary>
        /// With true the sentinel gets PriorityWorking, the highest value, so items with earlier
        /// times come out before it; with false it gets PriorityDone and IsClosing makes Run stop
        /// at its next check.
        /// </summary>
        public static async Task Close(bool finishWaitingTasks = false)
        {
            Closing.Priority = Convert.ToInt64(finishWaitingTasks ? PriorityWorking : PriorityDone);
            if (!finishWaitingTasks)
                IsClosing = true;
            _Heap.Add(Closing);
            if (Interlocked.CompareExchange(ref IsWaiting, 0, 1) == 1)
            {
                try
                {
                    WaitSemaphore.Release();
                }
                catch (Exception) { }
            }
            await _HeapTask;
        }

        private static async void Run()
        {
            Thread.CurrentThread.Name = "Priletra.life.BeginLaterWaitThread";
            Collections.IAsyncEnumerator<ReaderBlockHeapEnumeration<long>.IPriority> Heap = (Collections.IAsyncEnumerator<ReaderBlockHeapEnumeration<long>.IPriority>)_Heap.GetEnumerator();
            while (true)
            {
                bool HasNext;
                // The thread name captured before the await is put back on whichever thread
                // resumes after it.
                using (new SafeThreadName())
                {
                    HasNext = Convert.ToBoolean(await Heap.MoveNextAsync());
                }
                if (!HasNext)
                    break;
                Taskobject Item = (Taskobject)Heap.Current;
                if (IsClosing || Item == Closing)
                    break;
                // Claims the item by swapping PriorityWorking into it; the old value is its due
                // time, or PriorityDone if it was cancelled, in which case it is skipped.
                _Waiting = Convert.ToInt64(Interlocked.Exchange(ref Item.Priority, PriorityWorking));
                if (_Waiting != PriorityDone && !Item.Parent.disposedValue)
                {
                    do
                    {
                        // Remaining time clamped to 0..600000 ms, e.g. 2345.7 ms left gives 2345.
                        int ms = (int)Math.Floor(Math.Min(MaxWaitTime, Math.Max(0, (Waiting - DateTime.Now).TotalMilliseconds)));
                        if (ms < MinWaitTime)
                        {
                            // Marking Done before running means a Cancel that already set Done
                            // stops the run, and the action runs at most once.
                            if (Interlocked.Exchange(ref Item.Priority, PriorityDone) == PriorityWorking && !Item.Parent.disposedValue)
                                RunAction(Item.Parent.Mode, Item.Parent.action, Item.Parent.Priority, Item.Parameter);
                            break;
                        }

                        // Surplus releases are consumed so that several early wakeups don't pile
                        // up.
                        while (WaitSemaphore.CurrentCount > 1)
                            WaitSemaphore.Wait();

                        Interlocked.Exchange(ref IsWaiting, 1);
                        try
                        {
                            _ = WaitSemaphore.Wait(ms);
                        }
                        catch (Exception) { }
                        Interlocked.Exchange(ref IsWaiting, 0);

                        // After waking, the due time goes back into the item unless Cancel
                        // replaced PriorityWorking meanwhile.
                        if (IsClosing || Interlocked.CompareExchange(ref Item.Priority, _Waiting, PriorityWorking) != PriorityWorking)
                            break;

                        ReaderBlockHeapEnumeration<long>.IPriority Prio = _Heap.PeekNext();
                        // Cancelled items at the front are consumed through the enumerator, so
                        // they don't count as earlier items.
                        while (Prio != null && Prio.Priority == PriorityDone)
                        {
                            _ = Heap.MoveNext();
                            Prio = _Heap.PeekNext();
                        }
                        // A lower value ahead means an earlier item, so the current one goes back
                        // into the heap and the loop takes the other.
                        if (Prio != null && Prio.Priority < Item.Priority)
                        {
                            _Heap.Add(Item);
                            break;
                        }
                        // Claims the item again; if it was cancelled since, this returns
                        // PriorityDone and the loop ends.
                        _Waiting = Convert.ToInt64(Interlocked.CompareExchange(ref Item.Priority, PriorityWorking, _Waiting));
                    } while (_Waiting != PriorityDone);
                }
            }
        }
        protected virtual void SubDispose()
        {
            action = null;
        }
        /// <summary>
        /// Priority is shared with the heap as its sort key and with Run, Cancel and IsCompleted as
        /// state, so every change uses Interlocked.
        /// </summary>
        protected class Taskobject : ReaderBlockHeapEnumeration<long>.IPriority, ICancelable
        {
            public ProcessBase Parent;
            public object Parameter;
            internal long Priority;
            public DateTime? ForceRunTime;
            long ReaderBlockHeapEnumeration<long>.IPriority.Priority
            {
                get
                {
                    return Priority;
                }
                set
                {
                    Priority = value;
                }
            }
            public DateTime ActionRunTime { get { return DateTime.FromBinary(Priority); } set { Priority = value.ToBinary(); } }
            public void Cancel()
            {
                _ = Interlocked.Exchange(ref Priority, ProcessBase.PriorityDone);
            }
            /// <summary>
            /// A compare-exchange with the same value serves as an atomic read; true after a cancel
            /// or once Run has handed the action on.
            /// </summary>
            public bool IsCompleted()
            {
                return Interlocked.CompareExchange(ref Priority, Convert.ToInt64(ProcessBase.PriorityDone), ProcessBase.PriorityDone) == ProcessBase.PriorityDone;
            }
        }
        public interface ICancelable
        {
            void Cancel();
            bool IsCompleted();
        }
        // Überschreibungen des Standards können zu von anderen Nutzern dieser Klasse nicht absehbaren Folgen führen.

        #region IDisposable

        protected bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        /// <summary>
        /// disposedValue is what Run checks before and just before dispatching, so items still
        /// queued for a disposed instance are skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
                if (disposing)
                {
                    SubDispose();
                }
            }
        }

        #region Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.

        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
            Dispose(true);
        }

        #endregion

        #endregion

    }
}
