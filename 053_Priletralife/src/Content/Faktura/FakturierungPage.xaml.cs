/*
 * Runs the receipt management page on top of BasePage. The constructor creates an
 * InvoicesPageViewModel and makes it the DataContext before the markup loads. A navigation
 * parameter or constructor argument preselects an invoice type. ActivateActionMenu fills the
 * action menu with entries that all go through the view model's single ActionCommand, told apart
 * by a string key. Refresh and return-value requests are passed to the view model's current list.
 * The inherited load and save hooks do no work of their own. Static RoutedCommands each carry a
 * key, a title and a description.
 */
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Reporting;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.Printing;
using Priletra.life.Resources;

namespace Priletra.life.Content.Faktura
{
    /// <summary>
    /// Implementiert die Belegverwaltung
    /// </summary>
    public partial class FakturierungPage : BasePage
    {
        /// <summary>
        /// Created in the constructor and shared by every member here. The menu, refresh,
        /// preselection and return value all reach the data through it.
        /// </summary>
        private readonly InvoicesPageViewModel ViewModel;
        #region Routed Commands
        /// <summary>
        /// Each command name packs three parts separated by "|": a key, a short German title and a
        /// German description. The keys do not always match the field names, for example
        /// VorlageExecuteCommand uses "Vorgang_CREATE".
        /// </summary>
        public static RoutedCommand SepaCommand = new RoutedCommand("SepaCommand|Zahlungsverkehr|Ermöglicht es Sepa-Lastschriften und -Überweisungen zu generieren.", typeof(FakturierungPage));
        public static RoutedCommand ResourceWizardCommand = new RoutedCommand("ResourceWizardCommand|Ressourcenabrechnungen|Ermöglicht es Ressourcenabrechnungen zu generieren.", typeof(FakturierungPage));
        // Routed Commands für Berechtigungsverwaltung
        public static RoutedCommand ReActionCommand = new RoutedCommand("Invoice_ACTION|Belege verarbeiten|Ermöglicht das endgültige Verarbeiten von Belegen wie z.B. Rechnungen.", typeof(FakturierungPage));
        public static RoutedCommand AddCommand = new RoutedCommand("Vorgang_ADD|Beleg hinzufügen|Ermöglicht es einen neuen Beleg anzulegen.", typeof(FakturierungPage));
        public static RoutedCommand EditCommand = new RoutedCommand("Vorgang_EDIT|Beleg öffnen|Ermöglicht es einen Beleg zur Bearbeitung oder Ansicht zu öffnen.", typeof(FakturierungPage));
        public static RoutedCommand DelCommand = new RoutedCommand("Vorgang_DEL|Beleg löschen/stornieren|Ermöglicht es einen Beleg zu löschen oder zu stornieren.", typeof(FakturierungPage));
        public static RoutedCommand VorlagenGenerateCommand = new RoutedCommand("VorlagenGenerate|Vorlagen mit Verträgen abgleichen|Ermöglicht es Vorlagen mit den Verträgen abzugleichen.", typeof(FakturierungPage));
        public static RoutedCommand VorlageExecuteCommand = new RoutedCommand("Vorgang_CREATE|Vorlage(n) ausführen|Ermöglicht es eine oder mehrere Vorlagen auszuführen.", typeof(FakturierungPage));
        public static RoutedCommand VorlagenVerschiebenCommand = new RoutedCommand("Vorgang_CUTPASTE|Vorlage(n) verschieben|Ermöglicht es eine oder mehrere Vorlagen in eine andere Gruppen zu verschieben.", typeof(FakturierungPage));
        public static RoutedCommand GroupCommand = new RoutedCommand("Vorlagengruppe_EDIT|Vorlagengruppe bearbeiten|Ermöglicht es eine Vorlagengruppe zu bearbeiten.", typeof(FakturierungPage));
        #endregion
        #region Page-Basics
        /// <summary>
        /// The view model is created and set as DataContext before InitializeComponent. Bindings
        /// built while the markup loads therefore already resolve against it instead of an empty
        /// context.
        /// </summary>
        public FakturierungPage()
        {
            ViewModel = new InvoicesPageViewModel(this);
            DataContext = ViewModel;
            InitializeComponent();
            // IsModal is copied once, after InitializeComponent, so the view model sees the value
            // the page has at that point.
            ViewModel.IsModal = IsModal;
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so ViewModel exists and is bound before
        /// the preselection runs.
        /// </summary>
        public FakturierungPage(RechnungArten PreselectedInvoiceType) : this()
        {
            // Das falsche Zurücksetzen der Auswahl verhindern
            ViewModel.SetSelectedItemByType(PreselectedInvoiceType);
        }

        /// <summary>
        /// Only a single parameter is acted on: it is cast to RechnungArten and selects the
        /// matching item. An empty array or two or more parameters leave the selection as it is. A
        /// value of an incompatible type throws InvalidCastException.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 1)
            {
                var Result = (RechnungArten)Params.First();
                ViewModel.SetSelectedItemByType(Result);
            }
        }
        /// <summary>
        /// Prints only when the message asks for preview mode and the DataContext implements
        /// ISupportPrinting. Every other mode is ignored.
        /// </summary>
        internal void SendPrintMessage(PrintEventMessage Data)
        {
            if (Data.Settings.Mode == ReportModes.Preview && DataContext is ISupportPrinting Context)
            {
                Print(false, false);
            }
        }
        #region Unterstützung von Navigator-Berechtigungsprüfungen
        /// <summary>
        /// Both overloads return Mandant whatever page name or flag is passed, so rights for this
        /// page are always checked at that level.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Mandant;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Mandant;
        #endregion
        #endregion Page-Basics

