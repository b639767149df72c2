/*
 * Adapts RelayCommand<object> with overloads for parameterless or object-taking actions and
 * predicates. Each overload passes its delegates through unchanged.
 */
using DevExpress.Mvvm;
using System;

namespace Raldero.Components.Commands
{
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(string CommandName, Action ExecuteMethod) : base(CommandName, ExecuteMethod)
        {
        }
        public RelayCommand(string CommandName, Action<object> ExecuteMethod) : base(CommandName, ExecuteMethod)
        {
        }
        /// <summary>
        /// Overloads without a name all use the fixed name "Command", so several such commands
        /// share one name.
        /// </summary>
        public RelayCommand(Action<object> ExecuteMethod, Func<object,bool> CanExecuteFunction) : base("Command", ExecuteMethod, CanExecuteFunction)
        {
        }
        /// <summary>
        /// This overload supplies a predicate that always returns true.
        /// </summary>
        public RelayCommand(Action<object> ExecuteMethod) : base("Command", ExecuteMethod, () => true)
        {
        }
        public RelayCommand(string CommandName, Action ExecuteMethod, Func<bool> CanExecuteFunction) : base(CommandName, ExecuteMethod, CanExecuteFunction)
        {
        }
        public RelayCommand(string CommandName, Action<object> ExecuteMethod, Func<bool> CanExecuteFunction) : base(CommandName,ExecuteMethod,CanExecuteFunction)
        {

        }
        public RelayCommand(string CommandName, Action<object> ExecuteMethod, Func<object, bool> CanExecuteFunction) : base(CommandName, ExecuteMethod, CanExecuteFunction)
        {
        }

    }
}
