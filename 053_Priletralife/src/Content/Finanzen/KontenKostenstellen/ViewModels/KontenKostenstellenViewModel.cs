/*
 * Hosts the accounts and cost-centre section: a hamburger menu with four sub-pages, an action menu
 * for fiscal-year handling, and print calls passed on to whichever sub-page is current. The
 * selected fiscal year is read from the shared info pane. Its chart of accounts is loaded on start
 * and whenever the booking manager reports a change of the current year. A year changeover copies
 * the current year's accounts, cost centres, BWAs and balance configurations into a new year
 * inside one transaction. Deletion marks the year, its BWAs and their entries as deleted. A
 * successful add and every finished delete ask the booking manager to reinitialize its fiscal
 * years.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Finanzen.Buchhaltung.Models;
using Priletra.life.Content.Finanzen.Buchhaltung.ViewModels;
using Priletra.life.Content.Finanzen.KontenKostenstellen.Models;
using Priletra.life.Content.Finanzen.KontenKostenstellen.Views;
using Priletra.life.Content.Finanzen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Content.StartApplication;
using Priletra.life.data;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Panels;
using Priletra.life.Printing;
using Priletra.life.Reporting.Printing;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.CustomEventArgs;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using DevExpress.Mvvm;
using Priletra.Navigator;
using Raldero.Infrastructure.ActionMenu;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

/// <summary>
/// Parent view model of the section; the child view models built in InitializeMenuItems receive
/// this instance, and its selected year, headers and print members sit above whichever child is
/// current.
/// </summary>
public class KontenKostenstellenViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu, ISupportPrinting
{
	/// <summary>
	/// Command parameter strings for ActionCommand; ActionCommandExecuted routes on these exact
	/// values, so menu items and the dialog's delete button must pass one of them.
	/// </summary>
	public const string AddWJCommand = "ADDWJ";
	public const string EditWJCommand = "EDITWJ";
	public const string DelWJCommand = "DELWJ";

	public KontenKostenstellenViewModel()
	{
		// The command has to exist before Initialize runs, because the menu and dialog items built
		// later bind to it.
		ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
		Initialize();
	}

	private void Initialize()
	{
		var items = InitializeMenuItems();
		var result = new ObservableCollection<IHamburgerMenuItem>();
		foreach (var item in items)
		{
			result.Add(item);
		}

		HamburgerMenuItems = result;
		// Subscribes for the lifetime of the booking manager's subscription list; every later
		// change of the current fiscal year runs SelectedWirtschaftsjahrChanged.
		BookingManager.GetInstance().SubscribeCurrentFiscalYearChanged(SelectedWirtschaftsjahrChanged);
	}

	public ICommand ActionCommand { get; }

	/// <summary>
	/// Add and edit are async void and are started without waiting; only delete is awaited. Unknown
	/// parameter strings fall through the switch and do nothing.
	/// </summary>
	private async void ActionCommandExecuted(string text)
	{
		switch (text)
		{
			case AddWJCommand:
				AddWirtschaftsJahrAsync();
				break;
			case EditWJCommand:
				EditWirtschaftsJahrAsync();
				break;
			case DelWJCommand:
				await DeleteWirtschaftsJahrAsync();
				break;
		}
	}

	#region -- HEADERS --

	public string Header => SelectedWirtschaftsjahr is not null
		? SelectedWirtschaftsjahr.KontenrahmenKurzbezeichnung
		: "Kein Wirtschaftsjahr ausgewählt";

	/// <summary>
	/// Needs both period bounds of a selected year to be set; the ! operators throw if Von or Bis
	/// is null.
	/// </summary>
	public string FullHeader => SelectedWirtschaftsjahr is not null
		? SelectedWirtschaftsjahr.Zeitraum.Von!.Value.ToShortDateString() + " - " + SelectedWirtschaftsjahr.Zeitraum.Bis!.Value.ToShortDateString()
		: "Kein Wirtschaftsjahr ausgewählt";

	#endregion

	#region -- Selection --

	/// <summary>
	/// Not cached: each read goes to the info pane, so the value follows any selection made there.
	/// </summary>
	public WirtschaftsJahrViewModel? SelectedWirtschaftsjahr => CurrentFiscalYearInfoPane.ViewModel.SelectedFiscalYear;

	private async void SelectedWirtschaftsjahrChanged(object? sender, PropertyValueChangedEventArgs e)
	{
		// Ignores year changes while another page is shown in the frame, so only the visible
		// section reloads its chart.
		if (PageFrame.Manager.CurrentFrame.CurrentPage.GetType() != typeof(KontenKostenstellenPage)) return;
		SetBusy("Wirtschaftsjahr wird vorbereitet...");
		await LoadKontenrahmenplanAsync();
		ClearBusy();
		// Tells the current sub-page to reload with reason Filter after the new chart is attached,
		// so it reads data for the new year.
		GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Filter));
		RaisePropertiesChanged(nameof(Header), nameof(FullHeader));
	}

	#endregion

	#region -- Initialization --

	/// <summary>
	/// Entry point on start. Without a selected year, even after offering the wizard, the user is
	/// sent back to the start page and nothing is loaded.
	/// </summary>
	public async void StartLoadData()
	{
		await EnsureWirtschaftsjahrIsCreated();

		if (SelectedWirtschaftsjahr is null)
		{
			MainModule.NavigateTo(typeof(StartPage), [], "Startseite", false, null);
			return;
		}

		SetBusy("Ansicht wird vorbereitet...");

		await LoadKontenrahmenplanAsync();

		// Keeps an existing selection on a repeated load and only picks the first menu item the
		// first time.
		HamburgerMenuSelectedItem ??= HamburgerMenuItems.FirstOrDefault();

		ClearBusy();
		RaisePropertiesChanged(nameof(Header), nameof(FullHeader));
	}

	private async Task EnsureWirtschaftsjahrIsCreated()
	{
		if (SelectedWirtschaftsjahr is not null)
			return;

		// Declining returns with SelectedWirtschaftsjahr still null, which makes StartLoadData
		// navigate away.
		if (Msg.Show("Konten und Kostenstellen", "Kein Wirtschaftsjahr vorhanden",
			"Für diesen Bereich ist es von nöten, dass ein Wirtschaftsjahr angelegt und ausgewählt ist." +
			"<br/><br/>" +
			"Möchten Sie ein neues Wirtschaftsjahr anlegen?",
			MsgButtons.YesNo, MsgIcons.Info, MsgResult.No) == MsgResult.No)
			return;

		var wizard = new JahreswechselWizardWindow();
		var result = wizard.ShowDialog(false);
		if (result is not true)
			return;

		SetBusy("Warte auf die Erstellung des Wirtschaftsjahres...");

		// Polls once per Task.Yield until the booking manager lists at least one fiscal year, so
		// the wizard's work shows up before loading goes on.
		while (!BookingManager.GetInstance().DbFiscalYears.Any())
			await Task.Yield();

		ClearBusy();
	}

	/// <summary>
	/// Needs a selected year. SingleAsync throws unless exactly one chart matches its
	/// KontenrahmenID. The chart is loaded untracked with its accounts and replaces the year's
	/// Standardkontenrahmen.
	/// </summary>
	private async Task LoadKontenrahmenplanAsync()
	{
		await using var db = ConnectionManager.NewDataContext();
		var kontenrahmen = await db.Standardkontenrahmen.AsNoTracking().Include(x => x.Konten).SingleAsync(x => x.ID == SelectedWirtschaftsjahr!.KontenrahmenID);
		SelectedWirtschaftsjahr!.Standardkontenrahmen = kontenrahmen;
	}

	#endregion

	#region ISupportsActionMenu implementation

	/// <summary>
	/// Rebuilt on every read, so the appended part always reflects the currently selected sub-page.
	/// </summary>
	public ActionItemBase[] ActionMenuItems => GetActionMenu();

	public ActionItemBase[] ContextMenuItems => [];

	public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; } = null!;

	private ActionItemBase[] GetActionMenu()
	{
		// Deletion is not offered here; it is reached through the delete button of the edit
		// dialog.
		var res = new List<ActionItemBase>
		{
			new ActionSeparatorItem(),
			new ActionItem("Jahreswechsel durchführen", ActionIcons.Custom4)
			{
				Command = ActionCommand,
				CommandParameter = AddWJCommand
			},
			new ActionItem("Wirtschaftsjahr bearbeiten", ActionIcons.Custom5)
			{
				Command = ActionCommand,
				CommandParameter = EditWJCommand
			}
		};

		// When the selected menu item's view model has its own action menu, its items follow after
		// a separator, e.g. base items plus three child items gives six entries.
		if (HamburgerMenuSelectedItem is NavigationItem navItem && navItem.NavigationTargetParameter is ISupportsActionMenu supportedNavigationTarget)
			return [..res, new ActionSeparatorItem(), ..supportedNavigationTarget.ActionMenuItems];

		return [..res];
	}

	/// <summary>
	/// Edits the selected year in a dialog after a permission check.
	/// </summary>
	private async void EditWirtschaftsJahrAsync()
	{
		if (!PermissionManager.ProtectCommand("A5A0F3A1-C0CC-427D-B6AB-6CF3C4240CE2", "6A2C0ADD-5299-4190-B602-C612F30F7A76"))
			return;

		var retry = false;
		var dialog = GetDialogService("EditWirtschaftsJahrDialog");
		var vm = new WirtschaftsJahrEditViewModel(SelectedWirtschaftsjahr);

		var okCommand = new UICommand { Id = MessageResult.OK, Caption = "Spei_chern", IsCancel = false, IsDefault = true };
		var cancelCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
		var deleteCommand = new GlyphUiCommand("trash-small")
		{
			Caption = "Wirtschaftsjahr löschen",
			IsCancel = false,
			IsDefault = false,
			Tag = new DxDialogCommandViewModel("QlRedDark", "trash-small"),
			AllowCloseWindow = true,
			Command = new RelayCommand<string>(() => ActionCommandExecuted(DelWJCommand))
		};

		do
		{
			try
			{
				// Any result other than OK, including closing via delete, ends the edit without
				// running UpdateItemAsync.
				if (dialog.ShowDialog([okCommand, cancelCommand, deleteCommand], "Wirtschaftsjahr bearbeiten", vm)?.Id is not MessageResult.OK)
				{
					// Undoes edits made in the dialog so the shared year view model keeps its
					// stored values after cancel or delete.
					vm.Data.RestoreOriginalValues();
					break;
				}

				if (await vm.Data.UpdateItemAsync())
					break;
			}
			catch (Exception ex)
			{
				// retry keeps its last value, so after a retried exception a false result from
				// UpdateItemAsync shows the dialog again, while on a first pass it ends the loop.
				retry = Msg.Show("Konten und Kostenstellen", "Fehler beim Speichern",
					"Leider trat ein Fehler beim Speichern auf.<br />" +
					"Die Fehleranalyse hilft evtl. bei der Ursachenfindung. " +
					"Anderenfalls wenden Sie sich an Ihren Administrator " +
					"oder übermitteln Sie diesen Fehler an den Support.",
					MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
			}
		} while (retry);
	}

	/// <summary>
	/// Order: permission, in-use check, confirmation, then soft deletion with retry. The fiscal
	/// years are reinitialized afterwards even if the user cancels a failed retry.
	/// </summary>
	private async Task DeleteWirtschaftsJahrAsync()
	{
		if (!PermissionManager.ProtectCommand("A5A0F3A1-C0CC-427D-B6AB-6CF3C4240CE2", "F9EFD555-A243-42DC-AB68-26BBE726E8F4"))
			return;

		// Captured before the awaits so the messages and the query use the year that was selected
		// when deletion began.
		var Wj = SelectedWirtschaftsjahr!;

		if (await CheckIfWirtschaftsJahrIsInUseAsync())
		{
			Msg.Show("Konten und Kostenstellen", "Wirtschaftsjahr löschen",
				"Das von Ihnen gewählte Wirtschaftsjahr darf nicht gelöscht werden, da es bereits bebucht wurde." +
				"<br /><br />" +
				"Sollten Sie dennoch vorhaben das Wirtschaftsjahr zu löschen, entfernen Sie sämtliche Buchungen, Kostenstellen sowie Konten." +
				"<br /><br />" +
				"Der Vorgang wird abgebrochen.",
				MsgButtons.OK, MsgIcons.None, MsgResult.None
			);

			return;
		}

		if (Msg.Show("Konten und Kostenstellen",
				$"Wollen Sie das Wirtschaftsjahr {Wj.Bezeichnung} wirklich löschen?",
				$"Durch das Bestätigen dieser Meldung wird das Wirtschaftsjahr <b>\"{Wj.Bezeichnung}\" gelöscht</b>." +
				$"<br />Durch das Löschen stehen viele Finanzfunktionen für das Jahr \"{Wj.Bezeichnung}\" nicht mehr zur Verfügung." +
				$"<br />Dies sollte nur gemacht werden, wenn es sich um Fehlerbehebung handelt. Normalerweise ist das Löschen eines Wirtschaftsjahres weder erforderlich noch sinnvoll." +
				"<br />Dieser Vorgang ist irreversibel und hat weitreichende Konsequenzen." +
				"<br /><br /><b>Sind Sie sich absolut sicher?</b>",
				MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) != MsgResult.Yes)
			return;

		SetBusy($"Das Wirtschaftsjahr {Wj.Bezeichnung} wird gelöscht...");

		var retry = false;
		do
		{
			try
			{
				await using var db = ConnectionManager.NewDataContext();
				// The query and save run on a pool thread through the context created above.
				await Task.Run(async () =>
				{
					var wj = await db.Wirtschaftsjahre.WhereNotDeleted().Where(wj => wj.ID == Wj.Id).Include(wj => wj.BWA).ThenInclude(bwa => bwa.Eintraege).AsSplitQuery().SingleAsync(wj => wj.ID == Wj.Id);
					if (wj is null)
						return;

					wj.BWA.ForEach(bwa =>
					{
						// Entries are marked before their BWA and the BWAs before the year; all
						// marks are written by the single SaveChangesAsync.
						bwa.Eintraege.ForEach(eintrag => eintrag.TechDaten.DeletedNow());
						bwa.TechDaten.DeletedNow();
					});

					wj.TechDaten.DeletedNow();

					await db.SaveChangesAsync();
				});
			}
			catch (Exception ex)
			{
				Log.Info($"{typeof(KontenKostenstellenPage)}::DeleteWirtschaftsJahrAsync: {ex.Message}");
				retry = Msg.Show("Konten und Kostenstellen", "Fehler beim Löschen",
					"Leider trat ein Fehler beim Löschen auf.<br />" +
					"Die Fehleranalyse hilft evtl. bei der Ursachenfindung. " +
					"Anderenfalls wenden Sie sich an Ihren Administrator " +
					"oder übermitteln Sie diesen Fehler an den Support.",
					MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
			}
		} while (retry);

		await BookingManager.GetInstance().ReinitializeFiscalYearsAsync();

		ClearBusy();
	}

	/// <summary>
	/// Counts only rows not marked as deleted. Any booking, budget or booking batch blocks
	/// deletion, as do two or more BWAs; a year with exactly one BWA still passes.
	/// </summary>
	private async Task<bool> CheckIfWirtschaftsJahrIsInUseAsync()
	{
		await using var db = ConnectionManager.NewDataContext();
		var wj = await db.Wirtschaftsjahre
			.AsNoTracking()
			.Where(x => x.ID == SelectedWirtschaftsjahr!.Id)
			.Include(x => x.BWA)
			.Include(x => x.SummenSaldenKonfigs)
			.Include(x => x.Buchungen)
			.Include(x => x.Buchungsstapel)
			.Include(x => x.Haushalt)
			.FirstOrDefaultAsync();

		if (wj!.Buchungen.Count(b => !b.TechDaten.Geloescht) > 0 ||
			wj.Haushalt.Count(h => !h.TechDaten.Geloescht) > 0 ||
			wj.Buchungsstapel.Count(b => !b.TechDaten.Geloescht) > 0 ||
			wj.BWA.Count(bwa => !bwa.TechDaten.Geloescht) > 1)
			return true;

		return false;
	}

	/// <summary>
	/// If the client has no undeleted year, the wizard creates the first one; otherwise a
	/// changeover based on the selected year runs. A cancelled wizard or a null changeover result
	/// returns before the reinitialization.
	/// </summary>
	private async void AddWirtschaftsJahrAsync()
	{
		if (!PermissionManager.ProtectCommand("A5A0F3A1-C0CC-427D-B6AB-6CF3C4240CE2", "7D65F157-9A46-45F9-95C8-21D935E91E23"))
			return;

		await using var db = ConnectionManager.NewDataContext();
		// Wenn noch kein Wirtschaftsjahr angelegt wurde, muss ein neues angelegt werden
		if (!db.Wirtschaftsjahre.Any(wj => wj.MandantID == IdentityManager.ClientId && !wj.TechDaten.Geloescht))
		{
			var wizard = new JahreswechselWizardWindow();
			var result = wizard.ShowDialog(false);
			if (result is not true)
				return;
		}
		// Wirtschaftsjahr kann angelegt werden
		else if (await JahreswechselWJAnlegen() is null)
		{
			return;
		}

		await BookingManager.GetInstance().ReinitializeFiscalYearsAsync();
	}

	/// <summary>
	/// Builds the following year from the selected one and copies its setup into it. Returns the
	/// saved year, or null when the dialog is cancelled or saving ends without a commit.
	/// </summary>
	private async Task<Wirtschaftsjahre?> JahreswechselWJAnlegen()
	{
		var newWJ = new Wirtschaftsjahre()
		{
			Bezeichnung = (int.Parse(SelectedWirtschaftsjahr!.Bezeichnung) + 1).ToString(),
			KontenrahmenID = SelectedWirtschaftsjahr.KontenrahmenID,
			LängeSachkonten = SelectedWirtschaftsjahr.Sachkontenlaenge,
			MandantID = IdentityManager.ClientId,
			SammelkontoDebitoren = SelectedWirtschaftsjahr.SammelkontoDebitoren,
			SammelkontoKreditoren = SelectedWirtschaftsjahr.SammelkontoKreditoren,
			WKZ = SelectedWirtschaftsjahr.WKZ,
			Zeitraum = new()
			{
				Von = SelectedWirtschaftsjahr.Zeitraum.Bis!.Value.AddDays(1),
				Bis = SelectedWirtschaftsjahr.Zeitraum.Bis!.Value.AddYears(1)
			},
		};

		var dialog = GetDialogService("EditWirtschaftsJahrDialog");
		var vm = new WirtschaftsJahrEditViewModel(new WirtschaftsJahrViewModel(newWJ)) { CanBeDeleted = false };

		while (true)
		{
			if (dialog.ShowDialog(MessageButton.OKCancel, "Jahreswechsel durchführen", vm) == MessageResult.Cancel)
				return null;

			// Two periods overlap when the stored end is not before the new start and the stored
			// start is not after the new end, e.g. stored 01.07.2024–30.06.2025 clashes with new
			// 01.01.2024–31.12.2024. The check uses newWJ's period.
			if (await WirtschaftsjahrIsAlreadyInDB(wj => !wj.TechDaten.Geloescht
												   && wj.MandantID == IdentityManager.ClientId
												   && wj.Zeitraum.Bis >= newWJ.Zeitraum.Von
												   && wj.Zeitraum.Von <= newWJ.Zeitraum.Bis))
			{
				Msg.Show("Konten und Kostenstellen",
					"Wirtschaftsjahr kann nicht angelegt werden",
					"Der von Ihnen angegebene Zeitraum wurde schon in einem anderen Wirtschaftsjahr verwendet." +
					" Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.",
					MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
				// Shows the same dialog again so the user can change the period or cancel.
				continue;
			}

			break;
		}

		// The source data is read only after the dialog is accepted, so a cancelled changeover
		// touches no setup rows.
		var oldData = await GetOldDataFromWJ(SelectedWirtschaftsjahr.Id);

		// Only the listed fields are copied; keys and year links are left out so the copies are
		// inserted as new rows for the new year.
		var konten = await Task.Run(() => oldData.Konten.Select(Ko => new Konten
		{
			Beschriftung = Ko.Beschriftung,
			Konto = Ko.Konto,
			Kontoart = Ko.Kontoart,
			Funktion = Ko.Funktion,
			Zusatzfunktion = Ko.Zusatzfunktion,
			HFTyp = Ko.HFTyp,
			FE = Ko.FE,
			Kontenzweck = Ko.Kontenzweck,
			IndividuelleBeschriftung = Ko.IndividuelleBeschriftung,
			BUSchluessel = Ko.BUSchluessel,
			SteuerartID = Ko.SteuerartID,
		}).ToList());

		var Kostenstellen = await Task.Run(() => oldData.Kostenstellen.Select(Ks => new Kostenstellen
		{
			Bezeichnung = Ks.Bezeichnung,
			KostNr = Ks.KostNr,
			Kurzbezeichnung = Ks.Kurzbezeichnung
		}).ToList());

		var BWAs = await Task.Run(() => oldData.BWAs.Select(EinzelBWA => new KontenBWA
		{
			Bezeichnung = EinzelBWA.Bezeichnung,
			Eintraege = EinzelBWA.Eintraege.Select(EinzelBWAEintrag => new KontenBWAEintraege
			{
				Beschriftung = EinzelBWAEintrag.Beschriftung,
				EintragVon = EinzelBWAEintrag.EintragVon,
				EintragBis = EinzelBWAEintrag.EintragBis,
				EintragNr = EinzelBWAEintrag.EintragNr,
				Funktion = EinzelBWAEintrag.Funktion,
				KontoBis = EinzelBWAEintrag.KontoBis,
				KontoVon = EinzelBWAEintrag.KontoVon,
				SH = EinzelBWAEintrag.SH
			}).ToList()
		}).ToList());

		var summenSalden = await Task.Run(() => oldData.SummenSaldenKonfigs.Select(Config => new SummenSaldenKonfig
		{
			Beschreibung = Config.Beschreibung,
			Bezeichnung = Config.Bezeichnung,
			EA = Config.EA,
			KontoBis = Config.KontoBis,
			KontoVon = Config.KontoVon
		}).ToList());

		var retry = false;
		do
		{
			try
			{
				await using var db = ConnectionManager.NewDataContext();
				await using var transaction = await db.Database.BeginTransactionAsync();

				// The year and its child rows are written in one transaction. A failed pass is
				// rolled back, so the year and the child rows are added again on a retry.
				await db.Wirtschaftsjahre.AddAsync(newWJ);
				await db.SaveChangesAsync();

				// Each copy is linked to the new year's key, which the first save assigned.
				summenSalden.ForEach(c => c.WirtschaftsjahrID = newWJ.ID);
				BWAs.ForEach(c => c.WirtschaftsjahreID = newWJ.ID);
				Kostenstellen.ForEach(c => c.WirtschaftsjahrID = newWJ.ID);
				konten.ForEach(c => c.WirtschaftsjahrID = newWJ.ID);

				await db.SummenSaldenKonfig.AddRangeAsync(summenSalden);
				await db.KontenBWA.AddRangeAsync(BWAs);
				await db.Kostenstellen.AddRangeAsync(Kostenstellen);
				await db.Konten.AddRangeAsync(konten);

				// A second save that writes no rows leaves the transaction uncommitted; the loop
				// then ends and null is returned.
				if (await db.SaveChangesAsync() > 0)
				{
					// The chart is attached inside the same context so callers receive the new
					// year with its Kontenrahmen set.
					newWJ.Kontenrahmen = await db.Standardkontenrahmen.SingleAsync(x => x.ID == newWJ.KontenrahmenID);
					await transaction.CommitAsync();
					return newWJ;
				}

				retry = false;
			}
			catch (Exception ex)
			{
				// Resets the key assigned by the failed save so AddAsync on a retry inserts the
				// year again instead of carrying the old value.
				newWJ.ID = 0;
				retry = Msg.Show("Wirtschaftsjahr", "Fehler beim Speichern",
					"Leider trat ein Fehler beim Speichern auf.<br />" +
					"Die Fehleranalyse hilft evtl. bei der Ursachenfindung. " +
					"Anderenfalls wenden Sie sich an Ihren Administrator " +
					"oder übermitteln Sie diesen Fehler an den Support.",
					MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
			}
		} while (retry);

		return null;
	}

	/// <summary>
	/// Copies are taken only from accounts, cost centres and BWAs that are neither deleted nor
	/// archived; balance configurations are taken for the year without that filter, and BWAs bring
	/// all their entries.
	/// </summary>
	private async Task<(Konten[] Konten, Kostenstellen[] Kostenstellen, KontenBWA[] BWAs, SummenSaldenKonfig[] SummenSaldenKonfigs)> GetOldDataFromWJ(int wjId)
	{
		await using var db = ConnectionManager.NewDataContext();

		var konten = await db.Konten.AsNoTracking().Where(k => !k.TechDaten.Geloescht && !k.TechDaten.Archiviert && k.WirtschaftsjahrID == wjId).ToArrayAsync();
		var kostenstellen = await db.Kostenstellen.AsNoTracking().Where(k => !k.TechDaten.Geloescht && !k.TechDaten.Archiviert && k.WirtschaftsjahrID == wjId).ToArrayAsync();
		var BWAs = await db.KontenBWA.AsNoTracking().Include(k => k.Eintraege).Where(k => !k.TechDaten.Geloescht && !k.TechDaten.Archiviert && k.WirtschaftsjahreID == wjId).ToArrayAsync();
		var summenSalden = await db.SummenSaldenKonfig.AsNoTracking().Where(k => k.WirtschaftsjahrID == wjId).ToArrayAsync();

		return (konten, kostenstellen, BWAs, summenSalden);

	}

	/// <summary>
	/// Takes a query expression so the overlap test is evaluated by the database in a short-lived
	/// context.
	/// </summary>
	private async Task<bool> WirtschaftsjahrIsAlreadyInDB(System.Linq.Expressions.Expression<Func<Wirtschaftsjahre, bool>> expression)
	{
		await using var db = ConnectionManager.NewDataContext();
		return await db.Wirtschaftsjahre.AnyAsync(expression);
	}

	#endregion

	#region ISupportsPrinting -- ISupportsPrinting

	/// <summary>
	/// Print members pass through to the current sub-page's view model; setting them throws
	/// NotSupportedException.
	/// </summary>
	public Raldero.Types.Enums.PrintDocument PrintDocument
	{
		get => this.GetCurrentViewModel<ISupportPrinting>().PrintDocument;
		set => throw new NotSupportedException("Setter isn't supported!");
	}
	/// <summary>
	/// The only print member stored here rather than forwarded.
	/// </summary>
	public PrintDataTypes PrintDataType { get; set; }
	public int? PrintSubId
	{
		get => this.GetCurrentViewModel<ISupportPrinting>().PrintSubId;
		set => throw new NotSupportedException("Setter isn't supported!");
	}
	public bool OneTimeDefinitionRequest
	{
		get => this.GetCurrentViewModel<ISupportPrinting>().OneTimeDefinitionRequest;
		set => throw new NotSupportedException("Setter isn't supported!");
	}
	public bool IsExport
	{
		get => this.GetCurrentViewModel<ISupportPrinting>().IsExport;
		set => throw new NotSupportedException("Setter isn't supported!");
	}
	public EntityDataProvider.NavigationProperties? GetPrintNavigationParameter() => this.GetCurrentViewModel<ISupportPrinting>()?.GetPrintNavigationParameter();
	public Dictionary<string, object> GetPrintVariables()
	{
		// The year label is always present, with "nicht ausgewählt" when no year is selected. Keys
		// from the sub-page are added after it; Dictionary.Add throws if a sub-page also returns
		// "Wirtschaftsjahr".
		var result = new Dictionary<string, object>
		{
			{ "Wirtschaftsjahr", SelectedWirtschaftsjahr != null ? SelectedWirtschaftsjahr.Bezeichnung : "nicht ausgewählt" }
		};

		var currentVM = this.GetCurrentViewModel<ISupportPrinting>();

		if (currentVM is null) return result;

		foreach (var item in currentVM.GetPrintVariables())
			result.Add(item.Key, item.Value);

		return result;
	}
	public async Task<object> GetPrintDataAsync() => await this.GetCurrentViewModel<ISupportPrinting>()?.GetPrintDataAsync();
	public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) => this.GetCurrentViewModel<ISupportPrinting>()?.BeforeDesignExecute(sender, e);
	public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => this.GetCurrentViewModel<ISupportPrinting>()?.BeforePrintExecute(sender, e)!;
	public void AfterPrintExecute(object sender, AfterPrintEventArgs e) => this.GetCurrentViewModel<ISupportPrinting>()?.AfterPrintExecute(sender, e);
	public void PrintFinished(object sender, EventArgs e) => this.GetCurrentViewModel<ISupportPrinting>()?.PrintFinished(sender, e);

	#endregion

	#region -- HamburgerMenuViewModelBase - Abstract --

	public override IList<IHamburgerMenuItem> InitializeMenuItems()
	{
		var glyphSize = 9;

		// The three account pages share KontenplanView and differ only by the Kontoarten passed to
		// their view model; the cost-centre page has its own view. Each child view model is
		// created once here with this parent.
		ReadOnlySpan<IHamburgerMenuItem> menuItems =
		[
			new NavigationItem("Sachkonten")
			{
				Glyph = "SACH",
				GlyphFontSize = glyphSize,
				NavigationTarget = typeof(KontenplanView),
				NavigationTargetParameter = new KontenplanViewModel(this, Kontoarten.Sachkonto),
				ToolTipText = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Sachkonten, können neue anlegen oder bestehende löschen.",
				Description = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Sachkonten, können neue anlegen oder bestehende löschen.",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.HamburgerAutoIcons,
				GlyphBackground = App.GetBrush("QlBlueDark", true), 
				GlyphForeground = new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)),
				GlyphBorderThickness = new Thickness(1), 
				GlyphCornerRadius = new CornerRadius(4), 
			},

			new NavigationItem("Debitorenkonten")
			{
				Glyph = "DEB",
				GlyphFontSize = glyphSize,
				NavigationTarget = typeof(KontenplanView),
				NavigationTargetParameter = new KontenplanViewModel(this, Kontoarten.Debitor),
				ToolTipText = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Debitorenkonten, können neue anlegen oder bestehende löschen.",
				Description = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Debitorenkonten, können neue anlegen oder bestehende löschen.",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.HamburgerAutoIcons,
				GlyphBackground = App.GetBrush("QlBlueDark", true), 
				GlyphForeground = new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)),
				GlyphBorderThickness = new Thickness(1), 
				GlyphCornerRadius = new CornerRadius(4), 
			},

			new NavigationItem("Kreditorenkonten")
			{
				Glyph = "KRED",
				GlyphFontSize = glyphSize,
				NavigationTarget = typeof(KontenplanView),
				NavigationTargetParameter = new KontenplanViewModel(this, Kontoarten.Kreditor),
				ToolTipText = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Kreditorenkonten, können neue anlegen oder bestehende löschen.",
				Description = "Auf dieser Unterseite sehen Sie die für das ausgewählte Wirtschaftsjahr vorhandenen Kreditorenkonten, können neue anlegen oder bestehende löschen.",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.HamburgerAutoIcons,
				GlyphBackground = App.GetBrush("QlBlueDark", true), 
				GlyphForeground = new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)),
				GlyphBorderThickness = new Thickness(1), 
				GlyphCornerRadius = new CornerRadius(4),
			 },

			new NavigationItem("Kostenstellen")
			{
				Glyph = "KOST",
				GlyphFontSize = glyphSize,
				NavigationTarget = typeof(KostenstellenView),
				NavigationTargetParameter = new KostenstellenViewModel(this),
				ToolTipText = "Kostenstellen",
				Description = "Auf dieser Unterseite können Sie die Kostenstellen des aktuellen Wirtschaftsjahres effizient bearbeiten. Sie haben die Möglichkeit, neue Kostenstellen hinzuzufügen, bestehende zu bearbeiten oder zu löschen.",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.HamburgerAutoIcons,
				GlyphBackground = App.GetBrush("QlRedDark", true), 
				GlyphForeground = new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)),
				GlyphBorderThickness = new Thickness(1), 
				GlyphCornerRadius = new CornerRadius(4), 
			}
		];

		// Copies the span into a new list, which Initialize then copies into the observable menu
		// collection.
		return [.. menuItems];
	}

	public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
	{
		// Returns null rather than a list.
		return default!;
	}

	public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Standard;
	public override string ObjectPrefix => "KontenPage";

	public override ViewPermission[] GetViewPermissions()
	{
		// The view permissions of this page come from the permission manager's set for accounts
		// and cost centres.
		return PermissionManager.GetKontenKostenstellenViewPermissions();
	}

	#endregion
}
