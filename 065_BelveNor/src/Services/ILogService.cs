/*
 * Contract the application logs through, offering each level as a blocking call and as a
 * Task-returning call. Caller-info attributes fill the trailing parameters from the call site.
 * Callers therefore pass only a message, an optional exception, or a delegate to trace together
 * with its name or argument values. Tracer is the one default method: it finds the caller on the
 * stack and hands everything to GetTracer, which implementations supply.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BelveNor.Services;

/// <summary>
/// Logging service of the application (implemented by the NLog module).
/// </summary>
public interface ILogService
{
	/// <summary>
	/// Never pass the caller-info arguments by hand: Debug("a", "b") makes "b" the member name
	/// instead of adding text.
	/// </summary>
	void Debug(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task DebugAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	void Info(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task InfoAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	/// <summary>
	/// The exception sits before the caller info, so it can be passed by position; null means a
	/// message alone.
	/// </summary>
	void Error(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task ErrorAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	void FatalError(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task FatalErrorAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	void Warning(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task WarningAsync(string Message, Exception? ex = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	void Trace(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task TraceAsync(string Message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);

	/// <summary>
	/// Trace(action) binds here because ActionName is optional while the Parameter overloads need
	/// their array; a bare null as the second argument fits both string and array and won't
	/// compile, so cast it.
	/// </summary>
	void Trace(Action action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task TraceAsync(Action action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	T Trace<T>(Func<T> action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task<T> TraceAsync<T>(Func<T> action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	/// <summary>
	/// A lambda returning Task binds to these Func&lt;Task&gt; forms rather than to the
	/// Func&lt;T&gt; forms with T = Task, because the more specific overload wins.
	/// </summary>
	Task TraceAsync(Func<Task> action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task<T> TraceAsync<T>(Func<Task<T>> action, string? ActionName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	/// <summary>
	/// Parameter holds the traced call's argument values; because it is required, these overloads
	/// stay apart from the ActionName ones.
	/// </summary>
	void Trace(Action action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task TraceAsync(Action action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	T Trace<T>(Func<T> action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task<T> TraceAsync<T>(Func<T> action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task TraceAsync(Func<Task> action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
	Task<T> TraceAsync<T>(Func<Task<T>> action, object?[]? Parameter, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);

	/// <summary>
	/// Opens a trace scope (Begin/End with timing) for the calling method.
	/// </summary>
	ITracer GetTracer(string memberName, string sourceFilePath, int sourceLineNumber, string ActionName, object?[]? Parameter);

	/// <summary>
	/// Trace scope for the calling method with its parameter values; the caller is read from the stack
	/// (a params list can't be followed by caller-info parameters).
	/// </summary>
	ITracer Tracer(params object?[] Parameter)
	{
		// Skipping one frame drops Tracer itself, so frame 0 is its caller; file and line are
		// requested but come back empty and 0 when no debug symbols are found, hence the
		// fallbacks.
		var frame = new StackTrace(1, true).GetFrame(0);
		var method = frame?.GetMethod();
		// For example, a declaring type named "<Save>d__3" gives IndexOf('>') = 5, so Name[1..5]
		// is "Save"; a type name without a leading '<' keeps the method's own name.
		var memberName = method?.Name ?? "";
		// async methods and lambdas run in compiler-generated types: "<Name>d__3".MoveNext
		if (method?.DeclaringType?.Name.StartsWith("<") == true)
			memberName = method.DeclaringType.Name[1..method.DeclaringType.Name.IndexOf('>')];
		// ActionName reaches GetTracer as null from here, so implementations must accept a null
		// name.
		return GetTracer(memberName, frame?.GetFileName() ?? "", frame?.GetFileLineNumber() ?? 0, null!, Parameter);
	}

	Task<bool> StopLogAsync(int Timeout = 0);
}
