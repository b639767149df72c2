/*
 * Base view model adding a lazily found log, Prism container lookups and guarded disposal. Prism's
 * Destroy and IDisposable.Dispose both go through one guard that raises Disposing once and then
 * calls the overridable Dispose.
 */
using DevExpress.Mvvm;
using BelveNor.Services;
using Prism.Ioc;
using Prism.Navigation;
using System;
using System.Windows.Threading;
using System.Windows;

namespace BelveNor.Mvvm
{
    public class ViewModelBase : DevExpress.Mvvm.ViewModelBase, IDestructible, IDisposable
    {
        protected bool IsDisposed { get; private set; } = false;
        public event EventHandler Disposing;

        protected ViewModelBase() : base() 
        {}

        ILogService _Log = null;
        public ILogService Log
        {
            get
            {
                // Double-checked under a lock; a null result is not cached, so later reads try
                // again.
                if (_Log == null)
                {
                    lock (this)
                    {
                        if (_Log == null)
                        {
                            // The main window manager itself resolves ILogService only once its
                            // log is initialized and returns null before that; every other model
                            // borrows the manager's Log.
                            if (this is IMainWindowManager manager)
                            {
                                if (manager.LogInitialized)
                                    _Log = GetElement<ILogService>();
                            }
                            else
                            {
                                _Log = GetElement<IMainWindowManager>().Log;
                            }
                        }
                    }
                }
                return _Log;
            }
        }

        public T GetElement<T>() where T : class
        {
            return (T)(ContainerLocator.Container.Resolve(typeof(T)));
        }

        public T GetElement<T>(string Named)
        {
            INamedServices services = (INamedServices)(ContainerLocator.Container.Resolve(typeof(INamedServices)));
            return services.GetService<T>(Named);
        }

        void IDestructible.Destroy()
        {
            ((IDisposable)this).Dispose();
        }

        void IDisposable.Dispose()
        {
            if (!IsDisposed)
            {
                // Set before Disposing is raised, so handlers calling Dispose again find the flag
                // set and return.
                IsDisposed = true;
                Disposing?.Invoke(this, new EventArgs());
                Dispose();
            }
        }

        protected virtual void Dispose()
        {
        }
    }
}
