/*
 * Plain data holder for one entry with an ID, category, label and detail text.
 */
namespace Priletra.note.common.Models
{
    public class LehrplanEntryModel
    {
        public int QLID { get; set; }
        public string Kategorie { get; set; }
        public string Bezeichnung { get; set; }
        public string Details { get; set; }
    }
}
