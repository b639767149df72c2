using Raldero.Infrastructure.Collections;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    /// <summary>
    /// This is a basic framework for very simple and competitive thread prioritisation. 
    /// It's designed with a defined amount of threads ready, so that each thread can be dedicated to a certain priority task and you don't have 
    /// to test all over the place if your task is already running in a task because of doubling. 
    /// At the moment there is only one thread for heap-sorting and waiting task, on later use it could be dynamically extended but still keeping simplicity as told.
    /// </summary>
    public abstract class ProcessBase : IDisposable
    {
        /// <summary>
        /// This ist the minimum time between calculations in milliseconds. If your task consumes more time, the system will wait the time consumption amount before it will start the next task. 
        /// This way the processes aren't pushed forward too much in time. Of course the processes might also take more time than the continuous updating frequency anyway.
        /// </summary>
        public const int MinWaitTime = 5;
        /// <summary>
        /// This is the maximum amount of time we are waiting at once. It is helpful if there are lazy tasks with very high priorities and another task came in with higher warning intension.
        /// This way we refresh the priority count for the tasks from time to time. This is not really needed in the current implementation because the sorting algortihm is only on addition needed, 
        /// but who knows if refreshing the position would be needed one day. At the moment I created the wait-system it was refreshing the priorities. This has now be changed to a recognition structur where the heap knows if it's being sorted on access, 
        /// but it really was a difficulty for this design.
        /// </summary>
        public const int MaxWaitTime = 600000;

        /// <summary>
        /// Mode of execution (Dispatcher, Task, Thread)
        /// </summary>
        protected ProcessExecutionMode Mode;
        /// <summary>
        /// The priority level
        /// </summary>
        protected DispatcherPriority Priority = DispatcherPriority.Normal;
        /// <summary>
        /// The action delegate
        /// </summary>
        protected Action<object> action;

        /// <summary>
        /// An item that can be canceled and asked for completion.
        /// </summary>
        public interface ICancelable
        {
            /// <summary>
            /// Cancels the item.
            /// </summary>
            void Cancel();
            /// <summary>
            /// Calculates wether the item has been canceled or has already been done.
            /// </summary>
            /// <returns>Returns true if the item is canceled or done</returns>
            bool IsCompleted();
        }

        /// <summary>
        /// The internally used task in the queue.
        /// </summary>
        protected class Taskobject : ReaderBlockHeapEnumeration<long>.IPriority, ICancelable
        {
            /// <summary>
            /// The Parent task of this task. This is used to get the information of wether the task was canceled and which action should in fact be performed.
            /// </summary>
            public ProcessBase Parent;
            /// <summary>
            /// The parameter data of the execution of the action.
            /// </summary>
            public object Parameter;
            /// <summary>
            /// The core value for priorization in internal calculations. It consumes the planned running time outside of the class and is in this case used as DateTime binary member. 
            /// The caller can use it as an identifier because it is used to make the code thread safe.
            /// </summary>
            internal long Priority;
            long ReaderBlockHeapEnumeration<long>.IPriority.Priority
            { 
                // The heap reads and writes the sort key through this explicit member, so the
                // queue order is the due time stored in Priority.
                get => Priority;
                set => Priority = value;
            }
            /// <summary>
            /// This is the planned running time which is also used for the sorting of the heap. It is stored as a DateTime binary member.
            /// </summary>
            public DateTime ActionRunTime
            { 
                get => DateTime.FromBinary(Priority);
                // ToBinary keeps the DateTimeKind, so local and UTC times round-trip; the heap
                // orders by these raw long values.
                set => Priority = value.ToBinary();
            }
            /// <summary>
            /// the date the invoke action is reached the earliest
            /// </summary>
            public DateTime? ForceRunTime;
            /// <summary>
            /// Cancels the running task
            /// </summary>
            public void Cancel()
            {
                // Cancelling overwrites the due time with the DateTime.MinValue marker, so the
                // waiting loop sees the item as done and skips it instead of removing it from the
                // heap.
                Interlocked.Exchange(ref Priority, PriorityDone);
            }
            /// <summary>
            /// Calculates wether the task has been canceled or has already been done.
            /// </summary>
            /// <returns>Returns true if the task is canceled or done</returns>
            public bool IsCompleted()
            {
                // CompareExchange with equal value and comparand is used as an atomic read of the
                // 64-bit field, which a plain read may not be on 32-bit processes.
                return Interlocked.CompareExchange(ref Priority, PriorityDone, PriorityDone) == PriorityDone;
            }
        }
        /// <summary>
        /// A task to add to the heap.
        /// </summary>
        /// <param name="item">The item.</param>
        protected void AddToHeap(Taskobject item)
        {
            //Push to heap
            _Heap.Add(item);
            //If the next item has been added we could bring up the waiting task to a sooner end that was waiting for the item before. Since the task has not yet been queued we can't cancel it directly.
            //We recognize the waiting task as we noticed it's trying to modify the priority counter to waiting state. There is only one wait task running, so no synchronisation is needed except of this one.
            //We notify the waiting task only if our task is in the next. Otherwise there's no time restraint.
            if ((object)item == (object)_Heap.PeekNext() && Waiting > item.ActionRunTime) {
                // Only the party that flips IsWaiting from 1 to 0 releases the semaphore, so at
                // most one early wake-up is posted per wait.
                if (Interlocked.CompareExchange(ref IsWaiting, 0, 1) == 1) {
                    try {
                        WaitSemaphore.Release();
                    } catch (Exception) {
                        //That's ok - couldn't get the task to begin completely waiting, breaks intensive process priorization -> gets distorted for one cycle.
                    }
                }
            }
        }
        /// <summary>
        /// Runs the action with the specified mode.
        /// </summary>
        /// <param name="Mode">The mode.</param>
        /// <param name="Action">The action.</param>
        /// <param name="Priority">The priority.</param>
        /// <param name="Parameter">The parameter.</param>
        protected static void RunAction(ProcessExecutionMode Mode, Action<object> Action, DispatcherPriority Priority, object Parameter)
        {
            try {
                switch (Mode) {
                    case ProcessExecutionMode.Dispatcher:
                    case ProcessExecutionMode.RunOnce:
                    case ProcessExecutionMode.HaltAndReview:
                        // If there is no current Application, the null-conditional drops the
                        // action silently.
                        Application.Current?.Dispatcher.BeginInvoke(Action, Priority, Parameter);
                        break;
                    case ProcessExecutionMode.HaltUntilIdel:
                        Application.Current?.Dispatcher.BeginInvoke(Action, DispatcherPriority.ApplicationIdle, Parameter);
                        break;
                    case ProcessExecutionMode.Task:
                        Task.Run(() => {
                            try {
                                // Naming a thread that already has a name can throw, and pool
                                // threads are reused, so the failure is swallowed.
                                Thread.CurrentThread.Name = ("Priletra.life.BeginLaterRunTaskThread");
                            } catch (Exception) {
                            }
                            try {
                                // Only TaskCanceledException is absorbed here; any other exception
                                // faults the unobserved task.
                                Action(Parameter);
                            } catch (TaskCanceledException) { };
                        });
                        break;
                    case ProcessExecutionMode.Thread:
                        Thread t = new Thread(x => {
                            try {
                                Thread.CurrentThread.Name = ("Priletra.life.BeginLaterRunThread");
                            } catch (Exception) {
                            }
                            // Exceptions on this thread are not caught and will end the process.
                            Action(x);
                        });
                        t.Start(Parameter);
                        break;
                }
            }
            catch (Exception) {
                //Task is already done.
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessBase"/> class.
        /// </summary>
        /// <param name="Mode">The mode.</param>
        /// <param name="Action">The action.</param>
        /// <param name="Priorität">The priority.</param>
        protected ProcessBase(ProcessExecutionMode Mode, Action<object> Action
            , DispatcherPriority Priorität = DispatcherPriority.Normal)
        {
            //Create task-handler if needed
            while (Interlocked.CompareExchange(ref _HeapInitialized, 1, 0) == 0) {
                // The first constructed instance starts the single static loop; the
                // CompareExchange from 0 to 1 lets only one caller do this.
                _HeapTask = Task.Run(() => {
                    try {
                        Run();
                    } catch (TaskCanceledException) {
                    };
                });
                //Planning of all entries is finished, Not whether it's all running currently. So, always make the +- at a place where a no-inc is allowable.
                Interlocked.Exchange(ref _HeapInitialized, 2);
                break;
            }
            // Other constructors spin until the starting instance has set the flag to 2, so the
            // loop task is assigned before any item is queued.
            while (_HeapInitialized == 1)
                Thread.Yield();

            this.Mode = Mode;
            this.action = Action;
            this.Priority = Priorität;
        }

        /// <summary>
        /// The next time the task is expected to be run.
        /// </summary>
        protected static DateTime Waiting => DateTime.FromBinary(_Waiting);

        /// <summary>
        /// Closes the specified finish waiting tasks.
        /// </summary>
        /// <param name="finishWaitingTasks">if set to <c>true</c> [finish waiting tasks].</param>
        public static async Task Close(bool finishWaitingTasks = false)
        {
            // With finishWaitingTasks the closing marker carries DateTime.MaxValue and sorts after
            // every real item, so earlier jobs still run; otherwise it carries MinValue and sorts
            // first.
            Closing.Priority = Convert.ToInt64(finishWaitingTasks ? PriorityWorking : PriorityDone);
            if (!finishWaitingTasks)
                IsClosing = true;

            // The marker goes through the heap so the loop stops in due-time order; waking the
            // wait makes it re-check at once.
            _Heap.Add(Closing);
            if (Interlocked.CompareExchange(ref IsWaiting, 0, 1) == 1) {
                try {
                    WaitSemaphore.Release();
                } catch (Exception) {
                    //That's ok - couldn't get the task to begin completely waiting, breaks intensive process priorization -> gets distorted for one cycle.
                }
            }

            // Close awaits the outer task, which ends as soon as the async void Run reaches its
            // first await, not when the loop exits.
            await _HeapTask;
        }
        private static ReaderBlockHeapEnumeration<long> _Heap = new ReaderBlockHeapEnumeration<long>();
        /// <summary>
        /// Static task-handler
        /// </summary>
        private static Task _HeapTask = null;
        /// <summary>
        /// Initializer indicator for the static task-handler.
        /// </summary>
        private static int _HeapInitialized = 0;
        /// <summary>
        /// Due time of the item currently being waited on, as a DateTime binary value; AddToHeap
        /// compares new items against it.
        /// </summary>
        private static long _Waiting = System.DateTime.MinValue.ToBinary();
        private static Taskobject Closing = new Taskobject();
        private static bool IsClosing = false;
        /// <summary>
        /// A helper variable for better readability. You should keep within +- 2 units.
        /// </summary>
        protected static long PriorityDone = System.DateTime.MinValue.ToBinary();
        /// <summary>
        /// A helper variable for better readability. You should keep within +- 2 units.
        /// </summary>
        protected static long PriorityWorking = System.DateTime.MaxValue.ToBinary();

        /// <summary>
        /// This is on which condition the process is waiting for a new work task. 
        /// This should be done by blocking semaphore but we wanted to have additional informations about the state, namely the ability to break the wait state and the information whether it was possible to break.
        /// That is important because breaking the wait state on other conditions than <c>IsWaiting==2</c> would destory task-balancing because the old time would have to run out anyway.
        /// </summary>
        private static int IsWaiting = 0;
        /// <summary>
        /// Starts with one free slot, so the first timed wait returns immediately; extra releases
        /// are drained before each wait.
        /// </summary>
        private static SemaphoreSlim WaitSemaphore = new SemaphoreSlim(1, Int32.MaxValue);
        /// <summary>
        /// The main queue loop task.
        /// </summary>
        private async static void Run()
        {
            Thread.CurrentThread.Name = ("Priletra.life.BeginLaterWaitThread");
            // One shared enumerator serves the whole process lifetime; the loop is its only
            // reader.
            var Heap = (Raldero.Infrastructure.Collections.IAsyncEnumerator<ReaderBlockHeapEnumeration<long>.IPriority>)_Heap.GetEnumerator();
            while (true) {
                bool HasNext = false;
                using (var dummy = new SafeThreadName()) {
                    HasNext = Convert.ToBoolean(await Heap.MoveNextAsync());
                }
                if (!HasNext)
                    break;

                Taskobject Item = (Taskobject)Heap.Current;
                // Hitting the closing marker or the closing flag ends the loop; items still queued
                // are never run.
                if (IsClosing || Item == Closing)
                    break;

                // The item's due time is taken out and replaced by the working marker, so a
                // concurrent Cancel is detectable after the wait.
                _Waiting = Convert.ToInt64(Interlocked.Exchange(ref Item.Priority, PriorityWorking));
                // An item cancelled before it was dequeued is skipped.
                if (_Waiting == PriorityDone) {
                    continue;
                }
                if (Item.Parent.disposedValue)
                    continue;
                do {
                    double WaitTime = ProcessBase.MaxWaitTime;
                    double Min = 0;
                    // Milliseconds until due, clamped to 0..MaxWaitTime; e.g. a job due in 1,234.7
                    // ms gives 1234, one due in the past gives 0.
                    int TimeSpan = Convert.ToInt32(Math.Floor(Math.Min(WaitTime, Math.Max(Min, (Waiting - DateTime.Now).TotalMilliseconds))));
                    // Jobs due within MinWaitTime (5 ms) run now rather than waiting.
                    if (TimeSpan < MinWaitTime) {
                        // Swapping in the done marker claims the item; if it was cancelled
                        // meanwhile the swap returns something other than working and the run is
                        // skipped.
                        if (Interlocked.Exchange(ref Item.Priority, PriorityDone) != PriorityWorking || Item.Parent.disposedValue)
                            break;
                        //Item not going to be finished or this object is closing
                        RunAction(Item.Parent.Mode, Item.Parent.action, Item.Parent.Priority, Item.Parameter);
                        break;
                    }

                    //Make sure only one wait task is running at a time. You never know when our waiting thread is interrupted. and not yet fully waiting over the semaphore state.
                    while (WaitSemaphore.CurrentCount > 1)
                        WaitSemaphore.Wait();

                    //Here we tell the system that the following semaphore can be recognized as fully unlockable as soon as this task is already waiting.
                    Interlocked.Exchange(ref IsWaiting, 1);
                    // An item added before the flag was set posted no wake-up, so a sooner front
                    // item found here shortens the wait.
                    var Sooner = _Heap.PeekNext();
                    if (Sooner != null && Sooner.Priority != PriorityDone && Sooner.Priority < _Waiting)
                        TimeSpan = 0;
                    // Released early by AddToHeap when a sooner item arrives, or by Close.
                    try {
                        WaitSemaphore.Wait(TimeSpan);
                    } catch (Exception) {
                        //That's ok - couldn't get the task to complete the wait action then the task is re-queued again.
                    }
                    // Cleared right after waking so later adds do not release a wait that is no
                    // longer pending.
                    Interlocked.Exchange(ref IsWaiting, 0);

                    //Closing or not long enough
                    if (IsClosing
                     //Not the same state after the wait->Modified by the AddTask method
                     || Interlocked.CompareExchange(ref Item.Priority, _Waiting, ProcessBase.PriorityWorking) != ProcessBase.PriorityWorking)
                        break;//We were modifieng the state in a critical way before we finished waiting. So we're force to abort.
                              //Another higher priority task is already waiting -> go back in line.

                    //disable all no-shows
                    var BestWaiting = _Heap.PeekNext();
                    // Cancelled items at the front are popped and dropped so they do not count as
                    // a sooner competitor.
                    while (BestWaiting != null && BestWaiting.Priority == ProcessBase.PriorityDone) {
                        // Synchronous MoveNext blocks until an item is signalled; it is only
                        // reached while the heap holds a front item.
                        Heap.MoveNext();
                        BestWaiting = _Heap.PeekNext();
                    }
                    //Next task has more priority and is going to be finished sooner
                    if (BestWaiting != null && BestWaiting.Priority < Item.Priority) {
                        // A sooner item exists, so the current one is put back with its restored
                        // due time and the loop takes the sooner one.
                        _Heap.Add(Item);
                        break;
                    } else {
                        //Warning: Could create a loop if possible!!! DANGER!!!
                        //Try to get back in line
                        _Waiting = Convert.ToInt64(Interlocked.CompareExchange(ref Item.Priority, ProcessBase.PriorityWorking, _Waiting));
                    }
                } while (_Waiting != ProcessBase.PriorityDone);
            }
        }
        /// <summary>
        /// Subs the dispose.
        /// </summary>
        protected virtual void SubDispose()
        {
            // Clearing the action keeps queued items from holding the delegate; the loop checks
            // disposedValue before running.
            action = null;
        }

        #region IDisposable Support
        protected bool disposedValue; // Dient zur Erkennung redundanter Aufrufe.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                // Queued items of this instance stay in the heap and are skipped by the loop once
                // this flag is set.
                disposedValue = true;
                if (disposing) {
                    SubDispose();
                }
            }
        }
        public void Dispose()
        {
            // Ändern Sie dieses Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
            Dispose(true);
        }
        #endregion
    }
}
