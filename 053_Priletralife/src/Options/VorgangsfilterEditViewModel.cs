/*
 * Holds what an edit dialog for one filter needs: the filter view model being edited, the parent
 * configuration list and the colours already taken, with change tracking switched off.
 */
using System.Windows.Media;

using Raldero.Components.UI;

namespace Priletra.life.Options;

public class VorgangsfilterEditViewModel : ViewModelBase
{
    public VorgangsfilterEditViewModel(VorgangsfilterViewModel data, VorgangsfilterConfigsViewModel parent, Color[] usedColors)
    {
        Data = data;
        Parent = parent;
        UsedColors = usedColors;
    }

    public VorgangsfilterViewModel Data
    {
        get => GetValue<VorgangsfilterViewModel>();
        set => SetValue(value);
    }

    VorgangsfilterConfigsViewModel Parent { get; }

    public IEnumerable<Color> UsedColors { get; }

    protected override bool ChangeTrackingEnabled => false;
}
