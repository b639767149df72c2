using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Components.BaseClasses;
using NavigationAwareDataViewModelBase = Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Raldero.Components.HamburgerMenu;

/// <summary>
/// Base view model for hamburger menu-shell screens.
/// This type owns navigation, selection restoration and support option state.
/// </summary>
public abstract class HamburgerMenuViewModelBase : ViewModelBase, ISupportsHamburgerMenu
{
    /// <summary>
    /// Initializes menu items.
    /// </summary>
    public abstract IList<IHamburgerMenuItem> InitializeMenuItems();

    /// <summary>
    /// Initializes bottom menu items.
    /// </summary>
    public abstract IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems();

    /// <summary>
    /// The menu shell opts out of the base class change tracking.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Menu items collection.
    /// </summary>
    public ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems
    {
        get => GetValue<ObservableCollection<IHamburgerMenuItem>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Bottom menu items collection.
    /// </summary>
    public ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems
    {
        get => GetValue<ReadOnlyCollection<IHamburgerMenuBottomBarItem>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Last selected menu item.
    /// </summary>
    public object LastSelectedMenuitem;

    /// <summary>
    /// Selected item in the hamburger menu.
    /// </summary>
    public object HamburgerMenuSelectedItem
    {
        get 
        { 
            return GetProperty(() => HamburgerMenuSelectedItem); 
        }
        set
        {
            // Don't allow selection of CommandItems - they are action triggers, not navigation items
            if (value is CommandItem)
                return;
            
            // The wait cursor is cleared at Background priority, so it stays up until the
            // navigation work queued at higher priorities has run.
            Mouse.OverrideCursor = Cursors.Wait;
            // SetValue calls ViewChanged only when the selection actually changes. Re-assigning
            // the same object navigates nowhere.
            SetValue(value, ViewChanged);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, 
                new Action(delegate { Mouse.OverrideCursor = null; }));
        }
    }
    /// <summary>
    /// Virtual method called when the view changes.
    /// </summary>
    public virtual void ViewChanged()
    {
        // A null selection is not recorded. Clearing the menu keeps the last real item, so
        // EvaluateSelectedMenuItem can restore it later.
        if (HamburgerMenuSelectedItem != null)
        {
            LastSelectedMenuitem = HamburgerMenuSelectedItem;
        }            
    }

    /// <summary>
    /// Restores the previously selected menu item or falls back to the first item.
    /// When the restored view was already selected, its data is reloaded explicitly.
    /// </summary>
    /// <param name="EnsureView">Optional explicit navigation item to re-select after menu items are rebuilt.</param>
    /// <param name="suppressSameItemLoad">When <see langword="true"/>, skips the explicit same-item reload path.</param>
    public void EvaluateSelectedMenuItem(NavigationItem? EnsureView = null, bool suppressSameItemLoad = false) 
    {
        // we must not immediately set the menu selection, as it might not yet have been initialized...
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, 
            new Action(delegate
            {
                // An explicit EnsureView wins over the remembered selection.
                object? lastSelectedItem = EnsureView != null ? EnsureView : LastSelectedMenuitem;
                // A null or non-NavigationItem target skips the lookup and falls through to the
                // first menu item.
                if (lastSelectedItem is NavigationItem lastMenuitem)
                {
                    // Capture whether the target view was already selected before we reset selection.
                    bool wasAlreadySelected = lastMenuitem.NavigationTarget == (HamburgerMenuSelectedItem as NavigationItem)?.NavigationTarget;

                    // try and find a matching navigationItem...
                    var nextItem = HamburgerMenuItems.OfType<NavigationItem>().SingleOrDefault(x => x.NavigationTarget == lastMenuitem.NavigationTarget);
                    // Items are matched by NavigationTarget, not by reference, so a rebuilt item
                    // list still finds the equivalent item. SingleOrDefault throws if two items
                    // share the same target.
                    if (nextItem != null)
                    {
                        // Re-selecting an item whose target is already shown may not trigger a
                        // fresh load, which is why the explicit reload below exists.
                        HamburgerMenuSelectedItem = nextItem;

                        // if the view was already selected BEFORE the reset, explicitly reload data after selection
                        // has been re-established.
                        if (wasAlreadySelected && suppressSameItemLoad == false)
                        {
                            var currentViewModel = GetCurrentViewModel<ILoadDataAware>();
                            if (currentViewModel != null)
                            {
                                var msg = new LoadEventMessage(this, LoadReasons.ExplicitReload);
                                // The view can decline the reload by returning false from
                                // LoadDataRequested.
                                if (currentViewModel.LoadDataRequested(msg))
                                    currentViewModel.LoadData(msg);
                            }
                        }
                        // Returning here skips the fallback to the first item.
                        return;
                    }
                }
                // This is reached when there is no usable previous selection or no matching item.
                // First() throws if HamburgerMenuItems is empty.
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
            }));
    }

