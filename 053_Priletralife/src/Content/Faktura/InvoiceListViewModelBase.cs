/*
 * Base for the list views that show one kind of receipt, given by Type, and run the receipt
 * commands against the selected rows. ActionCommand takes a string key: ActionCommandCanExecute
 * enables or disables each key from the current selection, and ActionCommandExecuted sends it to
 * the matching Start method. Changes that affect other users (processing, cancelling, deleting)
 * first take database locks through LockReceiptsAsync, which stores them in ReceiptLocks for later
 * release. Loading starts in LoadData, from the messenger, a filter property change or a command.
 * LoadDataAsync builds the filter expression, keeps it in LastQuery for later refreshes, and
 * EnsureBezügeAsync then fills in each row's context text.
 */
using DevExpress.Mvvm;
using DevExpress.XtraScheduler;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Documents;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types;
using Priletra.life.Types.Querying;
using Priletra.life.Types.Querying.Sorting;
using Priletra.life.ViewModels.MappingContexts;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.AppConfig;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Raldero.Types.ViewModels;
using Priletra.common;
namespace Priletra.life.Content.Faktura
{
    /// <summary>
    /// Die grundlegende Logik für das alle Rechnungslisten. Formularlogik wird enthalten sein
    /// </summary>
    public abstract partial class InvoiceListViewModelBase : ListDataItemsViewModel<InvoiceViewModel>
    {
        #region Members
        /// <summary>
        /// Set to true only in OnFilterTimeSpanChanged. LoadDataRequested returns this flag, so
        /// load requests are turned down until the time span has been assigned through its property
        /// at least once.
        /// </summary>
        private bool IsInitialized = false;
        private bool IsSendActive = false;
        /// <summary>
        /// Locks from the most recent LockReceiptsAsync call; each call overwrites the field.
        /// StartReceiptProcess releases part of it in its finally block, and UnlockExistingLocks
        /// releases all of it and sets it to null.
        /// </summary>
        private TransactionLock[] ReceiptLocks;
        /// <summary>
        /// Filter built by the last non-refresh load. The lambda captures the locals of the
        /// LoadDataAsync call that built it, so a refresh runs the same search and time span again,
        /// even if FilterTimespan or QuickSearchText have changed since then.
        /// </summary>
        private Expression<Func<Rechnungen, bool>> LastQuery;
        #endregion
        #region AbstractMembers
        /// <summary>
        /// Receipt kind shown by this list. It is compared with Rechnungen.Art in the query, it
        /// disables processing for templates, and it is the key for PageVm's must-refresh flags.
        /// </summary>
        public abstract RechnungArten Type { get; }
        public abstract Visibility TimeSpanVisibility { get; }
        public abstract Visibility GroupVisibility { get; }
        public abstract string TypeNameProposition { get; }
        /// <summary>
        /// Process-wide DevExpress messenger. Registrations made through InitialzeMessenger are
        /// keyed by receipt kind.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;
        #endregion
        #region Constructors
        /// <summary>
        /// Wires the string-keyed command to its can-execute and execute pair, and gives
        /// FilterTimespan a starting value that LoadDataAsync can read.
        /// </summary>
        public InvoiceListViewModelBase()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            SetValue(TimeInterval.Empty, nameof(FilterTimespan));
        }
        /// <summary>
        /// Registers for LoadEventMessage with the receipt kind as token and without inherited
        /// message types. Only messages sent with that exact token reach this list, and nothing
        /// arrives until this method has been called.
        /// </summary>
        internal void InitialzeMessenger(RechnungArten Type)
        {
            Messenger.Register<LoadEventMessage>(this, Type, false, MessageReceived);
        }
        /// <summary>
        /// The message passed on is never null here, so LoadData always reloads for messenger
        /// traffic.
        /// </summary>
        private void MessageReceived(LoadEventMessage Data)
        {
            LoadData(Data);
        }
        #endregion
        #region Command Relays
        public RelayCommand<string> ActionCommand { get; private set; }
        /// <summary>
        /// Returns false for a null key and for any unknown key. hsi only needs SelectedItem to be
        /// set, while hsis1 needs exactly one row in SelectedItems. Permissions are checked when a
        /// command runs, not here.
        /// </summary>
        internal bool ActionCommandCanExecute(string Arg)
        {
            if (Arg == null)
            {
                return false;
            }
            var vm = this as VorlageViewModel;
            var hsi = (SelectedItem != null);
            var hsis1 = (SelectedItems.Count == 1);
            switch (Arg)
            {
                case "ReceiptAdd": return true;
                case "ReceiptDuplicate": return hsi;
                case "ReceiptEdit": return hsi;
                case "ReceiptCopy": return hsi;
                case "ReceiptPaste": return true;
                // Enabled for every list except templates, whatever the selection.
                // ActionCommandExecuted filters out rows that can't be processed, and
                // StartReceiptProcess reports when none are left.
                case "ReceiptProcess": return (Type != RechnungArten.Vorlage);
                case "PdfShow": return hsis1;
                case "PdfRenew": return hsi;
                case "ExportXRechnung": return hsi;
                case "ReceiptSendMail": return hsi;
                case "ReceiptCancel": return hsis1;
                case "ReceiptDelete": return HasSelectedItems;
                case "Transform:OfferToInvoice": return hsis1;
                case "Transform:ConfirmationToInvoice": return hsis1;
                case "Transform:OfferToRefund": return hsis1;
                case "Transform:OfferToConfirmation": return hsis1;
                case "ReceiptReversePayments": return hsi;

                // The template group keys depend on members of VorlageViewModel. In any other list
                // vm is null, so every one of them except GroupAdd returns false.
                case "GroupAdd": return true;
                case "GroupEdit": return vm?.HasSelectedGroup ?? false;
                case "GroupDelete": return vm?.HasSelectedGroup ?? false;
                case "GroupMove": return vm?.HasSelectedItems ?? false;
                case "ExecuteSelected": return vm?.HasSelectedItems ?? false;
                case "GroupExecute": return vm?.HasSelectedGroup ?? false;
                case "SyncTemplates": return vm?.HasSelectedGroup ?? false;

                default: return false;
            }
        }
        /// <summary>
        /// Uses the same keys as ActionCommandCanExecute, but an unknown key throws
        /// ArgumentOutOfRangeException instead of being ignored. Template keys are no-ops outside
        /// VorlageViewModel because of the null-conditional calls.
        /// </summary>
        internal void ActionCommandExecuted(string Arg)
        {
            var vm = this;
            var vm_vorlage = this as VorlageViewModel;
            switch (Arg)
            {
                case "ReceiptAdd": StartReceiptAddAsync(vm); break;
                case "ReceiptDuplicate": StartReceiptAddAsync(vm, vm.SelectedItem); break;
                case "ReceiptEdit": StartReceiptEdit(vm); break;
                case "ReceiptCopy": StartReceiptCopy(); break;
                case "ReceiptPaste": StartReceiptPaste(); break;
                // Passes on only the selected rows that are not yet processed and are not
                // templates. If the selection holds only processed rows, the array is empty and
                // StartReceiptProcess shows its hint.
                case "ReceiptProcess": StartReceiptProcess(vm.SelectedItems.Where(x => (x.Status != RechnungStatus.Verarbeitet) && (x.Art != RechnungArten.Vorlage)).ToArray()); break;
                case "PdfShow": StartPdfShow(); break;
                case "PdfRenew": StartPdfRenew(); break;
                case "ExportXRechnung": this.StartExportXRechnung(); break;
                case "ReceiptSendMail": this.StartReceiptSendMail(); break;
                case "ReceiptCancel": StartReceiptCancel(); break;
                case "ReceiptDelete": StartReceiptDelete(); break;
                case "Transform:OfferToInvoice": this.StartTransformOfferToInvoice(); break;
                case "Transform:ConfirmationToInvoice": this.StartTransformConfirmationToInvoice(); break;
                case "Transform:OfferToRefund": this.StartTransformOfferToRefund(); break;
                case "Transform:OfferToConfirmation": this.StartTransformOfferToConfirmation(); break;
                case "ReceiptReversePayments": StartReceiptReversePayments(); break;
                // Vorlagen:
                case "GroupAdd": vm_vorlage?.StartGroupAdd(); break;
                case "GroupEdit": vm_vorlage?.StartGroupEdit(); break;
                case "GroupDelete": vm_vorlage?.StartGroupDelete(); break;
                case "GroupMove": vm_vorlage?.StartGroupMove(); break;
                // GroupExecute runs every loaded row, while ExecuteSelected runs only the
                // selection.
                case "GroupExecute": vm_vorlage?.StartExecuteTemplates(vm.Items); break;
                case "ExecuteSelected": vm_vorlage?.StartExecuteTemplates(vm.SelectedItems); break;
                case "SyncTemplates": vm_vorlage?.StartSyncContracts(); break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Arg));
            }
        }
        /// <summary>
        /// Creates a new receipt (based on the prototype, if given) and opens it in the edit page.
        /// </summary>
        /// <param name="VM">The list view model</param>
        /// <param name="Prototype">The prototype view model the new receipt is based on</param>
        private async void StartReceiptAddAsync(InvoiceListViewModelBase VM, InvoiceViewModel? Prototype = null)
        {
            // Checked before the busy indicator is set, so a denied user sees no busy state at
            // all.
            if (!InvoiceManager.Instance.CanCreateReceipt)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Erstellen von neuen Belegen.");
            }
            this.SetBusy("Beleg wird erstellt...");
            try
            {
                // Only template lists pass a group, the currently selected one, so the new
                // template lands in that group. Every other kind passes null.
                var GroupId = (VM.Type == RechnungArten.Vorlage ? (int?)((VorlageViewModel)VM).SelectedGroup.Id : null);
                var Receipt = await InvoiceManager.Instance.CreateNewInvoice(Prototype, VM.Type, GroupId);
                // Inserted at the top and selected, because StartReceiptEdit opens SelectedItem.
                VM.Items.Insert(0, new InvoiceViewModel(Receipt));
                VM.SelectedItem = VM.Items.First();
                StartReceiptEdit(VM);
            }
            catch (PermissionException) { throw; }
            catch (Exception) { throw; }
            finally
            {
                this.ClearBusy();
            }
        }
        private void StartReceiptEdit(InvoiceListViewModelBase VM)
        {
            OpenReceiptEditPage(VM.SelectedItem);
        }
        /// <summary>
        /// Checks the edit permission of FakturierungPage, then always opens a new tab with the
        /// receipt ID as parameter and the title from InvoiceManager.
        /// </summary>
        private void OpenReceiptEditPage(InvoiceViewModel VM)
        {
            if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.EditCommand))
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Öffnen von Belegen.");
            }
            Priletra.life.Navigation.NavigationProvider.NavigateToPage<RechnungBearbeitenPage>(InvoiceManager.Instance.GetPageTitle(VM), Priletra.Navigator.PageManager.NewTabOption.Always, VM.ID);
        }
        private void StartReceiptCopy()
        {
        }
        private void StartReceiptPaste()
        {
        }
        /// <summary>
        /// Works in stages: confirm, validate each receipt, lock the rest, process them, print,
        /// unlock. A validation error lets the user skip that receipt (OK) or stop everything
        /// (Cancel). Any other dialog result keeps the receipt in the batch. If locking fails,
        /// LockReceiptsAsync has already released the locks and shown which receipts are held, so
        /// only the busy state is cleared here.
        /// </summary>
        private async void StartReceiptProcess(InvoiceViewModel[] ReceiptsToProcess)
        {
            if (!ReceiptsToProcess.Any())
            {
                Msg.Show("Belege", "Verarbeiten nicht möglich", "Belege können nur verarbeitet werden, wenn sie noch nicht verarbeitet wurden.<br/>Vorlagen können nicht verarbeitet werden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }
            else if (Msg.Show("Belege", "Belege verarbeiten", "Das Verarbeiten " + ReceiptsToProcess.Length.SelectCase("", "des Belegs", "der {} Belege") + " schließt diese ab und vergibt eine Belegnummer.<br/>Anschließend können die betroffenen Belege nicht mehr bearbeitet werden.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning) != MsgResult.Yes)
            {
                return;
            }
            this.SetBusy("Belege werden überprüft...");
            // Receipts the user chose to skip after a failed check.
            List<InvoiceViewModel> Except = new List<InvoiceViewModel>(ReceiptsToProcess.Length);
            foreach (var x in ReceiptsToProcess)
            {
                try
                {
                    InvoiceManager.Instance.CheckReceiptForProcessing(x);
                }
                catch (PermissionException)
                {
                    this.ClearBusy();
                    throw;
                }
                catch (Exception exex)
                {
                    switch (Msg.Show("Belegwesen", $"Fehler bei Beleg Id {x.ID:D5}", "Die Überprüfung des Belegs hat folgenden Fehler ergeben:<br/><br/>" + exex.Message + "<br/><br/>Die Fehleranalyse enthält etwaige detailiertere Informationen.<br/><br/>Wenn Sie OK klicken, wird dieser Beleg nicht verarbeitet.", MsgButtons.OKCancel, MsgIcons.Error, MsgResult.Retry))
                    {
                        case MsgResult.OK:
                            Except.Add(x);
                            break;
                        case MsgResult.Cancel:
                            this.ClearBusy();
                            return;
                    }
                }
            }
            // Except uses the default equality of the view models, so it removes exactly the
            // instances collected above.
            var ProcessableReceipts = ReceiptsToProcess.Except(Except).ToArray();
            this.SetBusy("Belege werden für andere Benutzer gesperrt...");
            if (await LockReceiptsAsync(ProcessableReceipts))
            {
                this.SetBusy("Belege werden verarbeitet...");
                Rechnungen[] ReceiptsPrinted = null;
                try
                {
                    // Receipts whose interface flags ask for printing, e-mail or export. Receipts
                    // that are processed without these flags don't appear here.
                    var ReceiptPrintList = await ReceiptProcessCore(ProcessableReceipts);
                    ReceiptsPrinted = ReceiptPrintList.ToArray();
                    this.ClearBusy();
                    await PageVm.StartPrintReceipts(ReceiptPrintList);
                }
                catch (PermissionException)
                {
                    this.ClearBusy();
                    throw;
                }
                catch (Exception)
                {
                    this.ClearBusy();
                    throw;
                }
                finally
                {
                    // Locks whose origin item is among the receipts handed to printing are not
                    // released here; all the others are. If processing threw before
                    // ReceiptsPrinted was set, the Contains test is null, so every lock is
                    // released.
                    await UnlockReceiptsAsync(ReceiptLocks.Where(x => ReceiptsPrinted?.Contains(x.OriginDbItem) != true));
                }
            }
            else
            {
                this.ClearBusy();
            }
        }
        /// <summary>
        /// Handles one receipt at a time, each in its own data context that is saved and disposed
        /// before the list row is reloaded. On an error the user can Ignore, which skips the
        /// receipt, or answer Cancel, which returns the receipts collected so far. Any other answer
        /// retries the same receipt. OnlyRegenerate is passed through to ProcessReceipt and marks
        /// the log entry.
        /// </summary>
        private async Task<ConcurrentQueue<Rechnungen>> ReceiptProcessCore(InvoiceViewModel[] ReceiptsToProcess, bool OnlyRegenerate = false)
        {
            var ReceiptPrintList = new ConcurrentQueue<Rechnungen>();
            int Counter = 0, Count = ReceiptsToProcess.Length;
            foreach (var Item in ReceiptsToProcess)
            {
                while (true)
                {
                    // Counts attempts, not receipts. For example, three receipts where one is
                    // retried once show 4/3 as the last busy text.
                    Counter++;
                    this.SetBusy($"Belege werden verarbeitet...{Counter}/{Count}");
                    try
                    {
                        await using (var db = ConnectionManager.NewDataContext(nameof(ReceiptProcessCore)))
                        {
                            var ProcessedReceipt = await InvoiceManager.Instance.ProcessReceipt(db, Item.ID, OnlyRegenerate);
                            await db.SaveChangesAsync();
                            Log.Info($"Beleg mit Id {Item.ID} verarbeitet zu #{Item.ReNr} {(OnlyRegenerate ? " (Regenerierung)" : "")}.");
                            var SchnittstelleArt = (RechnungenSchnittstellenArt)ProcessedReceipt.SchnittstellenArt;
                            // Only receipts meant for printing, ENet export or e-mail go into the
                            // print queue. The others are processed but not passed on.
                            if (SchnittstelleArt.HasFlag(RechnungenSchnittstellenArt.Druck) || SchnittstelleArt.HasFlag(RechnungenSchnittstellenArt.ExportENet) || SchnittstelleArt.HasFlag(RechnungenSchnittstellenArt.EMail))
                            {
                                ReceiptPrintList.Enqueue(ProcessedReceipt);
                            }
                        }
                        // Runs after the context is disposed and reloads the row from the
                        // database, so the list shows the new status. An exception here goes
                        // through the same error dialog as a processing error.
                        await LoadSingleDataAsync(Items.Single(x => x.ID == Item.ID));
                    }
                    catch (PermissionException)
                    {
                        throw;
                    }
                    catch (Exception exex)
                    {
                        var Answer = Msg.Show("Belegwesen", $"Fehler bei Beleg Id {Item.ID:D5}", "Bei der Verarbeitung des Belegs trat ein Fehler auf:<br/><br/>" + exex.Message + "<br/><br/>Die Fehleranalyse enthält etwaige detailliertere Informationen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, exex);
                        if (Answer == MsgResult.Cancel)
                        {
                            this.ClearBusy();
                            return ReceiptPrintList;
                        }
                        if (Answer == MsgResult.Ignore)
                        {
                            break;
                        }
                        continue;
                    }
                    break;
                }
            }
            return ReceiptPrintList;
        }
        /// <summary>
        /// Needs exactly one selected row (see hsis1). A file whose name ends in "xml" is an
        /// XML-only e-invoice; it opens in the default editor only if the user chooses Ignore in
        /// the warning, while every other file opens directly.
        /// </summary>
        private void StartPdfShow()
        {
            if (!InvoiceManager.Instance.CanReadReceipts)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Anzeigen von Belegen.");
            }
            var Dateien = GetLinkedFile(SelectedItem.ID);
            if (Dateien == null)
            {
                Msg.Show("Belegwesen", "Kein Dokument vorhanden", "Zu diesem Beleg wurde kein PDF-Dokument generiert.<br/><br/>Sie können die Aktion \"PDF-Dokument erneuern\" nutzen, um das Dokument zu erzeugen.", MsgButtons.OK, MsgIcons.None, MsgResult.None);
                return;
            }
            else if (!Dateien.Bezeichnung.EndsWith("xml") || Msg.Show("Belegwesen", "Kein Sichtdokument vorhanden", "Bei diesem Beleg handelt es sich um eine E-Rechnung im reinen XML-Format. D.h. es liegt keine PDF-Version davon vor.<br/><br/>Um eine Sichtkopie zu sehen, doppelklicken Sie die Rechnung.<br/><br/>Mit \"Ignorieren\" öffnet sich die XML-Datei mit dem Standardeditor, der für Ihren PC konfiguriert ist.", MsgButtons.IgnoreCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Ignore)
                Dateien.Open();
        }
        /// <summary>
        /// Looks the document up in the page's library, using the receipt ID as link ID. It returns
        /// null when no document is linked.
        /// </summary>
        private OnlineDirectoryEntryFile? GetLinkedFile(int FileId)
        {
            return PageVm.Library.GetFileByLinkID(FileId);
        }
        /// <summary>
        /// Runs ReceiptProcessCore with OnlyRegenerate set for every selected row and then starts
        /// printing. Unlike processing, it takes no locks and doesn't filter by status. The
        /// confirmation defaults to No.
        /// </summary>
        private async void StartPdfRenew()
        {
            if (!InvoiceManager.Instance.CanProcessReceipt)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Verarbeiten von Belegen.");
            }
            var ReceiptsToProcess = SelectedItems.ToArray();
            if (!ReceiptsToProcess.Any())
            {
                Msg.Show("Belegwesen", "Dokument-Regeneration nicht möglich", "Es wurde kein Beleg ausgewählt.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }
            else if (Msg.Show("Belegwesen", "Beleg regenerieren", "Wollen Sie " + ReceiptsToProcess.Length.SelectCase("", "den ausgewählten Beleg", "die ausgewählten {} Belege") + " wirklich regenerieren und damit neue PDF-Dokumente erstellen lassen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                try
                {
                    this.SetBusy("Dokumente werden regeneriert...");
                    var ReceiptPrintList = await ReceiptProcessCore(ReceiptsToProcess, true);
                    this.ClearBusy();
                    await PageVm.StartPrintReceipts(ReceiptPrintList);
                }
                catch (PermissionException)
                {
                    this.ClearBusy();
                    throw;
                }
                catch (Exception exex)
                {
                    this.ClearBusy();
                    Msg.Show("Belegwesen", "Fehler beim Löschen", "Es trat folgender Fehler beim Löschen Ihrer Belege auf:<br/><br/>" + exex.Message + "<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, exex);
                }
            }
        }
        private void StartExportXRechnung()
        {
            SaveAsXRechnung(SelectedItems.ToArray());
        }
        private void StartReceiptSendMail()
        {
            StartSend(SelectedItems.ToArray());
        }
        /// <summary>
        /// Only processed receipts can be cancelled. The single receipt is locked,
        /// InvoiceManager.Cancel returns the new cancellation receipt, the original row is
        /// refreshed, and the cancellation receipt opens for editing. The finally block releases
        /// the lock and clears the busy state on every path.
        /// </summary>
        private async void StartReceiptCancel()
        {
            if (SelectedItem.Status != RechnungStatus.Verarbeitet)
            {
                Msg.Show("Belegwesen", "Stornieren nicht möglich", "Belege können nur storniert werden, wenn sie verarbeitet wurden.<br/>Sie können nicht-verarbeitete Belege jedoch löschen.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }
            else if (Msg.Show("Belegwesen", "Beleg stornieren", $"Wollen Sie {TypeNameProposition} #{SelectedItem.ReNr:D5} wirklich stornieren?<br/><br/>Bei diesem Vorgang wird der Beleg als storniert markiert. Gleichzeitig wird ein Storno-Beleg erstellt und zur Bearbeitung geöffnet.<br/><b>Sie sollten im Storno-Beleg den Storno-Grund erfassen.</b><br/><br/>Der Vorgang kann <u>nicht</u> rückgängig gemacht werden.<br/><br/>Wollen Sie fortfahren?", new MsgCustomButtons() { Button1Content = "Stornieren", Button2Content = "Abbrechen", MsgButtons = MsgButtons.OKCancel }, MsgIcons.Shield, MsgResult.Cancel) == MsgResult.OK)
            {
                this.SetBusy("Belege werden für andere Benutzer gesperrt...");
                if (await LockReceiptsAsync(SelectedItem))
                {
                    try
                    {
                        this.SetBusy(TypeName + " wird storniert...");
                        var StornoBeleg = await InvoiceManager.Instance.Cancel(SelectedItem.ID);
                        // The "Refresh:<id>" parameter makes LoadData reload only this row.
                        // LoadData is async void, so it runs alongside the following page
                        // navigation instead of before it.
                        LoadData(new LoadEventMessage(this, LoadReasons.Filter) { Parameters = "Refresh:" + SelectedItem.ID });
                        OpenReceiptEditPage(StornoBeleg);
                    }
                    catch (PermissionException)
                    {
                        this.ClearBusy();
                        throw;
                    }
                    catch (Exception exex)
                    {
                        Msg.Show("Belegwesen", "Fehler beim Stornieren", "Es trat folgender Fehler beim Stornieren Ihrer Belege auf:<br/><br/>" + exex.Message + "<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, exex);
                    }
                    finally
                    {
                        UnlockExistingLocks();
                        this.ClearBusy();
                    }
                }
                else
                {
                    this.ClearBusy();
                }
            }
        }
        /// <summary>
        /// Drafts can be deleted in any list. Offers, order confirmations and delivery notes can be
        /// deleted whatever their status. The receipts are locked before the question is asked, so
        /// other users are blocked while the dialog is open; declining releases the locks again.
        /// </summary>
        private async void StartReceiptDelete()
        {
            var ReceiptsToDelete = SelectedItems.Where(x => (x.Status == RechnungStatus.Draft) || (x.Art == RechnungArten.Angebot) || (x.Art == RechnungArten.Auftragsbestätigung) || (x.Art == RechnungArten.Lieferschein)).ToArray();
            if (!ReceiptsToDelete.Any())
            {
                Msg.Show("Belegwesen", "Löschen nicht möglich", "Belege können nur gelöscht werden, wenn sie nicht verarbeitet wurden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }
            this.SetBusy("Belege werden für andere Benutzer gesperrt...");
            var LocksSucceeded = await LockReceiptsAsync(ReceiptsToDelete);
            this.ClearBusy();
            if (LocksSucceeded)
                if (Msg.Show("Belegwesen", "Belege löschen", "Wollen Sie " + ReceiptsToDelete.Length.SelectCase("", "den ausgewählten Beleg", "die ausgewählten {} Belege") + " wirklich löschen?<br/>Belege können nur gelöscht werden, wenn sie noch nicht verarbeitet wurden.<br/><br/>Wollen Sie fortfahren?", new MsgCustomButtons() { Button1Content = "Löschen", Button2Content = "Abbrechen", MsgButtons = MsgButtons.OKCancel }, MsgIcons.Shield, MsgResult.Cancel) == MsgResult.OK)
                {
                    var DeleteList = ReceiptsToDelete.Select(x => x.ID).ToArray();
                    try
                    {
                        this.SetBusy("Belege werden gelöscht...");
                        await InvoiceManager.Instance.DeleteReceipts(DeleteList);
                        // Rows are removed from the view only after DeleteReceipts has returned.
                        // After a failure the list stays as it was.
                        foreach (var xRechnung in ReceiptsToDelete)
                        {
                            Items.Remove(xRechnung);
                        }
                    }
                    catch (PermissionException) { throw; }
                    catch (Exception exex)
                    {
                        Msg.Show("Belegwesen", "Fehler beim Löschen", "Es trat folgender Fehler beim Löschen Ihrer Belege auf:<br/><br/>" + exex.Message + "<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, exex);
                    }
                    finally
                    {
                        UnlockExistingLocks();
                        this.ClearBusy();
                    }
                }
                else
                    UnlockExistingLocks();
        }
        /// <summary>
        /// OfferToInvoice and ConfirmationToInvoice both create an invoice. The kind of the
        /// selected source row is not checked here; the row only serves as prototype.
        /// </summary>
        private async void StartTransformOfferToInvoice()
        {
            await StartTransform(RechnungArten.Rechnung);
        }
        private async void StartTransformConfirmationToInvoice()
        {
            await StartTransform(RechnungArten.Rechnung);
        }
        private async void StartTransformOfferToRefund()
        {
            await StartTransform(RechnungArten.Gutschrift);
        }
        private async void StartTransformOfferToConfirmation()
        {
            await StartTransform(RechnungArten.Auftragsbestätigung);
        }
        /// <summary>
        /// Creates a receipt of NewType from the selected row, without a template group, and opens
        /// it. SetMustRefresh marks the target kind's list, which lets its next LoadData run even
        /// without a message.
        /// </summary>
        private async Task StartTransform(RechnungArten NewType)
        {
            var TypeName = EnumHelper<RechnungArten>.GetDisplayName(NewType);
            this.SetBusy(TypeName + " wird generiert...");
            var NewDbItem = await InvoiceManager.Instance.CreateNewInvoice(this.SelectedItem, NewType, null);
            OpenReceiptEditPage(new InvoiceViewModel(NewDbItem));
            PageVm.SetMustRefresh(NewType);
            this.ClearBusy();
        }
        private void StartReceiptReversePayments()
        {
            // Only fully paid rows are reverted. The prompt shows how many; with none, confirming
            // runs RevertPayments on an empty array, which changes nothing.
            var Invoices = SelectedItems.Where(x => x.ZahlStatus == RechnungZahlStatus.Vollständig).ToArray();
            if (Msg.Show("Belege", "Zahlungen zurücksetzen", $"Diese Funktion setzt alle Zahlungen durch Umkehrbuchungen zurück und ändert den Zahlstatus der {Invoices.Length} betroffenen Belege auf \"unbezahlt\".<br/><br/>Verwenden Sie diese Funktion nur, wenn Sie bspw. Lastschriften erzeugt, diese aber nicht an die Bank gesendet haben.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
            {
                RevertPayments(Invoices);
            }
        }
        /// <summary>
        /// Puts the receipts into a new send job: one e-mail per receipt to the debtor address's
        /// first e-mail, with the receipt's stored document attached. The job is sent from the
        /// send jobs page.
        /// </summary>
        private async void StartSend(InvoiceViewModel[] Receipts)
        {
            if (!Receipts.Any())
            {
                Msg.Show("Belegwesen", "Versand nicht möglich", "Es wurde kein Beleg ausgewählt.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }
            SetBusy("Sendeauftrag wird erstellt...");
            try
            {
                var ids = Receipts.Select(x => x.ID).ToArray();
                await using var db = ConnectionManager.NewDataContext("StartSend");
                var receipts = await db.Rechnungen.Include(x => x.DebitorAdresse).Where(x => ids.Contains(x.ID)).ToArrayAsync();
                // The description is stamped with the current local time in the culture's short
                // date and time format.
                var job = new Sendeaufträge { Bezeichnung = $"Belegversand vom {DateTime.Now:g}", MandantID = IdentityManager.ClientId, TechDaten = new TechDatenType(), Positionen = new List<SendeaufträgePositionen>() };
                foreach (var receipt in receipts)
                {
                    var file = GetLinkedFile(receipt.ID);
                    job.Positionen.Add(new SendeaufträgePositionen
                    {
                        Empfängeradresse = receipt.DebitorAdresse?.Kommunikation?.EMail1,
                        Empfängername = receipt.DebitorAdresse?.Anzeigename,
                        Betreff = InvoiceManager.Instance.GetPageTitle(Receipts.First(x => x.ID == receipt.ID)),
                        Text = receipt.Titel + (file?.ID != null ? "##ATTACHEMENTS##" + file.ID : ""),
                        Sendemodus = "EMail",
                        Übermittlungsstatus = 0,
                        TechDaten = new TechDatenType()
                    });
                }
                db.Sendeaufträge.Add(job);
                await db.SaveChangesAsync();
                ClearBusy();
                Msg.Show("Belegwesen", "Sendeauftrag erstellt", $"Der Sendeauftrag mit {job.Positionen.Count} E-Mail(s) wurde erstellt. Sie versenden ihn unter \"Sendeaufträge\".");
            }
            catch (Exception ex)
            {
                ClearBusy();
                Msg.Show("Belegwesen", "Fehler beim Versand", "Es trat folgender Fehler beim Erstellen des Sendeauftrags auf:<br/><br/>" + ex.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
            }
        }
        /// <summary>
        /// Books one counter-entry per receipt that cancels the sum of its payments (dated today,
        /// with the method of the last payment) and sets the receipts to unpaid.
        /// </summary>
        private async void RevertPayments(InvoiceViewModel[] Invoices)
        {
            SetBusy("Zahlungen werden zurückgesetzt...");
            try
            {
                var ids = Invoices.Select(x => x.ID).ToArray();
                await using var db = ConnectionManager.NewDataContext("RevertPayments");
                var receipts = await db.Rechnungen.Include(x => x.Zahlungen).Where(x => ids.Contains(x.ID)).ToArrayAsync();
                foreach (var receipt in receipts)
                {
                    // Sorted by date, so Last() in the booking below gives the newest payment's
                    // method. It only runs when the sum is non-zero, which needs at least one
                    // payment, so Last() can't fail on an empty set.
                    var payments = receipt.Zahlungen.Where(z => !z.TechDaten.Geloescht).OrderBy(z => z.Datum).ToArray();
                    decimal sum = payments.Sum(z => z.Betrag);
                    if (sum != 0)
                        db.RechnungenZahlungen.Add(new RechnungenZahlungen { RechnungID = receipt.ID, Datum = DateTime.Now.Date, Betrag = -sum, Zahlungsweise = payments.Last().Zahlungsweise, Bemerkungen = "Storno: Zahlungen zurückgesetzt", TechDaten = new TechDatenType() });
                    receipt.ZahlStatus = (int)RechnungZahlStatus.None;
                }
                await db.SaveChangesAsync();
                // The in-memory rows are changed only after the save has succeeded, so a failed
                // save leaves the grid as it was.
                foreach (var item in Invoices)
                    item.ZahlStatus = RechnungZahlStatus.None;
            }
            catch (Exception ex)
            {
                Msg.Show("Belege", "Fehler beim Zurücksetzen", "Es trat folgender Fehler beim Zurücksetzen der Zahlungen auf:<br/><br/>" + ex.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
            }
            finally
            {
                ClearBusy();
            }
        }
        /// <summary>
        /// The token context always carries the receipt and the current user. Company and person
        /// are added only when the receipt references them.
        /// </summary>
        private Tokenizer GetReTokenizer(InvoiceViewModel Re)
        {
            var Tokenizer = new Tokenizer(Re.ID, ReferenceType.Rechnung, null);
            Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Benutzer, Identity.IdentityManager.User.UserId);
            if (Re.FirmaID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Kontakt, Re.FirmaID.Value);
            }
            if (Re.PersonID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Person, Re.PersonID.Value);
            }
            return Tokenizer;
        }
        /// <summary>
        /// Only receipts flagged for XRechnung export are written; flagged and unflagged rows can
        /// be mixed, and the unflagged ones are silently left out. One receipt opens a save-file
        /// dialog with the configured export directory. Several receipts ask for a folder and
        /// export synchronously, with the UI thread blocked by Wait until every file is written.
        /// </summary>
        internal void SaveAsXRechnung(InvoiceViewModel[] Receipts)
        {
            if (!InvoiceManager.Instance.CanProcessReceipt)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Verarbeiten von Belegen.");
            }
            if (Receipts is not null && !Receipts.Any())
            {
                return;
            }
            if (Receipts.All(x => !x.SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.Export_XRechnung)))
            {
                Msg.Show("Rechnungsmanager", "Hinweis zur XRechnung", "Ihre Auswahl beinhaltet nur Belege, die nicht für den Export als XRechnung markiert wurden.<br/><br/>Diese werden beim Export nicht berücksichtigt, der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                return;
            }
            var ReceiptsToExport = Receipts.Where(x => x.SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.Export_XRechnung)).ToArray();
            if (ReceiptsToExport.Any())
            {
                if (ReceiptsToExport.Length == 1)
                {
                    // Use single save file dialog
                    PageVm.SaveFileDialogService.DefaultExt = "xml";
                    PageVm.SaveFileDialogService.DefaultFileName = GetExportFileName("xrechnung", ReceiptsToExport.First());
                    PageVm.SaveFileDialogService.Filter = "XML-Rechnungsdateien|xrechnung*.xml;zugferd*.xml;factur-x*.xml|Alle XML-Dateien|*.xml|Alle Dateien|*.*";
                    PageVm.SaveFileDialogService.FilterIndex = 0;
                    // The dialog service calls the callback after the user has chosen a file, and
                    // the path is read back from the service's File property.
                    PageVm.SaveFileDialogService.ShowDialog(async o =>
                    {
                        SetBusy("XML-Datei wird exportiert...");
                        try
                        {
                            await SaveAsXRechnungAsync(ReceiptsToExport, PageVm.SaveFileDialogService.File.GetFullName());
                            this.ClearBusy();
                        }
                        catch (PermissionException)
                        {
                            this.ClearBusy();
                            throw;
                        }
                        catch (Exception exex)
                        {
                            this.ClearBusy();
                            throw;
                        }
                    }, App.Settings.XmlRechnungExportDirectory, PageVm.SaveFileDialogService.DefaultFileName);
                }
                else
                {
                    // Select folder for multiple receipts output:
                    if (PageVm.FolderBrowserDialogService.ShowDialog())
                    {
                        this.SetBusy("XML-Daten werden exportiert...");
                        try
                        {
                            Task.Run(async () => { await SaveAsXRechnungAsync(ReceiptsToExport, PageVm.FolderBrowserDialogService.ResultPath); }).Wait();
                        }
                        catch (PermissionException) { throw; }
                        catch (Exception exex) { throw; }
                        finally
                        {
                            this.ClearBusy();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For a single receipt FolderOrFilename is the target file itself. Otherwise it is a
        /// folder, and each file is named by GetExportFileName. If the stored PDF contains one
        /// embedded invoice XML, it is copied out. If there is no stored document or no such
        /// attachment, InvoiceManager generates the e-invoice instead. More than one attachment
        /// stops the whole loop, and files written before that stay on disk.
        /// </summary>
        internal async Task SaveAsXRechnungAsync(InvoiceViewModel[] Receipts, string FolderOrFilename)
        {
            bool IsSingleExport = (Receipts.Length == 1);
            foreach (var Item in Receipts)
            {
                // Search the linked files for the receipt document:
                var LinkedFile = GetLinkedFile(Item.ID);
                Aspose.Pdf.FileSpecification? XmlFile = null;
                string ExportFileName = (IsSingleExport ? FolderOrFilename : Path.Combine(FolderOrFilename, GetExportFileName("xrechnung", Item)));
                if (LinkedFile != null)
                {
                    using (var Pdf = new Aspose.Pdf.Document(LinkedFile.GetStream()))
                    {
                        var Files = Pdf.EmbeddedFiles.Where(x => IsXmlFilename(x.Name)).ToArray();
                        if (Files.Length > 1)
                        {
                            throw new InvalidOperationException($"Der Beleg Id {Item.ID:00000} verfügt über mehr als eine XML-Datei vom Typ XRechnung, ZUGFeRD oder Factur-X. Wahrscheinlich ist ein Fehler bei der Generierung aufgetreten. Informieren Sie den Support.");
                        }
                        XmlFile = Files.FirstOrDefault();
                        if (XmlFile is not null)
                        {
                            await using (FileStream fs = new FileStream(ExportFileName, FileMode.Create))
                            {
                                await XmlFile.StreamContents.CopyToAsync(fs);
                                await fs.FlushAsync();
                            }
                        }
                    }
                }
                if (XmlFile == null)
                {
                    await InvoiceManager.Instance.GenerateEInvoice(Item.ID, ExportFileName);
                }
                XmlFile = null;
            }
        }
        /// <summary>
        /// Uses the receipt number, or the ID while no number has been assigned. For example,
        /// number 42 gives "xrechnung-42.xml", and an unnumbered receipt with ID 1234 gives
        /// "xrechnung-1234.xml".
        /// </summary>
        private static string GetExportFileName(string TypeName, InvoiceViewModel Re)
        {
            return $"{TypeName}-{Re.ReNr.GetValueOrDefault(Re.ID)}.xml";
        }
        /// <summary>
        /// Exact, case-insensitive match against three attachment names. "ZUGFeRD-invoice.xml"
        /// matches, while "invoice.xml" or "xrechnung-1.xml" don't.
        /// </summary>
        internal static bool IsXmlFilename(string name)
        {
            return string.Compare(name, "xrechnung.xml", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(name, "zugferd-invoice.xml", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(name, "factur-x.xml", StringComparison.OrdinalIgnoreCase) == 0;
        }
        /// <summary>
        /// All or nothing: if any returned lock is flagged IsFakeLock, every lock from this call is
        /// released, including the ones acquired, and the held receipts are listed with their key
        /// and reason. After a failure ReceiptLocks still refers to the released array.
        /// </summary>
        private async Task<bool> LockReceiptsAsync(params InvoiceViewModel[] ProcessableReceipts)
        {
            ReceiptLocks = await DataManager.LockAsync(ProcessableReceipts.Select(x => x.OriginalItem).ToArray(), "Belege verarbeiten");
            var nonSuccess = ReceiptLocks.Where(x => x.IsFakeLock).ToArray();
            if (nonSuccess.Any())
            {
                await UnlockReceiptsAsync(ReceiptLocks);
                Msg.Show("Belegwesen", "Belege in Bearbeitung", nonSuccess.Count().SelectCaseNz("Folgender Beleg ist", "Folgende Belege sind") + " zurzeit gesperrt:<br/><br/>" + string.Join("<br/>", nonSuccess.Select(x => $"Nr. {x.PrimaryKeyValue:00000}:<br/>{x.Reason}")) + "<br/><br/>Belege können nicht geändert werden, wenn die Sperre eines anderen Benutzer existiert.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                return false;
            }
            return true;
        }
        private async Task UnlockReceiptsAsync(IEnumerable<TransactionLock> ReceiptLocks)
        {
            await DataManager.UnlockAsync(ReceiptLocks.ToArray());
        }
        /// <summary>
        /// async void, so callers don't wait for the release. The field is set to null only after
        /// the unlock completes, and a later call with null does nothing.
        /// </summary>
        internal async void UnlockExistingLocks()
        {
            if (ReceiptLocks != null)
            {
                await UnlockReceiptsAsync(ReceiptLocks);
                ReceiptLocks = null;
            }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Casts the navigation parameter on every access, so the list must be opened with an
        /// InvoicesPageViewModel as parameter, or this throws InvalidCastException.
        /// </summary>
        public virtual InvoicesPageViewModel PageVm => (InvoicesPageViewModel)NavigationParameter;
        public string TypeName => EnumHelper<RechnungArten>.GetDisplayName(Type);
        /// <summary>
        /// Short name, a dash and the upper-cased group name. Template lists with a selected group
        /// also get the group's transaction kind in parentheses.
        /// </summary>
        public string TypeNamePluralizedCapitalized => TypeShortName + " - " + EnumHelper<RechnungArten>.GetGroupName(Type).ToUpper() + ((Type == RechnungArten.Vorlage && this is VorlageViewModel vm && vm.SelectedGroup != null) ? " (" + EnumHelper<RechnungVorlageArten>.GetShortName(vm.SelectedGroup.Vorgangsart) + ")" : "");
        public string TypeShortName => EnumHelper<RechnungArten>.GetShortName(Type);
        public string GridSettingsName => TypeName.AsVariableName(false, false, true) + "PageSettings";
        /// <summary>
        /// Gets or sets the Quick-Search-Text, a free text for searching
        /// </summary>
        public string QuickSearchText { get => GetValue<string>(); set => SetValue(value, OnQuickSearchTextChanged); }
        /// <summary>
        /// Gets or sets the timespan for Invoice filtering.
        /// </summary>
        public TimeInterval FilterTimespan { get => GetValue<TimeInterval>(); set => SetValue(value, OnFilterTimeSpanChanged); }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Sets IsInitialized before loading, so load requests are accepted from now on.
        /// "TimeSpanChanged" is not a refresh parameter, so LoadDataAsync builds a new query with
        /// the new bounds.
        /// </summary>
        private void OnFilterTimeSpanChanged()
        {
            IsInitialized = true;
            LoadData(new LoadEventMessage(this, LoadReasons.Filter) { Parameters = "TimeSpanChanged" });
        }
        /// <summary>
        /// Template lists send "GroupSearch", which reloads the group list and filters by the
        /// selected group. Other lists send "TimeSpanSearch", which only rebuilds the query.
        /// </summary>
        private void OnQuickSearchTextChanged()
        {
            LoadData(new LoadEventMessage(this, LoadReasons.Filter) { Parameters = (Type == RechnungArten.Vorlage ? "GroupSearch" : "TimeSpanSearch") });
        }
        #endregion
        #region Data Logic

        /// <summary>
        /// Without a message it runs only when the page has flagged this kind for refresh. For
        /// templates, a parameter starting with "Group" reloads the groups first and keeps the
        /// previous group selected if it still exists, otherwise the first one or none.
        /// "Refresh:&lt;id&gt;" reloads that one row when it is loaded; otherwise the whole list is
        /// queried and Items is replaced by a new collection.
        /// </summary>
        public override async void LoadData(LoadEventMessage Data)
        {
            if ((Data != null) || PageVm.GetMustRefreshOnce(Type))
            {
                this.SetBusy("Belege werden abgerufen...");
                if (this is VorlageViewModel)
                {
                    VorlageViewModel vm = (VorlageViewModel)this;
                    if (Data?.Parameters?.ToString().StartsWith("Group") == true)
                    {
                        var CurrentSelectedGroupId = vm.SelectedGroup?.Id;
                        vm.Groups.Clear();
                        var Groups = await LoadGroupDataAsync();
                        foreach (var xGroup in Groups)
                        {
                            vm.Groups.Add(xGroup);
                        }
                        if (CurrentSelectedGroupId.HasValue && vm.Groups.Any(x => x.Id == CurrentSelectedGroupId.Value))
                        {
                            vm.SelectedGroup = vm.Groups.First(x => x.Id == CurrentSelectedGroupId.Value);
                        }
                        else
                        {
                            vm.SelectedGroup = vm.Groups.FirstOrDefault();
                        }
                    }
                }
                bool IsSingleRefresh = Data?.Parameters?.ToString().StartsWith("Refresh:") ?? false;
                // Example: "Refresh:17" gives 17. When row 17 isn't in Items, the full load runs,
                // and because "Refresh:17" is not exactly "Refresh", LoadDataAsync rebuilds its
                // query.
                int SingleRefreshId = IsSingleRefresh ? int.Parse(Data.Parameters.ToString().Split(':')[1]) : 0;
                if (IsSingleRefresh && Items.Any(x => x.ID == SingleRefreshId))
                {
                    await LoadSingleDataAsync(Items.Single(x => x.ID == SingleRefreshId));
                }
                else
                {
                    // Context texts are filled in before the collection is assigned, so the new
                    // rows appear with their texts already set.
                    var TempData = (await LoadDataAsync(Data)).Select(x => new InvoiceViewModel(x)).ToArray();
                    await EnsureBezügeAsync(TempData);
                    Items = new System.Collections.ObjectModel.ObservableCollection<InvoiceViewModel>(TempData);
                }
                this.ClearBusy();
            }
        }
        /// <summary>
        /// Runs one untracked query for each context kind, six in all, even when a kind has no IDs.
        /// Each query maps IDs to display texts, which are then copied onto the matching rows. Rows
        /// whose ID isn't found keep their current text. A membership shows the company's display
        /// name, or the person's name when no company is set.
        /// </summary>
        private async Task EnsureBezügeAsync(InvoiceViewModel[] items)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(EnsureBezügeAsync));
            var personIds = GetSpecificKontextIds(items, RechnungKontext.Person);
            var personDisplayTexts = await db.PersonenBase.AsNoTracking().Where(x => personIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => $"{x.Name}");
            var tnIds = GetSpecificKontextIds(items, RechnungKontext.Teilnahme);
            var tnDisplayTexts = await db.Teilnahmeverlauf.AsNoTracking().Include(x => x.Teilnehmer).Include(x => x.Auftrag).Where(x => tnIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => $"{x.Teilnehmer.Name} ({x.Auftrag.Anzeigename})");
            var auftragIds = GetSpecificKontextIds(items, RechnungKontext.Auftrag);
            var auftragDisplayTexts = await db.Auftraege.AsNoTracking().Where(x => auftragIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => x.Anzeigename);
            var mgsIds = GetSpecificKontextIds(items, RechnungKontext.Mitgliedschaft);
            var mgsDisplayTexts = await db.Mitgliedschaften.AsNoTracking().Include(x => x.MitgliedFirma).Include(x => x.MitgliedPerson).Where(x => mgsIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => (x.MitgliedFirmaID == null ? $"{x.MitgliedPerson.Name}" : x.MitgliedFirma.Anzeigename));
            var aghIds = GetSpecificKontextIds(items, RechnungKontext.Abrechnung);
            var aghDisplayTexts = await db.AghAbrechnungen.AsNoTracking().Include(x => x.Auftrag).Where(x => aghIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => $"{x.Monat}/{x.Jahr} ({x.Auftrag.Anzeigename})");
            var lIds = GetSpecificKontextIds(items, RechnungKontext.Leistung);
            var ldt = await db.Leistungen.AsNoTracking().Where(x => lIds.Contains(x.ID)).ToDictionaryAsync(x => x.ID, x => x.Bezeichnung);
            foreach (var x in items.Where(x => x.KontextArt.HasValue && x.KontextId.HasValue))
            {
                var Id = x.KontextId.Value;
                switch (x.KontextArt.Value)
                {
                    case Raldero.Types.Enums.RechnungKontext.Leistung:
                        if (ldt.TryGetValue(Id, out var ldt2))
                        {
                            x.KontextDisplayText = ldt2;
                        }
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Teilnahme:
                        if (tnDisplayTexts.TryGetValue(Id, out var tndt))
                        {
                            x.KontextDisplayText = tndt;
                        }
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Person:
                        if (personDisplayTexts.TryGetValue(Id, out var pdt2))
                        {
                            x.KontextDisplayText = pdt2;
                        }
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Auftrag:
                        if (auftragDisplayTexts.TryGetValue(Id, out var adt))
                        {
                            x.KontextDisplayText = adt;
                        }
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Mitgliedschaft:
                        if (mgsDisplayTexts.TryGetValue(Id, out var mdt))
                        {
                            x.KontextDisplayText = mdt;
                        }
                        break;
                    case Raldero.Types.Enums.RechnungKontext.Abrechnung:
                        if (aghDisplayTexts.TryGetValue(Id, out var addt))
                        {
                            x.KontextDisplayText = addt;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Distinct IDs of one kind; the result is deferred and is enumerated when EF translates
        /// the Contains call.
        /// </summary>
        private IEnumerable<int> GetSpecificKontextIds(InvoiceViewModel[] items, RechnungKontext art)
        {
            return items.Where(x => x.KontextArt == art && x.KontextId.HasValue).Select(x => x.KontextId.Value).Distinct();
        }
        /// <summary>
        /// Only groups of the current client that are not deleted, ordered by name. If there are
        /// none, a "Standard" group is created and saved, so template lists always have at least
        /// one group to select.
        /// </summary>
        private async Task<GroupViewModel[]> LoadGroupDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext("InvoiceListViewModelBase::LoadGroupDataAsync");
            var Entities = await db.RechnungsvorlageGruppen.AsNoTracking().Where(x => (x.TechDaten.Geloescht == false) && (x.MandantID == Identity.IdentityManager.ClientId)).OrderBy(x => x.Bezeichnung).ToArrayAsync();
            if (!Entities.Any())
            {
                var DefaultGroup = new RechnungsvorlageGruppen() { Bezeichnung = "Standard", Vorgangsart = 0, MandantID = IdentityManager.ClientId };
                db.RechnungsvorlageGruppen.Add(DefaultGroup);
                await db.SaveChangesAsync();
                Entities = new RechnungsvorlageGruppen[] { DefaultGroup };
            }
            return Entities.Select(x => new GroupViewModel(x)).ToArray();
        }
        /// <summary>
        /// Reloads the receipt untracked, hands it to the view model as OriginalItem and then calls
        /// RestoreOriginalValues. SingleAsync throws if the receipt no longer exists.
        /// </summary>
        private async Task LoadSingleDataAsync(InvoiceViewModel Receipt)
        {
            await using var db = ConnectionManager.NewDataContext("InvoiceListViewModelBase::LoadSingleDataAsync");
            var TempData = await db.Rechnungen.AsNoTracking().Include(nameof(Rechnungen.Zahlungsbedingung)).SingleAsync(x => x.ID == Receipt.ID);
            Receipt.OriginalItem = TempData;
            Receipt.RestoreOriginalValues();
        }
        /// <summary>
        /// The time span applies only when both bounds differ from DateTime.MinValue and
        /// DateTime.MaxValue, and any quick search turns it off. Numeric input, such as "123",
        /// searches debtor, receipt and contract numbers, the ID and the title. Text such as "ab"
        /// becomes a LIKE "%ab%" search over text, bank, company and person fields, and from three
        /// characters on the line items are searched too.
        /// </summary>
        private async Task<Rechnungen[]> LoadDataAsync(LoadEventMessage Data)
        {
            var IsTimeSpanFilter = (this.FilterTimespan.Start != DateTime.MinValue && this.FilterTimespan.End != DateTime.MaxValue);
            var Von = (this.FilterTimespan.Start != DateTime.MinValue ? (DateTime?)this.FilterTimespan.Start : null);
            var Bis = (this.FilterTimespan.End != DateTime.MaxValue ? (DateTime?)this.FilterTimespan.End : null);
            // A null message, a null parameter or the exact text "Refresh" counts as a refresh and
            // reuses LastQuery; any other parameter rebuilds the filter.
            bool IsRefresh = Data == null || (Data.Parameters?.ToString() ?? "Refresh") == "Refresh";
            var IsGroupFilter = Data?.Parameters?.ToString().StartsWith("Group") ?? false;
            var GroupId = (this is VorlageViewModel vm ? vm.SelectedGroup?.Id : null) ?? 0;
            // A group filter without a selected group returns an empty result without a database
            // call.
            if (IsGroupFilter && GroupId == 0) { return Array.Empty<Rechnungen>(); }
            var LocalQuickSearchText = this.QuickSearchText?.ToLower();
            bool QuickSearchTextHasValue = !string.IsNullOrEmpty(LocalQuickSearchText);
            bool useDetailsSearch = QuickSearchTextHasValue && LocalQuickSearchText.Length > 2;
            if (QuickSearchTextHasValue) { IsTimeSpanFilter = false; }
            int? QuickSearchNumber = null;
            // Numeric input turns off the text search. useDetailsSearch may still be true, but the
            // LIKE block short-circuits on QuickSearchTextHasValue.
            if (QuickSearchTextHasValue && int.TryParse(LocalQuickSearchText, out var Zahl)) { QuickSearchNumber = Zahl; QuickSearchTextHasValue = false; }
            LocalQuickSearchText = $"%{LocalQuickSearchText}%";
            await using var dataContext = ConnectionManager.NewDataContext("InvoiceListViewModelBase::LoadDataAsync");
            if (!IsRefresh || LastQuery == null)
            {
                LastQuery = x => x.MandantID == IdentityManager.ClientId
                    && x.TechDaten.Geloescht == false
                    && x.Art == (int)Type // Type is the aggregated one for the VM, not the iteration one!
                    && (
                        (IsTimeSpanFilter == false)
                        || ((x.DatumRe != null)
                            && (Von != null) && (Bis != null)
                            && ((x.DatumRe.Value >= Von.Value) && (x.DatumRe.Value <= Bis.Value)))
                        )
                    && ((IsGroupFilter == false) || ((x.VorlageGruppeID != null) && (x.VorlageGruppeID == GroupId)))
                    && (
                        (!QuickSearchNumber.HasValue)
                        || ((x.DebitorNr != null) && (x.DebitorNr.Value == QuickSearchNumber.Value))
                        || (x.ID == QuickSearchNumber.Value)
                        || ((x.ReNr != null) && (x.ReNr.Value == QuickSearchNumber.Value))
                        || ((x.VertragsNr != null) && (x.VertragsNr.Value == QuickSearchNumber.Value))
                        || (x.Titel.Contains(QuickSearchNumber.ToString()))
                    )
                    && (!QuickSearchTextHasValue || Microsoft.EntityFrameworkCore.EF.Functions.Like(x.Titel + " " + x.Fußtext + " " + x.Rechnungstext, LocalQuickSearchText)
                        || Microsoft.EntityFrameworkCore.EF.Functions.Like(x.LsKonto.IBAN + " " + x.LsKonto.SWIFT, LocalQuickSearchText)
                        || ((x.FirmaID != null) && Microsoft.EntityFrameworkCore.EF.Functions.Like(x.Firmenname.Name1 + " " + x.Firmenname.Name2, LocalQuickSearchText))
                        || Microsoft.EntityFrameworkCore.EF.Functions.Like(x.Personname.Vorname + " " + x.Personname.Nachname, LocalQuickSearchText)
                        || (useDetailsSearch && x.Positionen.Any(p => Microsoft.EntityFrameworkCore.EF.Functions.Like(p.Bezeichnung + " " + p.Positionstext, LocalQuickSearchText))));
            }
            // Newest IDs first, untracked, with the payment terms loaded for each row.
            return await dataContext.Rechnungen.AsNoTracking()
                .Include(nameof(Rechnungen.Zahlungsbedingung))
                .Where(LastQuery)
                .OrderByDescending(x => x.ID)
                .ToArrayAsync();
        }
        /// <summary>
        /// Accepts load requests only after the time span has been set once (see IsInitialized).
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) =>
            IsInitialized;
        /// <summary>
        /// This list keeps no unsaved state; both save hooks report success without doing anything.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data) => true;
        public override bool SaveData(SaveEventMessage data) => true;

        #endregion
    }
}
