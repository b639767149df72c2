/*
 * Takes a flat copy of a link entry's view model for printing. The values are copied once at
 * construction, so later changes to the view model do not show up here.
 */
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;

namespace Priletra.life.Printing.Models
{
    public class ZielZuordnungPrintModel
    {
        public ZielZuordnungPrintModel(EntryLinkDataViewModel item)
        {
            Id = item.Id;
            // The parent and child entry types are stored as their numeric enum values rather than
            // as the enum type.
            ParentEntryType = (int)item.ParentEntryType;
            ParentEntryId = item.ParentEntryId;
            ChildEntryType = (int)item.ChildEntryType;
            ChildEntryId = item.ChildEntryId;
            Bezeichnung = item.Bezeichnung;
            Details = item.Details;
            DisplayText = item.DisplayText;
        }

        public long Id { get; set; }

        public int ParentEntryType { get; set; }

        public long ParentEntryId { get; set; }
        
        public int ChildEntryType { get; set; }

        public long ChildEntryId { get; set; }

        public string Bezeichnung { get; set; }

        public string Details { get; set; }

        public string DisplayText { get; set; }
    }
}
