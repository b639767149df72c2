/*
 * Wraps a delegate pair as a WPF ICommand whose parameter is typed as T. CanExecute and Execute
 * both map the incoming object to T the same way. Null becomes default(T), a T is passed as is,
 * and anything else goes through Convert.ChangeType, so a string "5" reaches an int command as 5.
 */
using System;
using System.Windows.Input;

namespace Raldero.Update.RelayCommand
{
    public class RelayCommand<T> : ICommand
    {
        #region Fields 

        Action<T> execute;
        Func<T, bool> canExecute;

        #endregion // Fields 

        #region Constructors which can be overwritten by subclasses

        /// <summary>
        /// Leaves the delegates unset, so a subclass using this constructor must call Init before
        /// the command runs.
        /// </summary>
        protected RelayCommand()
        { }

        /// <summary> 
        /// Creates a new command. 
        /// </summary> 
        /// <param name="execute">The execution logic.</param> 
        /// <param name="canExecute">The execution status logic.</param> 
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            Init(execute, canExecute);
        }

        protected void Init(Action<T> execute, Func<T, bool> canExecute)
        {
            // An execute delegate is required. canExecute may be null, which makes the command
            // always enabled.
            if (execute == null)
                throw new ArgumentException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion // Constructors 

        #region ICommand Members

        /// <summary> 
        /// Checks if the command can execute in its current state. 
        /// </summary> 
        /// <param name="parameter">A parameter of type T or one convertible to T.</param> 
        /// <returns>True if the command can execute, otherwise false</returns> 
        public bool CanExecute(object parameter)
        {
            if (parameter == null)
                return canExecute == null ? true : canExecute(default(T));
            else if (parameter is T)
            {
                T tparam = (T)parameter;
                return (canExecute == null ? true : canExecute(tparam));
            }
            else
            {
                // Convert.ChangeType throws when the value can't be converted, so an unconvertible
                // parameter surfaces as an exception rather than as false.
                object tobj = Convert.ChangeType(parameter, typeof(T));
                if (tobj is T)
                {
                    T tparam = (T)tobj;
                    return (canExecute == null ? true : canExecute(tparam));
                }
            }
            return false;
        }

        /// <summary>
        /// There is no raise method. Handlers are forwarded to CommandManager.RequerySuggested, so
        /// WPF re-evaluates CanExecute whenever it suggests a requery, such as after input or focus
        /// changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary> 
        /// Executes the command. 
        /// </summary> 
        /// <param name="parameter">This is a Paramter of Type T.</param> 
        public void Execute(object parameter)
        {
            // The type test comes first. For a reference type T, a null parameter fails it and
            // takes the default(T) branch.
            if (parameter is T)
            {
                execute((T)parameter);
            }
            else if (parameter == null)
                execute(default(T));
            else
            {
                object tobj = Convert.ChangeType(parameter, typeof(T));
                if (tobj is T)
                {
                    execute((T)tobj);
                }
            }
        }

        #endregion // ICommand Members 
    } // RelayCommand<T> 
}
