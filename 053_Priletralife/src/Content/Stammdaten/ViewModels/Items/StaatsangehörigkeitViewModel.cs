/*
 * Represents one nationality row of a person. It holds the stored row's ID and the chosen country
 * LandID, and offers the countries that sibling rows in the parent's collection have not taken.
 * Changing LandID makes every row in the parent recompute its list. ReadValues and WriteValues
 * both reset change tracking, so only edits made after loading or saving count as changes.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items;

public class StaatsangehörigkeitViewModel : SingleDbDataItemViewModel<Staatsangehörigkeiten>
{
    public StaatsangehörigkeitViewModel(PersonenBaseViewModel parentVm)
	{
        ParentVm = parentVm;
        ResetChangeTracker();
    }

    public StaatsangehörigkeitViewModel(Staatsangehörigkeiten item, PersonenBaseViewModel parentVm) : base(item)
    {
        ParentVm = parentVm;
        ResetChangeTracker();
    }

    /// <summary>
    /// Drops countries held by other rows but keeps this row's own. With rows on 1 and 2, the row
    /// on 1 offers every country except 2. Rows that share a LandID do not exclude it from each
    /// other.
    /// </summary>
    public void UpdateAvailableStaatsangehörigkeiten()
    {
        var ids = ParentVm.Staatsangehörigkeiten.Where((StaatsangehörigkeitViewModel x) => x.LandID != LandID).Select((StaatsangehörigkeitViewModel x) => x.LandID)
            .ToArray();
        var collection = Listings.Staatsangehörigkeiten.Where((Staatsangehörigkeit x) => !ids.Contains(x.LandId)).ToArray();
        AvailableStaatsangehörigkeiten = new ObservableCollection<Staatsangehörigkeit>(collection);
    }

    public override bool SupportsTechDaten => true;

    public int ID
    {
        get => GetValue<int>(nameof(ID));
        set => SetValue(value, nameof(ID));
    }

    public PersonenBaseViewModel ParentVm
    {
        get => GetValue<PersonenBaseViewModel>(nameof(ParentVm));
        set => SetValue(value, nameof(ParentVm));
    }

    public int LandID
    {
        get => GetValue<int>(nameof(LandID));
        set => SetValue(value, OnLandIDChanged, nameof(LandID));
    }

    public ObservableCollection<Staatsangehörigkeit> AvailableStaatsangehörigkeiten
    {
        get => GetValue<ObservableCollection<Staatsangehörigkeit>>(nameof(AvailableStaatsangehörigkeiten));
        set => SetValue(value, nameof(AvailableStaatsangehörigkeiten));
    }

    public bool IsFocused
    {
        get => GetValue<bool>(nameof(IsFocused));
        set => SetValue(value, nameof(IsFocused));
    }

    private void OnLandIDChanged(int oldValue)
    {
        // Skips the refresh while ParentVm or its collection is still null, for example before the
        // constructors have assigned ParentVm.
        if (ParentVm != null && ParentVm.Staatsangehörigkeiten != null)
        {
            // Refreshes every row, this one included, because a new choice frees the old country
            // for the siblings and takes the new one away from them.
            StaatsangehörigkeitViewModel[] array = ParentVm.Staatsangehörigkeiten.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                StaatsangehörigkeitViewModel staatsangehörigkeitViewModel = array[i];
                staatsangehörigkeitViewModel.UpdateAvailableStaatsangehörigkeiten();
            }
        }
    }

    /// <summary>
    /// Only a change of LandID counts as a data change; ID, focus and the available list are
    /// ignored.
    /// </summary>
    public bool HasDataChanges()
    {
        return AnyPropertyChanged(nameof(LandID));
    }

    public override void ReadValues(Staatsangehörigkeiten Item)
    {
        ID = Item.ID;
        LandID = Item.LandID;
        ResetChangeTracker();
    }

    public override void WriteValues(Staatsangehörigkeiten Item)
    {
        if (!object.Equals(LandID, Item.LandID))
        {
            Item.LandID = LandID;
        }
        // After the reset the row reports no changes, so PersonenBaseViewModel.WriteValues skips
        // it on the next save until it is edited again.
        ResetChangeTracker();
    }
}
