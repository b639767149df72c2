/*
 * Shows the teams of the current client with their members, and lets the user add, edit and
 * soft-delete teams and add or remove members. Loading runs on a background worker:
 * LoadDataAsyncBegin clears the list, LoadDataAsync builds one TeamEntryViewModel per team under
 * dbLock, and LoadDataAsyncPartial adds each finished team to the view model's Teams collection.
 * Edits go through EditWindow on the team held in TeamKonfigPageViewModel.SelectedItem and change
 * the shared db context directly. OK adds the pending member assignments and calls SavePage, while
 * Close rejects the pending changes. SaveData also renames and recolours the scheduler resource of
 * each modified team, then flags the scheduler page for reload and fires a global event.
 */
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Priletra.life.Teams
{
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Scheduler;

    /// <summary>
    /// Interaktionslogik für TeamKonfigPage.xaml
    /// </summary>
    public partial class TeamKonfigPage : BasePage
    {

        #region Commands
        /// <summary>
        /// Static routed commands, each created with this page type as its owner; their handlers
        /// are the Executed and CanExecute methods further down.
        /// </summary>
        public static RoutedCommand AddTeamCommand = new RoutedCommand("Team_ADD|Team hinzufügen|Ermöglicht das Hinzufügen von Teams.", typeof(TeamKonfigPage));
        public static RoutedCommand DelTeamCommand = new RoutedCommand("Team_DEL|Team löschen|Ermöglicht das Löschen von Teams.", typeof(TeamKonfigPage));
        public static RoutedCommand EditTeamCommand = new RoutedCommand("Team_EDIT|Team bearbeiten|Ermöglicht das Bearbeiten von Teams.", typeof(TeamKonfigPage));

        public static RoutedCommand AddTeilnehmerCommand = new RoutedCommand("Mitarbeiter_ADD|Mitglied hinzufügen|Ermöglicht das Hinzufügen eines Teammitglieds.", typeof(TeamKonfigPage));
        public static RoutedCommand DelTeilnehmerCommand = new RoutedCommand("Mitarbeiter_DEL|Mitglied löschen|Ermöglicht das Löschen eines Teammitglieds.", typeof(TeamKonfigPage));
        #endregion

        /// <summary>
        /// Taken from the XAML resources in the constructor and never replaced, so every handler
        /// works on that one instance.
        /// </summary>
        private readonly TeamKonfigPageViewModel ViewModel;
        public TeamKonfigPage()
        {
            // InitializeComponent must run first, because EditWindow and the "ViewModel" resource
            // only exist once the XAML has loaded.
            InitializeComponent();
            EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            ViewModel = (TeamKonfigPageViewModel)FindResource("ViewModel");
        }

        #region public Overrides

        /// <summary>
        /// Both overloads ignore their arguments and always return Zugriff.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            Raldero.Types.Enums.PageRightZuständigkeitart Zustand = Raldero.Types.Enums.PageRightZuständigkeitart.Zugriff;
            return Zustand;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            Raldero.Types.Enums.PageRightZuständigkeitart Zustand = Raldero.Types.Enums.PageRightZuständigkeitart.Zugriff;
            return Zustand;
        }
        #endregion

        #region ActionMenu

        /// <summary>
        /// Only the close item and the three team commands go into the action menu; the member
        /// commands are not added here.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Icons.Save, false);
            this.AddMenuItem(AddTeamCommand, "Neues Team hinzufügen", Icons.Add, true);
            this.AddMenuItem(EditTeamCommand, "Team bearbeiten", Icons.Edit, false, IconColors.Yellow);
            this.AddMenuItem(DelTeamCommand, "Team löschen", Icons.Delete, false, IconColors.Red);
        }

        #endregion

        #region Events

        /// <summary>
        /// For an insert the new team was never added to db.Teams, so clearing SelectedItem is
        /// enough to drop it. For an update the dialog's changes are undone: member entries added
        /// in this session are removed, the assignments and the team entity are rejected in the
        /// context, and Refresh resyncs the view model from the entity.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            if (e.EditMode == EditDialogWindow.EditModes.insert)
            {
                ViewModel.SelectedItem = null;
            }
            else
            {
                // ToList takes a snapshot, so removing from Mitglieder does not alter the sequence
                // being enumerated.
                foreach (TeamMitgliedViewModel NewMitglied in ViewModel.SelectedItem.Mitglieder.Where(x => x.IsNewEntry == true).ToList())
                {
                    ViewModel.SelectedItem.Mitglieder.Remove(NewMitglied);
                }
                foreach (TeamZuordnung NewZuordnung in ViewModel.SelectedItem.DbEntry.Zuordnungen)
                {
                    db.RejectChanges(NewZuordnung);
                }
                db.RejectChanges(ViewModel.SelectedItem.DbEntry);
                ViewModel.SelectedItem.Refresh();
            }
        }

        /// <summary>
        /// Adds an assignment for each new member whose person has no live assignment yet. An
        /// assignment whose tracked state is Deleted does not count, so a member removed and then
        /// re-added in the same session gets a fresh TeamZuordnung. Only PersonID is set; the team
        /// link comes from adding the row to the team's Zuordnungen collection.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            foreach (TeamMitgliedViewModel NewMitglied in ViewModel.SelectedItem.Mitglieder.Where(x => x.IsNewEntry == true && !ViewModel.SelectedItem.DbEntry.Zuordnungen.Any(z => z.PersonID == x.DbEntry.ID && db.Entry(z).State != EntityState.Deleted)).ToList())
            {
                ViewModel.SelectedItem.DbEntry.Zuordnungen.Add(new TeamZuordnung() { PersonID = NewMitglied.DbEntry.ID });
            }
            // A new team enters the context only at this point, after its assignments have been
            // attached.
            if (e.EditMode == EditDialogWindow.EditModes.insert)
            {
                db.Teams.Add(ViewModel.SelectedItem.DbEntry);
            }
            // If saving fails, the dialog stays open and all changes stay pending in the context.
            if (this.SavePage(false, false))
            {
                if (e.EditMode == EditDialogWindow.EditModes.insert)
                {
                    ViewModel.Teams.Add(ViewModel.SelectedItem);
                }
                else
                {
                    ViewModel.SelectedItem.Refresh();
                }
                e.Close();
            }
        }
        #endregion

        #region Events for local Command handling
        /// <summary>
        /// The new team exists only in memory with default black-on-white colours until OK adds it
        /// to db.Teams.
        /// </summary>
        private void AddTeamCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Team = new Teams()
            {
                MandantenID = Priletra.life.Identity.IdentityManager.ClientId,
                FarbeVordergrund = "#000000",
                FarbeHintergrund = "#FFFFFF",
                Bezeichnung = "Neues Team"
            };
            ViewModel.SelectedItem = new TeamEntryViewModel(Team);
            EditWindow.Show(EditDialogWindow.EditModes.insert);
        }
        private void AddTeamCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DelTeamCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A team without members is deleted without a prompt. For a team with members the user
            // must answer Yes, and No is the default.
            if (!ViewModel.SelectedItem.Mitglieder.Any() || Raldero.Components.Dialogs.Msg.Show("Team löschen", "Team löschen",
                "Möchten Sie das Team '" + ViewModel.SelectedItem.Bezeichnung + "' wirklich löschen? Da dem Team noch '" + ViewModel.SelectedItem.MitgliederCount + "' Mitarbeiter zugeordnet sind.",
                Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Exclamation, Raldero.Components.Dialogs.MsgResult.No, null) == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                // Soft delete: the row stays in the database with the deleted flag, date and user
                // set, and LoadDataAsync filters out flagged teams. If saving fails, the flag
                // stays set in the context and the team stays in the list.
                TechDatenType TechDatenItem = ViewModel.SelectedItem.TechDaten;
                TechDatenItem.Geloescht = true;
                TechDatenItem.GeloeschtDatum = DateTime.Now;
                TechDatenItem.GeloeschtUser = MainModule.ActUser.Acronym;
                if (this.SavePage(false, false))
                {
                    ViewModel.Teams.Remove(ViewModel.SelectedItem);
                    ViewModel.SelectedItem = null;
                }
            }
        }
        private void DelTeamCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null-conditional is needed because ViewModel is null until the constructor has
            // looked it up.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }
        private void EditTeamCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            EditWindow.Show(EditDialogWindow.EditModes.update);
        }
        private void EditTeamCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// The IDs of the current members are passed to the selection dialog together with the
        /// callback that receives the chosen result.
        /// </summary>
        private void AddTeilnehmerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Team = ViewModel.SelectedItem;
            var AlreadyExisting = Team.Mitglieder.Select(z => z.DbEntry.ID).ToList();
            Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Benutzer auswählen", r =>
            {
                List<int> PersonIDs = new();
                // The result is either one Mitarbeiter, one SimpleMitarbeiter, or otherwise cast
                // to a sequence of SimpleMitarbeiter.
                if (r is Mitarbeiter Mitarbeiter)
                {
                    PersonIDs.Add(Mitarbeiter.ID);
                }
                else if (r is MitarbeiterPage.SimpleMitarbeiter simpleMitarbeiter)
                {
                    PersonIDs.Add(simpleMitarbeiter.ID);
                }
                else
                {
                    foreach (MitarbeiterPage.SimpleMitarbeiter z in (IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)r)
                    {
                        PersonIDs.Add(z.ID);
                    }
                }
                // Persons are loaded in a single query by ID. Each one becomes a member entry
                // created with true; these entries are only in the view model until OK turns them
                // into assignments.
                foreach (PersonenBase Person in db.PersonenBase.Where(x => PersonIDs.Contains(x.ID)).ToArray())
                {
                    Team.Mitglieder.Add(new TeamMitgliedViewModel(Person, true));
                }
            }, AlreadyExisting);
        }

        private void AddTeilnehmerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Removes the assignments of the selected members from the context and their entries from
        /// the list. Nothing is written until OK saves, and Close rejects these changes again.
        /// </summary>
        private void DelTeilnehmerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Raldero.Components.Dialogs.Msg.Show("Mitglied löschen", "Mitglieder löschen",
                "Möchten Sie die ausgewählten Mitglieder wirklich löschen?",
                Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Exclamation, Raldero.Components.Dialogs.MsgResult.No, null) == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                // The IDs are captured first because removing entries from Mitglieder may change
                // the selection.
                int[] IDs = ViewModel.SelectedItem.SelectedItems.Select(x => x.DbEntry.ID).ToArray();
                foreach (TeamZuordnung Delete in ViewModel.SelectedItem.DbEntry.Zuordnungen.Where(x => IDs.Contains(x.PersonID)).ToArray())
                {
                    db.TeamZuordnung.Remove(Delete);
                }
                foreach (TeamMitgliedViewModel Delete in ViewModel.SelectedItem.Mitglieder.Where(x => IDs.Contains(x.DbEntry.ID)).ToArray())
                {
                    ViewModel.SelectedItem.Mitglieder.Remove(Delete);
                }
            }
        }

        private void DelTeilnehmerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a selected team and at least one selected member.
            e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.SelectedItem.SelectedItems.Any();
        }

        #endregion

        #region Load Data

        /// <summary>
        /// Clearing the list before each load keeps a reload from adding the teams a second time.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Die Teams werden abgerufen...");
            ViewModel.Teams.Clear();
            return true;
        }

        /// <summary>
        /// RenewContext runs first, then all queries run under dbLock. Cancellation is checked
        /// before the team query and before each team, and a cancelled load returns null at once.
        /// The results are handed out through PartialdataLoaded, so the return value is always
        /// null.
        /// </summary>
        protected override object? LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            List<int> IDs = new();
            List<TeamEntryViewModel> Items = new();
            using (dbLock.EnterScope())
            {
                if (worker.CancellationPending)
                {
                    return null;
                }
                foreach (var DBItem in db.Teams.Include("Zuordnungen").Where(t => t.MandantenID == Priletra.life.Identity.IdentityManager.ClientId && t.TechDaten.Geloescht == false).OrderBy(t => t.Bezeichnung).ToArray())
                {
                    if (worker.CancellationPending)
                    {
                        return null;
                    }
                    // Collects the person IDs of all teams, so the persons can be loaded in one
                    // query instead of one per team.
                    IDs.AddRange(DBItem.Zuordnungen.Select(z => z.PersonID));
                    Items.Add(new TeamEntryViewModel(DBItem));
                }
                var PersonenBase = db.PersonenBase;
                var User = db.User;

                // Keeps only persons that also have a User row with the same ID and are not
                // flagged deleted. For example, if a team is assigned persons 5 and 7 and person 7
                // is flagged deleted, only person 5 becomes a member.
                var Personen = (from Person in PersonenBase from u in User where Person.ID == u.ID select new { Person, u }).Where(x => IDs.Contains(x.Person.ID) && x.Person.TechDaten.Geloescht == false).OrderBy(x => x.Person.Name.Nachname).Select(x => x.Person).ToArray();
                foreach (var TeamItem in Items)
                {
                    // Members are added in the order of the team's assignments, so the surname
                    // ordering of Personen does not decide the member order.
                    foreach (var ID in TeamItem.DbEntry.Zuordnungen.Select(x => x.PersonID).ToList())
                    {
                        var Person = Personen.Where(x => x.ID == ID).SingleOrDefault();
                        if (Person != null)
                        {
                            TeamItem.Mitglieder.Add(new TeamMitgliedViewModel(Person));
                        }
                    }
                    // Each team is passed on only after all of its members have been added.
                    PartialdataLoaded(TeamItem);
                }
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Any payload that is not a TeamEntryViewModel is ignored.
            if (PartialLoadedData is TeamEntryViewModel)
            {
                ViewModel.Teams.Add((TeamEntryViewModel)PartialLoadedData);
            }
            return;
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user chooses: Ignore clears the busy state, Retry returns false
            // instead of true, and Abort matches no case.
            if (Exception != null)
            {
                switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, @"Es ist ein Fehler beim Abrufen der Daten aufgetreten. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist.",
                    Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, Exception))
                {
                    case Raldero.Components.Dialogs.MsgResult.Ignore:
                        ViewModel.ClearBusy();
                        break;
                    case Raldero.Components.Dialogs.MsgResult.Retry:
                        return false;
                }
            }
            //gab es einen Cancel?
            else if (!Canceled)
            {
                ViewModel.ClearBusy();
            }
            return true;
        }

        #endregion



        #region Drucken

        public override void Print(bool Preview, bool Design)
        {
        }


        #endregion



        #region Überschriebene Interface-Methoden  für Save

        /// <summary>
        /// With Cancel set nothing is written and the method still returns true. Otherwise
        /// DetectChanges first updates the tracked states, so that edits made directly on entities
        /// show up as Modified before the loop.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            using (dbLock.EnterScope())
            {
                if (!Cancel)
                {
                    db.DetectChanges();
                    foreach (var EntityEntry in db.GetEntityEntries(x => x.State == EntityState.Modified))
                    {
                        if (EntityEntry.Entity is TeamZuordnung z)
                        {
                            // A modified assignment with no team or no person is removed instead
                            // of saved.
                            if (z.TeamID == 0 || z.PersonID == 0)
                            {
                                db.TeamZuordnung.Remove(z);
                            }
                        }
                        else if (EntityEntry.Entity is Teams Team)
                        {
                            // Only teams in the Modified state reach this branch, so the scheduler
                            // resource of a team that is being inserted is not touched.
                            string TeamCalId = SchedulerManager.GetTeamResource(Team.ID);
                            // SingleOrDefault throws if more than one non-deleted resource has
                            // this ID, and returns null if there is none, in which case the team
                            // is saved without any resource update.
                            var SchedulerResources = db.SchedulerResources.Where(x => x.ResourceID == TeamCalId && x.TechDaten.Geloescht == false).SingleOrDefault();
                            if (SchedulerResources != null)
                            {
                                SchedulerResources.LongName = "Kalender des Teams " + Team.Bezeichnung;
                                SchedulerResources.ResourceName = Team.Bezeichnung;
                                // Drops the leading character of the colour's string form and
                                // parses the rest as a hexadecimal integer.
                                SchedulerResources.Color = int.Parse(Raldero.Components.Media.ColorHelper.ConvertFromString(Team.FarbeHintergrund).ToString().Substring(1), NumberStyles.HexNumber);
                            }
                        }
                    }
                    db.SaveChanges();
                    // Runs only after SaveChanges succeeds, so the scheduler page reloads and
                    // other listeners are notified only about data that was written.
                    MustReload(typeof(SchedulerPage));
                    MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.MitarbeiterDatenChanged);
                }
            }
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Holds the state shared by the page: the team list and the team the edit dialog and the
    /// commands act on.
    /// </summary>
    public class TeamKonfigPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        private TeamEntryViewModel _SelectedItem;
        public TeamEntryViewModel SelectedItem 
        {
             get => _SelectedItem;
             // Raises the change notification on every assignment, including when the same value
             // is set again.
             set
            {
                _SelectedItem = value;
                Changed(nameof(SelectedItem));
            }
        }
        /// <summary>
        /// The setter is private, so the collection instance is never replaced and bindings stay
        /// attached; the page only clears it and adds or removes items.
        /// </summary>
        public ObservableCollection<TeamEntryViewModel> Teams { get; private set; } = new();
    }
}
