/*
 * Hosts the invoicing page's side menu of per-type document lists and its printing, including a
 * batch export that renders queued receipts one by one into PDFs stored in an online document
 * library. Menu entries come from the RechnungArten values that carry a Display attribute, and the
 * chosen index is kept in the app settings and restored on construction. An export starts in
 * StartPrintReceipts, which fills a queue and sends a print message. For each document,
 * GetPrintDataAsync dequeues the next receipt into CurrentExportReceipt. BeforePrintExecute and
 * AfterPrintExecute read that field, and PrintFinished either requests the next document or calls
 * FinishPrinting. IsExport gates the export branch of every one of these callbacks.
 */
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Queries;
using Raldero.Infrastructure.Reporting;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Reporting.Printing;
using Raldero.Reporting.Queries;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using Priletra.Bamf.Inge;
using Priletra.life.Content.Finanzen;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.SerialNumbering;
using Priletra.life.Navigation;
using Priletra.life.Services;
using Priletra.Navigator;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura
{
    public class InvoicesPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportPrinting
    {
        /// <summary>
        /// When true, action arguments that this page does not handle itself are not forwarded to
        /// the current list view model.
        /// </summary>
        internal bool IsModal;

        /// <summary>
        /// The owning page, through which every export round is started with a print message.
        /// </summary>
        private FakturierungPage Parent;

        /// <summary>
        /// HamburgerMenuItems must be assigned before EvaluateSelectedMenuItem, because that call
        /// looks up or indexes entries in it.
        /// </summary>
        public InvoicesPageViewModel(FakturierungPage parent)
        {
            Parent = parent;

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(this.InitializeMenuItems());
            EvaluateSelectedMenuItem();
        }

        /// <summary>
        /// Typed access to the list view behind the selected menu entry. Every caller of this
        /// helper dereferences the result directly, so each one expects a list view to be active.
        /// </summary>
        private InvoiceListViewModelBase GetCurrentVm()
        {
            return base.GetCurrentViewModel<InvoiceListViewModelBase>();
        }

        internal virtual ISaveFileDialogService SaveFileDialogService => ServiceContainer.GetService<ISaveFileDialogService>();

        internal virtual IFolderBrowserDialogService FolderBrowserDialogService => ServiceContainer.GetService<IFolderBrowserDialogService>();

        #region ISupportPrinting Member

        public bool OneTimeDefinitionRequest { get; set; }

        public PrintDataTypes PrintDataType { get; set; }

        public int? PrintSubId { get; set; }

        /// <summary>
        /// Defaults to the receipt document. GetPrintDataAsync switches it to InvoiceList when
        /// nothing is selected and back to Rechnungen otherwise.
        /// </summary>
        public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = Raldero.Types.Enums.PrintDocument.Rechnungen;

        /// <summary>
        /// The document library that exported PDFs are written into, obtained once per page view
        /// model.
        /// </summary>
        internal readonly OnlineDokumentenBibliothek Library = InvoiceManager.GetNewLibrary();

        /// <summary>
        /// True from the start of an export in StartPrintReceipts until FinishPrinting. It blocks a
        /// second export from starting and routes the print callbacks into their export branches.
        /// </summary>
        public bool IsExport { get; set; }

        /// <summary>
        /// Only with a selection is the designer bound to the "Rechnungen" member with master data
        /// exposed as fields. Otherwise the layout settings are left as they are.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            if (GetCurrentVm().SelectedItems.Any())
            {
                e.ListLabel.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsFields;
                e.ListLabel.DataMember = "Rechnungen";
            }
        }

        /// <summary>
        /// Before each printed document the report is bound to "Rechnungen". During an export, a
        /// receipt whose interface type has either ZUGFeRD flag also gets an e-invoice XML file to
        /// embed.
        /// </summary>
        public async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            e.ListLabel.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsFields;
            e.ListLabel.DataMember = "Rechnungen";

            if (IsExport)
            {
                // Reads CurrentExportReceipt, so GetPrintDataAsync must already have dequeued the
                // receipt for this round.
                Raldero.Types.Enums.RechnungenSchnittstellenArt interfaceType = InvoiceManager.Instance.GetInterfaceType(CurrentExportReceipt);
                if (interfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFERD_1) || interfaceType.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFERD_2))
                {
                    // Each document gets its own GUID-named file in a fixed subfolder of the temp
                    // directory, so parallel or earlier runs do not share a path.
                    string tempDirectory = FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.temp");
                    ZUGFeRDXmlPath = Path.Combine(tempDirectory, $"{System.Guid.NewGuid()}.tmp");

                    // Only the path is registered as an embedded-files option here. The file
                    // behind it is produced further down by GenerateEInvoice.
                    e.ListLabel.ExportOptions.Add(evrilix.Reporting.LlExportOption.EmbeddedFilesConcat, ZUGFeRDXmlPath ?? "");
                    // Any file already at the path is removed first. If that delete fails, the
                    // print is aborted with a wrapped exception rather than going on with a stale
                    // file.
                    if (File.Exists(ZUGFeRDXmlPath))
                    {
                        try
                        {
                            File.Delete(ZUGFeRDXmlPath);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Die zuvor generierte, temporäre XML-Datei '" + ZUGFeRDXmlPath + "' konnte nicht gelöscht werden.", ex);
                        }
                    }

                    // Writes the e-invoice for the current receipt to the registered path. It is
                    // awaited, so the XML exists before this callback returns.
                    await InvoiceManager.Instance.GenerateEInvoice(CurrentExportReceipt.ID, ZUGFeRDXmlPath);

                }
            }

        }

        /// <summary>
        /// Temp XML path of the most recent ZUGFeRD receipt; it is replaced for every such
        /// document.
        /// </summary>
        private string ZUGFeRDXmlPath = string.Empty;

        /// <summary>
        /// On success during an export, the rendered PDF is stored and the temp XML is deleted,
        /// using the path read back from the export options. On failure or a null argument the
        /// export is ended, and the exception is rethrown unless the user aborted.
        /// </summary>
        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            if (IsExport)
            {

                if (e != null && !e.HasException)
                {
                    SavePdfDocument(CurrentExportReceipt, e.ExportStream);

                    string zugferdPath = e.ExportConfiguration.ExportOptions.Contains(evrilix.Reporting.LlExportOption.EmbeddedFilesConcat) ? e.ExportConfiguration.ExportOptions[evrilix.Reporting.LlExportOption.EmbeddedFilesConcat] : null;
                    if (!string.IsNullOrEmpty(zugferdPath) && File.Exists(zugferdPath))
                    {
                        File.Delete(zugferdPath);
                    }
                }
                else
                {
                    FinishPrinting();
                    Exception exception = e?.Exception;
                    // A user abort ends the export quietly; any other exception is raised to the
                    // caller after the state has been reset.
                    if (exception != null && !(exception is evrilix.Reporting.LL_User_Aborted_Exception))
                    {
                        throw exception;
                    }
                }
            }
        }

        /// <summary>
        /// Target folder for saved PDFs. It is set to the library root on the first save and then
        /// reused for the page's lifetime.
        /// </summary>
        TreeNode SavePdfDocumentDirectoryTreeNode;

        /// <summary>
        /// Stores the PDF under the name "&lt;title&gt; #&lt;ReNr&gt;.pdf", with the title
        /// converted by AsVariableName, or "Beleg" if the title is blank. For example, an empty
        /// title and ReNr 1042 give "Beleg #1042.pdf". The only caller passes CurrentExportReceipt,
        /// so the lookup by its ID and the name taken from Re refer to the same receipt.
        /// </summary>
        private void SavePdfDocument(Rechnungen Re, Stream ExportStream)
        {
            if (SavePdfDocumentDirectoryTreeNode == null)
            {
                SavePdfDocumentDirectoryTreeNode = Library.DirectoryRootTreeNode;
            }

            if (ExportStream == null)
            {
                throw new NullReferenceException();
            }

            try
            {
                // The export has just written the stream and may have left its position at the
                // end. Rewinding lets the whole PDF be read.
                ExportStream.Position = 0;
                // A file already linked to this receipt's ID is updated in place. Otherwise a new
                // file linked to the receipt is created and saved.
                OnlineDirectoryEntryFile file = Library.GetFileByLinkID(CurrentExportReceipt.ID);
                if (file == null)
                {
                    Library.CreateFile(
                        ExportStream,
                        SavePdfDocumentDirectoryTreeNode,
                        $"{(string.IsNullOrWhiteSpace(Re.Titel) ? "Beleg" : Re.Titel.AsVariableName(false, false, true))} #{Re.ReNr}.pdf",
                        LinkId: Re.ID, Save: true);
                }
                else
                {
                    // Überschreibe das Dokument, ohne es zu löschen und neu zu erstellen. So werden Referenzen auf das Dokument nicht gelöscht.
                    file.Bezeichnung = $"{(string.IsNullOrWhiteSpace(Re.Titel) ? "Beleg" : Re.Titel.AsVariableName(false, false, true))} #{Re.ReNr}.pdf";
                    file.FillWithStream(ExportStream);
                }
            }
            catch (Exception ex)
            {
                // Any failure is wrapped with the receipt number and ID so that a batch error
                // shows which document stopped the export.
                throw new Exception($"Fehler beim Speichern des PDF-Dokuments für den Beleg #{Re.ReNr} (ID: {Re.ID})", ex);
            }
        }

        /// <summary>
        /// Continues the export loop. While receipts remain in the queue, another print message
        /// starts the next document. When the queue is empty, the export is wound down.
        /// </summary>
        public void PrintFinished(object sender, EventArgs e)
        {
            if (IsExport)
            {
                if (ReceiptPrintList.Count > 0)
                {
                    Parent.SendPrintMessage(new Raldero.Infrastructure.Messages.PrintEventMessage(this, Raldero.Infrastructure.Messages.PrintReasons.ExportDocument, Raldero.Infrastructure.Reporting.ReportModes.Print));
                }
                else
                {
                    FinishPrinting();
                }
            }
        }

        /// <summary>
        /// Shared teardown for a finished, failed or empty export. It clears both flags first, then
        /// drops the saved report definition, releases the current list's locks and busy state, and
        /// closes the splash screen.
        /// </summary>
        private void FinishPrinting()
        {
            OneTimeDefinitionRequest = false;
            IsExport = false;

            PrintManager.DropSavedDefinition();
            var vm = GetCurrentVm();
            vm.UnlockExistingLocks();
            vm.ClearBusy();

            MainModule.DeactivateSplashScreen();
        }

        /// <summary>
        /// The remaining receipts, the bank account loaded once per export, the 1-based number of
        /// the current document, and the receipt being rendered in the current round.
        /// </summary>
        private ConcurrentQueue<Rechnungen> ReceiptPrintList;
        private Bankverbindungen ClientBankAccount;
        private int ExportCounter = 0;
        private Rechnungen CurrentExportReceipt;

        /// <summary>
        /// During an export, each call serves exactly one queued receipt as a one-element array.
        /// Otherwise it returns print models for the selected invoices, or null for the list report
        /// when nothing is selected.
        /// </summary>
        public async Task<object> GetPrintDataAsync()
        {
            if (IsExport)
            {
                PrintDocument = Raldero.Types.Enums.PrintDocument.Rechnungen;
                // The counter is incremented before dequeuing and the total is computed as
                // remaining plus counter. With three receipts queued, the calls show 1/3, 2/3 and
                // 3/3.
                ExportCounter++;
                if (ReceiptPrintList.TryDequeue(out CurrentExportReceipt))
                {
                    MainModule.ActivateSplashScreen($"Dokument wird generiert...{ExportCounter}/{(ReceiptPrintList.Count + ExportCounter)}", true, true);
                    return new object[] { InvoiceManager.Instance.GeneratePrintModel(CurrentExportReceipt, ClientBankAccount) };
                }
                else
                {
                    // Reaching this point while exporting means the queue ran dry. The export
                    // state is reset before the exception is thrown.
                    FinishPrinting();
                    throw new InvalidOperationException("ReceiptPrintList must contains data");
                }
            }

            if (GetCurrentVm().HasSelectedItems)
            {
                PrintDocument = Raldero.Types.Enums.PrintDocument.Rechnungen;

                // Each model below needs the bank account, so it is loaded first; this throws if
                // the client has none.
                await EnsureClientBankAccount();

                List<ReceiptPrintModel> Result = new List<ReceiptPrintModel>(GetCurrentVm().SelectedItems.Count);
                foreach (InvoiceViewModel item in GetCurrentVm().SelectedItems)
                {
                    // Each selected row is reloaded by ID so the print model is built from the
                    // full invoice entity, not from the list row.
                    Result.Add(InvoiceManager.Instance.GeneratePrintModel((await InvoiceManager.Instance.GetInvoice(item.ID))!, ClientBankAccount));
                }

                return Result;
            }
            else
            {
                // Liste
                PrintDocument = Raldero.Types.Enums.PrintDocument.InvoiceList;
                // No selection switches to the list document type and supplies no receipt models.
                return null;
            }
        }

        /// <summary>
        /// Names the entities related to each "Rechnungen" record that the report data provider
        /// should include alongside it.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            return new EntityDataProvider.NavigationProperties("Rechnungen", "", null)
            {
                "Zahlungsbedingung",
                "Positionen",
                { "KreditorAdresse", "Kreditor", "Kred", false },
                "LsKonto",
                "Mehrwertsteuern",
            };
        }

        /// <summary>
        /// No additional report variables are supplied.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            return new Dictionary<string, object>(0);
        }

        #endregion

        /// <summary>
        /// On failure the method throws and ClientBankAccount stays null, which stops both the
        /// selection print and the export before any document is produced.
        /// </summary>
        internal async Task EnsureClientBankAccount()
        {
            ClientBankAccount = await ClientManager.GetBankverbindung(Raldero.Types.Enums.BankverbindungNutzungsart.Payments);
            if (ClientBankAccount == null)
            {
                throw new Exception("Beim Mandanten sind keine verwendbare Bankverbindungen hinterlegt. " +
                    "Das Erstellen der Rechnungen erfordert mindestens eine Bankverbindung für die Zahlungen. " +
                    "Verwendet werden Bankverbindungen für Gutschriften oder die primäre Bankverbindung.");
            }
        }

        /// <summary>
        /// A non-empty queue is refused while an export is running. An empty queue only replaces
        /// the field and starts nothing.
        /// </summary>
        internal async Task StartPrintReceipts(ConcurrentQueue<Rechnungen> ReceiptPrintList)
        {
            if (ReceiptPrintList.Count > 0 && IsExport)
            {
                throw new InvalidOperationException("An export is in progress.");
            }

            this.ReceiptPrintList = ReceiptPrintList;
            if (ReceiptPrintList.Count > 0)
            {
                MainModule.ActivateSplashScreen("Drucken wird vorbereitet...", true, true);

                // The bank account is checked before IsExport is set, so a missing account leaves
                // the export flags untouched.
                await EnsureClientBankAccount();
                OneTimeDefinitionRequest = true;
                IsExport = true;
                ExportCounter = 0;
                // Only the first document is requested here; PrintFinished requests each following
                // one.
                Parent.SendPrintMessage(new Raldero.Infrastructure.Messages.PrintEventMessage(this, Raldero.Infrastructure.Messages.PrintReasons.ExportDocument, Raldero.Infrastructure.Reporting.ReportModes.Print));
            }
        }

        #region ActionCommand

        public RelayCommand<string> ActionCommand { get; private set; }

        /// <summary>
        /// Null is always disabled, and any "Goto:" or "Wizard:" argument is always enabled. Every
        /// other argument is enabled only if the current list view model exists and accepts it.
        /// </summary>
        private bool ActionCommandCanExecute(string Arg)
        {
            if (Arg == null)
            {
                return false;
            }

            if (Arg.StartsWith("Goto:"))
            {
                return true;
            }

            if (Arg.StartsWith("Wizard:"))
            {
                return true;
            }

            return GetCurrentViewModel<InvoiceListViewModelBase>()?.ActionCommandCanExecute(Arg) == true;
        }

        /// <summary>
        /// Four arguments are handled by the page itself. Anything else goes to the current list
        /// view model, unless the page is modal.
        /// </summary>
        private void ActionCommandExecuted(string Arg)
        {
            switch (Arg)
            {
                case "Goto:SendJobs":
                    {
                        NavigationProvider.NavigateToPage<SendelistePage>("Sendeaufträge", PageManager.NewTabOption.AlwaysNewTab);
                        break;
                    }
                case "Goto:StandardTexte":
                    {
                        NavigationProvider.NavigateToPage<RechnungStandardTextePage>("Standard-Vorgangsdaten", PageManager.NewTabOption.AlwaysNewTab);
                        break;
                    }
                case "Wizard:Resources":
                    {
                        StartResourcePaymentWizard();
                        break;
                    }
                case "Wizard:Sepa":
                    {
                        StartSepaWizard();
                        break;
                    }

                default:
                    if (!IsModal)
                    {
                        GetCurrentViewModel<InvoiceListViewModelBase>().ActionCommandExecuted(Arg);
                    }
                    break;
            }
        }

        /// <summary>
        /// Throws a PermissionException before any wizard UI appears when the user lacks the
        /// resource-billing command right.
        /// </summary>
        private void StartResourcePaymentWizard()
        {
            if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.ResourceWizardCommand))
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Abrechnen von Ressourcen.");
            }

            new ResourceBillingWizard().ShowDialog(false);
        }

        private void StartSepaWizard()
        {
            if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.SepaCommand))
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Starten des SEPA-Assistenten.");
            }

            // SelektierteRechnungen is true only for two or more selected items, while the IDs of
            // every selected item are always passed. With one row selected, the flag is false but
            // the array holds that one ID.
            new SepaWizardWindow(new SepaWizardOptionen()
            {
                SelektierteRechnungen = GetCurrentVm().SelectedItems.Count > 1,
                SelektierteRechnungenIds = GetCurrentVm().SelectedItems.Select(x => x.ID).ToArray()
            }).ShowDialog(false);

            // Once ShowDialog returns, the current list is reloaded with a "Refresh" parameter.
            RefreshCurrentView(new LoadEventMessage(this, LoadReasons.AfterwardsExecution) { Parameters = "Refresh" });
        }

        /// <summary>
        /// Has the current view persist its data when it supports ISaveDataAware; otherwise nothing
        /// happens.
        /// </summary>
        internal void SaveCurrentView()
        {
            if (this.NavigationService != null && this.NavigationService.Current != null)
            {
                if (this.NavigationService.Current is ISaveDataAware Aware)
                {
                    Aware.SaveData(null);
                }
            }
        }

        #endregion

        #region HamburgerMenu 

        // Liste der Rechnungs- bzw. Belegsarten, die nachgeladen werden müssen, wenn die Seite erneut aufgerufen wird.
        private System.Collections.Generic.HashSet<Raldero.Types.Enums.RechnungArten> MustReloadDic = new System.Collections.Generic.HashSet<Raldero.Types.Enums.RechnungArten>();

        /// <summary>The page has no bottom bar entries.</summary>

        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => null;


        /// <summary>
        /// Border and corner-radius instances are shared by all entries. Each entry's glyph colour
        /// comes from App.GetBrush, keyed by the attribute's Prompt.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> items = new List<IHamburgerMenuItem>();
            Thickness Border = new Thickness(1);
            CornerRadius CornerRadius = new CornerRadius(4);

            List<Tuple<Raldero.Types.Enums.RechnungArten, DisplayAttribute>> Liste = new List<Tuple<Raldero.Types.Enums.RechnungArten, DisplayAttribute>>();
            // One menu entry per RechnungArten value that has a Display attribute (the document
            // types with a list view), ordered by the attribute's Order.
            foreach (Raldero.Types.Enums.RechnungArten item in EnumHelper<Raldero.Types.Enums.RechnungArten>.GetValues())
            {
                DisplayAttribute Display = item.GetAttribute<DisplayAttribute>();
                if (Display == null) continue;
                Liste.Add(new Tuple<Raldero.Types.Enums.RechnungArten, DisplayAttribute>(item, Display));
            }

            foreach (Tuple<Raldero.Types.Enums.RechnungArten, DisplayAttribute> item in Liste.OrderBy(x => x.Item2.Order))
            {
                // A separator is placed right before the Storno entry, so it and every later entry
                // in the ordering are set apart from those above.
                if (item.Item1 == Raldero.Types.Enums.RechnungArten.Storno)
                {
                    items.Add(new SeparatorItem());
                }
                // The navigation target name is "<enum value>View", so Angebot maps to
                // "AngebotView". Payload carries the enum value that SetSelectedItemByType casts
                // back.
                items.Add(new NavigationItem(item.Item2.GroupName)
                {
                    NavigationTargetName = $"{item.Item1}View",
                    NavigationTargetParameter = this,
                    Glyph = item.Item2.ShortName,
                    ToolTipText = item.Item2.Description,
                    IsAutoGlyph = true,
                    Payload = item.Item1,
                    AutoGlyphType = AutoIconGeometryType.Rectangle,
                    GlyphBackground = App.GetBrush(item.Item2.Prompt, true),
                    GlyphBorderThickness = Border,
                    GlyphCornerRadius = CornerRadius,
                });
            }

            return items;
        }

        /// <summary>
        /// Flags the open edit view to reload, then reselects the entry whose NavigationTarget
        /// matches the last selection. Single throws if no entry or more than one matches. Without
        /// a previous selection, the index saved in the settings is used.
        /// </summary>
        internal void EvaluateSelectedMenuItem()
        {
            if (NavigationService != null && NavigationService.Current != null)
            {
                if (NavigationService.Current is EditViewModel EditVm)
                {
                    EditVm.IsReload = true;
                }
            }

            if (LastSelectedMenuitem != null)
            {
                HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget);
            }
            else
            {
                // The saved index counts separators as well, matching the way ViewChanged stores
                // it. An index outside the list raises ArgumentOutOfRangeException from the
                // collection indexer.
                HamburgerMenuSelectedItem = HamburgerMenuItems[App.Settings.LastViewIndexFaktura];
            }
        }

        public override void ViewChanged()
        {
            base.ViewChanged();

            // Stores the position in the full item list, separator included, so the restore in
            // EvaluateSelectedMenuItem indexes the same list.
            App.Settings.LastViewIndexFaktura = HamburgerMenuItems.IndexOf((IHamburgerMenuItem)HamburgerMenuSelectedItem);
        }

        /// <summary>
        /// Marks a document type to be reloaded the next time it is shown. Repeated marks leave a
        /// single entry.
        /// </summary>
        internal void SetMustRefresh(Raldero.Types.Enums.RechnungArten RechnungArt)
        {
            if (!MustReloadDic.Contains(RechnungArt))
            {
                MustReloadDic.Add(RechnungArt);
            }
        }

        /// <summary>
        /// Remove returns true only for the first call after a mark. After
        /// SetMustRefresh(Rechnung), the first call returns true and the next returns false until
        /// the type is marked again.
        /// </summary>
        internal bool GetMustRefreshOnce(Raldero.Types.Enums.RechnungArten RechnungArt)
        {
            return MustReloadDic.Remove(RechnungArt);
        }

        internal void SetSelectedItemByType(Raldero.Types.Enums.RechnungArten PreselectedInvoiceType)
        {
            IEnumerable<NavigationItem> items = this.HamburgerMenuItems.OfType<NavigationItem>();
            // Selects nothing (null) when no entry carries the type. The cast relies on every
            // NavigationItem carrying a RechnungArten payload, which InitializeMenuItems sets for
            // each one.
            HamburgerMenuSelectedItem = items.SingleOrDefault(x => (Raldero.Types.Enums.RechnungArten)x.Payload == PreselectedInvoiceType);
        }

        #endregion

        #region PermissionViewModelBase

        public override Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitsart
        {
            get
            {
                return Raldero.Types.Enums.PageRightZuständigkeitart.Global;
            }
        }

        /// <summary>
        /// Permission objects of this page are grouped under the name of RechnungBearbeitenPage,
        /// not under this class's own name.
        /// </summary>
        public override string ObjectPrefix
        {
            get
            {
                return nameof(RechnungBearbeitenPage);
            }
        }

        /// <summary>
        /// Seven permissions, one per list view type, each identified by a fixed GUID and given a
        /// German caption and description for the permission UI.
        /// </summary>
        public override ViewPermission[] GetViewPermissions()
        {
            return new ViewPermission[]{
                new ViewPermission(new Guid("BE4124A8-344A-4F66-ADAB-CDDDF35BA2A3"), typeof(Faktura.AngebotView), "Angebote", "Ermöglicht die Anzeige und/oder Bearbeitung der Angebote."),
                new ViewPermission(new Guid("CAA9140D-4CC0-4ADB-A1DB-B3F9A8E64C2B"), typeof(Faktura.AuftragsbestätigungView), "Auftragsbestätigungen", "Ermöglicht die Anzeige und/oder Bearbeitung der Auftragsbestätigungen."),
                new ViewPermission(new Guid("61914846-A97D-422F-BB6D-87621D301836"), typeof(Faktura.GutschriftView), "Gutschriften", "Ermöglicht die Anzeige und/oder Bearbeitung der Gutschriften."),
                new ViewPermission(new Guid("53556C57-A644-4AD3-B7E7-70C6CDBB2C25"), typeof(Faktura.RechnungseingangView), "Rechnungen (eingehend)", "Ermöglicht die Anzeige und/oder Bearbeitung der Rechnungen."),
                new ViewPermission(new Guid("002C5BE0-E622-414F-930B-3D0F9527ABC4"), typeof(Faktura.RechnungView), "Rechnungen (ausgehend)", "Ermöglicht die Anzeige und/oder Bearbeitung der Rechnungen."),
                new ViewPermission(new Guid("093C1786-E973-4DE0-9BAB-338B22A5FE51"), typeof(Faktura.StornoView), "Storno-Belege", "Ermöglicht die Anzeige und/oder Bearbeitung der stornierten Belege."),
                new ViewPermission(new Guid("E815D8ED-2536-49B5-A74F-F1C93CDEE6EA"), typeof(Faktura.VorlageView), "Vorlagen", "Ermöglicht die Anzeige und/oder Bearbeitung der Beleg-Vorlagen."),
            };
        }

        #endregion
    }
}
