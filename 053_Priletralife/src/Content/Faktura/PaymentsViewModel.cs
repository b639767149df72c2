/*
 * Manages the payments booked against one invoice. It loads the invoice's non-deleted payment rows
 * and lets the user add, duplicate, reverse, edit and soft-delete them through one string-keyed
 * command. It also keeps the totals and the invoice's payment status in step with the list. Nearly
 * every member reads Invoice, so SetInvoice must run before loading or command use. Edits go
 * through EditPayment: Confirm writes it via AddItemAsync or UpdateItemAsync, each opening its own
 * data context, and then CalculatePayment and CheckPayment recompute totals and may prompt for a
 * status change or a refund booking. SaveData persists only the invoice's ZahlStatus and
 * broadcasts a refresh message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;

namespace Priletra.life.Content.Faktura
{
    public class PaymentsViewModel : ListDataItemsViewModel<PaymentViewModel>
    {
        public PaymentsViewModel()
        {
            // Both can-execute checks read Invoice.IsLocked, so they depend on SetInvoice having
            // already run.
            OperationCommand = new RelayCommand<string>(OperationCommandExecuted, OperationCommandCanExecute);
            SetZahlStatusCommand = new RelayCommand<RechnungZahlStatus>(SetZahlStatusCommandExecuted, SetZahlStatusCommandCanExecute);
        }
        public RelayCommand<RechnungZahlStatus> SetZahlStatusCommand { get; private set; }
        private bool SetZahlStatusCommandCanExecute(RechnungZahlStatus Arg)
        {
            // The argument is not checked; any status may be chosen whenever the invoice is not
            // locked.
            return !Invoice.IsLocked;
        }
        private void SetZahlStatusCommandExecuted(RechnungZahlStatus Arg)
        {
            SetZahlstatus(Arg);
        }

        /// <summary>
        /// Sets the status directly, without CheckPayment's thresholds or prompts, and persists it
        /// at once through SaveData, which writes only when the stored status differs.
        /// </summary>
        private void SetZahlstatus(RechnungZahlStatus NewStatus)
        {
            Invoice.ZahlStatus = NewStatus;
            Log.Info($"{nameof(PaymentsViewModel)}::{nameof(SetZahlStatusCommandExecuted)} for Invoice-Id: {Invoice.ID} - Zahlstatus geändert in {Invoice.ZahlStatus}");
            SaveData();
        }

        public RelayCommand<string> OperationCommand { get; private set; }
        private bool OperationCommandCanExecute(string Arg)
        {
            // A locked invoice disables every operation, including Clear and Confirm.
            if (Invoice.IsLocked) return false;
            switch (Arg)
            {
                case "Edit":
                    return SelectedItem != null;
                case "Confirm":
                    return true;
                case "Clear":
                    return true; ;
                case "Add":
                    return true;
                case "Duplicate":
                    return SelectedItem != null;
                case "Delete":
                    // An empty selection disables Delete, and so does a selection in which any
                    // payment has a KontoumsatzID value, even if the others have none.
                    if (SelectedItems.Any())
                    {
                        return !SelectedItems.Any(x => x.KontoumsatzID.HasValue);
                    }
                    else
                    {
                        return false;
                    }
                case "Storno":
                    return SelectedItem != null;
                // Unknown keys are disabled, matching the no-op default branch in
                // OperationCommandExecuted.
                default: return false;
            }
        }
        private void OperationCommandExecuted(string Arg)
        {
            // Delete and Confirm are async void and return to this method at their first await, so
            // the cursor is reset here before their saves finish; Confirm sets and clears its own
            // cursor for that reason.
            Mouse.OverrideCursor = Cursors.Wait;
            switch (Arg)
            {
                case "Edit":
                    // CancelEdit reverts unsaved changes on a payment currently in Edit mode
                    // before the editor is replaced; without it those changes would stay on the
                    // list item.
                    CancelEdit();
                    StartEdit(SelectedItem);
                    break;
                case "Confirm":
                    Confirm();
                    break;
                case "Clear":
                    Cancel();
                    break;
                case "Add":
                    CancelEdit();
                    StartAdd();
                    break;
                case "Duplicate":
                    CancelEdit();
                    StartDuplicate(SelectedItem);
                    break;
                case "Delete":
                    Delete(SelectedItems);
                    break;
                case "Storno":
                    CancelEdit();
                    StartStorno(SelectedItem);
                    break;
                default:
                    break;
            }
            Mouse.OverrideCursor = null;
        }
        private void StartStorno(PaymentViewModel Item)
        {
            // A reversal is a new payment with the same date and method and the negated amount.
            // For example, 150.00 becomes -150.00 with the remark "Storno: <remark or Buchung> vom
            // <date>". Nothing is saved until Confirm.
            EditMode = EditModes.Add;
            Log.Info($"Start storno payment for {Item.ID}.");
            var p = new PaymentViewModel()
            {
                RechnungID = Invoice.ID,
                Datum = Item.Datum,
                Zahlungsweise = Item.Zahlungsweise,
                Betrag = Item.Betrag * -1m,
                Bemerkungen = "Storno: " + (Item.Bemerkungen ?? "Buchung") + " vom " + Item.Datum.ToShortDateString()
            };
            EditPayment = new PaymentEditViewModel(p);
        }
        private void StartDuplicate(PaymentViewModel Item)
        {
            // The copy gets no ID from the source, and EditMode is Add, so Confirm inserts it as a
            // new row.
            EditMode = EditModes.Add;
            Log.Info($"Start duplicate payment for {Item.ID}.");
            var p = new PaymentViewModel()
            {
                RechnungID = Invoice.ID,
                Datum = Item.Datum,
                Zahlungsweise = Item.Zahlungsweise,
                Betrag = Item.Betrag,
                Bemerkungen = Item.Bemerkungen
            };
            EditPayment = new PaymentEditViewModel(p);
        }
        private void StartAdd()
        {
            // A new payment starts dated now, paid by Überweisung and tied to the current invoice;
            // the amount keeps its default.
            var p = new PaymentViewModel()
            {
                RechnungID = Invoice.ID,
                Datum = DateTime.Now,
                Zahlungsweise = Zahlarten.Überweisung
            };
            StartAdd(p);
        }
        /// <summary>
        /// CheckPayment also uses this overload to open the editor with a prefilled refund row.
        /// </summary>
        private void StartAdd(PaymentViewModel Item)
        {
            EditMode = EditModes.Add;
            Log.Info("Start add payment.");
            EditPayment = new PaymentEditViewModel(Item);
        }
        /// <summary>
        /// Each failed attempt shows an Abort/Retry/Ignore dialog with Retry preselected. Only
        /// Retry repeats the insert; Abort or Ignore leaves the loop and returns false, and the
        /// item is then not added to Items.
        /// </summary>
        private async Task<bool> AddItemAsync(PaymentViewModel Item)
        {
            bool Done = false;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext("PaymentsViewModel::AddItemAsync"))
                    { 
                        var DbItem = new RechnungenZahlungen();
                        // WriteValues fills the fresh entity from the view model, and the entity
                        // is added as a new row.
                        Item.WriteValues(DbItem);
                        db.RechnungenZahlungen.Add(DbItem);
                        await db.SaveChangesAsync();
                        // The saved entity is read back so Item carries values set by the save,
                        // which the log line reports as Item.ID. OriginalItem is then set so later
                        // edits compare against the stored state.
                        Item.ReadValues(DbItem);
                        Item.OriginalItem = DbItem;
                    }
                    // The item joins the list only after the insert succeeded, so a failed save
                    // leaves the list and totals unchanged.
                    Items.Add(Item);
                    Log.Info($"Payment added with Id {Item.ID}");
                    return true;
                }
                catch (Exception E)
                {
                    Log.Info($"Payment-AddItemAsync-Exception: " + E.Message);
                    Done = Msg.Show("Vorgang bearbeiten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf." +
                        @"<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Retry;
                }
            } while (Done);
            return false;
        }
        private void StartEdit(PaymentViewModel Item)
        {
            EditMode = EditModes.Edit;
            Log.Info($"Start edit payment with Id {Item.ID}.");
            // Unlike Add, the editor wraps the list item itself, so edits show in the list at
            // once; CancelEdit undoes them with RestoreOriginalValues.
            EditPayment = new PaymentEditViewModel(Item);
        }
        /// <summary>
        /// Delete also uses this method to persist the soft-delete flags. SingleAsync throws when
        /// no row or more than one row matches the ID, and that exception ends up in the retry
        /// dialog below.
        /// </summary>
        private async Task<bool> UpdateItemAsync(PaymentViewModel Item)
        {
            bool Done = false;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext("PaymentsViewModel::UpdateItemAsync"))
                    {
                        var DbItem = await db.RechnungenZahlungen.SingleAsync(b => b.ID == Item.ID);
                        Item.WriteValues(DbItem);
                        // The change date and user are stamped only when WriteValues altered the
                        // tracked entity. Otherwise nothing is written, and the method still
                        // returns true.
                        if (db.HasChanges())
                        {
                            DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                            DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            await db.SaveChangesAsync();
                            Log.Info($"Payment updated with Id {Item.ID}");
                            Item.ReadValues(DbItem);
                            Item.OriginalItem = DbItem;
                        }
                    }
                    return true;
                }
                catch (Exception E)
                {
                    Log.Info($"PaymentsViewModel-UpdateItem-Exception: {E.Message}");
                    Done = Msg.Show("Vorgang bearbeiten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf." + 
                        @"<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Retry;
                }
            } while (Done);
            return false;
        }
        private async void Delete(List<PaymentViewModel> Items)
        {
            // The permission is checked before the confirmation prompt, so without the right no
            // dialog is shown and nothing is changed.
            if (!PermissionManager.AllowCommand<RechnungBearbeitenPage>(RechnungBearbeitenPage.EditPaymentCommand))
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Bearbeiten von Zahlungen.");
            }

            string MsgCaption, MsgText;
            // A single selection is named by its date; the Delete can-execute check makes sure at
            // least one payment is selected.
            if (Items.Count > 1)
            {
                MsgCaption = "Zahlungen löschen";
                MsgText = $"Wollen Sie die {Items.Count} ausgewählten Zahlungen wirklich löschen?";
            }
            else
            {
                MsgCaption = "Zahlung löschen";
                MsgText = $"Wollen Sie die Zahlung vom {Items.First().Datum.ToShortDateString()} wirklich löschen?";
            }

            if (Msg.Show("Vorgang bearbeiten", MsgCaption, MsgText, 
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Yes)
            {
                SetBusy("Löschvorgang wird ausgeführt...");
                // The parameter shadows the Items property, so removal uses base.Items. Iterating
                // a ToArray snapshot keeps the loop valid while items leave the list.
                foreach (var Item in Items.ToArray())
                {
                    // The previous flag values are kept so a failed save can put the in-memory
                    // item back exactly as it was.
                    var t = Item.TechDaten;
                    var WasGeloescht = t.Geloescht;
                    var OldGeloeschtDatum = t.GeloeschtDatum;
                    var OldGeloeschtUser = t.GeloeschtUser;
                    // These flags are set on the item before the save; if the save fails, they
                    // are reset to their previous values on the in-memory item.
                    t.Geloescht = true;
                    t.GeloeschtDatum = DateTime.Now;
                    t.GeloeschtUser = MainModule.ActUser.Acronym;
                    // Deletion is soft: the row stays with Geloescht set, and LoadDataAsync
                    // filters such rows out on the next load.
                    if (await UpdateItemAsync(Item))
                    {
                        Log.Info($"Payment deleted with Id {Item.ID}");
                        base.Items.Remove(Item);
                    }
                    else
                    {
                        t.Geloescht = WasGeloescht;
                        t.GeloeschtDatum = OldGeloeschtDatum;
                        t.GeloeschtUser = OldGeloeschtUser;
                    }
                }
                ClearBusy();
            }
            // Totals and the status check run even when the user answered No. When CheckPayment
            // returns false, a refund row is already in the editor and must not be replaced by
            // StartAdd.
            CalculatePayment();
            if (CheckPayment())
            {
                StartAdd();
            }
        }
        private async void Confirm()
        {
            if (!PermissionManager.AllowCommand<RechnungBearbeitenPage>(RechnungBearbeitenPage.EditPaymentCommand))
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Bearbeiten von Zahlungen.");
            }

            // Only exactly zero is rejected; negative amounts pass, as reversals and refunds need
            // them.
            if (EditPayment.Payment.Betrag == 0.00m)
            {
                Msg.Show("Vorgang bearbeiten", "Angaben unzulässig", "Ein Betrag von 0,00 € ist nicht zulässig." + 
                    @"<br/><br/>Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Stop, MsgResult.None);
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            // EditMode, set by the Start methods, decides between insert and update. The save
            // result is not checked, so totals are recalculated even after an abandoned save.
            if (EditMode == EditModes.Add)
            {
                await AddItemAsync(EditPayment.Payment);
            }
            else
            {
                await UpdateItemAsync(EditPayment.Payment);
            }
            CalculatePayment();
            if (CheckPayment())
            {
                StartAdd();
            }
            Mouse.OverrideCursor = null;
        }
        private void CalculatePayment()
        {
            // Example: a gross total of 1000.00 with payments of 600.00 and 300.00 gives
            // GesamtZahlung 900.00 and AusstehendeZahlung 100.00. An overpaid invoice makes the
            // outstanding amount negative.
            GesamtZahlung = Items.Sum(x => x.Betrag);
            AusstehendeZahlung = Invoice.GesamtbetragBrutto - GesamtZahlung;
        }
        /// <summary>
        /// Returns false only when the user accepted a refund booking and the editor now holds it,
        /// which tells callers not to call StartAdd.
        /// </summary>
        internal bool CheckPayment()
        {
            decimal Betrag = Invoice.GesamtbetragBrutto;
            decimal Bezahlt = GesamtZahlung;
            // The paid ratio is rounded by RoundFinancial before the comparisons. 950/1000 gives
            // 0.95, which is above 0.90 and offers closing; 900/1000 gives 0.90, which counts as
            // too little. A gross amount of 0 makes this decimal division throw
            // DivideByZeroException.
            decimal Bezahlung = (Bezahlt / Betrag).RoundFinancial();
            bool Abschlussfähig = Bezahlung > 0.90m;
            bool ZuwenigBezahlt = Bezahlung <= 0.90m;
            // Rounding matters here: 1010/1000 gives 1.01 and counts as overpaid, while a ratio
            // that rounds to 1.00 does not.
            bool OvePayment = Bezahlung > 1.00m;

            // A null status is handled as Offen; statuses not listed in the cases are left
            // unchanged by this switch.
            switch (Invoice.ZahlStatus ?? RechnungZahlStatus.Offen)
            {
                case RechnungZahlStatus.Offen:
                case RechnungZahlStatus.Überfällig:
                case RechnungZahlStatus.TeilweiseBezahlt:
                    // If the user declines closing, control falls through to the partial check.
                    // For example, an Überfällig invoice with 200.00 paid becomes
                    // TeilweiseBezahlt, while nothing paid leaves the status as it is.
                    if (Abschlussfähig)
                    {
                        if (Msg.Show("Vorgang bearbeiten", "Zahlstatus ändern", $@"Die Rechnung ist zu {Bezahlung:P2} bezahlt.<br/><br/>Möchten Sie die Zahlung als ""abgeschlossen"" markieren?", MsgButtons.YesNo, MsgIcons.None) == MsgResult.Yes)
                        {
                            Invoice.ZahlStatus = RechnungZahlStatus.Bezahlt;
                            break;
                        }
                    }
                    if (Bezahlt != 0m)
                    {
                        Invoice.ZahlStatus = RechnungZahlStatus.TeilweiseBezahlt;
                    }
                    break;
                case RechnungZahlStatus.Bezahlt:
                    // A status of Bezahlt is reopened only with the user's consent, and only when
                    // the ratio is at or below 0.90. The new status depends on whether anything
                    // was paid at all.
                    if (ZuwenigBezahlt)
                    {
                        if (Msg.Show("Vorgang bearbeiten", "Zahlstatus ändern", $@"Die Rechnung wurde bereits als bezahlt markiert, ist jedoch erst zu {Bezahlung:P2} bezahlt.<br/><br/>Möchten Sie die Zahlung als ""{(Bezahlt != 0m ? "teilweise bezahlt" : "nicht bezahlt")}"" markieren?", MsgButtons.YesNo, MsgIcons.None) == MsgResult.Yes)
                        {
                            if (Bezahlt != 0m)
                            {
                                Invoice.ZahlStatus = RechnungZahlStatus.TeilweiseBezahlt;
                            }
                            else
                            {
                                Invoice.ZahlStatus = RechnungZahlStatus.Offen;
                            }
                        }
                    }
                    break;
            }
            // This check runs after the status handling, whatever status was chosen. For example,
            // 1050.00 paid on 1000.00 offers a Gutschrift row of -50.00.
            if (OvePayment)
            {
                if (Msg.Show("Vorgang bearbeiten", "Überzahlung", $@"Die Rechnung ist um {Bezahlt - Betrag:c} überbezahlt.<br/><br/>Soll der Restbetrag als Rückzahlung gebucht werden?<br/><br/>Wenn ja, wird die Buchungszeile für die Rückzahlung vorbereitet.", MsgButtons.YesNo, MsgIcons.None) == MsgResult.Yes)
                {
                    StartAdd(new PaymentViewModel()
                    {
                        RechnungID = Invoice.ID,
                        Bemerkungen = "Rückzahlung aufgrund einer Überzahlung",
                        Betrag = decimal.MinusOne * (Bezahlt - Betrag),
                        Datum = DateTime.Now,
                        Zahlungsweise = Zahlarten.Gutschrift
                    });
                    return false;
                }
            }
            return true;
        }
        private void Cancel()
        {
            CancelEdit();
            StartAdd();
        }
        private void CancelEdit()
        {
            // Only Edit mode works on a live list item; in Add mode the editor holds a detached
            // new PaymentViewModel, which can simply be dropped.
            if (EditMode == EditModes.Edit)
            {
                EditPayment.Payment.RestoreOriginalValues();
            }
        }
        internal void SetInvoice(InvoiceViewModel Invoice)
        {
            // Must run before LoadData and before any command is used, since both read Invoice
            // throughout.
            this.Invoice = Invoice;
        }
        
        public EditModes EditMode
        {
            get
            {
                return GetValue<EditModes>(nameof(EditMode));
            }
            set
            {
                // The EditModeChanged callback keeps EditCaption in step with the mode.
                SetValue(value, EditModeChanged, nameof(EditMode));
            }
        }
        private void EditModeChanged()
        {
            switch (EditMode)
            {
                case EditModes.Add:
                    EditCaption = "Neue Zahlung";
                    break;
                case EditModes.Edit:
                    EditCaption = "Zahlung bearbeiten";
                    break;
                default:
                    break;
            }
        }
        public String EditCaption
        {
            get
            {
                return GetValue<String>(nameof(EditCaption));
            }
            set
            {
                SetValue(value, nameof(EditCaption));
            }
        }
        public InvoiceViewModel Invoice
        {
            get
            {
                return GetValue<InvoiceViewModel>(nameof(Invoice));
            }
            set
            {
                SetValue(value, nameof(Invoice));
            }
        }
        public PaymentEditViewModel EditPayment
        {
            get
            {
                return GetValue<PaymentEditViewModel>(nameof(EditPayment));
            }
            set
            {
                SetValue(value, nameof(EditPayment));
            }
        }
        public decimal GesamtZahlung
        { 
            get 
            {
                return GetValue<decimal>(nameof(GesamtZahlung));
            }
            set
            {
                SetValue(value, nameof(GesamtZahlung));
            }
        }
        public decimal AusstehendeZahlung 
        {
            get
            {
                return GetValue<decimal>(nameof(AusstehendeZahlung));
            }
            set
            {
                SetValue(value, nameof(AusstehendeZahlung));
            }
        }
        private void Clear()
        {
            Items.Clear();
        }
        /// <summary>
        /// The list is cleared synchronously, but the load itself is not awaited, so callers return
        /// before the items arrive; LoadDataAsync clears the busy state when it ends.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Zahlungen werden geladen...");
            Clear();
            LoadDataAsync(data);
        }
        private async void LoadDataAsync(LoadEventMessage data)
        {
            await using (var db = ConnectionManager.NewDataContext("PaymentViewModel::LoadDataAsync"))
            {
                // Only rows of the current invoice that are not soft-deleted are loaded.
                foreach (var l in await db.RechnungenZahlungen.Where(x => x.RechnungID == Invoice.ID && x.TechDaten.Geloescht == false).ToArrayAsync())
                {
                    Items.Add(new PaymentViewModel(l));
                }
            }
            // After the load, the first payment is selected, totals are computed, and a fresh add
            // form is opened.
            EvaluateSelectedItem();
            CalculatePayment();
            StartAdd();
            ClearBusy();
        }
        private void EvaluateSelectedItem()
        {
            SelectedItem = Items.FirstOrDefault();
        }
        
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Saving is only requested when the invoice is writable for the user and not locked.
            return !Invoice.PermissionReadOnly && !Invoice.IsLocked;
        }

        /// <summary>
        /// Loops until the save succeeds or the user picks Ignore, which returns true as if it had
        /// succeeded, or Abort, which returns false. Retry and any other result try again; Abort is
        /// the preselected result.
        /// </summary>
        public override bool SaveData(SaveEventMessage data = null)
        {
            while (true) /* Next */
            {
                try
                {
                    // The locked check is inside the try, so it is reported through the same error
                    // dialog as a failed save.
                    if (Invoice.IsLocked) { throw new InvalidOperationException($"Der Beleg kann nicht bearbeitet werden, da er blockiert ist."); }

                    /* save the values to db */
                    using (var db = ConnectionManager.NewDataContext("EditViewModel::SaveData"))
                    {
                        var r = db.Rechnungen
                            .Include("Positionen")
                            .Include("Referenznummern")
                            .Include("Referenznummern.Art")
                            .Single(x => x.ID == Invoice.ID);
                        
                        // The entity stores the status as a nullable int, so the enum is cast for
                        // both the comparison and the assignment; an unchanged status skips the
                        // write entirely.
                        if (r.ZahlStatus != (int?)Invoice.ZahlStatus)
                        {
                            r.ZahlStatus = (int?)Invoice.ZahlStatus;
                            r.TechDaten.GeaendertDatum = DateTime.Now;
                            r.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            db.SaveChanges();
                            Log.Info($"{nameof(PaymentsViewModel)}::{nameof(SaveData)} for Invoice-Id: {Invoice.ID}");
                            // The invoice view model is refreshed from the saved entity.
                            Invoice.ReadValues(r);
                            // A refresh for this invoice's ID is sent with Invoice.Art as the
                            // messenger token, so only receivers registered for that token get it.
                            Messenger.Default.Send(new LoadEventMessage(this, LoadReasons.Default, $"Refresh:{Invoice.ID}"), Invoice.Art);
                        }
                        return true;
                    }
                }
                catch (Exception E)
                {
                    switch (Msg.Show(Resources.Strings.SaveErrorMessageDialogTilte, Resources.Strings.SaveErrorMessageTitle, Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Abort, E))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Retry: /* Try again... */
                        default:
                            continue;
                    }
                }
            }
        }
    }
}
