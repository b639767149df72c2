/*
 * Keeps the site assignments of one person (PersonenFirmenadressenReg rows) for a tab of the
 * person page. LoadData reads the person's non-deleted assignments into StandorteList and picks a
 * company by person type, whose addresses fill FreieStandorte, the addresses still free to assign.
 * AddItem, DeleteItem, EditItem and SetKaStandort change only the in-memory list, and deletions of
 * stored rows wait in ZugehoerigkeitenToDelete. SaveData then writes deletions, updates and
 * inserts through one context. LoadData has to run before AddItem or DeleteItem, because both
 * change FreieStandorte.
 */
using Priletra.ai.Desktop.Domain;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.Stammdaten.ViewModels.Editing;
using Priletra.life.Managers.Permissions;
using Priletra.life.Identity;

namespace Priletra.life.Content.Stammdaten;

/// <summary>
/// Ansicht "Standortzugehörigkeiten" (Register-Tab von SdPersonPage)
/// </summary>
public class StandortZugehoerigkeitenViewModel : NavigationAwareDataViewModelBase
{
	/// <summary>
	/// ViewPermissionId is the id passed to PermissionManager.ProtectView with write access when
	/// the "Add" action runs.
	/// </summary>
	public const string ViewPermissionId = "7C5734FA-B7EC-4C3D-8435-D33FFFBC189A";
	public const string SetKaPermissionId = "0AEE9B28-2782-45C5-A4B1-DFE756CEDA0C";

	#region Konstanten

	private const string EditDialogName = "EditStandortZugehoerigkeitDialog";
	/// <summary>
	/// Both the add and the edit dialog use these two buttons, and their callers go on only when
	/// the result Id is MessageResult.OK.
	/// </summary>
	private static readonly UICommand[] DialogCommands =
	[
		new UICommand
		{
			Id = MessageResult.OK,
			Caption = Strings.ButtonTextSaveAndClose,
			IsCancel = false,
			IsDefault = true
		},
		new UICommand
		{
			Id = MessageResult.Cancel,
			Caption = Strings.ButtonTextCancelAndDiscard,
			IsCancel = true,
			IsDefault = false
		}
	];
	#endregion

	#region Felder

	/// <summary>
	/// Taken from the navigation parameter in LoadData and used for every query and as PersonID of
	/// newly inserted rows.
	/// </summary>
	private int PersonId;

	/// <summary>
	/// Addresses of Standorte that no non-deleted item in StandorteList references yet. AddItem
	/// removes the chosen address and DeleteItem gives it back.
	/// </summary>
	private List<FirmenAdressen> FreieStandorte;
	/// <summary>
	/// Addresses of the company in FirmaID, ordered by Anzeigename. Set to null whenever FirmaID
	/// changes or the person is missing.
	/// </summary>
	private IEnumerable<FirmenAdressen> Standorte;
	
	private int? FirmaID;

	/// <summary>
	/// Only assignments with a database ID land here, and SaveData marks them deleted before it
	/// clears this list.
	/// </summary>
	private readonly List<StandortzugehoerigkeitViewModel> ZugehoerigkeitenToDelete = new();
	#endregion

	#region Konstruktor
	public StandortZugehoerigkeitenViewModel()
	{
		StandorteList = new ObservableCollection<StandortzugehoerigkeitViewModel>();

		ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
	}
	#endregion

	#region Properties
	public ObservableCollection<StandortzugehoerigkeitViewModel> StandorteList
	{
		get => GetValue<ObservableCollection<StandortzugehoerigkeitViewModel>>();
		private set => SetValue(value);
	}

	/// <summary>
	/// Throws InvalidCastException if the navigation view model is not an SdPersonPageViewModel.
	/// </summary>
	public SdPersonPageViewModel ParentVm => (SdPersonPageViewModel)NavigationViewModel;
	#endregion

