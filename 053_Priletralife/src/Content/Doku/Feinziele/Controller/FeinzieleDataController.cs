/*
 * Loads, creates, duplicates, saves and deletes goal entries for one participation history by
 * overriding hooks of a generic entry controller. InitializeDataAsync must run first, because it
 * fills Kompetenzen, which CreateEditItem and SaveChangesSuccessful read. Each database step opens
 * its own short-lived data context. A duplicate copies the template's fields, tasks and category
 * links into a new unsaved entity and keeps the template on the view model. When that duplicate is
 * saved, UpdateItemSuccessful closes an open-ended template period, saves the template, and then
 * stores the edited tasks under the new goal's id.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Dokumentationsverwaltung.Controller;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Contracts;
using Raldero.Infrastructure.Messages;
using System;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Types.Enums;
using Priletra.life.Content.Browser.Classes;
using Priletra.life.Content.Doku.Feinziele.ViewModels;

namespace Priletra.life.Content.Doku.Feinziele.Controller
{
    public class FeinzieleDataController : EntryBaseDataControllerBase<data.EntityClasses.Feinziele, FeinzielViewModel, FeinzielEditViewModel>
    {
        public FeinzieleDataController(data.EntityClasses.Teilnahmeverlauf tn, Func<DevExpress.Mvvm.IDialogService> getDialogAction) : base(tn, getDialogAction) { }

        /// <summary>
        /// Null until InitializeDataAsync has run, so SaveChangesSuccessful would throw on
        /// SingleOrDefault if it ran earlier.
        /// </summary>
        internal KompetenzModel[] Kompetenzen { get; set; }

        protected override string EntitySingularName => "Feinziel";

        protected override string EntityPluralName => "Feinziele";

        protected override string EditViewTypeName => "FeinzielEditView";

        protected override string ViewPermissionId => "1442F915-D53F-49FB-A761-BA7FB8C52A17";

        protected override string EditPermissionId => "85198B00-9908-4CC1-A161-B4E683CED5FD";

        protected override string DeletePermissionId => "06C0F93C-B00C-403A-960A-6D45DE200082";

        protected override string CopyToTnPermissionId => "2BF6B4D3-EFB9-4791-A3A8-837EAD161714";

        /// <summary>
        /// The goals of the participations under the participation's contract.
        /// </summary>
        protected override async Task<FeinzielViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
        {
            // A null result becomes an empty list. In that case every loaded entry gets true as
            // the last view model argument, since none of their participation history IDs can be
            // contained.
            var activeTnIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs() ?? [];
            await using (var db = ConnectionManager.NewDataContext(nameof(LoadDataCoreAsync)))
            {
                // The query filters by the contract of Tn, not by Tn itself, so it returns entries
                // of every participation history under that contract whose visibility is null or
                // Niemals. ToArrayAsync runs the query first, so the view model construction
                // happens in memory and not in SQL. AsNoTracking fits because the entities are
                // only read here.
                return (await db.Feinziele.AsNoTracking()
                    .Where(x => x.Teilnahmeverlauf.AuftragID == Tn.AuftragID && (x.Sichtbarkeit == null || (x.Sichtbarkeit == (int)Sichtbarkeit.Niemals)))
                    .ToArrayAsync())
                    .Select(x => new FeinzielViewModel(x, Markierungen, false, !activeTnIds.Contains(x.TeilnahmeverlaufID))).ToArray();
            }
        }

        /// <summary>
        /// Only registers the entity with the given context through its EntryBase set; saving is
        /// left to the caller.
        /// </summary>
        internal override void AddObject(QlDataContext db, data.EntityClasses.Feinziele item) => db.EntryBase.Add(item);

        internal override async Task<FeinzielViewModel> CreateNewItemAsync(FeinzielViewModel template, object parameter = null)
        {
            if (template != null)
            {
                // Passing true makes DuplicateItemAsync do a partial copy: status reset to 0,
                // period from today, and only tasks with status Gering, Mittel or Hoch.
                return await DuplicateItemAsync(template, true);
            }
            else
            {
                // An empty entity bound only to the current participation history.
                return new FeinzielViewModel(new data.EntityClasses.Feinziele()
                {
                    TeilnahmeverlaufID = Tn.ID
                }, Markierungen);
            }
        }

        internal override FeinzielViewModel CreateItem(data.EntityClasses.Feinziele item) => new FeinzielViewModel(item, Markierungen);

        internal override Task<FeinzielEditViewModel> CreateEditItem(FeinzielViewModel item) => Task.FromResult(new FeinzielEditViewModel(Kompetenzen, Auftragstyp.Value, item));

        internal override async Task<FeinzielViewModel> DuplicateItemAsync(FeinzielViewModel template, object parameter)
        {
            // The parameter must be a boxed bool, because a null or non-bool value throws on this
            // cast. True means partial copy, so isFullCopy is false.
            var isFullCopy = !(bool)parameter;
            // These fields are copied in every case. Status 0 and a period starting today with no
            // end are the partial-copy defaults.
            var neu = new data.EntityClasses.Feinziele()
            {
                TeilnahmeverlaufID = Tn.ID,
                KompetenzID = template.KompetenzId,
                Eigenschaften = template.OriginalItem.Eigenschaften,
                Sichtbarkeit = (int)template.Sichtbarkeit,
                Kontrolle = template.Kontrolle,
                Name = template.Name,
                Status = 0,
                Zeitraum = new ZeitraumType(DateTime.Now.Date, null),
                Ziel = template.Ziel,
            };

            if (isFullCopy)
            {
                // A full copy overwrites the defaults with the template's status and a new period
                // built from the template's period, plus its result, percentage, reason and
                // remarks.
                neu.Status = (int)(template.Status);
                neu.Zeitraum = new ZeitraumType(template.Zeitraum);
                neu.Ergebnis = template.Ergebnis;
                neu.ErledigungProzent = (double)template.ErledigungProzent;
                neu.StatusGrund = template.StatusGrund;
                neu.Bemerkungen = template.Bemerkungen;
            }

            await using (var db = ConnectionManager.NewDataContext(nameof(DuplicateItemAsync)))
            {
                // Loads the template's tasks by the template's id.
                var vm_Aufgaben = new AufgabenViewModel(template.Id, Auftragstyp.Value, true);
                var aufgaben = await vm_Aufgaben.LoadDataAsync();
                // A full copy keeps every task; a partial copy keeps only tasks whose status is
                // Gering, Mittel or Hoch.
                foreach (var a in aufgaben.Where(x => isFullCopy || x.Status == AufgabenStatus.Gering || x.Status == AufgabenStatus.Mittel || x.Status == AufgabenStatus.Hoch).ToArray())
                {
                    var aufgabe = new FeinzieleAufgaben()
                    {
                        Aufgabe = a.Aufgabe,
                        Ausfuehrender = ((int)a.Art).ToString(),
                        Ergebnis = a.OriginalItem.Ergebnis,
                        Reihenfolge = a.OriginalItem.Reihenfolge,
                        Status = (int)a.Status,
                    };
                    // New tasks carry no goal id; they are attached through the navigation
                    // collection.
                    neu.Aufgaben.Add(aufgabe);
                }
                // Category links are copied by CategoryID only.
                foreach (var categoryLink in template.TagLinks)
                {
                    neu.Categories.Add(new EntryBaseCategoryLinks()
                    {
                        CategoryID = categoryLink.CategoryID
                    });
                }

                // Keeps the template so UpdateItemSuccessful can read item.Template and update it
                // when the item is a duplication.
                return new FeinzielViewModel(neu, Markierungen)
                {
                    Template = template,
                };
            }
        }

        protected override async Task<bool> UpdateItemSuccessful(bool isAdding, FeinzielEditViewModel editItem)
        {
            var item = editItem.Data;
            // For a duplicate, the template is saved first. If that save fails, the method returns
            // false and the tasks are not saved.
            if (item.IsDuplication)
            {
                var zeit = item.Template.Zeitraum;
                // Only an open-ended template period is closed, and it ends yesterday: run on the
                // 10th, Bis becomes the 9th. An end date that is already set stays as it is.
                if (!zeit.Bis.HasValue)
                {
                    var newValue = DateTime.Now.Date.AddDays(-1);
                    zeit.Bis = new DateTime?(newValue);
                }
                if (!(await UpdateItemAsync(editItem, item.Template)))
                {
                    return false;
                }
            }
            // The tasks are saved after the goal and use item.Id as their owner id, so their
            // result becomes the overall result.
            editItem.AufgabenData.FeinzielId = item.Id;
            return await editItem.AufgabenData.UpdateItemsAsync();
        }

        protected override Task SaveChangesSuccessful(bool isAdding, FeinzielViewModel item)
        {
            // Refreshes the competency display text from the loaded list. SingleOrDefault passes
            // null when no Id matches and throws when more than one does.
            item.ApplyKompetenzDisplayText(Kompetenzen.SingleOrDefault(x => x.Id == item.KompetenzId));
            return Task.CompletedTask;
        }

        protected override Task<bool> RequestDeletionAsync(FeinzielViewModel[] itemsToDelete)
        {
            // If any single entry in the selection is read-only, the user sees a message and
            // nothing is deleted. Otherwise, including for an empty selection, the base decides.
            if (itemsToDelete.Any(x => x.IsReadOnly))
            {
                Msg.Show("Feinziele", "Vorgang nicht möglich",
                    @"In Ihrer Auswahl befinden sich Einträge die nicht gelöscht werden dürfen, da diese schreibgeschützt sind.<br/><br/>Ändern Sie ihre Auswahl und wiederholen Sie den Vorgang.");
                return Task.FromResult(false);
            }

            return base.RequestDeletionAsync(itemsToDelete);
        }

        internal override Task StartAddReminderAppointment(FeinzielViewModel item)
        {
            // Pairs the creation date and the upper-cased creating user with "|".
            var relatedInfo = $"Eintrag vom {item.TechDaten.ErstelltDatum.ToShortDateString()}|{item.TechDaten.ErstelltUser.ToUpper()} zum Ziel \"{item.Ziel}\"";
            var teilnehmerName = Tn.Teilnehmer.Name.ToString(data.ValueTypeClasses.NameType.NameFormat.VornameNachname);
            var subject = $"Wv.: Feinziel \"{item.Ziel}\"{teilnehmerName}";
            // The reminder date falls back from the period end to the period start, then to
            // tomorrow. With no Bis and Von on the 5th, it shows on the 5th.
            var showAt = item.Zeitraum.Bis ?? item.Zeitraum.Von ?? DateTime.Now.Date.AddDays(1);
            var description = $"<p>{teilnehmerName}</p>" + (string.IsNullOrWhiteSpace(Tn?.Auftrag?.Anzeigename) ? string.Empty : $"<p>{Tn.Auftrag.Anzeigename}</p>") + $"Ziel: {item.Ziel}";
            // The long item id is narrowed to int for the appointment link.
            AddReminderAppointment((int)item.Id, AppointmentParticipantTypes.Feinziel, relatedInfo, showAt, subject, description);
            return Task.CompletedTask;
        }

        internal override async Task InitializeDataAsync()
        {
            // Needs a contract id, since .Value on AuftragID is read. Kompetenzen is set before
            // base.InitializeDataAsync runs, so anything that base step triggers already sees the
            // loaded array.
            var x = await AufträgeManager.LoadKompetenzenAsync(Tn.AuftragID.Value);
            Kompetenzen = x;
            await base.InitializeDataAsync();
        }

        internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
        {
            // Loads the markers for the goal entries of the current client.
            return (await MainModule.Queries.GetMarkierungenForFeinziele(db, IdentityManager.ClientId).ToArrayAsync());
        }

        internal override Task<data.EntityClasses.Feinziele> GetSingleAsync(QlDataContext db, long id)
        {
            // The entity is tracked and includes Categories so their links can be edited and saved
            // through the same context. SingleAsync throws when no entry or more than one entry
            // has this id.
            return db.Feinziele
                .Include(nameof(data.EntityClasses.Feinziele.Categories))
                .SingleAsync(x => x.ID == id);
        }
    }
}
