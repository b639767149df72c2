/*
 * Shows and edits the master data of one Auftrag on a page whose fields are bound to
 * AuftraegeBearbeitenPageViewModel. Loading follows the BasePage background cycle:
 * LoadDataAsyncBegin takes the active Auftrag ID, LoadDataAsync queries the Auftrag from db under
 * dbLock, and LoadDataAsyncPartial stores it in ActAuftrag and passes it to the view model.
 * ActAuftrag is the state that the command handlers share, and an archived Auftrag makes the whole
 * page read-only. SaveData lets the view model save first, then walks the tracked entity changes
 * to stamp user and date, drop empty rows and write to the database. The action menu wires routed
 * commands to navigation, archiving, printing data and Ablaufplan selection.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Models;
using Raldero.Components.UI;
using Priletra.life.Managers.Kursmeldung;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.bamf.inge.MSCore;
using Priletra.connect.core.models.Bamf;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Content.Auftrag.InGe;
using Priletra.life.Content.Auftrag.Stammdaten.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Managers;
using Priletra.life.Managers.Ablaufplan;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.Navigator;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Content.Doku.Leistungserfassung;
using LifeResources = Priletra.life.Resources;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
	/// <summary>
	/// Interaction logic for AuftraegeBearbeitenPage.xaml
	/// </summary>
	public partial class AuftraegeBearbeitenPage : BasePage
	{
		//Command-Definitionen
		public static RoutedCommand NavigateToCommand = new();
		public static RoutedCommand GotoMerkmalConfigCommand = new();
		/// <summary>
		/// Unlike most commands here, ArchiveCommand and SelectAblaufplanCommand are built with a
		/// name string and this page as owner type.
		/// </summary>
		public static RoutedCommand ArchiveCommand = new("Auftrag_ARC|Auftrag archivieren|Ermöglicht es den Auftrag zu archivieren bzw. die Archivierung aufzuheben.", typeof(AuftraegeBearbeitenPage));
		public static RoutedCommand GotoFormulareCommand = new();
		public static RoutedCommand GotoTnListCommand = new();
		public static RoutedCommand ChangeMaeCommand = new();
		public static RoutedCommand GotoAghCommand = new();
		public static RoutedCommand GotoAuftragConfigCommand = new();
		public static RoutedCommand GotoBamfConfigCommand = new();
		public static RoutedCommand CashCommand = new();
		public static RoutedCommand CashPreviewCommand = new();
		public static RoutedCommand CashListCommand = new();
		public static RoutedCommand SelectAblaufplanCommand = new("SELECTAP|Ablaufplan ändern|Ermöglicht das Ändern des Lehr-/Ablaufplans.", typeof(AuftraegeBearbeitenPage));

		public static string GetTitle = "Auftragsstammdaten";

		/// <summary>
		/// Taken from the XAML DataContext in the constructor, so it is the same object the
		/// bindings use.
		/// </summary>
		private readonly AuftraegeBearbeitenPageViewModel ViewModel;
		/// <summary>
		/// Set from AuftragContainer.AktivAuftragID at the start of each load; the -1 start value
		/// only lasts until the first load.
		/// </summary>
		int ID = -1;
		bool ModusAdd = false;

		private Auftraege? _ActAuftrag;
		/// <summary>
		/// Every assignment re-raises the read-only state, because IsReadOnly depends on whether
		/// this Auftrag is archived.
		/// </summary>
		private Auftraege? ActAuftrag { get => _ActAuftrag;
			set
			{
				_ActAuftrag = value;
				IsReadOnlyHasChanged();
			}
		}

		/// <summary>
		/// Constructor - Initializes a new instance of the <see cref="AuftraegeBearbeitenPage"/> class.
		/// </summary>
		public AuftraegeBearbeitenPage(bool ModusAdd) : base()
		{
			// DataContext is read only after InitializeComponent, which applies the XAML markup;
			// the cast throws if the markup sets a different type.
			InitializeComponent();
			this.ModusAdd = ModusAdd;

			// A new Auftrag has no participants yet, so no participant status is required.
			if (ModusAdd)
				this.NeededTnStatus = NeededTnTeilnahmestatus.None; ;

			ViewModel = (AuftraegeBearbeitenPageViewModel)DataContext;
			ViewModel.Parent = this;
		}

		#region BasePage-Methoden
		/// <summary>
		/// Both overloads return Maßnahme whatever arguments they get.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Maßnahme;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Maßnahme;
		}

		public override void NavigatedTo(object[] Params)
		{

		}

		protected override void ActivateActionMenu()
		{
			// Several items share one command and differ only by the parameter string, which the
			// matching Executed and CanExecute handlers switch on.
			AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen");
			AddMenuItem(GotoBamfConfigCommand, "BAMFCONFIG", "Integrationskursdaten", null);
			AddMenuItem(GotoBamfConfigCommand, "BAMFSEND", "BAMF-Meldungen", Icons.UploadAll, false, IconColors.GelbLogo);
			AddMenuItem(GotoBamfConfigCommand, "BAMFDTZSEND", "BAMF-Sprachtest melden", Icons.UploadAll, false, IconColors.GelbLogo);
			AddMenuItem(GotoMerkmalConfigCommand, "Einstellungen für die Merkmale");
			AddMenuItem(GotoTnListCommand, "Zur Tn-Liste");
			AddMenuItem(GotoFormulareCommand, AuftragFormularePage.getTitle(null));
			// ABR is the parameter GotoAghCommandExecuted opens the AGH monthly billing with.
			AddMenuItem(GotoAghCommand, "ABR", "AGH-Monatsabrechnung", Icons.Dollar);
			AddMenuItem(ChangeMaeCommand, "MaE bei mehreren Tn ändern");
			AddMenuItem(SelectAblaufplanCommand, "Lehr-/Ablaufplan zuordnen");
			// ARCHIVE and UNARCHIVE never both apply: ArchiveCommandCanExecute enables each one
			// only for the matching Archiviert state.
			AddMenuItem(ArchiveCommand, "ARCHIVE", "Auftrag archivieren", "archive-box-secure-small", "QlYellowDark", "Transparent");
			AddMenuItem(ArchiveCommand, "UNARCHIVE", "Archivierung aufheben", "archive-box-remove-small", "QlYellowDark", "Transparent");
		}
		public override bool IsReadOnly
		{
			get
			{
				// An archived Auftrag is read-only even when the base page would allow editing.
				return base.IsReadOnly || (ActAuftrag != null && ActAuftrag.TechDaten.Archiviert);
			}
		}

		public override string ReadOnlyReason
		{
			get
			{
				// When the base page is not read-only, IsReadOnly can only be true because the
				// Auftrag is archived, so the archive text is the right reason.
				if (!base.IsReadOnly)
					return Strings.DieserAuftragWurdeArchiviert;
				else
					return base.ReadOnlyReason;
			}
		}
		#endregion

		#region Command-Methoden
		private void NavigateToCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Only the MERKMALE parameter has an effect; it opens the same page as
			// GotoMerkmalConfigCommand, in at most one tab.
			if (e.Parameter is string && (string)e.Parameter == "MERKMALE")
			{
				var config = NavigationProvider.NavigateToPage<MerkmaleConfigPage>("Einstellungen für die Merkmale", PageManager.NewTabOption.OnlyOneForEach, this.GetType());
			}
		}

		private void NavigateToCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void GotoMerkmalConfigCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var config = NavigationProvider.NavigateToPage<MerkmaleConfigPage>("Einstellungen für die Merkmale", PageManager.NewTabOption.OnlyOneForEach, this.GetType());
		}

		private void GotoMerkmalConfigCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void ArchiveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Any parameter other than ARCHIVE is handled as lifting the archiving.
			if (e.Parameter.ToString() == "ARCHIVE")
			{
				// Archiving is blocked while a course plan for this Auftrag is still in planning
				// with InGe, unless the user chooses Ok to continue anyway.
				if (AufträgeManager.GetIsAuftragInGePlanung(ActAuftrag.ID))
				{
					if (Msg.Show("Auftragsmanager", "Archivierung nicht möglich", "Dieser Integrationskurs kann noch nicht archiviert werden.<br /><br />Es wurde bereits eine Kursplanung an das BAMF gesendet. Dieser <b>Kursplan muss storniert werden</b>, wenn der Kurs nicht durchgeführt wird.<br /><br />Stornieren Sie den Kursplan, bevor Sie die Archivierung durchführen.", MsgButtons.AbortOk, MsgIcons.Question, MsgResult.Abort) == MsgResult.Abort)
						return;
				}

				if (Msg.Show("Auftragsmanager", "Auftrag archivieren", "Soll der Auftrag archiviert werden?<br />ACHTUNG: Es besteht keine Möglichkeit auf die Dokumentation von Teilnehmern in archivierten Aufträgen/Maßnahmen zuzugreifen.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
				{
					lock (dbLock)
					{
						// The same manager call with true in the third argument lifts the
						// archiving.
						AufträgeManager.ArchiveAuftrag(ActAuftrag, db, false);
					}
					Msg.Show("Auftragsmanager", "Auftrag archiviert", "Der Auftrag wurde erfolgreich archiviert und kann ab sofort nicht mehr bearbeitet werden.", MsgButtons.Ok, MsgIcons.Information);
				}
			}
			else
			{
				if (Msg.Show("Auftragsmanager", "Archivierung aufheben", "Sie haben dann die Möglichkeit auf die Dokumentation der Teilnehmer wieder zuzugreifen.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
				{
					lock (dbLock)
					{
						AufträgeManager.ArchiveAuftrag(ActAuftrag, db, true);
					}
					Msg.Show("Auftragsmanager", "Archivierung aufgehoben", "Der Auftrag steht wieder für die Bearbeitung zur Verfügung.", MsgButtons.Ok, MsgIcons.Information);
				}
			}
			// Runs in every case, including when the user declined, so menu and fields reflect the
			// current Archiviert flag.
			IsReadOnlyHasChanged();
		}

		private void ArchiveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (e.Parameter.ToString() == "ARCHIVE")
				e.CanExecute = ActAuftrag != null && !ActAuftrag.TechDaten.Archiviert;
			else
				e.CanExecute = ActAuftrag != null && ActAuftrag.TechDaten.Archiviert;
		}

		private void GotoFormulareCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainModule.NavigateTo(typeof(AuftragFormularePage), new object[] { }, AuftragFormularePage.getTitle(null), false);
		}

		private void GotoFormulareCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void GotoTnListCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Passes the loaded ID and true as the navigation arguments of the participant list.
			MainModule.NavigateTo(typeof(TeilnehmerPage), new object[] { ID, true }, TeilnehmerPage.AuftragTitel, false);
		}

		private void GotoTnListCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled whenever ID is not 0; the -1 start value also passes this check.
			e.CanExecute = ID != 0;
		}

		private void ChangeMaeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ViewModel.EditMaeByDialog();
		}

		private void ChangeMaeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled only for Aufträge whose type short name is AGH; a missing Auftrag or type
			// yields null and so false.
			e.CanExecute = ActAuftrag?.Typ?.Kurzname == "AGH";
		}

		private void GotoAghCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Parameter.ToString() == "ABR")
				MainModule.NavigateTo(typeof(AGHMonatsabrechnungsPage), new object[] { }, "AGH-Monatsabrechnung", false);
		}

		private void GotoAghCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ActAuftrag != null && ActAuftrag.Typ != null && ActAuftrag.Typ.Kurzname == "AGH";
		}

		private void GotoAuftragConfigCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Nicht implementiert
		}

		private void GotoAuftragConfigCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void GotoBamfConfigCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The menu parameter selects the target page; any other value does nothing.
			switch (e.Parameter.ToString())
			{
				case "BAMFSEND": MainModule.NavigateTo(typeof(KursmeldungenPage), new object[] { }, "BAMF-Meldungen", false); break;
				case "BAMFDTZSEND": MainModule.NavigateTo(typeof(BamfSprachtestMeldenPage), new object[] { }, "BAMF-Sprachtest melden", false); break;
				case "BAMFCONFIG": MainModule.NavigateTo(typeof(AuftraegeBearbeitenBamfPage), new object[] { }, "BAMF-Kursdaten", false); break;
				case "DEUFÖVCONFIG": MainModule.NavigateTo(typeof(AuftragDeuFövConfigPage), new object[] { }, AuftragDeuFövConfigPage.GetTitle(), false); break;
			}
		}

		private void GotoBamfConfigCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Needs both a loaded Auftrag and its type.
			e.CanExecute = ActAuftrag?.Typ != null;
		}

		private void CashCommandExecuted(object sender, RoutedEventArgs e)
		{
		}

		private void CashCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled as soon as an Auftrag is loaded.
			e.CanExecute = ActAuftrag != null;
		}

		private void CashPreviewCommandExecuted(object sender, RoutedEventArgs e)
		{
		}

		private void CashPreviewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ActAuftrag != null;
		}

		private void CashListCommandExecuted(object sender, RoutedEventArgs e)
		{
		}

		private void CashListCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ActAuftrag != null;
		}
		#endregion

		#region Ablaufplan Methoden
		private void SelectAblaufplanCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled only while the Ablaufplan view is the current sub-view, which makes the cast
			// in the Executed handler valid.
			e.CanExecute = ViewModel?.CurrentViewModel is AblaufplanViewModel;
		}

		private void SelectAblaufplanCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			((AblaufplanViewModel)ViewModel.CurrentViewModel).StartSelectAblaufplanByDialog();
		}
		#endregion

		#region BasePage-Methoden
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// Runs before the background work; ViewModel.Clear removes the previous Auftrag's data
			// so nothing stale shows during the reload.
			ViewModel.SetBusy("Auftrag wird abgerufen...");
			ID = AuftragContainer.AktivAuftragID;
			ViewModel.Clear();
			return true;
		}

		protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
		{
			// A fresh context per load, so entities cached from an earlier load are not reused.
			RenewContext(worker);

			Auftraege Auftrag;
			lock (dbLock)
			{
				// Cancellation is checked before and after the query so a cancelled load returns
				// null and hands nothing on.
				if (worker.CancellationPending) return null;

				Auftrag = this.LoadAuftrag();
			}

			if (worker.CancellationPending) return null;
			PartialdataLoaded(Auftrag);
			return Auftrag;
		}

		public Auftraege? LoadAuftrag()
		{
			Auftraege Auftrag;

			// lock is re-entrant for the same thread, so calling this from inside LoadDataAsync's
			// lock on dbLock does not block.
			lock (dbLock)
			{
				// The filtered includes load only Stufen and Referenznummern not flagged as
				// deleted; SingleOrDefault gives null when no Auftrag has this ID.
				Auftrag = db.Auftraege.OfType<Auftraege>()
					.Include(x => x.Typ)
					.Include(x => x.Stufen.Where(y => !y.TechDaten.Geloescht))
					.Include(x => x.Referenznummern.Where(y => !y.TechDaten.Geloescht))
					.Where(m => m.ID == ID).SingleOrDefault();

				if (Auftrag != null)
				{
					// The results of these two queries are not kept; they only bring the
					// non-deleted Durchführungsorte and the InGe data of this Auftrag into the
					// context.
					db.AuftraegeDurchführungsorte.Where(x => x.AuftragID == Auftrag.ID && !x.TechDaten.Geloescht).ToArray();
					db.AuftraegeInGeDaten.Where(x => x.AuftragID == Auftrag.ID).SingleOrDefault();
				}
			}
			return Auftrag;
		}
		protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// Only an Auftraege object updates ActAuftrag and the view model; any other partial
			// data is ignored.
			if (PartialLoadedData is Auftraege)
			{
				this.ActAuftrag = PartialLoadedData as Auftraege;
				this.ViewModel.SetActualAuftrag(this.ActAuftrag);
			}
		}

		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				var result = Msg.Show(LifeResources.Strings.TopError, LifeResources.Strings.TopFehlerLaden, $"{LifeResources.Strings.TextFehlerLaden}", MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, Exception);

				// Abort clears the busy state and closes the page. Retry returns false and leaves
				// the busy state set. Ignore clears the busy state and returns true.
				if (result == MsgResult.Abort)
				{
					ViewModel.ClearBusy();
					ClosePage(false);
				}
				else if (result == MsgResult.Retry) return false;
				else ViewModel.ClearBusy();
			}
			else ViewModel.ClearBusy();

			return true;
		}

		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			try
			{
				if (!Cancel)
				{
					if (ActAuftrag != null)
					{
						var aID = ActAuftrag.ID;

						// A failed view-model save stops the whole save before anything is
						// written.
						if (!this.ViewModel.Save()) return false;

						bool changed = false;

						// A newly created Auftrag always counts as changed, so it gets user and
						// date stamps even without tracked edits.
						if (ModusAdd)
							changed = true;

						bool ownDataChanged = false;

						lock (dbLock)
						{
							// Änderungen gefunden? Dann TECHDATEN aktualisieren
							foreach (var ent in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added | Microsoft.EntityFrameworkCore.EntityState.Modified | Microsoft.EntityFrameworkCore.EntityState.Deleted).ToList())
							{
								// Once changed is true, the order branch no longer runs. Every
								// changed responsibility entry gets its own user and date stamp.
								if (ent.Entity is ZustaendigkeitenBase)
								{
									changed = true;

									var ztnenbase = (ZustaendigkeitenBase)ent.Entity;
									ztnenbase.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
									ztnenbase.TechDaten.GeaendertDatum = System.DateTime.Now;

									// Responsibility types other than ZuständigeMaeIdAuftrag that
									// belong to the current user require the user's rights to be
									// reloaded after saving.
									if (ztnenbase.GetType().Name != "ZuständigeMaeIdAuftrag" && ztnenbase.MitarbeiterID == MainModule.ActUser.UserId && MainWindow.PageManager.RightManager != null)
										ownDataChanged = true;

								}
								else if (ent.Entity is Auftraege && !changed)
								{
									// Names are compared in lower case. Example: a modified
									// Zeitraum gives zeitraum, which matches the list, so changed
									// becomes true and the Auftrag gets new change stamps.
									var properties = ent.GetModifiedPropertyNames().Select(f => f.ToLower()).ToList();
									var changedProperties = new[] { nameof(Auftraege.Anzeigename), nameof(Auftraege.TypID), nameof(Auftraege.StandortID), nameof(Auftraege.Zeitraum), nameof(Auftraege.Auftragsdatum), nameof(Auftraege.GesetzlicheGrundlage) };

									foreach (var item in changedProperties)
									{
										if (properties.Contains(item.ToLower()))
										{
											changed = true;
											break;
										}
									}
								}

								else if (ent.Entity is Unterrichte && ent.State == Microsoft.EntityFrameworkCore.EntityState.Added && aID != 0 && db.Unterrichte.Any(x => x.AuftragID != null && x.AuftragID.Value == aID))
									db.Remove(ent.Entity);

								else if (ent.Entity is FilterfelderAufträge)
								{
									// Filter entries with text are kept; empty ones are detached
									// if new or deleted if already stored, so no blank rows are
									// saved.
									if (!string.IsNullOrWhiteSpace(((FilterfelderAufträge)ent.Entity).Eintrag)) { } // Nichts tun
									else if (ent.State == Microsoft.EntityFrameworkCore.EntityState.Added)
										db.Detach(ent.Entity);
									else
										db.FilterfelderAufträge.Remove((FilterfelderAufträge)ent.Entity);
									continue;
								}

								//Durchführungsort löschen, wenn kein Standort angegeben wurde
								else if (ent.Entity is AuftraegeDurchführungsorte)
								{
									// StandortID 0 means no location was chosen; such a row is
									// detached if new or deleted if stored.
									if (((AuftraegeDurchführungsorte)ent.Entity).StandortID == 0)
									{
										if (ent.State == Microsoft.EntityFrameworkCore.EntityState.Added)
										{
											db.Detach(ent.Entity);
										}
										else
										{
											db.AuftraegeDurchführungsorte.Remove((AuftraegeDurchführungsorte)ent.Entity);
										}
										continue;
									}
								}
							}

							// Techdaten aktualisieren, wenn Änderungen gefunden
							if (changed)
							{
								// Only the Auftrag's own TechDaten are stamped here;
								// responsibility rows were stamped in the loop.
								var hd = this.ActAuftrag.TechDaten;
								hd.GeaendertUser = MainModule.ActUser.Acronym;
								hd.GeaendertDatum = System.DateTime.Now;
							}

							// Änderungen speichern
							db.SaveChanges();
						}

						// Runs after the lock is released and only after SaveChanges succeeded.
						if (ownDataChanged)
							((RightsGuard)MainWindow.PageManager.RightManager).MustReloadZuständigkeiten();

						//Leistungserfassungsseite aktualisieren
						BasePage.MustReload(typeof(Doku.Leistungserfassung.LeistungenPage));
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				// Ignore treats the save as done and lets the page go on; Abort and Retry return
				// false.
				if (Msg.Show(LifeResources.Strings.TopError, Strings.FehlerbeiSpeichernTopic, $"{ex.Message}{(ex.InnerException != null ? $"<br /><br /><u>Inner Exception:</u><br />" + ex.InnerException.Message : "")}", MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Abort, ex) == MsgResult.Ignore)
					return true;
				else return false;
			}
		}

		public override void Print(bool Preview, bool Design)
		{
			MainModule.ActivateSplashScreen("Druckdaten werden geladen...", true, true, SplashScreenPosition.CenterPage);

			// Builds the tree of related data the print layout may use: each Add returns the new
			// child node, so chained calls nest, as Referenznummern to Art and Mitarbeiter to
			// Name.
			EntityDataProvider.NavigationProperties NavLinks = new("Auftrag")
				{ "Standort", "Typ", "Unterbrechungen", "Stufen" };

			NavLinks.Add("Referenznummern").Add("Art");

			var NavLinksZtn = NavLinks.Add("Zustaendigkeiten");
			NavLinksZtn.Add("Zustaendigkeit");
			NavLinksZtn.Add("Mitarbeiter").Add("Name");

			// Loads a separate copy with every relation the print model needs instead of relying
			// on what the page context already holds.
			var Auftrag = AufträgeManager.LoadAuftragData(ActAuftrag.ID,
				x =>
				{
					x.IncludeStandort = true;
					x.IncludeProdukt = true;
					x.IncludeZuständigkeiten = true;
					x.IncludeZuständigkeitenMitarbeiter = true;
					x.IncludeReferenznummern = true;
					x.IncludeReferenznummerArten = true;
					x.IncludeUnterbrechungen = true;
					x.IncludeStufen = true;
				});

			AuftragPrintModel Model = new(Auftrag) { Standort = Auftrag.Standort, Zustaendigkeiten = Auftrag.Zustaendigkeiten, Produkt = Auftrag.Produkt, Unterbrechungen = Auftrag.Unterbrechungen,
				Stufen = Auftrag.Stufen, Referenznummern = Auftrag.Referenznummern };
			// Participant counts come from the view model's Auftrag, not from the freshly loaded
			// copy, and are passed as text parameters beside the model.
			Dictionary<string, object> cp = new() { { "TnZahl", ViewModel.ActAuftrag.ActualTnCount.ToString() }, { "TnZahlAktiv", ViewModel.ActAuftrag.ActualActiveTnCount.ToString() }, { "Produkt", Model.Produkt?.Bezeichnung } };

			// The splash screen is closed before base.Print opens preview or designer.
			MainModule.DeactivateSplashScreen();
			base.Print(PrintDocument.Auftrag, Model, NavLinks, cp, Preview, Design);
		}
		#endregion

		public override void GlobalEventFired(MainModule.PossibleGlobalEvents eventtype, object Parameter)
		{
			// When Auftrag types are refreshed elsewhere, the current Auftrag's type is queried
			// again into the context; the result itself is not used.
			if (eventtype == MainModule.PossibleGlobalEvents.RefreshSpecialDataType && Parameter is AuftraegeTypen)
			{
				if (ActAuftrag != null && ActAuftrag.TypID.HasValue)
				{
					lock (dbLock)
					{
						db.AuftraegeTypen.Where(x => x.ID == ActAuftrag.TypID.Value).SingleOrDefault();
					}
				}
			}
			// The base handler runs for every event, whether or not this page reacted to it.
			base.GlobalEventFired(eventtype, Parameter);
		}
	}
}
