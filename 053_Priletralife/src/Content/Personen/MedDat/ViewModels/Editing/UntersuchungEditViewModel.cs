/*
 * Edit view model for MedDatUntersuchungen that exposes the passed UntersuchungViewModel as Data
 * and disables change tracking; it adds no logic beyond storing that view model.
 */
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.MedDat;

namespace Priletra.life.Content.Personen.MedDat.ViewModels.Editing;

public class UntersuchungEditViewModel : EntryBaseEditViewModel<UntersuchungViewModel, MedDatUntersuchungen>
{
	public override UntersuchungViewModel Data { get => GetValue<UntersuchungViewModel>(); set => SetValue(value); }

	protected override bool ChangeTrackingEnabled => false;

	public UntersuchungEditViewModel(UntersuchungViewModel data) => Data = data;
}
