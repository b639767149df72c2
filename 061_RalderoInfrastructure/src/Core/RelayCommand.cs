using System.ComponentModel;
using System.Windows;

using CommonServiceLocator;
using DevExpress.Mvvm;

using Raldero.Infrastructure.Logging;

namespace Raldero.Infrastructure.Core
{
    /// <summary>
    /// Implementation of a <see cref="ICommand"/>, performed without any parameters.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(string CommandName, System.Action ExecuteMethod)
            : base(CommandName, ExecuteMethod) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(string CommandName, System.Action<object> ExecuteMethod)
            : base(CommandName, ExecuteMethod) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(System.Action<object> ExecuteMethod, System.Func<object, bool> CanExecuteFunction)
            : base("Command", ExecuteMethod, CanExecuteFunction) { }
        /// <summary>
        /// Command is executed, when CanExecute is true. Is always true (no CanExecuteFunction)<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(System.Action<object> ExecuteMethod)
            : base("Command", ExecuteMethod, () => { return true; }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(string CommandName, System.Action ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed (ignores Parameter)</param>
        public RelayCommand(string CommandName, System.Action<object> ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(string CommandName, System.Action<object> ExecuteMethod, System.Func<object, bool> CanExecuteFunction)
            : base(CommandName, ExecuteMethod, CanExecuteFunction) { }
    }
    /// <summary>
    /// Implementation of a <see cref="ICommand"/>, performed with a parameter of type T.
    /// </summary>
    /// <typeparam name="T">Parameter type</typeparam>
    /// <remarks>
    /// In the XAML file, to use the command binding with the addition of the CommandParameter refer to Reference Xaml - Components.txt
    /// </remarks>
    public class RelayCommand<T> : DelegateCommandBase<T>
    {
        #region Fields
        /// <summary>
        /// Stays null in design mode or when no service locator is set. Execute then skips logging
        /// through the null-conditional call.
        /// </summary>
        private static readonly ILoggerFacade Logger;
        private const string DefaultCommandName = "DefaultCommand";
        private readonly string CommandName;
        private readonly System.Action<T> ExecuteMethod;
        private readonly System.Func<T, bool> CanExecuteFunction;
        #endregion

        /// <summary>
        /// Runs once per closed generic type, so each RelayCommand&lt;T&gt; resolves its own
        /// logger.
        /// </summary>
        static RelayCommand()
        {
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()) && ServiceLocator.IsLocationProviderSet)
                Logger = ServiceLocator.Current.GetInstance<ILoggerFacade>();
        }

        /// <summary>
        /// Default Command is executed always (if CanExecute is not set)
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(System.Action ExecuteMethod)
            : this(DefaultCommandName,
                  (x) => { ExecuteMethod(); },
                  (x) => { return true; }) { }
        /// <summary>
        /// Default Command is executed always (if CanExecute is not set)
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(System.Action<T> ExecuteMethod)
            : this(DefaultCommandName,
                  ExecuteMethod,
                  (x) => { return true; }) { }

        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(System.Action ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : this(DefaultCommandName,
                  (x) => { ExecuteMethod(); },
                  (x) => { return CanExecuteFunction(); }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed (ignores Parameter)</param>
        public RelayCommand(System.Action<T> ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : this(DefaultCommandName,
                  ExecuteMethod,
                  (x) => { return CanExecuteFunction(); }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(System.Action<T> ExecuteMethod, System.Func<T, bool> CanExecuteFunction)
            : base(ExecuteMethod, true)
        {
            CommandName = DefaultCommandName;
            this.ExecuteMethod = ExecuteMethod;
            this.CanExecuteFunction = CanExecuteFunction;
        }

        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(string CommandName, System.Action ExecuteMethod)
            : this(CommandName,
                  (x) => { ExecuteMethod(); },
                  (x) => { return true; }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        public RelayCommand(string CommandName, System.Action<T> ExecuteMethod)
            : this(CommandName,
                  ExecuteMethod,
                  (x) => { return true; }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(string CommandName, System.Action ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : this(CommandName,
                  (x) => { ExecuteMethod(); },
                  (x) => { return CanExecuteFunction(); }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed (ignores Parameter)</param>
        public RelayCommand(string CommandName, System.Action<T> ExecuteMethod, System.Func<bool> CanExecuteFunction)
            : this(CommandName,
                  ExecuteMethod,
                  (x) => { return CanExecuteFunction(); }) { }
        /// <summary>
        /// Command is executed, when CanExecute is true<br></br>
        ///	On Startup CommandManager.RequerySuggested (Binding on Commands and KeyBindings) is called, so Commands are requeried and UI is updated due to CanExecute change
        /// </summary>
        /// <param name="CommandName">Name of the Command for debugging</param>
        /// <param name="ExecuteFunction">Delegate Method to execute action taken if Command is invoked</param>
        /// <param name="CanExecuteFunction">Delegate Method to decide if/when Command can be executed</param>
        public RelayCommand(string CommandName, System.Action<T> ExecuteMethod, System.Func<T, bool> CanExecuteFunction)
            : base(ExecuteMethod, true)
        {
            this.CommandName = CommandName;
            this.ExecuteMethod = ExecuteMethod;
            this.CanExecuteFunction = CanExecuteFunction;
        }

        #region ICommand Members
        public override void Execute(T parameter)
        {
            // Appends the parameter to the log entry only when it is a string. Other parameters
            // are left out of the message.
            Logger?.Log("Ausführung des Kommandos: " + CommandName
                + (parameter is string ? $" ({parameter})" : ""), Categories.Info, Priorities.Medium);
            ExecuteMethod(parameter);
        }
        public override bool CanExecute(T parameter)
        {
            return CanExecuteFunction(parameter);
        }
        #endregion
    }
}
