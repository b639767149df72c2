/*
 * Loads one contact (Kontakte) and its contact persons for the contact id received through
 * navigation, and saves deletions of contact persons whose ids have been collected in DeletedIds.
 * LoadData must run first because it reads the SdViewParams from NavigationParameter, and later
 * calls take the contact id and page view model from them. A save is requested only while
 * DeletedIds holds ids. SaveData blocks on SaveDataAsync, which marks the matching
 * KontakteAnsprechpartner rows as deleted through TechDaten and then empties DeletedIds. Each load
 * or save opens its own data context and disposes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Components.Basic.ValidationRuleEntityDictionary;
using Priletra.life.Infrastructure.Infrastructure.LoadQueueSystem.DataFlow;
using Priletra.life.Infrastructure.Infrastructure.PageNavigation.ViewModels;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.SdKontakt
{
    public class AnsprechpartnerViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Permission id passed to PermissionManager.ProtectView for this view.
        /// </summary>
        public const string ViewPermissionId = "918299B3-F15B-4C23-8FC3-67A2510B2BCE";

        /// <summary>
        /// Null until LoadData assigns it; LoadDataAsync and OnCheckPermissionRequested read it.
        /// </summary>
        private SdViewParams ReceivedParameters;

        public AnsprechpartnerViewModel()
        {
            // Created up front so SaveDataRequested can read Count before anything has been
            // deleted.
            DeletedIds = new List<int>();
        }

        public ObservableCollection<ViewModels.Items.AnsprechpartnerViewModel> Ansprechpartner
        {
            get => GetValue<ObservableCollection<ViewModels.Items.AnsprechpartnerViewModel>>();
            set => SetValue(value);
        }

        public Kontakte Kontakt
        {
            get => GetValue<Kontakte>();
            set => SetValue(value);
        }

        public List<int> DeletedIds
        {
            get => GetValue<List<int>>();
            set => SetValue(value);
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
        /// <summary>
        /// async void means exceptions from loading are not observed by the caller; they reach the
        /// application's error handler. ClearBusy is always reached.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Ansprechpartner werden geladen...");
            // Direct cast, so the navigation parameter must be an SdViewParams or a derived record
            // such as StammdatenViewParams.
            ReceivedParameters = (SdViewParams)NavigationParameter;
            try
            {
                await LoadDataAsync();
            }
            finally
            {
                ClearBusy();
            }
        }
        private async Task LoadDataAsync()
        {
            // A fresh context for each load; the finally block disposes it even if a query throws.
            var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            try
            {
                // SingleAsync throws when no contact, or more than one, has this id.
                Kontakt = await db.Kontakte.SingleAsync(k => k.ID == ReceivedParameters.KontaktId);
                // Each row returned by AddressManager for the same context and id becomes an item
                // view model; the whole collection is replaced rather than updated in place.
                Ansprechpartner =
                    new ObservableCollection<ViewModels.Items.AnsprechpartnerViewModel>((await Singleton<AddressManager>.Instance.LoadAnsprechpartner(db, ReceivedParameters.KontaktId)).Select(x => new ViewModels.Items.AnsprechpartnerViewModel(x)));
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // For example, after two removals Count is 2 and a save runs; after a successful save
            // the list is empty and no save is requested.
            return DeletedIds.Count > 0;
        }
        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Ansprechpartner werden gespeichert...");
            // Blocks the caller until the asynchronous save has finished.
            AsyncHelper.RunSync(SaveDataAsync);
            ClearBusy();
            return true;
        }
        private async Task SaveDataAsync()
        {
            var db = ConnectionManager.NewDataContext(nameof(SaveDataAsync));
            try
            {
                // Contains over the id list is translated to an IN query; ids no longer found in
                // the table are simply skipped.
                var toDel = await db.KontakteAnsprechpartner.Where(x => DeletedIds.Contains(x.ID)).ToArrayAsync();
                foreach (var ap in toDel)
                {
                    // Soft delete: each row stays in the table and is only flagged through
                    // TechDaten.
                    ap.TechDaten.DeletedNow();
                }
                try
                {
                    await db.SaveChangesAsync();
                    // Cleared only after SaveChangesAsync succeeds, so the ids remain after a
                    // failed save.
                    DeletedIds.Clear();
                }
                catch (RetryLimitExceededException ex)
                {
                    // When the retry strategy gives up, the inner database exception is rethrown
                    // in place of the wrapper; if there is none, the original exception is
                    // rethrown.
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }
        public void OnCheckPermissionRequested(Action continueExecution)
        {
            // Requires write access for this view's permission id and uses the page view model
            // from the received parameters, so LoadData must have run before this.
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, ReceivedParameters.PageViewModel, continueExecution);
        }
    }
}
