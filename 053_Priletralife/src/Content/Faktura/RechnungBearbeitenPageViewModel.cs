/*
 * Backs the page for editing one invoice receipt: it loads the receipt, builds a side menu of
 * sections for it, takes an edit lock and runs the cancel and delete actions. LoadData sets the
 * busy state and starts LoadDataAsync. LoadDataAsync parses the receipt ID from the navigation
 * parameter, reads the receipt, sets Invoice and then locks it. Setting Invoice rebuilds the menu,
 * reselects a section and applies the page permissions to the receipt. Cancelling opens the
 * resulting receipt in a new tab of this same page, which loads again through this path; Unlock
 * releases the lock taken on load.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Faktura.Mahnung;
using Priletra.Services.Exchange.Schnittstellen;
using Priletra.life.Extensions;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Options;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Priletra.connect.Infrastructure.Interfaces;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Priletra.life.Types;
using Raldero.Types.Enums;
using Ql.Universal;
using Ql.Universal.Components;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Faktura
{
    public class RechnungBearbeitenPageViewModel : PermissionHamburgerMenuViewModelBase, ILoadDataAware
    {
        /// <summary>
        /// Uses DevExpress's default messenger, so help messages sent from here reach any listener
        /// registered on that shared instance.
        /// </summary>
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        #region : P E R M I S S I O N :

        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Benutzer;
        public override string ObjectPrefix => "RechnungBearbeitenPage";
        /// <summary>
        /// Each entry ties a fixed Guid to one section view type plus the name and description
        /// shown when rights are granted; four sections are covered here.
        /// </summary>
        public override ViewPermission[] GetViewPermissions() => new[]
            {
                new ViewPermission(new Guid("07852852-6681-49BF-BBEB-45CFD794BAAD"), typeof(EditView), "Beleg-Stammdaten","Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"\"."),
                new ViewPermission(new Guid("E7DD28FD-A851-4A57-ACDE-98C8A4F92C22"), typeof(PositionsView), "Belegpositionen","Ermöglicht die Inhalte der Seiten."),
                new ViewPermission(new Guid("6F1A6611-BC8E-4AA0-B67F-932DD4E25126"), typeof(PaymentsView), "Zahlungen","Ermöglicht die Inhalte der Seiten."),
                new ViewPermission(new Guid("3A9FA43B-A810-4117-9EC5-804B2E598C87"), typeof(XRechnungView), "XRechnung","Ermöglicht die Inhalte der Seiten."),
            };

        /// <summary>
        /// The setter runs OnInvoiceChanged after storing the value, so menu and permission state
        /// follow every new receipt.
        /// </summary>
        public InvoiceViewModel Invoice
        {
            get => GetValue<InvoiceViewModel>();
            private set => SetValue(value, OnInvoiceChanged);
        }
        /// <summary>
        /// Held across loads: LockInvoice passes the previous lock back to LockAsync, and Unlock
        /// disposes whatever lock is stored here.
        /// </summary>
        Managers.Data.TransactionLock Lock;

        /// <summary>
        /// The menu is rebuilt because its entries depend on the receipt's Art and
        /// IsElectronicInvoice. The receipt becomes permission read-only when either saving the
        /// page or the EditReceiptCommand is not allowed for the user.
        /// </summary>
        void OnInvoiceChanged()
        {
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            EvaluateSelectedMenuItem();

            // Sperrstatus auf den Beleg anwenden
            Invoice.PermissionReadOnly = !PermissionManager.AllowSavePage<RechnungBearbeitenPage>() || !PermissionManager.AllowCommand<RechnungBearbeitenPage>(RechnungBearbeitenPage.EditReceiptCommand);
        }

        /// <summary>
        /// Passes straight through to the current receipt, so Invoice must already be loaded.
        /// </summary>
        internal void ToggleOverrideIsReadOnly() => Invoice.ToggleOverrideIsReadOnly();

        #region Permissions

        IRightsguardResolverService PermissionService => GetService<IRightsguardResolverService>();

        /// <summary>
        /// Saves only when the current view implements ISaveDataAware and agrees through
        /// SaveDataRequested; otherwise nothing happens.
        /// </summary>
        internal void SaveCurrentView()
        {
            if (NavigationService is not null && NavigationService.Current is ISaveDataAware)
            {
                ISaveDataAware Data = (ISaveDataAware)NavigationService.Current;
                if (Data.SaveDataRequested(null))
                    Data.SaveData(null);
            }
        }


        #endregion

        #endregion

        #region HAMBURGERMENU

        /// <summary>
        /// E-invoices open on XRechnungView as overview. Credit notes (GuT) that are e-invoices get
        /// no edit or position sections, and proforma invoices get no payment or check sections.
        /// </summary>
        /// <summary>The page has no bottom bar entries.</summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;

        /// <summary>
        /// Worked cases: a plain invoice gets five entries (overview, edit, positions, payments,
        /// check); a proforma gets three with no payments or check; an electronic GuT gets two, its
        /// XRechnungView overview and payments.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            var menuItems = new List<IHamburgerMenuItem>();

            // Electronic invoices show XRechnungView as their overview, so for them the overview
            // and the check entry lead to the same view type.
            if (Invoice.IsElectronicInvoice)
                menuItems.Add(new NavigationItem("Übersicht") { NavigationTarget = typeof(XRechnungView), NavigationTargetParameter = Invoice, Glyph = "star-filled", ToolTipText = "In diesem Bereich finden Sie eine Übersicht des Vorgangs.", IsAutoGlyph = false });
            else
                menuItems.Add(new NavigationItem("Übersicht") { NavigationTarget = typeof(OverviewView), NavigationTargetParameter = Invoice, Glyph = "star-filled", ToolTipText = "In diesem Bereich finden Sie eine Übersicht des Vorgangs.", IsAutoGlyph = false });

            // Edit and positions are left out only when the receipt is both a GuT and electronic.
            if (!(Invoice.Art == RechnungArten.GuT && Invoice.IsElectronicInvoice))
            {
                menuItems.Add(new NavigationItem("Vorgang bearbeiten") { NavigationTarget = typeof(EditView), NavigationTargetParameter = Invoice, Glyph = "invoice-edit", ToolTipText = "In diesem Bereich können Sie die Vorgangsdaten einsehen und bearbeiten.", IsAutoGlyph = false });
                menuItems.Add(new NavigationItem("Positionen") { NavigationTarget = typeof(PositionsView), NavigationTargetParameter = Invoice, Glyph = "list-numbers", ToolTipText = "In diesem Bereich können Sie die Positionen einsehen und bearbeiten.", IsAutoGlyph = false });
            }

            // Proforma receipts get neither payments nor the XML check.
            if (Invoice.Art != RechnungArten.Proforma)
            {
                menuItems.Add(new NavigationItem("Zahlungen") { NavigationTarget = typeof(PaymentsView), NavigationTargetParameter = Invoice, Glyph = "table-money", ToolTipText = "In diesem Bereich können Sie die Zahlungen einsehen und bearbeiten.", IsAutoGlyph = false });
                // Same GuT-and-electronic condition as above, so such a receipt shows payments but
                // no check entry.
                if (!(Invoice.IsElectronicInvoice && Invoice.Art == RechnungArten.GuT))
                {
                    menuItems.Add(new NavigationItem("Rechnung prüfen") { NavigationTarget = typeof(XRechnungView), NavigationTargetParameter = Invoice, Glyph = "button-help", ToolTipText = "In diesem Bereich können Sie die XML-Daten der Rechnung überprüfen.", IsAutoGlyph = false });
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Called after each menu rebuild to restore the user's section.
        /// </summary>
        internal void EvaluateSelectedMenuItem()
        {
            // Flags the open edit view to reload, since it is now showing data from a different
            // Invoice instance.
            if (NavigationService is not null && NavigationService.Current is EditViewModel)
                ((EditViewModel)NavigationService.Current).IsReload = true;

            // The previous choice is matched by navigation target, not by item instance, because
            // the items were just recreated. First throws if that target isn't in the new list.
            if (LastSelectedMenuitem != null)
                HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().First(x => x.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget);
            else
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
        }

        /// <summary>
        /// After the base handling, publishes the help link of the selected section; with no
        /// selection, the null-conditional sends a null link.
        /// </summary>
        public override void ViewChanged()
        {
            base.ViewChanged();
            Messenger.Send(new HelpNavigationMessage(null, ((NavigationItem)HamburgerMenuSelectedItem)?.HelpUrl));
        }

        #endregion

        public RechnungBearbeitenPageViewModel()
        {
            // Both commands take a string key; ActionCommand's CanExecute is the same key switch
            // as ActionCommandCanExecuted below.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecuted);
            NavigateCommand = new RelayCommand<string>(NavigateCommandExecuted);
        }

        public RelayCommand<string> NavigateCommand { get; private set; }
        /// <summary>
        /// Only the two keys below open a page; any other key does nothing.
        /// </summary>
        void NavigateCommandExecuted(string Arg)
        {
            if (Arg == "DEFAULTTEXTS")
                NavigationProvider.NavigateToPage<Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views.RechnungStandardTextePage>("Standard-Vorgangsdaten");
            else if (Arg == "ZAHLUNGEBEDINGUNGEN")
                NavigationProvider.NavigateToPage<PredefinedDataPage>("Voreinstellungen für Auswahllisten");
        }

        public RelayCommand<string> ActionCommand { get; private set; }
        /// <summary>
        /// Unknown keys fall through the switch and do nothing.
        /// </summary>
        void ActionCommandExecuted(string Arg)
        {
            switch (Arg)
            {
                case "ReceiptCancel":
                    StartReceiptCancel();
                    break;
                case "ReceiptDelete":
                    StartReceiptDelete();
                    break;
                case "PdfShow":
                    StartPdfShow();
                    break;
                case "PdfRenew":
                    StartPdfRenew();
                    break;
                case "ExportXRechnung":
                    StartExportXRechnung();
                    break;
                case "ReceiptProcess":
                    StartReceiptProcess();
                    break;
            }
        }
        /// <summary>
        /// Cancel needs a processed, non-GuT receipt without permission read-only; delete needs an
        /// unprocessed receipt that is not IsReadOnly. ReceiptProcess compares a null Invoice's
        /// status as null, which is unequal to Verarbeitet, so it yields true. Unknown keys are
        /// disabled.
        /// </summary>
        bool ActionCommandCanExecuted(string Arg)
        {
            return Arg switch
            {
                "ReceiptCancel" => Invoice is not null && Invoice.Art != RechnungArten.GuT && Invoice.Status == RechnungStatus.Verarbeitet && !Invoice.PermissionReadOnly,
                "ReceiptDelete" => Invoice is not null && Invoice.Status != RechnungStatus.Verarbeitet && !Invoice.IsReadOnly,
                "PdfShow" => Invoice?.SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.Pdf) == true,
                "PdfRenew" => Invoice?.SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.Pdf) == true,
                "ExportXRechnung" => Invoice?.SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.XRechnung) == true,
                "ReceiptProcess" => Invoice?.Status != RechnungStatus.Verarbeitet,
                _ => false
            };
        }

        void StartReceiptProcess()
        {
        }

        void StartPdfShow()
        {
        }

        void StartPdfRenew()
        {
        }

        void StartExportXRechnung()
        {
        }

        void StartReceiptSendMail()
        {
        }

        /// <summary>
        /// Runs as async void, so every failure must be caught here; the catch shows it in a
        /// message box and finally always clears the busy state.
        /// </summary>
        async void StartReceiptCancel()
        {
            // Repeats the CanExecute status rule for calls that bypass the command.
            if (Invoice.Status != RechnungStatus.Verarbeitet)
            {
                Msg.Show("Belege", "Stornieren nicht möglich", "Belege können nur storniert werden, wenn sie verarbeitet wurden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }

            if (Msg.Show("Belege", "Beleg stornieren", "Wollen Sie diesen Beleg wirklich stornieren?<br/><br/>Bei diesem Vorgang wird der Beleg als storniert markiert. Gleichzeitig wird ein Stornobeleg erstellt und zur Bearbeitung geöffnet. Der Vorgang kann <u>nicht</u> rückgängig gemacht werden.<br/><br/>Wollen Sie fortfahren?",
                       new MsgCustomButtons() { Button1Content = "Stornieren", Button2Content = "Abbrechen", MsgButtons = MsgButtons.YesNo }, MsgIcon: MsgIcons.question) == MsgResult.Yes)
            {
                try
                {
                    SetBusy("Beleg wird storniert...");
                    // Cancel returns the view model of the receipt it creates, which is opened for
                    // editing in a new tab.
                    OpenReceiptEditPage(await InvoiceManager.Instance.Cancel(Invoice.ID));
                }
                catch (Exception exc)
                {
                    Msg.Show("Belege", "Fehler beim Stornieren", "Es trat folgender Fehler beim Stornieren Ihres Belegs auf:<br/><br/>" + exc.Message + "<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", icon: MsgIcons.error, exception: exc);
                }
                finally
                {
                    ClearBusy();
                }
            }
        }

        /// <summary>
        /// Only unprocessed receipts may be deleted; errors are shown in a message box and the busy
        /// state is always cleared.
        /// </summary>
        async void StartReceiptDelete()
        {
            if (Invoice.Status == RechnungStatus.Verarbeitet)
            {
                Msg.Show("Belege", "Löschen nicht möglich", "Belege können nur gelöscht werden, wenn sie nicht verarbeitet wurden.<br/><br/>Der Vorgang wird abgebrochen.");
                return;
            }

            if (Msg.Show("Belege", "Beleg löschen", "Wollen Sie diesen Beleg wirklich löschen?<br/>Belege können nur gelöscht werden, wenn sie noch nicht verarbeitet wurden.<br/><br/>Wollen Sie fortfahren?",
                       new MsgCustomButtons() { Button1Content = "Löschen", Button2Content = "Abbrechen", MsgButtons = MsgButtons.YesNo }, MsgIcon: MsgIcons.question) == MsgResult.Yes)
            {
                try
                {
                    SetBusy("Beleg wird gelöscht...");
                    await InvoiceManager.Instance.Delete(Invoice.ID);
                    // Marks the list page for reload so the deleted receipt disappears there, then
                    // closes this page.
                    BasePage.MustReload(typeof(FakturierungPage));
                    Priletra.Navigator.Navigator.PageManager.CurrentFrame.CurrentPage.ClosePage(true);
                }
                catch (Exception exc)
                {
                    Msg.Show("Belege", "Fehler beim Löschen", "Es trat folgender Fehler beim Löschen Ihres Belegs auf:<br/><br/>" + exc.Message + "<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", icon: MsgIcons.error, exception: exc);
                }
                finally
                {
                    ClearBusy();
                }
            }
        }

        /// <summary>
        /// The ID passed as the page parameter comes back as LoadEventMessage.Parameters and is
        /// parsed in LoadDataAsync.
        /// </summary>
        void OpenReceiptEditPage(InvoiceViewModel VM)
        {
            // NewTabOption.Always opens a separate tab even if a page for this type is already
            // open.
            NavigationProvider.NavigateToPage<RechnungBearbeitenPage>(InvoiceManager.Instance.GetPageTitle(VM), Priletra.Navigator.PageManager.NewTabOption.Always, VM.ID);
        }

        void Clear()
        {
        }

        #region ILoadDataAware

        /// <summary>
        /// Returns before loading finishes: LoadDataAsync runs without being awaited and clears the
        /// busy state itself.
        /// </summary>
        public void LoadData(LoadEventMessage Data)
        {
            SetBusy("Vorgangsdaten werden abgerufen...");
            Clear();
            LoadDataAsync(Data);
        }

        /// <summary>
        /// Clears the busy state in finally whether or not loading succeeds.
        /// </summary>
        async void LoadDataAsync(LoadEventMessage Data)
        {
            try
            {
                int InvoiceId;
                // A missing or non-numeric parameter becomes 0, and SingleAsync then throws unless
                // exactly one receipt has ID 0.
                if (!int.TryParse(Data.Parameters?.ToString(), out InvoiceId))
                    InvoiceId = 0;

                await using (var db = ConnectionManager.NewDataContext("RechnungBearbeitenPageViewModel::LoadDataAsync"))
                {
                    // SingleAsync also throws if no receipt or more than one receipt matches the
                    // ID.
                    var Entry = await db.Rechnungen.Where(x => x.ID == InvoiceId).SingleAsync();
                    // The results of these two queries are not assigned; they only load positions
                    // (ordered by Reihenfolge) and reference numbers with their Art into the same
                    // context before the view model is built. Rows flagged TechDaten.Geloescht are
                    // skipped.
                    await db.Rechnungspositionen.Where(x => x.RechnungID == InvoiceId && !x.TechDaten.Geloescht).OrderBy(x => x.Reihenfolge).ToArrayAsync();
                    await db.Referenznummern.Include(x => x.Art).Where(x => x.RechnungID.HasValue && x.RechnungID == InvoiceId && !x.TechDaten.Geloescht).ToArrayAsync();

                    Invoice = new InvoiceViewModel(Entry);
                }

                // Locking happens after the context is disposed and after Invoice is set, since
                // LockInvoice reads Invoice.OriginalItem.
                await LockInvoice(InvoiceId);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Invoice must be set before this runs.
        /// </summary>
        async Task LockInvoice(int InvoiceId)
        {
            Lock = await DataManager.LockAsync(Invoice.OriginalItem, $"Rechnung-Id {InvoiceId} bearbeiten", Lock);
            // On a fake lock, Invoice.Lock receives the lock's Reason text.
            if (Lock.IsFakeLock) // Wenn bereits gesperrt, in den Readonly-Modus wechseln
                Invoice.Lock(Lock.Reason);
        }

        /// <summary>
        /// Disposes the stored lock, if any, but leaves the reference in place.
        /// </summary>
        internal async void Unlock()
        {
            if (Lock != null)
                await Lock.DisposeAsync();
        }

        /// <summary>
        /// Loading is never refused.
        /// </summary>
        public bool LoadDataRequested(LoadEventMessage data) => true;
        public bool IsLoaded { get; set; } = false;
        #endregion
    }
}
