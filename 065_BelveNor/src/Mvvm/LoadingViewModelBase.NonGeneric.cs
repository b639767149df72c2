using System;
using System.Threading.Tasks;
using System.Windows;
using BelveNor.Services;

namespace BelveNor.Mvvm
{
    public class LoadingViewModelBase : ViewModelBase
    {
        public bool IsLoading { get; private set; }

        public bool IsLoaded { get; private set; }

        private readonly object LoadingSync = new();
        private System.Threading.CancellationTokenSource LoadingTokenSource;
        private System.Threading.Tasks.Task LoadingTask = null;
        protected LoadingViewModelBase(bool IsLoaded = false)
        {
            this.IsLoaded = IsLoaded;
        }
        /// <summary>
        /// Each call gets its own token source. The routine compares it with LoadingTokenSource to
        /// learn whether it is still the current load.
        /// </summary>
        protected void StartLoading(object parameter)
        {
            using (Log.Tracer(parameter))
            {
                lock (LoadingSync)
                {
                    // A fresh start happens when nothing is loading or the task is null or already
                    // completed. The null-conditional makes a null task count as completed.
                    if (!IsLoading || LoadingTask?.IsCompleted != false)
                    {
                        IsLoaded = false;
                        IsLoading = true;
                        // IsLoading is set right away under the lock, but the notification is only
                        // queued on the dispatcher, so bindings see it after this method returns.
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            RaisePropertyChanged(nameof(IsLoading));
                        });
                        var NewSource = new System.Threading.CancellationTokenSource();
                        LoadingTokenSource = NewSource;
                        LoadingTask = System.Threading.Tasks.Task.Run(async () =>
                        {
                            await LoadRoutine(parameter, NewSource);
                        });
                    }
                    else
                    {
                        // A load is already running, so the new load is chained to start after the
                        // current task finishes. The old token is cancelled afterwards so the
                        // running load can end early.
                        var old = LoadingTokenSource;
                        var NewSource = new System.Threading.CancellationTokenSource();
                        LoadingTokenSource = NewSource;
                        LoadingTask = LoadingTask.ContinueWith(async _ =>
                        {
                            await LoadRoutine(parameter, NewSource);
                        }).Unwrap();
                        old.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the callback was chained to run after the current loading task.
        /// With no load running it returns false and the callback is never registered.
        /// </summary>
        protected virtual bool StartAfterLoading(Action<Task> Callback)
        {
            using (var span = Log.Tracer(Callback))
            {
                lock (LoadingSync)
                {
                    if (!IsLoading || LoadingTask?.IsCompleted != false)
                        return span.SetResult(false);
                    LoadingTask.ContinueWith(Callback);
                    return span.SetResult(true);
                }
            }
        }
        /// <summary>
        /// Only cancels the current token. IsLoading and IsLoaded are reset by the routine's
        /// finally block, not here.
        /// </summary>
        protected void StopLoading()
        {
            using (Log.Tracer())
            {
                LoadingTokenSource?.Cancel();
            }
        }

        /// <summary>
        /// One load cycle with retry: start on the UI thread, then the load on the calling thread,
        /// then completion on the UI thread. A failure asks the user whether to retry the whole
        /// cycle.
        /// </summary>
        private async Task LoadRoutine(object parameter, System.Threading.CancellationTokenSource cancellationTokenSource)
        {
            using var span = Log.Tracer(parameter, cancellationTokenSource);
            IMsgService Msg;
            System.Threading.CancellationToken Token;
            // Dieser Zugriff geht auch auf den UI-Thread, um weiter hinten keine Threadprobleme zu haben, hole ich das gleich zu beginn
            Msg = GetElement<IMsgService>();
            Token = cancellationTokenSource.Token;
            // Bei Ausnahmen im Laden fragen wir nach wie oft versucht werden soll
            var run = true;
            while (run)
            {
                // hier unten sollten nur Ausnahmen von User-Code und staticsiertem Code landen, also alles was Messagebox auslösen kann
                // passende Marshal-Exceptions (Zugriff von UI Thread auf Elemente anderer Threads) werden von den Framework-Funktionen geworfen und sind normalerweise fatal 
                try
                {
                    Exception BeginUIException = null;
                    var LoadFailed = false;
                    try
                    {
                        await await Application.Current.Dispatcher.InvokeAsync(async () =>
                        {
                            try
                            {
                                OnLoadStarting(parameter, Token);
                                await OnLoadStartingAsync(parameter, Token);
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            catch (Exception ex)
                            {
                                BeginUIException = ex;
                            }
                        });
                        if (BeginUIException != null)
                            throw new Exception("Fehler beim Starten der Laderoutine", BeginUIException);
                        // falls der Ladevorgang in der Zwischenzeit abgebrochen wurde
                        // sollten die Ressourcen gleich wieder freigegeben werde
                        if (!Token.IsCancellationRequested)
                            OnLoading(parameter, Token);
                        if (!Token.IsCancellationRequested)
                            await OnLoadingAsync(parameter, Token);
                    }
                    catch (OperationCanceledException)
                    {
                        // ignorieren, ist wegen provoziertem Abbruch (wird hier eh geschluckt)
                    }
                    catch (Exception)
                    {
                        LoadFailed = true;
                        throw;
                    }
                    finally
                    {
                        // wenn die Task nicht wegen einer Ausnahme abgebrochen ist, es also eine neuere Task gibt
                        if (!LoadFailed)
                            EndLoading(Token);
                    }
                    await await Application.Current.Dispatcher.InvokeAsync(async () =>
                    {
                        // This is raised after the state change under the lock, so bindings read
                        // the final values.
                        RaisePropertiesChanged(nameof(IsLoading), nameof(IsLoaded));
                        try
                        {
                            OnLoadCompleted(parameter, Token);
                            await OnLoadCompletedAsync(parameter, Token);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception ex)
                        {
                            BeginUIException = ex;
                        }
                    });
                    if (BeginUIException != null)
                        throw new Exception("Fehler beim Beenden der Laderoutine", BeginUIException);
                    // bei üblichem Abschluss endlich ohne nachfragen aufhören
                    run = false;
                }
                catch (Exception ex)
                {
                    // wenn ein Abbruch provoziert wurde, das Laden von hier aus nicht fortsetzen
                    if (Token.IsCancellationRequested || Msg.Show(
                        "Ladevorgang",
                        "Fehler beim Laden",
                        ex.Message,
                        MsgService.MsgButtons.RetryCancel,
                        MsgService.MsgIcon.ErrorMsg,
                        MsgService.MsgResult.Retry,
                        ex) == MsgService.MsgResult.Cancel)
                    {
                        // Cancelling its own token makes later checks of this token treat the load
                        // as aborted.
                        run = false;
                        // und falls es kein expliziter Abbruch ist, das Laden stoppen
                        if (!Token.IsCancellationRequested)
                            cancellationTokenSource.Cancel();
                        EndLoading(Token);
                        Application.Current.Dispatcher.BeginInvoke(() =>
                        {
                            RaisePropertiesChanged(nameof(IsLoading), nameof(IsLoaded));
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Only the routine whose token is still current may reset the state. A routine replaced by
        /// StartLoading leaves IsLoading set for its successor.
        /// </summary>
        private void EndLoading(System.Threading.CancellationToken Token)
        {
            lock (LoadingSync)
            {
                if (LoadingTokenSource != null && LoadingTokenSource.Token == Token)
                {
                    LoadingTokenSource = null;
                    LoadingTask = null;
                    IsLoading = false;
                    // A finished load gives IsLoading false and IsLoaded true. A cancelled load
                    // gives both false.
                    IsLoaded = !Token.IsCancellationRequested;
                }
            }
        }

        /// <summary>
        /// Diese Methode wird im UI-Thread aufgerufen, bevor der getrennte Thread gestartet wird, der nach Membervariablen
        /// sucht, Dateien läd und danach im UI-Thread zur DataSource zuweist
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        /// <returns>Ein <see cref="Task"/></returns>
        protected virtual Task OnLoadStartingAsync(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Diese Methode wird im UI-Thread aufgerufen, bevor der getrennte Thread gestartet wird, der nach Membervariablen
        /// sucht, Dateien läd und danach im UI-Thread zur DataSource zuweist
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        protected virtual void OnLoadStarting(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
        }

        /// <summary>
        /// Diese Methode wird in einem getrennten Thread aufgerufen, um die Daten asynchron zu laden. <br/>
        /// Achtung: Die Methode darf nicht auf den UI-Thread zugreifen, da ihr Aufrufer im UI-Thread wartet und Deadlocks auftreten können
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        /// <returns>Ein <see cref="Task"/></returns>
        protected virtual Task OnLoadingAsync(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Diese Methode wird in einem getrennten Thread aufgerufen, um die Daten asynchron zu laden. <br/>
        /// Achtung: Die Methode darf nicht auf den UI-Thread zugreifen, da ihr Aufrufer im UI-Thread wartet und Deadlocks auftreten können  
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        protected virtual void OnLoading(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
        }

        /// <summary>
        /// Diese Methode wird im UI-Thread aufgerufen, nachdem der getrennte Thread beendet wurde, der die Daten
        /// aus den Member Variablen zur DataSource zuwies und Dateien lud
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        /// <returns>Ein <see cref="Task"/></returns>
        protected virtual Task OnLoadCompletedAsync(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
            return System.Threading.Tasks.Task.CompletedTask;
        }
        /// <summary>
        /// Diese Methode wird im UI-Thread aufgerufen, nachdem der getrennte Thread beendet wurde, der die Daten
        /// aus den Member Variablen zur DataSource zuwies und Dateien lud
        /// </summary>
        /// <param name="parameter">An die Routine übergebene Parameter</param>
        /// <param name="cancellationToken">Abbruch wurde angefordert</param>
        protected virtual void OnLoadCompleted(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            using var span = Log.Tracer(parameter, cancellationToken);
        }
    }
}
