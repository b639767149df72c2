/*
 * Lets view models activate the attached dock layout panel in a chosen auto-hide state, or dock
 * it. Both actions first hop to the UI thread with BeginInvoke, so a caller on another thread
 * returns before the action has run.
 */
namespace Priletra.clip.Common;

using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using System;

public class LayoutPanelService : ServiceBaseGeneric<LayoutPanel>, ILayoutPanelService
{
    public void SetActive(AutoHideExpandState state = AutoHideExpandState.Visible)
    {
        if (!App.Current.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
        {
            App.Current.Dispatcher.BeginInvoke(new Action<AutoHideExpandState>(SetActive), state);
            return;
        }
        // Nothing happens while the service is detached or the panel is not yet inside a dock
        // layout manager.
        if (this.AssociatedObject is not {} panel || panel.GetDockLayoutManager() is not { } lm) return;
        panel.AutoHideExpandState = state;
        lm.Activate(panel);
        panel.InvalidateArrange();
        panel.InvalidateMeasure();
    }

    public void SetDock()
    {
        if (!App.Current.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
        {
            App.Current.Dispatcher.BeginInvoke(new System.Action(this.SetDock));
            return;
        }
        if (this.AssociatedObject is not {} panel || panel.GetDockLayoutManager() is not { } lm) return;
        lm.DockController.Dock(panel);
    }
}
