/*
 * Drives a contact detail page for a company-type contact. Initialize stores the page parameters,
 * loads the contact and the address books on a fresh data context, then decides whether the page
 * is read-only and builds the hamburger menu once. The menu entries hand the contact ID, or
 * parameter objects built around it, to the child views. The loaded contact, the address books and
 * the initial parameters are fields shared by the read-only check, the menu, the action commands
 * and printing. Printing reloads its own data through AddressManager and adds the conversation
 * notes selected in the currently shown notes view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Models;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Content.Views;
using Priletra.life.Content.Views.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Page view model that combines permission-based hamburger navigation with printing and an
    /// action menu fed by both the current child view and the page.
    /// </summary>
    public class SdKontaktPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportPrinting, ISupportsActionMenu
    {
        /// <summary>
        /// Default print document and data type used when printing is started from this page.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.VAdressenStammblatt;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;

        /// <summary>
        /// The page reference is kept so EvaluateIsReadOnly can switch it to read-only. The one
        /// RelayCommand created here backs every page action item, and its parameter selects the
        /// action.
        /// </summary>
        public SdKontaktPageViewModel(SdKontaktPage page)
        {
            Page = page;
            ActionCommand = new RelayCommand<ActionCommandType>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public SdKontaktPage Page { get; }
        #region Data

        /// <summary>
        /// Replaced by a new collection on every LoadAddressBooks call. Each entry includes its
        /// Kontakte, so membership can be checked in memory. The instance present when the menu is
        /// built is the one handed to StammdatenViewParams; later reloads do not update that
        /// reference.
        /// </summary>
        private ObservableCollection<Kontaktefilter> AddressBooks;
        /// <summary>
        /// Set by Initialize before any load. Its Id is the contact key for every query, menu
        /// parameter and print load on this page.
        /// </summary>
        internal SdKontaktPage.InitialPageParams InitialParams;
        /// <summary>
        /// Loaded without tracking. It stays null until LoadDataAsync succeeds, which keeps the
        /// OpenDocuments action disabled until then.
        /// </summary>
        private Kontakte Kontakt;

        #endregion

        #region Settings

        /// <summary>
        /// Also returned as ObjectPrefix.
        /// </summary>
        public const string ClassicPageName = "KontaktBearbeitenPage";

        /// <summary>
        /// Permission identifiers passed on to the address and relationship child views; the view
        /// permission constant is not referenced elsewhere in this class.
        /// </summary>
        public const string ViewPermissionId = @"61B39B33-B356-4D09-9572-DE61D76F582A";
        public const string AdrViewPermissionId = @"02E5FE2E-152E-4A92-ADD3-94863DDA61F9";
        public const string AdrSetHaPermissionId = @"D813421A-7F75-440A-B8A5-233EE4727F69";
        public const string AdrSetKaPermissionId = @"6740AAF6-6659-4DC0-8A12-45E4C850A73D";
        public const string BezViewPermissionId = @"72027709-0B85-4649-81B0-D5DCB2D04649";
        public const string BezEditArtPermissionId = @"83016D6D-132C-4511-9008-120E524B3B02";
        #endregion

        /// <summary>
        /// The page has no bottom bar entries.
        /// </summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return new List<IHamburgerMenuBottomBarItem>();
        }

        /// <summary>
        /// Requires InitialParams, and for the Stammdaten entry AddressBooks, to be set already, so
        /// it runs only after LoadDataAsync. One SdViewParams instance is shared by several child
        /// views. Adressen, Bankverbindungen and Beziehungen receive the contact ID with the Firma
        /// owner type. Praktische Tätigkeiten receives this view model itself rather than the
        /// shared parameters.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            var vp = new SdViewParams(this, InitialParams.Id);
            var items = new List<IHamburgerMenuItem>
            {
                new NavigationItem("Stammdaten")
                {
                    // Stammdaten gets ReloadIsReadOnly as a callback, so changes made there can
                    // recompute the read-only state.
                    Glyph = "user-id",
                    NavigationTarget = typeof(StammdatenView),
                    NavigationTargetParameter = new StammdatenViewParams(AddressBooks, ReloadIsReadOnly, vp),
                    ToolTipText = "Grundlegende Angaben zum Kontakt, wie z.B. der Name.",
                    Description = "Grundlegende Angaben zum Kontakt, wie z.B. der Name."
                },
                new NavigationItem("Adressen")
                {
                    Glyph = "location-circle",
                    NavigationTarget = typeof(AdressenView),
                    NavigationTargetParameter = new AdressenViewParams(this, AdrViewPermissionId, AdrSetHaPermissionId, AdrSetKaPermissionId, AdressenOwnerType.Firma, InitialParams.Id),
                    ToolTipText = "Adressen und Kontaktinformationen.",
                    Description = "Adressen und Kontaktinformationen."
                },
                new NavigationItem("Ansprechpartner")
                {
                    Glyph = "people-employees-company",
                    NavigationTarget = typeof(AnsprechpartnerView),
                    NavigationTargetParameter = vp,
                    ToolTipText = "Daten zu Ansprechpartnern in diesem Betrieb.",
                    Description = "Daten zu Ansprechpartnern in diesem Betrieb."
                },
                new NavigationItem("Bankverbindungen")
                {
                    Glyph = "bank-info-filled",
                    NavigationTarget = typeof(BankverbindungenView),
                    NavigationTargetParameter = new BankverbindungenViewParams(this, "9997CC73-3742-4D7F-81AA-0AF1D659B0C7", InitialParams.Id, BankverbindungOwnerType.Firma),
                    ToolTipText = "Daten zu Bankverbindungen von diesem Kontakt.",
                    Description = "Daten zu Bankverbindungen von diesem Kontakt."
                },
                new NavigationItem("Gesprächsnotizen")
                {
                    Glyph = "notepad-write",
                    NavigationTarget = typeof(GesprächsnotizenView),
                    NavigationTargetParameter = vp,
                    ToolTipText = "Notizen zu Gesprächen mit diesem Kontakt.",
                    Description = "Notizen zu Gesprächen mit diesem Kontakt."
                },
                new ExpanderSubMenuItem("Erweitert", App.GetBrush("QlPurpleDark"))
                {
                    Glyph = "tree-expand-small",
                    ToolTipText = "Erweiterte Bereiche (Beziehungen, Merkmale, Berufe) zu diesem Kontakt einblenden.",
                    Items =
                    [
                        new NavigationItem("Beziehungen")
                        {
                            // Beziehungen and Merkmale sit in the collapsible Erweitert group.
                            // Merkmale reads Kontakt.ID through a lambda, so the ID is taken when
                            // the view asks for it, not when the menu is built.
                            Glyph = "user-group-woman-man",
                            NavigationTarget = typeof(BeziehungenView),
                            NavigationTargetParameter = new BeziehungenViewParams(
                                BezViewPermissionId, BezEditArtPermissionId,
                                BeziehungOwnerType.Firma, InitialParams.Id),
                            ToolTipText = "Personen und Kontakte, die mit diesem Kontakt in Beziehung stehen."
                        },
                        new NavigationItem("Merkmale")
                        {
                            Glyph = "define-properties",
                            NavigationTarget = typeof(AttributesView),
                            NavigationTargetParameter = new AttributesViewParameter(() => Kontakt.ID, typeof(Kontakte), false),
                            ToolTipText = "Weitere Merkmale zu diesem Kontakt."
                        },
                        new NavigationItem("Berufe")
                        {
                            Glyph = "people-worker",
                            NavigationTarget = typeof(BerufeView),
                            NavigationTargetParameter = vp,
                            ToolTipText = "Angebotene Ausbildungen und Tätigkeiten von diesem Kontakt."
                        }
                    ]
                },
                new ExpanderSubMenuItem("Info", App.GetBrush("QlBlueDark"))
                {
                    Glyph = "button-info",
                    ToolTipText = "Weitere Informationen (Ausbildungen, Vermittlungen, Praktische Tätigkeiten) zu diesem Kontakt einblenden.",
                    Items =
                    [
                        new NavigationItem("Ausbildungen")
                        {
                            // Entries in the Info group only show related data; each receives the
                            // shared SdViewParams.
                            Glyph = "tool-hammer",
                            NavigationTarget = typeof(AusbildungenView),
                            NavigationTargetParameter = vp,
                            ToolTipText = "Ausbildungen von diesem Kontakt."
                        },
                        new NavigationItem("Vermittlungen")
                        {
                            Glyph = "report-user-group",
                            NavigationTarget = typeof(VermittlungenView),
                            NavigationTargetParameter = vp,
                            ToolTipText = "Daten zu Vermittlungen mit diesem Kontakt."
                        },
                        new NavigationItem("Praktische Tätigkeiten")
                        {
                            Glyph = "people-worker-text-box",
                            NavigationTarget = typeof(TätigkeitenView),
                            NavigationTargetParameter = this,
                            ToolTipText = "Angebotene praktische Tätigkeiten von diesem Kontakt."
                        }
                    ]
                }
            };

            return items;
        }

        /// <summary>
        /// Entry point called by the page; it is async void, so callers cannot await it. An
        /// InvalidOperationException, for example from SingleAsync when no contact matches, clears
        /// the busy indicator and is rethrown, and the menu is then not built.
        /// </summary>
        public async void Initialize(SdKontaktPage.InitialPageParams initialParams)
        {
            SetBusy("Kontaktdaten werden geladen...");

            InitialParams = initialParams;

            try
            {
                await LoadDataAsync();
            }
            catch (InvalidOperationException)
            {
                ClearBusy();
                throw;
            }

            // Built only on the first successful initialization. Later calls reuse the existing
            // items and their captured parameters.
            if (HamburgerMenuItems == null)
                HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());

            // Runs after loading so the selected entry reflects the final data and read-only
            // state.
            EvaluateSelectedMenuItem();
            ClearBusy();
        }

        /// <summary>
        /// Callback given to the Stammdaten view. It opens its own context because the one used by
        /// LoadDataAsync has already been disposed. It refreshes the address books and reapplies
        /// the read-only check.
        /// </summary>
        async private void ReloadIsReadOnly()
        {
            var db = ConnectionManager.NewDataContext(nameof(ReloadIsReadOnly));
            try
            {
                await LoadAddressBooks(db);
                EvaluateIsReadOnly();
            }
            finally
            {
                // The context is disposed even when loading throws, and the exception still
                // propagates.
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Collects the IDs of address books whose contact list contains this contact. The page is
        /// read-only when there are none, or when the right manager reports none of them writable.
        /// Example: the contact is in books 3 and 7, so kIdsArray is [3, 7]; write access to book 7
        /// alone is enough to edit. A contact in no address book is always read-only.
        /// </summary>
        private void EvaluateIsReadOnly()
        {
            var kIdsArray = AddressBooks.Where(a => a.Kontakte.Any(k => k.KontaktID == InitialParams.Id)).Select(x => x.ID).ToArray();
            var isReadOnly = kIdsArray.Length == 0 || !MainWindow.PageManager.RightManager.IsOneKategorieWriteable(kIdsArray);
            // Runs after awaits, so the call is marshalled to the UI thread before the page is
            // changed. The text fragment is passed to SetReadOnly with the read-only flag.
            System.Windows.Application.Current.Dispatcher.Invoke(() => Page.SetReadOnly(isReadOnly, ", da Sie nicht über ausreichende Berechtigungen verfügen, um Kontakte aus diesem Adressbuch zu bearbeiten,"));
        }

        /// <summary>
        /// Loads the contact first and the address books second, then evaluates read-only on the
        /// same context before disposing it.
        /// </summary>
        private async Task LoadDataAsync()
        {
            var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            try
            {
                // SingleAsync throws when no contact has this ID; Initialize then clears the busy
                // state and the menu is not built in that case.
                Kontakt = await db.Kontakte.AsNoTracking().SingleAsync(x => x.ID == InitialParams.Id);
                await LoadAddressBooks(db);
                EvaluateIsReadOnly();
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Excludes deleted and dynamic filters and sorts by Bezeichnung. Including Kontakte lets
        /// EvaluateIsReadOnly test membership without another query.
        /// </summary>
        private async Task LoadAddressBooks(QlDataContext db)
        {
            AddressBooks = new ObservableCollection<Kontaktefilter>(
                await db.Kontaktefilter
                    .AsNoTracking()
                    .Include(x => x.Kontakte)
                    .Where(x => !x.TechDaten.Geloescht && !x.IstDynamischerFilter)
                    .OrderBy(x => x.Bezeichnung)
                    .ToArrayAsync());
        }


        /// <summary>
        /// Saving is delegated to the child view model currently shown. With no data view model
        /// open there is nothing to save and true is returned; otherwise the result of
        /// RequestSaveData is returned.
        /// </summary>
        public bool Save()
        {
            NavigationAwareDataViewModelBase vm = GetCurrentViewModel<NavigationAwareDataViewModelBase>();
            if (vm == null) return true;
            SaveEventMessage msg = new(this, SaveReasons.AppEvent);
            return vm.RequestSaveData(msg);
        }

        /// <summary>
        /// View permissions for this page come from the permission manager.
        /// </summary>
        public override ViewPermission[] GetViewPermissions()
        {
            return PermissionManager.GetSdKontaktViewPermissions();
        }

        /// <summary>
        /// Page rights are evaluated per address book, which matches the address-book check in
        /// EvaluateIsReadOnly.
        /// </summary>
        public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Adressbuchbezogen;

        public override string ObjectPrefix => ClassicPageName;

        #region Actions

        private readonly RelayCommand<ActionCommandType> ActionCommand;

        /// <summary>
        /// Merkmale settings are always available, while documents need a loaded contact. Any other
        /// value throws, so a new ActionCommandType must be added here too.
        /// </summary>
        private bool ActionCommandCanExecute(ActionCommandType type)
        {
            return type switch
            {
                ActionCommandType.OpenMerkmaleSettings => true,
                ActionCommandType.OpenDocuments => Kontakt != null,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        /// <summary>
        /// Dispatches on the same values as ActionCommandCanExecute and also throws for unknown
        /// ones.
        /// </summary>
        private void ActionCommandExecuted(ActionCommandType type)
        {
            switch (type)
            {
                case ActionCommandType.OpenMerkmaleSettings:
                    OpenMerkmaleConfigExecuted();
                    break;

                case ActionCommandType.OpenDocuments:
                    OpenDocumentsExecuted();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void OpenDocumentsExecuted()
        {
            // The loaded contact is both the navigation parameter and the input for the library
            // page title.
            MainModule.NavigateTo(typeof(BibliothekPage), new object[] { Kontakt }, BibliothekPage.getTitle(new object[] { Kontakt }), false);
        }

        private static void OpenMerkmaleConfigExecuted()
        {
            // Opens the attribute configuration for this page type, passing SdKontaktPage as the
            // parameter.
            MainModule.NavigateTo(typeof(MerkmaleConfigPage), new object[] { typeof(SdKontaktPage) }, "Merkmale konfigurieren", false);
        }

        public int? PrintSubId { get; set; }
        public bool OneTimeDefinitionRequest { get; set; }
        public bool IsExport { get; set; }
        /// <summary>
        /// Builds the navigation-property tree rooted at Kontakt for the report data provider. Each
        /// Add returns the new node, and children attach to it; for example, Art hangs under
        /// Referenznummern under ActKontakt. Mitarbeiter, both qualification lists, Beziehungen and
        /// GewählteGesprächsnotizen are added at the root, not under ActKontakt.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            var np = new EntityDataProvider.NavigationProperties("Kontakt");
            var kontakt = np.Add("ActKontakt", "");
            var refNum = kontakt.Add("Referenznummern");
            refNum.Add("Art");

            kontakt.Add("Firmenname");
            kontakt.Add("Betrieb");

            var adressen = kontakt.Add("Adressen");
            adressen.Add("Firmenname", "Firmenname_");
            adressen.Add("Name", "Name_");
            adressen.Add("Anschrift", "Anschrift_");
            adressen.Add("Kommunikation", "Kommunikation_");

            var ap = kontakt.Add("Ansprechpartner");
            ap.Add("Name", "Name_");

            var apAdr = ap.Add("Adressen");
            apAdr.Add("Name", "Name_");
            apAdr.Add("Anschrift", "Anschrift_");
            apAdr.Add("Kommunikation", "Kommunikation_");

            var gesprächsnotizen = kontakt.Add("Gesprächsnotizen");
            gesprächsnotizen.Add("AnsprechpartnerName", "AnsprechpartnerName_");
            gesprächsnotizen.Add("Zeitraum", "Zeitraum_");

            var mahs = np.Add("Mitarbeiter", "Betrieb_Mitarbeiter_");

            var tätigkeiten1 = np.Add("TätigkeitenmitSchulabschlüssen", "Betrieb_Tätigkeiten");
            tätigkeiten1.Add("Tätigkeit");

            var ausbildungen1 = np.Add("AusbildungenmitSchulabschlüssen", "Betrieb_Ausbildungen");
            ausbildungen1.Add("Ausbildungsberuf");

            var beziehungen = np.Add("Beziehungen");

            var chosenGesprächsnotizen = np.Add("GewählteGesprächsnotizen");
            chosenGesprächsnotizen.Add("AnsprechpartnerName", "GesprächspartnerName_");
            chosenGesprächsnotizen.Add("Zeitraum", "Zeitraum.");

            return np;
        }

        /// <summary>
        /// The page supplies no extra print variables.
        /// </summary>
        public Dictionary<string, object> GetPrintVariables()
        {
            return new();
        }

        /// <summary>
        /// Loads all print data on one context disposed in finally, mostly through AddressManager
        /// using InitialParams.Id. The responsible employee's name comes from a non-deleted
        /// Mitarbeiter whose ID equals the company's ZustaendigerMitarbeiter; it is null when there
        /// is no match.
        /// </summary>
        public async Task<object> GetPrintDataAsync()
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetPrintDataAsync));
            try
            {
                Kontakte dbKontakt = await Singleton<AddressManager>.Instance.LoadContact(db, InitialParams.Id);
                Referenznummern[] dbRefNums = await Singleton<AddressManager>.Instance.LoadRefNum(db, InitialParams.Id);
                NameType dbFaMitarbeiter = await db.Mitarbeiter.Where(x => !x.TechDaten.Geloescht && x.ID == dbKontakt.Betrieb.ZustaendigerMitarbeiter).Select(x => x.Name).AsNoTracking().FirstOrDefaultAsync();
                BeziehungData[] dbBeziehungen = await Singleton<AddressManager>.Instance.LoadRelationships(db, InitialParams.Id);
                KontakteGesprächsnotizen[] chosenGesprächsnotizen = await Singleton<AddressManager>.Instance.LoadGesprächsnotizen(db, InitialParams.Id);
                // Selected notes come only from the notes view if it is the current view.
                // Otherwise the selected list stays empty while chosenGesprächsnotizen still holds
                // the notes loaded from the database.
                GesprächsnotizenViewModel gesprächsnotizenViewModel = GetCurrentViewModel<GesprächsnotizenViewModel>();
                List<GesprächsnotizPrintModel> selectedGesprächsnotizen = [];
                if (gesprächsnotizenViewModel != null)
                {
                    foreach (GesprächViewModel selectedNotizVm in gesprächsnotizenViewModel.SelectedGesprächsnotizen)
                    {
                        // Each selected note is written into a new entity, so the printed values
                        // are the ones currently shown in the view model.
                        KontakteGesprächsnotizen dbGesprächsnotiz = new();
                        selectedNotizVm.WriteValues(dbGesprächsnotiz);
                        GesprächsnotizPrintModel gesprächsnotizPm = new(dbGesprächsnotiz);
                        // A name is looked up only for a real contact person ID; null and 0 skip
                        // the query. A deleted or missing person leaves the print model's name
                        // unchanged.
                        if (selectedNotizVm.AnsprechpartnerId is not (null or 0))
                        {
                            NameType anspName = await db.PersonenBase
                                .Where(x => x.ID == selectedNotizVm.AnsprechpartnerId && !x.TechDaten.Geloescht)
                                .Select(x => x.Name)
                                .SingleOrDefaultAsync();
                            if (anspName != null)
                                gesprächsnotizPm.AnsprechpartnerName = new NameTypePrintModel(anspName);
                        }
                        selectedGesprächsnotizen.Add(gesprächsnotizPm);
                    }
                }
                KontakteAnsprechpartner[] dbAnsprechpartner = await Singleton<AddressManager>.Instance.LoadAnsprechpartner(db, InitialParams.Id);
                FirmenAdressen[] dbAdressen = await Singleton<AddressManager>.Instance.LoadAdressen(db, InitialParams.Id);
                BetriebeAusbildungsberufe[] dbAusbildungen = await Singleton<AddressManager>.Instance.LoadAusbildungen(db, InitialParams.Id);
                BetriebeTätigkeiten[] dbTätigkeiten = await Singleton<AddressManager>.Instance.LoadTätigkeiten(db, InitialParams.Id);

                // Combines everything into one print model, which is returned as an untyped object
                // to the printing infrastructure.
                SdKontaktPrintModel data = new(dbKontakt, dbRefNums, dbFaMitarbeiter, dbBeziehungen, chosenGesprächsnotizen, selectedGesprächsnotizen, dbAnsprechpartner, dbAdressen, dbAusbildungen, dbTätigkeiten);
                return data;
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// The design and print lifecycle hooks take no action here; BeforePrintExecute returns a
        /// completed task so printing continues at once.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {

        }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {

        }

        public void PrintFinished(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// The Merkmale settings item appears only while the attributes view is current. The
        /// documents item always follows, enclosed in separators.
        /// </summary>
        private IEnumerable<ActionItemBase> GetPageActionMenuItems()
        {
            //spezielle Merkmale-Menüitems
            var items = new List<ActionItemBase>();
            if (GetCurrentViewModel<AttributesViewModel>() != null)
                items.Add(new ActionItem("Einstellungen für die Merkmale", "link-arrow-right-2-small", ActionCommand, ActionCommandType.OpenMerkmaleSettings));
                
            items.AddRange(
            [
                new ActionSeparatorItem(),
                new ActionItem("Dokumente öffnen...", "library-db", ActionCommand, ActionCommandType.OpenDocuments),
                new ActionSeparatorItem()
            ]);
            return items;
        }
        /// <summary>
        /// Items of the current child view come first, then the page items; a child without an
        /// action menu contributes nothing. The list is rebuilt on every read.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => (GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems ?? [])
                                                .Concat(GetPageActionMenuItems()).ToArray();

        /// <summary>
        /// The page offers no context menu.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => null;
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

        /// <summary>
        /// Parameter of ActionCommand; every value needs a case in both ActionCommandCanExecute and
        /// ActionCommandExecuted.
        /// </summary>
        private enum ActionCommandType
        {
            OpenMerkmaleSettings,
            OpenDocuments
        }
    }
}
