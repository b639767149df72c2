using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.AsA.Controls;

/// <summary>
/// View model with no members of its own; it only turns off the base class's change tracking.
/// </summary>
public class ContingentChangeViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;
}
