/*
 * Exposes an execute delegate and an optional can-execute predicate as a WPF ICommand typed on T.
 * The untyped command parameter is converted to T before either delegate runs: null becomes
 * default(T), a value already of type T passes through, a string naming a defined enum member is
 * parsed, and any other IConvertible goes through Convert.ChangeType. CanExecuteChanged is raised
 * through the application dispatcher. Subclasses that use the protected constructor must call Init
 * to supply the delegates.
 */
using DevExpress.Mvvm;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.clip.Common
{
    /// <summary>
    /// Type-safe and more convenient version of DelegateCommand
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private Action<T> execute;
        private Func<T, bool>? canExecute;

        public static Dispatcher Dispatcher
        {
            get { return Application.Current.Dispatcher; }
        }

        public event EventHandler? CanExecuteChanged;

        public void InvokeCanExecuteChanged(object? sender = null)
        {
            if (CanExecuteChanged == null) return;
            // The event is queued at Background priority on the application's UI dispatcher, so
            // handlers run later on that thread, not inside this call; the sender defaults to this
            // command.
            Dispatcher.BeginInvoke(CanExecuteChanged, DispatcherPriority.Background, sender ?? this, null);
        }

        // this constructor is required for inheritors
        protected RelayCommand() { }

        /// <summary>
        /// RelayCommand constructor
        /// </summary>
        /// <param name="execute">Execute delegate</param>
        /// <param name="canExecute">CanExecute delegate</param>
        public RelayCommand(Action<T> execute, Func<T, bool>? canExecute = null)
        {
            Init(execute, canExecute);
        }

        protected void Init(Action<T> execute, Func<T, bool>? canExecute)
        {
            // Execute skips the call when execute is null, so a subclass that never calls Init
            // gets a command whose Execute does nothing.
            if (execute == null) throw new ArgumentException("execute");
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object? parameter)
        {
            // A null parameter is passed on as default(T), for example 0 for int or null for a
            // reference type.
            if (parameter == null)
                return canExecute == null || canExecute(default(T));

            if (parameter is T)
                return canExecute == null || canExecute((T)parameter);

            // Enum.IsDefined with a string matches member names, so "Left" is parsed when T has a
            // member named Left.
            if (typeof(T).IsEnum && parameter is string && Enum.IsDefined(typeof(T), parameter))
            {
                var enumValue = Enum.Parse(typeof(T), (string)parameter);
                if (enumValue is T)
                    return canExecute == null || canExecute((T)enumValue);
            }

            // For example, the string "5" from XAML becomes the int 5 when T is int.
            if (parameter is IConvertible)
            {
                var convertedValue = Convert.ChangeType(parameter, typeof(T));
                if (convertedValue is T)
                    return canExecute == null || canExecute((T)convertedValue);
            }
            // A parameter that fits none of the cases above disables the command.
            return false;
        }

        public void Execute(object? parameter)
        {
            if (execute != null)
            {
                if (parameter is T)
                    execute((T)parameter);
                else
                {
                    if (typeof(T).IsEnum && parameter is string && Enum.IsDefined(typeof(T), parameter))
                    {
                        var enumValue = Enum.Parse(typeof(T), (string)parameter);
                        if (enumValue is T)
                        {
                            execute((T)enumValue);
                            return;
                        }
                    }
                    // A null parameter is never "is T", so it reaches this branch and runs execute
                    // with default(T), the same as in CanExecute.
                    if (parameter == null)
                        execute(default(T));
                    else
                    {

                        var param = Convert.ChangeType(parameter, typeof(T));
                        if (param is T)
                            execute((T)param);
                    }
                }
            }
        }
    }
}
