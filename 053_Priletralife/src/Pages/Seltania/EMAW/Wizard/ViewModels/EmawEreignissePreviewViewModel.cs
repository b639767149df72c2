/*
 * On navigation, loads the Metadaten rows that match the process filter into a new data context
 * stored on the process. Each row is wrapped as a preselected message and handed back to the
 * process. EmawSupportManager can then change those tracked entities and save them through the
 * same context.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

public class EmawEreignissePreviewViewModel : Raldero.Components.Wizard.WizardPageViewModelBase<Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels.EmawSupportWizardViewModel>
{
	public SeltaniaServerMessage[]? Items { get => GetValue<SeltaniaServerMessage[]?>(); set => SetValue(value); }

	public override void NavigatedTo(Raldero.Components.Wizard.NavigationEventArgs e)
	{
		// StartLoadData is async void, so navigation continues before the data arrives.
		StartLoadData();

		base.NavigatedTo(e);
	}

	private async void StartLoadData()
	{
		SetBusy("Nachrichten werden ermittelt...");

		try
		{
			var proc = WizardViewModel.Process;

			var data = await LoadDataAsync(proc);

			// Every message starts selected, so by default the support action applies to all of
			// them.
			Items = data.Select(x => new SeltaniaServerMessage(x) { IsSelected=true }).ToArray();

			proc.Messages= Items;
		}
		finally
		{
			ClearBusy();
		}
	}

	private async Task<Priletra.emaw.data.EntityClasses.Metadaten[]> LoadDataAsync(EmawSupportProcess proc)
	{ 
		proc.db = new Priletra.emaw.data.QualliemawdataDataContext("data source=dbserver.example;initial catalog=PriletraExchangeServer;integrated security=SSPI");

		await proc.db.ExterneProvider.ToArrayAsync();

		// Dateilog and its Traeger are included because the status update reads existing log
		// entries. FilterPredicate must be set on the process before this query runs.
		return await proc.db.Metadaten.Include(x => x.Dateilog).ThenInclude(x=>x.Traeger).Where(proc.FilterPredicate).ToArrayAsync();

	}
}
