/*
 * Loads the medical data record of one person into a MedDatViewModel and writes edits back to the
 * database. LoadData takes the person id from the navigation parameter and then runs
 * LoadDataAsync. SaveData reuses the loaded MedDat wrapper. Saving is skipped when the user lacks
 * write access or when nothing changed. Otherwise the wrapper's values are copied onto a freshly
 * fetched entity in a new data context and saved.
 */
namespace Priletra.life.Content.MedDat
{
    using Microsoft.EntityFrameworkCore;
    using Raldero.Infrastructure.BaseClasses;
    using Raldero.Infrastructure.Messages;
    using Priletra.life.data;
    using Priletra.life.Managers.Permissions;
    using System.Linq;
    using System.Threading.Tasks;

    public class MedAngabenViewModel : NavigationAwareDataViewModelBase
    {
        public const string ViewPermissionId = "5FC81018-A7B9-4EDA-B74F-70E026EA54ED";

        public MedDatViewModel MedDat { get => GetValue<MedDatViewModel>(); set => SetValue(value); }

        /// <summary>
        /// Set by LoadData before LoadDataAsync runs; until then it holds the int default 0.
        /// </summary>
        private int PersonId;

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Medizinische Angaben werden geladen...");

            // NavigationParameter must be a Func<int>; any other type makes this cast throw
            // InvalidCastException.
            PersonId = ((Func<int>)NavigationParameter)();
            await LoadDataAsync();

            ClearBusy();
        }

        public async Task LoadDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            // Yields null when no row matches and throws when several rows share the PersonId.
            var x = await db.MedDat.SingleOrDefaultAsync(x => x.PersonId == PersonId);

            MedDat = new MedDatViewModel(x);
        }

        public override bool SaveDataRequested(SaveEventMessage data) => true;

        public override bool SaveData(SaveEventMessage data)
        {
            // Without write access this returns true, the same value as a completed save, and
            // writes nothing.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId))
                return true;

            if (!MedDat.HasChanges)
                return true;

            SetBusy("Daten werden gespeichert...");

            using (var db = ConnectionManager.NewDataContext(nameof(SaveData)))
            {
                var x = db.MedDat.SingleOrDefault(x => x.PersonId == MedDat.TeilnehmerID);
                MedDat.WriteValues(x);

                try
                {
                    db.SaveChanges();

                    // Reached only after SaveChanges succeeds, so a failed save leaves the change
                    // tracker as it was.
                    MedDat.ResetChangeTracker();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    // Rethrows the wrapped database error instead of the retry wrapper; throw
                    // ex.InnerException starts a new stack trace for it.
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                    throw;
                }
                catch
                {
                    throw;
                }
            }

            ClearBusy();
            return true;
        }
    }
}
