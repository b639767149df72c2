/*
 * Base for Prism region view models: keeps the region manager and by default accepts every
 * navigation away at once, claims to be the target of any request so Prism reuses the existing
 * instance, and ignores navigated-to and navigated-from.
 */
using System;

using Prism.Regions;

namespace BelveNor.Mvvm
{
    public class RegionViewModelBase : ViewModelBase, IConfirmNavigationRequest, INavigationAware
    {
        protected IRegionManager RegionManager { get; }

        public RegionViewModelBase(IRegionManager regionManager)
        {
            RegionManager = regionManager;
        }

        public virtual void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            continuationCallback(true);
        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }

}
