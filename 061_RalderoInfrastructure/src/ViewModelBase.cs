/*
 * Base view model combining DevExpress BindableBase property storage with a lazily created service
 * container, a busy indicator and two commands. The constructor wires PageCommand and
 * NavigationCommand to virtual can-execute and execute methods that subclasses override.
 * PageCommand handles Save and Cancel by closing the view attached through RegisterView, so a view
 * must be registered before either runs. Create builds instances through ViewModelSource so the
 * DevExpress POCO features apply.
 */
using System;
using System.Linq.Expressions;

using System.Windows;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Authorization;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Core;

using CommonServiceLocator;

using Microsoft.Win32;

using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.ModuleInjection;

namespace Raldero.Infrastructure
{
    [Obsolete("NICHT VERWENDEN! Ist nicht fertig!")]
    public abstract class ViewModelBase : BindableBase, ISupportServices
    {
        #region Variables

        /// <summary>
        /// Assigned once per instance and exposed read-only through InstanceId, so each view model
        /// has its own identifier.
        /// </summary>
        Guid _InstanceId = Guid.NewGuid();
        /// <summary>
        /// Static, so one value is shared by all view models.
        /// </summary>
        public static string ActiveNavigationRegion;

        protected IMessenger DefaultMessenger
        {
            get
            {
                return Messenger.Default;
            }
        }

        protected IModuleManager DxModuleManager
        {
            get
            {
                return DevExpress.Mvvm.ModuleInjection.ModuleManager.DefaultManager;
            }
        }

        private readonly IModuleManager Manager;
        public IAuthenticationService AuthenticationService { get; }
        public readonly ILoggerFacade Logger;
        #endregion

        #region Constructors
        public ViewModelBase ()
        {
            // A fresh DependencyObject tells whether the code runs inside a XAML designer; only
            // outside it is the service locator touched.
            bool inDesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode (new DependencyObject ());

            if (!inDesignMode)
            {
                _ = ServiceLocator.IsLocationProviderSet;
            }

            // The command name embeds this.ToString(), so it differs per view model type unless
            // ToString is overridden.
            PageCommand = new RelayCommand<string>(
                CommandName: $"{this}PageCommand",
                ExecuteMethod: PageCommandExecuted,
                CanExecuteFunction: PageCommandCanExecute
            );

          
            // Built as an AuthCommand with the permission object name "NavigationCommand"; the
            // base can-execute always returns true and execute does nothing, so behaviour comes
            // from overrides.
            NavigationCommand = new AuthCommand<Type>(
                CommandName: "NavigationCommand",
                PermissionObjectName: "NavigationCommand",
                ExecuteMethod: NavigationCommandExecuted,
                CanExecuteFunction: NavigationCommandCanExecute);
        }


        /// <summary>
        /// ViewModelSource.Create uses the constructor expression to build a DevExpress
        /// runtime-generated descendant of T rather than a plain T.
        /// </summary>
        public static T Create<T>() where T : ViewModelBase, new()
        {
            return ViewModelSource.Create(() => new T());
        }

        #endregion

        #region Properties

        public Guid InstanceId
        {
            get
            {
                return _InstanceId;
            }
        }

        #endregion

        #region Commands

        #region NavigationCommand

        public virtual bool NavigationCommandCanExecute(Type ViewType)
        {
            return true;
        }
       
        public virtual void NavigationCommandExecuted(Type ViewType)
        {
        }

        public RelayCommand<Type>  NavigationCommand { get; private set; }
        
        #endregion

        #region PageCommand

        public RelayCommand<string> PageCommand { get; private set; }

        /// <summary>
        /// Every parameter, Save and Cancel included, yields false here, so bound buttons stay
        /// disabled unless a subclass overrides this.
        /// </summary>
        public virtual bool PageCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "Save":
                 return false; //This is overridden in sub classes to enable the Save/Cancel buttons at the bottom of the window
       
                case "Cancel":
                    return false;
              
                default: 
                   return false;
            }
        }

        public virtual void PageCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "Cancel":
                    // SuppressSaveData is set before closing so the view skips saving; the Save
                    // branch closes without setting it.
                    View.SuppressSaveData = true;
                    View.Close(false);
                    break;
                case "Save":
                    View.Close(false);
                    break;
                default:
                    // Handle commands that were not bound at the InterfaceElement.
                    return;
            }
            
        }
        
        #endregion

        #endregion

        #region Busy

        /// <summary>
        /// Kept in BindableBase's expression-keyed storage, so setting it raises change
        /// notification for bindings.
        /// </summary>
        public bool IsBusy
        {
            get { return GetProperty(() => IsBusy); }
            set { SetProperty(() => IsBusy, value); }
        }

        public string BusyText
        {
            // A null stored text falls back to the default, so SetBusy(null) still shows a
            // message.
            get { return GetProperty(() => BusyText) ?? "Bitte warten..."; }
            set { SetProperty(() => BusyText, value); }
        }

        /// <summary>
        /// Sets the text first, then IsBusy; ClearBusy resets only IsBusy, leaving the last text in
        /// place.
        /// </summary>
        public void SetBusy(string busyText)
        {
            this.BusyText = busyText;
            this.IsBusy = true;
        }

        /// <summary>
        /// Internal, so only code in this assembly can attach the view; this is the only place in
        /// this class where View is assigned.
        /// </summary>
        internal void RegisterView(ViewBase View)
        {
            this.View = View;
        }

        public void ClearBusy()
        {
            this.IsBusy = false;
        }

        #endregion


        /// <summary>
        /// This is the view that is bound to the "this" ViewModel object.
        /// </summary>
        public ViewBase View { get; private set; }
           protected IServiceContainer ServiceContainer
           {
               get
               {
                   // Created on first access and then cached, so every later call returns the same
                   // container owned by this view model.
                   if (serviceContainer == null)
                       serviceContainer = new ServiceContainer(this);
                   return serviceContainer;
               }
           }

         IServiceContainer ISupportServices.ServiceContainer
         {
             get { return ServiceContainer; }
         }
        IServiceContainer serviceContainer;

        /// <summary>
        /// PreferLocal looks in this view model's own container first before searching parent
        /// containers.
        /// </summary>
        IMessageBoxService MessageBoxService { get { return ServiceContainer.GetService<IMessageBoxService>(ServiceSearchMode.PreferLocal); } }

        void ShowInfoMessage()
        {
            MessageBoxService.Show("Hello");
        }

        /// <summary>
        /// Returns the same object as the View property, which is null until RegisterView runs.
        /// </summary>
        public ViewBase GetView()
        {
            return View;
        }
    }

}
