/*
 * Delays a stored Action or Action<object> and then runs it on the WPF application dispatcher,
 * merging repeated requests so that a new call usually moves the pending run later instead of
 * starting another wait. The pending run is held in one Taskobject. The caller and a background
 * task share it and both lock it, while the instance lock guards which Taskobject is current. The
 * background task polls until ActionRunTime has passed, clears it and hands the object to a
 * continuation that calls Dispatcher.BeginInvoke. Setting ActionRunTime to null, as Cancel does,
 * makes the waiting loop end without running anything.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.common
{
    [Obsolete("Bitte BeginLater mit Modus.Dispatcher benutzen (oder dort wo ein anderer mehr Sinn macht den entsprechenden!)")]
    public class DispatcherBeginLater
    {
        /// <summary>
        /// State of one scheduled run, shared between DelayedProcess, Cancel and its waiting task.
        /// ActionRunTime being null means the run has already fired or was cancelled.
        /// </summary>
        class Taskobject
        {
            public Action Action;
            public Action<object> ActionWithParameter;
            public Object[] Parameter;
            public DateTime? ActionRunTime;
            public DateTime? ForceRunTime;
            public DateTime? Starttime;
        }

        /// <summary>
        /// The current pending run, or null. Once it has fired or been cancelled it is replaced and
        /// not reused.
        /// </summary>
        Taskobject taskobj = null;
        Action Action;
        Action<object> actionWithParam;

        public bool IsWaiting
        {
            get
            {
                lock (this)
                {
                    // True only while the current run still has a run time, meaning the wait loop
                    // has neither fired it nor been cancelled.
                    return (taskobj != null && taskobj.ActionRunTime != null);
                }
            }
        }

        public void Cancel()
        {
            lock (this)
            {
                if (taskobj != null)
                {
                    lock (taskobj)
                    {
                        if (taskobj.ActionRunTime != null)
                        {
                            // Clearing the run time is what stops the waiting loop, which returns
                            // null at its next check. Dropping the reference alone would not stop
                            // it.
                            taskobj.ActionRunTime = null;
                            taskobj = null;
                        }
                        else
                        {
                            // The run has already fired, so only the reference is dropped.
                            taskobj = null;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Each constructor sets exactly one of the two delegates. The continuation picks which one
        /// to invoke by checking which is non-null.
        /// </summary>
        public DispatcherBeginLater(Action action) 
        {
            this.Action = action;
        }
        public DispatcherBeginLater(Action<object> action) 
        {
            this.actionWithParam = action;
        }

        /// <summary>
        /// Verzögert eine selbst zu entwickelne Logik
        /// </summary>
        /// <param name="Delay">Verzögerung in Millisekunde, nach der eine neue Änderung einging</param>
        /// <param name="IgnoreQueue">Wenn diese Ausführung in die Warteschlange kommt, soll diese, auch wenn vorhanden, vorher normal ausgeführt werden</param>
        /// <param name="MaximumDelay">Gibt an, wie lange die Ausführung verzögert werden darf, ohne dass Sie ausgeführt wird (auch wenn neue Änderungen eingehen).</param>
        /// <param name="MustRunWithOriginalParameter">Autom. Cancelation ist aus, sobald was dazwischen eingereit wird. Beide Ausführungen erfolgen wie ursprünglich definiert</param>
        [DebuggerStepThrough]
        [Obsolete("Bitte BeginLater statt DispatcherBeginLater benutzen. Damit ändert Sich allerdings auch dieser Aufruf ein wenig daher wurde die Funktion umbenannt.")]
        public void DelayedProcess(Int32 Delay, Object Parameter = null, Boolean IgnoreQueue = true, Int32? MaximumDelay = null,Boolean MustRunWithOriginalParameter = false)
        {
            DateTime now = DateTime.Now;
            DateTime wantToBeRun = now.AddMilliseconds(Delay);
            // ForceRunTime is the latest time the run may be pushed back to. For example,
            // MaximumDelay 1000 measured from the first call caps the run one second after that
            // call.
            DateTime? forceRun = MaximumDelay == null ? (DateTime?)null : (DateTime?)now.AddMilliseconds(MaximumDelay.Value);

            lock (this)
            {
                if (taskobj != null)
                {
                    lock (taskobj)
                    {
                        if (taskobj.ActionRunTime != null)
                        {
                            if (taskobj != null)
                            {
                                // The old run keeps its parameter and still fires. Nulling the
                                // reference makes a second, separate run get created below for
                                // this call.
                                if (MustRunWithOriginalParameter)
                                {
                                    taskobj = null;
                                }
                                else

                                {
                                    // Otherwise the latest parameter replaces the pending one.
                                    taskobj.Parameter = new object[] { Parameter };
                                }
                            }
                            // With IgnoreQueue the pending run is moved to the new time unless
                            // that passes its ForceRunTime. For example, with a cap 1000 ms after
                            // start, a call at 900 ms with Delay 300 wants 1200 ms, so the old run
                            // keeps its time and a new run is queued. Without IgnoreQueue only the
                            // parameter changes.
                            if (taskobj != null && IgnoreQueue)
                            {
                                if (taskobj.ForceRunTime != null && taskobj.ForceRunTime < wantToBeRun)
                                {
                                    taskobj = null;
                                }
                                else
                                {
                                    taskobj.ActionRunTime = wantToBeRun;
                                }
                            }
                        }
                        else
                        {
                            // The run has already fired, so a new one has to be scheduled.
                            taskobj = null;
                        }
                    }
                }
                if (taskobj == null)
                {
                    this.taskobj = new Taskobject();
                    this.taskobj.Action = Action;
                    this.taskobj.ActionWithParameter = actionWithParam;
                    this.taskobj.ActionRunTime = wantToBeRun;
                    this.taskobj.Parameter = new object[] { Parameter };
                    this.taskobj.ForceRunTime = forceRun;
                    this.taskobj.Starttime = now;

                    // Taken from the stack trace and used only in the worker thread names.
                    string fname = new StackTrace().ToString().Split("\r\n".ToCharArray())[1].Trim();

                    // The Taskobject is passed as state, so the loop keeps watching this run even
                    // after the field points to a newer one.
                    Task<Taskobject>.Factory.StartNew((obj) =>
                    {
                        Thread.CurrentThread.Name = "Priletra.life.DispatcherBeginLater - Wait: " + fname;
                        Taskobject tObj = (Taskobject)obj;
                        int waitonmilliseconds = 0;
                        while (true)
                        {
                            lock (tObj)
                            {
                                if (tObj.ActionRunTime == null) return null;
                                // A run time less than 2 ms away counts as due. Nulling it under
                                // the lock marks the run as fired for IsWaiting, Cancel and
                                // DelayedProcess.
                                if (tObj.ActionRunTime < DateTime.Now.AddMilliseconds(2))
                                {
                                    tObj.ActionRunTime = null;
                                    return tObj;
                                }
                                else
                                {
                                    var diff = (tObj.ActionRunTime.Value - DateTime.Now).TotalMilliseconds;
                                    // The loop sleeps at most 200 ms per pass so it notices
                                    // postponements and cancellation. For example, 750 ms
                                    // remaining leads to sleeps of 200, 200, 200, then about 150.
                                    waitonmilliseconds = (int)Math.Round(Math.Floor(Math.Min(200, diff)));
                                }
                            }
                            if (waitonmilliseconds > 0)
                            {
                                Thread.Sleep(waitonmilliseconds);
                            }
                        }
                    }, taskobj, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default).ContinueWith((r) =>
                    {
                        Thread.CurrentThread.Name = "Priletra.life.DispatcherBeginLater - Run: " + fname;
                        // A null result means the run was cancelled, and a missing
                        // Application.Current means nothing is invoked.
                        if (r.Result != null && Application.Current != null)
                        {
                            // Parameter is always a one-element array here, so the parameterised
                            // delegate is used whenever it is set. BeginInvoke passes it the value
                            // given to DelayedProcess.
                            if (r.Result.ActionWithParameter != null && (r.Result.Parameter != null || r.Result.Action == null))
                            {
                                Application.Current.Dispatcher.BeginInvoke(r.Result.ActionWithParameter, r.Result.Parameter);
                            }
                            else
                            {
                                Application.Current.Dispatcher.BeginInvoke(r.Result.Action);
                            }
                        }
                    });
                }
            }
        }
    }
}
