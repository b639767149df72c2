/*
 * Loads one person record with its reference numbers, filter fields and nationalities, and wraps
 * it in an item view model chosen by the record's concrete type. On save it copies the edited
 * values onto a tracked copy of the entity, soft-deletes any removed reference numbers and
 * nationalities, saves the changes and reloads the record. LoadData must run first, because it
 * sets PersonId and ParentVm, which SaveDataEnded and the permission checks use later. SaveData
 * sets refreshTnGlobal, and SaveDataEnded reads it to decide whether to refresh the global
 * participant lists.
 */
using Priletra.life.data;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModelExtender;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.dbOperations;
using Priletra.life.Managers.Navigation;
using Priletra.life.Managers.Permissions;
using Priletra.life.Module.Locking;
using Priletra.life.Reporting;
using Priletra.life.Types;
using Priletra.life.ViewModels.Params;
using System.Collections.ObjectModel;
using System.Security;

namespace Priletra.life.Content.Stammdaten
{
    // the item view model of this folder; outer namespaces hold other classes of this name
    using AnsprechpartnerViewModel = Priletra.life.Content.Stammdaten.ViewModels.Items.AnsprechpartnerViewModel;

    public class PersonendatenViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase
    {
        public Priletra.life.Content.Stammdaten.ViewModels.Items.PersonenBaseViewModel Teilnehmer
        {
            get => GetValue<PersonenBaseViewModel>(nameof(Teilnehmer));
            set => SetValue(value, nameof(Teilnehmer));
        }

        public ObservableCollection<ReferenznummerViewModel> Referenznummern
        {
            get => GetValue<ObservableCollection<ReferenznummerViewModel>>(nameof(Referenznummern));
            set => SetValue(value, nameof(Referenznummern));
        }

        /// <summary>
        /// Taken from the navigation parameter. It is the default key in GetPerson and the id that
        /// SaveDataEnded refreshes.
        /// </summary>
        private int PersonId;
        private int ActMandantId;
        /// <summary>
        /// Reference number ids to soft-delete at the next save; a non-empty list alone makes
        /// SaveDataRequested report changes.
        /// </summary>
        public List<long> DeletedRefNummernIds
        {
            get => GetValue<List<long>>(nameof(DeletedRefNummernIds));
            set => SetValue(value, nameof(DeletedRefNummernIds));
        }

        public const string ViewPermissionId = "D52A307C-732C-4B7B-BA51-4CF2451CF6F8";
        public const string EditRefNrPermissionId = "3D8B6984-69E7-4BCB-BFA5-CAFBE3BC8546";


        /// <summary>
        /// Page view model handed to PermissionManager with each permission check.
        /// </summary>
        private SdPersonPageViewModel ParentVm;

        /// <summary>
        /// Every load request is accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override void LoadData(LoadEventMessage data)
        {
            // The cast throws if the navigation parameter is of another type.
            var param = (StammdatenViewParamsBase)NavigationParameter;
            PersonId = param.PersonId;
            ActMandantId = IdentityManager.ClientId;

            ParentVm = (SdPersonPageViewModel)NavigationViewModel;

            // Not awaited, so LoadData returns before Teilnehmer is set.
            LoadDataAsync();
        }

