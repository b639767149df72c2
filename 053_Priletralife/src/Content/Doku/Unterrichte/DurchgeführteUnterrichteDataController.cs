/*
 * Loads, creates, duplicates and deletes a participant's completed lessons
 * (Unterrichtsdurchführung) for the base entry controller. Loaded rows become view models, which
 * are then enriched in a fixed order: teacher data, then category, course and schedule names from
 * cached categories and templates, then linked services through the base class. Categories and
 * templates are cached in fields on first use and shared by list loading, edit-item creation and
 * the template lookup delegate handed to the edit view model. A background synchronisation marks
 * the page busy, reloads only the changed rows when it finishes, passes them to
 * SynchonisationCompletedCallback and then clears the busy state.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.ErrorHandling;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.BackgroundProgress;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku.Unterrichte
{
    public class DurchgeführteUnterrichteDataController : EntryBaseDataControllerBase<Priletra.life.data.EntityClasses.Unterrichtsdurchführung, DurchgeführterUnterrichtViewModel, DurchgeführterUnterrichtEditViewModel>, ISupportsLoadLeistungen
    {
        /// <summary>
        /// Receives the reloaded view models and the sync result after a synchronisation finishes;
        /// when it is null, the reloaded data is discarded but the busy indicator is still cleared.
        /// </summary>
        public Action<DurchgeführterUnterrichtViewModel[], UnterrichteSyncResult> SynchonisationCompletedCallback;

        /// <summary>
        /// Category cache, filled lazily by whichever of LoadAndApplyBezeichnungenAsync or
        /// CreateEditItem runs first and then reused for the controller's lifetime.
        /// </summary>
        private UnterrichtKategorieViewModel[] Kategorien;
        /// <summary>
        /// Holds planning entries of active registrations plus non-archived lesson templates
        /// together; only LoadVorlagenAsync adds to it, and VorlagenLoaded guards against loading
        /// twice.
        /// </summary>
        private readonly List<UnterrichtVorlageViewModel> Vorlagen = new List<UnterrichtVorlageViewModel>();
        private bool VorlagenLoaded;

        public DurchgeführteUnterrichteDataController(Priletra.life.data.EntityClasses.Teilnahmeverlauf tn, Func<IDialogService> getDialogAction)
            : base(tn, getDialogAction)
        {
        }

        protected override string EntitySingularName => "Unterricht";
        protected override string EntityPluralName => "Unterrichte";

        protected override string EditViewTypeName => nameof(DurchgeführterUnterrichtEditView);

        protected override string ViewPermissionId => "80C5E760-B966-4FD7-ADC3-2880AEDE76C5";
        protected override string EditPermissionId => "C3C7C2C7-4621-4340-85FD-B8FE80527D21";
        protected override string DeletePermissionId => "3D1CD92E-16DD-44A0-8B41-544A16912DAD";
        protected override string CopyToTnPermissionId => "4322151F-747F-4E5C-A298-5768527BBE02";

        protected override async Task<DurchgeführterUnterrichtViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
        {
            await using (var db = ConnectionManager.NewDataContext(GetType().Name))
            {
                var activeTnvIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs() ?? [];

                var tnId = Tn.ID;
                // Takes lessons of this participant's registration and of every active
                // registration, skipping soft-deleted rows; with no active registrations the list
                // is empty, so only Tn's own lessons match.
                var entities = await db.Unterrichtsdurchführung.Include(nameof(Unterrichtsdurchführung.Categories)).Where(u => (u.TeilnahmeverlaufID == tnId || activeTnvIds.Contains((int)u.TeilnahmeverlaufID)) && !u.TechDaten.Geloescht).ToArrayAsync();
                var data = entities
                    .Select(i => new DurchgeführterUnterrichtViewModel(i, Markierungen, i.KursbuchID.HasValue, tnId != i.TeilnahmeverlaufID))
                    .ToArray();
                // Enrichment order matters: names are applied to the finished view models, so each
                // step works on the same array before it is returned.
                await LoadAndApplyLehrkräfteAsync(data);
                await LoadAndApplyBezeichnungenAsync(data);
                await EnsureLinkedLeistungenAsync(data);
                return data;
            }
        }

        /// <summary>
        /// async void because it is started fire-and-forget; the busy marker set here is cleared
        /// only in SynchronizationCompleted.
        /// </summary>
        private async void StartSynchronizeUnterrichteAsync()
        {
            App.Host.Services.GetService<BackgroundProgressService>().SetPageBusy<TnUnterrichtePage>("Unterrichte werden mit \"Kurse & Unterrichte\" synchronisiert...", true);
            var tnId = Tn.ID;
            // SynchronizationCompleted is passed as the completion callback and receives the IDs
            // of the changed lessons.
            await UnterrichteManager.Instance.SynchronizeUnterrichteSilentAsync(tnId, Tn.AuftragID, SynchronizationCompleted);
        }


        private async void SynchronizationCompleted(List<long> changedIds, UnterrichteSyncResult result)
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(SynchronizationCompleted)))
            {
                var tnId = Tn.ID;
                // Only the changed rows are reloaded, untracked, newest first by period start and
                // then by ID as a tie-breaker.
                var query = db.Unterrichtsdurchführung.AsNoTracking().Where(u => changedIds.Contains(u.ID)).Include(u => u.Categories).OrderByDescending(u => u.UE.Zeitraum.Von).ThenByDescending(u => u.ID);
                var data = (await query.ToArrayAsync()).Select(i => new DurchgeführterUnterrichtViewModel(i, Markierungen, i.KursbuchID.HasValue, tnId != i.TeilnahmeverlaufID)).ToArray();
                await LoadAndApplyLehrkräfteAsync(data);
                await LoadAndApplyBezeichnungenAsync(data);
                await EnsureLinkedLeistungenAsync(data);
                // The callback runs before the busy state is cleared, so the page is still marked
                // busy while it merges the data.
                SynchonisationCompletedCallback?.Invoke(data, result);
                App.Host.Services.GetService<BackgroundProgressService>().ClearPageBusy<TnUnterrichtePage>();
            }
        }

        private async Task LoadAndApplyLehrkräfteAsync(DurchgeführterUnterrichtViewModel[] dataItems)
        {
            // Distinct IDs keep the request small: items with teacher IDs 5, 5 and 7 ask for [5,
            // 7], and teacher 5 is then applied to both matching items.
            var lehrkaerdteIds = dataItems.Select(u => u.LehrkraftId).Distinct().ToArray();
            var lehrkräfte = UnterrichteManager.Instance.GetLehrkräfteAsync(lehrkaerdteIds);
            // Teachers arrive as an async stream and are applied as each one comes in, not after
            // the whole set is loaded.
            await foreach (var item in lehrkräfte)
            {
                foreach (var d in dataItems.Where(d => d.LehrkraftId == item.ID).ToArray())
                {
                    d.ApplyLehrkraft(item);
                }
            }
        }

        private async Task LoadAndApplyBezeichnungenAsync(DurchgeführterUnterrichtViewModel[] dataItems)
        {
            //Besorge die Kategorien
            if (Kategorien == null)
            {
                var kats = await UnterrichteManager.Instance.LoadKategorienAsync();
                Kategorien = kats.Select(k => new UnterrichtKategorieViewModel(k.ID, k.Bezeichnung)).ToArray();
            }
            //Besorge die Kurse
            if (!VorlagenLoaded)
            {
                await LoadVorlagenAsync();
            }


            // Lessons without UnterrichtId get no course names and keep what they had.
            var relevanteUnterrichte = dataItems.Where(x => x.UnterrichtId != null).ToArray();
            var unterrichtsIds = relevanteUnterrichte.Select(u => u.UnterrichtId.Value).Distinct().ToArray();


            var kursInhalte = await UnterrichteManager.Instance.LoadKursInhalteForSelectionAsync(unterrichtsIds);
            foreach (var item in relevanteUnterrichte)
            {
                // The course name comes from the template with the same UnterrichtId, and the
                // category name is looked up through that template's KategorieId; with no matching
                // template KursBezeichnung becomes null.
                var vorlage = Vorlagen.FirstOrDefault(v => v.UnterrichtId == item.UnterrichtId);
                var kategorie = Kategorien.FirstOrDefault(k => k.Id == vorlage?.KategorieId);
                item.KurskategorieBezeichnung = kategorie?.Bezeichnung;
                item.KursBezeichnung = vorlage?.Bezeichnung;
                // The schedule step name is matched by UnterrichteInhaltId among the contents
                // loaded for all lessons at once.
                item.BezugAblaufplanBezeichnung = kursInhalte.FirstOrDefault(i => i.Id == item.UnterrichteInhaltId)?.Bezeichnung;
            }
        }

        internal override void AddObject(QlDataContext db, Unterrichtsdurchführung item)
        {
            db.Unterrichtsdurchführung.Add(item);
        }

        /// <summary>
        /// With a template this duplicates it including its time data; otherwise it builds a fresh
        /// lesson for the current user.
        /// </summary>
        internal override async Task<DurchgeführterUnterrichtViewModel> CreateNewItemAsync(DurchgeführterUnterrichtViewModel? template, object? parameter = null)
        {
            if (template != null)
            {
                return await DuplicateItemAsync(template, true);
            }

            var ueFaktor = MerkmaleManager.GetUeFaktorTnv(MainModule.TeilnehmerOperations!.Active!.ActiveRegistration.ID);
            // Start of the previous full hour: at 14:37 this gives today 14:00 minus one hour,
            // that is 13:00.
            var current = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.AddHours(-1).Hour, 0, 0);

            // One teaching unit is prefilled, lasting ueFaktor minutes; with a factor of 45 the
            // period runs 13:00 to 13:45.
            var item = new Unterrichtsdurchführung
            {
                TeilnahmeverlaufID = MainModule.TeilnehmerOperations!.Active!.ActiveRegistration.ID,
                LehrkraftID = MainModule.ActUser.UserId,
                UE = new data.ValueTypeClasses.UnterrichtszeitType
                {
                    UE = 1,
                    UeBasis = ueFaktor,
                    IstBerechnet = true,
                    Zeitraum = new()
                    {
                        Bis = current.AddMinutes(ueFaktor),
                        Von = current
                    }
                }
            };
            // The entity is first assigned to the active registration; when Tn is set, its ID
            // replaces that.
            if (Tn != null) //Ist Tn Null, wird die Aktuelle TN genommen.
            {
                item.TeilnahmeverlaufID = Tn!.ID;
            }

            return new DurchgeführterUnterrichtViewModel(item, Markierungen);
        }

        internal override DurchgeführterUnterrichtViewModel CreateItem(Unterrichtsdurchführung item)
        {
            return new DurchgeführterUnterrichtViewModel(item, Markierungen);
        }

        internal override Task<DurchgeführterUnterrichtViewModel> DuplicateItemAsync(DurchgeführterUnterrichtViewModel template, object parameter)
        {
            // The parameter must be a boxed bool, otherwise the cast throws; CreateNewItemAsync
            // passes true.
            bool copyUe = (bool)parameter;
            // Copies content and assignment fields only; the clone has no ID of its own, so saving
            // it creates a new row.
            Unterrichtsdurchführung clone = new()
            {
                TeilnahmeverlaufID = template.TeilnahmeverlaufId,
                Bemerkung = template.Bemerkung,
                Handlungsbedarf = template.Handlungsbedarf,
                LehrkraftID = template.LehrkraftId,
                LehrkraftQL5 = template.LehrkraftQL5,
                Lerninhalte = template.Lerninhalte,
                Thema = template.Thema,
                UnterrichteInhaltID = template.UnterrichteInhaltId,
                UnterrichtID = template.UnterrichtId,
                Methoden = template.Methoden
            };

            // The time data is copied only when asked for and when the template has any; otherwise
            // a default one-unit period is built as for a new lesson.
            if (copyUe && template.Ue != null)
            {
                clone.UE = new()
                {
                    IstBerechnet = template.Ue.IstBerechnet,
                    UE = template.Ue?.Ue,
                    UeBasis = template.Ue?.UeBasis,
                    Zeitraum = new()
                    {
                        Bis = template.Ue?.Zeitraum?.Bis,
                        Von = template.Ue?.Zeitraum?.Von
                    },
                };
            }
            else
            {
                var current = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.AddHours(-1).Hour, 0, 0);
                // Prefers the template's own unit basis and falls back to the factor of the
                // template's registration.
                var ueFaktor = template.Ue?.UeBasis ?? MerkmaleManager.GetUeFaktorTnv(template.TeilnahmeverlaufId);
                clone.UE = new()
                {
                    UE = 1,
                    UeBasis = ueFaktor,
                    IstBerechnet = true,
                    Zeitraum = new()
                    {
                        Bis = current.AddMinutes(ueFaktor),
                        Von = current
                    },
                };
            }

            // Category links are rebuilt from their CategoryID, so the clone gets new link
            // entities instead of sharing the template's.
            foreach (EntryBaseCategoryLinks tag in template.TagLinks)
            {
                clone.Categories.Add(new() { CategoryID = tag.CategoryID });
            }

            // PlanungVorlageId is carried over so CreateEditItem can start from the same planning
            // entry.
            return Task.FromResult(new DurchgeführterUnterrichtViewModel(clone, Markierungen) { PlanungVorlageId = template.PlanungVorlageId });
        }

        internal override async Task<DurchgeführterUnterrichtEditViewModel> CreateEditItem(DurchgeführterUnterrichtViewModel item)
        {
            // Same lazy cache fill as in LoadAndApplyBezeichnungenAsync, needed because editing
            // can happen before any list load.
            if (Kategorien == null)
            {
                var result = await UnterrichteManager.Instance.LoadKategorienAsync();
                Kategorien = result.Select(k => new UnterrichtKategorieViewModel(k.ID, k.Bezeichnung)).ToArray();
            }
            if (!VorlagenLoaded)
            {
                await LoadVorlagenAsync();
            }
            // GetVorlagenAsync is handed over so the edit view model can fetch templates per
            // category later.
            var editItem = new DurchgeführterUnterrichtEditViewModel(item, Kategorien, GetVorlagenAsync);
            // A planning entry decides the preselection; without one, category and course are
            // derived from the template matching the lesson's UnterrichtId.
            if (item.PlanungVorlageId.HasValue)
            {
                await editItem.InitializePlanungSelectionAsync(item.PlanungVorlageId.Value);
            }
            else
            {
                var vorlage = Vorlagen.FirstOrDefault(v => v.UnterrichtId == item.UnterrichtId);
                var kategorie = Kategorien.FirstOrDefault(k => k.Id == vorlage?.KategorieId);
                await editItem.InitializeSelectionsAsync(kategorie?.Id, vorlage?.UnterrichtId, item.UnterrichteInhaltId);
            }

            return editItem;
        }

        private async Task LoadVorlagenAsync()
        {
            await using (var db = ConnectionManager.NewDataContext(GetType().Name))
            {
                var activeTnvIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs() ?? [];
                // Planning entries are restricted to active registrations and skip soft-deleted
                // rows.
                var kats = await db.Unterrichtsplanung.AsNoTracking().Where(u => activeTnvIds.Contains((int)u.TeilnahmeverlaufID) && !u.TechDaten.Geloescht).ToArrayAsync();
                Vorlagen.AddRange(kats.Select(i => new UnterrichtVorlageViewModel(i)));
          
                // Auch die neuen Vorlagen nach der Zuordnung des Teilnehmer laden und der Liste hinzufügen
                var vorlagen = await db.Unterrichte.AsNoTracking().Where(u => !u.TechDaten.Geloescht && !u.TechDaten.Archiviert).ToArrayAsync();
                Vorlagen.AddRange(vorlagen.Select(i => new UnterrichtVorlageViewModel(i)));

                // Set only after both sets are added, so an exception during loading leaves the
                // flag false and a later call retries.
                VorlagenLoaded = true;
            }
        }

        private async Task<UnterrichtVorlageViewModel[]> GetVorlagenAsync(int? katId)
        {
            if (!VorlagenLoaded)
            {
                await LoadVorlagenAsync();
            }
            // Returns only templates whose KategorieId equals the chosen category.
            return Vorlagen.Where(v => v.KategorieId == katId).ToArray();
        }

        protected override async Task<bool> UpdateItemSuccessful(bool isAdding, DurchgeführterUnterrichtEditViewModel editItem)
        {
            // Copies the selected names onto the list item so the grid shows them without
            // reloading from the database.
            editItem.Data.KurskategorieBezeichnung = editItem.SelectedKategorie?.Bezeichnung;
            editItem.Data.KursBezeichnung = editItem.SelectedVorlage?.Bezeichnung;
           
            editItem.Data.BezugAblaufplanBezeichnung = editItem.SelectedAblaufplanStufe?.Bezeichnung;
            // Always reports success; the teacher data is only refreshed when a teacher ID is set.
            return await UpdateLehrkraftAsync(editItem);
        }

        protected override async Task<bool> RequestDeletionAsync(DurchgeführterUnterrichtViewModel[] itemsToDelete)
        {
            // Only lessons created by synchronisation trigger the extra warning; deleting only
            // manual lessons goes straight to the base confirmation.
            var synchronisedItemIds = itemsToDelete
                .Where(i => i.IsSynchronised)
                .ToArray();
            if (synchronisedItemIds.Any())
            {
                var count = synchronisedItemIds.Length;
                string title, message;
                // Wording switches between singular and plural by count, for example 3 gives the
                // plural title and "3 der ausgewählten Unterrichte".
                if (count == 1)
                {
                    title = EntitySingularName + " löschen";
                    message = $"Ein Unterricht wurde aufgrund eines Eintrags im Kursbuch automatisch angelegt."
                + "<br><br>Wenn Sie diesen löschen, wird er bei der nächsten Synchronisation erneut angelegt. Dies ist nur erforderlich, wenn Sie diesen Eintrag aufgrund geänderter Inhalte neu anlegen möchten oder zur Problembehebung."
                + "<br><br><br>Wollen Sie diesen Unterricht wirklich löschen?";
                }
                else
                {
                    title = EntityPluralName + " löschen";
                    message = $"{count} der ausgewählten Unterrichte wurden aufgrund eines Eintrags im Kursbuch automatisch angelegt."
                + "<br><br>Wenn Sie diese löschen, werden sie bei der nächsten Synchronisation erneut angelegt. Dies ist nur erforderlich, wenn Sie diese Einträge aufgrund geänderter Inhalte neu anlegen möchten oder zur Problembehebung."
                + "<br><br><br>Wollen Sie diese Unterrichte wirklich löschen?";
                }
                // The dialog defaults to No; any answer other than Yes cancels the deletion before
                // the base class asks again.
                if (Msg.Show(EntityPluralName, title, message, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                {
                    return false;
                }
            }
            return await base.RequestDeletionAsync(itemsToDelete);
        }

        private async Task<bool> UpdateLehrkraftAsync(DurchgeführterUnterrichtEditViewModel editItem)
        {
            if (editItem.Data.LehrkraftId != null)
            {
                editItem.Data.ApplyLehrkraft(await UnterrichteManager.Instance.GetLehrkraftAsync(editItem.Data.LehrkraftId.Value));
            }
            return true;
        }

        internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
        {
            // Categories are fetched through a predefined query filtered by the signed-in client's
            // ID.
            return await MainModule.Queries.GetMarkierungenForTnUnterrichtePage.Invoke(db, IdentityManager.ClientId).ToArrayAsync();
        }

        internal override async Task<Unterrichtsdurchführung?> GetSingleAsync(QlDataContext db, long id)
        {
            // SingleAsync throws when no row or more than one row has the ID; categories are
            // included so tag links are available.
            return await db.Unterrichtsdurchführung.Include(u => u.Categories).SingleAsync(u => u.ID == id);
        }

        #region ISupportsLoadLeistungen Members

        /// <summary>
        /// Marks this controller as the lesson source for the service loading handled through
        /// ISupportsLoadLeistungen.
        /// </summary>
        public LeistungserfassungQuellen Leistungsquelle => LeistungserfassungQuellen.Unterricht;
        /// <summary>
        /// Plain flags with no logic here; they are read and set outside this class.
        /// </summary>
        public bool LoadLinkedLeistungen { get; set; }
        public bool IsLinkedLeistungenLoaded { get; set; }

        #endregion
    }
}
