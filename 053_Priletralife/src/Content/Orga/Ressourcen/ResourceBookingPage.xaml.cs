using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Resources;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Res = Priletra.life.Resources;

namespace Priletra.life.Content.Orga.Ressourcen{

	/// <summary>
	/// Interaktionslogik für ResourceBookingPage.xaml
	/// </summary>
	[Permission("RessourcenZuweisungPage")]
	public partial class ResourceBookingPage : BasePage{

		/// <summary>
		/// Static variant of the rights query; it ignores both arguments and always reports the
		/// page as operation-related.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard){

			return PageRightZuständigkeitart.Operationsbezogen;

		}

		/// <summary>
		/// Instance override, kept in step with the static variant so both report the same
		/// responsibility kind.
		/// </summary>
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights){

			return PageRightZuständigkeitart.Operationsbezogen;

		}



		#region Commands

		/// <summary>
		/// RoutedCommand für Hinzufügen
		/// </summary>
		public static RoutedCommand AddCommand = new RoutedCommand("Entry_ADD|Buchung hinzufügen|Ermöglicht das Hinzufügen von Buchungen.", typeof(ResourceBookingPage));

		/// <summary>
		/// RoutedCommand für Bearbeiten
		/// </summary>
		public static RoutedCommand EditCommand = new RoutedCommand("Entry_EDIT|Buchung bearbeiten|Ermöglicht das Bearbeiten von Buchungen.", typeof(ResourceBookingPage));

		/// <summary>
		/// RoutedCommand für Löschen
		/// </summary>
		public static RoutedCommand DelCommand = new RoutedCommand("Entry_DEL|Buchungen löschen|Ermöglicht das Löschen von Buchungen.", typeof(ResourceBookingPage));

		#endregion





		#region Private

		private readonly ResourceBookingPageViewModel ViewModel;
		#endregion


		#region Constructor

		/// <summary>
		/// Initialisiert eine neue Instanz der ResourceBookingPage - Klasse.
		/// </summary>
		public ResourceBookingPage(BookingViewParameter parameter){

			// The view model is created and set as DataContext before InitializeComponent so the
			// XAML bindings find it as soon as they are built.
			ViewModel = new ResourceBookingPageViewModel(parameter);
			base.DataContext = ViewModel;

			// Loads the XAML; it must come after the DataContext is set.
			InitializeComponent();

		}
		#endregion


		#region BasePage-Overrides

		/// <summary>
		/// Gibt den (seitenbezogenen) Titeltext der Seite zurück.
		/// </summary>
		/// <returns>(Seitenbezogener) Titeltext der Seite.</returns>
		public static string GetTitle(){

			return "Ressourcen-Buchungen";

		}
		/// <summary>
		/// Fügt die Menüposition der Seite in ein bestimmtes Menü ein.
		/// </summary>
		protected override void ActivateActionMenu(){

			// AddMenuItem returns false when the close item is already present, so the early
			// return keeps the action items from being added a second time.
			if (AddMenuItem(CloseAndSaveActionMenu, Strings.MenuClose, Icons.Cancel) == null){
					// Menü bereits hinzugefügt => Funktion verlassen
					return;
			}


			// All four actions share the current view model's ActionCommand and are told apart
			// only by the parameter string ADD, DUPLICATE, EDIT or DELETE. CurrentViewModel is
			// read when the menu is activated, so a later switch of the current view model does
			// not rebind these items.
			AddMenuItem(ViewModel.CurrentViewModel.ActionCommand, "ADD", Strings.MenuEntryAdd, Icons.Add, BeginGroup: true);
			// Duplicate shares group 3 with Edit and is the only action added with tabMenuFlags
			// false.
			AddMenuItem(ViewModel.CurrentViewModel.ActionCommand, "DUPLICATE", "Buchung duplizieren...", Icons.About, BeginGroup: true);
			AddMenuItem(ViewModel.CurrentViewModel.ActionCommand, "EDIT", Strings.MenuEntryOpen, Icons.Edit);
			AddMenuItem(ViewModel.CurrentViewModel.ActionCommand, "DELETE", Strings.MenuEntryDel, Icons.Delete, BeginGroup: true);

		}
		/// <summary>
		///  Lädt die Objektdaten dieser Instanz.
		/// </summary>
		/// <param name="Argument"> Optionales Argument. </param>
		/// <returns> True wenn Daten geladen wurden, sonst false <see cref="object" />.</returns>
		protected override bool LoadDataAsyncBegin(object Argument){

			// Loading is delegated to the view model; returning true lets the base page continue
			// its background load sequence.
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
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close){

			// No data is produced on the worker thread, because the view model performs the load
			// itself.
			return null;

		}
		/// <summary>
		///  Hintergrund Ergebnis einer Teilschritt.
		/// </summary>
		/// <param name="worker"> Hintergrundarbeiter <see cref="BackgroundWorker" />.</param>
		/// <param name="PartialLoadedData"> Teilergebnis  <see cref="object" />.</param>
		/// <param name="PercentageLoaded"> Prozentzerlegung.</param>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded){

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
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled){

			// Always reports success, so load errors are not shown on this page.
			return true;
		}
		/// <summary>
		/// Wird aufgerufen, wenn keine Eingabe getätigt wurde, aber die Daten geändert wurden.
		/// </summary>
		/// <param name="Cancel">Closeoperationen werden abgebrochen.</param>
		/// <param name="Closing">Wenn Seite danach geschlossen werden soll </param>
		/// <returns>true, wenn Daten erfolgreich gesperichert worden sind</returns>
		protected override bool SaveData(bool Cancel, bool Closing = false){

			// Nothing is saved here; returning true lets closing proceed.
			return true;

		}
		#endregion

	}

}
