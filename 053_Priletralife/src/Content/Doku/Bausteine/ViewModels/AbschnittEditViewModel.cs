/*
 * Holds the section view model passed in for editing, plus a settable array of category strings,
 * and overrides the base class's change-tracking switch to false.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.Doku.Bausteine.ViewModels;

public class AbschnittEditViewModel : ViewModelBase
{
    public AbschnittEditViewModel(AbschnittViewModel entry)
    {
        Data = entry;
    }

    public AbschnittViewModel Data { get; }

    public string[] Categories { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}
