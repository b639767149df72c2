/*
 * Sub-button item variant that only forwards its optional name to the base constructor.
 */
namespace Priletra.clip.ViewModels.Ribbon;

public class BarSplitButtonItemViewModel : BarSubButtonItemViewModel
{
    public BarSplitButtonItemViewModel(string barItemName = null) : base(barItemName)
    {
    }
}
