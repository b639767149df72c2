using System;

namespace Raldero.Components.Wizard
{
    /// <summary>
    /// How a page became selected: moving on (Next, GoToPage) or going back through the history.
    /// </summary>
    [Flags]
    public enum WizardPageSelectionFlags
    {
        None = 0,
        ForwardProgress = 1,
        BackwardProgress = 2
    }
}
