/*
 * Adds the case label Fallbezeichnung to the shared person view model. The label is read before
 * the base fields and is written only when it differs from the entity.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Stammdaten.ViewModels.Items;

internal class FallViewModel : PersonenBaseViewModel
{
    public FallViewModel(Fälle item, CheckPermissionDelegate checkPermission) : base(item, checkPermission)
	{
		// Change tracking is reset after reading, so the loaded values form the starting point for
		// later changes.
		ReadValues(item);
		ResetChangeTracker();
	}

	public string? Fallbezeichnung
	{
		get => GetValue<string?>(nameof(Fallbezeichnung));
		set => SetValue(value, nameof(Fallbezeichnung));
	}


	public void ReadValues(Fälle item)
	{
		Fallbezeichnung = item.Fallbezeichnung;
		base.ReadValues(item);
	}

	public void WriteValues(Fälle Item)
	{
        if (!object.Equals(Fallbezeichnung, Item.Fallbezeichnung))
        {
            Item.Fallbezeichnung = Fallbezeichnung;
        }
        base.WriteValues(Item);
	}
}
