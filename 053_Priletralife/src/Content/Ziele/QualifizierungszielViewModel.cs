/*
 * Page view model for a participant's qualification goal. On load it takes the active
 * registration, picks a view model for the order type and wraps the Massnahmeziele record in a
 * MassnahmezielViewModel. If no undeleted record exists, one is created and saved at once, seeded
 * from the predecessor registration's record when there is one. Saving runs
 * MassnahmezielViewModel.UpdateItemAsync synchronously.
 */
using DevExpress.Mvvm.POCO;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Priletra.life.Content.Ziele;

public class QualifizierungszielViewModel : NavigationAwareDataViewModelBase
{
	public MassnahmezielViewModel? Data { get => GetValue<MassnahmezielViewModel?>(); set => SetValue(value); }

	public OrderTypeViewModelBase? OrderTypeDependent { get => GetValue<OrderTypeViewModelBase?>(); set => SetValue(value); }

	internal void EvaluateOrderTypeDependentViewModel(Teilnahmeverlauf ActiveRegistration)
	{
		// The order type comes from the Auftrag type code; both AsA flex variants share one view
		// model, and every unlisted type falls back to SonstigeViewModel.
		switch (AufträgeManager.GetOrderTypeEnum(ActiveRegistration.Auftrag.Typ.Kuerzel))
		{
			case Auftragstyp.AsA_Flex_Nicht_Anerkannte_Vorphase:
				OrderTypeDependent = new AsaFlexVorphaseViewModel();
				return;
			case Auftragstyp.AsA_Flex:
			case Auftragstyp.NQ_AsA_flex:
				OrderTypeDependent = new AsaFlexViewModel();
				return;
			case Auftragstyp.Startklar:
				OrderTypeDependent = new StartklarViewModel();
				return;
			default:
				OrderTypeDependent = new SonstigeViewModel();
				return;
		}
	}

	public override async void LoadData(LoadEventMessage data)
	{
		SetBusy("Qualifizierungsziel wird abgerufen...");
		await LoadDataAsync(data);
		ClearBusy();
	}

	private async Task LoadDataAsync(LoadEventMessage parameter)
	{
		int tnId;

		await using (var db = ConnectionManager.NewDataContext("LoadDataAsync"))
		{
			var ActiveRegistration = MainModule.TeilnehmerOperations.GetActiveRegistration();
			tnId = ActiveRegistration.ID;
			EvaluateOrderTypeDependentViewModel(ActiveRegistration);

			// Read without tracking; SingleOrDefaultAsync throws if the registration has more than
			// one undeleted record.
			var dbItem = await db.Massnahmeziele.AsNoTracking().SingleOrDefaultAsync(x => x.TeilnahmeverlaufID == tnId && !x.TechDaten.Geloescht);

			if (dbItem == null)
			{
				dbItem = await CreateNewItem(tnId, db);
			}

			Data = new MassnahmezielViewModel(dbItem);
		}
	}

	private async Task<Massnahmeziele> CreateNewItem(int tnId, QlDataContext db)
	{
		var data = new Massnahmeziele() { TeilnahmeverlaufID = tnId };

		// FolgeVonID is read from the active registration again, and its undeleted record supplies
		// Ziel, Foerderbedarf, HSAvorgesehen and KomplexerFoerderbedarf.
		var folgeTnId = MainModule.TeilnehmerOperations.GetActiveRegistration().FolgeVonID;

		if (folgeTnId != null)
		{
			var folgeItem = await db.Massnahmeziele.AsNoTracking().SingleOrDefaultAsync(x => x.TeilnahmeverlaufID == folgeTnId && !x.TechDaten.Geloescht);

			if (folgeItem != null)
			{
				data.Foerderbedarf = folgeItem.Foerderbedarf;
				data.HSAvorgesehen = folgeItem.HSAvorgesehen;
				data.KomplexerFoerderbedarf = folgeItem.KomplexerFoerderbedarf;
				data.Ziel = folgeItem.Ziel;
			}
		}

		db.Massnahmeziele.Add(data);
		// Saved immediately, so just opening the page for a registration without a record stores a
		// new one.
		await db.SaveChangesAsync();
		return data;
	}

	public override bool LoadDataRequested(LoadEventMessage data) => true;

	public override bool SaveDataRequested(SaveEventMessage data) => true;

	public override bool SaveData(SaveEventMessage data)
	{
		// Blocks until the update finishes and returns its result, which is false after a failed
		// save is cancelled; Data must already be loaded.
		return AsyncHelper.RunSync(() => Data!.UpdateItemAsync());
	}
}
