/*
 * Abstract base that implements the DevExpress IModule interface with every member returning null,
 * so a subclass exposes no key, view model factory, view model name, view name or view type
 * through IModule.
 */
using System;

using DevExpress.Mvvm.ModuleInjection;

namespace Raldero.Infrastructure
{

    public abstract class ModuleBase : IModule
    {
        /// <summary>
        /// Explicit implementations, reachable only through an IModule reference.
        /// </summary>
        string IModule.Key
        {
            get
            {
                return null;
            }
        }

        Func<object> IModule.ViewModelFactory
        {
            get
            {
                return null;
            }
        }

        string IModule.ViewModelName
        {
            get
            {
                return null;
            }
        }

        string IModule.ViewName
        {
            get
            {
                return null;
            }
        }

        Type IModule.ViewType
        {
            get
            {
                return null;
            }
        }
    }

}
