/*
 * Base for edit view models that hold the item being edited in Data. Each assignment to Data
 * builds a linked-service editor when both the item and this view model support it. Change
 * tracking is turned off.
 */
using Raldero.Components.UI;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.ViewModels;

namespace Priletra.life.Content.Doku;

public abstract class DokuEditViewModelBase<TItemViewModelType> : ViewModelBase {
	public virtual TItemViewModelType? Data {
		get => GetValue<TItemViewModelType>();
		set => SetValue(value, OnDataChanged);
	}

	internal virtual void OnDataChanged() {
		InitLinkedLeistung();
	}

	private void InitLinkedLeistung() {
		// When either check fails, LinkedLeistungData keeps its previous value.
		if(Data is ISupportsLinkedLeistung supportsLinkedLeistung && this is ISupportsEditLinkedLeistung editSupportsLinkedLeistung) {
			editSupportsLinkedLeistung.LinkedLeistungData = new LinkLeistungEditViewModel(supportsLinkedLeistung);
		}
	}

	protected override bool ChangeTrackingEnabled => false;
}
