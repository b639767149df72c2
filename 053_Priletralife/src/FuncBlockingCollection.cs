/*
 * Queues work items on a BlockingCollection so that a consumer can take them. Each item holds a
 * function, its input parameter and an optional callback for the function's result. Both Add
 * overloads log the identifier at debug level and then add to the base collection with the
 * cancellation token, so an add that waits on a full bounded collection can be cancelled.
 */
using Raldero.Infrastructure.Logging;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Priletra.life
{
    public class FuncBlockingCollection<T1, T2> : BlockingCollection<FuncParameter<T1, T2>>
    {
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over these thin wrappers.
        /// </summary>
        [DebuggerStepThrough]
        public void Add(String Identifier, Func<T1, T2> StartFunction, Action<T2> CallbackAction, T1 Parameter = default(T1), CancellationToken CancellationToken = new CancellationToken())
        {
            Log.Debug("Add item to BlockingCollection: " + Identifier);
            base.Add(new FuncParameter<T1, T2>(StartFunction, CallbackAction, Parameter), CancellationToken);
        }
        [DebuggerStepThrough]
        public void Add(String Identifier, Func<T1, T2> StartFunction, T1 Parameter = default(T1), CancellationToken CancellationToken = new CancellationToken())
        {
            // Passes a null callback, so HasCallbackAction is false for items added this way.
            Add(Identifier, StartFunction, null, Parameter, CancellationToken);
        }
    }

    public class FuncParameter<T1, T2>
    {
        public Func<T1, T2> StartFunction { get; set; }
        public T1 Parameter { get; set; }
        public Action<T2> CallbackAction { get; set; }
        /// <summary>
        /// True only when a callback was supplied, which tells a consumer whether there is
        /// somewhere to pass the result.
        /// </summary>
        public Boolean HasCallbackAction
        {
            get { return CallbackAction != null; }
        }

        public FuncParameter(Func<T1, T2> StartFunction, Action<T2> CallbackAction, T1 Parameter = default(T1))
        {
            this.StartFunction = StartFunction;
            this.CallbackAction = CallbackAction;
            this.Parameter = Parameter;
        }
    }
}
