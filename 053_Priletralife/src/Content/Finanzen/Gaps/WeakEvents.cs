// Gap: the fiscal-year change notification of BookingManager, written from its callers: an event
// whose subscribers are held weakly (a closed page does not stay alive through it) and whose
// arguments carry the old and the new value.
using System.Reflection;

namespace Raldero.Infrastructure.CustomEventArgs
{
    public class PropertyValueChangedEventArgs : EventArgs
    {
        public PropertyValueChangedEventArgs(object? oldValue, object? newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object? OldValue { get; }
        public object? NewValue { get; }
    }

    public class WeakEvent<TEventArgs> where TEventArgs : EventArgs
    {
        private readonly List<(WeakReference? Target, MethodInfo Method)> Handlers = new();

        public void Subscribe(EventHandler<TEventArgs> handler)
        {
            lock (Handlers)
                Handlers.Add((handler.Target == null ? null : new WeakReference(handler.Target), handler.Method));
        }

        /// <summary>
        /// Handlers whose target was collected are dropped; the others are called in the order
        /// they subscribed.
        /// </summary>
        public void Raise(object sender, TEventArgs e)
        {
            (WeakReference? Target, MethodInfo Method)[] live;
            lock (Handlers)
            {
                Handlers.RemoveAll(h => h.Target != null && !h.Target.IsAlive);
                live = Handlers.ToArray();
            }
            foreach (var (target, method) in live)
            {
                var instance = target?.Target;
                if (target == null || instance != null)
                    method.Invoke(instance, new object?[] { sender, e });
            }
        }
    }
}
