/*
 * Loads and edits the medical examinations of one person and turns each stored row into a view
 * model for display. Loading first awaits the shared data initialization. It then reads the
 * person's examinations that are not marked deleted, with their categories, and fills in doctor
 * names from contacts in a second query. PersonId is the shared state: every query filters on it,
 * and every new or copied record is stamped with it. Changing an examination's type arrives
 * through a callback given to each view model. It passes permission checks and then saves through
 * the base update steps.
 */
#nullable enable

using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Domain.Context;
using Raldero.Setup.Translation;
using Priletra.life.Content.Doku;
using Priletra.life.Content.MedDat;
using Priletra.life.Content.Personen.MedDat.ViewModels.Editing;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types.ViewModels.Authentication;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.MedDat.Controller
{
    public class UntersuchungenDataController : EntryBaseDataControllerBase<MedDatUntersuchungen, UntersuchungViewModel, UntersuchungEditViewModel>
    {
        /// <summary>
        /// Only the person is kept here; the participation record and the dialog factory go to the
        /// base class.
        /// </summary>
        public UntersuchungenDataController(int personId, Teilnahmeverlauf tn,  Func<IDialogService> getDialogAction) : base(tn, getDialogAction)
        {
            PersonId = personId;
        }

        internal int PersonId { get; private set; }

        internal bool IsDataInitialized { get; private set; }

        /// <summary>
        /// Initialisierung mit zugehöriger Person
        /// </summary>
        /// <param name="personId"></param>
        public void ActivatePerson(int personId)
        {
            // Switching the person only stores the new id and clears the initialization flag; no
            // data is reloaded here.
            PersonId = personId;
            IsDataInitialized = false;
        }

        #region Basis Implementation
        protected override string EntitySingularName => "Untersuchung";

        protected override string EntityPluralName => "Untersuchungen";

        protected override string EditViewTypeName => nameof(UntersuchungEditView);

        protected override string ViewPermissionId => "59911F72-24A9-4276-9886-BAD279A1C3ED";

        protected override string EditPermissionId => "BB18102C-7054-4932-A1B1-F454AD513EE2";

        protected override string DeletePermissionId => "170ADA54-8F66-4D05-958D-3AE3D9E43505";

        /// <summary>
        /// Not an override; only StartChangeArt reads it, together with ViewPermissionId.
        /// </summary>
        protected string ChangePermissionId => "8526572F-DBE3-4B76-A954-A85D19B40AC5";

        protected override string CopyToTnPermissionId => string.Empty;
        #endregion

        protected override async Task<UntersuchungViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
        {
            // Initialization is awaited before the query and before Markierungen is handed to each
            // view model.
            await EnsureDataInitializationAsync();
            await using var db = ConnectionManager.NewDataContext();
            // Rows are read without tracking because this context is disposed when the method
            // ends; soft-deleted rows are filtered out and categories come in the same query.
            var b = await db.MedDatUntersuchungen.AsNoTracking()
                .Include(u => u.Categories)
                .Where(x => x.MedDatTeilnehmerID == PersonId && !x.TechDaten.Geloescht)
                .ToArrayAsync();

            var res = b.Select(i => new UntersuchungViewModel(i, Markierungen, StartChangeArt, false, false)).ToArray();
            // Doctor names are resolved in a separate pass after the view models exist, so each
            // item's ArztDisplayText can be set afterwards.
            await LoadÄrzteAsync(res);
            return res;
        }

        private async Task LoadÄrzteAsync(UntersuchungViewModel[] dataItems)
        {
            await using var db = ConnectionManager.NewDataContext();
            // Null doctor ids are dropped; the sequence stays deferred, and EF Core turns Contains
            // into an IN filter on contact ids.
            var arztIds = dataItems.Select(x => x.ArztID).Where(x => x != null);
            var res = await db.Kontakte.AsNoTracking().
                Where(x => arztIds.Contains(x.ID) && !x.TechDaten.Geloescht)
                .Select(x => new { x.Anzeigename, x.ID })
                .ToArrayAsync();
            // Each returned contact is matched against all items, so two examinations with ArztID
            // 7 both get contact 7's name. An item whose doctor is missing or deleted keeps its
            // current display text.
            foreach (var item in res)
            {
                foreach (var d in dataItems.Where(d => d.ArztID == item.ID).ToArray())
                {
                    d.ArztDisplayText = item.Anzeigename;
                }
            }
        }

        internal override void AddObject(QlDataContext db, MedDatUntersuchungen item)
        {
            db.MedDatUntersuchungen.Add(item);
        }

        internal override async Task<UntersuchungViewModel> CreateNewItemAsync(UntersuchungViewModel template, object? parameter = null)
        {
            // With a template, a new item is a copy of it rather than a blank record.
            if (template != null)
            {
                return await DuplicateItemAsync(template, true);
            }

            await using var db = new QlDataContext();
            // The type depends on existing undeleted examinations: none gives Erstuntersuchung,
            // one or more gives Nachuntersuchung. The date is set to the current time.
            var isErstuntersuchung = !(await db.MedDatUntersuchungen.AnyAsync(u => u.MedDatTeilnehmerID == PersonId && !u.TechDaten.Geloescht));

            var r = new MedDatUntersuchungen { MedDatTeilnehmerID = PersonId, Datum = DateTime.Now, Art = (int)(isErstuntersuchung ? UntersuchungsartenEnum.Erstuntersuchung : UntersuchungsartenEnum.Nachuntersuchung) };
            return CreateItem(r);
        }

        internal override UntersuchungViewModel CreateItem(MedDatUntersuchungen item)
        {
            return new UntersuchungViewModel(item, Markierungen, StartChangeArt, false, false);
        }

        internal override Task<UntersuchungViewModel> DuplicateItemAsync(UntersuchungViewModel template, object parameter)
        {
            // Content fields are copied from the template, but the owner is the current PersonId,
            // not the template's person. ID and Art are not copied.
            MedDatUntersuchungen r = new()
            {
                MedDatTeilnehmerID = PersonId,
                ArztID = template.ArztID,
                Befund = template.Befund,
                Datum = template.Datum,
                Eigenschaften = template.Eigenschaften,
                Empfehlung = template.Empfehlung,
                Tauglichkeit = template.Tauglichkeit != null ? (int)template.Tauglichkeit : null,
                Name = template.Name,
                Sichtbarkeit = (int)template.Sichtbarkeit
            };

            // Fresh link objects carrying only CategoryID give the copy its own category links
            // instead of sharing the template's.
            foreach (EntryBaseCategoryLinks l in template.TagLinks)
            {
                r.Categories.Add(new EntryBaseCategoryLinks { CategoryID = l.CategoryID });
            }
            return Task.FromResult(new UntersuchungViewModel(r, Markierungen, StartChangeArt, false, false));
        }

        internal override Task<UntersuchungEditViewModel> CreateEditItem(UntersuchungViewModel item)
        {
            return Task.FromResult(new UntersuchungEditViewModel(item));
        }

        protected override Task<bool> RequestDeletionAsync(UntersuchungViewModel[] itemsToDelete)
        {
            var items = itemsToDelete.ToList();
            // Each first examination asks its own question; a non-OK answer removes just that
            // item, and the rest of the selection is still deleted.
            foreach (var toDelete in itemsToDelete.Where(i => i.Art == UntersuchungsartenEnum.Erstuntersuchung).ToArray())
            {
                if (Msg.Show("Untersuchungen", "Erstuntersuchung löschen", "Bei der Untersuchung handelt es sich um eine Erstuntersuchung. Möchten Sie die gewählte Erstuntersuchung wirklich löschen?", MsgButtons.OKAbort, MsgIcons.Question, MsgResult.None, null) != MsgResult.OK)
                {
                    items.Remove(toDelete);
                }
            }
            // If the user declined every item, for example the only selected first examination,
            // nothing is passed to the base deletion and false is returned.
            if (!items.Any())
            {
                return Task.FromResult(false);
            }
            if (itemsToDelete.Length != items.Count)
            {
                itemsToDelete = items.ToArray();
            }
            return base.RequestDeletionAsync(itemsToDelete);
        }

        protected override async Task<bool> UpdateItemSuccessful(bool isAdding, UntersuchungEditViewModel editItem)
        {
            var untersuchungVm = editItem.Data;
            await using var db = ConnectionManager.NewDataContext();
            // The doctor name is looked up again only when the doctor differs from the original
            // item. A missing or deleted contact sets the display text to null. The method always
            // returns true.
            if (untersuchungVm.OriginalItem.ArztID != untersuchungVm.ArztID)
            {
                var arzt = await db.Kontakte.FirstOrDefaultAsync(x => x.ID == untersuchungVm.ArztID && !x.TechDaten.Geloescht);
                var name = arzt?.Anzeigename;
                
                untersuchungVm.ArztDisplayText = name;
            }
            return true;
        }

#region Markierungen

        internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
        {
            // Markings are limited to the current client's id.
            return await MainModule.Queries.GetMarkierungenForMedizinischeDaten(db, IdentityManager.ClientId).ToArrayAsync();
        }

        internal override async Task<MedDatUntersuchungen?> GetSingleAsync(QlDataContext db, long id)
        {
            // SingleAsync throws if no row has this id, rather than returning null.
            return await db.MedDatUntersuchungen.Include(u => u.Categories).SingleAsync(u => u.ID == id);
        }
#endregion
        /// <summary>
        /// Each view model receives this method as its type-change callback. The command permission
        /// is checked before initialization and write access after it, and any failed check returns
        /// without a change.
        /// </summary>
        public async void StartChangeArt(UntersuchungViewModel item, UntersuchungsartenEnum newArt)
        {
            if (!PermissionManager.ProtectCommand(ViewPermissionId, ChangePermissionId, false)) return;
            await EnsureDataInitializationAsync();
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, false))
            {
                return;
            }

            await ChangeArtAsync(item, newArt);
        }

        private async Task ChangeArtAsync(UntersuchungViewModel item, UntersuchungsartenEnum newArt)
        {
            // The new type is set on the view model before saving. The type's display text changes
            // only after both UpdateItemAsync and UpdateItemSuccessful succeed.
            item.Art = newArt;
            var data = new UntersuchungEditViewModel(item);

            if (await UpdateItemAsync(data, null) == false)
            {
                return;
            }

            if (await UpdateItemSuccessful(false, data))
            {
                item.ArtDisplayText = EnumHelper<UntersuchungsartenEnum>.GetDescription(newArt);
            }
        }
    }
}
