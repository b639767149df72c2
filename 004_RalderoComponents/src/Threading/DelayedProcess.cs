using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Threading;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    /// <summary>
    /// Runs an action with a parameter after a delay. A new start replaces a run that is still
    /// waiting (unless FireAndForget), but the replacement runs no later than MaxDelay after the
    /// first start that is still waiting; Cancel drops the waiting run.
    /// </summary>
    public class DelayedProcess<T> : ProcessBase
    {
        private readonly int StdDelay;
        private readonly int StdMaxDelay;
        private readonly bool FireAndForget;
        private Taskobject Pending;

        public DelayedProcess(ProcessExecutionMode Mode, Action<T> action,
            int StdDelay = 0, int StdMaxDelay = int.MaxValue, bool FireAndForget = false, DispatcherPriority Priorität = DispatcherPriority.Normal)
            : base(Mode, x => action((T)x), Priorität)
        {
            this.StdDelay = StdDelay;
            this.StdMaxDelay = StdMaxDelay;
            this.FireAndForget = FireAndForget;
        }

        public void Start(int? Delay = null, int? MaxDelay = null) => StartWith(default, Delay, MaxDelay);

        public ICancelable StartAt(DateTime Time) => StartAtWith(default, Time);

        /// <summary>
        /// True while a started run has neither run nor been cancelled.
        /// </summary>
        public bool IsWaiting => Pending is { } Item && !Item.IsCompleted();

        public ICancelable StartWith(T Parameter, int? Delay = null, int? MaxDelay = null)
        {
            // RunOnce: a run that is still waiting is kept as planned.
            if (Mode == ProcessExecutionMode.RunOnce && !FireAndForget && Pending is { } Queued && !Queued.IsCompleted())
                return Queued;
            var Now = DateTime.Now;
            var Previous = FireAndForget ? null : Pending;
            DateTime? Force = Previous != null && !Previous.IsCompleted() ? Previous.ForceRunTime : null;
            var Max = MaxDelay ?? StdMaxDelay;
            Force ??= Max == int.MaxValue ? null : Now.AddMilliseconds(Max);
            var RunTime = Now.AddMilliseconds(Delay ?? StdDelay);
            if (Force < RunTime)
                RunTime = Force.Value;
            return Queue(Parameter, RunTime, Force);
        }

        public ICancelable StartAtWith(T Parameter, DateTime Time) => Queue(Parameter, Time, Time);

        public void Cancel()
        {
            Interlocked.Exchange(ref Pending, null)?.Cancel();
        }

        private Taskobject Queue(T Parameter, DateTime RunTime, DateTime? Force)
        {
            var Item = new Taskobject
            {
                Parent = this,
                Parameter = Parameter,
                ActionRunTime = RunTime,
                ForceRunTime = Force
            };
            if (FireAndForget)
                Pending = Item;
            else
                Interlocked.Exchange(ref Pending, Item)?.Cancel();
            AddToHeap(Item);
            return Item;
        }
    }
}
