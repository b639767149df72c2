/*
 * Describes a module by a name, a version and an optional array of module names it depends on. It
 * declares itself a DevExpress ModuleInjection IModule through explicit interface members, which
 * are reached only through an IModule reference. The two-argument constructor chains to the
 * three-argument one with DependsOn null, so such a module carries no dependency array rather than
 * an empty one. All three values remain settable afterwards.
 */
using System;


namespace Raldero.Infrastructure.BaseClasses
{
    public class QlModule : DevExpress.Mvvm.ModuleInjection.IModule
    {
        public QlModule(string Name, string Version)
            : this(Name, Version, null) { }
        public QlModule(string Name, string Version, string[] DependsOn)
        {
            this.Name = Name;
            this.Version = Version;
            this.DependsOn = DependsOn;
        }

        public string Name { get; set; }
        public string Version { get; set; }
        public string[] DependsOn { get; set; }

        #region Interface DevExpress.Mvvm.ModuleInjection.IModule
        string DevExpress.Mvvm.ModuleInjection.IModule.Key
        {
            get => throw new NotImplementedException();
        }
        Func<object> DevExpress.Mvvm.ModuleInjection.IModule.ViewModelFactory
        {
            get => throw new NotImplementedException();
        }
        string DevExpress.Mvvm.ModuleInjection.IModule.ViewModelName
        {
            get => throw new NotImplementedException();
        }
        string DevExpress.Mvvm.ModuleInjection.IModule.ViewName
        {
            get => throw new NotImplementedException();
        }
        Type DevExpress.Mvvm.ModuleInjection.IModule.ViewType
        {
            get => throw new NotImplementedException();
        }
        #endregion

        public void Initialize()
        {


        }
    }
}
