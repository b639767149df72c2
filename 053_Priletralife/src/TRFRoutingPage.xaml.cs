/*
 * Edits the routing entries (Traeger) of an exchange server database, together with their measure
 * numbers (TraegerMassnahmen) and customer numbers (TraegerMassnahmenTeilnehmer). A background
 * load opens a fresh data context and reports procedure branches, providers and routes in batches,
 * which LoadDataAsyncPartial hands to the RoutingViewModel. Routed commands put a Traeger into
 * TRFTab's edit content in Add or Edit mode. Ok fills the provider fields, adds new routes to the
 * context and saves through SavePage, while Cancel rolls back tracked changes or detaches unsaved
 * entities. Child entities are edited in two dialog windows whose shared ok and close handlers
 * save or undo them, and every handler works on the single context field that each load replaces.
 */
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.emaw.data;
using Priletra.emaw.data.EntityClasses;
using Priletra.emaw.data.ValueTypeClasses;
using System;
using Priletra.Navigator;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
    {
    /// <summary>
    /// Interaktionslogik für TRFRoutingPage.xaml
    /// </summary>
    public partial class TRFRoutingPage : BasePage
        {
        /// <summary>
        /// Routes the OK and Close events of both dialog windows to the shared ok and close
        /// handlers, and takes the view model from the XAML resource "RoutingObject"; the cast
        /// throws if that resource is not a RoutingViewModel.
        /// </summary>
        public TRFRoutingPage ()
            {
            InitializeComponent();
            MRFEditWindow.OkButtonClicked += ok;
            KdNrEditWindow.OkButtonClicked += ok;
            MRFEditWindow.CloseButtonClicked += close;
            KdNrEditWindow.CloseButtonClicked += close;
            ViewModel = (RoutingViewModel)FindResource("RoutingObject");
            }

        /// <summary>
        /// Both overloads return Ig whatever arguments they get.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart (string Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.Ig;
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart (bool ChangeRights) => Raldero.Types.Enums.PageRightZuständigkeitart.Ig;


        /// <summary>
        /// Set once in the constructor; every command handler and load step goes through this
        /// instance.
        /// </summary>
        private readonly RoutingViewModel ViewModel;
        /// <summary>
        /// Stays null until LoadDataAsync first runs, and each reload disposes it and creates a new
        /// one, so entities fetched earlier belong to a disposed context.
        /// </summary>
        private QualliemawdataDataContext context;


        #region Commands

        /// <summary>
        /// Each command name packs three pipe-separated text parts, and the owner type ties the
        /// command to this page.
        /// </summary>
        public static RoutedCommand AddEntryCommand = new RoutedCommand("TRFRouting_ADD|Route anlegen|legt eine Neue Route für den Server an", typeof(TRFRoutingPage));
        public static RoutedCommand EditEntryCommand = new RoutedCommand("TRFRouting_EDIT|Route bearbeiten|bearbeitet eine Neue Route für den Server", typeof(TRFRoutingPage));
        public static RoutedCommand ToggleEntryCommand = new RoutedCommand("TRFRouting_TOGGLE|Route aktivieren/deaktivieren|aktiviert bzw. deaktiviert eine Route", typeof(TRFRoutingPage));
        /// <summary>
        /// Ok and Cancel are created without a name or owner type, unlike the other commands.
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();

        /// <summary>
        /// Adds two menu items: save-and-close, and the command that starts a new route.
        /// </summary>
        protected override void ActivateActionMenu () {
            AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", BasePageCore.Icons.Save,
                        false, BasePageCore.IconColors.Silver, BasePageCore.IconColors.White, false);
            AddMenuItem(AddEntryCommand, "Neue Route hinzufügen", BasePageCore.Icons.Add, true, BasePageCore.IconColors.Silver, BasePageCore.IconColors.White);
            }

        /// <summary>
        /// The new Traeger starts active, with a remark naming the user and the current date and
        /// time. It is only placed into the edit content here; OkCommandExecuted adds it to the
        /// context.
        /// </summary>
        private void AddEntryCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            Traeger traeger = new Traeger() { Inaktiv = false, Bemerkung = $"(Angemeldet von {MainModule.ActUser.FullName ?? MainModule.ActUser.UserName} am {DateTime.Now.ToShortDateString()} um {DateTime.Now.ToShortTimeString()} Uhr)" };
            // With a TRFZiel parameter, its entity is the template. Bezeichnung and Traegernummer
            // get new value objects built from the template's fields, so the copy holds no shared
            // instances of them, and the template's Massnahmen are not copied.
            if (e.Parameter is RoutingItemViewModel.TRFZiel ziel) {
                var vorlage = ziel._ziel;
                traeger.DBVerbindung = vorlage.DBVerbindung;
                traeger.CrmDbId = vorlage.CrmDbId;
                traeger.KundenNr = vorlage.KundenNr;
                traeger.QuellProviderID = vorlage.QuellProviderID;
                traeger.ZielProviderID = vorlage.ZielProviderID;
                traeger.Version = vorlage.Version;
                traeger.Traegerdaten = new TraegerTyp() {
                    Bezeichnung = new BezeichnungTyp { Name = vorlage.Traegerdaten.Bezeichnung.Name, Zusatz = vorlage.Traegerdaten.Bezeichnung.Zusatz },
                    Traegernummer = new TRF { AANr = vorlage.Traegerdaten.Traegernummer.AANr, LfdNr = vorlage.Traegerdaten.Traegernummer.LfdNr, Quelle = vorlage.Traegerdaten.Traegernummer.Quelle },
                    Teilverfahren = vorlage.Traegerdaten.Teilverfahren
                    };
                // BG is checked when the template's provider pair differs from the first pair in
                // the view model. Example: both IDs equal First and Second gives false, and a
                // different ZielProviderID alone gives true.
                BG.IsChecked = vorlage.QuellProviderID != ViewModel.Provider.First().First || vorlage.ZielProviderID != ViewModel.Provider.First().Second;
                }
            else {
                // Without a template the route gets the first provider pair and Version 6, and BG
                // starts unchecked.
                traeger.QuellProviderID = ViewModel.Provider.First().First;
                traeger.ZielProviderID = ViewModel.Provider.First().Second;
                traeger.Version = 6;
                BG.IsChecked = false;
                }
            TRFTab.EditContent.DataContext = traeger;
            TRFTab.EditMode = EditModeEventArgs.Modes.Add;
            }
        /// <summary>
        /// Requires at least one provider, because Executed calls First() on the list, and no edit
        /// already open, because a set DataContext means one is in progress.
        /// </summary>
        private void AddEntryCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute =
            ViewModel != null &&
            ViewModel.Provider.Any() &&
            TRFTab.EditContent.DataContext == null;

        /// <summary>
        /// Edits the tracked entity itself, not a copy, so typed changes reach the context right
        /// away; Cancel undoes them through RejectChanges.
        /// </summary>
        private void EditEntryCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            var traeger = ((RoutingItemViewModel.TRFZiel)e.Parameter)._ziel;
            BG.IsChecked = traeger.QuellProviderID != ViewModel.Provider.First().First || traeger.ZielProviderID != ViewModel.Provider.First().Second;
            TRFTab.EditContent.DataContext = traeger;
            TRFTab.EditMode = EditModeEventArgs.Modes.Edit;
            }

        /// <summary>
        /// Guards the casts in Edit and Toggle, which throw on any other parameter.
        /// </summary>
        private void EditEntryCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is RoutingItemViewModel.TRFZiel;

        /// <summary>
        /// Only flips InAktiv on the item; this handler triggers no save.
        /// </summary>
        private void ToggleEntryCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            var ziel = (RoutingItemViewModel.TRFZiel)e.Parameter;
            ziel.InAktiv = !ziel.InAktiv;
            }
        private void ToggleEntryCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is RoutingItemViewModel.TRFZiel;

        /// <summary>
        /// Provider fields are settled before saving. With BG unchecked the route is forced onto
        /// the first provider pair. With BG checked and a target other than the first pair's
        /// Second, DBVerbindung and CrmDbId are cleared. A checked BG with the default target keeps
        /// both.
        /// </summary>
        private void OkCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            var value = (Traeger)TRFTab.EditContent.DataContext;
            if (value != null && BG.IsChecked == false) {
                value.QuellProviderID = ViewModel.Provider.First().First;
                value.ZielProviderID = ViewModel.Provider.First().Second;
                }
            else if (value != null && value.ZielProviderID != ViewModel.Provider.First().Second) {
                value.DBVerbindung = null;
                value.CrmDbId = null;
                }
            // Only new routes are added to the context here, because an edited route is already
            // tracked. The mode is read from MainTab's selected item.
            if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Add) context.Traeger.Add(value);
            // On a failed save the edit stays open. On success a new route also goes into the view
            // model list, the bound lists are notified, and clearing the DataContext re-enables
            // AddEntry.
            if (SavePage(false)) {
                if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Add) ViewModel.addTraeger((Traeger)TRFTab.EditContent.DataContext);
                ViewModel.Changed("TRF");
                ViewModel.Changed("MaßnahmenOhneAnmeldung");
                TRFTab.EditMode = EditModeEventArgs.Modes.Browse;
                TRFTab.EditContent.DataContext= null;
                }
            }

        /// <summary>
        /// Also enabled while RegMRF is set, even with no route in the edit content.
        /// </summary>
        private void OkCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (MainTab.SelectedItem != null && TRFTab.EditContent != null && TRFTab.EditContent.DataContext != null) || ViewModel.RegMRF != null;

        /// <summary>
        /// In Edit mode, rolls back every pending change to measures and customer numbers before
        /// reverting the route. The entries are copied with ToArray first, because the loop changes
        /// their states while it runs.
        /// </summary>
        private void CancelCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Edit) {
                var value = (CommonEntityBase)TRFTab.EditContent.DataContext;
                context.DetectChanges();
                // Only Added, Deleted and Modified entries are handled; Unchanged and Detached
                // entries are left as they are.
                foreach (var item in context.ChangeTracker.Entries().Where(x => new[] { EntityState.Added, EntityState.Deleted, EntityState.Modified }.Contains(x.State)).ToArray()) {
                    if (item.Entity is TraegerMassnahmen) {
                        // Added children are removed, which for an entity EF Core tracks as Added
                        // detaches it. Modified children get their original values back.
                        if (item.State == EntityState.Added)
                            context.TraegerMassnahmen.Remove((TraegerMassnahmen)item.Entity);
                        else if (item.State == EntityState.Modified)
                            RejectChanges((TraegerMassnahmen)item.Entity);
                        else if (item.State == EntityState.Deleted && ((TraegerMassnahmen)item.Entity).ID > 0) {
                            // A stored child (ID > 0) marked Deleted is set back to Modified, then
                            // reverted to its original values. A Deleted child with ID ≤ 0 matches
                            // no branch and stays Deleted.
                            item.State = EntityState.Modified;
                            RejectChanges((TraegerMassnahmen)item.Entity);
                            }
                        }
                    else if (item.Entity is TraegerMassnahmenTeilnehmer) {
                        if (item.State == EntityState.Added)
                            context.TraegerMassnahmenTeilnehmer.Remove((TraegerMassnahmenTeilnehmer)item.Entity);
                        else if (item.State == EntityState.Modified)
                            RejectChanges((TraegerMassnahmenTeilnehmer)item.Entity);
                        else if (item.State == EntityState.Deleted && ((TraegerMassnahmenTeilnehmer)item.Entity).ID > 0) {
                            item.State = EntityState.Modified;
                            RejectChanges((TraegerMassnahmenTeilnehmer)item.Entity);
                            }
                        }
                    }

                // Reverts the route's own property values last.
                RejectChanges(value);
                }
            else if (((ContentTabItem)MainTab.SelectedItem).EditMode == EditModeEventArgs.Modes.Add && TRFTab.EditContent.DataContext is Traeger added) {
                foreach (var massnahme in added.Massnahmen.ToArray()) {
                    foreach (var teilnehmer in massnahme.Teilnehmer.ToArray())
                        if (context.Entry(teilnehmer).State == EntityState.Added) Detach(teilnehmer);
                    if (context.Entry(massnahme).State == EntityState.Added) Detach(massnahme);
                    }
                if (context.Entry(added).State == EntityState.Added) Detach(added);
                }
            // Both paths end in Browse mode with an empty edit content and a refresh of the route
            // list.
            TRFTab.EditMode = EditModeEventArgs.Modes.Browse;
            TRFTab.EditContent.DataContext = null;
            ViewModel.Changed("TRF");
            }

        private void CancelCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = (MainTab.SelectedItem != null && TRFTab.EditContent != null && TRFTab.EditContent.DataContext != null) || ViewModel.RegMRF != null;

        #endregion


        #region MRFs

        public static RoutedCommand AddMRFCommand = new RoutedCommand("TRFRoutingMRF_ADD|Massnahmenummer eintragen|eine Massnahmenummer wird einer Route hinzugefügt", typeof(TRFRoutingPage));
        public static RoutedCommand EditMRFCommand = new RoutedCommand("TRFRoutingMRF_EDIT|Massnahmenummer bearbeiten|eine Massnahmenummer einer Route bearbeiten", typeof(TRFRoutingPage));
        public static RoutedCommand DelMRFCommand = new RoutedCommand("TRFRoutingMRF_DEL|Massnahmenummer entfernen|eine Massnahmenummer einer Route löschen", typeof(TRFRoutingPage));

        private void AddMRFCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            // Asks for confirmation first, with Cancel as the default answer; nothing happens
            // unless OK is chosen.
            if (Raldero.Components.Dialogs.Msg.Show("MRF Eintragen", "MRF wird NICHT angemeldet", "MRF die hier eingetragen werden dienen NUR zum Verteilen von Nachrichten auf Basis von BA-KundenNr oder von Maßnahmen welche wir von externen Providern erhalten.", Raldero.Components.Dialogs.MsgButtons.OKandCancel, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.Cancel) == Raldero.Components.Dialogs.MsgResult.OK) {
                var traeger = (Traeger)TRFTab.EditContent.DataContext;
                // The new measure starts with registration time, user (UserName preferred over
                // FullName), Alternativ and Angemeldet set. It joins the route's Massnahmen before
                // the dialog opens, so the close handler must remove it again if the dialog is
                // dismissed.
                var massnahme = new TraegerMassnahmen { AnmeldungAm = DateTime.Now, AnmeldungDurch = MainModule.ActUser.UserName ?? MainModule.ActUser.FullName, Alternativ=true, Angemeldet=true, Anmeldedatum=DateTime.Now};
                traeger.Massnahmen.Add(massnahme);
                MRFEditWindow.DataContext = massnahme;
                MRFEditWindow.Show(EditDialogWindow.EditModes.Add);
                }
            }

        /// <summary>
        /// Requires a Traeger in the edit content, because Executed casts it.
        /// </summary>
        private void AddMRFCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = TRFTab.EditContent != null && TRFTab.EditContent.DataContext is Traeger;
        private void EditMRFCommandExecuted (object sender, ExecutedRoutedEventArgs e) {
            // Only a Yes answer resets Angemeldet to false and clears Anmeldedatum; No and Cancel
            // leave the measure as it is. Nothing is saved here.
            if (Raldero.Components.Dialogs.Msg.Show("MRF anmelden", "Soll Die MRF nochmal angemeldet werden", "die MRF wurde schon einmal angemeldet soll sie dennoch erneut angemeldet werden?", Raldero.Components.Dialogs.MsgButtons.YesNoCancel, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes) {
                ((TraegerMassnahmen)e.Parameter).Angemeldet = false;
                ((TraegerMassnahmen)e.Parameter).Anmeldedatum = null;
                }
            }

        private void EditMRFCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is TraegerMassnahmen;

        private void DelMRFCommandExecuted (object sender, ExecutedRoutedEventArgs e)
            {
            // ID > 0 marks a stored measure. Its customer numbers are removed one at a time:
            // stored ones are marked for deletion, unsaved ones are detached. The measure itself
            // is then marked for deletion, which is written by the next save.
            if (((TraegerMassnahmen)e.Parameter).ID > 0) {
                var massnahme = (TraegerMassnahmen)e.Parameter;
                // The loop takes First() again after each removal, because the collection shrinks
                // on every pass.
                while (massnahme.Teilnehmer.Any()) {
                    var teilnehmer = massnahme.Teilnehmer.First();
                    massnahme.Teilnehmer.Remove(teilnehmer);
                    if (teilnehmer.ID > 0) context.TraegerMassnahmenTeilnehmer.Remove(teilnehmer);
                    else Detach(teilnehmer);
                    }
                context.TraegerMassnahmen.Remove(massnahme);
                }
            else {
                // An unsaved measure is taken out of the route and detached together with its
                // customer numbers, so no delete ever reaches the database.
                var traeger = (Traeger)TRFTab.EditContent.DataContext;
                var massnahme = (TraegerMassnahmen)e.Parameter;
                while (massnahme.Teilnehmer.Any()) {
                    var teilnehmer = massnahme.Teilnehmer.First();
                    massnahme.Teilnehmer.Remove(teilnehmer);
                    Detach(teilnehmer);
                    }
                traeger.Massnahmen.Remove(massnahme);
                Detach(massnahme);
                }
            }

        private void DelMRFCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is TraegerMassnahmen;

        #endregion

        #region KdNrs

        public static RoutedCommand AddKdNrCommand = new RoutedCommand("TRFRoutingKDN_ADD|Kundennummer hinzufügen|fügt einer Massnahmenummer eine Kundennummer hinzu", typeof(TRFRoutingPage));
        public static RoutedCommand EditKdNrCommand = new RoutedCommand("TRFRoutingKDN_EDIT|Kundennummer bearbeiten|bearbeitet die Kundennummer einer Massnahme", typeof(TRFRoutingPage));
        public static RoutedCommand DelKdNrCommand = new RoutedCommand("TRFRoutingKDN_DEL|Kundennummer löschen|entfernt die Kundennummer bei einer Massnahme", typeof(TRFRoutingPage));

        /// <summary>
        /// Attaches a new customer number, stamped with time and user, to the given measure and
        /// opens it in the customer-number dialog in Add mode. Cancelling the dialog removes it
        /// again.
        /// </summary>
        private void AddKdNrCommandExecuted(object sender, ExecutedRoutedEventArgs e) 
            {
            var massnahme = (TraegerMassnahmen)e.Parameter;
            var teilnehmer = new TraegerMassnahmenTeilnehmer { AnmeldungAm = DateTime.Now, AnmeldungDurch = MainModule.ActUser.UserName ?? MainModule.ActUser.FullName };
            massnahme.Teilnehmer.Add(teilnehmer);
            KdNrEditWindow.DataContext = teilnehmer;
            KdNrEditWindow.Show(EditDialogWindow.EditModes.Add);
            }
        private void AddKdNrCommandCanExecute (object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is TraegerMassnahmen;

        /// <summary>
        /// Opens an existing customer number for editing; the close handler reverts it if the
        /// dialog is dismissed.
        /// </summary>
        private void EditKdNrCommandExecuted(object sender, ExecutedRoutedEventArgs e) 
            {
            KdNrEditWindow.DataContext = e.Parameter;
            KdNrEditWindow.Show(EditDialogWindow.EditModes.Edit);
            }
        private void EditKdNrCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is TraegerMassnahmenTeilnehmer;

        private void DelKdNrCommandExecuted(object sender, ExecutedRoutedEventArgs e) 
            { 
            var teilnehmer = (TraegerMassnahmenTeilnehmer)e.Parameter;
            // A stored customer number is marked for deletion. An unsaved one is removed from the
            // measure held by the "Selected" ObjectDataProvider and detached, so that resource
            // must hold the owning measure.
            if (teilnehmer.ID > 0) context.TraegerMassnahmenTeilnehmer.Remove(teilnehmer);
            else { ((TraegerMassnahmen)((ObjectDataProvider)FindResource("Selected")).ObjectInstance).Teilnehmer.Remove(teilnehmer); Detach(teilnehmer); }
            }

        private void DelKdNrCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is TraegerMassnahmenTeilnehmer;

    #endregion

        /// <summary>
        /// Shared by both dialogs. For a measure, Massnahmenummer is replaced by a new MRF carrying
        /// the same four values, and a blank Bezeichnung becomes an empty string. For a customer
        /// number, a blank Bemerkung is normalized the same way.
        /// </summary>
        private void ok (object sender, EditDialogWindow e) {
            if (e.DataContext is TraegerMassnahmen massnahme) {
                var nummer = massnahme.Massnahme.Massnahmenummer;
                massnahme.Massnahme.Massnahmenummer = new MRF { AANr = nummer.AANr, Jahr = nummer.Jahr, LfdNr = nummer.LfdNr, Quelle = nummer.Quelle };
                if (String.IsNullOrWhiteSpace(massnahme.Massnahme.Bezeichnung)) massnahme.Massnahme.Bezeichnung = string.Empty;
                }
            else if (e.DataContext is TraegerMassnahmenTeilnehmer teilnehmer) {
                if(String.IsNullOrWhiteSpace(teilnehmer.Bemerkung)) teilnehmer.Bemerkung = string.Empty;
                }
            // Saves without resetting the page's data context. On failure the dialog stays open
            // with its data.
            if (SavePage(false, suppressResetDataContext: true)) {
                e.DataContext = null;
                e.Close();
                }
            }

        /// <summary>
        /// In Edit mode the entity's property values are reverted. In Add mode the new child is
        /// taken out of its parent collection, and anything that is not a measure is cast to a
        /// customer number.
        /// </summary>
        private void close (object sender, EditDialogWindow e) {
            if (e.EditMode == EditDialogWindow.EditModes.Edit) {
                if (e.DataContext is CommonEntityBase entity) RejectChanges(entity);
                }
            else if (e.DataContext is TraegerMassnahmen massnahme) massnahme.Traeger.Massnahmen.Remove(massnahme);
            else ((TraegerMassnahmenTeilnehmer)e.DataContext).Massnahme.Teilnehmer.Remove((TraegerMassnahmenTeilnehmer)e.DataContext);
            e.DataContext = null;
            e.Close();
            }

        /// <summary>
        /// Skips null. The entry is fetched under a lock on the context, after DetectChanges has
        /// run. Original values are then copied over current ones unless the entry is Deleted. Only
        /// property values are copied, not navigation collections.
        /// </summary>
        public void RejectChanges (CommonEntityBase Entity) {
            if (Entity != null) {
                Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry entry;
                lock (context) {
                    context.DetectChanges();
                    entry = context.Entry(Entity);
                    }
                if (entry.State != EntityState.Deleted) {
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    }
                }
            }
        /// <summary>
        /// Stops tracking the entity, so an Added entity will not be inserted by later saves.
        /// </summary>
        public void Detach (CommonEntityBase Entity) => context.Entry(Entity).State = EntityState.Detached;

        #region DataLoad

        /// <summary>
        /// Runs before the background load: it shows the busy message, empties the view model and
        /// returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin (object Argument) {
            ViewModel.SetBusy("Routen werden abgerufen...");
            ViewModel.Clear();
            return true;
            }

        /// <summary>
        /// Each call builds a new context from a fixed connection string.
        /// </summary>
        private QualliemawdataDataContext NewEmawDataContext () => new QualliemawdataDataContext("data source=dbserver.example;initial catalog=PriletraExchangeServer;integrated security=SSPI");

        /// <summary>
        /// Opens the exchange server's context for the page and reports the procedure branches,
        /// the providers and the routes in batches.
        /// </summary>
        protected override object LoadDataAsync (BackgroundWorker worker, object Argument, ref bool Close) {
            // The old context is disposed before it is replaced. The procedure branches come from
            // db under dbLock, not from the new context.
            RenewContext(worker);
            context?.Dispose();
            context = NewEmawDataContext();
            Raldero.Infrastructure.WritableTuple<string, string>[] Verfahrenszweige;
            using (dbLock.EnterScope())
                Verfahrenszweige = RoutingViewModel.LoadVerfahrenszweige(db);
            // Reports branches first, then providers, then routes.
            worker.ReportProgress(0, Verfahrenszweige);
            worker.ReportProgress(0, RoutingViewModel.LoadProvider(context));
            // Routes arrive in chunks of 100; 250 routes give reports of 100, 100 and 50.
            // Cancellation is checked before each chunk, and returning null stops the rest.
            foreach (var Batch in RoutingViewModel.LoadTraeger(context).Chunk(100)) {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Batch);
                }
            return null;
            }

        protected override void LoadDataAsyncPartial (BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {
            // Dispatches on the runtime type. A Traeger[] chunk matches IEnumerable<Traeger>, the
            // branch array matches the tuple case, and any other type is ignored.
            switch (PartialLoadedData) {
                case Traeger item: ViewModel.addTraeger(item); break;
                case IEnumerable<Traeger> items: ViewModel.addTraeger(items); break;
                case IEnumerable<ExterneProvider> items: ViewModel.SetProvider(items); break;
                case IEnumerable<Raldero.Infrastructure.WritableTuple<string, string>> items: ViewModel.Verfahrenszweige = items; ViewModel.Changed("Verfahrenszweige"); break;
                }
            }

        protected override bool LoadDataAsyncComplete (BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) {
            // After an error, Retry returns false and Cancel clears the busy state. On a cancelled
            // load the busy state is not cleared here. A successful load refreshes the view model
            // and then clears it.
            if (Exception != null) {
                switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, Exception)) {
                    case Raldero.Components.Dialogs.MsgResult.Cancel: ViewModel.ClearBusy(); break;
                    case Raldero.Components.Dialogs.MsgResult.Retry: return false;
                    }
                }
            else if (!Canceled) {
                ViewModel.Refresh();
                ViewModel.ClearBusy();
                }
            return true;
            }

        /// <summary>
        /// With Cancel set, nothing is written and true is returned. After an exception, Ignore
        /// returns true with the changes still pending in the context, Cancel returns false, and
        /// Retry or any other answer loops to save again.
        /// </summary>
        protected override bool SaveData (bool Cancel, bool Closing = false) {
            while (true) {
                ViewModel.SetBusy(Priletra.life.Resources.Strings.BusySaveData);
                try {
                    if (!Cancel) {
                        context.DetectChanges();
                        context.SaveChanges();
                        }
                    ViewModel.ClearBusy();
                    return true;
                    }
                catch (Exception ex) {
                    ViewModel.ClearBusy();
                    switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.RetryCancelIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, ex)) {
                        case Raldero.Components.Dialogs.MsgResult.Ignore: return true;
                        case Raldero.Components.Dialogs.MsgResult.Cancel: return false;
                        }
                    }
                }
            }

        #endregion


        /// <summary>
        /// Printing does nothing on this page.
        /// </summary>
        public override void Print (bool Preview, bool Design) { }
        }
    }
