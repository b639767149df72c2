/*
 * Hosts the MRF registration wizard and sends the collected data as a customer message on finish.
 * The constructor loads the view model from the window resources and gives it a back reference, so
 * its mode command can move the wizard between pages. On finish the message goes out for most
 * modes, and a failed send cancels the finish so the window stays open.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.CustomerMessages;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für trfmrfwizardwindow.xaml
    /// </summary>
    public partial class TrfMrfWizardWindow : ThemedWindow
    {
        internal TrfMrfWizardViewModel ViewModel;

        public TrfMrfWizardWindow()
        {
            InitializeComponent();
            Owner = MainModule.GetMainWindow();

            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;
            wizard.FinishAsync += wizard_Finish;

            ViewModel = (TrfMrfWizardViewModel)FindResource("ViewModel");
            ViewModel.ParentWizard = this;
            Log.Info("TrfMrf-Assistent wird aufgerufen");
        }

        /// <summary>
        /// Passes in the branch the caller currently uses, which the view model compares with the
        /// selection for its mismatch warning.
        /// </summary>
        public TrfMrfWizardWindow(string Verfahrenszweig) : this()
        {
            ViewModel.CurrentVerfahrenszweig = Verfahrenszweig;
        }

        private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The window cannot be closed while no result is set and the wizard's cancel button is
            // disabled.
            e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
        }

        private void WizardWindow_Closed(object sender, System.EventArgs e)
        {
            Log.Info("TrfMrf-Assistent abgebrochen");
        }

        private async Task wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // No message is sent when no mode was chosen or in mode
            // BietergemeinschaftNebenbieterEineDb; the wizard then closes with a positive result.
            if (ViewModel != null && ViewModel.Mode != MrfModes.NONE
                && ViewModel.Mode != MrfModes.BietergemeinschaftNebenbieterEineDb)
            {
                // The busy state covers the await and is cleared before the result is checked.
                ViewModel.SetBusy("Nachricht wird gesendet...");

                bool sent = await CustomerMessageManager.Instance.SendMrfMessage(
                    "Maßnahmeanmeldung", "Maßnahme mit aufgeführten Daten wurde angemeldet.",
                    ViewModel.ModeName,
                    ViewModel.MaßnahmenummerResolved.ToStringExtended(),
                    ViewModel.SelectedVerfahrenszweig?.ToString(),
                    ViewModel.InfosHauptbieter,
                    ViewModel.InfosNebenbieter);

                ViewModel.ClearBusy();

                if (sent)
                {
                    Log.Info("TrfMrf-Assistent beendet");
                    DialogResult = true;
                }
                else
                {
                    // A failed send keeps the wizard open on its page.
                    e.Cancel = true;
                }
            }
            else
            {
                Log.Info("TrfMrf-Assistent beendet");
                DialogResult = true;
            }
        }

        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }
    }
}
