/*
 * Lets the user pick bank accounts (Bankverbindungen) in a multi-page wizard and writes their
 * edited Konto values back to the database. The constructor wires the window's close events and
 * the wizard's page and finish events. It also takes the shared view model from the window
 * resources and hands it the wizard so its command can navigate. Moving forward onto the data page
 * first checks admin rights in SelectedPageChanging; SelectedPageChanged then clears the list,
 * locks navigation and loads rows in the background. Finishing saves the selected rows on a worker
 * thread and, on failure, asks whether to stay open or retry.
 */
namespace Priletra.life
{
    using Raldero.Components.Commands;
    using Raldero.Components.Dialogs;
    using Raldero.Components.Wizard;
    using Raldero.Components.Windows;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Identity;
    using Priletra.life.Resources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>SEPA-Wizard</summary>
    public partial class SepaConvertWizard : ThemedWindow
    {
        #region [Declarations]

        /// <summary>
        /// Assigned once in the constructor from the window's resources, so it is the same object
        /// the XAML declares; the page handlers and the save all read its Bankverbindungen
        /// collection.
        /// </summary>
        internal readonly SepaConvertWizardViewModel ViewModel;

        #endregion

        #region [Lifecycle]


        public SepaConvertWizard()
        {
            InitializeComponent();

            // Ties the wizard window to the application's main window as its owner.
            this.Owner = MainModule.GetMainWindow();

            this.Closing += WizardWindow_Closing;
            this.Closed += WizardWindow_Closed;
            this.wizard.FinishAsync += wizard_Finish;
            this.wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            this.wizard.SelectedPageChanged += wizard_SelectedPageChanged;

            // FindResource throws if no resource with this key exists. ParentWizard must be set
            // before SelectModeCommand runs, because that command navigates through it.
            this.ViewModel = (SepaConvertWizardViewModel)this.FindResource("ViewModel");
            this.ViewModel.ParentWizard = this.wizard;

            // Log
            Log.Info("SEPA-Wizard (IBAN-Konvertierung) gestartet.");
        }


        private void WizardWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused only while no DialogResult is set and Cancel is disabled, as
            // during the data page load. Once DialogResult has a value, the window closes whatever
            // the button state.
            e.Cancel = (!DialogResult.HasValue) && (!this.wizard.CancelButtonEnabled);
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            // Log
            Log.Info("SEPA-Wizard (IBAN-Konvertierung) geschlossen!");
        }

        #endregion

        #region [wizard Process]


