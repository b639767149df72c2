/*
 * Runs a data-exchange wizard whose title and icon depend on the provider, DATEV or Hamburger
 * Software. Each programmatic move to the data page sets IsCalculating and, for the invoice,
 * account-label and debtor/creditor modes, runs LoadData on a background thread with the view
 * model as argument. The callback clears IsCalculating, reports an error, a missing result or an
 * empty result and steps back, and otherwise stores the loaded items and their counts on the view
 * model. LoadData opens its own context, filters by the current client and the view model's
 * options, and returns materialized arrays or a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Priletra.DATEV;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Finanzen;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for DatevAustauschWizard.xaml
	/// </summary>
	public partial class DatevAustauschWizard : ThemedWindow
	{
		readonly DatevAustauschWizardViewModel ViewModel;
		public DatevAustauschWizard(Provider Provider) : base()
		{
			this.InitializeComponent();
			this.wizard.SelectedPageChanging += wizard_SelectedPageChanging;
			ViewModel = new DatevAustauschWizardViewModel();
			ViewModel.SetParentWizard(wizard);
			ViewModel.Provider = Provider;
			this.DataContext = ViewModel;
			this.Owner = MainModule.GetMainWindow();
			switch (Provider)
			{
			
				case Provider.Datev:
					Title = "DATEV - Assistent für den Datenaustausch";
					IconTemplate = (DataTemplate)FindResource("Datev-small");
					break;
				case Provider.Hamburger:
					Title = "Hamburger Software - Assistent für den Datenaustausch - PILOTVERSION";
					IconTemplate = (DataTemplate)FindResource("HS");
					break;
				default:
					break;
			}
		}

		void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
		{
			if (ViewModel == null) return;
			// Only programmatic moves start loading; any other move to a page just shows the Next
			// button.
			if ((e.SelectionFlags & WizardPageSelectionFlags.Programmatic) == WizardPageSelectionFlags.Programmatic)
			{
				if (e.NewSelectedPage == this.GetDataPage)
				{
					// Set before the switch; each loading mode clears it again in its callback.
					ViewModel.IsCalculating = true;
					switch (ViewModel.Modus)
					{
						// This mode starts no load, so IsCalculating is cleared here.
						case DatevAustauschWizardModi.ExportBuchungsstapel:
							ViewModel.IsCalculating = false;
							break;
						case DatevAustauschWizardModi.ExportRechnungen:
							ThreadHelper.BeginAsyncThenDispatcher(LoadData, (Result) =>
							{
								this.ViewModel.IsCalculating = false;
								// The callback treats an Exception result as a failed load and
								// null as a load that returned nothing; both show a message and
								// step back to the previous page.
								if (Result is Exception)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, (Exception)Result);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								if (Result == null)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								this.ViewModel.ExportRechnungen = (IEnumerable<Rechnungen>)Result;
								ViewModel.ExportReCount = this.ViewModel.ExportRechnungen.Count();
								// An empty result also steps back but does not return, so the
								// booking count below is still computed and comes out as 0.
								if (this.ViewModel.ExportReCount == 0)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Es stehen keine Daten mit den angegebenen Kriterien zum Export zur Verfügung.", MsgButtons.Ok, MsgIcons.Exclamation, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
								}
								// Counts booking lines as, per invoice, the distinct combinations
								// of account, cost centre and booking key among its non-deleted
								// positions, summed over all invoices. Example: an invoice with
								// three positions, two of them sharing all three values, gives 2;
								// two such invoices give 4.
								this.ViewModel.ExportBuchungssätzeCount = ViewModel.ExportRechnungen.Sum((Rechnungen Re) => Re.Positionen.Where(y => !y.TechDaten.Geloescht).GroupBy(y => new { y.Konto, y.Kostenstelle, y.Buchungsschlüssel }).Count());
							}, (object)ViewModel);
							break;
						case DatevAustauschWizardModi.ExportKontobeschriftungen:
							ThreadHelper.BeginAsyncThenDispatcher(LoadData, (Result) =>
							{
								this.ViewModel.IsCalculating = false;
								if (Result is Exception)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, (Exception)Result);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								if (Result == null)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								this.ViewModel.ExportKonten = (IEnumerable<Konten>)Result;
								// For accounts ExportReCount holds the number of accounts and no
								// booking lines are counted.
								ViewModel.ExportReCount = this.ViewModel.ExportKonten.Count();
								this.ViewModel.ExportBuchungssätzeCount = 0;
								if (this.ViewModel.ExportReCount == 0)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Es stehen keine Daten mit den angegebenen Kriterien zum Export zur Verfügung.", MsgButtons.Ok, MsgIcons.Exclamation, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
								}
							}, (object)ViewModel);
							break;
						case DatevAustauschWizardModi.ExportDebitorenKreditoren:
							ThreadHelper.BeginAsyncThenDispatcher(LoadData, (Result) =>
							{
								this.ViewModel.IsCalculating = false;
								if (Result is Exception)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, (Exception)Result);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								if (Result == null)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
									return;
								}
								// The result maps each debtor number, as text, to the entity of
								// its latest invoice.
								this.ViewModel.ExportDebitorenKreditoren = (Dictionary<string, CommonEntityBase>)Result;
								ViewModel.ExportReCount = this.ViewModel.ExportDebitorenKreditoren.Count;
								this.ViewModel.ExportBuchungssätzeCount = 0;
								if (this.ViewModel.ExportReCount == 0)
								{
									Msg.Show(this.ViewModel.WindowTitleBaseText, "Analyse fehlgeschlagen", "Es stehen keine Daten mit den angegebenen Kriterien zum Export zur Verfügung.", MsgButtons.Ok, MsgIcons.Exclamation, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
								}
							}, (object)ViewModel);
							break;
						default:
							break;
					}
				}
			}
			else if (e.NewSelectedPage != null)
			{
				wizard.NextButtonVisible = true;
			}
		}

		/// <summary>
		/// Loads what the view model's mode exports: invoices, accounts of the current fiscal year,
		/// or debtor/creditor accounts keyed by account number (the latest invoice to each holds
		/// name and address).
		/// </summary>
		private static object LoadData(object p)
		{
			var Vm = (DatevAustauschWizardViewModel)p;
			var Z = Vm.Exportzeitraum;
			// The context is disposed when LoadData returns, so every branch materializes its
			// result with ToArray first.
			using var Dc = ConnectionManager.NewDataContext("DatevLoadData");
			int MandantId = Priletra.life.Identity.IdentityManager.ClientId;
			var Eingang = new[] { (int)RechnungArten.Rechnungseingang, (int)RechnungArten.Eingangsrechnung };
			// Every query starts from the current client's non-deleted invoices.
			var Re = Dc.Rechnungen.Where(y => y.MandantID == MandantId && !y.TechDaten.Geloescht);
			if (Vm.Modus == DatevAustauschWizardModi.ExportKontobeschriftungen)
			{
				int WjId = BookingManager.GetInstance().CurrentFiscalYear.ID;
				return Dc.Konten.OfType<Konten>().Where(y => y.WirtschaftsjahrID == WjId && !y.TechDaten.Geloescht && (Vm.ToDoAlleKonten || ((Vm.KontoVon == null || y.Konto >= Vm.KontoVon) && (Vm.KontoBis == null || y.Konto <= Vm.KontoBis)))).OrderBy(y => y.Konto).ToArray();
			}
			if (Vm.Modus == DatevAustauschWizardModi.ExportDebitorenKreditoren)
			{
				if (!Vm.ToDoAlleDebKred) Re = Re.Where(y => (Z.Von == null || y.DatumRe >= Z.Von) && (Z.Bis == null || y.DatumRe <= Z.Bis));
				return Re.Include(y => y.Person).Where(y => y.DebitorNr != null && (Vm.ToDoKreditoren || !Eingang.Contains(y.Art)) && (Vm.ToDoDebitoren || Eingang.Contains(y.Art))).OrderBy(y => y.DatumRe).ToArray()
					.GroupBy(y => y.DebitorNr.Value.ToString()).ToDictionary(g => g.Key, g => (CommonEntityBase)g.Last());
			}
			var Arten = new List<int>();
			if (Vm.ToDoAusgangsrechnungen) Arten.Add((int)RechnungArten.Rechnung);
			if (Vm.ToDoEingangsrechnungen) Arten.AddRange(Eingang);
			if (Vm.ToDoGutschriften) Arten.Add((int)RechnungArten.Gutschrift);
			if (Vm.ToDoStornorechnungen) Arten.AddRange(new[] { (int)RechnungArten.Storno, (int)RechnungArten.Stornorechnung });
			// Positions and their tax types are loaded with each invoice.
			Re = Re.Include(y => y.Positionen).ThenInclude(y => y.Steuerart).Where(y => Arten.Contains(y.Art));
			// The following filters add up: each set flag narrows the result further.
			if (Vm.ToDoAlleNichtExportierten) Re = Re.Where(y => y.Export == null);
			if (Vm.ToDoAlleImRechnungszeitraum) Re = Re.Where(y => (Z.Von == null || y.DatumRe >= Z.Von) && (Z.Bis == null || y.DatumRe <= Z.Bis));
			// Keeps invoices whose service period overlaps the export period: it must end no
			// earlier than Von and start no later than Bis.
			if (Vm.ToDoAlleImLeistungszeitraum) Re = Re.Where(y => (Z.Von == null || y.Leistungszeitraum.Bis >= Z.Von) && (Z.Bis == null || y.Leistungszeitraum.Von <= Z.Bis));
			return Re.ToArray();
		}
	}
}
