// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm), not served here. Plain: the members that
// Priletra.life's Managers use; a handler's target is held weakly and the handler called on Raise.
namespace DevExpress.Mvvm
{
    public class WeakEvent<TEventHandler, TEventArgs> where TEventHandler : class
    {
        private readonly global::System.Collections.Generic.List<(global::System.WeakReference? Target, global::System.Reflection.MethodInfo Method)> Handlers = new();

        public void Add(TEventHandler value)
        {
            var d = (global::System.Delegate)(object)value;
            lock (Handlers) Handlers.Add((d.Target == null ? null : new global::System.WeakReference(d.Target), d.Method));
        }

        public void Remove(TEventHandler value)
        {
            var d = (global::System.Delegate)(object)value;
            lock (Handlers)
            {
                int i = Handlers.FindIndex(h => h.Method == d.Method && h.Target?.Target == d.Target);
                if (i >= 0) Handlers.RemoveAt(i);
            }
        }

        public void Raise(object sender, TEventArgs e)
        {
            (global::System.WeakReference? Target, global::System.Reflection.MethodInfo Method)[] live;
            lock (Handlers) { Handlers.RemoveAll(h => h.Target != null && !h.Target.IsAlive); live = Handlers.ToArray(); }
            foreach (var h in live)
            {
                object? target = h.Target?.Target;
                if (h.Target == null || target != null)
                    h.Method.Invoke(target, new object?[] { sender, e });
            }
        }
    }
}
