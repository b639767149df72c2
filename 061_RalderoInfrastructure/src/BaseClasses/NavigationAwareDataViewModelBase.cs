using System;

using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI.Navigation;

using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.UI;

namespace Raldero.Infrastructure.BaseClasses
{
    /// <summary>
    /// Loads data when navigated to and saves it before navigating away. The virtual methods below
    /// decide whether each step happens.
    /// </summary>
    public abstract class NavigationAwareDataViewModelBase : Raldero.Infrastructure.UI.ViewModelBase, INavigationAware
    ,Raldero.Infrastructure.Interfaces.ISaveDataAware 
    ,Raldero.Infrastructure.Interfaces.ILoadDataAware 
    {
        #region Fields
        public object NavigationParameter;
        public DevExpress.Mvvm.ViewModelBase NavigationViewModel; // the page view models of 004 and 061 share this base
        public object View;
        /// <summary>
        /// Runs once after loading, through ExecuteLoadCompletedCallback, and is then cleared.
        /// </summary>
        public Action<NavigationAwareDataViewModelBase> LoadCompletedCallback;
        #endregion
        #region Methods
        #region Virtuals
        public abstract void LoadData(LoadEventMessage data);
        public abstract bool LoadDataRequested(LoadEventMessage data);
        public abstract bool SaveDataRequested(SaveEventMessage data);
        public abstract bool SaveData(SaveEventMessage data);
        public virtual void SaveDataEnded(SaveEventMessage data) { }
        public bool IsLoaded { get; set; }
        /// <summary>
        /// Saves on request, as before navigating away: true when nothing was to be saved (or
        /// writing is off), else the result of SaveData; SaveDataEnded follows a save.
        /// </summary>
        public bool RequestSaveData(SaveEventMessage data)
        {
            if (!CanWriteData || !SaveDataRequested(data))
                return true;
            var saved = SaveData(data);
            SaveDataEnded(data);
            return saved;
        }
        /// <summary>
        /// Loads on request, as when navigated to, after the caller has gone on (on the caller's
        /// synchronization context, i.e. the UI thread).
        /// </summary>
        public async System.Threading.Tasks.Task RequestLoadDataAsync(LoadEventMessage data)
        {
            await System.Threading.Tasks.Task.Yield();
            if (CanReadData && LoadDataRequested(data))
            {
                HasChanges = false;
                LoadData(data);
            }
        }
        #endregion
        #endregion
        #region Methods
        protected NavigationAwareDataViewModelBase()
        {
            // Both default to true, so loading and saving run unless a derived class turns them
            // off.
            CanReadData = true;
            CanWriteData = true;
        }
        public bool CanReadData
        {
            get => GetValue<bool>();
            set => SetValue(value, OnCanReadDataChanged);
        }
        private void OnCanReadDataChanged()
        {
            RaisePropertyChanged(nameof(IsReadProtected));
        }
        public bool IsReadProtected => !CanReadData;
        public bool CanWriteData
        {
            get => GetValue<bool>();
            set => SetValue(value, OnCanWriteDataChanged);
        }
        private void OnCanWriteDataChanged()
        {
            RaisePropertyChanged(nameof(IsWriteProtected));
        }
        public bool IsWriteProtected => !CanWriteData;
        public IDialogService DialogService
        {
            get { return this.GetService<IDialogService>(); }
        }
        public IDialogService GetDialogService(string Name)
        {
            return this.GetService<IDialogService>(Name);
        }
        public INavigationService NavigationService
        {
            get { return this.GetService<INavigationService>(); }
        }
        public void ExecuteLoadCompletedCallback()
        {
            // Cleared after invoking, so a second call does nothing until NavigatedTo sets a new
            // callback.
            LoadCompletedCallback?.Invoke(this);
            LoadCompletedCallback = null;
        }
        //
        // Zusammenfassung:
        //     Called when the System.Windows.Controls.Frame to which this Page was navigated
        //     is no longer actively hosting it.
        //
        // Parameter:
        //   e:
        //     An object that contains the event data.
        public virtual void NavigatedFrom(NavigationEventArgs e)
        {
        }
        //
        // Zusammenfassung:
        //     Called after the System.Windows.Controls.Frame containing this Page has navigated
        //     to the Page, although it is still loading.
        //
        // Parameter:
        //   e:
        //     An object that contains the event data.
        public virtual void NavigatedTo(NavigationEventArgs e)
        {
            // A ViewActionParameter carries both the real parameter and a completion callback. Any
            // other parameter is stored as it is.
            if (e.Parameter is ViewActionParameter p)
            {
                NavigationParameter = p.NavigationTargetParameter;
                LoadCompletedCallback = p.Action;
            }
            else
            {
                NavigationParameter = e.Parameter;
            }
            View = e.Source;
            if (CanReadData && LoadDataRequested(null))
            {
                // HasChanges is reset before LoadData, so changes made while loading still count.
                HasChanges = false;
                LoadData(null);
            }
        }
        //
        // Zusammenfassung:
        //     Called when the System.Windows.Controls.Frame to which this page was navigated
        //     has begun the process of navigating to a new Page.
        //
        // Parameter:
        //   e:
        //     An object that contains the event data.
        public virtual void NavigatingFrom(NavigatingEventArgs e)
        {
           // Cancels navigation only when a save was requested and it failed. With CanWriteData
           // false, navigation always proceeds.
           if (CanWriteData) 
                e.Cancel = SaveDataRequested(null) && !SaveData(null);
        }
        #endregion
    }
}
