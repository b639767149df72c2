/*
 * Ribbon category created with an empty caption, with nothing else added.
 */
namespace Priletra.clip.ViewModels.Ribbon;

public class RibbonDefaultCategoryViewModel : RibbonCategoryViewModel
{
    public RibbonDefaultCategoryViewModel() : base("")
    {
    }
}
