/*
 * Loads, creates, copies and edits the diagnosis records of one person as the overrides of a
 * shared entry controller base. Loading reads the current PersonId's rows, optionally narrowed to
 * one disease kind, and wraps each in a view model that shares the base's Markierungen. New and
 * duplicated items are unsaved entities bound to PersonId. ActivatePerson swaps PersonId and marks
 * the data as uninitialized, so later loads and new items apply to the new person.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.MedDat.Models;
using Priletra.life.Content.Personen.MedDat.ViewModels;
using Priletra.life.Content.Personen.MedDat.ViewModels.Editing;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Types.Identity.Users;

namespace Priletra.life.Content.MedDat.Controller
{
    public class DiagnosenDataController : EntryBaseDataControllerBase<MedDatDiagnosen, DiagnoseViewModel, DiagnoseEditViewModel>
    {
        public DiagnosenDataController(int personId, Teilnahmeverlauf tn, Func<IDialogService>? getDialogAction) : base(tn, getDialogAction)
        {
            PersonId = personId;
        }

        /// <summary>
        /// Read by every query and new entity, so changing it redirects all later loads and
        /// creations.
        /// </summary>
        internal int PersonId { get; private set; }

        internal bool IsDataInitialized { get; private set; }

        /// <summary>
        /// Only resets state; loaded items of the previous person are not touched here.
        /// </summary>
        public void ActivatePerson(int personId)
        {
            PersonId = personId;
            IsDataInitialized = false;
        }

        protected override string EntitySingularName => "Diagnose";
        protected override string EntityPluralName => "Diagnosen";
        protected override string? EditViewTypeName => "DiagnoseEditView";

        protected override string ViewPermissionId => "753987B1-C2A7-4C17-8D31-770401CFCBB8";
        protected override string EditPermissionId => "4D254F3E-ADCE-402A-9BD1-D6723E16D839";
        protected override string? DeletePermissionId => "C900C7CB-38BA-4113-B380-A98DF6A5877D";
        protected override string? CopyToTnPermissionId => string.Empty;

        /// <summary>
        /// Returns null when the load message carries no DiagnoseLoadParameter, so nothing is
        /// queried in that case.
        /// </summary>
        protected override async Task<DiagnoseViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
        {
            ErkrankungsartenEnum? art = null;
            if (parameter.Parameters is DiagnoseLoadParameter parameters)
            {
                art = parameters.Art;

            }
            else
            {
                return null;
            }

            // A fresh context per load; the no-tracking query keeps the returned entities detached
            // from it once it is disposed.
            await using var db = ConnectionManager.NewDataContext();
            // Soft-deleted rows are skipped, and a null Art matches every kind, while for example
            // Art set to one kind keeps only rows whose stored int equals that enum value.
            var data = await db.MedDatDiagnosen
                .AsNoTracking()
                .Include(d => d.Categories)
                .Where(d => d.MedDatTeilnehmerID == PersonId && !d.TechDaten.Geloescht && (art == null || d.Erkrankungsart == (int)art))
                .ToArrayAsync();

            return data.Select(i => new DiagnoseViewModel(i, Markierungen)).ToArray();
        }

        internal override void AddObject(QlDataContext db, MedDatDiagnosen item)
        {
            db.MedDatDiagnosen.Add(item);
        }

        internal override async Task<DiagnoseViewModel> CreateNewItemAsync(DiagnoseViewModel template, object? parameter = null)
        {
            // The kind is checked before the template, so even a duplicate request without an
            // ErkrankungsartenEnum parameter throws.
            var art = parameter is ErkrankungsartenEnum ? (ErkrankungsartenEnum)parameter : throw new ArgumentException(nameof(parameter));

            if (template != null)
            {
                // The passed true is not read by DuplicateItemAsync.
                return await DuplicateItemAsync(template, true);
            }

            var entity = new MedDatDiagnosen
            {
                MedDatTeilnehmerID = PersonId,
                Erkrankungsart = (int)art
            };

            return CreateItem(entity);
        }

        internal override DiagnoseViewModel CreateItem(MedDatDiagnosen item)
        {
            return new DiagnoseViewModel(item, Markierungen);
        }

        internal override Task<DiagnoseViewModel> DuplicateItemAsync(DiagnoseViewModel template, object? parameter)
        {
            // No ID is copied, so the result is a new unsaved record, and it belongs to the
            // current PersonId rather than the template's person.
            var entity = new MedDatDiagnosen
            {
                MedDatTeilnehmerID = PersonId,
                Eigenschaften = template.Eigenschaften,
                Name = template.Name,
                Sichtbarkeit = (int)template.Sichtbarkeit,
                Bemerkungen = template.Bemerkungen,
                Bezeichnung = template.Bezeichnung,
                Erkrankungsart = (int)template.Erkrankungsart
            };

            // Links are recreated by CategoryID only, giving the copy its own link rows for the
            // same categories.
            foreach (var link in template.TagLinks)
            {
                entity.Categories.Add(new EntryBaseCategoryLinks
                {
                    CategoryID = link.CategoryID
                });
            }

            return Task.FromResult(new DiagnoseViewModel(entity, Markierungen));
        }

        internal override Task<DiagnoseEditViewModel> CreateEditItem(DiagnoseViewModel item)
        {
            return Task.FromResult(new DiagnoseEditViewModel(item));
        }

        internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
        {
            return await MainModule.Queries.GetMarkierungenForMedizinischeDaten(db, IdentityManager.ClientId).ToArrayAsync();
        }

        /// <summary>
        /// Unlike the load, this query is tracked and ignores the deletion flag; SingleAsync throws
        /// when zero or several rows match the id.
        /// </summary>
        internal override Task<MedDatDiagnosen> GetSingleAsync(QlDataContext db, long id)
        {
            return db
                .MedDatDiagnosen
                .Include(d => d.Categories)
                .SingleAsync(d => d.ID == id);
        }
    }
}
