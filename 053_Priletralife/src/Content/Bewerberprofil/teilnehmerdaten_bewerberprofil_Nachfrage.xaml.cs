/*
 * Edits a participant profile and its two child lists, Berufswuensche and Berufsorte, for the
 * registration id passed in by navigation. LoadData stores that parameter, then LoadDataAsync
 * fetches the profile (creating and saving it if missing) and fills both observable collections
 * from the same context. SaveData writes the profile and every changed list item in one
 * SaveChanges, and reloads a list only when new rows were inserted. Add commands only append
 * unsaved view models. Delete commands ask for confirmation, delete stored rows at once in their
 * own context, then drop the item from the collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Enums;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Handler.Print;
using Priletra.life.Managers.Permissions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Content.Bewerberprofil
{
    public class NachfrageViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Set from NavigationParameter in LoadData. Every query, and every new child row, uses its
        /// ActiveRegistrationId, so LoadData must run before SaveData.
        /// </summary>
        private CommonViewParameters parameters;

        public NachfrageViewModel()
        {
            // Each CanExecute only asks PermissionManager about the matching BewerberprofilPage
            // command, so availability depends on the user's permissions, not on the selected
            // item.
            this.AddJobWishCommand = new RelayCommand<object>(this.AddJobWishCommandExecuted, this.AddJobWishCommandCanExecute);
            this.DeleteJobWishCommand = new RelayCommand<BerufswunschViewModel>(this.DeleteJobWishCommandExecuted, this.DeleteJobWishCommandCanExecute);

            this.AddJobLocationCommand = new RelayCommand<object>(this.AddJobLocationCommandExecuted, this.AddJobLocationCommandCanExecute);
            this.DeleteJobLocationCommand = new RelayCommand<BerufsortViewModel>(this.DeleteJobLocationCommandExecuted, this.DeleteJobLocationCommandCanExecute);
        }

        public TeilnehmerprofilViewModel Profil
        {
            get { return GetValue<TeilnehmerprofilViewModel>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<BerufswunschViewModel> Berufswuensche
        {
            get { return GetValue<ObservableCollection<BerufswunschViewModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<BerufsortViewModel> Berufsorte
        {
            get { return GetValue<ObservableCollection<BerufsortViewModel>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Always true, so the page reloads its data whenever a load is requested.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// ClearBusy runs only after LoadDataAsync completes, so an exception from the load skips
        /// it.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Nachfrageinformationen werden abgerufen...");

            // A direct cast, so a navigation parameter of any other type throws
            // InvalidCastException here.
            parameters = (CommonViewParameters)NavigationParameter;

            await LoadDataAsync();

            ClearBusy();
        }

        private async Task LoadDataAsync()
        {
            // One context serves the profile query, the optional insert and both list loads, and
            // is disposed asynchronously afterwards.
            await using (var db = ConnectionManager.NewDataContext())
            {
                // The Include path eager-loads Teilnahmeverlauf, its Teilnehmer and their Infos
                // with the profile. SingleOrDefaultAsync throws if more than one profile matches
                // the id.
                var teilnehmerprofil = await db.Teilnehmerprofil
                                          .Include("Teilnahmeverlauf.Teilnehmer.Infos")
                                          .SingleOrDefaultAsync(x => x.TeilnahmeverlaufID == parameters.ActiveRegistrationId);

                if (teilnehmerprofil == null)
                {
                    // With no stored profile yet, EnsureTnProfil supplies one for this
                    // registration. Saving it right away means later SaveData calls find a row
                    // under the same id.
                    teilnehmerprofil = BewerberprofilPageViewModel.EnsureTnProfil(db, parameters.ActiveRegistrationId);

                    try
                    {
                        db.SaveChanges();
                    }
                    catch (RetryLimitExceededException e)
                    {
                        // EF Core's execution strategy throws RetryLimitExceededException when
                        // retries run out. Rethrowing its inner exception surfaces the underlying
                        // database error. Without one, the original exception is rethrown as is.
                        if (e.InnerException != null)
                        {
                            throw e.InnerException;
                        }
                        throw;
                    }
                }

                Profil = new TeilnehmerprofilViewModel(teilnehmerprofil);

                // Both lists load after the profile, filtered by the same registration id.
                LoadBerufswuensche(db);
                LoadBerufsorte(db);
            }
        }

        private void LoadBerufswuensche(QlDataContext db)
        {
            // ToArray runs the query synchronously. No matching rows gives an empty collection,
            // never null.
            var berufswuensche = db.TeilnehmerprofilBerufswuensche
                .Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == parameters.ActiveRegistrationId)
                .ToArray();

            // Replaces the collection instance rather than clearing it, so bindings pick up the
            // new list through SetValue.
            Berufswuensche = new ObservableCollection<BerufswunschViewModel>(berufswuensche.Select(x => new BerufswunschViewModel(x)));
        }

        private void LoadBerufsorte(QlDataContext db)
        {
            var berufsorte = db.TeilnehmerprofilBerufsorte
                .Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == parameters.ActiveRegistrationId)
                .ToArray();

            Berufsorte = new ObservableCollection<BerufsortViewModel>(berufsorte.Select(x => new BerufsortViewModel(x)));
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // The null-conditional checks make this false rather than throwing while the profile
            // or lists have not been loaded yet.
            return (Profil?.HasChanges == true ||
                    Berufswuensche?.Any(x => x.HasChanges) == true ||
                    Berufsorte?.Any(x => x.HasChanges) == true);
        }

        public override bool SaveData(SaveEventMessage data)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                // Profil is dereferenced without a null check, so SaveData relies on LoadData
                // having finished.
                if (Profil.HasChanges)
                {
                    var item = db.Teilnehmerprofil
                                 .Include("Teilnahmeverlauf.Teilnehmer.Infos")
                                 .SingleOrDefault(x => x.TeilnahmeverlaufID == parameters.ActiveRegistrationId);

                    // ChangedNow is called before WriteValues, so whatever it sets on the view
                    // model is copied into the tracked entity too.
                    Profil.TechDaten.ChangedNow();
                    Profil.WriteValues(item);
                }

                // Set only when a new row is inserted. Edited rows already carry their database
                // IDs and need no reload.
                bool changed = false;

                foreach (var wunschVm in Berufswuensche.Where(x => x.HasChanges))
                {
                    TeilnehmerprofilBerufswuensche wunschItem;

                    // An ID of 0 marks an item with no database key yet. Anything else is looked
                    // up and updated in place.
                    bool isNew = (wunschVm.ID == 0);

                    if (isNew == false)
                    {
                        wunschItem = db.TeilnehmerprofilBerufswuensche.SingleOrDefault(x => x.ID == wunschVm.ID);
                        // A row that no longer exists is skipped, and that item's edits are
                        // dropped.
                        if (wunschItem == null) continue;
                    }
                    else
                    {
                        changed = true;
                        wunschItem = new TeilnehmerprofilBerufswuensche();
                        // The new row is tied to the current registration before WriteValues fills
                        // in the remaining values.
                        wunschItem.TeilnehmerprofilTeilnahmeverlaufID = parameters.ActiveRegistrationId;
                    }

                    wunschVm.WriteValues(wunschItem);

                    if (isNew)
                    {
                        db.TeilnehmerprofilBerufswuensche.Add(wunschItem);
                    }
                }

                bool changed2 = false;

                // Same update-or-insert scheme as above, for Berufsorte, with changed2 as its
                // reload flag.
                foreach (var ortVm in Berufsorte.Where(x => x.HasChanges))
                {
                    TeilnehmerprofilBerufsorte ortItem;

                    bool isNew = (ortVm.ID == 0);

                    if (isNew == false)
                    {
                        ortItem = db.TeilnehmerprofilBerufsorte.SingleOrDefault(x => x.ID == ortVm.ID);
                        if (ortItem == null) continue;
                    }
                    else
                    {
                        changed2 = true;
                        ortItem = new TeilnehmerprofilBerufsorte();
                        ortItem.TeilnehmerprofilTeilnahmeverlaufID = parameters.ActiveRegistrationId;
                    }

                    ortVm.WriteValues(ortItem);

                    if (isNew)
                    {
                        db.TeilnehmerprofilBerufsorte.Add(ortItem);
                    }
                }

                try
                {
                    // One SaveChanges commits the profile, the wishes and the locations together.
                    // The reload that follows gives new rows their generated IDs. For example,
                    // after adding two wishes and saving, the reloaded view models have nonzero
                    // IDs, so the next save updates them instead of inserting them again.
                    db.SaveChanges();

                    if (changed)
                    {
                        LoadBerufswuensche(db);
                    }

                    if (changed2)
                    {
                        LoadBerufsorte(db);
                    }
                }
                catch (RetryLimitExceededException e)
                {
                    if (e.InnerException != null)
                    {
                        throw e.InnerException;
                    }
                    throw;
                }

                // Failures surface as exceptions, never as false.
                return true;
            }
        }

        public RelayCommand<object> AddJobWishCommand { get; set; }

        public RelayCommand<BerufswunschViewModel> DeleteJobWishCommand { get; set; }

        public RelayCommand<object> AddJobLocationCommand { get; set; }

        public RelayCommand<BerufsortViewModel> DeleteJobLocationCommand { get; set; }

        private bool AddJobWishCommandCanExecute(object o)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.AddJobWishCommand);
        }

        private void AddJobWishCommandExecuted(object o)
        {
            // Nothing reaches the database until SaveData. The new view model starts unsaved with
            // ID 0.
            Berufswuensche.Add(new BerufswunschViewModel());
        }

        private bool DeleteJobWishCommandCanExecute(BerufswunschViewModel item)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.DeleteJobWishCommand);
        }

        private void DeleteJobWishCommandExecuted(BerufswunschViewModel item)
        {
            // Anything but a Yes answer leaves both the list and the database untouched.
            if (Msg.Show("Berufswunsch löschen", "Berufswunsch löschen", "Möchten Sie den ausgewählten Berufswunsch wirklich löschen?", MsgButtons.YesNo) != MsgResult.Yes) return;

            // Items never saved are only removed from the collection. Stored rows are deleted
            // right away in a separate context, independent of SaveData, so pending edits on other
            // rows are not saved here.
            if (item.ID != 0)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext())
                {
                    TeilnehmerprofilBerufswuensche dbItem = db.TeilnehmerprofilBerufswuensche.SingleOrDefault(x => item.ID == x.ID);
                    db.TeilnehmerprofilBerufswuensche.Remove(dbItem);

                    try
                    {
                        db.SaveChanges();
                    }
                    catch (RetryLimitExceededException e)
                    {
                        if (e.InnerException != null)
                        {
                            throw e.InnerException;
                        }
                        throw;
                    }
                }
            }

            // Removed from the collection only after the database delete succeeds. An exception
            // leaves the item in the list.
            Berufswuensche.Remove(item);
        }

        private bool AddJobLocationCommandCanExecute(object o)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.AddJobLocationCommand);
        }

        private void AddJobLocationCommandExecuted(object o)
        {
            // Mirrors AddJobWishCommandExecuted for Berufsorte. The row is persisted by SaveData.
            Berufsorte.Add(new BerufsortViewModel());
        }

        private bool DeleteJobLocationCommandCanExecute(BerufsortViewModel item)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.DeleteJobLocationCommand);
        }

        private void DeleteJobLocationCommandExecuted(BerufsortViewModel item)
        {
            // Mirrors DeleteJobWishCommandExecuted: confirm first, then delete a stored row
            // immediately.
            if (Msg.Show("Berufsort löschen", "Berufsort löschen", "Möchten Sie den ausgewählten Berufsort wirklich löschen?", MsgButtons.YesNo) != MsgResult.Yes) return;

            if (item.ID != 0)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext())
                {
                    TeilnehmerprofilBerufsorte dbItem = db.TeilnehmerprofilBerufsorte.SingleOrDefault(x => item.ID == x.ID);
                    db.TeilnehmerprofilBerufsorte.Remove(dbItem);

                    try
                    {
                        db.SaveChanges();
                    }
                    catch (RetryLimitExceededException e)
                    {
                        if (e.InnerException != null)
                        {
                            throw e.InnerException;
                        }
                        throw;
                    }
                }
            }

            // Reached after a successful delete, or directly for an item with ID 0.
            Berufsorte.Remove(item);
        }
    }
}