        #region Action-Menu
        /// <summary>
        /// Every entry except the first goes through ViewModel.ActionCommand with a string key that
        /// the view model must recognise. Renaming a key here without changing the handler leaves
        /// that entry without an action. Prefixes such as "Goto:", "Transform:" and "Wizard:" group
        /// related keys.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // The close entry is the only one bound to a page-level command rather than the view
            // model.
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, Priletra.Navigator.BasePageCore.Icons.Remove, false, Priletra.Navigator.BasePageCore.IconColors.Black, Priletra.Navigator.BasePageCore.IconColors.Standard, false);

            AddMenuItem(ViewModel.ActionCommand, "ReceiptAdd", Strings.ReceiptAdd, Priletra.Navigator.BasePageCore.Icons.Add, true, Priletra.Navigator.BasePageCore.IconColors.Black, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "ReceiptDuplicate", Strings.ReceiptDuplicate, Priletra.Navigator.BasePageCore.Icons.Duplicate, false, Priletra.Navigator.BasePageCore.IconColors.Black, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "ReceiptEdit", Strings.ReceiptEdit, Priletra.Navigator.BasePageCore.Icons.Edit, true, Priletra.Navigator.BasePageCore.IconColors.Yellow, Priletra.Navigator.BasePageCore.IconColors.Standard, false);

            AddMenuItem(ViewModel.ActionCommand, "ReceiptProcess", Strings.ReceiptProcess, "gear-small", false, false);
            AddMenuItem(ViewModel.ActionCommand, "PdfShow", Strings.PdfShow, "document-format-pdf-small", true, false);
            AddMenuItem(ViewModel.ActionCommand, "PdfRenew", Strings.PdfRenew, "document-format-pdf-new-small", false, false);
            AddMenuItem(ViewModel.ActionCommand, "ExportXRechnung", Strings.ExportXRechnung, Priletra.Navigator.BasePageCore.Icons.FaktuDelivery, false, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "ReceiptSendMail", Strings.ReceiptSendMail, Priletra.Navigator.BasePageCore.Icons.FaktuSendMail, true, Priletra.Navigator.BasePageCore.IconColors.Yellow, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "Goto:SendJobs", Strings.ShowSendJobs, Priletra.Navigator.BasePageCore.Icons.Send, false, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "ReceiptDelete", Strings.ReceiptDelete, Priletra.Navigator.BasePageCore.Icons.Delete, false, Priletra.Navigator.BasePageCore.IconColors.Red, Priletra.Navigator.BasePageCore.IconColors.Standard, false);

