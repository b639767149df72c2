/*
 * Shows and edits the social analyses of the active registration, where each analysis ties a
 * registration to a profile template whose areas and indicators become answer rows. A background
 * load fills three bound collections in growing batches (marker categories, profiles and
 * analyses). It also pulls the profile areas and indicators into the shared context so the view
 * models can walk them. Add, edit and delete go through one edit dialog and end in SavePage, whose
 * SaveData walks AnalyseViewModel, BereichClass and IndikatorClass to decide which answers to
 * persist. Each answer text edit also starts a delayed save through its own data context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Data;
using Microsoft.EntityFrameworkCore;

using seltania.controlsWPF;

using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Components;
using Raldero.Components.Editors;
using Raldero.Components.Events;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Charts;
using Raldero.Components.Charts.Providers;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.Navigator;
using Priletra.life.Printing;

namespace Priletra.life {
    public partial class SozialanalysePage : BasePage {
        /// <summary>
        /// The three analysis commands are offered in the action menu and handled by the matching
        /// Executed and CanExecute methods below.
        /// </summary>
        public static RoutedCommand AddAnalyseCommand = new RoutedCommand("Analyse_ADD", typeof(SozialanalysePage));
        public static RoutedCommand EditAnalyseCommand = new RoutedCommand("Analyse_EDIT", typeof(SozialanalysePage));
        public static RoutedCommand DelAnalyseCommand = new RoutedCommand("Analyse_DEL", typeof(SozialanalysePage));

        /// <summary>
        /// Opens the profile editor page. It can always execute.
        /// </summary>
        public static RoutedCommand EditProfilCommand = new RoutedCommand();

        /// <summary>
        /// When set, LoadDataAsyncComplete selects the analysis whose Profil.ID equals it, before
        /// any fallback choice.
        /// </summary>
        private int? ID;

        /// <summary>
        /// These three collections are the sources of the XAML CollectionViewSources wired in the
        /// constructor. They are cleared in LoadDataAsyncBegin and refilled item by item from
        /// LoadDataAsyncPartial.
        /// </summary>
        readonly ObservableCollection<Sozialanalyseprofile> SozialanalysenProfile = new ObservableCollection<Sozialanalyseprofile>();
        readonly ObservableCollection<AnalyseViewModel> Sozialanalysen = new ObservableCollection<AnalyseViewModel>();
        /// <summary>
        /// Marker categories shared by every AnalyseViewModel and AntwortViewModel for reading and
        /// writing their tag links.
        /// </summary>
        readonly ObservableCollection<EntryCategories> Categories = new ObservableCollection<EntryCategories>();

        public SozialanalysePage() {
            InitializeComponent();

            // Both dialog handlers operate on whatever view model sits in EditWindow.DataContext.
            // The Add and Edit commands set that view model before showing the dialog.
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;

            ((CollectionViewSource)FindResource("Profile")).Source = SozialanalysenProfile;
            ((CollectionViewSource)FindResource("Analysen")).Source = Sozialanalysen;
            ((CollectionViewSource)FindResource("CategoriesViewSource")).Source = Categories;

            RemoveFocusWhileSaving = false;
        }

        #region Statics
        /// <summary>
        /// Both overloads return read access whatever arguments are passed.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) {
            return PageRightZuständigkeitart.Lesen;
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) {
            return PageRightZuständigkeitart.Lesen;
        }
        public static string getTitle(params object[] Params) {
            return "Sozialanalyse";
        }
        #endregion

        #region ActionMenu
        /// <summary>
        /// Save-and-close and Cancel come first, followed by the analysis commands and the profile
        /// editor entry.
        /// </summary>
        protected override void ActivateActionMenu() {
            AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", Icons.SaveAndClose, false, IconColors.Green, IconColors.NavBarBackgroundColor, false);
            AddMenuItem(CancelActionMenu, "Abbrechen", Icons.Cancel, false, IconColors.Red, IconColors.NavBarBackgroundColor, false);

            AddMenuItem(AddAnalyseCommand, "Neue Analyse hinzufügen", Icons.AddItem, true, IconColors.Green, IconColors.NavBarBackgroundColor, false);
            AddMenuItem(EditAnalyseCommand, "Gewählte Analyse bearbeiten", Icons.Edit, false, IconColors.Blue, IconColors.NavBarBackgroundColor, false);
            AddMenuItem(DelAnalyseCommand, "Gewählte Analyse löschen", Icons.DeleteItem, false, IconColors.Red, IconColors.NavBarBackgroundColor, false);

            AddMenuItem(EditProfilCommand, "Analyseprofile bearbeiten", Icons.AnalysisPage, true, IconColors.Orange, IconColors.NavBarBackgroundColor, false);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Builds a new, unsaved analysis for the active registration. It preselects the loaded
        /// profile with the highest ID, so with profiles 3, 7 and 12 loaded, profile 12 is chosen.
        /// With no profiles loaded, the entry has no profile and the dialog's OK handler will
        /// refuse it.
        /// </summary>
        void AddAnalyseCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            var lastProf = SozialanalysenProfile.OrderBy(p => p.ID).LastOrDefault();
            SozialanalyseTnProfile dbEntry;
            if (lastProf != null)
                dbEntry = new SozialanalyseTnProfile() {
                    TeilnahmeverlaufID = ActiveRegistration.ID,
                    TechDaten = new TechDatenType(),
                    ProfilID = lastProf.ID,
                    Profil = lastProf,
                };
            else
                dbEntry = new SozialanalyseTnProfile() {
                    TeilnahmeverlaufID = ActiveRegistration.ID,
                    TechDaten = new TechDatenType()
                };

            // The view model is not yet in Sozialanalysen. It is added there only when OK
            // succeeds.
            EditWindow.DataContext = new AnalyseViewModel(dbEntry, this);
            EditWindow.Show(EditDialogWindow.EditModes.AddItem);
        }
        void AddAnalyseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // A new analysis needs ActiveRegistration.ID, so the command stays disabled without a
            // registration.
            e.CanExecute = ActiveRegistration != null;
        }

        void EditAnalyseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog edits the selected view model in place. Cancel then undoes the changes
            // through RejectChanges in the close handler.
            var item = (AnalyseViewModel)AnalyseCB.EditValue;
            EditWindow.DataContext  = item;
            EditWindow.Show(EditDialogWindow.EditModes.EditItem);
        }
        
        void EditAnalyseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Edit and delete both need a selected analysis in AnalyseCB.
            e.CanExecute = ((AnalyseViewModel)AnalyseCB.EditValue != null);
        }

        /// <summary>
        /// Deletion is soft. The entity stays in the context with its deletion flag, date and user
        /// set, and the load queries skip it by that flag. The confirmation text includes
        /// AntwortCount only when it is above zero.
        /// </summary>
        void DelAnalyseCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            var item = (AnalyseViewModel)AnalyseCB.EditValue;
            if (Msg.Show("Analyse löschen", "Analyse löschen", "Möchten Sie die ausgewählte Analyse '" + item.Profil.Bezeichnung + "'" + (item.AntwortCount > 0 ? " (mit allen " + item.AntwortCount + " Einträgen)" : "") + " wirklich Löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Yes) {
                item.Profil.TechDaten.Geloescht = true;
                item.Profil.TechDaten.GeloeschtDatum = DateTime.Now;
                item.Profil.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                // The item is removed from the list before saving, so the PrepareSave pass in
                // SaveData no longer visits it.
                Sozialanalysen.Remove(item);
                SavePage();
                // After deletion the first remaining analysis is selected, or null when none is
                // left.
                AnalyseCB.EditValue = Sozialanalysen.FirstOrDefault();
            }
        }
        void DelAnalyseCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ((AnalyseViewModel)AnalyseCB.EditValue != null);
        }

        void EditProfilCommandExecuted(object sender, ExecutedRoutedEventArgs e) {
            // Passes the selected analysis' ProfilID to the profile editor, or null when nothing
            // is selected, and opens it in a new tab.
            Navigator.OpenPage(typeof(SozialanalyseProfilBearbeitenPage), new object[] { ((AnalyseViewModel)AnalyseCB.EditValue) == null ? null : ((AnalyseViewModel)AnalyseCB.EditValue).Profil.ProfilID }, "Sozialanalyseprofile", PageManager.NewTabOption.AsNewTab);
        }

        void EditProfilCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        #endregion

        #region EditWindow
        /// <summary>
        /// Undoes whatever the dialog changed. A discarded new entry loses its profile link and is
        /// removed from the context if it had been tracked. An edited entry has its tracked changes
        /// rejected. Clearing DataContext afterwards tells both handlers that no edit is pending.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e) {
            lock (EditWindow) {
                if (EditWindow.DataContext != null) {
                    if (EditWindow.EditMode == EditDialogWindow.EditModes.AddItem && EditWindow.DataContext is AnalyseViewModel) {
                        ((AnalyseViewModel)EditWindow.DataContext).Profil.Profil = null;
                        if (db.IsInContext(((AnalyseViewModel)EditWindow.DataContext).Profil))
                            db.EntryBase.Remove(((AnalyseViewModel)EditWindow.DataContext).Profil);
                    } else if (EditWindow.EditMode == EditDialogWindow.EditModes.EditItem && db.IsInContext(((AnalyseViewModel)EditWindow.DataContext).Profil))
                        db.RejectChanges(((AnalyseViewModel)EditWindow.DataContext).Profil);
                    EditWindow.DataContext = null;
                }
            }
        }

        /// <summary>
        /// Validates and commits the dialog. A missing Bezeichnung keeps the dialog open with a
        /// message.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e) {
            if (EditWindow.DataContext is AnalyseViewModel && ((AnalyseViewModel)EditWindow.DataContext).Profil.Bezeichnung == null) {
                Msg.Show("Sozialanalyse", "Keine Bezeichnung angegeben", "Bitte geben sie eine Bezeichnung für die Sozialanalyse ein.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.None);
                return;
            }
            // A new analysis must name a ProfilID that matches a loaded profile. Otherwise the
            // handler returns and the dialog stays open without saving.
            if (EditWindow.EditMode == EditDialogWindow.EditModes.AddItem) {
                if (EditWindow.DataContext is AnalyseViewModel && ((AnalyseViewModel)EditWindow.DataContext).Profil.ProfilID > 0) {
                    var t = SozialanalysenProfile.Where(p => p.ID == ((AnalyseViewModel)EditWindow.DataContext).Profil.ProfilID).FirstOrDefault();
                    if (t != null) {
                        ((AnalyseViewModel)EditWindow.DataContext).Profil.Profil = t;
                        // Adding the entry to the profile's collection links it into the tracked
                        // graph, so the following save inserts it.
                        t.SozialanalyseTnProfile.Add(((AnalyseViewModel)EditWindow.DataContext).Profil);
                        Sozialanalysen.Add((AnalyseViewModel)EditWindow.DataContext);
                        ((AnalyseViewModel)EditWindow.DataContext).UpdateProfil();
                        AnalyseCB.EditValue = EditWindow.DataContext;
                    } else
                        return;
                } else
                    return;
            }

            // The dialog closes only if the save succeeded. When SaveData reports failure, the
            // dialog stays open for another try.
            if (EditWindow.DataContext != null) {
                if (SavePage()) {
                    EditWindow.Close();
                    EditWindow.DataContext = null;
                }
            }
        }

        /// <summary>
        /// True when the given profile is the one chosen in the dialog's analysis.
        /// </summary>
        bool IsEditedProfil(Sozialanalyseprofile p)
        {
            return p.ID == ((AnalyseViewModel)EditWindow.DataContext).Profil.ProfilID;
        }
        #endregion

        #region PageMethods
        /// <summary>
        /// Runs before the background load. It shows the busy indicator and empties all three
        /// collections so a reload does not duplicate entries.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument) { 
            BusyIndicator.BusyContent = "Sozialanalysen werden abgerufen...";
            BusyIndicator.IsBusy = true;
            SozialanalysenProfile.Clear();
            Sozialanalysen.Clear();
            Categories.Clear();
            return true;
        }

        /// <summary>
        /// Loads data in batches that double before each query while below 1000. The sizes run 100,
        /// 200, 400, 800, then 1600 for every later batch. A loop ends on the first short batch.
        /// With 250 rows, for example, the first query returns 100 and the second returns 150 of
        /// 200 requested, which ends the loop. Counters reset to 50 and 0 between loops.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
            RenewContext(worker);

            int batchSize = 50;
            int idx = 0;
            int tot = 0;

            // Categories are reported with progress value 1. LoadDataAsyncPartial uses that value
            // to tell them apart from profiles and analyses, which are reported with 0.
            foreach (var query in new Func<QlDataContext, int, IEnumerable<Priletra.life.data.EntityClasses.EntryCategories>>[] { MainModule.Queries.QueryMarkierungenForSozialanalysePage }) {
                do {
                    if (batchSize < 1000)
                        batchSize *= 2;

                    object[] batch;
                    // Each database access holds dbLock because the context is shared with the UI
                    // thread and the answers' background saves.
                    using (var l = dbLock.EnterScope())
                        batch = query(db, IdentityManager.ClientId).Skip(tot).Take(batchSize).ToArray();

                    foreach (var item in batch) {
                        if (worker.CancellationPending) return null;
                        worker.ReportProgress(1, item);
                    }

                    idx = batch.Count();
                    tot += idx;
                } while (idx == batchSize);

                batchSize = 50;
                idx = 0;
                tot = 0;
            }

            do {
                if (batchSize < 1000)
                    batchSize *= 2;

                IEnumerable<Sozialanalyseprofile> batch;
                using (var l = dbLock.EnterScope()) {
                    if (worker.CancellationPending) return null;
                    // Profiles that are not deleted, belonging to the current client or to no
                    // client, ordered by ID so Skip and Take page through a stable order.
                    batch = db.Sozialanalyseprofile.Where(profile => profile.TechDaten.Geloescht == false && (profile.MandantID == IdentityManager.ClientId || profile.MandantID == null)).OrderBy(profile => profile.ID).Skip(tot).Take(batchSize).ToArray();
                }

                foreach (var item in batch) {
                    if (worker.CancellationPending) return null;
                    worker.ReportProgress(0, item);
                }

                idx = batch.Count();
                tot += idx;
            } while (idx == batchSize);


            batchSize = 50;
            idx = 0;
            tot = 0;

            do {
                if (batchSize < 1000)
                    batchSize *= 2;

                // Areas and indicators are queried but not reported. Loading them into the shared
                // context lets Entity Framework fill the profiles' Bereiche and Indikatoren
                // collections, which UpdateProfil and BereichClass iterate.
                IEnumerable<SozialanalyseprofileBereiche> batch;
                using (var l = dbLock.EnterScope()) {
                    if (worker.CancellationPending) return null;
                    batch = db.SozialanalyseprofileBereiche.Where(cat => cat.TechDaten.Geloescht == false && cat.Profil.TechDaten.Geloescht == false && (cat.Profil.MandantID == IdentityManager.ClientId || cat.Profil.MandantID == null)).OrderBy(cat => cat.ID).Skip(tot).Take(batchSize).ToArray();
                }
                idx = batch.Count();
                tot += idx;
            } while (idx == batchSize);

            batchSize = 50;
            idx = 0;
            tot = 0;

            do {
                if (batchSize < 1000)
                    batchSize *= 2;

                IEnumerable<SozialanalyseprofileIndikatoren> batch;
                using (var l = dbLock.EnterScope()) {
                    if (worker.CancellationPending) return null;
                    // Each indicator counts only when it, its area and the area's profile are all
                    // undeleted and the profile is visible to the client.
                    batch = db.SozialanalyseprofileIndikatoren.Where(cat => cat.TechDaten.Geloescht == false && cat.Bereich.TechDaten.Geloescht == false && cat.Bereich.Profil.TechDaten.Geloescht == false && (cat.Bereich.Profil.MandantID == IdentityManager.ClientId || cat.Bereich.Profil.MandantID == null)).OrderBy(cat => cat.ID).Skip(tot).Take(batchSize).ToArray();
                }
                idx = batch.Count();
                tot += idx;
            } while (idx == batchSize);

            batchSize = 50;
            idx = 0;
            tot = 0;

            do {
                if (batchSize < 1000)
                    batchSize *= 2;

                IEnumerable<SozialanalyseTnProfile> batch;
                using (var l = dbLock.EnterScope()) {
                    if (worker.CancellationPending) return null;
                    // Analyses of every active registration, loaded together with their
                    // categories, answers and answer categories, which the view models read at
                    // construction.
                    batch = db.SozialanalyseTnProfile.Include("Categories").Include("SozialanalyseTnProfileAntworten").Include("SozialanalyseTnProfileAntworten.Categories").Where(profile => profile.TechDaten.Geloescht == false && ActiveRegistrationIDs.Contains(profile.TeilnahmeverlaufID)).OrderBy(profile => profile.ID).Skip(tot).Take(batchSize).ToArray();
                }
                foreach (var item in batch) {
                    if (worker.CancellationPending) return null;

                    // An analysis can point to a profile outside the loaded set, such as another
                    // client's or a deleted one. Its profile is loaded explicitly, and the two
                    // discarded queries bring that profile's areas and indicators into the context
                    // for the same reason as above.
                    if (item.Profil == null) {
                        db.LoadProperty(item, "Profil");
                        db.SozialanalyseprofileBereiche.Where(cat => cat.ProfilID == item.ProfilID).OrderBy(cat => cat.ID).ToArray();
                        db.SozialanalyseprofileIndikatoren.Where(cat => cat.Bereich.ProfilID == item.ProfilID).OrderBy(cat => cat.ID).ToArray();
                    }

                    // The view model is built on the worker thread and handed to the UI through
                    // ReportProgress.
                    var vm = new AnalyseViewModel(item, this);

                    worker.ReportProgress(0, vm);
                }
                idx = batch.Count();
                tot += idx;
            } while (idx == batchSize);

            return null;
        }

        /// <summary>
        /// Routes each reported object into its collection, by progress value for categories and by
        /// type for everything else.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
            if (PercentageLoaded == 1) {
                Categories.Add((EntryCategories)PartialLoadedData); 
            } else if (PartialLoadedData is Sozialanalyseprofile) {
                SozialanalysenProfile.Add((Sozialanalyseprofile)PartialLoadedData);
            } else if (PartialLoadedData is AnalyseViewModel) {
                Sozialanalysen.Add((AnalyseViewModel)PartialLoadedData);
            }
        }
        /// <summary>
        /// On a load error the user picks Retry, which returns false, or Cancel, which hides the
        /// busy indicator and returns true. The return value goes back to the base page's load
        /// handling.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            if (Exception != null) {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception)) {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            } else if (Canceled)
                BusyIndicator.IsBusy = false;
            else {
                BusyIndicator.IsBusy = false;
                AnalyseViewModel selected = null;
                // The preferred selection is the analysis matching ID. Otherwise it is the
                // highest-ID analysis whose profile Art is 1, and failing that the highest-ID
                // analysis overall. With no analyses at all, the selection becomes null.
                if (this.ID != null)
                    selected = Sozialanalysen.Where(a => a.Profil.ID == ID).FirstOrDefault();
                if (selected == null)
                    selected = Sozialanalysen
                                .Where(a => (a.Profil.Art == 1))
                                .OrderBy(a => a.Profil.ID)
                                .LastOrDefault();
                if (selected == null)
                    selected = Sozialanalysen
                                .OrderBy(a => a.Profil.ID)
                                .LastOrDefault();
                AnalyseCB.EditValue = selected;
            }
            return true;
        }

        /// <summary>
        /// Saving is skipped entirely when Cancel is set. Otherwise every analysis first decides
        /// which answers to attach or remove and writes its category links, and then the context is
        /// saved under dbLock.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false) {
            while (true) {
                try {

                    if (!Cancel) {
                        foreach (var item in Sozialanalysen)
                            item.PrepareSave(db);
                        lock (dbLock) {
                            db.DetectChanges();
                            db.FixHandlungsbedarfe();
                            db.SaveChanges();
                        }
                    }
                    return true;
                } catch (Exception exc) {
                    // On failure, Ignore reports success and Cancel reports failure. Any other
                    // choice repeats the whole attempt from the top of the loop.
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.OKCancelRetry, MsgIcons.Error, MsgResult.Cancel, exc)) {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design) {
            // Printing needs a selected analysis and does nothing otherwise.
            if (AnalyseCB.EditValue != null) {
                // Lists the paths the report data provider follows from the selected view model:
                // Bereiche, then each area's ÖffentlicheIndikatoren (given the name Indikatoren)
                // with their Kategorien, plus the analysis' own Kategorien.
                var np = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Sozialanalyse", "");
                np.Add("Bereiche").Add("ÖffentlicheIndikatoren", "Indikatoren").Add("Kategorien");
                np.Add("Kategorien");

                AnalyseViewModel printobj = (AnalyseViewModel)AnalyseCB.EditValue;
                Dictionary<string, object> addPrintParams = new Dictionary<string, object>();
                base.Print(PrintDocument.Sozialanalyse, printobj, np, addPrintParams, Preview, Design);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Every loss of focus in a text editor saves the whole page, including the PrepareSave
        /// pass over all analyses.
        /// </summary>
        private void XamTextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            SavePage();
        }
        #endregion

        #region ViewModels
        /// <summary>
        /// Wraps one SozialanalyseTnProfile for binding. It builds a BereichClass per area of its
        /// profile and exposes the profile and answer data the page and the report read.
        /// </summary>
        public class AnalyseViewModel : EntryViewModelBase<SozialanalysePage.AnalyseViewModel> {
            private readonly SozialanalysePage Page;
            public SozialanalyseTnProfile Profil { get; set; }

            /// <summary>
            /// The shared Categories collection is passed to the base class, and the entry's own
            /// category links are read into it.
            /// </summary>
            public AnalyseViewModel(SozialanalyseTnProfile Profil, SozialanalysePage Page) : base(Page.Categories) {
                this.Page = Page;
                this.Profil = Profil;

                ReadCategories(Profil.Categories);
                UpdateProfil();
            }

            public ObservableCollection<SozialanalysePage.BereichClass> _Bereiche = new ObservableCollection<SozialanalysePage.BereichClass>();

            /// <summary>
            /// Rebuilds the area wrappers from scratch. It leaves them empty while no profile is
            /// attached, which is the case for a new analysis before OK.
            /// </summary>
            public void UpdateProfil() {
                _Bereiche.Clear();
                if (Profil.Profil == null)
                    return;
                foreach (var bereich in Profil.Profil.Bereiche)
                    _Bereiche.Add(new SozialanalysePage.BereichClass(bereich, Profil, Page));
            }

            /// <summary>
            /// Bound view of the areas that hides deleted ones and orders the rest by Reihenfolge.
            /// _Bereiche itself keeps every area so that PrepareSave reaches all of them.
            /// </summary>
            public IEnumerable<SozialanalysePage.BereichClass> Bereiche { get { return _Bereiche.Where(i => !i.Bereich.TechDaten.Geloescht).OrderBy(i => i.Bereich.Reihenfolge); } }

            public string Bezeichnung { get { return Profil.Bezeichnung; } }
            public string Profil_Bezeichnung { get { return Profil.Profil.Bezeichnung; } }
            public string Profil_Beschreibung { get { return Profil.Profil.Beschreibung; } }

            public override HandlungsbedarfType Handlungsbedarf {
                get { return Profil.Handlungsbedarf; }
            }
            public override TechDatenType TechDaten {
                get { return Profil.TechDaten; }
            }
            public System.DateTime ErstelltDatum {
                get { return TechDaten.ErstelltDatum; }
            }
            /// <summary>
            /// Counts answers that hold content: text that is not just whitespace, a non-zero
            /// action-need status, or at least one category. An answer with text "  " and status 0
            /// but one category counts, while one with only "  " does not.
            /// </summary>
            public int AntwortCount {
                get {
                    return Profil.SozialanalyseTnProfileAntworten.Where(Antwort => (Antwort.Antwort != null && !string.IsNullOrEmpty(Antwort.Antwort.Trim())) || Antwort.Handlungsbedarf.Status.GetValueOrDefault() != 0 || Antwort.Categories.Count > 0).Count();
                }
            }

            /// <summary>
            /// Writes this analysis' category links and then lets each area and its indicators
            /// decide which answers to persist. SaveData calls this before saving the context.
            /// </summary>
            public void PrepareSave(QlDataContext db) {
                WriteCategories(Profil.Categories);
                foreach (var bereich in _Bereiche)
                    bereich.PrepareSave(db);
            }
        }

        /// <summary>
        /// Wraps one profile area and creates an IndikatorClass for each indicator, including
        /// deleted ones. Deleted indicators are filtered out only in ÖffentlicheIndikatoren.
        /// </summary>
        public class BereichClass {
            public SozialanalyseprofileBereiche Bereich { get; set; }
            public ObservableCollection<IndikatorClass> Indikatoren { get; set; } = new ObservableCollection<SozialanalysePage.IndikatorClass>();

            public BereichClass(SozialanalyseprofileBereiche Bereich, SozialanalyseTnProfile Profil, SozialanalysePage Page) {
                this.Bereich = Bereich;
                foreach (var indikator in Bereich.Indikatoren)
                    Indikatoren.Add(new IndikatorClass(indikator, Profil, Page));
            }

            /// <summary>
            /// Indicators that are not deleted and whose answer has visibility 0, ordered by
            /// Reihenfolge. Indicators marked Intern start with visibility 1 and are left out.
            /// </summary>
            public IEnumerable<IndikatorClass> ÖffentlicheIndikatoren { get { return Indikatoren.Where(i => !i.Indikator.TechDaten.Geloescht && i.Antwort.Sichtbarkeit == 0).OrderBy(i => i.Indikator.Reihenfolge); } }
            public string Bezeichnung { get { lock (this) { return Bereich.Bezeichnung; } } }


            public void PrepareSave(QlDataContext db) {
                foreach (var indikator in Indikatoren)
                    indikator.PrepareSave(db);
            }
        }

        /// <summary>
        /// Binds one answer entity. Each setter writes straight to the entity and raises change
        /// notification.
        /// </summary>
        public class AntwortViewModel : EntryViewModelBase<SozialanalysePage.AntwortViewModel> {

            internal SozialanalyseTnProfileAntworten dbEntry { get; set; }
            public AntwortViewModel(SozialanalyseTnProfileAntworten antwort, IEnumerable<EntryCategories> Categories) : base(Categories) {
                dbEntry = antwort;
                ReadCategories(dbEntry.Categories);
            }

            public string Antwort { get { return dbEntry.Antwort; } set { dbEntry.Antwort = value; Changed("Antwort"); } }
            public long ProfilID { get { return dbEntry.ProfilID; } set { dbEntry.ProfilID = value; Changed("ProfilID"); } }
            public int IndikatorID { get { return dbEntry.IndikatorID; } set { dbEntry.IndikatorID = value; Changed("IndikatorID"); } }
            public long ID { get { return dbEntry.ID; } set { dbEntry.ID = value; Changed("ID"); } }

            public override HandlungsbedarfType Handlungsbedarf {
                get { return dbEntry.Handlungsbedarf; }
            }
            public override int Sichtbarkeit {
                // A missing visibility value reads as 0, the value ÖffentlicheIndikatoren treats
                // as public.
                get { return dbEntry.Sichtbarkeit2 ?? 0; }
                set { dbEntry.Sichtbarkeit2 = value; Changed("Sichtbarkeit"); }
            }
            public override TechDatenType TechDaten {
                get { return dbEntry.TechDaten; }
            }
        }

        /// <summary>
        /// Pairs one indicator with the analysis' answer for it. When the analysis has no answer
        /// yet, it creates a temporary one that PrepareSave attaches only once it holds content.
        /// </summary>
        public class IndikatorClass : System.ComponentModel.INotifyPropertyChanged {
            private readonly SozialanalysePage Page;
            public SozialanalyseprofileIndikatoren Indikator { get; set; }
            private readonly SozialanalyseTnProfile Profil;
            public SozialanalysePage.AntwortViewModel Antwort { get; set; }
            /// <summary>
            /// True while the answer entity is not part of the analysis' answer collection.
            /// PrepareSave keeps it in step when it attaches or removes the answer.
            /// </summary>
            private bool IstTempAntwort = false;
            /// <summary>
            /// Matched against the indicator description by IsLinkText.
            /// </summary>
            static readonly Regex LinkRegEx = new Regex(@"(?:(?:(?:https?:\/\/)?[\da-z\.-]+\.[a-z\.]{2,6}(?:\/[/\w_\.-]*)*)|(?:priletra:\/\/life\.[12](?:\/[/\w_\.-]*)*)|(?:priletra:\/\/v[0-9]+\.vendor\.example(?:\/[/\w_\.-]*)*))", RegexOptions.Singleline | RegexOptions.Compiled);

            protected DateTime? LastSave = null;
            private readonly Raldero.Components.Threading.DelayedSubProcess Save;

            public IndikatorClass(SozialanalyseprofileIndikatoren Indikator, SozialanalyseTnProfile Profil, SozialanalysePage Page) {
                // Background save for an answer text. It uses its own data context and looks the
                // answer up by ID. When the answer is not found, it inserts a copy built from the
                // view model, reloads that row into the page's context under dbLock, swaps in a
                // new AntwortViewModel for it and removes the old entity from the page context.
                // When the answer is found, only the modification data and the text are updated.
                Save = new Raldero.Components.Threading.DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.Thread, () => {
                    using (var db = ConnectionManager.NewDataContext()) {
                        var antwort = db.SozialanalyseTnProfileAntworten.FirstOrDefault(x => x.ID == Antwort.ID);
                        if (antwort == null) {
                            antwort = new SozialanalyseTnProfileAntworten() {
                                IndikatorID = Antwort.IndikatorID,
                                Sichtbarkeit2 = Antwort.Sichtbarkeit,
                                TechDaten = Antwort.TechDaten,
                                ProfilID = Antwort.ProfilID,
                                Handlungsbedarf = Antwort.Handlungsbedarf,
                            };
                            foreach (var tagLink in Antwort.TagLinks)
                                antwort.Categories.Add(new EntryBaseCategoryLinks() { CategoryID = tagLink.CategoryID });
                            db.EntryBase.Add(antwort);
                            db.SaveChanges();

                            //Reload Context, so it can be used for further changes.
                            using (var l = Page.dbLock.EnterScope()) {
                                var antwort2 = Page.db.SozialanalyseTnProfileAntworten.FirstOrDefault(x => x.ID == antwort.ID);
                                antwort2.Antwort = Antwort.Antwort;
                                var oldAntwort = Antwort.dbEntry;
                                Antwort = new AntwortViewModel(antwort2, Page.Categories.OfType<EntryCategories>());
                                if (this.Page.db.IsInContext(oldAntwort))
                                    this.Page.db.EntryBase.Remove(oldAntwort);
                            }
                        } else {
                            antwort.TechDaten.GeaendertDatum = DateTime.Now;
                            antwort.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            antwort.Antwort = Antwort.Antwort;
                            db.SaveChanges();
                        }
                    }
                }, 5000, 60000);


                this.Indikator = Indikator;
                this.Page = Page;
                // Takes the analysis' existing answer for this indicator when there is one.
                // Otherwise it creates an untracked answer whose visibility is 1 for internal
                // indicators and 0 for the rest.
                var antwort = Profil.SozialanalyseTnProfileAntworten.Where(a => a.IndikatorID == Indikator.ID).FirstOrDefault();
                if (antwort == null) {
                    antwort = new SozialanalyseTnProfileAntworten() { IndikatorID = Indikator.ID, Sichtbarkeit2 = (Indikator.Intern ? 1 : 0), TechDaten = new TechDatenType() };
                    IstTempAntwort = true;
                }
                Antwort = new SozialanalysePage.AntwortViewModel(antwort, Page.Categories.OfType<EntryCategories>());
                this.Profil = Profil;
            }

            /// <summary>
            /// The text is set under lock(this). The background save starts only on an editable
            /// page and when the answer already has a ProfilID. A temporary answer leaves ProfilID
            /// at its default of 0, so it reaches the database through PrepareSave instead.
            /// </summary>
            public string AntwortText { get { lock (this) { return Antwort.Antwort; } } set { lock (this) { Antwort.Antwort = value; } if(!Page.IsReadOnly && Antwort.ProfilID > 0) Save.Start(); } }
            public bool IsLinkText { get { return !string.IsNullOrWhiteSpace(Indikator.Beschreibung) && LinkRegEx.IsMatch(Indikator.Beschreibung); } }
            public string IndikatorText { get { lock (this) { return Indikator.Bezeichnung; } } }
            public string IndikatorBeschreibung { get { lock (this) { return Indikator.Beschreibung; } } }
            
            /// <summary>
            /// An answer with no text, status 0 and no tags is removed from the context if it had
            /// been attached, and becomes temporary again with its categories reread. Any other
            /// answer is added to the analysis' answers. In both cases the tag links are then
            /// written back to the entity.
            /// </summary>
            public void PrepareSave(QlDataContext db) {
                if(Antwort.Antwort == null && Antwort.Handlungsbedarf.Status.GetValueOrDefault() == 0 && (Antwort.TagLinks == null || Antwort.TagLinks.Count() == 0)) {
                    if (!IstTempAntwort) {
                        db.EntryBase.Remove(Antwort.dbEntry);
                        IstTempAntwort = true;
                        Antwort.ReadCategories(Antwort.dbEntry.Categories);
                    }
                } else {
                    Profil.SozialanalyseTnProfileAntworten.Add(Antwort.dbEntry);
                    IstTempAntwort = false;
                }
                Antwort.WriteCategories(Antwort.dbEntry.Categories);
            }
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        }

        public class AnalysePrintObject {
            public AnalysePrintObject() {

            }
        }
        #endregion
    }
}
