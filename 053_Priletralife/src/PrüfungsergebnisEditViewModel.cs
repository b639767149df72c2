/*
 * Holds the PrüfungsergebnisViewModel given at construction in a settable-only-internally
 * property, with change tracking overridden to off.
 */
using Raldero.Components.UI;

namespace Priletra.life;
public class PrüfungsergebnisEditViewModel(PrüfungsergebnisViewModel Ergebnis):ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public PrüfungsergebnisViewModel Ergebnis { get; private set; } = Ergebnis;
}