	#region Command-Properties
	/// <summary>
	/// Command zum Löschen der Verknüpfung der Person mit einem Standort
	/// </summary>
	public RelayCommand<StandortzugehoerigkeitViewModel> DeleteItemCommand
	{
		get => GetValue<RelayCommand<StandortzugehoerigkeitViewModel>>();
		set => SetValue(value);
	}

	public RelayCommand AddItemCommand 
	{ 
		get => GetValue<RelayCommand>(); 
		set => SetValue(value); 
	}

	/// <summary>
	/// Command zum Festlegen des Standortes als Korrespondenzanschrift
	/// </summary>
	public RelayCommand<StandortzugehoerigkeitViewModel> SetKaCommand
	{
		get => GetValue<RelayCommand<StandortzugehoerigkeitViewModel>>();
		set => SetValue(value);
	}

	/// <summary>
	/// Command zum Bearbeiten einer bereits vorhandenen Standortzugehörigkeit
	/// </summary>
	public RelayCommand<StandortzugehoerigkeitViewModel> EditItemCommand
	{
		get => GetValue<RelayCommand<StandortzugehoerigkeitViewModel>>();
		set => SetValue(value);
	}

	/// <summary>
	/// Command zum Ausführen von Aktionen, welche z.B. über die Navi-Leiste aufgerufen werden,
	/// wie "Neu", "Speichern" usw.
	/// </summary>
	public RelayCommand<string> ActionCommand
	{
		get => GetValue<RelayCommand<string>>();
		set => SetValue(value);
	}
	#endregion



	#region Methoden
	public override bool LoadDataRequested(LoadEventMessage data)
	{
		return true;
	}

	public override void LoadData(LoadEventMessage data)
	{
		SetBusy("Standortzugehörigkeiten werden abgerufen...");

		// Throws InvalidCastException if the navigation parameter is not a
		// StammdatenViewParamsBase.
		var navParam = (StammdatenViewParamsBase)NavigationParameter;
		PersonId = navParam.PersonId;

		LoadDataAsync();

		ClearBusy();
	}

	private async void LoadDataAsync()
	{
		await using var ctx = ConnectionManager.NewDataContext();

		var person = await ctx.PersonenBase.AsNoTracking().FirstOrDefaultAsync(x => x.ID == PersonId);
		// Includes Firmenadresse so each item can show the address Anzeigename, and soft-deleted
		// rows are filtered out.
		var persAdr = await ctx.PersonenFirmenadressenReg.AsNoTracking().Include("Firmenadresse")
			.Where(x => x.PersonID == PersonId && !x.TechDaten.Geloescht).ToArrayAsync();
		
		StandorteList = new ObservableCollection<StandortzugehoerigkeitViewModel>(
			persAdr.Select(x => new StandortzugehoerigkeitViewModel(x, this)));

		// Chooses the company: a contact person uses KontakteId, a Mitarbeiter uses MandantID, any
		// other person uses IdentityManager.ClientId. If no person is found, no company is chosen
		// and FreieStandorte becomes null.
		if (person is null)
		{
			FirmaID = null;
			Standorte = null;
		}
		else if (person is KontakteAnsprechpartner ansprechpartner)
		{
			if (!FirmaID.HasValue || FirmaID.Value != ansprechpartner.KontakteId)
			{
				FirmaID = ansprechpartner.KontakteId;
				Standorte = null;
			}
		}
		else if (person is Mitarbeiter mitarbeiter)
		{
            if (!FirmaID.HasValue || FirmaID.Value != mitarbeiter.MandantID)
            {
                FirmaID = mitarbeiter.MandantID;
                Standorte = null;
            }
        }
        else if (!FirmaID.HasValue || FirmaID.Value != IdentityManager.ClientId)
        {
			FirmaID = IdentityManager.ClientId;
			Standorte = null;
		}
		
		if (!StandorteList.Any())
		{
			var alreadyMapped = await ctx.PersonenFirmenadressenReg.AsNoTracking()
				.Where(x => !x.TechDaten.Geloescht && x.PersonID == PersonId).Select(r => new
					{ r, r.Firmenadresse, r.Firmenadresse.Firma }).ToArrayAsync(); //alle bereits verknüpften
		}
        // Loads only non-deleted addresses, and only when a company was chosen above.
        if (FirmaID.HasValue)
			Standorte = ctx.FirmenAdressen.AsNoTracking()
				.Where(x => x.FirmaId == FirmaID.Value && !x.TechDaten.Geloescht)
				.OrderBy(x => x.Anzeigename).ToArray();
		// For example, with addresses 1, 2, 3 and one item whose FirmenadresseID is 2, the free
		// addresses are 1 and 3.
		FreieStandorte = Standorte?.Where(x => !StandorteList.Any(r => r.FirmenadresseID == x.ID && !r.TechDaten.Geloescht)).ToList();
	}
	#endregion

