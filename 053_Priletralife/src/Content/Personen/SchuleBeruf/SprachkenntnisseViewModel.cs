/*
 * Loads the language-skill rows of the currently active person into a list of
 * SprachkenntnisViewModel objects, lets the user add, annotate and delete rows, and writes changed
 * rows back. LoadData and SaveData each open their own data context for the duration of the call,
 * while deletion opens a separate one and saves immediately instead of waiting for SaveData. New
 * rows are recognised by an ID of 0; SaveData inserts them and then rebuilds the list from the
 * database. Each of the three commands goes through PermissionManager.ProtectView when a
 * permission source was passed to the constructor, and otherwise runs directly.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Security;
using Priletra.life;
using Priletra.life.Managers.Permissions;
using Priletra.life.Components.Models;
using Raldero.Infrastructure.Events;
using Raldero.Infrastructure.Interfaces;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

using Basics = Raldero.Infrastructure.Messages;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public class SprachkenntnisseViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// May be null; each command then runs its action directly instead of handing it to
        /// PermissionManager.ProtectView.
        /// </summary>
        readonly Raldero.Infrastructure.Interfaces.ISupportViewPermission Permissions;

        #endregion

        #region Creation and initialization

        public SprachkenntnisseViewModel(Raldero.Infrastructure.Interfaces.ISupportViewPermission permissions)
        {
            this.Permissions = permissions;

            // commands
            AddCommand = new RelayCommand<SprachkenntnisViewModel>(AddCommandExecuted, AddCommandCanExecute);
            AddNotizCommand = new RelayCommand<SprachkenntnisViewModel>(AddNotizCommandExecuted, AddNotizCommandCanExecute);
            DelCommand = new RelayCommand<SprachkenntnisViewModel>(DelCommandExecuted, DelCommandCanExecute);

            // Loading here means Sprachkenntnisse is set as soon as the object exists, which the
            // CanExecute checks and SaveData rely on because they use it without a null check.
            LoadData(null);
        }

        #endregion

        #region Commands
        public RelayCommand<SprachkenntnisViewModel?>? AddCommand
        {
            get { return GetValue<RelayCommand<SprachkenntnisViewModel>?>(nameof(AddCommand)); }
            set { SetValue(value, nameof(AddCommand)); }
        }

        public RelayCommand<SprachkenntnisViewModel?>? DelCommand
        {
            get { return GetValue<RelayCommand<SprachkenntnisViewModel>?>(nameof(DelCommand)); }
            set { SetValue(value, nameof(DelCommand)); }
        }

        public RelayCommand<SprachkenntnisViewModel?>? AddNotizCommand
        {
            get { return GetValue<RelayCommand<SprachkenntnisViewModel>?>(nameof(AddNotizCommand)); }
            set { SetValue(value, nameof(AddNotizCommand)); }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Replaced by a new collection on every load rather than refilled.
        /// </summary>
        public ObservableCollection<SprachkenntnisViewModel?>? Sprachkenntnisse
        {
            get => GetValue<ObservableCollection<SprachkenntnisViewModel?>?>();
            set => SetValue(value);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Opens a data context scoped to this call and loads the rows of the person currently
        /// active in MainModule.TeilnehmerOperations; the message argument is not read.
        /// </summary>
        public void LoadData(Basics.LoadEventMessage? data)
        {
            using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadData))!;

            int personId = MainModule.TeilnehmerOperations.GetActive().ID;
            LoadSprachkenntnisse(db, personId);
        }

        public void LoadSprachkenntnisse(QlDataContext db, int personId)
        {
            // Reads only this person's rows whose TechDaten.Geloescht is false, sorted by Sprache,
            // and materialises them with ToArray so the query runs once while the context is open.
            var values = db.Sprachkenntnisse
                .Where(x => x.PersonID == personId && x.TechDaten.Geloescht == false)
                .OrderBy(x => x.Sprache)
                .ToArray();

            // load ViewModel list 
            this.Sprachkenntnisse 
                = new ObservableCollection<SprachkenntnisViewModel>(values.Select(
                x =>
                {
                    return new SprachkenntnisViewModel(x);
                }));

        }

        /// <summary>
        /// Returns true on every path that does not throw; failures leave as exceptions, never as a
        /// false result.
        /// </summary>
        public bool SaveData(Basics.SaveEventMessage data)
        {
            // With no changed row, no context is opened and data.Failed is left as it was.
            if (Sprachkenntnisse.Any(x => x.HasChanges))
            {
                using QlDataContext db = ConnectionManager.NewDataContext(nameof(SaveData))!;

                // aktuelle PersonID holen
                int personId = MainModule.TeilnehmerOperations.GetActive().ID;

                // Update
                foreach (SprachkenntnisViewModel sprachkenntnisVm in Sprachkenntnisse.Where(x => x.HasChanges))
                {

                    // ID 0 marks a row that was never stored; it receives the active person's ID
                    // as foreign key before WriteValues copies it into a new entity.
                    if (sprachkenntnisVm.ID==0)
                    {
                        // add new 
                        var sprachkenntnis = new Priletra.life.data.EntityClasses.Sprachkenntnisse();

                        // set Forign Key
                        sprachkenntnisVm.PersonID = personId;
                        // transmit data from viewModel to entity
                        sprachkenntnisVm.WriteValues(sprachkenntnis);

                        // add entity to collection
                        db.Sprachkenntnisse.Add(sprachkenntnis);

                    }
                    else
                    {
                        // update vorbereiten
                        sprachkenntnisVm.TechDaten.ChangedNow();
 
                        // Class holen
                        var sprachkenntnis = db.Sprachkenntnisse.SingleOrDefault(x => x.ID == sprachkenntnisVm.ID);
                        // The change stamp was set on TechDaten just before, so WriteValues
                        // carries it into the loaded entity along with the other fields.
                        sprachkenntnisVm.WriteValues(sprachkenntnis);
                    }

                }

                // Save changes, reload the list if new entries were added
                try
                {
                    db.SaveChanges();
                    // The check runs on the view models after the save; if any still has ID 0, the
                    // whole list is rebuilt from the database using the same context.
                    if ( this.Sprachkenntnisse.Any(x=>x.ID==0))
                            LoadSprachkenntnisse(db, personId);
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException dex)
                {
                    // The retry wrapper is unwrapped so the caller receives the underlying
                    // database exception; without an inner exception the wrapper itself is
                    // rethrown.
                    if (dex.InnerException != null)
                        throw dex.InnerException;
                    else
                        throw;
                }
                catch
                {
                    throw;
                }

                data.Failed = false;

                return true;
            }
            return true;
        }

        private void AddCommandExecuted(SprachkenntnisViewModel? sender)
        {
            if (Permissions == null)
            {
                // Leider kann im ProtectView immer nur ein Schalter verwendet werden
                // Der setzt entweder IsCanUse oder IsVisible, somit brauche ich noch ein Trick
                AddCommandExecutedCore(sender);
                return;
            }

            // All three commands pass the same access level and identifier string; the lambda is
            // the action ProtectView is given, followed by null and false.
            Priletra.life.Managers.Permissions.PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8952B761-2F5B-4550-933A-7731D115D25F", Permissions,
            () =>
            {
                AddCommandExecutedCore(sender);
            },
            null
            , false);

        }
        /// <summary>
        /// Creates a row with an empty Sprache, which keeps AddCommandCanExecute false until that
        /// row is filled in.
        /// </summary>
        private void AddCommandExecutedCore(SprachkenntnisViewModel? sender)
        {
            // new Sprachkenntnis
            SprachkenntnisViewModel vm = new SprachkenntnisViewModel()
            {
                Sprache = string.Empty,
            };

            // insert if command initiated by the DataGrid
            if (sender != null)
            {
                // drop the ViewModel to ObservableCollection
                int index = Sprachkenntnisse.IndexOf(sender);
                // Places the new row directly after the row that raised the command, e.g. a sender
                // at index 2 puts the new row at index 3; without a sender it is appended at the
                // end.
                Sprachkenntnisse.Insert(index + 1, vm);
            }
            // add Last
            else
            {
                // drop the ViewModel to ObservableCollection
                Sprachkenntnisse.Add(vm);
            }
            
        }

        /// <summary>
        /// Disabled while any row has a null or empty Sprache; because new rows start with
        /// string.Empty, at most one unfilled row can exist at a time.
        /// </summary>
        private bool AddCommandCanExecute(SprachkenntnisViewModel? item) 
        { return ! Sprachkenntnisse.Any(x => string.IsNullOrEmpty(x.Sprache)); }

        /// <summary>
        /// Only makes the row's notes field visible; nothing is written to the database here.
        /// </summary>
        private void AddNotizCommandExecuted(SprachkenntnisViewModel? item)
        {
            if (Permissions == null)
            {
                // Leider kann im ProtectView immer nur ein Schalter verwendet werden
                // Der setzt entweder IsCanUse oder IsVisible, somit brauche ich noch ein Trick
                item.BemerkungenVisibility = System.Windows.Visibility.Visible;

                return;
            }

            Priletra.life.Managers.Permissions.PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8952B761-2F5B-4550-933A-7731D115D25F", Permissions,
            () =>
            {
                item.BemerkungenVisibility = System.Windows.Visibility.Visible;

            },
            null
            , false);
        }
        /// <summary>
        /// Enabled only for a given row that has no note yet and whose notes field is still hidden,
        /// so it becomes disabled once used on that row.
        /// </summary>
        private bool AddNotizCommandCanExecute(SprachkenntnisViewModel? item)
        { return item != null && item.Bemerkungen == null
                && item.BemerkungenVisibility!=System.Windows.Visibility.Visible; }

        /// <summary>
        /// Always enabled; the permission check happens when the command runs, not here.
        /// </summary>
        private bool DelCommandCanExecute(SprachkenntnisViewModel? item) { return true; }
        private void DelCommandExecuted(SprachkenntnisViewModel? item)
        {
            if (Permissions == null)
            {
                // Leider kann im ProtectView immer nur ein Schalter verwendet werden
                // Der setzt entweder IsCanUse oder IsVisible, somit brauche ich noch ein Trick
                DelCommandExecutedCore(item);
                return;
            }

            Priletra.life.Managers.Permissions.PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "8952B761-2F5B-4550-933A-7731D115D25F", Permissions,
            () =>
            {
                DelCommandExecutedCore(item);
            },
            null
            , false);
        }
        /// <summary>
        /// Runs the deletion itself, after any permission check has passed.
        /// </summary>
        private void DelCommandExecutedCore(SprachkenntnisViewModel? item)
        {
            // A row with ID 0 was never stored, so it is only removed from the list without
            // touching the database.
            if (item.ID != 0)
            {
                // Stored rows are not removed from the table: the mark set by DeletedNow is copied
                // to the entity and saved, and LoadSprachkenntnisse skips rows whose
                // TechDaten.Geloescht is set.
                item.TechDaten.DeletedNow();

                // Uses its own context and saves immediately, so a deletion takes effect without
                // waiting for SaveData.
                using (QlDataContext db = ConnectionManager.NewDataContext("DelCommandExecutedCore"))
                {
                    // Class holen
                    var sprachkenntnis = db.Sprachkenntnisse.Single(x => x.ID == item.ID);
                    // Save changes,
                    item.WriteValues(sprachkenntnis);
                    try
                    {
                        db.SaveChanges();
                    }
                    catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException dex)
                    {
                        if (dex.InnerException != null)
                            throw dex.InnerException;
                        else
                            throw;
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            // For stored rows this is reached only after a successful save, because an exception
            // from SaveChanges leaves the method before this line.
            Sprachkenntnisse.Remove(item);
        }
        #endregion

        /// <summary>
        /// Change tracking in the base class is switched off; SaveData instead finds edits through
        /// each row's HasChanges.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
