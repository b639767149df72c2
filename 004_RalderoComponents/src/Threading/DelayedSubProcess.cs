/*
 * Adapts a parameterless Action to DelayedProcess<object> by ignoring the object argument, and
 * hides the base start methods behind versions that pass null as that argument.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Raldero.Components.Threading
{
    public class DelayedSubProcess : DelayedProcess<object>
    {
        public DelayedSubProcess(ProcessExecutionMode Mode, Action action,
            int StdDelay = 0, int StdMaxDelay = int.MaxValue, bool FireAndForget = false, DispatcherPriority Priorität = DispatcherPriority.Normal)
            : base(Mode, (x) => action(), StdDelay, StdMaxDelay, FireAndForget, Priorität)
        { }

        /// <summary>
        /// A null Delay or MaxDelay is forwarded unchanged to StartWith.
        /// </summary>
        [DebuggerStepThrough]
        public new void Start(int? Delay = null, int? MaxDelay = null) => StartWith(null, Delay, MaxDelay);

        [DebuggerStepThrough]
        public new ICancelable StartAt(DateTime Time) => StartAtWith(null, Time);
    }
}
