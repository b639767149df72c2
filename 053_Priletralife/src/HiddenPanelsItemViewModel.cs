/*
 * Header item, visible by default, for the hidden-panels template; it exposes the main window's
 * dock layout manager so the template can bind to it.
 */
using DevExpress.Xpf.Docking;

using Raldero.Components.Windows;

using AM = Priletra.life.MainModule;
using Priletra.life;

namespace Priletra.life;

public class HiddenPanelsItemViewModel : BaseHeaderItemModel
{
    public HiddenPanelsItemViewModel()
    {
        IsVisible = true;
        ResourceKey = "HiddenPanelsItemTemplate";
    }

    public DockLayoutManager DockManager => MainWindow.Instance.MainDockManager;
}
