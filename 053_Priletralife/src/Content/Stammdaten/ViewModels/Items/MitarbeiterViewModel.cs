/*
 * Adds PositionID to the shared person view model. It is read before the base fields and is
 * written only when it differs from the entity.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items;

internal class MitarbeiterViewModel : PersonenBaseViewModel
{
    public MitarbeiterViewModel(Mitarbeiter item, CheckPermissionDelegate checkPermission) : base(item, checkPermission)
	{
		ReadValues(item);
		// Change tracking is reset after reading, so the loaded values form the starting point for
		// later changes.
		ResetChangeTracker();
	}

	public int? PositionID
	{
		get => GetValue<int?>(nameof(PositionID));
		set => SetValue(value, nameof(PositionID));
	}

	public void ReadValues(Mitarbeiter item)
	{
		PositionID = item.PositionID;
		base.ReadValues(item);
	}

	public void WriteValues(Mitarbeiter item)
	{
        if (!object.Equals(PositionID, item.PositionID))
        {
            item.PositionID = PositionID;
        }
        base.WriteValues(item);
	}
}
