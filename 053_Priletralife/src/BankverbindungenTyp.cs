/*
 * Shows a person's bank connections and offers add, edit and delete as routed commands, whose
 * handlers raise AddRequired, EditRequired and DelRequired so the hosting page can act. Once the
 * control sits under a BasePage, its command bindings are moved onto that page. Static helpers
 * either derive an IBAN and BIC from a German bank code and account number, or check an entered
 * IBAN and fill the national fields from it. Both helpers write their results straight into the
 * given BankkontoType, store failure texts in two shared static fields, and show a message box
 * unless Silent is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.Resources;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Galvira.Sepa;

namespace Priletra.life {
    public partial class BankverbindungenTyp : System.Windows.Controls.UserControl {

        public delegate void DataChangedEventHandler();
        public event DataChangedEventHandler DataChanged;

        public static RoutedCommand AddCommand = new("Bankverbindungen_ADD|Bankverbindung hinzufügen|Ermöglicht das Speichern einer neuen Bankverbindung.", typeof(BankverbindungenTyp));
        public delegate void AddRequiredEventHandler();
        public event AddRequiredEventHandler AddRequired;
        public delegate void EditRequiredEventHandler(Bankverbindungen Entry);
        public event EditRequiredEventHandler EditRequired;
        public delegate void DelRequiredEventHandler(Bankverbindungen Entry);
        public event DelRequiredEventHandler DelRequired;

        public static RoutedCommand EditCommand = new("Bankverbindungen_EDIT|Bankverbindung bearbeiten|Ermöglicht das Ändern einer Bankverbindung.", typeof(BankverbindungenTyp));
        public static RoutedCommand DeleteCommand = new("Bankverbindungen_DEL|Bankverbindung löschen|Ermöglicht das Entfernen einer Bankverbindung.", typeof(BankverbindungenTyp));

        
        /// <summary>
        /// These two fields are shared by all instances and calls. Every failure or warning path in
        /// the static helpers overwrites them, and no success path clears them, so after a
        /// successful call they may still hold an older message.
        /// </summary>
        public static string LastAutoDetectBankCodesExceptionMessage = String.Empty;
        public static Exception LastAutoDetectBankCodesException = null;

        public BankverbindungenTyp() {
            InitializeComponent();
            LayoutUpdated += LayoutUpd;
        }

        private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            AddRequired?.Invoke();
        }

        private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            // Editing needs a Bankverbindungen as the command parameter. Any other non-null
            // parameter throws InvalidOperationException, and a null parameter is already blocked
            // by EditCommand_CanExecute.
            var Entry = e.Parameter as Bankverbindungen;
            if (Entry != null) EditRequired?.Invoke(Entry);
            else throw new InvalidOperationException();
        }

        /// <summary>
        /// Works in two stages. First DetermineRuleID turns the bank code into a rule ID, then
        /// DetermineIBAN uses that ID to compute the IBAN and BIC. A failure in either stage
        /// returns early and leaves the account untouched. Only on Success, or on an accepted
        /// NormalizedAccount, are IBAN, SWIFT and possibly Institut written back.
        /// </summary>
        public static SepaGermanIBANResult AutoDetectBankCodes(BankkontoType Bankverbindung, bool Silent) {
            BankkontoType Eintrag = Bankverbindung;
            // Spaces and hyphens are removed, and null becomes an empty string. For example, "123
            // 456-78" becomes "12345678", and the account number is cleaned the same way.
            string BLZ = Eintrag.Bankleitzahl == null ? "" : Eintrag.Bankleitzahl.Replace(" ", "").Replace("-", "");
            string Nummer = Eintrag.Nummer == null ? "" : Eintrag.Nummer.Replace(" ", "").Replace("-", "");
            SepaGermanIBAN SepaHandler = new SepaGermanIBAN();
            int PrimaryRuleID = 0;

            string IBAN = string.Empty;
            string BIC = string.Empty;

            SepaHandler.LoadBundesbankTable(Priletra.Resources.BLZ.GetBankleitzahlenStream());
            try { 
                PrimaryRuleID = SepaHandler.DetermineRuleID(BLZ); 
                // A rule ID of -1 means the bank code was not found. This is reported as
                // InvalidAccount rather than InvalidBankCode.
                if (PrimaryRuleID == -1) {
                    LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte nicht ermittelt werden. Die Bankleitzahl existiert nicht. Korrigieren Sie die Werte.";
                    LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                    if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Error);
                    return SepaGermanIBANResult.InvalidAccount;
                }
            } catch (Exception ex) {
                // Any exception from DetermineRuleID is treated as a badly formatted bank code and
                // also reported as InvalidAccount.
                LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte nicht ermittelt werden. Die Bankleitzahl scheint im falschen Format vorzuliegen (8-stellig, nur Zahlen). Korrigieren Sie die Werte.";
                LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
                return SepaGermanIBANResult.InvalidAccount;
            }

            try { 
                switch (SepaHandler.DetermineIBAN(BLZ, Nummer, PrimaryRuleID, out IBAN, out BIC)) {
                    case SepaGermanIBANResult.NormalizedAccount:
                        LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte ermittelt werden, jedoch beruht diese Ermittlung auf Näherungswerte. Dies kann vorkommen, wenn beispielsweise die Kontonummer nicht vollständig eingetragen wurde. Prüfen Sie unbedingt das Ergebnis.";
                        LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                        // This is the only case that depends on the user's answer. If Silent is
                        // set or the user cancels, the method returns NormalizedAccount without
                        // storing anything. If the user clicks OK, the break leads on to the
                        // write-back, and the method returns Success with the approximated IBAN.
                        if (Silent || Msg.Show("SEPA-Kalkulation", "Mögliche Fehlerquelle gefunden", LastAutoDetectBankCodesException.Message, MsgButtons.OKCancel, MsgIcons.Warning) == MsgResult.Cancel) return SepaGermanIBANResult.NormalizedAccount; 
                        break;
                    case SepaGermanIBANResult.InvalidAccount:
                        LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte nicht ermittelt werden. Dies kann vorkommen, wenn die Bankleitzahl und/oder die Kontonummer nicht korrekt sind. Korrigieren Sie die Werte.";
                        LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                        if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Warning);
                        return SepaGermanIBANResult.InvalidAccount;
                    // Success only shows the confirmation dialog and then continues to the
                    // write-back. Any result not listed here also leaves the switch and reaches
                    // the write-back.
                    case SepaGermanIBANResult.Success:
                        if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation erfolgreich", "Die internationale Kontonummer konnte ermittelt werden. Beachten Sie, dass Sie verpflichtet sind, sich diese Kontonummer (IBAN) vom Kontoinhaber bestätigen zu lassen. Der Softwarehersteller übernimmt keine Garantie für die Berechnung der IBAN.", MsgButtons.OK, MsgIcons.Info);
                        break;
                    case SepaGermanIBANResult.InvalidBankCode:
                        LastAutoDetectBankCodesExceptionMessage = "Die internationale Bankverbindung konnte nicht ermittelt werden. Die Bankleitzahl ist nicht in der Liste der Bundesbank enthalten. Beachten Sie, dass die Kalkulation ausschließlich für Deutsche Bankverbindungen funktioniert. Pürfen Sie ggfs. die Bankleitzahl.";
                        LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                        if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Warning);
                        return SepaGermanIBANResult.InvalidBankCode;
                    case SepaGermanIBANResult.Error:
                        LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte nicht ermittelt werden. Bei der Berechnung ist ein Fehler aufgetreten. Prüfen Sie die Bankleitzahl und die Kontonummer.";
                        LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                        if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Error);
                        return SepaGermanIBANResult.Error;
                }
            } catch (Exception ex) {
                // An exception inside DetermineIBAN is reported as a badly formatted account
                // number, again returning InvalidAccount.
                LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer konnte nicht ermittelt werden. Die Kontonummer scheint im falschen Format vorzuliegen (max. 10-stellig, nur Zahlen). Korrigieren Sie die Werte.";
                LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
                return SepaGermanIBANResult.InvalidAccount;
            }

            Eintrag.IBAN = IBAN;
            // When DetermineIBAN gives no BIC, the SWIFT code is taken from the first bank-code
            // listing row whose code matches, or set to null if no row matches.
            if (!String.IsNullOrEmpty(BIC)) Eintrag.SWIFT = BIC;
            else Eintrag.SWIFT = Listings.Bankleitzahlen.Where(x => x.BLZ == BLZ).Select(x => x.BIC).FirstOrDefault();

            // The institute name is filled from the listing only when it is blank, so a name the
            // user already entered is kept.
            if (String.IsNullOrWhiteSpace(Eintrag.Institut)) {
                Eintrag.Institut = Listings.Bankleitzahlen.Where(x => x.BLZ == BLZ).Select(x => x.Bezeichnung).FirstOrDefault();
            }

            return SepaGermanIBANResult.Success;
        }

        /// <summary>
        /// Convenience overload that runs the detection on the connection's Konto.
        /// </summary>
        public static SepaGermanIBANResult AutoDetectBankCodes(Bankverbindungen Bankverbindung, bool Silent) {
            return AutoDetectBankCodes(Bankverbindung.Konto, Silent);
        }

        public static bool ValidateIBAN(Bankverbindungen Bankverbindung, string NewIBAN, bool Silent, bool AutofillBankCodes) {
            return IsIbanValid(Bankverbindung.Konto, NewIBAN, Silent, AutofillBankCodes);
        }

        /// <summary>
        /// The value returned by SepaIBAN.Capture is stored on the account before any check, so an
        /// IBAN that fails validation still ends up in the account. German IBANs get the stricter
        /// German check and can fill the national fields. Other countries only get the general
        /// check and fill nothing.
        /// </summary>
        public static bool IsIbanValid(BankkontoType Bankverbindung, string NewIBAN, bool Silent, bool AutofillBankCodes) {
            string Clean = SepaIBAN.Capture(NewIBAN);
            Bankverbindung.IBAN = Clean;

            if (SepaIBAN.GetCountryCode(Clean) == "DE") {
                if (SepaGermanIBAN.IsValid(Clean)) {
                    string acctno = SepaGermanIBAN.GetAcctNo(Clean);            // This translates the IBAN to the national account number (Kontonummer für deutsche Bankkonten)
                    string GermanBankCode = SepaGermanIBAN.GetBankCode(Clean);  // This translates the IBAN to the national bank code (Bankleitzahl für deutsche Bankkonten)

                    if (AutofillBankCodes) {
                        // When AutofillBankCodes is set, the bank code and account number from the
                        // IBAN replace the stored values. SWIFT and Institut are filled only when
                        // the bank code is in the listing, and Institut only while it is blank.
                        if (GermanBankCode != Bankverbindung.Bankleitzahl) Bankverbindung.Bankleitzahl = GermanBankCode;
                        if (acctno != Bankverbindung.Nummer) Bankverbindung.Nummer = acctno;
                        BlzModel Model = Listings.Bankleitzahlen.Where(x => x.BLZ == GermanBankCode).FirstOrDefault();
                        if (Model != null && Bankverbindung.SWIFT != Model.BIC) Bankverbindung.SWIFT = Model.BIC;
                        if (Model != null && String.IsNullOrWhiteSpace(Bankverbindung.Institut)) { 
                            Bankverbindung.Institut = Model.Bezeichnung;
                        }
                    }

                    return true;
                } else {
                    // A German IBAN that fails the German check returns false here with its own
                    // message, without falling through to the general format message below.
                    LastAutoDetectBankCodesExceptionMessage = "Diese IBAN ist nicht korrekt. Prüfen Sie sie auf Vollständigkeit und korrigieren Sie diese IBAN.";
                    LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
                    if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Warning);
                    return false;
                }
            } else if (SepaIBAN.IsValid(Clean)) { 
                return true;
            }

            // This point is reached for a non-German IBAN that fails the general check. The
            // message quotes the raw input, not the captured form.
            LastAutoDetectBankCodesExceptionMessage = "Die internationale Kontonummer (IBAN) '" + NewIBAN + "' liegt im falschen Format vor oder ist unvollständig. Korrigieren Sie die IBAN.";
            LastAutoDetectBankCodesException = new Exception(LastAutoDetectBankCodesExceptionMessage);
            if (!Silent) Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", LastAutoDetectBankCodesException.Message, MsgButtons.OK, MsgIcons.Warning, MsgResult.None, LastAutoDetectBankCodesException);
            return false;
        }

        private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            Bankverbindungen Entry = e.Parameter as Bankverbindungen;
            // NutzungsartID is nullable, so null becomes a null flag value. Anything else is cast
            // to BankverbindungNutzungsart, which allows the flag test below.
            var ent = Entry.NutzungsartID;
            var Nutzungsart = ent == null ? default(BankverbindungNutzungsart?) : (BankverbindungNutzungsart)ent;
            var Kontonummer = Entry.Konto.DisplayNumber;

            // Because HasFlag is used, a usage that combines Primär with other flags is also
            // protected. The user is told to move or remove the primary mark first.
            if (Nutzungsart != null && ((BankverbindungNutzungsart)Nutzungsart).HasFlag(BankverbindungNutzungsart.Primär)) { 
                Msg.Show("Stammdaten", "Löschen nicht möglich", "Die primäre Bankverbindung kann nicht gelöscht werden.<br/><br/>Definieren Sie zuerst eine andere Bankverbindung als die Primäre. Sofern dies die letzte Bankverbindung ist, entfernen Sie die Ausprägung als primäre Bankverbindung, bevor sie diese löschen.", MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            MsgResult Result = Msg.Show("Stammdaten", "Bankverbindung löschen", "Möchten Sie die gewählte Bankverbindung " + Kontonummer + " wirklich <u>löschen</u>?", MsgButtons.YesNo, MsgIcons.Question);
            if (Result == MsgResult.Yes) { 
                // Deletion is a soft delete. The entry is flagged with the time and the current
                // user's acronym and stays in its collection.
                Entry.TechDaten.Geloescht = true;
                Entry.TechDaten.GeloeschtDatum = DateTime.Now;
                Entry.TechDaten.GeloeschtUser = IdentityManager.User.Acronym;
                // The item view is refreshed before DelRequired is raised, so the list already
                // reflects the deleted flag when handlers run.
                Refresh();
                DelRequired?.Invoke(Entry);
            }
        }

        private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Edit and delete are available only when a command parameter is supplied. Add is
            // always enabled.
            e.CanExecute = e.Parameter != null;
        }

        private void DeleteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = e.Parameter != null;
        }

        public void Refresh() {
            EntryControl.Items.Refresh();
        }

        private void LayoutUpd(object sender, EventArgs e) {
            // This runs on every layout pass. Once the bindings have moved, the collection is
            // empty and the handler does nothing. If no BasePage ancestor is found yet, the
            // bindings stay here and the move is tried again on the next pass.
            if (CommandBindings.Count > 0) {
                DependencyObject parent = Parent;

                // The walk starts at the logical Parent. It then prefers the visual parent and
                // falls back to the logical parent, which lets it cross elements that are not in
                // the visual tree.
                while (parent != null && !(parent is BasePage))
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);

                var Page = parent as BasePage;
                if (Page != null) {
                    // The bindings are copied to an array first, because they are removed from
                    // CommandBindings inside the loop.
                    CommandBinding[] BindingSet = this.CommandBindings.OfType<CommandBinding>().ToArray();

                    for (int i = 0; i < BindingSet.Length; i++) {
                        CommandBinding Entry = BindingSet[i];
                        CommandBindings.Remove(Entry);
                        // An existing page binding for the same command is replaced. This keeps at
                        // most one binding per command on the page, which SingleOrDefault relies
                        // on. If several of these controls share a page, the one laid out last
                        // handles the commands.
                        var Stop = Page.CommandBindings.OfType<CommandBinding>().SingleOrDefault(x => x.Command == Entry.Command);
                        if (Stop != null) Page.CommandBindings.Remove(Stop);
                        Page.CommandBindings.Add(Entry);
                    }

                    // The page's command-rights check runs again with true, after all bindings
                    // have been moved.
                    Page.CheckCommandRights(true);
                }
            }
        }

    }
}
