/*
 * Pairs one participation record with one staff member as its supervisor, so the two can be bound
 * together in the person wizard.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Windows.Wizards.Personen.ViewModels;

public class TnBetreuerViewModel : ViewModelBase
{
    public TnBetreuerViewModel(Teilnahmeverlauf teilnahme, Mitarbeiter betreuer)
    {
        Teilnahme = teilnahme;
        Betreuer = betreuer;
    }

    public Teilnahmeverlauf Teilnahme
    {
        get => GetValue<Teilnahmeverlauf>();
        set => SetValue(value);
    }

    public Mitarbeiter Betreuer
    {
        get => GetValue<Mitarbeiter>();
        set => SetValue(value);
    }

    /// <summary>
    /// Change tracking is turned off for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
