/*
 * Runs a WPF wizard window for billing resources by moving a view model through one step per page:
 * LoadBuchungen, CollectDebitors, CreateRechnungen and SaveRechnungen, each run on arriving at its
 * page. The changing handler validates before the settings and debtor pages can be left and asks
 * for confirmation before the finish page. Leaving the debtor page starts an asynchronous profile
 * load, cancels the move, and later repeats it with the Internal flag so the checks are skipped
 * the second time. The Loaded handler fills the view model with lookup lists and defaults, and
 * grid filtering is copied into the view model.
 */
using System.Data;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;
namespace Priletra.life;

public partial class ResourceBillingWizard
	: ThemedWindow
{
	/// <summary>
	/// Comes from the window resources under the key "ViewModel" and is set only once
	/// InitializeComponent has run.
	/// </summary>
	private readonly ResourceBillingViewModel ViewModel;

	public ResourceBillingWizard()
	{
		InitializeComponent();
		Owner = MainModule.GetMainWindow();

		// Events
		wizard.SelectedPageChanging += wizard_SelectedPageChanging;
		wizard.SelectedPageChanged += wizard_SelectedPageChanged;
		Loaded += WebExchangeWizard_Loaded;

		BuchungenGrid.PropertyChanged += BuchungenGrid_PropertyChanged;

		// ViewModel
		ViewModel = (ResourceBillingViewModel)FindResource("ViewModel");
		ViewModel.SetParentWizard(this);
	}

	private void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
	{
		// Only navigation changes run a step, and going back into a page runs its step again.
		if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.NavigationContext))
		{
			if (e.NewSelectedPage == CheckBuchungenPage)
				ViewModel.LoadBuchungen();
			else if (e.NewSelectedPage == CheckDebitorPage)
				ViewModel.CollectDebitors();
			else if (e.NewSelectedPage == CheckDataPage)
				ViewModel.CreateRechnungen();
			else if (e.NewSelectedPage == FinishPage)
				ViewModel.SaveRechnungen();
		}
	}

	private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
	{
		// The Internal flag marks the repeated move made by the async continuation below, so these
		// checks run only once per user click.
		if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.NavigationContext)
			&& !e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Internal))
		{
			if (e.OldSelectedPage == SettingsPage)
			{
				if (ViewModel.FixedDebitor && ViewModel.DebitorID == null)
				{
					Msg.Show("Ressourcen abrechnen", "Fehlender Debitor",
						"Der gemeinsame Debitor wurde nicht ausgewählt. Wählen Sie einen Debitor aus oder ändern Sie die Abrechnungsart.");
					e.Cancel = true;
					return;
				}
			}

			else if (e.OldSelectedPage == CheckDebitorPage)
			{
				// Only checked debtors are tested, so unchecking a debtor lets the user continue
				// without its payment condition.
				if (ViewModel.Debitoren.Any(x => x.IsChecked && x.SelectedZahlungsbedingung == null))
				{
					Msg.Show("Ressourcen abrechnen", "Fehlende Zahlungsbedingung",
						"Es gibt mindestens einen Debitor bei dem keine Zahlungsbedingung ausgewählt wurde. Wählen Sie eine Zahlungsbedingung oder wählen Sie den Debitor ab, um fortzufahren.");
				}
				else if (ViewModel.Debitoren.Any(x => x.IsChecked && (x.SelectedZahlungsbedingung == null
					|| x.SelectedZahlungsbedingung.Zahlungsweise == (int)Zahlarten.Lastschrift && !x.Bankkonto.SepaLastschriftmandat)))
				{
					// Shown when a checked debtor pays by Lastschrift and its Bankkonto has no
					// SepaLastschriftmandat.
					Msg.Show("Ressourcen abrechnen", "Fehlendes SEPA-Lastschriftmandat",
						"Es gibt mindestens einen Debitor mit einer Lastschrift als Zahlungsbedingung, jedoch ohne ein Lastschriftmandat. Wenn Ihnen ein Mandat vorliegt, geben Sie dieses an, ansonsten wechseln Sie die Zahlungsbedingung.");
				}
				else
				{
					// Both buttons stay disabled until the profile load finishes, so the user
					// cannot navigate in the meantime.
					wizard.ActivePage.NextButtonEnabled = false;
					wizard.ActivePage.BackButtonEnabled = false;
					// ContinueWith with no options runs even if the load faults, so the buttons
					// are re-enabled either way. It may run off the UI thread, which is why the
					// controls are touched through the Dispatcher.
					ViewModel.LoadProfilAsync(null).ContinueWith(_ => Dispatcher.BeginInvoke(() =>
					{
						wizard.ActivePage.NextButtonEnabled = true;
						wizard.ActivePage.BackButtonEnabled = true;
						// NavigationContext is kept, so wizard_SelectedPageChanged still runs the
						// target page's step.
						wizard.NavigationController.GoToPage(e.NewSelectedPage, e.SelectionFlags | WizardPageSelectionFlags.Internal);
					}));
				}
				// Every path out of the debtor page cancels here: either a message was shown or
				// the move is deferred to the continuation.
				e.Cancel = true;
				return;
			}

			else if (e.NewSelectedPage == FinishPage)
			{
				// Plurals depend on the checked counts. For example, 3 checked invoices with 2, 1
				// and 2 checked positions read "werden 3 Rechnungen mit insg. 5 Positionen".
				var msgResult = Msg.Show("Rechnungen speichern", "Rechnungen anlegen",
					$"Soll" + (ViewModel.Rechnungen.Where(x => x.IsChecked).Count() > 1 ? "en" : "")
						+ " die Rechnung" + (ViewModel.Rechnungen.Where(x => x.IsChecked).Count() > 1 ? "en" : "")
						+ " jetzt, so wie in der Vorschau angezeigt, angelegt werden?"
						+ $"<br />Es {(ViewModel.Rechnungen.Where(x => x.IsChecked).Count() <= 1 ? "wird eine" : $"werden {ViewModel.Rechnungen.Where(x => x.IsChecked).Count()}")}"
						+ $" Rechnung" + (ViewModel.Rechnungen.Where(x => x.IsChecked).Count() > 1 ? "en" : "")
						+ " mit "
						+ (ViewModel.Rechnungen.Where(x => x.IsChecked).Sum(x => x.Positionen.Where(y => y.IsChecked).Count()) <= 1 ? "einer Position" :
						$"insg. {ViewModel.Rechnungen.Where(x => x.IsChecked).Sum(x => x.Positionen.Where(y => y.IsChecked).Count())} Positionen")
						+ " angelegt.",
					MsgButtons.OkCancel,
					MsgIcons.Question,
					MsgResult.Ok
				);
				// Only Cancel stops the move; otherwise the finish page is entered and
				// SaveRechnungen runs.
				if (msgResult == MsgResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
			}
		}
	}

	private void WebExchangeWizard_Loaded(object sender, RoutedEventArgs e)
	{
		// Every query ends in ToArray or FirstOrDefault, so the results are materialised before
		// the context is disposed.
		using (var dataContext = ConnectionManager.NewDataContext())
		{
			ViewModel.ResourcenartenList = dataContext.Ressourcenarten.Where(art => art.TechDaten.Geloescht == false
				&& art.MandantID == Identity.IdentityManager.ClientId)
				.Select(art => new { art = art, ressourcen = art.Ressourcen.Where(x => x.TechDaten.Geloescht == false) })
				.ToArray()
				.Select(x => x.art)
				.ToArray();
			ViewModel.Steuerarten = dataContext.Steuerarten.Where(s => s.MandantID == Identity.IdentityManager.ClientId && s.TechDaten.Geloescht == false).ToArray();

			var zahlungsbedingungen = dataContext.RechnungenZahlungsbedingungen.Where(s => s.TechDaten.Geloescht == false).ToArray();
			ViewModel.Zahlungsbedingungen = dataContext.RechnungenZahlungsbedingungen.Where(s => s.TechDaten.Geloescht == false).ToArray();

			var key = dataContext.Rechnungskonfig.Where(k => k.MandantID == Identity.IdentityManager.ClientId && k.Rechnungsart == (int)RechnungArten.Rechnung
				&& k.TechDaten.Geloescht == false).ToArray();
			// DefaultIfEmpty keeps the current value when no config row exists, and
			// SingleOrDefault throws if two rows of the same KonfigArt exist.
			ViewModel.Titel = key.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardTitel).Select(st => st.Wert).DefaultIfEmpty(ViewModel.Titel)
				.SingleOrDefault();
			ViewModel.Rechnungstext = key.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardText).Select(st => st.Wert).DefaultIfEmpty(ViewModel.Rechnungstext)
				.SingleOrDefault();
			ViewModel.Fußtext = key.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardFußtext).Select(st => st.Wert).DefaultIfEmpty(ViewModel.Fußtext)
				.SingleOrDefault();

			// Takes the Wirtschaftsjahr with the latest Zeitraum.Von, or the ID type's default if
			// the client has none.
			ViewModel.WirtschaftsjahrID = dataContext.Wirtschaftsjahre
				.Where(x => x.MandantID == Identity.IdentityManager.ClientId)
				.OrderByDescending(x => x.Zeitraum.Von)
				.Select(x => x.ID)
				.FirstOrDefault();
		}

		// For current year Y, the range runs from 1 January of Y-1 to the last millisecond before
		// 1 January of Y, which is the whole previous year.
		ViewModel.Leistungszeitraum.Von = new DateTime(DateTime.Now.Date.Year - 1, 1, 1);
		ViewModel.Leistungszeitraum.Bis = new DateTime(DateTime.Now.Date.Year, 1, 1).AddMilliseconds(-1);
		ViewModel.MandantAdressen = MainModule.ActMandant.Adressen;
		// Falls back to the ID type's default when no address is the main address.
		ViewModel.KreditorAdresseID = ViewModel.MandantAdressen
			.Where(x => x.IstHauptanschrift)
			.Select(x => x.ID)
			.FirstOrDefault();
		ViewModel.CalcMode = App.ClientDbSettings.CashRechnungKalkulationsmodus;

		// If no ReferenzNrArt matches, the default ID is used and the Referenznummern query below
		// most likely finds no value.
		var UStIdNrArtID = Listings.ReferenzNrArten.Where(x => x.EnumID == (int)RefNrArten.UStIdNr)
			.Select(x => x.ID).FirstOrDefault();
		var SteuerNrArtID = Listings.ReferenzNrArten.Where(x => x.EnumID == (int)RefNrArten.SteuerNr)
			.Select(x => x.ID).FirstOrDefault();

		ViewModel.UStIdNr = MainModule.ActMandant.Referenznummern
			.Where(x => x.ArtID == UStIdNrArtID && !x.TechDaten.Geloescht)
			.Select(x => x.Wert)
			.FirstOrDefault();
		ViewModel.SteuerNr = MainModule.ActMandant.Referenznummern
			.Where(x => x.ArtID == SteuerNrArtID && !x.TechDaten.Geloescht)
			.Select(x => x.Wert)
			.FirstOrDefault();
	}

	private void Zahlungsbedingungen_EditSource(object sender, System.EventArgs e)
	{
	}

	private void BuchungenGrid_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		// The constructor subscribes to this event before ViewModel is assigned, so events raised
		// in between are ignored.
		if (ViewModel != null)
		{
			// VisibleRowCount changes when filtering changes, so this refreshes FilteredBuchungen
			// with only the row items of type ResourceRechnungsBuchungenViewModel.
			if (e.PropertyName == nameof(BuchungenGrid.VisibleRowCount))
				ViewModel.FilteredBuchungen = BuchungenGrid.FilteredRows.OfType<ResourceRechnungsBuchungenViewModel>();
		}
	}

}
