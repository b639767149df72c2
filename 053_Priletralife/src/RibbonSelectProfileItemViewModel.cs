/*
 * Header item, visible by default, for the profile-selection template in the ribbon; it holds the
 * main window view model so the template can reach it.
 */
using DevExpress.Xpf.WindowsUI;

using Raldero.Components.Windows;

using AM = Priletra.life.MainModule;
namespace Priletra.life;

public class RibbonSelectProfileItemViewModel : BaseHeaderItemModel
{
    public MainWindowViewModel MainViewModel { get; set; }

    public RibbonSelectProfileItemViewModel(MainWindowViewModel MainViewModel)
    {
        this.MainViewModel = MainViewModel;
        IsVisible = true;
        ResourceKey = "RibbonSelectProfileItemTemplate";
    }
}
