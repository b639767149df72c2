/*
 * Lists course and lesson categories and the lessons in the selected one, and lets the user add,
 * edit, delete, duplicate, archive and move lessons and manage categories through routed commands.
 * The page and its XAML share one KurseUnterrichtePageViewModel resource. The grid's selection is
 * stored in SelectedKategorie.SelectedFilteredKurse, which the delete, archive and move commands
 * read. Add, edit and duplicate instead hand SelectedKategorie to KurseUnterrichtePage through
 * MainModule.NavigateTo. Loading goes through a BackgroundWorker: the last selected category ID is
 * remembered, categories are queried (a default one is created when none exist), each is reported
 * into Kategorien, and the earlier selection is restored. Deletions set TechDaten flags instead of
 * removing rows, and list entries are removed only when SavePage returns true.
 */
namespace Priletra.life
{
    #region Using-Direktiven

    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core;
    using seltania.controlsWPF;
    using Raldero.Components.Dialogs;
    using Raldero.Types.Enums;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Xpf.Grid;

    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Infrastructure;
    using Priletra.life.Identity;
    using Priletra.Navigator;

    #endregion

    /// <summary>
    /// Interaction logic for KurseUnterrichteÜbersichtPage.xaml
    /// </summary>
    public partial class KurseUnterrichteÜbersichtPage : BasePage
    {
        #region Fields (1) 

        /// <summary>
        /// Assigned once in the constructor from the XAML resource named "ViewModel", so the page's
        /// code and its bindings work on the same object.
        /// </summary>
        private readonly KurseUnterrichtePageViewModel ViewModel;

        /// <summary>
        /// Each command gets a pipe-separated name and this page as owner type; the first segment
        /// differs per command. Each of the ten commands has an Executed and a CanExecute handler
        /// below, named after it.
        /// </summary>
        public static RoutedCommand AddKategorieCommand = new RoutedCommand("Kurskategorie_ADD|Kategorien für Kurse/Unterrichte hinzufügen|Ermöglicht es, Kategorien hinzuzufügen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand EditKategorieCommand = new RoutedCommand("Kurskategorie_Edit|Kategorien für Kurse/Unterrichte bearbeiten|Ermöglicht es, Kategorien zu bearbeiten.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand DelKategorieCommand = new RoutedCommand("Kurskategorie_DEL|Kategorien für Kurse/Unterrichte löschen|Ermöglicht es, Kategorien zu löschen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand DuplicateCommand = new RoutedCommand("Unterricht_DUPE|Kurse/Unterrichte duplizieren|Ermöglicht es Kurse bzw. Unterrichte zu erstellen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand AddCommand = new RoutedCommand("Unterricht_ADD|Kurse/Unterrichte hinzufügen|Ermöglicht es, Kurse bzw. Unterrichte zu erstellen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand EditCommand = new RoutedCommand("Unterricht_EDIT|Kurse/Unterrichte bearbeiten|Ermöglicht es, Kurse bzw. Unterrichte zu bearbeiten.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand DelCommand = new RoutedCommand("Unterricht_DEL|Kurse/Unterrichte löschen|Ermöglicht es, Kurse bzw. Unterrichte zu löschen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand ArchivierenCommand = new RoutedCommand("Unterricht_ARCHIVIEREN|Kurse/Unterrichte archivieren|Ermöglicht es, Kurse bzw. Unterrichte zu archivieren.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand ShowArchiviertCommand = new RoutedCommand("Unterricht_ShowArchiviert|Archivierte Kurse/Unterrichte anzeigen|Ermöglicht es, archivierte Kurse bzw. Unterrichte anzuzeigen.", typeof(KurseUnterrichteÜbersichtPage));
        public static RoutedCommand KategorieTransferCommand = new RoutedCommand("Unterricht_MOVE|Kurse/Unterrichte verschieben|Ermöglicht es, Kurse/Unterrichte in andere Kategorien zu verschieben.", typeof(KurseUnterrichteÜbersichtPage));

        #endregion Fields 

        #region Constructors (1) 

        public KurseUnterrichteÜbersichtPage()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent because the dialogs and the grid
            // declared in XAML exist only from then on. EditWindow gets only an OK handler, while
            // the category dialog also reacts to its close button.
            EditKategorieWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditKategorieWindow_OkButtonClicked);
            EditKategorieWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(EditKategorieWindow_CloseButtonClicked);
            EditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);
            DataGrid.SelectionChanged += new GridSelectionChangedEventHandler(DataGrid_SelectionChanged);
            // Looked up after InitializeComponent, when the page's resources have been loaded.
            ViewModel = (KurseUnterrichtePageViewModel)this.FindResource("ViewModel");
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Liefert die Zuständigkeitsart für diese Page anhand des Pagenames.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Returns None whatever page name or flag is passed.
            return Raldero.Types.Enums.PageRightZuständigkeitart.None;
        }

        /// <summary>
        /// Liefert die globale Zuständigkeitsart für diese Page.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {

            // ChangeRights is ignored.
            return Raldero.Types.Enums.PageRightZuständigkeitart.None;
        }

