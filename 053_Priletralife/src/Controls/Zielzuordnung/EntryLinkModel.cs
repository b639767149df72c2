/*
 * Writes rows of EntryLinks, each of which ties a child entry to a parent entry by type and ID.
 * Instances are built only inside the static methods. AddLink inserts a new link stamped with the
 * current time and the current user's acronym, then returns or fills in a ParentItemModel carrying
 * the new link ID. DeleteLink keeps the row but sets the deletion fields marked CHANGEABLE. Each
 * insert or update opens and disposes its own data context.
 */
using System;
using Raldero.Enums;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life.Controls.Zielzuordnung
{
    [FROM(ZALLELIO.EntryLinks, AllowInsert = true)]
    public class EntryLinkModel : LoadClassBase
    {
        /// <summary>
        /// Key column without an Insert flag. AddLink reads model.ID after DoInsert to pass the new
        /// link's key on to the ParentItemModel.
        /// </summary>
        [COLUMN(ZALLELIO.EntryLinks, "ID", ID = true)]
        public Int64 ID { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ParentEntryType", Insert = true)]
        public int ParentEntryType { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ParentEntryId", Insert = true)]
        public Int64 ParentEntryId { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ChildEntryType", Insert = true)]
        public int ChildEntryType { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "ChildEntryId", Insert = true)]
        public Int64 ChildEntryId { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "Status", Insert = true)]
        public int Status { get; set; } = 0;

        [COLUMN(ZALLELIO.EntryLinks, "Bemerkungen", Insert = true)]
        public string Bemerkungen { get; set; }

        [COLUMN(ZALLELIO.EntryLinks, "TechDatenArchiviert", Insert = true)]
        public bool TechDatenArchiviert { get; set; }

        [COLUMN(ZALLELIO.EntryLinks, "TechDatenErstelltDatum", Insert = true)]
        public DateTime? TechDatenErstelltDatum { get; set; }

        [COLUMN(ZALLELIO.EntryLinks, "TechDatenErstelltUser", Insert = true)]
        public string TechDatenErstelltUser { get; set; }

        /// <summary>
        /// Kann in Update-Routinen gesetzt werden
        /// </summary>
        [CHANGEABLE]
        [COLUMN(ZALLELIO.EntryLinks, "TechDatenGeloescht", Insert = true)]
        public bool TechDatenGeloescht { get; set; }

        /// <summary>
        /// Kann in Update-Routinen gesetzt werden
        /// </summary>
        [CHANGEABLE]
        [COLUMN(ZALLELIO.EntryLinks, "TechDatenGeloeschtDatum", Insert = true)]
        public DateTime? TechDatenGeloeschtDatum { get; set; }

        /// <summary>
        /// Kann in Update-Routinen gesetzt werden
        /// </summary>
        [CHANGEABLE]
        [COLUMN(ZALLELIO.EntryLinks, "TechDatenGeloeschtUser", Insert = true)]
        public string TechDatenGeloeschtUser { get; set; }

        /// <summary>
        /// Private, so links are created and deleted only through the static AddLink and DeleteLink
        /// methods.
        /// </summary>
        private EntryLinkModel()
        {
        }

        /// <summary>
        /// Links the given child to newParent and returns a new ParentItemModel that copies the
        /// parent's Bezeichnung. Details is left unset, so that object's DisplayText is just the
        /// Bezeichnung.
        /// </summary>
        public static ParentItemModel AddLink(int EntryType, Int64 EntryID, ItemModel newParent)
        {
            // The creator is taken from MainModule.ActUser.Acronym, and the parent type and ID
            // come from the ItemModel.
            EntryLinkModel model = new EntryLinkModel { ChildEntryId = EntryID, ChildEntryType = EntryType, ParentEntryType = newParent.EntryType, ParentEntryId = newParent.EntryID, TechDatenErstelltDatum = DateTime.Now, TechDatenErstelltUser = MainModule.ActUser.Acronym };
            model.DoInsert();

            return new ParentItemModel() {ID = model.ID, Bezeichnung = newParent.Bezeichnung, ChildEntryId = model.ChildEntryId, ChildEntryType = model.ChildEntryType, ParentEntryId = model.ParentEntryId, ParentEntryType = model.ParentEntryType };
        }

        /// <summary>
        /// Overload for an existing ParentItemModel. It inserts a link to that object's parent and
        /// then updates the same object in place with the new link ID and child, so callers keep
        /// their reference.
        /// </summary>
        public static void AddLink(int EntryType, Int64 EntryID, ParentItemModel newParent)
        {
            EntryLinkModel model = new EntryLinkModel { ChildEntryId = EntryID, ChildEntryType = EntryType, ParentEntryType = newParent.ParentEntryType, ParentEntryId = newParent.ParentEntryId, TechDatenErstelltDatum = DateTime.Now, TechDatenErstelltUser = MainModule.ActUser.Acronym };
            model.DoInsert();

            newParent.ID = model.ID;
            newParent.ChildEntryId = EntryID;
            newParent.ChildEntryType = EntryType;
        }

        public static void DeleteLink(Int64 id)
        {
            // Only ID and the deletion fields are set. The row stays in the table flagged as
            // deleted, and ItemModel and ParentItemModel skip such links through
            // TechDatenGeloescht = 0.
            EntryLinkModel model = new EntryLinkModel()
            {
                ID = id,
                TechDatenGeloescht = true,
                TechDatenGeloeschtDatum = DateTime.Now,
                TechDatenGeloeschtUser = MainModule.ActUser.Acronym,
            };


            model.DoUpdate();
         }

        /// <summary>
        /// The data context lives only for this single insert.
        /// </summary>
        private void DoInsert()
        {
            using (var db = ConnectionManager.NewDataContext("EntryBase hinzufügen"))
            {
                Insert<EntryLinkModel>(db);
            }
        }

        /// <summary>
        /// The data context lives only for this single update.
        /// </summary>
        private void DoUpdate()
        {
            using (var db = ConnectionManager.NewDataContext("Lösche EntryBase"))
            {
                Update<EntryLinkModel>(db);
            }
        }

    }
}