	#region Speichern
	
	public override bool SaveDataRequested(SaveEventMessage data) => true;
	/// <summary>
	/// Marks deletions first, then updates stored items and inserts new ones, and commits
	/// everything in one SaveChanges call.
	/// </summary>
	public override bool SaveData(SaveEventMessage data)
	{
		using var ctx = ConnectionManager.NewDataContext();

		//Zuerst alle Löschungen vornehmen
		foreach (var item in ZugehoerigkeitenToDelete.ToArray())
		{
			// Loads the tracked row and marks it deleted, so SaveChanges writes a soft delete
			// instead of removing the row.
			ctx.PersonenFirmenadressenReg.FirstOrDefault(x => x.ID == item.ID).TechDaten.DeletedNow();
		}
		ZugehoerigkeitenToDelete.Clear();

		//ggf. im Anschluss Standorte neu laden -> Abfrage VOR der Speicherung:
		bool reloadStandorte = StandorteList.Any(x => x.ID == 0);


		// An item with ID 0 has never been stored, so it is inserted. Any other item updates its
		// existing row.
		foreach (var item in StandorteList.ToArray())
		{
			if (item.ID != 0) //update
			{
				// The row is loaded with tracking, so the values written by WriteValues are
				// detected and saved.
				var person = ctx.PersonenFirmenadressenReg.FirstOrDefault(x => x.ID == item.ID);
				item.WriteValues(person);
			}
			else//Add
			{
				var reg = new PersonenFirmenadressenReg();
				item.WriteValues(reg);
				// PersonId is set after WriteValues, so the new row always belongs to the current
				// person.
				reg.PersonID = PersonId;
				ctx.PersonenFirmenadressenReg.Add(reg);
			}
		}

		try
		{
			ctx.SaveChanges();

			// Reloading rebuilds StandorteList from the stored rows, so the new assignments show
			// their database IDs.
			if (reloadStandorte)
			{
				LoadDataAsync();
			}

			return true;
		}
		catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
		{
			// Rethrows the inner database exception so the caller sees the real error. If there is
			// none, the retry exception itself is rethrown.
			if (ex.InnerException != null)
				throw ex.InnerException;
			throw;
		}
		catch
		{
			throw;
		}
	}
	#endregion

