/*
 * Dialog model that wraps the debtor being edited. Change tracking is off because the wrapped item
 * tracks its own changes.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class DebitorEditViewModel: ViewModelBase
{
    public DebitorEditViewModel(DebitorViewModel item)
    {
        this.Data= item;
    }

    public DebitorViewModel Data {
        get => GetValue<DebitorViewModel>();
        set => SetValue<DebitorViewModel>(value);
    }

    protected override bool ChangeTrackingEnabled => false;    
}
