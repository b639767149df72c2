// Stand-in for Prism.Regions / Prism.Navigation (Prism.Wpf, Prism.Core): the navigation contracts the view models implement.
using System;
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegionManager
    {
    }

    public class NavigationParameters : Dictionary<string, object>
    {
    }

    public class NavigationContext
    {
        /// <summary>
        /// Prism also adds the Uri's query values to Parameters and takes a navigation service;
        /// this stub does neither.
        /// </summary>
        public NavigationContext(Uri uri, NavigationParameters parameters = null)
        {
            Uri = uri;
            Parameters = parameters ?? new NavigationParameters();
        }

        public Uri Uri { get; }
        public NavigationParameters Parameters { get; }
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }
}

namespace Prism.Navigation
{
    public interface IDestructible
    {
        void Destroy();
    }
}
