using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using Res = Priletra.life.Resources;




namespace Priletra.life.Content.Orga.Ressourcen.Views {
	/// <summary>
	/// Interaction logic for ResourceAssignmentOverviewPage
	/// </summary>
	public partial class ResourceAssignmentOverviewPage : BasePage {


		#region Private

		private readonly AssignmentOverviewPageViewModel ViewModel;


		/// <summary>
		/// Initialisiert eine neue Instanz der ResourceAssignmentOverviewPage - Klasse.
		/// </summary>
		public ResourceAssignmentOverviewPage(AssignmentsViewParameter parameter) {

			// The view model is created and set as DataContext before InitializeComponent so the
			// bindings resolve immediately.
			ViewModel = new AssignmentOverviewPageViewModel(parameter);
			base.DataContext = ViewModel;
			InitializeComponent();
		}
		#endregion


		#region BasePage-Overrides
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {

				// Both rights queries return the same responsibility kind and ignore their
				// arguments.
				return PageRightZuständigkeitart.Org_Bereich_Klärung;

		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {

			return PageRightZuständigkeitart.Org_Bereich_Klärung;

		}

		/// <summary>
		/// Gibt den (seitenbezogenen) Titeltext der Seite zurück.
		/// </summary>
		/// <returns>(Seitenbezogener) Titeltext der Seite.</returns>
		public static string GetTitle() {

			return "Vakanzkalender";

		}

		/// <summary>
		/// Fügt die Menüposition der Seite in ein bestimmtes Menü ein.
		/// </summary>
		protected override void ActivateActionMenu() {

			// A false result means the menu is already built; the page adds only the close item.
			if (AddMenuItem(CloseAndSaveActionMenu, Strings.MenuClose, Icons.Cancel) == null) {
				// Menü bereits hinzugefügt => Funktion verlassen
				return;
			}


		}

		/// <summary>
		///  Lädt die Objektdaten dieser Instanz.
		/// </summary>
		/// <param name="Argument"> Optionales Argument. </param>
		/// <returns> True wenn Daten geladen wurden, sonst false <see cref="object" />.</returns>

		protected override bool LoadDataAsyncBegin(object Argument) {

			// The view model starts its own load; true lets the base load sequence continue.
			ViewModel.StartLoadData();

			return true;

		}

		/// <summary>
		///  Hintergrunddaten laden.
		/// </summary>
		/// <param name="worker"> Hintergrundarbeiter <see cref="BackgroundWorker" />.</param>
		/// <param name="Argument"> Argument.</param>
		/// <param name="Close"> Wenn Seite danach geschlossen werden soll True</param>
		/// <returns> Daten <see cref="object" />.</returns>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {


			// No background result is produced; the view model holds the data.
			return null;

		}

		/// <summary>
		///  Hintergrund Ergebnis einer Teilschritt.
		/// </summary>
		/// <param name="worker"> Hintergrundarbeiter <see cref="BackgroundWorker" />.</param>
		/// <param name="PartialLoadedData"> Teilergebnis  <see cref="object" />.</param>
		/// <param name="PercentageLoaded"> Prozentzerlegung.</param>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {



		}

		/// <summary>
		///  Gesamtergebnis malen.
		/// </summary>
		/// <param name="worker"> Hintergrundarbeiter <see cref="BackgroundWorker" />.</param>
		/// <param name="Argument"> Argument.</param>
		/// <param name="LoadedData"> Geladene Daten <see cref="object" />.</param>
		/// <param name="Canceled"> Abbrechen.</param>
		/// <param name="Exception"> Fehler <see cref="Exception" />.</param>
		/// <returns> True wenn erfolgreich, sonst false <see cref="bool" />.</returns>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {


			// When the load failed, the user decides whether to keep the page.
			if (Exception != null) {

				var result = Msg.Show(Res.Strings.TopError, Res.Strings.TopFehlerLaden, Res.Strings.TextFehlerLaden, MsgButtons.OKCancel, MsgIcons.Error, MsgResult.Abort, Exception);
				// Cancel returns false to signal failure to the base page; OK falls through and
				// still reports success.
				if (result == MsgResult.Cancel)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Wird aufgerufen, wenn keine Eingabe getätigt wurde, aber die Daten geändert wurden.
		/// </summary>
		/// <param name="Cancel">Closeoperationen werden abgebrochen.</param>
		/// <param name="Closing">Wenn Seite danach geschlossen werden soll </param>
		/// <returns>true, wenn Daten erfolgreich gesperichert worden sind</returns>
		protected override bool SaveData(bool Cancel, bool Closing = false) {


			// The loop exists only so that Retry in the error dialog runs the save again.
			while (true) {

				try {

					return true;

				} catch (Exception e) {

					// The user chooses between Abort, Retry and Ignore after a save error.
					var err = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, e);

					switch (err) {

						// Ignore reports success, so closing goes on despite the error.
						case MsgResult.Ignore:

							return true;

						// Abort reports failure; any other result, namely Retry, leaves the switch
						// and repeats the loop.
						case MsgResult.Abort:

							return false;
					}


				}

			}

		}

		/// <summary>
		/// Zeigt die Seite als Druckansicht.
		/// </summary>
		/// <param name="Preview">Vorschau des Drucks anzeigen.</param>
		/// <param name="Design">Design des Druckes ändern.</param>
		public override void Print(bool Preview, bool Design) {




		}
		#endregion
	}
}
