using System.Runtime.Caching;

namespace Raldero.Infrastructure.Threading
{
    /// <summary>
    /// Chooses where work runs: a pool task, a dedicated thread, or the UI dispatcher.
    /// </summary>
    public enum ProcessExecutionMode
    {
        Task,
        Thread,
        Dispatcher,
        // Written from their callers: Normal (063: focus, collection-changed events) and
        // Sequential (036: saving a page) touch the UI, so they run on the dispatcher, one after
        // another; Overlapping (036: a delayed GC) needs no UI and runs as a pool task.
        Normal = Dispatcher,
        Sequential = Dispatcher,
        Overlapping = Task,
        // Written from their callers (039): all three touch bound models, so they run on the
        // dispatcher. RunOnce keeps the first waiting start (later starts are dropped until it
        // has run); HaltAndReview lets each start replace the waiting run; HaltUntilIdel runs
        // at ApplicationIdle priority.
        RunOnce = 3,
        HaltAndReview = 4,
        HaltUntilIdel = 5,
        // Written from their callers (053): OnlyOne (a debounced update of a bound model) keeps
        // the first waiting start like RunOnce; OnlyDrawing (clearing a drawing cache under its
        // lock) needs no UI and runs as a pool task.
        OnlyOne = RunOnce,
        OnlyDrawing = Task,
        // 053's licence status refresh: each start waits for the previous one, one after another
        // on the dispatcher like Sequential.
        WaitForPreviousTask = Dispatcher,
        // Written from their callers (053): SingleExecution (a goal row's debounced save) keeps
        // the first waiting start like RunOnce; IndividualExecution (a goal result's save),
        // Delayed (redrawing the attendance overlay) and InteractiveOnly (refreshing the
        // attendance page's data) touch the UI and run on the dispatcher.
        SingleExecution = RunOnce,
        IndividualExecution = Dispatcher,
        Delayed = Dispatcher,
        // 053's eM@w participant search: StartNew raises a bound model's change on the dispatcher.
        StartNew = Dispatcher,
        InteractiveOnly = Dispatcher,
        // 053's LBR code search: while typing, each start replaces the waiting one (the one before
        // the last is dropped), like HaltAndReview.
        SecondFromLastIgnored = HaltAndReview,
        // 053's change overview reload and age statistics refresh: both update bound models, and a
        // new start replaces the waiting one (only the last runs), like HaltAndReview.
        UIThreadDelayedLast = HaltAndReview,
        BackgroundCancelPrevious = HaltAndReview,
        // Written from their callers (053): ExecuteLastCall (the participant filter's popup check)
        // and DelayStart (a debounced name shown in a responsibility) run only the last waiting
        // start, like HaltAndReview.
        ExecuteLastCall = HaltAndReview,
        DelayStart = HaltAndReview,
        // Written from their callers (053): Single (raising a participant export's counts) keeps
        // the first waiting start like RunOnce; Debounced (a year input) and Reset (the document
        // cache's list refresh and file save) let each start replace the waiting one, like
        // HaltAndReview; Parallel and Taskbar (a page reload), SerialInvoke (the main window's
        // mail counter), Local (saving a message draft) and AlwaysDelayed (a grid's best fit)
        // touch the UI and run on the dispatcher; Default (saving a file's tags) is the first
        // mode, a pool task.
        Single = RunOnce,
        Debounced = HaltAndReview,
        Reset = HaltAndReview,
        Parallel = Dispatcher,
        Taskbar = Dispatcher,
        SerialInvoke = Dispatcher,
        Local = Dispatcher,
        AlwaysDelayed = Dispatcher,
        Default = Task,
        // 053's participant lists: CancelPrevious (a grid refresh) lets a newer start replace the
        // waiting one, like HaltAndReview; FireAndForget (the delayed items-changed notice) raises
        // a bound model's change on the dispatcher.
        CancelPrevious = HaltAndReview,
        FireAndForget = Dispatcher,
        // Written from their callers (053): Restart (a text editor's property refresh), DelayRestart and
        // KeepInput (the mailbox view's update, combined) let each start replace the waiting one;
        // Only (an event list's refresh) keeps the first waiting start; Wait (a participant search
        // result) and Background (a course-book entry's end time) change bound models on the dispatcher.
        Restart = HaltAndReview,
        DelayRestart = HaltAndReview,
        KeepInput = HaltAndReview,
        Only = RunOnce,
        Wait = Dispatcher,
        Background = Dispatcher,
        // 053's entry categories: link changes arrive in bursts and each start replaces the
        // waiting one (only the last runs), like HaltAndReview.
        WhenThereIsSomethingPresentedToChange = HaltAndReview,
        // 053's resource billing: a debtor lookup while typing, only the newest input counts.
        OnlyApplyNewest = HaltAndReview
    }
}
