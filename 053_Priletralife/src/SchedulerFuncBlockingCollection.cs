/*
 * Fixes the queue's types to scheduler data as input and a sequence of objects as result.
 */
using Priletra.life.Scheduler;
using System.Collections.Generic;


namespace Priletra.life
{
    public class SchedulerFuncBlockingCollection : FuncBlockingCollection<SchedulerData, IEnumerable<object>>
    {

    }
}
