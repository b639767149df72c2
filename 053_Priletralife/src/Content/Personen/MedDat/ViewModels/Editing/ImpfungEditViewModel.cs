/*
 * Binds an ImpfungViewModel as Data of the shared edit base for MedDatImpfungen, with change
 * tracking off; the constructor only stores the given view model.
 */
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.MedDat;

namespace Priletra.life.Content.Personen.MedDat.ViewModels.Editing;

public class ImpfungEditViewModel : EntryBaseEditViewModel<ImpfungViewModel, MedDatImpfungen>
{
	public override ImpfungViewModel Data { get => GetValue<ImpfungViewModel>(); set => SetValue(value); }

	protected override bool ChangeTrackingEnabled => false;

	public ImpfungEditViewModel(ImpfungViewModel data) => Data = data;
}