        #endregion Properties 

        #region Methods (33)

        public static string getTitle(params object[] Params)
        {
            // Params is not used; the title always comes from the string resources.
            return Priletra.life.Resources.Strings.TitleKurseUnterrichteÜbersichtPage;
        }

        /// <summary>
        /// Methode wird ggf. auf ableitenden Klassen überschrieben. Ermöglicht es außerhalb der
        /// Menüleiste dynamische Funktionalität für mehr Schaltflächen zu erzeugen.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // The items returned for the archive and show-archived entries are kept on the
            // ViewModel, so it can reach those two entries after the menu is built.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.SaveAndClose, false, Priletra.Navigator.BasePageCore.IconColors.Normal);
            AddMenuItem(AddCommand, "Neuen Unterricht hinzufügen", Priletra.Navigator.BasePageCore.Icons.NewEntry, true, Priletra.Navigator.BasePageCore.IconColors.Normal);
            AddMenuItem(EditCommand, "Unterricht bearbeiten", Priletra.Navigator.BasePageCore.Icons.Edit, false, Priletra.Navigator.BasePageCore.IconColors.DarkGreen);
            AddMenuItem(DuplicateCommand, "Unterricht duplizieren", Priletra.Navigator.BasePageCore.Icons.DuplicateInDifferentCategory, true, Priletra.Navigator.BasePageCore.IconColors.Orange);
            AddMenuItem(KategorieTransferCommand, "Unterricht(e) in andere Kategorie verschieben", Priletra.Navigator.BasePageCore.Icons.CopyToOtherCategory, false, Priletra.Navigator.BasePageCore.IconColors.DarkGreen);
            ViewModel.ArchivMenuItem = AddMenuItem(ArchivierenCommand, null, "Unterricht(e) archivieren", "archive-box-secure-small", "QlYellowDark", "Transparent", true);
            ViewModel.ArchiviertActionMenuItem = AddMenuItem(ShowArchiviertCommand, null, "Archivierte Unterrichte anzeigen", "archive-box-small", "QlYellowDark", "Transparent");
            AddMenuItem(DelCommand, "Unterricht(e) löschen", Priletra.Navigator.BasePageCore.Icons.Delete, true, Priletra.Navigator.BasePageCore.IconColors.Red);
        }

        #region Kategorien hinzufügen

