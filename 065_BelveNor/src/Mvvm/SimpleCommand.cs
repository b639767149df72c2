/*
 * Command built from delegates; a missing CanExecute means always executable, and the asynchronous
 * form queues its delegate on the dispatcher, so Execute returns before the task starts.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace BelveNor.Mvvm
{
    public class SimpleCommand : ICommand, INotifyPropertyChanged
    {
        private readonly Func<object, bool> _CanExecute;
        private readonly Action<object?> _Execute;
        public event EventHandler CanExecuteChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Bindable form of CanExecute for a null parameter, refreshed by Update.
        /// </summary>
        public bool CanExecuteEmpty { get { return CanExecute(null); } }

        /// <summary>
        /// Both events must reach the UI thread, so calls from other threads requeue themselves
        /// through BeginInvoke and raise the events later.
        /// </summary>
        public void Update()
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("CanExecuteEmpty"));
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(Update);
            }
        }

        public void Execute(object? parameter)
        {
            _Execute?.Invoke(parameter);
        }

        public bool CanExecute(object? parameter)
        {
            return _CanExecute?.Invoke(parameter) ?? true;
        }

        public SimpleCommand(Action<object?> Execute, Func<object, bool>? CanExecute = null)
        {
            _Execute = Execute;
            _CanExecute = CanExecute;
        }

        public SimpleCommand(Func<object, Task> Execute, Func<object, bool>? CanExecute = null)
        {
            // Wraps the Task-returning delegate into a fire-and-forget dispatcher call with the
            // parameter p.
            _Execute = (p) => { _ = Application.Current.Dispatcher.BeginInvoke(Execute, p); };
            _CanExecute = CanExecute;
        }

    }
}
