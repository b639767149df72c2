/*
 * Pairs one subject view model being edited with the list of existing groupings the dialog can
 * offer, and turns change tracking off for this wrapper.
 */
using Raldero.Components.UI;

namespace Priletra.life.Options;

internal class ZeugnisConfigFachEditViewModel : ViewModelBase
{
    public ZeugnisConfigFachEditViewModel(ZeugnisConfigFachViewModel fachViewModel, string[] gruppierungen)
    {
        Data = fachViewModel;
        Gruppierungen = gruppierungen;
    }

    public ZeugnisConfigFachViewModel Data
    {
        get => GetValue<ZeugnisConfigFachViewModel>();
        set => SetValue(value);
    }

    public string[] Gruppierungen
    {
        get => GetValue<string[]>();
        private set => SetValue(value);
    }

    protected override bool ChangeTrackingEnabled => false;
}
