/*
 * Lets a user create or edit one Vorgänge record together with its work steps (Arbeitsschritte)
 * and follow-ups (Wiedervorlagen), using the ExtendedVorgangType view model taken from the XAML
 * resources. The constructor or NavigatedTo sets VorgangID and PageMode, and RefreshData packs
 * both into the argument for the background load. LoadDataAsync either builds a new entity or
 * queries an existing one, and streams partial results through ReportProgress, where 0 carries the
 * step array and 1 carries a single Wiedervorlage. LoadDataAsyncPartial and LoadDataAsyncComplete
 * hand these results to the view model. The routed commands change the entities or view model and
 * mostly finish through SavePage or SaveData on the shared db context, which several paths guard
 * with dbLock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Seltania.Wizard;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using Priletra.life.Printing;
using Priletra.life.Scheduler;
using Raldero.Components.Threading;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Reporting.DataProviders.EntityDataProvider;

using Priletra.Navigator;
using static Priletra.Navigator.PageManager;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Enum = System.Enum;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für VorgangBearbeitenPage.xaml
	/// </summary>
	public partial class VorgangBearbeitenPage : BasePage
	{
		#region ENUMERATORS

		/// <summary>
		/// Add makes SaveData insert the new entity on its first successful save and then switch
		/// the page to Edit.
		/// </summary>
		public enum PageModes
		{
			Add = 0,
			Edit = 1
		}

		#endregion

		#region SETUP

		private static readonly bool			UseTFS;

		/// <summary>
		/// Starts as Edit. After the first successful save in Add mode, SaveData sets it back to
		/// Edit so later loads read the stored record.
		/// </summary>
		private PageModes							PageMode = PageModes.Edit;
		/// <summary>
		/// View model resolved from the "ViewModel" XAML resource in the constructor. Its Vorgang
		/// property holds the entity that is saved.
		/// </summary>
		internal ExtendedVorgangType		Vorgang;
		/// <summary>
		/// In Edit mode this is the record ID. In Add mode the same value reaches CreateNewVorgang
		/// as arguments[0], where it is read as a Vorgangsfilter ID. After the first save it holds
		/// the new record's ID.
		/// </summary>
		internal int?								VorgangID;
		/// <summary>
		/// Title given to the first work step of every newly created Vorgang.
		/// </summary>
		private readonly string					ArbeitsschrittAufnahmeTitel = "Aufnahme des Vorgangs";

		#endregion

		#region CONSTRUCTORS

		static VorgangBearbeitenPage()
		{
			try
			{
				// The flag is true only when an assembly named "Priletra.tfs" can be loaded by
				// partial name. If loading throws, the empty catch leaves it at false.
				UseTFS = System.Reflection.Assembly.LoadWithPartialName("Priletra.tfs") != null;
			}
			catch (Exception) { }
		}

		private VorgangBearbeitenPage() 
		{
			InitializeComponent();
			// FindResource can only find the XAML resource after InitializeComponent has run.
			// Setting Parent gives the view model a reference to this page.
			Vorgang = (ExtendedVorgangType)FindResource("ViewModel");
			Vorgang.Parent = this;
		}

		public VorgangBearbeitenPage(int? VorgangID, PageModes PageMode) : this()
		{
			this.VorgangID = VorgangID;
			this.PageMode = PageMode;
		}

		#endregion

		#region OVERWRITES

		/// <summary>
		/// Hides the base static method with new. Both overloads return Mitarbeiter whatever their
		/// arguments are.
		/// </summary>
		public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Mitarbeiter;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Mitarbeiter;
		}

		public override void NavigatedTo(object[] Params)
		{
			// Expects Params[0] to be convertible to int and Params[1] to be a PageModes value. An
			// empty array keeps the values set by the constructor. A null first element becomes 0
			// through Convert.ToInt32.
			if (Params.Any())
			{
				VorgangID = Convert.ToInt32(Params[0]);
				PageMode = (PageModes)Params[1];
			}
		}

		#endregion

		#region COMMAND EXECUTE / CAN EXECUTE

		public static RoutedCommand FastSearchCommand = new RoutedCommand();

		private void FastSearchCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The search runs through FastSearchAsync off the dispatcher, and FastSearchEnded then
			// applies the result. The current skip count is passed in, so each repeated press
			// moves on to the next hit. For example, with text "Mei" and skip 0 the first match is
			// returned and the count becomes 1, so the next press returns the second match. When
			// no hit is left, the count resets to 0 and the next press starts over. Any other
			// parameter value does nothing.
			if (e.Parameter.ToString() == "KUNDE")
			{
				ThreadHelper.BeginAsyncThenDispatcher(FastSearchAsync, FastSearchEnded, new object[] { e.Parameter.ToString(), Vorgang.KundeFastSearch, Vorgang.KundeFastSearchSkipCount });
			}
			else if (e.Parameter.ToString() == "KUNDEAP")
			{
				ThreadHelper.BeginAsyncThenDispatcher(FastSearchAsync, FastSearchEnded, new object[] { e.Parameter.ToString(), Vorgang.KundeApFastSearch, Vorgang.KundeApFastSearchSkipCount });
			}
		}

		/// <summary>
		/// Param holds the search key ("KUNDE" or "KUNDEAP"), the text and how many hits to skip:
		/// finds the next customer (or contact person of the current customer) whose name contains
		/// the text, in name order, and returns the key with its ID (null when there is none).
		/// </summary>
		private async System.Threading.Tasks.Task<object> FastSearchAsync(object Param)
		{
			object[] Args = (object[])Param;
			string Key = Args[0]?.ToString(), Text = Args[1]?.ToString() ?? string.Empty;
			int Skip = (int)Args[2];
			// The customer ID is captured before the query, so the contact-person search is
			// limited to the customer selected when the search started.
			int? KundeID = Vorgang.KundeID;

			await using var Db = ConnectionManager.NewDataContext(nameof(FastSearchAsync));
			// The ID is projected to int? so that FirstOrDefaultAsync yields null rather than 0
			// when nothing matches, which FastSearchEnded reads as no hit.
			int? Id = Key == "KUNDE"
				? await Db.Kontakte.Where(x => !x.TechDaten.Geloescht && x.Anzeigename.Contains(Text)).OrderBy(x => x.Anzeigename).Skip(Skip).Select(x => (int?)x.ID).FirstOrDefaultAsync()
				: await Db.KontakteAnsprechpartner.Where(x => x.KontakteId == KundeID && !x.TechDaten.Geloescht && (x.Name.Nachname.Contains(Text) || x.Name.Vorname.Contains(Text)))
					.OrderBy(x => x.Name.Nachname).ThenBy(x => x.Name.Vorname).Skip(Skip).Select(x => (int?)x.ID).FirstOrDefaultAsync();
			return new object[] { Key, Id };
		}

		private void FastSearchEnded(object Result)
		{
			// Result is the array built by FastSearchAsync: the search key first, then the found
			// ID or null.
			string ArrayPos = ((object[])Result)[0]?.ToString();
			int? SearchResult = (int?)((object[])Result)[1];

			if (ArrayPos == "KUNDE")
			{
				if (SearchResult.HasValue)
				{
					Vorgang.KundeID = SearchResult;
					// A newly chosen customer clears the contact person, because contact persons
					// are searched per customer.
					Vorgang.ApID = null;
					Vorgang.KundeFastSearchSkipCount += 1;
				}
				else
				{
					// No further hit clears the selection and resets the counter, so the next
					// search begins again at the first match.
					Vorgang.KundeID = null;
					Vorgang.KundeFastSearchSkipCount = 0;
				}
			}
			else if (ArrayPos == "KUNDEAP")
			{
				if (SearchResult.HasValue)
				{
					Vorgang.ApID = SearchResult;
					Vorgang.KundeApFastSearchSkipCount += 1;
				}
				else
				{
					Vorgang.ApID = null;
					Vorgang.KundeApFastSearchSkipCount = 0;
				}
			}
		}

		private void FastSearchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static RoutedCommand AddCommand = new RoutedCommand("AS_ADD|Arbeitsschritt hinzufügen|Ermöglicht es einen Arbeitsschritt hinzuzufügen.", typeof(VorgangBearbeitenPage));

		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Adds an empty-titled step with status 1 instead of the default 2, then requeries
			// CanExecute so bound buttons refresh.
			AddArbeitschritt("", 1);
			CommandManager.InvalidateRequerySuggested();
		}

		private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Vorgang != null && !Vorgang.IsLocked;
		}
		
		public static RoutedCommand EditCommand = new RoutedCommand("AS_EDIT|Arbeitsschritt bearbeiten|Ermöglicht es einen Arbeitsschritt zu bearbeiten.", typeof(VorgangBearbeitenPage));

		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Editing only persists the page. The parameter is needed just for CanExecute.
			SavePage();
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null;
		}

		public static RoutedCommand DelCommand = new RoutedCommand("AS_DEL|Arbeitsschritt löschen|Ermöglicht es einen Arbeitsschritt zu löschen.", typeof(VorgangBearbeitenPage));

		private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Soft delete: the step is flagged in TechDaten and saved. It is removed from the
			// visible list only when SavePage succeeds, so a failed save leaves it shown.
			ArbeitsschrittViewModel Arbeitsschritt = Vorgang.SelectedItem;
			if (Msg.Show("Arbeitsschritt löschen", "Arbeitsschritt löschen", $"Wollen Sie den Arbeitsschritt '{Arbeitsschritt.Entry.Titel}' wirklich löschen?", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) == MsgResult.Yes)
			{
				TechDatenType tn = Arbeitsschritt.Entry.TechDaten;
				tn.Geloescht = true;
				tn.GeloeschtDatum = DateTime.Now;
				tn.GeloeschtUser = MainModule.ActUser.Acronym;

				if (SavePage())
				{
					Vorgang.Arbeitsschritte.Remove(Arbeitsschritt);
				}
			}
		}

		private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null && Vorgang != null && !Vorgang.IsLocked;
		}

		public static RoutedCommand StatusChangeCommand = new RoutedCommand("Status_CHANGE|Status wechseln|Ermöglicht es den Vorgangsstatus zu wechseln.", typeof(VorgangBearbeitenPage));

		private void StatusChangeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			VorgängeStatus Status = (VorgängeStatus)e.Parameter;
			// CanExecute below allows a status only if VorgängeStatusWechselGründe has a row from
			// the current StatusID to it. For example, moving from 1 to 3 needs a row with
			// AlterStatus 1 and NeuerStatus 3.
			Vorgang.SetStatus(Status.ID);
		}

		private void StatusChangeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			VorgängeStatus Status = (VorgängeStatus)e.Parameter;
			e.CanExecute = Listings.VorgängeStatusWechselGründe.Where(s => s.NeuerStatus == Status.ID && s.AlterStatus == Vorgang.Vorgang.StatusID).Any();
		}

		public static RoutedCommand AddWiedervorlageCommand = new RoutedCommand("WVD_ADD|Wiedervorlage hinzufügen|Ermöglicht es eine Wiedervorlage hinzuzufügen.", typeof(VorgangBearbeitenPage));

		private void AddWiedervorlageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The first save gives a new Vorgang its stored ID before the Wiedervorlage references
			// it. The second save writes the Wiedervorlage itself. wv.ID and its TechDaten are
			// read only after that second save.
			if (!SaveData(false)) return;
			VorgängeWiedervorlage wv = new VorgängeWiedervorlage()
			                           {
			                           	Aktiv = true,
			                           	Zeit = DateTime.Now,
				                           MitarbeiterID = MainModule.ActUser.UserId,
			                           	VorgangID = Vorgang.Vorgang.ID
			                           };
			db.VorgängeWiedervorlage.Add(wv);
			if (!SaveData(false)) return;
			Vorgang.AddWiedervorlage(new VorgängeWiedervorlageViewModel(wv));
			// No appointment is created when Scheduler is null. Otherwise a 15-minute entry
			// starting now is added, keyed by the Wiedervorlage ID, with the selected step's
			// description as text.
			MainWindowViewModel.Scheduler?.AddTermin(wv.ID, AppointmentParticipantTypes.VorgangWiedervorlage, $"#NST{Vorgang.Vorgang.ID}: {Vorgang.Titel}", $"Eintrag vom {wv.TechDaten.ErstelltDatum.ToShortDateString()}|{wv.TechDaten.ErstelltUser.ToUpper()}", true, $"Wv: #NST{Vorgang.Vorgang.ID}: {Vorgang.Titel}", DateTime.Now, null, false, Vorgang.SelectedItem?.Beschreibung, new TimeSpan(0, 15, 0), "wiedervorlage");
		}

		private void AddWiedervorlageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static RoutedCommand DelWiedervorlageCommand = new RoutedCommand("WVD_DEL|Wiedervorlage löschen|Ermöglicht es eine Wiedervorlage zu löschen.", typeof(VorgangBearbeitenPage));

		private void DelWiedervorlageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Same soft-delete pattern as for work steps. Here the parameter is the view model,
			// and its DbEntry carries the flags.
			VorgängeWiedervorlageViewModel Wiedervorlage = (VorgängeWiedervorlageViewModel)e.Parameter;
			if (Msg.Show("Wiedervorlage löschen", "Wiedervorlage löschen", "Wollen Sie diese Wiedervorlage wirklich löschen?", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) == MsgResult.Yes)
			{
				TechDatenType tn = Wiedervorlage.DbEntry.TechDaten;
				tn.Geloescht = true;
				tn.GeloeschtUser = MainModule.ActUser.Acronym;
				tn.GeloeschtDatum = DateTime.Now;

				if (SavePage())
				{
					Vorgang.RemoveWiedervorlage(Wiedervorlage);
				}
			}
		}

		private void DelWiedervorlageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null;
		}

		public static RoutedCommand ActivateWiedervorlageCommand = new RoutedCommand("WVD_ACTIVATE|Wiedervorlage aktivieren|Ermöglicht es eine Wiedervorlage zu löschen.", typeof(VorgangBearbeitenPage));

		private void ActivateWiedervorlageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Here the parameter is the entity itself, not a view model. Aktiv is toggled without
			// a save in this handler.
			VorgängeWiedervorlage Wiedervorlage = (VorgängeWiedervorlage)e.Parameter;
			Wiedervorlage.Aktiv = !Wiedervorlage.Aktiv;
		}

		private void ActivateWiedervorlageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null;
		}

		public static RoutedCommand TimeSetCommand = new RoutedCommand();

		/// <summary>
		/// Stamps the current time into FeedbackAm of the step passed as parameter. No save happens
		/// here.
		/// </summary>
		private void TimeSetCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			((VorgängeArbeitsschritte)e.Parameter).FeedbackAm = DateTime.Now;
		}

		private void TimeSetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null;
		}

		public static RoutedCommand ArbeitsschritteStatusChangeCommand = new RoutedCommand("AsStatus_CHANGE|Arbeitsschrittstatus wechseln|Ermöglicht es den Arbeitsschrittstatus zu wechseln.", typeof(VorgangBearbeitenPage));

		private void ArbeitsschritteStatusChangeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			VorgängeArbeitsschritteStatus Status = (VorgängeArbeitsschritteStatus)e.Parameter;
			// Changes the status of the selected step only. CanExecute disables the status that
			// step already has, and disables all statuses when no step is selected.
			Vorgang.SelectedItem.StatusID = Status.ID;
		}

		private void ArbeitsschritteStatusChangeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			VorgängeArbeitsschritteStatus Status = (VorgängeArbeitsschritteStatus)e.Parameter;
			e.CanExecute = Vorgang?.SelectedItem != null && !(Vorgang.SelectedItem.StatusID == Status.ID);
		}

		public static RoutedCommand ApPhoneCommand = new RoutedCommand();

		private void ApPhoneCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{

		}

		private void ApPhoneCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static RoutedCommand ApMailCommand = new RoutedCommand();

		private void ApMailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string Target;
			// Picks the recipient: a non-empty string DataContext on the clicked ToolbarButton
			// wins. Otherwise EMail1 of the contact person is used, falling back to EMail2. With
			// neither, a message is shown and nothing else happens.
			if (e.OriginalSource is ToolbarButton && ((ToolbarButton)e.OriginalSource).DataContext != null && (((ToolbarButton)e.OriginalSource).DataContext) is string && !string.IsNullOrEmpty(((ToolbarButton)e.OriginalSource).DataContext?.ToString()))
			{
				Target = ((ToolbarButton)e.OriginalSource).DataContext.ToString();
			}
			else if (Vorgang.ApKommunikation != null && (!string.IsNullOrEmpty(Vorgang.ApKommunikation.EMail1) || !string.IsNullOrEmpty(Vorgang.ApKommunikation.EMail2)))
			{
				Target = string.IsNullOrEmpty(Vorgang.ApKommunikation.EMail1) ? Vorgang.ApKommunikation.EMail2 : Vorgang.ApKommunikation.EMail1;
			}
			else
			{
				Msg.Show("E-Mail schreiben", "Keine E-Mail-Adresse", "Stellen Sie sicher, dass Sie eine E-Mail-Adresse bei der Korrenspondenzanschrift des Ansprechpartners hinterlegt haben.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK);
				return;
			}

			if (Vorgang.Vorgang.KundeAnsprechpartnerID != null)
			{
				// The contact person navigation property is loaded here because the salutation
				// below reads its name.
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.KundeAnsprechpartner));
				try
				{
					// The salutation is put in front of the existing clipboard text, and an empty
					// clipboard is replaced by "TEXT". An Anrede of "Herr" in any casing gives
					// "Sehr geehrter", and anything else gives "Sehr geehrte". Exceptions in this
					// step are ignored, so the mail client still opens.
					string OldClipboardContent = System.Windows.Clipboard.GetText();
					if (string.IsNullOrEmpty(OldClipboardContent))
						OldClipboardContent = "TEXT";
					System.Windows.Clipboard.SetText("Sehr geehrte" + (Vorgang.Vorgang.KundeAnsprechpartner.Name.Anrede.ToLower() == "herr" ? "r" : "") + " " + Vorgang.Vorgang.KundeAnsprechpartner.Name.ToString(NameType.NameFormat.AnredeTitelNachname) + "," + Environment.NewLine + Environment.NewLine + OldClipboardContent + Environment.NewLine);
				}
				catch (Exception) { }
			}

			try
			{
				// The subject is escaped for the mailto URI. UseShellExecute is needed for
				// Process.Start to hand a URI to the shell on .NET Core, where it defaults to
				// false.
				Process.Start(new ProcessStartInfo("mailto:" + Target + "?subject=" + Uri.EscapeDataString("Support-Ticket #NST" + Vorgang.Vorgang.ID + ": " + Vorgang.Titel)) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				Msg.Show("E-Mail schreiben", "Kein Standard-E-Mail-Programm", "Stellen Sie sicher, dass Sie ein Programm installiert haben, mit dem Sie E-Mails verschicken können.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK, ex);
				return;
			}

			// Reached only when the mail client started, because the catch above returns.
			// Parameter "ADD" then logs a "E-Mail an Kunden" step with status 2.
			if (e.Parameter.ToString() == "ADD")
			{
				AddArbeitschritt("E-Mail an Kunden", 2);
			}
		}

		private void ApMailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static RoutedCommand ApUpdateCommand = new RoutedCommand();

		private void ApUpdateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Vorgang.UpdateApInfo();
		}

		private void ApUpdateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Vorgang != null && Vorgang.ApID != null;
		}

		/// <summary>
		/// Builds a step owned by the current user, with the Vorgang's contact person as feedback
		/// partner and the current time as start. The step is selected and then saved.
		/// </summary>
		private void AddArbeitschritt(string Titel, int StdStatusID = 2)
		{
			VorgängeArbeitsschritte ass = new VorgängeArbeitsschritte
			                              {
			                              	StatusID = StdStatusID,
			                              	Titel = Titel,
			                              	ZuständigkeitID = MainModule.ActUser.UserId,
			                              	FeedbackAP = Vorgang.Vorgang.KundeAnsprechpartnerID,
			                              	Bearbeitungszeitraum = new ZeitraumType() { Von = DateTime.Now }
			                              };

			ArbeitsschrittViewModel vm = new ArbeitsschrittViewModel()
			                             {
			                             	Entry = ass,
			                             	DbEntryFilterfelderArbeitsschritt = ass.FilterfelderVorgängeArbeitsschritte,
			                             	Parent = Vorgang
			                             };
			// Both lists are updated: the entity collection is what the context saves, and the
			// view model collection is what the page shows.
			Vorgang.Vorgang.Arbeitsschritte.Add(ass);
			Vorgang.Arbeitsschritte.Add(vm);
			Vorgang.SelectedItem = vm;
			SaveData(false);
		}

		private void ContextOpen_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (sender is FrameworkElement)
			{
				FrameworkElement Control = (FrameworkElement)sender;
				// Opens the element's context menu on a left click and anchors it to that element.
				Control.ContextMenu.IsOpen = true;
				Control.ContextMenu.PlacementTarget = Control;
			}
		}

		public static RoutedCommand PriletraStartCommand = new RoutedCommand();

		private void PriletraStartCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// This local shadows the db field, which is reached through this.db. Single throws
			// unless exactly one record has the stored database ID.
			PriletraVerträgeDatenbanken db;
			using (dbLock.EnterScope())
			{
				db = this.db.PriletraVerträgeDatenbanken.Single(x => x.ID == Vorgang.Vorgang.PriletraDatenbankID);
			}
			// A parameter starting with "RELEASE" or "DEBUG" selects the debug flag passed to
			// StartQlProcess. Any other parameter starts nothing.
			if (e.Parameter.ToString().StartsWith("RELEASE"))
				DatabaseManager.Instance().StartQlProcess(false, db.ID);
			else if (e.Parameter.ToString().StartsWith("DEBUG"))
				DatabaseManager.Instance().StartQlProcess(true, db.ID);
		}

		private void PriletraStartCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter != null && Vorgang.Vorgang != null && Vorgang.Vorgang.PriletraDatenbankID != null;
		}

		public static RoutedCommand OpenDbCommand = new RoutedCommand();

		private void OpenDbCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainWindow.PageManager.OpenPage(typeof(DatenbankenPage), new object[] { Vorgang.Vorgang.PriletraDatenbankID }, "Datenbestände", NewTabOption.ChangeNever);
		}

		private void OpenDbCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Vorgang.Vorgang != null && Vorgang.Vorgang.PriletraDatenbankID != null;
		}

		#endregion

		#region ACTIONMENU

		protected override void ActivateActionMenu()
		{
			AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.File_Close_Complete, false, Foreground: IconColors.DeleteRed);
			AddMenuItem(OpenLogViewer, "Logbücher öffnen", Icons.Import_Export_Backup_Restore, true, Foreground: IconColors.Service_Orange);
			AddMenuItem(OpenEmawSupportWizard, "EMAW-Support Assistent starten", Icons.Share_General_Synchronize, true, Foreground: IconColors.Navigation_Blue);
		}

		// Diese Methode öffnet den EmawSupportWizard und als Parameter wird die Vorgangsnummer und der letzte Arbeitschritt-Titel des Vorganges übergeben.
		private void OpenEmawSupportWizard(object sender, RoutedEventArgs e)
		{
			// Reason comes from the currently selected step and is null when no step is selected.
			EmawSupportWizardParameter parameters = new EmawSupportWizardParameter()
			                                        {
			                                        	Vorgangsnummer = $"#NST{Vorgang.Vorgang.ID}",
			                                        	Reason = Vorgang.SelectedItem?.Entry?.Titel,
			                                        };
			EmawSupportWizard wizard = new EmawSupportWizard(parameters);

			wizard.ShowDialog();
		}

		private void OpenLogViewer(object sender, RoutedEventArgs e)
		{
			if (Vorgang.DbID != null)
			{
				// Both lookups use Single, so a missing record throws. The contact surname is
				// passed only when a contact person is set.
				string DB = db.PriletraVerträgeDatenbanken.Where(d => d.ID == Vorgang.DbID).Select(d => d.DbName).Single();
				string AP = Vorgang.ApID != null ? db.KontakteAnsprechpartner.Where(d => d.ID == Vorgang.ApID).Select(d => d.Name.Nachname).Single() : null;

				MainModule.NavigateTo(typeof(LogviewerPage), new object[] { DB, AP }, "Logbücher", false, null);
			}
			else
			{
				Msg.Show("Logbücher öffnen", "Fehlende Angaben", $"Es wurde kein Datenbestand ausgewählt.<br/><br/>Wählen Sie einen Datenbestand auf und wiederholen Sie den Vorgang.");
			}
		}

		#endregion

		#region LOAD PAGE

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// Clears the steps before loading, so entries from an earlier load are not shown while
			// the new data arrives.
			Vorgang.Arbeitsschritte.Clear();
			return true;
		}

		/// <summary>
		/// Runs on the BackgroundWorker thread. Argument is the [VorgangID, PageMode] pair built by
		/// RefreshData. A null return, as on cancellation, leaves the view model's entity untouched
		/// in LoadDataAsyncComplete.
		/// </summary>
		protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
			object[] arguments = (object[])Argument;
			PageModes pageMode = (PageModes)arguments[1];

			if (worker.CancellationPending) return null;

			Vorgänge vorgang;

			if (pageMode == PageModes.Add)
			{
				// Vorgang erstellen
				vorgang = CreateNewVorgang(worker, arguments);
			}
			else
			{
				// Vorgang laden
				vorgang = LoadExistingVorgang(worker, arguments);
			}

			return vorgang;
		}

		private Vorgänge CreateNewVorgang(System.ComponentModel.BackgroundWorker worker, object[] arguments)
		{
			// The new entity is not added to the context here. SaveData adds it on the first save
			// in Add mode.
			Vorgänge tmp = new Vorgänge
			                {
			                	StatusID = 1, // 'Offen'
			                	Priorität = 1 // Normal
			                };

			VorgängeArbeitsschritte ass = new VorgängeArbeitsschritte
			                              {
			                              	StatusID = 2, // 'Laufend'
			                              	Titel = ArbeitsschrittAufnahmeTitel,
			                              	ZuständigkeitID = MainModule.ActUser.UserId,
			                              	Bearbeitungszeitraum = new ZeitraumType() { Von = DateTime.Now }
			                              };
			tmp.Arbeitsschritte.Add(ass);

			// The first step goes out as progress 0, the same shape LoadExistingVorgang reports,
			// so LoadDataAsyncPartial handles both paths alike.
			worker.ReportProgress(0, new[] { new ArbeitsschrittViewModel(ass, ass.FilterfelderVorgängeArbeitsschritte, Vorgang) });
			// First throws if no reason from status 0 to 1 is listed. That exception reaches
			// LoadDataAsyncComplete.
			tmp.StatuswechselgrundID = Listings.VorgängeStatusWechselGründe.Where(s => s.NeuerStatus == 1 && s.AlterStatus == 0).Select(s => s.ID).First(); // 'Vorgang wurde neu angelegt'
			tmp.ZuständigkeitID = MainModule.ActUser.UserId;
			// Uses the first contact type whose name contains "telefon" in any casing, or 0 when
			// there is none.
			tmp.KontaktartID = Listings.VorgängeKontaktarten.Where(s => s.Bezeichnung.ToLower().Contains("telefon")).Select(s => s.ID).FirstOrDefault();
			if (arguments[0] != null)
			{
				// In Add mode arguments[0] is read as a Vorgangsfilter ID, and the new Vorgang is
				// registered under it.
				tmp.VorgangsfilterReg.Add(new VorgangsfilterReg { VorgangsfilterID = (int)arguments[0] });
			}

			return tmp;
		}

		private Vorgänge LoadExistingVorgang(System.ComponentModel.BackgroundWorker worker, object[] arguments)
		{
			// Single below throws when no Vorgang has this ID, and the exception ends up in
			// LoadDataAsyncComplete.
			int vorgId = (int)arguments[0];

			Vorgänge vorgang;
			IEnumerable<VorgängeWiedervorlage> wv;

			using (dbLock.EnterScope())
			{
				if (worker.CancellationPending) return null;

				vorgang = db.Vorgänge.Include("VorgangsfilterReg").Include("FilterfelderVorgänge").Include("FilterfelderVorgänge.Filterfeld").Where(v => v.ID == vorgId).Single();

				if (worker.CancellationPending) return null;

				// Loads non-deleted steps newest first. ToArray runs the query before the view
				// models are built in memory. The whole array is reported as progress 0 while the
				// lock is held.
				ArbeitsschrittViewModel[] asses = db.VorgängeArbeitsschritte.Include("FilterfelderVorgängeArbeitsschritte").Include("FilterfelderVorgängeArbeitsschritte.Filterfeld").Where(v => v.VorgangID == vorgId && v.TechDaten.Geloescht == false).OrderByDescending(v => v.ID).ToArray().Select(x => new ArbeitsschrittViewModel(x, x.FilterfelderVorgängeArbeitsschritte, Vorgang)).ToArray();
				worker.ReportProgress(0, asses);
			}

			// The lock is released between the two queries and taken again for the Wiedervorlagen.
			using (dbLock.EnterScope())
			{
				if (worker.CancellationPending) return null;

				wv = db.VorgängeWiedervorlage.Where(v => v.VorgangID == vorgId && v.TechDaten.Geloescht == false).OrderByDescending(v => v.ID).ToArray();
			}

			foreach (VorgängeWiedervorlage w in wv)
			{
				if (worker.CancellationPending) return null;

				// Each Wiedervorlage is reported on its own as progress 1, and cancellation is
				// checked between reports.
				worker.ReportProgress(1, w);
			}

			return vorgang;
		}

		/// <summary>
		/// PercentageLoaded serves as a message kind, not a percentage. 0 replaces the whole step
		/// collection with the reported array, and 1 appends one Wiedervorlage.
		/// </summary>
		protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			if (PercentageLoaded == 0)
			{
				Vorgang.Arbeitsschritte = new System.Collections.ObjectModel.ObservableCollection<ArbeitsschrittViewModel>((ArbeitsschrittViewModel[])PartialLoadedData);
			}
			else if (PercentageLoaded == 1)
			{
				Vorgang.AddWiedervorlage(new VorgängeWiedervorlageViewModel((VorgängeWiedervorlage)PartialLoadedData));
			}
		}

		/// <summary>
		/// On an error, Abort returns false, while Retry and Ignore both fall through to true. The
		/// entity is assigned only when loading was not cancelled and produced data. The worx
		/// settings and status reasons are then initialized against it.
		/// </summary>
		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				MsgResult result = Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Retry, Exception);
				if (result == MsgResult.Retry)
				{
					// Platzhalter: try again not possible
				}
				else if (result == MsgResult.Abort)
				{
					return false;
				}
			}
			else
			{
				if (!Canceled)
				{
					if (LoadedData != null)
					{
						Vorgang.Vorgang = (Vorgänge)LoadedData;
						Vorgang.CheckAndLoadWorxSettings();
						Vorgang.InitializeStatusWechselGründe();
					}
				}
			}
			return true;
		}

		#endregion

		#region SAVE PAGE

		/// <summary>
		/// Loops so that a failed save can be retried in place. Ignore returns true as if the save
		/// had worked, Abort returns false to the caller, and Retry (or any other answer) tries
		/// the save again.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			while (true)
			{
				try
				{
					// When Cancel is true or no entity is loaded, nothing is written and the
					// method returns true.
					if (!Cancel && Vorgang.Vorgang != null)
					{
						// The IsInContext check stops a Retry after a failed SaveChanges from
						// adding the same new entity a second time. PageMode switches to Edit only
						// after a successful save.
						if (PageMode == PageModes.Add && !db.IsInContext(Vorgang.Vorgang))
						{
							db.Vorgänge.Add(Vorgang.Vorgang);
						}

						// DetectChanges runs first, so that property edits made through bindings
						// show up in the entry states read next.
						db.DetectChanges();
						List<object> mods = new List<object>();
						foreach (EntityEntry modifiedEntry in db.GetModifiedEntityEntries())
						{
							// modifiedEntry.State = Modified / (wird bei letztem SaveChanges auf Unchanged gesetzt)
							var entity = modifiedEntry.Entity;

							// Vorgänge and work steps get change stamps. Only Vorgänge are
							// collected, so they can be passed on to VorgängePage.
							if (entity is Vorgänge)
							{
								((Vorgänge)entity).TechDaten.GeaendertDatum = DateTime.Now;
								((Vorgänge)entity).TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
								mods.Add(((Vorgänge)entity));
							}
							else if (entity is VorgängeArbeitsschritte)
							{
								((VorgängeArbeitsschritte)entity).TechDaten.GeaendertDatum = DateTime.Now;
								((VorgängeArbeitsschritte)entity).TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
							}
							else if (entity is FilterfelderVorgänge)
							{
								// A filter field with an empty entry is not kept. One that was
								// only just added is detached, so no row is inserted. One that
								// already exists is removed, so its row is deleted.
								if (string.IsNullOrWhiteSpace(((FilterfelderVorgänge)entity).Eintrag))
								{
									if (modifiedEntry.State == EntityState.Added)
										db.Detach(entity);
									else
										db.FilterfelderVorgänge.Remove((FilterfelderVorgänge)entity);
								}
							}
							else if (entity is FilterfelderVorgängeArbeitsschritte)
							{
								if (string.IsNullOrWhiteSpace(((FilterfelderVorgängeArbeitsschritte)entity).Eintrag))
								{
									if (modifiedEntry.State == EntityState.Added)
										db.Detach(entity);
									else
										db.FilterfelderVorgängeArbeitsschritte.Remove((FilterfelderVorgängeArbeitsschritte)entity);
								}
							}
						}

						if (mods.Count > 0)
						{
							// Hands the changed Vorgänge to open VorgängePage instances.
							PageFrame.Manager.UpdateEntries(typeof(VorgängePage), string.Empty, this, mods.ToArray());
						}
						db.SaveChanges();

						// After the first insert, the generated ID is kept and the mode becomes
						// Edit, so RefreshData loads the stored record instead of creating
						// another. The list page is marked to reload.
						if (PageMode == PageModes.Add)
						{
							PageMode = PageModes.Edit;
							VorgangID = Vorgang.Vorgang.ID;

							MustReload(typeof(VorgängePage));
						}
					}
					return true;
				}
				catch (Exception ex)
				{
					MsgResult result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreAbortRetry, MsgIcons.Exclamation, MsgResult.Retry, ex);
					if (result == MsgResult.Ignore)
					{
						return true;
					}
					else if (result == MsgResult.Abort)
					{
						return false;
					}
				}
			}
		}

		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			// The passed argument is always replaced, because LoadDataAsync expects exactly
			// [VorgangID, PageMode].
			Argument = new object[] { VorgangID, PageMode };
			return base.RefreshData(Argument, ForceRefresh);
		}

		#endregion

		#region OTHER EVENTS

		private void KontaktartComboEditor_EditSource(object sender, EventArgs e)
		{
			// Opens the configuration page for contact types, so the combo's source list can be
			// edited.
			MainWindow.PageManager.OpenPage(typeof(VorgangKonfigPage), new object[] { VorgangKonfigPage.PageKonfigMode.Kontaktart }, "Vorgangskontaktarten", NewTabOption.ChangeNever);
		}

		private void Statuswechselgrund_EditSource(object sender, EventArgs e)
		{
			MainWindow.PageManager.OpenPage(typeof(VorgangKonfigPage), new object[] { VorgangKonfigPage.PageKonfigMode.StatusWechselGründe }, "Statuswechselgründe", NewTabOption.ChangeNever);
		}

		#endregion

		#region INTERFACES

		public override void Print(bool Preview, bool Design)
		{
			// The navigation tree tells EntityDataProvider which related objects under "Daten" the
			// report may read. Every path added here has to be reachable from the view model.
			EntityDataProvider.NavigationProperties nav_daten = new EntityDataProvider.NavigationProperties("Daten", "");
			nav_daten.Add("ApKommunikation");
			nav_daten.Add("StatusWechselGründe");
			EntityDataProvider.NavigationProperties nav_vorgang = nav_daten.Add("Vorgang");
			EntityDataProvider.NavigationProperties nav_arbeitsschritte = nav_vorgang.Add("Arbeitsschritte");
			nav_arbeitsschritte.Add("Zuständigkeit").Add("Name");
			nav_arbeitsschritte.Add("TechDaten");
			nav_arbeitsschritte.Add("Status");
			nav_arbeitsschritte.Add("FeedbackAnsprechpartner").Add("Name");
			EntityDataProvider.NavigationProperties nav_kunde = nav_vorgang.Add("Kunde");
			nav_kunde.Add("Firmenname");
			nav_kunde.Add("Name");
			nav_kunde.Add("Adressen").Add("Anschrift");
			nav_vorgang.Add("Kontaktart");
			nav_vorgang.Add("Statuswechselgrund");
			nav_vorgang.Add("PriletraDatenbank");
			nav_vorgang.Add("Status");
			nav_vorgang.Add("Zuständigkeit").Add("Name");
			nav_vorgang.Add("TechDaten");

			Dictionary<string, object> pars = new Dictionary<string, object>();
			// Nothing is printed when the context, view model or entity is missing.
			if (db != null && Vorgang != null && Vorgang.Vorgang != null)
			{
				ExtendedVorgangType Daten = Vorgang;
				List<int> vorgangsfilter = Vorgang.Vorgang.VorgangsfilterReg.Select(f => f.VorgangsfilterID).ToList();
				Priletra.life.data.EntityClasses.PersonenBase pBearbeiter;

				// Under the lock, navigation properties are loaded explicitly. The queries whose
				// results are discarded still bring the status, person and filter rows into the
				// context. There EF Core's relationship fix-up attaches them to the tracked steps
				// and registrations the report reads.
				using (dbLock.EnterScope())
				{
				// Alle Datensätze, die für den Druck benötigt werden, werden hier zugriffslokal geladen
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Kontaktart));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Kunde));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Kundenadresse));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.PriletraDatenbank));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Status));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Statuswechselgrund));
				db.LoadProperty(Vorgang.Vorgang, nameof(Vorgang.Vorgang.Zuständigkeit));

				// Geschlossen durch, wird vielleicht für die Reports benötigt
				pBearbeiter = db.PersonenBase.Where(m => m.ID == Vorgang.Vorgang.GeschlossenDurchMaID).FirstOrDefault();

				// zu jedem Arbeitsschritt den zugehörigen Status zugreifbar machen
				Vorgang.Vorgang.Arbeitsschritte.Select(a => db.VorgängeArbeitsschritteStatus.Where(s => s.ID == a.StatusID).ToArray()).ToArray();
				// zu jedem Arbeitsschritt den Feedback-Ansprechpartner zugriffsbereit machen
				Vorgang.Vorgang.Arbeitsschritte.Select(a => db.PersonenBase.Where(p => p.ID == a.FeedbackAP).ToArray()).ToArray();

				// Vorgangsfilter ermitteln
				db.FilterCategoriesBase.Where(f => vorgangsfilter.Contains(f.ID) && f.TechDaten.Geloescht == false).ToArray();
				}

				// Reportparameter mit Werten füllen
				pars.Add("Vorgangsnummer", Vorgang.Vorgang.ID.ToString("00000"));
				// Status is available here because LoadProperty loaded it above.
				pars.Add("Vorgang.Status", Vorgang.Vorgang.Status.Bezeichnung);
				// Casting to the nullable enum makes the parameter the enum member's name, or an
				// empty string when Priorität is null.
				pars.Add("Vorgang.Priorität", ((VorgangsPrioritäten?)Vorgang.Vorgang.Priorität).ToString());
				// Left empty when no person matches GeschlossenDurchMaID.
				pars.Add("Vorgang.GeschlossenMitarbeiter", pBearbeiter?.Name.ToString(NameType.NameFormat.NachnameVorname) ?? "");
				// Picks the registration matching the view model's Kategorie and falls back to an
				// empty string when there is none.
				pars.Add("Vorgang.Kategorie", Vorgang.Vorgang.VorgangsfilterReg.Where(f => f.VorgangsfilterID == Vorgang.Kategorie).Select(f => f.Vorgangsfilter.Bezeichnung).DefaultIfEmpty(string.Empty).FirstOrDefault());

				base.Print(PrintDocument.Vorgang, Daten, nav_daten, pars, Preview, Design);
			}
		}

		#endregion

		#region PRIVATE METHODS

		private void Richtext_SourceUpdated(object sender, DataTransferEventArgs e)
		{
			// Requeries CanExecute after the rich text changes, so command buttons reflect the
			// edited content.
			CommandManager.InvalidateRequerySuggested();
		}

		#endregion
	}
}
