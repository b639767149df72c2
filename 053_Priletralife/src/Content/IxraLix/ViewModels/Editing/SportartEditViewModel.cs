/*
 * Wraps one sport entry of club data for an edit form, together with the sports the user can
 * choose from. Setting SportartId looks up that sport in the list and copies its Bezeichnung and
 * LsbNr into the wrapped entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Components.UI;
using Priletra.life.Content.IxraLix.ViewModels.Items;

namespace Priletra.life.Content.IxraLix.ViewModels.Editing;

public class SportartEditViewModel : ViewModelBase
{
    public SportartEditViewModel(VereinsdatenSportartViewModel sportart,
        data.EntityClasses.Sportarten[] availableSportarten)
    {
        Data = sportart;
        // The array is copied into a new observable collection, so later changes to it do not
        // affect the list.
        AvailableSportarten = new ObservableCollection<data.EntityClasses.Sportarten>(availableSportarten);
    }

    public VereinsdatenSportartViewModel Data
    {
        get => GetValue<VereinsdatenSportartViewModel>();
        set => SetValue(value);
    }

    public ObservableCollection<data.EntityClasses.Sportarten> AvailableSportarten
    {
        get => GetValue<ObservableCollection<data.EntityClasses.Sportarten>>();
        set => SetValue(value);
    }

    public int SportartId
    {
        get => Data.SportartId;
        set
        {
            Data.SportartId = value;

            // The name and number are copied before the change notification, so listeners see a
            // consistent entry.
            OnSportartIdChanged(value);
            RaisePropertyChanged();
        }
    }

    private void OnSportartIdChanged(int newValue)
    {
        // If several sports share an ID, the first one in the list wins.
        var selectedSport = AvailableSportarten.FirstOrDefault(s => s.ID == newValue);
        Data.Bezeichnung = selectedSport.Bezeichnung;
        Data.LsbNummer = selectedSport.LsbNr;
    }

    protected override bool ChangeTrackingEnabled => false;
}
