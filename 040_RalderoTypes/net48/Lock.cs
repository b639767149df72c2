// .NET Framework 4.8 has no System.Threading.Lock (PayAttribute locks on one): this stand-in gives
// the net48 build the same lock statement through a monitor. The net10.0 build uses the real type.
namespace System.Threading
{
    internal sealed class Lock
    {
        public Scope EnterScope() { Monitor.Enter(this); return new Scope(this); }

        public ref struct Scope
        {
            private readonly Lock m_lock;
            public Scope(Lock l) { m_lock = l; }
            public void Dispose() { Monitor.Exit(m_lock); }
        }
    }
}
