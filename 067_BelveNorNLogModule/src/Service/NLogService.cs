/*
 * Queues log events from many callers into one bounded in-memory channel, and a single background
 * task writes them to the NLog logger. Each level method takes a stack trace and caller info,
 * finds the calling class by walking frames, builds a LogEventInfo with a thread label and
 * enqueues it. The sync path spins on TryWrite and the async path awaits free space. The
 * constructor starts the writer when it is stopped, and StopLogAsync cancels it so it drains the
 * queue and signals through the swapped CancellationTokenSource. The Trace helpers log Begin,
 * Ending, Cancel or Error entries around a delegate and meanwhile map the delegate's declaring
 * type to the calling class.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using NLog;
using BelveNor.Services;

namespace BelveNor.NLogModule.Service;

public class NLogService : ILogService
{
    /// <summary>
    /// Static, so all instances share one queue and one writer. With 256000 entries queued and the
    /// writer behind, TryWrite fails and WriteAsync waits until the reader frees space.
    /// </summary>
    private static readonly Channel<LogEventInfo> LogEntries = Channel.CreateBounded<LogEventInfo>(256000);
    internal static readonly Logger Log = NLogModule.LogFactory.GetCurrentClassLogger();
    /// <summary>
    /// Replaced by StopLogAsync and the constructor. The writer's token belongs to the instance
    /// current when it started, while waiters on stop watch the replacement.
    /// </summary>
    private static CancellationTokenSource CancelLog = new();
    /// <summary>
    /// Starts true so that the first constructed service starts the writer. StopLogAsync sets it
    /// back to true.
    /// </summary>
    private static bool LogStopped = true;
    public NLog.ILogger inner => Log;
    /// <summary>
    /// Per-instance map from a traced delegate's declaring type name to the class that started the
    /// trace. GetClassName reads it when a frame is reached through async machinery.
    /// </summary>
    private readonly RefCountDictionary<string, string> TraceActionToClassName = new();

    public NLogService()
    {
        // Locking the shared static logger keeps two constructors from both seeing LogStopped and
        // starting two writers.
        lock (Log)
            if (LogStopped)
            {
                LogStopped = false;
                // After a completed stop, the current source was cancelled by the writer's drain
                // step. A new writer needs a fresh, uncancelled one, or it would exit at once.
                if (CancelLog.IsCancellationRequested)
                    CancelLog = new CancellationTokenSource();
                // Fire-and-forget: the task is not awaited, and the only way to end it is
                // cancellation through StopLogAsync.
                Task.Run(WriteLogs);
            }
    }

    /// <summary>
    /// Single consumer of the queue. It moves each event to the NLog logger in arrival order until
    /// its token is cancelled, then flushes what is left.
    /// </summary>
    private async Task WriteLogs()
    {
        // Taken once, so swapping CancelLog in StopLogAsync does not change which token this loop
        // watches. Cancelling the old source still ends it.
        var Token = CancelLog.Token;
        LogEventInfo? e;
        try
        {
            // ReadAsync waits for the next event and throws OperationCanceledException once the
            // token is cancelled. That is the normal exit.
            while ((e = await LogEntries.Reader.ReadAsync(Token)) != null)
                Log.Log(e);
        }
        catch (OperationCanceledException)
        {
            // Drains entries already queued at cancellation time without waiting, so messages
            // logged just before the stop are not left behind.
            while (LogEntries.Reader.TryRead(out e))
                Log.Log(e);
            // This cancels the replacement source installed by StopLogAsync, not the token read
            // above. The cancellation wakes StopLogAsync's wait and makes it return true.
            CancelLog.Cancel();
        }
        catch (Exception ex)
        {
            // Writes straight to the logger, bypassing the queue, because the queue's reader is
            // the thing that failed. The rethrow faults the unobserved writer task.
            Log?.Error(ex, "Fehler beim Logging");
            throw;
        }
    }

    /// <summary>
    /// Returns true once the writer has drained the queue and cancelled the replacement source. It
    /// returns false if Timeout milliseconds pass first. A Timeout of 0 or less waits with no time
    /// limit.
    /// </summary>
    public async Task<bool> StopLogAsync(int Timeout = 0)
    {
        // Double-checked under the same lock as the constructor, so only one caller swaps and
        // cancels the source, and repeated calls skip straight to the wait.
        if (!LogStopped)
            lock (Log)
                if (!LogStopped)
                {
                    // The order matters: a new source goes into the field before the old one is
                    // cancelled. The writer's drain step then cancels the new one, which is the
                    // source this method waits on.
                    LogStopped = true;
                    var LogCanceler = CancelLog;
                    CancelLog = new CancellationTokenSource();
                    LogCanceler.Cancel();
                }

        // Covers a call made after the writer has already drained and signalled, so the caller
        // does not wait at all.
        if (CancelLog.IsCancellationRequested)
            return true;

        try
        {
            // Example: Timeout 500. If the writer cancels the source within 500 ms, Task.Delay
            // throws and the result is true; otherwise the delay finishes and the result is false.
            if (Timeout > 0)
                await Task.Delay(Timeout, CancelLog.Token);
            else
                await CancelLog.Token;
            // Reached only when the wait ended without cancellation, meaning the writer had not
            // confirmed its drain in time.
            return false;
        }
        catch (OperationCanceledException)
        {
            return true;
        }
    }

    /// <summary>
    /// The Caller* attributes fill in the call site. The StackTrace made here has this method as
    /// frame 0, which is why GetClassName begins at frame 1.
    /// </summary>
    public void Debug(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Debug, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Same as Debug, but enqueues with WriteAsync, so a full queue makes the returned task wait
    /// instead of spinning the thread.
    /// </summary>
    public async Task DebugAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Debug, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    public void Info(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Info, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    public async Task InfoAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Info, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// The optional exception is attached to the event, so NLog layouts can render it next to the
    /// message.
    /// </summary>
    public void Error(string Message, Exception? ex = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Error, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    public async Task ErrorAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Error, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    public void FatalError(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Fatal, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    public async Task FatalErrorAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Fatal, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    public void Warning(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Warn, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    public async Task WarningAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Warn, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    [DebuggerStepThrough]
    public void Trace(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        LogMessage(LogLevel.Trace, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    public async Task TraceAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await LogMessageAsync(LogLevel.Trace, Message, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Explicit interface member: the returned Tracer gets this service and a stack trace taken
    /// here, along with the caller details passed in.
    /// </summary>
    ITracer ILogService.GetTracer(string memberName, string sourceFilePath, int sourceLineNumber,
        string ActionName, object?[]? Parameter)
    {
        return new Tracer(this, new StackTrace(), ActionName, Parameter, memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public void Trace(Action action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        // Wraps the Action in a Func returning null, so the single generic core handles both
        // forms. The wrapped action's declaring type name is passed as the key for the class
        // mapping.
        Trace(() =>
        {
            action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task TraceAsync(Action action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await TraceAsync(() =>
        {
            action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public T Trace<T>(Func<T> action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        // Resolves to the private core overload because a string is passed for ActionTypeName.
        // That keeps the call from recursing into this public method.
        return Trace(action, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task<T> TraceAsync<T>(Func<T> action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        return await TraceAsync(action, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task TraceAsync(Func<Task> action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        // Awaits the task inside the wrapper, so an exception thrown by the task reaches the
        // core's catch blocks rather than escaping after the trace ends.
        await TraceAsync(async () =>
        {
            await action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task<T> TraceAsync<T>(Func<Task<T>> action, string? ActionName = null, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        return await TraceAsync(action, action.Method.DeclaringType?.FullName, ActionName, null, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Unlike the ActionName overloads, this passes null as the name, so GetClassName builds it
    /// from the class, member and the given parameter values.
    /// </summary>
    [DebuggerStepThrough]
    [Obsolete]
    public void Trace(Action action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        Trace(() =>
        {
            action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task TraceAsync(Action action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await TraceAsync(() =>
        {
            action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public T Trace<T>(Func<T> action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        // T is Task or Task<X> when a lambda returning a task binds to this overload. Such calls
        // run the task to completion here and write no Begin or Ending entries.
        if (typeof(T) == typeof(Task) || (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Task<>)))
        {
            Exception? exception = null;
            HelperFunctions.RunAsyncAsSync(async () =>
            {
                try
                {
                    if (typeof(T) == typeof(Task))
                        await ((Func<Task>)(object)action)();
                    else
                        await ((Func<Task>)(object)action)();
                }
                catch (Exception e)
                {
                    exception = e;
                }
            });
            // A captured failure is wrapped with the message RETHROWN, and the original is its
            // inner exception. On success the method returns default, which is null for a task
            // type.
            if (exception != null)
                throw new Exception("RETHROWN", exception);
            return default!;
        }

        // Non-task results go through the core Trace, which logs entries around the call and takes
        // its class mapping from the action's declaring type.
        return Trace(action, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task<T> TraceAsync<T>(Func<T> action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        return await TraceAsync(action, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task TraceAsync(Func<Task> action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        await TraceAsync(async () =>
        {
            await action.Invoke();
            return (object?)null;
        }, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    [DebuggerStepThrough]
    [Obsolete]
    public async Task<T> TraceAsync<T>(Func<Task<T>> action, object?[]? Parameter, [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "",
        [CallerLineNumber] int sourceLineNumber = 0)
    {
        return await TraceAsync(action, action.Method.DeclaringType?.FullName, null, Parameter, new StackTrace(), memberName, sourceFilePath, sourceLineNumber);
    }

    /// <summary>
    /// Renders one traced argument for an action name. A CancellationToken shows only its
    /// cancellation state, for example CancellationToken[Canceled: False], and null becomes "null".
    /// </summary>
    internal string ParameterToString(object Parameter)
    {
        if (Parameter is CancellationToken t)
            return $"CancellationToken[Canceled: {t.IsCancellationRequested}]";
        return Parameter?.ToString() ?? "null";
    }

    /// <summary>
    /// Passes the non-blank placeholder Ignore as ActionName, so the overload below finds the class
    /// without building an action name.
    /// </summary>
    private string GetClassName(StackTrace StackTrace)
    {
        var ActionName = "Ignore";
        return GetClassName(StackTrace, ActionName, null, ref ActionName);
    }

    /// <summary>
    /// Walks the stack from frame 1, skipping frames whose class is ILogService, to find the class
    /// that logged. When ActionName is blank it also builds a display name for the traced call.
    /// </summary>
    internal string GetClassName(StackTrace StackTrace, string memberName, object?[]? Parameter, ref string ActionName)
    {
        var index = 1;
        System.Reflection.MethodBase? method = null;
        var className = "BelveNor.Services.ILogService";
        // The seed equals ILogService's full name only to force the first pass. Each pass reads
        // the next frame and stops at the first class other than ILogService.
        while (className == typeof(ILogService).FullName)
        {
            method = StackTrace.GetFrame(index++)?.GetMethod();
            // Nested types whose names begin with "<" are replaced by their enclosing type, so
            // lambdas and async bodies are reported under the class that holds them.
            className = method?.DeclaringType != null
                ? method.DeclaringType.Name.StartsWith("<") && method.DeclaringType.DeclaringType != null
                    ? method.DeclaringType.DeclaringType.FullName
                    : method.DeclaringType.FullName
                : null;
            className ??= "[Unbekannt]";
        }

        // When the first frame after the caller is async builder plumbing, the real caller is
        // further down, behind this service's own frames.
        if (className == "System.Runtime.CompilerServices.AsyncMethodBuilderCore")
        {
            // Moves to the first frame declared in NLogService or in a type nested in it. The
            // index++ after the loop then steps one frame past it to the frame that called the
            // service.
            while (StackTrace.GetFrame(index)?.GetMethod()?.DeclaringType?.Name != nameof(NLogService) && StackTrace.GetFrame(index)?.GetMethod()?.DeclaringType?.DeclaringType?.Name != nameof(NLogService) && index < StackTrace.FrameCount)
                index++;
            index++;
            if (index < StackTrace.FrameCount)
            {
                method = StackTrace.GetFrame(index)?.GetMethod();
                className = method?.DeclaringType != null
                    ? method.DeclaringType.Name.StartsWith("<") && method.DeclaringType.DeclaringType != null
                        ? method.DeclaringType.DeclaringType.FullName
                        : method.DeclaringType.FullName
                    : null;
                className ??= "[Unbekannt]";

                // If that caller is a delegate type registered by an active Trace, the class that
                // started the trace is used instead. Logs from inside the traced code then show
                // the tracing class.
                if (TraceActionToClassName.ContainsKey(className))
                    className = TraceActionToClassName[className];
            }
        }

        // Example: class App.Worker, member Run and Parameter [5, abc] give App.Worker.Run(5,
        // abc). With no parameters, the frame method's parameter names are used. For .ctor, the
        // member shows as the last class segment, giving App.Worker.Worker(...).
        if (string.IsNullOrWhiteSpace(ActionName))
            ActionName =
                $"{className}.{(memberName == ".ctor" ? className.Split('.').Last() : memberName)}({string.Join(", ", Parameter is { Length: > 0 } ? Parameter.Select(ParameterToString) : method?.GetParameters().Select(p => p.Name) ?? [])})";
        return className;
    }

    private void LogMessage(LogLevel level, string Message, StackTrace StackTrace, string memberName, string sourceFilePath, int sourceLineNumber, Exception? ex = null)
    {
        // Resolves the class from the stack first. The entry then carries the real caller as its
        // logger name instead of NLogService.
        LogMessage(level, Message, StackTrace, GetClassName(StackTrace), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    internal void LogMessage(LogLevel level, string Message, StackTrace StackTrace, string className, string memberName, string sourceFilePath, int sourceLineNumber, Exception? ex = null)
    {
        // The class name becomes the event's logger name, so NLog rules that filter by logger name
        // apply to the calling class.
        var logEventInfo = new LogEventInfo(level, className, Message) { Exception = ex };

        logEventInfo.SetCallerInfo(className, memberName, sourceFilePath, sourceLineNumber);
        // Frame index 1 marks the caller as the user frame and skips the level method that made
        // the stack trace.
        logEventInfo.SetStackTrace(StackTrace, 1);
        // Example: a pool thread with no name and id 7 is labelled WorkThread[#007]. The 000
        // format pads to at least three digits, so id 1234 shows as 1234.
        logEventInfo.Properties["ThreadID"] =
            (Thread.CurrentThread.Name ?? (Thread.CurrentThread.IsThreadPoolThread ? "WorkThread" :
                Thread.CurrentThread.IsBackground ? "BackThread" : "SomeThread")) +
            $"[#{Thread.CurrentThread.ManagedThreadId:000}]";
        // The queue is bounded. When it is full, this yields the thread and retries until the
        // writer frees a slot, so a synchronous caller can stall here if the writer has stopped.
        while (!LogEntries.Writer.TryWrite(logEventInfo))
            Thread.Yield();
    }

    private async Task LogMessageAsync(LogLevel level, string Message, StackTrace StackTrace, string memberName, string sourceFilePath, int sourceLineNumber,
        Exception? ex = null)
    {
        await LogMessageAsync(level, Message, StackTrace, GetClassName(StackTrace), memberName, sourceFilePath, sourceLineNumber, ex);
    }

    private async Task LogMessageAsync(LogLevel level, string Message, StackTrace StackTrace, string className, string memberName, string sourceFilePath,
        int sourceLineNumber, Exception? ex = null)
    {
        var logEventInfo = new LogEventInfo(level, className, Message) { Exception = ex };
        logEventInfo.SetCallerInfo(className, memberName, sourceFilePath, sourceLineNumber);
        logEventInfo.SetStackTrace(StackTrace, 1);
        logEventInfo.Properties["ThreadID"] =
            (Thread.CurrentThread.Name ?? (Thread.CurrentThread.IsThreadPoolThread ? "WorkThread" :
                Thread.CurrentThread.IsBackground ? "BackThread" : "SomeThread")) +
            $"[#{Thread.CurrentThread.ManagedThreadId:000}]";
        // Awaits free space in the bounded queue instead of spinning. The event is captured before
        // the first await, so the ThreadID label is the caller's thread.
        await LogEntries.Writer.WriteAsync(logEventInfo);
    }

    /// <summary>
    /// Core synchronous trace. It logs Begin, runs the action, then logs Ending on success, Cancel
    /// as a warning on cancellation or Error with the exception on failure, and rethrows both of
    /// those.
    /// </summary>
    [DebuggerStepThrough]
    private T Trace<T>(Func<T> action, string? ActionTypeName, string? ActionName, object?[]? Parameter,
        StackTrace stacktrace,
        string memberName, string sourceFilePath, int sourceLineNumber = 0)
    {
        // Set only when no name was given and at least one argument is a non-null reference type.
        // A null argument yields null, not false, from IsValueType, so it does not count.
        var replaceParameterInActionName = string.IsNullOrWhiteSpace(ActionName) && Parameter is { Length: > 0 } &&
                                           Parameter.Any(p => p?.GetType().IsValueType == false);
        var noException = true;
        // ActionName is passed by reference and filled here when blank, so Begin and the later
        // entries can share one name.
        var className = GetClassName(stacktrace, memberName, Parameter, ref ActionName);

        // Registers the delegate's declaring type for this trace, so log calls from inside the
        // delegate that arrive through async frames are attributed to className.
        TraceActionToClassName.Add(ActionTypeName, className);
        LogMessage(LogLevel.Trace, "Begin : " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
        try
        {
            return action.Invoke();
        }
        catch (OperationCanceledException)
        {
            noException = false;
            // Rebuilds the argument list from the text before the first "(", so reference
            // arguments show their state after the action ran. For example, a StringBuilder
            // holding a at Begin may print ab here.
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" +
                             string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            LogMessage(LogLevel.Warn, "Cancel: " + ActionName + " - Unbehandelter Abbruch", stacktrace, className, memberName,
                sourceFilePath, sourceLineNumber);
            throw;
        }
        catch (Exception ex)
        {
            noException = false;
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" +
                             string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            LogMessage(LogLevel.Error, "Error : " + ActionName + " - Fehler: " + ex.Message, stacktrace, className, memberName, sourceFilePath,
                sourceLineNumber, ex);
            throw;
        }
        finally
        {
            // The finally block runs on every outcome. It removes the mapping entry keyed by the
            // action's declaring type name, then writes Ending only when neither catch ran.
            if (action.Method.DeclaringType?.FullName != null)
                TraceActionToClassName.Remove(action.Method.DeclaringType.FullName);
            if (noException)
            {
                if (replaceParameterInActionName)
                    ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" +
                                 string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
                LogMessage(LogLevel.Trace, "Ending: " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
            }
        }
    }

    /// <summary>
    /// Runs the action synchronously and only awaits the queue writes. An exception from the action
    /// is caught and logged before the first await that could switch threads.
    /// </summary>
    [DebuggerStepThrough]
    private async Task<T> TraceAsync<T>(Func<T> action, string? ActionTypeName, string? ActionName, object?[]? Parameter,
        StackTrace stacktrace, string memberName, string sourceFilePath, int sourceLineNumber = 0)
    {
        var replaceParameterInActionName = string.IsNullOrWhiteSpace(ActionName) && Parameter is { Length: > 0 } && Parameter.Any(p => p?.GetType().IsValueType == false);
        var noException = true;
        var className = GetClassName(stacktrace, memberName, Parameter, ref ActionName);
        TraceActionToClassName.Add(ActionTypeName, className);
        await LogMessageAsync(LogLevel.Trace, "Begin : " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
        try
        {
            return action();
        }
        catch (OperationCanceledException)
        {
            noException = false;
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            await LogMessageAsync(LogLevel.Warn, "Cancel: " + ActionName + " - Unbehandelter Abbruch", stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
            throw;
        }
        catch (Exception ex)
        {
            noException = false;
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            await LogMessageAsync(LogLevel.Error, "Error : " + ActionName + " - Fehler: " + ex.Message, stacktrace, className, memberName, sourceFilePath,
                sourceLineNumber, ex);
            throw;
        }
        finally
        {
            if (action.Method.DeclaringType?.FullName != null)
                TraceActionToClassName.Remove(action.Method.DeclaringType.FullName);
            if (noException)
            {
                if (replaceParameterInActionName)
                    ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
                await LogMessageAsync(LogLevel.Trace, "Ending: " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
            }
        }
    }

    /// <summary>
    /// Unlike the Func&lt;T&gt; overload, this awaits the returned task, so its completion,
    /// cancellation or failure decides which entry is written.
    /// </summary>
    [DebuggerStepThrough]
    private async Task<T> TraceAsync<T>(Func<Task<T>> action, string? ActionTypeName, string? ActionName, object?[]? Parameter,
        StackTrace stacktrace, string memberName, string sourceFilePath, int sourceLineNumber = 0)
    {
        var noException = true;
        var className = GetClassName(stacktrace, memberName, Parameter, ref ActionName);
        // Computed after GetClassName, so ActionName is already filled, and the test here is for a
        // non-blank name.
        var replaceParameterInActionName = !string.IsNullOrWhiteSpace(ActionName) && Parameter is { Length: > 0 } && Parameter.Any(p => p?.GetType().IsValueType == false);
        TraceActionToClassName.Add(ActionTypeName, className);
        await LogMessageAsync(LogLevel.Trace, "Begin : " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
        try
        {
            return await action();
        }
        catch (OperationCanceledException)
        {
            noException = false;
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            await LogMessageAsync(LogLevel.Warn, "Cancel: " + ActionName + " - Unbehandelter Abbruch", stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
            throw;
        }
        catch (Exception ex)
        {
            noException = false;
            if (replaceParameterInActionName)
                ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
            await LogMessageAsync(LogLevel.Error, "Error : " + ActionName + " - Fehler: " + ex.Message, stacktrace, className, memberName, sourceFilePath,
                sourceLineNumber, ex);
            throw;
        }
        finally
        {
            // Removes the mapping entry keyed by the action's declaring type name, or the empty
            // string when the delegate has no declaring type.
            TraceActionToClassName.Remove(action.Method.DeclaringType?.FullName ?? string.Empty);
            if (noException)
            {
                if (replaceParameterInActionName)
                    ActionName = ActionName!.Substring(0, ActionName.IndexOf("(", StringComparison.Ordinal)) + "(" + string.Join(", ", Parameter!.Select(ParameterToString)) + ")";
                await LogMessageAsync(LogLevel.Trace, "Ending: " + ActionName, stacktrace, className, memberName, sourceFilePath, sourceLineNumber);
            }
        }
    }
}
