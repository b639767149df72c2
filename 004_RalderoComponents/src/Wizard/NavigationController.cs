/*
 * Drives page changes for a Wizard. Every move goes through NavigateToPage, which first lets the
 * wizard's unselected and selected changing events veto it, records forward moves on a history
 * stack, then lets the wizard view model and, outside legacy mode, the current page's view model
 * cancel via NavigatingFrom. Only then is the page switched, activated and sent NavigatedFrom and
 * NavigatedTo. One WizardSelectedPageChangeEventArgs instance carries the cancel flag through all
 * these steps. Backward moves pop the history and push it back if the move is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Wizard.Interfaces;

namespace Raldero.Components.Wizard;

public class NavigationController
{
    private Wizard Wizard;
    public IWizardNavigationAware SelectedPageViewModel;

    /// <summary>
    /// The top entry is the current page; if the previous page's target has been collected,
    /// NavigateBackward leaves the popped entry off the stack.
    /// </summary>
    public Stack<WeakReference<WizardPageBase>> NavigationStack = new();

    public NavigationController(Wizard wizard)
    {
        Wizard = wizard;
    }
    private WizardViewModelBase ViewModel => Wizard?.ViewModel;
    public List<WizardPageBase> Pages => Wizard.Pages;

    private WizardPageBase selectedPage;
    public WizardPageBase SelectedPage 
    {
        get { return selectedPage; }
        private set {selectedPage = value; }
    }
    private bool IsInitialized;


    /// <summary>
    /// Cancel here is set by NavigatingFrom handlers through NavigatingEventArgs, which writes to
    /// the same args object.
    /// </summary>
    private void SetSelectedPage(WizardSelectedPageChangeEventArgs selectionEventArgs, object parameter)
    {
        OnSelectedPageChanging(selectionEventArgs, parameter);
        if (selectionEventArgs.Cancel)
            return;
        selectedPage = selectionEventArgs.NewSelectedPage;
        OnSelectedPageChanged(selectionEventArgs, parameter);
    }

    protected void OnSelectedPageChanging(WizardSelectedPageChangeEventArgs e, object parameter)
    {
        var args = new NavigatingEventArgs(e, parameter);
        ViewModel?.NavigatingFrom(args);
        // The page view model is asked only when the wizard view model has not already cancelled.
        if (!Wizard.LegacyMode && !args.Cancel)
            (SelectedPage?.Content?.DataContext as IWizardNavigationAware)?.NavigatingFrom(args);
        e.Cancel = args.Cancel;
    }

    protected void OnSelectedPageChanged(WizardSelectedPageChangeEventArgs e, object parameter)
    {
        var args = new NavigationEventArgs(e, parameter);
        ViewModel?.NavigatedFrom(args);

        WizardPageViewModelBase previousPageViewModel = null;
        if (!Wizard.LegacyMode)
        {
             if(e.OldSelectedPage?.Content?.DataContext is IWizardNavigationAware vm)
             {
                vm.NavigatedFrom(args);
                if (vm is WizardPageViewModelBase c)
                    previousPageViewModel = c;
             }
        }

        // Runs after selectedPage is updated and before NavigatedTo, so the new page is active
        // when its view model is notified.
        Wizard.ActivatePage(SelectedPage);
        NavigatedTo(e, previousPageViewModel, parameter);
    }
    private void NavigatedTo(WizardSelectedPageChangeEventArgs e, WizardPageViewModelBase previousData, object parameter)
    {
        // With no explicit parameter, the previous page's view model is passed on as the
        // parameter.
        var args = new NavigationEventArgs(e, parameter ?? previousData);

        if (!Wizard.LegacyMode && e.NewSelectedPage?.Content?.DataContext is IWizardNavigationAware vm)
        {
            SelectedPageViewModel = vm;
            if (SelectedPageViewModel is WizardPageViewModelBase page)
            {
                // Gives the arriving page view model the wizard view model and the one it came
                // from before it receives NavigatedTo.
                page.WizardViewModel = ViewModel;
                page.PreviousData = previousData;
            }
            ViewModel?.Changed(nameof(NavigationController.SelectedPageViewModel));
            vm.NavigatedTo(args);
        }
        else 
            SelectedPageViewModel = null;

        ViewModel?.NavigatedTo(args);
    }


    /// <summary>
    /// Runs on the first navigation; with NavigateToFirstPage false outside legacy mode it only
    /// marks itself done.
    /// </summary>
    internal void Initialize()
    {
        if (IsInitialized)
            return;
        if (!Wizard.LegacyMode)
        {
            if (!ViewModel.NavigateToFirstPage)
            {
                IsInitialized = true;
                return;
            }
        }

        object firstPageName = ViewModel?.FirstPageName;
        // With no FirstPageName the first page in Pages is chosen; otherwise the first whose Name
        // matches.
        var page = Pages.FirstOrDefault(x => firstPageName == null || x.Name == (string)firstPageName);
        if (page != null)
        {
            // Set before NavigateToPage, which calls Initialize again and would otherwise loop
            // back here.
            IsInitialized = true;
            NavigateToPage(page, null, WizardPageSelectionFlags.ForwardProgress);
        }
    }
    public void NavigateForward(WizardPageSelectionFlags how = WizardPageSelectionFlags.None)
    {
        var page = GetNextPage();
        NavigateToPage(page, null, WizardPageSelectionFlags.ForwardProgress | how);
    }
    public void NavigateBackward(WizardPageSelectionFlags how = WizardPageSelectionFlags.None)
    {           
        // With history A, B, C (C on top), C is popped and B is navigated to without a push; if B
        // refuses, C is pushed back.
        var canRollback = NavigationStack.Count > 1;
        if (canRollback)
        {
            var fromPage = NavigationStack.Pop();
            var toPageRef = NavigationStack.Peek();
            if (toPageRef.TryGetTarget(out var page))
                if (!NavigateToPage(page, null, WizardPageSelectionFlags.BackwardProgress | how))
                    NavigationStack.Push(fromPage);
        }
    }

    internal bool NavigateToPage(WizardPageBase page, object parameter = null, WizardPageSelectionFlags selectionFlags = WizardPageSelectionFlags.ForwardProgress)
    {
        Initialize();

        var selectionEventArgs = new WizardSelectedPageChangeEventArgs(SelectedPage, page, selectionFlags | WizardPageSelectionFlags.OnSelecting);

        // Either changing event can cancel, and then nothing has been pushed or changed yet.
        Wizard.RaiseUnselectedPageChanging(selectionEventArgs);
        if (selectionEventArgs.Cancel)
            return false;

        Wizard.RaiseSelectedPageChanging(selectionEventArgs);
        if (selectionEventArgs.Cancel)
            return false;

        // Only forward moves add history, so a backward move does not re-push the page it returns
        // to.
        if(selectionFlags.HasFlag(WizardPageSelectionFlags.ForwardProgress))
            NavigationStack.Push(new WeakReference<WizardPageBase>(selectionEventArgs.NewSelectedPage));

        SetSelectedPage(selectionEventArgs, parameter);
        // A cancel from NavigatingFrom takes back the history entry pushed above.
        if (selectionEventArgs.Cancel)
        {
            if(selectionFlags.HasFlag(WizardPageSelectionFlags.ForwardProgress))
                NavigationStack.Pop();
            return false;
        }
        // & binds tighter than |, so this clears OnSelecting and then sets OnSelected for the
        // changed events.
        selectionEventArgs.SelectionFlags = selectionEventArgs.SelectionFlags & ~WizardPageSelectionFlags.OnSelecting | WizardPageSelectionFlags.OnSelected;

        Wizard.RaiseUnselectedPageChanged(selectionEventArgs);
        Wizard.RaiseSelectedPageChanged(selectionEventArgs);

        return true;
    }
    public void NavigateToPage(string pageName, object parameter = null)
    {
        var page = GetPageByName(pageName);
        NavigateToPage(page, parameter, WizardPageSelectionFlags.ForwardProgress);
    }

    public void GoToPage(WizardPageBase page, WizardPageSelectionFlags selectionFlags = WizardPageSelectionFlags.ForwardProgress)
    {
        NavigateToPage(page, null, selectionFlags);
    }

    public void SetPage(WizardPageBase page)
    {
        NavigateToPage(page, null, WizardPageSelectionFlags.ForwardProgress);
    }

    private WizardPageBase GetNextPage()
    {
        // An unknown NextPage name makes GetPageByName return null.
        var nextPage = SelectedPage.NextPage;
        return GetPageByName(nextPage);
    }

    public WizardPageBase GetPageByName(string pageName)
    {
        // Names match exactly by ordinal comparison; two pages with the same name make
        // SingleOrDefault throw.
        return Pages.SingleOrDefault(x => string.CompareOrdinal(pageName, x.Name) == 0);
    }

    internal bool CanGoBack()
    {
        return NavigationStack.Count > 1;
    }

    internal bool CanGoNext()
    {
        return !string.IsNullOrEmpty(SelectedPage?.NextPage);
    }

    /// <summary>
    /// The wizard view model finishes first; a false result stops before the page view model's
    /// OnFinish is called.
    /// </summary>
    internal async Task<bool> Finish()
    {
        var success = true;
        if (ViewModel!=null)
        {
            success = await ViewModel.OnFinish();
            if (!success) return false;
        }
        if(SelectedPageViewModel is WizardPageViewModelBase pageViewModel)
            success = await pageViewModel.OnFinish();
        return success;
    }
}
