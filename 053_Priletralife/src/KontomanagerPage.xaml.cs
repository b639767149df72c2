/*
 * Shows the booked transactions or statement lines and the payment orders of one bank connection.
 * The user can edit transactions, create, edit, delete, send and export orders, and print lists or
 * statements. RefreshData snapshots the current selection into an object array. LoadDataAsync
 * reads accounts or paged rows under dbLock and hands each batch to LoadDataAsyncPartial with a
 * kind code, and LoadDataAsyncComplete then picks a default account. Edits are tracked in the
 * shared db context and written by SaveData, through SavePage, or by SaveSelectedOrder, while the
 * handlers below open and close the page's dialog windows.
 */
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Session;
using Priletra.life.Models;
using Priletra.life.myControls;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.Navigator;
using Galvira.FinTS;
using Galvira.FinTS.Forms;
using Galvira.Sepa.VerificationOfPayee;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
	public partial class KontomanagerPage : BasePage, IFinVerificationOfPayeeForm
	{
		public static RoutedCommand OkCommand = new RoutedCommand();
		public static RoutedCommand EditCommand = new RoutedCommand();
		public static RoutedCommand OrderCommand = new RoutedCommand();
		/// <summary>
		/// SepaCommand and ViewCommand are created with a name made of pipe-separated parts and
		/// this page as owner type; the other three commands are unnamed.
		/// </summary>
		public static RoutedCommand SepaCommand = new RoutedCommand("SepaCommand|Zahlungsverkehr|Ermöglicht es Sepa-Lastschriften und -Überweisungen zu generieren.", typeof(KontomanagerPage));
		public static RoutedCommand ViewCommand = new RoutedCommand("ViewCommand|Modus umschalten|Ermöglichtdie Umschaltung zwischen Umsätzen und Kontoaauszügen.", typeof(KontomanagerPage));

		/// <summary>
		/// Taken from the page resources in the constructor and never replaced; the null checks in
		/// the can-execute handlers let them answer false while it is not yet assigned.
		/// </summary>
		private readonly KontomanagerViewModel ViewModel;

		public KontomanagerPage()
		{
			InitializeComponent();
			
			// The three dialog windows are named elements of the page markup, so their fields are
			// only set once InitializeComponent has run; the handlers must be attached after it.
			OrderEditWindow.OkButtonClicked += OrderEditWindow_OkButtonClicked;
			OrderEditWindow.CloseButtonClicked += OrderEditWindow_CloseButtonClicked;

			EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
			EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;

			PrintOptionWindow.OkButtonClicked += PrintoptionWindow_OkButtonClicked;
			PrintOptionWindow.CloseButtonClicked += PrintoptionWindow_CloseButtonClicked;

			// The view model is the instance created in the page resources, so markup bindings and
			// this code share one object; SetParentPage gives it a reference back to the page.
			ViewModel = (KontomanagerViewModel)FindResource("ViewModel");
			ViewModel.SetParentPage(this);

			// actDate becomes the last second of today: any time today turns into 23:59:59, so the
			// 12-month and custom ranges include all of today's bookings.
			var actDate = DateTime.Now;
			actDate = actDate.Date;
			actDate = actDate.AddDays(1);
			actDate = actDate.AddSeconds(-1);

			// Period choices in menu order: the last 12 months up to actDate, the current year,
			// the two previous years, a custom range from 1 January that also shows the date
			// pickers, and everything from DateTime.MinValue to DateTime.MaxValue. The year
			// entries end at 31 December 00:00:00.
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, actDate.AddMonths(-12), actDate, "Die letzten 12 Monate"));
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, new DateTime(actDate.Year, 1, 1), new DateTime(actDate.Year, 12, 31), "Jahr " + actDate.Year.ToString()));
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, new DateTime(actDate.Year - 1, 1, 1), new DateTime(actDate.Year - 1, 12, 31), "Jahr " + (actDate.Year - 1).ToString()));
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, new DateTime(actDate.Year - 2, 1, 1), new DateTime(actDate.Year - 2, 12, 31), "Jahr " + (actDate.Year - 2).ToString()));
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, new DateTime(actDate.Year, 1, 1), actDate, "Genauer Zeitraum") { TimeSpanChooseVisibility = Visibility.Visible });
			ViewModel.Options.ZeitraumfilterWerte.Add(new ZeitraumfilterWert(ViewModel, DateTime.MinValue, DateTime.MaxValue, "Alle Einträge"));

			// Preselects the 12-month range without triggering a reload from the filter change.
			ViewModel.Options.SetSelectedZeitraumfilterWithoutRefresh(ViewModel.Options.ZeitraumfilterWerte.First());
		}

        /// <summary>
        /// The account ID is only stored here; LoadDataAsyncComplete uses it to select that account
        /// once the account list has loaded.
        /// </summary>
        public KontomanagerPage(int KontoID) : this()
        {
			ViewModel.InitalKontoID = KontoID;
        }

        #region " Pagerights "

        /// <summary>
        /// Both rights queries ignore their arguments and return the enum's zero value.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return default(PageRightZuständigkeitart);
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return default(PageRightZuständigkeitart);
        }        

		#endregion

		#region " Commands "

		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}


		/// <summary>
		/// Opens the transaction editor for SelectedUmsatz; EditCommandCanExecute allows this only
		/// with a selected row and no editor already open.
		/// </summary>
		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			EditWindow.Show(EditDialogWindow.EditModes.Edit);
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
            e.CanExecute = ViewModel != null && ViewModel.SelectedUmsatz != null && EditWindow.InEditMode == false;
		}

		private void OrderCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The parameter strings are the ones passed with OrderCommand in ActivateActionMenu
			// and must match these labels exactly; an unknown string does nothing.
			switch ((string)e.Parameter)
			{
				case "ADD-DIRECTDEBIT":
					// A new order starts as an unsaved entity with status 0; it is attached to db
					// only by SaveSelectedOrder in Add mode, so closing the dialog adds nothing to
					// db.
					ViewModel.SelectedAuftrag = new KontomanagerAuftragViewModel(new data.EntityClasses.Banktransaktionen { Auftragstyp = (int)ElectronicBankingOrders.DirectDebit, Status = 0 }) { Parent = ViewModel };
					OrderEditWindow.Show(EditDialogWindow.EditModes.Add);
					break;
				case "ADD-REMITT":
					ViewModel.SelectedAuftrag = new KontomanagerAuftragViewModel(new data.EntityClasses.Banktransaktionen { Auftragstyp = (int)ElectronicBankingOrders.CustomerCreditTransfer, Status = 0 }) { Parent = ViewModel };
					OrderEditWindow.Show(EditDialogWindow.EditModes.Add);
					break;
				case "Movements":
					// A separate online banking view model holding only the current account
					// requests status information (account movements); the callback passed here
					// forces a reload of this page.
					var abrufViewModel = new OnlineBankingViewModel();
					abrufViewModel.Options.Bankverbindungen.Add(ViewModel.Options.SelectedBankverbindung);
					OnlineBankingPage.ElectronicBanking(this, db, abrufViewModel, ElectronicBankingOrders.StatusInformation, abrufViewModel.Options.Bankverbindungen, () => RefreshData(null, true));
					break;
				case "EDIT":
					// Multibank transfers and debits are collective orders whose child orders are
					// loaded into SelectedSammelauftrag for their own dialog; every other type is
					// mapped into the single-order editor by PrepareEdit.
					if (ViewModel.SelectedAuftrag.OrderType == ElectronicBankingOrders.MultibankTransfer
						|| ViewModel.SelectedAuftrag.OrderType == ElectronicBankingOrders.MultibankDebit)
					{
						LoadMultiOrderContent();
						MultiOrderEditWindow.Show(EditDialogWindow.EditModes.Edit);
					}
					else
					{
						PrepareEdit();
						OrderEditWindow.Show(EditDialogWindow.EditModes.Edit);
					}
					break;
				case "DELETE":
					// Deletion is soft: the entry is flagged as deleted with time and user acronym
					// in TechDaten, and it leaves the list only if SavePage reports success.
					if (Msg.Show("Auftrag löschen", "Auftrag löschen", $"Sind Sie sicher, dass Sie den Auftrag \"{ViewModel.SelectedAuftrag.DisplayName}\" löschen möchten?",
						MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
					{
						var Entry = ViewModel.SelectedAuftrag.DbEntry;
						Entry.TechDaten.Geloescht = true;
						Entry.TechDaten.GeloeschtDatum = DateTime.Now;
						Entry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
						if(SavePage(false, false, null, 0, false, false))
							ViewModel.Aufträge.Remove(ViewModel.SelectedAuftrag);
					}
					break;
				case "SEND":
					// Sends the selected orders when any are selected, otherwise every order
					// currently loaded for the account.
					OnlineBankingPage.SendTransaktionen(this,
						db,
						ViewModel,
						ViewModel.Options.SelectedBankverbindung,
						(ViewModel.SelectedAuftraege?.Any() == true) ? ViewModel.SelectedAuftraege : ViewModel.Aufträge);
					break;
				case "SHOWSENT":
					// Toggles whether orders with status 2 are loaded; the flag only takes effect
					// through the forced reload.
					ViewModel.Options.ShowInvisibleOrders = !ViewModel.Options.ShowInvisibleOrders;
					RefreshData(null, true);
					break;
				case "EXPORT":
					// Uses the same selection rule as SEND; the returned task is not awaited, so
					// the handler returns before the export ends.
					ViewModel.ExportOrdersAsync((ViewModel.SelectedAuftraege?.Any()) == true ? ViewModel.SelectedAuftraege : ViewModel.Aufträge);
                    break;
			}
		}

		/// <summary>
		/// Reloads the non-deleted child orders of the selected collective order into
		/// SelectedSammelauftrag under dbLock; the list is cleared first so children of a
		/// previously edited order do not remain.
		/// </summary>
		void LoadMultiOrderContent()
		{
			using (dbLock.EnterScope())
			{
				ViewModel.SelectedSammelauftrag.Clear();

				var selectedId = ViewModel.SelectedAuftrag.DbEntry.ID;

				var orders = db.Banktransaktionen.Where(x => x.ParentBanktransaktionID == selectedId & x.TechDaten.Geloescht == false).ToArray();


				foreach (var ord in orders)
				{
					ViewModel.SelectedSammelauftrag.Add(new KontomanagerAuftragViewModel(ord));
				}
			}
		}

		/// <summary>
		/// Fills the edit form from the stored entity. Purpose lines are stored joined with the
		/// separator |&amp;| and are split back into three lines of at most 35 characters: overflow
		/// of a line moves to the front of the next one, and overflow of the third line is cut off.
		/// </summary>
		private void PrepareEdit()
		{
			ViewModel.SelectedAuftrag.Parent = ViewModel;
			var order = ViewModel.SelectedAuftrag.Order;

			var splitVzweck = ViewModel.SelectedAuftrag.DbEntry.Verwendungszweck.Split(["|&|"], StringSplitOptions.None);
			order.Purpose1 = splitVzweck[0];
			order.Purpose2 = splitVzweck.Length >= 2 ? splitVzweck[1] : "";
			order.Purpose3 = splitVzweck.Length >= 3 ? splitVzweck[2] : "";
			
			if (order.Purpose1.Length > 35)
			{
				order.Purpose2 = order.Purpose1.Substring(35) + order.Purpose2;
				order.Purpose1 = order.Purpose1.Substring(0, 35);
			}
			if (order.Purpose2.Length > 35)
			{
				order.Purpose3 = order.Purpose2.Substring(35) + order.Purpose3;
				order.Purpose2 = order.Purpose2.Substring(0, 35);
			}

			if (order.Purpose3.Length > 35)
			{
				order.Purpose3 = order.Purpose3.Substring(0, 35);
			}

			order.Ammount = ViewModel.SelectedAuftrag.Umsatz;

			// The reclass and direct debit checkboxes are derived from the stored order type each
			// time the editor opens.
			ViewModel.SelectedAuftrag.Order.IsReclass = ViewModel.SelectedAuftrag.OrderType == ElectronicBankingOrders.AccountReclassing;
			ViewModel.SelectedAuftrag.Order.IsDirectDebit = ViewModel.SelectedAuftrag.OrderType == ElectronicBankingOrders.CustomerDirectDebit;
		}

		/// <summary>
		/// The dialog closes only when the save returns true; after the user cancels the mandate
		/// warning it stays open for corrections.
		/// </summary>
		private async void OrderEditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			if (await SaveSelectedOrder())
			{
				OrderEditWindow.Close();
			}
		}

		/// <summary>
		/// Copies the editor values onto the order entity and saves db; returns false only when the
		/// user cancels the direct debit warning. In Add mode the entity is attached first so the
		/// save inserts it.
		/// </summary>
		[SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Ausstehend>")]
		private async Task<bool> SaveSelectedOrder()
		{
			Mouse.OverrideCursor = Cursors.Wait;

			var Auftrag = ViewModel.SelectedAuftrag;
			if (OrderEditWindow.EditMode == EditDialogWindow.EditModes.Add)
			{
				db.Banktransaktionen.Add(Auftrag.DbEntry);
			}

			// Ticking the reclass box turns any order into an account reclassing, which also
			// decides the name GenerateOrdername builds below.
			if (Auftrag.Order.IsReclass && Auftrag.OrderType != ElectronicBankingOrders.AccountReclassing)
			{
				Auftrag.OrderType = ElectronicBankingOrders.AccountReclassing;
			}

			// A separate context serves the two bank connection lookups; with AsNoTracking the
			// loaded rows are not tracked and are not saved with db. SingleAsync throws when an ID
			// has no row.
			await using var dbSd = ConnectionManager.NewDataContext("SaveSelectedOrder");

			var Entry = Auftrag.DbEntry;
			Entry.MandantID = Priletra.life.Identity.IdentityManager.ClientId;
			Entry.Bezeichnung = GenerateOrdername(Auftrag);
			if (Auftrag.Order.Ammount.HasValue)
				Entry.BetragGesendet = new AmountType(Auftrag.Order.Ammount.Value, Auftrag.WKZ);

			int? debitorBvId = Auftrag.Order.Debitor.BankverbindungID;
			data.EntityClasses.Bankverbindungen DebitorBv = debitorBvId == null ? null : await dbSd.Bankverbindungen.AsNoTracking().Where(x => x.ID == debitorBvId.Value).SingleAsync();
			int? kreditorBvId = Auftrag.Order.Kreditor.BankverbindungID;
			data.EntityClasses.Bankverbindungen KreditorBv = kreditorBvId == null ? null : await dbSd.Bankverbindungen.AsNoTracking().Where(x => x.ID == kreditorBvId.Value).SingleAsync();

			// The mandate checks run in order and report only the first gap. OK saves the order
			// anyway; Cancel returns false and, in Add mode, detaches the new entity so a later
			// save of db does not insert it.
			if (Auftrag.Order.IsDirectDebit)
			{
				string missingInfo = null;
				if (!DebitorBv.Konto.SepaLastschriftmandat)
					missingInfo = "Das SEPA-Lastschriftmandat fehlt.";
				else if (!DebitorBv.Konto.SepaLastschriftmandatDatum.HasValue)
					missingInfo = "Das Datum des SEPA-Lastschriftmandats fehlt.";
				else if (!DebitorBv.Konto.Ausführungsmodalität.HasValue)
					missingInfo = "Die Ausführungsmodalität für das SEPA-Lastschriftmandat fehlt.";
				else if (!DebitorBv.Konto.Mandatsart.HasValue)
					missingInfo = "Die Mandatsart für das SEPA-Lastschriftmandat fehlt.";
				if (!string.IsNullOrEmpty(missingInfo) && Msg.Show("Kontomanager", "Fehlende Angaben zur Lastschrift", $"Das Lastschriftmandat ist unvollständig. Daher können von diesem Konto keine Lastschriften eingezogen werden. Der Auftrag wird gespeichert. Senden Sie ihn jedoch erst, wenn das folgende Problem behoben ist:<br/><br/>{missingInfo}", MsgButtons.OkCancel, MsgIcons.Warning, MsgResult.Ok) == MsgResult.Cancel)
				{
					if (OrderEditWindow.EditMode == EditDialogWindow.EditModes.Add)
						db.Entry(Auftrag.DbEntry).State = EntityState.Detached;
					Mouse.OverrideCursor = null;
					return false;
				}
			}

			// The debtor's creditor scheme ID comes from the currently selected own account, while
			// the debtor account owner takes the scheme ID of the linked debtor bank connection
			// when there is one.
			Entry.Debitor = new data.ValueTypeClasses.SepaPartyIdentification { Name = Auftrag.Order.Debitor.Name, BIC = Auftrag.Order.Debitor.BIC, CreditorSchemeIdentification = ViewModel.Options.SelectedBankverbindung.Konto.GläubigerID };
			Entry.DebitorKonto = new data.ValueTypeClasses.SepaAccount {Currency = ViewModel.Options.SelectedBankverbindung.Currency, IBAN = Auftrag.Order.Debitor.IBAN, Owner = new data.ValueTypeClasses.SepaPartyIdentification { Name = Auftrag.Order.Debitor.Name, BIC = Auftrag.Order.Debitor.BIC } };
			if (DebitorBv != null) Entry.DebitorKonto.Owner.CreditorSchemeIdentification =  DebitorBv.Konto.GläubigerID;
			Entry.DebitorBankverbindungID = Auftrag.Order.Debitor.BankverbindungID;

			// Only the owner of the creditor account is replaced here; the other creditor account
			// values stay as they are on the entity.
			Entry.KreditorKonto.Owner = new Priletra.life.data.ValueTypeClasses.SepaPartyIdentification { Name = Auftrag.Order.Kreditor.Name, BIC = Auftrag.Order.Kreditor.BIC };
			if(KreditorBv!=null) Entry.KreditorKonto.Owner.CreditorSchemeIdentification = KreditorBv.Konto.GläubigerID;
			Entry.KreditorBankverbindungID = Auftrag.Order.Kreditor.BankverbindungID;

			// Joined with the same separator PrepareEdit splits on, so the three lines come back
			// apart when the order is reopened.
			Entry.Verwendungszweck = string.Join("|&|", [Auftrag.Order.Purpose1, Auftrag.Order.Purpose2, Auftrag.Order.Purpose3]);

			// Saves every pending change tracked in db, not just this order.
			await db.SaveChangesAsync();

			if (OrderEditWindow.EditMode == EditDialogWindow.EditModes.Add)
			{
				ViewModel.Aufträge.Add(Auftrag);
			}
			else
			{
				// In Edit mode the own side is the creditor for direct debits and the debtor
				// otherwise; if that account is no longer the selected one, the order leaves this
				// account's list, else its row is refreshed.
				if (ViewModel.Options.SelectedBankverbindungID != (Auftrag.Order.IsDirectDebit ? Auftrag.Order.Kreditor : Auftrag.Order.Debitor).BankverbindungID)
				{
					ViewModel.Aufträge.Remove(Auftrag);
				}
				else
				{
					ViewModel.SelectedAuftrag.Refresh();
				}
			}


			Mouse.OverrideCursor = null;
			return true;
		}

		/// <summary>
		/// Builds the display name stored in Bezeichnung; amounts use the current culture's
		/// currency format and a null amount prints as empty text. Order types without a case get a
		/// fixed "not supported" text.
		/// </summary>
		[SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Ausstehend>")]
		private string GenerateOrdername(KontomanagerAuftragViewModel Auftrag)
		{
			switch (Auftrag.OrderType)
			{
				case ElectronicBankingOrders.StatusInformation:
					return "Umsatzabfrage für Konto " + Auftrag.Order.Kreditor.IBAN;
				case ElectronicBankingOrders.CustomerCreditTransfer:
					return $"Überweisung i.H.v. {Auftrag.Order.Ammount:C} an {Auftrag.Order.Kreditor.Name} ({Auftrag.Order.Kreditor.IBAN}) vom Konto {Auftrag.Order.Debitor.IBAN}";
				case ElectronicBankingOrders.AccountReclassing:
					return $"Umbuchung i.H.v. {Auftrag.Order.Ammount:C} von Konto {Auftrag.Order.Debitor.IBAN} auf das Konto {Auftrag.Order.Kreditor.IBAN}";
				case ElectronicBankingOrders.CustomerDirectDebit:
					return $"Lastschrift i.H.v. {Auftrag.Order.Ammount:C} von {Auftrag.Order.Debitor.Name} ({Auftrag.Order.Debitor.IBAN}) auf das Konto {Auftrag.Order.Kreditor.IBAN}";
				default:
					return "Auftragstyp in dieser Ansicht nicht unterstützt.";
			}
		}

		private void OrderEditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			OrderEditWindow.Close();
		}

		/// <summary>
		/// EDIT and DELETE need a selected order and no open order dialog; SEND and EXPORT need at
		/// least one selected or loaded order; every other parameter only needs the order dialog
		/// closed.
		/// </summary>
		[SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Ausstehend>")]
		private void OrderCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			switch ((string)e.Parameter)
			{
				case "EDIT":
				case "DELETE":
					e.CanExecute = OrderEditWindow.InEditMode == false && ViewModel.SelectedAuftrag != null;
					break;
				case "SEND":
				case "EXPORT":
					e.CanExecute = ViewModel?.SelectedAuftraege?.Any()==true ||  ViewModel?.Aufträge?.Any() == true;
					break;
				default:
					e.CanExecute = OrderEditWindow.InEditMode == false;
					break;
			}
		}

		/// <summary>
		/// The strings and modes passed with OrderCommand and ViewCommand are the same values the
		/// execute and can-execute handlers switch on.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.CancelDisk, false, BasePageCore.IconColors.Red, BasePageCore.IconColors.White);
			AddMenuItem(OrderCommand, "Movements", "Umsätze abrufen", BasePageCore.Icons.Refresh2, true, BasePageCore.IconColors.LightGreen, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(ViewCommand, KontomanagerModi.Umsätze, "Kontoumsätze anzeigen", BasePageCore.Icons.Dollar1, true, BasePageCore.IconColors.Gray, BasePageCore.IconColors.Black);
			AddMenuItem(ViewCommand, KontomanagerModi.Auszüge, "Kontoauszüge anzeigen", BasePageCore.Icons.Dollar1, false, BasePageCore.IconColors.Gray, BasePageCore.IconColors.Black);
			AddMenuItem(EditCommand, "Umsatz bearbeiten", BasePageCore.Icons.Package1, true, BasePageCore.IconColors.LightGreen, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(OrderCommand, "ADD-REMITT", "Neue Einzelüberweisung", BasePageCore.Icons.Plus, true, BasePageCore.IconColors.Green, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(OrderCommand, "ADD-DIRECTDEBIT", "Neue Einzellastschrift", BasePageCore.Icons.Plus, false, BasePageCore.IconColors.Green, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(OrderCommand, "SEND", "Aufträge senden", "send-small", true, false);
			AddMenuItem(OrderCommand, "SHOWSENT", "Erledigte Aufträge ein-/ausblenden", BasePageCore.Icons.Dollar1, false, BasePageCore.IconColors.Green, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(OrderCommand, "EXPORT", "Selektierte Aufträge exportieren", BasePageCore.Icons.AddProspect, true, BasePageCore.IconColors.Green, BasePageCore.IconColors.DarkGreen);
			AddMenuItem(SepaCommand, "Zahlungsverkehr-Assistent", BasePageCore.Icons.Dollar1, true, BasePageCore.IconColors.DarkGreen, BasePageCore.IconColors.White);
		}


		/// <summary>
		/// Opens the wizard modally and reloads only when it closes with a true dialog result.
		/// </summary>
		private void SepaCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var wiz = new SepaWizardWindow();
			if (wiz.ShowDialog().GetValueOrDefault())
				RefreshData(null);
		}

		private void SepaCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}


		/// <summary>
		/// Switches between transactions and statements and forces a reload, since the mode is part
		/// of the query; ViewCommandCanExecute disables the item of the mode already active.
		/// </summary>
		private void ViewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ViewModel.Modus = (KontomanagerModi)e.Parameter;
			RefreshData(null, true);
		}

		private void ViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && (KontomanagerModi)e.Parameter != ViewModel.Modus;
		}


		#endregion

		#region " Loading "

		/// <summary>
		/// Without a selected account the whole page shows busy while the account list loads; with
		/// one, only the content area does. Both lists are emptied so the batches from
		/// LoadDataAsyncPartial are appended to empty lists.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			if(ViewModel.Options.SelectedBankverbindungID == null)
			{ 
				ViewModel.SetBusy("Kontodaten werden abgerufen...");
			}
			ViewModel.IsContentBusy = ViewModel.Options.SelectedBankverbindungID != null;
			ViewModel.Umsätze.Clear();
			ViewModel.Aufträge.Clear();
			Argument = new object[] { ViewModel.Options.SelectedBankverbindungID, ViewModel.Modus, ViewModel.Options.SelectedZeitraumFilter, ViewModel.Options.ShowInvisibleOrders };

			return true;
		}

		/// <summary>
		/// Fordert die Seite auf,Ihre Daten neu zu laden
		/// (überschreibbar)
		/// </summary>
		/// <param name="Argument">Ein optionales Argument was an die LoadData Funktion weitergegeben wird.</param>
		/// <returns>True wenn die daten neu geladen werden sollen, sonst false</returns>
		/// <remarks></remarks>
		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			// Any passed Argument is replaced by a snapshot of account ID, mode, period filter and
			// the show-sent flag, in the order LoadDataAsync reads them back by index.
			Argument = new object[] { ViewModel.Options.SelectedBankverbindungID, ViewModel.Modus, ViewModel.Options.SelectedZeitraumFilter, ViewModel.Options.ShowInvisibleOrders };
			return base.RefreshData(Argument, ForceRefresh);
		}

        /// <summary>
        /// Runs on the worker. With no account selected it only loads the account list; otherwise
        /// it loads transactions in growing pages and then the orders, reporting each batch through
        /// PartialdataLoaded with a kind code (0 transactions, 1 accounts, 2 orders) in place of a
        /// percentage.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);

			var SelectedBankverbindungID = (int?)((object[])Argument)[0];
			var Modus = (KontomanagerModi)((object[])Argument)[1];
			var Filter = (ZeitraumfilterWert)((object[])Argument)[2];
			var ShowInvisibleOrders = (bool)((object[])Argument)[3];
			var FromDate = Filter.FromDate;
			var ToDate = Filter.ToDate;

            
			if (SelectedBankverbindungID == null)
			{
				// Only accounts the rights guard lists as publicly visible are offered, each with
				// its Firma included and deleted ones skipped.
				var BvIds = ((RightsGuard)(MainWindow.PageManager.RightManager)).KontenWithPublicEntryVisibility;
				using (dbLock.EnterScope())
				{
					var Data = db.Bankverbindungen.Include("Firma").Where(y => BvIds.Contains(y.ID) && y.TechDaten.Geloescht == false).ToArray();
					PartialdataLoaded(Data, 1);
				}
			}
			else
			{
				// Archived rows are included only when private entries of this account are visible
				// to the user; the flag is also stored on the view model.
				var LoadPrivateEntries = ((RightsGuard)(MainWindow.PageManager.RightManager)).PrivateKontoEntriesVisible(SelectedBankverbindungID.Value);
				ViewModel.AlleUmsätze = LoadPrivateEntries;
				
				// Pages double before each query until they reach at least 10000: 1000, 2000,
				// 4000, 8000, then 16000 for every further page. A batch that fills its page
				// triggers another query; a shorter or empty one ends the loop. Example: 2500 rows
				// load as 1000, then 1500 of 2000.
				var PageSize = 500;
				int batchSize = 0, totalSkippedRecs = 0;
				BankverbindungenUmsätze[] DataSet;

				using (dbLock.EnterScope())
				{
					do
					{
						if (PageSize < 10000)
							PageSize = PageSize * 2;

						// Transactions mode takes rows without a statement number (null or 0);
						// statements mode needs a positive number plus year and sheet. The full
						// ordering keeps the Skip/Take pages stable between queries.
						DataSet = db.BankverbindungenUmsätze
							.Where(x => x.BankverbindungID == SelectedBankverbindungID & (Modus == KontomanagerModi.Umsätze 
							? (x.Auszugsnummer == null || x.Auszugsnummer == 0) 
							: x.Auszugsnummer > 0 & x.AuszugJahr != null & x.Blattnummer != null) 
							&& x.Umsatz.Buchungsdatum >= FromDate
							&& x.Umsatz.Buchungsdatum <= ToDate
							&& (LoadPrivateEntries || x.TechDaten.Archiviert == false))
							.OrderBy(x => x.Umsatz.Buchungsdatum)
							.ThenBy(x => x.Auszugsnummer)
							.ThenBy(x => x.Blattnummer)
							.ThenBy(x => x.Tageslaufnummer)
							.Skip(totalSkippedRecs).Take(PageSize).ToArray();

						// give some time to give back cancellation requests on Busy
						if (worker.CancellationPending)
							break;

						// Each batch is handed over as soon as it is read, so the grid fills while
						// later pages load.
						PartialdataLoaded(DataSet, 0);

						batchSize = DataSet.Count();
						totalSkippedRecs += batchSize;

					} while (batchSize == PageSize);
				}

				// A cancel skips the order query and ends the load.
				if (worker.CancellationPending)
					return null;

				// Orders are compared by creation time, so the range is widened to whole days: a
				// year filter's 31 December 00:00:00 becomes 23:59:59. DateTime.MaxValue is kept
				// because adding a day to it would throw.
				FromDate = FromDate.Date;
				ToDate = ToDate == DateTime.MaxValue ? ToDate : ToDate.Date.AddDays(1).AddSeconds(-1);
				using (dbLock.EnterScope())
				{
					// Orders where this account is either side, hiding status 2 unless
					// ShowInvisibleOrders is set; only top-level orders load here, since children
					// of collective orders are read by LoadMultiOrderContent on edit. Newest ID
					// first.
					var Orders = db.Banktransaktionen.Where(x => (x.KreditorBankverbindungID == SelectedBankverbindungID || x.DebitorBankverbindungID == SelectedBankverbindungID)
						&& (ShowInvisibleOrders || x.Status != 2)
						&& x.ParentBanktransaktionID == null
						&& x.TechDaten.ErstelltDatum >= FromDate
						&& x.TechDaten.ErstelltDatum <= ToDate
						&& x.TechDaten.Archiviert == false
						&& x.TechDaten.Geloescht == false)
						.OrderByDescending(x => x.ID).ToArray();
					PartialdataLoaded(Orders, 2);
				}
			}
			return null;
		}

		/// <summary>
		/// Dispatches on the kind code set in LoadDataAsync; BeginDataUpdate and EndDataUpdate
		/// bracket the bulk adds to each grid.
		/// </summary>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			switch (PercentageLoaded)
			{
				case 0:
					AuszuegeGrid.BeginDataUpdate();
					foreach (var entry in ((IEnumerable<BankverbindungenUmsätze>)PartialLoadedData).Select(x => new KontomanagerUmsatzViewModel(x) { Parent = ViewModel }))
						ViewModel.Umsätze.Add(entry);
					AuszuegeGrid.EndDataUpdate();
					break;
				case 1:
					foreach (var entry in (IEnumerable<Bankverbindungen>)PartialLoadedData)
						ViewModel.Options.Bankverbindungen.Add(entry);
					break;
				case 2:
					AuftraegeGrid.BeginDataUpdate();
					foreach (var entry in ((IEnumerable<Banktransaktionen>)PartialLoadedData).Select(x => new KontomanagerAuftragViewModel(x) { Parent = ViewModel }))
						ViewModel.Aufträge.Add(entry);
					AuftraegeGrid.EndDataUpdate();
					break;
			}
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			// On an error the user chooses: No clears the busy state, Cancel returns false, and
			// Yes returns true without clearing it.
			if (Exception != null)
			{
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.YesNoCancel, MsgIcons.Error, MsgResult.No, Exception))
				{
					case MsgResult.No:
						ViewModel.ClearBusy();
						break;
					case MsgResult.Cancel:
						return false;
				}
			}
			else
			{
				if (!Canceled)
				{
					// A default account is chosen only while none is selected, so later reloads
					// keep the user's choice: the start account if one was given (none if its ID
					// is not in the list), else the first business account, else the first
					// account.
					if (ViewModel.Options.Bankverbindungen.Any())
					{
						if (ViewModel.InitalKontoID != null)
						{
							if(ViewModel.Options.SelectedBankverbindung == null)
								ViewModel.Options.SelectedBankverbindung = ViewModel.Options.Bankverbindungen.Where(y => y.ID == ViewModel.InitalKontoID.Value).FirstOrDefault();
						}
						else
						{ 
							if (ViewModel.Options.SelectedBankverbindung == null)
								ViewModel.Options.SelectedBankverbindung = ViewModel.Options.Bankverbindungen.Where(y => ((BankverbindungNutzungsart)y.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Geschäftskonto)).FirstOrDefault();
							if (ViewModel.Options.SelectedBankverbindung == null)
								ViewModel.Options.SelectedBankverbindung = ViewModel.Options.Bankverbindungen.FirstOrDefault();
						}
					}

					ViewModel.ClearBusy();
					ViewModel.IsContentBusy = false;
				}
			}

			return true;
		}

		#endregion

		#region " Saving "

		/// <summary>
		/// Repeats the save until it succeeds or the user picks Ignore (returns true, changes stay
		/// pending in db) or Cancel (returns false); Retry and any other answer loop again. With
		/// Cancel set, nothing is written and true is returned.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			while (true)
			{
				ViewModel.SetBusy(Strings.BusySaveData);
				try
				{
					if (Cancel == false)
					{
						using (dbLock.EnterScope())
						{
							db.SaveChanges();
						}
					}
					ViewModel.ClearBusy();
				}
				catch (Exception ex)
				{
					ViewModel.ClearBusy();

					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex))
					{
						case MsgResult.Ignore:
							return true;
						case MsgResult.Cancel:
							return false;
						case MsgResult.Retry:
						default:
							continue;
					}
				}
				return true;
			}
		}

		#endregion

		#region " Print "
		public override void Print(bool Preview, bool Design)
		{
			// The options dialog's data context carries these settings to PrintUmsatzliste, which
			// reads them back from there.
			var printOption = (PrintOptionsViewModel)PrintOptionWindow.DataContext;
			printOption.Design = Design;
			printOption.Preview = Preview;
			printOption.Einzelauswahl = true;
			// In statements mode the loaded rows are grouped by year and statement number into one
			// choice per statement, and printing waits for the options dialog; transactions mode
			// prints the grid's currently filtered rows at once.
			if (ViewModel.Modus == KontomanagerModi.Auszüge)
			{
				var Kontoauszüge = ViewModel.Umsätze.GroupBy(a => new { a.DbEntry.AuszugJahr, a.DbEntry.Auszugsnummer })
					.Select(Group => new Kontoauszug { Jahr = Group.Key.AuszugJahr.Value, Nummer = Group.Key.Auszugsnummer.Value, Name = Group.Key.AuszugJahr.ToString() + " - Auszug " + Group.Key.Auszugsnummer.ToString() }).ToList();

				printOption.Auszugliste = Kontoauszüge;

				PrintOptionWindow.Show(EditDialogWindow.EditModes.Edit);
			}
			else
			{
				printOption.Umsatzliste = AuszuegeGrid.FilteredRows.OfType<KontomanagerUmsatzViewModel>();

				PrintUmsatzliste();
			}
		}

		/// <summary>
		/// Closing the editor without saving discards the pending changes of the selected
		/// transaction in db.
		/// </summary>
		private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			db.RejectChanges(ViewModel.SelectedUmsatz.DbEntry);
			EditWindow.Close();
		}

		private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			// The row refreshes and the editor closes only when the save succeeds; otherwise the
			// dialog stays open.
			if (base.SavePage(false, false, null, 0, true, false))
			{
				ViewModel.SelectedUmsatz.Refresh();
				EditWindow.Close();
			}
		}

		private void PrintoptionWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			PrintOptionWindow.Close();
		}

		private void PrintoptionWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			PrintOptionWindow.Close();
			PrintUmsatzliste();
		}

		/// <summary>
		/// Chooses the rows to print: the chosen statement's rows, all loaded rows in statements
		/// mode without single choice, or the filtered grid rows in transactions mode.
		/// </summary>
		private void PrintUmsatzliste()
		{
			var PrintOptions = (PrintOptionsViewModel)PrintOptionWindow.DataContext;

			IEnumerable<KontomanagerUmsatzViewModel> Umsätze;
			if (ViewModel.Modus == KontomanagerModi.Auszüge && PrintOptions.Einzelauswahl)
			{
				Umsätze = ViewModel.Umsätze.Where(u => u.DbEntry.Auszugsnummer == PrintOptions.SelectedAuszug.Nummer & u.DbEntry.AuszugJahr == PrintOptions.SelectedAuszug.Jahr).ToList();
			}
			else if (ViewModel.Modus == KontomanagerModi.Auszüge)
			{
				Umsätze = ViewModel.Umsätze.ToList();
			}
			else
			{
				Umsätze = PrintOptions.Umsatzliste;
			}
			// The account keys are added either way, with empty strings when no account is
			// selected, so each key is present for the report.
			var NavigationProperties = new EntityDataProvider.NavigationProperties("Auszüge");
			NavigationProperties.Add("DbEntry", "");

			var CustomPrintData = new Dictionary<string, object>();
			if (ViewModel.Options != null && ViewModel.Options.SelectedBankverbindung != null)
			{
				CustomPrintData.Add("Konto.Name", ViewModel.Options.SelectedBankverbindung.Bezeichnung);
				CustomPrintData.Add("Konto.Nummer", ViewModel.Options.SelectedBankverbindung.Konto.Nummer);
				CustomPrintData.Add("Konto.Inhaber", ViewModel.Options.SelectedBankverbindung.Konto.Inhaber);
				CustomPrintData.Add("Konto.Institut", ViewModel.Options.SelectedBankverbindung.Konto.Institut);
				CustomPrintData.Add("Konto.SWIFT", ViewModel.Options.SelectedBankverbindung.Konto.SWIFT);
				CustomPrintData.Add("Konto.IBAN", ViewModel.Options.SelectedBankverbindung.Konto.IBAN);
				CustomPrintData.Add("Konto.Bankleitzahl", ViewModel.Options.SelectedBankverbindung.Konto.Bankleitzahl);
			}
			else
			{
				CustomPrintData.Add("Konto.Name", "");
				CustomPrintData.Add("Konto.Nummer", "");
				CustomPrintData.Add("Konto.Inhaber", "");
				CustomPrintData.Add("Konto.Institut", "");
				CustomPrintData.Add("Konto.SWIFT", "");
				CustomPrintData.Add("Konto.IBAN", "");
				CustomPrintData.Add("Konto.Bankleitzahl", "");
			}
			// Statements get number/year as subtitle; transaction lists get the earliest to latest
			// booking date of the listed rows in short date format.
			if (ViewModel.Modus == KontomanagerModi.Auszüge)
			{
				CustomPrintData.Add("Titel", "Kontoauszug");
				CustomPrintData.Add("Untertitel", string.Format("{0}/{1}", PrintOptions.SelectedAuszug.Nummer, PrintOptions.SelectedAuszug.Jahr));
			}
			else
			{
				var MinDate = PrintOptions.Umsatzliste.Min(y => y.DbEntry.Umsatz.Buchungsdatum);
				var MaxDate = PrintOptions.Umsatzliste.Max(y => y.DbEntry.Umsatz.Buchungsdatum);
				CustomPrintData.Add("Titel", "Liste der Kontoumsätze");
				CustomPrintData.Add("Untertitel", string.Format("{0:d}-{1:d}", MinDate, MaxDate));
			}
			CustomPrintData.Add("IstKontoauszug", ViewModel.Modus == KontomanagerModi.Auszüge);
			CustomPrintData.Add("IstUmsatzliste", ViewModel.Modus == KontomanagerModi.Umsätze);
			// The report document is chosen by mode, matching the IstKontoauszug and
			// IstUmsatzliste flags above.
			if (ViewModel.Modus == KontomanagerModi.Auszüge)
			{
				base.Print(Raldero.Types.Enums.PrintDocument.Kontoauszug, Umsätze, NavigationProperties, CustomPrintData, PrintOptions.Preview, PrintOptions.Design);
			}
			else
			{
				base.Print(Raldero.Types.Enums.PrintDocument.Banktransaktionsliste, Umsätze, NavigationProperties, CustomPrintData, PrintOptions.Preview, PrintOptions.Design);
			}
		}
		#endregion

		#region Verification of Payee

		#pragma warning disable CS8767 // Die NULL-Zulässigkeit von Verweistypen im Typ "VopOption" entspricht nicht implizit implementierten Element des Member-"ConfirmVerificationOfPayee(FinContact, FinOrder, VopOption, VopResult)".
		public bool ConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder, VopOption nVopOption, VopResult aVopResult)
		#pragma warning restore CS8767
		{
			return OnlineBankingPage.GlobalConfirmVerificationOfPayee(aContact, aOrder, nVopOption, aVopResult);
		}

        #endregion

    }

}