        /// <summary>
        /// Setting e.Cancel keeps the wizard from finishing. The save runs on a thread-pool thread,
        /// and its outcome comes back as an object: true on success, otherwise an Exception.
        /// </summary>
        private async Task wizard_Finish(object sender, CancelEventArgs e)
        {
            //Bankverbindungen aktualisieren
            //*******************************
            Log.Info("SEPA-Wizard speichert " + this.ViewModel.Bankverbindungen.Where(x => x.IsSelected).Count() + " geänderte Bankverbindungen.");
            // SaveBankverbindungen returns the SaveData exception itself. This catch turns
            // anything thrown earlier, such as from opening the data context or from Single() in
            // the update loop, into a returned object. One type check then handles both kinds of
            // failure.
            var ErgebnisDerBerechnungen = await Task.Run(() =>
            {
                //(hier längeren Prozess starten mit lesen / Schreiben)
                try
                {
                    return SaveBankverbindungen(this.ViewModel);
                }
                catch (Exception ex)
                {
                    return (object)ex;
                }
            });
            this.ViewModel.IsCalculating = false;

            //Fehlerbehandlung
            //*******************************
            if (ErgebnisDerBerechnungen is Exception)
            {
                var r = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Cancel, (Exception)ErgebnisDerBerechnungen);

                // Cancel keeps the wizard open without rolling anything back; Retry runs the
                // save again, and the Ignore branch is reached only if the
                // dialog returns Ignore, which these buttons do not offer.
                if (r == MsgResult.Cancel)
                {
                    //Abbruch: Der Wizard bleibt offen, es erfolgt kein ROLLBACK
                    e.Cancel = true;
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (Abbruch): " + ((Exception)ErgebnisDerBerechnungen).Message);
                }
                else if (r == MsgResult.Retry)
                {
                    //Erneut versuchen
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (Wiederholen): " + ((Exception)ErgebnisDerBerechnungen).Message);
                    // Re-enters this handler with the same event args, so a later Cancel still
                    // sets e.Cancel on the original finish. Each retry adds another nested await.
                    await wizard_Finish(sender, e);
                }
                else if (r == MsgResult.Ignore)
                {
                    //Wizard trotz Fehler (kein ROLLBACK) beenden
                    this.ViewModel.IsCalculating = false;
                    Log.Info("SEPA-Wizard: Speichern fehlgeschlagen (ignoriert): " + ((Exception)ErgebnisDerBerechnungen).Message);
                }
            }
            else
            {
                Log.Info("SEPA-Wizard beendet.");
            }
        }
        /// <summary>
        /// Takes the view model as a plain object and opens a fresh data context. It loads only the
        /// database rows whose IDs are selected and copies Konto from the matching view-model row.
        /// It stamps the change date and user acronym, then saves everything in one call.
        /// </summary>
        private object SaveBankverbindungen(object Parameter)
        {
            SepaConvertWizardViewModel ViewModel = (SepaConvertWizardViewModel)Parameter;

            //DC holen
            using (QlDataContext DC = ConnectionManager.NewDataContext("SaveBankverbindungen"))
            {
                // With no selected rows the query matches nothing, the loop is skipped, and
                // SaveData is still called.
                var OrgBankverbindungenIds = ViewModel.Bankverbindungen.Where(y => y.IsSelected).Select(y => y.Bankverbindung.ID).ToArray();
                //Alle Bankverbindungen, die bearbeitet werden sollen
                var OrgBankverbindungen = DC.Bankverbindungen.Where(x => OrgBankverbindungenIds.Contains(x.ID)).ToArraySafe();
                foreach (var BankverbindungFromDb in OrgBankverbindungen)
                {
                    var BankverbindungId = BankverbindungFromDb.ID;
                    // Single throws if the view model holds zero rows or several rows with this
                    // ID. For example, two rows with ID 7 fail the whole save before SaveData
                    // runs. That exception is caught by the Task.Run lambda, not by the try below.
                    BankverbindungFromDb.Konto = ViewModel.Bankverbindungen.Where(x => x.Bankverbindung.ID == BankverbindungId).Single().Bankverbindung.Konto;
                    TechdatenType UpdateTechData = BankverbindungFromDb.TechDaten;
                    UpdateTechData.GeaendertDatum = DateTime.Now;
                    UpdateTechData.GeaendertUser = MainModule.ActUser.Acronym;
                }
                //Datenkontext speichern
                try
                {
                    DC.SaveData();
                    return true;
                }
                catch (Exception ex)
                {
                    return ex;
                }
            }
        }


        /// <summary>
        /// Runs after the switch. Only a forward move into DatenPage starts a load, so stepping
        /// back onto the page keeps the existing list.
        /// </summary>
        private void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel.IsNull()) return;

            //Moving Forward
            if ((e.SelectionFlags & WizardSelectionFlags.MovingForward) == WizardSelectionFlags.MovingForward)
            {
                //Datenpage aktiv
                if (e.NewSelectedPage == this.DatenPage)
                {
                    // Cleared first so that entering the page forward again does not append rows
                    // next to the previous load.
                    this.ViewModel.Bankverbindungen.Clear();
                    this.ViewModel.IsCalculating = true;
                    // Next, Back and Cancel stay disabled until the load callback runs. With
                    // Cancel disabled, the Closing handler also refuses to close the window.
                    this.wizard.NextButtonEnabled = false;
                    this.wizard.BackButtonEnabled = false;
                    this.wizard.CancelButtonEnabled = false;
                    // LoadBankverbindungen gets the view model and runs off the UI thread. The
                    // second delegate runs on the dispatcher, so the collection and the wizard
                    // buttons are changed on the UI thread.
                    Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(this.LoadBankverbindungen, Result =>
                    {
                        //Bankverbindungliste lokal speichern
                        foreach (var Bankverbindung in ((IEnumerable<SepaConvertWizardBankverbindung>)Result))
                        {
                            this.ViewModel.Bankverbindungen.Add(Bankverbindung);
                        }
                        this.ViewModel.IsCalculating = false;
                        this.wizard.NextButtonEnabled = true;
                        this.wizard.BackButtonEnabled = true;
                        this.wizard.CancelButtonEnabled = true;
                    }, this.ViewModel);
                }
            }
        }

        /// <summary>
        /// Runs before the switch and can veto it through e.Cancel. A forward move into FinishPage
        /// asks for confirmation when any row has an error or warning. A forward move into
        /// DatenPage needs client-admin rights for AktMandant and global-admin rights for
        /// AlleMandanten.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel.IsNull()) return;

            //Moving Forward
            if ((e.SelectionFlags & WizardSelectionFlags.MovingForward) == WizardSelectionFlags.MovingForward)
            {
                //Finish
                if (e.NewSelectedPage == this.FinishPage)
                {
                    //Gibt es Ergebnisse mit Fehlern und/oder Warunungen?
                    if (ViewModel.Bankverbindungen.Where(x => x.HasError | x.HasWarning).Any())
                    {
                        // Only Button2 ("Zurück") stops the move; any other result continues to
                        // the finish page.
                        if (Msg.Show("SEPA-Assistent", "Fehler/Warnungen", "Es liegen Fehler und/oder Warnungen vor. Sie können fortfahren. Beachten Sie aber, dass nur Bankverbindungen gespeichert werden, die korrekt berechnet wurden (X in der Spalte 'S'). Sie können diesen Assistent jederzeit noch einmal starten.", new MsgCustomButtons() { Button1Content = "Fortfahren", Button2Content = "Zurück", MsgButtons = MsgButtons.Button1Second }, MsgIcons.Info, MsgResult.OK) == MsgResult.Button2)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                //Page Daten (Hausbetriebsliste)
                if (e.NewSelectedPage == this.DatenPage)
                {
                    //Benötigte Berechtigungen prüfen
                    if (this.ViewModel.Modus == SepaConvertWizardModi.AktMandant && !IdentityManager.User.IsClientAdmin)
                    {
                        Msg.Show("SEPA-Assistent", "Keine ausreichenden Berechtigungen", "Sie benötigen Administratorrechte bei diesem Mandanten, um den Vorgang fortzusetzen.", MsgButtons.OK, MsgIcons.Stop);
                        e.Cancel = true;
                        return;
                    }
                    else if (this.ViewModel.Modus == SepaConvertWizardModi.AlleMandanten && !IdentityManager.User.IsGlobalAdmin)
                    {
                        Msg.Show("SEPA-Assistent", "Keine ausreichenden Berechtigungen", "Sie benötigen globale Administratorrechte, um den Vorgang fortzusetzen.", MsgButtons.OK, MsgIcons.Stop);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
