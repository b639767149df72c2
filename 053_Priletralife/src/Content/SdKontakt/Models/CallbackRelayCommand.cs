/*
 * Wraps a command so that its parameter is not acted on directly: the execute step hands the
 * handler a continuation, and the callback runs with the command parameter only when the handler
 * invokes that continuation. A generic and an object-typed version are provided, each with an
 * optional can-execute predicate passed on to the base command.
 */
using System;
using Raldero.Components.Commands;

namespace Priletra.life.Content.SdKontakt.Models
{
    public class CallbackRelayCommand<T> : RelayCommand<T>
    {
        public CallbackRelayCommand(Action<Action> handler, Action<T> callback)
            : base(param => handler(new Action(() => callback(param))))
        {
        }

        public CallbackRelayCommand(Action<Action> handler, Action<T> callback, Func<T, bool> canExecuteFunc) 
            : base(param => handler(new Action(() => callback(param))), canExecuteFunc)
        {
        }
    }

    public class CallbackRelayCommand : RelayCommand
    {
        public CallbackRelayCommand(System.Action<Action> handler, System.Action<object> callback)
            : base(param => handler(new Action(() => callback(param))))
        {
        }

        public CallbackRelayCommand(System.Action<Action> handler, System.Action<object> callback, Func<object, bool> canExecuteFunc)
            : base(param => handler(new Action(() => callback(param))), canExecuteFunc)
        {
        }
    }
}
