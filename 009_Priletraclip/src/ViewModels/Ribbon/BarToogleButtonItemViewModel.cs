/*
 * Button item with a bindable Checked flag; it is always created without a name.
 */
namespace Priletra.clip.ViewModels.Ribbon;

public class BarToogleButtonItemViewModel : BarButtonItemViewModel
{
    public bool Checked
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public BarToogleButtonItemViewModel() : base(null)
    {
    }
}
