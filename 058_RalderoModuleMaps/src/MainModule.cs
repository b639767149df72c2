/*
 * Describes the maps module for DevExpress module injection: its key and view-model and view names
 * come from ModuleInfo, and its view is MapView.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.ModuleInjection;
using Raldero.App.CarSearch.Module.ViewModels;
using Raldero.Module.Maps.ViewModels;
using Priletra.life.Infrastructure.Interfaces;
using System;

namespace Raldero.Module.Maps {
    public class MainModule:IModule {
        public const string AppId= "YOUR_APP_ID";
        public const string AppCode = "YOUR_APP_CODE";
        string IModule.Key => ModuleInfo.ModuleName;
        /// <summary>
        /// Every call to this factory creates a new CarsSearchViewModel, so no view model instance
        /// is shared between views.
        /// </summary>
        Func<object> IModule.ViewModelFactory => () => new CarsSearchViewModel();
        string IModule.ViewModelName => ModuleInfo.ViewModelName;
        string IModule.ViewName => ModuleInfo.ViewName;
        Type IModule.ViewType => typeof(MapView);
    }
}
