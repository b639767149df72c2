/*
 * Exposes the Raldero.Infrastructure generic relay command in Raldero.Components.Commands without
 * adding behaviour: every constructor hands its arguments unchanged to the matching base
 * constructor, so running, can-execute checks and naming all come from the base class.
 */
using System;

namespace Raldero.Components.Commands
{
    /// <summary>
    /// The generic command that <see cref="RelayCommand"/> and the dialogs name here; joined to
    /// Raldero.Infrastructure's RelayCommand&lt;T&gt;.
    /// </summary>
    public class RelayCommand<T> : Raldero.Infrastructure.Core.RelayCommand<T>
    {
        /// <summary>
        /// The overloads differ in whether the action and the can-execute check take the command
        /// parameter of type T, and in an optional leading command name; picking one only selects
        /// the base overload.
        /// </summary>
        public RelayCommand(Action ExecuteMethod) : base(ExecuteMethod) { }
        public RelayCommand(Action<T> ExecuteMethod) : base(ExecuteMethod) { }
        public RelayCommand(Action ExecuteMethod, Func<bool> CanExecuteFunction) : base(ExecuteMethod, CanExecuteFunction) { }
        public RelayCommand(Action<T> ExecuteMethod, Func<bool> CanExecuteFunction) : base(ExecuteMethod, CanExecuteFunction) { }
        public RelayCommand(Action<T> ExecuteMethod, Func<T, bool> CanExecuteFunction) : base(ExecuteMethod, CanExecuteFunction) { }
        public RelayCommand(string CommandName, Action ExecuteMethod) : base(CommandName, ExecuteMethod) { }
        public RelayCommand(string CommandName, Action<T> ExecuteMethod) : base(CommandName, ExecuteMethod) { }
        public RelayCommand(string CommandName, Action ExecuteMethod, Func<bool> CanExecuteFunction) : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
        public RelayCommand(string CommandName, Action<T> ExecuteMethod, Func<bool> CanExecuteFunction) : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
        public RelayCommand(string CommandName, Action<T> ExecuteMethod, Func<T, bool> CanExecuteFunction) : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
    }
}
