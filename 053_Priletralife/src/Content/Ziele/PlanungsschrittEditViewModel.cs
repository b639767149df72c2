/*
 * Edit wrapper for a planning step that keeps the step's view model together with the competences
 * and topics offered for selection, with change tracking turned off.
 */
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;

namespace Priletra.life.Content.Ziele;

public class PlanungsschrittEditViewModel : EntryBaseEditViewModel<PlanungsschrittViewModel, MassnahmeplanungTn>
{
	public PlanungsschrittEditViewModel(PlanungsschrittViewModel data, KompetenzModel[] kompetenzen, string[] themen)
	{
		Data = data;
		Kompetenzen = kompetenzen;
		Themen = themen;
	}

	public string[] Themen { get; }

	public KompetenzModel[] Kompetenzen { get; }

	protected override bool ChangeTrackingEnabled => false;
}
