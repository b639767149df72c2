/*
 * A dialog wizard that asks a remote information service for a participant's record by file number
 * (Aktenzeichen) and birth date, shows the reply's notices, and can turn the reply into a new or
 * updated participant in the local database. The page-changing handler drives the flow. Leaving
 * the start page programmatically, or a retry, runs GetAuskunft off the UI thread. GetAuskunft
 * logs the request and reply as XML files and transaction rows before handing the reply back. The
 * dispatcher callback sorts the reply's message codes into notices, error dialogs or page jumps.
 * Choosing the new or update page, or finishing for a specific participant, runs the save loop,
 * which maps the reply onto entity objects and commits them in one SaveChanges.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.bamf.inge.OutputMessages;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Types.NET;
using Priletra.life.ValueConverter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Windows;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using static Priletra.life.MainModule;
using Brush = System.Windows.Media.Brush;
using Raldero.bamf.inge.Data;
using Raldero.Components.Wizard;
using Log = Priletra.life.Log;

namespace Priletra.life
{
    public partial class TeilnehmerAuskunftWizard : ThemedWindow
    {
        /// <summary>
        /// IDs of every participant saved while this wizard is open; if any are present when the
        /// wizard finishes, the participant list and page are reloaded.
        /// </summary>
        internal List<int> NewOrUpdatedTnID { get; set; } = new List<int>();
        /// <summary>
        /// The view model comes from the window's XAML resources and holds all input, the reply and
        /// the busy state, so every handler and background call reads and writes through it.
        /// </summary>
        internal readonly TeilnehmerAuskunftWizardViewModel ViewModel;

        /// <summary>
        /// Static, so a birth date set once carries over to every wizard opened later; the
        /// constructor only uses it when the test environment is enabled.
        /// </summary>
        internal static DateTime? TestGeburtsdatum;

        /// <summary>
        /// Set when the user picks Retry after a failed request. The next page change then skips
        /// the programmatic/start-page test and the file-number check and sends the request again.
        /// It is cleared as soon as that request starts.
        /// </summary>
        private bool Retry;
        /// <summary>
        /// The last document-library file created by GetAuskunft. When GetAuskunft returns, it is
        /// the stored reply file, which is also handed to the view model.
        /// </summary>
        private DirectoryEntryFile TransaktionFile;

        /// <summary>
        /// Every other constructor chains to this one, so event wiring and view-model setup always
        /// happen before any caller-specific values are set.
        /// </summary>
        public TeilnehmerAuskunftWizard()
        {
            InitializeComponent();

            // The main window becomes the owner, so the wizard stays on top of it and is centred
            // on it where the window settings ask for that.
            Owner = (Window) MainModule.GetMainWindow();
            Closing += WizardWindow_Closing;
            Closed += WizardWindow_Closed;

            // Finishing is asynchronous, because finishing for a specific participant may save
            // first.
            Wizard.FinishAsync += wizard_Finish;
            Wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            Wizard.SelectedPageChanged += wizard_SelectedPageChanged;

            // The view model is fetched from the resources instead of being created here, so XAML
            // bindings and code share the same instance.
            ViewModel = (TeilnehmerAuskunftWizardViewModel) FindResource("ViewModel")!;
            ViewModel.ParentWizard = Wizard;
            ViewModel.Parent = this;

			// In the test environment the birth date is prefilled from the static test value;
			// outside it the field starts from the view model's own default.
			if (App.ClientDbSettings.EnableBamfTestEnvironment)
			{
			    ViewModel.Geburtsdatum = TestGeburtsdatum;
			}
            Log.Info("Teilnehmerauskunft-Wizard (BAMF) gestartet.");
        }
        /// <summary>
        /// Prefills an existing participant so a later save updates that record.
        /// </summary>
        public TeilnehmerAuskunftWizard( AutoLoadPerson TnData) : this()
        {
            ViewModel.TnData = TnData;
        }
        public TeilnehmerAuskunftWizard(bool IsStapelAuskunft) : this()
        {
			this.IsStapelAuskunft = true;
        }
		/// <summary>
		/// Sets both lookup keys and jumps straight to the data page. Because this navigation is
		/// programmatic, the page-changing handler treats it as the trigger to send the request
		/// without the user pressing Next.
		/// </summary>
		public TeilnehmerAuskunftWizard(string TnKennung, DateTime Geburtsdatum) : this()
		{
			ViewModel.Aktenzeichen = TnKennung;
			ViewModel.Geburtsdatum = Geburtsdatum;
			Wizard.NavigationController.GoToPage(DataPage, WizardPageSelectionFlags.Programmatic);
		}
		/// <summary>
		/// Adds the participant record and the specific-participant flag on top of the
		/// direct-lookup constructor. With that flag, finishing saves the reply onto this
		/// participant and the request is logged against the participant's ID.
		/// </summary>
		public TeilnehmerAuskunftWizard(AutoLoadPerson TnData, string TnKennung, DateTime Geburtsdatum, bool IsSpecificTn) : this(TnKennung, Geburtsdatum)
		{
			ViewModel.TnData = TnData;
            ViewModel.IsSpecificTn = IsSpecificTn;
		}

        internal bool IsStapelAuskunft { get; set; }

        internal bool IsNewTnCreatedOrUpdated { get; set; }

        /// <summary>
        /// Blocks closing by the window's X button while no dialog result is set and the wizard's
        /// Cancel button is disabled, for example after a successful save. Setting DialogResult
        /// always lets the window close.
        /// </summary>
        void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) { e.Cancel = !DialogResult.HasValue && !Wizard.CancelButtonEnabled; }
        void WizardWindow_Closed(object sender, EventArgs e)
        {
            Log.Info("Teilnehmerauskunft-Wizard (BAMF) geschlossen");
        }

        /// <summary>
        /// Runs when the user finishes the wizard. For a specific participant it first saves the
        /// reply; afterwards it reloads the list views if anything was saved.
        /// </summary>
        private async Task wizard_Finish( object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With participant data present, Cancel stays true unless the save loop reaches its
            // success path. An aborted or ignored save leaves the finish cancelled.
            if (ViewModel.IsSpecificTn && ViewModel.OutputMessage?.teilnehmerdaten != null)
            {
                // The finish is held back until the participant is saved; only a successful save
                // clears Cancel through EndAction. A reply without participant data has nothing
                // to save.
                e.Cancel = true;

                // The inner save returns an already completed task, so this await continues at
                // once. The callback therefore sets e.Cancel before this handler returns.
                await CreateOrUpdateTnAsync(() => { e.Cancel = false; });
            }

			// Only a successful save adds to NewOrUpdatedTnID, so a wizard closed without saving
			// does not reload anything.
			if (NewOrUpdatedTnID.Any())
			{
				TeilnehmerFilter.Refresh();

				BasePage.MustReload(typeof(TeilnehmerPage));
			}
        }
        private object SaveTn( object Parameter)
        {
            var p = (TeilnehmerAuskunftWizardViewModel)Parameter;

            using (QlDataContext dcContext = ConnectionManager.NewDataContext())
            {
                try
                {
                    dcContext.SaveChanges();

                    return true;
                }
                catch (Exception ex)
                {
                    return ex;
                }
            }
        }

        void wizard_SelectedPageChanged(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
        }
        /// <summary>
        /// Central control of the wizard. It starts the remote request when the data page is
        /// reached from the start page or on a retry. It starts the save when the new- or
        /// update-participant page is chosen. User-driven moves between other pages pass through
        /// untouched apart from the print button.
        /// </summary>
        void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // The print button only makes sense on the data page, where a received reply is shown.
            if (e.NewSelectedPage != DataPage)
            {
                ViewModel.PrintButtonVisibility = Visibility.Collapsed;
            }

            // Only programmatic navigation, or a pending retry, triggers work. A user clicking
            // Next still reaches this code because the pages navigate programmatically or through
            // Retry.
            if (Retry || (e.SelectionFlags & WizardPageSelectionFlags.Programmatic) == WizardPageSelectionFlags.Programmatic)
            {
                if (Retry || e.OldSelectedPage == StartPage)
                {
                    // The check reads (!Retry && no file number) || no birth date. On a retry only
                    // the birth date is checked; otherwise both must be present. For example, file
                    // number "X1" with no birth date still shows the warning and cancels the page
                    // change.
                    if (!Retry && string.IsNullOrEmpty(ViewModel.Aktenzeichen) || !ViewModel.Geburtsdatum.HasValue)
                    {
                        Msg.Show("Teilnehmerauskunft", "Fehler/Warnungen", "Geben Sie das Aktenzeichen und das Geburtsdatum zum Migranten ein.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);

                        e.Cancel = true;

                        return;
                    }

                    // Shows the busy overlay; the dispatcher callback clears it before doing
                    // anything else.
                    ViewModel.SetBusy("Teilnehmerauskunft wird eingeholt...");

                    Retry = false;

                    // Finish, Back and Cancel are disabled on the page being left while the
                    // request runs. Back and Cancel are only turned on again on the success path
                    // further down.
                    e.OldSelectedPage.FinishButtonEnabled = false;
                    e.OldSelectedPage.BackButtonEnabled = false;
                    e.OldSelectedPage.CancelButtonEnabled = false;

                    // Notices from an earlier request are removed so the list only reflects the
                    // new reply.
                    ViewModel.Hinweise.Clear();

                    // GetAuskunft runs with the view model as its parameter. The lambda then runs
                    // on the UI thread and receives either the returned reply or the exception
                    // GetAuskunft threw.
                    ThreadHelper.BeginAsyncThenDispatcher(GetAuskunft, (Result) =>
                    {
                        ViewModel.ClearBusy();

                        // ArgumentException is how GetAuskunft reports missing or unusable
                        // credentials and settings. Any other exception counts as a transport or
                        // server failure.
                        if (Result is Exception ex)
                        {
                            Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);

                            // For configuration problems (ArgumentException) only an OK button and
                            // its own message are shown. For other failures the generic text is
                            // shown with Abort/Retry/Ignore, defaulting to Retry.
                            bool ok = Result is ArgumentException;

                            string txt = ok ? ((ArgumentException) Result).Message : "Es ist ein Fehler bei der Anfrage aufgetreten. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist oder der Server des BAMF nicht korrekt antwortet. Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.";
                            
                            switch (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler bei der Auskunft", txt, ok ? MsgButtons.OK : MsgButtons.AbortRetryIgnore, ok ? MsgIcons.Warning : MsgIcons.Error, ok ? MsgResult.OK : MsgResult.Retry, ex))
                            {
                            // OK and Ignore both close the whole wizard with a positive result.
                            // Abort matches no case, so the wizard stays on the no-data page.
                            case MsgResult.OK:
                            case MsgResult.Ignore:
                                DialogResult = true;

                                Log.Info("Teilnehmerauskunft: Auskunft fehlgeschlagen (ignoriert): " + ex.Message);
                                break;

                            case MsgResult.Retry:
                                Log.Info("Teilnehmerauskunft: Auskunft fehlgeschlagen (wiederholen): " + ex.Message);

                                // Retry raises the flag and navigates to the data page again. That
                                // re-enters this handler, which resends the request without asking
                                // for the file number.
                                Retry = true;
                                Wizard.NavigationController.GoToPage(DataPage, WizardPageSelectionFlags.Programmatic);
                                break;
                            }
                        }
                        else
                        {
                            // Only a reply that arrived without an exception re-enables Back and
                            // Cancel on the page that was left.
                            e.OldSelectedPage.BackButtonEnabled = true;
                            e.OldSelectedPage.CancelButtonEnabled = true;

                            ViewModel.PrintButtonVisibility = Visibility.Visible;

                            // Any non-exception result is a reply, so it is stored in the view
                            // model for the data page bindings and for the later save.
                            var om = (TeilnehmerAuskunft)Result;

                            ViewModel.OutputMessage = om;

                            // Messages are handled in the order of their sequence number. Some
                            // codes end processing at once with a dialog; the others add a
                            // coloured line to the notices. Codes that match no prefix below are
                            // skipped.
                            foreach (Meldung meldung in om.transaktionsdaten!.meldung.OrderBy(m => m.sequenz).ToList())
                            {
                                string mldKen = meldung.kennung!;

                                // A general server error stops processing and only shows a dialog.
                                // The wizard stays on its current page with Back and Cancel
                                // re-enabled.
                                if (mldKen.StartsWith("A-002-00000"))
                                {
                                    Log.Info("BAMF-Auskunft: Bekannten Fehler erhalten.");
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Allgemeiner schwerer Fehler", "Der Server des BAMF gab einen allgemeinen Fehler zurück. Entweder steht der Auskunftsdienst momentan nicht zur Verfügung oder es trat ein anderer Fehler auf. Versuchen Sie später noch einmal die Auskunft einzuholen oder wenden Sie sich an die Regionalstelle des BAMF bzw. die BAMF-Hotline.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);

                                    return;
                                }
                                // The request asks for synchronous processing only, so a reply
                                // that starts an asynchronous job cannot be followed up and
                                // processing stops here.
                                if (mldKen.StartsWith("D-100-START_ASYNC") || mldKen.StartsWith("D-100-RUN_ASYNC"))
                                {
                                    Log.Info("BAMF-Auskunft: Asynchroner Vorgang nicht unterstützt.");
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Asynchroner Vorgang", "Der Server des BAMF hat einen asynchronen Vorgang eingeleitet. Die Auskunftsfunktion ist jedoch hierauf nicht vorbereitet. Versuchen Sie später noch einmal die Auskunft einzuholen. Sollte diese Meldung häufiger erscheinen, wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);

                                    return;
                                }
                                // The completion code must be tested before the wider "D-100-"
                                // prefix below, or it would be listed as a notice.
                                if (mldKen.StartsWith("D-100-COMPLETE"))
                                {
                                    continue;
                                }

                                // Every other "D-100-" message becomes a notice in dark yellow.
                                if (mldKen.StartsWith("D-100-"))
                                {
                                    ViewModel.Hinweise.Add(new Tuple<string, Brush>(meldung.beschreibung, (Brush)App.GetBrush("QlYellowDark")!));

                                    continue;
                                }

                                // Both access-denied families (wrong user credentials here, wrong
                                // client below) move to the no-data page before the dialog, so no
                                // reply data is left on screen.
                                if (mldKen.StartsWith("SEC-001-"))
                                {
                                    Log.Info("BAMF-Auskunft: Benutzername/Kennwort falsch.");

                                    Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Zugriff verweigert", "Der Server des BAMF gibt an, dass Sie sich mit den hinterlegten Zugangsdaten nicht anmelden dürfen. Korrigieren Sie die Zugangsdaten oder wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Stop, MsgResult.OK);

                                    return;
                                }
                                if (mldKen.StartsWith("SEC-003-"))
                                {
                                    Log.Info("BAMF-Auskunft: Mandant falsch.");

                                    Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Zugriff verweigert", "Der Server des BAMF gibt an, dass der Mandant, der durch das in den Mandantenstammdaten hinterlegte BAMF-Aktenzeichen identifiziert wird, keine Berechtigung hat, diesen Dienst zu nutzen. Prüfen Sie das BAMF-Aktenzeichen und/oder Ihre DeBeV-Zugangsdaten. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Stop, MsgResult.OK);

                                    return;
                                }

                                // The validation-only mode in the client settings produces this
                                // code instead of data. The dialog is informational, and
                                // processing stops without showing a data page.
                                if (mldKen.StartsWith("D-VALID-"))
                                {
                                    Log.Info("BAMF-Auskunft: Validierung ok.");
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Daten erfolgreich validiert", "Der Server des BAMF gibt an, dass die gesendeten Daten korrekt sind. Diese Meldung sollte nur erscheinen, wenn Sie in den Mandanteneinstellungen die Validierung eingeschaltet haben. Diese Funktion liefert keine Ergebnisse. Sollte die Meldung unabsichtlich erscheinen, wenden Sie sich an Ihren Administrator oder ggfs. an den Support.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);

                                    return;
                                }

                                // "Not found / no permission" and the date-format error both go to
                                // the no-data page, so the user can go back and correct the input.
                                if (mldKen.StartsWith("B-001-17004"))
                                {
                                    Log.Info("BAMF-Auskunft: Bekannten Fehler erhalten.");

                                    Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Keine Auskunft erhalten", "Der Migrant ist im System des BAMF nicht vorhanden oder Sie haben keine Auskunftsberechtigung. Korrigieren Sie Aktenzeichen und/oder Geburtsdatum oder wenden Sie sich an die Regionalstelle des BAMF bzw. die BAMF-Hotline.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);

                                    return;
                                }
                                if (mldKen.StartsWith("B-001-00007"))
                                {
                                    Log.Info("BAMF-Auskunft: Bekannten Fehler erhalten.");
                                    
                                    Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);
                                    Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehlerhafte Datumsangabe", "Das angegebene Datum hat das falsche Format. Korrigieren Sie das Geburtsdatum oder wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                                    
                                    return;
                                }
                                // The two specific "D-001-" codes are tested before the general
                                // "D-001" prefix, and that before "D-". Each message thus gets
                                // only its most specific colour: dark red for 17206, normal
                                // foreground for 17200, dark yellow for other D-001, normal
                                // foreground for any other D-.
                                if (mldKen.StartsWith("D-001-17206"))
                                {
                                    ViewModel.Hinweise.Add(new Tuple<string, Brush>(meldung.beschreibung, (Brush)App.GetBrush("QlRedDark")!));

                                    continue;
                                }
                                if (mldKen.StartsWith("D-001-17200"))
                                {
                                    ViewModel.Hinweise.Add(new Tuple<string, Brush>(meldung.beschreibung, (Brush)App.GetBrush("Theme.Foreground")!));

                                    continue;
                                }

                                if (mldKen.StartsWith("D-001"))
                                {
                                    ViewModel.Hinweise.Add(new Tuple<string, Brush>(meldung.beschreibung, (Brush)App.GetBrush("QlYellowDark")!));

                                    continue;
                                }

                                if (mldKen.StartsWith("D-"))
                                {
                                    ViewModel.Hinweise.Add(new Tuple<string, Brush>(meldung.beschreibung, (Brush)App.GetBrush("Theme.Foreground")!));

                                    continue;
                                }
                            }

                            // A reply without participant data passes the finish page and ends on
                            // the data page, which shows the collected notices.
                            if (om.teilnehmerdaten == null)
                            {
                                // The jump to FinishPage is followed by the final jump to the data
                                // page below, so the user ends on the data page with the notices
                                // and the warning dialog.
                                Log.Info("BAMF-Auskunft: Keine Teilnehmerauskunft erhalten.");

                                Wizard.NavigationController.GoToPage(FinishPage, WizardPageSelectionFlags.Programmatic);
                                Msg.Show(Priletra.life.Resources.Strings.TopError, "Keine Daten erhalten", "Es wurde keine Fehlermeldung zurückgegeben, jedoch auch keine Teilnehmerdaten. Prüfen Sie im Transaktionslogbuch, ob Meldungen seitens des BAMF vorliegen. Wenden Sie sich ggfs. an den Support. Auf der Assistentenseite werden die erhaltenen Daten angezeigt.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                            }
                            else
                            {
                                ViewModel.PrintButtonVisibility = Visibility.Visible;
                            Log.Info("BAMF-Auskunft: Teilnehmerauskunft erhalten.");
                            }

                            // Notices is changed in place, so the bound properties derived from it
                            // are refreshed by hand once all messages are added.
                            ViewModel.Changed(nameof(ViewModel.HinweiseVisibility));
                            ViewModel.Changed(nameof(ViewModel.HasHinweise));
                            ViewModel.Changed(nameof(ViewModel.HinweiseCaption));

                            // Finish is always allowed from the data page once a reply arrived, so
                            // the user can close after just reading it.
                            DataPage.FinishButtonEnabled = true;
                            // Without participant data there is nothing to take over, so Next stays off.
                            DataPage.NextButtonEnabled = om.teilnehmerdaten != null;

                            // Moving to the data page programmatically from a page other than the
                            // start page only resets the print button in this handler, so no new
                            // request is sent.
                            Wizard.NavigationController.GoToPage(DataPage, WizardPageSelectionFlags.Programmatic);
                        }
                    }, ViewModel);
                }
                else if (e.NewSelectedPage == NewTnPage || e.NewSelectedPage == UpdateTnPage)
                {
                    // Which target page was chosen decides between creating a participant and
                    // updating the one passed to the constructor.
                    ViewModel.CreateNewTn = (e.NewSelectedPage == NewTnPage);

                    Retry = false;

                    // The save runs synchronously because the inner method returns a finished
                    // task. The success callback can therefore still set e.NewSelectedPage while
                    // the page change is pending, and it redirects the wizard to the finish page
                    // with Next enabled.
                    _ = CreateOrUpdateTnAsync(() =>
                                                      {
                                                          FinishPage.NextButtonEnabled = true;
                                                          e.NewSelectedPage = FinishPage;
                                                      });
                }
            }
        }
        /// <summary>
        /// Save loop shared by the page-change and finish paths. It repeats the save until it
        /// succeeds, the user gives up, or the user chooses to accept a duplicate file number.
        /// EndAction runs only after a successful save.
        /// </summary>
        private async Task CreateOrUpdateTnAsync(Action EndAction)
        {
            ViewModel.SetBusy("Tn wird angelegt bzw. aktualisiert...");

            object ret;

            while (true)
            {
                try
                {
                    // The inner method reports a duplicate file number by returning a
                    // NotSupportedException instead of throwing it. Real failures are thrown and
                    // caught here, so both arrive as ret.
                    ret = await CreateOrUpdateTnAsync(ViewModel);
                }
                catch (Exception saveEx)
                {
                    ret = saveEx;
                }

                // The busy overlay is cleared on every pass, before any dialog is shown.
                ViewModel.ClearBusy();

                // The duplicate case is matched before the general exception branch, because
                // NotSupportedException is itself an Exception.
                if (ret is System.NotSupportedException)
                {
            MsgResult switchExpr = Msg.Show("Tn-Auskunft", "Fehler bei der Datenübernahme", "Es existiert bereits ein Tn mit dem Aktenzeichen " + ViewModel.Aktenzeichen + ".<br/>Jedes BAMF-Aktenzeichen sollte nur einmal vorkommen.<br/><br/>Wählen Sie Abbrechen - oder Ignorieren, um den Tn dennoch anzulegen.", MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Abort);
                    // Abort leaves the save and returns to the to-do page. EndAction does not run,
                    // so the finish or page change stays cancelled.
                    if (switchExpr == MsgResult.Abort)
                    {
                        Wizard.NavigationController.GoToPage(ToDoPage, WizardPageSelectionFlags.Programmatic);

                        return;
                    }
                    // Any answer other than Abort sets this flag, so the next pass skips the
                    // duplicate check and creates the participant anyway.
                    ViewModel.IgnoreNotSupported = true;
                }
                else if (ret is Exception ex)
                {
                    // On a real save error the no-data page is shown first; Retry then runs the
                    // whole save again from a fresh data context.
                    Wizard.NavigationController.GoToPage(NoDataPage, WizardPageSelectionFlags.Programmatic);

                    // The default result Abort is the Cancel button (MsgResult.Abort = Cancel);
                    // Cancel and Ignore end the wizard, Retry loops round again.
                    switch (Msg.Show("Tn-Auskunft", "Fehler bei der Datenübernahme", "Es ist ein Fehler bei der Anlage/Aktualisierung des Tn aufgetreten. Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.", MsgButtons.CancelRetryIgnore, MsgIcons.Error, MsgResult.Abort, ex))
                    {
                    case MsgResult.Abort:
                    case MsgResult.Ignore:
                        DialogResult = true;

                        Log.Info("Teilnehmerauskunft: Tn-Anlage fehlgeschlagen (ignoriert): " + ex.Message);
                        return;

                    case MsgResult.Retry:
                        break;
                    }
                }
                else
                {
                    // After a successful save the wizard can no longer be cancelled, so a saved
                    // participant is never followed by a "cancelled" result.
                    Wizard.CancelButtonEnabled = false;

                    // In batch mode the participant is neither opened nor refreshed and no
                    // confirmation dialog appears, so many lookups can run without interruption.
                    if (!IsStapelAuskunft)
                    {
                        if (ViewModel.CreateNewTn)
                        {
                            // On success ret holds the saved participant's ID, boxed as object by
                            // the inner method.
                            MainModule.TeilnehmerOperations.Open((int) ret);

                            Msg.Show("Tn-Auskunft", "Neuer Teilnehmer", "Der Tn wurde angelegt und geöffnet.<br />Er kann nun verwendet bzw. vervollständigt werden.<br />Evtl. sollten Sie damit beginnen, ihn in einen Integrationskurs oder Sprachtest einzubuchen.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                        }
                        else
                        {
                            MainModule.TeilnehmerOperations.RefreshTn((int) ret);

                            Msg.Show("Tn-Auskunft", "Teilnehmer aktualisiert", "Die Daten wurden übernommen und der Tn ggf. aktualisiert.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                        }
                    }

                    // The success path is the only one that calls EndAction.
                    EndAction();

                    return;
                }
            }
        }
        /// <summary>
        /// Runs synchronously and wraps its result in a Task; errors thrown before the return
        /// are caught by the caller and handled like the Exception results above.
        /// </summary>
        private Task<object> CreateOrUpdateTnAsync( object Parameter)
        {
            // Builds or loads one participant, copies every usable part of the reply onto it and
            // its related entities, and commits everything with a single SaveChanges. It runs
            // synchronously and returns either the new ID or a duplicate marker.
            var p = (TeilnehmerAuskunftWizardViewModel)Parameter;

            using (QlDataContext dcContext = ConnectionManager.NewDataContext())
            {
            // The file number is copied into a local so the LINQ query below captures a plain
            // string.
            var az = p.Aktenzeichen;

                int mandantID;

                // The client ID is read while holding a lock on the active client object, so the
                // read does not overlap other code that locks the same object.
                lock (MainModule.ActMandant!)
                {
                    mandantID = IdentityManager.ClientId;
                }

                // Only new participants are checked for duplicates, and only until the user has
                // chosen to ignore them.
                if (p.CreateNewTn && !p.IgnoreNotSupported)
                {
                    // A duplicate is a non-deleted file-number reference with exactly the entered
                    // value that belongs to a non-deleted person.
                    if (dcContext.Referenznummern.Any(x => (x.Art.EnumID == (int) RefNrArten.BamfAktenzeichen) && (x.Wert == az) &&
                                                           (x.TechDaten.Geloescht == false) && (x.Person.TechDaten.Geloescht == false)))
                    {

                    return Task.FromResult((object)new NotSupportedException("Der Tn mit dem Aktenzeichen " + az + " existiert bereits."));
                    }
                }

                Teilnehmer tnPers;

                // A new participant starts with empty info objects and is tied to the current
                // client. An update loads the record given to the wizard instead.
                if (p.CreateNewTn)
                {
                    tnPers = new Teilnehmer()
                             {
                                 MandantenID = mandantID,
                                 Bemerkungen = "Angelegt über die InGe-Online Schnittstelle",

                                 Infos = new PersonenInfos(),
                                 Zusatzinfos = new TeilnehmerInfos()
                             };
                }
                else
                {
                    // The update path needs TnData to be set; Single throws if the ID is not
                    // found, and the save loop reports that as an error.
                    int TnId = p.TnData.ID;

                    // The filtered includes load only the non-deleted addresses, nationalities and
                    // reference numbers. The nationality check below therefore only compares
                    // against live entries. AsSplitQuery loads each collection in its own query.
                    tnPers = dcContext.Teilnehmer.AsSplitQuery()
                                      .Include(x => x.Schuldaten)
                                      .Include(
                                          x => x.Adressen.Where(a => a.TechDaten.Geloescht == false)
                                      )
                                      .Include(
                                          x => x.Staatsangehörigkeiten.Where(a => a.TechDaten.Geloescht == false)
                                      )
                                      .Include(
                                          x => x.Referenznummern.Where((a) => a.TechDaten.Geloescht == false)
                                      )
                                      .Single(x => x.ID == TnId);
                }

                // Both are needed here. A reply without participant data never enables the Next or
                // save path, so the null-forgiving operators rely on that flow.
                var om = p.OutputMessage!;
                var teilnehmerdaten = om.teilnehmerdaten!;
                // The name is replaced as a whole. The salutation is empty for a missing or "u"
                // sex, "Herr" for "m" and "Frau" for any other value.
                tnPers.Name = new NameType()
                              {
                                  Vorname = teilnehmerdaten.vorname,
                                  Nachname = teilnehmerdaten.familienname,
                                  Anrede = (string.IsNullOrEmpty(teilnehmerdaten.geschlecht) || teilnehmerdaten.geschlecht.ToLower() == "u") ? "" : (teilnehmerdaten.geschlecht.ToLower() == "m" ? "Herr" : "Frau"),
                              };
                // Only "w", "m" and "d" (any case) map to a gender; anything else, including null,
                // clears the field.
                tnPers.Geschlecht = teilnehmerdaten.geschlecht?.ToLower() switch
                                    {
                                        "w" => (int)Geschlecht.Weiblich,
                                        "m" => (int)Geschlecht.Männlich,
                                        "d" => (int)Geschlecht.Divers,
                                        _   => (int?)null,
                                    };
                // Several former names are joined with ", ", for example two entries A and B give
                // "A, B".
                if (teilnehmerdaten.fruehererName != null)
                {
                    tnPers.Geburtsname = string.Join(", ", teilnehmerdaten.fruehererName.Select(x => x.name));
                }
                // A birth date known only to the month is not written, because the reply's date
                // would not be exact. DateTime.Parse uses the current culture and throws on an
                // unreadable value.
                if (!string.IsNullOrEmpty(teilnehmerdaten.geburtsdatum) && !p.BirthdayIsMonth)
                {
                    tnPers.Geburtsdatum = DateTime.Parse(teilnehmerdaten.geburtsdatum);
                }
                if (!string.IsNullOrEmpty(teilnehmerdaten.geburtsort))
                {
                    tnPers.Geburtsort = teilnehmerdaten.geburtsort;
                }

                // The entered file number is always recorded as a reference number, for updates as
                // well as new participants.
                SetReferenzNr(RefNrArten.BamfAktenzeichen , tnPers, p.Aktenzeichen);

                // Addresses are only built for new participants; an update leaves existing
                // addresses untouched.
                if (p.CreateNewTn)
                {
                    // Wohnanschrift

                    if (teilnehmerdaten.wohnadresse != null)
                    {
                        // Each address is appended and then edited through Last(), so the steps
                        // below always work on the entry just added.
                        AdresseAuskunft wa = teilnehmerdaten.wohnadresse;

                        tnPers.Adressen.Add(new PersonenAdressen());

                        tnPers.Adressen.Last()!.Anzeigename = "Wohnadresse";
                        tnPers.Adressen.Last()!.Anschrift = new AdressenType()
                                                            {
                                                                Straße = wa.strasse,
                                                                HausNr = wa.hausnummer.TrimString(16),
                                                                Zustellzusatz = wa.adresszusatz,
                                                                Plz = wa.plz,
                                                                Ort = wa.ort,
                                                                Postfach = wa.postfach,
                                                            };

                        // The country code must be numeric: Convert.ToInt32 throws otherwise,
                        // which ends the save with an error. A code missing from the country list
                        // gives a null country.
                        if (wa.staat != null)
                        {
                            int Land = Convert.ToInt32(wa.staat.code);

                            tnPers.Adressen.Last()!.LandID = Enumerations.Listings.Länder.Where(x => x.InGeCode == Land).Select(x => x.ID).SingleOrDefault();
                            // The state is only looked up for a known country and a real state
                            // key; "99" is skipped. The state must belong to that country.
                            if (   tnPers.Adressen.Last()!.LandID != null
                                && !string.IsNullOrEmpty(wa.bundesland)
                               && wa.bundesland != "99")
                            {
                                string Bundesland = wa.bundesland;

                                tnPers.Adressen.Last()!.BundeslandID = Enumerations.Listings.Bundesländer.Where(x => x.LandID == tnPers.Adressen.Last()!.LandID && x.Schlüssel == Bundesland).Select(x => x.ID).SingleOrDefault();
                            }
                        }

                        // A representative named in the address is stored as the address name.
                        if (!string.IsNullOrEmpty(wa.bevollmaechtigter))
                        {
                            tnPers.Adressen.Last()!.Name = new NameType()
                                                           {
                                                               Nachname = wa.bevollmaechtigter,
                                                           };
                        }

                        // The home address is always the main address. It is also the
                        // correspondence address only when the reply has no postal address.
                        tnPers.Adressen.Last()!.IstHauptanschrift = true;
                        tnPers.Adressen.Last()!.IstKorrespondenzanschrift = (p.OutputMessage!.teilnehmerdaten!.postadresse == null);
                    }

                    // Postanschrift

                    if (teilnehmerdaten.postadresse != null)
                    {
                        // The postal address follows the same mapping as the home address above.
                        AdresseAuskunft pa = teilnehmerdaten.postadresse;

                        tnPers.Adressen.Add(new PersonenAdressen());

                        tnPers.Adressen.Last()!.Anzeigename = "Postadresse";
                        tnPers.Adressen.Last()!.Anschrift = new AdressenType()
                                                            {
                                                                Straße = pa.strasse,
                                                                HausNr = pa.hausnummer.TrimString(16),
                                                                Zustellzusatz = pa.adresszusatz,
                                                                Plz = pa.plz,
                                                                Ort = pa.ort,
                                                                Postfach = pa.postfach,
                                                            };

                        if (pa.staat != null)
                        {
                            int Land = Convert.ToInt32(pa.staat.code);

                            tnPers.Adressen.Last()!.LandID = Enumerations.Listings.Länder.Where(x => x.InGeCode == Land).Select(x => x.ID).SingleOrDefault();
                            if (   tnPers.Adressen.Last()!.LandID != null
                               && !string.IsNullOrEmpty(pa.bundesland)
                               && pa.bundesland != "99")
                            {
                                string Bundesland = pa.bundesland;

                                tnPers.Adressen.Last()!.BundeslandID = Enumerations.Listings.Bundesländer.Where(x => x.LandID == tnPers.Adressen.Last()!.LandID && x.Schlüssel == Bundesland).Select(x => x.ID).SingleOrDefault();
                            }
                        }

                        if (!string.IsNullOrEmpty(pa.bevollmaechtigter))
                        {
                            tnPers.Adressen.Last()!.Name = new NameType()
                                                           {
                                                               Nachname = pa.bevollmaechtigter,
                                                           };
                        }

                        // With both addresses present, the home address is the main one and the
                        // postal address receives correspondence. A postal address alone takes
                        // both roles.
                        tnPers.Adressen.Last()!.IstHauptanschrift = (p.OutputMessage!.teilnehmerdaten!.wohnadresse == null);
                        tnPers.Adressen.Last()!.IstKorrespondenzanschrift = true;
                    }

                    // Ersatzanschrift

                    if (!tnPers.Adressen.Any())
                    {
                        // A participant without any address in the reply still gets one empty
                        // address that is both main and correspondence address.
                        PersonenAdressen ersatzAdresse = new PersonenAdressen()
                                                         {
                                                             IstHauptanschrift = true,
                                                             IstKorrespondenzanschrift = true,
                                                             Anzeigename = "Wohnort",
                                                         };

                        tnPers.Adressen.Add(ersatzAdresse);
                    }
                }

                // Staatsangehörigkeit

                if (teilnehmerdaten.staatsangehoerigkeit != null)
                {
                    // Each nationality code is mapped through the nationality list to a country
                    // ID. A code missing from that list gives 0, because FirstOrDefault on an int
                    // returns 0.
                    foreach (var sa in teilnehmerdaten.staatsangehoerigkeit)
                    {
                        int Code = Convert.ToInt32(sa.code);

                        int Land = Enumerations.Listings.Staatsangehörigkeiten.Where(x => x.IngeCode == Code).Select(x => x.LandId).FirstOrDefault();

                        // New participants get every listed nationality; updates only add
                        // countries not already present among the loaded non-deleted entries.
                        if (p.CreateNewTn || !tnPers.Staatsangehörigkeiten.Any(x => x.LandID == Land))
                        {
                            tnPers.Staatsangehörigkeiten.Add(new Staatsangehörigkeiten());

                            tnPers.Staatsangehörigkeiten.Last()!.LandID = Land;
                        }
                    }
                }

                // persönliche Infos

                if (p.CreateNewTn)
                {
                    // New participants start in the first-time procedure. If the reply also holds
                    // a repeat registration, that block below overrides this value.
                    tnPers.Schuldaten = new Schuldaten()
                                        {
                                            BamfVerfahren = (int) Priletra.life.Enumerations.BamfVerfahrensart.Erstverfahren,
                                        };
                }

                // Anmeldung Erstverfahren

                if (om.traegeranmeldungErstverfahren != null)
                {
                    // Copies the first-time registration: registration date, years of schooling
                    // when sent, education level, test flags, literacy and provider.
                    TrägeranmeldungErstverfahrenAuskunft trageranmeldung = om.traegeranmeldungErstverfahren;

                    // For an existing participant Schuldaten is used as loaded, so it must already
                    // exist.
                    tnPers.Schuldaten!.BamfVerfahren = (int)Priletra.life.Enumerations.BamfVerfahrensart.Erstverfahren;
                    tnPers.Schuldaten!.BamfAnmeldedatum = trageranmeldung.anmeldedatum;
                    if (trageranmeldung.anzahlSchuljahreSpecified)
                        tnPers.Schuldaten!.AnzahlSchuljahre = trageranmeldung.anzahlSchuljahre;
                    // An education code the converter rejects with ArgumentException is stored as
                    // raw text. Any other exception is printed and rethrown, which makes the save
                    // fail.
                    try
                    {
                        tnPers.Schuldaten!.IscedLevel = IscedHelper.GetLevelTextFromBamfCode820(trageranmeldung.bildungsstand);
                    }
                    catch (ArgumentException e)
                    {
                        tnPers.Schuldaten.IscedLevel = trageranmeldung.bildungsstand;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }

                    tnPers.Schuldaten!.BamfTestVerzicht = trageranmeldung.einstufungstestVerzichtbar;
                    tnPers.Schuldaten!.BamfEinstufungstestZentralisiert = trageranmeldung.einstufungstestZentralisiert;
                    // The literacy value is only stored when it parses as an integer; otherwise
                    // the old value stays.
                    if (int.TryParse(trageranmeldung.schreibkundigkeit, out var schreibk))
                        tnPers.Schuldaten!.Schreibkundigkeit = schreibk;

                    tnPers.Schuldaten!.BamfZulassungsstatus = (int?)BamfZulassungsstatus.ZugelassenAutomatisch; // o.k. auch bei gesperrt bzw. abgelehnt da beim letzten Test angelegt bzw. trageranmeldung von BAMF nicht mitgeliefert/verworfen

                    if (trageranmeldung.traeger != null)
                    {
                        // The helper returns either an existing provider ID or a new unsaved
                        // contact. The ID is stored when known; otherwise the new contact is
                        // attached and saved along with the participant.
                        var x = GetCreateOrCreateBamfKontakt( trageranmeldung.traeger);
                        int? bamfTrägerId = x.Item1;
                        Kontakte? k = x.Item2;

                        if (bamfTrägerId.HasValue)
                        {
                            tnPers.Schuldaten!.BamfTrägerErstverfahrenID = bamfTrägerId;
                        }
                        else
                        {
                            tnPers.Schuldaten!.TrägerErstverfahren = k;
                        }
                    }

                    // Test data sets the test date and, when named, the recommended course type
                    // and section, each looked up by enum name.
                    if (om.traegeranmeldungErstverfahren.einstufungstestdaten != null)
                    {
                        EinstufungstestAuskunft et = om.traegeranmeldungErstverfahren.einstufungstestdaten;

                        tnPers.Schuldaten!.BamfTestdatum = et.testdatum;
                        if (et.empfohleneKursart != null)
                        {
                            tnPers.Schuldaten!.BamfKursart = (int) EnumHelper<BamfKursarten>.GetFromName(et.empfohleneKursart);
                        }

                        if (et.empfohlenerKursabschnitt != null)
                        {
                            tnPers.Schuldaten!.BamfKursabschnitt = (int) EnumHelper<BamfKursabschnitte>.GetFromName(et.empfohlenerKursabschnitt);
                        }

                        if (et.traeger != null)
                        {
                            // The test provider is stored only when it is external: either a newly
                            // created contact, or a found ID that is not the ID of a non-deleted
                            // client in this database.
                            var x = GetCreateOrCreateBamfKontakt( et.traeger);
                            int? bamfTestExternID = x.Item1;
                            Kontakte? bamfTestTräger = x.Item2;

                            if (bamfTestExternID.HasValue || bamfTestTräger != null)
                            {
                                // The list of client IDs is read without tracking, because it is
                                // only used for the comparison below.
                                int[] internTestTraegerIds = dcContext.Mandanten.AsNoTracking().Where(x => !x.TechDaten.Geloescht).Select(x => x.ID).ToArray();

                                if (bamfTestTräger != null || (bamfTestExternID.HasValue && !internTestTraegerIds.Contains(bamfTestExternID.Value)))
                                {
                                    if (bamfTestExternID.HasValue)
                                    {
                                        tnPers.Schuldaten!.BamfTestExternID = bamfTestExternID;
                                    }
                                    else
                                    {
                                        tnPers.Schuldaten!.BamfTestTräger = bamfTestTräger;
                                    }
                                }
                            }
                        }
                    }
                }

                // Anmeldung Wiederholungsverfahren

                if (om.traegeranmeldungWiederholerVerfahren != null)
                {
                    // A repeat registration switches the procedure to the repeat procedure. With
                    // both registrations in the reply, this one is applied last and wins.
                    TrägeranmeldungWiederholerverfahrenAuskunft an = om.traegeranmeldungWiederholerVerfahren;

                    // The repeat procedure has its own registration date field, so the first-time
                    // date set above is kept.
                    tnPers.Schuldaten!.BamfVerfahren = (int)Priletra.life.Enumerations.BamfVerfahrensart.Wiederholerverfahren;
                    tnPers.Schuldaten!.BamfAnmeldedatumWdh = an.anmeldedatum;

                    tnPers.Schuldaten!.BamfZulassungsstatus = (int?)BamfZulassungsstatus.ZugelassenAutomatisch; // o.k. auch bei gesperrt bzw. abgelehnt da beim letzten Test angelegt bzw. trageranmeldung von BAMF nicht mitgeliefert/verworfen

                    // Same provider handling as the first-time block, but stored in the
                    // repeat-procedure fields.
                    if (an.traeger != null)
                    {
                        var x = GetCreateOrCreateBamfKontakt(an.traeger);
                        int? bamfTrägerId = x.Item1;
                        Kontakte? k = x.Item2;

                        if (bamfTrägerId.HasValue)
                        {
                            tnPers.Schuldaten!.BamfTrägerWiederholerverfahrenID = bamfTrägerId;
                        }
                        else
                        {
                            tnPers.Schuldaten!.TrägerWiederholerverfahren = k;
                        }
                    }
                }

                // Berechtigungen

                if (om.teilnahmeberechtigung != null)
                {
                    // Entitlements are applied in reply order, so a later valid entry overwrites
                    // the type set by an earlier one.
                    foreach (TeilnahmeberechtigungAuskunft te in om.teilnahmeberechtigung)
                    {
                         // Cancelled entitlements are skipped entirely.
                         if (!te.stornierungsdatumSpecified)
                        {
                        // An entitlement counts only if unlimited or valid at least until now. For
                        // example, an end date of yesterday is skipped.
                        if (te.giltUnbefristet || (te.berechtigungBisSpecified && te.berechtigungBis >= DateTime.Now))
                        {
                                // A file number on a valid entitlement is recorded as a reference
                                // as well.
                                if (!string.IsNullOrEmpty(te.bamfAktenzeichen))
                                {
                                    SetReferenzNr(RefNrArten.BamfAktenzeichen , tnPers, te.bamfAktenzeichen);
                                }

                                if (!string.IsNullOrEmpty(te.art))
                                {
                                    tnPers.Schuldaten!.TnTyp = (int)EnumHelper<BamfTeilnahmeberechtigungen>.GetFromName(te.art);
                                }

                                // Only an explicit automatic exemption changes the cost type; its
                                // absence leaves the stored value alone.
                                if (te.automatischeKostenbefreiungSpecified && te.automatischeKostenbefreiung)
                                {
                                    tnPers.Schuldaten!.KbTyp = 2;
                                }

                                if (te.externesAktenzeichen != null)
                                {
                                // The issuing authority's kind decides which reference type the
                                // external file number is stored under. Both the short and long
                                // names are matched, and unknown kinds store nothing.
                                switch (te.ausstellendeBehoerde?.art)
                                {
                                case "ABH":
                                case "Ausländerbehörde":

                                    SetReferenzNr(RefNrArten.AuslaenderbehoerdenAktenzeichen , tnPers, te.externesAktenzeichen);
                                    break;

                                case "TGS":
                                case "Träger der Grundsicherung für Arbeitssuchende (Jobcenter)":
                                case "Träger der Leistungen nach dem AsylbLG":
                                    SetReferenzNr(RefNrArten.Jobcenter , tnPers, te.externesAktenzeichen);
                                    break;

                                case "BVA":
                                    SetReferenzNr(RefNrArten.BundesverwaltungsamtAktenzeichen , tnPers, te.externesAktenzeichen);
                                    break;
                                }
                                }
                            }
                        }
                    }
                }

                // Prüfung

                AbschlussAuskunft? finalTest = om.abschluss;

                // Sprachtest

                if (finalTest?.sprachtest?.Any() == true)
                {
                    // Only the most recent language test by date is used.
                    var lastSr = finalTest.sprachtest.OrderByDescending(x => x.testdatum).First();
                                                tnPers.Schuldaten!.BamfTestdatumSprachkurs = lastSr.testdatum;
                                                // The test counts as external when the provider's
                                                // identifier differs from the current client's own
                                                // provider identifier reference.
                                                tnPers.Schuldaten!.BamfTestdatumSprachkursIstExtern = lastSr.traeger.kennung != GetReferenzNr<Mandanten>(RefNrArten.BamfKennung , MainModule.ActMandant!);
                                            }

                // Orientierungskurs

                finalTest = om.abschluss;
                if (finalTest?.oKurstest?.Any() == true)
                {
                    // The orientation course test uses the same rule: latest date, external when
                    // the provider identifier is not the client's own.
                    var lastKursr = finalTest.oKurstest.OrderByDescending(x => x.testdatum).First();
                                                tnPers.Schuldaten!.BamfTestdatumOkurs = lastKursr.testdatum;
                                                tnPers.Schuldaten!.BamfTestdatumOkursIstExtern = lastKursr.traeger.kennung != GetReferenzNr<Mandanten>(RefNrArten.BamfKennung , MainModule.ActMandant!);
                                            }

                // Only a new participant has to be added. A loaded one is already tracked by this
                // context, so its changes are saved without Add.
                if (p.CreateNewTn)
                {
                    dcContext.PersonenBase.Add(tnPers);
                }

                // One SaveChanges commits the participant together with any new contacts,
                // addresses, nationalities and references attached above.
                dcContext.SaveChanges();

                // The flag simply takes the batch-mode value.
                IsNewTnCreatedOrUpdated = IsStapelAuskunft;
                                        // The ID is set by SaveChanges for new rows, so it is read
                                        // only after the save.
                                        NewOrUpdatedTnID.Add(tnPers.ID);

                // Wrapped in a finished task so the async caller can await it; the await continues
                // without delay.
                return  Task.FromResult((object)tnPers.ID);
            }
        }

        /// <summary>
        /// Finds a provider by its identifier reference in a separate short-lived context and
        /// returns only its ID. If none exists, it builds an unsaved contact for the caller to
        /// attach. Exactly one of the two tuple members is non-null.
        /// </summary>
        private (int? bamfTrägerId, Kontakte? k) GetCreateOrCreateBamfKontakt( KursträgerAuskunft Träger)
        {
            // The enum value is copied into an int local so the query compares plain numbers.
            int BamfTrägerKennung = (int)RefNrArten.BamfKennung;

            using (QlDataContext dcContext = ConnectionManager.NewDataContext())
            {
                int? bamfTrägerId = null;
                Kontakte? k = null;

            // Only references that belong to a company are matched; the first match wins if
            // several exist.
            var tr = dcContext.Referenznummern.Where(x => x.Art.EnumID == BamfTrägerKennung && x.Wert == Träger.kennung && x.FirmaID != null).Select(x => x.Firma).FirstOrDefault();
            // Only the ID leaves this method, because the found company belongs to a context that
            // is disposed on return and cannot be attached elsewhere.
            if (tr != null)
            {
                bamfTrägerId = tr.ID;
            }
            else
            {
                // The new contact belongs to the current client and gets the provider name, its
                // identifier as reference, a main and correspondence address, and the standard
                // address-book category.
                k = new Kontakte()
                    {
                        MandantenId = IdentityManager.ClientId,

                        Anzeigename = Träger.name!,
                    };

                SetReferenzNr(RefNrArten.BamfKennung , k, Träger.kennung);

                k.Firmenname = new FirmennameType()
                               {
                                   Name1 = Träger.name,
                               };

                k.Adressen.Add(new FirmenAdressen()
                               {
                                       Anzeigename = "Hauptanschrift",
                                       
                                       IstHauptanschrift = true,
                                       IstKorrespondenzanschrift = true
                                   });

                // The converter gives the standard address-book category ID; the cast throws if it
                // returns null.
                int stdKat = (int)GetStandardAddressbook.Instance.Convert(null, null, FilterKategorieArten.Adressbuch, null)!;
                k.FilterkategorienReg.Add(new KontaktefilterReg
                                          {
                                                    KategorieID = stdKat,
                                                });

                        k.Bemerkungen = "Angelegt über die InGe-Online Schnittstelle";
                    }

                    return (bamfTrägerId, k);
                }
            }

        /// <summary>
        /// Runs off the UI thread. It checks credentials and settings (throwing ArgumentException
        /// when unusable), sends the request, and logs request, raw reply, reply document and
        /// messages to the database before returning the reply.
        /// </summary>
        private TeilnehmerAuskunft GetAuskunft( object Parameter)
        {
			var p = (TeilnehmerAuskunftWizardViewModel)Parameter;

            using (QlDataContext dcContext = ConnectionManager.NewDataContext())
            {
           // The rights manager's user takes precedence, so the stored credentials can belong to a
           // user other than the logged-in one; that case is logged.
           int UserID = MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser!.UserId;

           if (UserID != MainModule.ActUser!.UserId)
           {
               Log.Info($"Benutze DeBeVDaten von anderem User: {UserID}");
           }

           // SingleOrDefault throws if a user has more than one credential row.
           DeBeVUsers? DeBeV = dcContext.DeBeVUsers.Where(x => x.UserID == UserID)
                                        .SingleOrDefault();

           if (DeBeV == null)
           {
                throw new ArgumentException("Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.");
                }

                // Empty and null both count as missing, so the request is never sent with a blank
                // user name or password.
                bool blnNoUserName = string.IsNullOrEmpty(DeBeV.Username);
                bool blnNoPassword = string.IsNullOrEmpty(DeBeV.Password);

                if (blnNoPassword || blnNoUserName)
                {
                    throw new ArgumentException("Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.");
                }
                
                var benutzername = DeBeV.Username!;
            var passwort = string.Empty;
            try
                {
                    // A failed decryption is turned into an ArgumentException, so the UI shows it
                    // as a configuration warning with only an OK button.
                    passwort = EncryptedToDecryptedTextConverter.Instance.Convert(DeBeV.Password, null, null, null)!.ToString()!;
                }
                catch (Exception)
                {
                    throw new ArgumentException("Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch konnte das Kennwort nicht entschlüsselt werden. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung erneut ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.");
                }

                var mandantenkürzel = string.Empty;

                // The client's provider identifier is a reference number on the active client;
                // without it the request cannot name its client.
                mandantenkürzel = MainModule.GetReferenzNr<Mandanten>(RefNrArten.BamfKennung, MainModule.ActMandant);
                if (string.IsNullOrEmpty(mandantenkürzel))
                {
                    throw new ArgumentException("Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.");
                }

                // The test-environment setting decides where the request goes, and the decrypted
                // credentials are passed on here.
                var am = new Raldero.bamf.inge.InputMessages.TeilnehmerAuskunft(App.ClientDbSettings.EnableBamfTestEnvironment,
                                                benutzername,
                                                passwort);

                // The client is sent as "Traeger_" plus the identifier, for example "123" becomes
                // "Traeger_123". Synchronous processing is requested, and validation-only follows
                // the client setting.
                am.Transaktionssteuerung = new Transaktionssteuerung()
                                           {
                                               Benutzer = benutzername,
                                               Mandant = $"Traeger_{mandantenkürzel}",

                        NurValidieren = App.ClientDbSettings.EnableBamfOnlyValidation,
                                               NurSynchron = true,
                                           };

                // A month-only birth date is sent with a literal "00" day, for example March 1990
                // becomes "00.03.1990". Otherwise the current culture's short date format is used.
                am.teilnehmer = new TeilnehmerIdentifikation()
                                {
                                    Aktenzeichen = p.Aktenzeichen!,
								    Geburtsdatum = p.BirthdayIsMonth ? p.Geburtsdatum.Value.ToString("00.MM.yyyy") : p.Geburtsdatum.Value.ToShortDateString(),
                                };

                // gemerkt zur Transaktion

                Transaktionen? tr = null;

            // Request and reply documents are stored in a fixed internal library, each under a new
            // GUID file name in its root folder.
            var bamfBib = new OnlineDokumentenBibliothek("libBAMF", MainModule.DbConnectionString, "[intern] bamf_(BAMF-Transaktionsdaten)", InterneBibliotheksarten.ImportExportverzeichnis);
            var pd = bamfBib.DirectoryRootTreeNode;

            // The folder type is taken from the first created file and reused for the second.
            int? folderTypeID = null;

            var ser = new Serialization();
            var astr = string.Empty;

            // Aufruf gespiegelt

            astr = ser.GetString(am);

            // The request XML is stored as UTF-8 bytes.
            MemoryStream astream = new MemoryStream(new UTF8Encoding().GetBytes(astr));

            if (tr == null)
                {
                    // The transaction row is linked to a person only for a specific participant;
                    // otherwise PersonID stays null.
                    tr = new Transaktionen
                         {
                             Datentyp = 4,
                                         PersonID = null,
                             Benutzer = am.Transaktionssteuerung.Benutzer,
                             FortsetzungKennung = am.Transaktionssteuerung.FortzusetzendeTransaktion,
                             Mandant = am.Transaktionssteuerung.Mandant,

                             TechDaten = new TechDatenType(),
                         };

                    if (p.IsSpecificTn)
                    {
                        tr.PersonID = p.TnData?.ID;
                    }

                    // The request file is created before sending, so the request is on record even
                    // if Send throws.
                    TransaktionFile = bamfBib.CreateFile( astream, pd, "BAMF_" + Guid.NewGuid() + ".xml", null, folderTypeID);

                    if (folderTypeID == null)
                    {
                        folderTypeID = TransaktionFile!.TypId;
                    }

                    tr.Dokument = ((OnlineDirectoryEntryFile) TransaktionFile!).File;

                    // The first SaveChanges below stores the transaction before the network call.
                    dcContext.Transaktionen.Add(tr);
                }

                dcContext.SaveChanges();

                object? responseRaw = null;
                object? correctedRaw = null;

                // Send returns the parsed reply and, through out parameters, the raw reply and a
                // corrected form; the corrected one is preferred for the stored reply below.
                var om = (TeilnehmerAuskunft) am.Send(out responseRaw, out correctedRaw);

                // Aufruf gespiegelt

                var at = om.transaktionsdaten!;

                // The first file, created from the request, is refilled with the raw reply and
                // saved, so the transaction's main document ends up holding the raw reply.
                if (this.TransaktionFile != null)
                {
                    astr = ser.GetString(responseRaw);
                    
                    astream = new MemoryStream(new UTF8Encoding().GetBytes(astr));

                    TransaktionFile.FillWithStream(astream);

                    TransaktionFile.Save(true);
                }

                // The transaction's identifier and the file number are stored only after a reply
                // has arrived.
                tr.Kennung = at.kennung;
                tr.Aktenzeichen = p.Aktenzeichen;
                
                dcContext.SaveChanges();

                // Antwort

                astr = string.Empty;

                // The second file holds the corrected reply when there is one, or else the reply
                // object itself, and becomes the transaction's reply document.
                astr = ser.GetString(correctedRaw ?? om);
                
                astream = new MemoryStream(new UTF8Encoding().GetBytes(astr));

                TransaktionFile = bamfBib.CreateFile( astream, pd, "BAMF_" + Guid.NewGuid() + ".xml", null, folderTypeID);

                if (folderTypeID == null)
                {
                    folderTypeID = TransaktionFile!.TypId;
                }

                tr.DokumentAntwort = ((OnlineDirectoryEntryFile) TransaktionFile!).File;

                    // The reply file is passed to the view model.
                    p.TransaktionFile = TransaktionFile;

                dcContext.SaveChanges();

                // Meldungen

                foreach (Meldung m in at.meldung.OrderBy(m => m.sequenz).ToList())
                {
                    // Every reply message is stored, visible, in sequence order, with its code and
                    // texts. This is the same ordered list the UI callback later walks.
                    var tm = new TransaktionenMeldungen
                             {
                                 Beschreibung = m.beschreibung,
                                 Meldung = m.meldung,
                                 Sequenz = m.sequenz,

                                 Kennung = m.kennung,

                                 Sichtbar = true,
                             };

                    tr.Meldungen.Add(tm);
                }

                // The messages are committed in their own SaveChanges after the documents.
                dcContext.SaveChanges();

                        // Personenstammdaten

                        if (om.teilnehmerdaten != null)
                        {
                    // The library's static country table is cleared and refilled from every
                    // country that has a code, mapping code to short name. This happens only when
                    // the reply holds participant data.
                    Raldero.bamf.inge.Data.Staat.States.Clear();
                    foreach (var c in Enumerations.Listings.Länder.Where(x => x.InGeCode != null).ToList())
                    {
                        Raldero.bamf.inge.Data.Staat.States.Add((int)c.InGeCode!, c.Kurzname!);
                    }
                        }

                // The reply goes back to the dispatcher callback in wizard_SelectedPageChanging.
                return om;
            }
        }
    }
}
