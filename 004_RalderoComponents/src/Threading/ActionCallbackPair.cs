/*
 * Holds a function producing a TResult alongside a callback accepting a TResult, as two public
 * mutable fields.
 */
using System;

namespace Raldero.Components.Threading
{
    internal struct ActionCallbackPair<TResult>
    {
        public Func<TResult> Action;
        public Action<TResult> Callback;

        public ActionCallbackPair(Func<TResult> Action, Action<TResult> Callback)
        {
            this.Action = Action;
            this.Callback = Callback;
        }
    }
}
