/*
 * Drives a WPF page for one course (Unterrichte), either a course of a category or the courses
 * bound to an order (AuftragID), with the mode set by a constructor or NavigatedTo. The background
 * load reads the course, its participant registrations and its sections and streams them as
 * numbered progress messages to LoadDataAsyncPartial. Its completion creates and saves a new
 * course when none is in edit, then loads course-book entries for a date range. Routed command
 * handlers edit sections, registrations and course-book entries, mostly staging changes in the
 * shared context under dbLock and committing through SavePage, while SaveData stamps change date
 * and user before saving. A documentation sync runs participant by participant on a context of its
 * own, and closing or navigating away starts it first when automatic sync is on and none has
 * finished.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.HandleDecorator;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduling;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components;
using Raldero.Components.Committers;
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.Navigator;
using Priletra.life;
using Priletra.life.Content.Ablaufpläne;
using Priletra.life.Content.Unterricht;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Priletra.life.Printing.Reports;
using Priletra.life.Printing.Reports.Kurse;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Priletra.tokenizer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for KurseUnterrichtePage.xaml
	/// </summary>
	public partial class KurseUnterrichtePage : BasePage
	{
		/// <summary>
		/// Resolved from the XAML resource "ViewModel" in the constructor and used as DataContext;
		/// every handler reads and writes page state through it, and it gets a back-reference to
		/// this page through Parent.
		/// </summary>
		private readonly KursViewModel ViewModel;
		/// <summary>
		/// Exists only while a documentation sync runs: StartSynchronisation creates it, and
		/// SynchronizationCompleted saves, disposes and resets it to null, which is exactly what
		/// SyncIsRunning tests.
		/// </summary>
		private QlDataContext syncdb = null;

		#region Commands

		/// <summary>
		/// Routed commands of this page, each paired with a CanExecute and an Executed handler
		/// further down; commands built with a name text carry a three-part text separated by '|',
		/// while OK, cancel, paging and UE commands are created without one.
		/// </summary>
		public static RoutedCommand DelBausteinCommand = new RoutedCommand("Unterricht_DEL|Kurs/Unterricht löschen|Erlaubt das Löschen von Kursen", typeof(KurseUnterrichtePage));
		public static RoutedCommand AddCommand = new RoutedCommand("Abschnitt_ADD|Abschnitt hinzufügen|Erlaubt das Hinzufügen von Kursinhalten", typeof(KurseUnterrichtePage));
		public static RoutedCommand EditCommand = new RoutedCommand("Abschnitt_EDIT|Abschnitt bearbeiten|Erlaubt das Ändern von Kursinhalten", typeof(KurseUnterrichtePage));
		public static RoutedCommand DelCommand = new RoutedCommand("Abschnitt_DEL|Abschnitt löschen|Erlaubt das Löschen von Kursinhalten", typeof(KurseUnterrichtePage));

		public static RoutedCommand MultiOperationCommand = new RoutedCommand("MULTIOPERATION|Mehrfachbearbeitung|Erlaubt das Bearbeiten von mehreren Tn gleichzeitig.", typeof(KurseUnterrichtePage));
		public static RoutedCommand OkCommand = new RoutedCommand();
		public static RoutedCommand CancelCommand = new RoutedCommand();

		public static RoutedCommand EditTNCommand = new RoutedCommand("TN_EDIT|Teilnehmer bearbeiten|Erlaubt das Ändern der Tn-Registrierung zum Kurs", typeof(KurseUnterrichtePage));
		public static RoutedCommand OkTNCommand = new RoutedCommand();
		public static RoutedCommand CancelTNCommand = new RoutedCommand();
		public static RoutedCommand AddTeilnehmerCommand = new RoutedCommand("TN_ADD|Teilnehmer hinzufügen|Erlaubt das Hinzufügen von Personen zum Kurs", typeof(KurseUnterrichtePage));
		public static RoutedCommand DelTeilnehmerCommand = new RoutedCommand("TN_DEL|Teilnehmer entfernen|Erlaubt das Entfernen einer Person aus dem Kurs.", typeof(KurseUnterrichtePage));

		public static RoutedCommand EditKBCommand = new RoutedCommand("KB_EDIT|Kursbucheintrag bearbeiten|Erlaubt das Ändern eines Kursbucheintrags.", typeof(KurseUnterrichtePage));
		public static RoutedCommand OkKBCommand = new RoutedCommand();
		/// <summary>
		/// One command for all course-book paging; its string parameter selects the action in
		/// PagingCommandExecuted.
		/// </summary>
		public static RoutedCommand PagingCommand = new RoutedCommand();
		public static RoutedCommand CancelKBCommand = new RoutedCommand();
		public static RoutedCommand AddKBCommand = new RoutedCommand("KB_ADD|Kursbucheintrag hinzufügen|Erlaubt das Erstellen eines neuen Kursbucheintrags.", typeof(KurseUnterrichtePage));
		public static RoutedCommand DuplicateKBCommand = new RoutedCommand("KB_DUP|Kursbucheintrag duplizieren|Erlaubt das Duplizieren eines Kursbucheintrags.", typeof(KurseUnterrichtePage));
		public static RoutedCommand DelKBCommand = new RoutedCommand("KB_DEL|Kursbucheintrag löschen|Erlaubt das Entfernen eines Kursbucheintrags.", typeof(KurseUnterrichtePage));
		public static RoutedCommand ChangeStateCommand = new RoutedCommand("CHANGE_STATE_DIRECT|Eintragstatus ändern|Gestattet die Änderung des Status von Kursbucheinträgen.", typeof(KurseUnterrichtePage));
		public static RoutedCommand SyncCommand = new RoutedCommand($"SYNCKURSBUCH|Kursbuch mit Dokumentation synchronisieren|Gestattet die Übernahme der Kursbucheinträge in Qualifizierung{'→'}Unterrichte", typeof(KurseUnterrichtePage));
		public static RoutedCommand ViewCommand = new RoutedCommand("CHANGEVIEW|Kursbuchansicht ändern|Ermöglicht es dem Benutzer, alle Kursbucheinträge, statt nur eigene, aufzurufen.", typeof(KurseUnterrichtePage));
		public static RoutedCommand SelectAblaufplanCommand = new RoutedCommand("SELECTAP|Ablaufplan ändern|Ermöglicht das Ändern des Lehr-/Ablaufplans.", typeof(KurseUnterrichtePage));
		public static RoutedCommand BerechneUECommand = new RoutedCommand();

		#endregion Commands

		#region Constructor

		/// <summary>
		/// The dialog events are wired once here; the view model is fetched after
		/// InitializeComponent because FindResource looks it up in the resources the XAML defines,
		/// and it throws if the resource is missing.
		/// </summary>
		public KurseUnterrichtePage()
			: base()
		{
			InitializeComponent();

			PrinterSettingsWindow.OkButtonClicked += PrinterSettingsWindow_OkButtonClicked;
			ChangeKwEditWindow.OkButtonClicked += ChangeKwEditWindow_OkButtonClicked;
			ChangeKwEditWindow.CloseButtonClicked += ChangeKwEditWindow_CloseButtonClicked;
			MultiOperationEditWindow.OkButtonClicked += MultioperationEditWindow_OkButtonClicked;
			MultiOperationEditWindow.CloseButtonClicked += MultioperationEditWindow_CloseButtonClicked;

			ViewModel = (KursViewModel)FindResource("ViewModel");
			DataContext = ViewModel;
			ViewModel.Parent = this;
		}

		/// <summary>
		/// Category mode: no AuftragID is set, so the page works on a course of the given category.
		/// </summary>
		public KurseUnterrichtePage(KurskategorieViewModel Kategorie)
			: this()
		{
			ViewModel.SetKategorie(Kategorie);
		}

		/// <summary>
		/// Order mode: the load reads the order's courses, and NeededTnStatus is set to
		/// ActiveAuftragID just as NavigatedTo does for an ID parameter.
		/// </summary>
		public KurseUnterrichtePage(int AuftragID)
			: this()
		{
			this.ViewModel.AuftragID = AuftragID;
			NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
		}

		#endregion Constructor

		#region zuständigkeitsabhängige Rechte

		#region Statisch

		/// <summary>
		/// Decides by the page title alone: a title containing "Auftrag" maps to order-bound
		/// responsibility, every other title to Alle; Pagename and RightsGuard are not read. The
		/// 'new' modifier hides the base class static of the same name.
		/// </summary>
		public new static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard, string PageTitle)
		{
			if (PageTitle.Contains("Auftrag"))
			{
				return Raldero.Types.Enums.PageRightZuständigkeitart.MitarbeiterAlsBearbeiterZuVerknupftemAuftrag;
			}

			return Raldero.Types.Enums.PageRightZuständigkeitart.Alle;
		}

		#endregion

		#region Dynamisch

		/// <summary>
		/// Setzt die Rechte des Benutzers dynamisch zur Kartei
		/// </summary>
		/// <param name="ChangeRights"></param>
		/// <returns></returns>
		public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			// Instance counterpart of the static rule: any AuftragID in the view model, set by the
			// int constructor or NavigatedTo, selects order-bound rights; ChangeRights is not
			// read.
			if (ViewModel.AuftragID.HasValue)
			{
				return Raldero.Types.Enums.PageRightZuständigkeitart.MitarbeiterAlsBearbeiterZuVerknupftemAuftrag;
			}

			return Raldero.Types.Enums.PageRightZuständigkeitart.Alle;
		}

		#endregion

		#endregion

		#region Initialize View

		/// <summary>
		/// Params[0] picks the mode, and the key of the other mode is cleared so a reused page
		/// never keeps both a category and an order.
		/// </summary>
		public override void NavigatedTo(object[] Params)
		{
			if (Params[0] is KurskategorieViewModel)
			{
				ViewModel.AuftragID = null;
				ViewModel.SetKategorie(Params[0] as KurskategorieViewModel);
				NeededTnStatus = NeededTnTeilnahmestatus.None;
			}
			else
			{
                ViewModel.Kategorie = null;
                // Accepts a boxed int or anything whose text parses as an int: 42 or "42" give 42,
                // while "abc" or null give 0, so AuftragID then holds 0 rather than null and the
                // page stays in order mode.
                ViewModel.AuftragID = Params[0] is int ? (int)Params[0] : int.TryParse(Params[0]?.ToString(), out int i) ? i : 0;
				NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
			}

			Init = true;
		}

		public override bool NavigatingFrom(NavigateEventArgs e)
		{
			// Abfragen, ob vor der Navigation die Tn-Doku synchronisiert werden soll.
			if (IsLoaded && ViewModel.AutomaticSyncEnabled && !IsSynchronized)
			{
				// Cancels this navigation and hands its pending action to the sync, which runs it
				// after the last participant has been synchronized.
				StartSynchronisation(e.LastNavigationAction);
				return false;
			}

			return true;
		}

		#endregion

		#region Setup Action List

		/// <summary>
		/// In order mode only close, course-book, sync and view items are added; section,
		/// participant, plan and delete-course items appear only for a category course.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			// Schließen
			AddMenuItem(CloseAndSaveActionMenu, Strings.MenuActionClose, Icons.Speichern);

			if(!ViewModel.AuftragID.HasValue)
			{
				// Abschnitt
				AddMenuItem(AddCommand, "Abschnitt hinzufügen", Icons.Add, true);
				AddMenuItem(EditCommand, "Abschnitt bearbeiten", Icons.Edit, false, IconColors.Gelb, IconColors.Normal, false);
				AddMenuItem(DelCommand, "Abschnitt löschen", Icons.Delete, false, IconColors.Rot, IconColors.Normal, false);

				// TN
				AddMenuItem(AddTeilnehmerCommand, "Kursteilnehmer registrieren", Icons.Add, true);
				AddMenuItem(EditTNCommand, "Teilnehmerregistrierung bearbeiten", Icons.Edit, false, IconColors.Gelb, IconColors.Normal, false);
				AddMenuItem(DelTeilnehmerCommand, "Teilnehmerregistrierung entfernen", Icons.Delete, false, IconColors.Rot, IconColors.Normal, false);
			}

			// KB
			AddMenuItem(AddKBCommand, "Kursbucheintrag hinzufügen", Icons.Add, true);
			AddMenuItem(SyncCommand, "Tn-Dokumentation synchronisieren", Icons.Synchronize, true);
			
			if(!ViewModel.AuftragID.HasValue)
			{
				// Kurs 
				AddMenuItem(SelectAblaufplanCommand, "Lehr-/Ablaufplan zuordnen", Icons.Edit, false, IconColors.Rot, IconColors.Normal, false);
				AddMenuItem(DelBausteinCommand, "Gesamten Kurs löschen", Icons.Delete, true, IconColors.Rot, IconColors.Normal, false);
			}

			// Both view items share ViewCommand and differ only by parameter;
			// ViewCommandCanExecute disables the item that matches the current view.
			AddMenuItem(ViewCommand, Ansichtstypen.AlleEinträge, "Ansicht: Alle Einträge", Icons.Auge, true, IconColors.Grün, IconColors.Normal, false);
			AddMenuItem(ViewCommand, Ansichtstypen.EinträgeAktuellerUser, "Ansicht: Eigene Einträge", Icons.Auge, false, IconColors.Normal, IconColors.Normal, false);
		}

		#endregion

		#region Data Methods

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Unterricht wird abgerufen...");
			ViewModel.Clear();

			if (ViewModel.AuftragID.HasValue)
			{
				// When the globally active order changed since the last load, the page follows it
				// and drops DbEntry, so LoadDataAsync finds no previous course ID and falls back
				// to the new order's first course.
				if(ViewModel.AuftragID.Value != AuftragContainer.AktivAuftragID)
				{
					ViewModel.AuftragID = AuftragContainer.AktivAuftragID;
					ViewModel.DbEntry = null;
				}
			}

			// Order mode pins the page to the course-book tab.
			MainTab.OneTabModeEnabled = ViewModel.AuftragID.HasValue;

			if(MainTab.OneTabModeEnabled)
			{
				MainTab.SelectedItem = KlassenbuchTab;
			}

			// A user without the read-all right is switched to own entries even when the stored
			// view asks for all.
			if (ViewModel.View == Ansichtstypen.AlleEinträge && !CanReadAllEntries)
                    ViewModel.View = Ansichtstypen.EinträgeAktuellerUser;
            
            return true;
		}

		/// <summary>
		/// The course, tracked in the page's context: on an order page the order's courses (the
		/// one already shown, else the first, becomes the header); otherwise the category's course
		/// the page was opened with. Then its participant registrations with name, period, order
		/// and main carer (an order course then takes on the order's participants) and its
		/// sections. Without a course the completion makes a new one.
		/// </summary>
		protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
			// Both IDs are captured once at the start so the worker uses the values the load began
			// with.
			int? AuftragID = ViewModel.AuftragID;
			int? KursID = ViewModel.DbEntry?.ID;
			Unterrichte Kurs;
			// Every read on db runs inside dbLock, the same lock the UI-side handlers take around
			// db.
			using (dbLock.EnterScope())
			{
				if (AuftragID.HasValue)
				{
					// Code 4 sends each non-deleted course of the order, sorted by ID, so the
					// order's course list is filled before the header arrives.
					var Kurse = db.Unterrichte.Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false).OrderBy(x => x.ID).ToArray();
					foreach (var Unterricht in Kurse)
						worker.ReportProgress(4, Unterricht);
					// Keeps the course shown before the reload if it still belongs to the order,
					// otherwise the one with the lowest ID; an order without courses gives null.
					Kurs = Kurse.FirstOrDefault(x => x.ID == KursID) ?? Kurse.FirstOrDefault();
				}
				else
				{
					// KursID > 0 is false for null, so a page without a loaded course gets null
					// here; a positive ID that matches no row makes Single throw and ends the load
					// with an exception.
					Kurs = KursID > 0 ? db.Unterrichte.Single(x => x.ID == KursID) : null;
				}
				// Without a course nothing more is sent; the completion's
				// FinalizeUnterrichtInitialization then decides through IsInEditMode whether a new
				// course is made. A cancel request also stops here before any header is sent.
				if (Kurs == null || worker.CancellationPending)
					return null;
				// Code 1 carries the course header, which LoadDataAsyncPartial stores in DbEntry.
				worker.ReportProgress(1, Kurs);

				var Registrierungen = db.UnterrichteTnReg.Where(x => x.UnterrichtID == Kurs.ID && x.TechDaten.Geloescht == false).ToArray();
				// The Teilnahmeverlauf IDs let the two following queries fetch names, periods,
				// orders and carers with one query each instead of one per registration.
				int[] TvIDs = Registrierungen.Select(x => x.TeilnahmeverlaufID).ToArray();
				var Verläufe = db.Teilnahmeverlauf.AsNoTracking().Where(x => TvIDs.Contains(x.ID))
								 .Select(x => new { x.ID, x.Teilnehmer.Name, x.Zeitraum, x.AuftragID, Auftragname = x.Auftrag.Anzeigename })
								 .ToDictionary(x => x.ID);
				// Main carer: responsibilities with InternArt 1, not deleted and with an employee
				// set; they are materialised, grouped per Teilnahmeverlauf, and the first of each
				// group wins, so with two matching carers the one the database returns first is
				// shown.
				var Betreuer = db.TeilnehmerZustaendigkeiten.AsNoTracking().Include(x => x.Mitarbeiter)
								 .Where(x => TvIDs.Contains(x.TeilnahmeverlaufID) && x.Zustaendigkeit != null && x.Zustaendigkeit.InternArt == 1 &&
											 x.Zustaendigkeit.TechDaten.Geloescht == false && x.MitarbeiterID != null)
								 .ToArray().GroupBy(x => x.TeilnahmeverlaufID).ToDictionary(g => g.Key, g => g.First().Mitarbeiter);
				foreach (var Registrierung in Registrierungen)
				{
					// Every registration's Teilnahmeverlauf must be present in Verläufe; the
					// dictionary indexer throws KeyNotFoundException otherwise.
					var Verlauf = Verläufe[Registrierung.TeilnahmeverlaufID];
					// Code 2 sends one view model per registration; a Teilnahmeverlauf without
					// order shows "(Mitarbeiter)", and a missing carer leaves PrimärerBetreuer
					// null.
					worker.ReportProgress(2, new KurseTnRegViewModel(Registrierung)
					{
						Auftragname = Verlauf.AuftragID == null ? "(Mitarbeiter)" : Verlauf.Auftragname,
						TeilnehmerName = Verlauf.Name,
						TnZeitraum = Verlauf.Zeitraum,
						PrimärerBetreuer = Betreuer.GetValueOrDefault(Registrierung.TeilnahmeverlaufID)?.Name.ToString(NameType.NameFormat.VornameNachname)
					});
				}
				// For an order course a last code 2 with null follows the registrations, marking
				// that all stored registrations have arrived.
				if (AuftragID.HasValue)
					worker.ReportProgress(2, null);

				// Code 3 sends the non-deleted sections in their Reihenfolge.
				foreach (var Inhalt in db.UnterrichteInhalte.Where(x => x.UnterrichtID == Kurs.ID && x.TechDaten.Geloescht == false).OrderBy(x => x.Reihenfolge).ToArray())
					worker.ReportProgress(3, new KurseInhalteViewModel(Inhalt));
			}
			// All data travels through progress reports, so the result itself is null.
			return null;
		}

		/// <summary>
		/// Receives each ReportProgress call; PercentageLoaded is not a percentage but the message
		/// code set in LoadDataAsync: 1 header, 2 registration or end marker, 3 section, 4 order
		/// course.
		/// </summary>
		protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			switch (PercentageLoaded)
			{
				case 1: // Kurskopfdaten
					ViewModel.DbEntry = (Unterrichte)PartialLoadedData;
					break;

				// A non-null payload is appended; the null end marker arrives only after all
				// registrations, so SyncAuftragTn runs under dbLock once TnRegistrations holds
				// every stored registration.
				case 2:	// TnReg Kurse (Registrierungen)

					// Ist der Unterricht zugleich Auftragskurs, so müssen die Doku-Registrierung synchronisiert werden
					if (PartialLoadedData != null)
					{
						// Vorhandene TN registrierungen einlesen
						ViewModel.TnRegistrations.Add((KurseTnRegViewModel)PartialLoadedData);
					}
					else
					{
						// Synchronisieren
						lock (dbLock) ViewModel.SyncAuftragTn(db);
					}

					break;
				case 3: // AbschnitteViewModelKurs (Inhalte)
					ViewModel.Inhalte.Add((KurseInhalteViewModel)PartialLoadedData);
					break;

				// Only fills the order's course list; selecting the loaded course in it happens in
				// LoadDataAsyncComplete.
				case 4: // Kursbucheintrag (Kursbuch)
					Unterrichte Unterricht = (Unterrichte)PartialLoadedData;

                    ViewModel.AuftragUnterrichte.Add(Unterricht);
					break;
			}
		}

		/// <summary>
		/// A load error opens an abort/retry/ignore dialog, and Ignore or Cancel clear the busy
		/// indicator. Without error and cancellation the course setup runs; a cancelled load only
		/// clears the busy indicator.
		/// </summary>
		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
                var e = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception);

                switch (e)
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
						break;

                        return false;
                }
            }
			else
			{
                if (!Canceled)
                {
                    // AKtuellen Kurs im auftrag zuweisen
                    if (ViewModel.HasAuftrag)
                        ViewModel.SelectedAuftragUnterricht = ViewModel.DbEntry;

                    // Runs even when LoadDataAsync sent no course, which is how a first visit gets
                    // a new course.
                    FinalizeUnterrichtInitialization();
					ViewModel.ClearBusy();
                }
                else
                {
                    ViewModel.ClearBusy();
                }
            }

            return true;
		}

		/// <summary>
		/// Routine, die die allgemeinen Routingganteile der Lade-Methode abarbeitet, 
		/// unabhängig vom Typ des Unterrichtes.
		/// </summary>
		internal void FinalizeUnterrichtInitialization()
		{
			// IsInEditMode decides whether a course is present; when it is not, a new course is
			// created, added to db and saved before the course book is touched.
			if (!ViewModel.IsInEditMode)
			{
				ViewModel.DbEntry = new Unterrichte();
				Unterrichte Unterricht = ViewModel.DbEntry;

				if (ViewModel.AuftragID.HasValue)
				{
					Unterricht.AuftragID = ViewModel.AuftragID.Value;
					Unterricht.Bezeichnung = "Auftragskursdaten";
				}
				else
				{
					// A category course needs ViewModel.Kategorie, set by the category constructor
					// or NavigatedTo; without it this line throws.
					Unterricht.KategorieID = ViewModel.Kategorie.DbEntry.ID;
					Unterricht.Bezeichnung = "Neuer Unterricht";
				}

				db.Unterrichte.Add(ViewModel.DbEntry);
                // Category courses open the plan selection at once, while order courses take over
                // the order's participants.
                if (!ViewModel.AuftragID.HasValue)
                {
					this.SelectAblaufplan();
                }
				else
				{
					lock (dbLock) ViewModel.SyncAuftragTn(db);
				}

				// Speichern und bei Rückfehler abbrechen

				if (!SavePage(false, false))
				{
					// Without a stored course the course-book load is skipped.
					return;
				}
			}

			// Aktuelle Auftragsdaten setzen
			ViewModel.UpdateAuftragInformation(db);

			// Gültige Kalenderwoche anhand des Kurszeitraums bestimmen
			if (ViewModel.SelectedKalenderwoche != null && ViewModel.LoadedTimespan != null)
			{
				// Reloads the span already shown, with one day added to Bis so the last day is
				// included: a span Monday to Friday loads from Monday 00:00 up to Saturday 00:00.
				// Both ends of LoadedTimespan must have values.
				ViewModel.LoadKursbuchEntries(ViewModel.LoadedTimespan.Von.Value.Date, ViewModel.LoadedTimespan.Bis.Value.Date.AddDays(1), Action: null);
			}
			else
			{
				// First load: the course book starts at today and ApplyKursbuchDatum loads it for
				// that date.
				ViewModel.SelectedKursbuchDatum = DateTime.Now.Date;
				ViewModel.ApplyKursbuchDatum();
			}
		}

		/// <summary>
		/// Same sync rule as NavigatingFrom: the close is cancelled, the force-close message
		/// suppressed, and the sync's callback repeats the close with ClosePage(false).
		/// </summary>
		public override bool canClose(bool silent)
		{
			// Abfragen, ob vor dem Schließen die Tn-Doku synchronisiert werden soll.
			if (IsLoaded && ViewModel.AutomaticSyncEnabled && !IsSynchronized)
			{
				SuppressForceClosePageMessageWindow = true;
				StartSynchronisation(() => this.ClosePage(false));
				return false;
			}

			return base.canClose(silent);
		}

		#endregion

		#region Speicherung

		/// <summary>
		/// Loops only when the user picks Retry after an exception; every other path returns. With
		/// Cancel set nothing is written and true is returned.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			while (true)
			{
				ViewModel.SetBusy(Strings.BusySaveData);

				try
				{
					if (!Cancel)
					{
						// DetectChanges runs first so that edits to tracked entities are listed as
						// Modified in the state entries read below; otherwise changed rows could
						// miss their stamp.
						db.DetectChanges();
						ViewModel.WriteAdditionalProperties(ViewModel.DbEntry);

						// Update Kurse letzte Änderung
						foreach (var entry in db.GetObjectStateEntries(EntityState.Added, EntityState.Modified, EntityState.Deleted))
						{
							// The five course entity types get the same date and user stamp,
							// deleted ones included; a changed course also flags the course
							// overview page for reload.
							if (entry.Entity is Unterrichte UpdUnterricht)
							{
								UpdUnterricht.TechDaten.GeaendertDatum = DateTime.Now;
								UpdUnterricht.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
								MustReload(typeof(KurseUnterrichteÜbersichtPage), null);
							}
							else if (entry.Entity is UnterrichteInhalte UpdInhalt)
							{
								UpdInhalt.TechDaten.GeaendertDatum = DateTime.Now;
								UpdInhalt.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
							}
							else if (entry.Entity is UnterrichteKlassenbuch UpdKlassenbuch)
							{
								UpdKlassenbuch.TechDaten.GeaendertDatum = DateTime.Now;
								UpdKlassenbuch.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
							}
							else if (entry.Entity is UnterrichteKlassenbuchAnwesenheiten UpdAnwesenheit)
							{
								UpdAnwesenheit.TechDaten.GeaendertDatum = DateTime.Now;
								UpdAnwesenheit.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
							}
							else if (entry.Entity is UnterrichteTnReg UpdTnReg)
							{
								UpdTnReg.TechDaten.GeaendertDatum = DateTime.Now;
								UpdTnReg.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
							}
						}

						db.SaveChanges();

						// When the page closes while an automatic sync is still due, the data is
						// saved but false is returned, so the close does not finish before a sync.
						if (Closing && !IsSynchronized && ViewModel.AutomaticSyncEnabled)
						{
							SuppressForceClosePageMessageWindow = true;
							ViewModel.ClearBusy();
							return false;
						}
					}

					ViewModel.ClearBusy();
					return true;
				}
				catch (Exception e)
				{
					ViewModel.ClearBusy();
					// Retry repeats the whole pass, DetectChanges and stamping included; Ignore
					// reports success although nothing was saved; Cancel reports failure.
					var res =
						Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.Cancel, e);

					if (res == MsgResult.Cancel)
						return false;
					else if (res == MsgResult.Ignore)
						return true;
					else continue;
				}
			}
		}

        #endregion

        #region Ablaufplan

        /// <summary>
        /// Assigns a plan to a course and copies the plan's sections as new ones. When sections
        /// exist the user chooses first: Yes keeps them and appends, No soft-deletes them, Cancel
        /// returns before the selection dialog opens. Copying and saving happen inside the callback
        /// given to the selection dialog.
        /// </summary>
        internal static void SelectAblaufplan(QlDataContext db, Unterrichte Unterricht, ObservableCollection<KurseInhalteViewModel> Inhalte, Func<bool> SaveAction)
        {
            bool OverrideInhalte = false;
            if (Inhalte.Any())
            {
                var res = Msg.Show("Ablaufplan auswählen", "Inhalte bereits vorhanden",
                                    "Im Folgenden werden Sie aufgefordert einen Ablaufplan auszuwählen. Sollen die derzeitigen Inhalte/Abschnitte beibehalten werden?",
                                    MsgButtons.YesNoCancel, MsgIcons.Warning, MsgResult.Cancel, null);
                switch (res)
                {
                    case MsgResult.Yes:
                        // Keine Änderungen
                        break;

                    case MsgResult.No:
                        OverrideInhalte = true;
                        break;

                    case MsgResult.Cancel:
                        return;
                }
            }


            Dialog.ShowSelectDialog<IAblaufplanViewModel>(
                typeof(AblaufplänePage),
                "Ablaufplan auswählen",
                Lehrplan =>
                          {
                              // Only a category course takes over the plan's name and learning
                              // goal; an order course keeps its own name.
                              if (!Unterricht.AuftragID.HasValue)
                              {
                                  Unterricht.Bezeichnung = Lehrplan.Bezeichnung;
                                  Unterricht.Lernziel = Lehrplan.Lernziel;
                              }

                              Unterricht.LehrplanID = Lehrplan.Id;

                              if (OverrideInhalte)
                              {
                                  // ToList copies the list because the loop removes from Inhalte;
                                  // the removed sections stay flagged Geloescht and are written by
                                  // the save below.
                                  foreach (KurseInhalteViewModel a in Inhalte.ToList())
                                  {
                                      a.TechDaten.Geloescht = true;
                                      a.TechDaten.GeloeschtDatum = DateTime.Now;
                                      a.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                                      Inhalte.Remove(a);
                                  }
                              }

                              // Plan sections are read untracked, ordered by Abschnitt, and copied
                              // field by field into new sections that start as Ausstehend and
                              // point back through LehrplanabschnittID.
                              LehrpläneInhalte[] inhalte = db.LehrpläneInhalte.AsNoTracking().Where(i => i.LehrplanID == Lehrplan.Id && i.TechDaten.Geloescht == false).OrderBy(i => i.Abschnitt).ToArray();

                              List<UnterrichteInhalte> LocalInhalte = new List<UnterrichteInhalte>();
                              foreach (LehrpläneInhalte item in inhalte)
                              {
                                  UnterrichteInhalte Abschnitt = new UnterrichteInhalte
                                  {
                                      Abschnitt = item.Abschnitt,
                                      Abschnittsname = item.Abschnittsname,
                                      BezugARP = item.BezugARP,
                                      BezugRLP = item.BezugRLP,
                                      Zeitraum = item.Zeitraum,
                                      Kategorie = item.Kategorie,
                                      KompetenzID = item.KompetenzID,
                                      LehrplanabschnittID = item.ID,
                                      Methode = item.Methode,

                                      Reihenfolge = item.Reihenfolge,

                                      Status = (int)LehrplanAbschnittStatus.Ausstehend,
                                      Thema = item.Thema
                                  };

                                  // Adding to the course's Inhalte collection brings the new
                                  // sections into the save, and LocalInhalte remembers them for
                                  // the view list.
                                  Unterricht.Inhalte.Add(Abschnitt);
                                  LocalInhalte.Add(Abschnitt);
                              }

                              // Only a successful save puts the new sections into the view list;
                              // the plan navigation is loaded when the course holds only the plan
                              // ID.
                              if (SaveAction())
                              {
                                  if (Unterricht.LehrplanID.HasValue && Unterricht.Lehrplan == null)
                                      db.LoadProperty(Unterricht, nameof(Unterrichte.Lehrplan));

                                  foreach (var item in LocalInhalte)
                                      Inhalte.Add(new KurseInhalteViewModel(item));
                              }
                          });
        }

        /// <summary>
        /// Page-side wrapper using SavePage as the save step, followed by a change notice for
        /// LehrplanVisibility so the plan display updates.
        /// </summary>
        private void SelectAblaufplan()
		{
            SelectAblaufplan(db, ViewModel.DbEntry, ViewModel.Inhalte, () => this.SavePage());
            ViewModel.Changed(nameof(KursViewModel.LehrplanVisibility));
        }

		#endregion

		#region Print

		/// <summary>
		/// Hier wird EINMALIG für alle Drucke der Printer definiert
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrinterSettingsWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			PrinterSettingsWindow.Close();

			// Data Reloading for Print?
			if (ViewModel.PrintSettings.EnhancedReport && ViewModel.KursbuchViewMode != KursbuchViewModes.All
				&& (ViewModel.PrintSettings.Zeitraum.Von.Value.Date != ViewModel.LoadedTimespan.Von.Value || ViewModel.PrintSettings.Zeitraum.Bis.Value.Date != ViewModel.LoadedTimespan.Bis.Value))
            {
                // Extra loading happens only for the enhanced report, when the course book is not
                // already in the All mode and the print range differs from the loaded span;
                // otherwise the loaded entries are printed as they are.
                ViewModel.SetBusy("Druckdaten werden nachgeladen...");

                // The view switches to Userdefined and drops the shown days, so after printing the
                // course book shows the print range.
                ViewModel.KursbuchViewMode = KursbuchViewModes.Userdefined;
                ViewModel.KwDateEntries.Clear();

                var vonDatum = ViewModel.PrintSettings.Zeitraum.Von.Value.Date;
                // Bis plus one day so entries of the last printed day are included.
                var bisDatum = ViewModel.PrintSettings.Zeitraum.Bis.Value.Date.AddDays(1);

                // Printing waits for the load to call back, which also clears the busy indicator.
                ViewModel.LoadKursbuchEntries(vonDatum, bisDatum, 
                    () => 
                    {
						this.ViewModel.ClearBusy();
                        this.PrintDo();
                    });
            }
            else
            {
                PrintDo();
            }
        }

		private void PrintDo()
		{
			// Report parameters besides the print model: the course name and the print range.
			var p = new Dictionary<string, object>();

			var kdp = new KursPrintModel(ViewModel);

			p.Add("Kursbezeichnung", kdp.Bezeichnung);
			p.Add("Druckzeitraum", ViewModel.PrintSettings.Zeitraum);

			// Navigation properties of KursPrintModel are gathered under the root name "Kurs" up
			// to the given depth and handed to Print.
			EntityDataProvider.NavigationProperties NavProps = EntityDataProvider.NavigationProperties.GetAllProperties("Kurs", kdp.GetType(), 6);

			Print(Raldero.Types.Enums.PrintDocument.ListLabelKursplaner_KursplanerIndividuell, kdp, NavProps, p, ViewModel.PrintSettings.Preview, ViewModel.PrintSettings.Design, false);
		}


		public override async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            // Sets the delayed table-header option to 1 or 0 from the app setting before the base
            // class goes on with the print.
            e.ListLabel.Core.LlSetOption(evrilix.Reporting.LlOption.PropDelayTableHeader,
                    App.Settings.PrintPrinterSettingsDelayTableHeader ? 1 : 0);

			await base.BeforePrintExecute(sender, e);
		}

		/// <summary>
		/// Only opens the print settings dialog; the print itself starts in its OK handler with
		/// these Preview and Design flags.
		/// </summary>
		public override void Print(bool Preview, bool Design)
		{
			ViewModel.PrintSettings.Initialize();
			ViewModel.PrintSettings.Preview = Preview;
			ViewModel.PrintSettings.Design = Design;
			PrinterSettingsWindow.Show(EditDialogWindow.EditModes.Copy);
		}

		#endregion

		#region Commands

		#region Kursansicht

		#region Anzeige
		private void SelectAblaufplanCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void SelectAblaufplanCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.SelectAblaufplan();
		}
		#endregion

		#region Ansicht des Kursbuchs

		/// <summary>
		/// NEXT and PREV step a week in week view (from the last day forward or the first day back)
		/// or a day in day view and then reload; SET opens the date dialog; SWITCHVIEW toggles the
		/// view. Null or unknown strings do nothing.
		/// </summary>
		private void PagingCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null)
            {
                string rm = e.Parameter.ToString();
                if (rm == "NEXT")
                {
                    switch (ViewModel.KursbuchViewMode)
                    {
                        case KursbuchViewModes.CalendarWeek:
                            // The first day after the shown week, e.g. a week ending on Sunday
                            // gives the following Monday.
                            ViewModel.SelectedKursbuchDatum = ViewModel.SelectedKalenderwoche.To.AddDays(1);
							break;

                        case KursbuchViewModes.Day:
                            ViewModel.SelectedKursbuchDatum = ViewModel.SelectedKursbuchDatum.AddDays(1);
                            break;
                    }
                    // In other view modes the date stays and the current period is reloaded.
                    ViewModel.ApplyKursbuchDatum(false);
                }
                else if (rm == "PREV")
                {
                    switch (ViewModel.KursbuchViewMode)
                    {
                        case KursbuchViewModes.CalendarWeek:
                            ViewModel.SelectedKursbuchDatum = ViewModel.SelectedKalenderwoche.From.AddDays(-1);
							break;

                        case KursbuchViewModes.Day:
                            ViewModel.SelectedKursbuchDatum = ViewModel.SelectedKursbuchDatum.AddDays(-1);
                            break;
                    }
                    ViewModel.ApplyKursbuchDatum(false);
                }
                else if (rm == "SET")
                {
                    ChangeKwEditWindow.Show(EditDialogWindow.EditModes.Copy);
					// Runs after Show so the date field gets focus and its text is selected for
					// overtyping.
					Dispatcher.Invoke(() =>
					{
						ViewModel.IsDatumFocused = true;
						DateTimeInput.SelectAll();
					});
                }
				else if(rm == "SWITCHVIEW")
				{
					// In day view with a selected day that day is passed to SwitchKursbuchView;
					// otherwise it is called without one.
					if (ViewModel.SelectedDay != null && ViewModel.KursbuchViewMode == KursbuchViewModes.Day)
						ViewModel.SwitchKursbuchView(ViewModel.SelectedDay);
					else
						ViewModel.SwitchKursbuchView();
				}
			}
        }

		private void PagingCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

		#endregion

		#region Abschnitt

		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// In Add mode the new section is attached to the course before saving so the save
			// inserts it, and it joins the view list only after success; the tab's mode decides
			// both steps.
			var di = ViewModel.SelectedInhalt.DbEntry;

			if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Add)
				ViewModel.DbEntry.Inhalte.Add(di);

			if (SavePage())
			{
				if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Add)
				{
					ViewModel.Inhalte.Add(new KurseInhalteViewModel(di));
				}

				ViewModel.SelectedInhalt.Refresh();
				MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.View;
			}
		}

		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedInhalt != null;
		}

		private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var di = ViewModel.SelectedInhalt.DbEntry;

			// Only Edit needs a rollback: in Add mode the section has not been attached to the
			// course yet.
			if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Edit)
			{
				db.RejectChanges(di);
			}

			ViewModel.SelectedInhalt.Refresh();
			MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.View;
		}

		private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainTab.SelectedItem = InhalteTab;

			var di = new UnterrichteInhalte();
			// The next Reihenfolge is the highest existing one plus one, e.g. 1, 2 and 5 give 6,
			// and an empty list starts at 1; the section is not attached to the course until OK.
			var item = ViewModel.Inhalte.OrderByDescending(x => x.DbEntry.Reihenfolge).FirstOrDefault();
			int i = 1;
			if (item != null)
				i = item.DbEntry.Reihenfolge + 1;
			di.Reihenfolge = i;

			ViewModel.SelectedInhalt = new KurseInhalteViewModel(di);
			MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Add;
		}

		private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = MainTab != null && MainTab.SelectedItem == InhalteTab;
		}

		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Edit;
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedInhalt != null && MainTab.SelectedItem == InhalteTab;
		}

		private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The count picks singular or plural text, e.g. three selections read "die
			// ausgewählten 3 Inhalte".
			int c = ViewModel.SelectedFilteredInhalte.Count;
			string Txt = c == 1 ? "Inhalt löschen" : "Inhalte löschen";

			if (Msg.Show(Txt, Txt, $"Möchten Sie {(c == 1 ? "den ausgewählten Inhalt" : $"die ausgewählten {c} Inhalte")} wirklich löschen?", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.None, null) == MsgResult.Yes)
			{
				// Snapshot of the selection: sections are soft-deleted through TechDaten and leave
				// the list only after a successful save.
				var items = ViewModel.SelectedFilteredInhalte.ToList();
				foreach (var item in items)
				{
					item.DbEntry.TechDaten.Geloescht = true;
					item.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
					item.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
				}

				// Speichern
				if (SavePage())
				{
					foreach (var item in items)
					{
						ViewModel.Inhalte.Remove(item);
					}
				}
			}
		}

		private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute =
				ViewModel != null
				&& ViewModel.SelectedFilteredInhalte != null
				&& ViewModel.SelectedFilteredInhalte.Any()
				&& MainTab.SelectedItem == InhalteTab;
		}

		#endregion

		#region Teilnehmer

		private void AddTeilnehmerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
			// The already registered Teilnahmeverlauf IDs go to the selection dialog, and the
			// chosen people arrive in AddChoosenTn.
			int[] tnIds = ViewModel.TnRegistrations.Select(t => t.DbEntry.TeilnahmeverlaufID).ToArray();
			Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), $"Kursteilnehmer auswählen (Listeninhalt gem. Personenfilter)", AddChoosenTn, 0, tnIds);
		}

		/// <summary>
		/// Null from the dialog changes nothing. Each chosen person becomes a registration with
		/// ÜbernahmeDoku set, added under dbLock, and TvID must have a value; all are saved
		/// together. Only after the save are name, period, order and main carer read per
		/// registration, with the same rules as LoadDataAsync, and shown.
		/// </summary>
		private void AddChoosenTn(IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> TnToAdd)
		{
			List<UnterrichteTnReg> registrations = new List<UnterrichteTnReg>();

			if (TnToAdd != null)
			{
				foreach (TeilnehmerPage.TeilnehmerAnschrift tn in TnToAdd)
				{
					data.EntityClasses.UnterrichteTnReg reg = new UnterrichteTnReg()
					{
						TeilnahmeverlaufID = tn.TvID.Value,
						Unterricht = ViewModel.DbEntry,
						ÜbernahmeDoku = true
					};
					lock (dbLock) db.UnterrichteTnReg.Add(reg);
					registrations.Add(reg);
				}

				if (SavePage())
				{
					foreach (var reg in registrations)
					{
						var registrationVm = db.Teilnahmeverlauf
							.AsNoTracking()
							.Where(x => x.ID == reg.TeilnahmeverlaufID)
							.Select(x => new
							{
								x.Teilnehmer.Name,
								x.Zeitraum,
								x.AuftragID,
								Auftragname = x.Auftrag.Anzeigename
							})
							.Single();

						var vm = new KurseTnRegViewModel(reg);
						vm.Auftragname = registrationVm.AuftragID == null ? "(Mitarbeiter)" : registrationVm.Auftragname;
						vm.TeilnehmerName = registrationVm.Name;
						vm.TnZeitraum = registrationVm.Zeitraum;

						// Picks the first matching carer; unlike the bulk load this query is
						// tracked.
						var mitarbeiter = db.TeilnehmerZustaendigkeiten
							.Include(x => x.Mitarbeiter)
							.Where(x =>
								x.TeilnahmeverlaufID == reg.TeilnahmeverlaufID &&
								x.Zustaendigkeit != null &&
								x.Zustaendigkeit.InternArt == 1 &&
								x.Zustaendigkeit.TechDaten.Geloescht == false &&
								x.MitarbeiterID != null)
							.FirstOrDefault();
						if (mitarbeiter != null)
							vm.PrimärerBetreuer = mitarbeiter.Mitarbeiter!.Name.ToString(NameType.NameFormat.VornameNachname);
                        ViewModel.TnRegistrations.Add(vm);
					}
				}
			}
		}

		private void AddTeilnehmerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Registrations are changed by hand only for category courses; order courses take
			// their participants from the order through SyncAuftragTn.
			e.CanExecute = MainTab != null && MainTab.SelectedItem == TnRegTab && ViewModel != null && ViewModel.HasNotAuftrag;
        }

        private void EditTNCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainTab.SelectedItem = TnRegTab;
            MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Edit;
        }

        private void EditTNCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedTnReg != null && MainTab.SelectedItem == TnRegTab;
        }

		private void DelTeilnehmerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedTnRegs != null && ViewModel.SelectedTnRegs.Any() && MainTab.SelectedItem == TnRegTab && ViewModel.HasNotAuftrag;
        }

		/// <summary>
		/// Removes the selected participants' registrations from the course after a confirmation.
		/// </summary>
		private void DelTeilnehmerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var regs = ViewModel.SelectedTnRegs.OfType<KurseTnRegViewModel>().ToArray();
			if (Msg.Show("Teilnehmer entfernen", "Teilnehmerregistrierung entfernen", $"Wollen Sie {regs.Length} Teilnehmer aus dem Kurs entfernen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
				return;
			// The registrations are removed from db outright rather than soft-deleted like
			// sections and course-book entries.
			lock (dbLock)
			{
				foreach (var reg in regs)
					db.UnterrichteTnReg.Remove(reg.DbEntry);
			}
			if (SavePage())
			{
				foreach (var reg in regs)
					ViewModel.TnRegistrations.Remove(reg);
			}
			else
			{
				// The registrations stay listed after a cancelled save, so their deletion is undone.
				lock (dbLock)
				{
					foreach (var reg in regs)
						db.RejectChanges((object)reg.DbEntry);
				}
			}
		}

		private void OkTNCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Edit mode ends only after a successful save; a failed save keeps the tab editable
			// with the changes still pending.
			if (SavePage())
			{
				TnRegTab.EditMode = EditModeEventArgs.Modes.View;
				ViewModel.SelectedTnReg.Refresh();
			}
		}

		private void OkTNCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void CancelTNCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var di = ViewModel.SelectedTnReg.DbEntry;

			// Edit-mode changes are reverted to the stored state, then the view model rereads its
			// entry.
			if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Edit)
			{
				db.RejectChanges(di);
			}

			ViewModel.SelectedTnReg.Refresh();
			MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.View;
		}

		private void CancelTNCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#region Kursbucheintrag

		private void AddKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Each path ends with a day for StartAddKursbucheintrag.
			KursbuchSingleDayViewModel day;
			// Wird aus dem MD-Kursbuch aufgerufen
            if (e.Parameter is KursbuchSingleDayViewModel)
			{
				day = (KursbuchSingleDayViewModel)e.Parameter;
			}
			// Wird aus dem SD-Kursbuch aufgerufen
			else if (e.Parameter is KursbuchDayEntryViewModel)
			{
				// The loaded day with the entry's start date; Single throws when no loaded day or
				// several share that date.
				day = ViewModel.AllDays.Single(x => x.Datum.Date == ((KursbuchDayEntryViewModel)e.Parameter).Zeitraum.Von.Value.Date);
			}
			// Wird aus dem Menu aufgerufen
			else if(e.Parameter == null)
			{
				ViewModel.KursbuchViewMode = KursbuchViewModes.Day;
				// A menu call switches to day view and uses the selected day or else the first
				// loaded day; CanExecute requires at least one day, so First finds one.
				day = ViewModel.SelectedDay == null ? ViewModel.AllDays.First() : ViewModel.SelectedDay;
				ViewModel.SelectedDay = day;
			}
			else
			{
				// Any other parameter type throws.
				throw new NotSupportedException();
			}

			ViewModel.StartAddKursbucheintrag(day);
		}

		private void AddKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.AllDays.Any() && CanWriteOwnEntries;
		}

		private void DuplicateKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The list entry holds summary data only, so LoadData fetches the full row before
			// copying; the wait cursor stays until the callback.
			var entry = (KursbuchDayEntryViewModel)e.Parameter;

			// Tag im Listenview selektieren
			ViewModel.EnsureSelectedDay(entry.Zeitraum.Von.Value.Date);

			Mouse.OverrideCursor = Cursors.Wait;

			entry.LoadData((Result) =>
				{
					Priletra.life.data.EntityClasses.UnterrichteKlassenbuch item = (Priletra.life.data.EntityClasses.UnterrichteKlassenbuch)Result;

					// Copies content, teacher, UE and a new ZeitraumType from the source; no ID is
					// set, so the copy becomes a new entry, and its period object is not shared
					// with the source. Status and creation data are not copied.
					var v = new KurseKursbuchEntryViewModel(new UnterrichteKlassenbuch()
					{
						UnterrichtID = ViewModel.DbEntry.ID,
						Thema = item.Thema,
						Bemerkungen = item.Bemerkungen,
						Eintrag = item.Eintrag,
						InhalteBezugID = item.InhalteBezugID,
						LehrkraftID = item.LehrkraftID,
						Zeitraum = new ZeitraumType(item.Zeitraum),
						UE = item.UE
					}, ViewModel);

					ViewModel.SelectedKursbuchEntry = v;

					// With no day and the copy as NewEntry, StartAddKursbucheintrag takes the copy
					// as the entry to add.
					ViewModel.StartAddKursbucheintrag(null, NewEntry: v);
					Mouse.OverrideCursor = null;
				});
		}

		private void DuplicateKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.AllDays.Any() && CanWriteOwnEntries;
		}

		private void EditKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Daten nachladen, kann nicht primär auf den Parent zugegriffen werden, da Gruppierungen am Grid eingesetzt werden.
			var entry = (KursbuchDayEntryViewModel)e.Parameter;

			// Without the write-all right a user may edit only entries created under their own
			// acronym, and only with the own-entries right; the creator is read from the list
			// entry.
			if (!CanWriteAllEntries)
			{
				if (!(entry.TechDaten.ErstelltUser == MainModule.ActUser.Acronym && CanWriteOwnEntries))
				{
					Msg.Show("Kursbuch", "Kursbucheintrag bearbeiten", @"Ihre Berechtigungen reichen nicht aus, um den markierten Kursbucheintrag zu bearbeiten.", MsgButtons.OK, MsgIcons.Stop, MsgResult.None, null);
					return;
				}
			}

			// Tag im Listenview selektieren
			ViewModel.EnsureSelectedDay(entry.Zeitraum.Von.Value.Date);

			Mouse.OverrideCursor = Cursors.Wait;

			entry.LoadData((Result) =>
			{
				// Editing works on a fresh view model over the loaded row.
				var nEntry = new KurseKursbuchEntryViewModel((Priletra.life.data.EntityClasses.UnterrichteKlassenbuch)Result, ViewModel);

				ViewModel.StartEditKursbucheintrag(nEntry);

				Mouse.OverrideCursor = null;
			});
		}

		private void EditKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Blocked while an entry save is still running.
			e.CanExecute = MainTab.SelectedItem != null && MainTab.SelectedItem == KlassenbuchTab && e.Parameter != null
				 && ViewModel != null && CanWriteOwnEntries && !SavePending;
		}

		private void DelKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			KursbuchDayEntryViewModel MainEntry = e.Parameter as KursbuchDayEntryViewModel;

			if (MainEntry != null)
			{
				Mouse.OverrideCursor = Cursors.Wait;

				ViewModel.EnsureSelectedDay(MainEntry.Zeitraum.Von.Value.Date);

				// Here the owner check runs after loading, on DbEntry's creator, and every exit
				// resets the wait cursor.
				MainEntry.LoadData((a) =>
				{
					if (!CanWriteAllEntries)
					{
						if (!(MainEntry.DbEntry.TechDaten.ErstelltUser == MainModule.ActUser.Acronym
							&& CanWriteOwnEntries))
						{
							Msg.Show("Kursbucheintrag löschen", "Kursbucheintrag löschen", "Ihre Berechtigungen reichen nicht aus, um den markierten Kursbucheintrag zu löschen.", MsgButtons.OK, MsgIcons.Stop, MsgResult.None, null);
							Mouse.OverrideCursor = null;
							return;
						}
					}

					if (Msg.Show("Kursbuch", "Kursbucheintrag löschen", "Möchten Sie den gewählten Kursbucheintrag wirklich löschen?", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.None, null) == MsgResult.Yes)
					{
						Mouse.OverrideCursor = Cursors.Wait;

						// Soft delete: only the TechDaten flags change, and the entry leaves the
						// selected day's list when SaveData calls back.
						var data = MainEntry.DbEntry.TechDaten;
						data.Geloescht = true;
						data.GeloeschtDatum = DateTime.Now;
						data.GeloeschtUser = MainModule.ActUser.Acronym;

						MainEntry.SaveData((Result) =>
							{
								ViewModel.SelectedDay.Entries.Remove(MainEntry);

								Mouse.OverrideCursor = null;
							});
					}
					else
						Mouse.OverrideCursor = null;
				});
			}
		}

		private void DelKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = MainTab != null && MainTab.SelectedItem == KlassenbuchTab && ViewModel != null && CanWriteOwnEntries && !SavePending;
		}

		/// <summary>
		/// True from the start of an entry save until its callback; OK returns early and edit and
		/// delete are disabled meanwhile, so a second save of the same entry is not started.
		/// </summary>
		internal bool SavePending = false;
		private void OkKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (SavePending)
				return;

			var Entry = ViewModel.SelectedKursbuchEntry.DbEntry;

			// Date, start and end time are required before anything else is checked.
			if (Entry.Zeitraum.Von == null || Entry.Zeitraum.Bis == null)
			{
				Msg.Show("Fehlende Angabe", "Eingabefehler", "Bitte geben Sie ein Datum, die Anfangs- und Endzeit des Unterrichts an. Ohne diese Angaben kann der Eintrag nicht gespeichert werden.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
				return;
			}
			else if (Entry.Zeitraum.Bis.Value.Date != Entry.Zeitraum.Von.Value.Date)
			{
				// A period spanning days is moved onto one day: Bis keeps hour and minute on Von's
				// date, e.g. Von day 1 08:00 and Bis day 2 12:30 become 08:00 to 12:30 on day 1;
				// seconds are dropped.
				Entry.Zeitraum.Bis = Entry.Zeitraum.Von.Value.Date
					.AddHours(Entry.Zeitraum.Bis.Value.Hour)
					.AddMinutes(Entry.Zeitraum.Bis.Value.Minute);
			}

			// Checked after the normalising, e.g. 14:00 to 09:00 on one day is rejected.
			if (Entry.Zeitraum.Bis < Entry.Zeitraum.Von)
			{
				Msg.Show("Fehlerhafte Daten", "Falscher Zeitraum", "Die Endzeit des Unterrichts liegt vor der Startzeit. Korrigieren Sie die Uhrzeiten.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
				return;
			}
			else if (((!ViewModel.DbEntry.Zeitraum.Von.HasValue || ViewModel.DbEntry.Zeitraum.Von <= Entry.Zeitraum.Von.Value.Date)
				&& (!ViewModel.DbEntry.Zeitraum.Bis.HasValue || ViewModel.DbEntry.Zeitraum.Bis >= Entry.Zeitraum.Bis.Value.Date))
				|| Msg.Show("Fehlerhafte Angaben", "Falscher Zeitraum", "Der Zeitraum des Eintrags liegt außerhalb des Unterrichtszeitraums. Ignorieren Sie diese Meldung wird der Eintrag hinzugefügt oder brechen Sie den Vorgang ab um die Daten zu korrigieren.", MsgButtons.IgnoreCancel, MsgIcons.Warning, MsgResult.Cancel, null) == MsgResult.Ignore)
			{
				// Reaching here means the entry lies by date within the course period, an open end
				// counting as inside, or the user picked Ignore on the warning. Add mode wraps the
				// entry in a new list entry with ID 0; Edit mode finds its list entry on the
				// selected day by ID.
				KursbuchDayEntryViewModel MainEntry;

				if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Add)
				{
					MainEntry = new KursbuchDayEntryViewModel(0);
					MainEntry.DbEntry = Entry;
				}
				else
					MainEntry = ViewModel.SelectedDay.Entries.Single(x => x.ID == Entry.ID);

				if (MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.Add || ViewModel.SelectedDay.Datum != Entry.Zeitraum.Von.Value.Date)
				{
					// multi means the week shows double days; then no new day is created, and the
					// entry, once taken off its old day, is placed only when a loaded day has its
					// date.
					bool multi = ViewModel.KwDateEntries.OfType<KursbuchDoubleDayViewModel>().Any();
					KursbuchSingleDayViewModel NewDay = ViewModel.AllDays.SingleOrDefault(x => x.Datum == Entry.Zeitraum.Von.Value.Date);
					if (NewDay == null && !multi)
						NewDay = new KursbuchSingleDayViewModel(ViewModel, Entry.Zeitraum.Von.Value.Date);

					ViewModel.SelectedDay.Entries.Remove(MainEntry);

					if (NewDay != null)
					{
						if (!multi && ViewModel.SelectedDay != NewDay)
						{
							// An old day left empty by the move drops out of the week list.
							if (!ViewModel.SelectedDay.Entries.Any() && ViewModel.KwDateEntries.Contains(ViewModel.SelectedDay))
							{
								ViewModel.KwDateEntries.Remove(ViewModel.SelectedDay);
							}
						}

						NewDay.Entries.Add(MainEntry);

						// Neuen Tag in die Übersicht einordnen:
						if (!ViewModel.AllDays.Contains(NewDay))
						{
							// Days are listed newest first: the new day goes before the first
							// earlier day, e.g. listed days 10, 8, 5 and a new day 7 give 10, 8,
							// 7, 5; with no earlier day it is appended.
							var DayBefore = ViewModel.KwDateEntries.OfType<KursbuchSingleDayViewModel>().FirstOrDefault(x => x.Datum < NewDay.Datum);
							if (DayBefore == null)
								ViewModel.KwDateEntries.Add(NewDay);
							else
								ViewModel.KwDateEntries.Insert(ViewModel.KwDateEntries.IndexOf(DayBefore), NewDay);
						}

						if (ViewModel.KursbuchViewMode == KursbuchViewModes.Day)
							ViewModel.SelectedDay = NewDay;
					}
				}

				// Set before SaveData starts; the callback's finally clears it and leaves edit
				// mode even if UpdateValues throws.
				SavePending = true;

				// Event für das Speichern anlegen
				MainEntry.SaveData((Result) =>
					{
						try
						{
							// Copies the saved values into the list entry.
							MainEntry.UpdateValues(Entry);
						}
						catch { throw; }
						finally
						{
							KlassenbuchTab.EditMode = EditModeEventArgs.Modes.View;
							SavePending = false;
						}
					});
			}
		}

		private void OkKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedKursbuchEntry != null;
		}

		private void CancelKBCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.View;
		}

		private void CancelKBCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#region MultiOperation

		private void MultiOperationCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Edits the selected registrations together; the values are applied in the dialog's OK
			// handler.
			MultiOperationEditWindow.Show(EditDialogWindow.EditModes.Copy);
		}

		private void MultiOperationCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedTnRegs != null && ViewModel.SelectedTnRegs.Any();
		}

		#endregion

		#region Synchronisation

		public bool SyncIsRunning
		{
			// True exactly while syncdb exists, from StartSynchronisation until
			// SynchronizationCompleted.
			get { return syncdb != null; }
		}

		/// <summary>
		/// Set by SynchronizationCompleted, on error results as well; together with
		/// AutomaticSyncEnabled it decides whether closing or navigating must sync first.
		/// </summary>
		public bool IsSynchronized
		{
			get;
			set;
		}

		private void SyncCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (!SyncIsRunning)
			{
				if (Msg.Show("Kurse", "Synchronisation der Dokumentation",
					$"Diese Funktion synchronisiert die Einträge dieses Kursbuchs mit der Tn-Dokumentation (QUALIFIZIERUNG{'→'}Unterrichte).<br/><br/>Der Vorgang kann je nach Teilnehmerzahl einige Zeit in Anspruch nehmen.<br/>Fortfahren?",
					MsgButtons.YesNo, MsgIcons.Synchronize, MsgResult.Yes, null) == MsgResult.Yes)
				{
					// Saves first so the sync works on stored registrations and entries; a failed
					// save starts nothing.
					if (SavePage())
						StartSynchronisation(null);
				}
			}
			else
				Msg.Show("Kurse", "Synchronisation der Dokumentation", 
					$"Der vorher begonnene Vorgang der Synchronisierung ist noch nicht abgeschlossen.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK, null);
		}

		private void SyncCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Needs a stored course (ID above 0), at least one registration and no running sync.
			e.CanExecute =
				ViewModel.DbEntry != null
				&& ViewModel.DbEntry.ID > 0
				&& ViewModel.TnRegistrations.Any()
				&& !SyncIsRunning;
		}

		/// <summary>
		/// Starts a synchronisation of all participants of this course book on a context of its own;
		/// closing the page asks no more while it runs. The callback runs after the last participant.
		/// </summary>
		private void StartSynchronisation(Action SyncCompletedCallback)
		{
			SuppressForceClosePageMessageWindow = true;
			MainModule.ActivateSplashScreen("Kursbucheinträge und Dokumentation werden abgeglichen...");
			syncdb = ConnectionManager.NewDataContext();
			// A copy of the registration entities: SynchronizeUnterrichte removes from it as it
			// goes and leaves TnRegistrations untouched.
			List<UnterrichteTnReg> TnListe = ViewModel.TnRegistrations.Select(t => t.DbEntry).ToList();
			SynchronizeUnterrichte(syncdb, TnListe, ViewModel.DbEntry.ID, null, false, SyncCompletedCallback);
		}

		/// <summary>
		/// Hides the splash, saves and disposes the sync context and clears syncdb, which ends
		/// SyncIsRunning, then marks the page synchronized and runs the callback if one was given.
		/// </summary>
		private void SynchronizationCompleted(object Result, Action SyncCompletedCallback = null)
		{
			MainModule.DeactivateSplashScreen();

			syncdb.SaveChanges();
			syncdb.Dispose();
			syncdb = null;
			IsSynchronized = true;
			SuppressForceClosePageMessageWindow = false;

			if (SyncCompletedCallback != null)
				SyncCompletedCallback();
		}

		/// <summary>
		/// Handles one participant per call: the first of TnListe goes to UnterrichteManager, whose
		/// callback removes it and calls this method with the rest, so A, B and C run one after
		/// another. An empty list completes at once. Each result's IgnoreAllFrozenDates is passed
		/// on to the next participant. On an error result completion runs without
		/// SyncCompletedCallback, so a pending close or navigation does not continue.
		/// </summary>
		private async void SynchronizeUnterrichte(QlDataContext db, List<UnterrichteTnReg> TnListe, int UnterrichtID, Action<object, Action> Executed, bool IgnoreAllFrozenDates = false, Action SyncCompletedCallback = null)
		{
			if (!TnListe.Any())
			{
				SynchronizationCompleted(null, SyncCompletedCallback);
				return;
			}

			var Tn = TnListe.First();

			// Fortschritt berichten:
			MainModule.UpdateSplashScreenDisplayText("Kursbucheinträge und Dokumentation von " + Tn.Teilnahmeverlauf.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname) + " werden abgeglichen...");

			// A participant without order is passed with AuftragID 0.
			await UnterrichteManager.Instance.SynchronizeUnterrichteAsync(Tn.TeilnahmeverlaufID, $"von {Tn.Teilnahmeverlauf.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname)} in den Auftrag {Tn.Teilnahmeverlauf.Auftrag.Anzeigename}",
				Tn.Teilnahmeverlauf.AuftragID.GetValueOrDefault(), UnterrichtID, IgnoreAllFrozenDates,
				Result =>
				{
					// Synchronisation bei Fehler beenden
					if (Result.AwError != null)
					{
						SynchronizationCompleted(Result);
						return;
					}

					TnListe.Remove(Tn);

					if (TnListe.Any())
						// Sich selbst mit den zurückgelieferten Parametern aufrufen
						SynchronizeUnterrichte(db, TnListe, UnterrichtID, null, Result?.IgnoreAllFrozenDates ?? false, SyncCompletedCallback);
					else
						SynchronizationCompleted(Result, SyncCompletedCallback);
				});
		}

		#endregion

		#region Status

		/// <summary>
		/// The parameter is an array of list entry and target status. An entry that LockEntry
		/// reports as locked, with eintragId filled, is refused with that text. Otherwise the full
		/// row is loaded and its status set; a non-locking status is saved through the list entry,
		/// while Locked runs the Leistung steps of KursbucheintragEditViewModel. The entry is
		/// released afterwards.
		/// </summary>
		private void ChangeStateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			object[] param = (object[])e.Parameter;
			KursbuchDayEntryViewModel MainEntry = (KursbuchDayEntryViewModel)param[0];
			KlassenbucheintragStatus NewState = (KlassenbucheintragStatus)param[1];

			string eintragId = null;
			ViewModel.LockEntry(MainEntry.DbEntry, ref eintragId);
			if(!string.IsNullOrEmpty(eintragId))
            {
                Msg.Show("Status ändern", "Änderung nicht möglich", "Der Status des Kursbucheintrags kann nicht geändert werden, da dieser gesperrt ist." +
													"<br/><br/>" + eintragId, MsgButtons.OK, MsgIcons.Information, MsgResult.None, null);
				return;
			}

			MainEntry.LoadData(async (Result) =>
			{
				var Entry = new KurseKursbuchEntryViewModel((UnterrichteKlassenbuch)Result, ViewModel);
				ViewModel.SelectedKursbuchDayEntry = MainEntry;
				ViewModel.SelectedKursbuchEntry = Entry;
				ViewModel.SelectedKursbuchEntry.Status = (int)NewState;

				if (NewState != KlassenbucheintragStatus.Locked)
				{
					MainEntry.SaveData((a) =>
						{
							// The list entry shows the new status only once the save calls back.
							MainEntry.Status = Entry.Status;
							Mouse.OverrideCursor = null;
						});
				}
				else
				{
					var keba = new KursbucheintragEditViewModel(Entry, null, null);
					await keba.LoadLinkedLeistung();
					await keba.EnsureAutoCreateLeistungAsync();
					keba.SaveLeistung();
				}

				ViewModel.SelectedKursbuchDayEntry = null;
				ViewModel.UnlockEntry();
			});
		}

		private void ChangeStateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			object[] param = (object[])e.Parameter;
			KursbuchDayEntryViewModel MainEntry = (KursbuchDayEntryViewModel)param[0];
			KlassenbucheintragStatus NewState = (KlassenbucheintragStatus)param[1];

			// Neither the status already held nor any change of a Locked entry can be chosen; the
			// parameter must be the two-element array.
			e.CanExecute = 
				ViewModel !=null && MainEntry != null &&
				MainEntry.Status != (int)NewState && 
				MainEntry.Status != (int)KlassenbucheintragStatus.Locked;
		}

		#endregion

		#region Unterricht löschen

		private void DelBausteinCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
            if (Msg.Show("Unterricht löschen", "Unterricht wirklich löschen?",
                $"Möchten Sie diesen Unterricht wirklich löschen?" +
                $" Die Inhalte und das Klassenbuch werden ebenfalls gelöscht." +
                $" Sofern in den Unterricht Tn eingebucht sind und die" +
                $" Teilnahme in die Dokumentation übernommen wurde," +
                $" hat die Löschung keinen Einfluss auf die Dokumentation.", MsgButtons.YesNo, MsgIcons.Delete, MsgResult.None, null) == MsgResult.Yes)
            {
                // Soft-deletes the course and saves directly on the context rather than through
                // SavePage, then closes the page.
                var data = ViewModel.DbEntry.TechDaten;

                data.Geloescht = true;
                data.GeloeschtDatum = DateTime.Now;
                data.GeloeschtUser = MainModule.ActUser.Acronym;

                db.SaveChanges();

                ClosePage(true);
            }
		}

		private void DelBausteinCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.DbEntry != null;
		}

		#endregion

		#endregion

		#endregion

		#region Teilnehmerdaten bearbeiten

		private void MultioperationEditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			// Applies the multi-edit values to the selected registrations and saves; the dialog
			// closes and its values reset only on success, otherwise it stays open for correction.
			ViewModel.AcceptMultiOperationToSelectedTn();
			if (SavePage())
			{
				MultiOperationEditWindow.Close();
				ViewModel.ClearMultiOpersationValues();
			}
		}

		private void MultioperationEditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			ViewModel.ClearMultiOpersationValues();
		}

		#endregion

		#region Kursbuchedit
		private void ChangeKwEditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			// Je nach ausgewählter Ansicht den entsprechenden Tag oder die KW zu diesem Tag aufs Kursbuch laden.
			ViewModel.ApplyKursbuchDatum(false);

			ChangeKwEditWindow.Close();
		}

		private void ChangeKwEditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			// Dismissing the date dialog resets the chosen date to the first day of the shown
			// week.
			ViewModel.SelectedKursbuchDatum = ViewModel.SelectedKalenderwoche.From;
		}

		private void BerechneUECommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedKursbuchEntry != null;
		}

		private void BerechneUECommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ViewModel.SelectedKursbuchEntry.BerechneUE();
		}

		#endregion

		#region Ansicht Kursbuch

		private void ViewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Stores the chosen view, saves and reloads so the course book shows all or own
			// entries; LoadDataAsyncBegin falls back to own entries without the read-all right.
			ViewModel.View = (Ansichtstypen)e.Parameter;
			SavePage();
			RefreshData();
		}

		private void ViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Each view item is enabled only while the other view is active; a parameter outside
			// the two leaves CanExecute false.
			if ((Ansichtstypen)e.Parameter == Ansichtstypen.EinträgeAktuellerUser)
				e.CanExecute = ViewModel.View != Ansichtstypen.EinträgeAktuellerUser;
			else if ((Ansichtstypen)e.Parameter == Ansichtstypen.AlleEinträge)
				e.CanExecute = ViewModel.View != Ansichtstypen.AlleEinträge;
		}

		#endregion
    }
}
