/*
 * Pairs a System.Threading.Timer with an interval that starts as the constructor's timespan and
 * can be changed afterwards.
 */
using System;
using System.Threading;

namespace Raldero.Components.Threading
{
    public class TimerInfo
    {
        public TimerInfo(Timer Timer, TimeSpan StartTimespan)
        {
            this.Timer = Timer;
            this.Interval = StartTimespan;
        }
        public Timer Timer
        {
            get; set;
        }
        public TimeSpan Interval
        {
            get;
            set;
        }

    }
}