            // Transform keys name the source and target receipt types, e.g.
            // "Transform:OfferToInvoice" turns an offer into an invoice.
            AddMenuItem(ViewModel.ActionCommand, "Transform:OfferToInvoice", Strings.OfferToInvoice, Priletra.Navigator.BasePageCore.Icons.Add, true, Priletra.Navigator.BasePageCore.IconColors.Black, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "Transform:ConfirmationToInvoice", Strings.ConfirmationToInvoice, Priletra.Navigator.BasePageCore.Icons.Add, false, Priletra.Navigator.BasePageCore.IconColors.Yellow, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "Transform:OfferToRefund", Strings.OfferToRefund, Priletra.Navigator.BasePageCore.Icons.Add, false, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "Transform:OfferToConfirmation", Strings.OfferToConfirmation, Priletra.Navigator.BasePageCore.Icons.Add, false, Priletra.Navigator.BasePageCore.IconColors.Yellow, Priletra.Navigator.BasePageCore.IconColors.Standard, false);

            // Two wizard entries, for resource billing and SEPA, share the same icon and differ
            // only by key and colour.
            AddMenuItem(ViewModel.ActionCommand, "Wizard:Resources", Strings.WizardResources, Priletra.Navigator.BasePageCore.Icons.SepaNewSepa, true, Priletra.Navigator.BasePageCore.IconColors.Yellow, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "Wizard:Sepa", Strings.WizardSepa, Priletra.Navigator.BasePageCore.Icons.SepaNewSepa, false, Priletra.Navigator.BasePageCore.IconColors.Red, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            AddMenuItem(ViewModel.ActionCommand, "ReceiptReversePayments", Strings.ReceiptReversePayments, Priletra.Navigator.BasePageCore.Icons.Exclamation, false, Priletra.Navigator.BasePageCore.IconColors.Red, Priletra.Navigator.BasePageCore.IconColors.Standard, false);

            // Contract template sync is offered only when the seltania module is licensed.
            if (Licensing.IsLicensed(Licensing.Modules.seltania))
            {
                AddMenuItem(ViewModel.ActionCommand, "SyncTemplates", Strings.ContractSyncText, Priletra.Navigator.BasePageCore.Icons.SepaRelodeSepa, true, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
            }
            AddMenuItem(ViewModel.ActionCommand, "Goto:StandardTexte", Strings.StdTexts, Priletra.Navigator.BasePageCore.Icons.Send, true, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.Standard, false);
        }
        /// <summary>
        /// Forces a reload of the view model's current view with reason DataForceReload and the
        /// parameter "Refresh". The page itself holds no data to reload.
        /// </summary>
        public override void ExplicitRefreshData()
        {
            ViewModel.RefreshCurrentView(new LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.DataForceReload) { Parameters = "Refresh" });
        }
        /// <summary>
        /// Yields the ID of the selected item when the current view model is an
        /// InvoiceListViewModelBase. It is null if there is no such view model or nothing is
        /// selected.
        /// </summary>
        public override object? GetReturnValue()
        {
            var CurrentViewModel = ViewModel.GetCurrentViewModel<InvoiceListViewModelBase>();
            return CurrentViewModel?.SelectedItem?.ID;
        }
        #endregion ActionMenu
        #region IValidate-Implementierung

        /// <summary>
        /// The page loads nothing itself: Begin allows the load, the worker returns null and
        /// partial progress is ignored.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument) => true;
        protected override object? LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
#pragma warning disable S1172 // Unused method parameters should be removed
            return null;
#pragma warning restore S1172 // Unused method parameters should be removed
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// Reports success even when an exception is passed in or the load was cancelled.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled)
        {
            return true;
        }
        /// <summary>
        /// The try body returns true at once, and the loop only exists for the error dialog below.
        /// Ignore ends it with true, Cancel ends it with false, and any other answer, such as
        /// Retry, runs the loop again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    return true;
                }
                catch (System.Exception ex)
                {
                    // The exception is handed to the dialog together with the Ignore/Cancel/Retry
                    // choice, and the user's answer decides how the loop continues.
                    var Conclusion = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);

                    if (Conclusion == MsgResult.Ignore)
                        return true;

                    if (Conclusion == MsgResult.Cancel)
                        return false;
                }
            }
        }
        #endregion IValidate-Implementierung
    }
}