        private void AddKategorieCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The new category gets the current client ID and a placeholder name but is not added
            // to db here. Only the dialog's OK handler adds it, so cancelling needs no rollback.
            ViewModel.SelectedKategorie = new KurskategorieViewModel
            {
                DbEntry = new UnterrichteKategorien { MandantID = Priletra.life.Identity.IdentityManager.ClientId, Bezeichnung = "Neue Kategorie" },
                Parent = ViewModel
            };
            EditKategorieWindow.Show(EditDialogWindow.EditModes.Add);
        }

        private void AddKategorieCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        #region Kategorien bearbeiten

        private void EditKategorieCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the dialog on the selected category's own entity, so edits change it directly
            // and are undone by RejectChanges if the dialog is cancelled.
            EditKategorieWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditKategorieCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null;
        }

        #endregion

        #region Kategorien löschen

        private void DelKategorieCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            KurskategorieViewModel Entry = ViewModel.SelectedKategorie;

            bool bExistKurs;

            // The query runs under dbLock, the same lock the background loader takes for its
            // category query.
            lock (dbLock)
            {
                // Counts only lessons that are not flagged as deleted. Archived lessons still
                // count, so a category that holds only archived lessons cannot be deleted either.
                bExistKurs = db.Unterrichte.Where(x => x.KategorieID == Entry.DbEntry.ID == true && x.TechDaten.Geloescht == false).Any();
            }
            if (bExistKurs)
            {
                Msg.Show("Kategorie löschen", "Kategorie nicht löschbar", "In dieser Kategorie befinden sich noch Unterrichte. Eine Kategorie die Unterrichte enthält kann nicht gelöscht werden.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK, null);
                // Returns before the confirmation, so nothing is changed.
                return;
            }


            if (Msg.Show("Kategorie löschen", "Wollen Sie diese Kategorie löschen?", "Wenn Sie diese Meldung bestätigen wird diese Kategorie gelöscht.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, null) == MsgResult.Yes)
            {
                // Only TechDaten flags, the timestamp and the current user's acronym are set; the
                // row itself stays in the database.
                TechDatenType TD = Entry.DbEntry.TechDaten;
                TD.Geloescht = true;
                TD.GeloeschtDatum = DateTime.Now;
                TD.GeloeschtUser = MainModule.ActUser.Acronym;

                // If the save fails, the entry stays in Kategorien and remains selected. Otherwise
                // the first remaining category is selected, which exists because CanExecute
                // requires at least two categories.
                if (SavePage())
                {
                    ViewModel.Kategorien.Remove(Entry);
                    ViewModel.SelectedKategorie = ViewModel.Kategorien.FirstOrDefault();
                }
            }
        }

        private void DelKategorieCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requiring more than one category keeps at least one in the list; with a single
            // category the command is disabled.
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.Kategorien.Count > 1;
        }

        #endregion

        #region EditKategorieWindow-Steuerung

        /// <summary>
        /// In Add mode no rollback is needed: AddKategorieCommandExecuted created the entity
        /// without adding it to db, so replacing the selection drops it.
        /// </summary>
        private void EditKategorieWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            if (EditKategorieWindow.EditMode == EditDialogWindow.EditModes.Edit)
            {
                // Beim Bearbeiten auf Abbrechen, müssen die Änderungen zurückgerollt werden.
                db.RejectChanges(ViewModel.SelectedKategorie.DbEntry);
            }
            else
            {
                // Beim Anlegen einer neuen Kategorie auf Abbrechen, wieder die erste Kategorie auswählen.
                ViewModel.SelectedKategorie = ViewModel.Kategorien.FirstOrDefault();
            }
        }

        private void EditKategorieWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            if (EditKategorieWindow.EditMode == EditDialogWindow.EditModes.Add)
            {
                // Eine neue Kategorie wird der Datenbank bekanntgemacht, 
                // damit sie dann Datenbanktechnisch gespeichert wird.
                lock (dbLock)
                {
                    db.UnterrichteKategorien.Add(ViewModel.SelectedKategorie.DbEntry);
                }
            }

            // The dialog closes only after a successful save; on failure it stays open with the
            // entered values. In Add mode the view model is appended to Kategorien only at this
            // point.
            if (SavePage())
            {
                if (EditKategorieWindow.EditMode == EditDialogWindow.EditModes.Add)
                {
                    ViewModel.Kategorien.Add(ViewModel.SelectedKategorie);
                }
                ViewModel.SelectedKategorie.Refresh();

                EditKategorieWindow.Close();

            }
        }
        #endregion

        #region Unterrichte duplizieren

        private void DuplicateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Presets the target to the current category, so confirming without another choice
            // duplicates the lesson into the same category.
            ViewModel.SelectedCopyKategorie = ViewModel.SelectedKategorie;
            // Dialog zur Kategorieauswahl mit OK-Schaltfläche erstellen
            var buttons = new DevExpress.Mvvm.UICommand[] { new DevExpress.Mvvm.UICommand { Id = MessageResult.OK, Caption = "Dialog bestätigen", IsDefault = true, IsCancel = false } };
            var dialog = new DXDialogWindow("Kategorie wählen", buttons);
            dialog.Width = 500d;
            dialog.Height = 250d;
            dialog.Owner = MainModule.GetMainWindow();
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dialog.DataContext = ViewModel;

            // The ViewModel is both DataContext and Content for the ChooseLessonCategoryTemplate.
            // The template's bindings therefore act on the same view model that is read after the
            // dialog closes.
            dialog.Content = ViewModel;
            dialog.ContentTemplate = (DataTemplate)FindResource("ChooseLessonCategoryTemplate");

            var result = dialog.ShowDialogWindow();

            // Only the OK command counts; a null result or any other command leaves everything
            // unchanged.
            if (result != null && result.Id.Equals(MessageResult.OK))
            {
                // The source lesson is read before SelectedKategorie is switched below; afterwards
                // SelectedKurs would refer to the target category's selection.
                Unterrichte SelectedUnterricht = ViewModel.SelectedKategorie.SelectedKurs.DbEntry;

                if (ViewModel.CreateNewCategory)
                {
                    // A new category gets the client ID and the name entered in the dialog. It is
                    // added to db and to Kategorien before the lesson is created.
                    UnterrichteKategorien UK = new UnterrichteKategorien { MandantID = Priletra.life.Identity.IdentityManager.ClientId, Bezeichnung = ViewModel.NewCategoryName };
                    db.UnterrichteKategorien.Add(UK);
                    KurskategorieViewModel VMK = new KurskategorieViewModel { DbEntry = UK, Parent = ViewModel };
                    ViewModel.Kategorien.Add(VMK);
                    ViewModel.SelectedKategorie = VMK;
                }
                else
                {
                    ViewModel.SelectedKategorie = ViewModel.SelectedCopyKategorie;
                }

                // The copy takes over the text fields and the teacher and curriculum IDs.
                // TechDaten records the source lesson's ID with the marker "DUPE". KategorieID is
                // not set yet.
                Unterrichte U = new Unterrichte()
                {
                    Bemerkungen = SelectedUnterricht.Bemerkungen,
                    Bezeichnung = SelectedUnterricht.Bezeichnung,
                    Inhalte = SelectedUnterricht.Inhalte,
                    LehrkraftID = SelectedUnterricht.LehrkraftID,
                    LehrplanID = SelectedUnterricht.LehrplanID,
                    Lernziel = SelectedUnterricht.Lernziel,
                    TechDaten = { V5ID = SelectedUnterricht.ID, V5DbName = "DUPE" },
                };
                db.Unterrichte.Add(U);

                // Only registrations of the source lesson that are not flagged as deleted are
                // copied. ToArray finishes the query before the loop adds to UnterrichteTnReg.
                foreach (var item in db.UnterrichteTnReg.Where(d => d.UnterrichtID == SelectedUnterricht.ID && d.TechDaten.Geloescht == false).ToArray())
                {
                    // Each copy is linked to the new lesson through the Unterricht navigation
                    // property, because U has not been saved yet.
                    UnterrichteTnReg NewTN = new UnterrichteTnReg()
                    {
                        Bemerkungen = item.Bemerkungen,
                        Status = item.Status,
                        TeilnahmeverlaufID = item.TeilnahmeverlaufID,
                        ÜbernahmeDoku = item.ÜbernahmeDoku,
                        Unterricht = U
                    };

                    db.UnterrichteTnReg.Add(NewTN);
                }

                db.SaveChanges();

                // The category ID is set only after the first save, so a category created above
                // has been written before its ID is read. The second save then stores the
                // assignment.
                U.KategorieID = ViewModel.SelectedKategorie.DbEntry.ID;
                db.SaveChanges();
                // A new KursViewModel wraps the copy, and the detail page opens on the target
                // category with the copy as its SelectedKurs.
                ViewModel.SelectedKategorie.SelectedKurs = new KursViewModel { DbEntry = U };

                MainModule.NavigateTo(typeof(KurseUnterrichtePage), new object[] { ViewModel.SelectedKategorie }, "Neuer Unterricht");
            }
        }

        private void DuplicateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled in the archived view and when no lesson is selected.
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.SelectedKategorie.SelectedKurs != null && !ViewModel.ShowArchiviert;
        }
        #endregion

        #region Unterrichte hinzufügen/bearbeiten

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // An empty KursViewModel stands for the new lesson. KurseUnterrichtePage receives the
            // category, whose SelectedKurs now holds it.
            ViewModel.SelectedKategorie.SelectedKurs = new KursViewModel();

            MainModule.NavigateTo(typeof(KurseUnterrichtePage), new object[] { ViewModel.SelectedKategorie }, "Neuer Unterricht");
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && !ViewModel.ShowArchiviert;
        }

        #region Kurse/Unterrichte bearbeiten

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The caption includes the lesson name; a Bezeichnung of "Yoga" gives "Kurs 'Yoga'
            // bearbeiten".
            MainModule.NavigateTo(typeof(KurseUnterrichtePage), new object[] { ViewModel.SelectedKategorie }, "Kurs '" + ViewModel.SelectedKategorie.SelectedKurs.DbEntry.Bezeichnung + "' bearbeiten");
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.SelectedKategorie.SelectedKurs != null;
        }
        #endregion
        #endregion

        #region Kurse/Unterrichte löschen

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The wording depends on the selection count. With one lesson the heading is
            // "Unterricht löschen" and the text quotes its Bezeichnung. With 3 lessons the heading
            // is "Unterrichte löschen" and the text says "die ausgewählten 3 Unterrichte".
            string Überschrift = $"{(ViewModel.SelectedKategorie.SelectedFilteredKurse.Count() == 1 ? "Unterricht" : "Unterrichte")} löschen";
            string Ü1 = "Auswählte Unterrichte löschen";
            string T1 = $"Möchten Sie {(ViewModel.SelectedKategorie.SelectedFilteredKurse.Count() != 1 ? "die ausgewählten " + ViewModel.SelectedKategorie.SelectedFilteredKurse.Count().ToString() + " Unterrichte" : "den ausgewählten Unterricht \"" + ((KursViewModel)(ViewModel.SelectedKategorie.SelectedFilteredKurse.ElementAtOrDefault(0))).DbEntry.Bezeichnung + "\"")} wirklich löschen?";
            if (Msg.Show(Überschrift, Ü1, T1, MsgButtons.YesNo, MsgIcons.Question, MsgResult.None, null) == MsgResult.Yes)
            {
                // Only KursViewModel entries are used. Their IDs load the matching entities from
                // db, and the flags are set on those entities.
                List<int> UnterrichtIDs = ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().Select(x => x.DbEntry.ID).ToList();

                foreach (Unterrichte U in db.Unterrichte.Where(x => UnterrichtIDs.Contains(x.ID)).ToArray())
                {
                    TechDatenType TD = U.TechDaten;

                    TD.Geloescht = true;
                    TD.GeloeschtDatum = DateTime.Now;
                    TD.GeloeschtUser = MainModule.ActUser.Acronym;
                }

                // Rows leave the list only after a successful save; a failed or aborted save keeps
                // them visible.
                if (SavePage())
                {
                    // ToList takes a snapshot first. SelectedFilteredKurse is a lazy view over the
                    // grid's SelectedItems, which can change while rows are removed from Kurse.
                    foreach (KursViewModel I in ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().ToList())
                    {
                        ViewModel.SelectedKategorie.Kurse.Remove(I);
                    }
                }
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The archive command uses the same check: at least one grid row must be selected.
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.SelectedKategorie.SelectedFilteredKurse != null && ViewModel.SelectedKategorie.SelectedFilteredKurse.Any();
        }
        #endregion

        #region Unterrichte archivieren

        private void ArchivierenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string Überschrift = string.Empty;
            string Überschrift1 = string.Empty;
            string Text1 = string.Empty;
            // The direction follows the current view. The normal list archives the selected
            // lessons, while the ShowArchiviert view removes their archive flag.
            bool Archivieren = !ViewModel.ShowArchiviert;
            if (Archivieren)
            {
                Überschrift = "Unterrichte archivieren";
                Überschrift1 = "Auswählte Unterrichte archivieren";
                Text1 = "Möchten Sie die ausgewählten Unterrichte wirklich archivieren?";
            }
            else
            {
                Überschrift = "Archivierung aufheben";
                Überschrift1 = "Archivierung der Unterrichte aufheben";
                Text1 = "Möchten Sie die Archivierung der ausgewählten Unterrichte wirklich aufheben?";
            }
            if (Msg.Show(Überschrift, Überschrift1, Text1, MsgButtons.YesNo, MsgIcons.Warning, MsgResult.None, null) == MsgResult.Yes)
            {
                var UnterrichtIDs = ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().Select(x => x.DbEntry.ID).ToList();


                foreach (Unterrichte U in db.Unterrichte.Where(x => UnterrichtIDs.Contains(x.ID)).ToArray())
                {
                    TechDatenType TD = U.TechDaten;
                    // Archiviert gets the direction chosen above, while the date and user are
                    // overwritten in both directions.
                    TD.Archiviert = Archivieren;
                    TD.ArchiviertDatum = DateTime.Now;
                    TD.ArchiviertUser = MainModule.ActUser.Acronym;

                }

                if (SavePage())
                {
                    // After a successful save the lessons are removed from Kurse in either
                    // direction; ToArray takes a snapshot of the lazy selection first.
                    foreach (KursViewModel I in ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().ToArray())
                    {
                        ViewModel.SelectedKategorie.Kurse.Remove(I);
                    }
                }
            }
        }

        private void ArchivierenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.SelectedKategorie != null && ViewModel.SelectedKategorie.SelectedFilteredKurse != null && ViewModel.SelectedKategorie.SelectedFilteredKurse.Any();
        }

        #endregion

        #region ArchiviertAnzeigen
        private void ShowArchiviertCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Switches between active and archived lessons; Add and Duplicate are disabled while
            // it is set.
            ViewModel.ShowArchiviert = !ViewModel.ShowArchiviert;
        }

        private void ShowArchiviertCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null;
        }
        #endregion

        #region KategorieTransfer

        private void KategorieTransferCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Preselects the first category as the move target; the EditWindow OK handler reads
            // SelectedCopyKategorie.
            ViewModel.SelectedCopyKategorie = ViewModel.Kategorien.FirstOrDefault();
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void KategorieTransferCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null;
        }

        #endregion

        #region BasePage-Overrides

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Kurse und Unterrichte werden abgerufen...");

            // The selected category's ID is kept in LastSelectedKategorieID before the list is
            // cleared, so LoadDataAsyncPartial can select that category again once it is reported.
            if (ViewModel.SelectedKategorie != null)
            {
                ViewModel.LastSelectedKategorieID = ViewModel.SelectedKategorie.DbEntry.ID;
            }

            ViewModel.Kategorien.Clear();
            // Resetting to null is what LoadDataAsyncPartial and LoadDataAsyncComplete test to
            // decide whether a selection still has to be made.
            ViewModel.SelectedKategorie = null;

            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            List<UnterrichteKategorien> Kategorien;
            lock (dbLock)
            {
                // Only categories of the current client that are not flagged as deleted are
                // loaded, ordered by Bezeichnung, so they are reported in that order.
                Kategorien = db.UnterrichteKategorien.Where(a => a.MandantID == Priletra.life.Identity.IdentityManager.ClientId && a.TechDaten.Geloescht == false).OrderBy(a => a.Bezeichnung).ToList();
            }

            // When the client has no categories, one default category is created and saved at
            // once, so a completed load never yields an empty list.
            if (Kategorien.Count == 0)
            {
                // Datenbank ist leer, Falls erster Start mache Standardkategorie
                Kategorien.Add(new UnterrichteKategorien { Bezeichnung = "Allgemeine Kurse und Unterrichte", Beschreibung = "Eine von Priletra.life automatisch angelegte Kategorie für Unterrichte.", MandantID = Priletra.life.Identity.IdentityManager.ClientId });
                db.UnterrichteKategorien.Add(Kategorien.First());
                db.SaveChanges();
            }

            foreach (UnterrichteKategorien Kategorie in Kategorien)
            {
                // Cancelling stops between categories; those already reported remain in
                // Kategorien.
                if (worker.CancellationPending)
                {
                    return null;
                }

                // Each category is reported with progress 0, the value LoadDataAsyncPartial checks
                // before adding it. The view model is built here and passed as the report's state.
                worker.ReportProgress(0, new KurskategorieViewModel
                {
                    Parent = ViewModel,
                    DbEntry = Kategorie
                });
            }

            // The categories arrive through progress reports, so no result is returned.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Reports with any other percentage are ignored.
            if (PercentageLoaded == 0)
            {
                ViewModel.Kategorien.Add((KurskategorieViewModel)PartialLoadedData);
                // Runs only while nothing is selected. If LastSelectedKategorieID is 7, the report
                // of category 7 selects it, and later reports then change nothing.
                if (ViewModel.SelectedKategorie == null && ViewModel.LastSelectedKategorieID is not null)
                {
                    KurskategorieViewModel Kategorie = ViewModel.Kategorien.Where(x => x.DbEntry.ID == ViewModel.LastSelectedKategorieID).FirstOrDefault();
                    if (Kategorie is not null)
                    {
                        ViewModel.SelectedKategorie = Kategorie;
                    }
                }
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error only Abort returns false. Retry and Ignore both clear the busy state
            // and return true, with Kategorien holding whatever had been reported.
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Abort:
                        return false;
                    default:
                        break;
                }
            }
            else if (ViewModel.SelectedKategorie == null)
            {
                // Falls back to the first category when the remembered one was not reported, for
                // example because it was deleted, or when nothing had been selected before.
                ViewModel.SelectedKategorie = ViewModel.Kategorien.FirstOrDefault();
            }
            ViewModel.ClearBusy();
            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
            Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties KursProps = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Unterrichte", "", null);

            Dictionary<string, object> Properties = new Dictionary<string, object>();
            Properties.Add("Kategorie", ViewModel.SelectedKategorie.DbEntry.Bezeichnung);
        }

        /// <summary>
        /// Each pass sets the busy state and saves unless Cancel is true. On failure the user picks
        /// the outcome: Ignore returns true as if the save succeeded, Abort returns false, and
        /// Retry or any other answer goes round the loop and tries the save again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                // The busy state is set again on every pass, because the catch block clears it
                // before showing the error dialog.
                ViewModel.SetBusy(Priletra.life.Resources.Strings.BusySaveData);
                try
                {
                    // With Cancel true nothing is written and the method still returns true.
                    if (!Cancel)
                    {
                        db.SaveChanges();
                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    // Cleared before the dialog, so the busy state is not shown while the user
                    // decides.
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                        case MsgResult.Retry:
                        default:
                            continue;
                    }
                }
            }
        }

        public override object GetReturnValue()
        {
            // Returns the selected category's entity, not its view model.
            return ViewModel.SelectedKategorie.DbEntry;
        }

        #endregion BasePage-Overrides

        #region EditWindow

        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // The IDs come from the grid selection. The entities are loaded under dbLock, and
            // their KategorieID is set to the target chosen in EditWindow.
            List<int> UnterrichtIDs = ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().Select(x => x.DbEntry.ID).ToList();

            IEnumerable<Unterrichte> Unterrichte;

            lock (dbLock)
            {
                Unterrichte = db.Unterrichte.Where(x => UnterrichtIDs.Contains(x.ID)).ToArray();
            }

            foreach (Unterrichte U in Unterrichte)
            {
                U.KategorieID = ViewModel.SelectedCopyKategorie.DbEntry.ID;
            }

            // Only after a successful save are the rows removed from the current category and the
            // dialog closed; on failure the dialog stays open.
            if (SavePage())
            {
                foreach (KursViewModel I in ViewModel.SelectedKategorie.SelectedFilteredKurse.OfType<KursViewModel>().ToList())
                {
                    ViewModel.SelectedKategorie.Kurse.Remove(I);
                }

                ViewModel.SelectedCopyKategorie.Kurse = null;
                EditWindow.Close();
            }
        }

        #endregion

        #region DataGrid

        private void DataGrid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            if (ViewModel != null && ViewModel.SelectedKategorie != null)
            {
                // Stores a lazy OfType view over the grid's SelectedItems rather than a copy, so
                // commands see the selection as it is when they enumerate it. Selection changes
                // made while no category is selected are not stored.
                ViewModel.SelectedKategorie.SelectedFilteredKurse = DataGrid.SelectedItems.OfType<object>();
            }
        }
        #endregion
        #endregion Methods 
    }
}
