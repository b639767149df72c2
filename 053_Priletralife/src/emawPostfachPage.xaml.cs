/*
 * Builds a mailbox page whose content depends on a page type, through a chain of constructors. The
 * default constructor wires F2 handling and the order-choosing dialog. The typed constructors then
 * add, in order, the view model flags, a preselected filter and an optional preselected id. The
 * view model comes from a page resource, and one of its show flags is set before its filter view
 * is initialized. For the Tn type the page subscribes to registration and filter-list events,
 * which Clear removes again. The action menu adds commands depending on archive mode and user
 * role.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using static Priletra.Navigator.BasePageCore;
using seltania.controlsWPF;
using Raldero.Types.Enums;
using Priletra.life.Identity;
using Priletra.life.Resources;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for emawPostfachPage.xaml
    /// </summary>
    public partial class emawPostfachPage : PostfachPageBase
    {
        public override bool IsNewPageType => true;


        /// <summary>
        /// Default-Ctor
        /// </summary>
        public emawPostfachPage()
        {
            InitializeComponent();
            // PreviewKeyDown is a tunneling event, so F2 reaches this handler before the focused
            // child control sees it.
            PreviewKeyDown += HandlePreviewKeyDown;

            AuftragChooseWindow.CloseButtonClicked += ChooseAuftragCancel;
            AuftragChooseWindow.OkButtonClicked += ChooseAuftrag;

            // Hands the dialog controls declared in XAML to the base-class properties, so the base
            // ChooseAuftrag members work on this page's instances.
            InternalAuftragChooseGrid = AuftragChooseGrid;
            InternalAuftragChooseWindow = AuftragChooseWindow;
        }

        /// <summary>
        /// F2 - Grid breiter
        /// </summary>
        private void HandlePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                // Sets the shared setting to a fixed 250 pixel width rather than toggling it, so
                // pressing F2 again gives the same result.
                App.Settings.EmawPageGridWidth = new GridLength(250);
            }
        }

        /// <summary>
        /// Page für demmandierte Darstellung.
        /// </summary>
        /// <param name="typ">EMAW-Postfach-Typ</param>
        public emawPostfachPage(EmawPostfachPagetyp typ) : this()
        {
            // The view model is looked up from resources rather than created, and it must exist
            // before the switch sets its flags.
            ViewModel = (emawPostfachPageViewModel)FindResource("ViewModel");
            // An enum value not listed here leaves every show flag false.
            switch (typ)
            {
                case EmawPostfachPagetyp.Tn:
                    ViewModel.ShowTnPostfach = true;
                    break;
                case EmawPostfachPagetyp.Mn:
                    ViewModel.ShowMnPostfach = true;
                    break;
                case EmawPostfachPagetyp.Mandant:
                    ViewModel.ShowMandantPostfach = true;
                    break;
                case EmawPostfachPagetyp.Archiv:
                    ViewModel.ShowArchiv = true;
                    break;
            }
            // Runs only after a show flag is set, so the filter view is built for the chosen
            // mailbox type.
            ViewModel.InitializeFilterView();
            DelAllDP = (ObjectDataProvider)FindResource("DelAll");
            ShowCoSachDP = (ObjectDataProvider)FindResource("ShowCoSach");

            // Only the Tn mailbox subscribes to these events, and Clear unsubscribes them under
            // the same condition.
            if (ViewModel.ShowTnPostfach)
            {
                MainModule.TeilnehmerOperations.ActiveRegistrationChanged += ActiveRegistrationChanged;
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete += FilterChanged;
            }
            else if (ViewModel.ShowMnPostfach)
            {
                NeededTnStatus = NeededTnTeilnahmestatus.AuftragID;
            }
        }

        /// <summary>
        /// Page für demmandierte Darstellung.
        /// </summary>
        /// <param name="typ">EMAW-Postfach-Typ</param>
        /// <param name="Modus">EmawPostfachtyp (Page - Modus)</param>
        public emawPostfachPage(EmawPostfachPagetyp typ, Postfachtyp Modus) : this(typ)
        {
            // Single throws if Filters holds no entry, or more than one, with the wanted
            // FilterType. Other modes keep whatever filter the view model already selected.
            switch (Modus)
            {
                case Postfachtyp.Nachrichtentyp:
                    ViewModel.SelectedFilter = ViewModel.Filters.Single(x => x.FilterType == EmawFilter.Fehlerhaft);
                    break;
                case Postfachtyp.Tn:
                    ViewModel.SelectedFilter = ViewModel.Filters.Single(x => x.FilterType == EmawFilter.AktuellerTn);
                    break;
                case Postfachtyp.Mn:
                    ViewModel.SelectedFilter = ViewModel.Filters.Single(x => x.FilterType == EmawFilter.AktuelleMaßnahme);
                    break;
                case Postfachtyp.Unverarbeitet:
                    ViewModel.SelectedFilter = ViewModel.Filters.Single(x => x.FilterType == EmawFilter.Unverarbeitet);
                    break;
                case Postfachtyp.Ausgehend:
                    ViewModel.SelectedFilter = ViewModel.Filters.Single(x => x.FilterType == EmawFilter.Postausgang);
                    break;
            }
        }

        /// <summary>
        /// Page für demmandierte Darstellung und vorausgewählter Maßnahme.
        /// </summary>
        /// <param name="Typ">EMAW-Postfach-Typ</param>
        /// <param name="Modus">EmawPostfachtyp (Page - Modus)</param>
        /// <param name="coSachID"></param>
        public emawPostfachPage(EmawPostfachPagetyp Typ, Postfachtyp Modus, Guid coSachID) : this(Typ, Modus)
        {
            // With a fixed id the Tn page drops the subscriptions made in the chained constructor,
            // so it no longer reacts to registration changes or filter-list loads.
            if (Typ == EmawPostfachPagetyp.Tn)
            {
                ViewModel.InitialTnCosachId = coSachID;
                MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= ActiveRegistrationChanged;
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= FilterChanged;
            }
            else if (Typ == EmawPostfachPagetyp.Mn)
            {
                ViewModel.InitialMnCosachId = coSachID;
            }
            // Applies to every type and overrides the AuftragID status set for Mn by the
            // one-argument constructor.
            NeededTnStatus = NeededTnTeilnahmestatus.None;
        }

        /// <summary>
        /// Schaltflächen im ActionMenu erstellen
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, SharedResources.Close, Icons.Close);
            AddMenuItem(SignEntryCommand, "ALL", "Sammlung zum Signieren der empfangenen Nachrichten erstellen", Icons.Doc_signed);
            AddMenuItem(DoEntryCommand, null, "Ausgawählten Posteingang verbuchen", "window-text-gear-small");
            AddMenuItem(LinkAuftragCommand, null, "Ausgawählten Posteingang einer anderen Maßnahme zuordnen", "window-text-share-small");
            AddMenuItem(LinkUserCommand, null, "Ausgawählten Posteingang einem anderen Teilnehmer zuordnen", "window-text-user-small");
            AddMenuItem(SendEntryCommand, null, "Ausgawählten Posteingang wieder versenden", "window-text-refresh-small");
            // ViewModel is null when only the default constructor ran, and then the archive label
            // is used.
            if (ViewModel != null && ViewModel.ShowArchiv)
            {
                AddMenuItem(ArchiveEntryCommand, null, "Ausgawählten Posteingang aus dem Archiv entfernen", "archive-box-remove-small");
            }
            else
            {
                AddMenuItem(ArchiveEntryCommand, null, "Ausgawählten Posteingang archivieren", "archive-box-secure-small");
            }

            AddMenuItem(DelEntryCommand, null, "Ausgawählten Posteingang löschen", "trash-small");
            AddMenuItem(NewEntryCommand, emawUi.EmawSendTypes.Mitteilung, EmawPostfachPageResources.SendNewEmpfaenger, Icons.Mail_Write);
            // Client admins and support users get the telegram entries, and only support users
            // also get the EDIT entry.
            if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
            {
                AddMenuItem(OpenXMLCommand, "OPEN", ExportPostfachResources.DisplayOriginalTelegram, "FileTyp_Unbekannt", "QlBlueDark", isSplitButton: true);
                if (IdentityManager.User.IsSeltaniaSupport)
                    AddMenuItem(OpenXMLCommand, "EDIT", ExportPostfachResources.EditTelegram, "FileTyp_Unbekannt", "QlRedDark");
                // Adds the same DoEntryCommand as the earlier button again, told apart by the
                // AGHABRECHNUNGKORREKTUR parameter.
                AddMenuItem(DoEntryCommand, "AGHABRECHNUNGKORREKTUR", "AGH-Abrechnung - Anforderung korrigieren", "window-text-gear-small");
            }
        }

        /// <summary>
        /// Postfach - Daten entladen
        /// </summary>
        protected override void Clear()
        {
            // A page built by the default constructor has no view model and made no subscriptions,
            // so nothing is removed.
            if (ViewModel != null)
            {
                if (ViewModel.ShowTnPostfach)
                {
                    MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= ActiveRegistrationChanged;
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= FilterChanged;
                }
            }

            // The message browser is disposed before the base class clears its own data.
            DisplayEmawMessageControl.Browser.Dispose();
            base.Clear();
        }

        /// <summary>
        /// Parameterless wrappers that give other classes in the assembly internal access to the
        /// base dialog handling.
        /// </summary>
        internal void ChooseAuftragCancel()
        {
            base.ChooseAuftragCancel();
        }

        internal void ChooseAuftrag()
        {
            base.ChooseAuftrag();
        }

        /// <summary>
        /// Adapter that matches the dialog's CloseButtonClicked signature subscribed in the default
        /// constructor.
        /// </summary>
        private void ChooseAuftragCancel(object sender, EditDialogWindow e)
        {
            ChooseAuftragCancel();
        }

        /// <summary>
        /// Adapter that matches the dialog's OkButtonClicked signature and forwards to the base
        /// ChooseAuftrag.
        /// </summary>
        private void ChooseAuftrag(object sender, EditDialogWindow e)
        {
            ChooseAuftrag();
        }
    }
}
