/*
 * Adds a typed parameter to the non-generic loading base class. Each object-typed load hook the
 * base declares (starting, loading and completed, each in sync and async form) is overridden here
 * to cast its argument to TParam and forward it to a typed virtual overload. By default those
 * overloads only open a Log.Tracer scope, so subclasses override just the steps they need.
 * StartLoading(object) is hidden and throws, which leaves StartLoading(TParam) as the only working
 * entry point; it forwards to the base.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using BelveNor.Services;

namespace BelveNor.Mvvm;

/// <summary>
/// IsLoaded is passed unchanged to the base constructor.
/// </summary>
public abstract class LoadingViewModelBase<TParam>(bool IsLoaded = false)
    : LoadingViewModelBase(IsLoaded)
{
    /// <summary>
    /// The typed defaults do nothing beyond tracing, so overrides do not need to call them.
    /// </summary>
    protected virtual Task OnLoadStartingAsync(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
        return Task.CompletedTask;
    }

    protected virtual void OnLoadStarting(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
    }

    protected virtual Task OnLoadingAsync(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
        return Task.CompletedTask;
    }

    protected virtual void OnLoading(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
    }

    protected virtual Task OnLoadCompletedAsync(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
        return Task.CompletedTask;
    }

    protected virtual void OnLoadCompleted(TParam parameter, CancellationToken cancellationToken)
    {
        using var Logger = Log.Tracer(parameter, cancellationToken);
    }

    protected void StartLoading(TParam parameter)
    {
        using var Logger = Log.Tracer(parameter);
        // The call names base explicitly because a plain StartLoading(parameter) would bind to
        // this class's own overloads instead of the base implementation.
        base.StartLoading(parameter);
    }

    protected override bool StartAfterLoading(Action<Task> Callback)
    {
        using var Logger = Log.Tracer(Callback);
        // Only adds tracing around the base call; the base result goes through Logger.SetResult
        // before it is returned.
        return Logger.SetResult(base.StartAfterLoading(Callback));
    }

    #region without TParam

    /// <summary>
    /// This hides the base's object overload, so an untyped StartLoading call on this type fails at
    /// runtime with a message naming TParam. The hiding does not apply to the base.StartLoading
    /// call above.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected void StartLoading(object _) => throw new Exception("StartLoading muss mit " + typeof(TParam).Name + " aufgerufen werden");

    /// <summary>
    /// The cast throws InvalidCastException if the parameter is not a TParam. A null parameter
    /// passes for reference or nullable TParam, but throws when TParam is a non-nullable value
    /// type.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override async Task OnLoadStartingAsync(object parameter, CancellationToken cancellationToken)
        => await OnLoadStartingAsync((TParam)parameter, cancellationToken);

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLoadStarting(object parameter, CancellationToken cancellationToken)
        => OnLoadStarting((TParam)parameter, cancellationToken);

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override async Task OnLoadingAsync(object parameter, CancellationToken cancellationToken)
        => await OnLoadingAsync((TParam)parameter, cancellationToken);

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLoading(object parameter, CancellationToken cancellationToken)
        => OnLoading((TParam)parameter, cancellationToken);

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override async Task OnLoadCompletedAsync(object parameter, CancellationToken cancellationToken)
        => await OnLoadCompletedAsync((TParam)parameter, cancellationToken);

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void OnLoadCompleted(object parameter, CancellationToken cancellationToken)
        => OnLoadCompleted((TParam)parameter, cancellationToken);


    #endregion
}
