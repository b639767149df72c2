/*
 * Drives a WPF payment wizard with three jobs: building a SEPA credit transfer or direct debit
 * file from open invoices or AGH settlement payouts, importing SWIFT MT940 statements as account
 * movements, and importing pain.001/pain.008 files as bank transaction orders. Page events carry
 * the control flow. SelectedPageChanging swaps the generic options page for a mode-specific one.
 * SelectedPageChanged loads accounts, validates the chosen account and starts background work
 * through ThreadHelper.BeginAsyncThenDispatcher; its UI callbacks test for an exception result,
 * report it and navigate back. The view model from the window resources is the shared state and is
 * handed to each worker as its parameter. The static IntegrateNewMovements overloads match
 * incoming movements against stored rows of the same account and date range, update the rows they
 * match and insert the rest with a per-day running number.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting;
using Raldero.Types.Enums;
using Priletra.cash.fints;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Galvira.Sepa;
using Galvira.Swift;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für SepaWizard.xaml
    /// </summary>
    public partial class SepaWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Assigned once in the constructor from the XAML resource "ViewModel". The same instance
        /// is given to the wizard control, read by the page handlers and passed as the parameter
        /// object to every background worker.
        /// </summary>
        private readonly SepaWizardViewModel ViewModel;
        
        /// <summary>
        /// Both other constructors chain here through this(), so the event handlers are attached
        /// before those constructors set mode, source or options. The handlers only read those
        /// values later, when the wizard loads or changes page.
        /// </summary>
        public SepaWizardWindow()
        {
            InitializeComponent();
            // The application's main window becomes the owner, so this window stays tied to it.
            this.Owner = MainModule.GetMainWindow();
            // Changing runs before a page is selected and may swap the target page. Changed runs
            // afterwards and does the loading and validation for the page actually shown.
            this.wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            this.wizard.SelectedPageChanged += wizard_SelectedPageChanged;
            this.wizard.Loaded += OnWizLoaded;
            // The resource only exists after InitializeComponent has run, so this lookup must come
            // after it. The cast throws if the resource has another type.
            this.ViewModel = (SepaWizardViewModel)this.FindResource("ViewModel");
            // These back-references let the view model drive wizard navigation and reach the
            // window.
            this.ViewModel.ParentWizard = this.wizard;
            this.ViewModel.Parent = this;
        }

        /// <summary>
        /// Source is set by a chained constructor after this() returns, so it can only be read
        /// reliably once the wizard has loaded. For AGH settlements the wizard then starts directly
        /// on the AGH start page instead of its first page.
        /// </summary>
        private void OnWizLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any other source keeps the wizard's default first page.
            if (ViewModel.Source == SepaWizardSources.AghAbrechnungen)
            {
                wizard.NavigationController.SetPage(this.AghStartPage);
            }
        }

        /// <summary>
        /// Wird verwendet, um aus Anweisungen heraus eine SEPA-Datei (PAIN.001) zu erstellen.
        /// </summary>
        public SepaWizardWindow(Content.Auftrag.Agh.AghAbrechnungViewModel Abrechnung) : this()
        {
            // A settlement always produces a credit transfer, because the payouts go out from the
            // selected account.
            ViewModel.Modus = SepaWizardModi.Überweisung;
            ViewModel.AghAbrechnung = Abrechnung;
            ViewModel.Source = SepaWizardSources.AghAbrechnungen;
        }

        /// <summary>
        /// Wird verwendet, um aus Anweisungen heraus eine SEPA-Datei (PAIN.00x) zu erstellen.
        /// </summary>
        public SepaWizardWindow(SepaWizardOptionen Optionen) : this()
        {            
            // Only the options object is replaced here. Mode and source stay whatever the view
            // model already holds.
            ViewModel.Optionen = Optionen;
        }

        /// <summary>
        /// Every wizard step passes through this handler. Each branch checks what its page needs.
        /// On failure it shows a message and calls NavigateBackward, so the user lands back on the
        /// previous page with no partial work left running.
        /// </summary>
        private void wizard_SelectedPageChanged(object sender, Raldero.Components.Wizard.WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel == null) { return; }

            // Bitmask test: the handler only acts on real forward or backward steps. Selections
            // made without either flag are ignored.
            if ((e.SelectionFlags & (Raldero.Components.Wizard.WizardPageSelectionFlags.ForwardProgress | Raldero.Components.Wizard.WizardPageSelectionFlags.BackwardProgress)) != 0)
            {
                // Bankverbindungen für die Auswahl in den Optionen holen.
                if (e.NewSelectedPage == this.OptionsPage || e.NewSelectedPage == this.UmsatzOptionsPage || e.NewSelectedPage == this.ZahlungsimportOptionsPage || e.NewSelectedPage == this.AghOptionsPage)
                {
                    // A new data context is created for this lookup and disposed at the end of the
                    // using block.
                    using (var ctx = ConnectionManager.NewDataContext())
                    {
                        int ActMandantID = IdentityManager.ClientId;
                        // Keeps the current client's non-deleted accounts that have an account
                        // number, IBAN and SWIFT code, ordered by account number. Accounts missing
                        // any of the three never appear in the selection.
                        var x = ctx.Bankverbindungen.Where(x => x.FirmaID == ActMandantID == true &
                            x.TechDaten.Geloescht == false &
                            string.IsNullOrEmpty(x.Konto.Nummer) == false &
                            string.IsNullOrEmpty(x.Konto.IBAN) == false &
                            string.IsNullOrEmpty(x.Konto.SWIFT) == false).OrderBy(x => x.Konto.Nummer).ToArray();

                        // The list is rebuilt on every visit to an options page, so going back and
                        // forth does not duplicate entries.
                        ViewModel.Optionen.Bankverbindungen.Clear();
                        // Every account is listed. The usage check below only decides which one is
                        // preselected.
                        foreach (var account in x)
                        {
                            ViewModel.Optionen.Bankverbindungen.Add(new SepaWizardBankverbindung(account));

                            // Accounts without a usage type are listed but never preselected by
                            // this loop.
                            if (account.NutzungsartID != null)
                            {
                                var Nutzungsart = (BankverbindungNutzungsart)account.NutzungsartID.Value;
                                // Maps the mode to the required usage flag. Lastschrift needs the
                                // Lastschrift flag, Überweisung the Überweisung flag, Umsatzimport
                                // the Onlinebanking flag, and Zahlungsimport either Onlinebanking
                                // or Überweisung. For example, an account flagged only Überweisung
                                // matches in Überweisung and Zahlungsimport mode.
                                bool Passend = (ViewModel.Modus == SepaWizardModi.Lastschrift && Nutzungsart.HasFlag(BankverbindungNutzungsart.Lastschrift)) ||
                                    (ViewModel.Modus == SepaWizardModi.Überweisung && Nutzungsart.HasFlag(BankverbindungNutzungsart.Überweisung)) ||
                                    (ViewModel.Modus == SepaWizardModi.Umsatzimport && Nutzungsart.HasFlag(BankverbindungNutzungsart.Onlinebanking)) ||
                                    (ViewModel.Modus == SepaWizardModi.Zahlungsimport && (Nutzungsart.HasFlag(BankverbindungNutzungsart.Onlinebanking) || Nutzungsart.HasFlag(BankverbindungNutzungsart.Überweisung)));

                                if (Passend == false)
                                {
                                    continue;
                                }

                                // Last() is the account just added. The loop keeps running, so the
                                // last matching account in account-number order wins. With
                                // matching accounts 100 and 200, account 200 ends up selected.
                                ViewModel.Optionen.SelectedBankverbindung = ViewModel.Optionen.Bankverbindungen.Last();
                            }
                        }

                        // Without any usable account no payment order can be built, so the user is
                        // sent back.
                        if (ViewModel.Optionen.Bankverbindungen.Count == 0)
                        {
                            Msg.Show("Zahlungsverkehr-Assistent", "Fehlende Bankverbindungen", "Beim aktuellen Mandanten wurden keine Bankverbindungen hinterlegt. Aus diesem Grund können keine Zahlungsaufträge erstellt werden.", MsgButtons.OK, MsgIcons.Error);
                            this.wizard.NavigationController.NavigateBackward();
                            return;
                        }

                        // Falls back to the first listed account when no account matched the mode
                        // and none is selected yet.
                        if (ViewModel.Optionen.SelectedBankverbindung == null)
                        {
                            ViewModel.Optionen.SelectedBankverbindung = ViewModel.Optionen.Bankverbindungen.First();
                        }
                    }
                }
                else if (e.NewSelectedPage == this.RechnungenPage || e.NewSelectedPage == this.AghAbrechnungenPage)
                {
                    // The options page can be left without a selection, so this check stops the
                    // user here.
                    if (ViewModel.Optionen.SelectedBankverbindung == null)
                    {
                        Msg.Show("SEPA-Assistent", "Fehlende Bankverbindung", "Wählen Sie eine Bankverbindung aus, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Error);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    try
                    {
                        // The value is only built for validation. Capture or the constructor
                        // throwing counts as an invalid IBAN, and the object itself is discarded.
                        SepaIBAN x1 = new SepaIBAN(SepaIBAN.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.IBAN));
                    }
                    catch (Exception)
                    {
                        Msg.Show("SEPA-Assistent", "Fehlerhafte IBAN", "Die zum gewählten Konto angegebene IBAN scheint ungültig zu sein. Korrigieren Sie die Angabe.", MsgButtons.OK, MsgIcons.Error);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    try
                    {
                        // Same validation for the BIC. Any exception counts as an invalid BIC.
                        SepaBIC x1 = new SepaBIC(SepaBIC.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.SWIFT));
                    }
                    catch (Exception)
                    {
                        Msg.Show("SEPA-Assistent", "Fehlerhafte BIC", "Die zum gewählten Konto angegebene BIC scheint ungültig zu sein. Korrigieren Sie die Angabe.", MsgButtons.OK, MsgIcons.Error);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    try
                    {
                        // The creditor ID is only checked in direct debit mode. In transfer mode
                        // it is never looked at.
                        if (ViewModel.Modus == SepaWizardModi.Lastschrift)
                        {
                            // A missing creditor ID is a soft error. Answering Yes continues,
                            // answering No goes back.
                            if (string.IsNullOrWhiteSpace(ViewModel.Optionen.SelectedBankverbindung.Konto.GläubigerID) == true)
                            {
                                if (Msg.Show("SEPA-Assistent", "Fehlende Gläubiger-Id", "Beim gewählten Konto wurde keine Gläubiger-Id hinterlegt.<br />Sie können diese Meldung ignorieren, sofern Sie keine Lastschriften, sondern nur Überweisungen generieren wollen. Anderenfalls sollten Sie dies korrigieren.", MsgButtons.YesNo, MsgIcons.Error) == MsgResult.No)
                                {
                                    this.wizard.NavigationController.NavigateBackward();
                                    return;
                                }
                            }

                            // Throws for an unusable creditor ID. The catch below turns that into
                            // the same Yes/No question.
                            SepaCreditorID.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.GläubigerID);
                        }
                    }
                    catch (Exception)
                    {
                        // Yes continues with the invalid ID. GenerateFiles will later fail on it
                        // when it builds direct debit lines.
                        if (Msg.Show("SEPA-Assistent", "Fehlerhafte Gläubiger-Id", "Die zum gewählten Konto angegebene Gläubiger-Id ist ungültig.<br />Sie können diese Meldung ignorieren, sofern Sie keine Lastschriften, sondern nur Überweisungen generieren wollen. Anderenfalls sollten Sie dies korrigieren.", MsgButtons.YesNo, MsgIcons.Error) == MsgResult.No)
                        {
                            this.wizard.NavigationController.NavigateBackward();
                            return;
                        }
                    }

                    // Cleared before the asynchronous load, so stale entries disappear right away.
                    // The new entries are added on the UI thread in the callback.
                    ViewModel.Rechnungen.Clear();
                    if (e.NewSelectedPage == this.RechnungenPage)
                    {
                        // LoadRechnungen runs on a worker thread with the view model as its
                        // parameter. The second delegate receives its return value, or an
                        // exception, on the dispatcher thread.
                        Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(
                            (x) => { return LoadRechnungen(x); },
                            (Result) =>
                            {
                                // A load failure is reported with the exception attached and sends
                                // the wizard back one page.
                                if (Result is Exception)
                                {
                                    Msg.Show("SEPA-Assistent", Priletra.life.Resources.Strings.TopError, "Beim Abrufen der Vorgänge ist ein Fehler aufgetreten. Die Fehleranalyse gibt genauere Informationen dazu.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                    this.wizard.NavigationController.NavigateBackward();
                                    return;
                                }

                                // The result is added entry by entry into the existing observable
                                // collection, so bindings to it stay intact.
                                foreach (var rechnung in (IEnumerable<SepaWizardRechnung>)Result)
                                {
                                    ViewModel.Rechnungen.Add(rechnung);
                                }
                            }, ViewModel);
                        // Returning here ends the handler; the collection fills when the
                        // background load completes.
                        return;
                    }
                    else if (e.NewSelectedPage == this.AghAbrechnungenPage)
                    {
                        // Same pattern as for invoices, but the entries come from the settlement
                        // held in the view model.
                        Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(
                            (x) => { return LoadAghAbrechnungen(x); },
                            (Result) =>
                            {
                                // As in the invoice branch, an exception result is reported and
                                // the wizard goes back.
                                if (Result is Exception)
                                {
                                    Msg.Show("SEPA-Assistent", Priletra.life.Resources.Strings.TopError, "Beim Abrufen der Vorgänge ist ein Fehler aufgetreten. Die Fehleranalyse gibt genauere Informationen dazu.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                    this.wizard.NavigationController.NavigateBackward();
                                    return;
                                }

                                foreach (var rechnung in (IEnumerable<SepaWizardRechnung>)Result)
                                {
                                    ViewModel.Rechnungen.Add(rechnung);
                                }
                            }, ViewModel);
                        return;
                    }
                }
                else if (e.NewSelectedPage == this.GeneratePage)
                {
                    // Generation needs at least one selected entry. Entries loaded with a
                    // NotSelectedInfo start unselected.
                    if (ViewModel.Rechnungen.Where(x => x.IsSelected == true).Any() == false)
                    {
                        // Keine Rechnung zur Abwicklung ausgewählt.
                        Msg.Show("SEPA-Assistent", "Fehlende Daten", "Es sind keine Vorgänge vorhanden, um Zahlungsdaten zu generieren.", MsgButtons.OK, MsgIcons.Error);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    // The busy state is set here and cleared first thing in the callback, so it
                    // ends on success and on failure.
                    ViewModel.ResumeBusy();
                    if (ViewModel.Source == SepaWizardSources.AghAbrechnungen)
                    {
                        // Settlement payouts cannot be stored as payments, so the option is
                        // switched off and its control hidden.
                        ViewModel.ZahlungenSpeichern = false;
                        ViewModel.ZahlungenSpeichernVisibility = System.Windows.Visibility.Hidden;
                    }

                    // GenerateFiles runs on a worker thread. Its list of name/stream pairs becomes
                    // the view model's SepaStreams.
                    Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(
                        (x) => { return GenerateFiles(x); },
                        (Result) =>
                        {
                            ViewModel.ClearBusy();
                            // Any exception during generation, including an invalid transaction or
                            // a bad creditor ID, ends up here.
                            if (Result is Exception)
                            {
                                Msg.Show("SEPA-Assistent", "Generierung fehlgeschlagen", "Die Zahlungsaufträge konnten nicht erstellt werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                this.wizard.NavigationController.NavigateBackward();
                                return;
                            }

                            // The null case is reported separately from a reported exception. The
                            // cast of null to Exception just passes no exception to the dialog.
                            if (Result == null)
                            {
                                Msg.Show("SEPA-Assistent", "Generierung fehlgeschlagen", "Die Zahlungsaufträge konnten nicht erstellt werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                this.wizard.NavigationController.NavigateBackward();
                                return;
                            }

                            // SepaStreams holds the generated files for the following pages.
                            // InvalidateRequerySuggested makes command buttons re-evaluate
                            // CanExecute now that files exist.
                            ViewModel.SepaStreams = (List<Tuple<string, System.IO.Stream>>)Result;
                            CommandManager.InvalidateRequerySuggested();
                        }, ViewModel);
                    return;
                }
                else if (e.NewSelectedPage == this.SaveSwiftPage)
                {
                    // The SWIFT import only runs when statement files have been loaded into
                    // SepaStreams before this page.
                    if (ViewModel.SepaStreams == null || !ViewModel.SepaStreams.Any())
                    {
                        // Keine Datei zur Abwicklung ausgewählt.
                        Msg.Show("SWIFT-Assistent", "Fehlende Daten", "Es sind keine Dateien geladen, um in Umsatzdaten konvertiert werden zu können.", MsgButtons.OK, MsgIcons.Error);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    ViewModel.ResumeBusy();

                    // ImportSwiftFiles parses and stores the statements on a worker thread.
                    Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(
                        (Parameter) => { return ImportSwiftFiles(Parameter); },
                        (Result) =>
                        {
                            ViewModel.ClearBusy();
                            if (Result is Exception)
                            {
                                Msg.Show("SWIFT-Assistent", "Import fehlgeschlagen", "Die Daten konnten nicht importiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                this.wizard.NavigationController.NavigateBackward();
                                return;
                            }

                            if (Result == null)
                            {
                                Msg.Show("SWIFT-Assistent", "Import fehlgeschlagen", "Die Daten konnten nicht importiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                                this.wizard.NavigationController.NavigateBackward();
                                return;
                            }

                            // Reads the three-slot array built by ImportSwiftFiles: [0] new rows,
                            // [1] matched and updated rows, [2] messages for files that did not
                            // fit the account.
                            ViewModel.ImportedEntries = Convert.ToInt32(((object[])Result)[0]);
                            ViewModel.CorrectedEntries = Convert.ToInt32(((object[])Result)[1]);
                            ViewModel.ExceptedFiles = (List<string>)((object[])Result)[2];

                            // Next stays disabled until an import has finished successfully.
                            this.SaveSwiftPage.NextButtonEnabled = true;
                        }, ViewModel);
                    return;
                }
                else if (e.NewSelectedPage == this.ZahlungsimportPage)
                {
                    // The payment import has its own method so it can also be started from outside
                    // this handler.
                    ImportSepaFilesAsync();
                }
            }
        }

        /// <summary>
        /// Starts ImportSepaFiles in the background and shows its outcome. EndAction runs only
        /// after a successful import; failures return earlier. The method is internal so other
        /// wizard code can trigger the import and react when it ends.
        /// </summary>
        internal void ImportSepaFilesAsync(Action EndAction = null)
        {
            ViewModel.ResumeBusy();

            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(
                (Parameter) => { return ImportSepaFiles(Parameter); },
                (Result) =>
                {
                    ViewModel.ClearBusy();

                    // ArgumentException must be tested before Exception, because it is also an
                    // Exception. ImportSepaFiles throws it with a user-readable text, which is
                    // shown as is. Every other exception gets the generic message.
                    if (Result is ArgumentException)
                    {
                        Msg.Show("SEPA-Assistent", "Import fehlgeschlagen", ((Exception)Result).Message, MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    if (Result is Exception)
                    {
                        Msg.Show("SEPA-Assistent", "Import fehlgeschlagen", "Die Daten konnten nicht importiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    if (Result == null)
                    {
                        Msg.Show("SEPA-Assistent", "Import fehlgeschlagen", "Die Daten konnten nicht importiert werden. Es wurde kein Fehler gemeldet. Wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Reportable, MsgResult.None, (Exception)Result);
                        this.wizard.NavigationController.NavigateBackward();
                        return;
                    }

                    // ImportSepaFiles wraps its single SepaIntegrateResult in an object array, so
                    // slot 0 is unwrapped here.
                    var x = (SepaIntegrateResult)(((object[])Result)[0]);

                    // The totals cover all imported files together, because ImportSepaFiles counts
                    // into one result object.
                    ViewModel.ImportetCreditAmmount = x.ImportetCreditAmmount;
                    ViewModel.ImportetCreditTransferOrders = x.ImportetCreditTransferOrders;
                    ViewModel.ImportetDebitAmmount = x.ImportetDebitAmmount;
                    ViewModel.ImportetDebitTransferOrders = x.ImportetDebitTransferOrders;
                    ViewModel.ExceptedFiles = x.ExceptedFiles;

                    // Enables Next only once the import has finished successfully.
                    this.ZahlungsimportPage.NextButtonEnabled = true;
                    if (EndAction != null) { EndAction.Invoke(); }
                }, ViewModel);
        }

        /// <summary>
        /// Reads each loaded stream as MT940 messages (the 940 argument) into the selected account.
        /// The stream's name from the tuple serves as the source label in messages. The value
        /// returned by the last IntegrateNewMovements call is what gets reported.
        /// </summary>
        private object[] ImportSwiftFiles(object Parameter)
        {
            var ViewModel = (SepaWizardViewModel)Parameter;
            var Result = new SwiftIntegrateResult();

            // DbEntry is the database entity wrapped by the wizard's account item.
            // IntegrateNewMovements compares its IBAN, BIC, bank code and number with each
            // statement.
            var SelectedBankverbindung = ViewModel.Optionen.SelectedBankverbindung.DbEntry;
            foreach (var x in ViewModel.SepaStreams)
            {
                // The messages are parsed before the stream is closed on the next lines.
                var Statements = Swift9xxBase.ReadAllMessages(x.Item2, 940);
                var ImportSource = x.Item1;
                // Closing and disposing happens right after parsing, so these streams cannot be
                // read a second time.
                x.Item2.Close();
                x.Item2.Dispose();
                // Result is replaced on each pass, so after the loop it holds the last stream's
                // figures.
                Result = SepaWizardWindow.IntegrateNewMovements(Statements, SelectedBankverbindung, ImportSource);
            }

            return new object[] { Result.ImportetEntries, Result.CorrectedEntries, Result.ExceptedFiles };
        }

        /// <summary>
        /// Imports each loaded pain file as bank transaction records. pain.001 creates credit
        /// transfer records, pain.008 direct debit records. Recognised status and account report
        /// types are skipped, and other types throw. One data context serves all files. Counters
        /// accumulate in a single SepaIntegrateResult, which is returned wrapped in an object
        /// array.
        /// </summary>
        private object[] ImportSepaFiles(object Parameter)
        {
            var ViewModel = (SepaWizardViewModel)Parameter;
            var Result = new SepaIntegrateResult();

            // The selected account is only used when automatic account detection is switched off.
            var SelectedBankverbindung = ViewModel.Optionen.SelectedBankverbindung.DbEntry;

            using (var ctx = ConnectionManager.NewDataContext())
            {
                foreach (var x in ViewModel.SepaStreams)
                {
                    // Rewinds first. Streams written by GenerateFiles are left positioned at their
                    // end.
                    x.Item2.Position = 0;

                    // SEPA-Dokument formulieren.
                    var Doc = SepaDocument.NewDocument(x.Item2);
                    var ImportSource = x.Item1;
                    // Generated files carry an empty name, so they get this fixed label in the
                    // record remarks.
                    if (string.IsNullOrWhiteSpace(ImportSource) == true)
                    {
                        ImportSource = "SEPA-Assistent";
                    }

                    // The stream is no longer needed after parsing. The raw XML for collective
                    // orders is rewritten from Doc further down.
                    x.Item2.Close();
                    x.Item2.Dispose();

                    // The message type decides the handling. The pain.002 and camt cases do
                    // nothing and the file is skipped without error.
                    switch (Doc.MessageType)
                    {
                        case SepaMessageType.Pain001:
                            {
                                var Message = (SepaCreditTransferPaymentInitiation)Doc.Message;
                                // Only the first payment information block of the message is
                                // imported. Any further blocks are ignored.
                                var PaymentInformation = (SepaCreditTransferPaymentInformation)Message.PaymentInformations.First();

                                var DebitorIBAN = PaymentInformation.DebtorAccountIBAN.IBAN;
                                Bankverbindungen x1;

                                // Without auto-detection, the account chosen in the wizard is used
                                // as the debtor account.
                                if (!ViewModel.Optionen.KontoAutoErkennung)
                                {
                                    x1 = SelectedBankverbindung;
                                    if (x1 == null)
                                    {
                                        throw new ArgumentException("Es wurde keine Bankverbindung ausgewählt.", nameof(DebitorIBAN));
                                    }
                                }
                                else
                                {
                                    // With auto-detection, the debtor IBAN from the file must
                                    // belong to exactly one non-deleted account of the current
                                    // client. Two such accounts make SingleOrDefault throw an
                                    // InvalidOperationException, which is reported with the
                                    // generic message, not this one.
                                    x1 = ctx.Bankverbindungen.Where(x => x.FirmaID == IdentityManager.ClientId && x.Konto.IBAN == DebitorIBAN && x.TechDaten.Geloescht == false).SingleOrDefault();
                                    if (x1 == null)
                                    {
                                        // ArgumentException is used so ImportSepaFilesAsync shows
                                        // this text verbatim.
                                        throw new ArgumentException($"Die IBAN {DebitorIBAN}, die in diesem Zahlungsauftrag verwendet wird, gehört zu keinem Konto des aktuellen Mandanten.<br />Sie haben die automatische Erkennung des zu verwendenden Kontos aktiviert. Daher kann die Zahlung nicht importiert werden. Legen Sie das entsprechende Konto an oder deaktivieren Sie die automatische Erkennung und wählen Sie das zu verwendende Konto aus.", nameof(DebitorIBAN));
                                    }
                                }

                                // More than one transaction makes a collective parent record. With
                                // 3 transactions: one parent carrying ControlSum and the stored
                                // XML, plus three child records linked to it. With 1 transaction
                                // there is no parent and ParentBanktransaktion stays null.
                                bool CreateSammeltransfer = Message.NumberOfTransactions > 1;
                                Banktransaktionen x2 = null;

                                if (CreateSammeltransfer)
                                {
                                    x2 = new Banktransaktionen();
                                    // The parent's description uses the first transaction's
                                    // currency for the whole batch.
                                    var Currency = PaymentInformation.TransactionInformations.First().AmountCurrency;

                                    x2.MandantID = IdentityManager.ClientId;
                                    // Fixed order type value for the collective credit transfer
                                    // parent. The child records use 9.
                                    x2.Auftragstyp = 20;
                                    x2.BetragGesendet = new AmountType(Message.ControlSum);
                                    x2.Bezeichnung = $"Sammelüberweisung i.H.v. {Message.ControlSum} {Currency} vom Konto {PaymentInformation.DebtorAccountIBAN}";
                                    x2.Bemerkungen = $"Auftrag durch Importvorgang aus Quelle '{ImportSource}' erzeugt.";
                                    x2.DebitorBankverbindungID = x1.ID;
                                    x2.Status = 0;

                                    // Doc is written into memory and its bytes stored on the
                                    // parent, so the record keeps the complete pain document.
                                    using (var ms = new System.IO.MemoryStream())
                                    {
                                        Doc.WriteDocument(ms);
                                        ms.Position = 0;
                                        var b = new byte[ms.Length];
                                        ms.Read(b, 0, (int)ms.Length);
                                        x2.SepaXml = b;
                                    }

                                    ctx.Banktransaktionen.Add(x2);
                                }

                                // Each transaction becomes its own record under the shared parent,
                                // if there is one.
                                foreach (var Transaction in PaymentInformation.TransactionInformations)
                                {
                                    var CurrentTransaction = (SepaCreditTransferTransactionInformation)Transaction;

                                    // The counters run over all files of this call, not per file.
                                    Result.ImportetCreditTransferOrders++;
                                    Result.ImportetCreditAmmount += CurrentTransaction.Amount;

                                    var Credit = new Banktransaktionen();
                                    Credit.MandantID = IdentityManager.ClientId;
                                    Credit.Auftragstyp = 9;
                                    Credit.Bezeichnung = $"Überweisung i.H.v. {CurrentTransaction.Amount} an {CurrentTransaction.Creditor.Name} ({CurrentTransaction.CreditorAccountIBAN}) vom Konto {DebitorIBAN}";
                                    Credit.Kreditor = ConvertSepaPartyIdentification(CurrentTransaction.Creditor);
                                    // The creditor's account is looked up by IBAN among all
                                    // non-deleted accounts, with no client filter. It stays null
                                    // when none exists.
                                    Credit.KreditorBankverbindungID = ctx.Bankverbindungen.Where(x => x.Konto.IBAN == CurrentTransaction.CreditorAccountIBAN.IBAN && x.TechDaten.Geloescht == false).FirstOrDefault()?.ID;
                                    Credit.DebitorBankverbindungID = x1.ID;
                                    Credit.Bemerkungen = $"Auftrag durch Importvorgang aus Quelle '{ImportSource}' erzeugt.";
                                    Credit.BetragGesendet = new AmountType(CurrentTransaction.Amount, CurrentTransaction.AmountCurrency);
                                    Credit.Verwendungszweck = CurrentTransaction.RemittanceInformation;
                                    Credit.EndToEndId = CurrentTransaction.EndToEndId;
                                    Credit.Textschlüssel = CurrentTransaction.PurposeCode;
                                    Credit.Status = 0;
                                    // Assigning the navigation property lets SaveChanges insert
                                    // the parent first and set the child's key from it.
                                    Credit.ParentBanktransaktion = x2;

                                    ctx.Banktransaktionen.Add(Credit);
                                }

                                // Saves after each file. If a later file throws, files saved
                                // earlier remain stored.
                                ctx.SaveChanges();
                                break;
                            }
                        case SepaMessageType.Pain002:
                            break;
                        // Mirror of the pain.001 branch with the roles swapped. The resolved own
                        // account is the creditor and each transaction's debtor is the
                        // counterparty.
                        case SepaMessageType.Pain008:
                            {
                                var Message = (SepaDirectDebitPaymentInitiation)Doc.Message;
                                var PaymentInformation = (SepaDirectDebitPaymentInformation)Message.PaymentInformations.First();

                                var CreditorIBAN = PaymentInformation.CreditorAccountIBAN.IBAN;
                                Bankverbindungen x1;

                                if (!ViewModel.Optionen.KontoAutoErkennung)
                                {
                                    x1 = SelectedBankverbindung;
                                    if (x1 == null)
                                    {
                                        throw new ArgumentException("Es wurde keine Bankverbindung ausgewählt.", nameof(CreditorIBAN));
                                    }
                                }
                                else
                                {
                                    // Auto-detection here matches the creditor IBAN, again within
                                    // the current client's non-deleted accounts.
                                    x1 = ctx.Bankverbindungen.Where(x => x.FirmaID == IdentityManager.ClientId && x.Konto.IBAN == CreditorIBAN && x.TechDaten.Geloescht == false).SingleOrDefault();
                                    if (x1 == null)
                                    {
                                        throw new ArgumentException($"Die IBAN {CreditorIBAN}, die in diesem Lastschriftauftrag verwendet wird, gehört zu keinem Konto des aktuellen Mandanten.<br />Sie haben die automatische Erkennung des zu verwendenden Kontos aktiviert. Daher kann die Zahlung nicht importiert werden. Legen Sie das entsprechende Konto an oder deaktivieren Sie die automatische Erkennung und wählen Sie das zu verwendende Konto aus.", nameof(CreditorIBAN));
                                    }
                                }

                                bool CreateSammeltransfer = Message.NumberOfTransactions > 1;
                                Banktransaktionen x2 = null;

                                if (CreateSammeltransfer)
                                {
                                    x2 = new Banktransaktionen();
                                    var Currency = PaymentInformation.TransactionInformations.First().AmountCurrency;

                                    x2.MandantID = IdentityManager.ClientId;
                                    // Fixed order type value for the collective direct debit
                                    // parent. The children use 24.
                                    x2.Auftragstyp = 25;
                                    x2.BetragGesendet = new AmountType(Message.ControlSum);
                                    x2.Bezeichnung = $"Sammellastschrift i.H.v. {Message.ControlSum} {Currency} auf Konto {PaymentInformation.CreditorAccountIBAN}";
                                    x2.Bemerkungen = $"Auftrag durch Importvorgang aus Quelle '{ImportSource}' erzeugt.";
                                    x2.KreditorBankverbindungID = x1.ID;
                                    x2.Status = 0;

                                    using (var ms = new System.IO.MemoryStream())
                                    {
                                        Doc.WriteDocument(ms);
                                        ms.Position = 0;
                                        var b = new byte[ms.Length];
                                        ms.Read(b, 0, (int)ms.Length);
                                        x2.SepaXml = b;
                                    }

                                    ctx.Banktransaktionen.Add(x2);
                                }

                                foreach (var Transaction in PaymentInformation.TransactionInformations)
                                {
                                    var CurrentTransaction = (SepaDirectDebitTransactionInformation)Transaction;

                                    Result.ImportetDebitTransferOrders++;
                                    Result.ImportetDebitAmmount += CurrentTransaction.Amount;

                                    var Debit = new Banktransaktionen();
                                    Debit.MandantID = IdentityManager.ClientId;
                                    Debit.Auftragstyp = 24;
                                    Debit.Bezeichnung = $"Lastschrift i.H.v. {CurrentTransaction.Amount} von {CurrentTransaction.Debtor.Name} ({CurrentTransaction.DebtorAccountIBAN}) auf Konto {CreditorIBAN}";
                                    Debit.Debitor = ConvertSepaPartyIdentification(CurrentTransaction.Debtor);
                                    // Counterparty account found by the debtor IBAN, null if
                                    // unknown.
                                    Debit.DebitorBankverbindungID = ctx.Bankverbindungen.Where(x => x.Konto.IBAN == CurrentTransaction.DebtorAccountIBAN.IBAN && x.TechDaten.Geloescht == false).FirstOrDefault()?.ID;
                                    Debit.KreditorBankverbindungID = x1.ID;
                                    Debit.Bemerkungen = $"Auftrag durch Importvorgang aus Quelle '{ImportSource}' erzeugt.";
                                    Debit.BetragGesendet = new AmountType(CurrentTransaction.Amount, CurrentTransaction.AmountCurrency);
                                    Debit.Verwendungszweck = CurrentTransaction.RemittanceInformation;
                                    Debit.EndToEndId = CurrentTransaction.EndToEndId;
                                    Debit.Textschlüssel = CurrentTransaction.PurposeCode;
                                    Debit.Status = 0;
                                    Debit.ParentBanktransaktion = x2;

                                    ctx.Banktransaktionen.Add(Debit);
                                }

                                ctx.SaveChanges();

                                break;
                            }
                        // Recognised account report types are accepted and skipped without
                        // creating records.
                        case SepaMessageType.Camt052: { break; }
                        case SepaMessageType.Camt053: { break; }
                        case SepaMessageType.Camt054: { break; }
                        default:
                            // Unknown message types abort the whole import. Files handled earlier
                            // in the loop are already saved.
                            throw new Exception($"Die Datei '{ImportSource}' kann nicht importiert werden. Das Format oder der Nachrichtentyp werden nicht unterstützt. MessageType: {Doc.MessageType.ToString()}");
                    }
                }
            }

            // Wrapped in an array so the callback can unwrap slot 0.
            return new object[] { Result };
        }

        /// <summary>
        /// Copies a parsed SEPA party into the stored value type. Optional parts (BIC and the
        /// other-identification block) use null propagation, so absent parts become null fields.
        /// </summary>
        private Priletra.life.data.ValueTypeClasses.SepaPartyIdentification ConvertSepaPartyIdentification(Galvira.Sepa.SepaPartyIdentification SepaParty)
        {
            return new Priletra.life.data.ValueTypeClasses.SepaPartyIdentification()
            {
                Name = SepaParty.Name,
                BIC = SepaParty.BIC?.BIC,
                CreditorSchemeIdentification = SepaParty.CreditorSchemeIdentification,
                EBICSPartnerId = SepaParty.EBICSPartnerId,
                OtherIdentification = SepaParty.OtherIdentification?.Identification,
                Issuer = SepaParty.OtherIdentification?.Issuer,
                SchemeNameCode = SepaParty.OtherIdentification?.SchemeNameCode,
                SchemeNameProprietary = SepaParty.OtherIdentification?.SchemeNameProprietary
            };
        }

        /// <summary>
        /// Merges MT940 statements into stored movement rows of one account. Each statement is
        /// checked against the account, and numbered statements already imported are skipped. Lines
        /// of unnumbered statements are matched to existing rows; matched rows are overwritten, the
        /// others are inserted with the next running number of their booking date. Every row also
        /// gets opening and closing balances worked out from the running sum of the lines.
        /// </summary>
        public static SwiftIntegrateResult IntegrateNewMovements(IEnumerable<Swift9xxBase> Statements, Bankverbindungen SelectedBankverbindung, string ImportSource)
        {            
            // An empty sequence returns null, which the callers receive instead of a result.
            if (Statements != null && !Statements.Any())
            {
                return null;
            }

            var Result = new SwiftIntegrateResult();

            // Alle Auszüge durchlaufen.
            using (var ctx = ConnectionManager.NewDataContext())
            {
                // Only statement messages are processed. Other 9xx message types are ignored.
                foreach (var Statement in Statements.OfType<SwiftStatement>())
                {
                    // Auszüge ohne Umsätze überspringen.
                    try
                    {
                        // Statements whose lines read as an empty list are skipped, and so are
                        // statements whose lines cannot be read at all.
                        if (Statement.StatementLines?.Count == 0)
                        {
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // Holds the highest running number per booking date: first seeded from stored
                    // rows, then raised for each new row. Two stored rows on a date make the next
                    // new row for that date number 3.
                    var ImportedCount = new System.Collections.Generic.Dictionary<DateTime, int>();

                    // Anfangssaldo vormerken.
                    decimal ActualAmount = Statement.OpeningBalance.DecValue;

                    // Liste mit neu zu importierenden Umsätzen dieses Auszugs.
                    var Import = new List<BankverbindungenUmsätze>();

                    // Nur die Statements der aktuell ausgewählten Bankverbindung verwenden.
                    // Gibt es eine IBAN, vergleichen wir die mit der IBAN der Bankverbindung. Zusätzlich der SWIFT-Code.
                    if (Statement.AccountBIC != SelectedBankverbindung.Konto.SWIFT || Statement.AccountIBAN != SelectedBankverbindung.Konto.IBAN)
                    {
                        // Wenn die IBAN nicht zusammen kommt, dann ist das Statement vielleicht mit anderen Kontokennungen ausgewiesen.
                        if (Statement.AccountBankCode != SelectedBankverbindung.Konto.Bankleitzahl || !(long.TryParse(Statement.AccountNumber, out long a) && long.TryParse(SelectedBankverbindung.Konto.Nummer, out long b) && a == b))
                        {
                            // On a mismatch the method returns at once. Later statements are not
                            // processed, while statements saved earlier in the loop stay saved.
                            Result.ExceptedFiles.Add("Datei '" + ImportSource + "': Umsätze gehören nicht zum gewählten Konto. Das korrekte Konto ist: " + Statement.AccountIdentification);
                            return Result;
                        }
                    }

                    // The existing rows loaded span from the first line's entry date to the last
                    // line's. Rows booked outside that window are not considered.
                    var StartDate = ((SwiftStatementLine)Statement.StatementLines[0]).EntryDate.ToDateTime();
                    var EndDate = ((SwiftStatementLine)Statement.StatementLines[Statement.StatementLines.Count - 1]).EntryDate.ToDateTime();

                    // Bestehende Datensätze für den Zeitraum laden.
                    var TempList = (from x in ctx.BankverbindungenUmsätze where x.BankverbindungID == SelectedBankverbindung.ID && x.TechDaten.Geloescht == false && x.Umsatz.Buchungsdatum >= StartDate && x.Umsatz.Buchungsdatum <= EndDate orderby x.ID select x).ToList();
                    foreach (var x in TempList)
                    {
                        if (ImportedCount.ContainsKey(x.Umsatz.Buchungsdatum.Value) == true)
                        {
                            ImportedCount[x.Umsatz.Buchungsdatum.Value]++;
                        }
                        else
                        {
                            ImportedCount.Add(x.Umsatz.Buchungsdatum.Value, 1);
                        }
                    }

                    // Sind schon Datensätze zu diesem Auszug in der Datenbank enthalten, den Auszug überspringen.
                    if (Statement.StatementNumber != 0 && TempList.Any(x => x.Auszugsnummer == Statement.StatementNumber && x.Blattnummer == Statement.SequenceNumber && x.AuszugJahr == Statement.OpeningBalance.Date.ToDateTime().Year) == true)
                    {
                        continue;
                    }

                    // Bereits zugeordnete Umsätze.
                    var TempRecords = new List<BankverbindungenUmsätze>();

                    foreach (SwiftStatementLine Line in Statement.StatementLines)
                    {
                        // A debit/credit mark containing C gives "H", anything else "S", and a
                        // mark containing R flags a reversal. "RC" gives "H" with storno set; "D"
                        // gives "S" without.
                        var SH = Line.DebitCreditMark.Contains("C") ? "H" : "S";
                        var Storno = Line.DebitCreditMark.Contains("R") ? true : false;
                        var Verwendungszweck = Priletra.cash.fints.Helper.GetPurposeText(Line);

                        // Bei Auszügen ohne Auszugsnummer bestehende Umsätze anhand ihrer Merkmale wiederfinden.
                        var Candidates = new List<BankverbindungenUmsätze>();
                        // Only unnumbered statements search for existing rows. A numbered
                        // statement reaching this point was not imported before, so each of its
                        // lines becomes a new row.
                        if (Statement.StatementNumber == 0)
                        {
                            // Rows already matched or created earlier in this statement are excluded, so two
                            // identical lines map to two different stored rows instead of both
                            // mapping to the first.
                            Candidates = TempList.Except(TempRecords).Where(x =>
                                         x.Valuta == Line.ValueDate.ToDateTime() &&
                                         x.Umsatz.Buchungsdatum == Line.EntryDate.ToDateTime() &&
                                         x.Umsatz.Betrag == Line.Value && x.Umsatz.SH == SH &&
                                         x.UmsatzIstStorno == Storno &&                                                                           
                                         x.GeschäftsvorfallCode == Convert.ToInt32(Line.ZkaTranCode) &&
                                         x.Primanotennummer == Line.PrimaNotaNo &&
                                         (x.Verwendungszweck == Verwendungszweck || x.Verwendungszweck == Priletra.cash.fints.Helper.GetPreviousPurposeText(Line)) &&
                                         x.AuftraggeberBankkennung == Line.PayeePayerBankCode &&
                                         x.AuftraggeberKontonummer == Line.PayeePayerAcctNo &&
                                         x.EndToEndId == Line.EndToEndId).ToList();
                        }

                        BankverbindungenUmsätze x;

                        // No match: a new row is created with the next running number for its
                        // entry date and recorded in TempList and TempRecords, so no later line
                        // can match it.
                        if (Candidates.Count == 0)
                        {
                            x = new BankverbindungenUmsätze() { BankverbindungID = SelectedBankverbindung.ID };
                            if (ImportedCount.ContainsKey(Line.EntryDate.ToDateTime()) == true)
                            {
                                ImportedCount[Line.EntryDate.ToDateTime()]++;
                            }
                            else
                            {
                                ImportedCount.Add(Line.EntryDate.ToDateTime(), 1);
                            }

                            x.Tageslaufnummer = ImportedCount[Line.EntryDate.ToDateTime()];
                            TempList.Add(x);
                            TempRecords.Add(x);
                            Import.Add(x);
                            Result.ImportetEntries++;
                        }
                        else if (Candidates.Count == 1)
                        {                            
                            x = Candidates[0];
                            Result.CorrectedEntries++;
                            TempRecords.Add(x);
                        }
                        else
                        {
                            // Several matches are narrowed to those whose purpose text equals the
                            // current format. Candidates matched only through the previous purpose
                            // format drop out here.
                            var Reduced = Candidates.Where(x => x.Verwendungszweck == Verwendungszweck).ToArray();

                            // If the narrowing does not leave exactly one row, the line is skipped
                            // entirely: no row is written and ActualAmount is not advanced for it.
                            if (Reduced.Length != 1)
                            {
                                continue;
                            }

                            x = Reduced[0];
                            Result.CorrectedEntries++;
                            TempRecords.Add(x);
                        }

                        // Schon mal vor-mappen.
                        // BEG-Teil
                        x.Auftragsreferenz = string.IsNullOrEmpty(Statement.TransactionReference) ? "" : Statement.TransactionReference;
                        x.Bezugsreferenz = Statement.RelatedReference;
                        x.Kontobezeichnung = Statement.AccountIdentification;
                        // Statement 12, sheet 1 gives "12/1". An unnumbered statement gives "0".
                        x.AuszugsnummerORG = Statement.StatementNumber == 0 ? "0" : $"{Statement.StatementNumber}/{Statement.SequenceNumber}";
                        x.Auszugsnummer = Statement.StatementNumber;
                        x.Blattnummer = Statement.SequenceNumber;
                        // The statement year comes from the opening balance date. The duplicate
                        // check above compares against it.
                        x.AuszugJahr = Statement.OpeningBalance.Date.ToDateTime().Year;
                        x.Valuta = Line.ValueDate.ToDateTime();

                        // Anfangssaldo immer übertragen, um bei Vollständigkeit im Umsatzauszug abzugleichen.
                        if (Statement.OpeningBalance != null)
                        {
                            x.Anfangssaldo = new SaldoType();

                            if (Line == Statement.StatementLines[0])
                            {
                                x.Anfangssaldo.Buchungsdatum = Statement.OpeningBalance.Date.ToDateTime();
                                x.Anfangssaldo.Betrag = Statement.OpeningBalance.Amount;
                                x.Anfangssaldo.SH = Statement.OpeningBalance.DebitCreditFlag.ToString() == "C" ? "H" : "S";
                                ActualAmount = Statement.OpeningBalance.DecValue;
                            }
                            else
                            {
                                x.Anfangssaldo.Buchungsdatum = Line.EntryDate.ToDateTime();
                                x.Anfangssaldo.Betrag = Math.Abs(ActualAmount);
                                // The sign of the running sum picks "H" for zero or positive and
                                // "S" for negative. The amount is stored without sign.
                                x.Anfangssaldo.SH = ActualAmount >= decimal.Zero ? "H" : "S";
                            }

                            x.Anfangssaldo.Währung = Statement.OpeningBalance.Currency;
                        }

                        // Umsatz
                        x.Umsatz = new SaldoType()
                        {
                            Buchungsdatum = Line.EntryDate.ToDateTime(),
                            Betrag = Line.Value,
                            SH = SH,
                            Währung = Line.Currency
                        };

                        // Umsatzbeträge aufsummieren
                        ActualAmount += Line.DecValue;

                        // Zeilenbezogen
                        x.Buchungsschlüssel = Line.TranTypeIdCode;
                        x.Buchungstext = Priletra.cash.fints.Helper.GetEntryText(Line);
                        // Two entry texts from the helper are replaced with fixed forms: exactly
                        // "berweisung", and any text starting with "R" and ending in "belastung".
                        if (x.Buchungstext == "berweisung")
                        {
                            x.Buchungstext = "Überweisung";
                        }
                        else if (x.Buchungstext.EndsWith("belastung") && x.Buchungstext.StartsWith("R"))
                        {
                            x.Buchungstext = "Rückbelastung";
                        }
                        x.UmsatzIstStorno = Storno;
                        x.Verwendungszweck = Verwendungszweck;
                        x.Referenz = Line.OwnerRef;
                        x.Bankreferenz = Line.BankRef;
                        // A transaction code that is not numeric is stored as null.
                        x.GeschäftsvorfallCode = int.TryParse(Line.ZkaTranCode, out int ZkaTranCode) == false ?  null : ZkaTranCode;
                        x.Primanotennummer = Line.PrimaNotaNo;
                        x.Textschlüsselergänzung = Line.TextKeyExt;
                        x.AuftraggeberBankkennung = Line.PayeePayerBankCode;
                        x.AuftraggeberKontonummer = Line.PayeePayerAcctNo;
                        x.AuftraggeberName = Line.PayeePayerName;
                        // The SEPA fields pass through TrimString with limits 35, 16, 34 and 200
                        // before they are stored.
                        x.CreditorId = Line.CreditorId.TrimString(35);
                        x.EndToEndId = Line.EndToEndId.TrimString(35);
                        x.IsDebit = Line.IsDebit;
                        x.IsReversal = Line.IsReversal;
                        x.MandateId = Line.MandateId.TrimString(35);
                        x.OwnerRef = Line.OwnerRef.TrimString(16);
                        x.SupplementaryDetails = Line.SupplementaryDetails.TrimString(34);
                        x.UltimateOriginatorName = Line.UltimateOriginatorName.TrimString(200);
                        x.UltimatePayeePayerName = Line.UltimatePayeePayerName.TrimString(200);

                        // Schlusssaldo immer anhängen, um bei Vollständigkeit im Umsatzauszug abzugleichen.
                        if (Statement.ClosingBalance != null)
                        {
                            x.Schlusssaldo = new SaldoType();

                            if (Line == Statement.StatementLines[Statement.StatementLines.Count - 1])
                            {
                                x.Schlusssaldo.Buchungsdatum = Statement.ClosingBalance.Date.ToDateTime();
                                x.Schlusssaldo.Betrag = Statement.ClosingBalance.Amount;
                                x.Schlusssaldo.SH = Statement.ClosingBalance.DebitCreditFlag.ToString() == "C" ? "H" : "S";
                            }
                            else
                            {
                                x.Schlusssaldo.Buchungsdatum = Statement.ClosingBalance.Date.ToDateTime();
                                x.Schlusssaldo.Betrag = Math.Abs(ActualAmount);
                                x.Schlusssaldo.SH = ActualAmount >= decimal.Zero ? "H" : "S";
                            }

                            x.Schlusssaldo.Währung = Statement.ClosingBalance.Currency;
                        }

                        // The closing available balance is copied onto every line of the
                        // statement.
                        if (Statement.ClosingAvailableBalance != null)
                        {
                            x.AktuellerValutensaldo = new SaldoType() { Buchungsdatum = Statement.ClosingAvailableBalance.Date.ToDateTime(), Betrag = Statement.ClosingAvailableBalance.Amount, SH = Statement.ClosingAvailableBalance.DebitCreditFlag.ToString() == "C" ? "H" : "S", Währung = Statement.ClosingAvailableBalance.Currency };
                        }
                    }

                    // The first save writes the changes to matched rows. Then the statement's new
                    // rows are added and saved, once per statement.
                    ctx.SaveChanges();

                    ctx.AddRange(Import);
                    ctx.SaveChanges();                
                }
            }

            return Result;
        }

        /// <summary>
        /// Merges credit card movements into the selected account's stored rows. The whole array
        /// must belong to the account's card number. Every movement is matched against existing
        /// rows in the booking-date range; matches are overwritten and the rest are inserted with
        /// the next running number of their booking date. Everything is written in one SaveChanges.
        /// </summary>
        public static SwiftIntegrateResult IntegrateNewMovements(Galvira.FinTS.FinCreditCardMvmt[] Statements, Bankverbindungen SelectedBankverbindung, string ImportSource)
        {
            // An empty array returns null, as in the statement overload.
            if (Statements != null && !Statements.Any())
            {
                return null;
            }

            var Result = new SwiftIntegrateResult();

            using (var ctx = ConnectionManager.NewDataContext())
            {
                var ImportedCount = new System.Collections.Generic.Dictionary<DateTime, int>();

                // Liste mit neu zu importierenden Umsätzen.
                var Import = new List<BankverbindungenUmsätze>();

                // Die Umsätze müssen zur Kreditkarte der gewählten Bankverbindung gehören.
                if (Statements.First().CreditCardNumber != SelectedBankverbindung.Konto.Nummer)
                {
                    Result.ExceptedFiles.Add("Datei '" + ImportSource + "': Umsätze gehören nicht zum gewählten Kreditkarten. Das korrekte Kreditkartennummer ist: " + Statements.FirstOrDefault()?.CreditCardNumber);
                    return Result;
                }

                // The date window runs from the first movement's booking date to the last's.
                // Stored rows outside it are not matched.
                var StartDate = Statements.First().BookingDate.ToDateTime();
                var EndDate = Statements.Last().BookingDate.ToDateTime();

                // Bestehende Datensätze für den Zeitraum laden.
                var TempList = (from x in ctx.BankverbindungenUmsätze
                                where x.BankverbindungID == SelectedBankverbindung.ID && x.TechDaten.Geloescht == false &&
                                        x.Umsatz.Buchungsdatum >= StartDate && x.Umsatz.Buchungsdatum <= EndDate orderby x.ID select x).ToList();
                // Seeds the per-day running numbers from the rows already stored in the window.
                foreach (var x in TempList)
                {
                    if (ImportedCount.ContainsKey(x.Umsatz.Buchungsdatum.Value) == true)
                    {
                        ImportedCount[x.Umsatz.Buchungsdatum.Value]++;
                    }
                    else
                    {
                        ImportedCount.Add(x.Umsatz.Buchungsdatum.Value, 1);
                    }
                }

                // Rows already assigned to a movement in this import, new or matched.
                var TempRecords = new List<BankverbindungenUmsätze>();

                foreach (var Line in Statements)
                {                                                  
                    // A negative booked amount gives "S", zero or positive gives "H". Card
                    // movements are never flagged as reversals.
                    var SH = Line.BookedAmount.Value < decimal.Zero ? "S" : "H";
                    var Storno = false;
                    // The purpose is the transaction text lines joined by newlines, plus a
                    // "Belegdatum:" line with the receipt date, passed through TrimString with
                    // 500. Matching depends on rebuilding exactly this text.
                    var Verwendungszweck = (string.Join(Environment.NewLine, Line.TransactionText) + Environment.NewLine + $"Belegdatum: {Line.ReceiptDate}").TrimString(500);
                                        
                    // The match uses the value date, or the booking date when the value date is
                    // null. It also requires equal booking date, amount, sign, purpose and empty
                    // payer bank fields. Rows already assigned in this run are excluded, so
                    // identical movements map to different rows.
                    var Candidates = TempList.Except(TempRecords).Where(x =>
                                         x.Valuta == (Line.ValueDate.IsNull ? Line.BookingDate.ToDateTime() : Line.ValueDate.ToDateTime()) &&
                                         x.Umsatz.Buchungsdatum == Line.BookingDate.ToDateTime() &&
                                         x.Umsatz.Betrag == Line.BookedAmount.Value && x.Umsatz.SH == SH &&
                                         x.UmsatzIstStorno == Storno &&
                                         x.Verwendungszweck == Verwendungszweck &&
                                         x.AuftraggeberBankkennung == null &&
                                         x.AuftraggeberKontonummer == null).ToList();

                    BankverbindungenUmsätze x1;

                    // New movements get the next running number of their booking date and are
                    // queued in Import. They are added to the context only after the loop.
                    if (Candidates.Count == 0)
                    {
                        x1 = new BankverbindungenUmsätze() { BankverbindungID = SelectedBankverbindung.ID};
                        if (ImportedCount.ContainsKey(Line.BookingDate.ToDateTime()) == true)
                        {
                            ImportedCount[Line.BookingDate.ToDateTime()]++;
                        }
                        else
                        {
                            ImportedCount.Add(Line.BookingDate.ToDateTime(), 1);
                        }

                        x1.Tageslaufnummer = ImportedCount[Line.BookingDate.ToDateTime()];
                        TempList.Add(x1);
                        TempRecords.Add(x1);
                        Import.Add(x1);
                        Result.ImportetEntries++;
                    }
                    else if (Candidates.Count == 1)
                    {                        
                        x1 = Candidates[0];
                        Result.CorrectedEntries++;
                        TempRecords.Add(x1);
                    }
                    else
                    {
                        // The candidates already have equal purpose texts, so this filter does not
                        // narrow further. Identical movements cannot be told apart, so the first
                        // unassigned candidate is taken.
                        var Reduced = Candidates.Where(x => x.Verwendungszweck == Verwendungszweck).ToList();

                        if (Reduced.Count >= 1)
                        {
                            x1 = Reduced[0];
                            Result.CorrectedEntries++;
                            TempRecords.Add(x1);
                        }
                        else
                        {
                            throw new NotSupportedException($"Ein Kontoumsatz wurde mehrfach in der Datenbank identifiziert. Bitte wenden Sie sich an den Support. Umsatz-IDs: {string.Join(", ",  Candidates.Select(x => x.ID.ToString()))}");
                        }
                    }

                    // Schon mal vor-mappen.
                    // BEG-Teil
                    x1.Auftragsreferenz = string.IsNullOrEmpty(Line.BookingRef) ? "" : Line.BookingRef;
                    x1.Bezugsreferenz = Line.BookingRef;
                    x1.Kontobezeichnung = Line.CreditCardNumber;
                    x1.AuszugsnummerORG = "0";
                    x1.Auszugsnummer = null;
                    x1.Blattnummer = null;
                    x1.AuszugJahr = Statements.First().BookingDate.ToDateTime().Year;
                    // Same value-date fallback as in the matching, so a reimport finds the row
                    // again.
                    x1.Valuta = Line.ValueDate.IsNull ?  Line.BookingDate.ToDateTime(): Line.ValueDate.ToDateTime();       
                        
                    // Umsatz
                    x1.Umsatz = new SaldoType()
                    {
                        Buchungsdatum = Line.BookingDate.ToDateTime(),
                        Betrag = Line.BookedAmount.Value,
                        SH = SH,
                        Währung = Line.BookedAmount.Currency
                    };


                    // Zeilenbezogen
                    x1.Buchungsschlüssel = null;
                    x1.Buchungstext = null;
                    x1.UmsatzIstStorno = Storno;
                    x1.Verwendungszweck = Verwendungszweck;
                    x1.Referenz = Line.BookingRef;
                }

                // New rows are added only now. The single SaveChanges writes them together with
                // the changes to matched rows.
                foreach (var x in Import)
                {
                    ctx.BankverbindungenUmsätze.Add(x);
                }

                ctx.SaveChanges();
            }

            return Result;
        }

        /// <summary>
        /// Runs on a worker thread and lists the current client's open invoices that the chosen
        /// mode settles: invoices paid by direct debit for a direct debit, credit notes paid out
        /// by transfer for a transfer; with the option set, only the invoices chosen on the
        /// invoice page, and with a payment term, only those due within it. Payments already
        /// booked are taken off the amount, which then counts as a balance. An entry without the
        /// IBAN or, for a direct debit, without a mandate is listed but not selected.
        /// </summary>
        private IEnumerable<SepaWizardRechnung> LoadRechnungen(object Parameter)
        {
            var ViewModel = (SepaWizardViewModel)Parameter;
            bool Lastschrift = ViewModel.Modus == SepaWizardModi.Lastschrift;
            int Art = (int)(Lastschrift ? RechnungArten.Rechnung : RechnungArten.Gutschrift);
            int Zahlungsweise = (int)(Lastschrift ? Zahlarten.Lastschrift : Zahlarten.Überweisung);
            // Null means no filter. With the option on but no IDs stored, an empty array is used
            // and no invoice matches.
            int[] Ids = ViewModel.Optionen.SelektierteRechnungen ? (ViewModel.Optionen.SelektierteRechnungenIds ?? new int[0]) : null;
            // With a payment term of 14 days, invoices due up to 14 days from today are included.
            // Invoices without a due date are always kept.
            DateTime? FälligBis = ViewModel.Optionen.RechnungenMitZahlungsziel ? DateTime.Now.Date.AddDays(ViewModel.Optionen.ZahlungszielTage) : null;

            using (var ctx = ConnectionManager.NewDataContext())
            {
                // Positions, payments and payment terms are loaded with the invoice. GenerateFiles
                // later reads the first position's text from these detached entities.
                var q = ctx.Rechnungen.Include(x => x.Positionen).Include(x => x.Zahlungen).Include(x => x.Zahlungsbedingung)
                    .Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false && x.Art == Art && x.ReNr != null
                        && x.Zahlungsbedingung.Zahlungsweise == Zahlungsweise
                        && x.ZahlStatus != (int)RechnungZahlStatus.Bezahlt && x.ZahlStatus != (int)RechnungZahlStatus.Paid);
                if (Ids != null)
                    q = q.Where(x => Ids.Contains(x.ID));
                if (FälligBis.HasValue)
                    q = q.Where(x => x.Fälligkeitsdatum == null || x.Fälligkeitsdatum <= FälligBis.Value);

                var Result = new List<SepaWizardRechnung>();
                // AsNoTracking means the entities are not tracked by this context, which is
                // disposed when the method returns.
                foreach (var Rechnung in q.AsNoTracking().OrderBy(x => x.ReNr).ToList())
                {
                    // Gross 500 with 200 paid in non-deleted payments leaves 300 and marks the
                    // entry as a residual. A fully paid invoice, leaving 0, is skipped.
                    decimal Bezahlt = Rechnung.Zahlungen.Where(x => x.TechDaten.Geloescht == false).Sum(x => x.Betrag);
                    decimal Betrag = Rechnung.GesamtbetragBrutto - Bezahlt;
                    if (Betrag <= 0)
                        continue;

                    var Konto = Rechnung.LsKonto;
                    var Eintrag = new SepaWizardRechnung()
                    {
                        VorgangsNr = Rechnung.ReNr,
                        Vorgangsart = (RechnungArten)Rechnung.Art,
                        KundenNr = Rechnung.DebitorNr,
                        DebitorNr = Rechnung.DebitorNr,
                        Kunde = Rechnung.FirmaID.HasValue ? Rechnung.Firmenname?.ToString(" ") : Rechnung.Personname?.ToString(),
                        Betrag = Betrag,
                        IsVerrechnung = Bezahlt != 0,
                        Rechnung = Rechnung,
                        Konto = Konto,
                    };
                    // A missing IBAN is checked first. Only an entry with an IBAN is tested for
                    // the direct debit mandate.
                    if (string.IsNullOrWhiteSpace(Konto?.IBAN))
                        Eintrag.NotSelectedInfo = "Keine IBAN hinterlegt.";
                    else if (Lastschrift && Konto.SepaLastschriftmandat == false)
                        Eintrag.NotSelectedInfo = "Kein SEPA-Lastschriftmandat vorhanden.";
                    // Entries without an info text start selected. The others are shown unselected
                    // with the reason.
                    Eintrag.IsSelected = Eintrag.NotSelectedInfo == null;
                    Result.Add(Eintrag);
                }
                return Result;
            }
        }

        /// <summary>
        /// Runs on a worker thread and lists the payouts of the AGH settlement: one entry per
        /// participant who is paid by transfer and has an amount to be paid, to the participant's
        /// first bank account with an IBAN. Payouts already done are left out; an entry without
        /// an account is listed but not selected.
        /// </summary>
        private IEnumerable<SepaWizardRechnung> LoadAghAbrechnungen(object Parameter)
        {
            var ViewModel = (SepaWizardViewModel)Parameter;
            var Einträge = ViewModel.AghAbrechnung.Einträge
                .Where(x => x.TechDaten?.Geloescht != true && !x.IsAuszahlungErledigt && x.Zahlungsbedingung == Zahlarten.Überweisung && (x.AuszahlungGesamtKalk ?? 0) > 0)
                .ToList();
            // Collects distinct participant IDs so all their accounts come back in one query.
            int[] PersonIds = Einträge.Select(x => x.TnData.Id).Distinct().ToArray();

            using (var ctx = ConnectionManager.NewDataContext())
            {
                // Ordered by ID, so a participant's oldest account with an IBAN is the one chosen
                // below.
                var Konten = ctx.Bankverbindungen.AsNoTracking()
                    .Where(x => x.PersonID.HasValue && PersonIds.Contains(x.PersonID.Value) && x.TechDaten.Geloescht == false && x.Konto.IBAN != null && x.Konto.IBAN != "")
                    .OrderBy(x => x.ID).ToList();

                var Result = new List<SepaWizardRechnung>();
                foreach (var Eintrag in Einträge)
                {
                    var Konto = Konten.FirstOrDefault(x => x.PersonID == Eintrag.TnData.Id)?.Konto;
                    var Zeile = new SepaWizardRechnung()
                    {
                        VorgangsNr = Eintrag.TnData.TnvId,
                        Vorgangsart = RechnungArten.AGH,
                        Kunde = Eintrag.TnData.NachnameVorname,
                        Betrag = Eintrag.AuszahlungGesamtKalk.Value,
                        AbhAbrechnung = Eintrag,
                        Konto = Konto,
                        NotSelectedInfo = Konto == null ? "Keine Bankverbindung mit IBAN hinterlegt." : null,
                    };
                    Zeile.IsSelected = Konto != null;
                    Result.Add(Zeile);
                }
                return Result;
            }
        }

        /// <summary>
        /// Builds one pain document for all selected entries: a credit transfer in Überweisung
        /// mode, a direct debit otherwise. The message version comes from the client settings. The
        /// document has one payment information block for the selected own account and one
        /// transaction per selected entry. It returns a single in-memory stream with an empty name.
        /// </summary>
        private IEnumerable<Tuple<string, System.IO.Stream>> GenerateFiles(object Parameter)
        {
            var ViewModel = (SepaWizardViewModel)Parameter;

            List<Tuple<string, System.IO.Stream>> Result = new List<Tuple<string, System.IO.Stream>>();

            // Daten-Container anlegen
            SepaWellKnownMessageInfos x;

            if (ViewModel.Modus == SepaWizardModi.Überweisung)
            {
                // The pain version is a client-wide setting, with separate settings for transfers
                // and direct debits.
                x = MandantDbSettings.Default.SepaDefaultPainVersionCreditTransfer;
            }
            else
            {
                x = MandantDbSettings.Default.SepaDefaultPainVersionDirectDebit;
            }

            var Info = SepaMessageInfo.Create(x);
            SepaPaymentInitiation Init;
            if (ViewModel.Modus == SepaWizardModi.Überweisung)
            {
                Init = (SepaCreditTransferPaymentInitiation)Info.NewMessage();
            }
            else
            {
                Init = (SepaDirectDebitPaymentInitiation)Info.NewMessage();
            }
            // The initiating party is the logged-in user's full name, passed through
            // EnforceGermanName.
            Init.InitiatingParty.Name = SepaUtil.EnforceGermanName(MainModule.ActUser.FullName);

            SepaPaymentInformation Payment;

            if (ViewModel.Modus == SepaWizardModi.Überweisung)
            {
                Payment = (SepaCreditTransferPaymentInformation)Init.NewPaymentInformation();
                var CreditTransfer = (SepaCreditTransferPaymentInformation)Payment;
                // For transfers the selected own account is the debtor, to be executed today.
                CreditTransfer.Debtor.Name = SepaUtil.EnforceGermanName(ViewModel.Optionen.SelectedBankverbindung.Konto.Inhaber);
                CreditTransfer.DebtorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.IBAN));
                CreditTransfer.DebtorAgentBIC = new SepaBIC(SepaBIC.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.SWIFT));
                CreditTransfer.RequestedExecutionDate = DateTime.Now.Date;
            }
            else
            {
                Payment = (SepaDirectDebitPaymentInformation)Init.NewPaymentInformation();
                var DirectDebit = (SepaDirectDebitPaymentInformation)Payment;
                // For direct debits the selected own account is the creditor, and collection is
                // requested for two days from today.
                DirectDebit.Creditor.Name = SepaUtil.EnforceGermanName(ViewModel.Optionen.SelectedBankverbindung.Konto.Inhaber);
                DirectDebit.CreditorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.IBAN));
                DirectDebit.CreditorAgentBIC = new SepaBIC(SepaBIC.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.SWIFT));

                var Mandatsart = ViewModel.Optionen.SelectedBankverbindung.Konto.Mandatsart;
                // Turns the stored mandate type into a nullable enum. A missing value aborts
                // generation with an ArgumentException.
                BankverbindungMandatsart? Mandatsart2 = ((int?)Mandatsart).HasValue ? (BankverbindungMandatsart)((int?)Mandatsart).GetValueOrDefault() : (BankverbindungMandatsart?)null;

                if (Mandatsart2.HasValue == false)
                {
                    throw new ArgumentException("Die SEPA-Mandatsart im Zielkonto fehlt. Der LocalInstrumentCode konnte daher nicht ermittelt werden.");
                }

                if (Mandatsart2.HasValue == true)
                {
                    // Mandate types map to the local instrument codes COR1, CORE and B2B. Any
                    // other enum value leaves LocalInstrumentCode unset.
                    switch (Mandatsart2.GetValueOrDefault())
                    {
                        case BankverbindungMandatsart.CoreDirectDebitMandate:
                            {
                                DirectDebit.LocalInstrumentCode = "COR1";
                                break;
                            }
                        case BankverbindungMandatsart.CoreDirectDebitMandateBasedOnEbics:
                            {
                                DirectDebit.LocalInstrumentCode = "CORE";
                                break;
                            }
                        case BankverbindungMandatsart.B2BDirectDebitMandate:
                            {
                                DirectDebit.LocalInstrumentCode = "B2B";
                                break;
                            }
                    }
                }

                // Every direct debit is sent with sequence type RCUR.
                DirectDebit.SequenceType = "RCUR";
                DirectDebit.RequestedCollectionDate = DateTime.Now.Date.AddDays(2);
            }

            // Batch booking is left at the tri-state default.
            Payment.BatchBooking = default(SepaTriState);
            Init.PaymentInformations.Add(Payment);

            using (var Ctx = ConnectionManager.NewDataContext())
            {                
                // A snapshot of the selected entries is taken, so the loop does not walk the bound
                // collection directly.
                foreach (var x2 in ViewModel.Rechnungen.Where(x => x.IsSelected == true).ToList())
                {
                    SepaTransactionInformation Line;
                    if (ViewModel.Modus == SepaWizardModi.Überweisung)
                    {
                        Line = (SepaCreditTransferTransactionInformation)Payment.NewTransactionInformation();
                        var CreditTransfer = (SepaCreditTransferTransactionInformation)Line;
                        // The counterparty is the entry's own account, whose holder, IBAN and BIC
                        // become the creditor.
                        CreditTransfer.Creditor.Name = SepaUtil.EnforceGermanName(x2.Konto.Inhaber);
                        CreditTransfer.CreditorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(x2.Konto.IBAN));
                        CreditTransfer.CreditorAgentBIC = new SepaBIC(SepaBIC.Capture(x2.Konto.SWIFT));
                    }
                    else
                    {
                        Line = (SepaDirectDebitTransactionInformation)Payment.NewTransactionInformation();
                        var DirectDebit = (SepaDirectDebitTransactionInformation)Line;

                        try
                        {
                            // The creditor ID is captured for each line. A capture failure becomes
                            // an ArgumentException with the cause as inner exception.
                            DirectDebit.CreditorSchemeIdentification = SepaCreditorID.Capture(ViewModel.Optionen.SelectedBankverbindung.Konto.GläubigerID);
                        }
                        catch (Exception condEx)
                        {
                            throw new ArgumentException("Die Gläubiger-Id kann nicht für die Kreditor-Identifikation verwendet werden.", condEx);
                        }

                        DirectDebit.Debtor.Name = SepaUtil.EnforceGermanName(x2.Konto.Inhaber);
                        DirectDebit.DebtorAccountIBAN = new SepaIBAN(SepaIBAN.Capture(x2.Konto.IBAN));
                        DirectDebit.DebtorAgentBIC = new SepaBIC(SepaBIC.Capture(x2.Konto.SWIFT));
                        // The mandate reference is the debtor number passed through AsEnglishName.
                        DirectDebit.MandateIdentification = x2.DebitorNr.ToString().AsEnglishName();
                        // A missing signature date becomes the default DateTime value.
                        DirectDebit.MandateDateOfSignature = x2.Konto.SepaLastschriftmandatDatum.GetValueOrDefault();
                    }

                    Line.Amount = x2.Betrag;

                    // The template placeholders are filled by string.Format below. Invoice 1234
                    // for debtor 567 gives "RE 1234 KD 567". For AGH, month 3 gives "03" through
                    // {0:D2}.
                    string Purpose = string.Empty;

                    switch (ViewModel.Source)
                    {
                        case SepaWizardSources.Rechnungsschreibung:
                            {
                                Purpose = "RE {0} KD {1}";
                                break;
                            }
                        case SepaWizardSources.AghAbrechnungen:
                            {
                                Purpose = "AGH ABR {0:D2}/{1}";
                                break;
                            }
                    }

                    // A custom purpose replaces the template when automatic purpose is off. It can
                    // use the same placeholders, including the invoice date and first position
                    // text as {2} and {3}.
                    if (ViewModel.Optionen.VerwendungszweckAuto == false && ViewModel.Optionen.Verwendungszweck != null)
                    {                        
                        Purpose = ViewModel.Optionen.Verwendungszweck;
                    }

                    if (x2.IsVerrechnung == true)
                    {
                        // Appended to the template before formatting, so residual amounts read for
                        // example "RE 1234 KD 567 (Restsaldo)".
                        Purpose += " (Restsaldo)";
                    }

                    switch (ViewModel.Source)
                    {
                        case SepaWizardSources.Rechnungsschreibung:
                            {
                                string Auftragstext = x2.Rechnung.Positionen.OrderBy(x => x.PositionsNr).Select(x => x.Bezeichnung).DefaultIfEmpty(string.Empty).FirstOrDefault();

                                // The formatted text goes through AsEnglishName and is then passed
                                // through TrimString with 140.
                                Line.RemittanceInformation = string.Format(Purpose, x2.Rechnung.ReNr, x2.Rechnung.DebitorNr, x2.Rechnung.DatumRe.GetValueOrDefault().ToShortDateString(), Auftragstext).AsEnglishName().TrimString(140);
                                // The end-to-end ID comes from the invoice number, so the same
                                // invoice always gets the same ID.
                                Line.EndToEndId = $"RE{x2.Rechnung.ReNr}";
                                break;
                            }
                        case SepaWizardSources.AghAbrechnungen:
                            {
                                Line.RemittanceInformation = string.Format(Purpose, ViewModel.AghAbrechnung.Monat, ViewModel.AghAbrechnung.Jahr, ViewModel.AghAbrechnung.SummeMae, ViewModel.AghAbrechnung.SummeFk).AsEnglishName().TrimString(140);
                                Line.EndToEndId = $"ABR{x2.VorgangsNr}";
                                break;
                            }
                    }

                    // A single invalid line aborts the whole generation. The UI callback reports
                    // the failure.
                    if (Line.IsValid == false)
                    {
                        throw new Exception();
                    }

                    Payment.TransactionInformations.Add(Line);
                }

                // Jetzt SepaDocument generieren
                var DocInfo = new SepaDocument(Info, Init);
                var x3 = new System.IO.MemoryStream();

                // The stream stays positioned after the written data. ImportSepaFiles rewinds it
                // before reading.
                DocInfo.WriteDocument(x3);
                // The empty name is replaced by a fixed label when these streams are imported.
                Result.Add(new Tuple<string, System.IO.Stream>("", x3));
            }
            return Result;
        }

        /// <summary>
        /// Runs before a page is selected. In the two import modes it redirects the generic options
        /// page to their own options pages. Both replacement pages are in the account-loading list
        /// of the Changed handler, so accounts are still loaded for them.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, Raldero.Components.Wizard.WizardSelectedPageChangeEventArgs e)
        {
            if (ViewModel == null) { return; }

            // Only real forward or backward steps are redirected. Other selections of the options
            // page are left as they are.
            if ((e.SelectionFlags & (Raldero.Components.Wizard.WizardPageSelectionFlags.ForwardProgress | Raldero.Components.Wizard.WizardPageSelectionFlags.BackwardProgress)) != 0)
            {
                if (ViewModel.Modus == SepaWizardModi.Umsatzimport && e.NewSelectedPage == this.OptionsPage)
                {
                    // Sonderseiten verwenden
                    e.NewSelectedPage = this.UmsatzOptionsPage;
                }
                else if (ViewModel.Modus == SepaWizardModi.Zahlungsimport && e.NewSelectedPage == this.OptionsPage)
                {
                    e.NewSelectedPage = this.ZahlungsimportOptionsPage;
                }
            }
        }
    }
}
