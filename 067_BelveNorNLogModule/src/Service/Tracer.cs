/*
 * Writes paired log entries around a scope through NLogService: the constructor logs "Begin" at
 * Trace level, and Dispose logs "Ending" with an optional result stored by SetResult, or an error
 * or cancellation warning. A static handler keeps the latest first-chance exception of each
 * thread, and Dispose reads it when an exception is propagating. The error detail is therefore
 * only found when Dispose runs on the thread that threw.
 */
using BelveNor.Services;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace BelveNor.NLogModule.Service;

internal class Tracer : ITracer
{
    /// <summary>
    /// One slot per thread, overwritten by every first-chance exception on that thread, including
    /// exceptions that are caught later.
    /// </summary>
    private static readonly ThreadLocal<Exception> LastException;

    private readonly StackTrace Stacktrace;
    private readonly string SourceFilePath;
    private readonly int SourceLineNumber;
    private readonly NLogService Service;
    private readonly object[] Parameter;

    private readonly string MemberName;
    private readonly string ClassName;

    private string ActionName;
    private string Result;

    static Tracer()
    {
        LastException = new ThreadLocal<Exception>();
        AppDomain.CurrentDomain.FirstChanceException += SaveLastException;
    }

    private static void SaveLastException(object sender, FirstChanceExceptionEventArgs e)
    {
        LastException.Value = e.Exception;
    }

    public Tracer(NLogService service, StackTrace stacktrace, string ActionName, object[] Parameter, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        Service = service;
        Stacktrace = stacktrace;
        // GetClassName receives ActionName by reference and may set or change it before the
        // fallback below.
        ClassName = Service.GetClassName(stacktrace, memberName, Parameter, ref ActionName);
        // With no action name and memberName "Load", the name becomes "Load()".
        this.ActionName = ActionName ?? memberName + "()";
        this.Parameter = Parameter;
        MemberName = memberName;
        SourceFilePath = sourceFilePath;
        SourceLineNumber = sourceLineNumber;

        Service.LogMessage(NLog.LogLevel.Trace, "Begin : " + ActionName, stacktrace, ClassName, memberName,
            sourceFilePath, sourceLineNumber, null);
    }

    public Tracer(NLogService service, StackTrace stacktrace, string ActionName, string memberName, string sourceFilePath, int sourceLineNumber) : this(service, stacktrace, ActionName, null, memberName, sourceFilePath, sourceLineNumber)
    {
    }

    public Tracer(NLogService service, StackTrace stacktrace, object[] Parameter, string memberName, string sourceFilePath, int sourceLineNumber) : this(service, stacktrace, null, Parameter, memberName, sourceFilePath, sourceLineNumber)
    {
    }

    public T SetResult<T>(T result)
    {
        // Kept as rendered text, while the value itself is passed through so a caller can return
        // tracer.SetResult(x).
        Result = Service.ParameterToString(result);
        return result;
    }

    public void Dispose()
    {
        // When the name has a parenthesis and some parameter is a non-null reference type, the
        // argument list is rebuilt from the rendered parameters; "Load()" with ["a", 5] becomes
        // "Load(" plus both rendered values joined by ", " plus ")".
        if (ActionName?.Contains('(') == true && Parameter is { } && Parameter.Any(p => p?.GetType().IsValueType == false))
            ActionName = ActionName[..ActionName.IndexOf("(", StringComparison.Ordinal)] + "(" + String.Join(", ", Parameter.Select(p => Service.ParameterToString(p))) + ")";

        // A non-zero exception pointer or code means Dispose is running while an exception
        // propagates, so the scope ended abnormally.
        if (Marshal.GetExceptionPointers() != IntPtr.Zero || Marshal.GetExceptionCode() != 0)
        {
            // Cancellation is logged as a warning, not an error.
            if (LastException.Value is OperationCanceledException)
            {
                Service.LogMessage(NLog.LogLevel.Warn, "Cancel: " + ActionName + " - Unbehandelter Abbruch", Stacktrace, ClassName, MemberName, SourceFilePath, SourceLineNumber, null);
                return;
            }

            if (LastException.Value == null)
            {
                Service.LogMessage(NLog.LogLevel.Error, "Error : " + ActionName, Stacktrace, ClassName, MemberName, SourceFilePath, SourceLineNumber, null);
                return;
            }

            Service.LogMessage(NLog.LogLevel.Error, "Error : " + ActionName + " - Fehler: " + LastException.Value.Message, Stacktrace, ClassName, MemberName, SourceFilePath, SourceLineNumber, LastException.Value);
            // Cleared so a later tracer on this thread does not report the same exception again.
            LastException.Value = null;
            return;
        }

        // Result stays null unless SetResult stored a value.
        if (Result == null)
            Service.LogMessage(NLog.LogLevel.Trace, "Ending: " + ActionName, Stacktrace, ClassName, MemberName, SourceFilePath, SourceLineNumber, null);
        else
            Service.LogMessage(NLog.LogLevel.Trace, "Ending: " + ActionName + " - Ergebnis: " + Result, Stacktrace, ClassName, MemberName, SourceFilePath, SourceLineNumber, null);
    }
}
