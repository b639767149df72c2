using System;

namespace Raldero.Components.Wizard
{
    /// <summary>
    /// How a page became selected: moving on (Next, GoToPage) or going back through the history;
    /// UserClicked when the wizard's Next/Back/GoToPage buttons moved; OnSelecting while the changing events
    /// run, OnSelected while the changed events run. The other names are the callers' own words for
    /// the same flags: a wizard's own step logic (leaving a page, loading the next one) runs on
    /// Programmatic and Max, which every forward move carries.
    /// </summary>
    [Flags]
    public enum WizardPageSelectionFlags
    {
        None = 0,
        ForwardProgress = 1,
        BackwardProgress = 2,
        UserClicked = 4,
        Internal = 16,
        Remove = 32,
        FromCancel = 128,
        OnSelecting = 256,
        OnSelected = 512,
        Forward = ForwardProgress,
        Programmatic = ForwardProgress,
        Max = ForwardProgress,
        Forwards = ForwardProgress,
        Next = ForwardProgress,
        AddToHistory = ForwardProgress,
        SameStep = ForwardProgress,
        Backward = BackwardProgress,
        Previous = BackwardProgress,
        Button = UserClicked,
        FromNavigation = UserClicked,
        NavigationContext = UserClicked,
        External = UserClicked,
        NavigateForward = ForwardProgress,
        NavigateBackward = BackwardProgress
    }
}
