/*
 * Carries the view model of the auto-hidden panel that an event refers to.
 */
using DevExpress.Mvvm;
using BelveNor.Mvvm;

namespace BelveNor.Services.EventArgs;

public class AutoHiddenPanelEventArgs(BelveNor.Mvvm.ViewModelBase PanelViewModel)
{
    public readonly BelveNor.Mvvm.ViewModelBase PanelViewModel = PanelViewModel;
}
