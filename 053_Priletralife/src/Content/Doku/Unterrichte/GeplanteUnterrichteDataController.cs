/*
 * Loads, creates, copies and edits planned lessons (Unterrichtsplanung) for one participation, or
 * for all active registrations when none is given, on top of the generic entry controller base.
 * Loading queries the non-deleted plans, wraps each in a view model and fills in teacher data in
 * one batch. Creating and duplicating build detached entities that the base class later saves
 * through AddObject. The edit view gets subject names and the client's sites as lookup lists.
 * StartCopyToUnterricht turns a plan into a new delivered lesson by way of a second controller,
 * taking the times from the plan's most recent matching weekday.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using Priletra.life.Components.Classes;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;

using Raldero.Enums;
using Raldero.Infrastructure.Messages;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku.Unterrichte
{
    public class GeplanteUnterrichteDataController : EntryBaseDataControllerBase<
        Unterrichtsplanung,
        GeplanterUnterrichtViewModel,
        GeplanterUnterrichtEditViewModel>
    {
        public GeplanteUnterrichteDataController(
            Teilnahmeverlauf tn,
            Func<IDialogService> getDialogAction)
            : base(tn, getDialogAction)
        {
        }

        internal PersonenBase[] Lehrkräfte { get; set; }

        protected override string EntitySingularName => "Unterrichtsplanung";
        protected override string EntityPluralName => "Unterrichtsplanungen";
        protected override string EditViewTypeName => nameof(GeplanterUnterrichtEditView);
        protected override string ViewPermissionId => "941FC4B6-46F9-4086-BD24-80FC9EF69460";
        protected override string EditPermissionId => "56925765-5122-464D-BD68-3CA5B0548967";
        protected override string DeletePermissionId => "D237C957-F73F-4A52-ADB0-CC6F25FE1E82";
        protected override string CopyToTnPermissionId => "626B43C5-6568-4DD8-8F77-3E125AF77279";

        protected override async Task<GeplanterUnterrichtViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
        {
            // With no participation, tnId is 0 and the plans come from the active registration IDs
            // instead; a missing list becomes an empty array, so the Contains filter simply
            // matches nothing.
            var tnId = Tn != null ? Tn.ID : 0;

            int[] activeTnvIds = { };
            if (Tn == null)
            {
                activeTnvIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs() ?? [];
            }

            await using var db = ConnectionManager.NewDataContext(nameof(LoadDataCoreAsync));

            // Categories are included because each view model reads its tag links from them;
            // soft-deleted rows are filtered out in the database query.
            var entities = await db.Unterrichtsplanung
                .Include(nameof(Unterrichtsplanung.Categories))
                .Where(u =>
                    (u.TeilnahmeverlaufID == tnId
                    || activeTnvIds.Contains((int)u.TeilnahmeverlaufID))
                    && !u.TechDaten.Geloescht)
                .ToArrayAsync();

            // The last argument is true when a plan belongs to a participation other than tnId,
            // which is every loaded plan when Tn is null.
            var items = entities
                .Select(u => new GeplanterUnterrichtViewModel(u, Markierungen, false, tnId != u.TeilnahmeverlaufID))
                .ToArray();

            await LoadLehrkräfteAsync(items);

            // Each item gets a back reference to this controller after the teacher data has been
            // applied.
            foreach (var item in items)
            {
                item.DataController = this;
            }

            return items;
        }

        /// <summary>
        /// Gathers each distinct teacher ID once and streams the matching people. Each returned
        /// person is applied to every item with that ID, so three plans by one teacher cost one
        /// lookup; items whose ID returns no person stay unchanged.
        /// </summary>
        private async Task LoadLehrkräfteAsync(GeplanterUnterrichtViewModel[] dataItems)
        {
            var lehrkraftIds = dataItems.Select(i => i.LehrkraftId).Distinct().ToArray();
            await foreach (var item in UnterrichteManager.Instance.GetLehrkräfteAsync(lehrkraftIds))
            {
                foreach (var d in dataItems.Where(d => d.LehrkraftId == item.ID).ToArray())
                {
                    d.ApplyLehrkraft(item);
                }
            }
        }

        /// <summary>
        /// Returns the distinct names of the non-deleted subjects, used as the subject choices in
        /// the edit view.
        /// </summary>
        private async Task<string[]> LoadFächerAsync()
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadFächerAsync));
            return await db.ZeugnisseFaecher
                .Where(x => x.TechDaten.Geloescht == false)
                .Select(x => x.Bezeichnung)
                .Distinct()
                .ToArrayAsync();
        }

        /// <summary>
        /// Lists the non-deleted company addresses of the current client as sites, keeping only the
        /// ID and display name.
        /// </summary>
        private async Task<StandortViewModel[]> LoadStandorteAsync()
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadStandorteAsync));
            return await db.AdressenBase
                .OfType<FirmenAdressen>()
                .Where(x =>
                    x.FirmaId == IdentityManager.ClientId &&
                    x.TechDaten.Geloescht == false)
                .Select(x => new StandortViewModel()
                {
                    Id = x.ID,
                    Bezeichnung = x.Anzeigename,
                })
                .ToArrayAsync();
        }

        internal override void AddObject(QlDataContext db, Unterrichtsplanung item)
            => db.Unterrichtsplanung.Add(item);

        internal override async Task<GeplanterUnterrichtViewModel> CreateNewItemAsync(GeplanterUnterrichtViewModel template, object parameter = null)
        {
            // A template is duplicated with its date range kept (true goes in as the duplicate
            // parameter).
            if (template != null)
                return await DuplicateItemAsync(template, true);

            // A blank plan gets the current user as teacher, a start of now and an empty time
            // range for each of the seven weekdays.
            var newItem = new Unterrichtsplanung
            {
                LehrkraftID = MainModule.ActUser.UserId,
                Zeitraum = new ZeitraumType { Von = DateTime.Now },
                Mo = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                Di = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                Mi = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                Do = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                Fr = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                Sa = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
                So = new UnterrichtszeitType { Zeitraum = new ZeitraumType() },
            };

            if (Tn != null)
                newItem.TeilnahmeverlaufID = Tn.ID;

            return new GeplanterUnterrichtViewModel(newItem, Markierungen, false, false);
        }

        internal override GeplanterUnterrichtViewModel CreateItem(Unterrichtsplanung item)
            => new GeplanterUnterrichtViewModel(item, Markierungen, false, false);

        internal override Task<GeplanterUnterrichtViewModel> DuplicateItemAsync(GeplanterUnterrichtViewModel template, object parameter)
        {
            // The parameter must be a boxed bool; unboxing null here throws.
            var withZeitraum = (bool)parameter;
            // Only the shown text, teacher and site fields are copied; the ID is left unset so the
            // copy is saved as a new row.
            var newItem = new Unterrichtsplanung
            {
                TeilnahmeverlaufID = template.TeilnahmeverlaufId,

                Bezeichnung = template.Bezeichnung,
                Bemerkung = template.Bemerkung,
                Handlungsbedarf = template.Handlungsbedarf,
                LehrkraftID = template.LehrkraftId,
                LehrkraftQL5 = template.LehrkraftQL5,
                StandortID = template.StandortId
            };

            // Each weekday's lesson times are written from the template's day view model into the
            // new entity's matching day.
            template.Mo.WriteValues(newItem.Mo);
            template.Di.WriteValues(newItem.Di);
            template.Mi.WriteValues(newItem.Mi);
            template.Do.WriteValues(newItem.Do);
            template.Fr.WriteValues(newItem.Fr);
            template.Sa.WriteValues(newItem.Sa);
            template.So.WriteValues(newItem.So);

            // If the range is not wanted or the template has none, the copy starts today at
            // midnight with an open end.
            if (withZeitraum && template.Zeitraum != null)
            {
                newItem.Zeitraum = new ZeitraumType();
                template.Zeitraum.WriteValues(newItem.Zeitraum);
            }
            else
            {
                newItem.Zeitraum = new ZeitraumType(DateTime.Now.Date, null);
            }

            // Fresh link rows carrying only the category ID give the copy its own category links
            // instead of sharing the template's.
            foreach (var item in template.TagLinks)
                newItem.Categories.Add(new EntryBaseCategoryLinks
                {
                    CategoryID = item.CategoryID,
                });

            return Task.FromResult(new GeplanterUnterrichtViewModel(newItem, Markierungen, false, false));
        }

        /// <summary>
        /// Loads the subject list and then the site list, one after the other, each through its own
        /// data context.
        /// </summary>
        internal override async Task<GeplanterUnterrichtEditViewModel> CreateEditItem(GeplanterUnterrichtViewModel item)
        {
            var fächer = await LoadFächerAsync();

            var standorte = await LoadStandorteAsync();

            return new GeplanterUnterrichtEditViewModel(item, fächer, standorte);
        }

        /// <summary>
        /// The teacher data is refreshed before the base save runs, so the view model shows the
        /// teacher that was picked.
        /// </summary>
        protected override async Task<bool> UpdateItemSuccessful(bool isAdding, GeplanterUnterrichtEditViewModel editItem)
        {
            await UpdateLehrkraftAsync(editItem);

            return await base.UpdateItemSuccessful(isAdding, editItem);
        }

        private async Task<bool> UpdateLehrkraftAsync(GeplanterUnterrichtEditViewModel editItem)
        {
            // Without a teacher ID nothing is looked up, and the result is true either way.
            if (editItem.Data.LehrkraftId.HasValue)
            {
                editItem.Data.ApplyLehrkraft(await UnterrichteManager.Instance.GetLehrkraftAsync(editItem.Data.LehrkraftId.Value));
            }

            return true;
        }

        internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
            => await MainModule.Queries.GetMarkierungenForTnUnterrichtePage(db, IdentityManager.ClientId).ToArrayAsync();

        /// <summary>
        /// SingleAsync throws if no plan or more than one plan has this ID.
        /// </summary>
        internal override Task<Unterrichtsplanung> GetSingleAsync(QlDataContext db, long id)
            => db.Unterrichtsplanung
                .Include(nameof(EntryBase.Categories))
                .SingleAsync(u => u.ID == id);

        /// <summary>
        /// Creates a controller for delivered lessons with the same participation and dialog
        /// factory, initialises it, fills a blank lesson from the plan and opens it in add mode;
        /// nothing is saved here.
        /// </summary>
        public async void StartCopyToUnterricht(GeplanterUnterrichtViewModel template)
        {
            var durchgeführtController = new DurchgeführteUnterrichteDataController(Tn, GetDialogAction);
            await durchgeführtController.InitializeDataAsync();
            var newUnterricht = await durchgeführtController.CreateNewItemAsync(null, null);
            await WritePlanungToNewUnterrichtAsync(template, newUnterricht);

            await durchgeführtController.StartAddAsync(newUnterricht, null);
        }

        private async Task WritePlanungToNewUnterrichtAsync(GeplanterUnterrichtViewModel template, DurchgeführterUnterrichtViewModel newUnterricht)
        {
            // The minutes per teaching unit come from the active registration's setting.
            var faktorStunde = MerkmaleManager.GetUeFaktorTnv(MainModule.TeilnehmerOperations.Active.ActiveRegistration.ID);

            newUnterricht.TeilnahmeverlaufId = MainModule.TeilnehmerOperations.Active.ActiveRegistration.ID;
            if (Tn != null) newUnterricht.TeilnahmeverlaufId = Tn.ID;
            // The participation and teacher that end up on the lesson are the template's, since
            // these assignments come last.
            newUnterricht.TeilnahmeverlaufId = template.TeilnahmeverlaufId;
            newUnterricht.LehrkraftId = MainModule.ActUser.UserId;
            newUnterricht.LehrkraftId = template.LehrkraftId;
            newUnterricht.Bemerkung = template.Bemerkung;
            newUnterricht.LehrkraftQL5 = template.LehrkraftQL5;
            newUnterricht.Lerninhalte = template.Lerninhalte;
            newUnterricht.Thema = template.Bezeichnung;
            newUnterricht.Methoden = template.Methoden;

            var dayOfWeek = GetDayOfWeekTemplateDictionary(template);
            // The start is today on the full hour one hour before now. For example, at 14:35 it
            // becomes today 13:00, and with a factor of 45 it ends at 13:45.
            var dateNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.AddHours(-1).Hour, 0, 0);
            var zeitraum = new ZeitraumType
            {
                Bis = dateNow.AddMinutes(faktorStunde),
                Von = dateNow,
            };

            // Walks back day by day from today and stops at the first weekday whose plan has both
            // a start and an end time. The do-while ends when the date reaches seven days ago, so
            // today and the six days before it are checked, which covers each weekday once.
            var start = DateTime.Now;
            do
            {
                if (dayOfWeek[start.DayOfWeek].Zeitraum.Von.HasValue && dayOfWeek[start.DayOfWeek].Zeitraum.Bis.HasValue)
                {
                    var vonPlan = dayOfWeek[start.DayOfWeek].Zeitraum.Von.Value;
                    var bisPlan = dayOfWeek[start.DayOfWeek].Zeitraum.Bis.Value;
                    // The planned clock times are moved onto the date that was found. For example,
                    // if today is Wednesday and only Monday is planned from 08:00 to 09:30,
                    // Tuesday is skipped and the lesson runs Monday 08:00 to 09:30 with Monday's
                    // units, marked as calculated.
                    zeitraum = new ZeitraumType(new DateTime(start.Year, start.Month, start.Day, vonPlan.Hour, vonPlan.Minute, 0), new DateTime(start.Year, start.Month, start.Day, bisPlan.Hour, bisPlan.Minute, 0));
                    newUnterricht.Ue = new UnterrichtszeitTypeViewModel(new UnterrichtszeitType
                    {
                        UE = dayOfWeek[start.DayOfWeek].Ue,
                        UeBasis = dayOfWeek[start.DayOfWeek].UeBasis,
                        IstBerechnet = true,
                        Zeitraum = zeitraum
                    }, newUnterricht);
                    break;
                }
                start = start.AddDays(-1);
            }
            while (start.Date != DateTime.Now.Date.AddDays(-7));

            // The entries that the plan is linked to as a child become the preselected parents of
            // the new lesson.
            var parents = await App.Host.Services.GetService<EntryLinksController>().LoadEntryDataLinkByChildIdAsync(template);
            newUnterricht.PreselectedParents = parents
                .Select(x => (x.ParentEntryId, x.ParentEntryType))
                .ToArray();

            // Records which plan the lesson was made from.
            newUnterricht.PlanungVorlageId = template.Id;
        }


        /// <summary>
        /// Maps each DayOfWeek to the template's view model for that day. All seven days are
        /// present, so lookups by any DayOfWeek value find an entry.
        /// </summary>
        private Dictionary<System.DayOfWeek, UnterrichtszeitTypeViewModel> GetDayOfWeekTemplateDictionary(GeplanterUnterrichtViewModel template) => new Dictionary<System.DayOfWeek, UnterrichtszeitTypeViewModel>
        {
            { System.DayOfWeek.Monday, template.Mo },
            { System.DayOfWeek.Tuesday, template.Di },
            { System.DayOfWeek.Wednesday, template.Mi },
            { System.DayOfWeek.Thursday, template.Do },
            { System.DayOfWeek.Friday, template.Fr },
            { System.DayOfWeek.Saturday, template.Sa },
            { System.DayOfWeek.Sunday, template.So }
        };
    }
}
