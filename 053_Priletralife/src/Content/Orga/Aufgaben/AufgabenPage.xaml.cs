/*
 * Code-behind for a page that lists Aufgaben and other Handlungsbedarf entries, in Ma (Customer)
 * mode or Tn mode; the mode is chosen at construction and picks the view model. The page wires the
 * add and edit routed commands, starts loading through the view model and the base page's
 * background loading hooks, and saves the entity context with special handling for Aufgaben marked
 * as done. Editing depends on the entry's origin: manual Aufgaben open the view model's edit
 * dialog, six documentation entity types open their data controller's editor, and anything else
 * navigates to the entry. Printing uses the currently filtered list.
 */
using DevExpress.Xpf.Core;
using DevExpress.XtraSpellChecker;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Au.Controller;
using Priletra.life.Content.Doku.Feinziele.Controller;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Doku.Testergebnisse.Controller;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Navigation;
using Priletra.life.Printing;
using Priletra.life.Resources;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

using System.Windows;
using System.Windows.Input;

using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Content.Orga.Aufgaben {
    public partial class AufgabenPage : BasePage {
        #region Konstruktoren
        #region Konstruktor
        /// <summary>
        /// Only builds the visual tree; DataContext, and so ViewModel, stays unset until the mode
        /// constructor assigns it.
        /// </summary>
        public AufgabenPage() {
            this.InitializeComponent();
        }
        #endregion Konstruktor

        #region Konstruktor mit Besonderheiten
        public AufgabenPage(AufgabenPageModes Mode)
            : this() {
            // The mode decides the view model type; Tn mode also sets NeededTnStatus to
            // ActiveRegistrationsID, and any other mode throws.
            switch (Mode) {
                case AufgabenPageModes.Customer: {
                        DataContext = new MaAufgabenPageViewModel();
                        break;
                    }
                case AufgabenPageModes.Tn: {
                        DataContext = new TnAufgabenPageViewModel();
                        this.NeededTnStatus = NeededTnTeilnahmestatus.ActiveRegistrationsID;
                        break;
                    }
                default: throw new NotSupportedException("Mode not implemented!");
            }
            // Must run after DataContext is set, because ViewModel casts DataContext; it gives the
            // view model a reference back to this page.
            this.ViewModel.View = this;
        }
        #endregion Konstruktor mit Besonderheiten
        #endregion Konstruktoren

        #region Properties
        /// <summary>
        /// Returns null while DataContext is null and throws InvalidCastException if it holds
        /// another type.
        /// </summary>
        internal AufgabenPageViewModel ViewModel => (AufgabenPageViewModel)this.DataContext;
        #endregion Properties

        #region Commands
        /// <summary>
        /// Each command name packs three pipe-separated parts: an identifier, a caption and a
        /// description.
        /// </summary>
        public static RoutedCommand AddAufgabeCommand = new RoutedCommand("Aufgaben_ADD|Aufgabe hinzufügen|Ermöglicht es, weitere Aufgaben manuell hinzuzufügen.", typeof(AufgabenPage));
        public static RoutedCommand EditAufgabeCommand = new RoutedCommand("Aufgaben_EDIT|Aufgabe bearbeiten|Ermöglicht es, manuell hinzugefügte Aufgaben zu bearbeiten.", typeof(AufgabenPage));
        #endregion Commands

        #region Überschriebene Funktionen
        #region Zuständigkeitsstufe
        /// <summary>
        /// Always reports Unbekannt, whatever the page name or rights flag.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Unbekannt;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => AufgabenPage.get_Zuständigkeitart(this.Name, ChangeRights);
        #endregion Zuständigkeitsstufe

        #region ActionMenus
        protected override void ActivateActionMenu() {
            this.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Priletra.Navigator.BasePageCore.Icons.Close, false);
            this.AddMenuItem(AufgabenPage.AddAufgabeCommand, "Neue Aufgabe", Priletra.Navigator.BasePageCore.Icons.ADD, true);
            this.AddMenuItem(AufgabenPage.EditAufgabeCommand, "Aufgabe bearbeiten", Priletra.Navigator.BasePageCore.Icons.EDIT, false);
        }
        #endregion ActionMenus

        #region Funktionen für EditService

        #region AddAufgabe-Command
        private void AddAufgabeCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // The new task starts as an open need (BedarfBesteht), dated today and assigned to the
            // logged-in user.
            data.EntityClasses.Aufgaben Aufgaben = new data.EntityClasses.Aufgaben {
                Handlungsbedarf = new HandlungsbedarfType {
                    Datum = DateTime.Now.Date,
                    ZustaendigkeitUser = MainModule.GetRightsManager().User.UserId,
                    ZustaendigkeitArt = 0, // 0: a single user, named by ZustaendigkeitUser
                    Status = (int)HandlungsbedarfStatus.BedarfBesteht,
                }
            };
            // The new entity is wrapped in a CustomHandlungsbedarfViewModel and an edit view model
            // that share the page's Responsibilities, then handed to the add dialog; nothing is
            // saved here.
            CustomHandlungsbedarfEditViewModel vm = new(new CustomHandlungsbedarfViewModel(this.ViewModel, this.ViewModel.Responsibilities) { Instance = Aufgaben }, this.ViewModel.Responsibilities);
            this.ViewModel.StartAddEntryDialog(vm);
            return;
        }

        private void AddAufgabeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Also disabled while no view model is set.
            e.CanExecute = ((this.ViewModel is not null)
                            && (this.ViewModel.Mode is not AufgabenPageModes.Tn)); // Im Tn-Modul können überhaupt nicht neue Aufgaben angelegt werden.
            return;
        }
        #endregion AddAufgabe-Command

        #region EditAufgabe-Command
        /// <summary>
        /// async void because it is a command handler; it returns quietly when nothing is selected
        /// and loads the instance from the page context before deciding how to edit it.
        /// </summary>
        private async void EditAufgabeCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            CustomHandlungsbedarfViewModel Entry = this.ViewModel.SelectedItem;
            if (Entry is null) {
                return;
            }
            await Entry.LoadInstanceAsync(this.db);
            // Only manually created Aufgaben are edited in place through the view model's dialog.
            if (Entry.Herkunft is HandlungsbedarfArten.Aufgaben) {
                this.ViewModel.StartEditEntryDialog(new CustomHandlungsbedarfEditViewModel(Entry, this.ViewModel.Responsibilities));
                return;
            }
            // Other origins try a type-specific controller first; when no type matches, the page
            // navigates to the entry instead.
            if (!await EditByControllerAsync(Entry)) {
                NavigationProvider.NavigateToEntry(Entry.Instance);
            }
            return;
        }

        /// <summary>
        /// Tests the loaded instance against six documentation types in order. On a match it loads
        /// the related Teilnahmeverlauf, builds the matching data controller, starts editing by the
        /// entity ID and returns true. Any other type returns false.
        /// </summary>
        private async Task<bool> EditByControllerAsync(CustomHandlungsbedarfViewModel entry) {
            CommonEntityBase instance = entry.Instance;
            #region Praktikumseinträge
            if (instance is Praktika) {
                var tntätigkeit = await GetTnAsync((instance as Praktika).TeilnahmeverlaufID);
                // The dialog service is passed as a lambda, so the controller fetches
                // EditDialogService from the view model only when it asks for it.
                TätigkeitenDataController tätigkeitencontroller = new(tntätigkeit, () => this.ViewModel.GetDialogService("EditDialogService"));
                tätigkeitencontroller.StartEdit((instance as Praktika).ID, null);
                return true;
            }
            #endregion Praktikumseinträge
            #region Feinziel
            if (instance is Feinziele) {
                var tnfeinziel = await GetTnAsync((instance as Feinziele).TeilnahmeverlaufID);
                FeinzieleDataController feinzieledatacontroller = new(tnfeinziel, () => this.ViewModel.GetDialogService("EditDialogService"));
                feinzieledatacontroller.StartEdit((instance as Feinziele).ID, null);
                return true;
            }
            #endregion Feinziel
            #region Durchgeführte Unterricht
            if (instance is Unterrichtsdurchführung) {
                var tnunterricht = await GetTnAsync((instance as Unterrichtsdurchführung).TeilnahmeverlaufID);
                DurchgeführteUnterrichteDataController durchgeführteUnterrichteDataController = new(tnunterricht, () => this.ViewModel.GetDialogService("EditDialogService"));
                durchgeführteUnterrichteDataController.StartEdit((instance as Unterrichtsdurchführung).ID, null);
                return true;
            }
            #endregion Durchgeführte Unterricht
            #region Unterrichtsplanung
            if (instance is Unterrichtsplanung) {
                var tnunterrichtsplanung = await GetTnAsync((instance as Unterrichtsplanung).TeilnahmeverlaufID);
                GeplanteUnterrichteDataController geplanteUnterrichteDataController = new(tnunterrichtsplanung, () => this.ViewModel.GetDialogService("EditDialogService"));
                geplanteUnterrichteDataController.StartEdit((instance as Unterrichtsplanung).ID, null);
                return true;
            }
            #endregion Unterrichtsplanung
            #region Testergebnisse
            if (instance is Testergebnisse) {
                var tntestergebnis = await GetTnAsync((instance as Testergebnisse).TeilnahmeverlaufID);
                TestergebnisseDataController TestergebnisseDataController = new(tntestergebnis, () => this.ViewModel.GetDialogService("EditDialogService"));
                TestergebnisseDataController.StartEdit((instance as Testergebnisse).ID, null);
                return true;
            }
            #endregion Testergebnisse
            #region Anwesenheiten
            if (instance is AnwesenheitAUB) {
                var tnanwesenheiten = await GetTnAsync((instance as AnwesenheitAUB).TeilnahmeverlaufID);
                AuBescheinigungenDataController auController = new(tnanwesenheiten, () => this.ViewModel.GetDialogService("EditDialogService"));
                auController.StartEdit((instance as AnwesenheitAUB).ID, null);
                return true;
            }
            #endregion Anwesenheiten

            return false;
        }

        /// <summary>
        /// Reads without change tracking and includes Auftrag and its Typ; SingleAsync throws if no
        /// row, or more than one row, has this ID.
        /// </summary>
        private Task<Teilnahmeverlauf> GetTnAsync(int tnId)
            => this.db.Teilnahmeverlauf.AsNoTracking().Include(tn => tn.Auftrag).Include(tn => tn.Auftrag.Typ).SingleAsync(tn => tn.ID == tnId);

        private void EditAufgabeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Always enabled; the handler itself checks for a selection.
            e.CanExecute = true;
            return;
        }
        #endregion EditAufgabe-Command

        #endregion Funktionen für EditService

        #region ViewModel Laden
        #region Start des Ladevorgangs
        protected override bool LoadDataAsyncBegin(object Argument) {
            ((this.ViewModel as NavigationAwareDataViewModelBase)!).LoadData(new LoadEventMessage(this, LoadReasons.Initial));
            return true;
        }
        #endregion Start des Ladevorgangs

        #region Laden
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close) {
            // The background step only renews the entity context and returns no data, so there are
            // no partial results to apply.
            this.RenewContext(worker);
            return null;
        }
        #endregion Laden
        #region Teilergebnisse
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
            // Hier ist eigentlich am Lade-Ereignis nichts zu tun, weil das ItemCollectionView direkt durch die Daten im Kontext abgelöst wird.
        }
        #endregion Teilergebnisse
        #region Fertigstellen
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            if (Exception is not null) {
                // On error the user chooses: Retry returns false, Cancel clears the busy state and
                // returns true, and any other answer returns true with busy left set.
                MsgResult result = Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Dialog_Error, MsgResult.Cancel, Exception);
                if (result is MsgResult.Retry) {
                    return false;
                }
                if (result is MsgResult.Cancel) {
                    this.ViewModel.ClearBusy();
                }
                return true;
            }
            // Without an error, busy is cleared only if loading was not canceled.
            if (!Canceled) {
                this.ViewModel.ClearBusy();
            }
            return true;
        }
        #endregion Fertigstellen

        #region Speichern
        /// <summary>
        /// Loops until a save succeeds or the user picks Ignore or Cancel in the error dialog;
        /// Cancel=true skips all writing and returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false) {
            while (true) {
                this.ViewModel.SetBusy(Strings.BusySaveData);
                try {
                    if (!Cancel) {
                        // Changes must be detected before state entries are read, otherwise
                        // modified entities would be missing from the scan below.
                        this.db.DetectChanges();
                        db.FixHandlungsbedarfe();
                        foreach (var item in this.db.GetObjectStateEntries(EntityState.Added, EntityState.Modified)) {
                            if (item.Entity is data.EntityClasses.Aufgaben) {
                                // Aufgaben are never stored as Erledigt: a new one set to done is
                                // removed and never inserted, and an existing one is reset to
                                // BedarfBesteht.
                                if (((data.EntityClasses.Aufgaben)item.Entity).Handlungsbedarf.Status == (int)HandlungsbedarfStatus.Erledigt) {
                                    if (item.State is EntityState.Added) {
                                        this.db.EntryBase.Remove((data.EntityClasses.Aufgaben)item.Entity);
                                    }
                                    else {
                                        ((data.EntityClasses.Aufgaben)item.Entity).Handlungsbedarf.Status = (int)HandlungsbedarfStatus.BedarfBesteht;
                                    }
                                }
                            }
                        }
                        // SaveChanges sits inside the try, so a database error lands in the catch
                        // and the user decides what to do next.
                        this.db.SaveChanges();
                    }
                    this.ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception exc) {
                    this.ViewModel.ClearBusy();
                    MsgResult result = Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Dialog_Error, MsgResult.Cancel, exc);
                    // Ignore returns true without saving and Cancel returns false; Retry falls to
                    // the default branch and repeats the loop, which sets busy again.
                    switch (result) {
                        case MsgResult.Ignore: { return true; }
                        case MsgResult.Cancel: { return false; }
                        default:
                    { continue; }
                    }
                }
            }
        }
        #endregion Speichern
        #endregion ViewModel Laden

        #region Drucken
        public override void Print(bool Preview, bool Design) {
            NavigationProperties NavigationProperties = new NavigationProperties("Einträge");
            NavigationProperties.Add("Handlungsbedarf");
            NavigationProperties.Add("BezugName", "Teilnehmer");
            // OfType drops any items in the view that are not CustomHandlungsbedarfViewModel, so
            // they are not printed.
            IEnumerable<HandlungsbedarfPrintModel> data = this.ViewModel.ItemCollectionView.OfType<CustomHandlungsbedarfViewModel>().Select(x => new HandlungsbedarfPrintModel(x));
            Dictionary<string, object> parameters = new();
            // The selected filter text goes into the report as Einschränkung; Ma mode also passes
            // the selected responsible party as Zuständig.
            parameters.Add("Einschränkung", this.ViewModel.SelectedFilterItem.DisplayText);
            // The report is chosen by view model type; any other type throws.
            if (this.ViewModel is TnAufgabenPageViewModel) {
                base.Print(PrintDocument.TN_Aufgaben, data, NavigationProperties, parameters, Preview, Design, false, false, false);
            }
            else if (this.ViewModel is MaAufgabenPageViewModel) {
                parameters.Add("Zuständig", ((MaAufgabenPageViewModel)this.ViewModel).SelectedDataSourceItem.DisplayText);
                base.Print(PrintDocument.MA_Aufgaben, data, NavigationProperties, parameters, Preview, Design, false, false, false);
            }
            else {
                throw new NotSupportedException("Der Druck für diese Seite ist nicht implementiert!");
            }
            return;
        }
        #endregion Drucken
        #endregion Überschriebene Funktionen
    }
}
