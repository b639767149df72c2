/*
 * Wraps one marking row from the stored-procedure result as a bindable entry and keeps its
 * category links in step with the database. The constructor copies the row's fields, and a
 * delegate from the owning page supplies the label text. The summary page then fills CategoryIds,
 * CategoryNames, TagLinks and AvailableTags. SaveLabelledEntries compares TagLinks with the stored
 * link rows for this entry, inserts and deletes rows to match, and writes the stored IDs back into
 * TagLinks.
 */
using Raldero.Components.UI;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using System.Linq;
using System.Windows;

namespace Priletra.life.Content.Doku.Markierungen
{
    public class LabelingEntryViewModel : ViewModelBase, ISupportsTags, ISupportsTagsList
    {
        /// <summary>
        /// Invoked on every read of LabelDisplayText, so the text follows the owner's current
        /// state; if it is null, that read throws a NullReferenceException.
        /// </summary>
        Func<string> GetLabelDisplayText = null;
        public LabelingEntryViewModel(data.StoredProcedureClasses.Markierung data, Func<string> GetLabelDisplayTextFunction)
        {
            GetLabelDisplayText = GetLabelDisplayTextFunction;
            ReadValues(data);
        }

        private void ReadValues(data.StoredProcedureClasses.Markierung data)
        {
            Id = data.Id;
            Herkunft = data.ArtEnum;
            DatumVon = data.ZeitraumVon;
            DatumBis = data.ZeitraumBis;
            Bezeichnung = data.Bezeichnung;
            Eintrag = data.Eintrag;
            // A null check type or status becomes the enum's default value.
            Prüfungsart = data.Pruefungsart.GetValueOrDefault();
            PrüfungsStatus = data.PruefungsStatus.GetValueOrDefault();
            PersonId = data.PersonId;
            TnName = data.TnName;
            TnvId = data.TnvId;
            AuftragId = data.AuftragId;
            AuftragName = data.AuftragName;
            CategoryId = data.CategoryId;
            CategoryLinkId = data.CategoryLinkId;
            TechDaten = data.TechDaten;
            Eigenschaften = data.Eigenschaften;
        }

        public string LabelDisplayText => GetLabelDisplayText();

        public long Id { get; set; }

        public Type DataType { get; set; }

        public HandlungsbedarfArten Herkunft { get; set; }

        public string Bezeichnung { get; set; }

        public string Eintrag { get; set; }

        public DateTime? DatumVon { get; set; }

        public DateTime? DatumBis { get; set; }

        public Prüfungsarten Prüfungsart { get; set; }

        public Prüfungsstatus PrüfungsStatus { get; set; }

        public int PersonId { get; set; }

        public data.ValueTypeClasses.NameType TnName { get; set; }

        public int TnvId { get; set; }

        public int AuftragId { get; set; }

        public string AuftragName { get; set; }

        public int CategoryId {  get; set; }

        /// <summary>
        /// ReadValues does not set these; the summary page fills them from every row with this
        /// entry's Id, so an entry in three categories gets three IDs and three names.
        /// </summary>
        public int[] CategoryIds { get; set; }

        public long CategoryLinkId {  get; set; }

        public string[] CategoryNames { get; set; }

        public data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

        [DontShowInReport]
        public string Eigenschaften { get; set; }

        /// <summary>
        /// Entries are split by Herkunft around Weiterbildung: values above it link through
        /// EintraegeBaseID, values below through EntryBaseID, and when Herkunft equals
        /// Weiterbildung neither flag is true.
        /// </summary>
        public bool IsFromEinträgeBase => Herkunft > HandlungsbedarfArten.Weiterbildung;
        
        public bool IsFromEntryBase => Herkunft < HandlungsbedarfArten.Weiterbildung;

        internal void SetAvailableTags(IEnumerable<EntryCategories> availableTags)
        {
            AvailableTags = availableTags.Select(c => new CategoryDisplayViewModel(c)).ToArray();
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
        /// Always returns true. Example: TagLinks holds category 5 with ID 0 and category 7 with ID
        /// 12, the table holds 7 and 9; the save adds a link for 5, removes the one for 9, and
        /// afterwards 5 carries its new database ID while 7 keeps 12.
        /// </summary>
        bool SaveLabelledEntries()
        {
            // Locks on the current TagLinks instance and works on an array snapshot, so the loops
            // below see a fixed set of links.
            lock (TagLinks)
            {
                var tagLinks = TagLinks.ToArray();
                using (var dc = ConnectionManager.NewDataContext(nameof(SaveLabelledEntries)))
                {
                    IEnumerable<EntryBaseCategoryLinks> allLinks;

                    if (IsFromEntryBase)
                        allLinks = dc.EntryBaseCategoryLinks.Where(x => x.EntryBaseID.Value == Id).ToArray();
                    else
                        allLinks = dc.EntryBaseCategoryLinks.Where(x => x.EintraegeBaseID.Value == Id).ToArray();

                    // An ID of 0 marks a link that has not been stored yet.
                    foreach (var item in tagLinks.Where(x => x.ID == 0))
                    {
                        var newLink = new EntryBaseCategoryLinks()
                        {
                            CategoryID = item.CategoryID,
                            EntryBaseID = IsFromEntryBase ? Id : null,
                            EintraegeBaseID = IsFromEinträgeBase ? Id : null,
                        };
                        dc.EntryBaseCategoryLinks.Add(newLink);
                    }

                    // A stored link is removed when no tag link has its category and the same
                    // entry key, using the key column that matches the entry's origin.
                    foreach (var item in allLinks)
                    {
                        if (IsFromEntryBase && !tagLinks.Any(x => x.CategoryID == item.CategoryID && x.EntryBaseID.Value == item.EntryBaseID.Value))
                            dc.EntryBaseCategoryLinks.Remove(item);
                        else if (IsFromEinträgeBase && !tagLinks.Any(x => x.CategoryID == item.CategoryID && x.EintraegeBaseID.Value == item.EintraegeBaseID.Value))
                            dc.EntryBaseCategoryLinks.Remove(item);
                    }

                    // Saving first gives the inserted rows their IDs before the table is read
                    // again.
                    dc.SaveChanges();
                    allLinks = IsFromEntryBase ?
                        dc.EntryBaseCategoryLinks.Where(x => x.EntryBaseID.Value == Id).ToArray() :
                        dc.EntryBaseCategoryLinks.Where(x => x.EintraegeBaseID.Value == Id).ToArray();
                    foreach (var item in TagLinks)
                    {
                        // Matches by category only; SingleOrDefault throws if two stored links for
                        // this entry share a category, and a tag without a stored row gets -1.
                        item.ID = allLinks.SingleOrDefault(x => x.CategoryID == item.CategoryID)?.ID ?? -1;
                        if (IsFromEntryBase)
                            item.EntryBaseID = Id;
                        if (IsFromEinträgeBase)
                            item.EintraegeBaseID = Id;
                    }
                }
            }
            return true;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