    /// <summary>
    /// Navigation service.
    /// </summary>
    public INavigationService NavigationService => GetService<INavigationService>();

    /// <summary>
    /// Refreshes the current view.
    /// </summary>
    /// <param name="Msg">The message containing the load reason for the current view refresh.</param>
    public virtual void RefreshCurrentView(LoadEventMessage Msg) 
    {
        // Only NavigationAwareDataViewModelBase views are reloaded. Other views, or no navigation
        // service, make this a no-op.
        if (NavigationService?.Current is NavigationAwareDataViewModelBase view) 
        {
            view.LoadData(Msg);
        }
    }

    /// <summary>
    /// Indicates whether support options are shown.
    /// </summary>
    public bool ShowSupportOptions
    {
        get 
        { 
            return GetProperty(() => ShowSupportOptions); 
        }
        set 
        {
            // Update the property
            SetProperty(() => ShowSupportOptions, value);
            
            // Raise both the ShowSupportOptions and ShowSupportOptionsVisibility property changed events
            // to ensure all XAML bindings update correctly
            RaisePropertiesChanged(nameof(ShowSupportOptions), nameof(ShowSupportOptionsVisibility));
        }
    }

    /// <summary>
    /// Visibility of support options.
    /// </summary>
    public Visibility ShowSupportOptionsVisibility
    {
        get 
        { 
            // This is derived from ShowSupportOptions. It has no change notification of its own,
            // so it relies on the ShowSupportOptions setter raising it.
            return ShowSupportOptions ? Visibility.Visible : Visibility.Collapsed; 
        }
    }

    /// <summary>
    /// Current view model accessor. 
    /// Will only ever contain views...
    /// </summary>
    public INavigationAware? CurrentViewModel => NavigationService?.Current as INavigationAware;

    /// <summary>
    /// Generic current view model accessor.
    /// </summary>
    public T? GetCurrentViewModel<T>() where T : class => NavigationService?.Current as T;

    /// <summary>
    /// Changes the current view.
    /// </summary>
    /// <param name="viewType">The type of the view to navigate to.</param>
    /// <param name="callback">Callback action to execute when view is ready.</param>
    /// <param name="navigationTargetParameter">Optional parameter to pass to the navigation target.</param>
    public void ChangeView(Type viewType, Action<NavigationAwareDataViewModelBase> callback, object? navigationTargetParameter = null)
    {
        // Without a navigation service nothing happens, and the callback is never invoked.
        if (NavigationService == null)
            return;
        
        // Capture the current selection before any async dispatch can change it.
        // This correctly distinguishes "already on this view" from "navigating for the first time".
        bool isAlreadySelected;
        // The parameter is compared with == on object, which is reference equality. An equal but
        // distinct parameter (for example, two boxed ints) counts as a different view and
        // navigates again.
        if (HamburgerMenuSelectedItem is NavigationItem current)
            isAlreadySelected = current.NavigationTarget == viewType
                && current.NavigationTargetParameter == navigationTargetParameter;
        else
            isAlreadySelected = false;

        // The callback runs synchronously on the live view model; no navigation happens.
        if (isAlreadySelected)
        {
            // Already on this exact view — invoke the callback against the live view-model.
            callback(GetCurrentViewModel<NavigationAwareDataViewModelBase>()!);
            return;
        }

        // Bake the callback into the navigation parameter.
        var param = new ViewActionParameter(callback, navigationTargetParameter);
        // The view is looked up by the type's simple name. The callback travels inside
        // ViewActionParameter for the target view to run.
        NavigationService.Navigate(viewType.Name, param);
    }

    /// <summary>
    /// Called after navigation has completed.
    /// Override in derived view models to handle post-navigation logic.
    /// </summary>
    public virtual void OnNavigated(object sender, NavigationEventArgs e)
    {
    }

    /// <summary>
    /// Called during navigation.
    /// Override in derived view models to handle pre-navigation logic.
    /// </summary>
    public virtual void OnNavigating(object sender, NavigatingEventArgs e)
    {
    }
}
