/*
 * Holds the parameters for producing a report: a period ending now, a reference date, the
 * participant ID, optional profiling and social-analysis selections, and tag links. Setting
 * ProfilingId or SozialanalyseId raises a change notice for the matching display text. Each read
 * of that text queries the database. PrepareDataAsync fills AvailableTags with the client's
 * qualification markers, so it has to run before the tag choices can be used. The page view model
 * shows this object together with ResultEntry in its settings dialog.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Reporting;
using Raldero.Components.UI;

namespace Priletra.life.Content.Doku.Berichte
{
    public class ReportSettingsViewModel : ViewModelBase, ISupportsTags, ISupportsTagsList
    {
        public ReportSettingsViewModel(int tnId)
        {
            // Only the end of Period is set, to the current time; its start is left as the new
            // ZeitraumType has it.
            Period = new ZeitraumType() { Bis = DateTime.Now };
            ReferenceDate = DateTime.Now;
            TagLinks = new ObservableCollection<EntryBaseCategoryLinks>();
            TnId = tnId;
        }

        public ZeitraumType Period
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }

        public DateTime ReferenceDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public long? TnId
        {
            get => GetValue<long?>();
            private set => SetValue(value);
        }

        public long? ProfilingId
        {
            get => GetValue<long?>();
            set => SetValue(value, () =>
            {
                Changed(nameof(ProfilingDisplayText));
            });
        }

        public object ProfilingDisplayText
        {
            get => GetProfilingDisplayText(ProfilingId);
        }

        /// <summary>
        /// Takes an object, and only a boxed long triggers a lookup; null or any other type gives
        /// null. The label joins form name and profile name with no space, as in "Form(Profile)". A
        /// deleted or missing form also gives null.
        /// </summary>
        public string GetProfilingDisplayText(object value)
        {
            if (value is long id)
            {
                using var db = ConnectionManager.NewDataContext();
                return db.ProfilingTnFormulare.AsNoTracking().Where(x => x.ID == id && !x.TechDaten.Geloescht).Select(x => x.Bezeichnung + "(" + x.ProfilTn.Bezeichnung + ")").FirstOrDefault();
            }
            else
                return null;
        }

        public long? SozialanalyseId
        {
            get => GetValue<long?>();
            set => SetValue(value, () =>
            {
                Changed(nameof(SozialanalyseDisplayText));
            });
        }

        public object SozialanalyseDisplayText
        {
            get => GetSozialanalyseDisplayText(SozialanalyseId);
        }

        /// <summary>
        /// Follows the same pattern as GetProfilingDisplayText, but looks up social-analysis
        /// profiles and their parent profile name.
        /// </summary>
        public string GetSozialanalyseDisplayText(object value)
        {
            if (value is long id)
            {
                using var db = ConnectionManager.NewDataContext();
                return db.SozialanalyseTnProfile.AsNoTracking().Where(x => x.ID == id && !x.TechDaten.Geloescht).Select(x => x.Bezeichnung + "(" + x.Profil.Bezeichnung + ")").FirstOrDefault();
            }
            else
                return null;
        }

        public CategoryDisplayViewModel[] AvailableTags
        {
            get => GetValue<CategoryDisplayViewModel[]>();
            set => SetValue(value);
        }
        
        public Action UpdateTagsAction { get; set; }
        
        public IList<EntryBaseCategoryLinks> TagLinks 
        { 
            get => GetValue<IList<EntryBaseCategoryLinks>>();
            set => SetValue(value); 
        }

        /// <summary>
        /// Loads the markers for the current client in a fresh context and wraps each one for
        /// display.
        /// </summary>
        public async Task PrepareDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext();
            var tags = await MainModule.Queries.GetMarkierungenForQualifizierung(db, IdentityManager.ClientId).ToArrayAsync();
            AvailableTags = tags.Select(x => new CategoryDisplayViewModel(x)).ToArray();
        }

        protected override bool ChangeTrackingEnabled => false;

        public BerichtEntryViewModel ResultEntry { get; set; }
    }
}
