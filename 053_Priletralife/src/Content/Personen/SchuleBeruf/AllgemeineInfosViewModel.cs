/*
 * Loads a participant's school record, current occupation and language skills into bindable
 * view-model state, and writes back only what changed. LoadData fills the state from a fresh data
 * context. SaveDataRequested compares that state against what was loaded. SaveData then uses a
 * second context to update or insert the school and occupation records, and hands the language
 * skills to their own view model to save.
 */
using DevExpress.Mvvm.Xpf;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public class AllgemeineInfosViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Key of the occupation as loaded. It is compared against AktuelleTätigkeit's key to
        /// detect an occupation change. Both are null when no occupation record or occupation
        /// exists.
        /// </summary>
        private string startTätigkeit;

        public AllgemeineInfosViewModel()
        {
            // German language names from the shared listing, computed once per instance.
            Sprachen = Enumerations.Listings.Sprachen.Select(x => x.NameGerman).ToArray();
        }

        public IEnumerable<string> Sprachen { get; }
        public SprachkenntnisseViewModel Sprachkenntnisse
        {
            get => GetValue<SprachkenntnisseViewModel>();
            set => SetValue<SprachkenntnisseViewModel>(value);
        }

        public ViewModels.SchuldatenViewModel Schuldaten
        {
            get => GetValue<ViewModels.SchuldatenViewModel>();
            private set => SetValue<ViewModels.SchuldatenViewModel>(value);
        }

        public data.ValueTypeClasses.TätigkeitType AktuelleTätigkeit
        {
            get => GetValue<data.ValueTypeClasses.TätigkeitType>();
            set => SetValue<data.ValueTypeClasses.TätigkeitType>(value);
        }

        protected override bool ChangeTrackingEnabled => true;

        /// <summary>
        /// Loading is always allowed.
        /// </summary>
        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            SetBusy("Allgemeine Daten werden geladen...");
            int personId = MainModule.TeilnehmerOperations.GetActive().ID;

            // A missing undeleted school record starts as a new, unsaved one; a missing occupation
            // record leaves the occupation empty.
            await using var db = ConnectionManager.NewDataContext();
            var schuldaten = await db.Schuldaten
                .Include(x => x.Person)
                .Include(x => x.Person.Sprachkenntnisse)
                .FirstOrDefaultAsync(x => x.TeilnehmerID == personId && !x.TechDaten.Geloescht)
                ?? new data.EntityClasses.Schuldaten() { TeilnehmerID = personId };
            var sprachkenntnisse = await db.Sprachkenntnisse.Where(x => x.PersonID == personId && !x.TechDaten.Geloescht).ToArrayAsync();
            var berufsdaten = await db.Berufsdaten.FirstOrDefaultAsync(x => x.TeilnehmerID == personId && !x.TechDaten.Geloescht);
            
            Schuldaten = new ViewModels.SchuldatenViewModel(schuldaten);
            // Only the key is kept. Picking another object with the same key therefore does not
            // count as a change.
            startTätigkeit = berufsdaten?.AktTätigkeit?.Schlüssel;
            AktuelleTätigkeit = berufsdaten?.AktTätigkeit;
            // The language-skills view model gets the navigation view model as its permission
            // source and handles its own data.
            Sprachkenntnisse = new SprachkenntnisseViewModel((Raldero.Infrastructure.Interfaces.ISupportViewPermission)NavigationViewModel);

            ClearBusy();
        }

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            // Null-safe checks mean a null Schuldaten or Sprachkenntnisse counts as unchanged.
            // Example: loaded key null and still null gives no occupation change.
            if (Schuldaten?.CheckHasChanges() == true || AktuelleTätigkeit?.Schlüssel != startTätigkeit)
                return true;
            return Sprachkenntnisse?.Sprachkenntnisse.Any(x => x.HasChanges) == true;
        }

        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            using var db = ConnectionManager.NewDataContext();
            bool schuldatenChanged = Schuldaten.CheckHasChanges();
            if (schuldatenChanged)
            {
                // Re-reading in this context lets WriteValues change a tracked entity.
                // SingleOrDefault throws if more than one undeleted record matches.
                var schuldaten = db.Schuldaten
                    .Include(x => x.Person)
                    .Include(x => x.Person.Sprachkenntnisse)
                    .SingleOrDefault(x => x.TeilnehmerID == Schuldaten.TeilnehmerID && !x.TechDaten.Geloescht);
                if (schuldaten == null)
                {
                    schuldaten = new data.EntityClasses.Schuldaten() { TeilnehmerID = Schuldaten.TeilnehmerID, TechDaten = new() };
                    db.Schuldaten.Add(schuldaten);
                }
                Schuldaten.WriteValues(schuldaten);
            }
            bool tätigkeitChanged = AktuelleTätigkeit?.Schlüssel != startTätigkeit;
            if (tätigkeitChanged)
            {
                // The participant ID is taken from Schuldaten, so LoadData must have run first.
                var berufsdaten = db.Berufsdaten.SingleOrDefault(x => x.TeilnehmerID == Schuldaten.TeilnehmerID && !x.TechDaten.Geloescht);
                if (berufsdaten == null)
                {
                    berufsdaten = new data.EntityClasses.Berufsdaten() { TeilnehmerID = Schuldaten.TeilnehmerID };
                    db.Berufsdaten.Add(berufsdaten);
                }
                berufsdaten.AktTätigkeit = AktuelleTätigkeit;
            }
            // The database is written only when the school record or the occupation changed.
            if (schuldatenChanged || tätigkeitChanged)
            {
                try
                {
                    db.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException e)
                {
                    // When the retry limit is exceeded, the underlying exception is thrown in its
                    // place. Without an inner exception, execution continues to the language save.
                    if (e.InnerException != null)
                        throw e.InnerException;
                }
                catch
                {
                    throw;
                }
            }

            // Language skills are saved in every case, independently of the change checks above.
            Sprachkenntnisse.SaveData(new());

            return true;
        }
    }
}
