/*
 * Wraps an asynchronous delegate as a command that will not start again while an earlier run is
 * still pending. ExecuteAsync checks CanExecute, sets IsExecuting around the awaited delegate, and
 * clears it in a finally block, so a faulted run still re-enables the command. Each change of
 * IsExecuting raises both a property notification and a can-execute notification. Execute is the
 * fire-and-forget entry point: it awaits ExecuteAsync and discards cancellation. The non-generic
 * class adapts parameterless delegates by ignoring the parameter.
 */
using DevExpress.Mvvm;
using System;
using System.Threading.Tasks;

namespace Raldero.Components.Commands
{
    public class AsyncRelayCommand : AsyncRelayCommand<object>
    {
        public AsyncRelayCommand(Func<Task> executeMethod, Func<bool> canExecuteFunction = null)
            : base(_ => executeMethod(), canExecuteFunction == null ? null : _ => canExecuteFunction())
        {
        }

        public Task ExecuteAsync()
        {
            return ExecuteAsync(null);
        }
    }

    public class AsyncRelayCommand<T> : AsyncCommandBase<T>
    {
        private bool isExecuting;

        public AsyncRelayCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteFunction = null)
            : base(executeMethod ?? throw new ArgumentNullException(nameof(executeMethod)), canExecuteFunction, true)
        {
        }

        public bool IsExecuting
        {
            get => isExecuting;
            private set
            {
                if (isExecuting == value) return;
                isExecuting = value;
                RaisePropertyChanged(nameof(IsExecuting));
                RaiseCanExecuteChanged();
            }
        }

        public override bool CanExecute(T parameter) => !IsExecuting && base.CanExecute(parameter);

        public override async void Execute(T parameter)
        {
            try
            {
                await ExecuteAsync(parameter);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public new async Task ExecuteAsync(T parameter)
        {
            // A call made while a run is in progress returns at once without running the delegate.
            if (!CanExecute(parameter)) return;
            try
            {
                IsExecuting = true;
                await executeMethod(parameter);
            }
            finally
            {
                IsExecuting = false;
            }
        }
    }
}