	#region Handler
	private void ActionCommandExecuted(string actionName)
	{
		// Only the "Add" action is handled, and AddItem runs through ProtectView with the write
		// access level.
		if (actionName == "Add")
			PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, ParentVm, AddItem);
	}
	#endregion

	#region Actions
	/// <summary>
	/// Setzt den Standort als Korrespondenzanschrift
	/// </summary>
	public void SetKaStandort(StandortzugehoerigkeitViewModel standort)
	{
		if (Msg.Show("Standortzugehörigkeiten", "Als Korrespondenzanschrift verwenden?", $"Möchten Sie die ausgewählte Standortzugehörigkeit ({standort.Firmenadresse.Anzeigename}) wirklich als Korrespondenzanschrift verwenden?", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes) return;
		// The question comes first, and an item that is already the correspondence address is left
		// as it is.
		if (standort.IstKorrespondenzanschrift) return;

		// Clears the flag on all other items, so at most one item is the correspondence address.
		// The change is stored on the next SaveData.
		foreach (var item in StandorteList.Where(x => x.IstKorrespondenzanschrift).ToArray())
			item.IstKorrespondenzanschrift = false;

		standort.IstKorrespondenzanschrift = true;
	}

	/// <summary>
	/// Fügt eine Zuweisung zu einem Standort ein.
	/// </summary>
	public async void AddItem()
	{
		// The dialog offers only the free addresses and lets the user pick one.
		var vm = new EditStandortEditViewModel(FreieStandorte, allowSelectStandort: true);
		if (GetDialogService(EditDialogName).ShowDialog(DialogCommands, "Standort zuweisen", vm).Id is not
		    MessageResult.OK)
			return;

		//befüllen
		var reg = new PersonenFirmenadressenReg 
		{ 			
			IstKorrespondenzanschrift = !StandorteList.Any(),
			FirmenadresseID = vm.SelectedStandortId,
			Bemerkungen = vm.Bemerkungen,
			PersonID = PersonId
		};

		await using var ctx = ConnectionManager.NewDataContext();
		
		// Loads the chosen address, whose Anzeigename the confirmation texts of this view show.
		reg.Firmenadresse = await ctx.FirmenAdressen.AsNoTracking().FirstOrDefaultAsync(x => x.ID == reg.FirmenadresseID);

		// The new item has ID 0, so SaveData inserts it. The initializer makes it the
		// correspondence address only when the list was empty.
		StandorteList.Add(new StandortzugehoerigkeitViewModel(reg, this));
		// Removes the chosen address from the free list, so it cannot be assigned twice.
		var index = FreieStandorte.FindIndex(x => x.ID == vm.SelectedStandortId);
		FreieStandorte.RemoveAt(index);
	}

	/// <summary>
	/// Löscht eine Standortzuweisung.
	/// </summary>
	public void DeleteItem(StandortzugehoerigkeitViewModel item)
	{
		if (Msg.Show("Standortzugehörigkeiten", "Standortzugehörigkeit entfernen?", $"Möchten Sie die ausgewählte Standortzugehörigkeit ({item.Firmenadresse.Anzeigename}) wirklich entfernen?", MsgButtons.YesNo, MsgIcons.Delete) != MsgResult.Yes) return;

		// The item is marked deleted before the new correspondence address is picked, so the
		// search below skips it while it is still in the list.
		item.TechDaten.DeletedNow();
		if (item.IstKorrespondenzanschrift)
		{
			// Korrespondenzanschrift neu bestimmen
			var firstItem = StandorteList.FirstOrDefault(x => x.TechDaten.Geloescht == false);
			if (firstItem != null)
			{
				firstItem.IstKorrespondenzanschrift = true;
			}
		}
		// Unsaved items (ID 0) are simply dropped, and only stored rows need a delete on save.
		if (item.ID != 0) //einen vorhandenen Standort "merken"
			ZugehoerigkeitenToDelete.Add(item);
		StandorteList.Remove(item);
		// The address can now be assigned again.
		FreieStandorte.Add(item.Firmenadresse);
	}

	public void EditItem(StandortzugehoerigkeitViewModel item)
	{
		// The dialog offers only the current address without selection, so only Bemerkungen can
		// change, and only that value is copied back.
		var vm = new EditStandortEditViewModel(new List<FirmenAdressen> { item.Firmenadresse });
		vm.SelectedStandortId = item.FirmenadresseID;
		vm.Bemerkungen = item.Bemerkungen;
		if (GetDialogService(EditDialogName).ShowDialog(DialogCommands, "Standortzuweisung bearbeiten", vm).Id is not
		    MessageResult.OK) return;

		item.Bemerkungen = vm.Bemerkungen;
	}
	#endregion
}
