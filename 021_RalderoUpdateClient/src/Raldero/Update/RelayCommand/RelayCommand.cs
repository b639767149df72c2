using System;
using System.Windows.Input;


namespace Raldero.Update.RelayCommand
{
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        private Action<T>? execute = null;
        private Func<T, bool>? canExecute = null;


        /// <summary>
        /// Subscribers are forwarded to CommandManager.RequerySuggested, so WPF re-queries
        /// CanExecute on its own input events and there is no manual raise method.
        /// </summary>
        public event EventHandler? CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Lets a derived type construct first and supply its delegates later through Init.
        /// </summary>
        protected RelayCommand() { }

        /// <summary>
        /// Create a new relay command.
        /// </summary>
        /// <param name="execute">The execute action.</param>
        /// <param name="canExecute">The can execute action.</param>
        public RelayCommand(Action<T>? execute, Func<T, bool>? canExecute = null) => Init(execute, canExecute);

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="execute">The action to execute when <see cref="Execute"/> is called.</param>
        /// <param name="canExecute">
        /// The function to call when <see cref="CanExecute"/> is called to determine whether this
        /// <see cref="RelayCommand{T}"/> can execute in its current state.
        /// </param>
        protected void Init(Action<T>? execute, Func<T, bool>? canExecute)
        {
            // A command without an execute action is rejected at construction, so Execute can
            // dereference it without a null check.
            this.execute = execute ?? throw new ArgumentException(nameof(execute));
            this.canExecute = canExecute;
        }
        #endregion Constructors

        #region Methods
        public bool CanExecute(object? parameter)
        {
            // A null parameter is passed on as default(T), so for a value type T the predicate
            // sees zero or false rather than null.
            if (parameter == null)
                return canExecute is null ? true : canExecute.Invoke(default!);
            if (parameter is T correctType)
                return canExecute is null ? true : canExecute.Invoke(correctType);
            // Values of another type are converted, for example the string "5" to an int when T is
            // int; a failed conversion throws rather than returning false.
            object result = Convert.ChangeType(parameter, typeof(T));
            if (result is T convertedType)
                return canExecute is null ? true : canExecute.Invoke(convertedType);
            return false;
        }

        public void Execute(object? parameter)
        {
            // Unlike CanExecute, the exact type is tested before null, and a conversion whose
            // result is not T silently skips the action.
            if (parameter is T correctType)
                execute!.Invoke(correctType);
            else if (parameter == null)
                execute!.Invoke(default!);
            else
            {
                object result = Convert.ChangeType(parameter, typeof(T));
                if (result is T convertedType)
                    execute!.Invoke(convertedType);
            }
        }
        #endregion Methods
    }
}
