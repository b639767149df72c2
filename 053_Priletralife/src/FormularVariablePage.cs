using Raldero.Types.Enums;
using Priletra.life.Formulare;
using Priletra.life.Infrastructure.Navigation;
using System.Collections.Generic;
using System.ComponentModel;

namespace Priletra.life
{
	/// <summary>
	/// Seite die den Variablen-Dialog zeigt
	/// </summary>
	public partial class FormularVariablePage : BasePage
	{
		/// <summary>
		/// Liefert die Zuständigkeitsart der Seite, ohne eine Instanz zu erzeugen
		/// </summary>
		/// <returns>Die Seite ist immer verfügbar.</returns>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Immerverfügbar;

		/// <summary>
		/// Liefert die Zuständigkeitsart der Seite
		/// </summary>
		/// <param name="ChangeRights">Wird nicht ausgewertet.</param>
		/// <returns>Die Seite ist immer verfügbar.</returns>
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Immerverfügbar;

		/// <summary>
		/// Constructor, genau einmal bei Instanzierung, vor NavigateTo
		/// </summary>
		public FormularVariablePage(IEnumerable<Priletra.life.Formulare.Variable> Daten)
		{
			InitializeComponent();

			this.Daten = Daten;
			PropChanged(nameof(Daten));
		}

		/// <summary>
		/// Variablen, die angezeigt werden
		/// </summary>
		public IEnumerable<Priletra.life.Formulare.Variable> Daten { get; set; }

		/// <summary>
		/// Aktivierung übernehmen
		/// </summary>
		/// <param name="Params">Aktivierungsparameter, der erste enthält die Variablen</param>
		public override void NavigatedTo(object[] Params)
		{
			// Params[0] must be a sequence of Variable. A missing or empty array, or any other
			// type, throws here. Whatever arrives replaces the list that was passed to the
			// constructor.
			Daten = (IEnumerable<Priletra.life.Formulare.Variable>)Params[0];
			// The property has no change notification of its own, so bindings only see the new
			// list after this explicit raise.
			PropChanged(nameof(Daten));
		}

		protected override void ActivateActionMenu()
		{
		}

		/// <summary>
		/// This page loads nothing in the background. The variables are passed in through the
		/// constructor or NavigatedTo instead.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) => null;

		protected override bool LoadDataAsyncBegin(object Argument) => false;

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled) => true;

		protected override bool SaveData(bool Cancel, bool Closing = false) => true;

		/// <summary>
		/// Rückgabewert der Seite beim Schließen
		/// </summary>
		/// <returns>Gibt die Variablen an die aufrufende Seite zurück.</returns>
		public override object GetReturnValue() => Daten;
	}
}
