using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Configurator.Tools;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Enums;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura
{
    /// <summary>
    /// Der ViewModel für die Bearbeitung von Rechnungen.
    /// </summary>
    public class EditViewModel : NavigationAwareDataViewModelBase
    {
        #region Felder

        /// <summary>
        /// Gibt die Liste der Kreditor-Adressen zurück.
        /// </summary>
        public ObservableCollection<AdressenBase> KreditorAdressen { get; private set; } = [];

        /// <summary>
        /// Gibt die Liste der Zahlungsbedingungen zurück.
        /// </summary>
        public ObservableCollection<PaymentTermViewModel> Zahlungsbedingungen { get; private set; } = [];

        /// <summary>
        /// Zeigt an, ob der Beleg neu geladen werden muss.
        /// </summary>
        internal bool IsReload = false;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz dieser Klasse.
        /// </summary>
        /// <param name="Invoice">Die Referenz auf das Rechnungs-ViewModel.</param>
        public EditViewModel(InvoiceViewModel Invoice)
        {
            ApplyStandardTextCommand = new RelayCommand(nameof(ApplyStandardTextCommand), ApplyStandardTextCommandExecuted, ApplyStandardTextCommandCanExecute);
            ChangeAccountCommand = new RelayCommand(nameof(ChangeAccountCommand), ChangeAccountCommandExecuted, ChangeAccountCommandCanExecute);
            ChooseCustomerCommand = new RelayCommand(nameof(ChooseCustomerCommand), ChooseCustomerCommandExecuted, ChooseCustomerCommandCanExecute);

            this.Invoice = Invoice;

            // The files tool reads the invoice ID and type, so `Invoice` must be assigned before
            // this call.
            InitializeFilesTool();

            // This is called after `Invoice` is set and the files tool exists, and before any data
            // is loaded.
            Invoice.ApplyObsoleteFields();
        }

        #endregion

        #region Initialisierung

        /// <summary>
        /// Initialisiert das FilesTool.
        /// </summary>
        private void InitializeFilesTool()
        {
            // Add, edit and remove are fixed from `IsReadOnly` when the view model is created. A
            // later change of that flag does not update the tool.
            FilesTool = new()
            {
                Caption = "Dokumente:",
                CanAdd = !Invoice.IsReadOnly,
                CanEdit = !Invoice.IsReadOnly,
                CanRemove = !Invoice.IsReadOnly,
                LabelForeground = System.Windows.Media.Brushes.Black,
                ID = Invoice.ID.ToString(),
                ContextPrefix = "Rechnungenlib",
                CategoryName = "[intern] Rechnungen_(Rechnungen)",
                ChildDirectoryName = $"Anlagen ({Enum.GetName(typeof(RechnungArten), Invoice.Art)})",
                InterneBibliotheksart = Raldero.Types.Enums.InterneBibliotheksarten.Rechnungen,
                HelpContent = "Fügen Sie hier die belegbegleitenden Dokumente hinzu.",
                CopyOnlineFiles = true,
            };
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die Instanz des ViewModels des Vorgangs, der gerade bearbeitet wird.
        /// </summary>
        public InvoiceViewModel Invoice
        {
            get => GetValue<InvoiceViewModel>(nameof(Invoice));
            set => SetValue(value, nameof(Invoice));
        }

        /// <summary>
        /// Gibt zurück, ob die Art des Kontexts geändert werden kann.
        /// </summary>
        public bool KontextArtEditable => Invoice.KontextArt.HasValue ? Invoice.KontextArt.Value != RechnungKontext.Ratenkauf && Invoice.Editable : Invoice.Editable;

        /// <summary>
        /// Gibt das Anlagen-Tool zurück.
        /// </summary>
        public FilesTool FilesTool
        {
            get => GetValue<FilesTool>(nameof(FilesTool));
            set => SetValue(value, nameof(FilesTool));
        }

        /// <summary>
        /// Gibt an, ob der Debitor ein Firmen- oder Personen-Debitor ist.
        /// </summary>
        public bool DebitorIsCompany
        {
            get => GetValue<bool>(nameof(DebitorIsCompany));
            set => SetValue(value, nameof(DebitorIsCompany));
        }

        /// <summary>
        /// Gibt den Anzeigenamen des Debitors zurück.
        /// </summary>
        public string DebitorDisplayText
        {
            get => GetValue<string>(nameof(DebitorDisplayText));
            set => SetValue(value, nameof(DebitorDisplayText));
        }

        /// <summary>
        /// Bestimmt die Sichtbarkeit der Bankkonto-Angaben.
        /// </summary>
        public System.Windows.Visibility AccountVisibility
        {
            get => GetValue<System.Windows.Visibility>(nameof(AccountVisibility));
            set => SetValue(value, nameof(AccountVisibility));
        }

        /// <summary>
        /// Gibt die ausgewählte Zahlungsmodalität zurück bzw. legt diese fest.
        /// </summary>
        public PaymentTermViewModel SelectedZahlungsbedingung
        {
            get => GetValue<PaymentTermViewModel>(nameof(SelectedZahlungsbedingung));
            set => SetValue<PaymentTermViewModel>(value, OnSelectedZahlungsbedingungChanged, nameof(SelectedZahlungsbedingung));
        }

        /// <summary>
        /// Behandelt die Änderung der ausgewählten Zahlungsbedingung.
        /// </summary>
        private void OnSelectedZahlungsbedingungChanged()
        {
            // The ID is copied to the invoice whenever the selection changes, so the saved invoice
            // follows the combo box.
            Invoice.ZahlungsbedingungID = SelectedZahlungsbedingung.ID;

            DetermineAccountVisibility();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Bestimmt die Sichtbarkeit der Bankkonto-Angaben.
        /// </summary>
        private void DetermineAccountVisibility()
        {
            if (SelectedZahlungsbedingung is not null)
            {
                // Bank account details are shown for payment method 2 on every invoice type.
                // Payment method 3 shows them only on an `Einnahme` invoice. When no payment term
                // is selected, the previous visibility stays unchanged.
                AccountVisibility = ((SelectedZahlungsbedingung.Zahlungsweise == 2) || ((Invoice.Art == RechnungArten.Einnahme) && (SelectedZahlungsbedingung.Zahlungsweise == 3))).ToVisibility();
            }
        }

        #endregion

        #region Befehle

        /// <summary>
        /// Wendet den Standardtext an.
        /// </summary>
        public RelayCommand ApplyStandardTextCommand { get; private set; }

        /// <summary>
        /// Zeigt an, ob der Befehl <see cref="ApplyStandardTextCommandExecuted"/> ausgeführt werden kann.
        /// </summary>
        /// <returns>True, wenn der Befehl ausgeführt werden kann; andernfalls false.</returns>
        private Boolean ApplyStandardTextCommandCanExecute() => !Invoice.IsReadOnly;

        /// <summary>
        /// Wendet den Standardtext an.
        /// </summary>
        /// <param name="Parameter">Befehlsargumente</param>
        private async void ApplyStandardTextCommandExecuted(object Parameter)
        {
            // The overwrite prompt appears only if title, invoice text or footer already holds
            // text. It defaults to No, so pressing Enter keeps the existing texts. If all three
            // are empty, the defaults are loaded without asking.
            if ((String.IsNullOrEmpty(Invoice.Rechnungstext) && String.IsNullOrEmpty(Invoice.Fußtext) && String.IsNullOrEmpty(Invoice.Titel)) || Msg.Show("Vorgang bearbeiten", "Standard-Text einspielen", "Es sind bereits Angaben vorhanden.<br/><br/>Wollen Sie die vorhandenen Texte überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                SetBusy("Standard-Texte werden eingespielt...");

                Rechnungskonfig[] StandardTexte;

                await using (QlDataContext db = ConnectionManager.NewDataContext($"{nameof(EditViewModel)}::{nameof(ApplyStandardTextCommand)}"))
                {
                    // Alle Standard-Texte zu dem Mandanten und der Rechnungsart holen.
                    StandardTexte = await db.Rechnungskonfig.AsNoTracking().Where(x => (x.MandantID == IdentityManager.ClientId) && (x.Rechnungsart == (Int32)Invoice.Art) && (x.TechDaten.Geloescht == false)).ToArrayAsync();
                }

                // Header, Fußzeile und Titel einspielen.
                Invoice.Titel = StandardTexte.Where((st) => st.KonfigArt == (Int32)RechnungKonfigArten.StandardTitel).Select((st) => st.Wert).DefaultIfEmpty(Invoice.Titel).SingleOrDefault();
                // `DefaultIfEmpty` keeps the current value when the client has no standard text of
                // this kind for the invoice type. `SingleOrDefault` throws if more than one
                // non-deleted entry of the same kind exists.
                Invoice.Rechnungstext = StandardTexte.Where((st) => st.KonfigArt == (Int32)RechnungKonfigArten.StandardText).Select((st) => st.Wert).DefaultIfEmpty(Invoice.Rechnungstext).SingleOrDefault();
                // Same rule for the footer: with no entry the current footer stays, and with two
                // or more entries an exception is thrown.
                Invoice.Fußtext = StandardTexte.Where((st) => st.KonfigArt == (Int32)RechnungKonfigArten.StandardFußtext).Select((st) => st.Wert).DefaultIfEmpty(Invoice.Fußtext).SingleOrDefault();

                ClearBusy();
            }
        }

        /// <summary>
        /// Wendet die ausgewählten Kontodaten an.
        /// </summary>
        public RelayCommand ChangeAccountCommand { get; private set; }

        /// <summary>
        /// Zeigt an, ob der Befehl <see cref="ChangeAccountCommandExecuted"/> ausgeführt werden kann.
        /// </summary>
        /// <returns>True, wenn der Befehl ausgeführt werden kann; andernfalls false.</returns>
        private Boolean ChangeAccountCommandCanExecute() => !Invoice.IsReadOnly;

        /// <summary>
        /// Wendet die ausgewählten Kontodaten an.
        /// </summary>
        /// <param name="Parameter">Befehlsargumente</param>
        private void ChangeAccountCommandExecuted(object Parameter)
        {
            IDialogService DialogService = GetDialogService("ChooseAccountDialog");

            // ViewModel anlegen.
            ChooseAccountDialogViewModel EditItem = new(Invoice.FirmaID, Invoice.PersonID, Zahlungsbedingungen, SelectedZahlungsbedingung);

            // The dialog is shown again for as long as the user confirms with OK but
            // `CheckValidArguments` rejects the input. Cancel, closing the dialog or any other
            // result ends the loop and leaves the invoice unchanged. After the data has been
            // applied, `break` leaves the loop.
            while (DialogService.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: "Zahlungsmodalität bearbeiten", viewModel: EditItem) is UICommand result && (MessageResult)result.Id == MessageResult.OK)
            {
                // Prüfung der Argumente.
                if (CheckValidArguments(EditItem))
                {
                    // Alle anderen Werte setzen.
                    ApplyAccountData(EditItem);

                    break;
                }
            }
        }

        /// <summary>
        /// Prüft, ob die Werte im <see cref="ChooseAccountDialogViewModel"/> gültig sind bzw. dass keine Aktionen
        /// des Bedieners mehr nötig sind.
        /// </summary>
        /// <param name="EditItem">Das zu prüfende ViewModel.</param>
        /// <returns>True, wenn die Prüfung keine Probleme erzeugt, andernfalls false.</returns>
        private Boolean CheckValidArguments(ChooseAccountDialogViewModel EditItem)
        {
            // The direct-debit checks run only for payment method 2. Every other method goes
            // straight to the validity-period check.
            if (EditItem.SelectedZahlungsbedingung.Zahlungsweise == 2)
            {
                // A null `Nutzungsart` counts as "not a direct-debit account", because `?.HasFlag`
                // then yields null and null is not true.
                if (EditItem.SelectedAccount.Nutzungsart?.HasFlag(BankverbindungNutzungsart.Lastschrift) != true)
                {
                    // Dialog für Bedienerabsicht.
                    if (Msg.Show("Zahlungsmodalität bearbeiten", "Kein Lastschriftkonto", "Die ausgewählte Bankverbindung ist nicht als Lastschriftkonto hinterlegt.<br/><br/>Dies kann eine etwaige Verarbeitung des Belegs verhindern.<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    // This is reached only for accounts flagged for direct debit. Each warning can
                    // be accepted with OK, so a missing mandate does not block the selection. Only
                    // Cancel sends the user back to the dialog.
                    if (!EditItem.SelectedAccount.OriginalItem.Konto.SepaLastschriftmandat)
                    {
                        // Dialog für Bedienerabsicht.
                        if (Msg.Show("Zahlungsmodalität bearbeiten", "Kein Lastschriftmandat vorhanden", "Die ausgewählte Bankverbindung ist als Lastschriftkonto hinterlegt, allerdings wurde kein Mandat erteilt.<br/><br/>Dies kann eine etwaige Verarbeitung des Belegs verhindern.<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                        {
                            return false;
                        }
                    }

                    if (EditItem.SelectedAccount.OriginalItem.Konto.Mandatsart == null)
                    {
                        // Dialog für Bedienerabsicht.
                        if (Msg.Show("Zahlungsmodalität bearbeiten", "Keine Mandatsart ausgewählt", "Die ausgewählte Bankverbindung ist als Lastschriftkonto hinterlegt, allerdings wurde zum erteilten Mandat keine Mandatsart hinterlegt.<br/><br/>Dies kann eine etwaige Verarbeitung des Belegs verhindern.<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                        {
                            return false;
                        }

                        if (EditItem.SelectedAccount.OriginalItem.Konto.Mandatsart == null)
                        {
                            // Dialog für Bedienerabsicht.
                            if (Msg.Show("Zahlungsmodalität bearbeiten", "Keine Ausführungsmodalität ausgewählt", "Die ausgewählte Bankverbindung ist als Lastschriftkonto hinterlegt, allerdings wurde zum erteilten Mandat keine Ausführungsmodalität hinterlegt.<br/><br/>Dies kann eine etwaige Verarbeitung des Belegs verhindern.<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Dialog für Bedienerabsicht.
            if (!EditItem.SelectedAccount.Gültigkeit.Contains(Invoice.DatumRe ?? DateTime.Today) && Msg.Show("Zahlungsmodalität bearbeiten", "Zeitraum nicht gültig", "Die ausgewählte Bankverbindung ist nicht mehr oder noch nicht gültig.<br/><br/>Wie wollen Sie fortfahren?", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
            {
                // Validity is checked against the invoice date, or today's date if the invoice has
                // none. This check applies to every payment method. Cancelling any warning returns
                // false, so the loop in `ChangeAccountCommandExecuted` reopens the dialog.
                return false;
            }

            // True is returned when all checks passed or the user accepted every warning with OK.
            return true;
        }

        /// <summary>
        /// Wendet die im <see cref="ChooseAccountDialogViewModel"/> eingegebenen Kontodaten an.
        /// </summary>
        /// <param name="EditItem">Das anzuwendende ViewModel.</param>
        private void ApplyAccountData(ChooseAccountDialogViewModel EditItem)
        {
            // The account is wrapped in a new `BankkontoTypeViewModel` before the payment term is
            // set. The term's change handler recomputes visibility, so the account is already in
            // place when that runs.
            Invoice.LsKonto = new BankkontoTypeViewModel(EditItem.SelectedAccount.OriginalItem.Konto);

            // Setting this property runs `OnSelectedZahlungsbedingungChanged`, which writes the
            // term ID to the invoice and updates the account visibility.
            SelectedZahlungsbedingung = EditItem.SelectedZahlungsbedingung;
        }

        /// <summary>
        /// Wählt den Debitor aus.
        /// </summary>
        public RelayCommand ChooseCustomerCommand { get; private set; }

        /// <summary>
        /// Zeigt an, ob der Befehl <see cref="ChooseCustomerCommandExecuted"/> ausgeführt werden kann.
        /// </summary>
        /// <returns>True, wenn der Befehl ausgeführt werden kann; andernfalls false.</returns>
        private Boolean ChooseCustomerCommandCanExecute() => !Invoice.IsReadOnly;

        /// <summary>
        /// Wählt den Debitor aus.
        /// </summary>
        /// <param name="Parameter">Befehlsargumente</param>
        private async void ChooseCustomerCommandExecuted(object Parameter)
        {
            IDialogService DialogService = GetDialogService("ChooseCustomerDialog");

            ChooseCustomerDialogViewModel EditItem = new(Invoice.FirmaID, Invoice.PersonID, Invoice.DebitorAdresseID, Invoice.DebitorNr);

            // Bedienerabsicht abfragen.
            switch (DialogService.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand], title: "Debitor bearbeiten", viewModel: EditItem)?.Id)
            {
                case MessageResult.OK:

                    // Customer data is applied only when the dialog returns OK. Any other result,
                    // including null, leaves the invoice untouched.
                    await ApplyCustomerDataAsync(EditItem);

                    break;
            }
        }

        /// <summary>
        /// Wendet die ausgewählten Debitor-Daten an.
        /// </summary>
        /// <param name="EditItem">Das ViewModel mit den anzuwendenden Daten.</param>
        private async Task ApplyCustomerDataAsync(ChooseCustomerDialogViewModel EditItem)
        {
            await InvoiceManager.Instance.ApplyCustomerDataAsync(Invoice, EditItem.DebitorHerkunft,
                                EditItem.DebitorNr, EditItem.DebitorID, EditItem.DebitorAddressID);

            // Both company and company-project origins count as a company debtor.
            DebitorIsCompany = new[] { RessourcenTrägerarten.Firmen, RessourcenTrägerarten.FirmenProjekt }.Contains(EditItem.DebitorHerkunft);

            // The display text is rebuilt from the invoice after the manager has written the new
            // debtor IDs into it.
            DetermineDisplayTextAsync();

            // Nachricht versenden.
            Messenger.Default.Send(new ReferenznummernControlEvent());
        }

        #endregion

        #region LoadDataAsync, SaveDataAsync

        ///<inheritdoc/>
        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Vorgangsdaten werden geladen...");

            // The collections are filled with `Add` during loading. Clearing them first prevents
            // duplicates when the view is loaded again.
            Clear();

            LoadDataAsync(data);
        }

        ///<inheritdoc/>
        public override Boolean LoadDataRequested(LoadEventMessage data) => true;

        /// <summary>
        /// Lädt die View-Inhalte asynchron.
        /// </summary>
        /// <param name="data">Die auslösende Nachricht.</param>
        private async void LoadDataAsync(LoadEventMessage data)
        {
            await using (QlDataContext db = ConnectionManager.NewDataContext($"{nameof(EditViewModel)}::{nameof(LoadDataAsync)}"))
            {
                // Alle Zahlungsbedingungen.
                foreach (RechnungenZahlungsbedingungen zb1 in await db.RechnungenZahlungsbedingungen.AsNoTracking().Where(x => !x.TechDaten.Geloescht).ToArrayAsync())
                {
                    Zahlungsbedingungen.Add(new PaymentTermViewModel(zb1));
                }

                // Alle Kreditor-Adressen für den Mandanten.
                foreach (FirmenAdressen ka in await db.FirmenAdressen.AsNoTracking().Where(x => (x.FirmaId == IdentityManager.ClientId) && !x.TechDaten.Geloescht).ToArrayAsync())
                {
                    KreditorAdressen.Add(ka);
                }
            }

            // The initial value depends only on whether a company ID is set. After a customer is
            // chosen, it is derived from the debtor origin instead.
            DebitorIsCompany = Invoice.FirmaID.HasValue;

            // This runs after the payment terms have been loaded. `Single` requires exactly one
            // non-deleted term with the invoice's ID and throws otherwise.
            DetermineSelectedZahlungbedingung();

            DetermineDisplayTextAsync();

            // The file list is read only after the invoice data is in place, because the directory
            // is derived from the invoice ID and type.
            FilesTool.UpdateEntireDirectoryFileList();

            ClearBusy();
        }

        /// <summary>
        /// Gibt den anzuzeigenden Text eines zugewiesenen Debitors zurück.
        /// </summary>
        private async void DetermineDisplayTextAsync()
        {
            String DebitorName = null;

            await using (QlDataContext db = ConnectionManager.NewDataContext($"{nameof(EditViewModel)}::{nameof(DetermineDisplayTextAsync)}"))
            {
                if (Invoice.FirmaID.HasValue)
                {
                    // `SingleAsync` throws if the referenced company does not exist.
                    DebitorName = await db.FirmenBase.AsNoTracking().Where(x => x.ID == (Invoice.FirmaID.Value)).Select(x => x.Anzeigename).SingleAsync();
                }
                else if (Invoice.PersonID.HasValue)
                {
                    NameType Name = await db.PersonenBase.AsNoTracking().Where(x => x.ID == (Invoice.PersonID.Value)).Select(x => x.Name).SingleAsync();
                    // Persons are shown with their birth name.
                    DebitorName = Name.ToString(NameType.NameFormat.NachnameVorname);
                }
            }

            // Example: number 1042 with name "Muster" gives "1042 - Muster", a number alone gives
            // "1042", and a name alone gives the name. With neither, a prompt text is shown.
            if (Invoice.DebitorNr.HasValue && !String.IsNullOrEmpty(DebitorName))
            {
                DebitorDisplayText = $"{Invoice.DebitorNr} - {DebitorName}";
            }
            else if (Invoice.DebitorNr.HasValue && String.IsNullOrEmpty(DebitorName))
            {
                DebitorDisplayText = Invoice.DebitorNr.Value.ToString();
            }
            else if (!Invoice.DebitorNr.HasValue && !String.IsNullOrEmpty(DebitorName))
            {
                DebitorDisplayText = DebitorName;
            }
            else
            {
                DebitorDisplayText = "Debitor festlegen";
            }
        }

        /// <summary>
        /// Legt die aktuell zugewiesene Zahlungsbedingung der Rechnung fest.
        /// </summary>
        private void DetermineSelectedZahlungbedingung() => SelectedZahlungsbedingung = Zahlungsbedingungen.Single(x => x.ID == Invoice.ZahlungsbedingungID);

        ///<inheritdoc/>
        public override bool SaveDataRequested(SaveEventMessage data) => !Invoice.IsReadOnly && !Invoice.IsLocked;

        ///<inheritdoc/>
        public override Boolean SaveData(SaveEventMessage data)
        {
            // While the document is being reloaded, saving is skipped and reported as successful,
            // so the caller does not block navigation.
            if (IsReload)
            {
                return true;
            }

            // Each attempt opens a new data context. Tracked entities from a failed attempt are
            // discarded, and a retry reloads the invoice from the database.
            while (true)
            {
                try
                {
                    using (QlDataContext db = ConnectionManager.NewDataContext($"{nameof(EditViewModel)}::{nameof(SaveData)}"))
                    {
                        // Den Vorgang inklusive Positionen als trackingfähige Objekte laden.
                        Rechnungen itmdb = db.Rechnungen.Where(x => x.ID == Invoice.ID).Include("Positionen").Single();

                        // Referenznummer laden, damit bei etwaiger Änderung dieselbe im lokalen Kontext bekannt ist.
                        db.Referenznummern.Include("Art").Where(x => (x.RechnungID != null) && (x.RechnungID.Value == Invoice.ID) && !x.TechDaten.Geloescht).ToArray();

                        // ViewModel in DAL-Modell übertragen.
                        Invoice.WriteValues(itmdb);

                        // Hat sich am Datenmodell des Vorgangs etwas geändert?
                        if (db.HasChanges(true))
                        {
                            // Ist das Speichern von Änderungen bzw. die Bearbeitung von Ordnern zulässig?
                            if (!InvoiceManager.Instance.CanWriteReceipts || !PermissionManager.AllowCommand<RechnungBearbeitenPage>(RechnungBearbeitenPage.EditReceiptCommand))
                            {
                                // Permissions are checked only when the written values actually
                                // changed, so an unchanged invoice can be "saved" without write
                                // rights. The exception is caught below and shown in the
                                // ignore/retry/cancel prompt.
                                throw new PermissionException("Sie besitzen nicht die erforderlichen Berechtigungen zum Bearbeiten eines Belegs.");
                            }

                            // Änderungsdatum und -Bediener ersetzen.
                            itmdb.TechDaten.GeaendertDatum = DateTime.Now;
                            // The change stamp is set only here, after the permission check.
                            // Unchanged invoices therefore keep their last modification date and
                            // user.
                            itmdb.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

                            // Änderungen übertragen.
                            db.SaveChanges();

                            // The log entry is written only after `SaveChanges` succeeded.
                            Log.Info($"{nameof(EditViewModel)}::{nameof(SaveData)} for ID: {Invoice.ID}");

                            // Datensatz aktualisieren.
                            Messenger.Default.Send(new LoadEventMessage(this, LoadReasons.Refresh, $"Refresh:{Invoice.ID}"), Invoice.Art);

                            // Referenznummer erneut laden.
                            db.Referenznummern.Include("Art").Where(x => (x.RechnungID != null) && (x.RechnungID.Value == Invoice.ID) && !x.TechDaten.Geloescht).ToArray();

                            // DAL-Modell synchronisieren.
                            Invoice.ReadValues(itmdb);
                            // Reading back after saving picks up values set by the database or by
                            // the change stamp. Reloading the reference numbers in the same
                            // context lets `ReadValues` see their current state.
                            Invoice.OriginalItem = itmdb;
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Cancel is the default button. Retry, and any result not handled explicitly,
                    // runs the loop again with a fresh context.
                    switch (Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle, Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreRetryCancel, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            // Ignore reports success to the caller even though nothing was
                            // written.
                            return true;

                        case MsgResult.Cancel:
                            // Cancel reports failure, so the caller can keep the editor open.
                            return false;

                        default:
                        case MsgResult.Retry:
                            continue;
                    }
                }
            }
        }

        #endregion

        #region Befehle

        /// <summary>
        /// Gibt den Befehl <see cref="MessageResult.OK"/> zurück.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new()
        {
            Id = MessageResult.OK,
            Caption = Resources.Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true,
        };

        /// <summary>
        /// Gibt den Befehl <see cref="MessageResult.Cancel"/> zurück.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new()
        {
            Id = MessageResult.Cancel,
            Caption = Resources.Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false,
        };

        /// <summary>
        /// Löscht die Inhalte der Collections.
        /// </summary>
        public void Clear()
        {
            // Only the payment-term and address lists are emptied. The selected term and the
            // debtor text keep their values until they are set again during loading.
            Zahlungsbedingungen.Clear();
            KreditorAdressen.Clear();
        }

        #endregion
    }
}
