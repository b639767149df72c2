/*
 * Drives a wizard window that exports time-recording data in one of several modes (AIDA, ASES,
 * TimeCard, DATEV) chosen in the view model. The constructor takes the view model from the window
 * resources, hands it the wizard and the window, and hooks the page-changing event. On user
 * navigation the handler swaps generic pages for the page that fits the mode and checks the chosen
 * period before leaving the AIDA or ASES selection page. Entering the data page starts loading,
 * and the wizard navigates back when loading fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Wizard;
using Raldero.Components.Navigation;
using Priletra.life.data.EntityClasses;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;

namespace Priletra.life
{
	/// <summary>
	/// Assistent für den Austausch von Zeiterfassungsdaten
	/// </summary>
	public partial class ZeitenAustauschWizard : Raldero.Components.Windows.ThemedWindow
	{
		/// <summary>
		/// Comes from the "ViewModel" resource in the constructor, and the page-changing handler
		/// returns early while it is still null.
		/// </summary>
		private readonly ZeitenAustauschWizardViewModel ViewModel;

		/// <summary>
		/// Initialisiert den ZeitenAustauschWizard
		/// </summary>
		public ZeitenAustauschWizard()
		{
			InitializeComponent();
			// Makes the main window the owner of this window.
			this.Owner = (Window)MainModule.GetMainWindow();
			wizard.SelectedPageChanging += new Wizard.SelectedPageChangingEventHandler(wizard_SelectedPageChanging);
			// FindResource throws if no resource with this key exists, so the window cannot be
			// built without it.
			this.ViewModel = (ZeitenAustauschWizardViewModel)this.FindResource("ViewModel");
			this.ViewModel.SetParentWizard(wizard);
			this.ViewModel.SetParent(this);
		}

		private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
		{
			if (ViewModel == null)
				return;

			// Only selections made by navigating are redirected or validated, and other selection
			// changes are handled in the final else branch.
			if ((e.SelectionFlags & WizardPageSelectionFlags.FromNavigation) == WizardPageSelectionFlags.FromNavigation)
			{
				// ChooseDataPage is replaced by the page for the mode, and a mode not listed here,
				// such as ExportDATEV, keeps the generic page.
				if (e.NewSelectedPage == this.ChooseDataPage)
				{
					/* Seite ausgeben */
					switch (this.ViewModel.Modus)
					{
						case ZeitenAustauschWizardModi.ExportAIDA:
							e.NewSelectedPage = this.ChooseDataAIDAPage;
							break;
						case ZeitenAustauschWizardModi.ExportASES:
							e.NewSelectedPage = this.ChooseDataASESPage;
							break;
						case ZeitenAustauschWizardModi.ExportTimeCardEmployees:
							e.NewSelectedPage = this.ChooseDataTimeCardPage;
							break;
					}
				}
				else if (e.OldSelectedPage == this.ChooseDataASESPage && (!ViewModel.Zeitraum.Von.HasValue || !ViewModel.Zeitraum.Bis.HasValue || ViewModel.Zeitraum.Bis < ViewModel.Zeitraum.Von))
				{
					/* Validieren */
					Msg.Show("Atoss ASES-Assistent", "Ungültiger Zeitraum", "Bitte geben sie einen gültigen Zeitraum an, in dem die gewünschten Teilnehmer aktiv sind.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
					// The period needs both Von and Bis, and Bis must not be earlier than Von. For
					// example, Von on the 10th and Bis on the 5th is rejected. Cancelling keeps
					// the user on the selection page.
					e.Cancel = true;
					return;
				}
				else if (e.OldSelectedPage == this.ChooseDataAIDAPage && (!ViewModel.Zeitraum.Von.HasValue || !ViewModel.Zeitraum.Bis.HasValue || ViewModel.Zeitraum.Bis < ViewModel.Zeitraum.Von))
				{
					/* Validieren */
					Msg.Show("AIDA-Assistent", "Ungültiger Zeitraum", "Bitte geben sie einen gültigen Zeitraum an, in dem die gewünschten Teilnehmer aktiv sind.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
					e.Cancel = true;
					return;
				}
				else if (e.NewSelectedPage == this.GetDataPage)
				{
					// Set before the mode switch, so it is set for every mode.
					ViewModel.IsCalculating = true;
					/* Navigation */
					switch (this.ViewModel.Modus)
					{
						case ZeitenAustauschWizardModi.ExportASES:
							/* Speicher some Settings */
							App.ClientDbSettings.Save();

							/* Geh ran */
							e.NewSelectedPage = this.GetASESDataPage;
							// Settings are saved first. The load is then queued on the dispatcher
							// so it runs after this page change has finished, and a false result
							// sends the user back.
							this.Dispatcher.BeginInvoke(
							delegate ()
							{
								ViewModel.ASES.LoadingPersonen(ViewModel.Zeitraum, (result) =>
								{
									if (!result)
										this.wizard.NavigationController.NavigateBackward();
								});
							}
							);
							break;
						case ZeitenAustauschWizardModi.ExportAIDA:
							/* Speicher some Settings */
							App.ClientDbSettings.Save();

							/* Geh ran */
							e.NewSelectedPage = this.GetAIDADataPage;
							// Uses the same pattern as ASES, but calls the AIDA loader with the
							// chosen period.
							this.Dispatcher.BeginInvoke(
							delegate ()
							{
								ViewModel.AIDA.LoadingPersonen(ViewModel.Zeitraum, (result) =>
								{
									if (!result)
										this.wizard.NavigationController.NavigateBackward();
								});
							}
							);
							break;
						case ZeitenAustauschWizardModi.ExportTimeCardEmployees:
							/* Speicher some Settings */
							App.ClientDbSettings.Save();

							/* Geh ran */
							e.NewSelectedPage = this.GetTimeCardDataPage;
							// The async delegate is wrapped in an Action for BeginInvoke. A false
							// result from LoadEmployees navigates back.
							this.Dispatcher.BeginInvoke(
							new Action(async delegate ()
							{
								if (!await ViewModel.TimeCard.LoadEmployees())
									this.wizard.NavigationController.NavigateBackward();
							})
							);
							break;
						// DATEV stays on GetDataPage. LoadData runs off the UI thread with the
						// view model as its parameter, and the callback runs on the dispatcher.
						case ZeitenAustauschWizardModi.ExportDATEV:
							/* Nachladen */
							ThreadHelper.BeginAsyncThenDispatcher(LoadData, (Result) =>
							{
								ViewModel.IsCalculating = false;
								// An Exception result is shown with its details, a null result
								// gets a generic error, and any other result is taken as the
								// invoice list.
								if (Result is Exception)
								{
									Msg.Show("DATEV-Assistent", "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, (Exception)Result);
									wizard.NavigationController.NavigateBackward();
								}
								else if (Result == null)
								{
									Msg.Show("DATEV-Assistent", "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, null);
									wizard.NavigationController.NavigateBackward();
								}
								else
								{
									ViewModel.ExportRechnungen = (IEnumerable<Rechnungen>)Result;
									ViewModel.ExportReCount = ViewModel.ExportRechnungen.Count();
									// With no invoices the user is warned and sent back, and the
									// booking count below then sums to 0.
									if (ViewModel.ExportReCount == 0)
									{
										Msg.Show("DATEV-Assistent", "Analyse fehlgeschlagen", "Es stehen keine Daten mit den angegebenen Kriterien zum Export zur Verfügung.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok, null);
										wizard.NavigationController.NavigateBackward();
									}
									// Counts distinct (Konto, Kostenstelle, Buchungsschlüssel)
									// groups of non-deleted positions per invoice and sums them.
									// For example, three positions where two share all three keys
									// count as 2.
									ViewModel.ExportBuchungssätzeCount = ViewModel.ExportRechnungen.Sum(Re => Re.Positionen.Where(y => !y.TechDaten.Geloescht).GroupBy(y => new { y.Konto, y.Kostenstelle, y.Buchungsschlüssel }).Count());
								}
							}, ViewModel);
							break;
						default:
							break;
					}
				}
			}
			else if (e.NewSelectedPage != null)
				wizard.NextButtonVisible = true;
		}

		/// <summary>
		/// Worker passed to ThreadHelper.BeginAsyncThenDispatcher, and it receives the view model
		/// as its parameter.
		/// </summary>
		private object LoadData(object Parameter)
		{
			var _ViewModel = (ZeitenAustauschWizardViewModel)Parameter;
			return null;
		}
	}
}