        /// <summary>
        /// This is async void because LoadData cannot await it, so any exception escapes to the
        /// synchronization context. ClearBusy runs whether or not loading succeeds.
        /// </summary>
        private async void LoadDataAsync()
        {
            SetBusy("Allgemeine Stammdaten werden abgerufen...");

            try
            {
                await using var db = ConnectionManager.NewDataContext();

                var person = await GetPerson(db);

                // The first matching subtype wins. Any other PersonenBase falls through to the
                // base view model, as does null when no row matches, since type patterns never
                // match null. Each view model gets the view-permission callback.
                Teilnehmer = person switch
                {
                    Fälle fall => new FallViewModel(fall, OnCheckViewPermissionRequested),
                    Mitarbeiter ma => new MitarbeiterViewModel(ma, OnCheckViewPermissionRequested),
                    KontakteAnsprechpartner ap => new AnsprechpartnerViewModel(ap, OnCheckViewPermissionRequested),
                    _ => new PersonenBaseViewModel(person, OnCheckViewPermissionRequested)
                };
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Soft-deleted reference numbers and nationalities are filtered out of the includes, and
        /// AsSplitQuery loads each collection in its own query. Display loads run untracked by
        /// default, while SaveData passes false so that WriteValues edits are saved.
        /// SingleOrDefaultAsync returns null when no row matches and throws when more than one
        /// does.
        /// </summary>
        private async Task<PersonenBase> GetPerson(QlDataContext db, int? personId = null, bool asNoTracking = true)
        {
            return await db.PersonenBase.AsNoTracking(asNoTracking)
                                        .Include(x => x.Referenznummern.Where(s => s.TechDaten.Geloescht == false)).ThenInclude(a => a.Art)
                                        .Include(x => x.FilterfelderTn)
                                        .Include(x => x.Staatsangehörigkeiten.Where(s => s.TechDaten.Geloescht == false))
                                        .AsSplitQuery()
                                        .SingleOrDefaultAsync(x => x.ID == (personId ?? PersonId));
        }

        /// <summary>
        /// Returns true if the person, a nationality or a reference number has changes, or if any
        /// deletions are pending, and false when no Teilnehmer is loaded. Example: with no edits
        /// but one id in DeletedRefNummernIds, the result is true.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            if (Teilnehmer != null)
            {
                if (Teilnehmer.HasChanges == false && (DeletedRefNummernIds?.Any() ?? false) == false)
                {
                    if (Teilnehmer.Staatsangehörigkeiten.Any(x => x.HasDataChanges()) == false)
                    {
                        return Teilnehmer.Referenznummern.Any(x => x.HasChanges);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Set by SaveData, then read and reset by SaveDataEnded.
        /// </summary>
        private bool refreshTnGlobal;
        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Allgemeine Stammdaten werden gespeichert...");
            using var db = ConnectionManager.NewDataContext();

            // SaveData is synchronous, so it blocks on the asynchronous load, which fetches the
            // stored row by Teilnehmer.ID with tracking on.
            var person = AsyncHelper.RunSync(() => GetPerson(db, Teilnehmer.ID, false));
            // This has to run before WriteValues, which overwrites these fields. Example: changing
            // only Vorname from "Anna" to "Anne" sets the flag.
            refreshTnGlobal = person.Name.Titel != Teilnehmer.Name.Titel || person.Name.Vorname != Teilnehmer.Name.Vorname || person.Name.Nachname != Teilnehmer.Name.Nachname;


            // Each cast matches the subtype that LoadDataAsync chose for the same record.
            switch (Teilnehmer)
            {
                case MitarbeiterViewModel m:
                    m.WriteValues((Mitarbeiter)person);
                    break;
                case FallViewModel m:
                    m.WriteValues((Fälle)person);
                    break;
                case AnsprechpartnerViewModel m:
                    m.WriteValues((KontakteAnsprechpartner)person);
                    break;
                default:
                    Teilnehmer.WriteValues(person);
                    break;
            }

            person.TechDaten.ChangedNow();

            if (DeletedRefNummernIds != null)
            {
                foreach (var id in DeletedRefNummernIds)
                {
                    // Ids without a row are skipped. DeletedNow marks the row as deleted rather
                    // than removing it, which is why GetPerson filters on Geloescht.
                    var delRef = db.Referenznummern.SingleOrDefault(x => x.ID == id);
                    if (delRef == null) continue;
                    delRef.TechDaten.DeletedNow();
                }

                // The id lists are cleared after SaveChanges. If the save fails, these deletions
                // are retried on the next save.
            }

            // Pending nationality deletions are held on Teilnehmer rather than on this view model.
            if (Teilnehmer.DeletedStaatsangehörigkeitenIDs != null)
            {
                foreach (var id in Teilnehmer.DeletedStaatsangehörigkeitenIDs)
                {
                    var delSta = db.Staatsangehörigkeiten.SingleOrDefault(x => x.ID == id);
                    if (delSta == null) continue;
                    delSta.TechDaten.DeletedNow();
                }
            }


            try
            {
                // The deletion lists are cleared only after SaveChanges succeeds. The reload then
                // replaces Teilnehmer with a fresh view model without being awaited.
                db.SaveChanges();
                DeletedRefNummernIds?.Clear();
                Teilnehmer.DeletedStaatsangehörigkeitenIDs?.Clear();
                LoadDataAsync();
            }
            catch (RetryLimitExceededException x)
            {
                // When the retry strategy gives up, the exception that caused the failure is
                // thrown instead of the wrapper.
                if (x.InnerException != null)
                {
                    throw x.InnerException; //Rethrow the exception that caused the failure
                }

                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                ClearBusy();
            }

            // Reached only on success, since failures propagate to the caller.
            return true;
        }

        public override void SaveDataEnded(SaveEventMessage data)
        {
            // The lists are refreshed only after a successful save that changed the name, and the
            // flag is reset first.
            if (data.Failed == false && refreshTnGlobal)
            {
                refreshTnGlobal = false;
                MainModule.TeilnehmerOperations.RefreshTn(PersonId);
                TeilnehmerFilter.Refresh();
            }

            base.SaveDataEnded(data);
        }

        public void OnCheckViewPermissionRequested(Action continueExecution)
        {
            // Passes the continuation to PermissionManager with write access level, the view
            // permission id and the parent page.
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, ParentVm, continueExecution);
        }

        public void OnCheckRefNumPermissionRequested(Action continueExecution)
        {
            // A command-level check under its own permission id, used for editing reference
            // numbers.
            PermissionManager.ProtectCommand(EditRefNrPermissionId, ParentVm, continueExecution);
        }
    }
}
