/*
 * Wraps a TeilnehmerprofilKenntnisse entity for editing: ReadValues fills the observable
 * properties from it, WriteValues copies the edits back, and both reset the change tracker
 * afterwards, so tracking restarts after each load or save.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.Bewerberprofil.ViewModels.Items;

public class KenntnisViewModel : SingleDbDataItemViewModel<TeilnehmerprofilKenntnisse>
{
	public KenntnisViewModel()
	{
	}

	public KenntnisViewModel(TeilnehmerprofilKenntnisse item)
	{
		ReadValues(item);
	}

	public override bool SupportsTechDaten => false;

	public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

	public int ID { get => GetValue<int>(); set => SetValue(value); }

	public string Auspraegung { get => GetValue<string>(); set => SetValue(value); }

	public override void ReadValues(TeilnehmerprofilKenntnisse Item)
	{
		ID = Item.ID;
		Bezeichnung = Item.Bezeichnung;
		Auspraegung = Item.Auspraegung;

		base.ResetChangeTracker();
	}

	public override void WriteValues(TeilnehmerprofilKenntnisse Item)
	{
		// A value is assigned only when it differs from the entity's current one, and ID is never
		// written back.
		if (!Equals(Bezeichnung, Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;
		if (!Equals(Auspraegung, Item.Auspraegung)) Item.Auspraegung = Auspraegung;

		base.ResetChangeTracker();
	}
}
